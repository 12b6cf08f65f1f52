/*
 * Utils allocates and frees the zeroed unmanaged blocks and UTF-16 strings that the parse tree,
 * the search tree and the search request are built from, and tears those structures down. Module1
 * decodes file bytes into tracked UTF-16 buffers and turns a parse tree, a counter tree or a
 * search result into WinForms TreeNodes. Each TreeNode keeps the unmanaged pointer it shows in
 * Tag, so those blocks must outlive the nodes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Histograms;
using QDNative;

namespace QD
{
    public static unsafe class Utils
    {
        /// <summary>
        /// Zeroed unmanaged memory, freed by System_Free.
        /// </summary>
        public static void* System_Alloc(int aByteNum)
        {
            // Requests at least one byte, so a zero-length array, such as a folder with no files,
            // still gets a block of its own that System_Free can release. Only the aByteNum bytes
            // asked for are zeroed.
            var memory = (byte*)Marshal.AllocHGlobal(Math.Max(aByteNum, 1));
            for (int i = 0; i < aByteNum; ++i) memory[i] = 0;
            return memory;
        }
        public static void System_Free(void* aMemory)
        {
            Marshal.FreeHGlobal((IntPtr)aMemory);
        }

        /// <summary>
        /// Both New functions make the same 0-terminated UTF-16 copy; only the pointer type
        /// differs.
        /// </summary>
        public static sbyte* StringUni_StringWide_New(string aString)
        {
            return (sbyte*)Marshal.StringToHGlobalUni(aString);
        }
        public static char* StringUni_StringUni_New(string aString)
        {
            return (char*)Marshal.StringToHGlobalUni(aString);
        }
        /// <summary>
        /// Compares two 0-terminated UTF-16 strings unit by unit and returns the difference of the
        /// first unequal pair, or 0 when they are equal. For example, "ab" against "ac" gives 'b' -
        /// 'c' = -1. A shorter prefix compares below the longer string because its terminator is 0.
        /// </summary>
        public static int Wcscmp(sbyte* aString1, sbyte* aString2)
        {
            char* s1 = (char*)aString1, s2 = (char*)aString2;
            for (; *s1 != 0 && *s1 == *s2; ++s1, ++s2) { }
            return *s1 - *s2;
        }

        /// <summary>
        /// Only the root is a block of its own; every other entry lives inline in its parent's
        /// mFolders or mFiles array. So only the root is freed here, and Parse_Entry_Free frees
        /// arrays, not entries.
        /// </summary>
        public static void Parse_Root_Delete(Data_Folder* aRoot)
        {
            if (aRoot == null) return;
            Parse_Entry_Free(aRoot);
            System_Free(aRoot);
        }
        static void Parse_Entry_Free(Data_Folder* aEntry)
        {
            // Children are freed before their arrays, because the recursion reads through them.
            for (int i = 0; i < aEntry->mFolderNum; ++i) Parse_Entry_Free(&aEntry->mFolders[i]);
            for (int i = 0; i < aEntry->mFileNum; ++i) Parse_Entry_Free(&aEntry->mFiles[i]);
            System_Free(aEntry->mFolders);
            System_Free(aEntry->mFiles);
            // mArray is the single block holding all 12 sub-counters, so one free releases them
            // all. Their names are the shared static strings of Histogram and stay.
            System_Free(aEntry->mCounterData.mArray);
            System_Free(aEntry->mCounterData.mName);
            System_Free(aEntry->mPath);
        }

        public static void Search_Root_Delete(SearchResult_Folder* aRoot)
        {
            if (aRoot != null) aRoot->Release();
        }
        public static void Search_Request_Delete(SearchRequest* aRequest)
        {
            if (aRequest == null) return;
            // The list's array goes before the list that points to it.
            if (aRequest->FileTypes != null) System_Free(aRequest->FileTypes->mArray);
            System_Free(aRequest->FileTypes);
            System_Free(aRequest->Word);
            System_Free(aRequest);
        }
    }

    public static unsafe class Module1
    {
        /// <summary>
        /// Every buffer IntPtrToStringUni hands out, so a free can be matched to it and the rest
        /// released at once.
        /// </summary>
        static readonly HashSet<IntPtr> mStrings = new HashSet<IntPtr>();

        /// <summary>
        /// Decodes a file's bytes (UTF-8, or as its byte order mark says) into a new 0-terminated
        /// UTF-16 buffer, kept until IntPtrToStringUniFree or IntPtrToStringUniFreeAll.
        /// </summary>
        public static IntPtr IntPtrToStringUni(IntPtr aBytes, int aByteNum)
        {
            var bytes = new byte[aByteNum];
            if (aByteNum > 0) Marshal.Copy(aBytes, bytes, 0, aByteNum);
            string text;
            // detectEncodingFromByteOrderMarks lets a UTF-16 or UTF-32 byte order mark override
            // the UTF-8 default; the mark itself is not part of text.
            using (var reader = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true)) text = reader.ReadToEnd();
            var result = Marshal.StringToHGlobalUni(text);
            mStrings.Add(result);
            return result;
        }
        public static void IntPtrToStringUniFree(IntPtr aString)
        {
            // A pointer that is not in the set, or was freed already, is ignored.
            if (mStrings.Remove(aString)) Marshal.FreeHGlobal(aString);
        }
        public static void IntPtrToStringUniFreeAll()
        {
            foreach (var item in mStrings) Marshal.FreeHGlobal(item);
            mStrings.Clear();
        }

        public static string StringWideToString(sbyte* aString)
        {
            return new string((char*)aString);
        }
        public static string StringWideToString(sbyte* aString, int aByteNum)
        {
            // aByteNum counts bytes of UTF-16, so 10 bytes give 5 chars; no terminator is needed.
            return new string((char*)aString, 0, aByteNum / 2);
        }

        public static TreeNode Parse_FolderNode_Create(Data_Folder* aFolder)
        {
            var node = new TreeNode(StringWideToString(aFolder->Name()));
            node.Tag = (IntPtr)aFolder;
            // Only subfolders become child nodes; files are not part of this tree.
            for (int i = 0; i < aFolder->mFolderNum; ++i) node.Nodes.Add(Parse_FolderNode_Create(&aFolder->mFolders[i]));
            return node;
        }
        public static TreeNode Parse_CounterNode_Create(Counter_Streams* aCounter, sbyte* aName)
        {
            // Shows "name: value", e.g. "Code: 4". The caller supplies the top name; children are
            // labelled by their own mName, such as "Code" or "Lines".
            var node = new TreeNode(StringWideToString(aName) + ": " + aCounter->mValue);
            node.Tag = (IntPtr)aCounter;
            for (int i = 0; i < aCounter->mNum; ++i) node.Nodes.Add(Parse_CounterNode_Create(&aCounter->mArray[i], aCounter->mArray[i].mName));
            return node;
        }

        public static TreeNode Search_FolderNode_Create(SearchResult_Folder* aFolder)
        {
            var general = Native.SearchResult_Folder_General(aFolder);
            // The folder path arrives with a byte count, not as 0-terminated text.
            var node = new TreeNode(Path_Name(StringWideToString(general->Path, general->PathByteNum)));
            node.Tag = (IntPtr)aFolder;
            for (int i = 0; i < aFolder->mFolderNum; ++i) node.Nodes.Add(Search_FolderNode_Create(&aFolder->mFolders[i]));
            // Subfolders come before files, and each file is labelled with its hit count, e.g.
            // "a.c (3)".
            for (int i = 0; i < aFolder->mFileNum; ++i)
            {
                var file = &aFolder->mFiles[i];
                var filenode = new TreeNode(Path_Name(StringWideToString(file->Path, file->PathByteNum)) + " (" + file->mHitNum + ")");
                filenode.Tag = (IntPtr)file;
                node.Nodes.Add(filenode);
            }
            return node;
        }
        internal static string Path_Name(string aPath)
        {
            // Trailing separators are trimmed first, because GetFileName returns an empty string
            // for a path that ends in one.
            return Path.GetFileName(aPath.TrimEnd(Path.DirectorySeparatorChar));
        }
    }
}
