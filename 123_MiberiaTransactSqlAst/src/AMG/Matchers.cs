/*
 * Tree matchers for several T-SQL restore-related node types. Each one checks a node's runtime
 * type and then tests its properties, in a fixed order, against sub-matchers passed in through the
 * constructor. Required properties go to an IMatcher. Optional ones go to an OptionMatcher, whose
 * Specified flag must agree with whether the node has a value. Match returns one combined result
 * and stops at the first failing property. MultiMatchCompound instead threads an incoming result
 * through nested loops and yields every way all properties can succeed, with each property's
 * result feeding the next property's matcher. GenerateMatchinePattern writes a textual pattern
 * that names the type and gives one @-labelled clause per property, joined by &.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Text;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
public partial class TSqlMoveToSequenceMatcher : BaseTypeMatcher
{
    /// <summary>
    /// Enumerates every successful match of a TSqlMoveToSequence. Each result from the MoveTo
    /// matcher becomes the starting point for the RecoveryOption check, and each result of that
    /// check is yielded. A node of any other type yields nothing.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        // res is reassigned at the top of every loop body, so each inner step starts from its
        // enclosing step's result rather than from whatever the previous inner iteration left in
        // res.
        var res = currBs;
        if (compound is TSqlMoveToSequence TSqlMoveToSequenceInstance)
        {

            // MoveTo is matched through MultiMatch with a starting position of 0, the same call
            // form used for the FileOrFilegroups sequence further down. Each yielded result builds
            // on currBs.
            foreach (var _res1 in this.MoveToPropMatcher.MultiMatch(0, TSqlMoveToSequenceInstance.MoveTo, res, ctxt))
            {
                res = _res1;
                IEnumerable<IMatchResult> _res2;
                // Optional-property rule: a present value with a specified matcher is matched; an
                // absent value with an unspecified matcher passes with res unchanged; any other
                // pairing fails, for example a pattern that specifies RecoveryOption when the node
                // has none.
                if (TSqlMoveToSequenceInstance.RecoveryOption.HasValue && RecoveryOptionPropMatcher.Specified)
                {
                    _res2 = RecoveryOptionPropMatcher.Matcher.MultiMatchCompound(TSqlMoveToSequenceInstance.RecoveryOption.Value, res, ctxt);
                }
                else if (!TSqlMoveToSequenceInstance.RecoveryOption.HasValue && !RecoveryOptionPropMatcher.Specified)
                {
                    // Wrapping res as a one-element sequence lets the single inner loop below
                    // handle both the matched case and the skipped case.
                    _res2 = MatchResult.SingleElementSequence(res);
                }
                else
                {
                    // The mismatch depends only on the node and the pattern, not on _res1, so it
                    // would fail for every remaining MoveTo result. Leaving the loop ends the
                    // enumeration.
                    break;
                }
                foreach (var _res3 in _res2)
                {

                    res = _res3;
                    // Because this is an iterator, further alternatives are computed only as the
                    // caller keeps enumerating; stopping after the first result skips the rest.
                    yield return res;
                }
            }
        }
    }
    /// <summary>
    /// Appends the pattern text. With sub-patterns A and B the output is (TSqlMoveToSequence _:
    /// ((@`_.MoveTo` :A)&amp;(@`_.RecoveryOption` :B))), and each sub-matcher writes its own part
    /// in place.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
        builder.Append("(");
        builder.Append("TSqlMoveToSequence _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.MoveTo` :");
        this.MoveToPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.RecoveryOption` :");
        this.RecoveryOptionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
    }
}

/// <summary>
/// Matches a TSqlPointInTimeWithOption on PointInTime, which is required, and then on After,
/// DateTimeExpression and RecoveryOption, which are optional, in that order.
/// </summary>
public class TSqlPointInTimeWithOptionMatcher : BaseTypeMatcher
{
    /// <summary>
    /// Required sub-matcher for PointInTime; it is called for every node of the right type before
    /// any optional property is looked at.
    /// </summary>
    private IMatcher PointInTimePropMatcher;
    /// <summary>
    /// Each OptionMatcher field pairs a Specified flag with a Matcher. Its Matcher is read only
    /// when Specified is true and the node's value is present.
    /// </summary>
    private OptionMatcher AfterPropMatcher;
    private OptionMatcher DateTimeExpressionPropMatcher;
    private OptionMatcher RecoveryOptionPropMatcher;

    public TSqlPointInTimeWithOptionMatcher(IMatcher PointInTimePropMatcher, OptionMatcher AfterPropMatcher, OptionMatcher DateTimeExpressionPropMatcher, OptionMatcher RecoveryOptionPropMatcher)
    {
        this.PointInTimePropMatcher = PointInTimePropMatcher;
        this.AfterPropMatcher = AfterPropMatcher;
        this.DateTimeExpressionPropMatcher = DateTimeExpressionPropMatcher;
        this.RecoveryOptionPropMatcher = RecoveryOptionPropMatcher;
    }

    /// <summary>
    /// Returns the combined result of all four properties, or the first failing property's result
    /// unchanged. A node of another type gives MatchResult.Fail.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        IMatchResult res;
        IMatchResult matcherRes;
        if (compound is TSqlPointInTimeWithOption TSqlPointInTimeWithOptionInstance)
        {
            // Starts from a plain success so the first Combine has a result to merge into.
            res = new MatchResult(true);
            matcherRes = this.PointInTimePropMatcher.MatchCompound(TSqlPointInTimeWithOptionInstance.PointInTime);
            // Returning matcherRes rather than Fail passes the sub-matcher's own failure out as it
            // is, and no later property is tested.
            if (!matcherRes.Success)
                return matcherRes;
            res = res.Combine(matcherRes);
            if (TSqlPointInTimeWithOptionInstance.After.HasValue && AfterPropMatcher.Specified)
            {
                // After is handed over through MatchAtom, while the other properties here use
                // MatchCompound, so its value is matched as an atom.
                matcherRes = AfterPropMatcher.Matcher.MatchAtom(TSqlPointInTimeWithOptionInstance.After.Value);
            }
            else if (!TSqlPointInTimeWithOptionInstance.After.HasValue && !AfterPropMatcher.Specified)
            {
                matcherRes = new MatchResult(true);
            }
            else
            {
                // Example: the pattern leaves After unspecified but the node has After set. This
                // branch gives Fail, and the method returns before DateTimeExpression is examined.
                matcherRes = MatchResult.Fail;
            }
            if (!matcherRes.Success)
                return matcherRes;
            res = res.Combine(matcherRes);
            if (TSqlPointInTimeWithOptionInstance.DateTimeExpression.HasValue && DateTimeExpressionPropMatcher.Specified)
            {
                matcherRes = DateTimeExpressionPropMatcher.Matcher.MatchCompound(TSqlPointInTimeWithOptionInstance.DateTimeExpression.Value);
            }
            else if (!TSqlPointInTimeWithOptionInstance.DateTimeExpression.HasValue && !DateTimeExpressionPropMatcher.Specified)
            {
                matcherRes = new MatchResult(true);
            }
            else
            {
                matcherRes = MatchResult.Fail;
            }
            if (!matcherRes.Success)
                return matcherRes;
            // Only the last step's Combine happens here; if RecoveryOption fails, the partially
            // combined res is discarded and that failure is returned instead.
            res = res.Combine(matcherRes);
            if (TSqlPointInTimeWithOptionInstance.RecoveryOption.HasValue && RecoveryOptionPropMatcher.Specified)
            {
                matcherRes = RecoveryOptionPropMatcher.Matcher.MatchCompound(TSqlPointInTimeWithOptionInstance.RecoveryOption.Value);
            }
            else if (!TSqlPointInTimeWithOptionInstance.RecoveryOption.HasValue && !RecoveryOptionPropMatcher.Specified)
            {
                matcherRes = new MatchResult(true);
            }
            else
            {
                matcherRes = MatchResult.Fail;
            }
            if (!matcherRes.Success)
                return matcherRes;
            res = res.Combine(matcherRes);
        }
        else
        {
            res = MatchResult.Fail;
        }
        return res;
    }
    /// <summary>
    /// Nests one loop per property in declaration order, so the number of results is the product of
    /// the alternatives at each step. Example: PointInTime yields 2 results, DateTimeExpression
    /// yields 3 for each, and After and RecoveryOption are both absent and unspecified; this gives
    /// 6 results.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        var res = currBs;
        if (compound is TSqlPointInTimeWithOption TSqlPointInTimeWithOptionInstance)
        {

            foreach (var _res1 in this.PointInTimePropMatcher.MultiMatchCompound(TSqlPointInTimeWithOptionInstance.PointInTime, res, ctxt))
            {
                res = _res1;
                IEnumerable<IMatchResult> _res2;
                if (TSqlPointInTimeWithOptionInstance.After.HasValue && AfterPropMatcher.Specified)
                {
                    // The After alternatives are computed from the result of the current
                    // PointInTime alternative, so bindings made by PointInTime are visible to the
                    // After matcher.
                    _res2 = AfterPropMatcher.Matcher.MultiMatchAtom(TSqlPointInTimeWithOptionInstance.After.Value, res, ctxt);
                }
                else if (!TSqlPointInTimeWithOptionInstance.After.HasValue && !AfterPropMatcher.Specified)
                {
                    _res2 = MatchResult.SingleElementSequence(res);
                }
                else
                {
                    // This break, and the yield break statements further in, all end the
                    // enumeration. An optional-property mismatch is the same for every result from
                    // the enclosing loops, so no later combination could succeed.
                    break;
                }
                foreach (var _res3 in _res2)
                {

                    res = _res3;
                    IEnumerable<IMatchResult> _res4;
                    if (TSqlPointInTimeWithOptionInstance.DateTimeExpression.HasValue && DateTimeExpressionPropMatcher.Specified)
                    {
                        _res4 = DateTimeExpressionPropMatcher.Matcher.MultiMatchCompound(TSqlPointInTimeWithOptionInstance.DateTimeExpression.Value, res, ctxt);
                    }
                    else if (!TSqlPointInTimeWithOptionInstance.DateTimeExpression.HasValue && !DateTimeExpressionPropMatcher.Specified)
                    {
                        // When DateTimeExpression is absent and unspecified, the current res
                        // passes through once, so it adds no extra alternatives.
                        _res4 = MatchResult.SingleElementSequence(res);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (var _res5 in _res4)
                    {

                        res = _res5;
                        IEnumerable<IMatchResult> _res6;
                        if (TSqlPointInTimeWithOptionInstance.RecoveryOption.HasValue && RecoveryOptionPropMatcher.Specified)
                        {
                            _res6 = RecoveryOptionPropMatcher.Matcher.MultiMatchCompound(TSqlPointInTimeWithOptionInstance.RecoveryOption.Value, res, ctxt);
                        }
                        else if (!TSqlPointInTimeWithOptionInstance.RecoveryOption.HasValue && !RecoveryOptionPropMatcher.Specified)
                        {
                            _res6 = MatchResult.SingleElementSequence(res);
                        }
                        else
                        {
                            yield break;
                        }
                        foreach (var _res7 in _res6)
                        {

                            res = _res7;
                            // Each yielded result has passed all four property checks on top of
                            // currBs.
                            yield return res;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Writes four @-labelled clauses joined by &amp;, in the same order that Match and
    /// MultiMatchCompound test the properties.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
        builder.Append("(");
        builder.Append("TSqlPointInTimeWithOption _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.PointInTime` :");
        this.PointInTimePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.After` :");
        this.AfterPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.DateTimeExpression` :");
        this.DateTimeExpressionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.RecoveryOption` :");
        this.RecoveryOptionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
    }
}

/// <summary>
/// Matches a TSqlRecoveryOptionKeyword on its RecoveryKeyword atom, which is required, and its
/// optional RecoveryOption compound.
/// </summary>
public class TSqlRecoveryOptionKeywordMatcher : BaseTypeMatcher
{
    private IMatcher RecoveryKeywordPropMatcher;
    private OptionMatcher RecoveryOptionPropMatcher;

    public TSqlRecoveryOptionKeywordMatcher(IMatcher RecoveryKeywordPropMatcher, OptionMatcher RecoveryOptionPropMatcher)
    {
        this.RecoveryKeywordPropMatcher = RecoveryKeywordPropMatcher;
        this.RecoveryOptionPropMatcher = RecoveryOptionPropMatcher;
    }

    /// <summary>
    /// A failure on RecoveryKeyword is returned at once without looking at RecoveryOption. A node
    /// of another type gives MatchResult.Fail.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        IMatchResult res;
        IMatchResult matcherRes;
        if (compound is TSqlRecoveryOptionKeyword TSqlRecoveryOptionKeywordInstance)
        {
            res = new MatchResult(true);
            // RecoveryKeyword is tested on every node of this type; RecoveryOption is examined
            // only after it succeeds.
            matcherRes = this.RecoveryKeywordPropMatcher.MatchAtom(TSqlRecoveryOptionKeywordInstance.RecoveryKeyword);
            if (!matcherRes.Success)
                return matcherRes;
            res = res.Combine(matcherRes);
            if (TSqlRecoveryOptionKeywordInstance.RecoveryOption.HasValue && RecoveryOptionPropMatcher.Specified)
            {
                matcherRes = RecoveryOptionPropMatcher.Matcher.MatchCompound(TSqlRecoveryOptionKeywordInstance.RecoveryOption.Value);
            }
            else if (!TSqlRecoveryOptionKeywordInstance.RecoveryOption.HasValue && !RecoveryOptionPropMatcher.Specified)
            {
                matcherRes = new MatchResult(true);
            }
            else
            {
                // Example: the pattern specifies RecoveryOption but the node's RecoveryOption has
                // no value, so the match fails even though RecoveryKeyword matched.
                matcherRes = MatchResult.Fail;
            }
            if (!matcherRes.Success)
                return matcherRes;
            res = res.Combine(matcherRes);
        }
        else
        {
            res = MatchResult.Fail;
        }
        return res;
    }
    /// <summary>
    /// Yields each RecoveryKeyword alternative combined with each RecoveryOption alternative built
    /// on it, or nothing for a node of another type.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        var res = currBs;
        if (compound is TSqlRecoveryOptionKeyword TSqlRecoveryOptionKeywordInstance)
        {

            // RecoveryKeyword is passed to MultiMatchAtom, matching the MatchAtom call used by
            // Match.
            foreach (var _res1 in this.RecoveryKeywordPropMatcher.MultiMatchAtom(TSqlRecoveryOptionKeywordInstance.RecoveryKeyword, res, ctxt))
            {
                res = _res1;
                IEnumerable<IMatchResult> _res2;
                if (TSqlRecoveryOptionKeywordInstance.RecoveryOption.HasValue && RecoveryOptionPropMatcher.Specified)
                {
                    _res2 = RecoveryOptionPropMatcher.Matcher.MultiMatchCompound(TSqlRecoveryOptionKeywordInstance.RecoveryOption.Value, res, ctxt);
                }
                else if (!TSqlRecoveryOptionKeywordInstance.RecoveryOption.HasValue && !RecoveryOptionPropMatcher.Specified)
                {
                    _res2 = MatchResult.SingleElementSequence(res);
                }
                else
                {
                    // Leaving the loop ends the enumeration, because the option mismatch does not
                    // depend on which RecoveryKeyword result is current.
                    break;
                }
                foreach (var _res3 in _res2)
                {

                    res = _res3;
                    yield return res;
                }
            }
        }
    }
    /// <summary>
    /// With sub-patterns K and R the output is (TSqlRecoveryOptionKeyword _: ((@`_.RecoveryKeyword`
    /// :K)&amp;(@`_.RecoveryOption` :R))).
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
        builder.Append("(");
        builder.Append("TSqlRecoveryOptionKeyword _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.RecoveryKeyword` :");
        this.RecoveryKeywordPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.RecoveryOption` :");
        this.RecoveryOptionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
    }
}

/// <summary>
/// Matches a TSqlRestoreBody. Both of its properties are optional, so there is no required property
/// to test first.
/// </summary>
public class TSqlRestoreBodyMatcher : BaseTypeMatcher
{
    private OptionMatcher FromBackupDevicePropMatcher;
    private OptionMatcher WithRestoreOptionPropMatcher;

    public TSqlRestoreBodyMatcher(OptionMatcher FromBackupDevicePropMatcher, OptionMatcher WithRestoreOptionPropMatcher)
    {
        this.FromBackupDevicePropMatcher = FromBackupDevicePropMatcher;
        this.WithRestoreOptionPropMatcher = WithRestoreOptionPropMatcher;
    }

    /// <summary>
    /// With neither property present on the node nor specified in the pattern, the result is the
    /// initial success with nothing combined into it.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        IMatchResult res;
        IMatchResult matcherRes;
        if (compound is TSqlRestoreBody TSqlRestoreBodyInstance)
        {
            // This initial success is what the method returns when both optional properties are
            // absent and unspecified.
            res = new MatchResult(true);
            if (TSqlRestoreBodyInstance.FromBackupDevice.HasValue && FromBackupDevicePropMatcher.Specified)
            {
                matcherRes = FromBackupDevicePropMatcher.Matcher.MatchCompound(TSqlRestoreBodyInstance.FromBackupDevice.Value);
            }
            else if (!TSqlRestoreBodyInstance.FromBackupDevice.HasValue && !FromBackupDevicePropMatcher.Specified)
            {
                matcherRes = new MatchResult(true);
            }
            else
            {
                matcherRes = MatchResult.Fail;
            }
            if (!matcherRes.Success)
                return matcherRes;
            res = res.Combine(matcherRes);
            if (TSqlRestoreBodyInstance.WithRestoreOption.HasValue && WithRestoreOptionPropMatcher.Specified)
            {
                matcherRes = WithRestoreOptionPropMatcher.Matcher.MatchCompound(TSqlRestoreBodyInstance.WithRestoreOption.Value);
            }
            else if (!TSqlRestoreBodyInstance.WithRestoreOption.HasValue && !WithRestoreOptionPropMatcher.Specified)
            {
                matcherRes = new MatchResult(true);
            }
            else
            {
                matcherRes = MatchResult.Fail;
            }
            if (!matcherRes.Success)
                return matcherRes;
            res = res.Combine(matcherRes);
        }
        else
        {
            res = MatchResult.Fail;
        }
        return res;
    }
    /// <summary>
    /// Both steps are optional, so a node with no FromBackupDevice and no WithRestoreOption,
    /// matched against a pattern that specifies neither, yields currBs exactly once.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        var res = currBs;
        if (compound is TSqlRestoreBody TSqlRestoreBodyInstance)
        {
            // With no required property to loop over first, the FromBackupDevice alternatives are
            // built directly from currBs.
            IEnumerable<IMatchResult> _res1;
            if (TSqlRestoreBodyInstance.FromBackupDevice.HasValue && FromBackupDevicePropMatcher.Specified)
            {
                _res1 = FromBackupDevicePropMatcher.Matcher.MultiMatchCompound(TSqlRestoreBodyInstance.FromBackupDevice.Value, res, ctxt);
            }
            else if (!TSqlRestoreBodyInstance.FromBackupDevice.HasValue && !FromBackupDevicePropMatcher.Specified)
            {
                _res1 = MatchResult.SingleElementSequence(res);
            }
            else
            {
                // Here the mismatch is found before any loop has started, so the enumeration ends
                // empty.
                yield break;
            }
            foreach (var _res2 in _res1)
            {

                // Each FromBackupDevice alternative becomes the starting point for the
                // WithRestoreOption step.
                res = _res2;
                IEnumerable<IMatchResult> _res3;
                if (TSqlRestoreBodyInstance.WithRestoreOption.HasValue && WithRestoreOptionPropMatcher.Specified)
                {
                    _res3 = WithRestoreOptionPropMatcher.Matcher.MultiMatchCompound(TSqlRestoreBodyInstance.WithRestoreOption.Value, res, ctxt);
                }
                else if (!TSqlRestoreBodyInstance.WithRestoreOption.HasValue && !WithRestoreOptionPropMatcher.Specified)
                {
                    _res3 = MatchResult.SingleElementSequence(res);
                }
                else
                {
                    // Leaving the loop also ends the method, because the WithRestoreOption
                    // mismatch is the same for every FromBackupDevice alternative.
                    break;
                }
                foreach (var _res4 in _res3)
                {

                    res = _res4;
                    yield return res;
                }
            }
        }
    }
    /// <summary>
    /// With sub-patterns F and W the output is (TSqlRestoreBody _: ((@`_.FromBackupDevice`
    /// :F)&amp;(@`_.WithRestoreOption` :W))).
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
        builder.Append("(");
        builder.Append("TSqlRestoreBody _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.FromBackupDevice` :");
        this.FromBackupDevicePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.WithRestoreOption` :");
        this.WithRestoreOptionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
    }
}

/// <summary>
/// Matches a TSqlRestoreDatabaseBase on its DatabaseName, which is required, and its optional
/// RestoreDatabaseBody.
/// </summary>
public class TSqlRestoreDatabaseBaseMatcher : BaseTypeMatcher
{
    private IMatcher DatabaseNamePropMatcher;
    private OptionMatcher RestoreDatabaseBodyPropMatcher;

    public TSqlRestoreDatabaseBaseMatcher(IMatcher DatabaseNamePropMatcher, OptionMatcher RestoreDatabaseBodyPropMatcher)
    {
        this.DatabaseNamePropMatcher = DatabaseNamePropMatcher;
        this.RestoreDatabaseBodyPropMatcher = RestoreDatabaseBodyPropMatcher;
    }

    /// <summary>
    /// Tests DatabaseName first; only if it succeeds is RestoreDatabaseBody checked under the
    /// optional-property rule.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        IMatchResult res;
        IMatchResult matcherRes;
        if (compound is TSqlRestoreDatabaseBase TSqlRestoreDatabaseBaseInstance)
        {
            res = new MatchResult(true);
            // DatabaseName is matched as a compound; its failure result is returned directly.
            matcherRes = this.DatabaseNamePropMatcher.MatchCompound(TSqlRestoreDatabaseBaseInstance.DatabaseName);
            if (!matcherRes.Success)
                return matcherRes;
            res = res.Combine(matcherRes);
            if (TSqlRestoreDatabaseBaseInstance.RestoreDatabaseBody.HasValue && RestoreDatabaseBodyPropMatcher.Specified)
            {
                matcherRes = RestoreDatabaseBodyPropMatcher.Matcher.MatchCompound(TSqlRestoreDatabaseBaseInstance.RestoreDatabaseBody.Value);
            }
            else if (!TSqlRestoreDatabaseBaseInstance.RestoreDatabaseBody.HasValue && !RestoreDatabaseBodyPropMatcher.Specified)
            {
                matcherRes = new MatchResult(true);
            }
            else
            {
                matcherRes = MatchResult.Fail;
            }
            if (!matcherRes.Success)
                return matcherRes;
            res = res.Combine(matcherRes);
        }
        else
        {
            res = MatchResult.Fail;
        }
        return res;
    }
    /// <summary>
    /// Yields each DatabaseName alternative extended by each RestoreDatabaseBody alternative,
    /// threading currBs through both steps.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        var res = currBs;
        if (compound is TSqlRestoreDatabaseBase TSqlRestoreDatabaseBaseInstance)
        {

            // Every DatabaseName alternative starts from currBs; res is then moved forward to that
            // alternative for the inner step.
            foreach (var _res1 in this.DatabaseNamePropMatcher.MultiMatchCompound(TSqlRestoreDatabaseBaseInstance.DatabaseName, res, ctxt))
            {
                res = _res1;
                IEnumerable<IMatchResult> _res2;
                if (TSqlRestoreDatabaseBaseInstance.RestoreDatabaseBody.HasValue && RestoreDatabaseBodyPropMatcher.Specified)
                {
                    _res2 = RestoreDatabaseBodyPropMatcher.Matcher.MultiMatchCompound(TSqlRestoreDatabaseBaseInstance.RestoreDatabaseBody.Value, res, ctxt);
                }
                else if (!TSqlRestoreDatabaseBaseInstance.RestoreDatabaseBody.HasValue && !RestoreDatabaseBodyPropMatcher.Specified)
                {
                    _res2 = MatchResult.SingleElementSequence(res);
                }
                else
                {
                    // Ends the enumeration, because the body mismatch does not depend on which
                    // DatabaseName alternative is current.
                    break;
                }
                foreach (var _res3 in _res2)
                {

                    res = _res3;
                    yield return res;
                }
            }
        }
    }
    /// <summary>
    /// With sub-patterns N and B the output is (TSqlRestoreDatabaseBase _: ((@`_.DatabaseName`
    /// :N)&amp;(@`_.RestoreDatabaseBody` :B))).
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
        builder.Append("(");
        builder.Append("TSqlRestoreDatabaseBase _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.DatabaseName` :");
        this.DatabaseNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.RestoreDatabaseBody` :");
        this.RestoreDatabaseBodyPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
    }
}

public partial class TSqlRestoreDatabasePagesMatcher : BaseTypeMatcher
{
    /// <summary>
    /// Required sub-matcher for DatabaseName; Pages and RestoreDatabaseBody use OptionMatcher, and
    /// FileOrFilegroups uses a sequence matcher.
    /// </summary>
    private IMatcher DatabaseNamePropMatcher;
    private OptionMatcher PagesPropMatcher;
    /// <summary>
    /// Sequence matcher for the FileOrFilegroups collection; it is called with a start position of
    /// 0 rather than with a single compound.
    /// </summary>
    private ISeqMatcher<TSqlFileOrFilegroups> FileOrFilegroupsPropMatcher;
    private OptionMatcher RestoreDatabaseBodyPropMatcher;

    public TSqlRestoreDatabasePagesMatcher(IMatcher DatabaseNamePropMatcher, OptionMatcher PagesPropMatcher, ISeqMatcher<TSqlFileOrFilegroups> FileOrFilegroupsPropMatcher, OptionMatcher RestoreDatabaseBodyPropMatcher)
    {
        this.DatabaseNamePropMatcher = DatabaseNamePropMatcher;
        this.PagesPropMatcher = PagesPropMatcher;
        this.FileOrFilegroupsPropMatcher = FileOrFilegroupsPropMatcher;
        this.RestoreDatabaseBodyPropMatcher = RestoreDatabaseBodyPropMatcher;
    }

    /// <summary>
    /// Checks DatabaseName, then Pages, then FileOrFilegroups, then RestoreDatabaseBody, and
    /// returns at the first failure with that failure's result.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        IMatchResult res;
        IMatchResult matcherRes;
        if (compound is TSqlRestoreDatabasePages TSqlRestoreDatabasePagesInstance)
        {
            res = new MatchResult(true);
            matcherRes = this.DatabaseNamePropMatcher.MatchCompound(TSqlRestoreDatabasePagesInstance.DatabaseName);
            if (!matcherRes.Success)
                return matcherRes;
            res = res.Combine(matcherRes);
            if (TSqlRestoreDatabasePagesInstance.Pages.HasValue && PagesPropMatcher.Specified)
            {
                matcherRes = PagesPropMatcher.Matcher.MatchCompound(TSqlRestoreDatabasePagesInstance.Pages.Value);
            }
            else if (!TSqlRestoreDatabasePagesInstance.Pages.HasValue && !PagesPropMatcher.Specified)
            {
                matcherRes = new MatchResult(true);
            }
            else
            {
                matcherRes = MatchResult.Fail;
            }
            if (!matcherRes.Success)
                return matcherRes;
            res = res.Combine(matcherRes);
            // The whole FileOrFilegroups collection is given to the sequence matcher from position
            // 0, and that match must succeed before RestoreDatabaseBody is examined.
            matcherRes = this.FileOrFilegroupsPropMatcher.Match(0, TSqlRestoreDatabasePagesInstance.FileOrFilegroups);
            if (!matcherRes.Success)
                return matcherRes;
            res = res.Combine(matcherRes);
            if (TSqlRestoreDatabasePagesInstance.RestoreDatabaseBody.HasValue && RestoreDatabaseBodyPropMatcher.Specified)
            {
                matcherRes = RestoreDatabaseBodyPropMatcher.Matcher.MatchCompound(TSqlRestoreDatabasePagesInstance.RestoreDatabaseBody.Value);
            }
            else if (!TSqlRestoreDatabasePagesInstance.RestoreDatabaseBody.HasValue && !RestoreDatabaseBodyPropMatcher.Specified)
            {
                matcherRes = new MatchResult(true);
            }
            else
            {
                matcherRes = MatchResult.Fail;
            }
            if (!matcherRes.Success)
                return matcherRes;
            res = res.Combine(matcherRes);
        }
        else
        {
            res = MatchResult.Fail;
        }
        return res;
    }
    /// <summary>
    /// Four nested steps in the same order as Match. Each alternative of one step is the starting
    /// result for the next, and only results that pass all four are yielded.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        var res = currBs;
        if (compound is TSqlRestoreDatabasePages TSqlRestoreDatabasePagesInstance)
        {

            foreach (var _res1 in this.DatabaseNamePropMatcher.MultiMatchCompound(TSqlRestoreDatabasePagesInstance.DatabaseName, res, ctxt))
            {
                res = _res1;
                IEnumerable<IMatchResult> _res2;
                if (TSqlRestoreDatabasePagesInstance.Pages.HasValue && PagesPropMatcher.Specified)
                {
                    _res2 = PagesPropMatcher.Matcher.MultiMatchCompound(TSqlRestoreDatabasePagesInstance.Pages.Value, res, ctxt);
                }
                else if (!TSqlRestoreDatabasePagesInstance.Pages.HasValue && !PagesPropMatcher.Specified)
                {
                    _res2 = MatchResult.SingleElementSequence(res);
                }
                else
                {
                    // The Pages mismatch holds for every DatabaseName alternative, so leaving the
                    // outer loop ends the enumeration.
                    break;
                }
                foreach (var _res3 in _res2)
                {

                    res = _res3;

                    // Each way the FileOrFilegroups sequence can match from position 0 is tried in
                    // turn, and RestoreDatabaseBody is then checked against that result.
                    foreach (var _res4 in this.FileOrFilegroupsPropMatcher.MultiMatch(0, TSqlRestoreDatabasePagesInstance.FileOrFilegroups, res, ctxt))
                    { res = _res4;
                        IEnumerable<IMatchResult> _res5;
                        if (TSqlRestoreDatabasePagesInstance.RestoreDatabaseBody.HasValue && RestoreDatabaseBodyPropMatcher.Specified)
                        {
                            _res5 = RestoreDatabaseBodyPropMatcher.Matcher.MultiMatchCompound(TSqlRestoreDatabasePagesInstance.RestoreDatabaseBody.Value, res, ctxt);
                        }
                        else if (!TSqlRestoreDatabasePagesInstance.RestoreDatabaseBody.HasValue && !RestoreDatabaseBodyPropMatcher.Specified)
                        {
                            _res5 = MatchResult.SingleElementSequence(res);
                        }
                        else
                        {
                            // Ends the enumeration outright: the RestoreDatabaseBody mismatch does
                            // not depend on any of the enclosing alternatives.
                            yield break;
                        }
                        foreach (var _res6 in _res5)
                        {
                            res = _res6;
                            // Each yielded result carries the work of all four property checks,
                            // built on currBs.
                            yield return res;
                        }
                    }
                }
            }
        }
    }
}
    }
}
