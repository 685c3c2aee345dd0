/*
 * A Windows Forms player that lists TV, radio and camera channels in three embedded browser panes
 * and plays the chosen one in a Windows Media Player control. After the form is shown, a
 * background thread fills the panes. It puts image paths into HTML templates read from resources,
 * parses an XML channel list, and turns each group into div/ul/li markup that keeps the stream
 * address in a Url attribute. When a pane's document finishes loading, its li elements get
 * double-click handlers that pass that address to the player through Invoke. A date stamp file
 * decides whether the centred ad panel is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using AxWMPLib;

namespace TV {
	public class tvM : System.Windows.Forms.Form {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Written by the double-click handlers just before they start a play thread, which then
		/// reads it.
		/// </summary>
		private string url=null;//播放地址

		/** <summary>
		 HTML初始化加载
		</summary>*/
		private static string path=null;
		private static string begin=null;//起始部分的HTML元素
		private static string list=null;//<select> 下拉列表的HTML元素 分组的信息+节目
		private static string part1=null;//替换select元素部分1 ;替换为part1+临时xml处理完毕的节目单信息+part2
		private static string part2=null;//替换select元素部分2
		private static string tj=null;//底部的广告信息

		private AxWMPLib.AxWindowsMediaPlayer Mplay;
		private System.Windows.Forms.MainMenu mMenu;
		private System.Windows.Forms.MenuItem file;
		private System.Windows.Forms.MenuItem exit;
		private System.Windows.Forms.MenuItem help;
		private System.Windows.Forms.WebBrowser TVlist;
		private System.Windows.Forms.StatusBar Bar;
		private System.Windows.Forms.Panel p1;
		private Glass.GlassButton TVb;
		private Glass.GlassButton NTb;
		private Glass.GlassButton LCb;
		private System.Windows.Forms.Panel p2;
		private System.Windows.Forms.Panel p3;
		private System.Windows.Forms.WebBrowser NTlist=null;
		private System.Windows.Forms.WebBrowser LClist=null;
		private System.Windows.Forms.HScrollBar hScrollBar1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.WebBrowser webBrowser1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Panel panel1;
		private Glass.GlassButton glassButton3;
		private Glass.GlassButton glassButton1;

		/// <summary>
		/// Parallel arrays: DealWith replaces placeholders[i] with path+images[i], so both must
		/// have the same length.
		/// </summary>
		string[] placeholders=null;//需转义的部分
		string[] images=null;//待转义的部分 图片资料

		/// <summary>
		/// Compared by reference, so only a double-click on a different element starts new
		/// playback.
		/// </summary>
		private System.Windows.Forms.HtmlElement playing=null;//节目单元素

		System.Xml.XmlNodeList groups=null;
		System.Xml.XmlDocument xd=null;//节目单XML解析操作

		/// <summary>
		/// The static template fields are set here, before Shown fires, so load finds them filled.
		/// </summary>
		public tvM() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			path=Application.StartupPath.Replace("\\","/")+"/Img/";
			begin=Data.Res.Begin;
			list=Data.Res.list;
			part1=Data.Res.part1;
			part2=Data.Res.part2;
			tj=Data.Res.TJ;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && components!=null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent() {
			this.components=new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources=new System.ComponentModel.ComponentResourceManager(typeof(tvM));
			this.mMenu=new System.Windows.Forms.MainMenu(this.components);
			this.file=new System.Windows.Forms.MenuItem();
			this.menuItem4=new System.Windows.Forms.MenuItem();
			this.menuItem5=new System.Windows.Forms.MenuItem();
			this.exit=new System.Windows.Forms.MenuItem();
			this.help=new System.Windows.Forms.MenuItem();
			this.menuItem1=new System.Windows.Forms.MenuItem();
			this.menuItem3=new System.Windows.Forms.MenuItem();
			this.menuItem2=new System.Windows.Forms.MenuItem();
			this.TVlist=new System.Windows.Forms.WebBrowser();
			this.Bar=new System.Windows.Forms.StatusBar();
			this.p1=new System.Windows.Forms.Panel();
			this.TVb=new Glass.GlassButton();
			this.NTb=new Glass.GlassButton();
			this.LCb=new Glass.GlassButton();
			this.p2=new System.Windows.Forms.Panel();
			this.NTlist=new System.Windows.Forms.WebBrowser();
			this.p3=new System.Windows.Forms.Panel();
			this.LClist=new System.Windows.Forms.WebBrowser();
			this.hScrollBar1=new System.Windows.Forms.HScrollBar();
			this.label1=new System.Windows.Forms.Label();
			this.label2=new System.Windows.Forms.Label();
			this.label3=new System.Windows.Forms.Label();
			this.Mplay=new AxWMPLib.AxWindowsMediaPlayer();
			this.webBrowser1=new System.Windows.Forms.WebBrowser();
			this.label4=new System.Windows.Forms.Label();
			this.panel1=new System.Windows.Forms.Panel();
			this.glassButton3=new Glass.GlassButton();
			this.glassButton1=new Glass.GlassButton();
			this.p1.SuspendLayout();
			this.p2.SuspendLayout();
			this.p3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Mplay)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			//
			// mMenu
			//
			this.mMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.file,
				this.help});
			//
			// file
			//
			this.file.Index=0;
			this.file.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItem4,
				this.menuItem5,
				this.exit});
			this.file.Text="文件(&F)";
			//
			// menuItem4
			//
			this.menuItem4.Index=0;
			this.menuItem4.Text="网站(&S)";
			this.menuItem4.Click+=new System.EventHandler(this.menuItem4_Click);
			//
			// menuItem5
			//
			this.menuItem5.Index=1;
			this.menuItem5.Text="-";
			//
			// exit
			//
			this.exit.Index=2;
			this.exit.Text="退出(&E)";
			this.exit.Click+=new System.EventHandler(this.exit_Click);
			//
			// help
			//
			this.help.Index=1;
			this.help.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItem1,
				this.menuItem3,
				this.menuItem2});
			this.help.Text="帮助(&H)";
			//
			// menuItem1
			//
			this.menuItem1.Index=0;
			this.menuItem1.Text="检查更新(&U)";
			this.menuItem1.Click+=new System.EventHandler(this.menuItem1_Click);
			//
			// menuItem3
			//
			this.menuItem3.Index=1;
			this.menuItem3.Text="-";
			//
			// menuItem2
			//
			this.menuItem2.Index=2;
			this.menuItem2.Text="关于(&A)";
			this.menuItem2.Click+=new System.EventHandler(this.menuItem2_Click);
			//
			// TVlist
			//
			this.TVlist.Dock=System.Windows.Forms.DockStyle.Fill;
			this.TVlist.IsWebBrowserContextMenuEnabled=false;
			this.TVlist.Location=new System.Drawing.Point(0,0);
			this.TVlist.MinimumSize=new System.Drawing.Size(20,20);
			this.TVlist.Name="TVlist";
			this.TVlist.Size=new System.Drawing.Size(158,331);
			this.TVlist.TabIndex=2;
			//
			// Bar
			//
			this.Bar.Location=new System.Drawing.Point(0,351);
			this.Bar.Name="Bar";
			this.Bar.Size=new System.Drawing.Size(684,22);
			this.Bar.TabIndex=3;
			//
			// p1
			//
			this.p1.Anchor=System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Right;
			this.p1.Controls.Add(this.TVlist);
			this.p1.Location=new System.Drawing.Point(526,19);
			this.p1.Name="p1";
			this.p1.Size=new System.Drawing.Size(158,331);
			this.p1.TabIndex=6;
			//
			// TVb
			//
			this.TVb.Anchor=System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Right;
			this.TVb.Enabled=false;
			this.TVb.InnerBorderColor=System.Drawing.Color.Transparent;
			this.TVb.Location=new System.Drawing.Point(526,-1);
			this.TVb.Name="TVb";
			this.TVb.OuterBorderColor=System.Drawing.Color.Transparent;
			this.TVb.ShineColor=System.Drawing.Color.Black;
			this.TVb.Size=new System.Drawing.Size(54,26);
			this.TVb.TabIndex=0;
			this.TVb.Text="电视";
			this.TVb.Click+=new System.EventHandler(this.TVb_Click);
			//
			// NTb
			//
			this.NTb.Anchor=System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Right;
			this.NTb.InnerBorderColor=System.Drawing.Color.Transparent;
			this.NTb.Location=new System.Drawing.Point(578,-1);
			this.NTb.Name="NTb";
			this.NTb.OuterBorderColor=System.Drawing.Color.Transparent;
			this.NTb.ShineColor=System.Drawing.Color.Black;
			this.NTb.Size=new System.Drawing.Size(54,26);
			this.NTb.TabIndex=4;
			this.NTb.Text="广播";
			this.NTb.Click+=new System.EventHandler(this.NTb_Click);
			//
			// LCb
			//
			this.LCb.Anchor=System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Right;
			this.LCb.InnerBorderColor=System.Drawing.Color.Transparent;
			this.LCb.Location=new System.Drawing.Point(630,-1);
			this.LCb.Name="LCb";
			this.LCb.OuterBorderColor=System.Drawing.Color.Transparent;
			this.LCb.ShineColor=System.Drawing.Color.Black;
			this.LCb.Size=new System.Drawing.Size(54,26);
			this.LCb.TabIndex=5;
			this.LCb.Text="摄像头";
			this.LCb.Click+=new System.EventHandler(this.LCb_Click);
			//
			// p2
			//
			this.p2.Anchor=System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Right;
			this.p2.Controls.Add(this.NTlist);
			this.p2.Location=new System.Drawing.Point(526,19);
			this.p2.Name="p2";
			this.p2.Size=new System.Drawing.Size(158,331);
			this.p2.TabIndex=7;
			this.p2.Visible=false;
			//
			// NTlist
			//
			this.NTlist.Dock=System.Windows.Forms.DockStyle.Fill;
			this.NTlist.IsWebBrowserContextMenuEnabled=false;
			this.NTlist.Location=new System.Drawing.Point(0,0);
			this.NTlist.MinimumSize=new System.Drawing.Size(20,20);
			this.NTlist.Name="NTlist";
			this.NTlist.Size=new System.Drawing.Size(158,331);
			this.NTlist.TabIndex=0;
			//
			// p3
			//
			this.p3.Anchor=System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Right;
			this.p3.Controls.Add(this.LClist);
			this.p3.Location=new System.Drawing.Point(526,19);
			this.p3.Name="p3";
			this.p3.Size=new System.Drawing.Size(158,331);
			this.p3.TabIndex=8;
			this.p3.Visible=false;
			//
			// LClist
			//
			this.LClist.Dock=System.Windows.Forms.DockStyle.Fill;
			this.LClist.IsWebBrowserContextMenuEnabled=false;
			this.LClist.Location=new System.Drawing.Point(0,0);
			this.LClist.MinimumSize=new System.Drawing.Size(20,20);
			this.LClist.Name="LClist";
			this.LClist.Size=new System.Drawing.Size(158,331);
			this.LClist.TabIndex=0;
			//
			// hScrollBar1
			//
			this.hScrollBar1.Anchor=System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Right;
			this.hScrollBar1.Location=new System.Drawing.Point(471,352);
			this.hScrollBar1.Maximum=109;
			this.hScrollBar1.Minimum=1;
			this.hScrollBar1.Name="hScrollBar1";
			this.hScrollBar1.Size=new System.Drawing.Size(171,20);
			this.hScrollBar1.SmallChange=10;
			this.hScrollBar1.TabIndex=9;
			this.hScrollBar1.Value=50;
			this.hScrollBar1.Scroll+=new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
			//
			// label1
			//
			this.label1.Anchor=System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Right;
			this.label1.AutoSize=true;
			this.label1.ForeColor=System.Drawing.Color.Silver;
			this.label1.Location=new System.Drawing.Point(644,356);
			this.label1.Name="label1";
			this.label1.Size=new System.Drawing.Size(23,12);
			this.label1.TabIndex=10;
			this.label1.Text="50%";
			//
			// label2
			//
			this.label2.Anchor=System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Left|System.Windows.Forms.AnchorStyles.Right;
			this.label2.ForeColor=System.Drawing.Color.Gray;
			this.label2.Location=new System.Drawing.Point(100,356);
			this.label2.Name="label2";
			this.label2.Size=new System.Drawing.Size(340,12);
			this.label2.TabIndex=13;
			this.label2.Text="欢迎访问小强网络电视 V2.22";
			//
			// label3
			//
			this.label3.Anchor=System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Right;
			this.label3.AutoSize=true;
			this.label3.ForeColor=System.Drawing.Color.Silver;
			this.label3.Location=new System.Drawing.Point(443,356);
			this.label3.Name="label3";
			this.label3.Size=new System.Drawing.Size(29,12);
			this.label3.TabIndex=17;
			this.label3.Text="音量";
			//
			// Mplay
			//
			this.Mplay.Anchor=System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Left|System.Windows.Forms.AnchorStyles.Right;
			this.Mplay.Enabled=true;
			this.Mplay.Location=new System.Drawing.Point(0,0);
			this.Mplay.Name="Mplay";
			this.Mplay.OcxState=((System.Windows.Forms.AxHost.State)(resources.GetObject("Mplay.OcxState")));
			this.Mplay.Size=new System.Drawing.Size(526,350);
			this.Mplay.TabIndex=1;
			this.Mplay.StatusChange+=new System.EventHandler(this.Mplay_StatusChange);
			//
			// webBrowser1
			//
			this.webBrowser1.Dock=System.Windows.Forms.DockStyle.Fill;
			this.webBrowser1.Location=new System.Drawing.Point(0,0);
			this.webBrowser1.MinimumSize=new System.Drawing.Size(20,20);
			this.webBrowser1.Name="webBrowser1";
			this.webBrowser1.ScrollBarsEnabled=false;
			this.webBrowser1.Size=new System.Drawing.Size(300,250);
			this.webBrowser1.TabIndex=18;
			this.webBrowser1.DocumentCompleted+=new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
			this.webBrowser1.NewWindow+=new System.ComponentModel.CancelEventHandler(this.webBrowser1_NewWindow);
			//
			// label4
			//
			this.label4.BackColor=System.Drawing.Color.White;
			this.label4.ForeColor=System.Drawing.Color.Red;
			this.label4.Location=new System.Drawing.Point(1,230);
			this.label4.Name="label4";
			this.label4.Size=new System.Drawing.Size(298,20);
			this.label4.TabIndex=19;
			this.label4.Text="点击一下广告,即可关闭本广告";
			this.label4.TextAlign=System.Drawing.ContentAlignment.MiddleCenter;
			//
			// panel1
			//
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.webBrowser1);
			this.panel1.Location=new System.Drawing.Point(102,37);
			this.panel1.Name="panel1";
			this.panel1.Size=new System.Drawing.Size(300,250);
			this.panel1.TabIndex=20;
			this.panel1.Visible=false;
			//
			// glassButton3
			//
			this.glassButton3.Anchor=System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Left;
			this.glassButton3.GlowColor=System.Drawing.Color.FromArgb(255,128,0);
			this.glassButton3.InnerBorderColor=System.Drawing.Color.DimGray;
			this.glassButton3.Location=new System.Drawing.Point(5,353);
			this.glassButton3.Name="glassButton3";
			this.glassButton3.OuterBorderColor=System.Drawing.Color.Transparent;
			this.glassButton3.Size=new System.Drawing.Size(42,19);
			this.glassButton3.TabIndex=21;
			this.glassButton3.Text="开始";
			this.glassButton3.Click+=new System.EventHandler(this.begin_Click);
			//
			// glassButton1
			//
			this.glassButton1.Anchor=System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Left;
			this.glassButton1.InnerBorderColor=System.Drawing.Color.DimGray;
			this.glassButton1.Location=new System.Drawing.Point(50,353);
			this.glassButton1.Name="glassButton1";
			this.glassButton1.OuterBorderColor=System.Drawing.Color.Transparent;
			this.glassButton1.Size=new System.Drawing.Size(42,19);
			this.glassButton1.TabIndex=22;
			this.glassButton1.Text="暂停";
			this.glassButton1.Click+=new System.EventHandler(this.end_Click);
			//
			// tvM
			//
			this.AutoScaleDimensions=new System.Drawing.SizeF(6F,12F);
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize=new System.Drawing.Size(684,373);
			this.Controls.Add(this.glassButton1);
			this.Controls.Add(this.glassButton3);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.hScrollBar1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.p3);
			this.Controls.Add(this.p2);
			this.Controls.Add(this.p1);
			this.Controls.Add(this.Bar);
			this.Controls.Add(this.Mplay);
			this.Controls.Add(this.TVb);
			this.Controls.Add(this.NTb);
			this.Controls.Add(this.LCb);
			this.Icon=((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu=this.mMenu;
			this.Name="tvM";
			this.StartPosition=System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text="小强网络电视 V2.22--小强网络社区(tvsite.example)";
			this.FormClosing+=new System.Windows.Forms.FormClosingEventHandler(this.tvM_FormClosing);
			this.Shown+=new System.EventHandler(this.tvM_Shown);
			this.SizeChanged+=new System.EventHandler(this.tvM_SizeChanged);
			this.p1.ResumeLayout(false);
			this.p2.ResumeLayout(false);
			this.p3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Mplay)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		//转义dwHTML
		private void tvM_Shown(object sender, System.EventArgs e) {
			// Loading runs off the UI thread, so every control update in load, DealWith and play
			// goes through Invoke.
			System.Threading.Thread t=new System.Threading.Thread(new System.Threading.ThreadStart(load));//新线程加载
			
			t.IsBackground=true;//设为后台线程
			
			t.Start();
		}

		/** <summary>
			加载INDEX处理顺序
		 </summary>*/
		private void load() {
			// If the stamp file is missing, it is created, the executable path is passed to
			// Help.ShowHelp, and Exit ends this process.
			if(System.IO.File.Exists(path+"Date.SQ")==false){
				System.IO.File.CreateText(path+"Date.SQ");
				MessageBox.Show("修复一个bug,点击确定重新运行");
				Help.ShowHelp(null, Application.ExecutablePath);
				Exit();
			}
			// Compares the stamp with today's short date string. ADclose writes today's date into
			// it, so after that the ad is skipped for the rest of the day.
			if(System.IO.File.ReadAllText(path+"Date.SQ")!=DateTime.Now.ToShortDateString()){
					Invoke(new MethodInvoker(delegate(){webBrowser1.Navigate("http://www.adserver.example/AD.html");panel1.Visible=true;}));
			}
			placeholders=new string[]{"#t1","#t2"};//需转义的部分
			images=new string[]{"t1.gif","t2.gif"};//待转义的部分 图片资料
			// i+1 runs through types 1 to 3, so the begin template with two image placeholders
			// fills all three panes before the channel lists are built.
			for(int i=0;i<3;i++){
				DealWith(placeholders,images,placeholders.Length,begin,i+1);
				System.Threading.Thread.Sleep(10);
			}
			xd=new System.Xml.XmlDocument();
			// With a null resolver, no external DTDs or entities are fetched while the list is
			// parsed.
			xd.XmlResolver=null;

			xd.LoadXml(list);

			placeholders=new string[]{"#t1","#t2","#t3","#t4","#t5"};//需转义的部分
			images=new string[]{"t1.gif","t2.gif","t3.gif","t4.gif","t5.gif"};//待转义的部分 图片资料
			// T, N and L pick the groups for each pane; only the camera pane gets tj placed after
			// its groups.
			listdata("T","",1);
			listdata("N","",2);
			listdata("L",tj,3);
		}
		/** <summary>
			转义HTML
		 </summary>*/
		private void DealWith(string[] name,string[] Rname,int len,string html,int type) {
			// Each occurrence is replaced, so "#t1" becomes path+"t1.gif" everywhere in the html.
			for(int i=0;i<len;i++){
				html=html.Replace(name[i],path+Rname[i]);
				System.Threading.Thread.Sleep(10);
			}
			// Types 1, 2 and 3 map to the TV, radio and camera panes; any other value leaves every
			// pane unchanged.
			switch(type) {
				case 1:
					Invoke(new MethodInvoker(delegate(){TVlist.DocumentText=html;}));
					break;
				case 2:
					Invoke(new MethodInvoker(delegate(){NTlist.DocumentText=html;}));
					break;
				case 3:
					Invoke(new MethodInvoker(delegate(){LClist.DocumentText=html;}));
					break;
			}
		}
		/** <summary>
			处理 select 节目单
		 </summary>*/
		private void listdata(string node,string mid,int type) {
			// Attribute order matters. A group's first attribute is its heading; for each entry,
			// attribute 0 is the text and attribute 1 the address. A group "News" with one entry
			// ("One","x") gives <div><img /><h5>News</h5><ul><li Url="x" >One</li></ul></div>.
			groups=xd.DocumentElement.GetElementsByTagName(node);
			System.Text.StringBuilder html=new System.Text.StringBuilder();
			for(int i=0;i<groups.Count;i++) {
				html.Append("<div><img /><h5>"+groups[i].Attributes[0].InnerText+"</h5><ul>");
				for(int j=0;j<groups[i].ChildNodes.Count;j++) {
					html.Append("<li Url=\""+groups[i].ChildNodes[j].Attributes[1].InnerText+"\" >"+groups[i].ChildNodes[j].Attributes[0].InnerText+"</li>");
					System.Threading.Thread.Sleep(10);
				}
				html.Append("</ul></div>");
				System.Threading.Thread.Sleep(10);
			}
			// The handler is attached before DealWith assigns DocumentText, so the load of the new
			// list is caught.
			if(type==1){
				TVlist.DocumentCompleted+=new WebBrowserDocumentCompletedEventHandler(TVlist_DocumentCompleted);
			}else if(type==2){
				NTlist.DocumentCompleted+=new WebBrowserDocumentCompletedEventHandler(NTlist_DocumentCompleted);
			}else{
				LClist.DocumentCompleted+=new WebBrowserDocumentCompletedEventHandler(LClist_DocumentCompleted);
			}
			DealWith(placeholders,images,placeholders.Length,part1+html.ToString()+mid+part2,type);
		}
		/// <summary>
		/// Radio entries share the TV play handler; only camera entries use camera_DoubleClick.
		/// </summary>
		private void NTlist_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e) {
			foreach(HtmlElement he in NTlist.Document.GetElementsByTagName("li"))
				he.DoubleClick+=new HtmlElementEventHandler(he_DoubleClick);
		}
		private void LClist_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e) {
			foreach(HtmlElement he in LClist.Document.GetElementsByTagName("li"))
				he.DoubleClick+=new HtmlElementEventHandler(camera_DoubleClick);
		}
		private void TVlist_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e) {
			foreach(HtmlElement he in TVlist.Document.GetElementsByTagName("li"))
				he.DoubleClick+=new HtmlElementEventHandler(he_DoubleClick);
		}
		private void he_DoubleClick(object sender,HtmlElementEventArgs e) {
			// playing remembers the last entry played, so double-clicking the same entry again does
			// not restart playback.
			if(playing!=(HtmlElement)sender) {
				// Reads back the Url attribute that listdata wrote onto each li.
				url=((HtmlElement)sender).GetAttribute("Url");
				System.Threading.Thread p=new System.Threading.Thread(new System.Threading.ThreadStart(play));//新线程加载
				p.IsBackground=true;//设为后台线程
				p.Start();
				playing=(HtmlElement)sender;
			}
		}
		/// <summary>
		/// 摄像头播放
		/// </summary>
		private void camera_DoubleClick(object sender, System.Windows.Forms.HtmlElementEventArgs e) {
			if(playing!=(HtmlElement)sender) {
				// For cameras, the Url attribute is only a user value, appended as the query value
				// of a fixed address.
				url="http://www.camstreams.com/asx.asp?user="+((HtmlElement)sender).GetAttribute("Url");
				System.Threading.Thread p=new System.Threading.Thread(new System.Threading.ThreadStart(play));//新线程加载
				p.IsBackground=true;//设为后台线程
				p.Start();
				playing=(HtmlElement)sender;
			}
		}
		/// <summary>
		/// Each tab handler leaves exactly one panel visible and disables that panel's own button.
		/// </summary>
		private void TVb_Click(object sender, System.EventArgs e) {
			LCb.Enabled=NTb.Enabled=p1.Visible=true;
			TVb.Enabled=p2.Visible=p3.Visible=false;//点击当前将按钮置否 下同
		}
		private void NTb_Click(object sender, System.EventArgs e) {
			LCb.Enabled=TVb.Enabled=p2.Visible=true;
			NTb.Enabled=p3.Visible=p1.Visible=false;
		}
		private void LCb_Click(object sender, System.EventArgs e) {
			NTb.Enabled=TVb.Enabled=p3.Visible=true;
			LCb.Enabled=p1.Visible=p2.Visible=false;
		}
		private void play() {//播放
			// The ActiveX player is changed only on the UI thread, so the worker thread marshals
			// the assignment.
			Invoke(new MethodInvoker(delegate(){Mplay.URL=url;}));
		}
		/// <summary>
		/// 视频播放状态变更
		/// </summary>
		private void Mplay_StatusChange(object sender, System.EventArgs e) {//播放器状态
			// Replaces the welcome text in label2 with the player's status text.
			label2.Text=Mplay.status;
		}
		/// <summary>
		/// 视频音量
		/// </summary>
		private void hScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e) {
			// The range is 1 to 109, and with the default LargeChange of 10 the highest Value a
			// user can reach is 109-10+1 = 100, so the percentage tops out at 100.
			Mplay.settings.volume=hScrollBar1.Value;
			label1.Text=hScrollBar1.Value.ToString()+"%";
		}
		/// <summary>
		/// 停止的处理
		/// </summary>
		private void end_Click(object sender, System.EventArgs e) {
			// The pause button calls stop, and begin_Click resumes with play.
			Mplay.Ctlcontrols.stop();
		}

		private void menuItem2_Click(object sender, System.EventArgs e) {
			MessageBox.Show("小强网络电视 V2.22","QQ：100000001");
		}

		private void menuItem4_Click(object sender, System.EventArgs e) {
			Help.ShowHelp(null,"http://www.tvsite.example");
		}

		private void menuItem1_Click(object sender, System.EventArgs e) {
			Help.ShowHelp(null,"http://www.tvsite.example/read.php?tid-1.html");
		}

		private void tvM_SizeChanged(object sender, System.EventArgs e) {
			// Centres the ad over the player. For a 526x350 player and a 300x250 panel:
			// Top=(350-250)/2=50, Left=(526-300)/2=113.
			panel1.Top=(Mplay.Height-panel1.Height)/2+Mplay.Top;//广告内容位置
			panel1.Left=(Mplay.Width-panel1.Width)/2+Mplay.Left;
		}

		private void webBrowser1_NewWindow(object sender, System.ComponentModel.CancelEventArgs e) {
			// A click in the ad opens a new window, and that event starts the closing sequence on
			// a background thread.
			System.Threading.Thread t=new System.Threading.Thread(new System.Threading.ThreadStart(ADclose));//新线程加载
			t.IsBackground=true;//设为后台线程
			t.Start();
		}
		/// <summary>
		/// 广告
		/// </summary>
		private void ADclose() {
			// The browser is disposed first; after 2.5 seconds the stamp is written and the panel
			// is hidden.
			Invoke(new MethodInvoker(delegate(){webBrowser1.Dispose();}));
			System.Threading.Thread.Sleep(2500);
			System.IO.File.WriteAllText(path+"Date.SQ",DateTime.Now.ToShortDateString());
			Invoke(new MethodInvoker(delegate(){panel1.Visible=false;}));
		}

		private void exit_Click(object sender, System.EventArgs e) {
			Exit();
		}
		private void tvM_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
			Exit();
		}
		private void Exit() {
			// Killing the process ends it at once, so both the menu exit and form closing skip the
			// normal shutdown.
			System.Diagnostics.Process.GetCurrentProcess().Kill();
		}

		private void webBrowser1_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e) {
			// A title without "yes" hides and disposes the ad. A title with "yes" but without
			// "2.22" prompts for an update. "yes 2.22" keeps the ad with no prompt.
			string t=webBrowser1.DocumentTitle;
			if(t.IndexOf("yes")==-1){
				panel1.Visible=false;
				webBrowser1.Dispose();
			}
			else if(t.IndexOf("2.22")==-1) {
				MessageBox.Show("发现更新","提醒");
				Help.ShowHelp(null,"http://www.tvsite.example/read.php?tid-1.html");
			}
		}

		private void begin_Click(object sender, System.EventArgs e) {
			Mplay.Ctlcontrols.play();
		}
	}
}
