namespace Valtavia
{
    /// <summary>
    /// The Movies and Tv Shows buttons in the Header. A click shows that library's Deck in the
    /// main window and hides the other one; with Hide Movies on, only Tv Shows is offered.
    /// </summary>
    public class Selector : UserControl
    {
        private Button movies = new Button() { Text = "Movies" };
        private Button shows = new Button() { Text = "Tv Shows" };

        public Selector()
        {
            foreach (Button button in new[] { movies, shows })
            {
                button.Font = new Font("Segoe UI", 16F, FontStyle.Regular, GraphicsUnit.Point);
                button.Cursor = Cursors.Hand;
                Controls.Add(button);
            }
            movies.Visible = !GlobalVariables.getHideMovies();
            movies.Click += (sender, e) => showDeck("movies", "shows");
            shows.Click += (sender, e) => showDeck("shows", "movies");
            unstack();
        }

        /// <summary>
        /// Side by side, for the 720 pixels the Header gives on a wide window.
        /// </summary>
        public void unstack()
        {
            movies.SetBounds(0, 0, 355, 120);
            shows.SetBounds(365, 0, 355, 120);
        }

        /// <summary>
        /// One above the other, for the 360 pixels the Header gives on a narrower window.
        /// </summary>
        public void stack()
        {
            movies.SetBounds(0, 0, 360, 58);
            shows.SetBounds(0, 62, 360, 58);
        }

        /// <summary>
        /// The Decks are found by name among the controls of the window that holds the Header.
        /// </summary>
        private void showDeck(string show, string hide)
        {
            Parent.Parent.Controls[show].Visible = true;
            Parent.Parent.Controls[hide].Visible = false;
        }
    }
}
