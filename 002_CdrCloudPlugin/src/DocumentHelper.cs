/*
 * Holds a class-named static logger and one static cached name string shared by every caller.
 */
using Corel.Interop.VGCore;
using NLog;
using System.Windows;

class DocumentHelper
{
    private static Logger logger = LogManager.GetCurrentClassLogger();

    private static string cachedName;
}
