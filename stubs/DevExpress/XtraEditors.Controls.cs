// Stand-in for DevExpress WinForms (XtraEditors.Controls): editor buttons. The combo's own drop-down
// arrow comes from the WinForms ComboBox; these buttons are accepted and never drawn.
namespace DevExpress.XtraEditors.Controls;

/// <summary>Kind of a predefined editor button.</summary>
public enum ButtonPredefines
{
    Combo,
}

/// <summary>A button of an editor. Kept as a value.</summary>
public class EditorButton
{
    public EditorButton(ButtonPredefines kind)
    {
    }
}
