/*
 * Holds three progress stage keys, each equal to its member name.
 */
namespace Miberia.Snow.Constants;

public static class ProgressDescriptorKey
{
    public const string Parsing = "Parsing";
    public const string Conversion = "Conversion";
    public const string Writer = "Writer";
}
