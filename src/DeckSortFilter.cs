/*
 * Drives search, genre filter and sort for the decks. Every change reruns the selected sort. Each
 * sort finds the Decks that share a parent with this control's Header. It maps card names to one
 * sort key, orders that map, resets the deck and places only the listed cards that filterOutCard
 * keeps. So cards that have no usable key stay hidden, and Search and Filter persist between
 * sorts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;

namespace Valtavia
{
    public partial class DeckSortFilter : UserControl
    {
        /// <summary>
        /// Null or empty means no search; searchChange sets it from the text box.
        /// </summary>
        public string Search { get; set; }
        /// <summary>
        /// The chosen genre text; null until a genre is picked.
        /// </summary>
        public string Filter { get; set; }

        public DeckSortFilter()
        {
            InitializeComponent();
            // Setting SelectedIndex to 0 needs GlobalVariables.sorting to have at least one entry.
            populateSortOptions();
            // The button text doubles as state: ⌕ means the next click searches, and X means the
            // next click clears.
            btn_search.Text = "⌕";
        }
        public void populateSortOptions()
        {
            foreach (string option in GlobalVariables.sorting) sort.Items.Add(option);
            sort.SelectedIndex = 0;
            sort.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        public void populateFilterOptions(string csv)
        {
            // Commas and semicolons both separate genres, and each genre is trimmed and skipped if
            // already listed, so "Drama, Crime;Drama" adds Drama and Crime.
            foreach(string genre in csv.Replace(",", ";").Split(';'))
            {
                if(!filter.Items.Contains(genre.Trim()))filter.Items.Add(genre.Trim());
                
            }
            filter.Sorted = true;
            filter.DropDownHeight = 140;
            filter.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        public void defaultSorting(string sort)
        {
            // Matching is by substring without regard to case. For example, "Rating desc" runs
            // sortRating(false) and selects index 3. Text that matches no branch runs no sort and
            // selects 0 or 1.
            bool asc = sort.ToLower().Contains("asc");
            int index = 0;
            if (sort.ToLower().Contains("alphabetical"))
            {
                sortAlpha(asc);
            }else if (sort.ToLower().Contains("rating"))
            {
                sortRating(asc);
                index = 2;
            } else if (sort.ToLower().Contains("runtime"))
            {
                sortRuntime(asc);
                index = 4;
            } else if (sort.ToLower().Contains("release year"))
            {
                sortReleaseDate(asc);
                index = 6;
            } else if (sort.ToLower().Contains("date added"))
            {
                sortAddedDate(asc);
                index = 8;
            }
            if(!asc)index += 1;
            // A change made in code does not raise SelectionChangeCommitted, so this does not
            // trigger sortChange a second time.
            this.sort.SelectedIndex = index;
        }
        public void sortChange(object sender, EventArgs e)
        {
            // Even indices sort ascending and odd ones descending, in pairs that must follow the
            // order of GlobalVariables.sorting.
            switch (sort.SelectedIndex)
            {
                case 0:
                    sortAlpha(true);
                    break;
                case 1:
                    sortAlpha(false);
                    break;
                case 2:
                    sortRating(true);
                    break;
                case 3:
                    sortRating(false);
                    break;
                case 4:
                    sortRuntime(true);
                    break;
                case 5:
                    sortRuntime(false);
                    break;
                case 6:
                    sortReleaseDate(true);
                    break;
                case 7:
                    sortReleaseDate(false);
                    break;
                case 8:
                    sortAddedDate(true);
                    break;
                case 9:
                    sortAddedDate(false);
                    break;
            }
        }
        public void searchChange(object sender, EventArgs e)
        {
            if (btn_search.Text.Equals("X")) {
                btn_search.Text = "⌕";
                search.Text = null;
                Search = null;
            }
            else
            {
                btn_search.Text = "X";
                Search = search.Text;
            }
            // Reruns the current sort so the new or cleared search takes effect at once.
            sortChange(sender, e);
        }
        public void filterChange(object sender, EventArgs e)
        {
            // GetItemText returns the displayed text of the chosen genre, or an empty string when
            // nothing is selected.
            Filter = filter.GetItemText(filter.SelectedItem);
            sortChange(sender, e);
        }
        public bool filterOutCard(Card card)
        {
            // With no filter and no search every card is shown, even cards without Details; once
            // either is active, cards without Details are hidden.
            if (Filter == null || Filter.Equals("")) { if (Search == null || Search.Equals("")) { return false; } }
            Details details = card.getDetails();
            if (details == null) return true;
            // A case-sensitive substring test, so Filter "Drama" matches Genre "Crime, Drama".
            if (Filter != null && !details.Genre.Contains(Filter)) return true;
            // A card passes the search when its title or its actors contain the search text,
            // compared in upper case on both sides.
            if (Search != null && (!details.Title.ToUpper().Contains(Search.ToUpper()) && !details.Actors.ToUpper().Contains(Search.ToUpper()))) return true;
            return false;
        }
        public IOrderedEnumerable<KeyValuePair<string, object>> orderByValue(bool asc, Dictionary<string, object> values)
        {
            // Values are ordered by the default object comparer; within one dictionary they share
            // a type, such as string, double, long or DateTime.
            if (!asc)
            {
                return from entry in values orderby entry.Value descending select entry;
            }
            return from entry in values orderby entry.Value ascending select entry;
        }
        public void placeCards(Deck deck, IOrderedEnumerable<KeyValuePair<string, object>> dict) {
            // After the reset every card is hidden, so only the ordered entries that pass
            // filterOutCard appear again.
            deck.resetCards();
            foreach (var entry in dict)
            {
                Card c = deck.getCardByName(entry.Key);
                if(c != null)if (filterOutCard(c) == false)deck.placeCard(c);
            }
        }
        public void sortAlpha(bool asc)
        {
            // Each Deck next to the Header is sorted on its own.
            foreach (Control c in ((Header)this.Parent).Parent.Controls)
            {
                if(c.GetType() == typeof(Deck))
                {
                    Deck d = (Deck)c;
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach(Card ca in d.Controls)
                    {
                        string name = ca.getName();
                        // The name is both key and value, so this orders by string comparison of
                        // names.
                        dict.Add(name, name);
                    }
                    IOrderedEnumerable<KeyValuePair<string, object>> orderedDict = orderByValue(asc, dict);
                    placeCards(d, orderedDict);
                }
            }
        }
        public void sortRating(bool asc)
        {
            foreach (Control c in ((Header)this.Parent).Parent.Controls)
            {
                if (c.GetType() == typeof(Deck))
                {
                    Deck deck = (Deck)c;
                    Dictionary<String, Object> dict = new Dictionary<String, Object>();  
                    foreach(Card card in deck.Controls)
                    {
                        Details details = card.getDetails();
                        if(details != null)
                        {
                            // A rating that does not parse, such as "N/A", leaves the card out and
                            // hidden.
                            if(Double.TryParse(details.ImdbRating, out double rating))
                            {
                                string name = card.getName();
                                dict.Add(name, rating);
                            }
                        }
                    }
                    IOrderedEnumerable<KeyValuePair<string, object>> orderedDict = orderByValue(asc, dict);
                    placeCards(deck, orderedDict);
                }
            }
        }

        public void sortRuntime(bool asc)
        {
            foreach (Control c in ((Header)this.Parent).Parent.Controls)
            {
                if (c.GetType() == typeof(Deck))
                {
                    Deck deck = (Deck)c;
                    Dictionary<String, Object> dict = new Dictionary<String, Object>();
                    foreach (Card card in deck.Controls)
                    {
                        Details details = card.getDetails();
                        if (details != null)
                        {
                            // Drops every non-digit, so "142 min" becomes 142; text with no digits
                            // fails to parse and the card is hidden.
                            string runtime = Regex.Replace(details.RunTime, "[^0-9]", "");
                            if (Double.TryParse(runtime, out double length))
                            {
                                string name = card.getName();
                                dict.Add(name, length);
                            }
                        }
                    }
                    IOrderedEnumerable<KeyValuePair<string, object>> orderedDict = orderByValue(asc, dict);
                    placeCards(deck, orderedDict);
                }
            }
        }
        public void sortReleaseDate(bool asc)
        {
            foreach (Control c in ((Header)this.Parent).Parent.Controls)
            {
                if (c.GetType() == typeof(Deck))
                {
                    Deck deck = (Deck)c;
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (Card card in deck.Controls)
                    {
                        Details details = card.getDetails();
                        if (details != null)
                        {
                            string name = card.getName();
                            // Only the first four characters are read, so "2008–2013" sorts as
                            // 2008. Cards whose Year is shorter or not numeric are left out.
                            if (details.Year != null && details.Year.Length >= 4 && Int64.TryParse(details.Year.Substring(0,4), out long year))
                            {
                                dict.Add(name, year);
                            }
                        }
                    }
                    IOrderedEnumerable<KeyValuePair<string, object>> orderedDict = orderByValue(asc, dict);
                    placeCards(deck, orderedDict);
                }
            }
        }
        public void sortAddedDate(bool asc)
        {
            foreach (Control c in ((Header)this.Parent).Parent.Controls)
            {
                if (c.GetType() == typeof(Deck))
                {
                    Deck deck = (Deck)c;
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (Card card in deck.Controls)
                    {
                        string path = card.getFilePath();
                        string name = card.getName();
                        // The creation time is read from the file system on every sort.
                        dict.Add(name, System.IO.File.GetCreationTime(path));
                    }
                    IOrderedEnumerable<KeyValuePair<string, object>> orderedDict = orderByValue(asc, dict);
                    placeCards(deck, orderedDict);
                }
            }
        }
    }
}
