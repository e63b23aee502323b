/*
 * Holds a list of UploadItem entries with a double progress and total size.
 */
using Corel.Interop.VGCore;
using System.Collections.Generic;

class UploadBatch
{
    private double progress;

    private List<UploadItem> items;

    private double totalSize;
}
