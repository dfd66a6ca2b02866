/*
 * Decides whether an arriving transfer status should be shown under the user's current filter.
 * FilterBase holds three lists of string labels: states, queues and submitting users.
 * JobsController clears and refills these lists while holding a lock on the filter object, and
 * IsValidStatus locks the same object while it reads them. A status passes only if it was
 * submitted less than 24 hours ago and it also passes the state, queue and submitted-by checks.
 * IsValidQueue does the membership test for the online, offline and remote MDI lists kept on the
 * plugin.
 */
using System;
using System.Collections;
using Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties;
using Minerex.MediaFrame.Transfer;

namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
	/// <summary>
	/// FilterBase is a object contain summariztion for selected filter
	/// It hold all filter criteria selected including state,Queues,submitted time etc
	/// </summary>
	public class FilterBase
	{
		/// <summary>
		/// List of TransferStae
		/// </summary>
		public ArrayList TransferStates = new ArrayList();
		/// <summary>
		/// List of Queues selected to show jobs
		/// </summary>
		public ArrayList TransferQueues = new ArrayList();
		/// <summary>
		/// List of submitted by selected to show jobs
		/// </summary>
		public ArrayList SubmittedBy = new ArrayList();

		/// <summary>
		/// Function to check if TranferStatusArrived is valid based on filter
		/// </summary>
		/// <param name="filterObj">Filter object.</param>
		/// <param name="transferStatus">Transfre status arrived.</param>
		/// <returns></returns>
		internal bool IsValidStatus(FilterBase filterObj, TransferStatus transferStatus, TransferManagerPlugin pluginObj, bool isJobsView)
		{
			// Each flag starts true, so an empty list puts no limit on that category; count adds
			// up the Constants.NULL entries met across the three lists.
			bool blnIsValidState = true;
			bool blnIsValidQueue = true;
			bool blnIsValidSubmittedBy = true;
			int count = 0;
			if (filterObj == null || transferStatus == null)
			{
				return false;
			}
			TimeSpan tm;

			DateTime currentTime = DateTime.Now;
			tm = currentTime.Subtract(transferStatus.TransferItem.SubmittingDateTime);


			// Age runs from the item's submitting time to the local clock, so a status submitted
			// 25 hours ago gives 25:00:00 and is rejected at once.
			if (tm >= new TimeSpan(24, 0, 0))
			{
				return false;
			}

			// The lock matches the one JobsController holds while it clears and refills these
			// lists.
			lock (filterObj)
			{
				if (this.TransferStates.Count != 0)
				{
					// Entries are checked in order, and the walk stops at the first one the status
					// satisfies. If none matches, the flag keeps the last entry's result and the
					// status is rejected below. An entry that matches no known label leaves the
					// flag unchanged.
					foreach (string state in filterObj.TransferStates)
					{
						if (state == Constants.NULL)
						{
							blnIsValidState = true;
							count = count + 1;
						}
						else if (state == Resources.All)
						{
							blnIsValidState = true;
						}
						else if (state == Resources.States_UnCompleted)
						{
							// Uncompleted covers the four active states: transferring, pending,
							// paused and submitting.
							if (transferStatus.State == TransferState.Transferring || transferStatus.State == TransferState.Pending
								|| transferStatus.State == TransferState.Paused || transferStatus.State == TransferState.Submitting)
							{
								blnIsValidState = true;
							}
							else
							{
								blnIsValidState = false;
							}

						}
						else if (state == Resources.TransferState_Submitting
							|| state == Resources.TransferState_Submitted)
						{
							// Both the submitting and the submitted labels map to the single
							// Submitting state.
							if (transferStatus.State == TransferState.Submitting)
							{
								blnIsValidState = true;
							}
							else
							{
								blnIsValidState = false;
							}
						}
						else if (state == Resources.TransferState_Paused)
						{
							if (transferStatus.State == TransferState.Paused)
							{
								blnIsValidState = true;
							}
							else
							{
								blnIsValidState = false;
							}
						}
						else if (state == Resources.TransferState_Pending)
						{
							if (transferStatus.State == TransferState.Pending)
							{
								blnIsValidState = true;
							}
							else
							{
								blnIsValidState = false;
							}
						}
						else if (state == Resources.TransferState_InProgress)
						{
							if (transferStatus.State == TransferState.Transferring)
							{
								blnIsValidState = true;
							}
							else
							{
								blnIsValidState = false;
							}
						}

						else if (state == Resources.TransferState_Completed)
						{
							if (transferStatus.State == TransferState.Complete)
							{
								blnIsValidState = true;
								break;
							}
							else
							{
								blnIsValidState = false;
							}
						}
						else if (state == Resources.TransferState_Cancelled)
						{
							if (transferStatus.State == TransferState.Cancelled)
							{
								blnIsValidState = true;
								break;
							}
							else
							{
								blnIsValidState = false;
							}
						}
						else if (state == Resources.TransferState_Failed)
						{
							// The failed label also accepts partially succeeded transfers.
							if (transferStatus.State == TransferState.Failed || transferStatus.State == TransferState.PartiallySucceeded)
							{
								blnIsValidState = true;
								break;
							}
							else
							{
								blnIsValidState = false;
							}
						}
						if (blnIsValidState == true)
						{
							break;
						}

					}
					if (blnIsValidState == false)
					{
						return false;
					}
				}

				if (filterObj.TransferQueues.Count != 0)
				{
					// Only the first queue entry picks the mode; the other entries are read only
					// when the list holds explicit queue names.
					if (filterObj.TransferQueues[0].Equals(Constants.NULL))
					{
						blnIsValidQueue = true;
						count = count + 1;
					}
					else if (filterObj.TransferQueues[0].Equals(Resources.All))
					{
						// For All, the status must come from one of the MDIs the plugin knows
						// about.
						blnIsValidQueue = false;
						foreach (Identity tempId in pluginObj.m_mdiIDs)
						{
							if (tempId.Name.Equals(transferStatus.Token.MDIName))
							{
								blnIsValidQueue = true;
								break;
							}
							else
							{
								continue;
							}
						}

					}
					//For online queue
					else if (filterObj.TransferQueues[0].Equals(Resources.Queues_Online))
					{
						blnIsValidQueue = IsValidQueue(pluginObj.m_lstOnlineJobsMDIs, transferStatus.Token.MDIName);
					}
					//For Offline queue
					else if (filterObj.TransferQueues[0].Equals(Resources.Queues_Offline))
					{
						blnIsValidQueue = IsValidQueue(pluginObj.m_lstOfflineJobsMDIs, transferStatus.Token.MDIName);
					}
					//For Remote queue
					else if (filterObj.TransferQueues[0].Equals(Resources.Queues_Remote))
					{
						blnIsValidQueue = IsValidQueue(pluginObj.m_lstRemoteJobsMDIs, transferStatus.Token.MDIName);
					}
					else
					{
						// Otherwise every entry is a queue name, and any exact match with the
						// token's MDI name lets the status pass.
						foreach (string queue in filterObj.TransferQueues)
						{
							if (!(transferStatus.Token.MDIName.Equals(queue)))
							{
								blnIsValidQueue = false;
							}
							else
							{
								blnIsValidQueue = true;
								break;
							}
						}
					}
				}

				if (filterObj.SubmittedBy.Count != 0)
				{
					// Unlike the state walk, this loop stops only on a matching explicit user
					// name, so a later entry can overwrite an earlier result. The current-user
					// label can reject a status but never accepts one on its own.
					foreach (string initiator in filterObj.SubmittedBy)
					{
						if (initiator == Constants.NULL)
						{
							blnIsValidSubmittedBy = true;
							count = count + 1;
						}
						else if (initiator == Resources.SubmittedBy_AllUsers)
						{
							blnIsValidSubmittedBy = true;
						}
						else if (initiator == Resources.SubmittedBy_CurrentUser)
						{
							if (!(transferStatus.Initiator.Equals(Helper.currentUser)))
							{
								blnIsValidSubmittedBy = false;
							}
						}
						else
						{
							if (!(transferStatus.Initiator.Equals(initiator)))
							{
								blnIsValidSubmittedBy = false;
							}
							else
							{
								blnIsValidSubmittedBy = true;
								break;
							}
						}
					}
				}

			}

			// For example, when each list holds a single Constants.NULL entry, count reaches 3 and
			// nothing is shown even though every flag is true.
			if (count == 3)
			{ return false; }
			else
				return ((blnIsValidState && blnIsValidQueue && blnIsValidSubmittedBy));
		}

		/// <summary>
		/// Determines whether [is valid queue] [the specified transfer queues].
		/// </summary>
		/// <param name="transferQueues">The transfer queues.</param>
		/// <param name="queue">The queue.</param>
		/// <returns>
		/// 	<c>true</c> if [is valid queue] [the specified transfer queues]; otherwise, <c>false</c>.
		/// </returns>
		private bool IsValidQueue(ArrayList transferQueues, string queue)
		{
			// Plain membership test by string equality; an empty list gives false.
			bool blnIsQueueValid = false;
			foreach (string output in transferQueues)
			{
				if (queue.Equals(output))
				{
					blnIsQueueValid = true;
					break;
				}
			}
			return blnIsQueueValid;
		}
	}
}
