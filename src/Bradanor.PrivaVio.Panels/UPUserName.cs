/*
 * A wizard page that takes a user name and a male/female choice and keeps them in the shared
 * WorkArea user profile hashtable. The constructor registers the page as the static instance and
 * subscribes to WorkArea events. Loading a project or activating the page runs SetGender, which
 * copies the stored name and gender back into the controls. Any text edit or radio button change
 * runs maleBtn_CheckedChanged, which writes the name and a localizer ID for the gender into the
 * profile and raises GenderChanged. OnWizardNext writes the values again and sends male users to
 * the face-type page.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.ComponentModel;

using System.Windows.Forms;

using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;

namespace Bradanor.PrivaVio.Panels
{
    public class UPUserName : TransparentControl, ILocalizable, IWizardPage
    {
        private SkinEdit unEdit;
        private PictureBox malePictureBox;
        private PictureBox femalePictureBox;
        private SkinRadioButton maleBtn;
        private SkinRadioButton femaleBtn;
        private SkinLabel unameLabel;
        private SkinLabel headerLabel;
        private SkinLabel infoLabel;

        /// <summary>
        /// Overwritten by every constructor call, so the static properties read the most recently
        /// built page; null until one exists.
        /// </summary>
        private static UPUserName instance;

        private Container components;

        public UPUserName()
        {
            instance = this;

            InitializeComponent();

            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();

            // A page built while WorkArea.Instance is null never subscribes, so later project
            // loads will not refresh it.
            if (WorkArea.Instance != null)
            {
                WorkArea.Instance.BaseLayerReplaced +=
                    new EventHandler(workArea_BaseLayerReplaced);
                WorkArea.Instance.ProjectLoaded +=
                    new EventHandler(Instance_ProjectLoaded);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        internal static UPUserName Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// True only when a page exists and neither button is checked; false when there is no page.
        /// </summary>
        public static bool IsGenderUndefined
        {
            get
            {
                return instance != null &&
                    !instance.maleBtn.Checked &&
                    !instance.femaleBtn.Checked;
            }
        }

        /// <summary>
        /// Also false when no page exists, so a false result does not by itself mean female.
        /// </summary>
        public static bool IsMale
        {
            get
            {
                return instance != null &&
                    instance.maleBtn.Checked;
            }
        }


        #region Component Designer generated code

        private void InitializeComponent()
        {
            unEdit = new SkinEdit();
            unameLabel = new SkinLabel();
            malePictureBox = new PictureBox();
            femalePictureBox = new PictureBox();
            maleBtn = new SkinRadioButton();
            femaleBtn = new SkinRadioButton();
            headerLabel = new SkinLabel();
            infoLabel = new SkinLabel();
            ((ISupportInitialize)unameLabel).BeginInit();
            ((ISupportInitialize)malePictureBox).BeginInit();
            ((ISupportInitialize)femalePictureBox).BeginInit();
            ((ISupportInitialize)maleBtn).BeginInit();
            ((ISupportInitialize)femaleBtn).BeginInit();
            ((ISupportInitialize)headerLabel).BeginInit();
            ((ISupportInitialize)infoLabel).BeginInit();
            SuspendLayout();
            // 
            // unEdit
            // 
            unEdit.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) |
                AnchorStyles.Right);
            unEdit.EndColor = Color.White;
            unEdit.ForeColor = Color.FromArgb(0x10, 0x86, 0xA2);
            unEdit.Location = new Point(8, 176);
            unEdit.Name = "unEdit";
            unEdit.Size = new Size(216, 24);
            unEdit.StartColor = Color.FromArgb(0x68, 0xC6, 0xE5);
            unEdit.TabIndex = 0;
            unEdit.TextAlign = HorizontalAlignment.Left;
            unEdit.TextChanged += new EventHandler(maleBtn_CheckedChanged);
            // 
            // unameLabel
            // 
            unameLabel.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) |
                AnchorStyles.Right);
            unameLabel.BackColor = Color.Transparent;
            unameLabel.Font = new Font("Microsoft Sans Serif", 8.25F);
            unameLabel.ForeColor = SystemColors.ControlText;
            unameLabel.Location = new Point(8, 152);
            unameLabel.Name = "unameLabel";
            unameLabel.RightToLeft = RightToLeft.No;
            unameLabel.Size = new Size(216, 16);
            unameLabel.TabIndex = 67;
            unameLabel.Text = "User name:";
            unameLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // malePictureBox
            // 
            malePictureBox.BackColor = Color.Transparent;
            malePictureBox.Location = new Point(27, 224);
            malePictureBox.Name = "malePictureBox";
            malePictureBox.Size = new Size(56, 72);
            malePictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            malePictureBox.TabIndex = 68;
            malePictureBox.TabStop = false;
            // 
            // femalePictureBox
            // 
            femalePictureBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            femalePictureBox.BackColor = Color.Transparent;
            femalePictureBox.Location = new Point(147, 224);
            femalePictureBox.Name = "femalePictureBox";
            femalePictureBox.Size = new Size(56, 72);
            femalePictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            femalePictureBox.TabIndex = 69;
            femalePictureBox.TabStop = false;
            // 
            // maleBtn
            // 
            maleBtn.BackColor = Color.Transparent;
            maleBtn.Cursor = Cursors.Hand;
            maleBtn.FlatStyle = FlatStyle.Flat;
            maleBtn.Font = new Font("Microsoft Sans Serif", 8.25F);
            maleBtn.ForeColor = SystemColors.ControlText;
            maleBtn.Location = new Point(27, 304);
            maleBtn.Name = "maleBtn";
            maleBtn.Size = new Size(88, 25);
            maleBtn.TabIndex = 70;
            maleBtn.Text = "Male";
            maleBtn.UseVisualStyleBackColor = false;
            maleBtn.CheckedChanged += new EventHandler(maleBtn_CheckedChanged);
            // 
            // femaleBtn
            // 
            femaleBtn.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            femaleBtn.BackColor = Color.Transparent;
            femaleBtn.Checked = true;
            femaleBtn.Cursor = Cursors.Hand;
            femaleBtn.FlatStyle = FlatStyle.Flat;
            femaleBtn.Font = new Font("Microsoft Sans Serif", 8.25F);
            femaleBtn.ForeColor = SystemColors.ControlText;
            femaleBtn.Location = new Point(147, 304);
            femaleBtn.Name = "femaleBtn";
            femaleBtn.Size = new Size(74, 25);
            femaleBtn.TabIndex = 71;
            femaleBtn.TabStop = true;
            femaleBtn.Text = "Female";
            femaleBtn.UseVisualStyleBackColor = false;
            femaleBtn.CheckedChanged += new EventHandler(maleBtn_CheckedChanged);
            // 
            // headerLabel
            // 
            headerLabel.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) |
                AnchorStyles.Right);
            headerLabel.BackColor = Color.Transparent;
            headerLabel.Font = new Font("Microsoft Sans Serif", 8.25F);
            headerLabel.ForeColor = SystemColors.ControlText;
            headerLabel.Location = new Point(0, 0);
            headerLabel.Name = "headerLabel";
            headerLabel.RightToLeft = RightToLeft.No;
            headerLabel.Size = new Size(232, 24);
            headerLabel.TabIndex = 72;
            headerLabel.Text = "Header";
            headerLabel.TextAlign = ContentAlignment.TopCenter;
            // 
            // infoLabel
            // 
            infoLabel.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) |
                AnchorStyles.Right);
            infoLabel.BackColor = Color.Transparent;
            infoLabel.Font = new Font("Microsoft Sans Serif", 8.25F);
            infoLabel.ForeColor = SystemColors.ControlText;
            infoLabel.Location = new Point(4, 24);
            infoLabel.Name = "infoLabel";
            infoLabel.RightToLeft = RightToLeft.No;
            infoLabel.Size = new Size(224, 120);
            infoLabel.TabIndex = 73;
            infoLabel.Text = "Info";
            infoLabel.TextAlign = ContentAlignment.TopCenter;
            // 
            // UPUserName
            // 
            BackColor = SystemColors.Control;
            Controls.Add(infoLabel);
            Controls.Add(headerLabel);
            Controls.Add(malePictureBox);
            Controls.Add(femalePictureBox);
            Controls.Add(maleBtn);
            Controls.Add(femaleBtn);
            Controls.Add(unameLabel);
            Controls.Add(unEdit);
            Name = "UPUserName";
            Size = new Size(232, 488);
            ((ISupportInitialize)unameLabel).EndInit();
            ((ISupportInitialize)malePictureBox).EndInit();
            ((ISupportInitialize)femalePictureBox).EndInit();
            ((ISupportInitialize)maleBtn).EndInit();
            ((ISupportInitialize)femaleBtn).EndInit();
            ((ISupportInitialize)headerLabel).EndInit();
            ((ISupportInitialize)infoLabel).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion


        #region ILocalizable Members

        /// <summary>
        /// Replaces the designer placeholder texts with localized strings and images; both radio
        /// buttons take their font and colour from the Backward_Key entry.
        /// </summary>
        public void Localize(Localizer localizer)
        {
            Cursor = HMCursors.DefaultCursor;

            unameLabel.Text = localizer.GetString(XmlNodes.LocalizationKeyUPUName);
            malePictureBox.Image = localizer.GetImage(XmlNodes.IllustrationKeyUPUNameMale);
            femalePictureBox.Image = localizer.GetImage(XmlNodes.IllustrationKeyUPUNameFemale);

            maleBtn.Text = localizer.GetString(XmlNodes.LocalizationKeyUPUNameMale);
            femaleBtn.Text = localizer.GetString(XmlNodes.LocalizationKeyUPUNameFemale);
            headerLabel.Text = localizer.GetString(XmlNodes.LocalizationKeyUPName);
            headerLabel.Font = localizer.GetFont(XmlNodes.HeadlineKey);
            headerLabel.ForeColor = localizer.GetTextColor(XmlNodes.HeadlineKey);
            infoLabel.Text = localizer.GetString(XmlNodes.LocalizationKeyUPUNameInfo);
            maleBtn.Font = localizer.GetFont(XmlNodes.Backward_Key);
            maleBtn.ForeColor = localizer.GetColor(XmlNodes.Backward_Key, XmlAttributes.TextColor);

            femaleBtn.Font = localizer.GetFont(XmlNodes.Backward_Key);
            femaleBtn.ForeColor = localizer.GetColor(XmlNodes.Backward_Key, XmlAttributes.TextColor);
        }

        #endregion


        #region IWizardPage Members

        /// <summary>
        /// Called when the parent property sheet is about to switch to the next 
        /// page in a wizard-style property sheet. This is the opportunity to save 
        /// the settings or perform any calculations based on the settings of this 
        /// page.
        /// </summary>
        /// <param name="wizSheet">
        /// The wizard sheet invoking this page.
        /// </param>
        public int OnWizardNext(IWizardSheet wizSheet)
        {
            WorkArea wA = WorkArea.Instance;
            // Without a profile nothing is saved and the wizard's default next page is kept, even
            // for a male choice.
            if (wA == null || wA.UserProfile == null)
                return 0;

            Hashtable userProfile = wA.UserProfile;
            if (userProfile.Contains(UserParameter.User_name))
                userProfile[UserParameter.User_name] = unEdit.Text.ToString();
            else
                userProfile.Add(UserParameter.User_name, unEdit.Text.ToString());

            // Stored here as "True" for female and "False" for male under UserParameter.Gender;
            // this is separate from the localizer-ID entry that maleBtn_CheckedChanged writes.
            if (userProfile.Contains(UserParameter.Gender))
                userProfile[UserParameter.Gender] = femaleBtn.Checked.ToString();
            else
                userProfile.Add(UserParameter.Gender, femaleBtn.Checked.ToString());

            // Only a male choice overrides the next page; a female choice leaves the sheet's
            // default order.
            if (maleBtn.Checked)
                wizSheet.NextActivePage = (int)Core.Panels.UPFaceType;

            return 0;
        }

        /// <summary>
        /// Called when the parent property sheet is about to restore the previous 
        /// page in a wizard-style property sheet. This is the opportunity to 
        /// display the settings from the previous page.
        /// </summary>
        /// <param name="wizSheet">
        /// The wizard sheet invoking this page.
        /// </param>
        public int OnWizardBack(IWizardSheet wizSheet)
        {
            // Back always jumps to the Marker page, whatever page came before.
            wizSheet.NextActivePage = (int)Core.Panels.Marker;
            return 0;
        }

        /// <summary>
        /// Copies the profile's name and gender into the controls; it returns early if there is no
        /// profile.
        /// </summary>
        private void SetGender()
        {
            WorkArea wA = WorkArea.Instance;
            if (wA == null || wA.UserProfile == null)
                return;

            Hashtable userProfile = wA.UserProfile;

            // The gender entry's key is the ID of Parameter_GenderIgnore, and its female value is
            // the ID of the female localization key.
            Object gender = Localizer.Instance.GetID(XmlNodes.Parameter_GenderIgnore);
            Object female = Localizer.Instance.GetID(XmlNodes.LocalizationKeyUPUNameFemale);
            bool hasGender = userProfile.Contains(gender);
            Object storedGender = hasGender ? userProfile[gender] : null;

            // Assigning the text raises TextChanged, which runs maleBtn_CheckedChanged and writes
            // the name and the current button's gender back into the profile, so the stored
            // gender is captured above first.
            if (userProfile.Contains(UserParameter.User_name))
                unEdit.Text = userProfile[UserParameter.User_name].ToString();
            else
                unEdit.Text = String.Empty;

            try
            {
                if (hasGender)
                {
                    // IDs are compared as integers: a stored 5 with a female ID of 5 checks female
                    // and unchecks male. A non-numeric value throws, the exception is swallowed,
                    // and the buttons stay as they were.
                    femaleBtn.Checked = (Convert.ToInt32(female) == Convert.ToInt32(storedGender));
                    // Each Checked assignment can raise CheckedChanged, which rewrites the
                    // profile's gender entry from the current button state.
                    maleBtn.Checked = !femaleBtn.Checked;
                }
                else
                {
                    // With no stored gender, female is the default, matching the designer's
                    // initial state.
                    femaleBtn.Checked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Called when this page is positioned on top of the page stack at 
        /// construction or in response to the PSM_SETCURSEL message.
        /// </summary>
        public void OnPageSetActive(IWizardSheet wizSheet)
        {
            WorkArea wA = WorkArea.Instance;
            if (wA == null || wA.UserProfile == null)
                return;

            // This must run before focusing the box, so the user edits the stored name and not
            // stale text.
            SetGender();

            ((IActionNotify)wizSheet).DoToolbarClick(1);

            // Puts keyboard focus in the name box so the user can type straight away.
            unEdit.Select();

            // SnapShot.Tag works as a one-shot flag: the first activation while it is null
            // refreshes WorkAreaInfo and adds a snapshot, and setting Tag stops later activations
            // from adding another.
            if (wA != null && SnapShot.Instance != null && SnapShot.Instance.Tag == null)
            {
                wA.UpdateWorkAreaInfo();
                SnapShot.Instance.AddSnapshot(wA.WorkAreaInfo, true);
                SnapShot.Instance.Tag = "Foto added";
            }
        }

        /// <summary>
        /// Finishing from this page saves nothing and always returns 0.
        /// </summary>
        public int OnWizardFinish(IWizardSheet wizSheet)
        {
            return 0;
        }

        #endregion

        #region Event processing

        /// <summary>
        /// Raised after every profile write in maleBtn_CheckedChanged, including name edits, not
        /// only gender changes.
        /// </summary>
        internal event EventHandler GenderChanged = null;

        /// <summary>
        /// Shared by the name box's TextChanged and both buttons' CheckedChanged, so the profile
        /// always mirrors the controls. A user name entry is added if it is missing.
        /// </summary>
        private void maleBtn_CheckedChanged(object sender, System.EventArgs e)
        {
            WorkArea wA = WorkArea.Instance;
            if (wA == null || wA.UserProfile == null)
                return;

            Hashtable userProfile = wA.UserProfile;
            if (userProfile.Contains(UserParameter.User_name))
                userProfile[UserParameter.User_name] = unEdit.Text.ToString();
            else
                userProfile.Add(UserParameter.User_name, unEdit.Text.ToString());

            Object gender = Localizer.Instance.GetID(XmlNodes.Parameter_GenderIgnore);
            Object gender_value = null;
            if (femaleBtn.Checked)
                gender_value = Localizer.Instance.GetID(XmlNodes.LocalizationKeyUPUNameFemale);
            else
                gender_value = Localizer.Instance.GetID(XmlNodes.LocalizationKeyUPUNameMale);

            // The gender entry is added on first use and overwritten after that, keyed by the
            // Parameter_GenderIgnore ID.
            if (userProfile.Contains(gender))
                userProfile[gender] = gender_value;
            else
                userProfile.Add(gender, gender_value);

            if (GenderChanged != null)
                GenderChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribed in the constructor, but takes no action.
        /// </summary>
        private void workArea_BaseLayerReplaced(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// Reloads the name and gender controls from the newly loaded project's profile.
        /// </summary>
        private void Instance_ProjectLoaded(object sender, EventArgs e)
        {
            SetGender();
        }

        #endregion
    }
}
