using System;
using System.Drawing;
using System.Windows.Forms;
using Aspose.Email.Exchange;

/// <summary>
/// Office 365 sign-in. OK means the client was created; GetEwsClient() hands it to the caller.
/// </summary>
public sealed class ExportOptionsDialog : Form
{
    private const string Office365Url = "https://outlook.office365.com/EWS/Exchange.asmx";
    private IEWSClient client;
    private Label labelUser;
    private Label labelPassword;
    private TextBox textUser;
    private TextBox textPassword;
    private Button buttonSignIn;
    private Button buttonCancel;

    public ExportOptionsDialog()
    {
        InitializeComponent();
    }

    public IEWSClient GetEwsClient()
    {
        return client;
    }

    void buttonSignIn_Click(object sender, EventArgs e)
    {
        // Only exactly empty fields are refused; a user or password made of spaces still goes on
        // to the sign-in call.
        if (textUser.Text == string.Empty || textPassword.Text == string.Empty)
        {
            MessageBox.Show("Please enter the Office 365 user and password.", "Sign in", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
        }
        try
        {
            client = EWSClient.GetEWSClient(Office365Url, textUser.Text, textPassword.Text);
            // Set only after the client exists, so a throw leaves the dialog open for another try
            // and OK always comes with a client.
            DialogResult = DialogResult.OK;
        }
        catch (Exception x)
        {
            MessageBox.Show(x.Message, "Sign in", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    private void InitializeComponent()
    {
        this.labelUser = new Label();
        this.labelPassword = new Label();
        this.textUser = new TextBox();
        this.textPassword = new TextBox();
        this.buttonSignIn = new Button();
        this.buttonCancel = new Button();
        this.SuspendLayout();
        this.labelUser.AutoSize = true;
        this.labelUser.Location = new Point(12, 18);
        this.labelUser.Name = "labelUser";
        this.labelUser.Text = "Office 365 user :";
        this.labelPassword.AutoSize = true;
        this.labelPassword.Location = new Point(12, 52);
        this.labelPassword.Name = "labelPassword";
        this.labelPassword.Text = "Password :";
        this.textUser.Location = new Point(120, 15);
        this.textUser.Name = "textUser";
        this.textUser.Size = new Size(240, 20);
        this.textPassword.Location = new Point(120, 49);
        this.textPassword.Name = "textPassword";
        this.textPassword.Size = new Size(240, 20);
        this.textPassword.UseSystemPasswordChar = true;
        this.buttonSignIn.Location = new Point(174, 86);
        this.buttonSignIn.Name = "buttonSignIn";
        this.buttonSignIn.Size = new Size(90, 28);
        this.buttonSignIn.Text = "Sign in";
        this.buttonSignIn.Click += new EventHandler(this.buttonSignIn_Click);
        this.buttonCancel.DialogResult = DialogResult.Cancel;
        this.buttonCancel.Location = new Point(270, 86);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new Size(90, 28);
        this.buttonCancel.Text = "Cancel";
        this.AcceptButton = this.buttonSignIn;
        this.CancelButton = this.buttonCancel;
        this.ClientSize = new Size(380, 130);
        this.Controls.Add(this.labelUser);
        this.Controls.Add(this.labelPassword);
        this.Controls.Add(this.textUser);
        this.Controls.Add(this.textPassword);
        this.Controls.Add(this.buttonSignIn);
        this.Controls.Add(this.buttonCancel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ExportOptionsDialog";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Sign in to Office 365";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
