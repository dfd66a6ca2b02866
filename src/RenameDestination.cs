/*
 * Builds a small modal form in code that asks for a replacement asset name. A forbidden character
 * typed at the keyboard is swallowed in KeyPress. Every text change re-checks the trimmed name, so
 * OK is enabled only while that name is non-empty and free of forbidden characters. The caller
 * reads Asset once the dialog returns OK.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    using System;
    using System.Windows.Forms;
    using Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties;

    /// <summary>
    /// Asks for a new name for a destination asset that already exists. Characters that an asset
    /// name may not hold cannot be typed, and an empty name is not accepted.
    /// </summary>
    internal class RenameDestination : Form
    {
        private TextBox textBoxAsset;
        private Button buttonOK;
        /// <summary>
        /// Set once by the constructor and read by both handlers. Array.IndexOf and
        /// String.IndexOfAny throw on a null array, so a non-null array is required.
        /// </summary>
        private char[] m_invalidChars;

        internal RenameDestination(string asset, char[] invalidChars)
        {
            m_invalidChars = invalidChars;
            Label labelAsset = new Label { Text = Resources.Label_Auto_Rename, Location = new System.Drawing.Point(12, 15), AutoSize = true };
            textBoxAsset = new TextBox { Name = "textBoxAsset", Text = asset, Location = new System.Drawing.Point(100, 12), Width = 220 };
            // OK starts disabled even when the given name is valid. The initial Text is set before
            // TextChanged is wired up, so no check runs until the user edits the box.
            buttonOK = new Button { Text = Resources.Button_OK, DialogResult = DialogResult.OK, Location = new System.Drawing.Point(164, 44), Enabled = false };
            Button buttonCancel = new Button { Text = Resources.Cancel, DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(245, 44) };
            textBoxAsset.KeyPress += new KeyPressEventHandler(textBoxAsset_KeyPress);
            textBoxAsset.TextChanged += new EventHandler(textBoxAsset_TextChanged);
            Controls.AddRange(new Control[] { labelAsset, textBoxAsset, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Text = Resources.Label_Auto_Rename.TrimEnd(':');
            ClientSize = new System.Drawing.Size(332, 79);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        internal string Asset
        {
            get { return textBoxAsset.Text.Trim(); }
        }

        private void textBoxAsset_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Pasted text does not raise KeyPress, so forbidden characters that arrive that way
            // are caught only by the TextChanged check.
            e.Handled = Array.IndexOf(m_invalidChars, e.KeyChar) >= 0;
        }

        private void textBoxAsset_TextChanged(object sender, EventArgs e)
        {
            // For example, input of only spaces trims to nothing and keeps OK disabled, while "
            // clip " trims to "clip" and enables it.
            buttonOK.Enabled = Asset.Length > 0 && Asset.IndexOfAny(m_invalidChars) < 0;
        }
    }
}
