namespace Valtavia
{
    /// <summary>
    /// Lists a show's episodes: the files in its season folders whose names carry an SxxExx
    /// code, in season and episode order. Double-clicking an episode plays it.
    /// </summary>
    public class TvPopup : Form
    {
        public FileInfo[] Episodes { get; }
        private Substring sub = new Substring();
        private PictureBox image = new PictureBox();
        private Label title = new Label();
        private ListBox episodes = new ListBox();

        public TvPopup(String showPath, String imagePath, String name, String detailsPath)
        {
            Episodes = new DirectoryInfo(showPath).GetDirectories().SelectMany(season => season.GetFiles())
                .Where(ep => sub.substringSeasonAndEpisode(ep.Name).Length > 0)
                .OrderBy(ep => int.Parse(sub.substringSeason(ep.Name).Replace("Season", "")))
                .ThenBy(ep => int.Parse(sub.substringEpisode(ep.Name).Replace("Episode", "")))
                .ToArray();

            SetBounds(0, 0, 800, 500);
            CenterToScreen();
            Text = name;
            image.SetBounds(20, 20, 160, 200);
            image.Image = GlobalVariables.getImage(imagePath);
            title.SetBounds(20, 230, 160, 60);
            title.Font = new Font("Segoe UI", 14F, FontStyle.Regular, GraphicsUnit.Point);
            title.Text = name;
            episodes.SetBounds(200, 20, 560, 420);
            episodes.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point);
            foreach (FileInfo ep in Episodes)
            {
                // The title comes from the file that Get Episode Details writes, where one exists.
                string ses = sub.substringSeasonAndEpisode(ep.Name);
                Details details = GlobalVariables.getDetails(Path.Combine(ep.DirectoryName, "Details", name + " " + ses + ".txt"));
                episodes.Items.Add(details == null ? ses : ses + " - " + details.Title);
            }
            episodes.DoubleClick += (sender, e) =>
            {
                if (episodes.SelectedIndex >= 0) GlobalVariables.openMedia(Episodes[episodes.SelectedIndex].FullName);
            };
            Controls.Add(image);
            Controls.Add(title);
            Controls.Add(episodes);
        }
    }
}
