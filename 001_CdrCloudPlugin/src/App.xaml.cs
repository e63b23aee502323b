using System.Windows;

namespace CdrCloudPlugin
{
    public partial class App : Application
    {
    }
}
