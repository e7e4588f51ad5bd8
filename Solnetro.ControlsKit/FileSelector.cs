/*
 * A WPF control that lets the user pick a file or a folder through a CommonOpenFileDialog and
 * exposes the result as bindable dependency properties. Setting IsDialogOpen to true runs
 * SelectFile. SelectFile builds the dialog from IsFolderPicker, InitialDirectory, DefaultExt,
 * Filter and Title, writes the chosen path to SelectedFullPath and then resets IsDialogOpen to
 * false. A change of SelectedFullPath feeds InitialDirectory (when UpdateInitialDirectory is
 * true), SelectedFile and the tooltip, and a change of SelectedFile raises SelectedFileChanged.
 * The _selectingFile flag stops a second dialog from opening while one is shown.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace Solnetro.ControlsKit
{
    public class FileSelector : Control
    {
        /// <summary>
        /// True only while SelectFile runs. OnIsDialogOpen checks it, so another true for
        /// IsDialogOpen during the modal dialog does not start a second dialog.
        /// </summary>
        private bool _selectingFile;

        public static readonly DependencyProperty CornerRadiusProperty;
        public static readonly DependencyProperty DefaultExtProperty;
        public static readonly DependencyProperty FilterProperty;
        public static readonly DependencyProperty InitialDirectoryProperty;
        public static readonly DependencyProperty IsDialogOpenProperty;
        public static readonly DependencyProperty IsFolderPickerProperty;
        public static readonly DependencyProperty SelectedFileProperty;
        public static readonly DependencyProperty SelectedFullPathProperty;
        public static readonly DependencyProperty TitleProperty;
        public static readonly DependencyProperty UpdateInitialDirectoryProperty;

        /// <summary>
        /// Raised from the SelectedFile change callback. Dependency property callbacks run only
        /// when the value differs, so picking a file with the same name in another folder changes
        /// SelectedFullPath but raises no event.
        /// </summary>
        public event EventHandler SelectedFileChanged;

        [System.ComponentModel.CategoryAttribute("Darstellung")]
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        [System.ComponentModel.CategoryAttribute("FileSelector")]
        public string DefaultExt
        {
            get { return (string)GetValue(DefaultExtProperty); }
            set { SetValue(DefaultExtProperty, value); }
        }

        [System.ComponentModel.CategoryAttribute("FileSelector")]
        public string Filter
        {
            get { return (string)GetValue(FilterProperty); }
            set { SetValue(FilterProperty, value); }
        }

        [System.ComponentModel.CategoryAttribute("FileSelector")]
        public string InitialDirectory
        {
            get { return (string)GetValue(InitialDirectoryProperty); }
            set { SetValue(InitialDirectoryProperty, value); }
        }

        /// <summary>
        /// Acts as a trigger: writing true opens the dialog. SelectFile sets it back to false when
        /// the dialog closes, whether by OK, by cancel or by an exception.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("FileSelector")]
        public bool IsDialogOpen
        {
            get { return (bool)GetValue(IsDialogOpenProperty); }
            set { SetValue(IsDialogOpenProperty, value); }
        }

        [System.ComponentModel.CategoryAttribute("FileSelector")]
        public bool IsFolderPicker
        {
            get { return (bool)GetValue(IsFolderPickerProperty); }
            set { SetValue(IsFolderPickerProperty, value); }
        }

        [System.ComponentModel.CategoryAttribute("FileSelector")]
        public string SelectedFile
        {
            get { return (string)GetValue(SelectedFileProperty); }
            set { SetValue(SelectedFileProperty, value); }
        }

        [System.ComponentModel.CategoryAttribute("FileSelector")]
        public string SelectedFullPath
        {
            get { return (string)GetValue(SelectedFullPathProperty); }
            set { SetValue(SelectedFullPathProperty, value); }
        }

        [System.ComponentModel.CategoryAttribute("FileSelector")]
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// When true (the default), each new SelectedFullPath moves InitialDirectory to that path's
        /// directory, so the next dialog starts where the last pick was made.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("FileSelector")]
        public bool UpdateInitialDirectory
        {
            get { return (bool)GetValue(UpdateInitialDirectoryProperty); }
            set { SetValue(UpdateInitialDirectoryProperty, value); }
        }

        /// <summary>
        /// Registers each dependency property with its default; Filter starts as a single entry
        /// with the pattern *.*. The DefaultStyleKey override makes WPF apply the style keyed by
        /// the FileSelector type, so the control's look comes from that style's template.
        /// </summary>
        static FileSelector()
        {
            CornerRadiusProperty = DependencyProperty.Register(nameof(CornerRadius),
                typeof(CornerRadius),
                typeof(FileSelector),
                new PropertyMetadata(new CornerRadius()));

            DefaultExtProperty = DependencyProperty.Register(nameof(DefaultExt),
                typeof(string),
                typeof(FileSelector),
                new PropertyMetadata(null));

            FilterProperty = DependencyProperty.Register(nameof(Filter),
                typeof(string),
                typeof(FileSelector),
                new PropertyMetadata("Alle Dateien|*.*"));

            InitialDirectoryProperty = DependencyProperty.Register(nameof(InitialDirectory),
                typeof(string),
                typeof(FileSelector),
                new PropertyMetadata(null));

            IsDialogOpenProperty = DependencyProperty.Register(nameof(IsDialogOpen),
                typeof(bool),
                typeof(FileSelector),
                new PropertyMetadata(false, OnIsDialogOpen));

            IsFolderPickerProperty = DependencyProperty.Register(nameof(IsFolderPicker),
                typeof(bool),
                typeof(FileSelector),
                new PropertyMetadata(false));

            SelectedFileProperty = DependencyProperty.Register(nameof(SelectedFile),
                typeof(string),
                typeof(FileSelector),
                new PropertyMetadata(null, OnSelectedFileChanged));

            SelectedFullPathProperty = DependencyProperty.Register(nameof(SelectedFullPath),
                typeof(string),
                typeof(FileSelector),
                new PropertyMetadata(null, OnSelectedFullPathChanged));

            TitleProperty = DependencyProperty.Register(nameof(Title),
                typeof(string),
                typeof(FileSelector),
                new PropertyMetadata(null));

            UpdateInitialDirectoryProperty = DependencyProperty.Register(nameof(UpdateInitialDirectory),
                typeof(bool),
                typeof(FileSelector),
                new PropertyMetadata(true));

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(FileSelector),
                            new FrameworkPropertyMetadata(typeof(FileSelector)));
        }

        private static void OnIsDialogOpen(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as FileSelector).OnIsDialogOpen((bool)e.NewValue);
        }

        private void OnIsDialogOpen(bool newValue)
        {
            // Only the change to true acts. The false written back in SelectFile's finally block
            // passes through here without effect.
            if (newValue && !_selectingFile)
            {
                SelectFile();
            }
        }

        private static void OnSelectedFullPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as FileSelector).OnSelectedFullPathChanged(e.NewValue as string);
        }

        /// <summary>
        /// Splits a new full path into its parts: for C:\Data\report.txt, Path.GetDirectoryName
        /// gives C:\Data and Path.GetFileName gives report.txt. For null both give null, which
        /// clears SelectedFile. Assigning SelectedFile runs its own callback, which raises
        /// SelectedFileChanged.
        /// </summary>
        private void OnSelectedFullPathChanged(string fullPath)
        {
            if (UpdateInitialDirectory)
            {
                InitialDirectory = Path.GetDirectoryName(fullPath);
            }
            SelectedFile = Path.GetFileName(fullPath);
            ToolTip = fullPath;
        }

        private static void OnSelectedFileChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as FileSelector).OnSelectedFileChanged();
        }

        private void OnSelectedFileChanged()
        {
            SelectedFileChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shows the dialog modally and copies the result. The flag is set first and reset together
        /// with IsDialogOpen in finally, so an exception inside the dialog code still leaves the
        /// control able to open again.
        /// </summary>
        private void SelectFile()
        {
            _selectingFile = true;
            try
            {
                using (CommonOpenFileDialog diaOpen = new CommonOpenFileDialog
                {
                    IsFolderPicker = IsFolderPicker
                })
                {
                    if (IsFolderPicker)
                    {
                        // Path.GetDirectoryName drops the last segment, so the dialog starts one
                        // level above InitialDirectory, e.g. C:\Data\Sub opens in C:\Data.
                        // Filters, default extension and multiselect are not applied in folder
                        // mode.
                        diaOpen.InitialDirectory = Path.GetDirectoryName(InitialDirectory);
                    }
                    else
                    {
                        diaOpen.InitialDirectory = InitialDirectory;
                        diaOpen.Multiselect = false;
                        diaOpen.DefaultExtension = DefaultExt;
                        // Filter uses the form name|pattern|name|pattern. Even indexes hold
                        // display names and the next odd index holds the pattern, so the loop
                        // steps by two.
                        if (!string.IsNullOrEmpty(Filter))
                        {
                            diaOpen.Filters.Clear();
                            var parts = Filter.Split('|');
                            for (int i = 0; i < parts.Length; i += 2)
                            {
                                var extensions = parts[i + 1];
                                // Strips a leading '*' and then a leading '.': '*.*' becomes '*'
                                // and '*.txt' becomes 'txt'.
                                if (extensions.StartsWith("*")) extensions = extensions.Substring(1);
                                if (extensions.StartsWith(".")) extensions = extensions.Substring(1);
                                // Inner dots are masked as '|' while the filter object is built.
                                // The loop below puts them back in each stored extension, so
                                // '*.tar.gz' goes in as 'tar|gz' and is kept as 'tar.gz'.
                                extensions = extensions.Replace('.', '|');
                                var filter = new CommonFileDialogFilter(parts[i], extensions)
                                {
                                    ShowExtensions = false
                                };
                                for (int j = 0; j < filter.Extensions.Count; j++)
                                {
                                    extensions = filter.Extensions[j];
                                    if (extensions.IndexOf('|') > -1)
                                    {
                                        filter.Extensions.RemoveAt(j);
                                        filter.Extensions.Insert(j, extensions.Replace('|', '.'));
                                    }
                                }
                                diaOpen.Filters.Add(filter);
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(Title))
                    {
                        diaOpen.Title = Title;
                    }
                    // Only OK writes SelectedFullPath; a cancel leaves the previous selection as
                    // it was.
                    if (diaOpen.ShowDialog() == CommonFileDialogResult.Ok)
                    {
                        SelectedFullPath = diaOpen.FileName;
                    }
                }
            }
            finally
            {
                _selectingFile = false;
                IsDialogOpen = false;
            }
        }
    }
}
