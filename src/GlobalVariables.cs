/*
 * Holds the app's process-wide settings and media folder layout in static fields, along with
 * helpers for files, posters, details and connectivity. Settings live in an init text file of
 * "Label: value" lines. runInitFile creates that file with defaults when it is absent and parses
 * it into the fields, getters and setters expose the fields, and the write methods rewrite one
 * line of the file in place. Every path is built on basePath. The init file must exist, through
 * runInitFile or createInitFile, before any write method runs, since writeInit reads it first.
 */
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using Newtonsoft.Json;

namespace Valtavia
{
    public class GlobalVariables
    {
        /// <summary>
        /// Filled from the Key line by runInitFile or set directly by writeOmdbKey.
        /// </summary>
        private static String omdbKey = "";
        private static bool intro = false;
        private static bool dark = false;
        private static bool hideMovies = false;
        private static String version = "1.0 Release";
        private static string iconSize = "Medium";
        private static string defaultSorting = "Alphabetical Asc";
        /// <summary>
        /// Zero until setMovieCounter or setShowCounter runs; the counters are not refreshed on
        /// their own.
        /// </summary>
        private static long movieCounter;
        private static long showCounter;
        /// <summary>
        /// When the working directory contains "debug" in any case, a fixed media root is used
        /// instead. Either way the value ends with a separator, so callers append names such as
        /// "init.txt" without adding one.
        /// </summary>
        public static readonly string basePath = Environment.CurrentDirectory.ToLower().Contains("debug") ? "M:\\Media\\" : Environment.CurrentDirectory + Path.DirectorySeparatorChar; // change this for debugging and production
        public static readonly string initPath = basePath + "init.txt";
        /// <summary>
        /// Built with backslashes, like the folder names in createFoldersAndDefaults, so these
        /// paths assume Windows separators.
        /// </summary>
        public static readonly string defaultImagePath = basePath + "Movies\\Images\\Default.png";
        /// <summary>
        /// The OMDb service and the host pinged for the connection status, read once from the
        /// OMDB_URL and PING_HOST environment variables.
        /// </summary>
        public static readonly string omdbUrl = Environment.GetEnvironmentVariable("OMDB_URL") ?? "http://www.omdbapi.com/";
        public static readonly string pingHost = Environment.GetEnvironmentVariable("PING_HOST") ?? "www.google.com.mx";
        public static readonly string[] sorting = new string[] { "Alphabetical Asc", "Alphabetical Desc", "Rating Asc", "Rating Desc", "Runtime Asc", "Runtime Desc", "Release Year Asc", "Release Year Desc","Date Added Asc","Date Added Desc"};

        /// <summary>
        /// A missing file is ignored without a message. explorer.exe is handed the path so the file
        /// opens in its associated program, and launch errors are shown rather than thrown.
        /// </summary>
        public static void openMedia(string filepath)
        {
            if (System.IO.File.Exists(filepath))
            {
                try
                {
                    Process.Start("explorer.exe", filepath);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
            }
        }

        /// <summary>
        /// Expects a path with no extension and tries .png, then .jpg, then .jpeg, returning the
        /// first that exists; if both x.png and x.jpg exist, x.png wins. Null means none was found,
        /// and getImage treats that like any missing path.
        /// </summary>
        public static String checkImageFileExtension(String imagePath)
        {
            if (System.IO.File.Exists(imagePath + ".png"))
            {
                return imagePath + ".png";
            }

            if (System.IO.File.Exists(imagePath + ".jpg"))
            {
                return imagePath + ".jpg";
            }

            if (System.IO.File.Exists(imagePath + ".jpeg"))
            {
                return imagePath + ".jpeg";
            }

            return null;
        }

        /// <summary>
        /// Only the last dot counts, so "Movies\Heat.2.mkv" becomes "Movies\Heat.2".
        /// </summary>
        public static String stripFileExtension(string filePath)
        {
            // With no dot in the path, LastIndexOf returns -1 and the path is returned whole.
            int index = filePath.LastIndexOf('.');
            return index < 0 ? filePath : filePath.Substring(0, index);
        }

        public static Image getImage(String imagePath)
        {
            // This falls back to the default image when the path is missing. The result is always
            // scaled to 160 by 200. The file is read through System.IO and the source bitmap is
            // disposed, so the file is not kept locked.
            byte[] bytes = System.IO.File.ReadAllBytes(System.IO.File.Exists(imagePath) ? imagePath : defaultImagePath);
            using (MemoryStream stream = new MemoryStream(bytes))
            using (Bitmap img = new Bitmap(stream))
            {
                // The resized copy owns its own pixels, so it stays valid after the stream and
                // source bitmap are disposed; the caller owns the returned image.
                return new Bitmap(img, new Size(160, 200));
            }
        }

        /// <summary>
        /// Returns null when the file is missing, and also when the text deserializes to null, as
        /// an empty file or a bare null literal does. Malformed JSON throws a Newtonsoft exception
        /// to the caller.
        /// </summary>
        public static Details getDetails(String detailsPath)
        {
            if (!System.IO.File.Exists(detailsPath))
            {
                return null;
            }

            return JsonConvert.DeserializeObject<Details>(System.IO.File.ReadAllText(detailsPath));
        }



        /// <summary>
        /// openMedia returns as soon as the player is launched, so the sleep is what holds the
        /// calling thread for five seconds while the intro plays.
        /// </summary>
        public static void playIntro()
        {
            openMedia(basePath + "valtavia.mkv");
            Thread.Sleep(5000);
        }

        public static bool isMediaBasePath()
        {
            // basePath ends with the platform's separator, so the folder the app runs from must be
            // named exactly "Media".
            string separator = Path.DirectorySeparatorChar.ToString();
            if (!basePath.EndsWith(separator + "Media" + separator))
            {
                MessageBox.Show("Place the Valtavia.exe inside a Media folder to properly start app");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each folder is created only when absent, so repeated starts are harmless. The default
        /// image is downloaded only when it is missing, and a failed download is reported in a
        /// message box rather than thrown.
        /// </summary>
        public static void createFoldersAndDefaults()
        {
            if (!System.IO.Directory.Exists(basePath + "Movies"))
            {
                System.IO.Directory.CreateDirectory(basePath + "Movies");
            }

            if (!System.IO.Directory.Exists(basePath + "Tv"))
            {
                System.IO.Directory.CreateDirectory(basePath + "Tv");
            }

            if (!System.IO.Directory.Exists(basePath + "Movies\\Details"))
            {
                System.IO.Directory.CreateDirectory(basePath + "Movies\\Details");
            }

            if (!System.IO.Directory.Exists(basePath + "Movies\\Images"))
            {
                System.IO.Directory.CreateDirectory(basePath + "Movies\\Images");
            }

            if (!System.IO.File.Exists(defaultImagePath))
            {
                using (WebClient client = new WebClient())
                {
                    try
                    {
                        var url = "https://clipart-library.com/new_gallery/84-849218_cross-mark-red-sign-icon-mark-symbol-cross.png";
                        client.DownloadFile(new Uri(url), defaultImagePath);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Error getting default image" + Environment.NewLine + e.Message);
                    }
                }

            }
        }

        /// <summary>
        /// File.Create truncates any existing file, so this resets every setting to the defaults
        /// below. The trailing space before each line break is harmless, because runInitFile
        /// matches with Contains and trims values.
        /// </summary>
        public static void createInitFile()
        {
            String init = "Key: \r\nIntro: false \r\nDark: true \r\nHideMovies: false \r\nIconSize: Medium \r\nDefaultSorting: Alphabetical Asc \r\n";
            using (FileStream fs = System.IO.File.Create(initPath))
            {
                Byte[] defaultInit = new UTF8Encoding(true).GetBytes(init);
                fs.Write(defaultInit, 0, defaultInit.Length);
            }
        }

        /// <summary>
        /// A single ping to pingHost decides the result. Any exception, such as an unresolvable
        /// host, counts as offline, as does a host that does not answer ICMP.
        /// </summary>
        public static bool isConnectedToInternet()
        {
            try
            {
                using Ping myPing = new Ping();
                PingReply reply = myPing.Send(pingHost);
                return (reply.Status == IPStatus.Success);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Each line is lowercased and goes to the first label it contains, in the order tested;
        /// lines with no known label are ignored. Flags become true when "true" appears anywhere on
        /// their line, so "Dark: True" gives true and "Intro: false " gives false.
        /// </summary>
        public static void runInitFile()
        {
            if (!System.IO.File.Exists(initPath))
            {
                createInitFile();
            }

            String[] lines = System.IO.File.ReadAllLines(initPath);
            foreach (String line in lines)
            {
                if (line.ToLower().Contains("intro:"))
                {
                    intro = line.ToLower().Contains("true");
                }
                else if (line.ToLower().Contains("dark:"))
                {
                    dark = line.ToLower().Contains("true");
                }
                else if (line.ToLower().Contains("hidemovies:"))
                {
                    hideMovies = line.ToLower().Contains("true");
                }
                else if (line.ToLower().Contains("key:"))
                {
                    // The key and the default sorting are stored in lowercase here, while
                    // writeOmdbKey and setDefaultSorting keep the case they are given.
                    omdbKey = line.ToLower().Replace("key:", "").Trim();
                }
                else if (line.ToLower().Contains("defaultsorting:"))
                {
                    setDefaultSorting(line.ToLower().Replace("defaultsorting:", "").Trim());
                }
                else if (line.ToLower().Contains("iconsize:"))
                {
                    // Only "small" and "large" change the size; any other value leaves the current
                    // size, which starts as Medium.
                    if (line.ToLower().Contains("small"))
                    {
                        setIconSize("Small");
                    }
                    else if (line.ToLower().Contains("large"))
                    {
                        setIconSize("Large");
                    }

        }

            }
}



        public static bool getIntro()
        {
            return intro;
        }

        public static bool getDark()
        {
            return dark;
        }

        public static bool getHideMovies()
        {
            return hideMovies;
        }

        public static String getOmdbKey()
        {
            return omdbKey;
        }

        public static String getVersion()
        {
            return version;
        }

        public static String getDefaultSorting()
        {
           return defaultSorting;
        }

        public static void setIntro(bool introVar)
        {
            intro = introVar;
        }

        public static void setDark(bool darkVar)
        {
            dark = darkVar;
        }

        public static void setHideMovies(bool hideMoviesVar)
        {
            hideMovies = hideMoviesVar;
        }

        public static String getIconSize()
        {
            return iconSize;
        }

        public static void setIconSize(String size)
        {
            iconSize = size;
        }

        public static void setDefaultSorting(String sorting)
        {
            defaultSorting = sorting;
        }


        public static void setMovieCounter()
        {
            // Counts only files sitting directly in Movies, of any extension, so the Details and
            // Images subfolders are not counted.
            movieCounter = System.IO.Directory.GetFiles(basePath + "\\Movies\\", "*.*", SearchOption.TopDirectoryOnly).Length;
        }

        public static void setShowCounter()
        {
            // Counts the subfolders of Tv, treating each folder as one show.
            showCounter = System.IO.Directory.GetDirectories(basePath + "\\Tv\\", "*.*", SearchOption.TopDirectoryOnly).Length;
        }
        /// <summary>
        /// field must be the lowercase label with its colon, because it is matched against
        /// lowercased lines. Only the first matching line is replaced, with "field value", so
        /// writeDark(true) writes "dark: True". If no line matches, the file is rewritten unchanged
        /// and the setting is not added.
        /// </summary>
        public static void writeInit(string field, String value)
        {
            String[] lines = System.IO.File.ReadAllLines(initPath);
            for (int i = 0; i < lines.Length; ++i)
            {
                if (lines[i].ToLower().Contains(field))
                {
                    lines[i] = field + " " + value;
                    break;
                }
            }
            System.IO.File.WriteAllLines(initPath, lines);
        }

        public static void writeOmdbKey(String key)
        {
            GlobalVariables.omdbKey = key;
            writeInit("key:", key);
        }

        /// <summary>
        /// Only writeOmdbKey also updates its static field. This method and the other write methods
        /// change the file only, so callers need the matching setter for the change to take effect
        /// in the running session.
        /// </summary>
        public static void writeDark(bool dark)
        {
            writeInit("dark:", dark.ToString());
        }

        public static void writeIntro(bool intro)
        {
            writeInit("intro:", intro.ToString());
        }

        public static void writeHideMovies(Boolean hideMovies)
        {
            writeInit("hidemovies:", hideMovies.ToString());
        }

        public static void writeDefaultSorting(string defaultSorting)
        {
            writeInit("defaultsorting:", defaultSorting);
        }

        public static long getMovieCounter()
        {
            return movieCounter;
        }

        public static long getShowCounter()
        {
            return showCounter;
        }
    }

}
