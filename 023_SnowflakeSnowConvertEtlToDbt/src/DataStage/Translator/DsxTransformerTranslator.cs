/*
 * Translates a DataStage Transformer stage into SQL select expressions for a dbt model.
 * CreateLocalPlan sorts the stage's stage variables and loop variables into three groups:
 * current-row locals, LAG slots, and result locals. It first checks whether
 * DsxTransformerLaggerAnchors finds any previous-row anchors. When it does, link-qualified
 * references are stripped so that the expressions can run over the stream's own columns.
 * CreateOutputExpressions then turns each output column derivation into a bare name, a renamed
 * passthrough column, or a translated expression aliased to the output column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.Ds.DsBasicExpr.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage.ExpressionProcessing;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator;

[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class DsxTransformerTranslator : DsxTransformerTranslatorBase
{
    /// <summary>
    /// Passed as the issue argument when a self-updating variable's window has no sort keys to
    /// order it.
    /// </summary>
    private const string AccumulatorOrderConstruct = "self-updating variable";

    /// <summary>
    /// Passed as the issue argument when a LAG slot is built without sort keys.
    /// </summary>
    private const string LaggerOrderConstruct = "previous-row variable";

    /// <summary>
    /// Matches a derivation that is only "link.column", with optional surrounding whitespace. The
    /// link part cannot contain whitespace or dots, and the column must be an identifier; for
    /// example " lnk.CUST_ID " matches with link "lnk" and col "CUST_ID".
    /// </summary>
    private static readonly Regex PassthroughDerivationRegex = new(
        @"^\s*(?<link>[^\s.]+)\.(?<col>[A-Za-z_][A-Za-z0-9_]*)\s*$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Returns true only when the derivation is a bare reference to a column of the given input
    /// link. The link is compared case-insensitively, so "LNK.Amount" matches an input link named
    /// "lnk" and yields "Amount". On false, sourceColumn is left empty.
    /// </summary>
    internal static bool TryParsePassthroughDerivation(string derivation, string inputLinkName, out string sourceColumn)
    {
        sourceColumn = string.Empty;
        var match = PassthroughDerivationRegex.Match(derivation);
        if (!match.Success)
        {
            return false;
        }

        if (!string.Equals(match.Groups["link"].Value, inputLinkName, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        sourceColumn = match.Groups["col"].Value;
        return true;
    }

    /// <summary>
    /// Emits one expression per output column, in link column order. The anchor check is repeated
    /// here so that derivations get the same link unqualifying that CreateLocalPlan applies to the
    /// stage variables.
    /// </summary>
    protected override SqlExpr[] CreateOutputExpressions(
        DsxTransformerTransformation transformation,
        IEtlIrToDbtContext ctx,
        DsxTransformerOutputLink link,
        IReadOnlyList<Column> bindings)
    {
        var expressions = new List<SqlExpr>();

        var inputLinkName = transformation.StreamInputLinkName;
        var plan = DsxTransformerLaggerAnchors.Find(transformation.StageVariables);
        bool hasPattern1 = plan.AnchorNames.Count > 0;
        var streamColumnNames = StreamColumnNames(transformation);
        foreach (var column in link.Columns)
        {
            string derivation = string.Empty;
            // A non-null column supplies its Expression as the derivation; otherwise the empty
            // string makes CreateColumnExpr emit the bare output name.
            if (column is { } deriv)
            {
                derivation = deriv.Expression;
            }

            expressions.Add(CreateColumnExpr(column, derivation, inputLinkName, hasPattern1, streamColumnNames, ctx, bindings));
        }

        return expressions.ToArray();
    }

    /// <summary>
    /// Sort keys drive the window clauses for both accumulators and LAG slots. When none are found,
    /// the windows are still built, and each slot that uses one is tagged with a SortKeysMissing
    /// issue.
    /// </summary>
    protected override TransformerLocalPlan CreateLocalPlan(
        DsxTransformerTransformation transformation,
        IEtlIrToDbtContext ctx,
        IReadOnlyList<Column> bindings)
    {
        var sortKeys = HarvestPxSortKeys(transformation, ctx);
        var accumulatorOver = CreateAccumulatorOver(sortKeys);
        var lagOver = CreateLagOver(sortKeys);
        var missingSortKeys = sortKeys.Count == 0;

        var variables = transformation.StageVariables;
        var pattern1 = DsxTransformerLaggerAnchors.Find(variables);
        var hasPattern1 = pattern1.AnchorNames.Count > 0;
        var streamLinkName = transformation.StreamInputLinkName;
        var streamColumnNames = StreamColumnNames(transformation);

        var currentRowLocalNames = new List<string>();
        var currentRowLocals = new List<SqlExpr>();
        var lagSlots = new List<SqlExpr>();
        var resultLocals = new List<SqlExpr>();

        // The first pass places every non-anchor variable in declaration order, and anchors are
        // skipped here. They are added in the second pass so that all LAG slots sit together in
        // their own list.
        for (var index = 0; index < variables.Count; index++)
        {
            var variable = variables[index];

            if (hasPattern1 && pattern1.AnchorNames.Contains(variable.Name))
            {
                continue;
            }

            PlaceNonAnchor(
                variable,
                index,
                variables,
                pattern1.AnchorNames,
                hasPattern1,
                streamLinkName,
                streamColumnNames,
                ctx,
                bindings,
                accumulatorOver,
                missingSortKeys,
                currentRowLocalNames,
                currentRowLocals,
                resultLocals);
        }

        // Anchors only exist when hasPattern1 is true, so lagSlots stays empty otherwise.
        if (hasPattern1)
        {
            foreach (var variable in variables)
            {
                if (pattern1.AnchorNames.Contains(variable.Name))
                {
                    lagSlots.Add(CreateLagSlot(variable, ctx, bindings, lagOver, missingSortKeys, streamLinkName, streamColumnNames));
                }
            }
        }

        // Loop variables come after all stage variables in resultLocals, so they may refer to
        // stage variable aliases.
        foreach (var loopVariable in transformation.LoopVariables)
        {
            var expression = loopVariable.Expression;
            if (hasPattern1)
            {
                expression = DsxTransformerLinkScope.Unqualify(expression, streamLinkName, streamColumnNames);
            }

            resultLocals.Add(CreateTranslatedLocal(loopVariable.Name, expression, ctx, bindings));
        }

        return new TransformerLocalPlan(currentRowLocalNames, currentRowLocals, lagSlots, resultLocals);
    }

    /// <summary>
    /// Sends one non-anchor stage variable to the right list based on its Kind. Current-row values
    /// and unrecognized laggers go to currentRowLocals when anchors exist, so they are computed
    /// before the LAG slots. Recognized laggers, accumulators and any other kind always go to
    /// resultLocals.
    /// </summary>
    private static void PlaceNonAnchor(
        DsxTransformerStageVariable variable,
        int index,
        IReadOnlyList<DsxTransformerStageVariable> variables,
        IReadOnlySet<string> pattern1AnchorNames,
        bool hasPattern1,
        string linkName,
        IReadOnlyList<string> streamColumnNames,
        IEtlIrToDbtContext ctx,
        IReadOnlyList<Column> bindings,
        ISqlPostFunction? accumulatorOver,
        bool missingSortKeys,
        List<string> currentRowLocalNames,
        List<SqlExpr> currentRowLocals,
        List<SqlExpr> resultLocals)
    {
        if (variable.Kind == DsxTransformerStageVariableKind.CurrentRow)
        {
            var currentRowLocal = CreateTranslatedLocal(
                variable.Name,
                SelectCurrentRowSource(variable),
                ctx,
                bindings,
                ResolveDecimalTargetColumn(variable.DeclaredColumn));

            if (hasPattern1)
            {
                currentRowLocalNames.Add(variable.Name);
                currentRowLocals.Add(currentRowLocal);
            }
            else
            {
                resultLocals.Add(currentRowLocal);
            }

            return;
        }

        if (variable.Kind == DsxTransformerStageVariableKind.Lagger)
        {
            // A lagger whose expression only names anchors declared later is rewritten as a plain
            // expression over those anchor aliases, because the LAG slots already hold the
            // previous-row values.
            if (DsxTransformerLaggerAnchors.LaterNamesArePattern1Anchors(variable.Expression, index, variables, pattern1AnchorNames))
            {
                var rebased = DsxTransformerLinkScope.Unqualify(variable.Expression, linkName, streamColumnNames);
                resultLocals.Add(CreateTranslatedLocal(
                    variable.Name,
                    rebased,
                    ctx,
                    bindings,
                    ResolveDecimalTargetColumn(variable.DeclaredColumn)));
                return;
            }

            // A lagger that does not fit the anchor pattern becomes a NULL placeholder flagged
            // ExpressionConversionFailed, with its source kept as a comment.
            var laggerStub = CreateUnrecognizedLaggerStub(variable.Name, variable.Expression, ctx);
            if (hasPattern1)
            {
                currentRowLocalNames.Add(variable.Name);
                currentRowLocals.Add(laggerStub);
            }
            else
            {
                resultLocals.Add(laggerStub);
            }

            return;
        }

        if (variable.Kind == DsxTransformerStageVariableKind.Accumulator)
        {
            var expression = variable.Expression;
            if (hasPattern1)
            {
                expression = DsxTransformerLinkScope.Unqualify(expression, linkName, streamColumnNames);
            }

            resultLocals.Add(CreateAccumulatorSlot(variable.Name, expression, ctx, bindings, accumulatorOver, missingSortKeys));
            return;
        }

        // Any kind other than CurrentRow, Lagger or Accumulator is emitted as the context's
        // default non-converted expression around a NULL placeholder.
        resultLocals.Add(CreateConstructStub(variable.Name, variable.Expression, ctx));
    }

    /// <summary>
    /// Falls back to the initial value only when the expression is blank and the initial value is
    /// not. For example, Expression "" with InitialValue "0" yields "0".
    /// </summary>
    private static string SelectCurrentRowSource(DsxTransformerStageVariable variable)
    {
        if (string.IsNullOrWhiteSpace(variable.Expression)
            && !string.IsNullOrWhiteSpace(variable.InitialValue))
        {
            return variable.InitialValue!;
        }

        return variable.Expression;
    }

    /// <summary>
    /// Only reached when anchors exist, so the expression is always unqualified before translation.
    /// The result is LAG(expr, 1) over the lag window, aliased to the variable name.
    /// </summary>
    private static SqlExpr CreateLagSlot(
        DsxTransformerStageVariable variable,
        IEtlIrToDbtContext ctx,
        IReadOnlyList<Column> bindings,
        ISqlPostFunction? lagOver,
        bool missingSortKeys,
        string linkName,
        IReadOnlyList<string> streamColumnNames)
    {
        var expression = DsxTransformerLinkScope.Unqualify(variable.Expression, linkName, streamColumnNames);

        var laggerCall = WrapLag(
            ctx.TranslateExpression(expression, bindings),
            lagOver);

        if (missingSortKeys)
        {
            laggerCall = ctx.AddIssueToElement(laggerCall, IssueName.SortKeysMissing, LaggerOrderConstruct);
        }

        return Aliased(laggerCall, QuoteNameIfNeeded(variable.Name));
    }

    /// <summary>
    /// Tries the three recognized self-update shapes in order, and the first match wins. Pattern 1
    /// yields the translated term with no window. Pattern 2 becomes LAST_VALUE(... IGNORE NULLS)
    /// over a keep-or-replace IFF tree. Pattern 3 becomes a running SUM of the increment. An
    /// expression that fails to parse, or that matches none of the shapes, becomes a NULL stub
    /// flagged AccumulatorShapeUnrecognized.
    /// </summary>
    private static SqlExpr CreateAccumulatorSlot(
        string name,
        string expression,
        IEtlIrToDbtContext ctx,
        IReadOnlyList<Column> bindings,
        ISqlPostFunction? accumulatorOver,
        bool missingSortKeys)
    {
        var expr = DsBasicExpressionAst.TryParse(expression);
        if (expr != null && DsxTransformerAccumulatorPatterns.TryMatchPattern1(expr, name, out var termExpr))
        {
            return Aliased(TranslateSubtree(termExpr, ctx, bindings, expression), QuoteNameIfNeeded(name));
        }

        if (expr != null && DsxTransformerAccumulatorPatterns.TryMatchPattern2(expr, name, out var thenExpr))
        {
            var tree = BuildKeepIffTree(thenExpr, name, ctx, bindings, expression);
            var lastValue = WrapLastValue(tree, accumulatorOver);
            if (missingSortKeys)
            {
                lastValue = ctx.AddIssueToElement(lastValue, IssueName.SortKeysMissing, AccumulatorOrderConstruct);
            }

            return Aliased(lastValue, QuoteNameIfNeeded(name));
        }

        if (expr != null && DsxTransformerAccumulatorPatterns.TryMatchPattern3(expr, name, out var increment))
        {
            var term = TranslateSubtree(increment, ctx, bindings, expression);
            var sum = WrapSum(term, accumulatorOver);
            if (missingSortKeys)
            {
                sum = ctx.AddIssueToElement(sum, IssueName.SortKeysMissing, AccumulatorOrderConstruct);
            }

            return Aliased(sum, QuoteNameIfNeeded(name));
        }

        return CreateUnrecognizedSelfRefStub(name, expression, ctx);
    }

    /// <summary>
    /// Translates an already parsed expression subtree. It reuses the DataStage context's
    /// translator and its job-variable lookup when the context is a
    /// DsxSpecificDbtGenerationContext; otherwise it uses a fresh translator and passes no lookup.
    /// failureText is the full authored expression, so a failure reports the whole source rather
    /// than the fragment.
    /// </summary>
    private static SqlExpr TranslateSubtree(
        DsBasicExprExpression expression,
        IEtlIrToDbtContext ctx,
        IReadOnlyList<Column> bindings,
        string? failureText)
    {
        var translation = ctx is DsxSpecificDbtGenerationContext dsxContext
            ? dsxContext.ExpressionTranslation
            : new DsxExpressionTranslation();

        System.Func<string, bool> isUserVariableDeclared = null!;
        if (ctx is DsxSpecificDbtGenerationContext dsxCtx)
        {
            isUserVariableDeclared = dsxCtx.IsVariableDeclaredForJob;
        }

        return translation.Translate(
            expression,
            bindings,
            null,
            (compound, issueName, args) => ctx.AddIssueToElement(compound, issueName, args),
            failedText => ctx.GetDefaultExpressionForNonConvertedExpression(failedText),
            failureText,
            isUserVariableDeclared);
    }

    /// <summary>
    /// Recursively rebuilds a nested If chain as nested IFF calls, walking down the else branches.
    /// A branch that is only the variable itself becomes NULL, so LAST_VALUE IGNORE NULLS carries
    /// the previous value forward. For example, "If c Then x Else self" becomes IFF(c, x, NULL).
    /// </summary>
    private static SqlExpr BuildKeepIffTree(
        DsBasicExprExpression expression,
        string selfName,
        IEtlIrToDbtContext ctx,
        IReadOnlyList<Column> bindings,
        string? authored)
    {
        var unwrapped = DsxTransformerAccumulatorPatterns.Unwrap(expression);

        if (DsxTransformerAccumulatorPatterns.IsBareSelf(unwrapped, selfName))
        {
            return Sql.LiteralExpr(Sql.Literal("NULL", Miberia.AnsiSql.AST.LiteralKind.Null));
        }

        if (unwrapped is DsBasicExprIfExpression ifExpr)
        {
            var args = Sql.ArgumentList(
                Sql.Argument(TranslateSubtree(ifExpr.Condition, ctx, bindings, authored)),
                Sql.Argument(TranslateSubtree(ifExpr.ThenExpr, ctx, bindings, authored)),
                Sql.Argument(BuildKeepIffTree(ifExpr.ElseExpr, selfName, ctx, bindings, authored)));

            return Sql.FunctionExpr(Sql.SingleNameExpr("IFF"), args);
        }

        return TranslateSubtree(unwrapped, ctx, bindings, authored);
    }

    /// <summary>
    /// The offset argument is the literal 1, so each slot reads the immediately preceding row in
    /// window order.
    /// </summary>
    private static SqlExpr WrapLag(SqlExpr resolved, ISqlPostFunction? lagOver)
    {
        var lag = Sql.CompositeFunction(
            Sql.SingleNameExpr("LAG"),
            Sql.ArgumentList(
                Sql.Argument(resolved),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(1)))),
            new ISqlPostFunction[] { lagOver });

        return lag;
    }

    /// <summary>
    /// IGNORE NULLS is always applied, and the window is appended only when one exists. Without
    /// IGNORE NULLS, the NULL "keep" branches would reset the value instead of keeping it.
    /// </summary>
    private static SqlExpr WrapLastValue(SqlExpr iffTree, ISqlPostFunction? accumulatorOver)
    {
        var functions = accumulatorOver is null
            ? new ISqlPostFunction[] { Sql.IgnoreNulls() }
            : new ISqlPostFunction[] { Sql.IgnoreNulls(), accumulatorOver };

        return Sql.CompositeFunction(
            Sql.SingleNameExpr("LAST_VALUE"),
            Sql.ArgumentList(Sql.Argument(iffTree)),
            functions);
    }

    private static SqlExpr WrapSum(SqlExpr term, ISqlPostFunction? accumulatorOver)
    {
        return Sql.CompositeFunction(
            Sql.SingleNameExpr("SUM"),
            Sql.ArgumentList(Sql.Argument(term)),
            new ISqlPostFunction[] { accumulatorOver });
    }

    /// <summary>
    /// The original expression is kept as comment lines above the NULL, after a " name Expression:"
    /// header, so the untranslated source stays visible in the generated SQL.
    /// </summary>
    private static SqlExpr CreateUnrecognizedLaggerStub(string name, string expression, IEtlIrToDbtContext ctx)
    {
        var placeholder = Sql.LiteralExpr(Sql.Literal("NULL", Miberia.AnsiSql.AST.LiteralKind.Null));

        var stub = ctx.AddIssueToElement(placeholder, IssueName.ExpressionConversionFailed);
        stub = stub.ApplyToComments(
            above: builder => builder.Add(Sql.LineComment(" " + name + " Expression:"))).AddAbove(expression);
        return Aliased(stub, QuoteNameIfNeeded(name));
    }

    /// <summary>
    /// Same layout as the lagger stub, but flagged AccumulatorShapeUnrecognized so unrecognized
    /// self-updating variables can be told apart.
    /// </summary>
    private static SqlExpr CreateUnrecognizedSelfRefStub(string name, string expression, IEtlIrToDbtContext ctx)
    {
        var placeholder = Sql.LiteralExpr(Sql.Literal("NULL", Miberia.AnsiSql.AST.LiteralKind.Null));

        var stub = ctx.AddIssueToElement(placeholder, IssueName.AccumulatorShapeUnrecognized);
        stub = stub.ApplyToComments(
            above: builder => builder.Add(Sql.LineComment(" " + name + " Expression:"))).AddAbove(expression);
        return Aliased(stub, QuoteNameIfNeeded(name));
    }

    /// <summary>
    /// Passes a declared column on as a translation target only when both precision and scale are
    /// set; otherwise the expression is translated with no target column.
    /// </summary>
    private static Column? ResolveDecimalTargetColumn(Column? declaredColumn)
    {
        if (declaredColumn is not null
            && declaredColumn.DeclaredPrecision is not null
            && declaredColumn.DeclaredScale is not null)
        {
            return declaredColumn;
        }

        return null;
    }

    private static SqlExpr CreateTranslatedLocal(
        string name,
        string expression,
        IEtlIrToDbtContext ctx,
        IReadOnlyList<Column> bindings,
        Column? targetColumn = null)
    {
        var resolved = ctx.TranslateExpression(expression, bindings, targetColumn: targetColumn);
        return Aliased(resolved, QuoteNameIfNeeded(name));
    }

    /// <summary>
    /// Hands the raw expression and a NULL placeholder to the context's fallback for constructs
    /// that have no translation.
    /// </summary>
    private static SqlExpr CreateConstructStub(string name, string expression, IEtlIrToDbtContext ctx)
    {
        var placeholder = Sql.LiteralExpr(Sql.Literal("NULL", Miberia.AnsiSql.AST.LiteralKind.Null));
        var expanded = ctx.GetDefaultExpressionForNonConvertedExpression(expression, placeholder);
        return Aliased(expanded, QuoteNameIfNeeded(name));
    }

    /// <summary>
    /// Picks the cheapest form that reproduces the column. A blank derivation becomes the bare
    /// output name. A same-name passthrough also stays bare, while a renamed passthrough becomes
    /// "source AS output". Anything else is translated with the output column as its target type
    /// and then aliased.
    /// </summary>
    private static SqlExpr CreateColumnExpr(
        Column outputCol,
        string derivation,
        string inputLinkName,
        bool hasPattern1,
        IReadOnlyList<string> streamColumnNames,
        IEtlIrToDbtContext ctx,
        IReadOnlyList<Column> bindings)
    {
        var outputName = outputCol.Name;
        var quotedOutputName = QuoteNameIfNeeded(outputName);

        if (string.IsNullOrWhiteSpace(derivation))
        {
            return Sql.SingleNameExpr(quotedOutputName);
        }

        if (TryParsePassthroughDerivation(derivation, inputLinkName, out var sourceColumn))
        {
            // The column name is compared with Ordinal, so "Amt" against output "AMT" still
            // produces an alias rather than a bare name.
            if (string.Equals(sourceColumn, outputName, StringComparison.Ordinal))
            {
                return Sql.SingleNameExpr(quotedOutputName);
            }

            return Aliased(Sql.SingleNameExpr(QuoteNameIfNeeded(sourceColumn)), quotedOutputName);
        }

        var resolved = derivation;
        // With anchors present, link-qualified references are unqualified to match the same
        // scoping used for the stage variable locals.
        if (hasPattern1)
        {
            resolved = DsxTransformerLinkScope.Unqualify(resolved, inputLinkName, streamColumnNames);
        }

        return Aliased(ctx.TranslateExpression(resolved, bindings, targetColumn: outputCol), quotedOutputName);
    }
}
