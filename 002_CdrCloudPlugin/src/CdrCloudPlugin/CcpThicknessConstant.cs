/*
 * Uniform Thickness presets from 0 to 5. They are writable statics, so reassigning one changes the
 * value every later reader gets.
 */
using System.Windows;

namespace CdrCloudPlugin;

/// <summary>
/// 卡片常量
/// </summary>
public static class CcpThicknessConstant
{
    #region 卡片厚度

    public static Thickness THICKNESS_0 = new Thickness(0);
    public static Thickness THICKNESS_1 = new Thickness(1);
    public static Thickness THICKNESS_2 = new Thickness(2);
    public static Thickness THICKNESS_3 = new Thickness(3);
    public static Thickness THICKNESS_4 = new Thickness(4);
    public static Thickness THICKNESS_5 = new Thickness(5);

    #endregion
}
