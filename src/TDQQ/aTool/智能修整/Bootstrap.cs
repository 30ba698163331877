/*
 * Declares an empty public class that has no fields, methods or behavior.
 */
namespace TDQQ.aTool.智能修整
{
    public class Bootstrap
    {
    }
}
