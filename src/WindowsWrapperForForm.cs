/*
 * Exposes a raw window handle through IWin32Window, the interface Windows Forms accepts for owner
 * windows.
 */
using Inventor;
using System;
using INMotion2011;

namespace INMotion2011Project
{
	public class WindowsWrapperForForm : System.Windows.Forms.IWin32Window
	{
		private IntPtr m_hwnd;

		public WindowsWrapperForForm(IntPtr handle)
		{
			
			m_hwnd = handle;
		}

        public IntPtr Handle
		{
			get {return m_hwnd;}
		}
	}

}
