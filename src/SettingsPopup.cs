/*
 * Provides a settings window that edits stored preferences and runs batch jobs that fill a local
 * media library with metadata and poster images. Preference controls are loaded from
 * GlobalVariables in setup, and each change is written straight back through its set and write
 * methods. The three action buttons check connectivity, copy the checkbox choices into private
 * properties with setProps, and then walk the Movies and Tv folders under
 * GlobalVariables.basePath. Details jobs query the web service at GlobalVariables.omdbUrl and save
 * each successful JSON body as a .txt file. Image jobs read those saved files for a poster address
 * and download it, and every job reports to txt_log, filtered by the error and duplicate
 * checkboxes.
 */
using System.ComponentModel;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;

namespace Valtavia
{
    public class SettingsPopup : Form
    {
        /// <summary>
        /// Copied from cb_errors by setProps. When true, failed lookups, failed downloads and
        /// missing inputs are written to the log; otherwise they are skipped without a log entry.
        /// </summary>
        private bool Errors { get; set; }
        /// <summary>
        /// When true, items skipped because their output file already exists are logged.
        /// </summary>
        private bool Duplicates { get; set; }
        /// <summary>
        /// Movies and TvShows choose which half of the library getDetails and getImages process.
        /// getEpisodeDetails reads neither and always walks the Tv folder.
        /// </summary>
        private bool Movies { get; set; }
        private bool TvShows { get; set; }
        private bool Stop { get; set; }
        /// <summary>
        /// Splits episode file names into the season and episode query parts and the season-episode
        /// label used by getEpisodeDetails.
        /// </summary>
        private Substring sub = new Substring();

        /// <summary>
        /// Fills the controls from stored settings. InitializeComponent has already attached the
        /// change handlers, so setting the key text, checking a box or selecting a sorting here
        /// fires those handlers, which write the same value back through GlobalVariables.
        /// </summary>
        private void setup()
        {
            // The size is set before centering so that the centered position uses the final 600 by
            // 620 outer bounds, not the client size from InitializeComponent.
            SetBounds(0, 0, 600, 620);
            CenterToScreen();
            Text = "Version: " + GlobalVariables.getVersion();

            string key = GlobalVariables.getOmdbKey();
            // A null or empty stored key leaves the box untouched.
            if (!string.IsNullOrEmpty(key)) { txt_api_key.Text = key; }

            if (GlobalVariables.getDark()) { cb_dark.Checked = true; }
            if (GlobalVariables.getIntro()) { cb_intro.Checked = true; }
            if (GlobalVariables.getHideMovies()) { cb_hide_movies.Checked = true; }
            // Adds every sorting name and selects the one that matches the stored default,
            // ignoring case. For example, a stored "name" against an entry "Name" at index 1
            // selects index 1. If nothing matches, the box keeps no selection.
            for (int i = 0; i < GlobalVariables.sorting.Length; i++)
            {
                string sort = GlobalVariables.sorting[i];
                default_sorting.Items.Add(sort);
                if (sort.ToUpper().Equals(GlobalVariables.getDefaultSorting().ToUpper()))
                {
                    default_sorting.SelectedIndex = i;
                }
            }

            // The status label is set once when the window opens. Each button checks connectivity
            // again on its own before it runs.
            if (GlobalVariables.isConnectedToInternet())
            {
                web_status.Text = "Connected!";
                web_status.ForeColor = Color.Green;
            }
            else
            {
                web_status.Text = "Not Connected!";
                web_status.ForeColor = Color.Red;
            }

            // Appends the library counts to the checkbox captions, so "Movies" with a counter of
            // 12 reads "Movies (12)".
            cb_movies.Text += " (" + GlobalVariables.getMovieCounter() + ")";
            cb_shows.Text += " (" + GlobalVariables.getShowCounter() + ")";
        }

        /// <summary>
        /// The controls must exist before setup reads or fills them, which is why
        /// InitializeComponent runs first.
        /// </summary>
        public SettingsPopup()
        {
            InitializeComponent();
            setup();
        }

        /// <summary>
        /// Each button handler refuses to run offline. It then takes a snapshot of the checkboxes
        /// with setProps before it starts its job, because the jobs read the properties and not the
        /// controls.
        /// </summary>
        private void btn_episode_details_Click(object sender, EventArgs e)
        {
            if (!GlobalVariables.isConnectedToInternet())
            {
                MessageBox.Show("You are not currently connected to the internet");
                return;
            }
            setProps();
            getEpisodeDetails();
        }

        private void btn_details_Click(object sender, EventArgs e)
        {
            if (!GlobalVariables.isConnectedToInternet())
            {
                MessageBox.Show("You are not currently connected to the internet");
                return;
            }
            setProps();
            getDetails();
        }

        private void btn_images_Click(object sender, EventArgs e)
        {
            if (!GlobalVariables.isConnectedToInternet())
            {
                MessageBox.Show("You are not currently connected to the internet");
                return;
            }
            setProps();
            getImages();
        }

        /// <summary>
        /// Captures the filter checkboxes at click time. Changing a checkbox later only takes
        /// effect when setProps runs again on the next click.
        /// </summary>
        private void setProps()
        {
            Errors = cb_errors.Checked;
            Duplicates = cb_duplicates.Checked;
            Movies = cb_movies.Checked;
            TvShows = cb_shows.Checked;
        }

        /// <summary>
        /// Walks the Tv\&lt;show&gt;\&lt;season&gt; folders. For every file in a season folder, it
        /// fetches that episode's details unless "&lt;season&gt;\Details\&lt;show&gt;
        /// &lt;season-episode&gt;.txt" already exists. When the show-level file written by
        /// getTvDetails is present, it supplies an IMDb id, so the lookup is by id instead of by
        /// folder name. Because this is an async void method, it returns to the caller at its first
        /// incomplete await, and later steps resume on the UI thread, where the log is appended.
        /// </summary>
        private async void getEpisodeDetails()
        {
            string key = GlobalVariables.getOmdbKey();
            string tvPath = GlobalVariables.basePath + "Tv";
            txt_log.Clear();

            // The key is checked after the log is cleared, so a missing key leaves an empty log
            // and only the message box.
            if (string.IsNullOrEmpty(GlobalVariables.getOmdbKey()))
            {
                MessageBox.Show("Please generate an api key before trying to get episode details");
                return;
            }

            DirectoryInfo di = new DirectoryInfo(tvPath);
            DirectoryInfo[] showsDirs = di.GetDirectories();

            foreach (DirectoryInfo sd in showsDirs)
            {
                string name = sd.Name;
                // Every subfolder of a show is treated as a season. Only files directly inside a
                // season folder are treated as episodes, so the Details folder created below is
                // never looked up itself.
                DirectoryInfo[] seasonsDirs = sd.GetDirectories();

                foreach (DirectoryInfo se in seasonsDirs)
                {
                    string seasonPath = se.FullName;
                    // The folder is created before the episode loop so that File.Create below
                    // always has a folder to write into.
                    if (!Directory.Exists(seasonPath + "\\Details"))
                    {
                        Directory.CreateDirectory(seasonPath + "\\Details");
                    }

                    foreach (FileInfo ep in se.GetFiles())
                    {
                        string substringSeason = sub.substringSeason(ep.Name);
                        string substringEpisode = sub.substringEpisode(ep.Name);
                        // ses only names the output file and the log entries. The query uses the
                        // separate season and episode parts.
                        string ses = sub.substringSeasonAndEpisode(ep.Name);

                        // This existence check is the skip rule: deleting a details file makes the
                        // next run fetch it again.
                        if (File.Exists(seasonPath + "\\Details\\" + name + " " + ses + ".txt"))
                        {
                            if (Duplicates)
                            {
                                txt_log.AppendText("Details already exists [" + name + " " + ses + "]" + Environment.NewLine);
                            }
                            continue;
                        }

                        string apiCall = "";
                        string showFile = sd.FullName + "\\" + name + ".txt";
                        if (File.Exists(showFile))
                        {
                            // Only ImdbId is used from the show file. A show file with an empty
                            // ImdbId falls back to the title lookup, the same as a missing file.
                            Details showDetails = JsonConvert.DeserializeObject<Details>(File.ReadAllText(showFile));
                            if (showDetails.ImdbId.Length > 0)
                            {
                                apiCall = GlobalVariables.omdbUrl + "?apikey=" + key + "&i=" + showDetails.ImdbId + "&" + substringSeason + "&" + substringEpisode + "&plot=full";
                            }
                            else
                            {
                                apiCall = GlobalVariables.omdbUrl + "?apikey=" + key + "&t=" + Uri.EscapeDataString(name) + "&" + substringSeason + "&" + substringEpisode + "&plot=full";
                            }
                        }
                        else
                        {
                            apiCall = GlobalVariables.omdbUrl + "?apikey=" + key + "&t=" + Uri.EscapeDataString(name) + "&" + substringSeason + "&" + substringEpisode + "&plot=full";
                        }
                        // Inserts "=" after the season and episode words so the parsed parts
                        // become query parameters. The title is escaped, so only those parts
                        // follow an "&".
                        apiCall = apiCall.Replace("&Season", "&Season=");
                        apiCall = apiCall.Replace("&Episode", "&Episode=");

                        // The key is also in the query string, so a request needs no other
                        // authentication. A request that fails to connect or times out is logged
                        // as failed.
                        using var client = new HttpClient() { BaseAddress = new Uri(apiCall), DefaultRequestHeaders = { Accept = { new MediaTypeWithQualityHeaderValue("application/json") } } };
                        HttpResponseMessage requestResponse = null;
                        try { requestResponse = client.GetAsync(apiCall).Result; } catch (Exception) { }

                        // A null response means the request threw. Either way the episode counts
                        // as failed, and because no file is written it is tried again on the next
                        // run.
                        if (requestResponse == null || !requestResponse.IsSuccessStatusCode)
                        {
                            if (Errors)
                            {
                                txt_log.AppendText("API request failed [" + name + " " + ses + "]" + Environment.NewLine);
                            }
                            continue;
                        }

                        string responseString = await requestResponse.Content.ReadAsStringAsync();
                        // Only the Response and Error fields are read; the body is saved whole.
                        DetailErrors result = JsonConvert.DeserializeObject<DetailErrors>(responseString);

                        // A success status is not enough on its own. A body whose Response is
                        // false is reported with the service's own Error text, nothing is saved,
                        // and the episode is tried again next time.
                        if (!result.Response)
                        {
                            if (Errors)
                            {
                                txt_log.AppendText(result.Error + " [" + name + " " + ses + "]" + Environment.NewLine);
                            }
                            continue;
                        }

                        // The raw JSON body is saved under the same name the skip check looks for,
                        // so later runs skip this episode. GetBytes returns only the encoded text,
                        // so the file starts without a byte-order mark even though the encoding is
                        // built with one.
                        using (FileStream fs = File.Create(seasonPath + "\\Details\\" + name + " " + ses + ".txt"))
                        {
                            byte[] info = new UTF8Encoding(true).GetBytes(responseString);
                            fs.Write(info, 0, info.Length);
                        }
                        // Success is always logged, whatever the Errors and Duplicates filters
                        // say.
                        txt_log.AppendText("Added details [" + name + " " + ses + "]" + Environment.NewLine);

                    }
                }
            }
        }

        /// <summary>
        /// Runs the movie job and then the TV job, for whichever checkboxes were captured. Both are
        /// async void, so getTvDetails starts once getMovieDetails reaches its first incomplete
        /// await, and their log lines can interleave.
        /// </summary>
        private void getDetails()
        {
            txt_log.Clear();

            if (string.IsNullOrEmpty(GlobalVariables.getOmdbKey()))
            {
                MessageBox.Show("Please generate an api key before trying to get details");
                return;
            }

            if (Movies)
            {
                getMovieDetails();
            }
            if (TvShows)
            {
                getTvDetails();
            }
        }

        /// <summary>
        /// Treats each file directly in the Movies folder as one movie. It looks the movie up by
        /// its name without the extension and saves the body to Movies\Details\&lt;name&gt;.txt,
        /// which getMovieImages later reads for the poster address.
        /// </summary>
        private async void getMovieDetails()
        {

            string key = GlobalVariables.getOmdbKey();
            string moviesPath = GlobalVariables.basePath + "Movies";
            string movieDetailsPath = GlobalVariables.basePath + "Movies\\Details";

            if (!Directory.Exists(movieDetailsPath))
            {
                Directory.CreateDirectory(movieDetailsPath);
                txt_log.AppendText("Movie Detail folder created" + Environment.NewLine);
            }

            DirectoryInfo di = new DirectoryInfo(moviesPath);
            FileInfo[] movieFiles = di.GetFiles();

            foreach (FileInfo m in movieFiles)
            {
                string movieName = m.Name;
                string strippedName = GlobalVariables.stripFileExtension(movieName);
                string path = movieDetailsPath + "\\" + strippedName + ".txt";

                if (File.Exists(path))
                {
                    if (Duplicates)
                    {
                        txt_log.AppendText("Details file already exists [" + strippedName + "]" + Environment.NewLine);
                    }
                    continue;
                }

                // Movies are looked up by title only. The escaping keeps spaces and symbols from
                // breaking the query, so "Up & Away" is sent as "Up%20%26%20Away".
                string apiCall = GlobalVariables.omdbUrl + "?apikey=" + key + "&t=" + Uri.EscapeDataString(strippedName) + "&plot=full";

                using var client = new HttpClient() { BaseAddress = new Uri(apiCall), DefaultRequestHeaders = { Accept = { new MediaTypeWithQualityHeaderValue("application/json") } } };
                HttpResponseMessage requestResponse = null;
                try { requestResponse = client.GetAsync(apiCall).Result; } catch (Exception) { }

                // Failures follow the same rules as in getEpisodeDetails: nothing is written, so
                // the movie is tried again on the next run.
                if (requestResponse == null || !requestResponse.IsSuccessStatusCode)
                {
                    if (Errors)
                    {
                        txt_log.AppendText("API request failed [" + strippedName + "]" + Environment.NewLine);
                    }
                    continue;
                }

                string responseString = await requestResponse.Content.ReadAsStringAsync();
                DetailErrors result = JsonConvert.DeserializeObject<DetailErrors>(responseString);

                if (!result.Response)
                {
                    if (Errors)
                    {
                        txt_log.AppendText(result.Error + " [" + strippedName + "]" + Environment.NewLine);
                    }
                    continue;
                }

                using (FileStream fs = File.Create(path))
                {
                    byte[] info = new UTF8Encoding(true).GetBytes(responseString);
                    fs.Write(info, 0, info.Length);
                }

                txt_log.AppendText("Added details [" + strippedName + "]" + Environment.NewLine);

            }
        }

        /// <summary>
        /// Treats each subfolder of Tv as a show and stores its details inside the show folder as
        /// &lt;show&gt;\&lt;show&gt;.txt. getEpisodeDetails reads that file for the IMDb id and
        /// getTvImages reads it for the poster, so it should be fetched before those jobs run.
        /// </summary>
        private async void getTvDetails()
        {

            string key = GlobalVariables.getOmdbKey();
            string tvPath = GlobalVariables.basePath + "Tv";

            DirectoryInfo di = new DirectoryInfo(tvPath);
            DirectoryInfo[] showDirs = di.GetDirectories();

            foreach (DirectoryInfo sd in showDirs)
            {

                string name = sd.Name;
                // This path is built from tvPath and points at the same folder as sd.FullName.
                string path = tvPath + "\\" + name + "\\" + name + ".txt";

                if (File.Exists(path))
                {
                    if (Duplicates)
                    {
                        txt_log.AppendText("Details file already exists [" + name + "]" + Environment.NewLine);
                    }
                    continue;
                }

                string apiCall = GlobalVariables.omdbUrl + "?apikey=" + key + "&t=" + Uri.EscapeDataString(name) + "&plot=full";

                using var client = new HttpClient() { BaseAddress = new Uri(apiCall), DefaultRequestHeaders = { Accept = { new MediaTypeWithQualityHeaderValue("application/json") } } };
                HttpResponseMessage requestResponse = null;
                try { requestResponse = client.GetAsync(apiCall).Result; } catch (Exception) { }

                if (requestResponse == null || !requestResponse.IsSuccessStatusCode)
                {
                    if (Errors)
                    {
                        txt_log.AppendText("API request failed [" + name + "]" + Environment.NewLine);
                    }
                    continue;
                }

                string responseString = await requestResponse.Content.ReadAsStringAsync();
                DetailErrors result = JsonConvert.DeserializeObject<DetailErrors>(responseString);

                if (!result.Response)
                {
                    if (Errors)
                    {
                        txt_log.AppendText(result.Error + " [" + name + "]" + Environment.NewLine);
                    }
                    continue;
                }

                using (FileStream fs = File.Create(path))
                {
                    byte[] info = new UTF8Encoding(true).GetBytes(responseString);
                    fs.Write(info, 0, info.Length);
                }

                txt_log.AppendText("Added details [" + name + "]" + Environment.NewLine);
            }
        }

        /// <summary>
        /// Needs no API key, but depends on details files that are already saved; items without one
        /// are skipped. The movie and TV methods are synchronous, so the restart note is appended
        /// only after both have finished.
        /// </summary>
        private void getImages()
        {
            txt_log.Clear();

            if (Movies)
            {
                getMovieImages();
            }
            if (TvShows)
            {
                getTvImages();
            }

            txt_log.AppendText("Please restart application for image changes to take effect" + Environment.NewLine);
        }

        /// <summary>
        /// For each movie file, downloads the Poster address from its saved details into
        /// Movies\Images\&lt;name&gt;.jpg. Movies that already have an image are skipped.
        /// </summary>
        private void getMovieImages()
        {

            string moviesPath = GlobalVariables.basePath + "Movies";
            string movieDetailsPath = GlobalVariables.basePath + "Movies\\Details";
            string movieImagesPath = GlobalVariables.basePath + "Movies\\Images";

            if (!Directory.Exists(movieImagesPath))
            {
                Directory.CreateDirectory(movieImagesPath);
                txt_log.AppendText("Movie Images folder created" + Environment.NewLine);
            }

            DirectoryInfo di = new DirectoryInfo(moviesPath);
            foreach (FileInfo m in di.GetFiles())
            {

                string name = GlobalVariables.stripFileExtension(m.Name);

                // A non-null result from checkImageFileExtension is taken to mean that an image
                // already exists for this name, so the movie is skipped.
                string existingImagePath = GlobalVariables.checkImageFileExtension(movieImagesPath + "\\" + name);
                if (existingImagePath != null)
                {
                    if (Duplicates)
                    {
                        txt_log.AppendText("Image already exists [" + name + "]" + Environment.NewLine);
                    }
                    continue;
                }

                string detailsFile = movieDetailsPath + "\\" + name + ".txt";
                if (!File.Exists(detailsFile))
                {
                    if (Errors)
                    {
                        txt_log.AppendText("Details file does not exist [" + name + "]" + Environment.NewLine);
                    }
                    continue;
                }

                // DeserializeObject returns null when the saved file holds no JSON value, such as
                // an empty file, and that case is handled here.
                Details details = JsonConvert.DeserializeObject<Details>(File.ReadAllText(detailsFile));
                if (details == null)
                {
                    if (Errors)
                    {
                        txt_log.AppendText("Empty Detail Object [" + name + "]" + Environment.NewLine);
                    }
                    continue;
                }
                string url = details.Poster;

                if (string.IsNullOrEmpty(url))
                {
                    if (Errors)
                    {
                        txt_log.AppendText("Empty url in details [" + name + "]" + Environment.NewLine);
                    }
                    continue;
                }

                // "N/A" is treated the same as a missing poster and skipped.
                if (url.Equals("N/A"))
                {
                    if (Errors)
                    {
                        txt_log.AppendText("Url is N/A [" + name + "]" + Environment.NewLine);
                    }
                    continue;
                }

                using WebClient client = new();
                // The file is always named .jpg, whatever format the address serves. A failed
                // download is logged with the exception message when errors are shown, and the
                // loop moves on.
                try
                {
                    client.DownloadFile(new Uri(url), movieImagesPath + "\\" + name + ".jpg");
                    txt_log.AppendText("Added image [" + name + "]" + Environment.NewLine);
                }
                catch (Exception ex)
                {
                    if (Errors)
                    {
                        txt_log.AppendText("Error getting image [" + name + "]" + Environment.NewLine);
                        txt_log.AppendText(ex.Message + Environment.NewLine);
                    }
                }
            }
        }

        /// <summary>
        /// Works like getMovieImages, but for shows: it reads the details from the show folder and
        /// writes the poster there too, as &lt;show&gt;\&lt;show&gt;.jpg beside
        /// &lt;show&gt;\&lt;show&gt;.txt.
        /// </summary>
        private void getTvImages()
        {

            string tvPath = GlobalVariables.basePath + "Tv";

            DirectoryInfo di = new DirectoryInfo(tvPath);
            DirectoryInfo[] showDirs = di.GetDirectories();

            foreach (DirectoryInfo sd in showDirs)
            {

                string name = sd.Name;

                // Looks for an existing image named after the show inside its own folder.
                string existingImagePath = GlobalVariables.checkImageFileExtension(tvPath + "\\" + name + "\\" + name);
                if (existingImagePath != null)
                {
                    if (Duplicates)
                    {
                        txt_log.AppendText("Image already exists [" + name + "]" + Environment.NewLine);
                    }
                    continue;
                }

                string detailsFile = tvPath + "\\" + name + "\\" + name + ".txt";
                if (!File.Exists(detailsFile))
                {
                    if (Errors)
                    {
                        txt_log.AppendText("Details file does not exist [" + name + "]" + Environment.NewLine);
                    }
                    continue;
                }

                Details details = JsonConvert.DeserializeObject<Details>(File.ReadAllText(detailsFile));
                if (details == null)
                {
                    if (Errors)
                    {
                        txt_log.AppendText("Empty Detail Object [" + name + "]" + Environment.NewLine);
                    }
                    continue;
                }
                string url = details.Poster;

                if (string.IsNullOrEmpty(url))
                {
                    if (Errors)
                    {
                        txt_log.AppendText("Empty url in details [" + name + "]" + Environment.NewLine);
                    }
                    continue;
                }

                if (url.Equals("N/A"))
                {
                    if (Errors)
                    {
                        txt_log.AppendText("Url is N/A [" + name + "]" + Environment.NewLine);
                    }
                    continue;
                }

                using WebClient client = new();
                try
                {
                    client.DownloadFile(new Uri(url), tvPath + "\\" + name + "\\" + name + ".jpg");
                    txt_log.AppendText("Added image [" + name + "]" + Environment.NewLine);
                }
                catch (Exception ex)
                {
                    if (Errors)
                    {
                        txt_log.AppendText("Error getting image [" + name + "]" + Environment.NewLine);
                        txt_log.AppendText(ex.Message + Environment.NewLine);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the key sign-up page in the default browser. UseShellExecute must be true for a
        /// web address to open this way on .NET Core and later.
        /// </summary>
        private void link_omdbapi_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = "https://www.omdbapi.com/apikey.aspx", UseShellExecute = true });
        }

        /// <summary>
        /// Saves the key on every text change, including each keystroke and the assignment made in
        /// setup, so the stored key tracks the box.
        /// </summary>
        private void txt_api_key_TextChanged(object sender, EventArgs e)
        {
            TextBox? tb = sender as TextBox;
            if (tb != null)
            {
                GlobalVariables.writeOmdbKey(tb.Text);
            }
        }

        /// <summary>
        /// Updates the in-memory setting first and then persists it, so code that reads
        /// GlobalVariables sees the change at once.
        /// </summary>
        private void cb_dark_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox? cb = sender as CheckBox;
            if (cb == null)
            {
                return;
            }
            GlobalVariables.setDark(cb.Checked);
            GlobalVariables.writeDark(cb.Checked);
        }

        private void cb_intro_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox? cb = sender as CheckBox;
            if (cb == null)
            {
                return;
            }
            GlobalVariables.setIntro(cb.Checked);
            GlobalVariables.writeIntro(cb.Checked);
        }

        /// <summary>
        /// Uses the same update-then-persist pattern, for the hide-movies setting.
        /// </summary>
        private void cb_hide_movies_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox? cb = sender as CheckBox;
            if (cb == null)
            {
                return;
            }
            GlobalVariables.setHideMovies(cb.Checked);
            GlobalVariables.writeHideMovies(cb.Checked);
        }

        /// <summary>
        /// With the DropDownList style, Text is the selected item's name, so the chosen sorting is
        /// stored as text. The initial selection made in setup also arrives here.
        /// </summary>
        private void cb_default_sorting_SelectedIndexChanged(object sender, EventArgs e)
        {
            GlobalVariables.setDefaultSorting(default_sorting.Text);
            GlobalVariables.writeDefaultSorting(default_sorting.Text);
        }

        /// <summary>
        /// Disposes the components container only when called from Dispose rather than from a
        /// finalizer, then lets Form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, sets its position, size and text, and attaches the event
        /// handlers; this runs before setup fills the controls. Movies and Tv Shows start checked,
        /// the sorting box accepts only listed items, and the fixed border with no maximize or
        /// minimize box keeps the layout at its set size.
        /// </summary>
        private void InitializeComponent()
        {
            this.txt_log = new System.Windows.Forms.TextBox();
            this.lbl_log_t = new System.Windows.Forms.Label();
            this.btn_details = new System.Windows.Forms.Button();
            this.btn_images = new System.Windows.Forms.Button();
            this.cb_errors = new System.Windows.Forms.CheckBox();
            this.cb_duplicates = new System.Windows.Forms.CheckBox();
            this.txt_api_key = new System.Windows.Forms.TextBox();
            this.lbl_api_key = new System.Windows.Forms.Label();
            this.link_omdbapi = new System.Windows.Forms.LinkLabel();
            this.cb_movies = new System.Windows.Forms.CheckBox();
            this.cb_shows = new System.Windows.Forms.CheckBox();
            this.btn_episode_details = new System.Windows.Forms.Button();
            this.lbl_web_status = new System.Windows.Forms.Label();
            this.web_status = new System.Windows.Forms.Label();
            this.cb_dark = new System.Windows.Forms.CheckBox();
            this.cb_intro = new System.Windows.Forms.CheckBox();
            this.cb_hide_movies = new System.Windows.Forms.CheckBox();
            this.default_sorting = new System.Windows.Forms.ComboBox();
            this.lbl_default_sorting_t = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txt_log
            // 
            this.txt_log.Location = new System.Drawing.Point(38, 259);
            this.txt_log.Multiline = true;
            this.txt_log.Name = "txt_log";
            this.txt_log.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_log.Size = new System.Drawing.Size(506, 284);
            this.txt_log.TabIndex = 0;
            this.txt_log.TabStop = false;
            // 
            // lbl_log_t
            // 
            this.lbl_log_t.AutoSize = true;
            this.lbl_log_t.Location = new System.Drawing.Point(38, 241);
            this.lbl_log_t.Name = "lbl_log_t";
            this.lbl_log_t.Size = new System.Drawing.Size(68, 15);
            this.lbl_log_t.TabIndex = 1;
            this.lbl_log_t.Text = "Output Log";
            // 
            // btn_details
            // 
            this.btn_details.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btn_details.Location = new System.Drawing.Point(57, 76);
            this.btn_details.Name = "btn_details";
            this.btn_details.Size = new System.Drawing.Size(99, 44);
            this.btn_details.TabIndex = 1;
            this.btn_details.Text = "Get Details";
            this.btn_details.UseVisualStyleBackColor = true;
            this.btn_details.Click += new System.EventHandler(this.btn_details_Click);
            // 
            // btn_images
            // 
            this.btn_images.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btn_images.Location = new System.Drawing.Point(57, 135);
            this.btn_images.Name = "btn_images";
            this.btn_images.Size = new System.Drawing.Size(99, 44);
            this.btn_images.TabIndex = 2;
            this.btn_images.Text = "Get Images";
            this.btn_images.UseVisualStyleBackColor = true;
            this.btn_images.Click += new System.EventHandler(this.btn_images_Click);
            // 
            // cb_errors
            // 
            this.cb_errors.AutoSize = true;
            this.cb_errors.Location = new System.Drawing.Point(186, 76);
            this.cb_errors.Name = "cb_errors";
            this.cb_errors.Size = new System.Drawing.Size(88, 19);
            this.cb_errors.TabIndex = 3;
            this.cb_errors.Text = "Show Errors";
            this.cb_errors.UseVisualStyleBackColor = true;
            // 
            // cb_duplicates
            // 
            this.cb_duplicates.AutoSize = true;
            this.cb_duplicates.Location = new System.Drawing.Point(186, 101);
            this.cb_duplicates.Name = "cb_duplicates";
            this.cb_duplicates.Size = new System.Drawing.Size(113, 19);
            this.cb_duplicates.TabIndex = 4;
            this.cb_duplicates.Text = "Show Duplicates";
            this.cb_duplicates.UseVisualStyleBackColor = true;
            // 
            // txt_api_key
            // 
            this.txt_api_key.Location = new System.Drawing.Point(434, 40);
            this.txt_api_key.Name = "txt_api_key";
            this.txt_api_key.Size = new System.Drawing.Size(100, 23);
            this.txt_api_key.TabIndex = 5;
            this.txt_api_key.TextChanged += new System.EventHandler(this.txt_api_key_TextChanged);
            // 
            // lbl_api_key
            // 
            this.lbl_api_key.AutoSize = true;
            this.lbl_api_key.Location = new System.Drawing.Point(434, 22);
            this.lbl_api_key.Name = "lbl_api_key";
            this.lbl_api_key.Size = new System.Drawing.Size(77, 15);
            this.lbl_api_key.TabIndex = 6;
            this.lbl_api_key.Text = "Enter API Key";
            // 
            // link_omdbapi
            // 
            this.link_omdbapi.AutoSize = true;
            this.link_omdbapi.Location = new System.Drawing.Point(434, 66);
            this.link_omdbapi.Name = "link_omdbapi";
            this.link_omdbapi.Size = new System.Drawing.Size(93, 15);
            this.link_omdbapi.TabIndex = 7;
            this.link_omdbapi.TabStop = true;
            this.link_omdbapi.Text = "Get Free API Key";
            this.link_omdbapi.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_omdbapi_LinkClicked);
            // 
            // cb_movies
            // 
            this.cb_movies.AutoSize = true;
            this.cb_movies.Checked = true;
            this.cb_movies.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_movies.Location = new System.Drawing.Point(186, 135);
            this.cb_movies.Name = "cb_movies";
            this.cb_movies.Size = new System.Drawing.Size(64, 19);
            this.cb_movies.TabIndex = 8;
            this.cb_movies.Text = "Movies";
            this.cb_movies.UseVisualStyleBackColor = true;
            // 
            // cb_shows
            // 
            this.cb_shows.AutoSize = true;
            this.cb_shows.Checked = true;
            this.cb_shows.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_shows.Location = new System.Drawing.Point(186, 160);
            this.cb_shows.Name = "cb_shows";
            this.cb_shows.Size = new System.Drawing.Size(74, 19);
            this.cb_shows.TabIndex = 9;
            this.cb_shows.Text = "Tv Shows";
            this.cb_shows.UseVisualStyleBackColor = true;
            // 
            // btn_episode_details
            // 
            this.btn_episode_details.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btn_episode_details.Location = new System.Drawing.Point(57, 16);
            this.btn_episode_details.Name = "btn_episode_details";
            this.btn_episode_details.Size = new System.Drawing.Size(156, 44);
            this.btn_episode_details.TabIndex = 10;
            this.btn_episode_details.Text = "Get Episode Details";
            this.btn_episode_details.UseVisualStyleBackColor = true;
            this.btn_episode_details.Click += new System.EventHandler(this.btn_episode_details_Click);
            // 
            // lbl_web_status
            // 
            this.lbl_web_status.AutoSize = true;
            this.lbl_web_status.Location = new System.Drawing.Point(38, 551);
            this.lbl_web_status.Name = "lbl_web_status";
            this.lbl_web_status.Size = new System.Drawing.Size(142, 15);
            this.lbl_web_status.TabIndex = 11;
            this.lbl_web_status.Text = "Web Connectivity Status: ";
            // 
            // web_status
            // 
            this.web_status.AutoSize = true;
            this.web_status.Location = new System.Drawing.Point(186, 551);
            this.web_status.Name = "web_status";
            this.web_status.Size = new System.Drawing.Size(36, 15);
            this.web_status.TabIndex = 12;
            this.web_status.Text = "Temp";
            // 
            // cb_dark
            // 
            this.cb_dark.AutoSize = true;
            this.cb_dark.Location = new System.Drawing.Point(434, 96);
            this.cb_dark.Name = "cb_dark";
            this.cb_dark.Size = new System.Drawing.Size(84, 19);
            this.cb_dark.TabIndex = 13;
            this.cb_dark.Text = "Dark Mode";
            this.cb_dark.UseVisualStyleBackColor = true;
            this.cb_dark.CheckedChanged += new System.EventHandler(this.cb_dark_CheckedChanged);
            // 
            // cb_intro
            // 
            this.cb_intro.AutoSize = true;
            this.cb_intro.Location = new System.Drawing.Point(434, 121);
            this.cb_intro.Name = "cb_intro";
            this.cb_intro.Size = new System.Drawing.Size(83, 19);
            this.cb_intro.TabIndex = 14;
            this.cb_intro.Text = "Show Intro";
            this.cb_intro.UseVisualStyleBackColor = true;
            this.cb_intro.CheckedChanged += new System.EventHandler(this.cb_intro_CheckedChanged);
            // 
            // cb_hide_movies
            // 
            this.cb_hide_movies.AutoSize = true;
            this.cb_hide_movies.Location = new System.Drawing.Point(434, 146);
            this.cb_hide_movies.Name = "cb_hide_movies";
            this.cb_hide_movies.Size = new System.Drawing.Size(92, 19);
            this.cb_hide_movies.TabIndex = 15;
            this.cb_hide_movies.Text = "Hide Movies";
            this.cb_hide_movies.UseVisualStyleBackColor = true;
            this.cb_hide_movies.CheckedChanged += new System.EventHandler(this.cb_hide_movies_CheckedChanged);
            // 
            // default_sorting
            // 
            this.default_sorting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.default_sorting.FormattingEnabled = true;
            this.default_sorting.Location = new System.Drawing.Point(382, 201);
            this.default_sorting.Name = "default_sorting";
            this.default_sorting.Size = new System.Drawing.Size(162, 23);
            this.default_sorting.TabIndex = 16;
            this.default_sorting.SelectedIndexChanged += new System.EventHandler(this.cb_default_sorting_SelectedIndexChanged);
            // 
            // lbl_default_sorting_t
            // 
            this.lbl_default_sorting_t.AutoSize = true;
            this.lbl_default_sorting_t.Location = new System.Drawing.Point(420, 183);
            this.lbl_default_sorting_t.Name = "lbl_default_sorting_t";
            this.lbl_default_sorting_t.Size = new System.Drawing.Size(86, 15);
            this.lbl_default_sorting_t.TabIndex = 17;
            this.lbl_default_sorting_t.Text = "Default Sorting";
            // 
            // SettingsPopup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(578, 580);
            this.Controls.Add(this.lbl_default_sorting_t);
            this.Controls.Add(this.default_sorting);
            this.Controls.Add(this.cb_hide_movies);
            this.Controls.Add(this.cb_intro);
            this.Controls.Add(this.cb_dark);
            this.Controls.Add(this.web_status);
            this.Controls.Add(this.lbl_web_status);
            this.Controls.Add(this.btn_episode_details);
            this.Controls.Add(this.cb_shows);
            this.Controls.Add(this.cb_movies);
            this.Controls.Add(this.link_omdbapi);
            this.Controls.Add(this.lbl_api_key);
            this.Controls.Add(this.txt_api_key);
            this.Controls.Add(this.cb_duplicates);
            this.Controls.Add(this.cb_errors);
            this.Controls.Add(this.btn_images);
            this.Controls.Add(this.btn_details);
            this.Controls.Add(this.lbl_log_t);
            this.Controls.Add(this.txt_log);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsPopup";
            this.Text = "SettingsPopup";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Shared output for all jobs. Each button's job clears it before starting.
        /// </summary>
        private System.Windows.Forms.TextBox txt_log;
        private System.Windows.Forms.Label lbl_log_t;
        private System.Windows.Forms.Button btn_details;
        private System.Windows.Forms.Button btn_images;
        private System.Windows.Forms.CheckBox cb_errors;
        private System.Windows.Forms.CheckBox cb_duplicates;
        private System.Windows.Forms.TextBox txt_api_key;
        private System.Windows.Forms.Label lbl_api_key;
        private System.Windows.Forms.LinkLabel link_omdbapi;
        private System.Windows.Forms.CheckBox cb_movies;
        private System.Windows.Forms.CheckBox cb_shows;
        private System.Windows.Forms.Button btn_episode_details;
        private System.Windows.Forms.Label lbl_web_status;
        /// <summary>
        /// Its placeholder text is replaced in setup with the connectivity result.
        /// </summary>
        private System.Windows.Forms.Label web_status;
        private System.Windows.Forms.CheckBox cb_dark;
        private System.Windows.Forms.CheckBox cb_intro;
        private System.Windows.Forms.CheckBox cb_hide_movies;
        /// <summary>
        /// Holds the names from GlobalVariables.sorting, which setup adds.
        /// </summary>
        private System.Windows.Forms.ComboBox default_sorting;
        private System.Windows.Forms.Label lbl_default_sorting_t;

    }
}
