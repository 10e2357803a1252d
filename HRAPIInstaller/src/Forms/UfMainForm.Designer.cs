namespace HR.API.Installer.Forms;

partial class UfMainForm
{
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormContainer fluentDesignFormContainer1;
    private DevExpress.XtraBars.Navigation.AccordionControl accordionControl1;
    private DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormControl fluentDesignFormControl1;
    private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlMain;
    private DevExpress.XtraBars.FluentDesignSystem.FluentFormDefaultManager fluentFormDefaultManager1;
    private DevExpress.XtraBars.Navigation.AccordionControlElement aInstaller;
    private DevExpress.XtraBars.Navigation.AccordionControlElement aUpdater;
    private DevExpress.XtraBars.Navigation.AccordionControlElement aSettings;
    private DevExpress.XtraBars.Navigation.AccordionControlElement aChooseInstalledApi;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, null, true, true);
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UfMainForm));
        fluentDesignFormContainer1 = new DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormContainer();
        accordionControl1 = new DevExpress.XtraBars.Navigation.AccordionControl();
        accordionControlMain = new DevExpress.XtraBars.Navigation.AccordionControlElement();
        aInstaller = new DevExpress.XtraBars.Navigation.AccordionControlElement();
        aChooseInstalledApi = new DevExpress.XtraBars.Navigation.AccordionControlElement();
        aSettings = new DevExpress.XtraBars.Navigation.AccordionControlElement();
        aUpdater = new DevExpress.XtraBars.Navigation.AccordionControlElement();
        fluentDesignFormControl1 = new DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormControl();
        fluentFormDefaultManager1 = new DevExpress.XtraBars.FluentDesignSystem.FluentFormDefaultManager(components);
        ((System.ComponentModel.ISupportInitialize)accordionControl1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)fluentDesignFormControl1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)fluentFormDefaultManager1).BeginInit();
        SuspendLayout();
        // 
        // splashScreenManager1
        // 
        splashScreenManager1.ClosingDelay = 500;
        // 
        // fluentDesignFormContainer1
        // 
        fluentDesignFormContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
        fluentDesignFormContainer1.Location = new System.Drawing.Point(232, 39);
        fluentDesignFormContainer1.Margin = new System.Windows.Forms.Padding(4);
        fluentDesignFormContainer1.Name = "fluentDesignFormContainer1";
        fluentDesignFormContainer1.Size = new System.Drawing.Size(702, 634);
        fluentDesignFormContainer1.TabIndex = 0;
        // 
        // accordionControl1
        // 
        accordionControl1.Dock = System.Windows.Forms.DockStyle.Left;
        accordionControl1.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] { accordionControlMain });
        accordionControl1.Location = new System.Drawing.Point(0, 39);
        accordionControl1.Margin = new System.Windows.Forms.Padding(4);
        accordionControl1.Name = "accordionControl1";
        accordionControl1.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Touch;
        accordionControl1.Size = new System.Drawing.Size(232, 634);
        accordionControl1.TabIndex = 1;
        accordionControl1.ViewType = DevExpress.XtraBars.Navigation.AccordionControlViewType.HamburgerMenu;
        // 
        // accordionControlMain
        // 
        accordionControlMain.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] { aInstaller, aChooseInstalledApi, aSettings, aUpdater });
        accordionControlMain.Expanded = true;
        accordionControlMain.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("accordionControlMain.ImageOptions.Image");
        accordionControlMain.Name = "accordionControlMain";
        accordionControlMain.Text = "API Installer";
        // 
        // aInstaller
        // 
        aInstaller.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("aInstaller.ImageOptions.Image");
        aInstaller.Name = "aInstaller";
        aInstaller.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
        aInstaller.Text = "Νέα Εγκατάσταση";
        aInstaller.Click += AInstaller_Click;
        // 
        // aChooseInstalledApi
        // 
        aChooseInstalledApi.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("aChooseInstalledApi.ImageOptions.Image");
        aChooseInstalledApi.Name = "aChooseInstalledApi";
        aChooseInstalledApi.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
        aChooseInstalledApi.Text = "Υπάρχουσα Εγκατάσταση";
        aChooseInstalledApi.Click += aChooseInstalledApi_Click;
        // 
        // aSettings
        // 
        aSettings.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("aSettings.ImageOptions.Image");
        aSettings.Name = "aSettings";
        aSettings.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
        aSettings.Text = "Ρυθμίσεις";
        aSettings.Click += ASettings_Click;
        // 
        // aUpdater
        // 
        aUpdater.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("aUpdater.ImageOptions.Image");
        aUpdater.Name = "aUpdater";
        aUpdater.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
        aUpdater.Text = "Αναβάθμιση";
        aUpdater.Click += AUpdater_Click;
        // 
        // fluentDesignFormControl1
        // 
        fluentDesignFormControl1.FluentDesignForm = this;
        fluentDesignFormControl1.Location = new System.Drawing.Point(0, 0);
        fluentDesignFormControl1.Manager = fluentFormDefaultManager1;
        fluentDesignFormControl1.Margin = new System.Windows.Forms.Padding(4);
        fluentDesignFormControl1.Name = "fluentDesignFormControl1";
        fluentDesignFormControl1.Size = new System.Drawing.Size(934, 39);
        fluentDesignFormControl1.TabIndex = 2;
        fluentDesignFormControl1.TabStop = false;
        // 
        // fluentFormDefaultManager1
        // 
        fluentFormDefaultManager1.Form = this;
        // 
        // UfMainForm
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(934, 673);
        ControlContainer = fluentDesignFormContainer1;
        Controls.Add(fluentDesignFormContainer1);
        Controls.Add(accordionControl1);
        Controls.Add(fluentDesignFormControl1);
        FluentDesignFormControl = fluentDesignFormControl1;
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        IconOptions.Icon = (System.Drawing.Icon)resources.GetObject("UfMainForm.IconOptions.Icon");
        Margin = new System.Windows.Forms.Padding(4);
        MaximizeBox = false;
        Name = "UfMainForm";
        NavigationControl = accordionControl1;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = "UfMainForm";
        Load += UfMainForm_Load;
        ((System.ComponentModel.ISupportInitialize)accordionControl1).EndInit();
        ((System.ComponentModel.ISupportInitialize)fluentDesignFormControl1).EndInit();
        ((System.ComponentModel.ISupportInitialize)fluentFormDefaultManager1).EndInit();
        ResumeLayout(false);
    }
}
