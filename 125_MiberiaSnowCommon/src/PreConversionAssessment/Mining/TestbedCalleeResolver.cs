/*
 * Builds a callee key from a qualified function call: the resolved symbol's qualified name
 * followed by the parenthesized tail of its symbol key, so overloads stay distinct. Single-part
 * names are rejected before the symbol lookup, and a missing name, symbol or qualified name yields
 * null.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Callee resolution keyed by qualified name and signature. Resolution uses the migrated symbol identity, so
/// overloads are separate callees.
/// </summary>
[Export(typeof(ITestbedCalleeResolver))]
public sealed class TestbedCalleeResolver : ITestbedCalleeResolver
{
    public string? ResolveFunctionTarget(SqlFunctionExpr node, PreConversionAssessmentContext ctx)
    {
        ISqlName? name = node.GetName();
        if (name == null || !IsQualified(name)) return null;
        IFunctionSymbol? symbol = ctx.SymbolResolver?.GetSymbol<IFunctionSymbol>(name);
        if (symbol == null) return null;
        string qualifiedName = symbol.GetQualifiedName();
        if (string.IsNullOrEmpty(qualifiedName)) return null;
        return qualifiedName + Signature(symbol.Key?.Key);
    }

    /// <summary>
    /// Keeps the key from its first '(' onward, so a key ending in (INT) adds (INT); an empty key
    /// or one without '(' adds nothing.
    /// </summary>
    private static string Signature(string? key)
    {
        if (string.IsNullOrEmpty(key)) return string.Empty;
        int paren = key.IndexOf('(');
        return paren < 0 ? string.Empty : key.Substring(paren);
    }

    public bool IsQualified(ISqlName name)
    {
        int count = 0;
        // Stops at the second name part, so db.fn counts as qualified while fn alone does not.
        foreach (string _ in name.Names)
        {
            count++;
            if (count > 1) return true;
        }

        return false;
    }
}
