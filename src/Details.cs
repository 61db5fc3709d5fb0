/*
 * Holds one card's metadata read from JSON, all as strings, so Year, RunTime and ImdbRating are
 * parsed only where DeckSortFilter sorts by them. Genre may hold several comma-separated names.
 */
namespace Valtavia
{
    public class Details
    {
		public string Title { get; set; }
		public string Year { get; set; }
		public string Rated { get; set; }
		public string Released { get; set; }
		public string RunTime { get; set; }
		public string Genre { get; set; }
		public string Director { get; set; }
		public string Writers { get; set; }
		public string Actors { get; set; }
		public string Plot { get; set; }
		public string Languages { get; set; }
		public string Countries { get; set; }
		public string Awards { get; set; }
		public string Poster { get; set; }
		public string ImdbRating { get; set; }
		public string ImdbId { get; set; }
		public string TotalSeasons { get; set; }

	}
}
