/*
 * Loads a drawing description from XML, either an embedded resource or a file, turns it into
 * graphic layers and shows them in an LVAdvancedDisplayPanel. Object lookups, fitting and text
 * moves are passed on to that panel. While the document is alive it listens to the language-change
 * event, rewrites the text of translatable LVMultiText objects from a resource file, then
 * repaints.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Globalization;
using System.Collections;
using System.IO;
using System.Windows.Forms;

using RaltaLia.Drawing;
using RaltaLia.Localization;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Summary description for LVSimpleDrawingDocument.
	/// </summary>
	internal class LVSimpleDrawingDocument : LVDocument
	{
		// members
		protected string mXmlPath="";
		protected string mXmlRessource="";
		/// <summary>
		/// Every method here uses this panel, so it must be assigned before InitializeControl or
		/// any call passed on to it; nothing in this class assigns it.
		/// </summary>
		protected LVAdvancedDisplayPanel mSchemasDisplayPanel;
		protected XmlDocument mXml;
		/// <summary>
		/// Resource file name passed to LVLanguage.GetText when translating texts.
		/// </summary>
		protected string mRessourcesFile;

		public LVSimpleDrawingDocument()
		{
			InitializeComponent();
			LVLanguage.Translate+=new EventHandler(this.OnTranslate);
		}

		protected override void Dispose( bool disposing )
		{
			// A new delegate removes the earlier one, because delegates compare equal when their
			// target and method match.
			LVLanguage.Translate-=new EventHandler(this.OnTranslate);
			//removes the memory leak because of the translate event handler
			base.Dispose( disposing );
		}

		private object mTag;
		/// <summary>
		/// Declared without override, so it hides Control.Tag; code that holds the document as a
		/// Control sees the base property, not this field.
		/// </summary>
		public object Tag
		{
			get{ return mTag;}
			set{ mTag=value;}
		}

		public LVAdvancedDisplayPanel PanelControl
		{
			get{ return mSchemasDisplayPanel; }
		}

		public virtual void AutoFitDrawing()
		{
			mSchemasDisplayPanel.FitToWindow();
		}

		public virtual void AutoFitDrawing(object paramObject)
		{
			mSchemasDisplayPanel.FitToWindow(paramObject);
		}

		public virtual void AutoFitDrawingFirstTime()
		{
			mSchemasDisplayPanel.FitToWindow();
		}

		public LVVectorObject GetObject(Type aType, int aId)
		{
			return mSchemasDisplayPanel.GetObject(aType,aId);
		}

		public LVVectorObject GetObject(string aName)
		{
			return mSchemasDisplayPanel.GetObject(aName);
		}

		protected void SetDoTranslation(string aName, bool aDoTranslation)
		{
			// The cast throws if the named object exists but is not an LVMultiText; a missing name
			// is ignored.
			LVMultiText myMultiText = (LVMultiText) mSchemasDisplayPanel.GetObject(aName); 
			if(myMultiText != null)
				myMultiText.DoTranslation = aDoTranslation;
		}

		protected void SetDoTranslation(int aId, bool aDoTranslation)
		{
			LVMultiText myMultiText = (LVMultiText) mSchemasDisplayPanel.GetObject(typeof(LVMultiText),aId); 
			if(myMultiText != null)
				myMultiText.DoTranslation = aDoTranslation;
		}
		
		#region Xml LVProj Parsing
		protected virtual void InitializeControl()
		{
			ArrayList graphicLayerList = new ArrayList();
			mXml = new XmlDocument();
			// The embedded resource name takes priority over the file path; with both empty,
			// loading fails with an exception.
			if(mXmlRessource != "")
			{
				Stream myXmlStream	= null;
				myXmlStream = this.GetType().Assembly.GetManifestResourceStream(mXmlRessource);
				mXml.Load(myXmlStream);
			}
			else if(mXmlPath != "")
				mXml.Load(mXmlPath);
			else 
				throw new Exception("Xml Diagram file not found !");
			
			// Read before the layers are built, because the conversion below takes it; it is -1
			// when the file has no zoomFactor entry.
			float currentZoom = FindInXml(mXml,"zoomFactor");
			mSchemasDisplayPanel.Anchor=AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			mSchemasDisplayPanel.BackColor=Color.White;
			mSchemasDisplayPanel.Parent=this;
			
			// Inset by 5 pixels on every side: the location gains 5 and the size loses 10.
			Point newLocation=new Point(this.ClientRectangle.Location.X+5, this.ClientRectangle.Location.Y+5);
			Size newSize=new Size(this.ClientSize.Width-10,this.ClientSize.Height-10);
			mSchemasDisplayPanel.Location=newLocation;
			mSchemasDisplayPanel.Size=newSize;
			
			graphicLayerList = new ArrayList();
			graphicLayerList =  LVXml2LVVectorObject.XmlExport(mXml,currentZoom);
			for(int i=0; i < graphicLayerList.Count; i++)
{
				mSchemasDisplayPanel.AddLayer((LVGraphicLayer) graphicLayerList[i]);
			}
			mSchemasDisplayPanel.Show();
		}

		protected float FindInXml(XmlDocument paramXmlDoc, string paramString)
		{
			NumberFormatInfo numberFormat = new CultureInfo("en-US",false).NumberFormat;
			numberFormat.NumberDecimalSeparator = ".";

			float value=-1;
			// Looks two levels below the root drawing element, checking the children of its
			// children by name, and stops at the first match. A match whose value attribute is 1.5
			// returns 1.5 whatever the current culture, since parsing uses en-US with a '.'
			// separator; with no match the result stays -1.
			XmlNodeList xnl=paramXmlDoc["drawing"].ChildNodes;
			for(int i=0;i<xnl.Count && value==-1;i++)
			{
				for(int j=0;j<xnl[i].ChildNodes.Count && value==-1;j++)
				{
					if(xnl[i].ChildNodes[j].Name==paramString)
						value=float.Parse(xnl[i].ChildNodes[j].Attributes["value"].Value, numberFormat);
				}
			}
			return value;
		}
		#endregion Xml LVProj Parsing
		#region Text methods
		protected void MoveText(string aLogoName, float aXDecal, float aYDecal)
		{
			LVMultiText myLogoText = (LVMultiText)GetObject(aLogoName);
			if(myLogoText == null)
				return;

			// Text placed by a rectangle moves its rectangle and keeps its size; otherwise its
			// point moves. An offset of (5, -3) turns a point at (10, 20) into (15, 17).
			if(myLogoText.IsRectangleF)
				myLogoText.RectangleF = new RectangleF(new PointF(myLogoText.RectangleF.X + aXDecal, myLogoText.RectangleF.Y + aYDecal), new SizeF(myLogoText.RectangleF.Width, myLogoText.RectangleF.Height));
			else
				myLogoText.Location = new PointF(myLogoText.PointF.X + aXDecal, myLogoText.PointF.Y + aYDecal);
		}
		#endregion Text methods
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.DockPadding.All = 2;
			this.Name = "LVSimpleDrawingDocument";
			this.Text = "Drawing Document";
		}
		#region OnTranslate
		public override void OnTranslate(object sender, System.EventArgs e)
		{
			// GetLayer returns null past the last layer, which ends this loop.
			for(int i = 0; mSchemasDisplayPanel.GetLayer(i) != null; i++)
			{
				System.Collections.IEnumerator myEnum;
				myEnum = mSchemasDisplayPanel.GetLayer(i).GetEnumerator(); 
				myEnum.Reset();
				while (myEnum.MoveNext())
				{
					// The full type name is compared as a string, so only objects of exactly
					// LVMultiText are retranslated, not subclasses.
					if(((LVVectorObject) myEnum.Current).GetType().ToString() == "RaltaLia.Drawing.LVMultiText" == true)
						if( ((LVMultiText) myEnum.Current).DoTranslation == true)
							((LVMultiText) myEnum.Current).Text = LVLanguage.GetText(((LVMultiText) myEnum.Current).TranslationId, this.GetType().Assembly, mRessourcesFile).Replace("\\P","\n");
				}
			}
			// Repaints so the new texts show.
			this.Refresh();
		}
		#endregion 
	}
}
