/*
 * Builds symbol lookup keys from names, turning dotted names into a qualified key of per-part
 * keys.
 */
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public static class SclSymbolKeyFactory
{
    public static ISymbolKey CreateKey(string name)
    {
        // Names without a dot skip splitting and become a simple key.
        if (name.IndexOf('.') == -1)
        {
            return new SymbolKey(name);
        }

        var nameParts = name
            .GetNameParts()
            .ToList();

        // Several parts each become a SymbolKey inside a QualifiedSymbolKey; a single part falls
        // back to a simple key.
        return nameParts.Count > 1
            ? new QualifiedSymbolKey(nameParts.Select(x => new SymbolKey(x)).ToList<ISymbolKey>())
            : new SymbolKey(nameParts.First());
    }
}
