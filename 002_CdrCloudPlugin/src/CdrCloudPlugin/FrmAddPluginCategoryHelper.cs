/*
 * Static helper state: a class logger and one shared list of Rectangle shapes, created empty when
 * the type loads.
 */
using System.Collections.Generic;
using System.Windows.Shapes;

namespace CdrCloudPlugin
{
    public class FrmAddPluginCategoryHelper
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private static readonly List<Rectangle> categoryRectangles = new List<Rectangle>();
    }
}
