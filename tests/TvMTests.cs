/*
 * Runs the real tvM window through its own buttons, scroll bar, player and ad panel, and checks
 * the results through named child controls and private fields read by reflection. Every
 * window-based test calls Open, which writes the date marker that decides whether the ad panel
 * shows, points the window at the test folder and waits for the channel list to load. Pump drives
 * the message loop so that the window's load thread and its posted UI updates can finish. The last
 * test starts the built program as a separate process instead.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using AxWMPLib;
using TV;
using Xunit;

// One class: the tests share the test folder and the Windows Forms thread, so they run one after another.
public class TvMTests {
	/// <summary>
	/// The process id keeps concurrent test runs out of each other's files.
	/// </summary>
	static readonly string Folder=Path.Combine(Path.GetTempPath(),"tv-tests-"+Process.GetCurrentProcess().Id);

	// Opens the real window with Img/Date.SQ holding dateText and pumps until its load thread has read the list.
	// The test host's StartupPath is the SDK's own folder, so the window's Img path is pointed at Folder,
	// and Windows Forms' cross-thread check is on, as under a debugger.
	static tvM Open(string dateText) {
		Directory.CreateDirectory(Path.Combine(Folder,"Img"));
		File.WriteAllText(Path.Combine(Folder,"Img","Date.SQ"),dateText);
		Control.CheckForIllegalCrossThreadCalls=true;
		tvM form=new tvM();
		// Set between construction and Show, so the loading that Show starts reads from Folder.
		typeof(tvM).GetField("path",BindingFlags.NonPublic|BindingFlags.Static).SetValue(null,Folder+"/Img/");
		form.Show();
		Pump(() => Field(form,"groups") is XmlNodeList nodes && nodes.Count>0 && nodes[0].Name=="L");
		// The predicate is always false, so this just runs queued messages for half a second.
		Pump(() => false,500);
		return form;
	}

	static object Field(tvM form,string name) {
		return typeof(tvM).GetField(name,BindingFlags.NonPublic|BindingFlags.Instance).GetValue(form);
	}

	/// <summary>
	/// Returns once done is true or the time runs out and never throws on timeout, so each caller
	/// asserts afterwards. Each pass sleeps 10 ms, so the default waits roughly 1000 passes at
	/// most.
	/// </summary>
	static void Pump(Func<bool> done,int milliseconds=10000) {
		Stopwatch watch=Stopwatch.StartNew();
		while(!done()&&watch.ElapsedMilliseconds<milliseconds) {
			Application.DoEvents();
			System.Threading.Thread.Sleep(10);
		}
	}

	static T Get<T>(tvM form,string name) where T : Control {
		// Looks only at the form's direct children. A control nested in a panel casts from null
		// and fails later at its first use.
		return (T)form.Controls[name];
	}

	[Fact]
	public void StartShowsTheTvPane() {
		using(tvM form=Open(DateTime.Now.ToShortDateString())) {
			Assert.True(Get<Panel>(form,"p1").Visible);
			Assert.False(Get<Button>(form,"TVb").Enabled);
			Assert.Equal("L",((XmlNodeList)Field(form,"groups"))[0].Name);
		}
	}

	[Fact]
	public void PaneButtonsShowTheirPaneAlone() {
		using(tvM form=Open(DateTime.Now.ToShortDateString())) {
			// The two arrays pair up by index: clicking buttons[i] should show only panes[i] and
			// disable only buttons[i].
			string[] buttons={"NTb","LCb","TVb"},panes={"p2","p3","p1"};
			for(int i=0;i<3;i++) {
				Get<Button>(form,buttons[i]).PerformClick();
				for(int j=0;j<3;j++) {
					Assert.Equal(i==j,Get<Panel>(form,panes[j]).Visible);
					Assert.Equal(i!=j,Get<Button>(form,buttons[j]).Enabled);
				}
			}
		}
	}

	[Fact]
	public void ChannelListHoldsTvRadioAndCameraGroups() {
		using(tvM form=Open(DateTime.Now.ToShortDateString())) {
			XmlDocument list=(XmlDocument)Field(form,"xd");
			foreach(string kind in new[]{"T","N","L"}) {
				XmlNodeList groups=list.DocumentElement.GetElementsByTagName(kind);
				Assert.NotEmpty(groups);
				foreach(XmlNode group in groups) {
					Assert.NotEmpty(group.Attributes[0].InnerText);
					Assert.NotEmpty(group.ChildNodes);
					foreach(XmlNode entry in group.ChildNodes) {
						Assert.NotEmpty(entry.Attributes[0].InnerText);
						Assert.NotEmpty(entry.Attributes[1].InnerText);
					}
				}
			}
		}
	}

	[Fact]
	public void StartAndPauseReachThePlayer() {
		using(tvM form=Open(DateTime.Now.ToShortDateString())) {
			AxWindowsMediaPlayer player=Get<AxWindowsMediaPlayer>(form,"Mplay");
			string before=player.status;
			Get<Button>(form,"glassButton3").PerformClick();
			Assert.NotEqual(before,player.status);
			Assert.Equal(player.status,Get<Label>(form,"label2").Text);
			before=player.status;
			Get<Button>(form,"glassButton1").PerformClick();
			Assert.NotEqual(before,player.status);
			Assert.Equal(player.status,Get<Label>(form,"label2").Text);
		}
	}

	[Fact]
	public void VolumeBarSetsThePlayerVolume() {
		using(tvM form=Open(DateTime.Now.ToShortDateString())) {
			HScrollBar bar=Get<HScrollBar>(form,"hScrollBar1");
			bar.Value=80;
			// Setting Value does not raise Scroll, so OnScroll is called directly to reach the
			// form's handler.
			typeof(ScrollBar).GetMethod("OnScroll",BindingFlags.NonPublic|BindingFlags.Instance)
				.Invoke(bar,new object[]{new ScrollEventArgs(ScrollEventType.ThumbPosition,80)});
			Assert.Equal(80,Get<AxWindowsMediaPlayer>(form,"Mplay").settings.volume);
			Assert.Equal("80%",Get<Label>(form,"label1").Text);
		}
	}

	[Fact]
	public void AdShowsOnceADay() {
		// Any date other than today makes the ad panel show on opening.
		using(tvM form=Open("2000-01-01")) {
			Panel panel=Get<Panel>(form,"panel1");
			Assert.True(panel.Visible);
			// A click on the ad opens a new window; the panel then closes and today is stored.
			typeof(WebBrowser).GetMethod("OnNewWindow",BindingFlags.NonPublic|BindingFlags.Instance)
				.Invoke(panel.Controls["webBrowser1"],new object[]{new System.ComponentModel.CancelEventArgs()});
			Pump(() => !panel.Visible,5000);
			Assert.False(panel.Visible);
			Assert.Equal(DateTime.Now.ToShortDateString(),File.ReadAllText(Path.Combine(Folder,"Img","Date.SQ")));
		}
		// With today's date already stored, a fresh window keeps the ad hidden.
		using(tvM form=Open(DateTime.Now.ToShortDateString()))
			Assert.False(Get<Panel>(form,"panel1").Visible);
	}

	[Fact]
	public void AdPanelStaysCentredOverThePlayer() {
		using(tvM form=Open(DateTime.Now.ToShortDateString())) {
			// Grows the window by 100 by 60 pixels so the layout code must re-centre the panel.
			form.Size=new System.Drawing.Size(form.Width+100,form.Height+60);
			Application.DoEvents();
			Control player=form.Controls["Mplay"],panel=form.Controls["panel1"];
			// Integer division: a player 401 wide at Left 10 with a panel 200 wide gives
			// (401-200)/2+10 = 110.
			Assert.Equal((player.Width-panel.Width)/2+player.Left,panel.Left);
			Assert.Equal((player.Height-panel.Height)/2+player.Top,panel.Top);
		}
	}

	[Fact]
	public void FirstRunWritesTheDateMarker() {
		string marker=Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"Img","Date.SQ");
		File.Delete(marker);
		// Runs the built TV.exe under mono with the marker deleted, so only the program's own
		// first start can create it. After at most 30 seconds the process is killed.
		ProcessStartInfo start=new ProcessStartInfo("mono","\""+Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"TV.exe")+"\"");
		start.UseShellExecute=false;
		using(Process program=Process.Start(start)) {
			Pump(() => File.Exists(marker),30000);
			if(!program.HasExited) program.Kill();
			Assert.True(File.Exists(marker));
		}
	}
}
