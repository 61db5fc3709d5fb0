/*
 * Implements the tile for one media entry, holding a media path, a poster image, a display name
 * and a JSON details file parsed into Details. Deck fills each card through setName, setFilePath,
 * setImage and setDetails, and DeckSortFilter reads them back through getName, getDetails and
 * getFilePath. Double-clicking the poster or title opens a directory in a TvPopup, or passes a
 * file path to GlobalVariables.openMedia. Clicking the "..." label opens a DetailsPopup.
 */
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.IO;
using System.Text.Json;
using System.Windows.Forms;

namespace Valtavia
{
    public partial class Card : UserControl
    {
        /// <summary>
        /// Stays null unless setFilePath saw an existing file or directory, and openFilePath then
        /// does nothing.
        /// </summary>
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public string ImagePath { get; set; }
        public string DetailsPath { get; set; }
        public Details Details { get; set; }
        public Card()
        {
            InitializeComponent();
        }


        private void openDetails(object sender, EventArgs e)
        {
            // The check runs at click time, so it reflects the details file as it is now, not as
            // it was when setDetails ran.
            if (!File.Exists(DetailsPath)) {
                MessageBox.Show("The detail file does not exist");
                return;
            }
            using (DetailsPopup popup = new DetailsPopup(ImagePath, DetailsPath)) popup.ShowDialog();
        }
        private void openFilePath(object sender, EventArgs e)
        {
            if (FilePath == null || FilePath.Equals(""))
            {
                return;
            }
            // A directory is treated as a show and goes to TvPopup; any other existing path goes
            // to openMedia.
            if (Directory.Exists(FilePath))
            {
                using TvPopup popup = new TvPopup(FilePath, ImagePath, FileName, DetailsPath);
                // The using declaration disposes the popup when the block ends, on the early
                // return as well.
                if (popup.Episodes.Length == 0)
                {
                    MessageBox.Show("There is an error opening this show. \nPlease ensure you have season folders and episode files named correctly.");
                    return;
                }
                popup.ShowDialog();
            } else
            {
                GlobalVariables.openMedia(FilePath);
            }           
        }
        public void setFilePath(string filepath)
        {
            // A path that does not exist is ignored, so any earlier FilePath is kept.
            if (File.Exists(filepath) || Directory.Exists(filepath)) FilePath = filepath;
        }
        public void setImage(string filepath)
        {
            // Stored before loading because DetailsPopup and TvPopup are later given this path.
            ImagePath = filepath;
            image.Image = GlobalVariables.getImage(ImagePath);
        }
        /// <summary>
        /// Details stays null when the file is missing, and sorting, filtering and genre
        /// listing all skip or hide such cards.
        /// </summary>
        public void setDetails(string filepath)
        {
            // The path is stored even when the file is missing, so openDetails can report it
            // instead of opening nothing.
            DetailsPath = filepath;
            if (File.Exists(filepath))
            {
                string jsonString = System.IO.File.ReadAllText(filepath);
                // Newtonsoft matches JSON property names to Details properties without regard to
                // case by default.
                Details = JsonConvert.DeserializeObject<Details>(jsonString);
            }
        }
        public Details getDetails()
        {
            return Details;
        }
        public void setName(string name)
        {
            setToolTip(name);
            title.Text = name;
            // FileName is the key that Deck.getCardByName and every sort dictionary use to find
            // this card.
            FileName = name;
        }
        public void setToolTip(string name)
        {
            if (name.Length < 25)
            {
                return;
            }
            // Each call adds a new ToolTip, so calling setName twice with a long name stacks them.
            // They are kept in components, so they are disposed with the card.
            new ToolTip(components ??= new System.ComponentModel.Container())
            {
                ShowAlways = true
            }.SetToolTip(title, name);
        }
        public string getFilePath()
        {
            return FilePath;
        }
        public string getName()
        {
            return FileName;
        }
    }
}
