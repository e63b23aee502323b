/*
 * Keeps a class-named logger and the GongSolutions.Wpf.DragDrop assembly name as a compile-time
 * constant.
 */
using System.Windows;
using System.Windows.Controls;

class DragDropLogging
{
    private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

    private const string DragDropAssemblyName = "GongSolutions.Wpf.DragDrop";
}
