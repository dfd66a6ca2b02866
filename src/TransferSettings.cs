using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Minerex.MediaFrame.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Namespace_CoreServices = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;

namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{


    public class TransferSettings : Form
    {
        #region Members

        private System.Windows.Forms.CheckBox checkBoxSaveSettings;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBox1;

        private RegisteredType m_srcReg;
        private RegisteredType m_destContRegType;
        private RegisteredType m_deviceRegType;

        internal bool m_blnSaveOption;
        internal Minerex.MediaFrame.Transfer.TransferOption[] m_trOption;
        internal Minerex.MediaFrame.Transfer.TransferOptionChoices[] m_trOptionChoices;
        internal TransferPluginSavedTransferOptions m_optionHelperObj;

        internal static string m_copyORMove = string.Empty;

        private string m_header = string.Empty;
        private string autoRenameText = Resources.Label_AutoRename_Flag;

        #endregion Members

        #region Windows Default Code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBoxSaveSettings = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // checkBoxSaveSettings
            // 
            this.checkBoxSaveSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxSaveSettings.AutoSize = true;
            this.checkBoxSaveSettings.Location = new System.Drawing.Point(12, 41);
            this.checkBoxSaveSettings.Name = "checkBoxSaveSettings";
            this.checkBoxSaveSettings.Size = new System.Drawing.Size(179, 17);
            this.checkBoxSaveSettings.TabIndex = 4;
            this.checkBoxSaveSettings.Text = "Save settings for similar transfers";
            this.checkBoxSaveSettings.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(217, 37);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(298, 37);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(361, 19);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Transfer Settings";
            // 
            // TransferSettings
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(385, 68);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkBoxSaveSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(391, 100);
            this.Name = "TransferSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Transfer Options";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        internal TransferSettings()
        {
            Resources.Culture = System.Windows.Forms.Application.CurrentCulture;
            InitializeComponent();
            Globals.SwitchOffCompatibleTextRendering(this);
            this.checkBoxSaveSettings.Text = Resources.Label_Save_Similar_Flag;
            this.buttonOK.Text = Resources.Button_OK;
            this.buttonCancel.Text = Resources.Cancel;
            this.groupBox1.Text = Resources.Group_Text_Transfer_Settings;
            Text = Properties.Resources.Dialog_Title_Transfer_Options;
            if (!TransferSettings.m_copyORMove.Equals(string.Empty))
            {
                this.m_header = "... (" + TransferSettings.m_copyORMove + ")";
                this.Text += this.m_header;
            }
        }

        /// <summary>
        /// Depending on the destination registered type, set the auto rename text. 
        /// </summary>
        /// <param name="destRegType"></param>
        private void SetAutoRenameText(RegisteredType destRegType)
        {
            RegisteredTypeDescriptor descriptor = Namespace_CoreServices.AskService.GetInstance().GetRegisteredTypeDescriptorByType(destRegType);

            if (descriptor != null)
            {
                autoRenameText = string.Format(Resources.Label_AutoRename_Flag_Prompted,descriptor.Description);
            }
            else
            {
                autoRenameText = Resources.Label_AutoRename_Flag;
            }
        }

        /// <summary>
        /// This method initializes the information that helps to display the correct header for the 
        /// settings UI.
        /// </summary>
        /// <param name="copyOrMove"></param>
        /// <param name="sourceURI"></param>
        /// <param name="destContainerURI"></param>
        /// <param name="devRegType"></param>
        /// <param name="destDevRegType"></param>
        /// <param name="option"></param>
        /// <param name="optionChoices"></param>
        /// <returns></returns>
        internal bool InitializeHeader(string copyOrMove, URI sourceURI, URI destContainerURI,RegisteredType devRegType, RegisteredType destDevRegType,
            Minerex.MediaFrame.Transfer.TransferOption[] option, Minerex.MediaFrame.Transfer.TransferOptionChoices[] optionChoices)
        {
            RegisteredType destRegType = null;

            m_srcReg = sourceURI.RegisteredType;
            m_destContRegType = destContainerURI.RegisteredType;
            this.m_deviceRegType = devRegType;
            m_header = "... (" + copyOrMove + ")";
            Text += m_header;

            //HOT108.1 - Type conversion with auto-detect: Transfer plugin event check
            destRegType = Helper.GetRegisteredTypeForURI(sourceURI, destContainerURI, destDevRegType);

            SetAutoRenameText(destRegType);

            TRANSFER_FLAG tflags = TRANSFER_FLAG.TRANSFER_FLAG_None;
            destContainerURI = new URI(destContainerURI.URL, destRegType);

            TransferGoal goal = new TransferGoal(sourceURI, destContainerURI, tflags);

            bool enableAutoRename = true;  // By default auto rename is enabled.
            
            try
            {
                m_trOption = PluginControllerHelper.GetTransferOptionsAndChoices(goal, out m_trOptionChoices);
                enableAutoRename = PluginControllerHelper.SupportsRenameInPlace(goal);
            }
            catch (TransferManagerPluginModel.IncompatibleTypesException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                PluginModelHelper.pluginObj.objEventLog.LogEvent(PluginModelHelper.pluginObj, EventType.Warning,
                    EventSeverity.Information, "Exception during GetTransferOptionsAndChoices : Message :" + e.Message + " : Stacktrace : " + e.StackTrace);
                throw;
            }
            AddControlsToUI(m_trOption, m_trOptionChoices, null, enableAutoRename, false);
            return true;
        }

        /// <summary>
        /// Sets selected options to transfer settings helper object
        /// </summary>
        private void SetSelectedOptions()
        {
            m_optionHelperObj = new TransferPluginSavedTransferOptions(m_srcReg, m_destContRegType, m_deviceRegType,
                m_trOption, m_trOptionChoices);

            string name = string.Empty;
            object selectedItem = null;

            foreach (Control ctrl in groupBox1.Controls)
            {
                name = ctrl.Name.Substring(0, ctrl.Name.IndexOf(":"));

                if (ctrl.Name.Contains(Constants.COMBO_BOX))
                {
                    selectedItem = (ctrl as ComboBox).SelectedItem;
                }
                else if (ctrl.Name.Contains(Constants.TEXT_BOX))
                {
                    selectedItem = (ctrl as TextBox).Text;
                }
                else if (ctrl.Name.Contains(Constants.CHECK_BOX))
                {
                    selectedItem = (ctrl as CheckBox).Checked;
                }
                if (selectedItem != null)
                {
                    m_optionHelperObj.SelectedOptions.Add(name);
                    m_optionHelperObj.SelectedOptionChoices.Add(selectedItem);
                    selectedItem = null;
                }
            }
        }

        /// <summary>
        /// Shows the transfer settings dialog if there are transfer options. If there are no transfer options then 
        /// the user wont be prompted
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        internal DialogResult GetOptions(IWin32Window parent)
        {
            if (this.groupBox1.Controls.Count == 0)
            {
                //HOT90.2
                m_blnSaveOption = false;                //No options to save
                SetSelectedOptions();
                return DialogResult.OK;
            }    //No user interface if there are no options
            else
            {
                return ShowDialog(parent); //Called from plugin controller to collect the options from the user
            }
        }
               
        /// <summary>
        /// Retrieves user specified options from transfer settings if any
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            //HOT90.2 - increment of Transfer Defect
            m_blnSaveOption = this.checkBoxSaveSettings.Checked;
            SetSelectedOptions();
        }

        /// <summary>
        /// Adds the transfer controls and employes dynamic sizing of wizard bases on number of controls.
        /// </summary>
        /// <param name="trOptionArray"></param>
        /// <param name="trOptionChoicesArray"></param>
        /// <param name="objSavedOptions"></param>
        /// <param name="allowAutoRename"></param>
        /// <param name="blnModify"></param>
        internal void AddControlsToUI(TransferOption[] trOptionArray, TransferOptionChoices[] trOptionChoicesArray,
            TransferPluginSavedTransferOptions objSavedOptions, bool allowAutoRename, bool blnModify)
        {
            RegisteredType destRegType;

            if (objSavedOptions != null)
            {
                m_srcReg = objSavedOptions.SourceRegType;
                m_destContRegType = objSavedOptions.DestinationRegType;
                m_trOption = objSavedOptions.SupportedTransferOptions;
                m_trOptionChoices = objSavedOptions.SupportedTransferOptionChoices;
                m_deviceRegType = objSavedOptions.DeviceRegisteredType;

                //HOT108.1 - Type conversion with auto-detect: Transfer plugin event check
                URI emptySource = new URI(Helper.domainName, "*", "*", "*", m_srcReg);
                URI emptyDest = new URI(Helper.domainName, "*", "*", "*", m_destContRegType);
                destRegType = Helper.GetRegisteredTypeForURI(emptySource, emptyDest, m_deviceRegType);
                
                SetAutoRenameText(destRegType);
            }

            int numberOfControls = 0;
            int numberOfOptions = 0;                                            //tracks available number of every loop
            int incrementY = 20;

            // Get Options
            if (trOptionArray != null && trOptionChoicesArray != null)
            {
                foreach (TransferOption trOption in trOptionArray)
                {
                    numberOfOptions++;             //tracks available number of every loop
                    if (!trOption.Name.Equals(Constants.PARTIAL_TRANSFER_STARTPOINT) 
                        && !trOption.Name.Equals(Constants.PARTIAL_TRANSFER_ENDPOINT))
                    {
                        if (trOption.Name.Equals("Priority"))
                        {
                            Label conLB = new Label();
                            conLB.Text = "Priority:";
                            conLB.Name = conLB.Text + Constants.LABEL;
                            conLB.AutoSize = false;
                            conLB.Size = new System.Drawing.Size(conLB.Text.Length * 8, 25);
                            conLB.Location = new System.Drawing.Point(8, (incrementY + (numberOfControls * Constants.TRANSFER_OPTION_UI_SIZE)));
                            conLB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

                            ComboBox cbo = new ComboBox();
                            cbo.Name = trOption.Name + ":ComboBox";
                            cbo.Location = new System.Drawing.Point(conLB.Right + 3,
                                (incrementY + (numberOfControls * Constants.TRANSFER_OPTION_UI_SIZE)));
                            cbo.Sorted = true;
                            conLB.Height = cbo.Height;

                            ++numberOfControls;

                            foreach (TransferOptionChoices trOptionChoice in trOptionChoicesArray)
                            {
                                TransferOptionEnumeratedChoices trEnumOpChoices
                                    = (TransferOptionEnumeratedChoices)trOptionChoice;

                                if (!trEnumOpChoices.OptionName.Equals(trOption.Name))
                                {
                                    continue;
                                }

                                for (int i = 0; i < trEnumOpChoices.Choices.Length; i++)
                                {
                                    PriorityEnum priorityEnum = (PriorityEnum)
                                        ((EnumeratedChoice)trEnumOpChoices.Choices[i]).Value;
                                    cbo.Items.Add(priorityEnum);
                                }
                                cbo.SelectedIndex = cbo.Items.IndexOf(PriorityEnum.Normal);
                                break;
                            }
                            if (objSavedOptions != null)
                            {
                                string savedOptionChoice = objSavedOptions.SelectedOptionChoices[objSavedOptions.SelectedOptions.IndexOf(trOption.Name)].ToString();

                                if (!char.IsDigit(savedOptionChoice[0]))
                                {
                                    cbo.SelectedItem = savedOptionChoice;
                                }
                                else
                                {
                                    cbo.SelectedItem = (PriorityEnum)System.Convert.ToInt32(savedOptionChoice);
                                }
                            }

                            groupBox1.Controls.AddRange(new Control[] { conLB, cbo });
                        }
                        else
                        {
                            Label conLB = new Label();
                            conLB.Text = trOption.Name + ":";
                            conLB.Name = conLB.Text + ":Label";
                            conLB.AutoSize = false;
                            conLB.Size = new System.Drawing.Size(conLB.Text.Length * 8, 25);
                            conLB.Location = new System.Drawing.Point(8, (incrementY + (numberOfControls * Constants.TRANSFER_OPTION_UI_SIZE)));
                            conLB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

                            foreach (TransferOptionChoices trCon in trOptionChoicesArray)
                            {
                                TransferOptionEnumeratedChoices trEnumCon = (TransferOptionEnumeratedChoices)trCon;

                                if (!trEnumCon.OptionName.Equals(trOption.Name))
                                {
                                    continue;
                                }

                                // Populate controls based on if there are choices for the given option
                                if (trEnumCon.Choices.Length > 1)
                                {
                                    ComboBox cbo = new ComboBox();
                                    cbo.Name = trOption.Name + ":ComboBox";
                                    cbo.Location = new System.Drawing.Point(conLB.Right + 3,
                                        (incrementY + (numberOfControls * Constants.TRANSFER_OPTION_UI_SIZE)));
                                    conLB.Height = cbo.Height;
                                    for (int l = 0; l < trEnumCon.Choices.Length; l++)
                                    {
                                        cbo.Items.Add(((EnumeratedChoice)trEnumCon.Choices[l]).Value);
                                    }
                                    cbo.SelectedIndex = 0;
                                    if (objSavedOptions != null)
                                    {
                                        string selectedOptionChoice = objSavedOptions.SelectedOptionChoices[
                                            objSavedOptions.SelectedOptions.IndexOf(trOption.Name)].ToString();
                                        cbo.SelectedItem = selectedOptionChoice;
                                    }
                                    groupBox1.Controls.AddRange(new Control[] { conLB, cbo });
                                    numberOfControls++;
                                }
                                else
                                {
                                    TextBox conTB = new TextBox();
                                    conTB.Name = trOption.Name + ":TextBox";
                                    conTB.Location = new System.Drawing.Point(conLB.Right + 3,
                                        (incrementY + (numberOfControls * Constants.TRANSFER_OPTION_UI_SIZE)));

                                    if (objSavedOptions != null)
                                    {
                                        object optionChoice = objSavedOptions.SelectedOptionChoices[
                                            objSavedOptions.SelectedOptions.IndexOf(trOption.Name)];
                                        conTB.Text = optionChoice.ToString();
                                    }

                                    float fontSize = conTB.Font.Size;
                                    int lenOfText = conTB.Text.Length;
                                    float widthOfTextbox = fontSize * lenOfText;

                                    // Never narrower than a new text box, so an empty value can be typed.
                                    conTB.Size = new System.Drawing.Size(System.Math.Max(conTB.Width, System.Convert.ToInt32(widthOfTextbox)),
                                        conTB.Height);
                                    conLB.Height = conTB.Height;

                                    groupBox1.Controls.AddRange(new Control[] { conLB, conTB });
                                    numberOfControls++;
                                }
                            }
                        }
                    }
                }
            }     
            #region Add AutoRename flag checkbox if Flag is set
            if (allowAutoRename)
            {
                CheckBox chBox = new CheckBox();
                chBox.Name = "AutoRename:CheckBox";
                chBox.Text = autoRenameText;
                chBox.AutoSize = true;
                chBox.Location = new System.Drawing.Point(8, (incrementY + (34 * numberOfControls)));

                if (objSavedOptions != null)
                {
                    numberOfOptions = objSavedOptions.SelectedOptions.IndexOf("AutoRename");
                    chBox.Checked = System.Convert.ToBoolean(objSavedOptions.SelectedOptionChoices[numberOfOptions]);
                }

                groupBox1.Controls.Add(chBox);
                numberOfControls++;
            }
            #endregion

            // Dynamically size window and controls based on content
            int maxWidth = 0;
            int maxHeight = 0;

            foreach (Control Cont in groupBox1.Controls)
            {
                if (Cont.Right > maxWidth)
                {
                    maxWidth = Cont.Right;
                }
                if (Cont.Bottom > maxHeight)
                {
                    maxHeight = Cont.Bottom;
                }
            }

            this.Width = maxWidth + 35;
            this.Height = maxHeight + 90;

            #region Set Name value pairs
            if (blnModify)
            {
                this.checkBoxSaveSettings.Checked = true;
                this.checkBoxSaveSettings.Enabled = false;

                ArrayList Names = objSavedOptions.SelectedOptions;
                ArrayList Values = objSavedOptions.SelectedOptionChoices;
                object SelectedValue = string.Empty;
                string Name = string.Empty;
                int location = 0;

                foreach (Control Cont in groupBox1.Controls)
                {
                    Name = Cont.Name.Substring(0, Cont.Name.IndexOf(":"));
                    if (Cont.Name.Contains(Constants.COMBO_BOX))
                    {
                        SelectedValue = Values[location++];
                        (Cont as ComboBox).SelectedItem = SelectedValue;
                    }
                    else if (Cont.Name.Contains(Constants.TEXT_BOX))
                    {
                        SelectedValue = Values[location++];
                        (Cont as TextBox).Text = SelectedValue.ToString();
                    }
                    else if (Cont.Name.Contains(Constants.CHECK_BOX))
                    {
                        SelectedValue = Values[location++];
                        (Cont as CheckBox).Checked = (bool)SelectedValue;
                    }

                    if (!SelectedValue.Equals(string.Empty))
                    {
                        SelectedValue = string.Empty;
                    }
                }
            }
            #endregion
        }
    }
}
