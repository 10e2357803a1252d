namespace HR.API.Installer.Forms;

/// <summary>
/// The installer's wait form: shows the caption and description that its callers set.
/// </summary>
public class WaitForm1 : DevExpress.XtraWaitForm.WaitForm
{
}
