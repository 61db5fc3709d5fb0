using System.Diagnostics;
using Valtavia;

namespace Valtavia.Tests;

/// <summary>
/// A temporary folder named Media made the working folder before GlobalVariables is first used,
/// the OMDb stand-in from stubs/omdb started for it, and stubs/ put on PATH for explorer.exe.
/// </summary>
public class Library : IDisposable
{
    public const string key = "testkey";
    public static readonly string stubs = Path.Combine(findRoot(AppDomain.CurrentDomain.BaseDirectory), "stubs");
    public readonly string media = Path.Combine(Path.GetTempPath(), "valtavia-" + Guid.NewGuid().ToString("N"), "Media");
    private readonly Process omdb;

    public Library()
    {
        Directory.CreateDirectory(media);
        Environment.CurrentDirectory = media;
        omdb = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(stubs, "omdb", "omdb.py") + "\" " + key) { UseShellExecute = false, RedirectStandardOutput = true });
        Environment.SetEnvironmentVariable("OMDB_URL", omdb.StandardOutput.ReadLine());
        Environment.SetEnvironmentVariable("PING_HOST", "127.0.0.1");
        Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
    }

    private static string findRoot(string folder)
    {
        return Directory.Exists(Path.Combine(folder, "stubs")) ? folder : findRoot(Path.GetDirectoryName(folder.TrimEnd('/')));
    }

    /// <summary>
    /// Lays the sample library anew with these settings in init.txt, and reads them as the start does.
    /// </summary>
    public void Reset(bool dark = false, bool intro = false, bool hideMovies = false, string sorting = "Alphabetical Asc")
    {
        Clear();
        copy(Path.Combine(stubs, "library"), media);
        File.WriteAllText(At("init.txt"), "Key: " + key + "\r\nIntro: " + intro + "\r\nDark: " + dark + "\r\nHideMovies: " + hideMovies + "\r\nIconSize: Medium\r\nDefaultSorting: " + sorting + "\r\n");
        GlobalVariables.runInitFile();
        GlobalVariables.setMovieCounter();
        GlobalVariables.setShowCounter();
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
    }

    public void Clear()
    {
        foreach (string folder in Directory.GetDirectories(media)) Directory.Delete(folder, true);
        foreach (string file in Directory.GetFiles(media)) File.Delete(file);
    }

    private static void copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from)) File.Copy(file, System.IO.Path.Combine(to, System.IO.Path.GetFileName(file)));
        foreach (string folder in Directory.GetDirectories(from)) copy(folder, System.IO.Path.Combine(to, System.IO.Path.GetFileName(folder)));
    }

    public string At(params string[] parts)
    {
        return System.IO.Path.Combine(new[] { media }.Concat(parts).ToArray());
    }

    /// <summary>
    /// Writes a details file as the service would answer it.
    /// </summary>
    public void Details(string path, string title, string rating = "N/A", string runtime = "N/A", string year = "N/A", string genre = "", string actors = "", string imdbId = "")
    {
        Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
        File.WriteAllText(path, "{\"Title\":\"" + title + "\",\"Year\":\"" + year + "\",\"Released\":\"1 Jan " + year + "\",\"Runtime\":\"" + runtime + "\",\"Genre\":\"" + genre + "\",\"Actors\":\"" + actors + "\",\"Plot\":\"A plot.\",\"imdbRating\":\"" + rating + "\",\"imdbID\":\"" + imdbId + "\",\"Response\":\"True\"}");
    }

    /// <summary>
    /// The paths that explorer.exe was asked to open, waiting a little for it to write them.
    /// </summary>
    public string[] Opened()
    {
        Ui.Until(() => File.Exists(At("opened.txt")) && File.ReadAllLines(At("opened.txt")).Length > 0);
        return File.Exists(At("opened.txt")) ? File.ReadAllLines(At("opened.txt")) : new string[0];
    }

    public void Dispose()
    {
        omdb.Kill();
        Environment.CurrentDirectory = System.IO.Path.GetTempPath();
        Directory.Delete(System.IO.Path.GetDirectoryName(media), true);
    }
}

[CollectionDefinition("library")]
public class LibraryCollection : ICollectionFixture<Library>
{
}
