/*
 * Shows one title's saved details and poster in a fixed-size centred window, with buttons to
 * delete either file and a link to the title's IMDb page. The constructor parses the details JSON
 * at the given path, fills the designer's labels and adds ten star pictures for the rating. Both
 * paths are kept in properties, so the delete handlers act on the same files the window was built
 * from. ImdbId is set only when parsing succeeds and feeds the link handler.
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace Valtavia;

public partial class DetailsPopup : Form
{
    public String ImagePath { get; set; }
    public String DetailsPath { get; set; }
    public String DetailsJson { get; set; }
    public String ImdbId { get; set; }
    private void setup()
    {
        // Replaces the designer's client size, and must run before CenterToScreen, which centres
        // using the current bounds.
        SetBounds(0, 0, 1000,500);
        CenterToScreen();
    }


    public DetailsPopup(String imagepath, String detailspath)
    {
        InitializeComponent();
        setup();
        this.ImagePath = imagepath;
        this.DetailsPath = detailspath;
        // With no details file nothing is filled in, so the labels keep their placeholder text and
        // no stars are drawn.
        if (File.Exists(detailspath))
        {
            this.DetailsJson = File.ReadAllText(detailspath);
            Details details = JsonConvert.DeserializeObject<Details>(DetailsJson);
            if (details == null)
            {
                MessageBox.Show("Details file is not populated");
                return;
            }
            ImdbId = details.ImdbId;
            image.Image = GlobalVariables.getImage(ImagePath);
            title.Text = details.Title;
            released.Text = details.Released;
            runtime.Text = details.RunTime;
            genre.Text = details.Genre;
            actors.Text = details.Actors;
            plot.Text = details.Plot;
            Image full = Properties.Resources.star_full_icon;
            Image halfFull = Properties.Resources.star_half_full_icon;
            Image empty = Properties.Resources.star_empty_icon;
            double.TryParse(details.ImdbRating, out double rating);
            double roundDown = Math.Floor(rating);
            double roundUp = Math.Ceiling(rating);
            double decimalValue = rating - roundDown;
            // Star i is full once the rating reaches i. The one star at the rating's ceiling is
            // full above .7 of a point, half above .2, and otherwise empty. For 7.5, stars 1 to 7
            // are full, 8 is half, and 9 and 10 are empty; 7.8 fills star 8. An unparsable rating
            // stays 0 and gives ten empty stars.
            for (int i = 1; i <= 10; i++)
            {
                PictureBox p = new PictureBox();
                if (rating >= i)
                {
                    p.Image = full;
                }
                else if(roundUp==i && decimalValue>0.7)
                {
                    p.Image = full;
                }
                else if(roundUp==i && decimalValue > 0.2)
                {
                    p.Image = halfFull;
                }
                else
                {
                    p.Image = empty;
                }
                // Star 1 sits at x 370 and star 10 at 820, each 50 px apart and 48 px wide, level
                // with the Rating label.
                p.SetBounds(320 + (i * 50), 220, 48, 48);
                Controls.Add(p);
            }
        }
    }

    private void btn_delete_details_Click(object sender, EventArgs e)
    {
        DialogResult dialogResult = MessageBox.Show("Are you sure you want to delete the details file?", "Warning", MessageBoxButtons.YesNo);
        if (dialogResult == DialogResult.Yes)
        {
            System.IO.File.Delete(DetailsPath);
            MessageBox.Show("Details have been deleted");
        }
    }

    private void btn_delete_image_Click(object sender, EventArgs e)
    {
        DialogResult dialogResult = MessageBox.Show("Are you sure you want to delete the image file?", "Warning", MessageBoxButtons.YesNo);
        if (dialogResult == DialogResult.Yes)
        {
            System.IO.File.Delete(ImagePath);
            MessageBox.Show("Image has been deleted. Restart program to see changes.");
        }
    }

    private void imdb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        ProcessStartInfo psi = new ProcessStartInfo
        {
            FileName = "https://www.imdb.com/title/" + this.ImdbId + "/",
            UseShellExecute = true
        };
        System.Diagnostics.Process.Start(psi);
    }
}
