// The namespace CIRPub.Logs is imported by the Monitor but none of its types are used. A namespace
// is recorded in an assembly only through a type declared in it, hence this internal marker.
namespace CIRPub.Logs
{
    internal static class LogsNamespace
    {
    }
}
