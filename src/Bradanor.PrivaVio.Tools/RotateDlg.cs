/*
 * Shows a borderless, rounded, tool-window dialog hosting a rotation slider, and applies the
 * slider's settings to the shared rotator tool. On load it takes the WorkArea and ToolsManager
 * singletons and subscribes to tool changes; closing removes that subscription. Each slider tuning
 * change makes the rotator current, pushes the signed angle and scope into it, and updates the
 * work area. The dialog closes itself when another tool is chosen or when the slider's close
 * button is pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Tools {
  public class RotateDlg : FadeForm, ILocalizable, IRelocate {
    private RotatorSlider rotatorSlider;
    private ToolTip toolTip;
    private System.ComponentModel.IContainer components;
    private Color color1 = Color.FromArgb(149, 52, 63);
    private Color color2 = Color.FromArgb(242, 176, 176);
    private ToolsManager toolsManager;
    /// <summary>
    /// Both singletons are only assigned in RotateDlg_Load, so handlers that use them rely on Load
    /// having run first.
    /// </summary>
    private WorkArea workArea;

    public RotateDlg () {
      InitializeComponent ();
    }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent () {
      components = new System.ComponentModel.Container ();
      toolTip = new ToolTip (components);
      rotatorSlider = new RotatorSlider ();
      SuspendLayout ();
      // 
      // rotatorSlider
      // 
      rotatorSlider.BackColor = Color.Transparent;
      rotatorSlider.CornerRadius = 10;
      rotatorSlider.Dock = DockStyle.Fill;
      rotatorSlider.EndColor = Color.Empty;
      rotatorSlider.Location = new Point (0, 0);
      rotatorSlider.Name = "rotatorSlider";
      rotatorSlider.Size = new Size (211, 232);
      rotatorSlider.StartColor = Color.Empty;
      rotatorSlider.TabIndex = 34;
      // The slider's events are the dialog's only input: tuning changes drive the tool, and the
      // close push dismisses the dialog.
      rotatorSlider.Load += rotatorSlider_Load;
      rotatorSlider.CloseBtnPush += rotatorSlider_CloseBtnPush;
      rotatorSlider.TuningChanged += rotatorSlider_TuningChanged;
      // 
      // RotateDlg
      // 
      AutoScaleBaseSize = new Size (5, 13);
      BackColor = Color.FromArgb(149, 52, 63);
      ClientSize = new Size (211, 232);
      ControlBox = false;
      Controls.Add(rotatorSlider);
      FormBorderStyle = FormBorderStyle.None;
      Name = "RotateDlg";
      ShowInTaskbar = false;
      // Manual placement lets Relocate set Location directly.
      StartPosition = FormStartPosition.Manual;
      Load += RotateDlg_Load;
      Paint += RotateDlg_Paint;
      SizeChanged += RotateDlg_SizeChanged;
      Closed += RotateDlg_Closed;
      Activated += RotateDlg_Activated;
      ResumeLayout(false);
    }

    private void RotateDlg_SizeChanged(object sender, EventArgs e) {
      // Skips building a region while the form has a zero width or height.
      if (Width != 0 && Height != 0) {
        Region = NativeMethods.CreateRoundRectRgn(ClientRectangle, 7, 7);
      }
    }

    #region ILocalizable Members

    public void Localize(Localizer localizer) {
      try {
        if (localizer == null) {return;}
        color1 = color2 = localizer.GetColor (XmlNodes.RotateDlg, XmlAttributes.ColorMask);
        rotatorSlider.Localize (localizer);
      }
      catch (Exception ex) {
        throw ex;
      }
    }

    #endregion

    private void rotatorSlider_TuningChanged(object sender, EventArgs e) {
      toolsManager.CurrentTool = Tool.Rotator;
      var tool = toolsManager.ToolObject as Rotator;
      tool.AllItems = rotatorSlider.AllItems;
      // The slider gives an angle and a separate direction flag, so left turns become negative:
      // Angle 30 with LeftDirection true gives -30.
      tool.Angle = rotatorSlider.LeftDirection ? -rotatorSlider.Angle : rotatorSlider.Angle;
      tool.Update ();
      // Re-fits the active layer and refreshes the selection bounds only at zoom 1 when contours
      // are not aligned.
      if (workArea.Zoom == 1 && !workArea.ContoursAligned) {
        workArea.ActiveLayer.DisplayRectangle = workArea.StrechImage (workArea.ActiveLayer, false);
        workArea.SelectedBoundChanged (true);
      }
    }

    private void RotateDlg_Load(object sender, EventArgs e) {
      workArea = WorkArea.Instance;
      toolsManager = ToolsManager.Instance;
      // Paired with the removal in RotateDlg_Closed, so the singleton does not keep calling a
      // closed dialog.
      toolsManager.ToolChanged += toolsManager_ToolChanged;
    }

    private void toolsManager_ToolChanged(object sender, ToolChangedEventArgs args) {
      // The Rotator check ignores the change that rotatorSlider_TuningChanged itself makes.
      if (Visible && args.Tool != Tool.Rotator) {
        Close ();
      }
    }

    private void RotateDlg_Closed(object sender, EventArgs e) {
      toolsManager.ToolChanged -= toolsManager_ToolChanged;
    }

    private void RotateDlg_Activated(object sender, EventArgs e) {
      Invalidate (true);
    }

    private void RotateDlg_Paint(object sender, PaintEventArgs pe) {
    }

    private void rotatorSlider_Load(object sender, EventArgs e) {}

    public void Relocate(MousePositionEventArg e) {
      // Pins the dialog's bottom-right corner to the parent's bottom-right, shifted by the given
      // position. With Parent.Right 800, Width 211 and X 0, Left is 589.
      Location = new Point (
        e.SetGetPosition.X + WorkArea.Instance.Parent.Right - Width,
        e.SetGetPosition.Y + WorkArea.Instance.Parent.Bottom - Height);
    }

    private void rotatorSlider_CloseBtnPush(object sender, EventArgs e) {
      // Close runs first, and its Closed handler removes the ToolChanged subscription before the
      // tool is reset to None.
      Close ();
      toolsManager.CurrentTool = Tool.None;
    }
  }
}
