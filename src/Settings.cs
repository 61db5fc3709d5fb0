/*
 * Fills the control with a single Settings button; each click builds a SettingsPopup, shows it as
 * a modal dialog and disposes of it once the dialog closes.
 */
namespace Valtavia
{
    /// <summary>
    /// The Header's button that opens the settings window.
    /// </summary>
    public class Settings : UserControl
    {
        public Button button = new Button() { Text = "Settings", Dock = DockStyle.Fill, Cursor = Cursors.Hand };

        public Settings()
        {
            button.Font = new Font("Segoe UI", 14F, FontStyle.Regular, GraphicsUnit.Point);
            button.Click += (sender, e) => { using (SettingsPopup popup = new SettingsPopup()) popup.ShowDialog(); };
            Controls.Add(button);
        }
    }
}
