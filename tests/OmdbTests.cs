/*
 * Drives SettingsPopup's fetch buttons against the local OMDb server that the Library fixture
 * starts, reading results from the log text box and from the files written under Movies and Tv.
 * open rebuilds the popup with the errors and duplicates boxes set, and click presses a button and
 * then polls until the log holds enough bracketed lines, because the log fills after PerformClick
 * returns. Tests that redirect GlobalVariables' ping host or OMDb URL through Ui.Set restore them
 * in finally blocks, because the other test classes in the collection share those values.
 */
using Valtavia;

namespace Valtavia.Tests;

/// <summary>
/// The Settings window's fetch buttons against the OMDb stand-in in stubs/omdb.
/// </summary>
[Collection("library")]
public class OmdbTests : IDisposable
{
    private readonly Library library;
    private SettingsPopup popup;

    public OmdbTests(Library library)
    {
        this.library = library;
        // xUnit builds a new instance for each test, so resetting here gives every test a fresh
        // sample library.
        library.Reset();
    }

    private void open(bool errors = true, bool duplicates = false)
    {
        // The previous popup is closed, so only one is open and the checkbox values apply to a
        // freshly built window.
        popup?.Close();
        popup = new SettingsPopup();
        popup.Show();
        Ui.Get<CheckBox>(popup, "cb_errors").Checked = errors;
        Ui.Get<CheckBox>(popup, "cb_duplicates").Checked = duplicates;
    }

    /// <summary>
    /// Clicks a button and waits for the log to hold this many bracketed lines.
    /// </summary>
    private string click(string button, int lines)
    {
        TextBox log = Ui.Get<TextBox>(popup, "txt_log");
        Ui.Get<Button>(popup, button).PerformClick();
        // Only lines containing "[" are counted, because each per-title result ends with the title
        // in brackets.
        Ui.Until(() => log.Lines.Count(line => line.Contains("[")) >= lines);
        return log.Text;
    }

    public void Dispose()
    {
        popup?.Close();
    }

    [Fact]
    public void Status_says_whether_the_ping_host_answers_and_not_connected_refuses_the_buttons()
    {
        open();
        Assert.Equal("Connected!", Ui.Get<Label>(popup, "web_status").Text);

        // A host name under .invalid never resolves, so the status check fails.
        Ui.Set(typeof(GlobalVariables), "pingHost", "no-such-host.invalid");
        try
        {
            open();
            Assert.Equal("Not Connected!", Ui.Get<Label>(popup, "web_status").Text);
            // Each of the three buttons answers with the same message box, which Ui.Modal
            // collects.
            List<string> messages = Ui.Modal(() =>
            {
                foreach (string button in new[] { "btn_details", "btn_episode_details", "btn_images" }) Ui.Get<Button>(popup, button).PerformClick();
            });
            Assert.Equal(Enumerable.Repeat("You are not currently connected to the internet", 3), messages);
        }
        finally
        {
            // Restored in finally, so a failed assertion does not leave later tests in the
            // collection without a connection.
            Ui.Set(typeof(GlobalVariables), "pingHost", "127.0.0.1");
        }
    }

    [Fact]
    public void Get_details_writes_the_details_of_each_movie_and_show_and_logs_what_it_did()
    {
        // An extensionless file still counts as a movie, which makes seven titles in all: five
        // movies and two shows, one log line each.
        File.WriteAllText(library.At("Movies", "Alien"), "");
        open();
        string log = click("btn_details", 7);

        Assert.Contains("Added details [Heat]", log);
        Assert.Contains("Added details [Lost]", log);
        Assert.Contains("Movie not found! [Home Video 2019]", log);
        Assert.Contains("Movie not found! [Alien]", log);
        Assert.Equal("Inception", GlobalVariables.getDetails(library.At("Movies", "Details", "Inception.txt")).Title);
        Assert.Equal("tt0411008", GlobalVariables.getDetails(library.At("Tv", "Lost", "Lost.txt")).ImdbId);
        Assert.False(File.Exists(library.At("Movies", "Details", "Home Video 2019.txt")));

        // With duplicates checked, titles that already have details files are logged as already
        // existing.
        open(duplicates: true);
        log = click("btn_details", 7);
        Assert.Contains("Details file already exists [Heat]", log);
        Assert.Contains("Details file already exists [Firefly]", log);

        // With Heat's file gone, Heat is the one title fetched again, so the wrong key's failure
        // shows up under its name.
        File.Delete(library.At("Movies", "Details", "Heat.txt"));
        Ui.Get<TextBox>(popup, "txt_api_key").Text = "wrongkey";
        Assert.Contains("API request failed [Heat]", click("btn_details", 7));
        Assert.False(File.Exists(library.At("Movies", "Details", "Heat.txt")));

        Ui.Get<TextBox>(popup, "txt_api_key").Text = Library.key;
        // Nothing is expected to listen on port 1 of the loopback address, so the request itself
        // fails; this also ends as "API request failed".
        Ui.Set(typeof(GlobalVariables), "omdbUrl", "http://127.0.0.1:1/");
        try
        {
            Assert.Contains("API request failed [Heat]", click("btn_details", 7));
        }
        finally
        {
            Ui.Set(typeof(GlobalVariables), "omdbUrl", Environment.GetEnvironmentVariable("OMDB_URL"));
        }

        // An empty key is refused with a message box before any request is made.
        Ui.Get<TextBox>(popup, "txt_api_key").Text = "";
        Assert.Equal(new[] { "Please generate an api key before trying to get details" }, Ui.Modal(() => Ui.Get<Button>(popup, "btn_details").PerformClick()));
    }

    [Fact]
    public void Get_episode_details_looks_up_by_the_shows_imdb_id_or_else_its_title_and_skips_existing_files()
    {
        Directory.CreateDirectory(library.At("Tv", "Lost (2004)", "Season 1"));
        File.WriteAllText(library.At("Tv", "Lost (2004)", "Season 1", "Lost (2004) S01E02.mkv"), "");

        open();
        string log = click("btn_episode_details", 4);
        Assert.Contains("Added details [Lost S02E01]", log);
        Assert.Contains("Movie not found! [Lost (2004) S01E02]", log);
        // Episode details go into a Details folder inside the season folder, named after the show
        // plus the code, which is the path TvPopup reads titles from.
        Assert.Equal("Pilot: Part 2", GlobalVariables.getDetails(library.At("Tv", "Lost", "Season 1", "Details", "Lost S01E02.txt")).Title);

        library.Details(library.At("Tv", "Lost (2004)", "Lost (2004).txt"), "Lost", imdbId: "tt0411008");
        open(duplicates: true);
        log = click("btn_episode_details", 4);
        // With duplicates on, the existing episode file is skipped, while the new show's episode
        // is now found through the id in its details file.
        Assert.Contains("Details already exists [Lost S01E01]", log);
        Assert.Contains("Added details [Lost (2004) S01E02]", log);
        Assert.Equal("Pilot: Part 2", GlobalVariables.getDetails(library.At("Tv", "Lost (2004)", "Season 1", "Details", "Lost (2004) S01E02.txt")).Title);
    }

    [Fact]
    public void Get_images_downloads_the_posters_that_details_name_and_the_cards_show_them_after_a_restart()
    {
        // The details pass gives Get Images its poster URLs; with errors off, five bracketed lines
        // are awaited for the six titles.
        open(errors: false);
        click("btn_details", 5);

        open(duplicates: true);
        string log = click("btn_images", 5);
        Assert.Contains("Added image [Heat]", log);
        Assert.Contains("Added image [Lost]", log);
        Assert.Contains("Details file does not exist [Home Video 2019]", log);
        // Firefly's details hold "N/A" where a poster URL would be, so nothing is downloaded for
        // it.
        Assert.Contains("Url is N/A [Firefly]", log);
        // A show's poster is saved inside its own folder under the show's name, which is where its
        // card looks for it.
        Assert.True(File.Exists(library.At("Tv", "Lost", "Lost.jpg")));
        Assert.Contains("Image already exists [Heat]", click("btn_images", 5));

        // A new window is built because cards load their images only when the window is
        // constructed.
        MainWindow window = new MainWindow();
        Color poster = Ui.Pixel(GlobalVariables.getImage(Path.Combine(Library.stubs, "omdb", "poster.png")));
        Assert.Equal(poster, Ui.Pixel(window.movies.getCardByName("Heat").image.Image));
        Assert.Equal(poster, Ui.Pixel(window.shows.getCardByName("Lost").image.Image));
        window.Close();
    }
}
