/*
 * Builds a modal form in code that collects a filter name and a flag for sharing it with all
 * users. InitSaveDialog, called before the dialog is shown, decides whether the share box is
 * usable and which names are taken. The Cancel button closes the dialog directly. OK only runs a
 * validation handler, which closes the dialog with OK when the trimmed name passes. The caller
 * then reads FileName and VisibleToAll.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    using System;
    using System.Windows.Forms;
    using Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties;

    /// <summary>
    /// Asks for the name of a filter to save, and whether every user may see it. Only an
    /// administrator may share a filter. An empty name or one already in use is refused.
    /// </summary>
    internal class SaveDialog : Form
    {
        private Label labelName;
        private TextBox textBoxName;
        private CheckBox checkBoxVisibleToAll;
        private Button buttonOK;
        private Button buttonCancel;
        /// <summary>
        /// Starts as an empty array, so if InitSaveDialog is never called every non-empty name
        /// passes the duplicate check and the share box stays enabled.
        /// </summary>
        private string[] m_existingNames = new string[0];

        internal SaveDialog()
        {
            labelName = new Label { Text = Resources.Label_FilterName, Location = new System.Drawing.Point(12, 15), AutoSize = true };
            textBoxName = new TextBox { Name = "textBoxName", Location = new System.Drawing.Point(100, 12), Width = 200 };
            checkBoxVisibleToAll = new CheckBox { Name = "checkBoxVisibleToAll", Text = Resources.Label_Global_FilterVisible, Location = new System.Drawing.Point(12, 42), AutoSize = true };
            // Unlike Cancel, this button has no DialogResult, so clicking OK or pressing Enter
            // leaves the dialog open until the click handler assigns one.
            buttonOK = new Button { Text = Resources.Button_OK, Location = new System.Drawing.Point(144, 72) };
            buttonCancel = new Button { Text = Resources.Cancel, Location = new System.Drawing.Point(225, 72), DialogResult = DialogResult.Cancel };
            buttonOK.Click += new EventHandler(buttonOK_Click);
            Controls.AddRange(new Control[] { labelName, textBoxName, checkBoxVisibleToAll, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(312, 107);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            MAMUIShared.Globals.SwitchOffCompatibleTextRendering(this);
        }

        internal string FileName
        {
            get { return textBoxName.Text.Trim(); }
        }

        internal bool VisibleToAll
        {
            get { return checkBoxVisibleToAll.Checked; }
        }

        internal void InitSaveDialog(bool isAdmin, string[] existingNames)
        {
            checkBoxVisibleToAll.Enabled = isAdmin;
            // Only the array reference is stored. A null array would make Array.Exists throw when
            // OK is pressed.
            m_existingNames = existingNames;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The empty-name check runs first, so a blank entry never reaches the duplicate check.
            // After either warning DialogResult stays unset and the dialog remains open for
            // another try.
            if (FileName.Length == 0)
            {
                MessageBox.Show(this, Resources.Error_Text_Enter_Valid_Filter_Name, Resources.Error_Text_Enter_Valid_Filter_Name_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (Array.Exists(m_existingNames, name => string.Equals(name, FileName, StringComparison.OrdinalIgnoreCase)))
            {
                // Names compare ordinally and ignore case. With existing names {"Daily"}, typing "
                // daily " trims to "daily", matches, and is refused.
                MessageBox.Show(this, Resources.Error_Text_Filter_Exists, Resources.Error_Text_Filter_Exists_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // Assigning DialogResult on a modal form closes it, and ShowDialog returns OK to
                // the caller.
                DialogResult = DialogResult.OK;
            }
        }
    }
}
