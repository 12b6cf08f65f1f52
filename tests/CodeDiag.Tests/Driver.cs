/*
 * Runs a real MainDialog from tests without its UI by reading its private fields, reading and
 * writing its unmanaged pointer fields, and invoking its private handlers. Browse replays the
 * sequence the folder browse handler follows: it frees the old parse and search state, nulls the
 * pointers, builds new parser objects, and parses synchronously between the start and end
 * callbacks. Folder writes the sample trees into fresh temporary directories. Explorer_Run puts a
 * fake explorer first on PATH. Parallel test runs are disabled because the tests share
 * process-wide state such as PATH and Application.OpenForms.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Windows.Forms;
using CodeDiag;
using Histograms;
using QD;
using QDNative;
using Xunit;
using static QDNative.FileParserType;
using static QDNative.Native;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CodeDiag.Tests
{
    /// <summary>
    /// Drives a real MainDialog through its own handlers, and makes folders of source files.
    /// </summary>
    static unsafe class Driver
    {
        /// <summary>
        /// Only non-public instance members are found, so a public or static member yields null
        /// from GetField or GetMethod, and the next call on it throws.
        /// </summary>
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>
        /// The caller owns the shown form and disposes it with using.
        /// </summary>
        public static MainDialog Open()
        {
            var form = new MainDialog();
            form.Show();
            return form;
        }

        public static T Control<T>(Form aForm, string aName)
        {
            // A wrong T throws InvalidCastException.
            return (T)aForm.GetType().GetField(aName, Private).GetValue(aForm);
        }
        // Mono's FieldInfo takes and gives no pointers, so pointer fields are read and written
        // through emitted field loads and stores.
        public static void* Pointer_Get(MainDialog aForm, string aName)
        {
            // The emitted method always takes a second argument, even for a load, so IntPtr.Zero
            // is passed and ignored.
            return (void*)(IntPtr)Field_Access(aName, false).Invoke(null, new object[] { aForm, IntPtr.Zero });
        }
        static void Pointer_Set(MainDialog aForm, string aName, void* aValue)
        {
            Field_Access(aName, true).Invoke(null, new object[] { aForm, (IntPtr)aValue });
        }
        /// <summary>
        /// A new DynamicMethod is built on each call; the MainDialog owner and skipVisibility true
        /// let it reach private fields.
        /// </summary>
        static DynamicMethod Field_Access(string aName, bool aStore)
        {
            var method = new DynamicMethod(aName, typeof(IntPtr), new[] { typeof(MainDialog), typeof(IntPtr) }, typeof(MainDialog), true);
            var il = method.GetILGenerator();
            var field = typeof(MainDialog).GetField(aName, Private);
            il.Emit(OpCodes.Ldarg_0);
            if (aStore)
            {
                il.Emit(OpCodes.Ldarg_1);
                il.Emit(OpCodes.Stfld, field);
                // After a store, the stored value is loaded again so that both shapes return an
                // IntPtr.
                il.Emit(OpCodes.Ldarg_1);
            }
            else il.Emit(OpCodes.Ldfld, field);
            il.Emit(OpCodes.Ret);
            return method;
        }
        public static void Call(MainDialog aForm, string aName)
        {
            var method = typeof(MainDialog).GetMethod(aName, Private);
            // Event handlers receive a null sender and EventArgs.Empty, and methods with no
            // parameters receive null arguments.
            method.Invoke(aForm, method.GetParameters().Length == 0 ? null : new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// The calls that mRootFolderBrowseBtn_Click makes once its folder dialog returns OK with
        /// aRoot, as it makes them.
        /// </summary>
        public static void Browse(MainDialog aForm, string aRoot)
        {
            // The old root string is freed before it is replaced, and the new one must be set
            // before the parse reads it.
            Utils.System_Free(Pointer_Get(aForm, "mRootFolder"));
            Pointer_Set(aForm, "mRootFolder", Utils.StringUni_StringWide_New(aRoot));
            Control<TextBox>(aForm, "mRootFolderBox").Text = aRoot;

            var fileparsers = (FileParser_List*)Pointer_Get(aForm, "mFileParsers");
            if (fileparsers != null) fileparsers->Release();
            Utils.Parse_Root_Delete((Data_Folder*)Pointer_Get(aForm, "mParse_Root"));
            Utils.Search_Root_Delete((SearchResult_Folder*)Pointer_Get(aForm, "mSearch_Root"));
            Utils.Search_Request_Delete((SearchRequest*)Pointer_Get(aForm, "mSearch_Request"));
            // The eight pointers are nulled after the deletes, so the update calls below see no
            // tree that has already been freed.
            foreach (var name in new[] { "mParse_Root", "mParse_Folder", "mParse_Select", "mParse_Histogram", "mSearch_Root", "mSearch_File", "mSearch_Folder", "mSearch_Request" })
                Pointer_Set(aForm, name, null);
            // The new parser list is fetched before the old folder parser is deleted and replaced.
            fileparsers = dll_fileparsers_get();
            Pointer_Set(aForm, "mFileParsers", fileparsers);
            dllFolderParser_delete((FolderParser*)Pointer_Get(aForm, "mFolderParser"));
            var folderparser = dllFolderParser_new();
            Pointer_Set(aForm, "mFolderParser", folderparser);
            Call(aForm, "Parse_Folder_Update");
            Call(aForm, "Parse_Counter_Update");
            Call(aForm, "Search_Result_Update");
            Control<ListBox>(aForm, "mFiles").Items.Clear();
            Control<TreeView>(aForm, "mInfo").Nodes.Clear();
            Control<Button>(aForm, "mSearch_Btn").Enabled = true;

            Call(aForm, "mParseStructure_Callback_Started");
            fileparsers->FileParserTable[_FileParser_SearchCounter].mType = FileParserType_Count;
            // The parse runs synchronously on the test thread, between the Started and Ended
            // callbacks, so the tree is complete when Browse returns.
            dllFolderParser_parse(folderparser, fileparsers, (sbyte*)Pointer_Get(aForm, "mRootFolder"));
            var root = folderparser->Root;
            Pointer_Set(aForm, "mParse_Root", root);
            // Only the first level of folders and files gets root as its parent here.
            for (var i = 0; i < root->mFolderNum; ++i) root->mFolders[i].mParent = root;
            for (var i = 0; i < root->mFileNum; ++i) root->mFiles[i].mParent = root;
            // The updates run a second time, now that mParse_Root points at the parsed tree.
            Call(aForm, "Parse_Folder_Update");
            Call(aForm, "Parse_Counter_Update");
            Call(aForm, "mParseStructure_Callback_Ended");
        }

        /// <summary>
        /// A new folder holding the files given as relative path, text, relative path, text...
        /// </summary>
        public static string Folder(params string[] aFiles)
        {
            // The GUID in N format gives each call its own directory under the temp path.
            var root = Path.Combine(Path.GetTempPath(), "codediag-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            // Arguments come in path and text pairs, so an odd count throws at aFiles[i + 1], and
            // no arguments give an empty folder.
            for (int i = 0; i < aFiles.Length; i += 2)
            {
                var path = Path.Combine(root, aFiles[i]);
                // This creates the intermediate directories for nested paths such as sub/deep/d.c.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, aFiles[i + 1]);
            }
            return root;
        }

        /// <summary>
        /// Puts first on PATH an explorer that writes the path it gets to a file, runs aAction
        /// and returns that path.
        /// </summary>
        public static string Explorer_Run(Action aAction)
        {
            var bin = Folder();
            var log = Path.Combine(bin, "log");
            var explorer = Path.Combine(bin, "explorer");
            // The script writes to log.tmp and then moves it, so the log appears only once the
            // whole path has been written.
            File.WriteAllText(explorer, "#!/bin/sh\nprintf '%s' \"$1\" > " + log + ".tmp && mv " + log + ".tmp " + log + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + explorer).WaitForExit();
            var path = Environment.GetEnvironmentVariable("PATH");
            // The folder goes first on the colon-separated PATH, so this explorer is found before
            // any other one.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                aAction();
                // Polling lasts at most 100 × 50 ms, or 5 s; if the log is still missing,
                // ReadAllText throws.
                for (int i = 0; i < 100 && !File.Exists(log); ++i) Thread.Sleep(50);
                return File.ReadAllText(log);
            }
            finally
            {
                // PATH is restored even when the action or the read throws.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        public static TreeNode Node(TreeNodeCollection aNodes, string aText)
        {
            // Single throws when no node or more than one node in this collection has the text;
            // child nodes are not searched.
            return aNodes.Cast<TreeNode>().Single(n => n.Text == aText);
        }
    }
}
