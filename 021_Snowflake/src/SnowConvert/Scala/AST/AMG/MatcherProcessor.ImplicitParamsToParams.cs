/*
 * Matches Scala parameter-related AST nodes against structural patterns, with one nested matcher
 * class per node type: implicit parameter lists, single parameters, parameter clauses, clause
 * groups and parameter lists. Each class holds one sub-matcher per node property. Its Match method
 * checks the properties in a fixed order and stops at the first failure, combining the successful
 * results into one. MultiMatchCompound threads an incoming binding set through the same properties
 * in the same order and lazily yields every combined binding the sub-matchers allow.
 * GenerateMatchinePattern writes the equivalent textual pattern into a shared StringBuilder, with
 * each property sub-pattern in that same order.
 */
namespace Snowflake.SnowConvert.Scala.AST.AMG;

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;


public abstract partial class MatcherProcessor: BaseMatcherProcessor
{
    /// <summary>
    /// Matcher for the AST type  SclImplicitParams
    /// </summary>
    public partial class SclImplicitParamsMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Gives at most one result. It starts from an empty successful result and merges in the
        /// outcome for the optional Params property, so no bindings are carried in from the caller.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SclImplicitParams)
            {
                SclImplicitParams SclImplicitParams1 = (SclImplicitParams)compound;
                IMatchResult bs = new MatchResult(true);
                IMatchResult matchResult;
                
                // An optional property matches in only two cases. If the node has a value and the
                // matcher was given a sub-pattern, the check is delegated to it. If neither
                // exists, it succeeds with no bindings. A value without a sub-pattern, or a
                // sub-pattern without a value, fails.
                if (SclImplicitParams1.Params.HasValue && ParamsPropMatcher.Specified)
                {
                    matchResult = ParamsPropMatcher.Matcher.MatchCompound(SclImplicitParams1.Params.Value);
                }
                else if (!SclImplicitParams1.Params.HasValue && !ParamsPropMatcher.Specified)
                {
                    matchResult = new MatchResult(true);
                }
                else {
                    matchResult = MatchResult.Fail;
                }
                // On failure the sub-matcher's own result is returned, not MatchResult.Fail, so
                // the caller sees the child's failure.
                if (!matchResult.Success)
                    return matchResult;
                else
                    bs = bs.Combine(matchResult);
                return bs;
            }
            // A node of any other type fails outright, without any property being inspected.
            return MatchResult.Fail;
        }
        /// <summary>
        /// Lazy counterpart of Match. Each result that the Params sub-matcher yields, starting from
        /// currBs, is passed straight through, so a sub-pattern with three possible bindings yields
        /// three results here.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var bs = currBs;
            if (compound is SclImplicitParams)
            {
                SclImplicitParams SclImplicitParams1 = (SclImplicitParams)compound;
                
                IEnumerable<IMatchResult> r39;
                if (SclImplicitParams1.Params.HasValue && ParamsPropMatcher.Specified)
                {
                    r39 = ParamsPropMatcher.Matcher.MultiMatchCompound(SclImplicitParams1.Params.Value, bs, ctxt);
                }
                else if (!SclImplicitParams1.Params.HasValue && !ParamsPropMatcher.Specified)
                {
                    // When both the value and the sub-pattern are absent, the incoming bindings
                    // are yielded unchanged, exactly once.
                    r39 = MatchResult.SingleElementSequence(bs);
                }
                else {
                    // The mismatch case yields nothing, so the enumeration is empty.
                    yield break; ;
                }
                foreach (var v40 in r39)
                {
                    bs = v40;
                    yield return bs;
                }
            }
            yield break; ;
        }

        /// <summary>
        /// Emits "(SclImplicitParams _: ((@`_.Params` :" followed by the sub-pattern text and
        /// ")))". The three closing parentheses balance the three opened before and around the
        /// property.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclImplicitParams _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Params` :");
            ParamsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matcher for the AST type  SclParam
    /// </summary>
    public class SclParamMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Sub-matchers for the node's four properties. Annotations is a sequence, Id is an atom,
        /// and ParamType and Expr are optional compounds that use the present/absent rule.
        /// </summary>
        ISeqMatcher<SclAnnotation> AnnotationsPropMatcher;
        IMatcher IdPropMatcher;
        OptionMatcher ParamTypePropMatcher;
        OptionMatcher ExprPropMatcher;
        /// <summary>
        /// Each argument is stored as given, and every match call dereferences it, so callers must
        /// supply all four.
        /// </summary>
        public SclParamMatcher(ISeqMatcher<SclAnnotation> AnnotationsPropMatcher, IMatcher IdPropMatcher, OptionMatcher ParamTypePropMatcher, OptionMatcher ExprPropMatcher)
        {
            this.AnnotationsPropMatcher = AnnotationsPropMatcher;
            this.IdPropMatcher = IdPropMatcher;
            this.ParamTypePropMatcher = ParamTypePropMatcher;
            this.ExprPropMatcher = ExprPropMatcher;
        }
        /// <summary>
        /// Properties are checked in this order: Annotations, Id, ParamType, Expr. Each success is
        /// merged into bs, and the first failing property's result is returned at once, so later
        /// properties are never examined.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SclParam)
            {
                SclParam SclParam1 = (SclParam)compound;
                IMatchResult bs = new MatchResult(true);
                IMatchResult matchResult;
                
                // The annotation sequence is matched starting at index 0, i.e. from its first
                // element.
                matchResult = AnnotationsPropMatcher.Match(0, SclParam1.Annotations);
                if (!matchResult.Success)
                    return matchResult;
                else
                    bs = bs.Combine(matchResult);
                // Id is matched as an atom rather than a compound node.
                matchResult = IdPropMatcher.MatchAtom(SclParam1.Id);
                if (!matchResult.Success)
                    return matchResult;
                else
                    bs = bs.Combine(matchResult);
                // ParamType and then Expr each follow the same optional rule: present with a
                // sub-pattern, or absent without one.
                if (SclParam1.ParamType.HasValue && ParamTypePropMatcher.Specified)
                {
                    matchResult = ParamTypePropMatcher.Matcher.MatchCompound(SclParam1.ParamType.Value);
                }
                else if (!SclParam1.ParamType.HasValue && !ParamTypePropMatcher.Specified)
                {
                    matchResult = new MatchResult(true);
                }
                else {
                    matchResult = MatchResult.Fail;
                }
                if (!matchResult.Success)
                    return matchResult;
                else
                    bs = bs.Combine(matchResult);
                if (SclParam1.Expr.HasValue && ExprPropMatcher.Specified)
                {
                    matchResult = ExprPropMatcher.Matcher.MatchCompound(SclParam1.Expr.Value);
                }
                else if (!SclParam1.Expr.HasValue && !ExprPropMatcher.Specified)
                {
                    matchResult = new MatchResult(true);
                }
                else {
                    matchResult = MatchResult.Fail;
                }
                if (!matchResult.Success)
                    return matchResult;
                else
                    bs = bs.Combine(matchResult);
                return bs;
            }
            return MatchResult.Fail;
        }
        /// <summary>
        /// Builds a cross product by nesting enumerations. Every binding from the annotation
        /// matcher is extended by every Id binding, then every ParamType binding, then every Expr
        /// binding. For example, two annotation bindings and one choice for each other property
        /// yield two results.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var bs = currBs;
            if (compound is SclParam)
            {
                SclParam SclParam1 = (SclParam)compound;
                
                // Each outer result replaces bs before the inner sequences are created. Because bs
                // is passed by value, later reassignments inside the inner loops do not change the
                // start point of sequences already created.
                foreach (var r64 in AnnotationsPropMatcher.MultiMatch(0, SclParam1.Annotations, bs, ctxt))
                {
                    bs = r64;
                    foreach (var v66 in IdPropMatcher.MultiMatchAtom(SclParam1.Id, bs, ctxt))
                    {
                        bs = v66;
                        IEnumerable<IMatchResult> r67;
                        // The optional check depends only on the node and this matcher, not on bs.
                        // So if it fails once, it fails for every binding.
                        if (SclParam1.ParamType.HasValue && ParamTypePropMatcher.Specified)
                        {
                            r67 = ParamTypePropMatcher.Matcher.MultiMatchCompound(SclParam1.ParamType.Value, bs, ctxt);
                        }
                        else if (!SclParam1.ParamType.HasValue && !ParamTypePropMatcher.Specified)
                        {
                            r67 = MatchResult.SingleElementSequence(bs);
                        }
                        else {
                            // Ends the whole enumeration, including the remaining outer annotation
                            // and Id alternatives. Per the invariant above, none of them could
                            // succeed either.
                            yield break; ;
                        }
                        foreach (var v68 in r67)
                        {
                            bs = v68;
                            IEnumerable<IMatchResult> r69;
                            if (SclParam1.Expr.HasValue && ExprPropMatcher.Specified)
                            {
                                r69 = ExprPropMatcher.Matcher.MultiMatchCompound(SclParam1.Expr.Value, bs, ctxt);
                            }
                            else if (!SclParam1.Expr.HasValue && !ExprPropMatcher.Specified)
                            {
                                r69 = MatchResult.SingleElementSequence(bs);
                            }
                            else {
                                // The Expr mismatch ends the enumeration in the same way, for the
                                // same reason.
                                yield break; ;
                            }
                            foreach (var v70 in r69)
                            {
                                bs = v70;
                                // Only bindings that passed all four properties reach this point,
                                // each carrying every binding accumulated along its path.
                                yield return bs;
                            }
                        }
                    }
                }
            }
            yield break; ;
        }

        /// <summary>
        /// Emits "(SclParam _: (" followed by four parenthesised "@`_.Prop` :" sub-patterns joined
        /// with "&amp;", then "))". The property order matches the order used by Match.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclParam _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Annotations` :");
            AnnotationsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // The "&" separator goes only between property groups, so there is none before the
            // first group or after the last.
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Id` :");
            IdPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ParamType` :");
            ParamTypePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Expr` :");
            ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matcher for the AST type  SclParamClause
    /// </summary>
    public class SclParamClauseMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Sub-matcher for the node's single optional Params property.
        /// </summary>
        OptionMatcher ParamsPropMatcher;
        public SclParamClauseMatcher(OptionMatcher ParamsPropMatcher)
        {
            this.ParamsPropMatcher = ParamsPropMatcher;
        }
        /// <summary>
        /// Same shape as the implicit-params matcher. It succeeds only when the optional Params
        /// value and the sub-pattern are both present and match, or are both absent.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SclParamClause)
            {
                SclParamClause SclParamClause1 = (SclParamClause)compound;
                IMatchResult bs = new MatchResult(true);
                IMatchResult matchResult;
                
                if (SclParamClause1.Params.HasValue && ParamsPropMatcher.Specified)
                {
                    matchResult = ParamsPropMatcher.Matcher.MatchCompound(SclParamClause1.Params.Value);
                }
                else if (!SclParamClause1.Params.HasValue && !ParamsPropMatcher.Specified)
                {
                    matchResult = new MatchResult(true);
                }
                else {
                    matchResult = MatchResult.Fail;
                }
                if (!matchResult.Success)
                    return matchResult;
                else
                    bs = bs.Combine(matchResult);
                return bs;
            }
            return MatchResult.Fail;
        }
        /// <summary>
        /// Yields each Params binding extended from currBs. It yields currBs once when both sides
        /// are absent, and nothing on a mismatch.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var bs = currBs;
            if (compound is SclParamClause)
            {
                SclParamClause SclParamClause1 = (SclParamClause)compound;
                
                IEnumerable<IMatchResult> r84;
                if (SclParamClause1.Params.HasValue && ParamsPropMatcher.Specified)
                {
                    r84 = ParamsPropMatcher.Matcher.MultiMatchCompound(SclParamClause1.Params.Value, bs, ctxt);
                }
                else if (!SclParamClause1.Params.HasValue && !ParamsPropMatcher.Specified)
                {
                    r84 = MatchResult.SingleElementSequence(bs);
                }
                else {
                    yield break; ;
                }
                foreach (var v85 in r84)
                {
                    bs = v85;
                    yield return bs;
                }
            }
            yield break; ;
        }

        /// <summary>
        /// Output has the form "(SclParamClause _: ((@`_.Params` :" followed by the sub-pattern and
        /// ")))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclParamClause _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Params` :");
            ParamsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matcher for the AST type  SclParamClauses
    /// </summary>
    public class SclParamClausesMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Sequence matcher for the ParamClause list, plus an optional matcher for the trailing
        /// ImplicitParams node.
        /// </summary>
        ISeqMatcher<SclParamClause> ParamClausePropMatcher;
        OptionMatcher ImplicitParamsPropMatcher;
        public SclParamClausesMatcher(ISeqMatcher<SclParamClause> ParamClausePropMatcher, OptionMatcher ImplicitParamsPropMatcher)
        {
            this.ParamClausePropMatcher = ParamClausePropMatcher;
            this.ImplicitParamsPropMatcher = ImplicitParamsPropMatcher;
        }
        /// <summary>
        /// The ParamClause sequence is checked first, from index 0. ImplicitParams is checked only
        /// if it succeeds.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SclParamClauses)
            {
                SclParamClauses SclParamClauses1 = (SclParamClauses)compound;
                IMatchResult bs = new MatchResult(true);
                IMatchResult matchResult;
                
                matchResult = ParamClausePropMatcher.Match(0, SclParamClauses1.ParamClause);
                if (!matchResult.Success)
                    return matchResult;
                else
                    bs = bs.Combine(matchResult);
                // ImplicitParams follows the optional present/absent rule and is matched as a
                // compound node.
                if (SclParamClauses1.ImplicitParams.HasValue && ImplicitParamsPropMatcher.Specified)
                {
                    matchResult = ImplicitParamsPropMatcher.Matcher.MatchCompound(SclParamClauses1.ImplicitParams.Value);
                }
                else if (!SclParamClauses1.ImplicitParams.HasValue && !ImplicitParamsPropMatcher.Specified)
                {
                    matchResult = new MatchResult(true);
                }
                else {
                    matchResult = MatchResult.Fail;
                }
                if (!matchResult.Success)
                    return matchResult;
                else
                    bs = bs.Combine(matchResult);
                return bs;
            }
            return MatchResult.Fail;
        }
        /// <summary>
        /// Every binding from the clause sequence is extended by the ImplicitParams bindings. For
        /// example, two clause bindings times one implicit binding give two results.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var bs = currBs;
            if (compound is SclParamClauses)
            {
                SclParamClauses SclParamClauses1 = (SclParamClauses)compound;
                
                foreach (var r98 in ParamClausePropMatcher.MultiMatch(0, SclParamClauses1.ParamClause, bs, ctxt))
                {
                    bs = r98;
                    IEnumerable<IMatchResult> r99;
                    if (SclParamClauses1.ImplicitParams.HasValue && ImplicitParamsPropMatcher.Specified)
                    {
                        r99 = ImplicitParamsPropMatcher.Matcher.MultiMatchCompound(SclParamClauses1.ImplicitParams.Value, bs, ctxt);
                    }
                    else if (!SclParamClauses1.ImplicitParams.HasValue && !ImplicitParamsPropMatcher.Specified)
                    {
                        r99 = MatchResult.SingleElementSequence(bs);
                    }
                    else {
                        // Leaves the outer loop, and then the trailing yield break ends the
                        // method. The mismatch does not depend on the clause binding, so skipping
                        // the remaining clause alternatives loses no result.
                        break; ;
                    }
                    foreach (var v100 in r99)
                    {
                        bs = v100;
                        yield return bs;
                    }
                }
            }
            yield break; ;
        }

        /// <summary>
        /// Emits the two property sub-patterns, ParamClause then ImplicitParams, joined by "&amp;"
        /// inside "(SclParamClauses _: (" and "))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclParamClauses _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.ParamClause` :");
            ParamClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ImplicitParams` :");
            ImplicitParamsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matcher for the AST type  SclParams
    /// </summary>
    public class SclParamsMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Sequence matcher for the parameter list, plus an optional matcher for the NewLine value.
        /// </summary>
        ISeqMatcher<SclParam> ParamsPropMatcher;
        OptionMatcher NewLinePropMatcher;
        public SclParamsMatcher(ISeqMatcher<SclParam> ParamsPropMatcher, OptionMatcher NewLinePropMatcher)
        {
            this.ParamsPropMatcher = ParamsPropMatcher;
            this.NewLinePropMatcher = NewLinePropMatcher;
        }
        /// <summary>
        /// Params is matched as a sequence from index 0 before NewLine, and the first failure is
        /// returned as is.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SclParams)
            {
                SclParams SclParams1 = (SclParams)compound;
                IMatchResult bs = new MatchResult(true);
                IMatchResult matchResult;
                
                matchResult = ParamsPropMatcher.Match(0, SclParams1.Params);
                if (!matchResult.Success)
                    return matchResult;
                else
                    bs = bs.Combine(matchResult);
                // Unlike the other optional properties in this document, NewLine is matched as an
                // atom, through MatchAtom.
                if (SclParams1.NewLine.HasValue && NewLinePropMatcher.Specified)
                {
                    matchResult = NewLinePropMatcher.Matcher.MatchAtom(SclParams1.NewLine.Value);
                }
                else if (!SclParams1.NewLine.HasValue && !NewLinePropMatcher.Specified)
                {
                    matchResult = new MatchResult(true);
                }
                else {
                    matchResult = MatchResult.Fail;
                }
                if (!matchResult.Success)
                    return matchResult;
                else
                    bs = bs.Combine(matchResult);
                return bs;
            }
            return MatchResult.Fail;
        }
        /// <summary>
        /// Nests NewLine alternatives inside each Params sequence binding, and yields each combined
        /// result lazily.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var bs = currBs;
            if (compound is SclParams)
            {
                SclParams SclParams1 = (SclParams)compound;
                
                foreach (var r118 in ParamsPropMatcher.MultiMatch(0, SclParams1.Params, bs, ctxt))
                {
                    bs = r118;
                    IEnumerable<IMatchResult> r119;
                    if (SclParams1.NewLine.HasValue && NewLinePropMatcher.Specified)
                    {
                        // Starts from the bindings of the current Params alternative, so any
                        // NewLine bindings build on those.
                        r119 = NewLinePropMatcher.Matcher.MultiMatchAtom(SclParams1.NewLine.Value, bs, ctxt);
                    }
                    else if (!SclParams1.NewLine.HasValue && !NewLinePropMatcher.Specified)
                    {
                        r119 = MatchResult.SingleElementSequence(bs);
                    }
                    else {
                        // Ends the outer loop on a mismatch. As in the clause-group matcher, the
                        // condition is the same for every Params binding.
                        break; ;
                    }
                    foreach (var v120 in r119)
                    {
                        bs = v120;
                        yield return bs;
                    }
                }
            }
            yield break; ;
        }

        /// <summary>
        /// Output has the form "(SclParams _: ((@`_.Params` :" followed by the sequence pattern,
        /// ")&amp;(@`_.NewLine` :", the NewLine pattern and ")))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclParams _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Params` :");
            ParamsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.NewLine` :");
            NewLinePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
