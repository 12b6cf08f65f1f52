/*
 * Native walks a folder tree and either counts each file's lines and non-blank chars per stream
 * (code, comment, directive, string) or counts hits of a word in the chosen streams. Parsing runs
 * dllFolderParser_parse, then Folder_Parse, which recurses through Folder_Entries and hands each
 * file to File_Parse; searching runs dllFolderParser_search, then Folder_Search, through the same
 * File_Parse. File_Parse decodes text through the delegates given to service_delegate_set, so that
 * call must come first. It then splits the text into streams with the type's FileParse_Delegate
 * (CFamily_Parse for the C family) and calls Streams_Count or Streams_Search, as slot 0 of the
 * caller's parser list says. The file type and parser tables are built once in the static
 * constructor and shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Histograms;
using QD;
using static QDNative.FileParserType;
using static QDNative.SearchResult_Type;

namespace QDNative
{
    /// <summary>
    /// Decoding callbacks that File_Parse needs: New turns aByteNum raw bytes into a 0-terminated
    /// UTF-16 buffer and Free releases it. Module1.IntPtrToStringUni and IntPtrToStringUniFree have
    /// these shapes.
    /// </summary>
    public delegate IntPtr StringUni_New_Delegate(IntPtr aBytes, int aByteNum);
    public delegate void StringUni_Free_Delegate(IntPtr aString);
    /// <summary>
    /// Splits aLength chars of aText into streams: one Native.Stream_* value a char in aStreams.
    /// </summary>
    public unsafe delegate void FileParse_Delegate(char* aText, int aLength, byte* aStreams);

    /// <summary>
    /// Count is 0, so a zero-filled parser table starts in counting mode.
    /// </summary>
    public enum FileParserType { FileParserType_Count, FileParserType_Search }

    /// <summary>
    /// mFileParse is a GCHandle of a FileParse_Delegate, or null for a file read as plain text.
    /// </summary>
    public unsafe struct FileParser
    {
        /// <summary>
        /// Read only in slot _FileParser_SearchCounter, where it picks counting or searching.
        /// </summary>
        public FileParserType mType;
        public void* mFileParse;
    }

    /// <summary>
    /// A caller's copy of the parser table; its delegate handles are shared with Native's own
    /// table, not duplicated.
    /// </summary>
    public unsafe struct FileParser_List
    {
        public FileParser* FileParserTable;

        public void Release()
        {
            // Frees the struct's own address, so Release only suits a list from
            // dll_fileparsers_get that is reached through its pointer.
            fixed (FileParser_List* list = &this)
            {
                Utils.System_Free(FileParserTable);
                Utils.System_Free(list);
            }
        }
    }

    /// <summary>
    /// A searchable file type: its extension and the index of its parser in the parser table
    /// (-1: no parser).
    /// </summary>
    public unsafe struct SearchFileType
    {
        /// <summary>
        /// 0-terminated ANSI extension with its dot, e.g. ".cpp".
        /// </summary>
        public byte* mFileExpand0;
        public int mFileParser;
    }
    public unsafe struct SearchFileType_List
    {
        public int mNum;
        public SearchFileType* mArray;
    }

    /// <summary>
    /// dllFolderParser_delete frees only this struct; Root and Search are torn down by
    /// Utils.Parse_Root_Delete and Utils.Search_Root_Delete.
    /// </summary>
    public unsafe struct FolderParser
    {
        public Data_Folder* Root;
        public void* Search;
    }

    /// <summary>
    /// Growable int array; a zero-filled List_int from New is empty and has no array yet.
    /// </summary>
    public unsafe struct List_int
    {
        public int mNum;
        public int mCapacity;
        public int* mArray;

        public static List_int* New() { return (List_int*)Utils.System_Alloc(sizeof(List_int)); }
        /// <summary>
        /// Keeps the array and its capacity and only forgets the items.
        /// </summary>
        public void Clear() { mNum = 0; }
        public void Add(int aValue)
        {
            if (mNum == mCapacity)
            {
                // The first growth goes to 8, then capacity doubles: 8, 16, 32. Old items are
                // copied before the old array is freed.
                mCapacity = Math.Max(8, mCapacity * 2);
                var array = (int*)Utils.System_Alloc(mCapacity * sizeof(int));
                for (int i = 0; i < mNum; ++i) array[i] = mArray[i];
                Utils.System_Free(mArray);
                mArray = array;
            }
            mArray[mNum++] = aValue;
        }
    }

    public unsafe struct SearchRequest
    {
        /// <summary>
        /// Indexes into the array from searchfiletype_list_get; files of other types are skipped
        /// without being read.
        /// </summary>
        public List_int* FileTypes;
        public bool CaseInsensitive;
        /// <summary>
        /// One flag per stream, in Stream_* order, choosing which streams Streams_Search looks in.
        /// </summary>
        public bool Code;
        public bool Comment;
        public bool Directive;
        public bool String;
        /// <summary>
        /// 0-terminated UTF-16.
        /// </summary>
        public char* Word;

        public static SearchRequest* New() { return (SearchRequest*)Utils.System_Alloc(sizeof(SearchRequest)); }
    }

    public enum SearchResult_Type { SearchResult_Type_Folder, SearchResult_Type_File }

    public struct SearchResult_Struct
    {
        /// <summary>
        /// Holds a SearchResult_Type value as an int, telling folder and file results apart.
        /// </summary>
        public int mType;
    }

    public unsafe struct GeneralFolder
    {
        public sbyte* Path;
        /// <summary>
        /// Length of Path in bytes, two per char, terminator excluded.
        /// </summary>
        public int PathByteNum;
    }

    public unsafe struct SearchResult_File
    {
        public SearchResult_Struct mHeader;
        public sbyte* Path;
        public int PathByteNum;
        /// <summary>
        /// At least 1, because Folder_Search drops files without a hit.
        /// </summary>
        public int mHitNum;
    }

    public unsafe struct SearchResult_Folder
    {
        public SearchResult_Struct mHeader;
        public GeneralFolder mGeneral;
        public int mFolderNum;
        public SearchResult_Folder* mFolders;
        public int mFileNum;
        public SearchResult_File* mFiles;

        /// <summary>
        /// Frees everything below, then this struct's own block. It suits a folder allocated on its
        /// own, such as the one dllFolderParser_search builds; entries inside an array go with
        /// their array instead.
        /// </summary>
        public void Release()
        {
            Release_Below();
            fixed (SearchResult_Folder* folder = &this) Utils.System_Free(folder);
        }
        /// <summary>
        /// Frees everything below, and the path, but not the struct itself. It suits a subfolder
        /// held inline in an array or a struct held by value.
        /// </summary>
        internal void Release_Below()
        {
            for (int i = 0; i < mFolderNum; ++i) mFolders[i].Release_Below();
            for (int i = 0; i < mFileNum; ++i) Utils.System_Free(mFiles[i].Path);
            Utils.System_Free(mFolders);
            Utils.System_Free(mFiles);
            Utils.System_Free(mGeneral.Path);
        }
    }

    public static unsafe class Native
    {
        /// <summary>
        /// Slot of the parser table whose mType chooses count or search; it has no parse delegate.
        /// </summary>
        public const int _FileParser_SearchCounter = 0;
        /// <summary>
        /// Stream values index a counter's mArray and the search flags, so they must stay within
        /// 0..3. Since Code is 0, a zero-filled stream array means all code.
        /// </summary>
        public const byte Stream_Code = 0, Stream_Comment = 1, Stream_Directive = 2, Stream_String = 3;

        static StringUni_New_Delegate mStringUni_New;
        static StringUni_Free_Delegate mStringUni_Free;

        static readonly SearchFileType_List* mFileTypes;
        /// <summary>
        /// Slot 0 stays zeroed (count mode, no parser); slot 1 holds the C family splitter.
        /// </summary>
        static readonly FileParser* mFileParsers;
        const int mFileParserNum = 2;

        static Native()
        {
            var expands = new[] { ".c", ".cpp", ".h", ".hpp", ".cs", ".txt" };
            mFileTypes = (SearchFileType_List*)Utils.System_Alloc(sizeof(SearchFileType_List));
            mFileTypes->mNum = expands.Length;
            mFileTypes->mArray = (SearchFileType*)Utils.System_Alloc(expands.Length * sizeof(SearchFileType));
            for (int i = 0; i < expands.Length; ++i)
            {
                mFileTypes->mArray[i].mFileExpand0 = (byte*)Marshal.StringToHGlobalAnsi(expands[i]);
                // .txt gets no parser, so its streams stay zero and every char counts as code; all
                // other types share slot 1.
                mFileTypes->mArray[i].mFileParser = expands[i] == ".txt" ? -1 : 1;
            }
            // Slot 0 counts or searches; slot 1 splits the C family.
            mFileParsers = (FileParser*)Utils.System_Alloc(mFileParserNum * sizeof(FileParser));
            // The GCHandle keeps the delegate from being collected while only its handle, stored
            // as a pointer, refers to it.
            mFileParsers[1].mFileParse = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(new FileParse_Delegate(CFamily_Parse)));
        }

        /// <summary>
        /// Must run before any parse or search, because File_Parse calls both delegates for every
        /// file it reads.
        /// </summary>
        public static void service_delegate_set(StringUni_New_Delegate aStringUni_New, StringUni_Free_Delegate aStringUni_Free)
        {
            mStringUni_New = aStringUni_New;
            mStringUni_Free = aStringUni_Free;
        }

        /// <summary>
        /// Returns the shared table itself, not a copy.
        /// </summary>
        public static SearchFileType_List* searchfiletype_list_get() { return mFileTypes; }

        /// <summary>
        /// Ordinal and case-insensitive, so "UP.CPP" matches ".cpp". An unlisted extension such as
        /// ".java", or "" for a name without one, gives -1.
        /// </summary>
        static int FileType_Find(string aExpand)
        {
            for (int i = 0; i < mFileTypes->mNum; ++i)
            {
                if (string.Equals(new string((sbyte*)mFileTypes->mArray[i].mFileExpand0), aExpand, StringComparison.OrdinalIgnoreCase)) return i;
            }
            return -1;
        }

        public static FileParser* dll_fileparsers_get_byexpand0(byte* aExpand0)
        {
            var type = FileType_Find(new string((sbyte*)aExpand0));
            // An unlisted type and .txt (parser -1) both give null.
            if (type < 0 || mFileTypes->mArray[type].mFileParser < 0) return null;
            return &mFileParsers[mFileTypes->mArray[type].mFileParser];
        }

        public static FileParser_List* dll_fileparsers_get()
        {
            var list = (FileParser_List*)Utils.System_Alloc(sizeof(FileParser_List));
            list->FileParserTable = (FileParser*)Utils.System_Alloc(mFileParserNum * sizeof(FileParser));
            // Copies the entries, so a caller can set slot 0's mType to choose the mode without
            // changing Native's table.
            for (int i = 0; i < mFileParserNum; ++i) list->FileParserTable[i] = mFileParsers[i];
            return list;
        }

        /// <summary>
        /// C family: // and /* */ are comment; a line whose first non-blank char is # is directive
        /// to its end (comments inside stay comment); elsewhere "..." and '...' with backslash
        /// escapes, ending at the closing quote or the line's end, are string; the rest is code.
        /// </summary>
        static void CFamily_Parse(char* aText, int aLength, byte* aStreams)
        {
            const int Base = 0, LineComment = 1, BlockComment = 2, Quoted = 3;
            int state = Base;
            bool directive = false, blank = true;
            // The quote that opened the current string, so an apostrophe inside "..." does not
            // close it.
            char quote = '\0';
            for (int i = 0; i < aLength; ++i)
            {
                char c = aText[i];
                // Past the end, next is '\0', so a last lone '/' or backslash never reads or
                // writes beyond aLength.
                char next = i + 1 < aLength ? aText[i + 1] : '\0';
                if (c == '\n')
                {
                    blank = true;
                    // Inside a block comment the newline is comment too, and the comment runs on
                    // into the next line.
                    if (state == BlockComment) { aStreams[i] = Stream_Comment; continue; }
                    state = Base;
                    directive = false;
                    // Otherwise the newline ends any line comment, string or directive, and it
                    // counts as code.
                    aStreams[i] = Stream_Code;
                    continue;
                }
                switch (state)
                {
                    case LineComment:
                        aStreams[i] = Stream_Comment;
                        break;
                    case BlockComment:
                        aStreams[i] = Stream_Comment;
                        if (c == '*' && next == '/') { aStreams[++i] = Stream_Comment; state = Base; }
                        break;
                    case Quoted:
                        aStreams[i] = Stream_String;
                        // A backslash takes the next char with it, so an escaped quote does not
                        // close the string. Before a newline or at the end it takes nothing, and
                        // that newline then ends the string.
                        if (c == '\\' && next != '\n' && next != '\0') aStreams[++i] = Stream_String;
                        else if (c == quote) state = Base;
                        break;
                    default:
                        // blank is still true only when no non-white char came earlier on this
                        // line, so "  # define" is a directive and "x # y" is not.
                        if (c == '#' && blank) directive = true;
                        if (c == '/' && (next == '/' || next == '*'))
                        {
                            // next is a real char here, so i + 1 is still below aLength.
                            aStreams[i] = aStreams[i + 1] = Stream_Comment;
                            state = next == '/' ? LineComment : BlockComment;
                            ++i;
                        }
                        else if (!directive && (c == '"' || c == '\''))
                        {
                            aStreams[i] = Stream_String;
                            state = Quoted;
                            quote = c;
                        }
                        else aStreams[i] = directive ? Stream_Directive : Stream_Code;
                        break;
                }
                if (!char.IsWhiteSpace(c)) blank = false;
            }
        }

        public static FolderParser* dllFolderParser_new()
        {
            return (FolderParser*)Utils.System_Alloc(sizeof(FolderParser));
        }
        public static void dllFolderParser_delete(FolderParser* aParser)
        {
            Utils.System_Free(aParser);
        }

        /// <summary>
        /// Subfolders, or files of a listed type, by ordinal name; none for a missing folder.
        /// </summary>
        static string[] Folder_Entries(string aPath, bool aFiles)
        {
            // A missing folder yields no entries rather than an exception.
            if (!Directory.Exists(aPath)) return new string[0];
            // Files of unlisted types never reach File_Parse.
            var entries = aFiles ? Directory.GetFiles(aPath).Where(f => FileType_Find(Path.GetExtension(f)) >= 0).ToArray() : Directory.GetDirectories(aPath);
            // Ordinal order puts uppercase before lowercase: "Sub2" before "sub", "UP.CPP" before
            // "notes.txt".
            Array.Sort(entries, StringComparer.Ordinal);
            return entries;
        }

        /// <summary>
        /// Reads one file, decodes it through the service callbacks and splits it into streams;
        /// then the count/search slot's mode says whether it fills aCounter or counts the hits of
        /// aRequest, which it returns.
        /// </summary>
        static int File_Parse(FileParser_List* aList, string aPath, Counter_Streams* aCounter, SearchRequest* aRequest)
        {
            var type = FileType_Find(Path.GetExtension(aPath));
            var mode = aList->FileParserTable[_FileParser_SearchCounter].mType;
            // In search mode, a file whose type was not chosen is skipped before it is read. In
            // count mode aRequest is null and every listed type is read.
            if (mode == FileParserType_Search && !List_Contains(aRequest->FileTypes, type)) return 0;

            var bytes = File.ReadAllBytes(aPath);
            IntPtr text;
            // The decoded text is then scanned up to its 0 terminator to get its length.
            fixed (byte* data = bytes) text = mStringUni_New((IntPtr)data, bytes.Length);
            var chars = (char*)text;
            int length = 0;
            while (chars[length] != 0) ++length;

            int hits = 0;
            // Zeroed, so a file with no parser is all Stream_Code.
            var streams = new byte[length];
            fixed (byte* stream = streams)
            {
                var parser = mFileTypes->mArray[type].mFileParser;
                // The delegate comes from the caller's list copy, indexed by the type's parser
                // slot.
                var parse = parser < 0 ? null : aList->FileParserTable[parser].mFileParse;
                if (parse != null) ((FileParse_Delegate)GCHandle.FromIntPtr((IntPtr)parse).Target)(chars, length, stream);

                if (mode == FileParserType_Search) hits = Streams_Search(chars, stream, length, aRequest);
                else Streams_Count(chars, stream, length, aCounter);
            }
            // Freed only after counting or searching, because both read chars.
            mStringUni_Free(text);
            return hits;
        }

        static bool List_Contains(List_int* aList, int aValue)
        {
            for (int i = 0; i < aList->mNum; ++i) if (aList->mArray[i] == aValue) return true;
            return false;
        }

        /// <summary>
        /// The root counter takes the lines, a last line without a line break included; each
        /// stream the lines that hold its non-blank chars (its Lines too) and those chars (Chars).
        /// </summary>
        static void Streams_Count(char* aText, byte* aStreams, int aLength, Counter_Streams* aCounter)
        {
            var lines = new ulong[4];
            var chars = new ulong[4];
            var used = new bool[4];
            // Runs to aLength inclusive, so a last line without a line break is still closed:
            // "a\nb" gives 2 lines, "a\n" gives 1, an empty file 0.
            for (int i = 0; i <= aLength; ++i)
            {
                if (i == aLength ? i > 0 && aText[i - 1] != '\n' : aText[i] == '\n')
                {
                    ++aCounter->mValue;
                    // A stream's line counts once however many of its chars the line holds; blank
                    // lines count only at the root.
                    for (int k = 0; k < 4; ++k) if (used[k]) { ++lines[k]; used[k] = false; }
                }
                else if (i < aLength && !char.IsWhiteSpace(aText[i]))
                {
                    // Only non-white chars count, and '\r' is white space, so CRLF files count the
                    // same as LF ones.
                    used[aStreams[i]] = true;
                    ++chars[aStreams[i]];
                }
            }
            for (int k = 0; k < 4; ++k)
            {
                var stream = &aCounter->mArray[k];
                // Assigned rather than added, so aCounter must start at zero; the stream and its
                // Lines child carry the same number.
                stream->mValue = stream->mArray[0].mValue = lines[k];
                stream->mArray[1].mValue = chars[k];
            }
        }

        /// <summary>
        /// Counts the word wholly inside runs of the enabled streams, left to right without overlap.
        /// </summary>
        static int Streams_Search(char* aText, byte* aStreams, int aLength, SearchRequest* aRequest)
        {
            var word = aRequest->Word;
            int wordLength = 0;
            while (word[wordLength] != 0) ++wordLength;
            var enabled = new[] { aRequest->Code, aRequest->Comment, aRequest->Directive, aRequest->String };

            int hits = 0;
            // Each pass takes one run of equal stream values from start to end. For example, "x //
            // x" is a Code run "x " and a Comment run "// x"; a word crossing two runs is never
            // found.
            for (int start = 0, end; start < aLength; start = end)
            {
                for (end = start + 1; end < aLength && aStreams[end] == aStreams[start]; ++end) { }
                if (!enabled[aStreams[start]]) continue;
                for (int i = start; i + wordLength <= end;)
                {
                    // A hit jumps past the word, so "aaa" holds "aa" once.
                    if (Word_Match(aText + i, word, wordLength, aRequest->CaseInsensitive)) { ++hits; i += wordLength; }
                    else ++i;
                }
            }
            return hits;
        }

        static bool Word_Match(char* aText, char* aWord, int aLength, bool aCaseInsensitive)
        {
            for (int i = 0; i < aLength; ++i)
            {
                char c1 = aText[i], c2 = aWord[i];
                // Each char is upper-cased on its own with the invariant culture.
                if (aCaseInsensitive) { c1 = char.ToUpperInvariant(c1); c2 = char.ToUpperInvariant(c2); }
                if (c1 != c2) return false;
            }
            return true;
        }

        public static void dllFolderParser_parse(FolderParser* aParser, FileParser_List* aList, sbyte* aRoot)
        {
            var root = (Data_Folder*)Utils.System_Alloc(sizeof(Data_Folder));
            // true marks the top folder, whose direct children get a null parent.
            Folder_Parse(aList, Module1.StringWideToString(aRoot), root, null, true);
            aParser->Root = root;
        }

        /// <summary>
        /// Fills aFolder and all below it; the root's direct children are left for the form to
        /// link to the root.
        /// </summary>
        static void Folder_Parse(FileParser_List* aList, string aPath, Data_Folder* aFolder, Data_Folder* aParent, bool aRoot)
        {
            Entry_Init(aFolder, aPath, aParent);
            // A folder points to itself. Files keep null from zeroed memory, which is how
            // Histogram_Values tells them apart.
            aFolder->mFolderData = aFolder;
            // Children of the root get null here; deeper ones point at their folder.
            var parent = aRoot ? null : aFolder;

            var folders = Folder_Entries(aPath, false);
            aFolder->mFolderNum = folders.Length;
            aFolder->mFolders = (Data_Folder*)Utils.System_Alloc(folders.Length * sizeof(Data_Folder));
            for (int i = 0; i < folders.Length; ++i)
            {
                Folder_Parse(aList, folders[i], &aFolder->mFolders[i], parent, false);
                // Each child is complete before it is added, so folder totals sum from the bottom
                // up.
                Histogram.Counter_Streams_Add(&aFolder->mCounterData, &aFolder->mFolders[i].mCounterData);
            }

            var files = Folder_Entries(aPath, true);
            aFolder->mFileNum = files.Length;
            aFolder->mFiles = (Data_Folder*)Utils.System_Alloc(files.Length * sizeof(Data_Folder));
            for (int i = 0; i < files.Length; ++i)
            {
                Entry_Init(&aFolder->mFiles[i], files[i], parent);
                // Passes no request, so this needs the list in count mode.
                File_Parse(aList, files[i], &aFolder->mFiles[i].mCounterData, null);
                Histogram.Counter_Streams_Add(&aFolder->mCounterData, &aFolder->mFiles[i].mCounterData);
            }
        }

        static void Entry_Init(Data_Folder* aEntry, string aPath, Data_Folder* aParent)
        {
            aEntry->mPath = Utils.StringUni_StringWide_New(aPath);
            aEntry->mParent = aParent;
            // The entry's name is the last path segment; its path is the full one.
            Histogram.Counter_Streams_Init(&aEntry->mCounterData, Utils.StringUni_StringWide_New(Module1.Path_Name(aPath)));
        }

        public static void dllFolderParser_search(FolderParser* aParser, FileParser_List* aList, sbyte* aRoot, SearchRequest* aRequest)
        {
            var root = (SearchResult_Folder*)Utils.System_Alloc(sizeof(SearchResult_Folder));
            *root = Folder_Search(aList, Module1.StringWideToString(aRoot), aRequest);
            aParser->Search = root;
        }

        /// <summary>
        /// The result of aPath: its subfolders that hold a file with a hit, and its files with a hit.
        /// </summary>
        static SearchResult_Folder Folder_Search(FileParser_List* aList, string aPath, SearchRequest* aRequest)
        {
            var folders = new List<SearchResult_Folder>();
            foreach (var path in Folder_Entries(aPath, false))
            {
                var folder = Folder_Search(aList, path, aRequest);
                // Subfolders with no hit below them are dropped and their blocks freed; the top
                // folder is kept even when empty.
                if (folder.mFolderNum + folder.mFileNum > 0) folders.Add(folder);
                else folder.Release_Below();
            }
            var files = new List<SearchResult_File>();
            foreach (var path in Folder_Entries(aPath, true))
            {
                var hits = File_Parse(aList, path, null, aRequest);
                if (hits == 0) continue;
                // PathByteNum is two bytes per UTF-16 char, terminator excluded.
                var file = new SearchResult_File { Path = Utils.StringUni_StringWide_New(path), PathByteNum = path.Length * 2, mHitNum = hits };
                file.mHeader.mType = (int)SearchResult_Type_File;
                files.Add(file);
            }

            var result = new SearchResult_Folder { mFolderNum = folders.Count, mFolders = Array_New(folders), mFileNum = files.Count, mFiles = Array_New(files) };
            result.mHeader.mType = (int)SearchResult_Type_Folder;
            result.mGeneral.Path = Utils.StringUni_StringWide_New(aPath);
            result.mGeneral.PathByteNum = aPath.Length * 2;
            return result;
        }

        static T* Array_New<T>(List<T> aItems) where T : unmanaged
        {
            // An empty list still gets a one-byte block from System_Alloc.
            var array = (T*)Utils.System_Alloc(aItems.Count * sizeof(T));
            for (int i = 0; i < aItems.Count; ++i) array[i] = aItems[i];
            return array;
        }

        public static GeneralFolder* SearchResult_Folder_General(SearchResult_Folder* aFolder)
        {
            // A pointer into the folder itself, valid only while the folder lives.
            return &aFolder->mGeneral;
        }
    }
}
