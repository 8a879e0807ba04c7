using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using PrivaVio.Tests.Gui;
using Xunit;
using Page = Bradanor.PrivaVio.Core.Panels;

namespace PrivaVio.Tests.Panels
{
	/// <summary>
	/// The pages after the photo: marking the face, then the user profile (name and gender, face
	/// type, colour type) and its screen.
	/// </summary>
	public class UserProfileTests
	{
		private static PageHost WithPhoto()
		{
			PageHost host = new PageHost();
			using (new FileDialogAnswer(Path.Combine(host.Dir, "Data/ImageIn/SampleFace.jpg"), 0))
				host.Press(Page.Project, "importFromFileBtn");
			host.Settle();
			return host;
		}

		/// <summary>
		/// Picks an item of a page's combo and calls the handler of its SelectionChangeCommitted
		/// (Mono raises it only for a pick in the drop-down list).
		/// </summary>
		private static void Choose(PageHost host, Page page, ComboBox combo, int index, string handler)
		{
			combo.SelectedIndex = index;
			host.Raise(page, handler, combo);
		}

		private static ComboBox Combo(PageHost host, Page page, int parameter)
		{
			foreach (Control c in host.Find<Control>(page, "container").Controls)
				if (c is ComboBox && parameter.Equals(c.Tag))
					return (ComboBox)c;
			return null;
		}

		[Fact]
		public void FacePointIsDraggedAndTheContourEditReturnsToTheProfileScreen()
		{
			using (PageHost host = WithPhoto())
			{
				Assert.Same(host.Page(Page.Marker), host.VisiblePage());
				host.Press(Page.Marker, "recognizeBtn");
				PointF[] eye = (PointF[])host.WorkArea.WorkAreaInfo.Contours["LeftEye"];
				PointF before = eye[0];
				Point at = Point.Round(host.WorkArea.ToScreen(eye[0]));
				UserInput.Send(host.WorkArea, 0x201, 1, at);
				UserInput.Send(host.WorkArea, 0x200, 1, new Point(at.X + 6, at.Y + 4));
				UserInput.Send(host.WorkArea, 0x202, 0, new Point(at.X + 6, at.Y + 4));
				Assert.NotEqual(before, eye[0]);
				Assert.Equal(host.WorkArea.FromScreen(new PointF(at.X + 6, at.Y + 4)), eye[0]);

				host.Next();
				Assert.Same(host.Page(Page.UPUSerName), host.VisiblePage());
				host.Go(Page.UPEdit);
				host.Press(Page.UPEdit, "contourBtn");
				host.Settle();
				Assert.Same(host.Page(Page.Marker), host.VisiblePage());
				host.Next();
				Assert.Same(host.Page(Page.UPEdit), host.VisiblePage());
			}
		}

		[Fact]
		public void ProfileChoicesAreKeptAndTheScreenListsTheRecommendations()
		{
			using (PageHost host = WithPhoto())
			{
				host.Next();
				SkinEdit name = host.Find<SkinEdit>(Page.UPUSerName, "unEdit");
				UserInput.Type(name.Controls[0], "Anna");
				UserInput.Click(host.Find<Control>(Page.UPUSerName, "maleBtn"), new Point(5, 5), false);
				host.Next();
				Hashtable profile = host.WorkArea.UserProfile;
				Assert.Equal("Anna", profile[UserParameter.User_name]);
				Assert.Equal("False", profile[UserParameter.Gender]);

				Assert.Same(host.Page(Page.UPFaceType), host.VisiblePage());
				Choose(host, Page.UPFaceType, Combo(host, Page.UPFaceType, UserParameter.Face_form), 1, "combo_SelectionChangeCommitted");
				Assert.Equal("12", profile[UserParameter.Face_form]);
				host.Next();

				Choose(host, Page.UPColorType, Combo(host, Page.UPColorType, UserParameter.Skin_color), 1, "combo_SelectionChangeCommitted");
				Assert.Equal("122", profile[UserParameter.Skin_color]);
				UserInput.Click(host.Find<Control>(Page.UPColorType, "selection2Btn"), new Point(5, 5), false);
				Choose(host, Page.UPColorType, host.Find<ComboBox>(Page.UPColorType, "colorTypeCombo"), 2, "colorTypeSelection_Changed");
				Assert.Equal("3", profile[UserParameter.Color_type]);
				Assert.True(host.WorkArea.HasUserProfile);

				host.Next();
				Assert.Equal(2, host.View);
				Assert.True(host.Info.Visible);
				string shown = host.Info.Controls[0].Text;
				Assert.Contains("User name: Anna", shown);
				Assert.Contains("Face form: Round", shown);
				Assert.Contains("Colour type: Autumn", shown);
				Assert.Contains("ShortCrop", shown);
				Assert.DoesNotContain("LongWavy", shown);
				Assert.Contains("Copper", shown);
			}
		}

		/// <summary>
		/// A male Anna saved, then the name changed and female clicked: opening the project again
		/// brings back the name and the male button.
		/// </summary>
		[Fact]
		public void OpenedProjectBringsBackTheNameAndGender()
		{
			using (PageHost host = WithPhoto())
			{
				string project = Path.Combine(host.Dir, "anna.hpr");
				host.Next();
				SkinEdit name = host.Find<SkinEdit>(Page.UPUSerName, "unEdit");
				UserInput.Type(name.Controls[0], "Anna");
				UserInput.Click(host.Find<Control>(Page.UPUSerName, "maleBtn"), new Point(5, 5), false);
				host.Go(Page.Project);
				using (new FileDialogAnswer(project, 0))
					host.Press(Page.Project, "saveAsBtn");
				host.Settle();

				host.Go(Page.UPUSerName);
				UserInput.Type(name.Controls[0], "B");
				UserInput.Click(host.Find<Control>(Page.UPUSerName, "femaleBtn"), new Point(5, 5), false);
				host.Go(Page.Project);
				host.Answers.Enqueue(DialogResult.No);
				using (new FileDialogAnswer(project, 0))
					host.Press(Page.Project, "openBtn");
				host.Settle();
				Assert.Equal(project, host.WorkArea.ProjectFileName);
				Assert.Equal("Anna", name.Text);
				Assert.True(host.Find<RadioButton>(Page.UPUSerName, "maleBtn").Checked);
			}
		}

		/// <summary>
		/// The hair type is ticked in its open list (on its tick box) as the message loop hands the
		/// pointer to the list's message filter, and kept in the profile when the list closes.
		/// </summary>
		[Fact]
		public void HairTypeTickedInItsListIsKept()
		{
			using (PageHost host = WithPhoto())
			{
				host.Go(Page.UPFaceType);
				CheckComboBox hair = (CheckComboBox)Combo(host, Page.UPFaceType, UserParameter.Hair_type);
				hair.DroppedDown = true;
				host.Settle();
				ComboBoxInfo info = new ComboBoxInfo();
				NativeMethods.GetComboBoxInfo(hair.Handle, ref info);
				Control list = Control.FromHandle(info.hwndList);
				// The pointer comes down onto Wavy, then back up onto the tick box of Straight.
				Point at = Point.Empty;
				foreach (int item in new int[] { 1, 0 })
				{
					at = new Point(list.ClientSize.Width - hair.ItemHeight / 2, item * hair.ItemHeight + hair.ItemHeight / 2);
					Message move = Message.Create(info.hwndList, 0x200, IntPtr.Zero, (IntPtr)((at.Y << 16) | at.X));
					Assert.False(hair.PreFilterMessage(ref move));
					// Not filtered, the move goes on to the list, which highlights the item and draws it.
					Cursor.Position = list.PointToScreen(at);
					UserInput.Send(list, 0x200, 0, at);
					host.Settle();
				}
				Message click = Message.Create(info.hwndList, 0x201, (IntPtr)1, (IntPtr)((at.Y << 16) | at.X));
				Assert.True(hair.PreFilterMessage(ref click));
				hair.DroppedDown = false;
				host.Settle();
				Assert.Equal("71", host.WorkArea.UserProfile[UserParameter.Hair_type]);
			}
		}

		/// <summary>
		/// The last face form is picked in its open list with the mouse, as the message loop hands
		/// the click to the list, and kept in the profile.
		/// </summary>
		[Fact]
		public void FaceFormPickedInItsListIsKept()
		{
			using (PageHost host = WithPhoto())
			{
				host.Go(Page.UPFaceType);
				ComboBox face = Combo(host, Page.UPFaceType, UserParameter.Face_form);
				face.DroppedDown = true;
				host.Settle();
				ComboBoxInfo info = new ComboBoxInfo();
				NativeMethods.GetComboBoxInfo(face.Handle, ref info);
				Point at = new Point(20, face.GetItemHeight(0) * 5 / 2);
				UserInput.Send(Control.FromHandle(info.hwndList), 0x201, 1, at);
				UserInput.Send(Control.FromHandle(info.hwndList), 0x202, 0, at);
				Assert.Equal("13", host.WorkArea.UserProfile[UserParameter.Face_form]);
			}
		}
	}
}
