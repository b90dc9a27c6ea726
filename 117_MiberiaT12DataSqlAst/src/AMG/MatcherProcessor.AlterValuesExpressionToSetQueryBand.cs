/*
 * Matches syntax-tree nodes for constraint definitions, query-band statements, trace options,
 * isolation-level acronyms and keywords against patterns built from nested property matchers. Each
 * matcher first checks the node's runtime type and then checks its properties in a fixed order.
 * Match returns a single result and stops at the first property that fails. MultiMatchCompound is
 * a lazy iterator that threads a binding state through nested loops, one loop per property, and
 * yields every complete combination. GenerateMatchinePattern writes a textual form of the same
 * pattern, asking each property matcher to write its own part inside the parentheses.
 */
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
public partial class TdAlterValuesExpressionMatcher : BaseTypeMatcher
{
    /// <summary>
    /// Each Name alternative is paired with every Value alternative reachable from it, and only
    /// full pairs are yielded, so the enumeration is depth-first with backtracking. For example, 2
    /// Name results that each allow 3 Value results give 6 yields, ordered Name-major. Nothing runs
    /// until the caller enumerates the sequence.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        IMatchResult res = currBs;
        // A node of any other type ends the iterator with no elements; an empty sequence rather
        // than a failure result is how this method reports a mismatch.
        if (compound is TdAlterValuesExpression)
        {
            TdAlterValuesExpression tcompound = (TdAlterValuesExpression)compound;
            
            foreach (var el_3 in NamePropMatcher.MultiMatchCompound(tcompound.Name, res, ctxt))
            {
                // res is overwritten from the outer loop on every pass, so an alternative reached
                // through one Name result never carries bindings into the next Name result.
                res = el_3;
                
                foreach (var el_5 in ValuePropMatcher.MultiMatchCompound(tcompound.Value, res, ctxt))
                {
                    res = el_5;
                    yield return res;
                }
            }
        }
    }
    /// <summary>
    /// Appends "(TdAlterValuesExpression _: ((@`_.Name` :N)&amp;(@`_.Value` :V)))", where N and V
    /// are whatever the two property matchers append. The parentheses must stay balanced, because
    /// the property matchers write nested text in between.
    /// </summary>
    public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
    {
        builder.Append("(");
        builder.Append("TdAlterValuesExpression _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Name` :");
        NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Value` :");
        ValuePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
    }

}public class TdConstraintNotNullMatcher : BaseTypeMatcher
{
    /// <summary>
    /// Applied to the NotNull property, which is always matched as a compound here.
    /// </summary>
    private IMatcher NotNullPropMatcher;

    public TdConstraintNotNullMatcher(IMatcher NotNullPropMatcher)
    {
        this.NotNullPropMatcher = NotNullPropMatcher;
    }


    /// <summary>
    /// Builds one result by starting from a success and combining in each property result. A
    /// failing property ends the method at once.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        IMatchResult subm;
        if (compound is TdConstraintNotNull)
        {
            TdConstraintNotNull lcompound = (TdConstraintNotNull)compound;
            
            subm = new MatchResult(true);
            IMatchResult el_11 = NotNullPropMatcher.MatchCompound(lcompound.NotNull);
            if (!el_11.Success){
               // The property's own failure result is returned as it is, without being combined
               // with the success built so far.
               return el_11;
            }
            // Folds the property result into the running result, so any bindings from the
            // sub-match become part of the node's result.
            subm = subm.Combine(el_11);
        }
        else subm = MatchResult.Fail;

        return subm;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        IMatchResult res = currBs;
        if (compound is TdConstraintNotNull)
        {
            TdConstraintNotNull lcompound = (TdConstraintNotNull)compound;
            
            // Each result from the NotNull matcher is forwarded unchanged, so this node yields as
            // many results as that matcher does, or none.
            foreach (var el_15 in NotNullPropMatcher.MultiMatchCompound(lcompound.NotNull, res, ctxt))
            {
                res = el_15;
                yield return res;
            }
        }
    }
    public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
    {
        builder.Append("(");
        builder.Append("TdConstraintNotNull _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.NotNull` :");
        NotNullPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
    }

}public class TdCreateConstraintMatcher : BaseTypeMatcher
{
    private IMatcher NamePropMatcher;
    private IMatcher ConstraintDataTypePropMatcher;
    /// <summary>
    /// Nullable properties use OptionMatcher: Specified says whether the pattern expects a value,
    /// and Matcher is consulted only when both sides have one.
    /// </summary>
    private OptionMatcher NotNullPropMatcher;
    private OptionMatcher AlterValuesPropMatcher;
    /// <summary>
    /// Matches the FunctionValuesOptions list as a sequence, not as a single compound.
    /// </summary>
    private ISeqMatcher<TdAlterFunctionValuesOption> FunctionValuesOptionsPropMatcher;

    public TdCreateConstraintMatcher(IMatcher NamePropMatcher, IMatcher ConstraintDataTypePropMatcher, OptionMatcher NotNullPropMatcher, OptionMatcher AlterValuesPropMatcher, ISeqMatcher<TdAlterFunctionValuesOption> FunctionValuesOptionsPropMatcher)
    {
        this.NamePropMatcher = NamePropMatcher;
        this.ConstraintDataTypePropMatcher = ConstraintDataTypePropMatcher;
        this.NotNullPropMatcher = NotNullPropMatcher;
        this.AlterValuesPropMatcher = AlterValuesPropMatcher;
        this.FunctionValuesOptionsPropMatcher = FunctionValuesOptionsPropMatcher;
    }


    /// <summary>
    /// Properties are checked in declaration order: Name, ConstraintDataType, NotNull, AlterValues,
    /// then FunctionValuesOptions. A failure at an early property means the later ones are never
    /// tried.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        IMatchResult subm;
        if (compound is TdCreateConstraint)
        {
            TdCreateConstraint lcompound = (TdCreateConstraint)compound;
            
            subm = new MatchResult(true);
            IMatchResult el_19 = NamePropMatcher.MatchCompound(lcompound.Name);
            if (!el_19.Success){
               return el_19;
            }
            subm = subm.Combine(el_19);
            IMatchResult el_21 = ConstraintDataTypePropMatcher.MatchCompound(lcompound.ConstraintDataType);
            if (!el_21.Success){
               return el_21;
            }
            subm = subm.Combine(el_21);
            IMatchResult el_23;
            // Presence must agree. If the node has NotNull and the pattern specifies it, the inner
            // matcher decides. If both are absent, the result is an immediate success. If only one
            // side has it, for example NotNull present but unspecified in the pattern, the result
            // is Fail.
            if (lcompound.NotNull.HasValue && NotNullPropMatcher.Specified)
            {
               // The unwrapped Value is passed, so the inner matcher never sees the nullable
               // wrapper.
               el_23 = NotNullPropMatcher.Matcher.MatchCompound(lcompound.NotNull.Value);
            }
            else if (!lcompound.NotNull.HasValue && !NotNullPropMatcher.Specified)
            {
              el_23 = new MatchResult(true);
            }
            else el_23 = MatchResult.Fail;

            if (!el_23.Success){
               return el_23;
            }
            subm = subm.Combine(el_23);
            IMatchResult el_25;
            if (lcompound.AlterValues.HasValue && AlterValuesPropMatcher.Specified)
            {
               // Same presence rule as NotNull, applied to AlterValues.
               el_25 = AlterValuesPropMatcher.Matcher.MatchCompound(lcompound.AlterValues.Value);
            }
            else if (!lcompound.AlterValues.HasValue && !AlterValuesPropMatcher.Specified)
            {
              el_25 = new MatchResult(true);
            }
            else el_25 = MatchResult.Fail;

            if (!el_25.Success){
               return el_25;
            }
            subm = subm.Combine(el_25);
            // The sequence matcher starts at index 0, so the list is matched from its first
            // element.
            IMatchResult el_27 = FunctionValuesOptionsPropMatcher.Match(0, lcompound.FunctionValuesOptions);
            if (!el_27.Success){
               return el_27;
            }
            subm = subm.Combine(el_27);
        }
        else subm = MatchResult.Fail;

        return subm;
    }
    /// <summary>
    /// Five nested loops, one per property in the same order as Match. A result is yielded only
    /// from the innermost loop, after all five properties have matched. If Name gives 2 results,
    /// ConstraintDataType gives 3 for each, and the remaining properties give 1, the caller sees 6
    /// results.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        IMatchResult res = currBs;
        if (compound is TdCreateConstraint)
        {
            TdCreateConstraint lcompound = (TdCreateConstraint)compound;
            
            foreach (var el_31 in NamePropMatcher.MultiMatchCompound(lcompound.Name, res, ctxt))
            {
                res = el_31;
                
                foreach (var el_33 in ConstraintDataTypePropMatcher.MultiMatchCompound(lcompound.ConstraintDataType, res, ctxt))
                {
                    res = el_33;
                    
                    IEnumerable<IMatchResult> el_35;
                    // A presence mismatch ends the whole iterator. The check reads only the node
                    // and the pattern, not res, so it fails on the first pass, before anything has
                    // been yielded.
                    if (lcompound.NotNull.HasValue && NotNullPropMatcher.Specified)
                    {
                        el_35 = NotNullPropMatcher.Matcher.MultiMatchCompound(lcompound.NotNull.Value, res, ctxt);
                    }
                    else if (!lcompound.NotNull.HasValue && !NotNullPropMatcher.Specified)
                    {
                        // Both sides are absent, so the current state passes on as a one-element
                        // sequence and the loop below runs exactly once.
                        el_35 = MatchResult.SingleElementSequence(res);
                    }
                    else yield break;
                    
                    foreach (var el_36 in el_35)
                    {
                        res = el_36;
                        
                        IEnumerable<IMatchResult> el_37;
                        if (lcompound.AlterValues.HasValue && AlterValuesPropMatcher.Specified)
                        {
                            // Like the NotNull step, this receives the state already narrowed by
                            // Name, ConstraintDataType and NotNull.
                            el_37 = AlterValuesPropMatcher.Matcher.MultiMatchCompound(lcompound.AlterValues.Value, res, ctxt);
                        }
                        else if (!lcompound.AlterValues.HasValue && !AlterValuesPropMatcher.Specified)
                        {
                            el_37 = MatchResult.SingleElementSequence(res);
                        }
                        else yield break;
                        
                        foreach (var el_38 in el_37)
                        {
                            res = el_38;
                            
                            // Every result from the sequence matcher is a complete match of all
                            // five properties, so each one is yielded directly.
                            foreach (var el_39 in FunctionValuesOptionsPropMatcher.MultiMatch(0, lcompound.FunctionValuesOptions, res, ctxt))
                            {
                                res = el_39;
                                yield return res;
                            }
                        }
                    }
                }
            }
        }
    }
    public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
    {
        builder.Append("(");
        builder.Append("TdCreateConstraint _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Name` :");
        NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ConstraintDataType` :");
        ConstraintDataTypePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.NotNull` :");
        // The option matcher writes its own part of the pattern whether or not it is specified.
        NotNullPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.AlterValues` :");
        AlterValuesPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.FunctionValuesOptions` :");
        // The sequence matcher writes its own element pattern between the parentheses.
        FunctionValuesOptionsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
    }

}public class TdForSessionSetQueryBandMatcher : BaseTypeMatcher
{
    /// <summary>
    /// Option matcher for the nullable Volatile flag, which is an atom rather than a compound.
    /// </summary>
    private OptionMatcher VolatilePropMatcher;

    public TdForSessionSetQueryBandMatcher(OptionMatcher VolatilePropMatcher)
    {
        this.VolatilePropMatcher = VolatilePropMatcher;
    }


    public override IMatchResult Match(ICompound compound)
    {
        IMatchResult subm;
        if (compound is TdForSessionSetQueryBand)
        {
            TdForSessionSetQueryBand lcompound = (TdForSessionSetQueryBand)compound;
            
            subm = new MatchResult(true);
            IMatchResult el_43;
            // Uses the same three-way presence rule as the other options: both present defers to
            // the matcher, both absent succeeds, and a mismatch fails.
            if (lcompound.Volatile.HasValue && VolatilePropMatcher.Specified)
            {
               // Volatile is compared with MatchAtom, not MatchCompound, because its value is a
               // plain value and not a tree node.
               el_43 = VolatilePropMatcher.Matcher.MatchAtom(lcompound.Volatile.Value);
            }
            else if (!lcompound.Volatile.HasValue && !VolatilePropMatcher.Specified)
            {
              el_43 = new MatchResult(true);
            }
            else el_43 = MatchResult.Fail;

            if (!el_43.Success){
               return el_43;
            }
            subm = subm.Combine(el_43);
        }
        else subm = MatchResult.Fail;

        return subm;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        IMatchResult res = currBs;
        if (compound is TdForSessionSetQueryBand)
        {
            TdForSessionSetQueryBand lcompound = (TdForSessionSetQueryBand)compound;
            
            IEnumerable<IMatchResult> el_45;
            // A presence mismatch yields nothing. When both sides are absent, the incoming state
            // is yielded once, unchanged.
            if (lcompound.Volatile.HasValue && VolatilePropMatcher.Specified)
            {
                // The atom matcher may yield several states, and each one is forwarded.
                el_45 = VolatilePropMatcher.Matcher.MultiMatchAtom(lcompound.Volatile.Value, res, ctxt);
            }
            else if (!lcompound.Volatile.HasValue && !VolatilePropMatcher.Specified)
            {
                el_45 = MatchResult.SingleElementSequence(res);
            }
            else yield break;
            
            foreach (var el_46 in el_45)
            {
                res = el_46;
                yield return res;
            }
        }
    }
    public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
    {
        builder.Append("(");
        builder.Append("TdForSessionSetQueryBand _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Volatile` :");
        VolatilePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
    }

}public class TdForTransactionSetQueryBandMatcher : BaseTypeMatcher
{


    /// <summary>
    /// This node type has no properties, so a type check alone decides the result.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        IMatchResult subm;
        if (compound is TdForTransactionSetQueryBand)
        {
            TdForTransactionSetQueryBand lcompound = (TdForTransactionSetQueryBand)compound;
            
            subm = new MatchResult(true);
        }
        else subm = MatchResult.Fail;

        return subm;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        IMatchResult res = currBs;
        if (compound is TdForTransactionSetQueryBand)
        {
            TdForTransactionSetQueryBand lcompound = (TdForTransactionSetQueryBand)compound;
            // Yields the incoming state exactly once, adding no bindings.
            yield return res;
        }
    }
    public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
    {
        // The pattern has no property section and is just "(TdForTransactionSetQueryBand _)".
        builder.Append("(");
        builder.Append("TdForTransactionSetQueryBand _");
        builder.Append(")");
    }

}public class TdFunctionTraceOptionEnabledMatcher : BaseTypeMatcher
{
    private IMatcher MaskStringPropMatcher;
    private OptionMatcher TracePropMatcher;
    private IMatcher TableNamePropMatcher;

    public TdFunctionTraceOptionEnabledMatcher(IMatcher MaskStringPropMatcher, OptionMatcher TracePropMatcher, IMatcher TableNamePropMatcher)
    {
        this.MaskStringPropMatcher = MaskStringPropMatcher;
        this.TracePropMatcher = TracePropMatcher;
        this.TableNamePropMatcher = TableNamePropMatcher;
    }


    /// <summary>
    /// MaskString is checked first, then the optional Trace, then TableName. The first failure is
    /// returned as it is.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        IMatchResult subm;
        if (compound is TdFunctionTraceOptionEnabled)
        {
            TdFunctionTraceOptionEnabled lcompound = (TdFunctionTraceOptionEnabled)compound;
            
            subm = new MatchResult(true);
            IMatchResult el_51 = MaskStringPropMatcher.MatchCompound(lcompound.MaskString);
            if (!el_51.Success){
               return el_51;
            }
            subm = subm.Combine(el_51);
            IMatchResult el_53;
            if (lcompound.Trace.HasValue && TracePropMatcher.Specified)
            {
               // Trace is matched as an atom through its option matcher, once presence agrees.
               el_53 = TracePropMatcher.Matcher.MatchAtom(lcompound.Trace.Value);
            }
            else if (!lcompound.Trace.HasValue && !TracePropMatcher.Specified)
            {
              el_53 = new MatchResult(true);
            }
            else el_53 = MatchResult.Fail;

            if (!el_53.Success){
               return el_53;
            }
            subm = subm.Combine(el_53);
            // TableName is required, so its matcher is always called once the first two properties
            // succeed.
            IMatchResult el_55 = TableNamePropMatcher.MatchCompound(lcompound.TableName);
            if (!el_55.Success){
               return el_55;
            }
            subm = subm.Combine(el_55);
        }
        else subm = MatchResult.Fail;

        return subm;
    }
    /// <summary>
    /// Nested loops over MaskString, Trace and TableName. Only the innermost loop yields, so every
    /// result has all three properties matched.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        IMatchResult res = currBs;
        if (compound is TdFunctionTraceOptionEnabled)
        {
            TdFunctionTraceOptionEnabled lcompound = (TdFunctionTraceOptionEnabled)compound;
            
            foreach (var el_59 in MaskStringPropMatcher.MultiMatchCompound(lcompound.MaskString, res, ctxt))
            {
                res = el_59;
                
                IEnumerable<IMatchResult> el_61;
                // On a presence mismatch, break leaves the MaskString loop and the sequence ends.
                // The check does not depend on res, so this happens on the first pass, with
                // nothing yielded.
                if (lcompound.Trace.HasValue && TracePropMatcher.Specified)
                {
                    el_61 = TracePropMatcher.Matcher.MultiMatchAtom(lcompound.Trace.Value, res, ctxt);
                }
                else if (!lcompound.Trace.HasValue && !TracePropMatcher.Specified)
                {
                    el_61 = MatchResult.SingleElementSequence(res);
                }
                else break;
                
                // With both sides absent, this loop runs once on the MaskString state, unchanged.
                foreach (var el_62 in el_61)
                {
                    res = el_62;
                    
                    // TableName is matched from each state left by Trace. Every result it gives is
                    // a full match and is yielded.
                    foreach (var el_63 in TableNamePropMatcher.MultiMatchCompound(lcompound.TableName, res, ctxt))
                    {
                        res = el_63;
                        yield return res;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Appends "(TdFunctionTraceOptionEnabled _: ((@`_.MaskString` :M)&amp;(@`_.Trace`
    /// :T)&amp;(@`_.TableName` :N)))", with each part filled in by its property matcher.
    /// </summary>
    public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
    {
        builder.Append("(");
        builder.Append("TdFunctionTraceOptionEnabled _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.MaskString` :");
        MaskStringPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Trace` :");
        TracePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.TableName` :");
        TableNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
    }

}public class TdFunctionTraceOptionOffMatcher : BaseTypeMatcher
{


    /// <summary>
    /// Succeeds on the type alone, since this node has no properties to compare.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        IMatchResult subm;
        if (compound is TdFunctionTraceOptionOff)
        {
            TdFunctionTraceOptionOff lcompound = (TdFunctionTraceOptionOff)compound;
            
            subm = new MatchResult(true);
        }
        else subm = MatchResult.Fail;

        return subm;
    }
    /// <summary>
    /// Yields the unchanged state once for a matching type, and nothing otherwise.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        IMatchResult res = currBs;
        if (compound is TdFunctionTraceOptionOff)
        {
            TdFunctionTraceOptionOff lcompound = (TdFunctionTraceOptionOff)compound;
            yield return res;
        }
    }
    public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
    {
        builder.Append("(");
        builder.Append("TdFunctionTraceOptionOff _");
        builder.Append(")");
    }

}public class TdIsolationLevelReadUncommitedAcronymMatcher : BaseTypeMatcher
{


    /// <summary>
    /// Matches on the type alone, because the node has no properties.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        IMatchResult subm;
        if (compound is TdIsolationLevelReadUncommitedAcronym)
        {
            TdIsolationLevelReadUncommitedAcronym lcompound = (TdIsolationLevelReadUncommitedAcronym)compound;
            
            subm = new MatchResult(true);
        }
        else subm = MatchResult.Fail;

        return subm;
    }
    /// <summary>
    /// A matching type passes the caller's state through once, with no bindings added.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        IMatchResult res = currBs;
        if (compound is TdIsolationLevelReadUncommitedAcronym)
        {
            TdIsolationLevelReadUncommitedAcronym lcompound = (TdIsolationLevelReadUncommitedAcronym)compound;
            yield return res;
        }
    }
    public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
    {
        builder.Append("(");
        builder.Append("TdIsolationLevelReadUncommitedAcronym _");
        builder.Append(")");
    }

}public class TdIsolationLevelSerializableAcronymMatcher : BaseTypeMatcher
{


    /// <summary>
    /// Matches on the type alone.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        IMatchResult subm;
        if (compound is TdIsolationLevelSerializableAcronym)
        {
            TdIsolationLevelSerializableAcronym lcompound = (TdIsolationLevelSerializableAcronym)compound;
            
            subm = new MatchResult(true);
        }
        else subm = MatchResult.Fail;

        return subm;
    }
    /// <summary>
    /// Yields the incoming state once if the type matches, and nothing otherwise.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        IMatchResult res = currBs;
        if (compound is TdIsolationLevelSerializableAcronym)
        {
            TdIsolationLevelSerializableAcronym lcompound = (TdIsolationLevelSerializableAcronym)compound;
            yield return res;
        }
    }
    public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
    {
        builder.Append("(");
        builder.Append("TdIsolationLevelSerializableAcronym _");
        builder.Append(")");
    }

}public class TdRequestKeywordMatcher : BaseTypeMatcher
{


    /// <summary>
    /// The result depends only on the node's runtime type.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        IMatchResult subm;
        if (compound is TdRequestKeyword)
        {
            TdRequestKeyword lcompound = (TdRequestKeyword)compound;
            
            subm = new MatchResult(true);
        }
        else subm = MatchResult.Fail;

        return subm;
    }
    /// <summary>
    /// Yields the caller's state unchanged once for a matching node.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        IMatchResult res = currBs;
        if (compound is TdRequestKeyword)
        {
            TdRequestKeyword lcompound = (TdRequestKeyword)compound;
            yield return res;
        }
    }
    public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
    {
        builder.Append("(");
        builder.Append("TdRequestKeyword _");
        builder.Append(")");
    }

}public class TdSessionKeywordMatcher : BaseTypeMatcher
{


    /// <summary>
    /// The result depends only on the node's runtime type.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        IMatchResult subm;
        if (compound is TdSessionKeyword)
        {
            TdSessionKeyword lcompound = (TdSessionKeyword)compound;
            
            subm = new MatchResult(true);
        }
        else subm = MatchResult.Fail;

        return subm;
    }
    /// <summary>
    /// A matching node yields the incoming state once, and any other node yields nothing.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        IMatchResult res = currBs;
        if (compound is TdSessionKeyword)
        {
            TdSessionKeyword lcompound = (TdSessionKeyword)compound;
            yield return res;
        }
    }
    public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
    {
        builder.Append("(");
        builder.Append("TdSessionKeyword _");
        builder.Append(")");
    }

}public partial class TdSetQueryBandMatcher : BaseTypeMatcher
{
    /// <summary>
    /// Matches the QueryBandSpecification property, which is required.
    /// </summary>
    private IMatcher QueryBandSpecificationPropMatcher;
    /// <summary>
    /// Option matcher for the nullable Update property, which follows the same presence rule as the
    /// other options.
    /// </summary>
    private OptionMatcher UpdatePropMatcher;
    /// <summary>
    /// Matches the ForSetQueryBand property, for example a session or transaction form matched by
    /// the matchers above.
    /// </summary>
    private IMatcher ForSetQueryBandPropMatcher;

    /// <summary>
    /// Stores the three property matchers used by the rest of this partial class. The constructor
    /// does not check them for null.
    /// </summary>
    public TdSetQueryBandMatcher(IMatcher QueryBandSpecificationPropMatcher, OptionMatcher UpdatePropMatcher, IMatcher ForSetQueryBandPropMatcher)
    {
        this.QueryBandSpecificationPropMatcher = QueryBandSpecificationPropMatcher;
        this.UpdatePropMatcher = UpdatePropMatcher;
        this.ForSetQueryBandPropMatcher = ForSetQueryBandPropMatcher;
    }
}
    }
}
