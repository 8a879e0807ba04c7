using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Panels;
using Bradanor.PrivaVio.Print;
using PrivaVio.Tests.Gui;
using PrivaVio.Tests.Panels;
using Xunit;

namespace PrivaVio.Tests.MainWindow
{
	public class MainWindowTests
	{
		private static string Captions(XPToolBar bar)
		{
			string captions = "";
			foreach (ToolBarButton b in bar.Buttons)
				captions += b.Text + ";";
			return captions;
		}

		/// <summary>
		/// The window opens on the project page, its toolbar captioned from the language file;
		/// the pages that need a marked face stay closed.
		/// </summary>
		[Fact]
		public void WindowOpensOnTheProjectPage()
		{
			using (TestWindow w = new TestWindow())
			{
				Assert.IsType<ProjectPanel>(w.VisiblePage());
				Assert.Equal("Project;Profile;Groups;Tools;Print;Help;Update;Exit;", Captions(w.Get<XPToolBar>("hmToolBar")));
				Assert.False(w.Get<ToolBarButton>("groupsBtn").Enabled);
				Assert.Equal("Next", w.Get<SkinButton>("nextBtn").Text);
			}
		}

		/// <summary>
		/// With a photo loaded and its face marked, each toolbar button shows its page.
		/// </summary>
		[Fact]
		public void ToolbarButtonsShowTheirPages()
		{
			using (TestWindow w = new TestWindow())
			{
				w.LoadPhoto();
				Assert.IsType<MarkFacePage>(w.VisiblePage());
				Assert.True(w.Get<ToolBarButton>("groupsBtn").Enabled);
				w.Toolbar("groupsBtn");
				Assert.IsType<GroupsPanel>(w.VisiblePage());
				w.Toolbar("toolsBtn");
				Assert.IsType<ToolsPanel>(w.VisiblePage());
				w.Toolbar("userProfileBtn");
				Assert.IsType<UPFaceType>(w.VisiblePage());
				w.Toolbar("printBtn");
				Assert.IsType<WizPrintStartPage>(w.VisiblePage());
				w.Toolbar("projectBtn");
				Assert.IsType<ProjectPanel>(w.VisiblePage());
				Assert.True(w.Get<ToolBarButton>("projectBtn").Pushed);
			}
		}

		/// <summary>
		/// Resting on a toolbar button makes its tip window; leaving the toolbar takes it away
		/// again (under Mono its window cannot be destroyed as a control's is).
		/// </summary>
		[Fact]
		public void ToolbarTipComesAndGoes()
		{
			using (TestWindow w = new TestWindow())
			{
				XPToolBar bar = w.Get<XPToolBar>("hmToolBar");
				NativeWindow tip = (NativeWindow)typeof(XPToolBar).GetField("toolTip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bar);
				Point at = w.ToolbarPoint("printBtn");
				Cursor.Position = bar.PointToScreen(at);
				UserInput.Send(bar, 0x2A1, 0, at);
				Assert.NotEqual(IntPtr.Zero, tip.Handle);
				UserInput.Send(bar, 0x2A3, 0, at);
				Assert.Equal(IntPtr.Zero, tip.Handle);
				Assert.False(w.Window.IsDisposed);
			}
		}

		/// <summary>
		/// The window fills the screen as its designer code lays it out: the view and the scroll
		/// bar under it reach down to the bottom, the snapshot strip stands at the right edge, and
		/// the tools page's buttons stand side by side.
		/// </summary>
		[Fact]
		public void WindowIsLaidOutAsDesigned()
		{
			using (TestWindow w = new TestWindow())
			{
				w.LoadPhoto();
				Size client = w.Window.ClientSize;
				Assert.Equal(Screen.PrimaryScreen.WorkingArea.Size, w.Window.Size);
				Assert.Equal(client.Height - 16, w.Get<Control>("viewSwitch").Bottom);
				Assert.Equal(client.Height - 16, w.Get<Control>("hScrollBar").Top);
				Assert.Equal(client.Width, w.Get<Control>("snapShot").Right);
				w.Toolbar("toolsBtn");
				foreach (string name in new string[] { "hcolorBtn", "colorizeHairBtn", "scissorsBtn" })
				{
					Control button = w.VisiblePage().Controls.Find(name, true)[0];
					Point middle = new Point(button.Left + button.Width / 2, button.Top + button.Height / 2);
					Assert.Same(button, button.Parent.GetChildAtPoint(middle));
				}
			}
		}

		/// <summary>
		/// Next and Back step through the pages in their order.
		/// </summary>
		[Fact]
		public void NextAndBackMoveThroughThePages()
		{
			using (TestWindow w = new TestWindow())
			{
				w.LoadPhoto();
				w.Toolbar("groupsBtn");
				w.Press("nextBtn");
				Assert.IsType<ToolsPanel>(w.VisiblePage());
				w.Press("nextBtn");
				Assert.IsType<WizPrintStartPage>(w.VisiblePage());
				w.Press("backBtn");
				w.Press("backBtn");
				Assert.IsType<GroupsPanel>(w.VisiblePage());
			}
		}

		/// <summary>
		/// A moved part goes back with Undo and again with Redo.
		/// </summary>
		[Fact]
		public void UndoAndRedoButtons()
		{
			using (TestWindow w = new TestWindow())
			{
				w.LoadPhoto();
				w.WorkArea.AddLayer(w.Sample("Parts/Glasses/RoundGlasses.hmp"), true);
				Layer glasses = w.WorkArea.ActiveLayer;
				PointF start = glasses.Location;
				w.WorkArea.AddUndo();
				glasses.Move(30, 0);
				w.Press("undoBtn");
				Assert.Equal(start, glasses.Location);
				w.Press("redoBtn");
				Assert.NotEqual(start, glasses.Location);
			}
		}

		/// <summary>
		/// The layer manager lists the photo and a part; the part picked there is deleted.
		/// </summary>
		[Fact]
		public void LayerManagerListsAndDeletesALayer()
		{
			using (TestWindow w = new TestWindow())
			{
				w.LoadPhoto();
				w.Toolbar("groupsBtn");
				w.WorkArea.AddLayer(w.Sample("Parts/Glasses/RoundGlasses.hmp"), true);
				w.Press("layersBtn");
				global::PrivaVio.ItemsManagerDlg dlg = w.Owned<global::PrivaVio.ItemsManagerDlg>();
				ThumbView view = (ThumbView)dlg.Controls.Find("layersView", true)[0];
				Assert.Equal(2, view.ThumbsCount);
				// The photo's thumb, then the part's: the part alone is picked.
				UserInput.Click(view.Controls[0].Controls[1], new Point(20, 20), false);
				UserInput.Click(view.Controls[0].Controls[0], new Point(20, 20), false);
				((Button)dlg.Controls.Find("layerDelBtn", true)[0]).PerformClick();
				Assert.Equal(1, w.WorkArea.Layers.Count);
				Assert.Same(w.WorkArea.BaseLayer, w.WorkArea.Layers[0]);
				Assert.Equal(1, view.ThumbsCount);
			}
		}

		/// <summary>
		/// A snapshot taken with the snapshot button shows its preview beside it while the pointer
		/// rests on it (hidden when its menu opens), and is restored from the strip after a change, once the question is
		/// answered Yes, with the contours of the marking page; it is kept with the saved project.
		/// </summary>
		[Fact]
		public void SnapshotIsAddedRestoredAndKeptWithTheProject()
		{
			using (TestWindow w = new TestWindow())
			{
				w.LoadPhoto();
				PointF start = w.WorkArea.BaseLayer.Location;
				w.Press("snapShotBtn");
				SnapShot strip = w.Get<SnapShot>("snapShot");
				Assert.Equal(1, strip.Items.Count);

				UserInput.Send(strip.Items[0], 0x2A1, 0, new Point(10, 10));
				Rectangle item = strip.Items[0].RectangleToScreen(strip.Items[0].ClientRectangle);
				Assert.False(w.Owned<BigImageDlg>().Bounds.IntersectsWith(item));
				typeof(ContextMenu).GetMethod("OnPopup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(strip.Items[0].ContextMenu, new object[] { EventArgs.Empty });
				Assert.Null(w.Owned<BigImageDlg>());

				w.WorkArea.BaseLayer.Move(20, 10);
				w.Answers.Enqueue(DialogResult.Yes);
				UserInput.Click(strip.Items[0], new Point(10, 10), false);
				Assert.Equal(start, w.WorkArea.BaseLayer.Location);
				Assert.Single(w.Messages);
				Assert.IsType<Outline>(w.WorkArea.Items[w.WorkArea.Items.Count - 1]);

				string project = Path.Combine(w.Dir, "shots.hpr");
				w.WorkArea.SaveProject(project, true);
				strip.ClearSnapshots();
				w.WorkArea.LoadProject(project);
				w.Settle();
				Assert.Equal(1, strip.Items.Count);
			}
		}

		/// <summary>
		/// A project named on the command line, which PrivaVioWnd_Load opens before the window
		/// has faded in, stays in view when the fade ends; an empty start shows the start page.
		/// </summary>
		[Fact]
		public void ProjectOpenedAtStartStaysInView()
		{
			using (TestWindow w = new TestWindow())
			{
				Assert.False(w.WorkArea.Visible);
				w.LoadPhoto();
				string project = Path.Combine(w.Dir, "start.hpr");
				w.WorkArea.SaveProject(project, false);
				Assert.True(w.WorkArea.LoadProject(project));
				typeof(FadeForm).GetMethod("OnAnimationComplete", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(w.Window, new object[] { EventArgs.Empty });
				Assert.True(w.WorkArea.Visible);
			}
		}

		/// <summary>
		/// The work-area menu cuts the picked part and pastes it back.
		/// </summary>
		[Fact]
		public void LayerIsCutAndPasted()
		{
			using (TestWindow w = new TestWindow())
			{
				w.LoadPhoto();
				w.WorkArea.AddLayer(w.Sample("Parts/Glasses/RoundGlasses.hmp"), true);
				w.Menu("cut");
				Assert.Equal(1, w.WorkArea.Layers.Count);
				w.Menu("paste");
				Assert.Equal(2, w.WorkArea.Layers.Count);
				Assert.Equal("RoundGlasses.hmp", w.WorkArea.ActiveLayer.LayerInfo.FileName);
			}
		}

		/// <summary>
		/// Ctrl+A picks every layer and Delete removes them.
		/// </summary>
		[Fact]
		public void CtrlAAndDeleteRemoveEveryLayer()
		{
			using (TestWindow w = new TestWindow())
			{
				w.LoadPhoto();
				w.WorkArea.AddLayer(w.Sample("Parts/Glasses/RoundGlasses.hmp"), true);
				w.WorkArea.AddLayer(w.Sample("Parts/Hats/Cap.hmp"), true);
				w.Key(Keys.A, Keys.Control);
				Assert.Equal(3, w.WorkArea.ActiveObjects.Length);
				w.Answers.Enqueue(DialogResult.Yes);
				Assert.True(w.Key(Keys.Delete, Keys.None));
				Assert.Equal("The photo is removed too. Go on?", w.Messages[0]);
				Assert.Equal(0, w.WorkArea.Layers.Count);
			}
		}

		/// <summary>
		/// A project file dropped on the work area is opened.
		/// </summary>
		[Fact]
		public void DroppedProjectIsOpened()
		{
			using (TestWindow w = new TestWindow())
			{
				w.LoadPhoto();
				string project = Path.Combine(w.Dir, "dropped.hpr");
				w.WorkArea.SaveProject(project, false);
				w.WorkArea.RemoveLayers();

				DataObject data = new DataObject(DataFormats.FileDrop, new string[] { project });
				DragEventArgs args = new DragEventArgs(data, 0, 300, 300, DragDropEffects.Copy, DragDropEffects.None);
				typeof(Control).GetMethod("OnDragEnter", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(w.WorkArea, new object[] { args });
				Assert.Equal(DragDropEffects.Copy, args.Effect);
				typeof(Control).GetMethod("OnDragDrop", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(w.WorkArea, new object[] { args });
				Assert.Equal(project, w.WorkArea.ProjectFileName);
				Assert.True(w.WorkArea.ContoursAligned);
			}
		}

		/// <summary>
		/// Exit with changes asks to save: Cancel keeps the window, No closes it unsaved.
		/// </summary>
		[Fact]
		public void ClosingWithChangesAsksToSave()
		{
			using (TestWindow w = new TestWindow())
			{
				w.LoadPhoto();
				w.WorkArea.SetModifiedFlag(true);
				w.Answers.Enqueue(DialogResult.Cancel);
				w.Toolbar("exitBtn");
				Assert.Equal("The project has changed. Save it?", w.Messages[0]);
				Assert.True(w.Window.Visible);

				w.Answers.Enqueue(DialogResult.No);
				w.Toolbar("exitBtn");
				Assert.Equal(2, w.Messages.Count);
				Assert.True(w.Window.IsDisposed || !w.Window.Visible);
			}
		}

		/// <summary>
		/// Exit with changes answered Yes keeps the window when the Save As of the unnamed project
		/// is cancelled.
		/// </summary>
		[Fact]
		public void ClosingKeepsTheWindowWhenTheSaveIsCancelled()
		{
			using (TestWindow w = new TestWindow())
			{
				w.LoadPhoto();
				w.WorkArea.SetModifiedFlag(true);
				w.Answers.Enqueue(DialogResult.Yes);
				using (new FileDialogAnswer(null, 0))
					w.Toolbar("exitBtn");
				Assert.Equal("The project has changed. Save it?", w.Messages[0]);
				Assert.True(w.Window.Visible);
				Assert.True(w.WorkArea.IsModified);
			}
		}
	}
}
