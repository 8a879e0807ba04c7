using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;

using System.Security.Cryptography;



namespace Bradanor.PrivaVio.Gui {
  public class RegForm : TransparentControl {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Static, so one value is shared by every RegForm instance.
    /// </summary>
    public static string hardwarecode = string.Empty;

    public string serial;

    /// <summary>
    /// The base implementation always returns 10. Subclasses override it to perform the actual
    /// registration.
    /// </summary>
    public virtual int Register() {
      return 10;
    }

    public RegForm() {
      // This call is required by the Windows Form Designer.
      InitializeComponent();
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      // 
      // RegForm
      // 
      this.Name = "RegForm";
      this.Size = new System.Drawing.Size(600, 340);
      this.Load += new System.EventHandler(this.RegForm_Load);
    }
    #endregion

    private void skinLabel1_Click(object sender, System.EventArgs e) {
        
    }

    private void RegForm_Load(object sender, System.EventArgs e) {
      
    }
  }
}
