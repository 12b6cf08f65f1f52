/*
 * Drives the form end to end on real folders built on disk: opening it, browsing a root, choosing
 * folders and entries, and opening them in Explorer. It also checks the counters the parse tree
 * holds for C family, plain text, UTF-16 and unlisted files. The expected numbers follow from the
 * stream rules of CFamily_Parse and the counting of Streams_Count, summed by Folder_Parse.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Histograms;
using Xunit;
using static CodeDiag.Tests.Driver;

namespace CodeDiag.Tests
{
    public unsafe class CountersTests
    {
        // Seven lines, the last without a line break, touching every stream rule.
        const string CFamily =
            "#include \"a.h\" /* c1 */ x\n" +
            "int s = \"str // not comment\"; // real\n" +
            "char c = '\\''; /* multi\n" +
            "line */ int y;\n" +
            "\"unterminated\n" +
            "  # define X 'q'\n" +
            "x";

        /// <summary>
        /// Reads ids 0 to 12 in order: lines, the four streams' line totals, then Lines and Chars
        /// of Code, Comment, Directive and String.
        /// </summary>
        static ulong[] Values(Counter_Streams* aCounter)
        {
            var values = new ulong[13];
            for (int id = 0; id < 13; ++id) values[id] = Histogram.Counter_Streams_Find(aCounter, id)->mValue;
            return values;
        }

        [Fact]
        public void Start_ShowsFileTypesAndTheConfiguredRoot()
        {
            // codediag.txt sits three folders above the working directory; the root box must show
            // its first line only.
            var top = Folder("codediag.txt", "/some/root\nignored\n", "a/b/c/keep", "");
            var current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Path.Combine(top, "a/b/c");
            try
            {
                using (var form = Open())
                {
                    var types = Control<CheckedListBox>(form, "mSearch_FileTypeList");
                    Assert.Equal(new[] { ".c", ".cpp", ".h", ".hpp", ".cs", ".txt" }, types.Items.Cast<string>());
                    // Only .txt starts checked.
                    Assert.Equal(new[] { ".txt" }, types.CheckedItems.Cast<string>());
                    Assert.Equal("/some/root", Control<TextBox>(form, "mRootFolderBox").Text);
                }
            }
            finally
            {
                Environment.CurrentDirectory = current;
            }
        }

        [Fact]
        public void Browse_ShowsTheTreeTheRootTotalsAndItsEntries()
        {
            var root = Folder("b.c", "int b;\n// c\n", "a.txt", "text\n", "sub/s.cs", "x\n", "Sub2/t.h", "y\n");
            using (var form = Open())
            {
                Browse(form, root);
                var tree = Control<TreeView>(form, "mFolders").Nodes[0];
                Assert.Equal(Path.GetFileName(root), tree.Text);
                // Ordinal order puts "Sub2" before "sub"; the list shows folders first, then
                // files.
                Assert.Equal(new[] { "Sub2", "sub" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "Sub2", "sub", "a.txt", "b.c" }, Control<ListBox>(form, "mFiles").Items.Cast<string>());
                var info = Control<TreeView>(form, "mInfo").Nodes[0];
                // 5 lines = b.c 2 + a.txt 1 + s.cs 1 + t.h 1. Code has 4 lines, because b.c's "//
                // c" line is comment only, and 11 chars = "int b;" 5 + "text" 4 + 1 + 1.
                Assert.Equal(Path.GetFileName(root) + ": 5", info.Text);
                Assert.Equal(new[] { "Code: 4", "Comment: 1", "Directive: 0", "String: 0" }, info.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "Lines: 4", "Chars: 11" }, info.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.True(Control<Button>(form, "mSearch_Btn").Enabled);
            }
        }

        [Fact]
        public void ChoosingAFolderListsItsEntries_ChoosingAnEntryShowsItsCounters()
        {
            var root = Folder("top.c", "t\n", "sub/deep/d.c", "d\n", "sub/s.c", "s1\ns2\n");
            using (var form = Open())
            {
                Browse(form, root);
                var files = Control<ListBox>(form, "mFiles");
                Control<TreeView>(form, "mFolders").SelectedNode = Node(Control<TreeView>(form, "mFolders").Nodes[0].Nodes, "sub");
                Assert.Equal(new[] { "deep", "s.c" }, files.Items.Cast<string>());
                Assert.True(Control<Button>(form, "mOpenFolderBtn").Enabled);
                // Open file stays disabled while no file entry is chosen.
                Assert.False(Control<Button>(form, "mOpenFileBtn").Enabled);

                files.SelectedIndex = 1;
                // s.c has two lines.
                Assert.Equal("s.c: 2", Control<TreeView>(form, "mInfo").Nodes[0].Text);
                Assert.True(Control<Button>(form, "mOpenFileBtn").Enabled);

                Control<TreeView>(form, "mFolders").SelectedNode = Control<TreeView>(form, "mFolders").Nodes[0];
                // Going back to the root lists its entries again and clears the file choice.
                Assert.Equal(new[] { "sub", "top.c" }, files.Items.Cast<string>());
                Assert.False(Control<Button>(form, "mOpenFileBtn").Enabled);
            }
        }

        [Fact]
        public void OpenSelectedFolderAndFile_RunExplorerOnTheResolvedPaths()
        {
            var root = Folder("sub/deep/d.c", "d\n", "sub/s.c", "s\n");
            using (var form = Open())
            {
                Browse(form, root);
                Control<TreeView>(form, "mFolders").SelectedNode = Node(Control<TreeView>(form, "mFolders").Nodes[0].Nodes, "sub");
                // With no entry chosen, the folder button opens the current folder's parent.
                Assert.Equal(root, Explorer_Run(() => Call(form, "mOpenFolderBtn_Click")));

                var files = Control<ListBox>(form, "mFiles");
                files.SelectedIndex = 1;
                Assert.Equal(Path.Combine(root, "sub", "s.c"), Explorer_Run(() => Call(form, "mOpenFileBtn_Click")));
                // With s.c chosen, the folder button opens the folder that holds it.
                Assert.Equal(Path.Combine(root, "sub"), Explorer_Run(() => Call(form, "mOpenFolderBtn_Click")));

                files.SelectedIndex = 0;
                // With the subfolder deep chosen, the folder button opens deep itself.
                Assert.Equal(Path.Combine(root, "sub", "deep"), Explorer_Run(() => Call(form, "mOpenFolderBtn_Click")));
            }
        }

        [Fact]
        public void CFamily_SplitsCodeCommentDirectiveAndString()
        {
            var root = Folder("code.c", CFamily);
            using (var form = Open())
            {
                Browse(form, root);
                var file = &((Data_Folder*)Pointer_Get(form, "mParse_Root"))->mFiles[0];
                // lines; Code, Comment, Directive, String; then Lines and Chars of each.
                Assert.Equal(new ulong[] { 7, 4, 4, 2, 3, 4, 19, 4, 25, 2, 25, 3, 34 }, Values(&file->mCounterData));
            }
        }

        [Fact]
        public void PlainTextIsAllCode_OnlyListedTypesAreRead_FoldersSumTheirEntries()
        {
            var root = Folder("sub/code.c", CFamily, "notes.txt", CFamily, "skip.java", "x\n", "UP.CPP", "int z;\n");
            File.WriteAllText(Path.Combine(root, "wide.h"), "int w;\n", Encoding.Unicode);
            using (var form = Open())
            {
                Browse(form, root);
                // skip.java is unlisted and left out; UP.CPP matches .cpp ignoring case and sorts
                // first in ordinal order.
                Assert.Equal(new[] { "sub", "UP.CPP", "notes.txt", "wide.h" }, Control<ListBox>(form, "mFiles").Items.Cast<string>());
                var parsed = (Data_Folder*)Pointer_Get(form, "mParse_Root");
                // notes.txt has no parser, so all 7 lines are Code, and its 103 chars are every
                // non-blank char of CFamily: 19 + 25 + 25 + 34.
                Assert.Equal(new ulong[] { 7, 7, 0, 0, 0, 7, 103, 0, 0, 0, 0, 0, 0 }, Values(&parsed->mFiles[1].mCounterData));
                // wide.h is written as UTF-16 with a byte order mark and still decodes to "int
                // w;": 1 line, 5 chars.
                Assert.Equal(new ulong[] { 1, 1, 0, 0, 0, 1, 5, 0, 0, 0, 0, 0, 0 }, Values(&parsed->mFiles[2].mCounterData));
                Assert.Equal(new ulong[] { 7, 4, 4, 2, 3, 4, 19, 4, 25, 2, 25, 3, 34 }, Values(&parsed->mFolders[0].mCounterData));
                Assert.Equal(new ulong[] { 16, 13, 4, 2, 3, 13, 132, 4, 25, 2, 25, 3, 34 }, Values(&parsed->mCounterData));
            }
        }
    }
}
