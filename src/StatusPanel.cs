/*
 * Shows a transfer's state as a panel background image, with an etched line along the bottom edge.
 * Setting TransferState stores the value and invalidates the panel. OnPaint then maps that state
 * to one of the images in the project resources, draws the image, and draws the border over it.
 * All three pending states share one image.
 */
using System.Windows.Forms;

using Minerex.MediaFrame.Transfer;
using System.Drawing;
using Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    internal class StatusPanel : Panel
    {
        private TransferState m_panelState = TransferState.Unknown;

        public TransferState TransferState
        {
            get
            {
                return m_panelState;
            }
            set
            {
                m_panelState = value;
                // Invalidate queues a repaint, so OnPaint runs again and draws the image for the
                // new state.
                this.Invalidate();
            }
        }

        public StatusPanel()
            : base()
        {
            // With UserPaint and AllPaintingInWmPaint, the panel does all its drawing in OnPaint
            // and skips a separate background erase. OptimizedDoubleBuffer draws to an off-screen
            // buffer first, which avoids flicker when the state changes.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            m_panelState = TransferState.Unknown;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Image myImage = null;

            switch (m_panelState)
            {
                case TransferState.Failed:
                    myImage = Resources.errorbg;
                    break;

                case TransferState.Cancelled:
                    myImage = Resources.cancelledbg;
                    break;

                case TransferState.Complete:
                    myImage = Resources.completebg;
                    break;

                case TransferState.Paused:
                    myImage = Resources.pausedbg;
                    break;

                case TransferState.Pending:
                    myImage = Resources.pendingbg;
                    break;

                // Rollback and rollforward both draw the same image as Pending, so these three
                // states look alike on screen.
                case TransferState.PendingRollback:
                    myImage = Resources.pendingbg;
                    break;

                case TransferState.PendingRollforward:
                    myImage = Resources.pendingbg;
                    break;

                case TransferState.Transferring:
                    myImage = Resources.transferringbg;
                    break;

                case TransferState.Unknown:
                    myImage = Resources.unknownbg;
                    break;

            }

            // Both rectangles are the image's own size, so it is drawn at the top-left corner
            // without scaling. On a larger panel it fills only that corner; on a smaller one it is
            // clipped.
            e.Graphics.DrawImage(myImage, new Rectangle(Point.Empty, myImage.Size),
                                 new Rectangle(Point.Empty, myImage.Size), GraphicsUnit.Pixel);

            // The border is drawn after the image, so it sits on top of it, and only on the bottom
            // side.
            ControlPaint.DrawBorder3D(e.Graphics, this.ClientRectangle, Border3DStyle.Etched, Border3DSide.Bottom);
            // base.OnPaint runs last, so any Paint event handlers draw over the image and the
            // border.
            base.OnPaint(e);
        }
    }
}
