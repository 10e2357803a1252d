// Stand-in for DevExpress WinForms (DevExpress.Utils): the small option types the installer's designers
// set. Appearance colours and fonts are copied onto the owning WinForms control; the rest is kept and
// changes nothing.
namespace DevExpress.Utils;

/// <summary>A three-state boolean: Default lets the control decide.</summary>
public enum DefaultBoolean
{
    Default,
    True,
}

/// <summary>How an editor's value is formatted. Accepted and ignored.</summary>
public enum FormatType
{
    None,
    Numeric,
}

/// <summary>Format settings of an editor (DisplayFormat / EditFormat). Accepted and ignored.</summary>
public class FormatInfo
{
    public FormatType FormatType { get; set; }
}

/// <summary>Which appearance values are used.</summary>
public class AppearanceOptions
{
    private readonly AppearanceObject owner;
    private bool useBackColor, useForeColor, useFont;

    internal AppearanceOptions(AppearanceObject owner) => this.owner = owner;

    public bool UseBackColor { get => useBackColor; set { useBackColor = value; owner.Apply(); } }
    public bool UseForeColor { get => useForeColor; set { useForeColor = value; owner.Apply(); } }
    public bool UseFont { get => useFont; set { useFont = value; owner.Apply(); } }
}

/// <summary>
/// Colours and font of a control. A value is copied onto the WinForms control once its Options.UseX
/// flag is true (in whichever order the two are set).
/// </summary>
public class AppearanceObject
{
    private readonly Control target;
    private Color backColor = Color.Empty, foreColor = Color.Empty;
    private Font? font;

    internal AppearanceObject(Control target)
    {
        this.target = target;
        Options = new AppearanceOptions(this);
    }

    public AppearanceOptions Options { get; }
    public Color BackColor { get => backColor; set { backColor = value; Apply(); } }
    public Color ForeColor { get => foreColor; set { foreColor = value; Apply(); } }
    public Font? Font { get => font; set { font = value; Apply(); } }

    internal void Apply()
    {
        if (Options.UseBackColor && !backColor.IsEmpty) target.BackColor = backColor;
        if (Options.UseForeColor && !foreColor.IsEmpty) target.ForeColor = foreColor;
        if (Options.UseFont && font != null) target.Font = font;
    }
}

/// <summary>An image setting; the owner is told when it changes.</summary>
public class ImageOptions
{
    private Image? image;
    private readonly Action? changed;

    internal ImageOptions(Action? changed = null) => this.changed = changed;

    public Image? Image { get => image; set { image = value; changed?.Invoke(); } }
}

/// <summary>Panel of an editor that holds a context button.</summary>
public enum ContextItemPanel
{
    Center,
}

/// <summary>Position of a context button inside its panel.</summary>
public enum ContextItemPosition
{
    Far,
}

/// <summary>Where a context button sits. Accepted and ignored.</summary>
public class ContextItemAlignmentOptions
{
    public ContextItemPanel Panel { get; set; }
    public ContextItemPosition Position { get; set; }
}

/// <summary>Image settings of a context button for one state. Accepted and ignored.</summary>
public class ContextItemImageOptions
{
    public bool UseDefaultImage { get; set; }
}

/// <summary>Image settings of a context button for each state. Accepted and ignored.</summary>
public class ContextItemImageOptionsCollection
{
    public ContextItemImageOptions ItemNormal { get; } = new ContextItemImageOptions();
}

/// <summary>A button shown inside an editor. Accepted and never drawn.</summary>
public class SimpleContextButton
{
    public ContextItemAlignmentOptions AlignmentOptions { get; } = new ContextItemAlignmentOptions();
    public Guid Id { get; set; }
    public ContextItemImageOptionsCollection ImageOptionsCollection { get; } = new ContextItemImageOptionsCollection();
    public string? Name { get; set; }
}
