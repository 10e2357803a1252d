using System.Reflection;

namespace HRAPIInstaller.Tests;

/// <summary>
/// Runs form code on one UI thread with a message loop, as the program does, and answers the
/// modal dialogs that it opens, in order.
/// </summary>
static class Ui
{
    static Control marshal;

    static Ui()
    {
        var ready = new ManualResetEventSlim();
        Control created = null;
        // The thread must not touch this class's statics while the static constructor runs.
        var thread = new Thread(() =>
        {
            created = new Control();
            _ = created.Handle;
            ready.Set();
            // Application.Exit (the .NET check's "No") ends a loop; the next test gets a new one.
            while (true) Application.Run();
        }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        ready.Wait();
        marshal = created;
    }

    /// <summary>
    /// Runs body on the UI thread. Each answer is a DialogResult or an Action on the dialog form;
    /// returns the texts of the dialogs answered (a message box's message, else the form's title).
    /// </summary>
    public static List<string> Run(Func<Task> body, params object[] answers)
    {
        var shown = new List<string>();
        var done = new TaskCompletionSource<bool>();
        marshal.BeginInvoke(new Action(async () =>
        {
            var queue = new Queue<object>(answers);
            var seen = new HashSet<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Modal || !form.Visible || !seen.Add(form))
                        continue;
                    var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    shown.Add((string)text?.GetValue(form) ?? form.Text);
                    object answer = queue.Count > 0 ? queue.Dequeue() : DialogResult.Cancel;
                    if (answer is Action<Form> act) act(form);
                    else form.DialogResult = (DialogResult)answer;
                }
            };
            timer.Start();
            try
            {
                await body();
                done.SetResult(true);
            }
            catch (Exception ex)
            {
                done.SetException(ex);
            }
            finally
            {
                timer.Dispose();
            }
        }));
        if (!done.Task.Wait(TimeSpan.FromMinutes(3)))
            throw new TimeoutException("The form code did not finish; dialogs: " + string.Join(" | ", shown));
        return shown;
    }

    /// <summary>
    /// Waits on the UI thread, with the loop running, until the condition holds.
    /// </summary>
    public static async Task Until(Func<bool> condition, int seconds = 60)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        while (!condition())
        {
            if (DateTime.Now > end)
                throw new TimeoutException("Condition not met in time.");
            await Task.Delay(100);
        }
    }

    /// <summary>
    /// Clicks a control as the user would; the window is not shown, so PerformClick would not.
    /// </summary>
    public static void Click(Control control) =>
        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });

    /// <summary>
    /// A private field of a form or view, as its designer declares it.
    /// </summary>
    public static T Field<T>(object owner, string name) =>
        (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
}
