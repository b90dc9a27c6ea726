/*
 * Supplies a declared SQL type for a value() call that reads a column shredded by a nodes() table
 * factor in the given select's FROM clause. It requires a two-argument call with a literal type
 * argument, and a table factor in the FROM clause's own scope whose nodes view matches the call's
 * column or correlation name. The unquoted type literal is parsed by the injected
 * ITSqlDeclaredTypeReader. uniqueidentifier maps to the predefined type; other types are returned
 * only when listed in MatchingDeclaredTypes, and everything else yields null.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.XML;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export(typeof(ITSqlXmlShreddedValueReadTyper))]
[method: ImportingConstructor]
public class TSqlXmlShreddedValueReadTyper(
    ITSqlDeclaredTypeReader declaredTypeReader) : ITSqlXmlShreddedValueReadTyper
{
    /// <summary>
    /// Any parsed declared type whose SqlType is missing from this set makes TryGetDeclaredType
    /// return null.
    /// </summary>
    private static readonly HashSet<SqlType> MatchingDeclaredTypes =
    [
        SqlType.Money,
        SqlType.SmallMoney,
        SqlType.Smallint,
        SqlType.Tinyint,
        SqlType.Int,
        SqlType.Bigint,
        SqlType.Decimal,
        SqlType.Numeric,
        SqlType.Float,
        SqlType.Real,
        SqlType.Bool,
        SqlType.Bit,
        SqlType.Char,
        SqlType.NChar,
        SqlType.Varchar,
        SqlType.NVarchar,
        SqlType.Text,
        SqlType.NText,
        SqlType.Timestamp,
        SqlType.Date,
        SqlType.Time,
        SqlType.SmallDateTime,
        SqlType.Datetime,
        SqlType.DateTime2
    ];

    public SqlSymbolType? TryGetDeclaredType(SqlExpr expr, TSqlSelectBody selectBody)
    {
        if (expr is not SqlFunctionExpr { ArgumentList.Arguments.Count: 2 } call
            || TSqlXmlFunctionHandler.TryGetLiteralArgument(call.ArgumentList.Arguments, 1) is not { } typeLiteral
            || selectBody.FromClause is not { } fromClause)
            return null;
        if (!TSqlSelectOwnScope.Compounds(fromClause).OfType<SqlTableFactor>().Any(factor =>
            TSqlXmlNodesShredFactor.TryRead(factor) is { } nodesView
            && TSqlXmlShredReferenceScanner.IsShreddedValueCall(
                call, nodesView.ColumnName, nodesView.CorrelationName)))
            return null;
        var declaredType = declaredTypeReader.Read(
            TSqlXmlPathParser.UnquotePath(typeLiteral.Literal.Text));
        // uniqueidentifier reaches here as a user-defined symbol, so it is recognized by its
        // custom type and swapped for the predefined symbol.
        if (declaredType is SqlUserDefinedSymbolType udt
            && TSqlXmlShredReferenceScanner.IsUniqueIdentifierType(udt.CustomType))
            return TSqlPredefinedTypes.UniqueIdentifier;
        return declaredType != null && MatchingDeclaredTypes.Contains(declaredType.Value)
            ? declaredType
            : null;
    }
}
