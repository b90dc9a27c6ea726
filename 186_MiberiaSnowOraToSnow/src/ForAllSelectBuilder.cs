using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;
namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Exported through MEF as IForAllSelectBuilder; the three dependencies arrive through the
/// importing constructor.
/// </summary>
[Export(typeof(IForAllSelectBuilder))]
internal class ForAllSelectBuilder : IForAllSelectBuilder
{
    private readonly IEwiProcessor ewiProcessor;
    private readonly ILocationService locationService;
    private readonly TransformationVisitors transformationVisitors;

    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly OraEmit Ora = OraEmit.Instance;

    [ImportingConstructor]
    internal ForAllSelectBuilder(IEwiProcessor ewiProcessor, ILocationService locationService, TransformationVisitors transformationVisitors)
    {
        this.ewiProcessor = ewiProcessor;
        this.locationService = locationService;
        this.transformationVisitors = transformationVisitors;
    }

    /// <summary>
    /// Builds and returns a select statement for use in a FOR ALL loop, based on the specified context.
    /// </summary>
    /// <param name="ctx">The context containing information about the FOR ALL pattern, including the cursor query and related metadata
    /// required to construct the select statement. Cannot be null.</param>
    /// <returns>An ISqlQuery object representing the constructed select statement for the FOR ALL operation.</returns>
    public ISqlQuery Build(OraForAllToSnowContext ctx)
    {
        ICompound? cursorQuery = ctx.ForAllPattern?.CursorQuery;
        // Dispatch order matters: a SqlSelect is matched before the looser ISqlName, SqlExpr and
        // ISqlSetQuery cases, and anything else, including a missing pattern, falls to
        // DefaultBuild with a review warning.
        return cursorQuery switch
        {
            SqlSelect node => Build(node, ctx),
            ISqlName name => Build(name, ctx.ForAllPattern!.CursorName),
            SqlExpr expr => Build(expr, ctx.ForAllPattern!.CursorName),
            ISqlSetQuery setQuery => setQuery,
            _ => DefaultBuild(ctx)
        };
    }

    /// <summary>
    /// Builds an SQL query for the "FOR ALL" context in Oracle-to-Snowflake migration.
    /// </summary>
    public ISqlQuery Build(OraToSnowContext ctx, Sequence<SqlExpr, SqlComma> columns)
    {
        // The result has the shape "SELECT columns FROM (generator query)", so the given columns
        // can refer to the generated index alias.
        ISqlQuery tableIndexGenerator = GetTableIndexGenerator(ctx);
        var subQuery = Sql.DerivedTableFactor(Sql.SubQuery(tableIndexGenerator, true, true));
        var fromClause = Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(subQuery));
        var selectBody = Sql.SelectBody(columns: columns, selectBodyClauses: Sequence.Create<SqlSelectBodyClause>(fromClause));
        return Sql.Select(selectBody);
    }

    /// <summary>
    /// Retrieves a table index generator query for use in FOR ALL context.
    /// </summary>
    /// <returns>An ISqlQuery that generates a table with a sequence and all required columns, based on the current context.</returns>
    public ISqlQuery GetTableIndexGenerator(OraToSnowContext ctx)
    {
        ForAllPattern? forallPattern = ctx.ForAllPattern;

        // seq4() numbers the generated rows, and aliasing it with the pattern's IndexName exposes
        // the loop index under the Oracle variable's name.
        var forallIndex = Sql.ExprAlias(
            Sql.FunctionExpr(Sql.SingleNameExpr("seq4")),
            Sql.AsClause(Sql.SimpleName(forallPattern.IndexName))
        );

        var tableName = Sql.SimpleName("TABLE");

        // ROWCOUNT is bound to the host parameter FORALL, so the generator yields one row per
        // iteration and the row count is fixed when the query runs.
        var rowCountArg = Sql.NamedArgument(Sql.SimpleName("ROWCOUNT"), Sql.HostParameterName(Sql.SingleNameExpr("FORALL")));
        var generatorArg = Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr("GENERATOR"), Sql.ArgumentList(rowCountArg)));

        var tableFunction = Sql.TableValuedFunctionCall(tableName, Sql.ArgumentList(generatorArg));

        var fromClause = Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(tableFunction));
        var selectBody = Sql.SelectBody(columns: Sequence.Create<SqlExpr, SqlComma>(forallIndex),
                                        selectBodyClauses: Sequence.Create<SqlSelectBodyClause>(fromClause)
                                        );

        return Sql.Select(selectBody);
    }

    private static ISqlQuery Build(ICompound node, string cursorName)
    {
        // A named cursor query reads straight from that name; any other expression reads from a
        // table named after the cursor, e.g. cursor C1 gives C1_TEMP_TABLE.
        string tableName = node is ISqlName name ? name.GetName(NameFormat.All) : cursorName + "_TEMP_TABLE";

        var columns = Sequence.Create<SqlExpr, SqlComma>(Sql.SingleNameExpr("*"));
        var fromElements = Sequence.Create<SqlFromElement, SqlComma>(Ora.NameObjectReference(Sql.SimpleName(tableName)));
        var clauses = Sequence.Create<SqlSelectBodyClause>(Sql.FromClause(true, fromElements));

        var selectBody = Sql.SelectBody(columns: columns, selectBodyClauses: clauses);
        return Sql.Select(selectBody);
    }

    private ISqlQuery DefaultBuild(OraForAllToSnowContext ctx)
    {
        // With no cursor query, an empty query is decorated instead, so the warning still has a
        // node to attach to.
        ICompound compound = ctx.ForAllPattern?.CursorQuery ?? SfEmit.Instance.EmptyQuery();
        ewiProcessor.AddEwiDecoration(compound, ctx, IssueName.PendingFunctionalEquivalence, CommentPos.Before, "FORALL SUBQUERY");
        // The cast assumes the decorated compound is a query; a non-query cursor expression would
        // throw here.
        return (ISqlQuery)compound;
    }

    private ISqlQuery Build(SqlSelect node, OraForAllToSnowContext ctx)
    {
        SqlSelectBody.Builder builder = new(node.SelectBody);

        // When the pattern supplies DML columns they replace the cursor's projection, while the
        // FROM and other clauses of the original select stay as they were.
        if (ctx.ForAllPattern?.DmlColumns is IList<SqlExpr> dmlColumns)
            builder.Columns = dmlColumns.ToSeq<SqlExpr, SqlComma>();

        IAst selectBody = builder.Build();
        // TransformForAll may replace the body through the ref argument, so the result is read
        // back from selectBody rather than from builder.
        transformationVisitors.TransformForAll(ref selectBody, ctx, ewiProcessor, locationService, ctx.ForAllPattern);
        return Sql.Select((SqlSelectBody)selectBody);
    }
}
