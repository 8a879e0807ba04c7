/*
 * Handles clicks on the panel's group buttons. Each handler marks its button pushed through
 * SetPush, records the selected group in m_eCurrentGroup, and then either loads thumbnails or
 * shows the matching makeup slider. Hair groups load into thumbView, and accessory groups load
 * into accessView. Hair handlers also activate the work-area layers whose part type matches the
 * group, using GroupTypeToSPartInfo to turn a group into a part descriptor. Accessory and makeup
 * handlers return early when the work area is empty or the group is already selected, so a repeat
 * click does not reload anything.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Text;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Makeups;

namespace Bradanor.PrivaVio.Panels
{
	public partial class GroupsPanel : TransparentControl, ILocalizable, IWizardPage
	{

		/// <summary>
		/// Makes the clicked button the only pushed one on its own tab. It finds the CustomTabPage
		/// whose Controls contain the sender. Then it walks m_buttonList and, only for buttons on
		/// that same page, pushes the sender with the default cursor and releases the rest with a
		/// hand cursor. Buttons on other pages keep their state. Nothing changes for a null sender,
		/// a non-SkinButton sender, or a sender that is not a direct child of any tab page, since
		/// Controls.Contains checks direct children only.
		/// </summary>
		private void SetPush(object sender)
		{
			if (sender == null)
				return;
			if (!(sender is SkinButton))
				return;

			CustomTabPage page = null;
			foreach(CustomTabPage ctp in tabCtrl.TabPages)
			{
				if (ctp.Controls.Contains(((Control)(sender))))
				{
					page = ctp;
					break;
				}
			}

			if (page == null)
				return;

			foreach(SkinButton btn in m_buttonList)
			{
				if (page.Controls.Contains(btn))
				{
					if (sender.Equals(btn))
					{
						btn.Pushed = true;
						btn.Cursor = HMCursors.DefaultCursor;
					}
					else
					{
						btn.Pushed = false;
						btn.Cursor = HMCursors.HandCursor;
					}
				}
			}
		}

		private void femaleHairItem_Click(object sender, System.EventArgs e)
		{
			// Hair handlers have no early return, so every click, even on an already pushed button
			// or with an empty work area, reactivates layers and reloads thumbView.
			SetPush(sender);
			m_eCurrentGroup = GroupType.HairsFemale;
			// All three hair groups map to the same part type and differ only in subtype[0].
			// Comparing type alone therefore activates every hair layer whatever its subtype,
			// while non-Layer items and all other layers are deactivated.
			SPartInfo hSPI = GroupTypeToSPartInfo(m_eCurrentGroup);
			foreach(IWAObject wao in workArea.Items)
			{
				if ( (wao is Layer) && ((Layer)(wao)).PartInfo.type == hSPI.type)
					wao.Active = true;
				else
					wao.Active = false;
			}

			LoadThumbImages(thumbView);

			// The other two hair buttons are also cleared directly here, on top of what SetPush
			// does for buttons sharing the page.
			maleHairBtn.Pushed = childHairBtn.Pushed = false;
			if (femaleHairBtn.Pushed)
				if ( m_hairTumbNeedsReload)
					LoadThumbImages(thumbView);
		}

		private void maleHairItem_Click(object sender, System.EventArgs e)
		{
			SetPush(sender);
			m_eCurrentGroup = GroupType.HairsMale;
			SPartInfo hSPI = GroupTypeToSPartInfo(m_eCurrentGroup);
			foreach(IWAObject wao in workArea.Items)
			{
				if ( (wao is Layer) && ((Layer)(wao)).PartInfo.type == hSPI.type)
					wao.Active = true;
				else
					wao.Active = false;
			}

			LoadThumbImages(thumbView);

			femaleHairBtn.Pushed = childHairBtn.Pushed = false;
		}
		
		private void hairChildItem_Click(object sender, System.EventArgs e)
		{
			SetPush(sender);

			m_eCurrentGroup = GroupType.HairsChild;
			SPartInfo hSPI = GroupTypeToSPartInfo(m_eCurrentGroup);
			foreach(IWAObject wao in workArea.Items)
			{
				if ( (wao is Layer) && ((Layer)(wao)).PartInfo.type == hSPI.type)
					wao.Active = true;
				else
					wao.Active = false;
			}

			LoadThumbImages(thumbView);

			femaleHairBtn.Pushed = maleHairBtn.Pushed = false;
		}

		private void acssesItem_Click(object sender, System.EventArgs e)
		{
			// A repeat click on the pushed button returns before anything reloads. An empty work
			// area also returns here, leaving the previous button and group untouched.
			if (accessoriesBtn.Pushed)
				return;

			if (!workArea.HasObjects)
				return;

			SetPush(sender);
			m_eCurrentGroup = GroupType.Access;

			// Accessory groups load into accessView and, unlike the hair groups, leave the
			// work-area layers' Active flags as they were.
			LoadThumbImages(accessView);

		}

		private void necklaceItem_Click(object sender, System.EventArgs e)
		{
			// Repeated clicks are detected through the current group rather than a button's Pushed
			// state.
			if (m_eCurrentGroup == GroupType.NeckLaces)
				return;

			if (!workArea.HasObjects)
				return;
			
			SetPush(sender);
			m_eCurrentGroup = GroupType.NeckLaces;
			LoadThumbImages(accessView);

		}

		private void eyeRingItem_Click(object sender, System.EventArgs e)
		{
			if (m_eCurrentGroup == GroupType.EarRings)
				return;

			if (!workArea.HasObjects)
				return;

			SetPush(sender);
			m_eCurrentGroup = GroupType.EarRings;
			LoadThumbImages(accessView);
		}

		private void glassesItem_Click(object sender, System.EventArgs e)
		{
			// The glasses, hats and lens handlers detect a repeat click through their own button's
			// Pushed state, while the necklace and earring handlers compare m_eCurrentGroup
			// instead.
			if (glassesBtn.Pushed)
				return;

			if (!workArea.HasObjects)
				return;
			SetPush(sender);
			m_eCurrentGroup = GroupType.Glasses;
			LoadThumbImages(accessView);

		}

		private void hatItem_Click(object sender, System.EventArgs e)
		{
			if (hatsBtn.Pushed)
				return;

			if (!workArea.HasObjects)
				return;
			
			SetPush(sender);
			m_eCurrentGroup = GroupType.Hats;
			LoadThumbImages(accessView);
		}

		private void lensItem_Click(object sender, System.EventArgs e)
		{
			if (lensBtn.Pushed)
				return;

			if (!workArea.HasObjects)
				return;

			SetPush(sender);

			m_eCurrentGroup = GroupType.Lens;
			LoadThumbImages(accessView);
		}

		/// <summary>
		/// Hides every child of makeupContainer, which also hides any slider shown earlier. It then
		/// shows the container if it is hidden, and finally shows the requested slider and brings
		/// it to the top of the z-order.
		/// </summary>
		private void ShowSlider(Control slider)
		{
			foreach(Control c in makeupContainer.Controls)
				c.Hide();
			if (!makeupContainer.Visible)
				makeupContainer.Show();

			slider.Show();
			slider.BringToFront();
		}

		private void skinBtn_Click(object sender, System.EventArgs e)
		{
			// Either condition stops the handler before SetPush, so the pushed button, the current
			// group and the visible slider stay as they were.
			if (!workArea.HasObjects ||
				skinBtn.Pushed)
				return;

			SetPush(sender);
			m_eCurrentGroup = GroupType.LipsOutline;
			ShowSlider(skinRenderSlider);
		}

		private void lipsOutlineItem_Click(object sender, System.EventArgs e)
		{
			if (!workArea.HasObjects ||
				lipsOutlineBtn.Pushed)
				return;

			SetPush(sender);
			m_eCurrentGroup = GroupType.LipsOutline;
			ShowSlider(lipsOutlineSlider);
		}

		private void eyeLashItem_Click(object sender, System.EventArgs e)
		{
			if (eyeLashBtn.Pushed)
				return;

			if (!workArea.HasObjects)
				return;

			SetPush(sender);
		}

		private void eyeBrowItem_Click(object sender, System.EventArgs e)
		{
			if (eyeBrowBtn.Pushed)
				return;

			if (!workArea.HasObjects)
				return;

			SetPush(sender);
			m_eCurrentGroup = GroupType.Eyebrow;
			ShowSlider(eyebrowSlider);
		}

		private void eyeShadeItem_Click(object sender, System.EventArgs e)
		{
			if (eyeShadeBtn.Pushed)
				return;

			if (!workArea.HasObjects)
				return;

			SetPush(sender);
			m_eCurrentGroup = GroupType.Eyeshade;
			ShowSlider(eyeshadeSlider);
		}

		private void lipsItem_Click(object sender, System.EventArgs e)
		{
			if (lipsBtn.Pushed)
				return;

			if (!workArea.HasObjects)
				return;
			SetPush(sender);
			m_eCurrentGroup = GroupType.Lips;
			ShowSlider(lipsSlider);
		}

		private void rougeItem_Click(object sender, System.EventArgs e)
		{
			if (rougeBtn.Pushed)
				return;

			if (!workArea.HasObjects)
				return;
			SetPush(sender);
			m_eCurrentGroup = GroupType.Rouge;
			ShowSlider(rougeSlider);
		}

		#region PrivaVio.dll Specific Members

		/// <summary>
		/// Builds a part descriptor for a group. It starts from new SPartInfo(0) and sets type;
		/// only the three hair groups also set subtype[0] to the women, men or child value. Any
		/// group without a case here, such as LipsOutline, comes back exactly as constructed.
		/// Example: HairsMale gives type SPI_TYPE_HAIR with subtype[0] set to SPI_SUBTYPE_HAIR_MEN.
		/// </summary>
		private SPartInfo GroupTypeToSPartInfo(GroupType grType)
		{
			SPartInfo spi = new SPartInfo(0);

			switch(grType)
			{
				case GroupType.HairsFemale:
					{
						spi.type = (int)SPartInfoType.SPI_TYPE_HAIR;
						spi.subtype[0] = (int)SPartInfoSubTypeHair.SPI_SUBTYPE_HAIR_WOMEN;
					}
				break;
				case GroupType.HairsMale:
					{
						spi.type = (int)SPartInfoType.SPI_TYPE_HAIR;
						spi.subtype[0] = (int)SPartInfoSubTypeHair.SPI_SUBTYPE_HAIR_MEN;
					}
				break;
				case GroupType.HairsChild:
					{
						spi.type = (int)SPartInfoType.SPI_TYPE_HAIR;
						spi.subtype[0] = (int)SPartInfoSubTypeHair.SPI_SUBTYPE_HAIR_CHILD;
					}
				break;
				case GroupType.Beards:
					{
						spi.type = (int)SPartInfoType.SPI_TYPE_BEARD;
					}
				break;
				case GroupType.Eyebrow:
					{
						spi.type = (int)SPartInfoType.SPI_TYPE_EYEBROW;
					}
				break;
				// HairPins falls through to Access, so both groups yield the same part type and
				// this descriptor cannot tell them apart.
				case GroupType.HairPins:
				case GroupType.Access:
					{
						spi.type = (int)SPartInfoType.SPI_TYPE_ACCESS;
					}
				break;
				case GroupType.NeckLaces:
					{
						spi.type = (int)SPartInfoType.SPI_TYPE_NECKLACE;
					}
				break;
				case GroupType.EyeLash:
					{
						spi.type = (int)SPartInfoType.SPI_TYPE_EYELASH;
					}
				break;
				case GroupType.EarRings:
					{
						spi.type = (int)SPartInfoType.SPI_TYPE_EARRINGS;
					}
				break;
				case GroupType.Eyeshade:
					{
						spi.type = (int)SPartInfoType.SPI_TYPE_EYESHADE;
					}
				break;
				case GroupType.Glasses:
					{
						spi.type = (int)SPartInfoType.SPI_TYPE_GLASSES;
					}
				break;
				case GroupType.Hats:
					{
						spi.type = (int)SPartInfoType.SPI_TYPE_HAT;
					}
				break;
				case GroupType.Lens:
					{
						spi.type = (int)SPartInfoType.SPI_TYPE_LENS;
					}
				break;
				case GroupType.Lips:
					{
						spi.type = (int)SPartInfoType.SPI_TYPE_LIPS;
					}
				break;
				case GroupType.Rouge:
					{
						spi.type = (int)SPartInfoType.SPI_TYPE_ROUGE;
					}
				break;
				case GroupType.Style:
					{
						spi.type = (int)SPartInfoType.SPI_TYPE_STYLE;
					}
				break;
			}

			return spi;
		}

		#endregion // PrivaVio.dll Specific Members

	}

}
