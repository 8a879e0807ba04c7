/*
 * Holds one work area's state (view offset and zoom, background color and image, layers, nested
 * snapshots, facial contours, hair style, user profile) and stores it in project files.
 * SaveProject102 writes a title, a version and a length-prefixed preview, then a length-prefixed
 * BinaryFormatter blob built by GetObjectData, through a temp file that then replaces the target.
 * LoadProject102 skips the preview, turns the blob into a new instance through Deserialize and the
 * serialization constructor, and copies it in with Load; LoadProject100 reads an older raw layout.
 * Flags, pushed down to each layer, decides what GetObjectData writes.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.IO {
	/// <summary>
	/// Zusammenfassung für WorkAreaInfo.
	/// </summary>
	[Serializable]
	[XmlRoot("WorkAreaInfo", Namespace="", IsNullable=false)]
	public class WorkAreaInfo : IDisposable, ISerializable, ICloneable
	{
		/// <summary>
		/// BinaryWriter.Write(char[]) encodes with its default UTF-8, so these six ASCII chars,
		/// trailing NUL included, take six bytes before the version int.
		/// </summary>
		private const string HM_FILE_PRJ_TITLE="HMPRJ\0";
		private const int HM_FILE_PRJ_VERSION100=100;
		private const int HM_FILE_PRJ_VERSION102=102;
		private const int HM_FILE_PRJ_VERSION103=103;
		
		/// <summary>
		/// Saved with each instance; on read, contours load only when Version exceeds 102, eye and
		/// lip coordinates only when it equals 102.
		/// </summary>
		private const int WORKAREA_INFO_VERSION=103;
		/// <summary>
		/// Fixed base of the progress count: GetObjectData's maximum is this plus the layer and
		/// snapshot counts, e.g. 19 + 2 + 1 = 22.
		/// </summary>
		private const int STATIC_MEMBER_COUNT=19;
		
		/// <summary>
		/// Not serialized, so a read instance holds 0, which is Snapshot, until Flags is set.
		/// </summary>
		[NonSerialized]
		private SerializationFlags m_eFlags;
		
		[NonSerialized]
		public string m_strFileName;
		
		public int XOffset;
		public int YOffset;
		public double Zoom;

		public int Version = WORKAREA_INFO_VERSION;
	
		public Color RgbBackground;
		/// <summary>
		/// Holds LayerInfo items only; Dispose, Clone and the Flags setter cast every element to
		/// LayerInfo.
		/// </summary>
		public ArrayList LayInfos;
		public ArrayList SnapShots;

		public String HairStyle;
		public Image PreviewImage;
		/// <summary>
		/// Maps a contour name such as Face to its PointF[]; each key's text becomes a member name
		/// when saved.
		/// </summary>
		public Hashtable Contours;
		public Hashtable UserProfile;
		public Image BackgroundImage;
	
		/// <summary>
		/// Collections start empty, not null, because Clone and the Flags setter use them without
		/// null checks.
		/// </summary>
		public WorkAreaInfo()
		{
			this.XOffset=0;
			this.YOffset=0;
			this.Zoom=1.0;
			this.RgbBackground=Color.White;
			this.Version=WORKAREA_INFO_VERSION;
			
			m_strFileName = String.Empty;
			
			PreviewImage = null;
			BackgroundImage = null;
			LayInfos = new ArrayList();
			SnapShots = new ArrayList();
			Contours = new Hashtable();
			UserProfile = new Hashtable();
			HairStyle = String.Empty;
		}
	
		/// <summary>
		/// Disposes layers, snapshots (each disposing its own) and the background image;
		/// PreviewImage is not disposed, and the lists keep the disposed items.
		/// </summary>
		public void Dispose()
		{
			if(LayInfos != null)	foreach(LayerInfo li in LayInfos)	li.Dispose();
			if(SnapShots != null)	foreach(WorkAreaInfo wai in SnapShots)	wai.Dispose();
			if(BackgroundImage != null)	{BackgroundImage.Dispose();	BackgroundImage = null;}
		}
		
		public ArrayList GetSnapShots()
		{
			return this.SnapShots;
		}
		
		public void AddSnapShot(WorkAreaInfo snapShot)
		{
			this.SnapShots.Add(snapShot);
		}

		/// <summary>
		/// Reads the raw layout: header, skipped preview, offsets, zoom, a Win32 color, six eye and
		/// lip coordinates, then layers. False for a missing file, a non-OldVersion header or a
		/// read error; layers added before an error stay.
		/// </summary>
		public bool LoadProject100(String strFileName)
		{
			if(!File.Exists(strFileName)) return false;
			m_strFileName = strFileName;
			FileStream fstream = new FileStream(strFileName, FileMode.Open, FileAccess.Read);
			try
			{
				BinaryReader bReader = new BinaryReader(fstream);
				VersionInfo ver = ProjectPreviewInfo.GetVersionInfo(fstream, false);
				if(ver != VersionInfo.OldVersion)
				{
					fstream.Close();
					return false;
				}
				int ncount = bReader.ReadInt32();
				if(fstream.CanSeek) fstream.Seek(ncount, SeekOrigin.Current);

				this.XOffset = bReader.ReadInt32();
				this.YOffset = bReader.ReadInt32();
				this.Zoom = bReader.ReadDouble();
				// Stored as a Win32 COLORREF int with red in the low byte; FromWin32 turns it back
				// into a Color.
				this.RgbBackground = ColorTranslator.FromWin32(bReader.ReadInt32());
				int xLEyes = bReader.ReadInt32();
				int xREyes = bReader.ReadInt32();
				int xLLips = bReader.ReadInt32();
				int xRLips = bReader.ReadInt32();
				int yEyes = bReader.ReadInt32();
				int yLips = bReader.ReadInt32();

				// The first layer that fails to load ends the list; it is disposed, not added.
				while(true)
				{
					LayerInfo li = new LayerInfo();
					if(!li.OldLoadFromProjectFile(fstream))	
					{
						li.Dispose();
						break;
					}
					LayInfos.Add(li);
				}
				fstream.Close();
				return true;
			}
			catch(Exception)
			{
				fstream.Close();
				return false;
			}
		}
		
		internal void SetContoursFromPoints(float XLEyes, float XREyes, float YEyes, float XLLips, float XRLips, float YLips)
		{
			this.Contours = new Hashtable();
		}
		
		/// <summary>
		/// Writes to path plus ".tmp" and moves that over the target only once it is written and
		/// closed, so a failure while writing leaves an existing target as it was; the temp file is
		/// then removed and false returned.
		/// </summary>
		public bool SaveProject102(String strFileName)
		{
			bool bSucceeded = false;
			string strTempFileName = strFileName + ".tmp";
			try
			{
				// FileMode.CreateNew throws if the file exists, so a leftover temp file goes
				// first.
				if(File.Exists(strTempFileName))	File.Delete(strTempFileName);
				using(FileStream fstream = new FileStream(strTempFileName, FileMode.CreateNew, FileAccess.Write))
				{
					BinaryWriter bWriter = new BinaryWriter(fstream);
					// Order is title, version, preview length, preview bytes, blob length, blob;
					// LoadProject102 reads it back in that order.
					bWriter.Write(HM_FILE_PRJ_TITLE.ToCharArray());
					bWriter.Write(HM_FILE_PRJ_VERSION102);
	
					byte[] HMPrevBuffer = HMFilePart.ConvertImageToByteArray(this.PreviewImage);
					bWriter.Write(HMPrevBuffer.Length);
					bWriter.Write(HMPrevBuffer);
	
					using(MemoryStream mStream = new MemoryStream())
					{
						BinaryFormatter format = new BinaryFormatter();	
						// Also sets every layer's Flags; with WorkArea, GetObjectData omits the
						// preview, already in the header, and writes the snapshots.
						Flags = SerializationFlags.WorkArea;
						format.Serialize(mStream, this);
						bWriter.Write((int)mStream.Length);
						bWriter.Write(mStream.ToArray());
						mStream.Close();
					}
					fstream.Flush();
					fstream.Close();
				}
				// File.Move fails when the destination exists.
				if(File.Exists(strFileName))	File.Delete(strFileName);
				File.Move(strTempFileName, strFileName);
				bSucceeded = true;
			}
			catch(Exception)
			{
				try { if(File.Exists(strTempFileName))	File.Delete(strTempFileName); } catch(Exception) {}
				bSucceeded = false;
			}
			return bSucceeded;
		}
		
		/// <summary>
		/// Surrogates take over ViewInfo, KeyPoints, Comparer and SPartInfo, and VersioningBinder
		/// refuses any type outside its allowed list, so a blob naming another type throws
		/// SerializationException. The stream must start at the blob, not the file header.
		/// </summary>
		public static WorkAreaInfo Deserialize(Stream stream)
		{
			BinaryFormatter format = new BinaryFormatter();
			SurrogateSelector sSelector = new SurrogateSelector();
			sSelector.AddSurrogate(typeof(ViewInfo), new StreamingContext(StreamingContextStates.All), new ViewInfoSurrogate());
			sSelector.AddSurrogate(typeof(KeyPoints), new StreamingContext(StreamingContextStates.All), new KeyPointsSurrogate());
			sSelector.AddSurrogate(typeof(Comparer), new StreamingContext(StreamingContextStates.All), new SurrogateComparer());
			sSelector.AddSurrogate(typeof(SPartInfo), new StreamingContext(StreamingContextStates.All), new SPartInfoSurrogate(false));
			format.SurrogateSelector = sSelector;
			format.Binder = new VersioningBinder();
			format.SurrogateSelector = sSelector;
			return (WorkAreaInfo)format.Deserialize(stream);
		}
		
		/// <summary>
		/// Deserializes the length-prefixed blob into a new instance and copies its fields in with
		/// Load; a missing file, a header other than NewVersion or any exception gives false.
		/// </summary>
		public bool LoadProject102(String strFileName)
		{
			if(!File.Exists(strFileName)) return false;
			m_strFileName = strFileName;
			using(FileStream fstream = new FileStream(strFileName, FileMode.Open, FileAccess.Read))
			{
				try
				{
					BinaryReader bReader = new BinaryReader(fstream);
					// Must leave the stream just past the title and version that SaveProject102
					// writes, since the next Int32 is the preview length.
					VersionInfo ver = ProjectPreviewInfo.GetVersionInfo(fstream, false);
					if(ver != VersionInfo.NewVersion) return false;
					int ncount = bReader.ReadInt32();
					if(fstream.CanSeek) fstream.Seek(ncount, SeekOrigin.Current);
					ncount = bReader.ReadInt32();
	
					// ReadBytes returns fewer bytes at the end of the stream rather than throwing,
					// so a truncated file fails in Deserialize and is caught below.
					byte[] wai = bReader.ReadBytes(ncount);
					MemoryStream mStream = new MemoryStream(wai);
					WorkAreaInfo workAreaInfo = Deserialize(mStream);
					this.Load(workAreaInfo);
					return true;
				}
				catch(Exception )
				{
					fstream.Close();
					return false;
				}
			}
		}
		
		/// <summary>
		/// Takes over the other instance's lists, tables and images rather than copying them, so
		/// both share the same layers and images and disposing either affects both. False only for
		/// null.
		/// </summary>
		public bool Load(WorkAreaInfo workAreaInfo)
		{
			if(workAreaInfo != null) 
			{
				
				this.LayInfos = workAreaInfo.LayInfos;
				this.SnapShots = workAreaInfo.SnapShots;
				this.Contours = workAreaInfo.Contours;
				this.UserProfile = workAreaInfo.UserProfile;
				this.Zoom	= workAreaInfo.Zoom;
				this.Version = workAreaInfo.Version;
				this.XOffset = workAreaInfo.XOffset;
				this.YOffset = workAreaInfo.YOffset;
				this.PreviewImage = workAreaInfo.PreviewImage;
				this.RgbBackground = workAreaInfo.RgbBackground;
				this.m_strFileName = workAreaInfo.m_strFileName;
				this.HairStyle = workAreaInfo.HairStyle;
				this.BackgroundImage = workAreaInfo.BackgroundImage;
				return true;
			}
			return false;
		}
		
		private void observer_Progress(object sender, System.Management.ProgressEventArgs e)
		{
			OnSerializeHookEvent(new SerializeProgressEventArgs(e.UpperBound, e.Current));
		}

		/// <summary>
		/// Writes members by name, and the serialization constructor looks them up by those same
		/// names, so a rename must change both. In Snapshot mode it adds a scaled preview and
		/// leaves out snapshots.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			int iLayCount = this.LayInfos == null ? 0 : this.LayInfos.Count;
			int iWaiCount = this.SnapShots == null ? 0 : this.SnapShots.Count;
			int iCount = STATIC_MEMBER_COUNT + iLayCount + iWaiCount;
			
			info.AddValue("Version", this.Version);
			OnSerializeHookEvent(new SerializeProgressEventArgs(iCount, 1));
			if(this.Flags == SerializationFlags.Snapshot)
			{
				OnSerializeHookEvent(new SerializeProgressEventArgs(iCount, 3));
				// Keeps the aspect at 256 pixels high in integer math: an 800x600 preview gives
				// 800*256/600 = 341, so 341x256.
				Image resizedImage = new Bitmap(this.PreviewImage.Width*256/this.PreviewImage.Height, 256, PixelFormat.Format32bppArgb);
				Graphics g = Graphics.FromImage(resizedImage);
				g.DrawImage(this.PreviewImage, new Rectangle(0, 0, resizedImage.Width, resizedImage.Height), 0, 0,this.PreviewImage.Width, this.PreviewImage.Height, GraphicsUnit.Pixel); 
				info.AddValue("PreviewImage", resizedImage, typeof(Image));
			}
			
			info.AddValue("Zoom", this.Zoom);
			OnSerializeHookEvent(new SerializeProgressEventArgs(iCount, 3));

			info.AddValue("XOffset", this.XOffset);
			OnSerializeHookEvent(new SerializeProgressEventArgs(iCount, 4));

			info.AddValue("YOffset", this.YOffset);
			OnSerializeHookEvent(new SerializeProgressEventArgs(iCount, 5));

			info.AddValue("BackgroundColor", this.RgbBackground);
			OnSerializeHookEvent(new SerializeProgressEventArgs(iCount, 18));

			// Layer i reports 19 + i, since iCount minus the layer and snapshot counts is
			// STATIC_MEMBER_COUNT.
			for(int i=0; i<this.LayInfos.Count; i++)
			{
				info.AddValue("Layer"+i.ToString(),  this.LayInfos[i]);
				SerializeProgressEventArgs args = new SerializeProgressEventArgs(iCount, iCount+i-iLayCount-iWaiCount);
				OnSerializeHookEvent(args);
			}
			if(this.SnapShots != null && this.Flags != SerializationFlags.Snapshot)
			{
				for(int i=0; i<this.SnapShots.Count; i++)
				{
					info.AddValue("Snapshot"+i.ToString(), this.SnapShots[i]);
					// Snapshot i reports 19 + layers + i, e.g. 21 for the first with 2 layers; if
					// a handler sets Cancel, later snapshots are not written.
					if(!CheckDSerialHookProgress(iCount, iCount+i-iWaiCount))
						break;
				}
			}
			
			// Seven empty arrays still write each contour name; the reader skips empty arrays, so
			// they load back as no entry.
			if(this.Contours == null || this.Contours.Count == 0)
			{
				info.AddValue("Face", new PointF[0], typeof(PointF[]));
				info.AddValue("Lips", new PointF[0], typeof(PointF[]));
				info.AddValue("LeftEye", new PointF[0], typeof(PointF[]));
				info.AddValue("RightEye", new PointF[0], typeof(PointF[]));
				info.AddValue("LeftEyelid", new PointF[0], typeof(PointF[]));
				info.AddValue("RightEyelid", new PointF[0], typeof(PointF[]));
				info.AddValue("Silhouette", new PointF[0], typeof(PointF[]));
			}
			else
			{
				foreach(DictionaryEntry de in this.Contours)
				{
					// Values must be PointF[]; a key whose text repeats another member name, such
					// as Zoom, makes AddValue throw.
					info.AddValue(de.Key.ToString(), (PointF[])de.Value, typeof(PointF[]));
				}
			}
			info.AddValue("HairStyle", this.HairStyle);
			if(this.UserProfile != null)
			{
				foreach(DictionaryEntry de in this.UserProfile)
				{
					// Integer keys are written as digits, e.g. 7 as "7", which the reader turns
					// back into int keys; values come back as strings.
					info.AddValue(de.Key.ToString(), de.Value.ToString());
				}
			}
			info.AddValue("BackgroundImage", this.BackgroundImage);
		}
		
		/// <summary>
		/// Returns false if a handler set Cancel; only the two snapshot loops use it to stop early.
		/// </summary>
		protected bool CheckDSerialHookProgress(int max, int current)
		{
			SerializeProgressEventArgs args = new SerializeProgressEventArgs(max, current);
			OnSerializeHookEvent(args);
			return !args.Cancel;
		}

		/// <summary>
		/// Each coordinate is read only if present, with progress after each, so a missing name
		/// does not throw.
		/// </summary>
		internal void ReadFromContext102(SerializationInfo info)
		{
			if(FindValueFromInfo(info, "XLEyes"))
			{
				info.GetInt32("XLEyes");
				OnSerializeHookEvent(new SerializeProgressEventArgs(info.MemberCount, 6));
			}

			if(FindValueFromInfo(info, "XREyes"))
			{
				info.GetInt32("XREyes");
				OnSerializeHookEvent(new SerializeProgressEventArgs(info.MemberCount, 8));
			}

			if(FindValueFromInfo(info, "XLLips"))
			{
				info.GetInt32("XLLips");
				OnSerializeHookEvent(new SerializeProgressEventArgs(info.MemberCount, 10));
			}
			if(FindValueFromInfo(info, "XRLips"))
			{
				info.GetInt32("XRLips");
				OnSerializeHookEvent(new SerializeProgressEventArgs(info.MemberCount, 12));
			}
			if(FindValueFromInfo(info, "YEyes"))
			{
				info.GetInt32("YEyes");
				OnSerializeHookEvent(new SerializeProgressEventArgs(info.MemberCount, 14));
			}
			if(FindValueFromInfo(info, "YLips"))
			{
				info.GetInt32("YLips");
				OnSerializeHookEvent(new SerializeProgressEventArgs(info.MemberCount, 16));
			}
		}

		/// <summary>
		/// Optional members are probed with FindValueFromInfo because the SerializationInfo getters
		/// throw on a missing name; Version, Zoom, XOffset, YOffset and BackgroundColor must exist.
		/// Progress maximums use MemberCount, and Flags and m_strFileName keep their field
		/// defaults.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		protected WorkAreaInfo(SerializationInfo info, StreamingContext context)
		{
			this.Version = info.GetInt32("Version");
			OnSerializeHookEvent(new SerializeProgressEventArgs(info.MemberCount, 1));

			if(FindValueFromInfo(info, "PreviewImage"))
				this.PreviewImage = (Image)info.GetValue("PreviewImage", typeof(Image));

			this.Zoom = info.GetDouble("Zoom");
			OnSerializeHookEvent(new SerializeProgressEventArgs(info.MemberCount, 3));

			this.XOffset = info.GetInt32("XOffset");
			OnSerializeHookEvent(new SerializeProgressEventArgs(info.MemberCount, 4));

			this.YOffset = info.GetInt32("YOffset");
			OnSerializeHookEvent(new SerializeProgressEventArgs(info.MemberCount, 5));
			
			this.RgbBackground = (Color)info.GetValue("BackgroundColor", typeof(Color));
			OnSerializeHookEvent(new SerializeProgressEventArgs(info.MemberCount, 18));
			
			if(this.Version == HM_FILE_PRJ_VERSION102) ReadFromContext102(info);

			this.LayInfos = new ArrayList();
			int iLayIndex =0;
			// Reads Layer0, Layer1 and so on up to the first missing index, so a gap ends the
			// list.
			while(FindValueFromInfo(info, "Layer"+iLayIndex.ToString()))
			{
				LayerInfo li = (LayerInfo)info.GetValue("Layer"+iLayIndex.ToString(), typeof(LayerInfo));
				this.LayInfos.Add(li);
				OnSerializeHookEvent(new SerializeProgressEventArgs(info.MemberCount, STATIC_MEMBER_COUNT+iLayIndex));
				iLayIndex++;
			}
			this.SnapShots = new ArrayList();
			int iSnapIndex=0;
			while(FindValueFromInfo(info, "Snapshot"+iSnapIndex.ToString()))
			{
				WorkAreaInfo wai = (WorkAreaInfo)info.GetValue("Snapshot"+iSnapIndex.ToString(), typeof(WorkAreaInfo));
				this.SnapShots.Add(wai);
				// On Cancel the snapshot just read is kept and the rest stay unread.
				if(!CheckDSerialHookProgress(info.MemberCount, STATIC_MEMBER_COUNT+LayInfos.Count+iSnapIndex))
					break;
				iSnapIndex++;
			}
			
			if(FindValueFromInfo(info, "BackgroundImage"))
				this.BackgroundImage =(Image)info.GetValue("BackgroundImage", typeof(Image));

			this.Contours = new Hashtable();
			// Blobs of version 102 or lower get an empty contour table.
			if( this.Version > HM_FILE_PRJ_VERSION102)
			{
				if(FindValueFromInfo(info, "Face"))
				{
					PointF[] Face = (PointF[])info.GetValue("Face", typeof(PointF[]));
					if(Face.Length > 0)
						this.Contours.Add("Face", Face);
				}
				if(FindValueFromInfo(info, "Lips"))
				{
					PointF[] Lips = (PointF[])info.GetValue("Lips", typeof(PointF[]));
					if(Lips.Length > 0)
						this.Contours.Add("Lips", Lips);
				}
				if(FindValueFromInfo(info, "LeftEye"))
				{
					PointF[] LeftEye = (PointF[])info.GetValue("LeftEye", typeof(PointF[]));
					if(LeftEye.Length > 0)
						this.Contours.Add("LeftEye", LeftEye);
				}
				if(FindValueFromInfo(info, "RightEye"))
				{
					PointF[] RightEye = (PointF[])info.GetValue("RightEye", typeof(PointF[]));
					if(RightEye.Length > 0)
						this.Contours.Add("RightEye", RightEye);
				}
				if(FindValueFromInfo(info, "LeftEyelid"))
				{
					PointF[] LeftEyelid = (PointF[])info.GetValue("LeftEyelid", typeof(PointF[]));
					if(LeftEyelid.Length > 0)
						this.Contours.Add("LeftEyelid", LeftEyelid);
				}
				if(FindValueFromInfo(info, "RightEyelid"))
				{
					PointF[] RightEyelid = (PointF[])info.GetValue("RightEyelid", typeof(PointF[]));
					if(RightEyelid.Length > 0)
						this.Contours.Add("RightEyelid", RightEyelid);
				}
				if(FindValueFromInfo(info, "Silhouette"))
				{
					PointF[] Silhouette = (PointF[])info.GetValue("Silhouette", typeof(PointF[]));
					if(Silhouette.Length > 0)
						this.Contours.Add("Silhouette", Silhouette);
				}
			}
			if(FindValueFromInfo(info, "HairStyle"))
				this.HairStyle = info.GetString("HairStyle");
			else
				this.HairStyle = String.Empty;
			
			this.UserProfile = new Hashtable();
			if(FindValueFromInfo(info, UserParameter.Color_type.ToString()))
				this.UserProfile.Add(UserParameter.Color_type, info.GetString(UserParameter.Color_type.ToString()));
			
			// Each member name HMHelper.IsInt accepts becomes an int profile key with its stored
			// value, e.g. member "7" becomes key 7.
			SerializationInfoEnumerator ee = info.GetEnumerator();
			while(ee.MoveNext())
			{
				if(HMHelper.IsInt(ee.Name) && !this.UserProfile.Contains(Convert.ToInt32(ee.Name)) )
				{
					this.UserProfile.Add(Convert.ToInt32(ee.Name), ee.Value);
				}
			}
		}
		
		/// <summary>
		/// Linear, case-sensitive scan of every member name, repeated for each optional member
		/// probed.
		/// </summary>
		protected bool FindValueFromInfo(SerializationInfo info, string valueName)
		{
			SerializationInfoEnumerator ee = info.GetEnumerator();
			while(ee.MoveNext())
			{
				if(ee.Name == valueName) return true;
			}
			return false;
		}	
		
		
		/// <summary>
		/// Removes and disposes snapshots from the front until the list is empty.
		/// </summary>
		public void ClearSnapShots()
		{
			while(this.SnapShots.Count >0)
			{
				WorkAreaInfo wai = this.SnapShots[0] as WorkAreaInfo;
				this.SnapShots.Remove(wai);
				wai.Dispose();
				wai = null;
			}
		}

		/// <summary>
		/// Keeps the caller's list itself, so changes on either side show in both.
		/// </summary>
		public void LoadSnapShots(ArrayList snapShots)
		{
			this.SnapShots = snapShots;
		}
	
		/// <summary>
		/// A new value is copied to every LayerInfo before being stored; setting the current value
		/// changes nothing, so layers changed elsewhere keep their flag.
		/// </summary>
		[DefaultValue(SerializationFlags.Snapshot)]
		public SerializationFlags Flags
		{
			set
			{
				if(m_eFlags != value)
				{
					foreach(LayerInfo li in this.LayInfos)
						li.Flags =value;
					m_eFlags = value;
				}
			}
			get {return m_eFlags;}
		}
		
		public delegate void SerializeHookHandler(object sender, SerializeProgressEventArgs args);
		private SerializeHookHandler m_serializehook;
		public event SerializeHookHandler SerializeHook
		{
			add{m_serializehook+= value;}
			remove{m_serializehook-= value;}
		}
		
		/// <summary>
		/// Application.DoEvents runs pending window messages first, so the UI keeps responding
		/// during long saves and loads.
		/// </summary>
		public virtual void OnSerializeHookEvent(SerializeProgressEventArgs args)
		{
			Application.DoEvents();
			if(m_serializehook != null)
				m_serializehook(this, args);
		}

		/// <summary>
		/// Layers and images are copied, but Contours and UserProfile are shallow Hashtable copies
		/// sharing their arrays and values. Snapshots copy through Clone(), dropping their own
		/// nested snapshots, and Flags is not copied.
		/// </summary>
		public object Clone(bool withSnapshots)
		{
			WorkAreaInfo wai = new WorkAreaInfo();
			wai.LayInfos = new ArrayList();
			foreach(LayerInfo li in this.LayInfos)
				wai.LayInfos.Add(li.Clone());

			if(withSnapshots)
				foreach(WorkAreaInfo sp in this.SnapShots)
					wai.SnapShots.Add(sp.Clone());

			wai.Zoom = this.Zoom;
			wai.Version = this.Version;
			wai.XOffset = this.XOffset;
			wai.YOffset = this.YOffset;
			if(this.PreviewImage != null) 
				wai.PreviewImage = (this.PreviewImage.Clone() as Image);
			else
				wai.PreviewImage = null;
			
			// A background image with PixelFormat Undefined is not copied; the clone keeps null.
			if(this.BackgroundImage != null && this.BackgroundImage.PixelFormat != PixelFormat.Undefined) 
				wai.BackgroundImage = (this.BackgroundImage.Clone() as Image);
			
			wai.RgbBackground = this.RgbBackground;
			wai.m_strFileName = this.m_strFileName.Clone() as String;
			wai.Contours = this.Contours.Clone() as Hashtable;
			wai.UserProfile = this.UserProfile.Clone() as Hashtable;
			wai.HairStyle = this.HairStyle.Clone() as String;
			return wai;
		}
		
		public object Clone()
		{
			return Clone(false);
		}
	}
}
