namespace Miberia.Snow.TSqlToSnow.SystemTables;

using System.Collections.Generic;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;

/// <summary>
/// The signature a routine definition read is named by once it reads the <c>INFORMATION_SCHEMA</c> routine views: the routine's parameter
/// types in declaration order, each written as its signature element.
/// </summary>
public static class DefinitionCatalogSignature
{
    /// <summary>The signature element each parameter type is written as.</summary>
    private static readonly ImmutableDictionary<SqlType, string> SignatureElements = ImmutableDictionary
        .Create<SqlType, string>()
        .Add(SqlType.Int, "INT")
        .Add(SqlType.Integer, "INTEGER")
        .Add(SqlType.Bigint, "BIGINT")
        .Add(SqlType.Smallint, "SMALLINT")
        .Add(SqlType.Tinyint, "TINYINT")
        .Add(SqlType.Decimal, "DECIMAL")
        .Add(SqlType.Numeric, "NUMERIC")
        .Add(SqlType.Number, "NUMBER")
        .Add(SqlType.Number, "NUMBER")
        .Add(SqlType.Float, "FLOAT")
        .Add(SqlType.Real, "REAL")
        .Add(SqlType.Boolean, "BOOLEAN")
        .Add(SqlType.Char, "VARCHAR")
        .Add(SqlType.NChar, "VARCHAR")
        .Add(SqlType.Varchar, "VARCHAR")
        .Add(SqlType.NVarchar, "VARCHAR")
        .Add(SqlType.Text, "VARCHAR")
        .Add(SqlType.NVarChar2, "VARCHAR")
        .Add(SqlType.Date, "DATE")
        .Add(SqlType.Time, "TIME")
        .Add(SqlType.Datetime, "DATETIME")
        .Add(SqlType.DateTime2, "DATETIME")
        .Add(SqlType.Datetime, "DATETIME");

    /// <summary>
    /// Gets the signature of the routine <paramref name="routine"/>, in declaration order; or <c>false</c> when a parameter has no signature element.
    /// </summary>
    public static bool TryBuild(IDdlSymbol routine, ISymbolResolverContext ctx, out string signature)
    {
        // Empty stays the result on failure as well as for a routine without parameters; only the
        // return value tells these apart.
        signature = string.Empty;

        var elements = new List<string>();
        foreach (var parameter in DefinitionCatalogRead.RoutineParameters(routine, ctx))
        {
            // A parameter that is not an input, or whose type has no signature element, leaves the signature unknown.
            if (parameter.Mode is not (ParameterModeKind.DefaultMode or ParameterModeKind.In)
                || parameter.Type?.Value is not { } type
                || !SignatureElements.TryGetValue(type, out var element))
            {
                return false;
            }

            // Several source types collapse to one element: every character type becomes VARCHAR
            // and every date-time variant becomes DATETIME.
            elements.Add(element);
        }

        // For example, an INT parameter followed by an NVARCHAR one gives "INT, VARCHAR". No
        // parameters gives the empty string and still succeeds.
        signature = string.Join(", ", elements);
        return true;
    }
}
