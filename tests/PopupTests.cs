/*
 * Drives the windows a card or button opens: a show's episode list, the details window with its
 * stars and delete buttons, and the settings window. Ui.Modal runs an action and returns the text
 * of the message boxes it raises; its optional callback receives each modal form so the test can
 * read and operate it. Each test starts from the sample library, reset in the constructor, and
 * Dispose closes the main window that open built.
 */
using Valtavia;

namespace Valtavia.Tests;

[Collection("library")]
public class PopupTests : IDisposable
{
    private readonly Library library;
    private MainWindow window;

    public PopupTests(Library library)
    {
        this.library = library;
        library.Reset();
    }

    private MainWindow open()
    {
        window = new MainWindow();
        window.Show();
        return window;
    }

    public void Dispose()
    {
        window?.Close();
    }

    [Fact]
    public void Opening_a_show_lists_its_episodes_in_order_with_titles_and_plays_one()
    {
        // notes.txt has no SxxExx code, so it is left out of the episode list; S01E10 checks that
        // episodes sort by number.
        File.WriteAllText(library.At("Tv", "Lost", "Season 1", "Lost S01E10.mkv"), "");
        File.WriteAllText(library.At("Tv", "Lost", "Season 1", "notes.txt"), "");
        // Only this episode has details, so its item reads "code - title" while the others show
        // the bare code.
        library.Details(library.At("Tv", "Lost", "Season 1", "Details", "Lost S01E02.txt"), "Pilot: Part 2");
        open();
        string[] episodes = null;
        string[] items = null;

        List<string> messages = Ui.Modal(() => Ui.Raise(window.shows.getCardByName("Lost").image, "DoubleClick"), form =>
        {
            TvPopup popup = (TvPopup)form;
            episodes = popup.Episodes.Select(ep => ep.Name).ToArray();
            ListBox list = Ui.Get<ListBox>(popup, "episodes");
            items = list.Items.Cast<string>().ToArray();
            // Index 1 is S01E02 in the sorted list, and the same index into Episodes chooses the
            // file to open.
            list.SelectedIndex = 1;
            Ui.Raise(list, "DoubleClick");
        });

        // No message boxes were raised, so the popup opened without an error.
        Assert.Empty(messages);
        Assert.Equal(new[] { "Lost S01E01.mkv", "Lost S01E02.mkv", "Lost S01E10.mkv", "Lost S02E01.mkv" }, episodes);
        Assert.Equal(new[] { "S01E01", "S01E02 - Pilot: Part 2", "S01E10", "S02E01" }, items);
        Assert.Equal(new[] { library.At("Tv", "Lost", "Season 1", "Lost S01E02.mkv") }, library.Opened());

        bool shown = false;
        // For Firefly, double-clicking the title shows an error message and no TvPopup.
        messages = Ui.Modal(() => Ui.Raise(window.shows.getCardByName("Firefly").title, "DoubleClick"), form => shown = true);
        Assert.False(shown);
        Assert.Equal(new[] { "There is an error opening this show. \nPlease ensure you have season folders and episode files named correctly." }, messages);
    }

    [Fact]
    public void Details_label_opens_the_fields_and_stars_and_the_buttons_delete_the_files()
    {
        string details = library.At("Movies", "Details", "Heat.txt");
        string image = library.At("Movies", "Images", "Heat.png");
        library.Details(details, "Heat", "7.5", "170 min", "1995", "Crime", "Al Pacino");
        File.Copy(Path.Combine(Library.stubs, "omdb", "poster.png"), image);
        open();
        string title = null;
        Color[] shown = null;
        List<string> deleting = null;

        List<string> messages = Ui.Modal(() => Ui.Raise(window.movies.getCardByName("Heat").details, "Click"), form =>
        {
            title = Ui.Get<Label>(form, "title").Text + " " + Ui.Get<Label>(form, "runtime").Text;
            shown = stars(form);
            // Each delete button asks for confirmation and then reports, four messages in all, and
            // both files are gone afterwards.
            deleting = Ui.Modal(() =>
            {
                Ui.Get<Button>(form, "btn_delete_details").PerformClick();
                Ui.Get<Button>(form, "btn_delete_image").PerformClick();
            });
        });

        Assert.Empty(messages);
        Assert.Equal("Heat 170 min", title);
        // GroupBy keeps the colours in the order they first appear, left to right: full, half,
        // empty.
        Assert.Equal(new[] { 7, 1, 2 }, shown.GroupBy(star => star).Select(group => group.Count()).ToArray());
        Assert.Equal(new[] { "Are you sure you want to delete the details file?", "Details have been deleted", "Are you sure you want to delete the image file?", "Image has been deleted. Restart program to see changes." }, deleting);
        Assert.False(File.Exists(details));
        Assert.False(File.Exists(image));

        // With the details file deleted, a click on the label gives only a message and no window.
        messages = Ui.Modal(() => Ui.Raise(window.movies.getCardByName("Heat").details, "Click"));
        Assert.Equal(new[] { "The detail file does not exist" }, messages);
    }

    [Fact]
    public void Stars_round_a_fraction_over_seven_tenths_up_and_one_under_two_tenths_down()
    {
        string details = library.At("Movies", "Details", "Heat.txt");
        Func<string, Color[]> rate = rating =>
        {
            library.Details(details, "Heat", rating);
            // The popup is built without being shown; its star boxes are read directly from its
            // controls.
            return stars(new DetailsPopup(null, details));
        };
        // For 7.5, star 0 is full and star 7 is half, so those colours become the references for F
        // and H, and any other colour counts as E.
        Color[] reference = rate("7.5");
        Func<string, string> pattern = rating => new string(rate(rating).Select(star => star == reference[0] ? 'F' : star == reference[7] ? 'H' : 'E').ToArray());

        // For 7.8 the fraction .8 is over seven tenths, so an eighth full star is added; for 7.1
        // the .1 is under two tenths, so there is no half star; N/A gives all empty stars.
        Assert.Equal("FFFFFFFFEE", pattern("7.8"));
        Assert.Equal("FFFFFFFEEE", pattern("7.1"));
        Assert.Equal("EEEEEEEEEE", pattern("N/A"));
    }

    /// <summary>
    /// The colours of the ten stars of a details window, left to right.
    /// </summary>
    private static Color[] stars(Form popup)
    {
        // The stars are the PictureBoxes at top 220, and ordering by Left puts them left to right.
        return popup.Controls.OfType<PictureBox>().Where(p => p.Top == 220).OrderBy(p => p.Left).Select(p => Ui.Pixel(p.Image)).ToArray();
    }

    [Fact]
    public void Settings_button_opens_the_window_and_the_settings_are_read_at_the_next_start()
    {
        open();
        string counts = null;

        // The settings window is modal, so it is filled in inside the callback; by the time the
        // dialog returns the values are in init.txt, as runInitFile below shows.
        Ui.Modal(() => ((Settings)window.header.Controls[2]).button.PerformClick(), form =>
        {
            counts = Ui.Get<CheckBox>(form, "cb_movies").Text + ", " + Ui.Get<CheckBox>(form, "cb_shows").Text;
            Ui.Get<TextBox>(form, "txt_api_key").Text = "otherkey";
            Ui.Get<CheckBox>(form, "cb_dark").Checked = true;
            Ui.Get<CheckBox>(form, "cb_intro").Checked = true;
            Ui.Get<CheckBox>(form, "cb_hide_movies").Checked = true;
            // Index 5 is stored as "runtime desc", as the last assertion checks.
            Ui.Get<ComboBox>(form, "default_sorting").SelectedIndex = 5;
        });
        // The in-memory flags are set back to false first, so the assertions pass only if
        // runInitFile reads the new values from the file.
        GlobalVariables.setDark(false);
        GlobalVariables.setIntro(false);
        GlobalVariables.setHideMovies(false);
        GlobalVariables.runInitFile();

        // These counts come from setMovieCounter and setShowCounter, which Reset runs: four movies
        // and two shows.
        Assert.Equal("Movies (4), Tv Shows (2)", counts);
        Assert.Equal("otherkey", GlobalVariables.getOmdbKey());
        Assert.True(GlobalVariables.getDark());
        Assert.True(GlobalVariables.getIntro());
        Assert.True(GlobalVariables.getHideMovies());
        Assert.Equal("runtime desc", GlobalVariables.getDefaultSorting());
    }
}
