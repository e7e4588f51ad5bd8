using System;
using System.Windows;
using System.Windows.Interop;

namespace ZusiZugvorbereiter.SystemMenu
{
  public static class WindowExtensions
  {
    /// <summary>
    /// The window's Win32 handle; zero before the window has one.
    /// </summary>
    public static IntPtr GetHandle(this Window window) => new WindowInteropHelper(window).Handle;
  }
}
