/*
 * Adds custom entries to a window's native system menu through attached properties. SetMenuEntries
 * stores the list and inserts each entry with InsertMenu by position, after a separator where
 * asked. The hook stored with SetWndProcHook is only kept here; the caller fetches it and adds it
 * to the window's HwndSource, where WM_SYSCOMMAND messages carry the entry IDs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace ZusiZugvorbereiter.SystemMenu
{
  /// <summary>
  /// Flags are combined with the insert flags; a Position above 0 also inserts a separator at index
  /// Position - 1.
  /// </summary>
  public struct SystemMenuEntry
  {
    public int Flags { get; set; }
    public int ID { get; set; }
    public string Header { get; set; }
    public int Position { get; set; }
  }
  public sealed partial class CustomSystemMenu
  {
    public const int MF_STRING = 0x0;
    public const int MF_SEPARATOR = 0x00000800;
    /// <summary>
    /// Makes InsertMenu read its position as a zero-based index instead of a command ID.
    /// </summary>
    public const int MF_BYPOSITION = 0x00000400;
    public const int WM_SYSCOMMAND = 0x112;

    public static DependencyProperty MenuEntriesProperty = DependencyProperty.RegisterAttached("MenuEntries", typeof(IEnumerable<SystemMenuEntry>), typeof(CustomSystemMenu));
    public static DependencyProperty WndProcHookProperty = DependencyProperty.RegisterAttached("WndProcHook", typeof(WndProcDelegate), typeof(CustomSystemMenu));

    public static IEnumerable<SystemMenuEntry> GetMenuEntries(DependencyObject d)
    {
      return ((IEnumerable<SystemMenuEntry>)d.GetValue(MenuEntriesProperty));
    }

    /// <summary>
    /// Needs the window handle, so d must already have a Window ancestor with a handle; each call
    /// inserts again, so a second call adds the entries twice.
    /// </summary>
    public static void SetMenuEntries(DependencyObject d, IEnumerable<SystemMenuEntry> value)
    {
      d.SetValue(MenuEntriesProperty, value);
      var hwnd = FindAncestor<Window>(d).GetHandle();
      var sys_menu = NativeMethods.GetSystemMenu(hwnd, false);

      // Items go to indexes 2, 4, 6 and so on. With About at Position 1 and Settings at 0, a
      // separator goes to index 0, About to 2 and Settings to 4.
      int pos = 1;
      foreach (var entry in value)
      {
        if (entry.Position > 0)
          NativeMethods.InsertMenu(sys_menu, entry.Position - 1, CustomSystemMenu.MF_SEPARATOR | CustomSystemMenu.MF_BYPOSITION, 0, string.Empty);

        NativeMethods.InsertMenu(sys_menu, pos + 1, entry.Flags | CustomSystemMenu.MF_STRING | CustomSystemMenu.MF_BYPOSITION, entry.ID, entry.Header);
        pos += 2;
      }
    }

    public static WndProcDelegate GetWndProcHook(DependencyObject d)
    {
      return ((WndProcDelegate)d.GetValue(WndProcHookProperty));
    }

    public static void SetWndProcHook(DependencyObject d, WndProcDelegate value)
    {
      d.SetValue(WndProcHookProperty, value);
    }

    /// <summary>
    /// The nearest ancestor of type T in the visual tree, d itself included.
    /// </summary>
    private static T FindAncestor<T>(DependencyObject d) where T : DependencyObject
    {
      // Returns null if no ancestor is a T.
      while (d != null && !(d is T))
        d = System.Windows.Media.VisualTreeHelper.GetParent(d);
      return (T)d;
    }

    #region Hilfsmethoden für Windows API
    private class NativeMethods
    {
      [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
      public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

      [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
      public static extern bool AppendMenu(IntPtr hMenu, int uFlags, int uIDNewItem, string lpNewItem);

      [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
      public static extern bool InsertMenu(IntPtr hMenu, int uPosition, int uFlags, int uIDNewItem, string lpNewItem);
    }
    #endregion
  }
}
