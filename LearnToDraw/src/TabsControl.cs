/*
 * Builds a two-level tab strip from exercises.xml and keeps one TabData per exercise. Each
 * main_tab element becomes an outer page. Each child with a reference or text attribute becomes an
 * inner page. TabData holds an exercise's bitmaps, per-cell scores and visible zoom window, kept
 * both in pixels and as 0–1 fractions. LoadData calls LoadReference and then LoadDrawing, which
 * reads the saved drawing and scores from the user's folder under My Documents. LoadDrawing sizes
 * the drawing from refBitmap0, so the reference must be set first. TabsControl stores the selected
 * indices in mainTabId and tabId and raises OnClicked on selection changes once construction is
 * done.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Images;
using GrayIris.Utilities.UI.Controls;

namespace Learn_To_Draw
{
	public partial class TabData
	{
		/// <summary>
		/// LoadData only loads tabs of type Image, and only the Image constructors set up the grid
		/// and the scores array. Text tabs get just a text file and an optional illustration.
		/// </summary>
		public Type type;

		public string title;
		public bool notSaved;
		/// <summary>
		/// Zoom and Move do nothing until both refLoaded and drawLoaded are true.
		/// </summary>
		public bool refLoaded;
		/// <summary>
		/// LoadDrawing checks this flag, so a drawing already in memory is not read again from
		/// disk.
		/// </summary>
		public bool drawLoaded;

		/// <summary>
		/// The first image constructor sets this to 0. InitializeTabs passes 2 when a
		/// score_reference is given without a line_width.
		/// </summary>
		public int fixedLineWidth; //0 = false

		//bitmaps
		public System.Drawing.Bitmap refBitmap0; //reference
		public System.Drawing.Bitmap drawBitmap0; //drawing to show
		public System.Drawing.Bitmap illBitmap0; //illustration for text
		public System.Drawing.Bitmap scoreRefBitmap0; //reference for scoring
		public System.Drawing.Bitmap gridBitmap0; //for the grid
		/// <summary>
		/// gridx times gridy sets the length of scores, so a 5 by 5 grid gives 25 entries.
		/// </summary>
		public int gridx; //grid columns
		public int gridy; //grid rows
		/// <summary>
		/// Both constructors for image tabs start the cell at 1,1. ChangeCell replaces it.
		/// </summary>
		public int cellx; //grid column
		public int celly; //grid rows
		public float cellMargin; //percentage margin around reference from cell borders

		//scoring stuff
		public float score;
		public float[] scores;

		//some points regarding zoom and pan
		public Rectangle showArea; //pixels
		/// <summary>
		/// A fraction of the drawing's size, for example x = 100 on a 400 pixel wide drawing is
		/// 0.25.
		/// </summary>
		public RectangleF showAreaF; //uses float values from 0 to 1, top-left and bottom-right percentages
		public Rectangle referenceShowArea; //pixels
		public RectangleF referenceShowAreaF; //uses float values from 0 to 1, top-left and bottom-right percentages
		/// <summary>
		/// Zoom sets this to the visible width divided by the reference width, for example 100 /
		/// 400 = 0.25.
		/// </summary>
		public double scale; //reference scale to the showArea

		//file related stuff
		public string refFile;
		/// <summary>
		/// The constructor that takes no score reference scores against refFile itself.
		/// </summary>
		public string scoreRefFile;
		public string txtFile;

		public Size origDrawingSize; //original picture size
		private int formDesignerDrawingSize = 280;
		/// <summary>
		/// Zoom never makes the visible area smaller than this fraction of the drawing; 0.1 of a
		/// 400 pixel width is 40 pixels.
		/// </summary>
		public double minZoom = 0.1;

		//user data
		public User user;

		//constructors
		public TabData(int i, int j, string refFile, int gridx, int gridy)
		{
			type = Type.Image;
			this.gridx = gridx;
			this.gridy = gridy;
			cellx = 1;
			celly = 1;
			cellMargin = 0.1f;

			this.refFile = refFile;
			scoreRefFile = refFile;
			refLoaded = false;
			drawLoaded = false;
			scale = 1;

			//scores initializing
			scores = new float[gridx*gridy];
			for(int k = 0; k < scores.GetLength(0); k++)
				scores[k] = 0;
			notSaved = false;

			fixedLineWidth = 0; //false
		}

		/// <summary>
		/// Same setup as the first constructor, but with its own scoring reference file and line
		/// width.
		/// </summary>
		public TabData(int i, int j, string refFile, string scoreRefFile, int fixedLineWidth, int gridx, int gridy)
		{
			type = Type.Image;
			this.gridx = gridx;
			this.gridy = gridy;
			cellx = 1;
			celly = 1;
			cellMargin = 0.1f;

			this.refFile = refFile;
			this.scoreRefFile = scoreRefFile;
			refLoaded = false;
			drawLoaded = false;
			scale = 1;

			//scores initializing
			scores = new float[gridx*gridy];
			for(int k = 0; k < scores.GetLength(0); k++)
				scores[k] = 0;
			notSaved = false;

			this.fixedLineWidth = fixedLineWidth;
		}

		/// <summary>
		/// Sets only the type and the text file; grid, scores and bitmaps keep their default
		/// values.
		/// </summary>
		public TabData(int i, int j, string txtFile)
		{
			type = Type.Text;
			this.txtFile = txtFile;
		}

		public TabData(int i, int j, string txtFile, string illFile)
		{
			type = Type.Text;
			this.txtFile = txtFile;
			// The illustration is read as a resource next to the Images.Images type. If that fails
			// the error is swallowed and illBitmap0 stays null.
			try{
				illBitmap0 = new Bitmap(typeof(Images.Images), illFile);
			}catch{
			}
		}

		/// <summary>
		/// Stretches all of bmp into a new bitmap of width by height pixels and leaves bmp as it
		/// was; the caller owns the new bitmap.
		/// </summary>
		public System.Drawing.Bitmap Scale(System.Drawing.Bitmap bmp, int width, int height)
		{
			System.Drawing.Bitmap newBmp = new Bitmap(width, height);
			Graphics g = Graphics.FromImage(newBmp);
			g.DrawImage(bmp, new Rectangle(0, 0, newBmp.Width, newBmp.Height), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
			g.Dispose();

			return newBmp;
		}

		public int LoadDrawing(int i, int j, User user)
		{
			if(type == Type.Image && !drawLoaded)
			{
				this.user = user;

				string myFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
				string appDir = "Learn to Draw";

				// For outer tab 2 and inner tab 3 this is "2.3", so the files read are 2.3.jpeg
				// and 2.3.txt in My Documents\Learn to Draw\<user id>.
				string filename = i + "." + j;

				try{
					Bitmap tempBitmap = (Bitmap)Bitmap.FromFile(System.IO.Path.Combine(myFolder, appDir, user.GetId(), filename + ".jpeg"));
					// The saved image is drawn stretched onto a bitmap the size of the reference,
					// so the drawing always matches the reference's size. The temporary bitmap is
					// disposed so the file is released.
					drawBitmap0 = new Bitmap(refBitmap0.Width, refBitmap0.Height);
					Graphics g = Graphics.FromImage(drawBitmap0);
					g.DrawImage(tempBitmap, new Rectangle(0, 0, drawBitmap0.Width, drawBitmap0.Height), 0, 0, tempBitmap.Width, tempBitmap.Height, GraphicsUnit.Pixel);
					g.Dispose();
					tempBitmap.Dispose();
				}catch{
					// Any failure, such as a missing file, leaves a blank white drawing of the
					// reference's size.
					drawBitmap0 = new Bitmap(refBitmap0.Width, refBitmap0.Height);
					Graphics g = Graphics.FromImage(drawBitmap0);
					g.Clear(Color.White);
					g.Dispose();
				}
				// Scores are read only here, together with the first load of the drawing.
				LoadScores(i, j, user);
				drawLoaded = true;
			}

                        return 1;
		}

		public int LoadScores(int i, int j, User user)
		{
			string myFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
			string appDir = "Learn to Draw";

			string filename = i + "." + j;

			try
			{
				// The file holds one float per line, in the order of the scores array.
				using(System.IO.TextReader tr = new System.IO.StreamReader(System.IO.Path.Combine(myFolder, appDir, user.GetId(), filename + ".txt"))){
					for(int k = 0; k < scores.GetLength(0); k++){
						// If the file has fewer lines than cells, ReadLine returns null and
						// float.Parse throws. The catch then sets every score to 0.
						scores[k] = float.Parse(tr.ReadLine());
					}
				}
			}catch{
				for(int k = 0; k < scores.GetLength(0); k++)
					scores[k] = 0;
			}
			// Keeps score in step with the newly read scores.
			AverageScores();

			return 1;
		}

		public int LoadData(int i, int j, User user)
		{
			if(type == Type.Image){
				LoadReference(i, j);
				LoadDrawing(i, j, user);
			}
			return 1;
		}

		/// <summary>
		/// The new width is zoomFactor times the current visible width, and the height follows the
		/// drawing's aspect ratio. For a 200 pixel width, factor 0.5 and a 400 by 300 drawing, that
		/// gives 100 by 75. The window is then centred on x, y in drawing pixels and pushed back
		/// inside the drawing.
		/// </summary>
		public void Zoom(int i, int j, double zoomFactor, double x, double y)
		{
			if(refLoaded && drawLoaded){
				//convert all members to be in pixels instead of pieces of percentages
				int width = (int)(zoomFactor * showArea.Width);
				int height = (int)(zoomFactor * showArea.Width * drawBitmap0.Height / drawBitmap0.Width);

				//constraint zoom to not exceed image boundaries
				if(width >= drawBitmap0.Width || height >= drawBitmap0.Height){
					width = drawBitmap0.Width;
					height = drawBitmap0.Height;
				}
				//contraint zoom in to desired minimum
				if(width <= minZoom * drawBitmap0.Width || height <= minZoom * drawBitmap0.Height){
					width = (int)(minZoom * drawBitmap0.Width);
					height = (int)(minZoom * drawBitmap0.Height);
				}

				this.scale = (double)width / refBitmap0.Width;

				// For a width of 100 on a 400 pixel drawing: x = 10 gives -40, raised to 0; x =
				// 390 gives 340, lowered to 300.
				int nx = Math.Min(Math.Max((int)(x - 0.5*width), 0), drawBitmap0.Width - width);
				int ny = Math.Min(Math.Max((int)(y - 0.5*height), 0), drawBitmap0.Height - height);

				showArea.Size = new Size(width, height);
				showArea.Location = new Point(nx, ny);
				// The fractions are recomputed from the pixel values so both forms describe the
				// same area.
				showAreaF.Size = new SizeF((float)width/drawBitmap0.Width, (float)height/drawBitmap0.Height);
				showAreaF.Location = new PointF((float)nx/drawBitmap0.Width, (float)ny/drawBitmap0.Height);
			}
		}

		/// <summary>
		/// Pans by x, y pixels without changing the size. From x = 250 with width 100 on a 400
		/// pixel drawing, moving by +100 gives 350, which is clamped to 300.
		/// </summary>
		public void Move(int x, int y)
		{
			if(refLoaded && drawLoaded){
				int nx = Math.Min(Math.Max(0, showArea.Location.X + x), drawBitmap0.Width - showArea.Size.Width);
				int ny = Math.Min(Math.Max(0, showArea.Location.Y + y), drawBitmap0.Height - showArea.Size.Height);

				showArea.Location = new Point(nx, ny);
				showAreaF.Location = new PointF((float)nx/drawBitmap0.Width, (float)ny/drawBitmap0.Height);
			}
		}

		/// <summary>
		/// The new cell is stored before SetReferenceArea is called, so that call sees the new
		/// values.
		/// </summary>
		public void ChangeCell(int cellx, int celly)
		{
			this.cellx = cellx;
			this.celly = celly;
			SetReferenceArea();
		}

		/// <summary>
		/// Only the drawing is cleared, to white, and drawBitmap0 must already exist.
		/// </summary>
		public void ClearAll()
		{
			//bitmaps
			Graphics dg = Graphics.FromImage(drawBitmap0);
			dg.Clear(Color.White);
			dg.Dispose();
		}

		/// <summary>
		/// Returns the mean of all cell scores, rounded to two decimals and also stored in score.
		/// Scores 1 and 2 give 1.5, and a mean of 0.3333 gives 0.33.
		/// </summary>
		public float AverageScores()
		{
			score = 0;

			for(int k = 0; k < scores.GetLength(0); k++)
				score += scores[k];

			score /= scores.GetLength(0);

			score = (float)Math.Round(score, 2);

			return score;
		}

		//types
		public enum Type {Image, Text};
	}

	public class TabsControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Used when a sub tab element has no gridx or gridy attribute.
		/// </summary>
		public int gridxDefault = 5;
		public int gridyDefault = 5;

		/// <summary>
		/// Indexed as [outer][inner], in the same layout as tabPages and the page order.
		/// </summary>
		public TabData[][] tabs;
		public int mainTabId = 0;
		public int tabId = 0;

		/// <summary>
		/// Stays false while the tabs are being built, so TabChanged events raised then do not call
		/// clickedHandler.
		/// </summary>
		private bool clicksAllowed = false;

		//event managing
		public delegate void EventHandler();
		private EventHandler clickedHandler;

		/// <summary>
		/// Adding and removing handlers both lock on this control.
		/// </summary>
		public event EventHandler OnClicked {
			add {
				lock (this) {
					clickedHandler += value;
				}
			}
			remove {
				lock (this) {
					clickedHandler -= value;
				}
			}
		}

		//user controls
		private YaTabControl mainTabControl;
		private YaTabPage[] mainTabPages;
		private YaTabControl[] tabControls;
		private YaTabPage[][] tabPages;

		/// <summary>
		/// mainTabId must be a valid outer index because it also indexes tabControls.
		/// </summary>
		public void SelectTab(int mainTabId, int tabId)
		{
			mainTabControl.SelectedIndex = mainTabId;
			tabControls[mainTabId].SelectedIndex = tabId;
		}

		private System.ComponentModel.Container components = null;
        
		public TabsControl()
		{
			InitializeComponent();

			// clicksAllowed is set only after InitializeTabs, so selection events raised during
			// building reach no subscriber.
			InitializeTabs();

			clicksAllowed = true;
		}
        
		protected override void Dispose(bool disposing)
		{
			if(disposing)
				if(components != null)
					components.Dispose();

			base.Dispose(disposing);
		}

        
		private void InitializeComponent()
		{
			// 
			// TabsControl
			// 
			this.Name = "TabsControl";
			this.Size = new System.Drawing.Size(296, 368);
		}

        private void InitializeTabs()
        {
            // Empty defaults mean the building loops below run zero times if the file cannot be
            // read at all.
            int mtc = 0;
            int[] tc = new int[0];
            string[] mt = new string[0];

            mainTabId = 0;
            tabId = 0;

            tabs = new TabData[0][];
            //read from xml
            try
            {
                System.Xml.XmlTextReader tr = new System.Xml.XmlTextReader("exercises.xml");
                // With no resolver, the reader does not fetch external resources the XML refers
                // to.
                tr.XmlResolver = null;
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(tr);
                tr.Close();

                System.Xml.XmlElement root = doc.DocumentElement;

                // Selects main_tab elements at any depth, in document order.
                System.Xml.XmlNodeList mainNodes = root.SelectNodes("//main_tab"); //xmlPath pattern
                mtc = mainNodes.Count; //xmlNodeList doesn't support .Length
                tc = new int[mtc];
                mt = new string[mtc];
                tabs = new TabData[mtc][];

                int mainTabIndex = 0;
                foreach (System.Xml.XmlNode mainNode in mainNodes)
                {
                    // Only child elements with a reference or a text are sub tabs, so comments and
                    // other nodes get no page.
                    System.Xml.XmlNodeList subNodes = mainNode.SelectNodes("*[@reference or @text]");
                    tc[mainTabIndex] = subNodes.Count;
                    // The title attribute is required; if it is missing, .Value on null throws and
                    // the catch below handles it.
                    mt[mainTabIndex] = mainNode.Attributes["title"].Value;

                    int subTabId = 0;
                    tabs[mainTabIndex] = new TabData[subNodes.Count];
                    foreach (System.Xml.XmlNode subNode in subNodes)
                    {
                        // If a child has both attributes, reference wins and it becomes an image
                        // tab.
                        if (subNode.Attributes["reference"] != null)
                        {
                            //default
                            int setGridx = gridxDefault;
                            if (subNode.Attributes["gridx"] != null)
                                setGridx = Int32.Parse(subNode.Attributes["gridx"].Value);
                            int setGridy = gridyDefault;
                            if (subNode.Attributes["gridy"] != null)
                                setGridy = Int32.Parse(subNode.Attributes["gridy"].Value);

                            // Both score_reference and line_width use the full constructor. A
                            // score_reference alone gets line width 2. With neither, the tab
                            // scores against its own reference.
                            if (subNode.Attributes["score_reference"] != null && subNode.Attributes["line_width"] != null)
                                tabs[mainTabIndex][subTabId] = new TabData(mainTabIndex, subTabId, subNode.Attributes["reference"].Value, subNode.Attributes["score_reference"].Value, Int32.Parse(subNode.Attributes["line_width"].Value), setGridx, setGridy);
                            else if (subNode.Attributes["score_reference"] != null)
                                tabs[mainTabIndex][subTabId] = new TabData(mainTabIndex, subTabId, subNode.Attributes["reference"].Value, subNode.Attributes["score_reference"].Value, 2, setGridx, setGridy);
                            else
                                tabs[mainTabIndex][subTabId] = new TabData(mainTabIndex, subTabId, subNode.Attributes["reference"].Value, setGridx, setGridy);

                            if (subNode.Attributes["title"] != null)
                                tabs[mainTabIndex][subTabId].title = subNode.Attributes["title"].Value;
                        }
                        else if (subNode.Attributes["text"] != null)
                        {
                            if (subNode.Attributes["illustration"] != null)
                                tabs[mainTabIndex][subTabId] = new TabData(mainTabIndex, subTabId, subNode.Attributes["text"].Value, subNode.Attributes["illustration"].Value);
                            else
                                tabs[mainTabIndex][subTabId] = new TabData(mainTabIndex, subTabId, subNode.Attributes["text"].Value);

                            if (subNode.Attributes["title"] != null)
                                tabs[mainTabIndex][subTabId].title = subNode.Attributes["title"].Value;
                        }

                        // Every selected child fills a slot, so subTabId ends equal to the array
                        // length.
                        subTabId++;
                    }

                    mainTabIndex++;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                // Pages are built only for the main tabs read in full before the error.
                mtc = 0;
                // Counts the leading main tabs whose array exists and has no null slot. If the
                // error happens in the third main tab, mtc becomes 2 and tabs is cut to 2. If the
                // file is missing, tabs is still empty and mtc is 0. tc and mt already hold the
                // values for those kept tabs.
                while (mtc < tabs.Length && tabs[mtc] != null && Array.IndexOf(tabs[mtc], null) < 0)
                    mtc++;
                Array.Resize(ref tabs, mtc);
            }

            //initialize controls
            this.SuspendLayout();
            // All control arrays are sized by mtc, so they line up with tabs.
            mainTabPages = new YaTabPage[mtc];
            tabControls = new YaTabControl[mtc];
            tabPages = new YaTabPage[mtc][];
            for (int i = 0; i < mtc; i++)
            {
                tabPages[i] = new YaTabPage[tc[i]];
            }

            mainTabControl = new YaTabControl();
            mainTabControl.TabChanged += new System.EventHandler(mainTabControl_Click);
            mainTabControl.TabDrawer = new XlTabDrawer();
            // Layout is suspended on every control until all pages are added. It is resumed below,
            // innermost first.
            mainTabControl.SuspendLayout();
            mainTabControl.ActiveColor = Color.FromArgb(249, 223, 130);

            for (int i = 0; i < mtc; i++)
            {
                tabControls[i] = new YaTabControl();
                tabControls[i].TabChanged += new System.EventHandler(tabControl_Click);
                tabControls[i].ScrollButtonStyle = YaScrollButtonStyle.Small;
                tabControls[i].TabDrawer = new XlTabDrawer();
                tabControls[i].ActiveColor = Color.FromArgb(249, 223, 130);
                tabControls[i].SuspendLayout();

                mainTabPages[i] = new YaTabPage();
                mainTabPages[i].BackColor = Color.FromArgb(249, 223, 130);
                mainTabPages[i].SuspendLayout();
            }
            for (int i = 0; i < mtc; i++)
            {
                for (int k = 0; k < tc[i]; k++)
                {
                    tabPages[i][k] = new YaTabPage();
                    tabPages[i][k].BackColor = Color.FromArgb(249, 223, 130);
                    tabPages[i][k].SuspendLayout();
                }
            }

            //initialize control tabs
            for (int i = 0; i < mtc; i++)
            {
                this.mainTabControl.Controls.Add(mainTabPages[i]);
                mainTabPages[i].Name = mt[i];
                mainTabPages[i].TabIndex = i;
                mainTabPages[i].Text = mt[i];
                mainTabPages[i].Controls.Add(tabControls[i]);

                for (int k = 0; k < tc[i]; k++)
                {
                    this.tabControls[i].Controls.Add(tabPages[i][k]);
                    // Name is the 1-based position, and the visible text falls back to it when
                    // there is no title.
                    this.tabPages[i][k].Name = (k + 1).ToString();
                    this.tabPages[i][k].TabIndex = k;

                    if (this.tabs[i][k].title != null)
                        this.tabPages[i][k].Text = this.tabs[i][k].title;
                    else
                        this.tabPages[i][k].Text = (k + 1).ToString();
                }
            }

            //setup controls props
            this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTabControl.Location = this.Location;
            // Starts with the first outer and inner tabs selected.
            mainTabControl.SelectedIndex = 0;
            for (int i = 0; i < mtc; i++)
            {
                this.tabControls[i].Dock = System.Windows.Forms.DockStyle.Fill;
                tabControls[i].SelectedIndex = 0;
            }

            this.Controls.Add(mainTabControl);

            for (int i = 0; i < mtc; i++)
            {
                tabControls[i].ResumeLayout();
                mainTabPages[i].ResumeLayout();
            }
            for (int i = 0; i < mtc; i++)
            {
                for (int k = 0; k < tc[i]; k++)
                {
                    tabPages[i][k].ResumeLayout();
                }
            }
            // The outer control and this control are resumed last, after all their children.
            mainTabControl.ResumeLayout();
            this.ResumeLayout();
        }

		/// <summary>
		/// When the outer tab changes, the inner index is taken from the inner control of the newly
		/// selected outer tab.
		/// </summary>
		private void mainTabControl_Click(object sender, System.EventArgs e)
		{
			mainTabId = mainTabControl.SelectedIndex;
			// Clicks that arrive during construction only update the ids; clickedHandler is not
			// called until clicksAllowed is set.
			if(tabControls[mainTabId] != null)
				tabId = tabControls[mainTabId].SelectedIndex;
			else
				tabId = 0; //or -1, an index is not neccesary at this point

			// Subscribers are notified only after construction has finished.
			if(clicksAllowed)
				clickedHandler();
		}

		/// <summary>
		/// Reads the inner control of the current mainTabId, so mainTabId must already hold the
		/// outer tab that owns the sender.
		/// </summary>
		private void tabControl_Click(object sender, System.EventArgs e)
		{
			tabId = tabControls[mainTabId].SelectedIndex;

			if(clicksAllowed)
				clickedHandler();
		}
	}
}
