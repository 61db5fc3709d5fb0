/*
 * Lays out Card controls on a scrolling panel in rows, left to right. x and y hold the next free
 * slot. placeCard fills that slot and advances it, and resetCards rewinds it and hides every card,
 * so a sorter can then place only the cards it keeps. getGenres and getCardByName scan the child
 * controls, which are all expected to be Cards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Windows.Forms;

namespace Valtavia
{
    public partial class Deck : UserControl
    {
        public int x;
        public int y;
        public Deck()
        {
            x = 10;
            InitializeComponent();
            // The panel starts 200 px from the top and is 300 px shorter than the primary screen.
            SetBounds(10, 200, Screen.PrimaryScreen.Bounds.Width - 10, Screen.PrimaryScreen.Bounds.Height - 300);
        }
        public void buildDeck(List<String> names, List<String> paths, List<String> images, List<string> details)
        {
            // The four lists are read at the same index, so each one must have at least
            // names.Count entries.
            for (int i = 0; i < names.Count; i++)
            {
                Card c = new Card();
                c.setName(names.ElementAt(i));
                c.setFilePath(paths.ElementAt(i));
                c.setImage(images.ElementAt(i));
                c.setDetails(details.ElementAt(i));
                placeCard(c);
                Controls.Add(c);
            }
        }
        public void resetCards()
        {
            // Reads Parent, so the deck must already be added to a container before this is
            // called.
            SetBounds(10, 200, Parent.Width - 10, Parent.Height - 300);
            x = 10;
            y = 0;
            for (int i = 0; i < Controls.Count; i++)
            {
                // Zero-size bounds hide any card that the caller does not place again.
                Controls[i].SetBounds(0, 0, 0, 0);
            }
        }
        public void placeCard(Card card)
        {
            card.SetBounds(x, y, 190, 280);
            x = x + 200;
            // Each slot is 190x280 with a step of 200 across and 300 down. With Width 836, cards
            // go at x 10, 210, 410 and 610, and then x becomes 810, which is over 656, so the next
            // card wraps to x 10, y 300.
            if (x > Width - 180)
            {
                x= 10;
                y = y + 300;
            }
        }
        public string getGenres()
        {
            string s = "";
            foreach(Card c in Controls)
            {
                Details d = c.getDetails();
                if(d != null && d.Genre.Length > 0)
                {
                    // Every genre string gets a trailing comma; populateFilterOptions later splits
                    // the result.
                    s += d.Genre + ",";
                }
            }
            return s;
        }
        public Card getCardByName(string name)
        {
            foreach(Card c in Controls)
            {
                // Returns the first card whose name matches, compared case-sensitively.
                if (c.getName().Equals(name))
                {
                    return c;
                }
            }
            return null;
        }
    }
}
