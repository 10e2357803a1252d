// Stand-in for DevExpress WinForms (XtraEditors): the editors, buttons, panels and message box the
// installer uses, each one the nearest System.Windows.Forms control underneath. Skins, masks, formats
// and context buttons are accepted and change nothing.
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors;

/// <summary>A UserControl with an Appearance (colours copied onto the control).</summary>
public class XtraUserControl : UserControl
{
    public XtraUserControl() => Appearance = new AppearanceObject(this);

    public AppearanceObject Appearance { get; }
}

/// <summary>Message box: shows the standard WinForms MessageBox; look-and-feel arguments are ignored.</summary>
public static class XtraMessageBox
{
    /// <summary>Accepted and ignored.</summary>
    public static bool AllowCustomLookAndFeel { get; set; }

    public static DialogResult Show(string text) => MessageBox.Show(text);

    public static DialogResult Show(string text, string caption) => MessageBox.Show(text, caption);

    public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) =>
        MessageBox.Show(text, caption, buttons);

    public static DialogResult Show(UserLookAndFeel lookAndFeel, string text) => MessageBox.Show(text);

    public static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption) =>
        MessageBox.Show(text, caption);

    public static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption, MessageBoxButtons buttons) =>
        MessageBox.Show(text, caption, buttons);
}

/// <summary>A Panel with an Appearance.</summary>
public class PanelControl : Panel, ISupportInitialize
{
    public PanelControl() => Appearance = new AppearanceObject(this);

    public AppearanceObject Appearance { get; }

    void ISupportInitialize.BeginInit() { }
    void ISupportInitialize.EndInit() { }
}

/// <summary>A GroupBox: its Text is the caption over the child controls. The caption image is kept, not drawn.</summary>
public class GroupControl : GroupBox, ISupportInitialize
{
    public ImageOptions CaptionImageOptions { get; } = new ImageOptions();

    void ISupportInitialize.BeginInit() { }
    void ISupportInitialize.EndInit() { }
}

/// <summary>A Label that sizes itself to its text.</summary>
public class LabelControl : Label
{
    public LabelControl() => AutoSize = true;
}

/// <summary>Settings of a TextEdit or MemoEdit. PasswordChar and Appearance reach the text box; the rest is kept.</summary>
public class TextEditProperties : ISupportInitialize
{
    private readonly TextBox owner;

    internal TextEditProperties(TextBox owner)
    {
        this.owner = owner;
        Appearance = new AppearanceObject(owner);
    }

    public char PasswordChar { get => owner.PasswordChar; set => owner.PasswordChar = value; }
    public AppearanceObject Appearance { get; }
    public FormatInfo DisplayFormat { get; } = new FormatInfo();
    public FormatInfo EditFormat { get; } = new FormatInfo();
    public MaskSettings MaskSettings { get; } = new MaskSettings();

    /// <summary>Accepted and ignored: the text is shown as typed.</summary>
    public DefaultBoolean AllowHtmlDraw { get; set; }

    void ISupportInitialize.BeginInit() { }
    void ISupportInitialize.EndInit() { }
}

/// <summary>Mask settings, kept by name. No mask is applied.</summary>
public class MaskSettings
{
    private readonly Dictionary<string, object?> values = new Dictionary<string, object?>();

    public void Set(string name, object? value) => values[name] = value;
}

/// <summary>A single-line TextBox.</summary>
public class TextEdit : TextBox
{
    public TextEdit() => Properties = new TextEditProperties(this);

    public TextEditProperties Properties { get; }
}

/// <summary>A multi-line TextBox with a vertical scroll bar.</summary>
public class MemoEdit : TextEdit
{
    public MemoEdit()
    {
        AutoSize = false;
        Multiline = true;
        AcceptsReturn = true;
        WordWrap = true;
        ScrollBars = ScrollBars.Vertical;
    }

    // Mono gives a text box back its one-line height when its handle is made; a parent that does not
    // lay out again afterwards (a GroupBox) would leave a docked memo one line tall.
    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        if (Dock != DockStyle.None) Parent?.PerformLayout();
    }
}

/// <summary>Settings of a ComboBoxEdit. Items is the list of the drop-down; buttons and context buttons are kept.</summary>
public class ComboBoxProperties : ISupportInitialize
{
    internal ComboBoxProperties(ComboBox owner) => Items = owner.Items;

    public ComboBox.ObjectCollection Items { get; }
    public List<EditorButton> Buttons { get; } = new List<EditorButton>();
    public List<SimpleContextButton> ContextButtons { get; } = new List<SimpleContextButton>();

    void ISupportInitialize.BeginInit() { }
    void ISupportInitialize.EndInit() { }
}

/// <summary>
/// A drop-down list of Properties.Items. SelectedValueChanged is raised once each time the selection
/// changes, whether by the user or by setting SelectedItem/SelectedIndex.
/// </summary>
public class ComboBoxEdit : ComboBox
{
    private int lastRaisedIndex = -1;

    public ComboBoxEdit()
    {
        DropDownStyle = ComboBoxStyle.DropDownList;
        Properties = new ComboBoxProperties(this);
    }

    public ComboBoxProperties Properties { get; }

    protected override void OnSelectedIndexChanged(EventArgs e)
    {
        base.OnSelectedIndexChanged(e);
        OnSelectedValueChanged(e);
    }

    // WinForms and Mono differ in whether a selection change already raises SelectedValueChanged;
    // the index check lets it through once per change on both.
    protected override void OnSelectedValueChanged(EventArgs e)
    {
        if (SelectedIndex == lastRaisedIndex) return;
        lastRaisedIndex = SelectedIndex;
        base.OnSelectedValueChanged(e);
    }
}

/// <summary>Where a button's image sits beside its text.</summary>
public enum ImageAlignToText
{
    LeftCenter,
}

/// <summary>Image settings of a button.</summary>
public class SimpleButtonImageOptions : ImageOptions
{
    internal SimpleButtonImageOptions(Action changed) : base(changed) { }

    /// <summary>The image is always drawn left of the text.</summary>
    public ImageAlignToText ImageToTextAlignment { get; set; }
}

/// <summary>A Button; ImageOptions.Image is shown left of the text. LookAndFeel is accepted and ignored.</summary>
public class SimpleButton : Button
{
    public SimpleButton()
    {
        ImageOptions = new SimpleButtonImageOptions(() => Image = ImageOptions.Image);
        LookAndFeel = new UserLookAndFeel(this);
        TextImageRelation = TextImageRelation.ImageBeforeText;
    }

    public SimpleButtonImageOptions ImageOptions { get; }
    public UserLookAndFeel LookAndFeel { get; }
}

/// <summary>A button whose ShowDropDown() opens its PopupMenu below it.</summary>
public class DropDownButton : SimpleButton
{
    public PopupMenu? DropDownControl { get; set; }

    /// <summary>Shows the items of DropDownControl as a context menu under the button.</summary>
    public void ShowDropDown() => DropDownControl?.ShowPopup(this, new Point(0, Height));
}
