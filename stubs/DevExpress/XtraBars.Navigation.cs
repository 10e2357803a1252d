// Stand-in for DevExpress WinForms (XtraBars.Navigation): the accordion side menu. Each element is a
// flat WinForms Button stacked down the control; group elements show their child elements under them
// while expanded. An element follows its Visible at once and raises Click when clicked.
using System.Collections.ObjectModel;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Navigation;

/// <summary>Group: a header that holds child elements (clicking toggles Expanded). Item: a command.</summary>
public enum ElementStyle
{
    Group,
    Item,
}

/// <summary>Accepted and ignored: the stand-in uses ordinary scroll bars.</summary>
public enum ScrollBarMode
{
    Default,
    Touch,
}

/// <summary>Accepted and ignored: the stand-in has one view.</summary>
public enum AccordionControlViewType
{
    Standard,
    HamburgerMenu,
}

/// <summary>The elements of an accordion or of a group element.</summary>
public class AccordionControlElementCollection : Collection<AccordionControlElement>
{
    private readonly AccordionControl? control;

    internal AccordionControlElementCollection(AccordionControl? control, AccordionControlElement? ownerElement)
    {
        this.control = control;
        OwnerElement = ownerElement;
    }

    internal AccordionControlElement? OwnerElement { get; }
    internal AccordionControl? Accordion => control ?? OwnerElement?.Accordion;

    public void AddRange(IEnumerable<AccordionControlElement> elements)
    {
        foreach (var element in elements) Add(element);
    }

    protected override void InsertItem(int index, AccordionControlElement item)
    {
        base.InsertItem(index, item);
        item.Owner = this;
        Accordion?.Rebuild();
    }

    protected override void SetItem(int index, AccordionControlElement item)
    {
        base.SetItem(index, item);
        item.Owner = this;
        Accordion?.Rebuild();
    }

    protected override void RemoveItem(int index)
    {
        this[index].Owner = null;
        base.RemoveItem(index);
        Accordion?.Rebuild();
    }

    protected override void ClearItems()
    {
        foreach (var element in this) element.Owner = null;
        base.ClearItems();
        Accordion?.Rebuild();
    }
}

/// <summary>One entry of the accordion menu.</summary>
public class AccordionControlElement
{
    private string? text;
    private bool visible = true;
    private bool expanded;
    private ElementStyle style;

    public AccordionControlElement()
    {
        Elements = new AccordionControlElementCollection(null, this);
        ImageOptions = new ImageOptions(() => Accordion?.UpdateElements());
    }

    internal AccordionControlElementCollection? Owner { get; set; }
    internal AccordionControlElement? Parent => Owner?.OwnerElement;
    internal AccordionControl? Accordion => Owner?.Accordion;

    public AccordionControlElementCollection Elements { get; }
    public ImageOptions ImageOptions { get; }
    public string Name { get; set; } = string.Empty;

    public string? Text { get => text; set { text = value; Accordion?.UpdateElements(); } }

    /// <summary>False takes the element (and its children) off the menu at once; true puts it back.</summary>
    public bool Visible { get => visible; set { visible = value; Accordion?.UpdateElements(); } }

    /// <summary>Whether a group element shows its child elements.</summary>
    public bool Expanded { get => expanded; set { expanded = value; Accordion?.UpdateElements(); } }

    public ElementStyle Style { get => style; set { style = value; Accordion?.Rebuild(); } }

    /// <summary>Raised when the element is clicked in the menu.</summary>
    public event EventHandler? Click;

    internal void RaiseClick() => Click?.Invoke(this, EventArgs.Empty);
}

/// <summary>A side menu listing its elements, and the child elements of expanded groups, top to bottom.</summary>
public class AccordionControl : Panel, ISupportInitialize
{
    private readonly Dictionary<AccordionControlElement, Button> buttons = new Dictionary<AccordionControlElement, Button>();
    private Font? groupFont;

    public AccordionControl()
    {
        Elements = new AccordionControlElementCollection(this, null);
        AutoScroll = true;
        BackColor = SystemColors.ControlLight;
    }

    public AccordionControlElementCollection Elements { get; }
    public ScrollBarMode ScrollBarMode { get; set; }
    public AccordionControlViewType ViewType { get; set; }

    /// <summary>Makes one button per element, in menu order.</summary>
    internal void Rebuild()
    {
        SuspendLayout();
        foreach (var button in buttons.Values) button.Dispose();
        buttons.Clear();

        var ordered = new List<(AccordionControlElement Element, int Level)>();
        Flatten(Elements, 0, ordered);
        // Dock=Top stacks the last added control at the top, so add from the bottom up.
        for (int i = ordered.Count - 1; i >= 0; i--)
        {
            var (element, level) = ordered[i];
            var button = CreateButton(element, level);
            buttons[element] = button;
            Controls.Add(button);
        }
        UpdateElements();
        ResumeLayout(true);
    }

    /// <summary>Brings text, image and visibility of the buttons in line with their elements.</summary>
    internal void UpdateElements()
    {
        foreach (var pair in buttons)
        {
            var element = pair.Key;
            var button = pair.Value;
            button.Text = element.Text;
            button.Image = element.ImageOptions.Image;
            button.Height = Math.Max(36, (element.ImageOptions.Image?.Height ?? 0) + 8);
            button.Visible = IsShown(element);
        }
    }

    private static void Flatten(IEnumerable<AccordionControlElement> elements, int level, List<(AccordionControlElement, int)> into)
    {
        foreach (var element in elements)
        {
            into.Add((element, level));
            Flatten(element.Elements, level + 1, into);
        }
    }

    private static bool IsShown(AccordionControlElement element)
    {
        if (!element.Visible) return false;
        for (var parent = element.Parent; parent != null; parent = parent.Parent)
        {
            if (!parent.Visible || !parent.Expanded) return false;
        }
        return true;
    }

    private Button CreateButton(AccordionControlElement element, int level)
    {
        var button = new Button
        {
            Dock = DockStyle.Top,
            FlatStyle = FlatStyle.Flat,
            TextAlign = ContentAlignment.MiddleLeft,
            ImageAlign = ContentAlignment.MiddleLeft,
            TextImageRelation = TextImageRelation.ImageBeforeText,
            Padding = new Padding(6 + 16 * level, 0, 0, 0),
            UseVisualStyleBackColor = false,
        };
        button.FlatAppearance.BorderSize = 0;
        if (element.Style == ElementStyle.Group)
        {
            groupFont ??= new Font(Font, FontStyle.Bold);
            button.Font = groupFont;
        }
        button.Click += (_, _) =>
        {
            if (element.Style == ElementStyle.Group) element.Expanded = !element.Expanded;
            element.RaiseClick();
        };
        return button;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing) groupFont?.Dispose();
        base.Dispose(disposing);
    }

    void ISupportInitialize.BeginInit() { }
    void ISupportInitialize.EndInit() { }
}
