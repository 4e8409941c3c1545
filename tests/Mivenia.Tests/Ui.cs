using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Timer = System.Windows.Forms.Timer;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Test helper: acts on the forms a modal call opens, as a user would.
/// </summary>
public static class Ui
{
    /// <summary>Runs <paramref name="act"/> on the first shown form of type T (that <paramref name="which"/> accepts).</summary>
    public static void WhenShown<T>(Action<T> act, Func<T, bool> which = null) where T : Form
    {
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)));
            if (form == null) return;
            timer.Stop();
            act(form);
        };
        timer.Start();
    }

    public static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true).Single();
    }

    /// <summary>Clicks the shown button that gives <paramref name="answer"/>.</summary>
    public static void Answer(Form form, DialogResult answer)
    {
        var buttons = new System.Collections.Generic.List<Button>();
        Collect(form, buttons);
        buttons.Single(b => b.Visible && b.DialogResult == answer).PerformClick();
    }

    private static void Collect(Control parent, System.Collections.Generic.List<Button> buttons)
    {
        foreach (Control c in parent.Controls)
        {
            if (c is Button b) buttons.Add(b);
            Collect(c, buttons);
        }
    }

    /// <summary>Clicks a control, also one that is hidden at the moment.</summary>
    public static void Click(Control control)
    {
        typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
    }

    /// <summary>Runs the message loop until <paramref name="done"/> holds (at most <paramref name="seconds"/>).</summary>
    public static void Pump(Func<bool> done, int seconds)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!done())
        {
            if (DateTime.Now > end)
                throw new TimeoutException();
            Application.DoEvents();
            Thread.Sleep(10);
        }
        Application.DoEvents();
    }

    public static T Get<T>(object target, string name)
    {
        Type type = target.GetType();
        FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
        if (field != null)
            return (T) field.GetValue(target);
        return (T) type.GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target, null);
    }

    public static void Set(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    public static object Call(object target, string name, params object[] args)
    {
        return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
            .Invoke(target, args);
    }

    /// <summary>Clicks a button of the form, named as its field, as the user does.</summary>
    public static void Click(Form form, string button)
    {
        Get<Button>(form, button).PerformClick();
        Application.DoEvents();
    }
}
