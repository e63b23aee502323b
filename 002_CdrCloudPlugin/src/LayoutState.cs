/*
 * Static layout state for two wrap panels: id and index lists, flags, texts, a counter and
 * drag-tracking fields.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;

internal class LayoutState
{
    private static readonly NLog.Logger logger;
    private static string firstText;
    private static string secondText;
    private static string thirdText;
    private static bool firstFlag;
    private static bool secondFlag;
    private static List<long> firstIds;
    private static List<long> secondIds;
    private static List<int> firstIndexes;
    private static List<int> secondIndexes;
    private static bool thirdFlag;
    private static WrapPanel firstPanel;
    private static WrapPanel secondPanel;
    /// <summary>
    /// Point is a value type, so startPoint always holds coordinates and reads (0,0) before any
    /// assignment.
    /// </summary>
    private static Point startPoint;
    private static bool isDragging;
    private static Border dragBorder;
    private static int counter;
}
