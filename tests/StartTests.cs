/*
 * Tests that starting the program through Program.Main either sets up the media library and opens
 * the main window, or refuses when run outside a Media folder. Each test resets the shared Library
 * fixture and runs Main inside Ui.Modal, which hands each new window to a callback and then closes
 * it. Files, settings and message text are checked afterwards. GlobalVariables.basePath is static,
 * so a test that changes it has to put it back.
 */
using Valtavia;

namespace Valtavia.Tests;

/// <summary>
/// Tests in one xUnit collection share the Library fixture and run one after another, so their
/// resets and basePath changes don't overlap.
/// </summary>
[Collection("library")]
public class StartTests
{
    private readonly Library library;

    public StartTests(Library library)
    {
        this.library = library;
    }

    [Fact]
    public void Main_in_a_Media_folder_makes_the_folders_and_settings_and_opens_the_window()
    {
        library.Reset();
        library.Clear();
        Directory.CreateDirectory(library.At("Movies", "Images"));
        File.Copy(Path.Combine(Library.stubs, "library", "Movies", "Images", "Default.png"), library.At("Movies", "Images", "Default.png"));
        File.WriteAllText(library.At("Movies", "Heat.mkv"), "");
        Control header = null;
        string[] shown = null;

        // Values are captured inside the callback because Modal closes the window once the
        // callback returns.
        List<string> messages = Ui.Modal(Program.Main, form =>
        {
            header = form.Controls[0];
            shown = Ui.Shown(((MainWindow)form).movies);
        });

        Assert.Empty(messages);
        Assert.True(Directory.Exists(library.At("Movies", "Details")));
        Assert.True(Directory.Exists(library.At("Tv")));
        Assert.Contains("DefaultSorting: Alphabetical Asc", File.ReadAllText(library.At("init.txt")));
        Assert.IsType<Header>(header);
        // Only Heat.mkv is expected as a card, and without its extension; the copied Default.png
        // under Images is not listed.
        Assert.Equal(new[] { "Heat" }, shown);
        Assert.Equal(1, GlobalVariables.getMovieCounter());
    }

    [Fact]
    public void Main_elsewhere_shows_the_message_and_opens_no_window()
    {
        library.Reset();
        // A sibling folder named Films, with a trailing separator to match how basePath is
        // restored below.
        string elsewhere = Path.Combine(Path.GetDirectoryName(library.media), "Films") + Path.DirectorySeparatorChar;
        Ui.Set(typeof(GlobalVariables), "basePath", elsewhere);
        bool opened = false;
        try
        {
            List<string> messages = Ui.Modal(Program.Main, form => opened = true);
            Assert.Equal(new[] { "Place the Valtavia.exe inside a Media folder to properly start app" }, messages);
        }
        finally
        {
            // Runs even if the message assertion fails, so later tests in the collection still
            // start from the media folder.
            Ui.Set(typeof(GlobalVariables), "basePath", library.media + Path.DirectorySeparatorChar);
        }
        Assert.False(opened);
        // Refusing to start must leave nothing created outside a Media folder.
        Assert.False(Directory.Exists(elsewhere));
    }

    [Fact]
    public void Dark_mode_and_intro_take_effect_at_start()
    {
        library.Reset(dark: true, intro: true);
        File.WriteAllText(library.At("valtavia.mkv"), "");
        Color back = Color.Empty;

        Ui.Modal(Program.Main, form => back = form.BackColor);

        Assert.Equal(Color.FromArgb(32, 32, 32), back);
        // With intro on, exactly the library's valtavia.mkv is expected to have been opened.
        Assert.Equal(new[] { library.At("valtavia.mkv") }, library.Opened());
    }
}
