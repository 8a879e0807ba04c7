using System;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;
using System.Drawing.Drawing2D;
using System.Drawing;
using Bradanor.PrivaVio.Tools;
using System.Data.OleDb;

namespace Bradanor.PrivaVio.Panels
{
    partial class UPColorType
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UPColorType));
            this.selection1Btn = new Bradanor.PrivaVio.Gui.SkinRadioButton();
            this.selection2Btn = new Bradanor.PrivaVio.Gui.SkinRadioButton();
            this.colorTypeCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
            this.selection3Btn = new Bradanor.PrivaVio.Gui.SkinRadioButton();
            this.headerLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            ((System.ComponentModel.ISupportInitialize)(this.selection1Btn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selection2Btn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorTypeCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selection3Btn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // container
            // 
            this.container.Location = new System.Drawing.Point(8, 56);
            this.container.Size = new System.Drawing.Size(216, 344);
            // 
            // selection1Btn
            // 
            this.selection1Btn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.selection1Btn.BackColor = System.Drawing.Color.Transparent;
            this.selection1Btn.Checked = true;
            this.selection1Btn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.selection1Btn.Location = new System.Drawing.Point(8, 32);
            this.selection1Btn.Name = "selection1Btn";
            this.selection1Btn.Size = new System.Drawing.Size(216, 24);
            this.selection1Btn.TabIndex = 3;
            this.selection1Btn.TabStop = true;
            this.selection1Btn.Text = "I\'m know my type";
            this.selection1Btn.UseVisualStyleBackColor = false;
            this.selection1Btn.CheckedChanged += new System.EventHandler(this.colorTypeSelection_Changed);
            // 
            // selection2Btn
            // 
            this.selection2Btn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.selection2Btn.BackColor = System.Drawing.Color.Transparent;
            this.selection2Btn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.selection2Btn.Location = new System.Drawing.Point(8, 424);
            this.selection2Btn.Name = "selection2Btn";
            this.selection2Btn.Size = new System.Drawing.Size(216, 24);
            this.selection2Btn.TabIndex = 4;
            this.selection2Btn.Text = "I\'m know my color type";
            this.selection2Btn.UseVisualStyleBackColor = false;
            this.selection2Btn.CheckedChanged += new System.EventHandler(this.colorTypeSelection_Changed);
            // 
            // colorTypeCombo
            // 
            this.colorTypeCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.colorTypeCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.colorTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorTypeCombo.Enabled = false;
            this.colorTypeCombo.EndColor = System.Drawing.Color.White;
            this.colorTypeCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("colorTypeCombo.ExpandButtonNormal")));
            this.colorTypeCombo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.colorTypeCombo.Location = new System.Drawing.Point(8, 448);
            this.colorTypeCombo.Name = "colorTypeCombo";
            this.colorTypeCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.colorTypeCombo.Size = new System.Drawing.Size(216, 21);
            this.colorTypeCombo.TabIndex = 5;
            this.colorTypeCombo.SelectionChangeCommitted += new System.EventHandler(this.colorTypeSelection_Changed);
            // 
            // selection3Btn
            // 
            this.selection3Btn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.selection3Btn.BackColor = System.Drawing.Color.Transparent;
            this.selection3Btn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.selection3Btn.Location = new System.Drawing.Point(8, 485);
            this.selection3Btn.Name = "selection3Btn";
            this.selection3Btn.Size = new System.Drawing.Size(216, 24);
            this.selection3Btn.TabIndex = 6;
            this.selection3Btn.Text = "Skip this step";
            this.selection3Btn.UseVisualStyleBackColor = false;
            this.selection3Btn.CheckedChanged += new System.EventHandler(this.colorTypeSelection_Changed);
            // 
            // headerLabel
            // 
            this.headerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.headerLabel.BackColor = System.Drawing.Color.Transparent;
            this.headerLabel.Location = new System.Drawing.Point(0, 0);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.headerLabel.Size = new System.Drawing.Size(232, 24);
            this.headerLabel.TabIndex = 7;
            this.headerLabel.Text = "Hairstyle id:";
            this.headerLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // UPColorType
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.headerLabel);
            this.Controls.Add(this.selection3Btn);
            this.Controls.Add(this.colorTypeCombo);
            this.Controls.Add(this.selection2Btn);
            this.Controls.Add(this.selection1Btn);
            this.Name = "UPColorType";
            this.Size = new System.Drawing.Size(232, 528);
            this.SizeChanged += new System.EventHandler(this.UPColorType_SizeChanged);
            this.Controls.SetChildIndex(this.selection1Btn, 0);
            this.Controls.SetChildIndex(this.container, 0);
            this.Controls.SetChildIndex(this.selection2Btn, 0);
            this.Controls.SetChildIndex(this.colorTypeCombo, 0);
            this.Controls.SetChildIndex(this.selection3Btn, 0);
            this.Controls.SetChildIndex(this.headerLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.selection1Btn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selection2Btn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorTypeCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selection3Btn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerLabel)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private SkinRadioButton selection1Btn;
        private SkinRadioButton selection2Btn;
        private SkinRadioButton selection3Btn;
        private SkinCombo colorTypeCombo;
        private SkinLabel headerLabel;

    }
}
