/*
 * Checks MainWindow's two decks through its public fields and through the Header's child controls,
 * which these tests find by index: the sort filter at 0, the selector at 1 and Settings at 2. Most
 * tests call open, which resets the shared library folder, writes four movie files with details,
 * and builds and shows a window kept in the window field for Dispose to close. The sort, filter
 * and search tests then drive DeckSortFilter and compare the names of the visible cards, in the
 * order Ui.Shown gives them.
 */
using Valtavia;

namespace Valtavia.Tests;

/// <summary>
/// Being in the "library" collection gives every test class the same Library instance, and xUnit
/// runs those classes one after another, because they all rewrite the same working folder and the
/// settings that GlobalVariables holds.
/// </summary>
[Collection("library")]
public class DeckTests : IDisposable
{
    private readonly Library library;
    /// <summary>
    /// open overwrites this field, so a test that opens a second window must close the first one
    /// itself.
    /// </summary>
    private MainWindow window;

    public DeckTests(Library library)
    {
        this.library = library;
    }

    /// <summary>
    /// The sample library with details for its four movies, Home Video 2019's with no rating,
    /// runtime or year, and the main window on it.
    /// </summary>
    private MainWindow open(string sorting = "Alphabetical Asc", bool hideMovies = false)
    {
        // Reset rewrites init.txt with this sorting and Hide Movies value and reads it back, so
        // the MainWindow built below starts with those settings.
        library.Reset(sorting: sorting, hideMovies: hideMovies);
        // The sample library's movie files are deleted, so only the four written below exist, and
        // their creation times are set by this loop alone.
        foreach (string file in Directory.GetFiles(library.At("Movies")))
        {
            File.Delete(file);
        }
        // Written in this order, 20 ms apart, for the Date Added sorts.
        foreach (string movie in new[] { "Inception", "Heat", "Home Video 2019", "Eternal Sunshine of the Spotless Mind" })
        {
            File.WriteAllText(library.At("Movies", movie + ".mkv"), "");
            Thread.Sleep(20);
        }
        library.Details(library.At("Movies", "Details", "Heat.txt"), "Heat", "8.3", "170 min", "1995", "Action, Crime, Drama", "Al Pacino, Robert De Niro");
        library.Details(library.At("Movies", "Details", "Inception.txt"), "Inception", "8.8", "148 min", "2010", "Action, Sci-Fi", "Leonardo DiCaprio");
        // The filter test expects Drama and Romance as separate genres, even though this file
        // separates them with a semicolon.
        library.Details(library.At("Movies", "Details", "Eternal Sunshine of the Spotless Mind.txt"), "Eternal Sunshine of the Spotless Mind", "7.5", "108 min", "2004", "Drama;Romance", "Jim Carrey, Kate Winslet");
        // The Details helper fills in "N/A" for rating, runtime and year and leaves genre and
        // actors empty, so this card drops out of the rating, runtime and year sorts and out of
        // every genre or actor match.
        library.Details(library.At("Movies", "Details", "Home Video 2019.txt"), "Home Video 2019");
        window = new MainWindow();
        window.Show();
        return window;
    }

    public void Dispose()
    {
        // Null-conditional, because a test that fails before building a window leaves the field
        // null.
        window?.Close();
    }

    /// <summary>
    /// The title is long enough that its card puts the name in a tooltip, which the first test
    /// checks.
    /// </summary>
    private const string eternal = "Eternal Sunshine of the Spotless Mind";

    [Fact]
    public void Cards_show_each_movie_file_and_show_folder_with_its_poster_or_the_default_and_a_long_name_as_tooltip()
    {
        // Only Reset runs, with no open, so the sample library's own movie files stay in place.
        library.Reset();
        // The poster is copied under a .jpeg name, so the card has to find it through the .jpeg
        // extension rather than .png.
        File.Copy(Path.Combine(Library.stubs, "omdb", "poster.png"), library.At("Movies", "Images", "Heat.jpeg"));
        window = new MainWindow();

        // Alphabetical Asc is Reset's default sorting, so the cards appear in this order.
        Assert.Equal(new[] { eternal, "Heat", "Home Video 2019", "Inception" }, Ui.Shown(window.movies));
        Assert.Equal(new[] { "Firefly", "Lost" }, Ui.Shown(window.shows));
        Card heat = window.movies.getCardByName("Heat");
        Assert.Equal(library.At("Movies", "Heat.mkv"), heat.getFilePath());
        Assert.Equal("Heat", heat.title.Text);
        // Heat is short enough to need no tooltip, so none is set and ToolTip returns null.
        Assert.Null(Ui.ToolTip(heat.title));
        Assert.Equal(eternal, Ui.ToolTip(window.movies.getCardByName(eternal).title));
        // Images are compared through one pixel each, because separately loaded images are
        // distinct objects.
        Assert.Equal(Ui.Pixel(GlobalVariables.getImage(library.At("Movies", "Images", "Heat.jpeg"))), Ui.Pixel(heat.image.Image));
        Assert.Equal(Ui.Pixel(GlobalVariables.getImage(GlobalVariables.defaultImagePath)), Ui.Pixel(window.movies.getCardByName("Inception").image.Image));
        // A show card's path is its folder under Tv, not a file.
        Assert.Equal(library.At("Tv", "Lost"), window.shows.getCardByName("Lost").getFilePath());
    }

    [Fact]
    public void Selector_shows_one_library_and_hide_movies_opens_on_the_shows()
    {
        open();
        Selector selector = (Selector)window.header.Controls[1];
        Assert.True(window.movies.Visible);
        Assert.False(window.shows.Visible);

        // The click finds the decks by name through Parent.Parent, so the Names "movies" and
        // "shows" given in MainWindow must match these strings.
        Ui.Get<Button>(selector, "shows").PerformClick();
        Assert.False(window.movies.Visible);
        Assert.True(window.shows.Visible);

        Ui.Get<Button>(selector, "movies").PerformClick();
        Assert.True(window.movies.Visible);
        // Closed here, because open below replaces the field and Dispose would only close the
        // second window.
        window.Close();

        open(hideMovies: true);
        Assert.False(window.movies.Visible);
        Assert.True(window.shows.Visible);
        Assert.False(Ui.Get<Button>(window.header.Controls[1], "movies").Visible);
    }

    [Fact]
    public void Resizing_the_window_stacks_the_selector_and_places_the_cards_again()
    {
        open();
        Selector selector = (Selector)window.header.Controls[1];
        Button movies = Ui.Get<Button>(selector, "movies");
        Button shows = Ui.Get<Button>(selector, "shows");
        // The window starts maximized and wide, so the buttons sit side by side.
        Assert.True(shows.Left > movies.Left);

        // At 1000 pixels the Resize handler's header.resize stacks the selector into one 360-pixel
        // column, so both buttons share a left edge.
        window.Width = 1000;
        Assert.Equal(movies.Left, shows.Left);
        Assert.Equal(360, selector.Width);

        // At 600 pixels three cards fit in a row and the fourth moves to a second row: sorted, the
        // tops are 0, 0, 0 and 300.
        window.Width = 600;
        Card[] cards = window.movies.Controls.OfType<Card>().ToArray();
        Assert.Equal(new[] { 0, 0, 0, 300 }, cards.Select(card => card.Top).OrderBy(top => top).ToArray());
    }

    [Fact]
    public void Each_sort_order_places_the_cards_and_the_default_sorting_is_applied_at_start()
    {
        // init.txt names Rating Desc, which defaultSorting turns into combo index 3 at start; Home
        // Video 2019 has no rating, so it is left out.
        open(sorting: "Rating Desc");
        DeckSortFilter sortFilter = (DeckSortFilter)window.header.Controls[0];
        ComboBox sort = Ui.Get<ComboBox>(sortFilter, "sort");
        Assert.Equal(3, sort.SelectedIndex);
        Assert.Equal(new[] { "Inception", "Heat", eternal }, Ui.Shown(window.movies));

        // Row i is the expected order for combo index i. For example, index 4 sorts by runtime
        // ascending (108, 148 and 170 minutes). Rows 2 to 7 leave out Home Video 2019, and the
        // last two follow the order in which open wrote the files.
        string[][] expected =
        {
            new[] { eternal, "Heat", "Home Video 2019", "Inception" },
            new[] { "Inception", "Home Video 2019", "Heat", eternal },
            new[] { eternal, "Heat", "Inception" },
            new[] { "Inception", "Heat", eternal },
            new[] { eternal, "Inception", "Heat" },
            new[] { "Heat", "Inception", eternal },
            new[] { "Heat", eternal, "Inception" },
            new[] { "Inception", eternal, "Heat" },
            new[] { "Inception", "Heat", "Home Video 2019", eternal },
            new[] { eternal, "Home Video 2019", "Heat", "Inception" },
        };
        for (int i = 0; i < expected.Length; i++)
        {
            sort.SelectedIndex = i;
            sortFilter.sortChange(sort, EventArgs.Empty);
            Assert.Equal(expected[i], Ui.Shown(window.movies));
        }
    }

    [Fact]
    public void Genre_filter_lists_the_genres_of_the_details_and_the_empty_entry_clears_it()
    {
        open();
        DeckSortFilter sortFilter = (DeckSortFilter)window.header.Controls[0];
        ComboBox filter = Ui.Get<ComboBox>(sortFilter, "filter");
        // An empty entry comes first, then each distinct genre from both decks in alphabetical
        // order: Action and Drama appear in two movies each but are listed once.
        Assert.Equal(new[] { "", "Action", "Crime", "Drama", "Romance", "Sci-Fi" }, filter.Items.Cast<string>().ToArray());

        filter.SelectedItem = "Drama";
        sortFilter.filterChange(filter, EventArgs.Empty);
        Assert.Equal(new[] { eternal, "Heat" }, Ui.Shown(window.movies));

        // The empty entry removes the filter, so all four cards return, including Home Video 2019,
        // which has no genre.
        filter.SelectedItem = "";
        sortFilter.filterChange(filter, EventArgs.Empty);
        Assert.Equal(4, Ui.Shown(window.movies).Length);
    }

    [Fact]
    public void Search_finds_a_title_or_an_actor_and_the_same_button_clears_it()
    {
        open();
        DeckSortFilter sortFilter = (DeckSortFilter)window.header.Controls[0];
        TextBox search = Ui.Get<TextBox>(sortFilter, "search");

        // A lower-case actor surname from that film's details, so the search checks the actors as
        // well as the title and ignores case.
        search.Text = "winslet";
        sortFilter.btn_search.PerformClick();
        Assert.Equal(new[] { eternal }, Ui.Shown(window.movies));
        // After a search the button reads "X", and clicking it again empties the box and shows
        // every card.
        Assert.Equal("X", sortFilter.btn_search.Text);

        sortFilter.btn_search.PerformClick();
        Assert.Equal("", search.Text);
        Assert.Equal(4, Ui.Shown(window.movies).Length);

        // An upper-case part of a title matches only Heat among the four.
        search.Text = "HEA";
        sortFilter.btn_search.PerformClick();
        Assert.Equal(new[] { "Heat" }, Ui.Shown(window.movies));
    }

    [Fact]
    public void Double_clicking_a_movie_card_asks_explorer_to_play_its_file()
    {
        open();

        // The DoubleClick passes Heat's file path to explorer.exe. Library puts stubs first on
        // PATH, so that is the explorer.exe found, and it writes the path to opened.txt, which
        // Opened reads.
        Ui.Raise(window.movies.getCardByName("Heat").image, "DoubleClick");

        Assert.Equal(new[] { library.At("Movies", "Heat.mkv") }, library.Opened());
    }
}
