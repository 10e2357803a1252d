// Stand-in for DevExpress WinForms (XtraBars.FluentDesignSystem): a Form laid out as a navigation
// control docked at the left and a container filling the rest. The fluent title bar control and its
// manager are inert; the ordinary window title bar shows the form's Text.
namespace DevExpress.XtraBars.FluentDesignSystem;

/// <summary>The form's icon: setting Icon sets Form.Icon.</summary>
public class FormIconOptions
{
    private readonly Form form;

    internal FormIconOptions(Form form) => this.form = form;

    public Icon? Icon { get => form.Icon; set => form.Icon = value; }
}

/// <summary>
/// A Form with a NavigationControl (docked left) and a ControlContainer (filling the rest). The
/// container is kept first among the form's controls so that docking gives it the remaining area.
/// </summary>
public class FluentDesignForm : Form
{
    private FluentDesignFormContainer? controlContainer;
    private Control? navigationControl;

    public FluentDesignForm() => IconOptions = new FormIconOptions(this);

    public FluentDesignFormContainer ControlContainer
    {
        get => controlContainer!;
        set { controlContainer = value; ArrangeParts(); }
    }

    public Control? NavigationControl
    {
        get => navigationControl;
        set { navigationControl = value; ArrangeParts(); }
    }

    public FluentDesignFormControl? FluentDesignFormControl { get; set; }
    public FormIconOptions IconOptions { get; }

    protected override void OnControlAdded(ControlEventArgs e)
    {
        base.OnControlAdded(e);
        ArrangeParts();
    }

    private void ArrangeParts()
    {
        if (navigationControl != null && navigationControl.Dock == DockStyle.None) navigationControl.Dock = DockStyle.Left;
        if (controlContainer == null) return;
        controlContainer.Dock = DockStyle.Fill;
        // Docking lays out controls from the last to the first: the first one gets what is left.
        if (controlContainer.Parent == this && Controls.GetChildIndex(controlContainer) != 0)
            Controls.SetChildIndex(controlContainer, 0);
    }
}

/// <summary>The area of a FluentDesignForm that holds the views.</summary>
public class FluentDesignFormContainer : Panel
{
}

/// <summary>The fluent title bar. Hidden: the window's own title bar is used.</summary>
public class FluentDesignFormControl : Control, ISupportInitialize
{
    public FluentDesignFormControl() => Visible = false;

    public FluentDesignForm? FluentDesignForm { get; set; }
    public FluentFormDefaultManager? Manager { get; set; }

    void ISupportInitialize.BeginInit() { }
    void ISupportInitialize.EndInit() { }
}

/// <summary>Bar manager of a FluentDesignForm. Inert.</summary>
public class FluentFormDefaultManager : Component, ISupportInitialize
{
    public FluentFormDefaultManager(IContainer container) => container?.Add(this);

    public Control? Form { get; set; }

    void ISupportInitialize.BeginInit() { }
    void ISupportInitialize.EndInit() { }
}
