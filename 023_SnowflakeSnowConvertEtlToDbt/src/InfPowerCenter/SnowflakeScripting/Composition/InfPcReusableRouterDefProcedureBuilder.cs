using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// Emits one <c>CREATE PROCEDURE</c> per reusable router transformation. The body is a single
/// resultset-returning compound: an <c>input_ports</c> CTE over <c>TABLE(IDENTIFIER(:source_table))</c>,
/// followed by one <c>SELECT</c> per output group (joined with <c>UNION ALL</c>) that carries a
/// <c>group_name</c> discriminator.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IInfPcReusableRouterDefProcedureBuilder))]
public class InfPcReusableRouterDefProcedureBuilder : IInfPcReusableRouterDefProcedureBuilder
{
    private readonly ISfCreateProcedureEmitter procedureEmitter;
    private static readonly Miberia.AnsiSql.AST.SqlEmit Sql = Miberia.AnsiSql.AST.SqlEmit.Instance;
    private static readonly Miberia.SnowFlake.Sql.Ast.SfEmit Sf = Miberia.SnowFlake.Sql.Ast.SfEmit.Instance;
    private const string RouterGroupNameColumn = "group_name";
    internal const string RouterGroupNameColumnUpper = "GROUP_NAME";
    private const string RouterInputPortsCteName = "input_ports";
    private const string RouterSourceTableParameterName = "source_table";

    [ImportingConstructor]
    public InfPcReusableRouterDefProcedureBuilder(ISfCreateProcedureEmitter procedureEmitter)
    {
        ArgumentNullException.ThrowIfNull(procedureEmitter);
        this.procedureEmitter = procedureEmitter;
    }

    public ISqlStatement Build(InfPcRouterTransformation router, IInfPcEtlIrToSnowflakeContext context)
    {
        SqlReturnsClause returnsClause = BuildReusableRouterReturnsClause(router);
        SqlWithCte bodyQuery = BuildReusableRouterBodyQuery(router, context);

        // The body assigns the query to res and returns TABLE(res), so the res declaration must be
        // present for that return to resolve.
        List<SqlDeclarationItemWithSemiColon> declarations = new()
        {
            InfPcReusableDefProcSqlHelper.BuildResDeclarationItem()
        };
        List<ISqlStatement> statements = new()
        {
            Sf.Stat(
                Sf.AssignStat(
                    Sql.SimpleName("res"),
                    Sql.SelectExpr(bodyQuery)),
                semicolon: true),
            InfPcReusableDefProcSqlHelper.BuildReturnTableResStatement()
        };

        ISqlStatement resultsetReturn = InfPcReusableDefProcSqlHelper.BuildResultsetReturnCompound(
            declarations,
            statements);

        List<SqlParameterDeclaration> parameters = new()
        {
            InfPcReusableDefProcSqlHelper.BuildVarcharParameter(RouterSourceTableParameterName)
        };

        return procedureEmitter.EmitReusablePackageProcedureStatement(
            router.Name,
            new[] { resultsetReturn },
            parameters,
            returnsClause);
    }

    /// <summary>
    /// Return shape: a <c>GROUP_NAME</c> VARCHAR column followed by one column per router input column,
    /// named in upper case and typed from the column's precision and scale.
    /// </summary>
    private static SqlReturnsClause BuildReusableRouterReturnsClause(InfPcRouterTransformation router)
    {
        // GROUP_NAME must come first so the declared return order matches the branch projections,
        // which put group_name before the port columns.
        List<ISqlTableElement> columns =
        [
            Sql.ColumnDefinition(Sql.SimpleName(RouterGroupNameColumnUpper),
                Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR))),
            ..router.InputColumns.Select(col => Sql.ColumnDefinition(
                Sql.SimpleName(col.Name.ToUpperInvariant()),
                BuildRouterPortType(col)))
        ];

        return Sql.ReturnsClause(
            Sql.ReturnsDataType(
                Sql.TableType(
                    Sql.TableTypeColumnDefinition(
                        Sql.TableElementList(columns.ToArray())))));
    }

    /// <summary>
    /// Body:
    /// <c>WITH input_ports AS (SELECT CAST($1 AS t1) AS c1, … FROM TABLE(IDENTIFIER(:source_table)))
    /// SELECT CAST('G1' AS VARCHAR) AS group_name, … FROM input_ports WHERE &lt;cond&gt;
    /// UNION ALL SELECT … FROM input_ports WHERE &lt;cond&gt;</c>
    /// The default group, when present, is the last branch.
    /// </summary>
    private static SqlWithCte BuildReusableRouterBodyQuery(InfPcRouterTransformation router, IInfPcEtlIrToSnowflakeContext context)
    {
        SqlCommonTableExpression inputPortsCte = BuildRouterInputPortsCte(router);

        List<SqlSelect> branchSelects = new();
        foreach (Group group in router.Groups)
        {
            branchSelects.Add(BuildRouterGroupSelect(group, TranslateRouterGroupCondition(group, router, context)));
        }

        // The default branch goes last; every row appears once per group it matches, since UNION
        // ALL keeps duplicates and groups are not exclusive.
        if (router.DefaultGroup is not null)
        {
            branchSelects.Add(BuildRouterGroupSelect(
                router.DefaultGroup,
                BuildRouterDefaultCondition(router, context)));
        }

        // Concatenate branches with UNION ALL. A single branch stands alone.
        ISqlStatement unionOrSingle;
        // With no groups and no default group the list is empty and the else branch would index an
        // empty list, so a router is expected to yield at least one branch.
        if (branchSelects.Count == 1)
        {
            unionOrSingle = branchSelects[0];
        }
        else
        {
            SqlSelect first = branchSelects[0];
            ISqlQuery[] rest = branchSelects.Skip(1)
                .Select(select => (ISqlQuery)Sql.SetOperationPart(Sql.Union(Sql.SetQuantifierAll()), select))
                .ToArray();
            unionOrSingle = Sql.SetOperation(first, rest);
        }

        return Sql.WithCte(
            unionOrSingle,
            null,
            Zenletia.Common.AST.Sequence.Create<SqlWithElement, SqlComma>(inputPortsCte));
    }

    /// <summary>
    /// <c>input_ports AS (SELECT CAST($1 AS t1) AS c1, … FROM TABLE(IDENTIFIER(:source_table)))</c>
    /// Each input column is read by position and cast to its declared type.
    /// </summary>
    private static SqlCommonTableExpression BuildRouterInputPortsCte(InfPcRouterTransformation router)
    {
        // IDENTIFIER over the bound parameter lets the caller name the source table at call time
        // instead of fixing it in the procedure text.
        SqlTableValuedFunctionCall function = Sql.TableValuedFunctionCall(
            Sql.SimpleName("IDENTIFIER"),
            Sql.ArgumentList(
                Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr(RouterSourceTableParameterName)))));
        List<SqlExpr> projection = new();
        // The $n column references are 1-based, so the first input column reads $1.
        int position = 1;
        foreach (Column column in router.InputColumns)
        {
            projection.Add(Sql.ExprAlias(
                Sql.ExplicitCast(
                    Sql.DollarExpression(Sql.Literal(position)),
                    BuildRouterPortType(column)),
                Sql.AsClause(Sql.SimpleName(column.Name), aas: true)));
            position++;
        }

        SqlSelect select = Sql.Select(
            Sql.SelectBody(
                null,
                projection.ToArray(),
                new SqlSelectBodyClause[] { Sql.FromClause(true, new SqlFromElement[] { function }) }));

        return Sql.CommonTableExpression(
            queryName: Sql.SimpleName(RouterInputPortsCteName),
            query: select,
            aas: true);
    }

    /// <summary>
    /// <c>SELECT CAST('&lt;group&gt;' AS VARCHAR) AS group_name, port1 AS port1, … FROM input_ports WHERE &lt;cond&gt;</c>
    /// Each group column is read through the input-port name it references.
    /// </summary>
    private static SqlSelect BuildRouterGroupSelect(Group group, SqlExpr condition)
    {
        List<SqlExpr> projection = new()
        {
            Sql.ExprAlias(
                Sql.ExplicitCast(
                    Sql.LiteralExpr(Sql.Literal(group.Name)),
                    Sql.SimpleDataType(Sql.TypeAliasKeyword(Miberia.AnsiSql.AST.SqlTypeAlias.VARCHAR))),
                Sql.AsClause(Sql.SimpleName(RouterGroupNameColumn), aas: true))
        };

        // Each output port is projected from the input port it references, which must be one of
        // the names the input_ports CTE defines.
        foreach (Column routerOutputPort in group.Columns)
        {
            projection.Add(Sql.ExprAlias(
                Sql.SingleNameExpr(InfPcReusableRouterGroupResolver.RefFieldOf(routerOutputPort)),
                Sql.AsClause(Sql.SimpleName(routerOutputPort.Name), aas: true)));
        }

        SqlSelectBody body = Sql.SelectBody(
            null,
            projection.ToArray(),
            new SqlSelectBodyClause[]
            {
                Sql.FromClause(true, new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(RouterInputPortsCteName)) }),
                Sql.WhereClause(condition)
            });
        return Sql.Select(body);
    }

    /// <summary>
    /// Translates a group's condition against the router's input columns and variable references;
    /// throws when the condition cannot be translated.
    /// </summary>
    private static SqlExpr TranslateRouterGroupCondition(
        Group group,
        InfPcRouterTransformation router,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // A null translation is turned into an exception naming the group and its expression, so
        // the procedure is never emitted with a missing WHERE condition.
        return context.TranslateExpression(
            group.Expression,
            router.InputColumns,
            router.VariableReferences,
            context.IssueReporterFor(router.Id))
            ?? throw new InvalidOperationException(
                $"Router group '{group.Name}' condition '{group.Expression}' could not be translated to Snowflake.");
    }

    /// <summary>
    /// Default condition: <c>NOT COALESCE(c1, FALSE) AND NOT COALESCE(c2, FALSE) AND …</c>, or <c>TRUE</c>
    /// when there are no groups. A NULL group condition counts as not matched.
    /// </summary>
    private static SqlExpr BuildRouterDefaultCondition(
        InfPcRouterTransformation router,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // The AND chain is built left to right, so with groups A and B the result is NOT
        // COALESCE(A, FALSE) AND NOT COALESCE(B, FALSE).
        SqlExpr? any = null;
        foreach (Group group in router.Groups)
        {
            // Each group condition is translated a second time here, so a condition that fails to
            // translate throws before the default branch is built.
            SqlExpr groupCondition = TranslateRouterGroupCondition(group, router, context);
            SqlExpr coalesced = Sql.FunctionExpr(
                Sql.SingleNameExpr("COALESCE"),
                Sql.ArgumentList(
                    Sql.Argument(groupCondition),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal("FALSE", LiteralKind.Null)))));
            SqlExpr notGroup = Sql.Not(coalesced);
            any = any is null ? notGroup : Sql.And(any, notGroup);
        }

        // With no groups every row matches the default group.
        return any ?? Sql.LiteralExpr(Sql.Literal("TRUE", LiteralKind.Null));
    }

    /// <summary>
    /// Maps a column to its Snowflake type, preferring the declared precision and scale over the parsed
    /// ones; NUMBER columns get a tight number type.
    /// </summary>
    private static SqlDataType BuildRouterPortType(Column col)
    {
        // Declared precision and scale win when present; for example, a declared 10,2 over a
        // parsed 15,5 gives 10,2.
        int precision = col.DeclaredPrecision ?? col.Precision;
        int scale = col.DeclaredScale ?? col.Scale;
        string sfType = InfPcToSnowflakeTypeMapper.Instance.MapToSnowflakeType(col.DataType);
        // Only NUMBER columns take the tight number type; every other type is sized from the
        // original data type.
        return sfType == "NUMBER"
            ? InfPcDataTypeMapping.BuildTightNumberType(precision, scale)
            : InfPcDataTypeMapping.BuildSizedSnowflakeType(col.DataType, precision, scale);
    }
}
