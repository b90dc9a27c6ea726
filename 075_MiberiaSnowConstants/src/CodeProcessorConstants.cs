/*
 * Holds the suffix "_Processed", whose leading underscore is part of the value.
 */
namespace Miberia.Snow.Constants;

public static class CodeProcessorConstants
{
    public const string Processed = "_Processed";
}
