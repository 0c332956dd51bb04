namespace OutLookNewAddins
{
    using System;
    using System.Windows.Forms;

    public partial class frmRegister : Form
    {
        Registration reg = new Registration();

        public frmRegister()
        {
            InitializeComponent();
            this.lblTrial.Text = "Trial days left: " + reg.TrialDaysLeft;
        }

        /// <summary>
        /// The key goes to the vendor's registration server. The form closes only when the key is
        /// accepted; an empty or refused key leaves it open.
        /// </summary>
        private void btnRegister_Click(object sender, EventArgs e)
        {
            if (reg.Register(this.txtLicenseKey.Text.Trim()))
            {
                MessageBox.Show("Thank you for registering " + reg.AssemblyTitle + ".", this.Text);
                this.Close();
            }
            else
            {
                MessageBox.Show("The licence key was not accepted.", this.Text);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
