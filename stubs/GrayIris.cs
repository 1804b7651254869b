// Stand-in for the GrayIris tab control and flat combo box, which can't be had here. It holds
// only what the program calls and hands the real work to Windows Forms' TabControl, TabPage and
// ComboBox.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GrayIris.Utilities
{
	public class FlatComboBox : ComboBox
	{
	}
}

namespace GrayIris.Utilities.UI.Controls
{
	public enum YaScrollButtonStyle {Small};

	public class XlTabDrawer
	{
	}

	public class YaTabPage : TabPage
	{
	}

	public class YaTabControl : TabControl
	{
		public event EventHandler TabChanged;
		public XlTabDrawer TabDrawer;
		public Color ActiveColor;
		public YaScrollButtonStyle ScrollButtonStyle;

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if(TabChanged != null)
				TabChanged(this, e);
		}
	}
}
