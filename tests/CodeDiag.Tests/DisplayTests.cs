/*
 * Checks that displaying a counter from the mInfo tree opens a DisplayForm with an image and fills
 * the form's parse histogram, which lives in unmanaged memory and is read here through raw
 * pointers. Each test parses a sample temporary folder with Browse, selects a counter node and
 * clicks the display button through Display, then reads the bins with Bins.
 */
using System.Linq;
using System.Windows.Forms;
using Histograms;
using QD;
using Xunit;
using static CodeDiag.Tests.Driver;

namespace CodeDiag.Tests
{
    /// <summary>
    /// The class is unsafe because the histogram and its names are read through raw pointers taken
    /// from the form.
    /// </summary>
    public unsafe class DisplayTests
    {
        // Files of 1, 2, 3 and 25 lines of three chars each, two of them below sub/.
        static string Sample()
        {
            // With 3-wide bins, line counts 1 and 2 fall in bin 0, 3 in bin 1 and 25 in bin 8 (25
            // / 3 = 8).
            return Folder("a.c", "abc\n", "b.c", "abc\nabc\n", "sub/c.c", "abc\nabc\nabc\n", "sub/deep/d.c", string.Concat(Enumerable.Repeat("abc\n", 25)));
        }

        /// <summary>
        /// Bins are stored series-major, so bin i of series s sits at s * mBinNum + i; with 10
        /// bins, series 1 bin 0 is element 10.
        /// </summary>
        static ulong[] Bins(MainDialog aForm, int aSeries)
        {
            var histogram = (Counter_Histogram*)Pointer_Get(aForm, "mParse_Histogram");
            var bins = new ulong[histogram->mBinNum];
            for (int i = 0; i < bins.Length; ++i) bins[i] = histogram->mBins[aSeries * histogram->mBinNum + i];
            return bins;
        }

        static void Display(MainDialog aForm, TreeNode aCounter)
        {
            // The button must already be enabled by the selection, so the assert catches a node
            // that cannot be displayed before the handler is invoked.
            var info = Control<TreeView>(aForm, "mInfo");
            info.SelectedNode = aCounter;
            Assert.True(Control<Button>(aForm, "mCounters_DisplayBtn").Enabled);
            Call(aForm, "mCounters_DisplayBtn_Click");
        }

        [Fact]
        public void Display_ShowsTheHistogramOfTheChosenCounter()
        {
            using (var form = Open())
            {
                Browse(form, Sample());
                Display(form, Control<TreeView>(form, "mInfo").Nodes[0]);
                var shown = Application.OpenForms.OfType<DisplayForm>().Single();
                Assert.NotNull(Control<PictureBox>(shown, "mPictureBox").Image);
                shown.Close();
                // Lines 1, 2, 3, 25 of all files: bins 3 wide.
                Assert.Equal(new ulong[] { 2, 1, 0, 0, 0, 0, 0, 0, 1, 0 }, Bins(form, 0));

                // Selecting the second file disables the display button, which shows that its
                // enabled state follows the file selection.
                Control<ListBox>(form, "mFiles").SelectedIndex = 1;
                Assert.False(Control<Button>(form, "mCounters_DisplayBtn").Enabled);
            }
        }

        [Fact]
        public void Histogram_SamplesTheFilesBelowTheMatchedFolder_SiblingsFollowAsSeries()
        {
            using (var form = Open())
            {
                Browse(form, Sample());
                Control<ListBox>(form, "mFiles").SelectedIndex = 0;
                var code = Control<TreeView>(form, "mInfo").Nodes[0].Nodes[0];
                // The root counter is named sub, so Code is taken over sub's files: 3 and 25.
                Display(form, code);
                // Of sub's files, 3 lines land in bin 1 and 25 lines in bin 8, while a.c and b.c
                // are not counted.
                Assert.Equal(new ulong[] { 0, 1, 0, 0, 0, 0, 0, 0, 1, 0 }, Bins(form, 0));

                // Lines below Code matches no entry: the current folder's files, with Chars after.
                Display(form, code.Nodes[0]);
                // The pointer is read again after the second Display, so it reflects the histogram
                // of the last counter shown.
                var histogram = (Counter_Histogram*)Pointer_Get(form, "mParse_Histogram");
                Assert.Equal(2ul, histogram->mDefNum);
                // Series 1 is Chars, so its bins start at offset mBinNum in Bins(form, 1).
                Assert.Equal("Chars", Module1.StringWideToString(histogram->mDefs[1]->mName));
                Assert.Equal(new ulong[] { 2, 1, 0, 0, 0, 0, 0, 0, 1, 0 }, Bins(form, 0));
                Assert.Equal(new ulong[] { 2, 1, 0, 0, 0, 0, 0, 0, 0, 1 }, Bins(form, 1));
                // Both displays may have left a DisplayForm open, so every open one is closed
                // before the form is disposed.
                foreach (var shown in Application.OpenForms.OfType<DisplayForm>().ToList()) shown.Close();
            }
        }
    }
}
