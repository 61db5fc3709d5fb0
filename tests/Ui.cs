using System.ComponentModel;
using System.Reflection;

namespace Valtavia.Tests;

/// <summary>
/// Acts on the program's windows as a user would, under a display.
/// </summary>
public static class Ui
{
    /// <summary>
    /// Runs an action that may open modal windows. Each window that opens meanwhile is handed to
    /// answer and then closed; a message box is answered with its first button (OK or Yes), and
    /// its text is returned.
    /// </summary>
    public static List<string> Modal(Action action, Action<Form> answer = null)
    {
        List<string> messages = new List<string>();
        List<Form> seen = Application.OpenForms.Cast<Form>().ToList();
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 50 };
        timer.Tick += (sender, e) =>
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form.Visible && !seen.Contains(form)).ToList())
            {
                seen.Add(form);
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null)
                {
                    messages.Add((string)text.GetValue(form));
                    form.Controls.OfType<Button>().First().PerformClick();
                    continue;
                }
                answer?.Invoke(form);
                form.Close();
            }
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            timer.Dispose();
        }
        return messages;
    }

    /// <summary>
    /// Pumps the window messages until done holds, for ten seconds at the most.
    /// </summary>
    public static bool Until(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        return done();
    }

    public static T Get<T>(object owner, string field)
    {
        return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
    }

    public static void Set(Type owner, string field, object value)
    {
        owner.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).SetValue(null, value);
    }

    /// <summary>
    /// Raises a mouse event such as "Click" or "DoubleClick" on a control.
    /// </summary>
    public static void Raise(Control control, string mouseEvent)
    {
        typeof(Control).GetMethod("On" + mouseEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
    }

    /// <summary>
    /// The names of the cards a Deck shows, in the order they are placed. A hidden card is set to
    /// no size, which a shown window under Mono keeps at one pixel.
    /// </summary>
    public static string[] Shown(Deck deck)
    {
        return deck.Controls.OfType<Card>().Where(card => card.Width > 1).OrderBy(card => card.Top).ThenBy(card => card.Left).Select(card => card.getName()).ToArray();
    }

    /// <summary>
    /// The text of the tooltip set on a control, found through the mouse handler it adds; null
    /// when there is none.
    /// </summary>
    public static string ToolTip(Control control)
    {
        EventHandlerList events = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
        Delegate handlers = events[typeof(Control).GetField("MouseEnterEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)];
        return handlers?.GetInvocationList().Select(handler => handler.Target).OfType<ToolTip>().First().GetToolTip(control);
    }

    public static Color Pixel(Image image)
    {
        return ((Bitmap)image).GetPixel(image.Width / 2, image.Height / 2);
    }
}
