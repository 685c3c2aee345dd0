// Stand-in for AxWMPLib.AxWindowsMediaPlayer, the Windows Media Player ActiveX control,
// which is not rebuilt here: it plays nothing. It keeps what is set on it, paints a black
// surface like an idle player, and its status follows URL, play() and stop(), raising
// StatusChange when it changes.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AxWMPLib {
	public class AxWindowsMediaPlayer : Control, ISupportInitialize {
		private string url="";
		private string state="";

		public AxWindowsMediaPlayer() {
			BackColor=Color.Black;
			settings=new PlayerSettings();
			Ctlcontrols=new PlayerControls(this);
		}

		public event EventHandler StatusChange;

		public AxHost.State OcxState { get; set; }
		public PlayerSettings settings { get; private set; }
		public PlayerControls Ctlcontrols { get; private set; }
		public string status { get { return state; } }

		public string URL {
			get { return url; }
			set { url=value; Ctlcontrols.play(); }
		}

		public void BeginInit() { }
		public void EndInit() { }

		internal void SetStatus(string text) {
			if(text==state) return;
			state=text;
			if(StatusChange!=null) StatusChange(this,EventArgs.Empty);
		}
	}

	public class PlayerSettings {
		public PlayerSettings() { volume=50; }
		public int volume { get; set; }
	}

	public class PlayerControls {
		private readonly AxWindowsMediaPlayer player;

		internal PlayerControls(AxWindowsMediaPlayer player) { this.player=player; }

		public void play() { player.SetStatus("正在播放: "+player.URL); }
		public void stop() { player.SetStatus("已停止"); }
	}
}
