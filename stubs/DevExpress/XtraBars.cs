// Stand-in for DevExpress WinForms (XtraBars): bar items and the popup menu of a DropDownButton.
// The popup menu is a WinForms ContextMenuStrip built from its items' captions; BarManager and
// BarDockControl are inert.
using DevExpress.Utils;

namespace DevExpress.XtraBars;

/// <summary>Data of a bar item click.</summary>
public class ItemClickEventArgs : EventArgs
{
    public ItemClickEventArgs(BarItem item)
    {
    }
}

public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

/// <summary>Images of a bar item; Image is shown beside the caption in the popup menu.</summary>
public class BarItemImageOptions : ImageOptions
{
    public Image? LargeImage { get; set; }
}

/// <summary>A command shown in a popup menu by its Caption; choosing it raises ItemClick.</summary>
public class BarItem : Component
{
    public string? Caption { get; set; }
    public int Id { get; set; }
    public string? Name { get; set; }
    public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();

    public event ItemClickEventHandler? ItemClick;

    internal void RaiseItemClick() => ItemClick?.Invoke(this, new ItemClickEventArgs(this));
}

public class BarButtonItem : BarItem
{
}

/// <summary>One entry of a popup menu: the item it shows.</summary>
public class LinkPersistInfo
{
    public LinkPersistInfo(BarItem item) => Item = item;

    public BarItem Item { get; }
}

/// <summary>A popup menu of bar items, shown as a ContextMenuStrip.</summary>
public class PopupMenu : Component, ISupportInitialize
{
    private ContextMenuStrip? strip;

    public PopupMenu(IContainer container) => container?.Add(this);

    public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
    public BarManager? Manager { get; set; }
    public string? Name { get; set; }

    /// <summary>Shows the items' captions at the given point of the control.</summary>
    internal void ShowPopup(Control control, Point location)
    {
        strip ??= new ContextMenuStrip();
        strip.Items.Clear();
        foreach (var link in LinksPersistInfo)
        {
            var item = link.Item;
            var menuItem = new ToolStripMenuItem(item.Caption, item.ImageOptions.Image);
            menuItem.Click += (_, _) => item.RaiseItemClick();
            strip.Items.Add(menuItem);
        }
        strip.Show(control, location);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing) strip?.Dispose();
        base.Dispose(disposing);
    }

    void ISupportInitialize.BeginInit() { }
    void ISupportInitialize.EndInit() { }
}

/// <summary>Holds bar items and dock controls. Inert.</summary>
public class BarManager : Component, ISupportInitialize
{
    public BarManager(IContainer container) => container?.Add(this);

    public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
    public Control? Form { get; set; }
    public List<BarItem> Items { get; } = new List<BarItem>();
    public int MaxItemId { get; set; }

    void ISupportInitialize.BeginInit() { }
    void ISupportInitialize.EndInit() { }
}

/// <summary>A dock area of a BarManager: an empty control (the designer gives it zero size).</summary>
public class BarDockControl : Control
{
    public BarManager? Manager { get; set; }
}
