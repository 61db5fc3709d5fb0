/*
 * Hosts the sort and filter control, the selector and the settings control, in that order, and
 * lays them out from the parent's width. resize reaches the children by index, so the order of the
 * constructor's Add calls is what it depends on.
 */
namespace Valtavia
{
    public partial class Header : UserControl
    {
        public Header()
        {
            InitializeComponent();
            DeckSortFilter sortFilter = new DeckSortFilter();
            this.Controls.Add(sortFilter);

            Selector selector = new Selector();
            this.Controls.Add(selector);

            Settings settings=new Settings();
            this.Controls.Add(settings);
        }

        /// <summary>
        /// Needs a Parent before it is called. Above 1200 px the selector is unstacked and centred,
        /// for example at x 490 for a width of 1600. From 801 to 1200 px it is stacked beside the
        /// sort control. At 800 px or less only the width changes.
        /// </summary>
        public void resize()
        {
            int width = this.Parent.Width;
            this.Width = width;
            Selector selector = (Selector)this.Controls[1];

            if (width > 1200)
            {
                
                selector.unstack();
                this.Controls[0].SetBounds(0, 50, 360, 120);
                this.Controls[1].SetBounds(width / 2 - 310, 50, 720, 127);
                this.Controls[2].SetBounds(width - 150, 40, 120, 120);
            }
            else if (width>800)
            {
                selector.stack();
                this.Controls[0].SetBounds(0, 50, 360, 120);
                this.Controls[1].SetBounds(360, 50, 360, 127);
                this.Controls[2].SetBounds(width-150,40,120,120);
           
            }

        }
    }
}
