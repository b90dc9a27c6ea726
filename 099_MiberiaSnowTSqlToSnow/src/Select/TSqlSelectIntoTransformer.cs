/*
 * Turns a T-SQL SELECT ... INTO into pieces a caller can assemble for Snowflake. Replace returns a
 * plain SELECT with the INTO clause left out and hands back the resolved target name.
 * CreateTableAs wraps a query in CREATE OR REPLACE TABLE ... AS, and EmitTableFunctionCall builds
 * TABLE(RESULT_SCAN(LAST_QUERY_ID())) to read the previous query's result. Call IsApplicable
 * first, because Replace casts without checking.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Select;

/// <summary>
///  Transform the SELECT INTO into a reordered SELECT and a CREATE TABLE ... AS statement with the new name
/// </summary>
[Export(typeof(ITSqlSelectIntoTransformer))]
public class TSqlSelectIntoTransformer : ITSqlSelectIntoTransformer
{
    private readonly SqlEmit sql = SqlEmit.Instance;
    private readonly TSqlEmit TSql = TSqlEmit.Instance;
    private static TSqlSelectIntoTransformer instance;
    /// <summary>
    /// Created on first access and shared afterwards; the class holds only read-only emitters and
    /// strings.
    /// </summary>
    public static TSqlSelectIntoTransformer Instance => instance ??= new ();
    private readonly string tableString = "TABLE";
    private readonly string lastQueryIdString = "LAST_QUERY_ID";
    private readonly string resultScanString = "RESULT_SCAN";

    /// <summary>
    /// False when there is no INTO clause, since ?. yields null, or when the first argument's
    /// expression is not a name.
    /// </summary>
    public bool IsApplicable(SqlSelect node)
        => node.SelectBody.IntoClause?.Arguments.First is SqlArgument {Expr: ISqlName} ;

    /// <inheritdoc/>
    public SqlSetQuery Replace(
        ISqlStatement node,
        TSqlToSnowContext ctx,
        out ISqlName tableName,
        bool usesTargetNameQualification = false
    )
    {
        var original = (TSqlSelectBody)((SqlSelect)node).SelectBody;
        // Rebuilds the clause list in a fixed order from FROM through OPTION, plus the first limit
        // clause or null if there is none. The INTO clause is not passed, which is how it
        // disappears from the SELECT.
        var reorderedBodyClauses = sql.SelectBodySequence(
            original.FromClause ,
            original.WhereClause ,
            original.GroupByClause ,
            original.HavingClause ,
            original.WindowsClause ,
            original.OrderByClause ,
            original.ForClause ,
            original.OptionClause ,
           original.SelectBodyClauses.FirstOrDefault(clause => clause is SfLimit or SqlLimitClause));
        /// resorting the select body clauses
        var reorderedSelectBody = TSql.SelectBody(
            original.StartOptions,
            original.Columns,
            reorderedBodyClauses
        );
        var intoClause = ((SqlSelect)node).SelectBody.IntoClause;
        tableName = (ISqlName)((SqlArgument)intoClause.Arguments.First).Expr;
        var useExistingNameQualification = ctx.UseExistingNameQualification;
        // With target qualification, the name is collapsed to one identifier in its qualified
        // form, and existing qualification is forced on for the lookup below.
        if (usesTargetNameQualification)
        {
            tableName = sql.SimpleName((SqlIdent)tableName.GetName(NameFormat.qualified));
            useExistingNameQualification = true;
        }

        tableName = ProcessNameResult(ctx, tableName, useExistingNameQualification);

        // When the rename decorations say the default schema was aligned for this SELECT, the
        // schema qualifier applied by the renaming is stripped again.
        if (node is SqlSelect sel
            && TSqlRenameTableDefaultSchemaDecorations.TryGetAlignTableRenameDefaultSchema(
                sel,
                ctx.ItemInstance))
        {
            tableName = TSqlDatabasePrincipalIds.StripAppliedSchemaQualifierAsName(
                tableName,
                TSqlNameProvider.SchemaDroppedAfterRename(ctx));
        }

        return sql.Select(reorderedSelectBody);
    }

    public SqlCreateTable CreateTableAs(
        ISqlName tableName,
        SqlQuery queryExpression,
        bool isTemporal
    )
    {
        var emit = SfEmit.Instance;
        // When isTemporal is true, SfEmit's table scope element is added; otherwise the start is
        // plain CREATE OR REPLACE.
        var tableStart = sql.CreateTableStart(
            sql.OrReplace(),
            isTemporal ? emit.TableScope() : null
        );
        var nameToBeUsed = sql.SimpleName((SqlIdent)tableName.GetName(NameFormat.fullyQualifiedWithBrackets));

        // No column list is given, so the columns come from the subquery.
        return sql.CreateTable(
            tableStart,
            nameToBeUsed,
            null,
            sql.AsSubqueryClause(
                sql.SubQuery(queryExpression),
                null,
                true
            )
        );
    }

    public SqlTableValuedFunctionCall EmitTableFunctionCall(
        SqlAsCorrelationName? asReference = null
    )
    {
        var functionName = CommonUtils.EmitSqlName(tableString);
        var lastQueryIdExpr = CommonUtils.EmitSqlExprName(lastQueryIdString);
        var resultScanExpr = CommonUtils.EmitSqlExprName(resultScanString);
        var lastQueryIdCall = sql.FunctionExpr(lastQueryIdExpr, null);
        // The one-element list is turned into the comma sequence that the argument list expects,
        // through an explicit conversion.
        var lastQueryIdFuncTranferredToSequence =
            (Sequence<SqlArgumentBase, SqlComma>)new List<SqlArgumentBase> { sql.Argument(lastQueryIdCall) };
        var lastQueryIdArguments = sql.ArgumentList(lastQueryIdFuncTranferredToSequence);
        var resultScanFuncCall = sql.FunctionExpr(resultScanExpr, lastQueryIdArguments);
        var resultScanFuncTranferredToSequence =
            (Sequence<SqlArgumentBase, SqlComma>)new List<SqlArgumentBase> { sql.Argument(resultScanFuncCall) };
        var resultScanArguments = sql.ArgumentList(resultScanFuncTranferredToSequence);
        // The optional alias goes through TableFactorOptionEmitter as a table factor option.
        return sql.TableValuedFunctionCall(
            functionName,
            resultScanArguments,
            TableFactorOptionEmitter.CreateSequence(asReference)
        );
    }

    /// <summary>
    /// First asks for the default database and schema that apply to this table. It then builds a
    /// name provider with them and the qualification flag to produce the new name.
    /// </summary>
    private SqlName ProcessNameResult(TSqlToSnowContext ctx,
        ISqlName tableName,
        bool useExistingNameQualification)
    {
        TSqlNameProvider.GetProcessedNameResultForTables(
            ctx,
            tableName,
            out var defaultDatabaseName,
            out var defaultSchemaName
        );
        return TSqlNameProvider.ForContext(
            ctx,
            defaultDatabaseName,
            defaultSchemaName,
            useExistingNameQualification
        ).GetNewName(tableName);
    }
}
