namespace Miberia.Snow.T12ToSnow;

using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using SfEmit = Miberia.SnowFlake.Sql.Ast.SfEmit;

/// <summary>
/// Pure expression builders for fixed-interval EXPAND ON expansion.
/// <para>
/// Expansion is decided in <see cref="TdDecorations.GetFixedIntervalExpansionPlan"/>.
/// This class only consumes that prepared plan and constructs the Snowflake step expression.
/// </para>
/// </summary>
public static class TdFixedIntervalExpander
{
    internal const string ExpandOnPeriodColumn = "EXPAND_ON_PERIOD";
    private const string ExpandOnStepAlias = "EXPAND_ON_STEP";
    private const string FlattenValue = "VALUE";
    private const string FlattenInput = "INPUT";
    private const string FlattenOuter = "OUTER";
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// Tries to get the prepared expansion plan for <paramref name="owner"/>.
    /// </summary>
    public static bool TryGetPlan(SqlSelectBody? owner, T12ToSnowReplacerContext ctx, [NotNullWhen(true)] out TdFixedIntervalExpansionPlan? plan)
    {
        plan = null;
        if (owner == null)
        {
            return false;
        }

        // Expansion is emitted with Snowflake period functions, so it is only offered when period
        // datatypes are enabled.
        if (!ctx.UsePeriodDatatype)
        {
            return false;
        }

        // Selects carrying a RESET WHEN condition are never expanded by this path.
        if (Decorations.GetDecorationSelectHasResetWhenCondition(owner, ctx.ItemInstance) != null)
        {
            return false;
        }

        // The plan is built elsewhere. This method only gates on the conditions above and reports
        // whether a plan exists.
        plan = TdDecorations.GetFixedIntervalExpansionPlan(owner, ctx.ItemInstance);
        return plan != null;
    }

    /// <summary>
    /// Builds the complete derived query returned when a prepared plan exists.
    /// </summary>
    public static SqlSelectBody Build(
        SqlSelectBody converted,
        TdExpandOn expandOn,
        TdFixedIntervalExpansionPlan plan,
        T12ToSnowReplacerContext ctx)
    {
        // Step 1 keeps the source FROM and WHERE and adds the EXPAND ON expression as
        // EXPAND_ON_PERIOD, so filtering happens before any rows are multiplied.
        var filteredPeriods = SelectPeriodsFromConvertedSource(converted, expandOn);
        var steps = Steps(plan);
        // Step 2 cross-joins each period row with its generated step numbers. Steps references the
        // qualifier, so it must follow the derived table in the same FROM list.
        var expanded = SelectExpandedInputColumns(filteredPeriods, plan, steps);

        // The outer query wraps the expanded rows under the same qualifier. This lets the original
        // select list resolve against them unchanged.
        var fromClause = Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(DerivedTable(expanded, plan.Qualifier)));
        List<SqlSelectBodyClause> clauses = [fromClause];
        // The select list of the converted query is kept, while its clauses are replaced by the
        // single FROM over the expanded rows.
        return converted.Copy(null, null, clauses.ToSeq(), ctx);
    }

    /// <summary>
    /// Selects all converted source columns plus the EXPAND ON expression as the helper period column,
    /// keeping the source FROM and WHERE clauses.
    /// </summary>
    private static SqlSelectBody SelectPeriodsFromConvertedSource(SqlSelectBody converted, TdExpandOn expandOn)
    {
        var converteBodyClauses = new List<SqlSelectBodyClause>
                {
                    converted.FromClause,
                };

        var whereClause = converted.WhereClause;
        if (whereClause is not null)
        {
            converteBodyClauses.Add(whereClause);
        }

        List<SqlExpr> selectColumns =
                        [
                            Sql.SingleNameExpr("*"),
                            Alias(expandOn.Expression, ExpandOnPeriodColumn),
                        ];

        return Sql.SelectBody(null, selectColumns, converteBodyClauses);
    }

    /// <summary>
    /// Joins the helper periods with the generated steps and selects the input columns together with
    /// the expanded period as <c>Alias</c>.</summary>
    private static SqlSelectBody SelectExpandedInputColumns(
        SqlSelectBody filteredPeriods,
        TdFixedIntervalExpansionPlan plan,
        SqlFromElement steps)
    {
        List<SqlExpr> selectColumns =
            [
                InputColumnsWithoutHelper(plan),
            Alias(ExpandedPeriod(plan), plan.Alias),
            ];

        List<SqlFromElement> fromElements =
                [
                    DerivedTable(filteredPeriods, plan.Qualifier),
            steps
                ];

        // A comma-separated FROM list produces an implicit lateral join with the FLATTEN table
        // function.
        var fromClause = Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(fromElements, null, false));
        List<SqlSelectBodyClause> clauses = [fromClause];

        return Sql.SelectBody(null, selectColumns, clauses);
    }

    /// <summary>
    /// Builds qualifier.* EXCLUDE(...), so the helper period column from the inner query does not
    /// leak into the result.
    /// </summary>
    private static SqlExpr InputColumnsWithoutHelper(TdFixedIntervalExpansionPlan plan)
    {
        // Exclude the helper period column from the qualified asterisk.

        List<SqlArgumentBase> arguments =
        [
            Sql.Argument(Sql.SingleNameExpr(ExpandOnPeriodColumn))
        ];

        // If TD names the expanded expression the same as an input column, include that
        // input column in the same EXCLUDE list. If the aliases differ, do not exclude it.
        if (plan.AliasIsInputColumn)
        {
            // Without this exclusion, the output would carry two columns with the same name, the
            // original input column and the expanded period alias.
            arguments.Add(Sql.Argument(Sql.SingleNameExpr(plan.Alias)));
        }

        var excludedReferences = Sql.FunctionExpr(
            Sql.SingleNameExpr("EXCLUDE"),
            Sql.ArgumentList(arguments)
        );

        var aliasColumn = Sf.SelectAsterisk(Sql.QualifiedAsterisk(Sql.AllFieldsReference(Sql.SingleNameExpr(plan.Qualifier))), excludedReferences);
        return aliasColumn;
    }

    private static SqlExpr ExpandedPeriod(TdFixedIntervalExpansionPlan plan)
    {
        var sourcePeriod = Sql.QualifiedNameExpr(Sql.SingleNameExpr(plan.Qualifier), Sql.SingleNameExpr(ExpandOnPeriodColumn));
        var firstStep = Sql.QualifiedNameExpr(Sql.SingleNameExpr(ExpandOnStepAlias), Sql.SingleNameExpr(FlattenValue));
        // The parentheses keep the +1 grouped before StepBound multiplies it by the step amount.
        var nextStepExclusive = Parenthesized(Sql.Plus(firstStep, Number(1)));

        // Each step starts at its own bound and ends at the next step's bound,
        // capped at the end of the source period.
        var lower = CastToElement(plan, StepBound(plan, firstStep, sourcePeriod));
        var sourceExclusiveEnd = Call("PERIOD_END", sourcePeriod);
        // The upper bound is the begin of the next step, but never past the source period's end.
        // Without LEAST the final partial step would overrun the original period.
        var upper = CastToElement(plan, Call("LEAST", StepBound(plan, nextStepExclusive, sourcePeriod), sourceExclusiveEnd));

        return Call("PERIOD_CONSTRUCT", lower, upper);
    }

    private static SqlExpr CastToElement(TdFixedIntervalExpansionPlan plan, SqlExpr bound)
    {
        // A precision of -1 means the bounds are left uncast and keep the type TIMESTAMPADD
        // returns.
        if (plan.ElementPrecision == -1)
        {
            return bound;
        }

        var precision = Sql.DataTypeSize(Sql.LiteralPrecision(plan.ElementPrecision));
        var target = Sql.DateTimeType(Sql.Timestamp(precision));

        return Sql.CastSpecification(
            Sql.CastOperand(bound),
            Sql.CastTargetType(target)
        );
    }

    private static SqlExpr StepBound(TdFixedIntervalExpansionPlan plan, SqlExpr step, SqlExpr period) =>
        Call(
            "TIMESTAMPADD",
            Sql.SingleNameExpr(plan.DatePart),
            Sql.Mult(Number(plan.Amount), step),
            Call("PERIOD_BEGIN", period)
        );

    private static SqlFromElement Steps(TdFixedIntervalExpansionPlan plan)
    {
        var sourcePeriod = Sql.QualifiedNameExpr(Sql.SingleNameExpr(plan.Qualifier), Sql.SingleNameExpr(ExpandOnPeriodColumn));
        // The duration is measured in microseconds so that it can be compared against
        // plan.Microseconds regardless of the step's date part.
        var sourceMicroseconds = Call(
            "TIMESTAMPDIFF",
            Sql.SingleNameExpr("MICROSECOND"),
            Call("PERIOD_BEGIN", sourcePeriod),
            Call("PERIOD_END", sourcePeriod)
        );

        // Snowflake ARRAY_GENERATE_RANGE(start, end) is exclusive.
        // The number of steps is the source duration divided by the step size, rounded up.
        var remainder = Call("MOD", sourceMicroseconds, Number(plan.Microseconds));
        // Integer division of (duration - remainder) by the step size gives the count of full
        // steps. Example: a 150-minute period with 60-minute steps gives remainder 30 minutes and
        // 2 whole steps.
        var wholeSteps = Sql.Div(Parenthesized(Sql.Minus(sourceMicroseconds, remainder)), Number(plan.Microseconds));
        // A leftover shorter than one step still yields its own step, so 150 minutes with
        // 60-minute steps produces 3 steps, the last one capped by LEAST in ExpandedPeriod.
        var partialStep = Call("IFF", Sql.Gt(remainder, Number(0)), Number(1), Number(0));
        // The end bound is exclusive, so this range holds the step numbers 0 to count - 1. An
        // empty period (duration 0) gives an empty range.
        var generatedSteps = Call("ARRAY_GENERATE_RANGE", Number(0), Sql.Plus(wholeSteps, partialStep));

        var input = Sql.NamedArgument(Sql.SimpleName(Sql.Ident(FlattenInput)), generatedSteps);
        // With OUTER true, a source row whose range is empty is still kept once instead of being
        // dropped by the join. Its step value is then NULL, so the expanded period is NULL too.
        var outer = Sql.NamedArgument(Sql.SimpleName(Sql.Ident(FlattenOuter)), Sql.LiteralExpr(Sql.Literal(true)));
        var valueArg = Sql.Argument(input);
        var outerArg = Sql.Argument(outer);
        List<SqlArgumentBase> flattenArguments = [valueArg, outerArg];

        var flattenFunction = Sql.FunctionExpr(Sql.SingleNameExpr("FLATTEN"), Sql.ArgumentList(flattenArguments));
        var alias = Sql.AsCorrelationName(null, Sql.SimpleName(Sql.Ident(ExpandOnStepAlias)));
        return Sql.TableFunctionFactor(Parenthesized(flattenFunction), TableFactorOptionEmitter.CreateSequence(new ISqlTableFactorOption[] { alias }));
    }

    private static SqlFromElement DerivedTable(SqlSelectBody body, string correlationName)
    {
        var derived = Sql.SubQuery(
            Sql.Select(body),
            true,
            true);

        var correlation = Sql.AsCorrelationName(null, Sql.SimpleName(Sql.Ident(correlationName)));
        return Sql.DerivedTableFactor(derived, TableFactorOptionEmitter.CreateSequence(new ISqlTableFactorOption[] { correlation }));
    }

    private static SqlExprAlias Alias(SqlExpr expr, string name) => Sql.ExprAlias(expr, Sql.AsClause(Sql.SimpleName(Sql.Ident(name)), true));

    private static SqlFunctionExpr Call(string name, params SqlExpr[] arguments) => Sql.FunctionExpr(
            Sql.SingleNameExpr(name),
            Sql.ArgumentList(arguments.Select(argument => (SqlArgumentBase)Sql.Argument(argument)).ToArray())
        );

    private static SqlParenthesizedExpr Parenthesized(SqlExpr expr) => Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(expr));

    private static SqlLiteralExpr Number(long value) => Sql.LiteralExpr(Sql.Literal(value.ToString(CultureInfo.InvariantCulture), Miberia.AnsiSql.AST.LiteralKind.Number));
}
