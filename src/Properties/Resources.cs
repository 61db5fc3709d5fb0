namespace Valtavia.Properties
{
    /// <summary>
    /// The star images that DetailsPopup shows for a rating, embedded in the program from the
    /// PNG files beside this one.
    /// </summary>
    internal static class Resources
    {
        internal static Image star_full_icon => load("star_full_icon.png");
        internal static Image star_half_full_icon => load("star_half_full_icon.png");
        internal static Image star_empty_icon => load("star_empty_icon.png");

        private static Image load(string name)
        {
            using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("Valtavia.Properties." + name))
            using (Image image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }
    }
}
