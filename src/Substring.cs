using System.Text.RegularExpressions;

namespace Valtavia
{
    /// <summary>
    /// Reads the season and episode code out of an episode file name, e.g. "Lost S01E05.mkv". A
    /// name without an SxxExx code gives "" from every method.
    /// </summary>
    public class Substring
    {
        private static readonly Regex code = new Regex(@"S(\d+)E(\d+)", RegexOptions.IgnoreCase);

        /// <summary>
        /// "Season01", which getEpisodeDetails turns into the query parameter "Season=01".
        /// </summary>
        public string substringSeason(string fileName)
        {
            Match m = code.Match(fileName);
            return m.Success ? "Season" + m.Groups[1].Value : "";
        }

        /// <summary>
        /// "Episode05", which getEpisodeDetails turns into the query parameter "Episode=05".
        /// </summary>
        public string substringEpisode(string fileName)
        {
            Match m = code.Match(fileName);
            return m.Success ? "Episode" + m.Groups[2].Value : "";
        }

        /// <summary>
        /// "S01E05", as used in the episode details file name.
        /// </summary>
        public string substringSeasonAndEpisode(string fileName)
        {
            Match m = code.Match(fileName);
            return m.Success ? m.Value.ToUpper() : "";
        }
    }
}
