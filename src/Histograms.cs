using System.Collections.Generic;
using System.Linq;
using QD;

namespace Histograms
{
    /// <summary>
    /// One counter of an entry. The root counter (id 0) holds the entry's lines; below it Code,
    /// Comment, Directive and String (ids 1-4), each with Lines and Chars (ids 5-12).
    /// </summary>
    public unsafe struct Counter_Streams
    {
        public sbyte* mName;
        public int mId;
        public ulong mValue;
        public int mNum;
        public Counter_Streams* mArray;
    }

    /// <summary>
    /// The fields that a folder and a file share: a Data_Folder pointer may be read as one.
    /// </summary>
    public unsafe struct Data_Node
    {
        public Counter_Streams mCounterData;
        public Data_Folder* mParent;
        public Data_Folder* mFolderData;
        public sbyte* mPath;

        public sbyte* Name() { return mCounterData.mName; }
    }

    /// <summary>
    /// A folder (mFolderData is itself) or a file (mFolderData is null, no children).
    /// </summary>
    public unsafe struct Data_Folder
    {
        public Counter_Streams mCounterData;
        public Data_Folder* mParent;
        public Data_Folder* mFolderData;
        public sbyte* mPath;
        public int mFolderNum;
        public Data_Folder* mFolders;
        public int mFileNum;
        public Data_Folder* mFiles;

        public sbyte* Name() { return mCounterData.mName; }
    }

    /// <summary>
    /// mDefNum series of mBinNum bins each; series i counts the files by the counter mDefs[i].
    /// </summary>
    public unsafe struct Counter_Histogram
    {
        public ulong mDefNum;
        public Counter_Streams** mDefs;
        public int mBinNum;
        public ulong* mBins;
    }

    public static unsafe class Histogram
    {
        static readonly sbyte*[] mCounterNames = new sbyte*[12];

        static Histogram()
        {
            var names = new[] { "Code", "Comment", "Directive", "String" };
            for (int i = 0; i < 4; ++i)
            {
                mCounterNames[i] = Utils.StringUni_StringWide_New(names[i]);
                mCounterNames[4 + 2 * i] = Utils.StringUni_StringWide_New("Lines");
                mCounterNames[5 + 2 * i] = Utils.StringUni_StringWide_New("Chars");
            }
        }

        /// <summary>
        /// Makes aCounter the root of an entry's 13 counters, all zero, named aName.
        /// </summary>
        public static void Counter_Streams_Init(Counter_Streams* aCounter, sbyte* aName)
        {
            var block = (Counter_Streams*)Utils.System_Alloc(12 * sizeof(Counter_Streams));
            for (int i = 0; i < 12; ++i)
            {
                block[i].mId = i + 1;
                block[i].mName = mCounterNames[i];
            }
            for (int i = 0; i < 4; ++i)
            {
                block[i].mNum = 2;
                block[i].mArray = block + 4 + 2 * i;
            }
            aCounter->mName = aName;
            aCounter->mId = 0;
            aCounter->mValue = 0;
            aCounter->mNum = 4;
            aCounter->mArray = block;
        }

        public static void Counter_Streams_Add(Counter_Streams* aTo, Counter_Streams* aFrom)
        {
            aTo->mValue += aFrom->mValue;
            for (int i = 0; i < aTo->mNum; ++i) Counter_Streams_Add(&aTo->mArray[i], &aFrom->mArray[i]);
        }

        public static Counter_Streams* Counter_Streams_Find(Counter_Streams* aCounter, int aId)
        {
            if (aCounter->mId == aId) return aCounter;
            for (int i = 0; i < aCounter->mNum; ++i)
            {
                var found = Counter_Streams_Find(&aCounter->mArray[i], aId);
                if (found != null) return found;
            }
            return null;
        }

        public static Counter_Histogram* histogram_create_muldef(ulong aDefNum, int** aDefs, int aBinNum)
        {
            var histogram = (Counter_Histogram*)Utils.System_Alloc(sizeof(Counter_Histogram));
            histogram->mDefNum = aDefNum;
            histogram->mDefs = (Counter_Streams**)Utils.System_Alloc((int)aDefNum * sizeof(Counter_Streams*));
            for (ulong i = 0; aDefs != null && i < aDefNum; ++i) histogram->mDefs[i] = (Counter_Streams*)aDefs[i];
            histogram->mBinNum = aBinNum;
            histogram->mBins = (ulong*)Utils.System_Alloc((int)aDefNum * aBinNum * sizeof(ulong));
            return histogram;
        }

        /// <summary>
        /// Series 0 is aCounter, series 1.. are aDefs. Each series takes from every file below
        /// aFolder the counter with its id; 10 bins from 0, each max / 10 + 1 wide.
        /// </summary>
        public static Counter_Histogram* histogram_create(Counter_Streams* aCounter, Data_Folder* aFolder, ref ulong aDefNum, ref int** aDefs)
        {
            var histogram = histogram_create_muldef(aDefNum + 1, null, 10);
            histogram->mDefs[0] = aCounter;
            for (ulong i = 0; i < aDefNum; ++i) histogram->mDefs[i + 1] = (Counter_Streams*)aDefs[i];

            for (ulong i = 0; i < histogram->mDefNum; ++i)
            {
                var values = new List<ulong>();
                Histogram_Values(aFolder, histogram->mDefs[i]->mId, values);
                var width = values.DefaultIfEmpty().Max() / (ulong)histogram->mBinNum + 1;
                foreach (var value in values) ++histogram->mBins[i * (ulong)histogram->mBinNum + value / width];
            }
            return histogram;
        }

        static void Histogram_Values(Data_Folder* aFolder, int aId, List<ulong> aValues)
        {
            if (aFolder->mFolderData == null) aValues.Add(Counter_Streams_Find(&aFolder->mCounterData, aId)->mValue);
            for (int i = 0; i < aFolder->mFolderNum; ++i) Histogram_Values(&aFolder->mFolders[i], aId, aValues);
            for (int i = 0; i < aFolder->mFileNum; ++i) Histogram_Values(&aFolder->mFiles[i], aId, aValues);
        }

        public static void list_todelete_RESET(ref Counter_Histogram* aHistogram)
        {
            if (aHistogram == null) return;
            Utils.System_Free(aHistogram->mDefs);
            Utils.System_Free(aHistogram->mBins);
            Utils.System_Free(aHistogram);
            aHistogram = null;
        }
    }
}
