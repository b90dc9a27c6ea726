/*
 * Joins name parts with dots and drops null or empty parts: ("", "S", "T") gives "S.T".
 */
using System.Linq;

namespace Miberia.SnowFlake.SymbolTable.Utils;

internal static class SfSymbolTableUtils
{
    internal static string CreateQualifiedName(params string[] nameParts) => string.Join(".", nameParts.Where(str => !string.IsNullOrEmpty(str)));
}
