/*
 * Rewrites a function body in which a table variable is filled by an INSERT of constant rows. Each
 * read of the variable becomes an inline VALUES subquery with cast and renamed columns, and the
 * filling insert itself produces no output. TSqlTableVariableConstantFillScope is built from the
 * declaration and insert recorded in the context's function pattern. Both delegates query it
 * through the context: the transformer to match the filling insert and write nothing for it, and
 * the replacer to swap each read of the variable for the subquery.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfConstantFill;
using TSqlAst = Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.ConstantFill;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlConstantFillInsertTransformer : TSqlBaseTransformer<SqlStat, TSqlFunctionToSqlContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    /// <summary>
    /// A missing scope gives false, so the transformer applies only when a fill was recognized and
    /// this insert targets its variable.
    /// </summary>
    protected override bool IsApplicable(SqlStat delegator, TSqlFunctionToSqlContext context)
        => delegator is SqlInsertStatement insert && (context.ConstantFillScope?.IsFill(insert) ?? false);

    /// <summary>
    /// Nothing is written to target, so the matched INSERT disappears from the output.
    /// </summary>
    protected override void Transform(SqlStat node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        // The variable's scope emits the replacement rowset reference.
    }
}

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlConstantFillVariableFactorReplacer : TSqlSingleReplaceAstDelegate<TSqlAst.TSqlVariableFactor, SqlFromElement, TSqlEmbeddedInFunctionContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Lowest;

    protected override bool IsApplicable(TSqlAst.TSqlVariableFactor node, TSqlEmbeddedInFunctionContext context)
        => context.ConstantFillScope?.Reads(node) ?? false;

    protected override void EnterNode(TSqlAst.TSqlVariableFactor node, TSqlEmbeddedInFunctionContext ctx)
        => ctx.Visitor.SkipChildren(false);

    protected override SqlFromElement NewNode(TSqlAst.TSqlVariableFactor node, TSqlEmbeddedInFunctionContext ctx)
    {
        // Prefers the context's original node and falls back to the current one when that is
        // absent or not a variable factor. Rows then reads the alias and variable name from it.
        var original = ctx.OriginalNode as TSqlAst.TSqlVariableFactor ?? node;
        // Yields null when the context has no constant-fill scope.
        return ctx.ConstantFillScope?.Rows(original);
    }
}

public sealed class TSqlTableVariableConstantFillScope
{
    private TSqlTableVariableConstantFillScope(
        TSqlTableVariableConstantFill fill,
        TSqlFunctionToSqlContext context,
        TSqlToSnowNameTransformer nameTransformer)
    {
        this.fill = fill;
        this.context = context;
        this.nameTransformer = nameTransformer;
    }

    /// <summary>
    /// Returns null unless the pattern recorded both a declaration and an insert and Read accepts
    /// the pair.
    /// </summary>
    public static TSqlTableVariableConstantFillScope? For(
        TSqlFunctionToSqlContext context,
        TSqlToSnowNameTransformer nameTransformer)
    {
        var pattern = context.FunctionPattern;
        if (pattern is not { ConstantFillDeclaration: { } declaration, ConstantFillInsert: { } insert } ||
            TSqlTableVariableConstantFill.Read(declaration, insert) is not { } fill)
        {
            return null;
        }

        return new TSqlTableVariableConstantFillScope(fill, context, nameTransformer);
    }

    public bool Reads(TSqlAst.TSqlVariableFactor factor)
        => TSqlParameterNameUtils.NormalizeDeclaration(factor.Variable) == fill.VariableName;

    public bool IsFill(SqlInsertStatement insert)
        => TSqlTableVariableConstantFill.TargetVariable(insert) == fill.VariableName;

    /// <summary>
    /// With two declared columns and rows (1,'a'),(2,'b'), this builds (SELECT CAST(column1 AS t1)
    /// AS n1, CAST(column2 AS t2) AS n2 FROM VALUES (1,'a'),(2,'b')) followed by the alias from
    /// Alias. Here t and n are the converted types and transformed column names.
    /// </summary>
    public SqlDerivedTableFactor Rows(TSqlAst.TSqlVariableFactor factor)
    {
        var columns = new List<SqlExpr>();
        for (var index = 0; index < fill.Columns.Count; index++)
        {
            var column = fill.Columns[index];
            // Snowflake names VALUES columns column1, column2 and so on by position, so index + 1
            // maps the i-th declared column to its 1-based VALUES column.
            var source = Sql.SingleNameExpr($"{ValuesColumnPrefix}{index + 1}");
            var target = nameTransformer.TransformNameString(column.Name.GetName(NameFormat.TSqlSource));
            columns.Add(Sql.ExprAlias(
                Cast(source, column.Type),
                Sql.AsClause(Sql.SimpleName(target))));
        }

        // Each row's values are converted one by one and wrapped in parentheses to form one VALUES
        // tuple.
        var rows = fill.Rows
            .Select(row => (SqlExpr)Sql.ParenthesizedExpr(row.Select(Convert).ToList()))
            .ToList();
        var select = Sql.Select(Sql.SelectBody(
            columns: Sequence.Create<SqlExpr, SqlComma>(columns),
            selectBodyClauses: Sequence.Create((SqlSelectBodyClause)Sql.FromClause(
                true,
                Sequence.Create<SqlFromElement, SqlComma>(Sql.FromValues(
                    Sequence.Create<SqlExpr, SqlComma>(rows)))))));

        var subQuery = Sql.SubQuery(select, lpar: true, rpar: true);
        // A derived table needs a correlation name, which Alias supplies.
        List<ISqlTableFactorOption> options = [Sql.AsCorrelationName(null, Sql.SimpleName(Alias(factor)))];
        return Sql.DerivedTableFactor(subQuery, options);
    }

    private string Alias(TSqlAst.TSqlVariableFactor factor)
    {
        // An alias already given on the variable factor is kept after passing through the name
        // transformer.
        if (factor.GetOption<SqlAsCorrelationName>() is { } correlationName &&
            correlationName.CorrelationName is { HasValue: true } name)
        {
            return nameTransformer.TransformNameString(name.Value.GetName(NameFormat.TSqlSource));
        }

        // Without an alias, the name is built from the variable: @items becomes T_items before
        // transformation.
        var variable = factor.Variable.GetName(NameFormat.TSqlSource).TrimStart('@');
        return nameTransformer.TransformNameString($"T_{variable}");
    }

    private SqlExpr Cast(SqlExpr value, SqlDataType type)
    {
        // When the type has no transformed form, the value is left uncast rather than cast to an
        // unconverted type.
        if (TransformToSnow(type) is not { } dataType)
        {
            return value;
        }

        return Sql.CastSpecification(
            Sql.CastOperand(value),
            Sql.CastTargetType(dataType),
            default);
    }

    private SqlExpr Convert(SqlExpr value) => TransformToSnow(value) ?? value;

    /// <summary>
    /// Returns null when the transformation yields a node that is not a T; Cast and Convert then
    /// fall back.
    /// </summary>
    private T? TransformToSnow<T>(T node)
        where T : class, IAst
    {
        IAst candidate = node;
        TSqlToSnowTransformationUtilities.ApplyTransformToSnowForFunctions(ref candidate, context);
        return candidate as T;
    }

    private const string ValuesColumnPrefix = "column";
    private readonly TSqlTableVariableConstantFill fill;
    private readonly TSqlFunctionToSqlContext context;

    private readonly TSqlToSnowNameTransformer nameTransformer;
    private static readonly SqlEmit Sql = SqlEmit.Instance;
}
