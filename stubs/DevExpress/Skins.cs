// Stand-in for DevExpress WinForms (DevExpress.Skins): skins are not drawn; enabling them does nothing.
namespace DevExpress.Skins;

public static class SkinManager
{
    /// <summary>Accepted and ignored: forms keep the system look.</summary>
    public static void EnableFormSkins()
    {
    }
}
