/*
 * Tells the user which add-in title and version is registered, reading both from a new
 * Registration, and closes on OK.
 */
namespace OutLookNewAddins
{
    using System;
    using System.Windows.Forms;

    public partial class frmRegistered : Form
    {
        public frmRegistered()
        {
            InitializeComponent();
            Registration reg = new Registration();
            this.lblRegistered.Text = reg.AssemblyTitle + " " + reg.AssemblyVersion + " is registered.";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
