/*
 * A borderless, centred window with a title and a loading line. It has no logic beyond building
 * those controls.
 */
namespace Selmerix.DiveTables.PocketPC
{

using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Shown by FormMain while the tables load; FormMain_Load closes it.
/// </summary>
public class FormSplashScreen : System.Windows.Forms.Form
{
    #region Windows Form Designer generated code
    private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.Label labelLoading;

    private void InitializeComponent()
    {
        this.labelTitle = new System.Windows.Forms.Label();
        this.labelLoading = new System.Windows.Forms.Label();
        this.SuspendLayout();
        #region labelTitle
        this.labelTitle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
        this.labelTitle.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(130)), ((System.Byte)(152)), ((System.Byte)(210)));
        this.labelTitle.Location = new System.Drawing.Point(20, 40);
        this.labelTitle.Name = "labelTitle";
        this.labelTitle.Size = new System.Drawing.Size(200, 20);
        this.labelTitle.Text = "Dive Tables";
        this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        #endregion
        #region labelLoading
        this.labelLoading.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
        this.labelLoading.Location = new System.Drawing.Point(20, 70);
        this.labelLoading.Name = "labelLoading";
        this.labelLoading.Size = new System.Drawing.Size(200, 16);
        this.labelLoading.Text = "Loading tables...";
        this.labelLoading.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        #endregion
        #region FormSplashScreen
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(240, 130);
        this.Controls.Add(this.labelLoading);
        this.Controls.Add(this.labelTitle);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Name = "FormSplashScreen";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Dive Tables";
        this.ResumeLayout(false);
        #endregion
    }
    #endregion

    public FormSplashScreen()
    {
        InitializeComponent();
    }
}
}
