namespace Valtavia
{
    /// <summary>
    /// The main window: the Header at the top, and below it a Deck of cards for each library,
    /// movies from the files in Movies and shows from the folders in Tv.
    /// </summary>
    public class MainWindow : Form
    {
        public Header header = new Header();
        public Deck movies = new Deck() { Name = "movies" };
        public Deck shows = new Deck() { Name = "shows" };

        public MainWindow()
        {
            Text = "Valtavia " + GlobalVariables.getVersion();
            Bounds = Screen.PrimaryScreen.Bounds;
            WindowState = FormWindowState.Maximized;
            if (GlobalVariables.getDark())
            {
                BackColor = Color.FromArgb(32, 32, 32);
                ForeColor = Color.White;
            }
            header.SetBounds(0, 0, Width, 200);
            Controls.Add(header);
            Controls.Add(movies);
            Controls.Add(shows);

            string moviesPath = Path.Combine(GlobalVariables.basePath, "Movies");
            string tvPath = Path.Combine(GlobalVariables.basePath, "Tv");
            addCards(movies, new DirectoryInfo(moviesPath).GetFiles(), name => Path.Combine(moviesPath, "Images", name), name => Path.Combine(moviesPath, "Details", name + ".txt"));
            addCards(shows, new DirectoryInfo(tvPath).GetDirectories(), name => Path.Combine(tvPath, name, name), name => Path.Combine(tvPath, name, name + ".txt"));
            movies.Visible = !GlobalVariables.getHideMovies();
            shows.Visible = GlobalVariables.getHideMovies();

            DeckSortFilter sortFilter = (DeckSortFilter)header.Controls[0];
            sortFilter.populateFilterOptions(movies.getGenres() + shows.getGenres());
            header.resize();
            sortFilter.defaultSorting(GlobalVariables.getDefaultSorting());
            Resize += (sender, e) =>
            {
                header.resize();
                sortFilter.sortChange(sender, e);
            };
        }

        /// <summary>
        /// A card for each file or folder: a movie file is named without its extension, and its
        /// poster is looked for as .png, .jpg or .jpeg.
        /// </summary>
        private static void addCards(Deck deck, FileSystemInfo[] entries, Func<string, string> imagePath, Func<string, string> detailsPath)
        {
            List<String> names = entries.Select(entry => entry is FileInfo ? Path.GetFileNameWithoutExtension(entry.Name) : entry.Name).ToList();
            deck.buildDeck(names, entries.Select(entry => entry.FullName).ToList(), names.Select(name => GlobalVariables.checkImageFileExtension(imagePath(name))).ToList(), names.Select(detailsPath).ToList());
        }
    }
}
