/*
 * Declares a static logger and imports the GongSolutions drag-and-drop namespaces.
 */
using System.Windows;
using System.Windows.Controls;

internal class DropHandler
{
    private static readonly NLog.Logger logger;
}
