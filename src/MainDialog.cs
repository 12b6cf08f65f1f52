/*
 * Drives a WinForms front end over a native code-analysis library: it parses a chosen root folder
 * into counter data and runs text searches over the same tree. Native objects are reached only
 * through raw pointers held in fields, so the UI handlers share that state. Initialize runs on
 * Load and Terminate runs from Dispose. The Browse handler rebuilds the parser objects and
 * reparses the root. Counter views (folder tree, file list, counter tree, histogram) and search
 * views (result tree, open buttons) are refreshed from those pointers after each parse, search or
 * selection change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using Histograms;
using QD;
using QDNative;
using static Histograms.Histogram;
using static QDNative.FileParserType;
using static QDNative.Native;
using static QDNative.SearchResult_Type;

namespace CodeDiag
{
    public partial class MainDialog : Form
    {
        /// <summary>
        /// Root of the parsed tree; it belongs to the folder parser's result and is freed through
        /// Utils.Parse_Root_Delete on Browse and in Terminate.
        /// </summary>
        unsafe Data_Folder*          mParse_Root;
        /// <summary>
        /// Folder whose subfolders and files are listed in mFiles; histogram lookups search its
        /// children.
        /// </summary>
        unsafe Data_Folder*          mParse_Folder;
        /// <summary>
        /// Node whose counters are shown in mInfo; null means a folder was picked in the tree but
        /// no list entry yet.
        /// </summary>
        unsafe Data_Node*            mParse_Select;
        /// <summary>
        /// Last histogram built for the display form; set to null whenever the counter tree is
        /// rebuilt.
        /// </summary>
        unsafe Counter_Histogram*    mParse_Histogram;

        /// <summary>
        /// Only builds the controls; native objects are created later, in Initialize from the Load
        /// event.
        /// </summary>
        public MainDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chooses the folder that "Open selected folder" opens. If a list entry is selected and
        /// has folder data, that folder is returned. If nothing is selected and the current folder
        /// has a parent, the parent is returned. Otherwise the current folder itself is returned.
        /// </summary>
        unsafe Data_Folder* mParse_Folder_Get()  
        {
            if (mParse_Select != null)
            {
                if (mParse_Select->mFolderData != null) 
                    return mParse_Select->mFolderData;
            }
            else
            {
                if (mParse_Folder->mParent != null)
                    return mParse_Folder->mParent;
            }
            return mParse_Folder;
        }

        /// <summary>
        /// Refills mFiles from mParse_Folder, subfolders first and then files.
        /// mFiles_SelectedIndexChanged depends on this order to map an index back to a node.
        /// </summary>
        private unsafe void Parse_File_Update()
        {
            // The choice is dropped first: Mono's Items.Clear raises no SelectedIndexChanged.
            mFiles.SelectedIndex = -1;
            mFiles.Items.Clear();
            // The open-folder button stays usable only while there is a current folder to open.
            mOpenFolderBtn.Enabled = mParse_Folder != null;
            if (mParse_Folder != null)
            {
                for (int i = 0; i < mParse_Folder->mFolderNum; ++i) mFiles.Items.Add(Module1.StringWideToString(mParse_Folder->mFolders[i].Name()));
                for (int i = 0; i < mParse_Folder->mFileNum; ++i) mFiles.Items.Add(Module1.StringWideToString(mParse_Folder->mFiles[i].Name()));
            }
        }

        /// <summary>
        /// The Started and Ended callbacks bracket the long native parse and search calls with a
        /// wait cursor.
        /// </summary>
        private void mParseStructure_Callback_Started()
        {
            Cursor.Current = Cursors.WaitCursor;
        }
        private void mParseStructure_Callback_Ended()
        {
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Rebuilds the counter tree for mParse_Select. Because the tree is cleared, no counter
        /// node is selected afterward. For that reason the histogram is dropped and Display is
        /// disabled until mInfo_AfterSelect runs again.
        /// </summary>
        private unsafe void Parse_Counter_Update()
        {
            mInfo.Nodes.Clear();
            Data_Node* node = mParse_Select;
            if (node != null)
            {
                var treenode = Module1.Parse_CounterNode_Create(&node->mCounterData, node->Name());
                treenode.Expand();
                mInfo.Nodes.Add(treenode);
            }
            mParse_Histogram = null;
            mCounters_DisplayBtn.Enabled = false;
        }
        /// <summary>
        /// Rebuilds the folder tree from mParse_Root and makes the root both the current folder and
        /// the selected node. It then refreshes the file list, so call it after mParse_Root
        /// changes.
        /// </summary>
        private unsafe void Parse_Folder_Update()
        {
            mFolders.Nodes.Clear();
            mOpenFolderBtn.Enabled = false;
            if (mParse_Root != null)
            {
                var treenode = Module1.Parse_FolderNode_Create(mParse_Root);
                treenode.Expand();
                mFolders.Nodes.Add(treenode);
                // The root is stored through a cast so that one pointer acts as both the current
                // folder and the selected node.
                mParse_Select = (Data_Node*)(mParse_Folder = mParse_Root);
            }
            Parse_File_Update();
        }

        /// <summary>
        /// Shows the tree rooted at mSearch_Root, or an empty tree when no search has run.
        /// </summary>
        private unsafe void Search_Result_Update()
        {
            mSearch_ResultTree.Nodes.Clear();
            if (mSearch_Root != null)
            {
                var treenode = Module1.Search_FolderNode_Create(mSearch_Root);
                treenode.Expand();
                mSearch_ResultTree.Nodes.Add(treenode);
            }
        }

        /// <summary>
        /// The native parser list and folder parser are created in Initialize and recreated on
        /// every Browse; mRootFolder is a native wide string freed with Utils.System_Free.
        /// </summary>
        unsafe FileParser_List*     mFileParsers;
        unsafe FolderParser*        mFolderParser;
        unsafe sbyte*               mRootFolder;
        unsafe SearchResult_Folder* mSearch_Root;
        unsafe SearchResult_Folder* mSearch_Folder;
        unsafe SearchResult_File*   mSearch_File;
        unsafe SearchRequest*       mSearch_Request;

        /// <summary>
        /// Registers the string conversion delegates with the native side and creates the parser
        /// objects. It loads a root folder from a config file and fills the search file-type list.
        /// </summary>
        unsafe void Initialize()
        {
            service_delegate_set(Module1.IntPtrToStringUni, Module1.IntPtrToStringUniFree);

            mFileParsers = dll_fileparsers_get();
            mFolderParser = dllFolderParser_new();

            // Visual Studio用
            var conffile = "../../../codediag.txt";

            mRootFolder = null;
            mRootFolderBox.Text = null;

            // Only the first line of the config file is used as the root, because of the break.
            // Any read failure is swallowed, which leaves the root unset.
            try
            {
                if (System.IO.File.Exists(conffile))
                {
                    var lines = System.IO.File.ReadAllLines(conffile);
                    for (int i = 0; i < lines.Length; ++i)
                    {
                        var line = lines[i];
                        mRootFolder = Utils.StringUni_StringWide_New(line);
                        mRootFolderBox.Text = line;

                        break;
                    }
                }
            }
            catch { }

            // Items are added in the native list's order, so a list index equals the file-type
            // index sent later in a search request.
            var filetypes = searchfiletype_list_get();

            for (int i = 0; i < filetypes->mNum; ++i)
            {
                var strz = filetypes->mArray[i].mFileExpand0;
                var str = new string((sbyte*)strz);

                var parser = dll_fileparsers_get_byexpand0(strz);

                mSearch_FileTypeList.Items.Add(str);

                // A file type is pre-checked when no parser exists for it or its parser has no
                // parse function.
                if (parser == null || parser->mFileParse == null)
                    mSearch_FileTypeList.SetItemCheckState(i, CheckState.Checked);
            }
        }
        /// <summary>
        /// Called from Dispose(true) before the base form is disposed. It frees the parser objects,
        /// the root string, the parse tree, the search results and the request, then all strings
        /// held by Module1.
        /// </summary>
        void Terminate()
        {
            unsafe
            {

                if (mFileParsers != null) { mFileParsers->Release(); mFileParsers = null; }
                dllFolderParser_delete(mFolderParser);
                Utils.System_Free(mRootFolder);

                Utils.Parse_Root_Delete(mParse_Root);
                Utils.Search_Root_Delete(mSearch_Root);
                Utils.Search_Request_Delete(mSearch_Request);
                Module1.IntPtrToStringUniFreeAll();
            }
        }

        /// <summary>
        /// Native setup happens here rather than in the constructor, so the form's controls already
        /// exist when Initialize fills them.
        /// </summary>
        private void MainDialog_Load(object sender, EventArgs e)
        {
            Initialize();
        }

        /// <summary>
        /// Runs in three steps: an optional new root from the folder dialog, a full reset of the
        /// parse and search state, then a reparse. The reset and reparse also run when the dialog
        /// is cancelled. That is how a root read from the config file gets parsed.
        /// </summary>
        unsafe private void mRootFolderBrowseBtn_Click(object sender, EventArgs e)
        {
            
            {
                var fbd = new FolderBrowserDialog();
                fbd.Description = "Select folder";
                fbd.RootFolder = Environment.SpecialFolder.Desktop;
                fbd.ShowNewFolderButton = false;
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    Utils.System_Free(mRootFolder);
                    mRootFolder = Utils.StringUni_StringWide_New(fbd.SelectedPath);
                    mRootFolderBox.Text = fbd.SelectedPath;
                }

            }
            {
                // All native results are freed and their pointers set to null before the parser
                // objects are recreated, so no view is refreshed from freed memory.
                if (mFileParsers != null) { mFileParsers->Release(); mFileParsers = null; }

                Utils.Parse_Root_Delete(mParse_Root);
                Utils.Search_Root_Delete(mSearch_Root);
                Utils.Search_Request_Delete(mSearch_Request);

                mParse_Root = null;
                mParse_Folder = null;
                mParse_Select = null;
                mParse_Histogram = null;

                mSearch_Root = null;
                mSearch_File = null;
                mSearch_Folder = null;
                mSearch_Request = null;

                mFileParsers = dll_fileparsers_get();
                dllFolderParser_delete(mFolderParser);
                mFolderParser = dllFolderParser_new();

                Parse_Folder_Update();
                Parse_Counter_Update();

                Search_Result_Update();

                mFiles.Items.Clear();
                mInfo.Nodes.Clear();

                // Search needs a root folder, so the Search button follows it. Until Browse is
                // clicked, the button stays disabled.
                mSearch_Btn.Enabled = mRootFolder != null;
            }

            if (mRootFolder != null)
            {
                mParseStructure_Callback_Started();

                // The same parser table entry serves both counting and searching, so its mode is
                // set to Count before every parse. mSearch_Btn_Click sets it to Search.
                mFileParsers->FileParserTable[_FileParser_SearchCounter].mType = FileParserType_Count;
                dllFolderParser_parse(mFolderParser, mFileParsers, mRootFolder);

                mParse_Root = mFolderParser->Root;

                // Only the root's direct subfolders and files get their parent set here.
                // mParse_Folder_Get reads that parent when nothing is selected.
                for (var i = 0; i < mParse_Root->mFolderNum; ++i)
                {
                    mParse_Root->mFolders[i].mParent = mParse_Root;
                }
                for (var i = 0; i < mParse_Root->mFileNum; ++i)
                {
                    mParse_Root->mFiles[i].mParent = mParse_Root;
                }

                Parse_Folder_Update();
                Parse_Counter_Update();

                mParseStructure_Callback_Ended();
            }
        }

        /// <summary>
        /// Builds a histogram for the selected counter node and opens it in a new DisplayForm.
        /// </summary>
        private void mCounters_DisplayBtn_Click(object sender, EventArgs e)
        {
            unsafe
            {
                list_todelete_RESET(ref mParse_Histogram);

                var node = mInfo.SelectedNode;
                if (node == null)
                {
                    mParse_Histogram = histogram_create_muldef(1ul, null, 0);
                }
                else
                {
                    var counter = (Counter_Streams*)(IntPtr)node.Tag;

                    List<IntPtr> defs = null;
                    {
                        // Only a node at least two levels deep contributes its siblings' counters
                        // as extra definitions. For example, if the parent has three children, the
                        // other two give muldefnum = 2. Nodes nearer the top pass none.
                        if (node.Parent != null && node.Parent.Parent != null)
                        {
                            var parent = node.Parent;
                            for (int c = 0; c < parent.Nodes.Count; ++c)
                            {
                                var sibling = parent.Nodes[c];
                                if (sibling != node)
                                {
                                    if (defs == null) defs = new List<IntPtr>();
                                    defs.Add((IntPtr)sibling.Tag);
                                }
                            }
                        }
                    }

                    // The data source is looked up by name: first among the current folder's
                    // subfolders, then among its files, matching the name of the parent tree
                    // node's data. If no name matches, the current folder is used.
                    Histograms.Data_Folder* folder = null;
                    if (node.Parent != null)
                    {
                        {
                            for (int fcnt = 0; fcnt < mParse_Folder->mFolderNum; ++fcnt)
                            {
                                var parentcounter = (Data_Node*)(IntPtr)node.Parent.Tag;
                                if (Utils.Wcscmp(parentcounter->Name(), mParse_Folder->mFolders[fcnt].Name()) == 0)
                                {
                                    folder = &mParse_Folder->mFolders[fcnt];
                                    break;
                                }
                            }
                        }
                        if (folder == null)
                        {
                            for (int fcnt = 0; fcnt < mParse_Folder->mFileNum; ++fcnt)
                            {
                                var parentcounter = (Data_Node*)(IntPtr)node.Parent.Tag;
                                if (Utils.Wcscmp(parentcounter->Name(), mParse_Folder->mFiles[fcnt].Name()) == 0)
                                {
                                    folder = &mParse_Folder->mFiles[fcnt];
                                    break;
                                }
                            }
                        }
                    }
                    if (folder == null) folder = mParse_Folder;


                    ulong muldefnum = 0;
                    int** muldefs = null;
                    IntPtr[] defarray = null;

                    if (defs != null)
                    {
                        muldefnum = (ulong)defs.Count;
                        defarray = defs.ToArray();
                    }

                    // Pinning a null array gives a null pointer, so muldefs stays null and
                    // muldefnum stays 0 when there are no siblings.
                    fixed (IntPtr* defptr = defarray)
                    {
                        if (defptr != null) muldefs = (int**)defptr;
                        mParse_Histogram = histogram_create(counter, folder, ref muldefnum, ref muldefs);
                    }
                    new DisplayForm(mParse_Histogram, counter->mName).Show();
                }
            }
        }

        private void mInfo_AfterSelect(object sender, TreeViewEventArgs e)
        {
            mCounters_DisplayBtn.Enabled = mInfo.SelectedNode != null;
        }

        /// <summary>
        /// A folder tree node's tag is taken as the new current folder. The list selection is
        /// cleared, and Parse_File_Update then enables the open button again for that folder.
        /// </summary>
        private void mFolders_AfterSelect(object sender, TreeViewEventArgs e)
        {
            mOpenFolderBtn.Enabled = false;
            var node = mFolders.SelectedNode;
            if (node != null && node.Tag != null)
            {
                unsafe
                {
                    mParse_Folder = (Data_Folder*)(IntPtr)node.Tag;
                    mParse_Select = null;
                }
            }
            Parse_File_Update();
        }
        /// <summary>
        /// Maps a list index to its node. For example, with 2 subfolders and 3 files, index 3 is
        /// files[1]. An index of -1 leaves mParse_Select unchanged, and the counter tree is rebuilt
        /// either way.
        /// </summary>
        private void mFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            mOpenFileBtn.Enabled = mFiles.SelectedItem != null;
            var index = mFiles.SelectedIndex;
            unsafe
            {
                // The list holds the current folder's subfolders, then its files.
                if (index >= 0) mParse_Select = index < mParse_Folder->mFolderNum ? (Data_Node*)&mParse_Folder->mFolders[index] : (Data_Node*)&mParse_Folder->mFiles[index - mParse_Folder->mFolderNum];
            }
            Parse_Counter_Update();
        }

        /// <summary>
        /// Opens the folder chosen by mParse_Folder_Get in Explorer. The path is quoted so spaces
        /// survive, and any start failure is shown in a message box.
        /// </summary>
        private unsafe void mOpenFolderBtn_Click(object sender, EventArgs e)
        {
            var folder = mParse_Folder_Get();
            try
            {
                System.Diagnostics.Process.Start("explorer", "\"" + Module1.StringWideToString(folder->mPath) + "\"");
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private unsafe void mOpenFileBtn_Click(object sender, EventArgs e)
        {
            // This opens the path of the entry selected in the list.
            var file = mParse_Select;
            try
            {
                System.Diagnostics.Process.Start("explorer", "\"" + Module1.StringWideToString(file->mPath) + "\"");
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Both open buttons are reset first, so selecting an untagged node leaves them disabled,
        /// while the stored search folder and file keep their earlier values. Any node type other
        /// than Folder is treated as a file result.
        /// </summary>
        private unsafe void mSearch_ResultTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            mSearch_OpenSelectedFolderBtn.Enabled = false;
            mSearch_OpenSelectedFileBtn.Enabled = false;

            var node = mSearch_ResultTree.SelectedNode;
            if (node != null && node.Tag != null)
            {
                var data = (SearchResult_Struct*)(IntPtr)node.Tag;
                switch((SearchResult_Type)data->mType)
                {
                    case SearchResult_Type_Folder:
                        mSearch_Folder = (SearchResult_Folder*)(IntPtr)node.Tag;
                        mSearch_File = null;
                        mSearch_OpenSelectedFolderBtn.Enabled = true;
                        break;

                    default:
                        mSearch_Folder = null;
                        mSearch_File = (SearchResult_File*)(IntPtr)node.Tag;
                        mSearch_OpenSelectedFileBtn.Enabled = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Runs a search with the options on the page. An empty search word does nothing. The
        /// request object is created on first use and reused afterward, and its file-type list is
        /// cleared and refilled each time.
        /// </summary>
        private unsafe void mSearch_Btn_Click(object sender, EventArgs e)
        {
            if (mSearch_TextBox.Text.Length == 0) return;

            mSearch_OpenSelectedFolderBtn.Enabled = false;
            mSearch_OpenSelectedFileBtn.Enabled = false;

            if (mSearch_Request == null) mSearch_Request = SearchRequest.New();
            if(mSearch_Request->FileTypes==null) mSearch_Request->FileTypes = List_int.New();

            var request = mSearch_Request;

            // The check box means case sensitive, while the request field means case insensitive,
            // so the value is inverted.
            request->CaseInsensitive = mSearch_CaseSensitiveCheck.CheckState != CheckState.Checked;

            request->Code = mSearch_InCodeCheck.CheckState == CheckState.Checked;
            request->Comment = mSearch_InCommentCheck.CheckState == CheckState.Checked;
            request->Directive = mSearch_InDirectiveCheck.CheckState == CheckState.Checked;
            request->String = mSearch_InStringCheck.CheckState == CheckState.Checked;

            request->FileTypes->Clear();
            // These checked indices are the file-type indices set up in Initialize.
            for (int i = 0; i < mSearch_FileTypeList.CheckedIndices.Count; ++i) request->FileTypes->Add(mSearch_FileTypeList.CheckedIndices[i]);


            request->Word = Utils.StringUni_StringUni_New(mSearch_TextBox.Text);

            // Earlier results are released and their tree cleared before the native search, so the
            // old tree is gone before new results replace mSearch_Root.
            if (mSearch_Root != null)
            {
                mSearch_Root->Release(); mSearch_Root = null;
                mSearch_ResultTree.Nodes.Clear();
            }

            mParseStructure_Callback_Started();

            mFileParsers->FileParserTable[_FileParser_SearchCounter].mType = FileParserType_Search;
            dllFolderParser_search(mFolderParser, mFileParsers, mRootFolder, request);

            // The results are read from the folder parser after the search, and
            // Search_Result_Update rebuilds the tree from them.
            mSearch_Root = (SearchResult_Folder*)mFolderParser->Search;

            Search_Result_Update();

            mParseStructure_Callback_Ended();
        }
        /// <summary>
        /// Converts the result folder to its general form to get its path, then opens it in
        /// Explorer. The path text is built from the stored byte count.
        /// </summary>
        private unsafe void mSearch_OpenSelectedFolderBtn_Click(object sender, EventArgs e)
        {
            if (mSearch_Folder != null)
            {
                var folder = mSearch_Folder;
                try
                {
                    var generalfolder = SearchResult_Folder_General(folder);

                    System.Diagnostics.Process.Start("explorer", "\"" + Module1.StringWideToString(generalfolder->Path, generalfolder->PathByteNum) + "\"");
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        /// <summary>
        /// Opens a file result's path in Explorer. The path text is built from its stored byte
        /// count, and any start failure is shown in a message box.
        /// </summary>
        private unsafe void mSearch_OpenSelectedFileBtn_Click(object sender, EventArgs e)
        {
            if (mSearch_File != null)
            {
                var file = mSearch_File;
                try
                {
                    System.Diagnostics.Process.Start("explorer", "\"" + Module1.StringWideToString(file->Path, file->PathByteNum) + "\"");
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Checks every file type so that the next search covers all of them.
        /// </summary>
        private void mSearch_SelectAllFileTypeBtn_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < mSearch_FileTypeList.Items.Count; ++i) mSearch_FileTypeList.SetItemCheckState(i, CheckState.Checked);
        }

        /// <summary>
        /// Unchecks every file type, which leaves the next request's file-type list empty.
        /// </summary>
        private void mSearch_UnselectAllFileTypeBtn_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < mSearch_FileTypeList.Items.Count; ++i) mSearch_FileTypeList.SetItemCheckState(i, CheckState.Unchecked);
        }
    }
}
