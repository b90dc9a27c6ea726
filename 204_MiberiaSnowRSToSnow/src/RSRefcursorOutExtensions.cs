using System;
using System.Linq;
using System.Runtime.InteropServices;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.SymbolTable;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Extension helpers for PostgreSQL functions that use <c>refcursor out</c> parameters.
/// </summary>
/// <remarks>
/// A parameter is recognized as a refcursor out parameter when it has mode <c>out</c> (or
/// <c>inout</c>) and its declared type name contains <c>refcursor</c> (case insensitive).
/// </remarks>
internal static class RSRefcursorOutExtensions
{
    internal static bool IsRefcursorOutParameter(this IParameterSymbol param)
    {
        // Both OUT and INOUT count; IN parameters never qualify.
        if (param.Mode is not (ParameterModeKind.Out or ParameterModeKind.InOut))
            return false;

        // A missing type gives an empty name, so the parameter is not treated as a refcursor.
        var typeName = param.Type?.Name ?? string.Empty;
        // This is a substring match, so any type name that contains refcursor, in any letter case,
        // qualifies.
        return typeName.Contains("refcursor", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Gets the name of the variable referenced by a procedure call argument (e.g. the
    /// <c>resultsetN</c> in <c>sp_name(resultset1)</c>), or an empty string when the argument is not
    /// a simple variable reference.
    /// </summary>
    internal static string GetVariableName(this SqlArgumentBase arg)
        => arg.GetExpr() is ISqlName name ? name.GetName(NameFormat.SimpleQualified) : string.Empty;
}
