using System.Collections.Generic;

namespace CdrCloudPlugin
{
    public class Page<T>
    {
    }
}
