/*
 * A MenuItem that keeps a most-recently-used list of paths as child MenuItems. Each child carries
 * its path in CommandParameter and is bound to one shared routed command. Add, AddRange and Remove
 * edit Items, and Renumber then rebuilds every header as a position number plus the path shortened
 * to 64 characters. Clicking an entry executes the command, the binding set in the constructor
 * catches it on this item, and OpenMRU is raised with that entry's path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solnetro.ControlsKit
{
    /// <summary>
    /// Carries the path of the clicked entry to OpenMRU handlers.
    /// </summary>
    public class OpenMRUEventArgs : EventArgs
    {
        public string Path { get; private set; }
        
        public OpenMRUEventArgs(string path)
        {
            Path = path;
        }
    }

    public delegate void OpenMRUEventHandler(object sender, OpenMRUEventArgs e);

    public class MRUMenuItem : MenuItem
    {
        /// <summary>
        /// One command shared by every entry. Entries differ only by CommandParameter, which
        /// OnOpenMRU reads.
        /// </summary>
        private static readonly RoutedUICommand _cmdOpenMRU = new RoutedUICommand("", "OpenMRU", typeof(MRUMenuItem));

        public static readonly DependencyProperty MaxEntriesProperty;

        public event OpenMRUEventHandler OpenMRU;

        public int MaxEntries
        {
            get { return (int)GetValue(MaxEntriesProperty); }
            set { SetValue(MaxEntriesProperty, value); }
        }

        /// <summary>
        /// Builds a new list on each get, most recent first, so changes to that list do not touch
        /// the menu.
        /// </summary>
        public List<string> MRUEntries
        {
            get { return GetMRUEntries().ToList(); }
        }

        static MRUMenuItem()
        {
            MaxEntriesProperty = DependencyProperty.Register(nameof(MaxEntries),
                typeof(int),
                typeof(MRUMenuItem),
                new PropertyMetadata(4, null, OnCoerceMaxEntries));

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(MRUMenuItem),
                            new FrameworkPropertyMetadata(typeof(MRUMenuItem)));
        }

        /// <summary>
        /// The binding sits on this item, so commands executed by the child entries route up to it.
        /// CanExecute is always true, so the command never disables an entry.
        /// </summary>
        public MRUMenuItem()
        {
            CommandBindings.Add(new CommandBinding(_cmdOpenMRU, OnOpenMRU,
                (object o, CanExecuteRoutedEventArgs a) =>
                {
                    a.CanExecute = true;
                }));
        }

        /// <summary>
        /// Puts the path at the top, the most recent first. Once MaxEntries items exist, a new path
        /// pushes out the oldest one at the bottom.
        /// </summary>
        public void Add(string value)
        {
            // Matching ignores case, so C:\Data\A.txt and c:\data\a.txt count as one entry, and
            // the stored path keeps its first spelling.
            MenuItem mi = FindItem(value);
            if (mi != null)
            {
                if (Items.IndexOf(mi) != 0)
                {
                    Items.Remove(mi);
                    Items.Insert(0, mi);
                }
            }
            else
            {
                if (Items.Count >= MaxEntries)
                {
                    Items.RemoveAt(Items.Count - 1);
                }
                bool withToolTip = ShortenPath(value, 64, out _);
                mi = new MenuItem
                {
                    Command = _cmdOpenMRU,
                    CommandParameter = value
                };
                if (withToolTip)
                {
                    mi.ToolTip = value;
                }
                Items.Insert(0, mi);
            }
            Renumber();
        }

        /// <summary>
        /// Takes the paths most recent first, as MRUEntries gives them, so the first one ends at
        /// the top.
        /// </summary>
        public void AddRange(IEnumerable<string> values)
        {
            foreach (string s in values.Reverse())
            {
                Add(s);
            }
        }

        public void Clear()
        {
            Items.Clear();
        }

        /// <summary>
        /// Removes only the first case-insensitive match and returns at once, so the foreach over
        /// Items does not go on after the collection has changed.
        /// </summary>
        public void Remove (string value)
        {
            foreach (MenuItem mi in Items)
            {
                if (string.Compare(mi.CommandParameter as string, value, true) == 0)
                {
                    Items.Remove(mi);
                    Renumber();
                    return;
                }
            }
        }

        /// <summary>
        /// Numbers the headers from 1 in menu order.
        /// </summary>
        private void Renumber()
        {
            for (int i = 0; i < Items.Count; i++)
            {
                MenuItem mi = (MenuItem)Items[i];
                ShortenPath(mi.CommandParameter as string, 64, out string shortenedPath);
                mi.Header = $"{i + 1} {shortenedPath}";
            }
        }

        /// <summary>
        /// Values below 1 become 1 (0 or -3 both give 1), so the menu always keeps room for at
        /// least one entry.
        /// </summary>
        private static object OnCoerceMaxEntries(DependencyObject d, object baseValue)
        {
            return Math.Max(1, (int)baseValue);
        }

        private MenuItem FindItem(string path)
        {
            foreach (MenuItem mi in Items)
            {
                if (string.Compare(mi.CommandParameter as string, path, true) == 0)
                {
                    return mi;
                }
            }
            return null;
        }

        private IEnumerable<string> GetMRUEntries()
        {
            foreach (MenuItem mi in Items)
            {
                yield return mi.CommandParameter as string;
            }
        }

        private void OnOpenMRU(object sender, ExecutedRoutedEventArgs e)
        {
            OpenMRU?.Invoke(sender, new OpenMRUEventArgs((string)e.Parameter));
        }

        /// <summary>
        /// Replaces the leftmost directory segment, together with any '...\' left by an earlier
        /// pass, with '...\' until the path fits. With a limit of 20,
        /// C:\Users\abc\Documents\file.txt (31 chars) becomes C:\...\abc\Documents\file.txt, then
        /// C:\...\Documents\file.txt, then C:\...\file.txt (15), and the method returns true. If no
        /// segment is left to replace, the loop stops even if the path is still too long. The
        /// result tells Add whether to set the full path as a tooltip.
        /// </summary>
        private static bool ShortenPath(string path, int maxLength, out string shortenedPath)
        {
            bool added = false;
            shortenedPath = path;
            Regex rx = new Regex(@"(\.\.\.\\)?\w+\\");
            while (shortenedPath.Length > maxLength)
            {
                if (!rx.IsMatch(shortenedPath))
                {
                    break;
                }
                shortenedPath = rx.Replace(shortenedPath, @"...\", 1);
                added = true;
            }
            return added;
        }
    }
}
