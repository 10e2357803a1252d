// Stand-in for DevExpress WinForms (XtraWaitForm): a small borderless form showing a caption and a
// description.
namespace DevExpress.XtraWaitForm;

/// <summary>A wait form: a bold caption over a description.</summary>
public class WaitForm : Form
{
    private readonly Label captionLabel;
    private readonly Label descriptionLabel;

    public WaitForm()
    {
        captionLabel = new Label
        {
            Dock = DockStyle.Top,
            Height = 24,
            AutoEllipsis = true,
            Font = new Font(Font.FontFamily, 10f, FontStyle.Bold),
            Text = "Please Wait",
        };
        descriptionLabel = new Label
        {
            Dock = DockStyle.Top,
            Height = 22,
            AutoEllipsis = true,
            Text = "Loading ...",
        };
        var body = new Panel { Dock = DockStyle.Fill, BackColor = SystemColors.Window, Padding = new Padding(12, 10, 12, 6) };
        // Dock=Top stacks the last added control at the top.
        body.Controls.Add(descriptionLabel);
        body.Controls.Add(captionLabel);

        SuspendLayout();
        FormBorderStyle = FormBorderStyle.None;
        ControlBox = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        BackColor = SystemColors.ControlDark; // seen as a 1-pixel frame around the body
        Padding = new Padding(1);
        ClientSize = new Size(280, 72);
        Controls.Add(body);
        ResumeLayout(false);
    }

    public virtual void SetCaption(string caption)
    {
        captionLabel.Text = caption;
        if (Visible) captionLabel.Refresh();
    }

    public virtual void SetDescription(string description)
    {
        descriptionLabel.Text = description;
        if (Visible) descriptionLabel.Refresh();
    }
}
