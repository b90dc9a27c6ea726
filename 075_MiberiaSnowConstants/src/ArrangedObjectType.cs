/*
 * Holds the string stored when an arranged object's type is unknown.
 */
namespace Miberia.Snow.Constants;

public static class ArrangedObjectType
{
    public const string Unknown = "unknown";
}
