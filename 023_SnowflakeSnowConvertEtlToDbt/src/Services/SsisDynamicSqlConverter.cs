/*
 * Turns an SSIS expression that builds SQL text into a Snowflake expression that yields the
 * converted SQL at run time. The expression is parsed and flattened into an ordered list of
 * literal text and variable pieces. Those pieces are joined into a template in which each variable
 * becomes a SCPLACEHOLDER{n}VAR token, and the template goes through the injected SQL processor.
 * The tokens are put back into the converted AST, and the text is split again around the variable
 * values to emit a || concatenation of quoted text and references. Conditionals that flattening
 * cannot settle are lifted by converting each branch separately and joining the results with IFF,
 * while failures come back as results carrying SsisDynamicSqlExpressionParsingFail after
 * exceptions are caught and logged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Threading;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.SsisExpr.AST;
using Snowflake.SnowConvert.SsisExpr.Parser;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Service responsible for converting SSIS expressions containing dynamic SQL
/// to Snowflake-compatible SQL queries.
/// This service encapsulates all logic related to:
/// - Parsing SSIS expressions
/// - Extracting variables and literals
/// - Processing SQL with the ETL SQL Processor
/// - Reconstructing Snowflake expressions
/// </summary>
[Export(typeof(ISsisDynamicSqlConverter))]
public class SsisDynamicSqlConverter : ISsisDynamicSqlConverter
{
    /// <summary>
    /// Replays a fixed sequence of then/else choices over the conditionals that one extraction walk
    /// meets, in the order the walk meets them. A new instance is built for each branch attempt, so
    /// metCount starts at zero every time, and the deterministic walk reaches the same conditionals
    /// in the same order.
    /// </summary>
    private sealed class BranchSelector
    {
        /// <summary>
        /// Entry k says whether the k-th conditional met takes its then arm (true) or its else arm
        /// (false).
        /// </summary>
        private readonly IReadOnlyList<bool> branchChoices;
        /// <summary>
        /// Number of conditionals met so far, which is also the index of the next choice to use.
        /// </summary>
        private int metCount;

        public BranchSelector(IReadOnlyList<bool> branchChoices)
        {
            this.branchChoices = branchChoices;
        }

        /// <summary>
        /// The conditional at which the choices ran out, or null if they never did; ConvertBranch
        /// hands it to ConvertEachBranch to be lifted.
        /// </summary>
        public SsisExprConditionalExpr UnchosenConditional { get; private set; }

        /// <summary>
        /// Example: with choices [true], the first conditional yields its ThenExpr; a second
        /// conditional is stored in UnchosenConditional and yields null, which makes extraction
        /// fail so that the caller can lift it.
        /// </summary>
        public SsisExprExpression Choose(SsisExprConditionalExpr conditional)
        {
            if (this.metCount == this.branchChoices.Count)
            {
                this.UnchosenConditional = conditional;
                return null;
            }

            var branchChoice = this.branchChoices[this.metCount];
            this.metCount++;
            return branchChoice ? conditional.ThenExpr : conditional.ElseExpr;
        }
    }

    /// <summary>
    /// File names passed to the SQL processor, one for templates built from concatenations and one
    /// for a variable's plain string value.
    /// </summary>
    private const string DynamicSqlFileName = "DynamicSql.sql";
    private const string VariableSqlFileName = "VariableSql.sql";
    /// <summary>
    /// Bounds how many conditionals one path may lift: once three choices are made, meeting another
    /// conditional fails, so at most eight branch conversions end up in nested IFF calls.
    /// </summary>
    private const int MaxLiftedConditionals = 3;

    private readonly IEtlSqlProcessor sqlProcessor;
    private readonly ILogger logger;

    /// <summary>
    /// Shared emitter used to build the replacement identifier and literal nodes during placeholder
    /// substitution.
    /// </summary>
    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Initializes a new instance of the <see cref="SsisDynamicSqlConverter"/> class.
    /// This constructor is used by MEF for dependency injection.
    /// </summary>
    [ImportingConstructor]
    public SsisDynamicSqlConverter(IEtlSqlProcessor sqlProcessor, ILogger logger)
    {
        this.sqlProcessor = sqlProcessor;
        this.logger = logger;
    }

    /// <summary>
    /// Converts an SSIS expression containing dynamic SQL to a Snowflake-compatible SQL query.
    /// This method handles:
    /// - Parsing SSIS expressions
    /// - Extracting variables and literals
    /// - Processing SQL with the ETL SQL Processor
    /// - Reconstructing Snowflake expressions
    /// </summary>
    /// <param name="ssisExpression">The SSIS expression to convert</param>
    /// <param name="resolvedVariableReferences">List of resolved variable references</param>
    /// <param name="taskRefId">The task reference ID for resolving System variables like PackageName</param>
    /// <returns>A DynamicSqlConversionResult containing the converted expression and any issues found</returns>
    public DynamicSqlConversionResult TryConvert(
        string ssisExpression,
        IReadOnlyList<EtlVariableReference> resolvedVariableReferences,
        string taskRefId,
        string lineageContext = null,
        bool isVariableExpression = false)
    {
        // Null or blank input fails before any parsing is attempted.
        if (string.IsNullOrWhiteSpace(ssisExpression))
        {
            return CreateFailedResult(IssueName.SsisDynamicSqlExpressionParsingFail);
        }

        try
        {
            // Normalize line endings to spaces for consistent parsing
            var normalizedExpression = ssisExpression
                .Replace("\r\n", " ")
                .Replace("\n", " ")
                .Replace("\r", " ");

            // Parse the SSIS expression using the existing parser
            var parser = new SsisExprParser();
            // The normalized text is parsed, but the raw expression is what flows on for logging
            // and conversion messages.
            var ast = parser.ParseExpr(normalizedExpression, CancellationToken.None);

            if (ast == null)
            {
                return CreateFailedResult(IssueName.SsisDynamicSqlExpressionParsingFail);
            }

            // Use AST-based conversion
            return ConvertExpression(ast, ssisExpression, resolvedVariableReferences, taskRefId, lineageContext, isVariableExpression);
        }
        catch (Exception ex)
        {
            // Any exception from parsing or conversion is logged and turned into the same
            // parse-failure result, so callers only need to inspect the result.
            logger.LogError("Error parsing SSIS expression: {0}. Error: {1}", ssisExpression, ex.Message);
            return CreateFailedResult(IssueName.SsisDynamicSqlExpressionParsingFail);
        }
    }

    /// <summary>
    /// Creates a failed conversion result
    /// </summary>
    private DynamicSqlConversionResult CreateFailedResult(IssueName issue)
    {
        // A failed result has no converted text and exactly one issue.
        return new DynamicSqlConversionResult
        {
            ConvertedExpression = null,
            Issues = new[] { issue }
        };
    }

    /// <summary>
    /// Creates a successful conversion result
    /// </summary>
    private DynamicSqlConversionResult CreateSuccessResult(
        string convertedExpression,
        IEnumerable<IssueName> additionalIssues = null)
    {
        // Null issues become an empty sequence, so Issues can be enumerated without a null check.
        return new DynamicSqlConversionResult
        {
            ConvertedExpression = convertedExpression,
            Issues = additionalIssues ?? Enumerable.Empty<IssueName>()
        };
    }

    /// <summary>
    /// Converts an SSIS expression AST to Snowflake SQL
    /// </summary>
    private DynamicSqlConversionResult ConvertExpression(
        SsisExprExpression ast,
        string originalExpression,
        IReadOnlyList<EtlVariableReference> resolvedVariableReferences,
        string taskRefId,
        string lineageContext,
        bool isVariableExpression)
    {
        // A bare variable is resolved through its definition. Concatenations, single literals and
        // conditionals go through template conversion. Any other top-level node, including an
        // SsisExprNestedExpr or a function call, fails.
        return ast switch
        {
            // Simple variable access
            SsisExprVariableAccess variableAccess => ConvertSingleVariable(variableAccess, resolvedVariableReferences, originalExpression, taskRefId, lineageContext),

            // Concatenation or complex expression: "literal \"quoted\" " + @var[User::Var]
            _ => ast is SsisExprPlus or SsisExprLiteralExpr or SsisExprConditionalExpr
                    ? ConvertConcatenationPattern(ast, originalExpression, resolvedVariableReferences, taskRefId, lineageContext, isVariableExpression)
                    : CreateFailedResult(IssueName.SsisDynamicSqlExpressionParsingFail)
        };
    }

    /// <summary>
    /// Converts a single variable access like @[User::SqlText]
    /// </summary>
    private DynamicSqlConversionResult ConvertSingleVariable(
        SsisExprVariableAccess variableAccess,
        IReadOnlyList<EtlVariableReference> resolvedVariableReferences,
        string originalExpression,
        string taskRefId,
        string lineageContext)
    {
        try
        {
            var ssisVariableId = variableAccess.Id.Text;
            // Splits the variable id into namespace and name for the lookup below.
            var (varNamespace, varName) = SsisVariableReferenceUtils.ParseVariableReference(ssisVariableId);

            var variableRef = resolvedVariableReferences.FindByNameAndNamespace(varName, varNamespace);

            // An unresolved variable still succeeds: it is emitted as a bind reference built from
            // the raw id, and only a warning is logged.
            if (variableRef == null)
            {
                logger.LogWarning("Variable {0}::{1} not found in resolved references, using fallback",
                    varNamespace, varName);
                var dbtConstantRef = SsisVariableReferenceUtils.ConvertToDbtConstantReference(ssisVariableId);
                return CreateSuccessResult(
                    convertedExpression: $":{dbtConstantRef}"
                );
            }

            // A variable defined by an expression is converted through that expression rather than
            // through its stored value.
            if (variableRef.ReferencedVariable.HasExpression)
            {
                var normalizedExpr = variableRef.ReferencedVariable.Expression
                    .Replace("\r\n", " ")
                    .Replace("\n", " ")
                    .Replace("\r", " ");
                var parser = new SsisExprParser();
                var exprAst = parser.ParseExpr(normalizedExpr, CancellationToken.None);

                // An expression that is only another variable reference is not followed further;
                // that case fails.
                if (exprAst is SsisExprVariableAccess)
                {
                    return CreateFailedResult(IssueName.SsisDynamicSqlExpressionParsingFail);
                }
                // Concatenation-shaped expressions are converted as templates with
                // isVariableExpression set, so task-scoped system variables inside them are
                // reported rather than replaced. A null parse or any other node falls through to
                // the failure below.
                if (IsConcatenation(exprAst))
                {
                    return ConvertConcatenationPattern(
                        exprAst,
                        variableRef.ReferencedVariable.Expression,
                        resolvedVariableReferences,
                        taskRefId,
                        lineageContext,
                        isVariableExpression: true);
                }
                return CreateFailedResult(IssueName.SsisDynamicSqlExpressionParsingFail);
            }

            // A plain string value is treated as the SQL itself. It is converted, checked with
            // CanRunAsOneStatement, wrapped in a block when it holds several statements, and
            // returned as one quoted SQL string with inner single quotes doubled. For example,
            // converted text SELECT 'a' is returned as 'SELECT ''a'''.
            if (variableRef.ReferencedVariable.Value is string stringValue)
            {
                var (convertedSql, processorIssues) = sqlProcessor.TransformOutputOnlySqlQuery(stringValue, VariableSqlFileName, lineageContext);

                if (!CanRunAsOneStatement(convertedSql, resolvedVariableReferences, out var isBatch))
                {
                    return CreateFailedResult(IssueName.SsisDynamicSqlExpressionParsingFail);
                }

                var convertedText = SqlPlaceholderUtils.AstToString(convertedSql);
                if (isBatch) convertedText = WrapInBlock(convertedText);
                return CreateSuccessResult(
                    convertedExpression: $"'{convertedText.Replace("'", "''")}'",
                    additionalIssues: processorIssues.Select(i => i.Item1));
            }

            // Non-string values are emitted as a bind reference to the variable's constant.
            return CreateSuccessResult(
                convertedExpression: $":{variableRef.ReferencedVariable.ConstantReference}");
        }
        catch (Exception ex)
        {
            logger.LogError("Error converting single variable reference: {0}. Error: {1}",
                originalExpression, ex.Message);
            return CreateFailedResult(IssueName.SsisDynamicSqlExpressionParsingFail);
        }
    }

    /// <summary>
    /// Converts a concatenation of literals and variables to Snowflake SQL using AST traversal
    /// </summary>
    private DynamicSqlConversionResult ConvertConcatenationPattern(
        SsisExprExpression ast,
        string originalExpression,
        IReadOnlyList<EtlVariableReference> resolvedVariableReferences,
        string taskRefId,
        string lineageContext,
        bool isVariableExpression)
    {
        try
        {
            // The walk starts with no branch choices, and conditionals are lifted as they are met.
            return ConvertBranch(ast, originalExpression, resolvedVariableReferences, taskRefId, lineageContext, isVariableExpression, Array.Empty<bool>());
        }
        catch (Exception ex)
        {
            logger.LogError("Error converting SSIS dynamic SQL expression: {0}. Error: {1}", originalExpression, ex.Message);
            return CreateFailedResult(IssueName.SsisDynamicSqlExpressionParsingFail);
        }
    }

    private DynamicSqlConversionResult ConvertBranch(
        SsisExprExpression ast,
        string originalExpression,
        IReadOnlyList<EtlVariableReference> resolvedVariableReferences,
        string taskRefId,
        string lineageContext,
        bool isVariableExpression,
        IReadOnlyList<bool> branchChoices)
    {
        // Collects the bind references that came from variables defined by expressions, compared
        // case-insensitively, so that reconstruction can report task-scoped system variables among
        // them instead of substituting them.
        var variableExpressionPlaceholders = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var selector = new BranchSelector(branchChoices);

        // Null means extraction stopped, either at a conditional beyond the current choices or at
        // a piece that cannot be translated. In the second case UnchosenConditional is null and
        // ConvertEachBranch fails.
        var components = ExtractComponents(ast, resolvedVariableReferences, isVariableExpression, variableExpressionPlaceholders, selector);
        if (components == null)
        {
            return ConvertEachBranch(
                ast,
                originalExpression,
                resolvedVariableReferences,
                taskRefId,
                lineageContext,
                isVariableExpression,
                branchChoices,
                selector.UnchosenConditional);
        }

        var sqlTemplate = BuildSqlTemplate(components);

        // Placeholder tokens are plain words in the template, so outside quotes they read as
        // identifiers and inside quotes they stay literal text. ReplacePlaceholdersInAst searches
        // exactly those two node kinds.
        var (convertedSql, issues) = sqlProcessor.TransformOutputOnlySqlQuery(sqlTemplate, DynamicSqlFileName, lineageContext);

        // Multi-statement output is rejected only when the references include result or parameter
        // bindings.
        if (!CanRunAsOneStatement(convertedSql, resolvedVariableReferences, out var isBatch))
        {
            return CreateFailedResult(IssueName.SsisDynamicSqlExpressionParsingFail);
        }

        // System variable problems found during reconstruction are collected here and returned
        // alongside the processor issues.
        var systemVariableIssues = new List<(IssueName, string)>();
        var snowflakeExpression = ReconstructSnowflakeExpression(convertedSql, components, isBatch, taskRefId, variableExpressionPlaceholders, systemVariableIssues);
        // Null means a placeholder was lost during SQL conversion or substitution threw.
        if (string.IsNullOrWhiteSpace(snowflakeExpression))
        {
            logger.LogWarning("Failed to reconstruct Snowflake expression from: {0}", originalExpression);
            return CreateFailedResult(IssueName.SsisDynamicSqlExpressionParsingFail);
        }

        return new DynamicSqlConversionResult
        {
            ConvertedExpression = snowflakeExpression,
            Issues = issues.Select(i => i.Item1),
            SystemVariableIssues = systemVariableIssues
        };
    }

    /// <summary>
    /// Lifts the conditional where extraction stopped. Its condition is translated to SQL, the
    /// whole expression is converted twice with one more choice appended (true, then false), and
    /// the two results are combined as IFF(condition, then, else). For example, (cond ? "SELECT a"
    /// : "SELECT b") + " FROM t" gives roughly IFF(&lt;cond&gt;, 'SELECT a FROM t', 'SELECT b FROM
    /// t').
    /// </summary>
    private DynamicSqlConversionResult ConvertEachBranch(
        SsisExprExpression ast,
        string originalExpression,
        IReadOnlyList<EtlVariableReference> resolvedVariableReferences,
        string taskRefId,
        string lineageContext,
        bool isVariableExpression,
        IReadOnlyList<bool> branchChoices,
        SsisExprConditionalExpr conditional)
    {
        // Fails when extraction stopped without a conditional, or when this path has already used
        // MaxLiftedConditionals choices.
        if (conditional is null || branchChoices.Count >= MaxLiftedConditionals)
        {
            return CreateFailedResult(IssueName.SsisDynamicSqlExpressionParsingFail);
        }

        // The condition is translated once here. The branches are converted again from the whole
        // expression, so the text around the conditional appears inside each IFF arm.
        var condition = TranslatePiece(conditional.Condition, resolvedVariableReferences);
        if (condition is null)
        {
            return CreateFailedResult(IssueName.SsisDynamicSqlExpressionParsingFail);
        }

        // Choices are appended, so later or nested conditionals on this path are lifted in turn by
        // the recursive call.
        var thenResult = ConvertBranch(ast, originalExpression, resolvedVariableReferences,
            taskRefId, lineageContext, isVariableExpression, [.. branchChoices, true]);
        // A failing branch result is returned unchanged, and the then branch is tried first.
        if (!thenResult.IsSuccess) return thenResult;

        var elseResult = ConvertBranch(ast, originalExpression, resolvedVariableReferences,
            taskRefId, lineageContext, isVariableExpression, [.. branchChoices, false]);
        if (!elseResult.IsSuccess) return elseResult;

        var result = new DynamicSqlConversionResult
        {
            ConvertedExpression = $"IFF({condition}, {thenResult.ConvertedExpression}, {elseResult.ConvertedExpression})",
            Issues = thenResult.Issues.Union(elseResult.Issues).ToList(),
            SystemVariableIssues = thenResult.SystemVariableIssues.Union(elseResult.SystemVariableIssues).ToList()
        };
        return result;
    }

    private static bool CanRunAsOneStatement(
        AstSourceBuilder convertedSql,
        IReadOnlyList<EtlVariableReference> resolvedVariableReferences,
        out bool isBatch)
    {
        // isBatch is true when the converted SQL has more than one executable statement. The
        // method returns false only for a batch when any reference is a result or parameter
        // binding.
        isBatch = CountExecutableStatements(convertedSql) > 1;
        return !isBatch || !resolvedVariableReferences.Any(reference => reference is EtlResultBindingReference or EtlParameterBindingReference);
    }

    /// <summary>
    /// Example: text ending in SELECT 2 gets a separate ; line before END;, while text already
    /// ending in ; sits between BEGIN and END; unchanged.
    /// </summary>
    private static string WrapInBlock(string sqlText)
        => $"BEGIN\n{sqlText}{(sqlText.EndsWith(';') ? "" : "\n;")}\nEND;";

    private static int CountExecutableStatements(AstSourceBuilder convertedSql)
    {
        // A root that is not a script unit counts as one statement. Otherwise a terminated
        // statement is counted only when its inner statement is SQL, is not an empty query, and
        // neither it nor its wrapper is marked commented, so commented statements in the converted
        // script do not make one query look like a batch.
        return convertedSql.Root is not IScriptUnit scriptUnit ? 1 : scriptUnit.GetStatements()
                .OfType<SnowFlake.Common.Script.Ast.IScriptStatWithTermination>()
                .Count(stat => stat.GetStat() is ISqlStatement sqlStat
                    && sqlStat is not SfEmptyQuery
                    && !Miberia.Snow.Common.Decorations.IsCommented(sqlStat, convertedSql)
                    && (stat is null || !Miberia.Snow.Common.Decorations.IsCommented(stat, convertedSql)));
    }

    /// <summary>
    /// Accepts literals, variable references, plus, conditionals, and any of these inside an
    /// SsisExprNestedExpr. Anything else, including null, which matches none of the type patterns,
    /// is false.
    /// </summary>
    private static bool IsConcatenation(SsisExprExpression expr) => expr switch
    {
        SsisExprLiteralExpr or SsisExprVariableAccess => true,
        SsisExprPlus => true,
        SsisExprConditionalExpr => true,
        SsisExprNestedExpr nested => IsConcatenation(nested.Expr),
        _ => false
    };

    /// <summary>
    /// Returns the pieces in source order, or null when the walk fails. IsVariable false marks
    /// literal SQL text; true marks a value that gets a placeholder, either a :constant reference
    /// or a translated SQL expression.
    /// </summary>
    private List<(bool IsVariable, string Value)> ExtractComponents(
        SsisExprExpression expr,
        IReadOnlyList<EtlVariableReference> resolvedVariableReferences,
        bool isVariableExpression,
        ISet<string> variableExpressionPlaceholders,
        BranchSelector branchSelector)
    {
        var components = new List<(bool isVariable, string value)>();
        return ExtractComponentsRecursive(expr, components, resolvedVariableReferences, isVariableExpression, variableExpressionPlaceholders, branchSelector) ? components : null;
    }

    private bool ExtractComponentsRecursive(
        SsisExprExpression expr,
        List<(bool isVariable, string value)> components,
        IReadOnlyList<EtlVariableReference> resolvedVariableReferences,
        bool isVariableExpression,
        ISet<string> variableExpressionPlaceholders,
        BranchSelector branchSelector)
    {
        switch (expr)
        {
            case SsisExprLiteralExpr literalExpr:
                var literalText = literalExpr.Value.Text;
                // Exactly one pair of surrounding double quotes is removed when both ends have
                // one; otherwise Trim removes any quotes at either end. For example, the literal
                // "SELECT 1" becomes SELECT 1.
                var literalValue = literalText.Length >= 2 && literalText[0] == '"' && literalText[^1] == '"'
                    ? literalText.Substring(1, literalText.Length - 2)
                    : literalText.Trim('"');
                components.Add((isVariable: false, value: literalValue));
                return true;

            case SsisExprVariableAccess variable:
                return ExtractFromVariable(variable, components, resolvedVariableReferences, isVariableExpression, variableExpressionPlaceholders, branchSelector);

            case SsisExprNestedExpr nested:
                return ExtractComponentsRecursive(nested.Expr, components, resolvedVariableReferences, isVariableExpression, variableExpressionPlaceholders, branchSelector);

            case SsisExprPlus plus:
                // Walking left before right keeps the components in source order, and && stops at
                // the first failing side, so the walk ends where a conditional was left unchosen.
                return ExtractComponentsRecursive(plus.Left, components, resolvedVariableReferences, isVariableExpression, variableExpressionPlaceholders, branchSelector)
                    && ExtractComponentsRecursive(plus.Right, components, resolvedVariableReferences, isVariableExpression, variableExpressionPlaceholders, branchSelector);

            case SsisExprConditionalExpr conditional:
                // Only the chosen arm is walked; a null choice ends extraction so that the
                // conditional can be lifted.
                var chosen = branchSelector.Choose(conditional);
                return chosen is not null && ExtractComponentsRecursive(
                    chosen, components, resolvedVariableReferences, isVariableExpression, variableExpressionPlaceholders, branchSelector);

            default:
                // Any other node kind is translated whole into a single SQL expression component.
                return ExtractTranslatedExpression(expr, components, resolvedVariableReferences);
        }
    }

    private static bool ExtractTranslatedExpression(
        SsisExprExpression expr,
        List<(bool isVariable, string value)> components,
        IReadOnlyList<EtlVariableReference> resolvedVariableReferences)
    {
        // A conditional below another operator cannot be lifted from here, so the piece fails
        // without consulting BranchSelector. That leaves UnchosenConditional null and makes the
        // conversion fail.
        if (expr.DescendentCompounds(false).OfType<SsisExprConditionalExpr>().Any())
        {
            return false;
        }

        var translatedExpression = TranslatePiece(expr, resolvedVariableReferences);
        if (translatedExpression is null)
        {
            return false;
        }

        // Translated pieces are marked as variables, so they get a placeholder and are emitted
        // unquoted in the final concatenation.
        components.Add((isVariable: true, value: translatedExpression));
        return true;
    }

    /// <summary>
    /// Translates an expression piece into SQL via the shared
    /// <c>SsisExpressionHelper</c> control-flow translation, using only user
    /// variables that are not defined by an expression.
    /// Returns <c>null</c> when the piece cannot be translated.
    /// </summary>
    private static string TranslatePiece(SsisExprExpression expr, IReadOnlyList<EtlVariableReference> resolvedVariableReferences)
    {
        // System variables and variables defined by expressions are left out of the list the
        // translator receives.
        var userVariableReferences = resolvedVariableReferences
            .Where(reference => !SsisSystemVariableMapper.IsSystemVariable(reference.ReferencedVariable)
                && !reference.ReferencedVariable.HasExpression)
            .ToList();
        // The SSIS node is pretty-printed back to text for the translator, and the translated tree
        // is pretty-printed again; a null translation yields null.
        var translated = DbtGeneration.SsisExpressionHelper.TranslateControlFlowExpressionOrNull(CommonUtils.PrettyPrint(expr, null, true), userVariableReferences);
        return (translated is null ? null : CommonUtils.PrettyPrint(translated, null, true))?.Trim();
    }

    private bool ExtractFromVariable(
        SsisExprVariableAccess variable,
        List<(bool isVariable, string value)> components,
        IReadOnlyList<EtlVariableReference> resolvedVariableReferences,
        bool isVariableExpression,
        ISet<string> variableExpressionPlaceholders,
        BranchSelector branchSelector)
    {
        // Variables defined by an expression are flattened by recursing into their parsed expression
        var (varNamespace, varName) = SsisVariableReferenceUtils.ParseVariableReference(variable.Id.Text);
        // Matches exact Name and Namespace with case-sensitive string equality, skipping
        // references whose ReferencedVariable is null.
        var variableRef = resolvedVariableReferences.FirstOrDefault(reference =>
            reference.ReferencedVariable?.Name == varName &&
            reference.ReferencedVariable.Namespace == varNamespace);

        // The variable's own expression is parsed and walked in place, with isVariableExpression
        // forced to true and the same selector. Its pieces join the outer list, and its
        // conditionals share the outer choice sequence. This text is parsed without line-ending
        // normalization.
        if (variableRef != null && variableRef.ReferencedVariable.HasExpression)
        {
            var parser = new SsisExprParser();
            var exprAst = parser.ParseExpr(variableRef.ReferencedVariable.Expression, CancellationToken.None);
            return exprAst != null && ExtractComponentsRecursive(
                    exprAst, components, resolvedVariableReferences, true, variableExpressionPlaceholders, branchSelector);
        }

        // Every other variable becomes a colon-prefixed bind reference to its constant.
        var constantRef = ":" + GetConstantReference(variable.Id.Text, resolvedVariableReferences);
        // Inside a variable's expression the reference is recorded, so reconstruction reports
        // task-scoped system variables there instead of replacing them.
        if (isVariableExpression)
        {
            variableExpressionPlaceholders.Add(constantRef);
        }

        components.Add((isVariable: true, value: constantRef));
        return true;
    }

    /// <summary>
    /// Builds SQL template with placeholders for variables.
    /// Each variable is replaced with SCPLACEHOLDER{n}VAR.
    /// Structure is preserved to allow the SQL processor to work correctly.
    /// </summary>
    private string BuildSqlTemplate(List<(bool isVariable, string value)> components)
    {
        var template = new StringBuilder();
        // Example: components (SELECT * FROM , false), (:T, true), ( WHERE id = , false), (:ID,
        // true) give SELECT * FROM SCPLACEHOLDER0VAR WHERE id = SCPLACEHOLDER1VAR. The index
        // counts only variable components, matching their order in ReconstructSnowflakeExpression.
        var placeholderIndex = 0;

        foreach (var (isVariable, value) in components)
        {
            if (isVariable)
            {
                template.Append($"SCPLACEHOLDER{placeholderIndex}VAR");
                placeholderIndex++;
            }
            else
            {
                template.Append(value);
            }
        }

        return template.ToString();
    }

    private string ReconstructSnowflakeExpression(
        AstSourceBuilder convertedSql,
        List<(bool isVariable, string value)> components,
        bool isBatch,
        string taskRefId,
        ISet<string> variableExpressionPlaceholders,
        List<(IssueName Issue, string SsisId)> systemVariableIssues)
    {
        // Only variable components are kept, in order, so index i here belongs to placeholder
        // SCPLACEHOLDER{i}VAR.
        var componentList = components.Where(c => c.isVariable).ToList();

        // Values go back into the AST nodes the processor produced, not into the template text.
        var processedAst = ReplacePlaceholdersInAst(convertedSql, componentList);
        if (processedAst == null)
        {
            return null; // Placeholders not found in AST, conversion failed
        }

        var convertedText = SqlPlaceholderUtils.AstToString(processedAst);
        // Called with the number of placeholders that were substituted.
        convertedText = SqlPlaceholderUtils.RemovePlaceholderNorvevexComments(convertedText, componentList.Count);
        // Wrapping happens after substitution, so BEGIN and END end up in the quoted text parts of
        // the output.
        if (isBatch) convertedText = WrapInBlock(convertedText);

        var parts = new List<string>();
        var componentValues = componentList.Select(c => c.value).ToList();

        // System variable references are either replaced by their task-scoped value,
        // substituted with their mapped expression when emitted, or reported as issues.
        var deferredSubstitutions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        // Each distinct colon-prefixed reference is checked once against the system variable
        // mapper; translated-expression components are skipped.
        foreach (var componentValue in componentValues.Distinct(StringComparer.OrdinalIgnoreCase))
        {
            if (!componentValue.StartsWith(':'))
            {
                continue;
            }

            var (systemMappedValue, systemExprAst, isUnhandledSystemVariable) = SsisSystemVariableMapper.TryMapFromConstantReference(componentValue.Substring(1), taskRefId);
            var taskScopedSystemValue = SsisSystemVariableMapper.TryGetTaskScopedValue(componentValue.Substring(1), taskRefId);

            if (taskScopedSystemValue != null && variableExpressionPlaceholders.Contains(componentValue))
            {
                // A task-scoped system variable used inside a variable expression is not
                // substituted; it is reported as a system variable dependency instead.
                var ssisReference = $"@[System::{systemMappedValue}]";
                systemVariableIssues.Add((IssueName.SsisSystemVariableDependencyOrNotHandled, ssisReference));
                // Skipping substitution leaves the :reference in the text, so it is still emitted
                // as a component below.
                continue;
            }

            if (taskScopedSystemValue != null)
            {
                // Replacement is textual and case-insensitive, so the value becomes plain text and
                // lands inside a quoted part of the output rather than in a separate component.
                convertedText = convertedText.Replace(componentValue, taskScopedSystemValue, StringComparison.OrdinalIgnoreCase);
            }
            else if (systemExprAst is not null)
            {
                // Substitution is deferred so that the split below still finds the colon
                // reference; the mapped expression is swapped in only when that component is
                // emitted.
                deferredSubstitutions[componentValue] = CommonUtils.PrettyPrint(systemExprAst, null, true);
            }
            else if (isUnhandledSystemVariable)
            {
                // The reference stays as it is in the output, and the issue records the mapped
                // value.
                systemVariableIssues.Add((IssueName.SsisUnsupportedSystemVariable, systemMappedValue));
            }
        }

        var componentValuesToEmit = new List<string>();
        var remaining = convertedText;
        // Example: text SELECT * FROM :T WHERE id = :ID with components :T and :ID yields 'SELECT
        // * FROM ' || :T || ' WHERE id = ' || :ID.
        while (remaining.Length > 0)
        {
            // Earliest match wins; when several components start at the same position, the longest one wins.
            var foundIndex = -1;
            string foundComponent = null;
            foreach (var component in componentValues)
            {
                var idx = remaining.IndexOf(component, StringComparison.OrdinalIgnoreCase);
                if (idx < 0)
                {
                    continue;
                }

                // On a tie in position the longer value wins, so :IDX is not split into :ID
                // followed by the text X.
                if (foundIndex < 0 || idx < foundIndex || (idx == foundIndex && component.Length > (foundComponent?.Length ?? 0)))
                {
                    foundIndex = idx;
                    foundComponent = component;
                }
            }

            if (foundIndex < 0)
            {
                if (remaining.Length > 0)
                {
                    // Text after the last component becomes a final quoted part with single quotes
                    // doubled.
                    var escapedRemaining = remaining.Replace("'", "''");
                    componentValuesToEmit.Add($"'{escapedRemaining}'");
                }
                break;
            }

            // Add text before the component
            if (foundIndex > 0)
            {
                var textBefore = remaining.Substring(0, foundIndex);
                var escapedTextBefore = textBefore.Replace("'", "''");
                componentValuesToEmit.Add($"'{escapedTextBefore}'");
            }

            // Add the component (either a constant reference or the processed column name)
            componentValuesToEmit.Add(deferredSubstitutions.GetValueOrDefault(foundComponent!, foundComponent!));
            // Matching ignores case, but the emitted component keeps its own casing, not the
            // casing found in the text.
            remaining = remaining.Substring(foundIndex + foundComponent.Length);
        }

        // Reached only when the converted text is empty.
        if (componentValuesToEmit.Count == 0)
        {
            return "''";
        }

        return string.Join(" || ", componentValuesToEmit);
    }

    /// <summary>
    /// Replaces placeholders in a text string with their corresponding component values.
    /// </summary>
    private string ReplacePlaceholdersInText(
        string text,
        List<(bool isVariable, string value)> variableComponents,
        HashSet<int> foundPlaceholders,
        out bool foundAny)
    {
        // Placeholders are tried in index order, and each is replaced wherever it occurs, ignoring
        // case. The VAR suffix keeps SCPLACEHOLDER1VAR from matching inside SCPLACEHOLDER10VAR.
        // Found indexes go into the shared set, so the caller can check that every placeholder was
        // seen in some node.
        var result = text;
        foundAny = false;

        for (int i = 0; i < variableComponents.Count; i++)
        {
            var placeholder = $"SCPLACEHOLDER{i}VAR";
            if (result.Contains(placeholder, StringComparison.OrdinalIgnoreCase))
            {
                foundPlaceholders.Add(i);
                foundAny = true;
                result = result.Replace(placeholder, variableComponents[i].value, StringComparison.OrdinalIgnoreCase);
            }
        }

        return result;
    }

    /// <summary>
    /// Replaces placeholders with component values using AST mutation.
    /// Returns the modified AST if successful, null otherwise.
    /// </summary>
    private AstSourceBuilder ReplacePlaceholdersInAst(
        AstSourceBuilder convertedSql,
        List<(bool isVariable, string value)> variableComponents)
    {
        try
        {
            var foundPlaceholders = new HashSet<int>();
            var root = convertedSql.Root;

            // Replace in identifiers (SqlIdent and SqlQuotedIdent are both Atoms)
            new ReplaceSearcher
            {
                // An identifier that contains a placeholder is rebuilt from the substituted text
                // with IdentMultipleLinesRaw; untouched identifiers are returned as the same node.
                Spec = RSpec<ReplaceState>.New<SqlIdent, SqlIdent>(ident =>
                {
                    var newText = ReplacePlaceholdersInText(
                        ident.Text,
                        variableComponents,
                        foundPlaceholders,
                        out var foundAny);

                    return foundAny ? Sql.IdentMultipleLinesRaw(newText) : ident;
                })
            }.Execute(ref root);

            // Replace in string literal values
            new ReplaceSearcher
            {
                Spec = RSpec<ReplaceState>.New<SqlLiteralExpr, SqlExpr>((SqlLiteralExpr literalExpr) =>
                {
                    // Single quotes are doubled before substitution, so only the literal's own
                    // text is escaped, not the inserted values.
                    var text = literalExpr.Literal.Text.RemoveQuotes().Replace("'", "''"); // Remove quotes from string literal
                    var newText = ReplacePlaceholdersInText(
                        text,
                        variableComponents,
                        foundPlaceholders,
                        out var foundAny);

                    return foundAny ? Sql.LiteralExpr(Sql.NlString(newText)) : literalExpr;
                })
            }.Execute(ref root);

            // Update the AST
            convertedSql.Root = root;

            // Verify all placeholders were found
            for (int i = 0; i < variableComponents.Count; i++)
            {
                // foundPlaceholders is shared across both passes, so each placeholder needs only
                // one hit in either an identifier or a literal; a single miss returns null.
                if (!foundPlaceholders.Contains(i))
                {
                    var placeholder = $"SCPLACEHOLDER{i}VAR";
                    logger.LogWarning(
                        "Placeholder {0} was not found in the converted SQL AST. " +
                        "This may indicate the SQL processor transformed the query in an unexpected way.",
                        placeholder);
                    return null;
                }
            }

            return convertedSql;
        }
        catch (Exception ex)
        {
            logger.LogError("Error replacing placeholders in AST: {0}", ex.Message);
            // An exception during mutation is treated like a missing placeholder, and the caller
            // then fails the conversion.
            return null;
        }
    }

    /// <summary>
    /// Gets the constant reference for a variable, using resolved variables when available.
    /// </summary>
    private string GetConstantReference(string ssisVariableId, IReadOnlyList<EtlVariableReference> resolvedVariableReferences)
    {
        var (varNamespace, varName) = SsisVariableReferenceUtils.ParseVariableReference(ssisVariableId);
        // This lookup uses FindByNameAndNamespace, unlike the inline lookup in
        // ExtractFromVariable.
        var variableRef = resolvedVariableReferences.FindByNameAndNamespace(varName, varNamespace);

        if (variableRef != null)
        {
            return variableRef.ReferencedVariable.ConstantReference;
        }

        logger.LogWarning("Variable '{0}' not found in resolved references, using fallback conversion", ssisVariableId);
        // An unresolved id falls back to a constant reference derived from the raw id, and a
        // warning is logged.
        return SsisVariableReferenceUtils.ConvertToDbtConstantReference(ssisVariableId);
    }
}
