namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    using System;
    using System.Windows.Forms;
    using Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties;

    /// <summary>
    /// Shows the control it is given (a checked list or the date panel) in a modal window so that
    /// the user can make a choice in it. The control goes back where it was when the window closes.
    /// </summary>
    internal class ItemSelector : Form
    {
        private Control m_selector;
        private Control m_selectorParent;

        internal ItemSelector(Control selector)
        {
            m_selector = selector;
            m_selectorParent = selector.Parent;
            Button buttonOK = new Button { Text = Resources.Button_OK, DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            selector.Dock = DockStyle.Fill;
            selector.Visible = true;
            Controls.Add(selector);
            Controls.Add(buttonOK);
            AcceptButton = CancelButton = buttonOK;
            ClientSize = new System.Drawing.Size(Math.Max(selector.Width, 200), selector.Height + buttonOK.Height);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Controls.Remove(m_selector);
            m_selector.Parent = m_selectorParent;
            base.OnFormClosed(e);
        }
    }
}
