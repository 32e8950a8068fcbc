// Stand-in for Microsoft.WindowsAPICodePack.Dialogs (Windows API Code Pack, Shell): the Windows shell's
// common file dialogs can't be had here, so CommonOpenFileDialog shows WinForms' FolderBrowserDialog
// (IsFolderPicker) or OpenFileDialog. AllowNonFileSystemItems, AddToMostRecentlyUsedList and
// ShowPlacesList have no WinForms counterpart: they are kept as set and change nothing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    /// <summary>
    /// Shows a WinForms FolderBrowserDialog or OpenFileDialog in place of the shell's common
    /// dialog, and keeps the chosen paths for FileName and FileNames.
    /// </summary>
    public enum CommonFileDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2,
    }

    public class CommonFileDialogFilter
    {
        private readonly string displayName;
        private readonly List<string> extensions;

        /// <summary>extensionList: "*.csv", "csv" or several separated by ',' or ';'.</summary>
        public CommonFileDialogFilter(string rawDisplayName, string extensionList)
        {
            displayName = rawDisplayName;
            extensions = extensionList.Split(',', ';').Select(e => e.Trim().TrimStart('*').TrimStart('.')).Where(e => e.Length > 0).ToList();
        }

        /// <summary>As a WinForms filter entry: "CSV (*.csv)|*.csv".</summary>
        internal string ToWinFormsFilter()
        {
            string patterns = string.Join(";", extensions.Select(e => "*." + e));
            return $"{displayName} ({patterns})|{patterns}";
        }
    }

    public class CommonFileDialogFilterCollection : Collection<CommonFileDialogFilter>
    {
    }

    public class CommonOpenFileDialog : IDisposable
    {
        private readonly string title;
        private string[] fileNames = new string[0];

        public CommonOpenFileDialog(string name)
        {
            title = name;
        }

        public bool IsFolderPicker { get; set; }
        public bool Multiselect { get; set; }
        public string InitialDirectory { get; set; }
        public bool AllowNonFileSystemItems { get; set; }
        public bool AddToMostRecentlyUsedList { get; set; } = true;
        public bool ShowPlacesList { get; set; } = true;
        public CommonFileDialogFilterCollection Filters { get; } = new CommonFileDialogFilterCollection();

        /// <summary>The chosen folder or (first) file.</summary>
        public string FileName
        {
            get
            {
                if (fileNames.Length == 0) throw new InvalidOperationException("ファイルが選択されていません。");
                return fileNames[0];
            }
        }

        public IEnumerable<string> FileNames => fileNames;

        public CommonFileDialogResult ShowDialog(IntPtr ownerWindowHandle)
        {
            // A handle that is not a WinForms control gives a null owner here, so the dialog opens
            // unowned, unlike the Code Pack, which uses the window handle itself as owner.
            IWin32Window owner = ownerWindowHandle == IntPtr.Zero ? null : Control.FromHandle(ownerWindowHandle);
            if (IsFolderPicker)
            {
                using (var dialog = new FolderBrowserDialog { Description = title, SelectedPath = InitialDirectory ?? "" })
                {
                    if (Show(dialog, owner) != DialogResult.OK) return CommonFileDialogResult.Cancel;
                    fileNames = new[] { dialog.SelectedPath };
                }
            }
            else
            {
                using (var dialog = new OpenFileDialog { Title = title, InitialDirectory = InitialDirectory ?? "", Multiselect = Multiselect })
                {
                    dialog.Filter = string.Join("|", Filters.Select(f => f.ToWinFormsFilter()));
                    if (Show(dialog, owner) != DialogResult.OK) return CommonFileDialogResult.Cancel;
                    fileNames = dialog.FileNames;
                }
            }
            return CommonFileDialogResult.Ok;
        }

        private static DialogResult Show(CommonDialog dialog, IWin32Window owner) => owner == null ? dialog.ShowDialog() : dialog.ShowDialog(owner);

        public void Dispose()
        {
        }
    }
}
