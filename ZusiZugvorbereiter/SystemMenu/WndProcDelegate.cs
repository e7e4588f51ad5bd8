/*
 * Uses the WPF HwndSourceHook signature; the callee sets handled to mark the message as processed.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace ZusiZugvorbereiter.SystemMenu
{
    public delegate IntPtr WndProcDelegate(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled);
}
