/*
 * Records one transfer's item, token, state, parent token and a transfer count. JobsController
 * looks these records up by token string, adds one to TransferCount on each resubmission and
 * follows ParentToken to the parent's entry.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
	using Minerex.MediaFrame.Transfer;

	internal class TransferTokenHandler
	{
		TransferItem transferItem;
		int count;

		TransferToken transferToken;

		TransferState transferState;

		TransferToken parentToken;

		public TransferToken ParentToken
		{
			get { return parentToken; }

			set { parentToken = value; }
		}

		public TransferToken Token
		{
			get { return transferToken; }
			set { transferToken = value; }
		}

		public TransferState TransferState
		{
			get { return transferState; }
			set { transferState = value; }
		}

		public int TransferCount
		{
			get { return count; }
			set { count = value; }
		}

		public TransferItem TransferItem
		{
			get { return transferItem; }
		}

		/// <summary>
		/// State is not set here and keeps its default value until it is assigned through the
		/// property.
		/// </summary>
		public TransferTokenHandler(int count, TransferItem transferItem, TransferToken transferToken, TransferToken parentToken)
		{
			this.count = count;
			this.transferItem = transferItem;
			this.transferToken = transferToken;
			this.parentToken = parentToken;
		}
	}
}
