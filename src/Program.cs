namespace Valtavia
{
    public static class Program
    {
        /// <summary>
        /// Starts only inside a folder named Media: makes the library's folders and settings,
        /// plays the intro when it is on, counts the library and opens the main window.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            if (!GlobalVariables.isMediaBasePath())
            {
                return;
            }
            GlobalVariables.createFoldersAndDefaults();
            GlobalVariables.runInitFile();
            if (GlobalVariables.getIntro())
            {
                GlobalVariables.playIntro();
            }
            GlobalVariables.setMovieCounter();
            GlobalVariables.setShowCounter();
            Application.EnableVisualStyles();
            Application.Run(new MainWindow());
        }
    }
}
