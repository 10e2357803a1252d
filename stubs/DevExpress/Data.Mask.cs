// Stand-in for DevExpress WinForms (DevExpress.Data.Mask): the mask manager type the designer names in
// TextEdit.Properties.MaskSettings. It is only used as typeof() and does nothing.
namespace DevExpress.Data.Mask;

/// <summary>Named as a mask manager type; masks are not applied by the stand-in.</summary>
public class NumericMaskManager
{
}
