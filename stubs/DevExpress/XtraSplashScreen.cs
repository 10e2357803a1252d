// Stand-in for DevExpress WinForms (XtraSplashScreen): the overlay is a wait cursor over its control
// while its handle is open; ShowForm shows an instance of the given form type without blocking,
// centred on the owner, until CloseForm.
namespace DevExpress.XtraSplashScreen;

/// <summary>Where ShowForm places the form: Default centres it on the owner (or the screen).</summary>
public enum SplashFormStartPosition
{
    Default,
}

/// <summary>An open overlay, closed by SplashScreenManager.CloseOverlayForm.</summary>
public interface IOverlaySplashScreenHandle
{
}

/// <summary>Shows overlays and wait forms.</summary>
public class SplashScreenManager : Component
{
    private static Form? openForm;

    /// <summary>Kept for the designer; the instance itself shows nothing.</summary>
    public SplashScreenManager(Form parentForm, Type? splashFormType, bool useFadeIn, bool useFadeOut)
    {
    }

    public int ClosingDelay { get; set; }

    /// <summary>Shows a wait cursor over the control (and its children) until the handle is closed.
    /// A null control gives a handle that does nothing.</summary>
    public static IOverlaySplashScreenHandle ShowOverlayForm(Control? owner) => new OverlayHandle(owner);

    public static void CloseOverlayForm(IOverlaySplashScreenHandle handle) => (handle as OverlayHandle)?.Close();

    /// <summary>
    /// Creates an instance of formType and shows it without blocking, centred on parentForm (the
    /// location is not used). A form still open from an earlier call is closed first.
    /// </summary>
    public static void ShowForm(Form? parentForm, Type formType, bool useFadeIn, bool useFadeOut,
        SplashFormStartPosition startPos, Point location)
    {
        CloseForm();
        var form = (Form)Activator.CreateInstance(formType);
        form.ShowInTaskbar = false;
        if (parentForm != null && !parentForm.IsDisposed)
        {
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(
                parentForm.Left + (parentForm.Width - form.Width) / 2,
                parentForm.Top + (parentForm.Height - form.Height) / 2);
            form.Show(parentForm);
        }
        else
        {
            form.StartPosition = FormStartPosition.CenterScreen;
            form.Show();
        }
        // Painted now: the caller's work usually runs on this thread right after.
        form.Refresh();
        openForm = form;
    }

    /// <summary>Closes the form that ShowForm opened, if any.</summary>
    public static void CloseForm()
    {
        var form = openForm;
        openForm = null;
        if (form == null || form.IsDisposed) return;
        if (form.InvokeRequired) form.Invoke(new Action(form.Close));
        else form.Close();
    }

    private sealed class OverlayHandle : IOverlaySplashScreenHandle
    {
        private readonly Control? control;
        private bool previous;
        private bool closed;

        public OverlayHandle(Control? control)
        {
            this.control = control;
            Run(() =>
            {
                previous = control!.UseWaitCursor;
                control.UseWaitCursor = true;
            });
        }

        public void Close()
        {
            if (closed) return;
            closed = true;
            Run(() => control!.UseWaitCursor = previous);
        }

        private void Run(Action action)
        {
            if (control == null || control.IsDisposed) return;
            if (control.InvokeRequired) control.Invoke(action);
            else action();
        }
    }
}
