/*
 * Wraps an LVInteractiveDisplayPanel in a document window that loads a vector drawing from XML,
 * either an embedded resource or a file path, turns it into graphic layers and hands them to the
 * panel. A subclass assigns mSchemasDisplayPanel and sets mXmlRessource or mXmlPath, then calls
 * InitializeControl, which also subscribes to the panel's history and mode events; ResetControl
 * later reloads the same source. View commands, hit tests and object lookups are forwarded to the
 * panel, printing scales a panel snapshot onto the page, and a language change rewrites
 * translatable multi-text objects.
 */
using System;
using System.Collections;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml;
using RaltaLia.Localization;

namespace RaltaLia.Windows.GuiComponents
{
	internal class LVDrawingDocument : LVDocument
	{
		/// <summary>
		/// The panel is never created here; a subclass must assign it before InitializeControl or
		/// any forwarding member runs.
		/// </summary>
		protected LVInteractiveDisplayPanel mSchemasDisplayPanel;
		protected XmlDocument mXml;
		protected string mXmlPath = "";
		/// <summary>
		/// When both are set the resource name wins over mXmlPath; with both empty, loading throws.
		/// </summary>
		protected string mXmlRessource = "";
		/// <summary>
		/// Mirrors the panel's view history, kept current by the PreviousViewsEmpty/NotEmpty
		/// handlers attached in InitializeControl.
		/// </summary>
		protected bool mbGotPreviousViews = false;
		/// <summary>
		/// Resource file name passed to LVLanguage.GetText when texts are retranslated.
		/// </summary>
		protected string mRessourcesFile;

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
		public static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);	

		public LVDrawingDocument()
		{
			InitializeComponent();
			// Subscribes to a static event, so Dispose must unsubscribe or the event keeps this
			// document reachable.
			LVLanguage.Translate += new EventHandler(OnTranslate);
		}

		protected override void Dispose( bool disposing )
		{
			LVLanguage.Translate -=new EventHandler(OnTranslate);
			base.Dispose( disposing );
		}

        private object mTag;

		public object Tag
		{
			get
			{
				return mTag;
			}
			set
			{
				mTag = value;
			}
		}

		public LVInteractiveDisplayPanel PanelControl
		{
			get
			{
				return mSchemasDisplayPanel;
			}
		}

		public virtual void AutoFitDrawing()
		{
			mSchemasDisplayPanel.FitToWindowSaveView();
		}

		/// <summary>
		/// A null argument, or the panel itself, falls back to the history-saving fit; any other
		/// object goes to the panel's FitToWindow overload.
		/// </summary>
		public virtual void AutoFitDrawing(object paramObject)
		{
			if (paramObject != null && !(paramObject is LVInteractiveDisplayPanel))
			{
				mSchemasDisplayPanel.FitToWindow(paramObject);
			}
			else
			{
				mSchemasDisplayPanel.FitToWindowSaveView();
			}

		}

		public virtual void AutoFitDrawingFirstTime()
		{
			mSchemasDisplayPanel.FitToWindow();
		}

		public void PanMode()
		{
			mSchemasDisplayPanel.Mode = LVInteractiveDisplayPanel.MouseMode.Pan;
		}

		public void ZoomMode()
		{
			mSchemasDisplayPanel.Mode = LVInteractiveDisplayPanel.MouseMode.Zoom;
		}

		public void ZoomWindowMode()
		{
			mSchemasDisplayPanel.Mode = LVInteractiveDisplayPanel.MouseMode.ZoomWindow;
		}

		public void SelectMode()
		{
			mSchemasDisplayPanel.Mode = LVInteractiveDisplayPanel.MouseMode.Select;
		}

		public void PreviousView()
		{
			mSchemasDisplayPanel.PreviousView();
		}

		public bool GotPreviousViews
		{
			get
			{
				return mbGotPreviousViews;
			}
		}

		/// <summary>
		/// Returns false when no object has that name; otherwise hit-tests x,y using the panel's
		/// client area, zoom and pan offset.
		/// </summary>
		public bool IsPointInObject(string aName, int x, int y)
		{
			RaltaLia.Drawing.LVVectorObject vobjectUnderPoint = GetObject(aName);
			if(vobjectUnderPoint == null) return false;
			return vobjectUnderPoint.IsPointOver(x, y, mSchemasDisplayPanel.ClientRectangle, mSchemasDisplayPanel.ZoomFactor, mSchemasDisplayPanel.CurrentX, mSchemasDisplayPanel.CurrentY, mSchemasDisplayPanel.GetGraphics());
		}

		public RaltaLia.Drawing.LVVectorObject GetObject(Type aType, int aId)
		{
			return mSchemasDisplayPanel.GetObject(aType,aId);
		}

		public RaltaLia.Drawing.LVVectorObject GetObject(string aName)
		{
			return mSchemasDisplayPanel.GetObject(aName);
		}

		/// <summary>
		/// Scales the document by screen size over parent client size before the snapshot, then by
		/// the reciprocal, refitting after each; e.g. a 1920x1080 screen with a 960x540 client
		/// gives 2 and 2, then 0.5 and 0.5. Drawing is suspended so the intermediate size is not
		/// shown.
		/// </summary>
		public void PrintDocument(PrintPageEventArgs e, Control parentForm)
		{
			SuspendDocumentDrawing();

			float xRatio = 0;
			float yRatio = 0;

			xRatio = (float)Screen.FromControl(this).Bounds.Width/(float)parentForm.ClientSize.Width;
			yRatio = (float)Screen.FromControl(this).Bounds.Height/(float)parentForm.ClientSize.Height;
						
			this.Scale(xRatio,yRatio);
			
			AutoFitDrawing();
					
			PrintDocument(e);

			this.Scale(1F/xRatio,1F/yRatio);
			
			AutoFitDrawing();

			ResumeDocumentDrawing();
		}

		public void PrintDocument(PrintPageEventArgs e)
		{
			Bitmap fullBmp = PanelControl.Print() as Bitmap;

			float imageRatio = (float)fullBmp.Width/(float)fullBmp.Height;

			float graphicsWidth = e.Graphics.VisibleClipBounds.Width;
			float graphicsHeight = e.Graphics.VisibleClipBounds.Height;

			float xOffset = 0;
			float yOffset = 0;

			// Keeps the bitmap's aspect ratio and centres it on the spare axis: a 2000x1000 bitmap
			// (ratio 2) on an 800x1000 area (0.8) takes this branch, giving height 400 and yOffset
			// (1000-400)/2 = 300.
			if (imageRatio  > graphicsWidth/graphicsHeight)
			{
				yOffset = (graphicsHeight-graphicsWidth/imageRatio)/2;
				graphicsHeight = graphicsWidth/imageRatio;
			}
			else
			{
				xOffset = (graphicsWidth-graphicsHeight*imageRatio)/2;
				graphicsWidth = graphicsHeight*imageRatio;
			}
			e.Graphics.DrawImage(fullBmp, xOffset, yOffset, graphicsWidth, graphicsHeight);

			PanelControl.Print();

		}


		public void SuspendDocumentDrawing()
		{
			// Must be paired with ResumeDocumentDrawing, which sends the same message with wParam
			// true and then Refresh.
			SendMessage(this.Handle, 0x000B, false, 0);
		}

		public void ResumeDocumentDrawing()
		{
			SendMessage(this.Handle, 0x000B, true, 0);
			this.Refresh();
		}

		protected void SetDoTranslation(string aName, bool aDoTranslation)
		{
			// A missing name is ignored, but an object of another type makes the cast throw.
			RaltaLia.Drawing.LVMultiText lVMultiText = (RaltaLia.Drawing.LVMultiText)mSchemasDisplayPanel.GetObject(aName);
			if (lVMultiText != null)
			{
				lVMultiText.DoTranslation = aDoTranslation;
			}
		}

		protected void SetDoTranslation(int aId, bool aDoTranslation)
		{
			RaltaLia.Drawing.LVMultiText lVMultiText = (RaltaLia.Drawing.LVMultiText)mSchemasDisplayPanel.GetObject(typeof(RaltaLia.Drawing.LVMultiText), aId);
			if (lVMultiText != null)
			{
				lVMultiText.DoTranslation = aDoTranslation;
			}
		}

		protected virtual void InitializeControl()
		{
			ArrayList vLayers = new ArrayList();
			mXml = new XmlDocument();

            float previousZoomFactor = 0;

			if(mXmlRessource != "")
			{
				Stream sr = null; 
                sr = this.GetType().Assembly.GetManifestResourceStream(mXmlRessource);
				mXml.Load(sr);
			}
			else if(mXmlPath != "")
			{
				mXml.Load(mXmlPath);
			} 
			else throw new Exception("Xml Diagram file not found !");

            // -1 when the drawing has no zoomFactor element; the value is passed on to XmlExport.
            previousZoomFactor = FindInXml(mXml, "zoomFactor");
			
			mSchemasDisplayPanel.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
			mSchemasDisplayPanel.BackColor = System.Drawing.Color.White;
			mSchemasDisplayPanel.Parent = this;
			// Keeps a 5-pixel margin: a 640x480 client gives location (5,5) and size 630x470, and
			// the anchors hold it on resize.
			Point newLocation = new System.Drawing.Point (this.ClientRectangle.Location.X + 5, this.ClientRectangle.Location.Y + 5);
			Size newSize = new Size(ClientSize.Width-10, ClientSize.Height-10);
			mSchemasDisplayPanel.Location = newLocation;
			mSchemasDisplayPanel.Size = newSize;

			vLayers = new ArrayList();
			vLayers = RaltaLia.Drawing.LVXml2LVVectorObject.XmlExport(mXml, previousZoomFactor);
			for(int i=0;i<vLayers.Count;i++)
			{
				mSchemasDisplayPanel.AddLayer((RaltaLia.Drawing.LVGraphicLayer)vLayers[i]);
			}
			mSchemasDisplayPanel.PreviousViewsEmpty +=new EventHandler(mSchemasDisplayPanel_PreviousViewsEmpty);
			mSchemasDisplayPanel.PreviousViewsNotEmpty +=new EventHandler(mSchemasDisplayPanel_PreviousViewsNotEmpty);
			mSchemasDisplayPanel.ViewModeChanged += new ViewModeChangedEventHandler(OnViewModeChanged);
			mSchemasDisplayPanel.Show();
		}

		protected virtual void ResetControl()
		{
			ArrayList vLayers = new ArrayList();
			mXml = new XmlDocument();
			float previousZoomFactor = 0;

			if (mXmlRessource != "")
			{
				Stream sr = null;
				sr = this.GetType().Assembly.GetManifestResourceStream(mXmlRessource);
				mXml.Load(sr);
			}
			else if (mXmlPath != "")
			{
				mXml.Load(mXmlPath);
			}
			else throw new Exception("Xml Diagram file not found !");
				
			previousZoomFactor = FindInXml(mXml, "zoomFactor");
			mSchemasDisplayPanel.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
			mSchemasDisplayPanel.BackColor = System.Drawing.Color.White;
			mSchemasDisplayPanel.Parent = this;
			Point newLocation = new System.Drawing.Point (this.ClientRectangle.Location.X + 5, this.ClientRectangle.Location.Y + 5);
			Size newSize = new Size(ClientSize.Width-10, ClientSize.Height-10);
			mSchemasDisplayPanel.Location = newLocation;
			mSchemasDisplayPanel.Size = newSize;

			vLayers = new ArrayList();
			vLayers = RaltaLia.Drawing.LVXml2LVVectorObject.XmlExport(mXml, previousZoomFactor);
			// Old layers are removed so the drawing is not duplicated; event handlers are not
			// attached again because InitializeControl already did.
			mSchemasDisplayPanel.RemoveAllLayers();
			for (int i=0;i<vLayers.Count;i++)
			{
				mSchemasDisplayPanel.AddLayer((RaltaLia.Drawing.LVGraphicLayer)vLayers[i]);
			}
			mSchemasDisplayPanel.Show();
		}
		/// <summary>
		/// Searches only the children of the root "drawing" element's children and returns the
		/// "value" attribute of the first element named paramString, or -1 if none; "." is forced
		/// as separator so "1.5" parses as 1.5 in any culture.
		/// </summary>
		protected float FindInXml(XmlDocument paramXmlDoc,string paramString)
		{
			System.Globalization.NumberFormatInfo floatInfo = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
			floatInfo.NumberDecimalSeparator = ".";
			float returnValue = -1;
			XmlNodeList drawingXnl = paramXmlDoc["drawing"].ChildNodes;
			for(int i = 0;i < drawingXnl.Count && returnValue == -1;i++)
				for(int j = 0;j < drawingXnl[i].ChildNodes.Count && returnValue == -1;j++)
				{
					if(drawingXnl[i].ChildNodes[j].Name == paramString)
					{						
						returnValue = float.Parse(drawingXnl[i].ChildNodes[j].Attributes["value"].Value, floatInfo);
					}
				}
			return returnValue;
		}

		/// <summary>
		/// Moves the rectangle when the text has one, otherwise its anchor point; unknown names are
		/// ignored.
		/// </summary>
		protected void MoveText(string aLogoName, float aXDecal, float aYDecal)
		{
			RaltaLia.Drawing.LVMultiText vObj = (RaltaLia.Drawing.LVMultiText) GetObject(aLogoName);
			if (vObj == null) return;
			if (vObj.IsRectangleF)
				vObj.RectangleF = new RectangleF(new PointF(vObj.RectangleF.X + aXDecal, vObj.RectangleF.Y + aYDecal), new SizeF(vObj.RectangleF.Width, vObj.RectangleF.Height));			
			else vObj.Location = new PointF(vObj.PointF.X + aXDecal, vObj.PointF.Y + aYDecal);
		}

		/// <summary>
		/// Empty hook for subclasses, wired to the panel's ViewModeChanged event.
		/// </summary>
		protected virtual void OnViewModeChanged(object sender, LVInteractiveDisplayPanel.MouseMode mM)
		{
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.DockPadding.All = 2;
			this.Name = "LVDrawingDocument";
			this.Text = "Drawing Document";
		}
		#endregion

		private void mSchemasDisplayPanel_PreviousViewsEmpty(object sender, EventArgs e)
		{
			mbGotPreviousViews = false;
		}

		private void mSchemasDisplayPanel_PreviousViewsNotEmpty(object sender, EventArgs e)
		{
			mbGotPreviousViews = true;
		}

        /// <summary>
        /// Walks layers by index until GetLayer returns null; only objects whose runtime type is
        /// exactly LVMultiText with DoTranslation set are retranslated, so derived types are
        /// skipped, and "\\P" in the text becomes a line break.
        /// </summary>
        public override void OnTranslate(object sender, EventArgs e)
        {
            int i = 0;
            while (mSchemasDisplayPanel.GetLayer(i) != null)
            {
                IEnumerator myIt = mSchemasDisplayPanel.GetLayer(i).GetEnumerator();
                myIt.Reset();

                while (myIt.MoveNext())
                    if (((RaltaLia.Drawing.LVVectorObject)myIt.Current).GetType().ToString() == "RaltaLia.Drawing.LVMultiText" && ((RaltaLia.Drawing.LVMultiText)myIt.Current).DoTranslation)
                        ((RaltaLia.Drawing.LVMultiText)myIt.Current).Text = LVLanguage.GetText(((RaltaLia.Drawing.LVMultiText)myIt.Current).TranslationId, this.GetType().Assembly, mRessourcesFile).Replace("\\P", "\n");
                i++;
            }

            this.Refresh();
            base.OnTranslate(sender, e);
        }

    }
}
