// Stand-in for DevExpress WinForms (DevExpress.LookAndFeel): look-and-feel settings are kept as values
// and change nothing on screen.
namespace DevExpress.LookAndFeel;

/// <summary>Kind of look and feel.</summary>
public enum LookAndFeelStyle
{
    Skin,
}

/// <summary>Skin, style and mask colours of a control or of the whole application. Accepted and ignored.</summary>
public class UserLookAndFeel
{
    /// <summary>The application-wide look and feel.</summary>
    public static UserLookAndFeel Default { get; } = new UserLookAndFeel(null);

    public UserLookAndFeel(object? owner)
    {
    }

    public LookAndFeelStyle Style { get; set; }
    public string? SkinName { get; set; }
    public bool UseDefaultLookAndFeel { get; set; } = true;
    public Color SkinMaskColor { get; set; }
    public Color SkinMaskColor2 { get; set; }

    /// <summary>Records the skin name and the Skin style.</summary>
    public void SetSkinStyle(string skinName)
    {
        SkinName = skinName;
        Style = LookAndFeelStyle.Skin;
    }
}
