using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;


namespace Bradanor.PrivaVio.Tools
{
	/// <summary>
	/// Provides data for the ToolChanged event
	/// </summary>
	public class ToolChangedEventArgs : EventArgs
	{
        /// <summary>
        /// Represents the current tool
        /// </summary>
		public readonly Tool Tool;

        /// <summary>
        /// Represents the toolobject that does the real work.
        /// </summary>
        public readonly IToolApplicator ToolObject;

        /// <summary>
        /// Creates a new instance of this class
        /// </summary>
        /// <param name="tool">The new current tool</param>
        /// <param name="toolObject">The corresponding toolobject</param>
		public ToolChangedEventArgs(Tool tool, IToolApplicator toolObject)
		{
			Tool = tool;
            ToolObject = toolObject;
		}
	}

    /// <summary>
    /// Represents the toolmanager. This class is a singleton.
    /// </summary>
    public class ToolsManager : System.ComponentModel.Component
    {
        /// <summary>
        /// The tool to use.
        /// </summary>
        private Tool m_eCurrentTool;

        /// <summary>
        /// The toolobject
        /// </summary>
        private IToolApplicator m_toolObject;

        /// <summary>
        /// Keeps track of the selected color
        /// </summary>
        private Color m_curColor;

        #region Events

        /// <summary>
        /// This delegate is called when the toolmode has changed. This happens if an operation completes and the toolmode
        /// will be deactivated.
        /// </summary>
        /// <param name="sender">The sender of this event</param>
        /// <param name="args">The event argument</param>
        public delegate void ToolChangedHandler(object sender, ToolChangedEventArgs args);

        /// <summary>
        /// This delegate is called when the toolmode has changed
        /// </summary>
        /// <param name="sender">The sender of this event</param>
        /// <param name="args">The event argument</param>
        public delegate void ToolPropertyChangedHandler(object sender, ToolChangedEventArgs args);

        #endregion

        #region Singleton

        /// <summary>
        /// The singleton instance of this class.
        /// </summary>
        private static ToolsManager instance;

        #endregion

        /// <summary>
        /// The container of this class
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="container">The container of this class</param>
        public ToolsManager(System.ComponentModel.IContainer container)
        {
            // Every construction overwrites the shared instance, so the most recently created
            // manager is the one Instance returns.
            instance = this;

            // Adding this component to the container lets the container dispose it, and Dispose
            // unhooks the LayerRemoved handler.
            container.Add(this);
			// LayerRemoved is subscribed only if WorkArea.Instance already exists now and this is
			// not design mode. A work area created later is never watched by this manager.
			InitializeComponent();

            // A new manager starts with no tool object and white as the selected color.
            m_eCurrentTool = Tool.None;
            m_toolObject = null;

            this.SelectedColor = Color.White;
        }

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        public ToolsManager()
        {
            instance = this;

            InitializeComponent();

            m_eCurrentTool = Tool.None;
            m_toolObject = null;

            this.SelectedColor = Color.White;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }

                // This uses the same conditions as the subscription in InitializeComponent, so it
                // only detaches a handler that could have been attached.
                if (!this.DesignMode && WorkArea.Instance != null)
                   WorkArea.Instance.LayerRemoved -=new System.EventHandler(workArea_LayerRemoved);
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
            this.components = new System.ComponentModel.Container();

            if (!this.DesignMode && WorkArea.Instance != null)
                    WorkArea.Instance.LayerRemoved +=new System.EventHandler(workArea_LayerRemoved);
		}

		#endregion

        /// <summary>
        /// Retrieves the singleton instance of this class.
        /// </summary>
        public static ToolsManager Instance
        {
            get
            {
                return instance;
            }
            set
            {
                instance = value;
            }
        }
        #region Properties

        /// <summary>
        /// The actual Toolobject
        /// </summary>
        [System.ComponentModel.Browsable( false )]
        public IToolApplicator ToolObject
        {
            get
            {
                return m_toolObject;
            }
        }

        /// <summary>
        /// Specify the tool to use.
        /// </summary>
        [DefaultValue(Tool.None)]
        public Tool CurrentTool
        {
            get
            {
                return m_eCurrentTool;
            }
            set
            {
                // Assigning the current value does nothing and raises no event. Without a work
                // area, every assignment is ignored.
                if(m_eCurrentTool != value && WorkArea.Instance != null)
                {
                    // A real tool is accepted only while the work area has objects. Tool.None is
                    // always accepted. A rejected value leaves CurrentTool unchanged and raises no
                    // event.
                    if(WorkArea.Instance.HasObjects || (value == Tool.None))
                    {
                        // The old tool object must be disposed and the layer image written back
                        // before the new one is created, because RemoveTool works on m_toolObject.
                        RemoveTool();
                        m_eCurrentTool = value;
                        // The switch reads the field that was just assigned. Any value without a
                        // case, including Tool.None, leaves m_toolObject null, since RemoveTool
                        // cleared it.
                        switch(this.CurrentTool)
                        {
                            // Add new tools here
                            case Tool.MakeupCleaner:
                                m_toolObject = new MakeupCleaner();
                                break;
                            case Tool.Dodge:
                                m_toolObject = new Dodge();
                                break;
                            case Tool.Rotator:
                                m_toolObject = new Rotator( );
                                break;
                            case Tool.Zoom:
                                m_toolObject = new Zoomer( );
                                break;
                            case Tool.HairColor:
                                m_toolObject = new BrandColorer(this);
                                break;
                            case Tool.Cleaner:
                                m_toolObject = new Cleaner( );
                                break;
                            case Tool.Dyer:
                                m_toolObject = new Dyer( );
                                break;
                            case Tool.Brush:
                                m_toolObject = new Brush( );
                                break;
                            case Tool.Diffuser:
                                m_toolObject = new Diffuser( );
                                break;
                            case Tool.FreeFormer:
                                m_toolObject = new FreeFormer( );
                                break;
                            case Tool.Comb:
                                m_toolObject = new Comb( );
                                break;
                            case Tool.Scissors:
                                m_toolObject = new Scissor( );
                                break;
                            case Tool.Shiner:
                                m_toolObject = new Shiner( );
                                break;
                            case Tool.Colorizer:
                                m_toolObject = new Colorizer( );
                                break;
                            case Tool.ColorizerHair:
                                m_toolObject = new ColorizerHair( );
                                break;
                            case Tool.Dropper:
                                m_toolObject = new Dropper(this);
                                break;
                            case Tool.WorkAreaBinder:
                                m_toolObject = new WorkAreaBinder(this);
                                break;
                        }
                        // This fires only after the new tool object is in place, so handlers can
                        // use args.ToolObject. The object is null for Tool.None.
                        OnToolChangedEvent(new ToolChangedEventArgs(value, m_toolObject));
                    }
                }
            }
        }

        /// <summary>
        /// The currently selected color
        /// </summary>
        public Color SelectedColor
        {
            get
            {
                return m_curColor;
            }
            set
            {
                m_curColor = value;
            }
        }

        #endregion

        /// <summary>
        /// Called when the current tool has changed
        /// </summary>
        public event ToolChangedHandler ToolChanged;

        /// <summary>
        /// Fires the ToolChanged event.
        /// </summary>
        /// <param name="args">The corresponding event argument</param>
        public virtual void OnToolChangedEvent(ToolChangedEventArgs args)
        {
            if(ToolChanged != null)
                ToolChanged(this, args);
        }

        /// <summary>
        /// Called when the current tools property has changed
        /// </summary>
        public event ToolPropertyChangedHandler ToolPropertyChanged;

        /// <summary>
        /// Fires the ToolPropertyChanged event.
        /// </summary>
        /// <param name="args">The corresponding event argument</param>
        public virtual void OnToolPropertyChangedEvent(ToolChangedEventArgs args)
        {
            if(ToolPropertyChanged != null)
                ToolPropertyChanged(this, args);
        }

        /// <summary>
        /// Called when a layer has been removed from the workarea.
        /// </summary>
        /// <param name="sender">The sender of this event</param>
        /// <param name="e">Additional event arguments</param>
        private void workArea_LayerRemoved(object sender, System.EventArgs e)
        {
            // Going back to Tool.None passes the HasObjects check in the setter even though the
            // work area is now empty.
            if(!WorkArea.Instance.HasObjects)
                this.CurrentTool = Tool.None;
        }

        /// <summary>
        /// Call this method to remove the current tool
        /// </summary>
        protected void RemoveTool()
        {
            // Callers must make sure WorkArea.Instance is non-null. The lines below dereference it
            // without checking, and both callers in this class already guarantee it.
            WorkArea wa = WorkArea.Instance;

            // For mouse tools, the painted image is scaled to the base image's size and stored as
            // the new base image. This happens before the tool object is disposed.
            if((m_toolObject is MouseTool) && wa != null && wa.HasActiveLayer)
            {
                wa.ActiveLayer.BaseImage = DrawHelper.GetThumb(wa.ActiveLayer.PaintImage, wa.ActiveLayer.BaseImage.Size);
            }

            // m_toolObject is null when no tool is active, so a second call skips disposal and
            // repaint.
            if(m_toolObject != null)
            {
                m_toolObject.Dispose( );
                m_toolObject = null;
                WorkArea.Instance.Invalidate();
            }

            // The item lock and cursor are reset even when no tool was active.
            WorkArea.Instance.LockItems = false;

            WorkArea.Instance.Cursor = HMCursors.DefaultCursor;
        }
    }
}
