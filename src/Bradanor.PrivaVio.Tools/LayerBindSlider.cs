/*
 * A skinned side panel built on Slider. The eye and lips buttons raise BindLevelChanged, the info
 * button opens one modeless PartInfoDlg owned by the containing form, and the save button writes
 * the active layer of the shared WorkArea as a part file. Localize stores the localizer that the
 * save and info handlers later read, so it is expected to run before those buttons are used. After
 * load the control follows WorkArea.ActiveLayerChanged and reopens an open info dialog for the new
 * layer. Hiding the control closes that dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Bradanor.PrivaVio.Tools
{
    using IO = Bradanor.PrivaVio.IO;
    using Gui = Bradanor.PrivaVio.Gui;
    using MarshalDialogs = Bradanor.PrivaVio.MarshalDialogs;
    using Core = Bradanor.PrivaVio.Core;

    public class LayerBindSlider : Slider, IO.ILocalizable
    {
        #region Inner Event object
        /// <summary>
        /// Carries the bind level chosen by the eye or lips button to BindLevelChanged subscribers.
        /// </summary>
        public class BindLevelEventArgs : EventArgs 
        {
            #region ctor's
            public BindLevelEventArgs(BindLevel bindLevel)
            {
                this.BindLevel = bindLevel;
            }
            #endregion

            #region Data member 
            public readonly BindLevel BindLevel;
            #endregion
        }

        public delegate void BindLevelChangedHandler(object sender, BindLevelEventArgs args);
        /// <summary>
        /// Raised only through OnBindLevelChanged, from the eye and lips click handlers.
        /// </summary>
        public event BindLevelChangedHandler BindLevelChanged;
        #endregion

        #region Inner ctrls
        private Gui.SkinButton eyeBtn;
        private Gui.SkinButton lipsBtn;
        private Gui.SkinButton informBtn;
        private Gui.SkinButton saveBtn;
        /// <summary>
        /// Stays null until Localize receives a non-null localizer. saveBtn_Click and the info
        /// dialog read it from here.
        /// </summary>
        private IO.Localizer m_localizer = null;
        #endregion

        #region Save parts dialog control
        /// <summary>
        /// One dialog instance is reused for every save; its layout places a PreviewPane that
        /// saveDlg_SelectionChanged fills with thumbnails.
        /// </summary>
        private MarshalDialogs.ExSaveFileDialog saveDlg;
        #endregion

        #region Generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public LayerBindSlider()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
		
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LayerBindSlider));
            this.eyeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.lipsBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.informBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.saveBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.saveDlg = new Bradanor.PrivaVio.MarshalDialogs.ExSaveFileDialog();
            this.SuspendLayout();
            // 
            // eyeBtn
            // 
            this.eyeBtn.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.eyeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.eyeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.eyeBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
            this.eyeBtn.Location = new System.Drawing.Point(8, 112);
            this.eyeBtn.LockResize = false;
            this.eyeBtn.Name = "eyeBtn";
            this.eyeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("eyeBtn.NormalSkin")));
            this.eyeBtn.ShowShadow = false;
            this.eyeBtn.Size = new System.Drawing.Size(192, 24);
            this.eyeBtn.TabIndex = 0;
            this.eyeBtn.Text = "Bind with eyes";
            this.toolTip.SetToolTip(this.eyeBtn, "Bind with eyes");
            this.eyeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.eyeBtn.Click += new System.EventHandler(this.eyeBtn_Click);
            // 
            // lipsBtn
            // 
            this.lipsBtn.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lipsBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lipsBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lipsBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
            this.lipsBtn.Location = new System.Drawing.Point(8, 144);
            this.lipsBtn.LockResize = false;
            this.lipsBtn.Name = "lipsBtn";
            this.lipsBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("lipsBtn.NormalSkin")));
            this.lipsBtn.ShowShadow = false;
            this.lipsBtn.Size = new System.Drawing.Size(192, 24);
            this.lipsBtn.TabIndex = 1;
            this.lipsBtn.Text = "Bind with lips";
            this.toolTip.SetToolTip(this.lipsBtn, "Bind with lips");
            this.lipsBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.lipsBtn.Click += new System.EventHandler(this.lipsBtn_Click);
            // 
            // informBtn
            // 
            this.informBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.informBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.informBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.informBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
            this.informBtn.Location = new System.Drawing.Point(113, 16);
            this.informBtn.LockResize = false;
            this.informBtn.Name = "informBtn";
            this.informBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("informBtn.NormalSkin")));
            this.informBtn.ShowShadow = false;
            this.informBtn.Size = new System.Drawing.Size(89, 26);
            this.informBtn.TabIndex = 2;
            this.informBtn.Text = "Part info";
            this.toolTip.SetToolTip(this.informBtn, "Part information");
            this.informBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.informBtn.Click += new System.EventHandler(this.informBtn_Click);
            // 
            // saveBtn
            // 
            this.saveBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.saveBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.saveBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.saveBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
            this.saveBtn.Location = new System.Drawing.Point(113, 56);
            this.saveBtn.LockResize = false;
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("saveBtn.NormalSkin")));
            this.saveBtn.ShowShadow = false;
            this.saveBtn.Size = new System.Drawing.Size(89, 26);
            this.saveBtn.TabIndex = 3;
            this.saveBtn.Text = "Save";
            this.toolTip.SetToolTip(this.saveBtn, "Save part");
            this.saveBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.saveBtn.Click += new System.EventHandler(saveBtn_Click);
            // 
            // saveDlg
            // 
            this.saveDlg.ControlsCaptions = new Bradanor.PrivaVio.MarshalDialogs.FileDlgControlsCaptions("", "", "", "", "", "", "");
            this.saveDlg.Layout = new Bradanor.PrivaVio.MarshalDialogs.DialogLayout("", "Bradanor.PrivaVio.Gui.PreviewPane", "", "");
            this.saveDlg.SelectionChanged += new System.EventHandler(this.saveDlg_SelectionChanged);
            // 
            // LayerBindSlider
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
            this.Controls.Add(this.saveBtn);
            this.Controls.Add(this.informBtn);
            this.Controls.Add(this.lipsBtn);
            this.Controls.Add(this.eyeBtn);
            this.Name = "LayerBindSlider";
            this.Size = new System.Drawing.Size(208, 176);
            this.VisibleChanged += new System.EventHandler(this.LayerBindSlider_VisibleChanged);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion

        #region Inner methods
        #region ILocalizable implementation
        public void Localize(IO.Localizer localizer)
        {
            try
            {
                // A null localizer returns at once, keeping the current skins, texts and stored
                // localizer.
                if (localizer == null) return;
                else m_localizer = localizer;

                // Each button takes its normal, active and pressed skins, caption and hint from
                // the same node key, one block per button.
                this.eyeBtn.NormalSkin = localizer.GetImage(IO.XmlNodes.BTN_EYES_NORMAL);
                this.eyeBtn.ActiveSkin = localizer.GetImage(IO.XmlNodes.BTN_EYES_NORMAL, IO.XmlAttributes.ACTIVE);
                this.eyeBtn.PressedSkin = localizer.GetImage(IO.XmlNodes.BTN_EYES_NORMAL, IO.XmlAttributes.PRESSED);
                this.eyeBtn.Text = localizer.GetString(IO.XmlNodes.BTN_EYES_NORMAL);
                this.toolTip.SetToolTip(this.eyeBtn, localizer.GetHint(IO.XmlNodes.BTN_EYES_NORMAL));
                
                this.lipsBtn.NormalSkin = localizer.GetImage(IO.XmlNodes.BTN_LIPS_NORMAL);
                this.lipsBtn.ActiveSkin = localizer.GetImage(IO.XmlNodes.BTN_LIPS_NORMAL, IO.XmlAttributes.ACTIVE);
                this.lipsBtn.PressedSkin = localizer.GetImage(IO.XmlNodes.BTN_LIPS_NORMAL, IO.XmlAttributes.PRESSED);
                this.lipsBtn.Text = localizer.GetString(IO.XmlNodes.BTN_LIPS_NORMAL);
                this.toolTip.SetToolTip(this.lipsBtn, localizer.GetHint(IO.XmlNodes.BTN_LIPS_NORMAL));
                
                this.informBtn.NormalSkin = localizer.GetImage(IO.XmlNodes.BTN_INFO_NORMAL);
                this.informBtn.ActiveSkin = localizer.GetImage(IO.XmlNodes.BTN_INFO_NORMAL, IO.XmlAttributes.ACTIVE);
                this.informBtn.PressedSkin = localizer.GetImage(IO.XmlNodes.BTN_INFO_NORMAL, IO.XmlAttributes.PRESSED);
                this.informBtn.Text = localizer.GetString(IO.XmlNodes.BTN_INFO_NORMAL);
                this.toolTip.SetToolTip(this.informBtn, localizer.GetHint(IO.XmlNodes.BTN_INFO_NORMAL));
                
                this.saveBtn.NormalSkin = localizer.GetImage(IO.XmlNodes.BTN_SAVE_NORMAL);
                this.saveBtn.ActiveSkin = localizer.GetImage(IO.XmlNodes.BTN_SAVE_NORMAL, IO.XmlAttributes.ACTIVE);
                this.saveBtn.PressedSkin = localizer.GetImage(IO.XmlNodes.BTN_SAVE_NORMAL, IO.XmlAttributes.PRESSED);
                this.saveBtn.Text = localizer.GetString(IO.XmlNodes.BTN_SAVE_NORMAL);
                this.toolTip.SetToolTip(this.saveBtn, localizer.GetHint(IO.XmlNodes.BTN_SAVE_NORMAL));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
        #region Event raise mechanism
        /// <summary>
        /// Does nothing when no handler is attached; subscribers receive this control as the
        /// sender.
        /// </summary>
        public virtual void OnBindLevelChanged(BindLevelEventArgs args)
        {
            if (BindLevelChanged != null)
                BindLevelChanged(this, args);
        }
        #endregion
        #endregion

        #region Outer Proxys
        protected Core.WorkArea WorkArea
        {
            // Always returns the shared singleton, so this control and its dialogs act on the same
            // active layer.
            get { return Core.WorkArea.Instance; }
        }
        #endregion

        #region Event Handlers
        private void eyeBtn_Click(object sender, EventArgs e)
        {
            this.OnBindLevelChanged(new BindLevelEventArgs(BindLevel.Eyes));
        }

        private void lipsBtn_Click(object sender, EventArgs e)
        {
            this.OnBindLevelChanged(new BindLevelEventArgs(BindLevel.Lips));
        }

        private void informBtn_Click(object sender, EventArgs e)
        {
            // Without a containing form there is no owner for the modeless dialog, so nothing
            // opens.
            Form owner = this.FindForm();
            if (owner == null) return;
            
            // check if there is already part info modeless instance
            foreach (Form form in owner.OwnedForms)
                if (form is PartInfoDlg) return;
            
            // The dialog shows the active layer's PartInfo, so it is only created when a layer is
            // active.
            Core.WorkArea work_area = this.WorkArea;
            if (work_area == null || !work_area.HasActiveLayer) return;

            // create dlg
            PartInfoDlg dlg = new PartInfoDlg();
            // The Closed handler detaches itself and reactivates the owner form.
            dlg.Closed += new EventHandler(partInfoDlg_Closed);
            dlg.PartInfo = work_area.ActiveLayer.PartInfo;
            dlg.Owner = owner;
            // Left edge is the work area's left plus 2 pixels and the bottom lines up with the
            // owner's; for example owner.Bottom 700 and dialog height 200 put its top at 500.
            dlg.Location = new Point(work_area.Left + 2, owner.Bottom - dlg.Height);
            // Passes the localizer stored by Localize, which is null if Localize has not run with
            // a localizer.
            dlg.Localize(m_localizer);
            dlg.Show();
        }

        private void partInfoDlg_Closed(object sender, EventArgs e)
        {
            PartInfoDlg dlg = sender as PartInfoDlg;
            // A new delegate to the same method and target compares equal, so this removes the
            // handler added in informBtn_Click.
            dlg.Closed -= new EventHandler(partInfoDlg_Closed);

            Form owner = this.FindForm();

            if (owner != null)
            {
                // Returns focus to the main form once the modeless dialog is gone.
                owner.BringToFront();
                owner.Activate();
            } 
        }

        private void saveBtn_Click(object sender, EventArgs e)
        {
            Core.WorkArea work_area = this.WorkArea;
                    
            if (work_area != null && work_area.HasActiveLayer)
            {
                // prepare dlg
                                        
                saveDlg.Title = m_localizer.GetString(IO.XmlNodes.SaveDlgCaption);
                      
                // The target folder comes from the part's info; an empty result cancels the save
                // before the dialog appears.
                string folder_name = IO.HMFilePart.CatalogFromPart(work_area.ActiveLayer.PartInfo);
                if (folder_name == String.Empty)
                    return;
                // The folder is created first so the dialog opens in an existing directory.
                if (!System.IO.Directory.Exists(folder_name))
                    System.IO.Directory.CreateDirectory(folder_name);
                this.saveDlg.InitialDirectory = folder_name;
                this.saveDlg.Filter = m_localizer.GetString(IO.XmlNodes.FLT_PARTS);

                string non_formated = work_area.ActiveLayer.LayerInfo.FileName;
                // A layer loaded from a file keeps its base name, e.g. "C:\img\face.jpg" with
                // folder "D:\parts" becomes "D:\parts\face.hmp". Otherwise a localized default
                // name gets the .hmp extension.
                if ( non_formated != String.Empty )
                {
                    non_formated = folder_name + "\\" + 
                        System.IO.Path.GetFileNameWithoutExtension(non_formated) + ".hmp";
                    this.saveDlg.FileName = non_formated;
                } else
                    this.saveDlg.FileName = 
                        m_localizer.GetString(IO.XmlNodes.SaveFileName) + ".hmp";
                        
                // The layer is written only when the user confirms, to the path they finally
                // chose.
                if (this.saveDlg.ShowDialog() == DialogResult.OK)
                    work_area.ActiveLayer.SaveAsPart(this.saveDlg.FileName);
            }
        }

        private void LayerBindSlider_VisibleChanged(object sender, EventArgs e)
        {
            // get ptoperty dialog
            if ( !this.Visible )
            {
                // When the control hides, the first PartInfoDlg owned by its form is detached and
                // closed; the return stops after that one.
                Form info_form = this.FindForm();
                if ( info_form != null )
                    foreach ( Form form in info_form.OwnedForms )
                        if ( form is PartInfoDlg )
                        {
                            info_form.RemoveOwnedForm( form );
                            form.Close();
                            return;
                        }
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Subscribes to active layer switches so an open info dialog can be refreshed. If no
        /// WorkArea instance exists at load, no refresh happens later.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // register in the active layer changed event
            Core.WorkArea work_area = Core.WorkArea.Instance;
            if (work_area != null)
                work_area.ActiveLayerChanged +=
                    new Core.WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);


            base.OnLoad (e);
        }

        private void workArea_ActiveLayerChanged(object sender, EventArgs args)
        {
            // get form
            Form owner_form = this.FindForm();
            if (owner_form == null) return;

            // find if the part info dlg is open
            PartInfoDlg found = null;
            foreach ( Form form in owner_form.OwnedForms )
                if ( form is PartInfoDlg ) found = form as PartInfoDlg;

            // A dialog in filter mode stays open. Otherwise it is closed and reopened through a
            // simulated info click, which shows the new layer's PartInfo with fresh position and
            // localization.
            if ( found != null && !found.AsFilterDialog )
            {
                found.Close();

                // re-invoke dialog opening
                this.informBtn.InvokeClick();
            }
        }

        #endregion

        #region Save part event handlers
        private void saveDlg_SelectionChanged(object sender, EventArgs e)
        {
            MarshalDialogs.ExFileDialog dlg = sender as MarshalDialogs.ExFileDialog;
            // The right control is the PreviewPane named in the layout set in InitializeComponent;
            // it is null if none was created.
            Gui.PreviewPane preview = dlg.RightControl as Gui.PreviewPane;
            // A blank or whitespace-only selection, or a missing pane, leaves the current preview
            // image unchanged.
            if ( dlg.FileName.Trim() != "" && preview != null )
            {
                try
                {
                    // Loads the selected file and resamples it to the pane's current size.
                    Image bmp = Core.DrawHelper.GetResampleThumb
                        (
                            IO.HMImageLoader.ImageFromFile( dlg.FileName ),
                            preview.Size
                        );
                    preview.pictureBox.Image = bmp;
                } catch (Exception err)
                {
                    // Any load or resample failure is written to the console and clears the
                    // preview, so the exception never reaches the dialog.
                    System.Console.WriteLine( err.Message );
                    preview.pictureBox.Image = null;
                }
            }
        }
        #endregion
    }
}
