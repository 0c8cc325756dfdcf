using System.Windows.Forms;

namespace SeldeTro;

public partial class Main : Form
{
	/// <summary>
	/// Signature for the Win32 EnumWindows callback: return true to keep enumerating, false to stop
	/// early.
	/// </summary>
	private delegate bool EnumWindowsProc(nint hWnd, nint lParam);

	/// <summary>
	/// Mirrors the Win32 RECT layout; field order and int width must stay as is, since native code
	/// fills it by position.
	/// </summary>
	private struct RECT
	{
		public int Left;

		public int Top;

		public int Right;

		public int Bottom;
	}
}
