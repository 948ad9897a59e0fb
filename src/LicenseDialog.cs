using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Shown when there is no full licence. OK with px() true goes on with the trial; OK with px()
/// false asks for the activation details; Cancel does neither.
/// </summary>
public sealed class LicenseDialog : Form
{
    private bool continueTrial = false;
    private Label labelMessage;
    private Button buttonTrial;
    private Button buttonActivate;
    private Button buttonCancel;

    public LicenseDialog()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Stays false on Cancel as well as on Activate, so callers must check DialogResult before
    /// reading this.
    /// </summary>
    public bool px()
    {
        return continueTrial;
    }

    void buttonTrial_Click(object sender, EventArgs e)
    {
        continueTrial = true;
        DialogResult = DialogResult.OK;
    }

    void buttonActivate_Click(object sender, EventArgs e)
    {
        continueTrial = false;
        DialogResult = DialogResult.OK;
    }

    private void InitializeComponent()
    {
        this.labelMessage = new Label();
        this.buttonTrial = new Button();
        this.buttonActivate = new Button();
        this.buttonCancel = new Button();
        this.SuspendLayout();
        this.labelMessage.Location = new Point(12, 12);
        this.labelMessage.Name = "labelMessage";
        this.labelMessage.Size = new Size(396, 48);
        this.labelMessage.Text = "This copy is not licensed. The trial moves at most 20 items of each folder.";
        this.buttonTrial.Location = new Point(12, 70);
        this.buttonTrial.Name = "buttonTrial";
        this.buttonTrial.Size = new Size(128, 28);
        this.buttonTrial.Text = "Continue Trial";
        this.buttonTrial.Click += new EventHandler(this.buttonTrial_Click);
        this.buttonActivate.Location = new Point(146, 70);
        this.buttonActivate.Name = "buttonActivate";
        this.buttonActivate.Size = new Size(128, 28);
        this.buttonActivate.Text = "Activate";
        this.buttonActivate.Click += new EventHandler(this.buttonActivate_Click);
        this.buttonCancel.DialogResult = DialogResult.Cancel;
        this.buttonCancel.Location = new Point(280, 70);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new Size(128, 28);
        this.buttonCancel.Text = "Cancel";
        this.CancelButton = this.buttonCancel;
        this.ClientSize = new Size(420, 112);
        this.Controls.Add(this.labelMessage);
        this.Controls.Add(this.buttonTrial);
        this.Controls.Add(this.buttonActivate);
        this.Controls.Add(this.buttonCancel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "LicenseDialog";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Licence";
        this.ResumeLayout(false);
    }
}
