/*
 * Holds one tab's display name, control name and control object, with nested enums naming the tab
 * categories and the items inside several of them.
 */
namespace GameCenter
{
	public class Tab
	{ //each tab name
		/// <summary>
		/// Only five of these categories have a matching item enum in this class.
		/// </summary>
		public enum Cate
		{  SystemInfo, Display, Audio, Keyboard, Mouse, EvbeNex, ServiceTuning, Network, HybridPower
		};

		public enum Display
		{  Brightness, TimeToSleep, ScreensaverTime
		};

		public enum Audio
		{  SpeakerVolumn, SpeakerMute, HeadsetVolumn, HeadsetMute, MicVolumn, MicMute
		};

		public enum Keyboard
		{  Shortcut1, Shortcut2, Shortcut3, Shortcut4, Shortcut5, Shortcut6, Shortcut7, Shortcut8
		};

		public enum Mouse
		{  PointSpeed, DoubleClickSpeed
		};

		public enum EvbeNex
		{  GameShortcut
		};



		public string TabName
		{ get; set; }

		public string ControlName
		{ get; set; }

		public object UserControl
		{ get; set; }



		/// <summary>
		/// Yields null if TabName was never set.
		/// </summary>
		public override string ToString()
		{
			return TabName;
		}
	}
}
