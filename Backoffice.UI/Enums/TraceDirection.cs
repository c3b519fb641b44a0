/*
 * Choice between the two directions a trace can run: backward or forward.
 */
namespace Backoffice.UI.Enums;

public enum TraceDirection
{
    Backward,
    Forward
}
