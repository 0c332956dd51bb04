namespace OutLookNewAddins
{
    partial class frmReminder
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox chkRemindAllRecipients;
        private System.Windows.Forms.CheckBox chkReminderMe;
        private System.Windows.Forms.ComboBox cmbReminderTime;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.DateTimePicker dtpReminderDate;
        private System.Windows.Forms.Button btnClearReminder;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnClearReminder = new System.Windows.Forms.Button();
            this.chkRemindAllRecipients = new System.Windows.Forms.CheckBox();
            this.chkReminderMe = new System.Windows.Forms.CheckBox();
            this.cmbReminderTime = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.dtpReminderDate = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // btnClearReminder
            // 
            this.btnClearReminder.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClearReminder.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClearReminder.Location = new System.Drawing.Point(11, 60);
            this.btnClearReminder.Name = "btnClearReminder";
            this.btnClearReminder.Size = new System.Drawing.Size(109, 20);
            this.btnClearReminder.TabIndex = 6;
            this.btnClearReminder.Text = "Clear Reminder";
            this.btnClearReminder.UseVisualStyleBackColor = true;
            this.btnClearReminder.Click += new System.EventHandler(this.btnClearReminder_Click);
            // 
            // chkRemindAllRecipients
            // 
            this.chkRemindAllRecipients.AutoSize = true;
            this.chkRemindAllRecipients.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkRemindAllRecipients.Location = new System.Drawing.Point(134, 37);
            this.chkRemindAllRecipients.Name = "chkRemindAllRecipients";
            this.chkRemindAllRecipients.Size = new System.Drawing.Size(122, 17);
            this.chkRemindAllRecipients.TabIndex = 5;
            this.chkRemindAllRecipients.Text = "Remind All Recipient";
            this.chkRemindAllRecipients.UseVisualStyleBackColor = true;
            // 
            // chkReminderMe
            // 
            this.chkReminderMe.AutoSize = true;
            this.chkReminderMe.Checked = true;
            this.chkReminderMe.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkReminderMe.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkReminderMe.Location = new System.Drawing.Point(40, 37);
            this.chkReminderMe.Name = "chkReminderMe";
            this.chkReminderMe.Size = new System.Drawing.Size(78, 17);
            this.chkReminderMe.TabIndex = 4;
            this.chkReminderMe.Text = "Remind Me";
            this.chkReminderMe.UseVisualStyleBackColor = true;
            // 
            // cmbReminderTime
            // 
            this.cmbReminderTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbReminderTime.FormattingEnabled = true;
            this.cmbReminderTime.Items.AddRange(new object[] {
            "12:00 AM",
            "12:30 AM",
            "1:00 AM",
            "1:30 AM",
            "2:00 AM",
            "2:30 AM",
            "3:00 AM",
            "3:30 AM",
            "4:00 AM",
            "4:30 AM",
            "5:00 AM",
            "5:30 AM",
            "6:00 AM",
            "6:30 AM",
            "7:00 AM",
            "7:30 AM",
            "8:00 AM",
            "8:30 AM",
            "9:00 AM",
            "9:30 AM",
            "10:00 AM",
            "10:30 AM",
            "11:00 AM",
            "11:30 AM",
            "12:00 PM",
            "12:30 PM",
            "1:00 PM",
            "1:30 PM",
            "2:00 PM",
            "2:30 PM",
            "3:00 PM",
            "3:30 PM",
            "4:00 PM",
            "4:30 PM",
            "5:00 PM",
            "5:30 PM",
            "6:00 PM",
            "6:30 PM",
            "7:00 PM",
            "7:30 PM",
            "8:00 PM",
            "8:30 PM",
            "9:00 PM",
            "9:30 PM",
            "10:00 PM",
            "10:30 PM",
            "11:00 PM",
            "11:30 PM"});
            this.cmbReminderTime.Location = new System.Drawing.Point(207, 8);
            this.cmbReminderTime.Name = "cmbReminderTime";
            this.cmbReminderTime.Size = new System.Drawing.Size(78, 21);
            this.cmbReminderTime.TabIndex = 3;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(224, 60);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 20);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSubmit
            // 
            this.btnSubmit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSubmit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSubmit.Location = new System.Drawing.Point(156, 60);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(60, 20);
            this.btnSubmit.TabIndex = 2;
            this.btnSubmit.Text = "OK";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // dtpReminderDate
            // 
            this.dtpReminderDate.CalendarFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpReminderDate.CalendarTitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.dtpReminderDate.CalendarTitleForeColor = System.Drawing.SystemColors.ControlText;
            this.dtpReminderDate.CalendarTrailingForeColor = System.Drawing.Color.Silver;
            this.dtpReminderDate.CustomFormat = "MM/dd/yyyy";
            this.dtpReminderDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpReminderDate.Location = new System.Drawing.Point(11, 8);
            this.dtpReminderDate.Name = "dtpReminderDate";
            this.dtpReminderDate.Size = new System.Drawing.Size(190, 20);
            this.dtpReminderDate.TabIndex = 0;
            // 
            // frmReminder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(298, 84);
            this.Controls.Add(this.btnClearReminder);
            this.Controls.Add(this.chkRemindAllRecipients);
            this.Controls.Add(this.dtpReminderDate);
            this.Controls.Add(this.chkReminderMe);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.cmbReminderTime);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReminder";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Remind Me";
            this.Load += new System.EventHandler(this.frmReminder_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmReminder_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
