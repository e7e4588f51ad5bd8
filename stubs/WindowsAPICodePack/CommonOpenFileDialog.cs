// Stand-in for the Microsoft.WindowsAPICodePack.Dialogs members that Solnetro.ControlsKit's
// FileSelector calls (the Windows API Code Pack is not served here). It hands on to WPF's
// Microsoft.Win32.OpenFileDialog and Microsoft.Win32.OpenFolderDialog.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult { None, Ok, Cancel }

    public class CommonFileDialogFilter
    {
        public string DisplayName { get; set; }
        public bool ShowExtensions { get; set; } = true;
        public Collection<string> Extensions { get; } = new Collection<string>();

        /// <param name="extensionList">extensions separated by ',' or ';', with or without "*."</param>
        public CommonFileDialogFilter(string displayName, string extensionList)
        {
            DisplayName = displayName;
            foreach (string ext in extensionList.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                Extensions.Add(ext.Trim().TrimStart('*').TrimStart('.'));
        }

        /// <summary>The filter in the form of Microsoft.Win32.FileDialog.Filter.</summary>
        internal string ToFilterString()
        {
            string patterns = string.Join(";", Extensions.Select(e => "*." + e));
            return (ShowExtensions ? $"{DisplayName} ({patterns})" : DisplayName) + "|" + patterns;
        }
    }

    public class CommonOpenFileDialog : IDisposable
    {
        public bool IsFolderPicker { get; set; }
        public string InitialDirectory { get; set; }
        public bool Multiselect { get; set; }
        public string DefaultExtension { get; set; }
        public string Title { get; set; }
        public Collection<CommonFileDialogFilter> Filters { get; } = new Collection<CommonFileDialogFilter>();
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            bool? ok;
            if (IsFolderPicker)
            {
                var dlg = new Microsoft.Win32.OpenFolderDialog { InitialDirectory = InitialDirectory, Multiselect = Multiselect };
                if (Title != null) dlg.Title = Title;
                ok = dlg.ShowDialog();
                FileName = dlg.FolderName;
            }
            else
            {
                var dlg = new Microsoft.Win32.OpenFileDialog
                {
                    InitialDirectory = InitialDirectory,
                    Multiselect = Multiselect,
                    DefaultExt = DefaultExtension,
                    Filter = string.Join("|", Filters.Select(f => f.ToFilterString()))
                };
                if (Title != null) dlg.Title = Title;
                ok = dlg.ShowDialog();
                FileName = dlg.FileName;
            }
            return ok == true ? CommonFileDialogResult.Ok : CommonFileDialogResult.Cancel;
        }

        public void Dispose()
        {
        }
    }
}
