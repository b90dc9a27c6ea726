using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>Reads the element name a read would print: the correlation name written on the
/// factor, else the object's own name.</summary>
public static class TSqlForXmlElementNameReader
{
    /// <summary>Whether <paramref name="factor"/> names a read's element. An object name
    /// may only be qualified by <paramref name="appliedSchema"/>; any other qualifier
    /// declines.</summary>
    public static bool TryRead(
        SqlTableOrQueryFactor factor,
        [NotNullWhen(true)] out string? elementName,
        string? appliedSchema = null)
    {
        elementName = null;
        // A correlation name wins over the object's own name, so FROM t AS x names elements x.
        if (factor.GetOption<SqlAsCorrelationName>()?.CorrelationName is { HasValue: true } correlation)
        {
            elementName = correlation.Value.GetName(NameFormat.Object);
            return !string.IsNullOrEmpty(elementName);
        }

        var names = factor.TableOrQuery.Names
            .Select(CommonUtils.StripIdentifierDelimiters)
            .Where(name => !string.IsNullOrEmpty(name)).ToList();
        // A two-part name is accepted only when its qualifier matches the applied schema, ignoring
        // case: dbo.t gives t when the schema is dbo.
        if (names.Count == 2 && !string.IsNullOrEmpty(appliedSchema)
            && names[0].Equals(appliedSchema, StringComparison.OrdinalIgnoreCase))
        {
            elementName = names[1];
            return !string.IsNullOrEmpty(elementName);
        }

        // Any other qualified name, or an empty one, declines.
        if (names.Count != 1)
        {
            return false;
        }

        elementName = names[0];
        return !string.IsNullOrEmpty(elementName);
    }
}
