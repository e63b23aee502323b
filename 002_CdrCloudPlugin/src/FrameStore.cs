/*
 * Static holder of two private nested types: a shuffle state over a list of frame records, and the
 * record itself.
 */
using System.Collections.Generic;

internal static class FrameStore
{
    private sealed class ShuffleState
    {
        private List<FrameRecord> records;
        private long totalLength;
        private int index;
    }
    private sealed class FrameRecord
    {
        internal int width;
        internal int height;
        internal int stride;
        internal int dpiX;
        internal int dpiY;
        /// <summary>
        /// Offsets and lengths are long, so values past int.MaxValue fit.
        /// </summary>
        internal long offsetA;
        internal long offsetB;
        internal long lengthA;
        internal long lengthB;
        internal long checksum;
        internal byte flags;
    }
}
