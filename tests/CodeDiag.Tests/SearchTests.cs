/*
 * Checks the search tab by parsing a temporary folder, checking every file type, entering a word
 * and clicking search. Each test compares the whole result tree, flattened in preorder: the root
 * folder name, then folders and files with hits, each file shown with its hit count in
 * parentheses. The tests cover the four stream check boxes, case sensitivity, the file type list,
 * empty and absent words, non-overlapping counts, and opening a chosen folder or file through the
 * fake explorer.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static CodeDiag.Tests.Driver;

namespace CodeDiag.Tests
{
    public class SearchTests
    {
        /// <summary>
        /// The result is the full preorder list of node texts, so any extra, missing or reordered
        /// node fails the comparison.
        /// </summary>
        static string[] Search(MainDialog aForm, string aWord)
        {
            Control<TextBox>(aForm, "mSearch_TextBox").Text = aWord;
            Call(aForm, "mSearch_Btn_Click");
            var texts = new List<string>();
            Flatten(Control<TreeView>(aForm, "mSearch_ResultTree").Nodes, texts);
            return texts.ToArray();
        }
        /// <summary>
        /// A parent is added before its children, and siblings keep their order in the tree.
        /// </summary>
        static void Flatten(TreeNodeCollection aNodes, List<string> aTexts)
        {
            foreach (TreeNode node in aNodes)
            {
                aTexts.Add(node.Text);
                Flatten(node.Nodes, aTexts);
            }
        }

        static MainDialog Open_Browsed(string aRoot)
        {
            var form = Open();
            Browse(form, aRoot);
            // With every file type checked, no type filters the hits unless a test unchecks one.
            Call(form, "mSearch_SelectAllFileTypeBtn_Click");
            return form;
        }

        /// <summary>
        /// "word" appears once in each stream: the directive, the code, the comment and the string,
        /// which gives 4 hits.
        /// </summary>
        const string Streams = "#define word 1\nint word = 2; /* word */\nchar *s = \"word\";\n";

        [Fact]
        public void ClearingAStreamBoxDropsExactlyItsHits()
        {
            var root = Folder("w.c", Streams);
            using (var form = Open_Browsed(root))
            {
                var name = Path.GetFileName(root);
                Assert.Equal(new[] { name, "w.c (4)" }, Search(form, "word"));
                foreach (var box in new[] { "mSearch_InCodeCheck", "mSearch_InCommentCheck", "mSearch_InDirectiveCheck", "mSearch_InStringCheck" })
                {
                    Control<CheckBox>(form, box).Checked = false;
                    // Clearing any single box removes exactly one of the 4 hits.
                    Assert.Equal(new[] { name, "w.c (3)" }, Search(form, "word"));
                    Control<CheckBox>(form, box).Checked = true;
                }
            }
        }

        [Fact]
        public void CaseAndFileTypesChooseTheHits_TheTreeHoldsOnlyWhatHasHits()
        {
            // W.h only matches without case, none.c has no hit, and e.c is empty, so sub and empty
            // appear only when they hold a file with hits.
            var root = Folder("w.c", Streams, "t.txt", "word\n", "sub/deep/W.h", "WORD\n", "sub/none.c", "nothing\n", "empty/e.c", "");
            using (var form = Open_Browsed(root))
            {
                var name = Path.GetFileName(root);
                Assert.Equal(new[] { name, "t.txt (1)", "w.c (4)" }, Search(form, "word"));

                Control<CheckBox>(form, "mSearch_CaseSensitiveCheck").Checked = false;
                Assert.Equal(new[] { name, "sub", "deep", "W.h (1)", "t.txt (1)", "w.c (4)" }, Search(form, "word"));

                var types = Control<CheckedListBox>(form, "mSearch_FileTypeList");
                // Clearing the first type drops w.c but keeps W.h and t.txt.
                types.SetItemChecked(0, false);
                Assert.Equal(new[] { name, "sub", "deep", "W.h (1)", "t.txt (1)" }, Search(form, "word"));
                // An empty word does nothing: the results stay.
                Assert.Equal(new[] { name, "sub", "deep", "W.h (1)", "t.txt (1)" }, Search(form, ""));
                // A word with no hits leaves only the root folder node.
                Assert.Equal(new[] { name }, Search(form, "absent"));
            }
        }

        [Fact]
        public void HitsLieWhollyInOneStreamRun_CountedWithoutOverlap()
        {
            // Hits split by a comment or a quote boundary do not count: wordword gives 2 code hits
            // and word"word" gives 1 code hit and 1 string hit, which makes 4. In a.txt, "aa"
            // counts 2 in aaaa and 1 in aaa, which makes 3 rather than the 5 that overlapping
            // matches would give.
            var root = Folder("r.c", "wo/*x*/rd \"wo\" \"rd\" wordword wor\"d\" word\"word\"\n", "a.txt", "aaaa aaa\n");
            using (var form = Open_Browsed(root))
            {
                var name = Path.GetFileName(root);
                Assert.Equal(new[] { name, "r.c (4)" }, Search(form, "word"));
                Assert.Equal(new[] { name, "a.txt (3)" }, Search(form, "aa"));
            }
        }

        [Fact]
        public void SelectAllAndUnselectAll_CheckAndClearEveryFileType()
        {
            using (var form = Open())
            {
                var types = Control<CheckedListBox>(form, "mSearch_FileTypeList");
                Call(form, "mSearch_SelectAllFileTypeBtn_Click");
                // The type list holds six entries.
                Assert.Equal(6, types.CheckedItems.Count);
                Call(form, "mSearch_UnselectAllFileTypeBtn_Click");
                Assert.Equal(0, types.CheckedItems.Count);
            }
        }

        [Fact]
        public void ChosenResults_OpenTheirFolderOrFile()
        {
            var root = Folder("sub/s.c", "word\n");
            using (var form = Open_Browsed(root))
            {
                Control<TabControl>(form, "mTabControl").SelectedIndex = 1;
                Search(form, "word");
                var tree = Control<TreeView>(form, "mSearch_ResultTree");
                // Nodes[0] is the root folder, and its first child is the sub folder.
                var sub = tree.Nodes[0].Nodes[0];
                tree.SelectedNode = sub;
                // A folder node enables only the folder button, and a file node enables the file
                // button.
                Assert.True(Control<Button>(form, "mSearch_OpenSelectedFolderBtn").Enabled);
                Assert.False(Control<Button>(form, "mSearch_OpenSelectedFileBtn").Enabled);
                // The fake explorer receives the absolute path of the chosen folder.
                Assert.Equal(Path.Combine(root, "sub"), Explorer_Run(() => Call(form, "mSearch_OpenSelectedFolderBtn_Click")));

                tree.SelectedNode = sub.Nodes[0];
                Assert.True(Control<Button>(form, "mSearch_OpenSelectedFileBtn").Enabled);
                Assert.Equal(Path.Combine(root, "sub", "s.c"), Explorer_Run(() => Call(form, "mSearch_OpenSelectedFileBtn_Click")));
            }
        }
    }
}
