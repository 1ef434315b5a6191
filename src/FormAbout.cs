/*
 * Shows the program version and whether Registration reports it as registered, and passes a typed
 * code to Registration.Register. The version label is set once in the constructor. The
 * registration label is rebuilt by ShowRegistration, both on opening and after every Register
 * attempt, accepted or refused.
 */
namespace Selmerix.DiveTables.PocketPC
{

using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Shows the program's version and registration, and takes a registration code.
/// </summary>
public class FormAbout : System.Windows.Forms.Form
{
    #region Windows Form Designer generated code
    private System.Windows.Forms.MainMenu mainMenu1;
    private System.Windows.Forms.MenuItem menuItemDone;
    private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.PictureBox pictureBoxPageLogo;
    private System.Windows.Forms.Label labelVersion;
    private System.Windows.Forms.Label labelRegistration;
    private System.Windows.Forms.Label labelCode;
    private System.Windows.Forms.TextBox textBoxCode;
    private System.Windows.Forms.Button buttonRegister;
    private System.Windows.Forms.Label labelMessage;

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
        this.mainMenu1 = new System.Windows.Forms.MainMenu();
        this.menuItemDone = new System.Windows.Forms.MenuItem();
        this.labelTitle = new System.Windows.Forms.Label();
        this.pictureBoxPageLogo = new System.Windows.Forms.PictureBox();
        this.labelVersion = new System.Windows.Forms.Label();
        this.labelRegistration = new System.Windows.Forms.Label();
        this.labelCode = new System.Windows.Forms.Label();
        this.textBoxCode = new System.Windows.Forms.TextBox();
        this.buttonRegister = new System.Windows.Forms.Button();
        this.labelMessage = new System.Windows.Forms.Label();
        this.SuspendLayout();
        #region mainMenu1
        this.mainMenu1.MenuItems.Add(this.menuItemDone);
        #endregion
        #region menuItemDone
        this.menuItemDone.Text = "Done";
        this.menuItemDone.Click += new System.EventHandler(this.menuItemDone_Click);
        #endregion
        #region labelTitle
        this.labelTitle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
        this.labelTitle.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(130)), ((System.Byte)(152)), ((System.Byte)(210)));
        this.labelTitle.Location = new System.Drawing.Point(26, 4);
        this.labelTitle.Name = "labelTitle";
        this.labelTitle.Size = new System.Drawing.Size(80, 16);
        this.labelTitle.Text = "Dive Tables";
        #endregion
        #region pictureBoxPageLogo
        this.pictureBoxPageLogo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxPageLogo.Image")));
        this.pictureBoxPageLogo.Location = new System.Drawing.Point(2, 2);
        this.pictureBoxPageLogo.Name = "pictureBoxPageLogo";
        this.pictureBoxPageLogo.Size = new System.Drawing.Size(24, 20);
        #endregion
        #region labelVersion
        this.labelVersion.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
        this.labelVersion.Location = new System.Drawing.Point(4, 32);
        this.labelVersion.Name = "labelVersion";
        this.labelVersion.Size = new System.Drawing.Size(232, 16);
        #endregion
        #region labelRegistration
        this.labelRegistration.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
        this.labelRegistration.Location = new System.Drawing.Point(4, 56);
        this.labelRegistration.Name = "labelRegistration";
        this.labelRegistration.Size = new System.Drawing.Size(232, 32);
        #endregion
        #region labelCode
        this.labelCode.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
        this.labelCode.Location = new System.Drawing.Point(4, 100);
        this.labelCode.Name = "labelCode";
        this.labelCode.Size = new System.Drawing.Size(232, 16);
        this.labelCode.Text = "Registration code";
        #endregion
        #region textBoxCode
        this.textBoxCode.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
        this.textBoxCode.Location = new System.Drawing.Point(4, 118);
        this.textBoxCode.Name = "textBoxCode";
        this.textBoxCode.Size = new System.Drawing.Size(148, 21);
        this.textBoxCode.TabIndex = 0;
        #endregion
        #region buttonRegister
        this.buttonRegister.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
        this.buttonRegister.Location = new System.Drawing.Point(160, 118);
        this.buttonRegister.Name = "buttonRegister";
        this.buttonRegister.Size = new System.Drawing.Size(76, 21);
        this.buttonRegister.TabIndex = 1;
        this.buttonRegister.Text = "Register";
        this.buttonRegister.Click += new System.EventHandler(this.buttonRegister_Click);
        #endregion
        #region labelMessage
        this.labelMessage.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
        this.labelMessage.Location = new System.Drawing.Point(4, 148);
        this.labelMessage.Name = "labelMessage";
        this.labelMessage.Size = new System.Drawing.Size(232, 32);
        #endregion
        #region FormAbout
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(240, 268);
        this.Controls.Add(this.labelMessage);
        this.Controls.Add(this.buttonRegister);
        this.Controls.Add(this.textBoxCode);
        this.Controls.Add(this.labelCode);
        this.Controls.Add(this.labelRegistration);
        this.Controls.Add(this.labelVersion);
        this.Controls.Add(this.labelTitle);
        this.Controls.Add(this.pictureBoxPageLogo);
        this.Menu = this.mainMenu1;
        this.MinimizeBox = false;
        this.Name = "FormAbout";
        this.Text = "About";
        this.ResumeLayout(false);
        #endregion
    }
    #endregion

    public FormAbout(FormMain formMain)
    {
        InitializeComponent();

        labelVersion.Text = "Version " + Program.Version;
        ShowRegistration();
    }

    private void ShowRegistration()
    {
        if (Registration.IsRegistered())
        {
            labelRegistration.Text = "Registered to " + Registration.OwnerName;
        }
        else
        {
            labelRegistration.Text = "Not registered";
        }
    }

    private void buttonRegister_Click(object sender, System.EventArgs e)
    {
        if (Registration.Register(textBoxCode.Text))
        {
            labelMessage.Text = "The code was accepted. Thank you.";
        }
        else
        {
            labelMessage.Text = "The code was refused.";
        }
        // Runs after either outcome so the registration label follows whatever state Registration
        // now holds.
        ShowRegistration();
    }

    private void menuItemDone_Click(object sender, System.EventArgs e)
    {
        this.Close();
    }
}
}
