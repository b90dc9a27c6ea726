/*
 * Holds two routine kind labels, Procedure and Function, as constants.
 */
namespace Miberia.Snow.Constants;

public class RoutineType
{
    public const string Procedure = "Procedure";
    public const string Function = "Function";
}
