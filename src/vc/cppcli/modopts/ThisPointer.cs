/*
 * Declares an empty internal class, with no fields, methods or behavior.
 */
namespace vc.cppcli.modopts
{
    class ThisPointer
    {
    }
}
