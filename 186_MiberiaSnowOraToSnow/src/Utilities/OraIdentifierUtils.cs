/*
 * Normalizes Oracle identifiers for comparison and records range-variable names in a set. Names
 * starting with a double quote are unquoted; all other names are uppercased invariantly.
 */
namespace Miberia.Snow.OraToSnow.Utilities;

using Miberia.AnsiSql.AST;

using System.Linq;
using Miberia.Snow.Common;

public static class OraIdentifierUtils
{
    public static string Unquote(string name)
    {
        return LiteralEmitterUtils.RemoveQuotes(name);
    }

    public static string NormalizeIdentifier(string name)
    {
        return name.StartsWith('"')
            ? LiteralEmitterUtils.RemoveQuotes(name)
            : name.ToUpperInvariant();
    }

    public static void AddRangeVariable(HashSet<string> rangeVariables, ISqlName name)
    {
        if (name is null)
        {
            return;
        }

        // Empty segments are dropped. For example, sch."Emp" normalizes to SCH and Emp, and adds
        // "SCH.Emp" and "Emp".
        var normalizedSegments = name.Names
            .Where(segment => !string.IsNullOrEmpty(segment))
            .Select(NormalizeIdentifier)
            .ToList();
        if (!normalizedSegments.Any())
        {
            return;
        }

        rangeVariables.Add(string.Join('.', normalizedSegments));
        // The bare last segment is added so that unqualified references match too. Because the set
        // ignores duplicates, a single-segment name is stored once.
        rangeVariables.Add(normalizedSegments[^1]);
    }
}
