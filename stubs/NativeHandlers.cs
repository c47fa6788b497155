// Managed side of the native stand-ins in native/: the user32 calls (libuser32.so) and the
// console's plug-in proxy dproxy.dll (libdproxy.so). The stand-in Framework registers both when
// the host creates it; see README.md.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NativeStandIns
{
    /// <summary>
    /// Carries out the user32 calls on the Windows Forms control that owns the handle.
    /// </summary>
    public static class User32Handlers
    {
        const uint SWP_NOSIZE = 0x1;
        const uint SWP_NOMOVE = 0x2;
        const uint SWP_NOZORDER = 0x4;
        const uint SWP_SHOWWINDOW = 0x40;
        const uint SWP_HIDEWINDOW = 0x80;
        static readonly IntPtr HWND_BOTTOM = new IntPtr(1);

        delegate IntPtr SendMessageHandler(IntPtr hWnd, int nMsg, IntPtr wParam, IntPtr lParam);
        delegate int SetWindowPosHandler(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint uFlags);
        delegate int WindowHandler(IntPtr hWnd);

        [DllImport("user32")]
        static extern void RegisterUser32Handlers(SendMessageHandler pfnSendMessage, SetWindowPosHandler pfnSetWindowPos,
            WindowHandler pfnInvalidate, WindowHandler pfnUpdate);

        // The library keeps pointers to these, so they are kept alive here.
        static SendMessageHandler s_sendMessage;
        static SetWindowPosHandler s_setWindowPos;
        static WindowHandler s_invalidate;
        static WindowHandler s_update;

        public static void Register()
        {
            if (s_sendMessage != null)
            {
                return;
            }
            s_sendMessage = SendMessage;
            s_setWindowPos = SetWindowPos;
            s_invalidate = Invalidate;
            s_update = Update;
            RegisterUser32Handlers(s_sendMessage, s_setWindowPos, s_invalidate, s_update);
        }

        /// <summary>
        /// Delivers the message to the control's WndProc and returns its result.
        /// </summary>
        static IntPtr SendMessage(IntPtr hWnd, int nMsg, IntPtr wParam, IntPtr lParam)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null)
            {
                return IntPtr.Zero;
            }
            Message m = Message.Create(hWnd, nMsg, wParam, lParam);
            control.WindowTarget.OnMessage(ref m);
            return m.Result;
        }

        /// <summary>
        /// Applies position, size, z-order and visibility as the flags say.
        /// </summary>
        static int SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint uFlags)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null)
            {
                return 0;
            }
            if ((uFlags & SWP_NOSIZE) == 0)
            {
                control.Size = new Size(cx, cy);
            }
            if ((uFlags & SWP_NOMOVE) == 0)
            {
                control.Location = new Point(x, y);
            }
            if ((uFlags & SWP_NOZORDER) == 0)
            {
                if (hWndInsertAfter == HWND_BOTTOM)
                {
                    control.SendToBack();
                }
                else
                {
                    control.BringToFront();
                }
            }
            if ((uFlags & SWP_SHOWWINDOW) != 0)
            {
                control.Show();
            }
            if ((uFlags & SWP_HIDEWINDOW) != 0)
            {
                control.Hide();
            }
            return 1;
        }

        static int Invalidate(IntPtr hWnd)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null)
            {
                return 0;
            }
            control.Invalidate(true);
            return 1;
        }

        static int Update(IntPtr hWnd)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null)
            {
                return 0;
            }
            control.Update();
            return 1;
        }
    }//End of the User32Handlers class.

    /// <summary>
    /// Stands in for dproxy.dll: loads filter plug-in windows (subnodesui.dll's view) and answers
    /// for them.
    /// </summary>
    public static class DProxyHandlers
    {
        delegate IntPtr LoadToolHandler(IntPtr hParent, IntPtr hMessageTarget, IntPtr pLibrary, IntPtr pPluginID);
        delegate IntPtr SetToolParentHandler(IntPtr hParent, IntPtr hMessageTarget, IntPtr pLibrary);
        delegate IntPtr GetActionsHandler(int nActionsType, IntPtr pLibrary);

        [DllImport("dproxy.dll")]
        static extern void RegisterDProxyHandlers(LoadToolHandler pfnLoadTool, SetToolParentHandler pfnSetToolParent,
            GetActionsHandler pfnGetActions);

        static LoadToolHandler s_loadTool;
        static SetToolParentHandler s_setToolParent;
        static GetActionsHandler s_getActions;

        static List<FilterPluginWindow> s_listWindows = new List<FilterPluginWindow>();

        // The action list handed out last; it is freed on the next call.
        static IntPtr s_pActions = IntPtr.Zero;

        public static void Register()
        {
            if (s_loadTool != null)
            {
                return;
            }
            s_loadTool = LoadTool;
            s_setToolParent = SetToolParent;
            s_getActions = GetActions;
            RegisterDProxyHandlers(s_loadTool, s_setToolParent, s_getActions);
        }

        /// <summary>
        /// Creates a plug-in window, hidden, inside the parent and returns its handle.
        /// </summary>
        static IntPtr LoadTool(IntPtr hParent, IntPtr hMessageTarget, IntPtr pLibrary, IntPtr pPluginID)
        {
            FilterPluginWindow window = new FilterPluginWindow(Marshal.PtrToStringUni(pLibrary), hMessageTarget);
            window.Visible = false;
            Control.FromHandle(hParent).Controls.Add(window);
            s_listWindows.RemoveAll(w => w.IsDisposed);
            s_listWindows.Add(window);
            return window.Handle;
        }

        /// <summary>
        /// Puts the library's windows under the parent and sends their messages to the target.
        /// </summary>
        static IntPtr SetToolParent(IntPtr hParent, IntPtr hMessageTarget, IntPtr pLibrary)
        {
            string strLibrary = Marshal.PtrToStringUni(pLibrary);
            Control parent = Control.FromHandle(hParent);
            foreach (FilterPluginWindow window in s_listWindows)
            {
                if (window.Library == strLibrary && !window.IsDisposed)
                {
                    window.Parent = parent;
                    window.MessageTarget = hMessageTarget;
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Returns the plug-in's action list in the string encoding that the page reads.
        /// </summary>
        static IntPtr GetActions(int nActionsType, IntPtr pLibrary)
        {
            if (s_pActions != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(s_pActions);
            }
            s_pActions = Marshal.StringToHGlobalAuto(FilterPluginWindow.ActionsXml);
            return s_pActions;
        }
    }//End of the DProxyHandlers class.
}
