/*
 * Stand-in for the drawing application's interop type. The real assembly of this name comes with
 * the application and takes this one's place on an install; the add-on only holds the host's
 * application object in fields of this type.
 */
namespace Corel.Interop.VGCore
{
    public interface Application
    {
    }
}
