/*
 * A modal dialog that shows one transfer job's source, destination, submitter, progress, status
 * and error text, and lets the user change the job's priority. DisplayProperties fills every
 * control from a TransferStatusMonitor and then blocks in ShowDialog. While the dialog is open,
 * the static m_jobProperties lets another thread call InvokeRefreshProperties, which marshals
 * RefreshProperties onto the UI thread; RefreshProperties finds the status whose token matches the
 * shown job and updates the same controls. Closing clears that static field, so later refreshes do
 * nothing. Apply sends a new "Priority" TransferOption through LogsController or JobsController,
 * chosen by the view number given to DisplayProperties.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Minerex.MediaFrame.Transfer;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;

namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
	/// <summary>
	/// The static refresh path reaches one instance at a time, because each constructor overwrites
	/// m_jobProperties with the newest dialog.
	/// </summary>
	internal class TransferJobProperties : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox comboPriority;
		private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblSubmittedBy;
        private System.Windows.Forms.Label lblSubmittedAt;
        private System.Windows.Forms.Label lblEstTimeToCompletion;
        private System.Windows.Forms.Button btnApplyChanges;
        private System.Windows.Forms.Button btnClose;
        /// <summary>
        /// Sits almost exactly where comboPriority sits (129,187 against 129,186).
        /// DisplayProperties shows it in place of the combo for a Normal job that has no transfer
        /// options.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxPriorityNotSupported;
        private System.Windows.Forms.TextBox textBoxDetails;        
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private TextBox textBoxSource;
        private TextBox textBoxDestination;   
        private ProgressBar pcntComplete;

        PictureBox picStatus;
        Label lblStatus;
        StatusPanel panel1;
       
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// The view number passed to DisplayProperties. A value of 2 sends Apply through
        /// LogsController, and any other value sends it through JobsController.
        /// </summary>
        private int m_tabValue;

        /// <summary>
        /// The priority name read from the job's "Priority" option. It stays empty when there is no
        /// such option, so any selection then differs from it and Apply sends it.
        /// </summary>
        string m_oldPriority = string.Empty;
        string m_mdiName = string.Empty;
       
        /// <summary>
        /// Replaced by the monitor's token in DisplayProperties. Apply passes it to the controller
        /// to identify the job.
        /// </summary>
        private TransferToken m_transferToken = new TransferToken();
        /// <summary>
        /// The monitor given to DisplayProperties, and null until that runs. RefreshProperties
        /// matches incoming statuses against its token, and Apply copies its SourceURI.
        /// </summary>
        private TransferStatusMonitor m_tempStatusMonitorObj = null;
        /// <summary>
        /// Set in the constructor and cleared in OnClosing. It is read both on the UI thread and on
        /// the thread that calls InvokeRefreshProperties.
        /// </summary>
        private static TransferJobProperties m_jobProperties = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        public TransferJobProperties()
        {
            // Registered before any window handle exists. InvokeRefreshProperties also checks
            // IsHandleCreated, so it will not marshal to this dialog too early.
            m_jobProperties = this;

            // The culture is set before InitializeComponent because InitializeComponent already
            // reads Resources.Button_Close for btnClose.
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Culture = System.Windows.Forms.Application.CurrentCulture;
            InitializeComponent();
            Globals.SwitchOffCompatibleTextRendering(this);
            btnApplyChanges.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Button_Text_Apply;
            label10.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Label_Priority;
            btnClose.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Button_Close;
            label18.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Label_Time_Remaining;
            label17.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferProperties_Label_SubmittedAt;
            label16.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferProperties_Label_SubmittedBy;
            this.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferProperties_Window;

            // Each item is a boxed PriorityEnum value. SelectedItem.ToString() therefore yields
            // the enum name, which Apply compares with m_oldPriority.
            foreach (PriorityEnum item in Enum.GetValues(typeof(PriorityEnum)))
                comboPriority.Items.Add(item);
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            // Cleared before the base class raises Closing, so from here on every refresh returns
            // early.
            m_jobProperties = null;
            base.OnClosing(e);
        }
        /// <summary>
        /// Marshals the refresh onto the dialog's UI thread. EndInvoke blocks the calling thread
        /// until RefreshProperties has run there. Null or empty status arrays and a dialog that is
        /// closed or not yet shown are ignored. The dialog is read once, as closing clears the
        /// field on the UI thread.
        /// </summary>
        internal static void InvokeRefreshProperties(TransferStatus[] transferStatus)
        {
            TransferJobProperties jobProperties = m_jobProperties;
            if (jobProperties != null && jobProperties.IsHandleCreated && transferStatus != null && transferStatus.Length > 0)
            {
                // The status array is wrapped as the single delegate argument. EndInvoke waits for
                // the UI thread to finish, and an exception thrown there surfaces on this thread.
                IAsyncResult asyncResult = jobProperties.BeginInvoke(new TransferManagerPlugin.UpdateStatesDelegate(RefreshProperties), new object[] { transferStatus });
                jobProperties.EndInvoke(asyncResult);
            }
        }
        /// <summary>
        /// Builds a new 48x48 bitmap: the icon registered for the source's type fills it, and the
        /// overlay is drawn in the bottom-right corner. The caller owns the bitmap;
        /// RefreshProperties disposes the one it replaces.
        /// </summary>
        internal static Image CreateImage(TransferStatusMonitor tsm, Image overlay)
        {
            Bitmap bitmap = new Bitmap(48, 48);

            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // The icon is requested at 48x48 and drawn into the full rectangle.
                g.DrawIcon(AskService.GetInstance().GetIconByRegisteredType(tsm.SourceURI.RegisteredType, new Size(48, 48)), new Rectangle(0, 0, 48, 48));
                // The source rectangle is the whole overlay and the destination has the same size,
                // so no scaling happens. For example, a 16x16 overlay lands at (32,32) through
                // (48,48).
                g.DrawImage(overlay, new Rectangle(48 - overlay.Width, 48 - overlay.Height, overlay.Width, overlay.Height),
                    new Rectangle(Point.Empty, overlay.Size), GraphicsUnit.Pixel);
            }

            return bitmap;
        }
       

        /// <summary>
        /// Runs on the UI thread through InvokeRefreshProperties. It reads the static field rather
        /// than a captured instance, and it returns without changes when the dialog is gone or no
        /// status in the array matches the shown job.
        /// </summary>
        internal static void RefreshProperties(TransferStatus[] transferStatus)
        {
            if (m_jobProperties == null)
            {
                return;
            }

            TransferStatus newTransferStatus = null;
            foreach (TransferStatus status in transferStatus)
            {
                // Compares the inner Token values, and the first match in the array wins. This
                // relies on DisplayProperties having already set m_tempStatusMonitorObj.
                if (status.Token.Token.Equals(m_jobProperties.m_tempStatusMonitorObj.CurrentTransferToken.Token))
                {
                    newTransferStatus = status;
                    break;
                }
            }
            if (newTransferStatus == null)
            {
                return;
            }

            // Builds a fresh monitor for each call. It seeds the start time with the item's
            // submission time, then applies one update stamped with the current time, passing the
            // monitor's own EndOFUpdate member as the third argument. Percentage, state, remaining
            // time and error all come from this update.
            TransferStatusMonitor newTransferMonitor = new TransferStatusMonitor();
            newTransferMonitor.UpdateTransferStartTime(newTransferStatus.TransferItem.SubmittingDateTime);
            newTransferMonitor.UpdateTransferStatus(System.DateTime.Now, newTransferStatus, newTransferMonitor.EndOFUpdate);

            // ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum. The
            // designer sets neither, so the default range of 0 to 100 applies.
            m_jobProperties.pcntComplete.Value = newTransferMonitor.PercentageCompleted;

            Image status_overlay;
            string propertyValue = PluginModelHelper.GetStateInfo(newTransferMonitor.CurrentTransferState, out status_overlay);
            // The bitmap is rebuilt only when the status text changes, so a refresh with the same
            // state creates no new image. The old image is disposed only after the PictureBox
            // holds the new one.
            if (m_jobProperties.lblStatus.Text != propertyValue)
            {
                m_jobProperties.lblStatus.Text = propertyValue;
                Image oldImage = m_jobProperties.picStatus.Image;
                m_jobProperties.picStatus.Image = CreateImage(newTransferMonitor, status_overlay);
                if (oldImage != null)
                    oldImage.Dispose();
            }
            // The form is 282 high without an error and 370 high with the details box shown.
            // textBoxDetails is anchored top and bottom, so it stretches and shrinks with the
            // form.
            if (newTransferMonitor.ErrorTransferMessage == null || newTransferMonitor.ErrorTransferMessage.Equals(string.Empty))
            {
                m_jobProperties.Height = 282;
                m_jobProperties.textBoxDetails.Visible = false;
            }
            else
            {
                m_jobProperties.Height = 370;
                m_jobProperties.textBoxDetails.Visible = true;

                propertyValue = newTransferMonitor.ErrorTransferMessage;
                if (m_jobProperties.textBoxDetails.Text != propertyValue)
                {
                    m_jobProperties.textBoxDetails.Text = propertyValue;
                }
            }

            m_jobProperties.panel1.TransferState = newTransferMonitor.CurrentTransferState;

            // In a finished state the remaining-time label is cleared and priority editing is
            // disabled. Each property is written only when it differs, which avoids needless
            // repaints on every refresh.
            if (newTransferMonitor.CurrentTransferState == TransferState.Complete ||
                newTransferMonitor.CurrentTransferState == TransferState.Cancelled ||
                newTransferMonitor.CurrentTransferState == TransferState.Failed ||
                newTransferMonitor.CurrentTransferState == TransferState.CompleteWithException)
            {
                if (m_jobProperties.lblEstTimeToCompletion.Text.Length > 0)
                {
                    m_jobProperties.lblEstTimeToCompletion.Text = string.Empty;
                }
                if (m_jobProperties.comboPriority.Enabled)
                {
                    m_jobProperties.comboPriority.Enabled = false;
                }
                if (m_jobProperties.btnApplyChanges.Enabled)
                {
                    m_jobProperties.btnApplyChanges.Enabled = false;
                }
            }
            else if (newTransferMonitor.CurrentTransferState == TransferState.Pending ||
                     newTransferMonitor.CurrentTransferState == TransferState.Paused ||
                     newTransferMonitor.CurrentTransferState == TransferState.Transferring)
            {
                propertyValue = PluginModelHelper.TimeSpanToFriendlyString(newTransferMonitor.RemainingTime);
                if (m_jobProperties.lblEstTimeToCompletion.Text != propertyValue)
                {
                    m_jobProperties.lblEstTimeToCompletion.Text = propertyValue;
                }
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout. The constructor and DisplayProperties later overwrite most of the texts
        /// set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxPriorityNotSupported = new System.Windows.Forms.TextBox();
            this.btnApplyChanges = new System.Windows.Forms.Button();
            this.comboPriority = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.lblSubmittedBy = new System.Windows.Forms.Label();
            this.lblSubmittedAt = new System.Windows.Forms.Label();
            this.lblEstTimeToCompletion = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.textBoxDetails = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.textBoxDestination = new System.Windows.Forms.TextBox();
            this.textBoxSource = new System.Windows.Forms.TextBox();
            this.pcntComplete = new System.Windows.Forms.ProgressBar();
            this.picStatus = new System.Windows.Forms.PictureBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.panel1 = new Minerex.MediaFrame.MAMUIPlugins.Transfer.StatusPanel();
            ((System.ComponentModel.ISupportInitialize)(this.picStatus)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxPriorityNotSupported
            // 
            this.textBoxPriorityNotSupported.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPriorityNotSupported.Location = new System.Drawing.Point(129, 187);
            this.textBoxPriorityNotSupported.Name = "textBoxPriorityNotSupported";
            this.textBoxPriorityNotSupported.Size = new System.Drawing.Size(226, 20);
            this.textBoxPriorityNotSupported.TabIndex = 3;
            this.textBoxPriorityNotSupported.Visible = false;
            // 
            // btnApplyChanges
            // 
            this.btnApplyChanges.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApplyChanges.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnApplyChanges.Location = new System.Drawing.Point(361, 185);
            this.btnApplyChanges.Name = "btnApplyChanges";
            this.btnApplyChanges.Size = new System.Drawing.Size(53, 22);
            this.btnApplyChanges.TabIndex = 2;
            this.btnApplyChanges.Text = "Apply";
            this.btnApplyChanges.UseVisualStyleBackColor = true;
            this.btnApplyChanges.Click += new System.EventHandler(this.btnApplyChanges_Click);
            // 
            // comboPriority
            // 
            this.comboPriority.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboPriority.FormattingEnabled = true;
            this.comboPriority.Location = new System.Drawing.Point(129, 186);
            this.comboPriority.Name = "comboPriority";
            this.comboPriority.Size = new System.Drawing.Size(226, 21);
            this.comboPriority.TabIndex = 1;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 189);
            this.label10.Margin = new System.Windows.Forms.Padding(3);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(41, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "Priority:";
            // 
            // lblSubmittedBy
            // 
            this.lblSubmittedBy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSubmittedBy.AutoEllipsis = true;
            this.lblSubmittedBy.Location = new System.Drawing.Point(126, 151);
            this.lblSubmittedBy.Margin = new System.Windows.Forms.Padding(3);
            this.lblSubmittedBy.Name = "lblSubmittedBy";
            this.lblSubmittedBy.Size = new System.Drawing.Size(288, 13);
            this.lblSubmittedBy.TabIndex = 15;
            this.lblSubmittedBy.Text = "test text";
            this.lblSubmittedBy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSubmittedAt
            // 
            this.lblSubmittedAt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSubmittedAt.AutoEllipsis = true;
            this.lblSubmittedAt.Location = new System.Drawing.Point(126, 170);
            this.lblSubmittedAt.Margin = new System.Windows.Forms.Padding(3);
            this.lblSubmittedAt.Name = "lblSubmittedAt";
            this.lblSubmittedAt.Size = new System.Drawing.Size(288, 13);
            this.lblSubmittedAt.TabIndex = 16;
            this.lblSubmittedAt.Text = "test text";
            this.lblSubmittedAt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblEstTimeToCompletion
            // 
            this.lblEstTimeToCompletion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblEstTimeToCompletion.AutoEllipsis = true;
            this.lblEstTimeToCompletion.Location = new System.Drawing.Point(126, 132);
            this.lblEstTimeToCompletion.Margin = new System.Windows.Forms.Padding(3);
            this.lblEstTimeToCompletion.Name = "lblEstTimeToCompletion";
            this.lblEstTimeToCompletion.Size = new System.Drawing.Size(288, 13);
            this.lblEstTimeToCompletion.TabIndex = 17;
            this.lblEstTimeToCompletion.Text = "test text";
            this.lblEstTimeToCompletion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(342, 304);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(72, 24);
            this.btnClose.TabIndex = 19;
            this.btnClose.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Button_Close;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // textBoxDetails
            //
            this.textBoxDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDetails.Location = new System.Drawing.Point(12, 213);
            this.textBoxDetails.Multiline = true;
            this.textBoxDetails.Name = "textBoxDetails";
            this.textBoxDetails.ReadOnly = true;
            this.textBoxDetails.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxDetails.Size = new System.Drawing.Size(402, 85);
            this.textBoxDetails.TabIndex = 17;
            this.textBoxDetails.TabStop = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label18.Location = new System.Drawing.Point(12, 132);
            this.label18.Margin = new System.Windows.Forms.Padding(3);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(86, 13);
            this.label18.TabIndex = 7;
            this.label18.Text = "Time Remaining:";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label17.Location = new System.Drawing.Point(12, 170);
            this.label17.Margin = new System.Windows.Forms.Padding(3);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(70, 13);
            this.label17.TabIndex = 6;
            this.label17.Text = "Submitted At:";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label16.Location = new System.Drawing.Point(12, 151);
            this.label16.Margin = new System.Windows.Forms.Padding(3);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(72, 13);
            this.label16.TabIndex = 5;
            this.label16.Text = "Submitted By:";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxDestination
            // 
            this.textBoxDestination.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDestination.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxDestination.Location = new System.Drawing.Point(15, 89);
            this.textBoxDestination.Name = "textBoxDestination";
            this.textBoxDestination.ReadOnly = true;
            this.textBoxDestination.Size = new System.Drawing.Size(399, 13);
            this.textBoxDestination.TabIndex = 20;
            this.textBoxDestination.TabStop = false;
            this.textBoxDestination.Text = "test text";
            // 
            // textBoxSource
            // 
            this.textBoxSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSource.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxSource.Location = new System.Drawing.Point(15, 70);
            this.textBoxSource.Name = "textBoxSource";
            this.textBoxSource.ReadOnly = true;
            this.textBoxSource.Size = new System.Drawing.Size(399, 13);
            this.textBoxSource.TabIndex = 19;
            this.textBoxSource.TabStop = false;
            this.textBoxSource.Text = "V:\\default\\blah";
            // 
            // pcntComplete
            // 
            this.pcntComplete.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pcntComplete.Location = new System.Drawing.Point(15, 108);
            this.pcntComplete.Name = "pcntComplete";
            this.pcntComplete.Size = new System.Drawing.Size(399, 17);
            this.pcntComplete.TabIndex = 21;
            // 
            // picStatus
            // 
            this.picStatus.BackColor = System.Drawing.Color.Transparent;
            this.picStatus.Location = new System.Drawing.Point(15, 7);
            this.picStatus.Name = "picStatus";
            this.picStatus.Size = new System.Drawing.Size(48, 48);
            this.picStatus.TabIndex = 22;
            this.picStatus.TabStop = false;
            // 
            //  lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Location = new System.Drawing.Point(69, 23);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(348, 13);
            this.lblStatus.TabIndex = 23;
            this.lblStatus.Text = "lblStatus";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel1.Controls.Add(this.picStatus);
            this.panel1.Controls.Add(this.lblStatus);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(429, 63);
            this.panel1.TabIndex = 24;
            // 
            // TransferJobProperties
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(429, 338);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pcntComplete);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.comboPriority);
            this.Controls.Add(this.textBoxPriorityNotSupported);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.lblSubmittedBy);
            this.Controls.Add(this.lblSubmittedAt);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.btnApplyChanges);
            this.Controls.Add(this.lblEstTimeToCompletion);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.textBoxDetails);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.textBoxDestination);
            this.Controls.Add(this.textBoxSource);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(647, 390);
            this.MinimizeBox = false;
            this.Name = "TransferJobProperties";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Transfer Job Properties";
            ((System.ComponentModel.ISupportInitialize)(this.picStatus)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #region Events Implementation
        /// <summary>
        /// btnClose is also the form's Accept and Cancel button and carries DialogResult.OK, so
        /// Enter, Esc and a click all end ShowDialog. Each of these runs OnClosing.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        #endregion
        #region Jobs Implementation
        /// <summary>
        /// Fills the controls from the monitor and then blocks in ShowDialog until the user closes
        /// the dialog. SourceURI, DestinationURI and Initiator are dereferenced without a null
        /// check.
        /// </summary>
        internal void DisplayProperties(IWin32Window parent, TransferStatusMonitor objStatusMonitor, int view)
        {
            m_tempStatusMonitorObj = objStatusMonitor;
            lblEstTimeToCompletion.Text = "";

            // A bit test of the MOVE flag chooses the "Moving" format string; otherwise the
            // "Copying" format is used.
            bool isMove = ((int)objStatusMonitor.TransferFlag & (int)TRANSFER_FLAG.TRANSFER_FLAG_MOVE) == (int)TRANSFER_FLAG.TRANSFER_FLAG_MOVE;

            string labelText = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Label_Copying;
            if (isMove)
                labelText = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Label_Moving;

            m_tabValue = view;

            // Compares the string form of the source's registered type against each asset group in
            // order, and the first group that matches sets the label. A type that matches no group
            // keeps Value_Unknown. The literals "audio", "general", "ntfs.file" and "wav" also map
            // to the NTFS label.
            string categoryType = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Value_Unknown;
            if (objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(ProfileAssets.ProfilePDRMovieFormat.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(ProfileAssets.ProfilePDRMovieRegisteredType.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(ProfileAssets.VideoCategory.ToString()))
                categoryType = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Label_Movie_Profile;
            else if (objStatusMonitor.SourceURI.RegisteredType.ToString().Equals("audio") || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals("general") || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals("ntfs.file") || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(NTFSAssets.NTFSFileRegisteredType.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals("wav") || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(NTFSAssets.WavRegisteredType.ToString()))
                categoryType = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Label_File_NTFS;
            else if (objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(MSeriesAssets.MSeriesMovieFormat.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(MSeriesAssets.MSeriesMovieRegisteredType.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(MSeriesAssets.VideoCategory.ToString()))
                categoryType = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Label_Movie_MSeries;
            else if (objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(K2Assets.K2MovieFormat.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(K2Assets.K2MovieRegisteredType.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(K2Assets.VideoCategory.ToString()))
                categoryType = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Label_Movie_K2;
            else if (objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(NewsAssets.AnyEDL.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(NewsAssets.AnyProxyStillImage.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(NewsAssets.AnyProxyVideo.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(NewsAssets.EDLCategory.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(NewsAssets.GraphicRegisteredType.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(NewsAssets.MasterClipRegisteredType.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(NewsAssets.SequenceRegisteredType.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(NewsAssets.StillImageCategory.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(NewsAssets.SubClipRegisteredType.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(NewsAssets.VideoCategory.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(NewsAssets.VideoEffectRegisteredType.ToString()))
                categoryType = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Label_Movie_News;
            else if (objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(EDLAssets.AdvanceEditFormat.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(EDLAssets.AdvanceEditRegisteredType.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(EDLAssets.AnyEDLAsset.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(EDLAssets.Category.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(EDLAssets.LiteEditFormat.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(EDLAssets.LiteEditRegisteredType.ToString()))
                categoryType = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Label_Movie_EDL;
            else if (objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(ArchiveAssets.AnyArchiveAsset.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(ArchiveAssets.Category.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(ArchiveAssets.ProfileGXFMovieFormat.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(ArchiveAssets.ProfileGXFMovieRegisteredType.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(ArchiveAssets.UnknownBinaryFormat.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(ArchiveAssets.UnknownBinaryRegisteredType.ToString()))
                categoryType = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Label_File_Archived;
            else if (objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(ProxyAssets.AnyProxyStillImage.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(ProxyAssets.AnyProxyVideo.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(ProxyAssets.MPEGRegisteredType.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(ProxyAssets.RealRegisteredType.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(ProxyAssets.StillImageCategory.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(ProxyAssets.StoryboardRegisteredType.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(ProxyAssets.ThumbnailRegisteredType.ToString()) || objStatusMonitor.SourceURI.RegisteredType.ToString().Equals(ProxyAssets.VideoCategory.ToString()))
                categoryType = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Label_File_Proxy;

            // Joined with "/" whatever the location's own separator is. For example, Location
            // "V:\clips" with AssetID "a1" gives "V:\clips/a1".
            string physicalFile = objStatusMonitor.SourceURI.Location + "/" + objStatusMonitor.SourceURI.AssetID;
            string device = objStatusMonitor.SourceURI.Device;
            // Category, path and device are passed as format arguments 0, 1 and 2, and the
            // resource string decides where each one appears.
            textBoxSource.Text = string.Format(labelText, categoryType, physicalFile, device);

            labelText = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Label_CopyMove_Destination;
            string destinationLocation = objStatusMonitor.DestinationURI.Location;
            device = objStatusMonitor.DestinationURI.Device;
            textBoxDestination.Text = string.Format(labelText, destinationLocation, device);

            lblSubmittedBy.Text = objStatusMonitor.Initiator.Substring(objStatusMonitor.Initiator.LastIndexOf("\\") + 1);
            lblSubmittedAt.Text = PluginModelHelper.DateTimeToFriendlyString(objStatusMonitor.SubmittingTime, true);
            m_transferToken = objStatusMonitor.CurrentTransferToken;

            // Normal is the default selection. It stays selected when the options hold no
            // "Priority" entry.
            comboPriority.SelectedItem = PriorityEnum.Normal;
            // A Normal job with no transfer options gets a disabled read-only box in place of the
            // combo, and Apply is turned off.
            if (objStatusMonitor.Priority.Equals(PriorityEnum.Normal.ToString()) && (m_tempStatusMonitorObj.TransferOptions == null || m_tempStatusMonitorObj.TransferOptions.Length == 0))
            {
                comboPriority.Visible = false;
                textBoxPriorityNotSupported.Visible = true;
                textBoxPriorityNotSupported.Text = PriorityEnum.Normal.ToString();
                textBoxPriorityNotSupported.Enabled = false;
                btnApplyChanges.Enabled = false;
            }
            else if (objStatusMonitor.TransferOptions != null && objStatusMonitor.TransferOptions.Length > 0)
            {
                // Only the first option whose Name equals "Priority" exactly (case-sensitive) is
                // used. When none matches, m_oldPriority stays empty and the combo stays on
                // Normal.
                foreach (TransferOption transferOption in objStatusMonitor.TransferOptions)
                {
                    if (transferOption.Name.Equals("Priority"))
                    {
                        string strTransferPriority = transferOption.Value.ToString();

                        // A value that starts with a digit is treated as a number and converted to
                        // its enum name. A number with no named member keeps its digits, a value
                        // such as "2a" makes Convert.ToInt32 throw FormatException, and an empty
                        // value makes the index throw.
                        if (char.IsDigit(strTransferPriority[0]))
                        {
                            PriorityEnum _transferPriority = (PriorityEnum)Convert.ToInt32(strTransferPriority);
                            m_oldPriority = _transferPriority.ToString();
                        }
                        else
                        {
                            m_oldPriority = transferOption.Value.ToString();
                        }

                        // Setting Text selects the item whose text matches exactly, so
                        // SelectedItem becomes that enum value when the name is one of
                        // PriorityEnum's members.
                        comboPriority.Text = m_oldPriority;
                        m_mdiName = transferOption.Mdi.Device;
                        break;
                    }
                }
            }

            // Writes through the static field, which this instance's constructor set to itself.
            m_jobProperties.pcntComplete.Value = objStatusMonitor.PercentageCompleted;

            Image status_overlay;
            lblStatus.Text = PluginModelHelper.GetStateInfo(objStatusMonitor.CurrentTransferState, out status_overlay);
            picStatus.Image = CreateImage(objStatusMonitor, status_overlay);

            // The same height and details-box rule as in RefreshProperties, applied here without
            // comparing against the old text.
            if (objStatusMonitor.ErrorTransferMessage == null || objStatusMonitor.ErrorTransferMessage.Equals(string.Empty))
            {
                this.Height = 282;
                textBoxDetails.Visible = false;
            }
            else
            {
                this.Height = 370;
                textBoxDetails.Visible = true;
                textBoxDetails.Text = objStatusMonitor.ErrorTransferMessage;
            }

            panel1.TransferState = objStatusMonitor.CurrentTransferState;

            // The same state split as RefreshProperties. The remaining-time label was already
            // emptied at the start of this method, so finished jobs show nothing.
            if (objStatusMonitor.CurrentTransferState == TransferState.Complete ||
                objStatusMonitor.CurrentTransferState == TransferState.Cancelled ||
                objStatusMonitor.CurrentTransferState == TransferState.Failed ||
                objStatusMonitor.CurrentTransferState == TransferState.CompleteWithException)
            {
                comboPriority.Enabled = false;
                btnApplyChanges.Enabled = false;
            }
            else if (objStatusMonitor.CurrentTransferState == TransferState.Pending ||
                objStatusMonitor.CurrentTransferState == TransferState.Paused ||
                objStatusMonitor.CurrentTransferState == TransferState.Transferring)
            {
                string propertyValue = PluginModelHelper.TimeSpanToFriendlyString(objStatusMonitor.RemainingTime);
                lblEstTimeToCompletion.Text = propertyValue;
            }

            // Blocks until the dialog closes. Refreshes that arrive meanwhile run on this UI
            // thread through the message loop.
            ShowDialog(parent);
        }
        /// <summary>
        /// btnApplyChanges carries DialogResult.Cancel, so after this handler runs the click also
        /// ends ShowDialog.
        /// </summary>
        private void btnApplyChanges_Click(object sender, System.EventArgs e)
        {
            // Nothing is sent when no priority is chosen (typed text that names none) or the
            // selection still equals the priority read in DisplayProperties.
            if (comboPriority.SelectedItem != null && !comboPriority.SelectedItem.ToString().Equals(m_oldPriority))
            {
                object newValue = comboPriority.SelectedItem;
                // Copies the source URI's five parts into a new URI, so the priority option
                // targets the job's source asset.
                URI newURI = new URI(m_tempStatusMonitorObj.SourceURI.Domain, m_tempStatusMonitorObj.SourceURI.Device, m_tempStatusMonitorObj.SourceURI.Location, m_tempStatusMonitorObj.SourceURI.AssetID, m_tempStatusMonitorObj.SourceURI.RegisteredType);
                TransferOption transferOption = new TransferOption(newURI, "Priority", newValue);
                try
                {
                    // The same token and option go to either controller; only the view number
                    // passed to DisplayProperties decides which one receives them.
                    if (m_tabValue == 2)
                    {
                        LogsController logController = LogsController.Initialize();
                        logController.UpdateTransferOption(m_transferToken, transferOption);
                    }
                    else
                    {
                        JobsController jobController = JobsController.Initialize();
                        jobController.UpdateTransferOption(m_transferToken, transferOption);
                    }
                }
                catch (Exception exception)
                {
                    // A failure is logged with its message and stack trace and then shown to the
                    // user. No priority state in the dialog is changed.
                    EventLoggingService.GetInstance().LogEvent(this, EventType.CUSTOMEVENT, EventSeverity.Error, "Exception during UpdateTransferOption : " + exception.Message + " : Stacktrace : " + exception.StackTrace.ToString());
                    MessageBoxEx.Show(this, Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Error_Text_Updating_Options, exception, Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Error_Text_Failed_To_Update_Transfer_Options_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion
    }
}
