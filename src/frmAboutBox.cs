namespace OutLookNewAddins
{
    using System;
    using System.Windows.Forms;

    public partial class frmAboutBox : Form
    {
        public frmAboutBox()
        {
            InitializeComponent();
            // The labels exist only once InitializeComponent has run, so their texts must be set
            // after it.
            ThisAddIn addIn = Globals.ThisAddIn;
            this.Text = "About " + addIn.AssemblyTitle;
            this.lblTitle.Text = addIn.AssemblyTitle;
            this.lblVersion.Text = "Version " + addIn.AssemblyVersion;
            this.lblCopyright.Text = addIn.AssemblyCopyright;
            this.lblCompany.Text = addIn.AssemblyCompany;
            this.lblDescription.Text = addIn.AssemblyDescription;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
