using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using System.Diagnostics.CodeAnalysis;
using static Miberia.AnsiSql.AST.NameFormat;

namespace Miberia.Snow.TSqlToSnow.XML;

/// <summary>
/// Decides whether a subquery's selected value is sourced from text, so that a raw-text XML
/// store can keep it as text.
/// <para>
/// The subquery must read plain named tables only. A column reference must resolve to a
/// declared character type. A column converted to <c>XML</c> passes when its declared type is
/// character data, or when it has no declared type and its table is unknown to the symbol
/// table. A value that reads no column at all passes.
/// </para>
/// </summary>
public static class TSqlXmlRawTextStoreAdmission
{
    public static bool ReadsNamedTablesOnly( SqlSelectBody query ) => TryCollectNamedTables( query, out _ );

    /// <summary>
    /// Admits a subquery that reads named tables only and whose first selected value is
    /// text-sourced. When that value is a conversion to <c>XML</c>, the subquery must already
    /// be XML as well.
    /// </summary>
    public static bool YieldsTextSourcedSubquery( SqlSubQuery subquery, SqlSelectBody query, TSqlPreProcessContext ctx )
    {
        // Only the first selected column is examined; a subquery used as a value is expected to
        // select one column.
        var value = query.Columns.First;
        if( !ReadsNamedTablesOnly( query ) || !YieldsTextSourcedValue( value, query, ctx ) )
        {
            return false;
        }

        // The alias is stripped again here because the conversion check needs the bare expression,
        // not the aliased wrapper.
        if( value is SqlExprAliasBase aliased )
        {
            value = aliased.Expr;
        }

        // A text-sourced conversion to XML is admitted only when the subquery is already treated
        // as XML, so the conversion is not dropped from a context that still expects text.
        return !TryGetXmlConversionOperand( value, out _ )
            || TSqlXmlImplicitConversion.IsAlreadyXml( subquery, ctx );
    }

    public static bool YieldsTextSourcedValue( SqlExpr value, SqlSelectBody query, TSqlPreProcessContext ctx )
    {
        var expr = value;
        if( value is SqlExprAliasBase aliased )
        {
            expr = aliased.Expr;
        }

        // A bare column must resolve to a declared character type; an unresolved column or an
        // unknown type rejects the value.
        if( AsColumnReference( expr ) is { } column )
        {
            return TryResolveColumn( column, query, ctx, out var type, out _ ) && IsCharacterType( type );
        }

        // A non-conversion expression is admitted only when no column is read anywhere in it, for
        // example a literal or a variable.
        if( !TryGetXmlConversionOperand( expr, out var operand ) )
        {
            return !ReadsColumn( expr );
        }

        // A converted operand that is not a plain column, such as a concatenation, passes only
        // when it reads no column at all.
        if( AsColumnReference( operand ) is not { } operandColumn )
        {
            return !ReadsColumn( operand );
        }

        // A column of a table the symbol table does not know has no declared type, so it is given
        // the benefit of the doubt; a known table with an unresolved column is rejected.
        return TryResolveColumn( operandColumn, query, ctx, out var operandType, out var tableIsKnown )
            && (IsCharacterType( operandType ) || (operandType is null && !tableIsKnown));
    }

    public static bool DefinesCommonTableExpression( SqlWithCte query )
    {
        foreach( var element in query.CTEs )
        {
            if( element is SqlCommonTableExpression )
            {
                return true;
            }
        }

        return false;
    }

    private static SqlExprName? AsColumnReference( SqlExpr value ) =>
        value is SqlExprName name and not TSqlAtNameExpr ? name : null;

    private static bool IsCharacterType( SqlSymbolType? type ) =>
        type is not null && TSqlPlusSemantics.IsCharacterType( type.Value );

    /// <summary>
    /// Gets the operand of a <c>CAST</c> to <c>XML</c> or of a conversion function call whose
    /// target names the <c>XML</c> type.
    /// </summary>
    private static bool TryGetXmlConversionOperand( SqlExpr value, [NotNullWhen( true )] out SqlExpr? operand )
    {
        operand = null;
        if( value is SqlCastSpecification cast )
        {
            if( cast is { CastOperand.Operand: { HasValue1: true } castOperand, Target: SqlCastTargetType { TypeTarget: { Value: SqlType.Xml } } } )
            {
                operand = castOperand.Value1;
            }
        }
        else if( value is SqlFunctionExpr { ArgumentList: { } arguments }
                 && arguments.Arguments.Count >= 2
                 && TSqlXmlConvertTarget.NamesXmlType( arguments ) )
        {
            // The second argument is the converted value; the first is the target type checked by
            // NamesXmlType.
            operand = arguments.Arguments[1].GetExpr();
        }

        return operand is not null;
    }

    /// <summary>
    /// Resolves the declared type of a column through its source table, and whether that
    /// table is known to the symbol table.
    /// </summary>
    private static bool TryResolveColumn(
        SqlExprName column, SqlSelectBody query, TSqlPreProcessContext ctx, out SqlSymbolType? type, out bool tableIsKnown )
    {
        type = null;
        tableIsKnown = false;
        // Collecting the tables again keeps this callable on its own, and a query with any derived
        // table, apply or other join kind fails resolution.
        if( !TryCollectNamedTables( query, out var tables ) || FindSourceTable( column, tables, new IdentifierNameComparer( ctx.SymbolResolver.KeyFactory ) ) is not { } table )
        {
            return false;
        }

        var tableName = table.GetName().GetName( Full );

        // For a qualified name only the right part names the column, so "t.c" looks up "c".
        var columnName = column.GetName( NameOnly );
        if( column is SqlQualifiedNameExprBase qualified && qualified.GetRightPart() is { } rightPart )
        {
            columnName = rightPart.GetName( NameOnly );
        }

        type = TSqlXmlImplicitConversion.ResolveColumnType( tableName, columnName, ctx );
        tableIsKnown = ctx.SymbolResolver.GetSymbol<ISymbol>( tableName ) is not null;
        return true;
    }

    /// <summary>
    /// Finds the table a column reads: a qualified column through its qualifier, a bare one
    /// only when the query reads a single table.
    /// </summary>
    private static SqlTableOrQueryFactor? FindSourceTable(
        SqlExprName column, List<SqlTableOrQueryFactor> tables, IdentifierNameComparer nameComparer )
    {
        if( column is not SqlQualifiedNameExprBase qualified )
        {
            // An unqualified column is attributed only when there is exactly one table; with
            // several it cannot be placed and resolution fails.
            return column is SqlSingleNameExpr or TSqlSingleNameExpr && tables.Count == 1
                ? tables[0]
                : null;
        }

        if( qualified.GetLeftPart() is not { } qualifier )
        {
            return null;
        }

        var qualifierName = qualifier.GetName( Full );

        return tables.FirstOrDefault( table => NamesTable( qualifierName, table, nameComparer ) );
    }

    /// <summary>
    /// Matches a qualifier against the table's alias when it has one, otherwise against the
    /// table's name in either of its spellings, using the same
    /// <see cref="IdentifierNameComparer"/> the symbol resolution uses.
    /// </summary>
    private static bool NamesTable( string qualifierName, SqlTableOrQueryFactor table, IdentifierNameComparer nameComparer )
    {
        // Once a table has an alias its own name no longer qualifies its columns, so only the
        // alias is compared.
        if( table.GetTableAlias() is { } alias )
        {
            return nameComparer.Equals( qualifierName, alias.GetName( Full ) );
        }

        var tableName = table.GetName();

        var spelledName = tableName.GetName( Full );

        // Both the full spelling and the short form are tried so that "dbo.T" and "T" each match a
        // qualifier.
        return nameComparer.Equals( qualifierName, spelledName )
            || nameComparer.Equals( qualifierName, tableName.GetName( NameOnly ) );
    }

    private static bool TryCollectNamedTables( SqlSelectBody query, out List<SqlTableOrQueryFactor> tables )
    {
        tables = [];
        // A query without FROM reads no tables and still counts as reading named tables only.
        if( query.FromClause is not { } from )
        {
            return true;
        }

        Stack<SqlFromElement> pending = new();
        foreach( var table in from.Tables ) pending.Push( table );
        while( pending.Count > 0 )
        {
            switch( pending.Pop() )
            {
                case SqlTableOrQueryFactor table:
                    tables.Add( table );
                    break;
                case SqlParenthesizedJoinedTable { Element: var element }:
                    pending.Push( element );
                    break;
                // Only natural, qualified and cross joins with a second operand are unfolded;
                // anything else, including a subquery factor's join shapes, ends the walk with
                // false.
                case SqlJoinedTable { Join: SqlNaturalQualifiedJoin or SqlCrossJoin } joined when joined.Join.TableReference2.HasValue:
                    pending.Push( joined.TableReference );
                    pending.Push( joined.Join.TableReference2.Value );
                    break;
                default:
                    // Any other element, such as a derived table, makes the whole query
                    // inadmissible.
                    return false;
            }
        }

        return true;
    }

    private static bool ReadsColumn( SqlExpr value )
    {
        Stack<Compound> scan = new();
        scan.Push( value );
        while( scan.Count > 0 )
        {
            switch( scan.Pop() )
            {
                case SqlExpr expr when AsColumnReference( expr ) is not null:
                    return true;
                // Only the argument list of a function is scanned, so the function's own name is
                // never mistaken for a column.
                case SqlFunctionExpr function:
                    if( function.ArgumentList is { } argumentList )
                    {
                        scan.Push( argumentList );
                    }
                    break;
                case var children:
                    foreach( var child in children.Children( false ) ) scan.Push( child );
                    break;
            }
        }

        return false;
    }

}
