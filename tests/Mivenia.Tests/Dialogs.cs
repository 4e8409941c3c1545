using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

/// <summary>
/// Answers the modal windows that open while it lives (message boxes, the login dialog) and keeps
/// what each one said.
/// </summary>
public sealed class Dialogs : IDisposable
{
    private readonly Timer _timer = new Timer { Interval = 100 };
    private readonly Action<Form> _answer;
    private readonly HashSet<Form> _seen = new HashSet<Form>();
    public readonly List<string> Texts = new List<string>();

    public Dialogs(Action<Form> answer)
    {
        _answer = answer;
        _timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (!form.Modal || !form.Visible || !_seen.Add(form))
                    continue;
                Texts.Add(TextOf(form));
                // Answered after the tick, so a window that the answer opens gets its own tick.
                Form modal = form;
                modal.BeginInvoke(new Action(() => _answer(modal)));
            }
        };
        _timer.Start();
    }

    /// <summary>Gives every window this answer.</summary>
    public Dialogs(DialogResult result) : this(form => form.DialogResult = result)
    {
    }

    public string All
    {
        get { return string.Join("\n", Texts); }
    }

    private static string TextOf(Control control)
    {
        string text = control.Text;
        FieldInfo message = control.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
        if (message != null)
            text += " " + message.GetValue(control);
        foreach (Control child in control.Controls)
            text += " " + TextOf(child);
        return text;
    }

    public void Dispose()
    {
        _timer.Dispose();
    }
}
