/*
 * Translates Informatica INSTR calls into Snowflake SQL and builds an IFF null guard over
 * concatenation leaves. TranslateInstrFunction emits POSITION for two arguments, or for three
 * arguments whose start is not a negative literal. Every other INSTR call goes to
 * TranslateInstrToRegexpInstr, which builds an escaped regex pattern and picks one of three
 * shapes. A start of -1 becomes a REGEXP_COUNT-based last-match CASE. Other negative integer
 * starts with a positive integer occurrence go to TranslateInstrNthMatchBeforeStart. Anything else
 * becomes a plain REGEXP_INSTR, with warnings attached when the start is rewritten or the result
 * is not compared.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.InfPc.AST;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LiteralKind = Snowflake.SnowConvert.InfExpr.AST.LiteralKind;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing;


/// <summary>
/// Translates Informatica PowerCenter expression DOM to Snowflake SQL
/// </summary>
public partial class InformaticaExpressionTranslator
{
    /// <summary>
    /// Wraps the concatenation in IFF, whose condition ANDs one IS NOT NULL check per leaf and
    /// whose two branches are InformaticaNullIdentifier and the concatenation.
    /// </summary>
    private SqlExpr BuildAllNullGuard(
        IList<InfExprExpression> leaves, IList<SqlExpr> rawLeaves, SqlExpr wrappedConcat, TranslationContext ctx)
    {
        // A single leaf, or no leaf, gets no guard.
        if (leaves.Count < 2)
            return wrappedConcat;
        // One literal leaf anywhere is enough to skip the guard.
        if (leaves.Any(leaf => leaf is InfExprLiteralExpr))
            return wrappedConcat;
        // Zip pairs each leaf with its raw translation, and Aggregate folds the checks left to
        // right. For leaves a, b, c this gives (a IS NOT NULL AND b IS NOT NULL) AND c IS NOT
        // NULL. The seedless Aggregate cannot see an empty list here because of the count check
        // above.
        var guardPredicate = leaves
            .Zip(rawLeaves, (leaf, raw) =>
                (SqlExpr)SqlEmit.Instance.NullPredicate(
                    BuildGuardNullCheckOperand(leaf, raw, ctx),
                    SqlEmit.Instance.NullPredicateIsNotNull()))
            .Aggregate((left, right) =>
                SqlEmit.Instance.And(left, right));
        return SqlEmit.Instance.FunctionExpr(
            SqlEmit.Instance.SingleNameExpr((SqlIdent)"IFF"),
            SqlEmit.Instance.ArgumentList(
                SqlEmit.Instance.Argument(guardPredicate),
                SqlEmit.Instance.Argument(SqlEmit.Instance.SingleNameExpr((SqlIdent)InformaticaNullIdentifier)),
                SqlEmit.Instance.Argument(wrappedConcat)));
    }

    private SqlExpr BuildGuardNullCheckOperand(InfExprExpression leaf, SqlExpr raw, TranslationContext ctx)
    {
        // A leaf naming the null identifier, in any letter case, is emitted as that bare
        // identifier.
        if (leaf is InfExprIdAccess columnRef
            && columnRef.Id.Text.Equals(InformaticaNullIdentifier, StringComparison.OrdinalIgnoreCase))
        {
            return SqlEmit.Instance.SingleNameExpr((SqlIdent)InformaticaNullIdentifier);
        }
        // Leaves containing a lookup call reuse the raw translation passed in instead of being
        // translated again.
        if (ContainsLookupCall(leaf))
        {
            return raw;
        }
        return TranslateConcatLeafRaw(leaf, ctx);
    }

    /// <summary>
    /// Walks the whole expression tree with a Searcher, and the callback flips the flag when any
    /// InfExprLookupCall node is reached.
    /// </summary>
    private static bool ContainsLookupCall(InfExprExpression expr)
    {
        var foundLookupCall = false;
        var searcher = new Zenletia.Common.Tools.Searcher();
        searcher.Spec = Zenletia.Common.Tools.Spec.New<InfExprLookupCall>(
            _ => { foundLookupCall = true; },
            null, null, null, null);
        searcher.Execute(expr);
        return foundLookupCall;
    }

    /// <summary>
    /// Translates INSTR(string, search[, start[, occurrence]]) function.
    /// </summary>
    private SqlExpr TranslateInstrFunction(InfExprCall call, TranslationContext ctx)
    {
        // Fewer than two arguments yields null and no SQL.
        if (call.Args.Count < 2) return null;

        var subjectExpr = Translate(call.Args[0], ctx);

        // INSTR(string, search)
        if (call.Args.Count == 2)
        {
            var searchExpr2 = Translate(call.Args[1], ctx);
            // POSITION takes the search string first, so the argument order is swapped relative to
            // INSTR.
            return CreatePositionCall(searchExpr2, subjectExpr);
        }

        // INSTR(string, search, start)
        var startArg = call.Args[2];
        var startExpr = Translate(startArg, ctx);
        // Both checks only recognise literals, so a computed start expression is treated as
        // non-negative and non-zero.
        var isNegativeStart = IsNegativeLiteral(startArg);
        var isZeroStart = IsZeroLiteral(startArg);

        if (call.Args.Count == 3 && !isNegativeStart)
        {
            var searchArg = call.Args[1];
            var searchExpr = Translate(searchArg, ctx);
            // A literal zero start becomes 1, so INSTR(s, 'a', 0) becomes POSITION('a', s, 1).
            var normalizedStart = isZeroStart
                ? SqlEmit.Instance.LiteralExpr((SqlLiteral)1)
                : startExpr;
            return CreatePositionCall(searchExpr, subjectExpr, normalizedStart);
        }

        // Reached with a fourth (occurrence) argument or with a negative literal start.
        return TranslateInstrToRegexpInstr(call, subjectExpr, startExpr, isNegativeStart, isZeroStart, ctx);
    }

    private SqlExpr TranslateInstrToRegexpInstr(
        InfExprCall call,
        SqlExpr subjectExpr,
        SqlExpr startExpr,
        bool isNegativeStart,
        bool isZeroStart,
        TranslationContext ctx)
    {
        var searchArg = call.Args[1];
        var searchExpr = Translate(searchArg, ctx);
        // REGEXP_INSTR treats the search text as a regex, so metacharacters must be escaped first.
        var escapedPattern = CreateEscapedRegexPattern(searchArg, searchExpr);
        var initialStart = SqlEmit.Instance.LiteralExpr((SqlLiteral)1);

        var startArg = call.Args[2];

        // A missing occurrence defaults to the literal 1.
        var occurrenceArg = call.Args.Count >= 4 ? call.Args[3] : null;
        var occurrenceExpr = occurrenceArg != null
            ? Translate(occurrenceArg, ctx)
            : SqlEmit.Instance.LiteralExpr((SqlLiteral)1);

        var hasNegativeStart = TryGetNegativeIntegerStart(startArg, out var negativeStart);
        // Start -1 means searching backward from the last character, which is handled as a count
        // of matches from the end.
        if (hasNegativeStart && negativeStart == 1)
        {
            return TranslateInstrFindLastOccurrence(call, subjectExpr, escapedPattern, occurrenceExpr, ctx);
        }

        // This route needs an integer negative start, a positive integer occurrence, and a search
        // argument that is not a literal '' or a literal containing a backslash.
        if (hasNegativeStart
            && TryGetPositiveIntegerOccurrence(occurrenceArg, out var forwardOccurrence)
            && (searchArg is not InfExprLiteralExpr searchLiteral
                || (searchLiteral.Value.Text != "''"
                    && !searchLiteral.Value.Text.Contains('\\', StringComparison.Ordinal))))
        {
            return TranslateInstrNthMatchBeforeStart(
                call,
                subjectExpr,
                searchExpr,
                escapedPattern,
                negativeStart,
                forwardOccurrence,
                ctx);
        }

        // Fallback: a negative or zero start is replaced by 1. For example, start -3 with a
        // computed occurrence gives REGEXP_INSTR(s, pat, 1, occ) plus the InstrParametersModified
        // warning.
        var regexpStart = isNegativeStart || isZeroStart ? initialStart : startExpr;
        var hasBinaryComparison = HasBinaryComparison(call);
        var regexpCall = CreateRegexpInstrCall(subjectExpr, escapedPattern, regexpStart, occurrenceExpr);
        if (isNegativeStart)
            regexpCall = ctx.AddEwiToExpression<SqlExpr>(regexpCall, TransformationIssuesDef.InstrParametersModified);
        // InstrUsageModified is attached whenever HasBinaryComparison reports no comparison around
        // the call.
        if (!hasBinaryComparison)
            regexpCall = ctx.AddEwiToExpression<SqlExpr>(regexpCall, TransformationIssuesDef.InstrUsageModified);
        return regexpCall;
    }

    private SqlExpr TranslateInstrFindLastOccurrence(
        InfExprCall call,
        SqlExpr subjectExpr,
        SqlExpr escapedPattern,
        SqlExpr occurrenceExpr,
        TranslationContext ctx)
    {
        var initialStart = SqlEmit.Instance.LiteralExpr((SqlLiteral)1);
        var zero = SqlEmit.Instance.LiteralExpr((SqlLiteral)0);
        // With n matches, fewer than the requested occurrence gives 0.
        var emptyMatchesCondition = SqlEmit.Instance.Lt(
            CreateRegexpCountCall(subjectExpr, escapedPattern),
            occurrenceExpr);
        // The k-th match from the end is the (n - k + 1)-th from the start. For 'a,b,c' searching
        // ',' with k = 1: n = 2, so the revised occurrence is 2 and the result is position 4.
        // REGEXP_COUNT is emitted twice, once here and once in the condition.
        var revisedStart = SqlEmit.Instance.Plus(
            SqlEmit.Instance.Minus(CreateRegexpCountCall(subjectExpr, escapedPattern), occurrenceExpr),
            initialStart);
        var regexpCall = CreateRegexpInstrCall(subjectExpr, escapedPattern, initialStart, revisedStart);

        var caseExpression = SqlEmit.Instance.CaseExpr(
            null,
            new List<SqlCaseOption>
            {
                SqlEmit.Instance.CaseWhen(emptyMatchesCondition, zero),
                SqlEmit.Instance.CaseElse(regexpCall)
            }.ToArray());
        return HasBinaryComparison(call)
            ? caseExpression
            : ctx.AddEwiToExpression<SqlExpr>(caseExpression, TransformationIssuesDef.InstrUsageModified);
    }

    /// <summary>
    /// Emits POSITION(search, subject) and appends the start only when one is given.
    /// </summary>
    private SqlExpr CreatePositionCall(SqlExpr searchExpr, SqlExpr subjectExpr, SqlExpr startExpr = null)
    {
        var positionName = SqlEmit.Instance.SingleNameExpr((SqlIdent)"POSITION");
        var arguments = new List<SqlArgument>
        {
            SqlEmit.Instance.Argument(searchExpr),
            SqlEmit.Instance.Argument(subjectExpr)
        };
        if (startExpr != null)
        {
            arguments.Add(SqlEmit.Instance.Argument(startExpr));
        }
        return SqlEmit.Instance.FunctionExpr(
            positionName,
            SqlEmit.Instance.ArgumentList(arguments.ToArray()));
    }

    /// <summary>
    /// Always emits the four-argument REGEXP_INSTR(subject, pattern, position, occurrence).
    /// </summary>
    private SqlExpr CreateRegexpInstrCall(
        SqlExpr subjectExpr,
        SqlExpr patternExpr,
        SqlExpr positionExpr,
        SqlExpr occurrenceExpr)
    {
        var regexpInstrName = SqlEmit.Instance.SingleNameExpr((SqlIdent)"REGEXP_INSTR");
        var arguments = new[]
        {
            SqlEmit.Instance.Argument(subjectExpr),
            SqlEmit.Instance.Argument(patternExpr),
            SqlEmit.Instance.Argument(positionExpr),
            SqlEmit.Instance.Argument(occurrenceExpr),
        };
        return SqlEmit.Instance.FunctionExpr(regexpInstrName, SqlEmit.Instance.ArgumentList(arguments));
    }

    private SqlExpr CreateRegexpCountCall(SqlExpr subjectExpr, SqlExpr patternExpr)
    {
        var regexpCountName = SqlEmit.Instance.SingleNameExpr((SqlIdent)"REGEXP_COUNT");
        var arguments = new[]
        {
            SqlEmit.Instance.Argument(subjectExpr),
            SqlEmit.Instance.Argument(patternExpr),
        };
        return SqlEmit.Instance.FunctionExpr(regexpCountName, SqlEmit.Instance.ArgumentList(arguments));
    }

    private static SqlExpr CreateEscapedRegexPattern(InfExprExpression searchArg, SqlExpr searchExpr)
    {
        // String literals are escaped at translation time in C# and then wrapped in single quotes.
        if (searchArg is InfExprLiteralExpr { Value.Kind: LiteralKind.String } literal)
        {
            var escaped = SsisStringExpressionUtils.EscapeRegexSpecialCharacters(literal.Value.Text);
            return BuildStringLiteralExpr("'" + escaped + "'");
        }

        // Non-literal search values are escaped at query time: REGEXP_REPLACE replaces each
        // matched metacharacter with itself (the \0 backreference) preceded by a backslash.
        return Call(
            "REGEXP_REPLACE",
            searchExpr,
            BuildStringLiteralExpr("'[\\\\\\\\^$.|?*+()\\\\[\\\\]{}]'"),
            BuildStringLiteralExpr("'\\\\\\\\\\\\0'"));
    }

    private bool IsNegativeLiteral(InfExprExpression expr)
    {
        // A unary minus applied to any literal, or a numeric literal whose text starts with '-',
        // counts as negative, so -0 also counts.
        return expr switch
        {
            InfExprNegative { Expr: InfExprLiteralExpr } => true,
            InfExprLiteralExpr { Value.Kind: LiteralKind.Number or LiteralKind.RealNumber } literal
                => literal.Value.Text.StartsWith("-"),
            _ => false
        };
    }

    private bool IsZeroLiteral(InfExprExpression expr)
    {
        // Only the exact text "0" matches; "0.0" or "00" do not.
        return expr is InfExprLiteralExpr literal && literal.Value.Text == "0";
    }

    /// <summary>
    /// Strips the sign and parses the rest as plain digits with NumberStyles.None. For example, -3
    /// gives 3 and true, while -2.5 and -0 both return false.
    /// </summary>
    private bool TryGetNegativeIntegerStart(InfExprExpression expr, out int startOffsetFromEnd)
    {
        var literalText = expr switch
        {
            InfExprNegative { Expr: InfExprLiteralExpr literal } => literal.Value.Text,
            InfExprLiteralExpr { Value.Kind: LiteralKind.Number or LiteralKind.RealNumber } literal
                when literal.Value.Text.StartsWith('-') => literal.Value.Text[1..],
            _ => null
        };

        startOffsetFromEnd = 0;
        return literalText != null
            && int.TryParse(literalText, NumberStyles.None, CultureInfo.InvariantCulture, out startOffsetFromEnd)
            && startOffsetFromEnd >= 1;
    }
}
