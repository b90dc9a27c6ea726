/*
 * Holds type-specific structural matchers for several Oracle SQL AST node kinds, each built around
 * sub-matchers for the node's properties. Match checks the runtime type of a compound, then tests
 * the properties in a fixed order with their sub-matchers, returning at the first failure and
 * otherwise folding the per-property results together with Combine. MultiMatchCompound does the
 * same lazily over every alternative result, passing the incoming result through nested loops so
 * each yielded result has gone through every property's sub-matcher in turn.
 * GenerateMatchinePattern writes a text form of the same pattern, with one parenthesised clause
 * per property joined by ampersands.
 */
using Zenletia.Common.Tools.Matching;

using System.Collections.Generic;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class 
            OraStartofDefinitionMatcher
            : BaseTypeMatcher
        {
            /// <summary>
            /// Single-result match: a non-OraStartofDefinition compound fails outright; otherwise
            /// SourceField and then Length are each matched as compounds, and the first failing
            /// property result is returned as is, so the caller sees that sub-matcher's own failure
            /// rather than the generic MatchResult.Fail.
            /// </summary>
            public override IMatchResult 
                Match(Zenletia.Common.AST.ICompound compound)
            {
                // The type test comes first so the cast below cannot throw; any other node type,
                // including null, falls through to MatchResult.Fail.
                if (compound is OraStartofDefinition )
                {
                    var target = ((OraStartofDefinition)compound);
                    // A successful empty result is the starting value for Combine, so a node whose
                    // properties all match returns the combination of every property's result.
                    IMatchResult result = new MatchResult(true);
                    var localResult = SourceFieldPropMatcher.MatchCompound(target.SourceField);
                    // Length is only tried when SourceField succeeded; reversing the order would
                    // change which failure is reported, not whether the match succeeds.
                    if(!localResult.Success) return localResult;
                    result = result.Combine(localResult);
                    localResult = LengthPropMatcher.MatchCompound(target.Length);
                    if(!localResult.Success) return localResult;
                    result = result.Combine(localResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Backtracking match: yields one result for each way SourceField and then Length can
            /// both match, starting from currBs. If the compound is not an OraStartofDefinition the
            /// sequence is empty, which callers read as no match. Example: two SourceField results
            /// and three Length results for each gives up to six yielded results.
            /// </summary>
            public override IEnumerable<IMatchResult> 
                MultiMatchCompound(
                    Zenletia.Common.AST.ICompound compound, 
                    IMatchResult currBs,
                    IMatchContext ctxt
                )
            {
                var result = currBs;
                // No else branch: the iterator simply ends, so a wrong node type yields nothing
                // instead of a failure result.
                if (compound is OraStartofDefinition )
                {
                    var target = ((OraStartofDefinition)compound);
                    // Each SourceField result becomes the starting point for the Length search, so
                    // Length matching sees whatever SourceField produced on that branch.
                    foreach(var result1 in SourceFieldPropMatcher.MultiMatchCompound(target.SourceField, result,ctxt))
                    {
                        result =result1;
                        // The inner call receives the current outer result as its argument, so
                        // each inner enumeration is tied to the SourceField alternative chosen on
                        // this pass.
                        foreach(var result2 in LengthPropMatcher.MultiMatchCompound(target.Length, result,ctxt))
                        {
                            result =result2;
                            yield return result;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the pattern as "(OraStartofDefinition _: ((@`_.SourceField`
            /// :A)&amp;(@`_.Length` :B)))", where A and B are the text the two sub-matchers append;
            /// the balance of parentheses depends on these appends staying paired.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                
                // The underscore names the matched node so the property clauses can refer to it as
                // _.SourceField and _.Length.
                builder.Append("OraStartofDefinition _");
                builder.Append(": (");
                builder.Append("("); 
                
                builder.Append("@`_.SourceField`");
                builder.Append(" :");
                SourceFieldPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The ampersand joins the property clauses, matching the all-properties-must-match
                // rule used by Match.
                builder.Append("&");
                
                builder.Append("("); 
                
                builder.Append("@`_.Length`");
                builder.Append(" :");
                LengthPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for OraCompatibleLatestOption nodes, whose single CompatibleLatest property is
        /// matched as an atom rather than a compound.
        /// </summary>
        public class 
            OraCompatibleLatestOptionMatcher
            : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher applied to CompatibleLatest; set once in the constructor and never
            /// replaced.
            /// </summary>
            private IMatcher
            CompatibleLatestPropMatcher
            ;
            public OraCompatibleLatestOptionMatcher(
                IMatcher CompatibleLatestPropMatcher)
            {
                this.CompatibleLatestPropMatcher = 
                    CompatibleLatestPropMatcher;
            }
            /// <summary>
            /// Succeeds only for an OraCompatibleLatestOption whose CompatibleLatest atom satisfies
            /// the sub-matcher; the result is the empty success combined with that atom's result.
            /// </summary>
            public override IMatchResult 
                Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is OraCompatibleLatestOption )
                {
                    var target = ((OraCompatibleLatestOption)compound);
                    IMatchResult result = new MatchResult(true);
                    // MatchAtom is used because CompatibleLatest is matched as an atom; a failure
                    // here is returned unchanged to the caller.
                    var localResult = CompatibleLatestPropMatcher.MatchAtom(target.CompatibleLatest);
                    if(!localResult.Success) return localResult;
                    result = result.Combine(localResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Yields one result for each way the CompatibleLatest atom matches from currBs; an
            /// empty sequence means the node type or the atom did not match.
            /// </summary>
            public override IEnumerable<IMatchResult> 
                MultiMatchCompound(
                    Zenletia.Common.AST.ICompound compound, 
                    IMatchResult currBs,
                    IMatchContext ctxt
                )
            {
                var result = currBs;
                if (compound is OraCompatibleLatestOption )
                {
                    var target = ((OraCompatibleLatestOption)compound);
                    // Each alternative from the atom matcher is yielded directly, so the count of
                    // results equals the count the sub-matcher produces.
                    foreach(var result1 in CompatibleLatestPropMatcher.MultiMatchAtom(target.CompatibleLatest, result,ctxt))
                    {
                        result =result1;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// Produces "(OraCompatibleLatestOption _: ((@`_.CompatibleLatest` :X)))", with X
            /// written by the sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                
                builder.Append("OraCompatibleLatestOption _");
                builder.Append(": (");
                builder.Append("("); 
                
                builder.Append("@`_.CompatibleLatest`");
                builder.Append(" :");
                CompatibleLatestPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for OraCompressionClause nodes, whose EnabledDisabled and CompressionOption
        /// properties are optional and are matched through OptionMatcher wrappers.
        /// </summary>
        public class 
            OraCompressionClauseMatcher
            : BaseTypeMatcher
        {
            /// <summary>
            /// OptionMatcher pairs a Specified flag with an inner Matcher; Specified says whether
            /// the pattern expects the property to be present.
            /// </summary>
            private OptionMatcher
            EnabledDisabledPropMatcher
            ;
            private OptionMatcher
            CompressionOptionPropMatcher
            ;
            /// <summary>
            /// Both option matchers are stored as given; Match and MultiMatchCompound read their
            /// Specified flag and Matcher on every call.
            /// </summary>
            public OraCompressionClauseMatcher(
                OptionMatcher EnabledDisabledPropMatcher,
                OptionMatcher CompressionOptionPropMatcher)
            {
                this.EnabledDisabledPropMatcher = 
                    EnabledDisabledPropMatcher;
                this.CompressionOptionPropMatcher = 
                    CompressionOptionPropMatcher;
            }
            /// <summary>
            /// Each optional property is matched under the same presence rule: value present and
            /// pattern specified runs the inner matcher, both absent is an automatic success, and
            /// any mismatch in presence fails.
            /// </summary>
            public override IMatchResult 
                Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is OraCompressionClause )
                {
                    var target = ((OraCompressionClause)compound);
                    IMatchResult result = new MatchResult(true);
                    // Example: EnabledDisabled is null and the pattern is not Specified gives a
                    // new success; EnabledDisabled is null but the pattern is Specified, or the
                    // value is set but the pattern is not Specified, gives MatchResult.Fail
                    // without calling the inner matcher.
                    var localResult = target.EnabledDisabled.HasValue && EnabledDisabledPropMatcher.Specified
    ? EnabledDisabledPropMatcher.Matcher.MatchAtom(target.EnabledDisabled.Value)
    : (!target.EnabledDisabled.HasValue && !EnabledDisabledPropMatcher.Specified
        ? new MatchResult(true)
        : MatchResult.Fail);
                    // Stops here when EnabledDisabled failed, so CompressionOption is not
                    // examined.
                    if(!localResult.Success) return localResult;
                    result = result.Combine(localResult);
                    // Same presence rule for CompressionOption; only a present value with a
                    // Specified pattern reaches MatchAtom.
                    localResult = target.CompressionOption.HasValue && CompressionOptionPropMatcher.Specified
    ? CompressionOptionPropMatcher.Matcher.MatchAtom(target.CompressionOption.Value)
    : (!target.CompressionOption.HasValue && !CompressionOptionPropMatcher.Specified
        ? new MatchResult(true)
        : MatchResult.Fail);
                    if(!localResult.Success) return localResult;
                    result = result.Combine(localResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Enumerates every combination of EnabledDisabled and CompressionOption results. An
            /// absent value with an unspecified pattern contributes exactly one pass-through
            /// result, and a presence mismatch contributes none, which ends that branch.
            /// </summary>
            public override IEnumerable<IMatchResult> 
                MultiMatchCompound(
                    Zenletia.Common.AST.ICompound compound, 
                    IMatchResult currBs,
                    IMatchContext ctxt
                )
            {
                var result = currBs;
                if (compound is OraCompressionClause )
                {
                    var target = ((OraCompressionClause)compound);
                    // The one-element sequence keeps the nesting working when the property is
                    // legitimately absent: the current result passes unchanged to the next
                    // property, while the empty array stops enumeration.
                    var results = target.EnabledDisabled.HasValue && EnabledDisabledPropMatcher.Specified
    ? EnabledDisabledPropMatcher.Matcher.MultiMatchAtom(target.EnabledDisabled.Value, result,ctxt)
    : !target.EnabledDisabled.HasValue && !EnabledDisabledPropMatcher.Specified
        ? MatchResult.SingleElementSequence(result)
        : new IMatchResult[]{};
                    // With a presence mismatch on EnabledDisabled this loop runs zero times and
                    // nothing is yielded.
                    foreach(var result1 in results)
                    {
                        result =result1;
                        // Built inside the loop so CompressionOption matching starts from the
                        // result of this EnabledDisabled alternative.
                        var results2 = target.CompressionOption.HasValue && CompressionOptionPropMatcher.Specified
        ? CompressionOptionPropMatcher.Matcher.MultiMatchAtom(target.CompressionOption.Value, result,ctxt)
        : !target.CompressionOption.HasValue && !CompressionOptionPropMatcher.Specified
            ? MatchResult.SingleElementSequence(result)
            : new IMatchResult[]{};
                        foreach(var result2 in results2)
                        {
                            result =result2;
                            yield return result;
                        }
                    }
                }
            }
            /// <summary>
            /// Appends "(OraCompressionClause _: ((@`_.EnabledDisabled`
            /// :A)&amp;(@`_.CompressionOption` :B)))"; the option matchers write their own text,
            /// including however they render an unspecified property.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                
                builder.Append("OraCompressionClause _");
                builder.Append(": (");
                builder.Append("("); 
                
                builder.Append("@`_.EnabledDisabled`");
                builder.Append(" :");
                EnabledDisabledPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                
                builder.Append("("); 
                
                builder.Append("@`_.CompressionOption`");
                builder.Append(" :");
                CompressionOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for OraDatapumpAccessParameter nodes, matching the DatapumpAccessParameter
        /// property as an atom.
        /// </summary>
        public class 
            OraDatapumpAccessParameterMatcher
            : BaseTypeMatcher
        {
            private IMatcher
            DatapumpAccessParameterPropMatcher
            ;
            public OraDatapumpAccessParameterMatcher(
                IMatcher DatapumpAccessParameterPropMatcher)
            {
                this.DatapumpAccessParameterPropMatcher = 
                    DatapumpAccessParameterPropMatcher;
            }
            /// <summary>
            /// Succeeds only for an OraDatapumpAccessParameter whose atom matches; a failing
            /// sub-result is returned as produced by the sub-matcher.
            /// </summary>
            public override IMatchResult 
                Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is OraDatapumpAccessParameter )
                {
                    var target = ((OraDatapumpAccessParameter)compound);
                    IMatchResult result = new MatchResult(true);
                    // The only property check, so the final result is the empty success combined
                    // with this one result.
                    var localResult = DatapumpAccessParameterPropMatcher.MatchAtom(target.DatapumpAccessParameter);
                    if(!localResult.Success) return localResult;
                    result = result.Combine(localResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Yields each alternative from matching the DatapumpAccessParameter atom against
            /// currBs; a wrong node type gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> 
                MultiMatchCompound(
                    Zenletia.Common.AST.ICompound compound, 
                    IMatchResult currBs,
                    IMatchContext ctxt
                )
            {
                var result = currBs;
                if (compound is OraDatapumpAccessParameter )
                {
                    var target = ((OraDatapumpAccessParameter)compound);
                    foreach(var result1 in DatapumpAccessParameterPropMatcher.MultiMatchAtom(target.DatapumpAccessParameter, result,ctxt))
                    {
                        result =result1;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// Writes "(OraDatapumpAccessParameter _: ((@`_.DatapumpAccessParameter` :X)))" with X
            /// from the sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                
                builder.Append("OraDatapumpAccessParameter _");
                builder.Append(": (");
                builder.Append("("); 
                
                builder.Append("@`_.DatapumpAccessParameter`");
                builder.Append(" :");
                DatapumpAccessParameterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for OraDatapumpClause nodes, whose TableName property is itself a compound node
        /// and is matched recursively.
        /// </summary>
        public class 
            OraDatapumpClauseMatcher
            : BaseTypeMatcher
        {
            private IMatcher
            TableNamePropMatcher
            ;
            public OraDatapumpClauseMatcher(
                IMatcher TableNamePropMatcher)
            {
                this.TableNamePropMatcher = 
                    TableNamePropMatcher;
            }
            public override IMatchResult 
                Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is OraDatapumpClause )
                {
                    var target = ((OraDatapumpClause)compound);
                    IMatchResult result = new MatchResult(true);
                    // MatchCompound delegates to the TableName sub-matcher, which can in turn
                    // descend into the table name's own properties.
                    var localResult = TableNamePropMatcher.MatchCompound(target.TableName);
                    if(!localResult.Success) return localResult;
                    result = result.Combine(localResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Yields each result the TableName sub-matcher finds from currBs; no results means the
            /// node type or the table name did not match.
            /// </summary>
            public override IEnumerable<IMatchResult> 
                MultiMatchCompound(
                    Zenletia.Common.AST.ICompound compound, 
                    IMatchResult currBs,
                    IMatchContext ctxt
                )
            {
                var result = currBs;
                if (compound is OraDatapumpClause )
                {
                    var target = ((OraDatapumpClause)compound);
                    foreach(var result1 in TableNamePropMatcher.MultiMatchCompound(target.TableName, result,ctxt))
                    {
                        result =result1;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// Writes "(OraDatapumpClause _: ((@`_.TableName` :X)))", where X is the nested pattern
            /// text of the TableName matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                
                builder.Append("OraDatapumpClause _");
                builder.Append(": (");
                builder.Append("("); 
                
                builder.Append("@`_.TableName`");
                builder.Append(" :");
                TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for OraDebugClause nodes, delegating the ParenthesizedExpr compound to one
        /// sub-matcher.
        /// </summary>
        public class 
            OraDebugClauseMatcher
            : BaseTypeMatcher
        {
            private IMatcher
            ParenthesizedExprPropMatcher
            ;
            public OraDebugClauseMatcher(
                IMatcher ParenthesizedExprPropMatcher)
            {
                this.ParenthesizedExprPropMatcher = 
                    ParenthesizedExprPropMatcher;
            }
            public override IMatchResult 
                Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is OraDebugClause )
                {
                    var target = ((OraDebugClause)compound);
                    IMatchResult result = new MatchResult(true);
                    // ParenthesizedExpr is a compound, so the sub-matcher receives it through
                    // MatchCompound; its failure result is returned unchanged.
                    var localResult = ParenthesizedExprPropMatcher.MatchCompound(target.ParenthesizedExpr);
                    if(!localResult.Success) return localResult;
                    result = result.Combine(localResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Passes currBs to the ParenthesizedExpr sub-matcher and yields every result it
            /// produces, or nothing for a non-OraDebugClause compound.
            /// </summary>
            public override IEnumerable<IMatchResult> 
                MultiMatchCompound(
                    Zenletia.Common.AST.ICompound compound, 
                    IMatchResult currBs,
                    IMatchContext ctxt
                )
            {
                var result = currBs;
                if (compound is OraDebugClause )
                {
                    var target = ((OraDebugClause)compound);
                    foreach(var result1 in ParenthesizedExprPropMatcher.MultiMatchCompound(target.ParenthesizedExpr, result,ctxt))
                    {
                        result =result1;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// Writes "(OraDebugClause _: ((@`_.ParenthesizedExpr` :X)))" with X from the
            /// sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                
                builder.Append("OraDebugClause _");
                builder.Append(": (");
                builder.Append("("); 
                
                builder.Append("@`_.ParenthesizedExpr`");
                builder.Append(" :");
                ParenthesizedExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for OraDelimitedBy nodes, whose Value property holds one of two alternatives
        /// chosen by a numeric Kind.
        /// </summary>
        public class 
            OraDelimitedByMatcher
            : BaseTypeMatcher
        {
            /// <summary>
            /// ChoiceMatcher carries the Kind the pattern expects and the Matcher used for that
            /// alternative.
            /// </summary>
            private ChoiceMatcher
            ValuePropMatcher
            ;
            public OraDelimitedByMatcher(
                ChoiceMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = 
                    ValuePropMatcher;
            }
            public override IMatchResult 
                Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is OraDelimitedBy )
                {
                    var target = ((OraDelimitedBy)compound);
                    IMatchResult result = new MatchResult(true);
                    // The pattern's Kind must equal the node's Kind; Kind 1 then matches Value1,
                    // Kind 2 matches Value2, and any other Kind, or a Kind mismatch, fails.
                    // Example: a node with Kind 2 against a pattern with Kind 1 fails without
                    // running the inner matcher.
                    var localResult = target.Value.Kind == ValuePropMatcher.Kind
    ? (target.Value.Kind == 1
        ? ValuePropMatcher.Matcher.MatchCompound(target.Value.Value1)
        : (target.Value.Kind == 2
            ? ValuePropMatcher.Matcher.MatchCompound(target.Value.Value2)
            : MatchResult.Fail))
    : MatchResult.Fail;
                    if(!localResult.Success) return localResult;
                    result = result.Combine(localResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Yields the alternatives from matching the selected Value branch; a Kind mismatch or
            /// a Kind other than 1 or 2 yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> 
                MultiMatchCompound(
                    Zenletia.Common.AST.ICompound compound, 
                    IMatchResult currBs,
                    IMatchContext ctxt
                )
            {
                var result = currBs;
                if (compound is OraDelimitedBy )
                {
                    var target = ((OraDelimitedBy)compound);
                    // Checking Kind before choosing a branch means the inner matcher is only ever
                    // given the alternative the pattern was built for.
                    if(target.Value.Kind == ValuePropMatcher.Kind)
                    {
                        // The empty array covers a Kind outside 1 and 2, so such nodes end the
                        // enumeration instead of throwing.
                        var results=target.Value.Kind == 1
            ? ValuePropMatcher.Matcher.MultiMatchCompound(target.Value.Value1, result,ctxt)
            : target.Value.Kind == 2
                ? ValuePropMatcher.Matcher.MultiMatchCompound(target.Value.Value2, result,ctxt)
                : new IMatchResult[]{};
                        foreach(var result1 in results)
                        {
                            result =result1;
                            yield return result;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(OraDelimitedBy _: ((@`_.Value` :X)))"; the choice matcher writes X,
            /// including whatever form it uses to show the expected Kind.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                
                builder.Append("OraDelimitedBy _");
                builder.Append(": (");
                builder.Append("("); 
                
                builder.Append("@`_.Value`");
                builder.Append(" :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for OraDetectedNewline nodes, whose optional Detected property follows the
        /// presence rule used by the other option matchers here.
        /// </summary>
        public class 
            OraDetectedNewlineMatcher
            : BaseTypeMatcher
        {
            /// <summary>
            /// Its Specified flag must agree with whether Detected has a value for the match to go
            /// on.
            /// </summary>
            private OptionMatcher
            DetectedPropMatcher
            ;
            public OraDetectedNewlineMatcher(
                OptionMatcher DetectedPropMatcher)
            {
                this.DetectedPropMatcher = 
                    DetectedPropMatcher;
            }
            public override IMatchResult 
                Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is OraDetectedNewline )
                {
                    var target = ((OraDetectedNewline)compound);
                    IMatchResult result = new MatchResult(true);
                    // Present and Specified runs the inner matcher on the value; absent and not
                    // Specified succeeds; a presence mismatch fails.
                    var localResult = target.Detected.HasValue && DetectedPropMatcher.Specified
    ? DetectedPropMatcher.Matcher.MatchAtom(target.Detected.Value)
    : (!target.Detected.HasValue && !DetectedPropMatcher.Specified
        ? new MatchResult(true)
        : MatchResult.Fail);
                    if(!localResult.Success) return localResult;
                    result = result.Combine(localResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> 
                MultiMatchCompound(
                    Zenletia.Common.AST.ICompound compound, 
                    IMatchResult currBs,
                    IMatchContext ctxt
                )
            {
                var result = currBs;
                if (compound is OraDetectedNewline )
                {
                    var target = ((OraDetectedNewline)compound);
                    // When Detected is absent and unspecified, the one-element sequence yields
                    // currBs unchanged, so the node matches exactly once without adding anything.
                    var results = target.Detected.HasValue && DetectedPropMatcher.Specified
    ? DetectedPropMatcher.Matcher.MultiMatchAtom(target.Detected.Value, result,ctxt)
    : !target.Detected.HasValue && !DetectedPropMatcher.Specified
        ? MatchResult.SingleElementSequence(result)
        : new IMatchResult[]{};
                    foreach(var result1 in results)
                    {
                        result =result1;
                        yield return result;
                    }
                }
            }
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                
                builder.Append("OraDetectedNewline _");
                builder.Append(": (");
                builder.Append("("); 
                
                builder.Append("@`_.Detected`");
                builder.Append(" :");
                DetectedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for OraEnclosedBy nodes: a required String atom followed by optional And and
        /// String2 properties, checked in that order.
        /// </summary>
        public class 
            OraEnclosedByMatcher
            : BaseTypeMatcher
        {
            private IMatcher
            StringPropMatcher
            ;
            /// <summary>
            /// Option matcher for the And property; its Specified flag must agree with whether And
            /// has a value.
            /// </summary>
            private OptionMatcher
            AndPropMatcher
            ;
            /// <summary>
            /// Option matcher for String2, applied after And under the same presence rule.
            /// </summary>
            private OptionMatcher
            String2PropMatcher
            ;
            public OraEnclosedByMatcher(
                IMatcher StringPropMatcher,
                OptionMatcher AndPropMatcher,
                OptionMatcher String2PropMatcher)
            {
                this.StringPropMatcher = 
                    StringPropMatcher;
                this.AndPropMatcher = 
                    AndPropMatcher;
                this.String2PropMatcher = 
                    String2PropMatcher;
            }
            public override IMatchResult 
                Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is OraEnclosedBy )
                {
                    var target = ((OraEnclosedBy)compound);
                    IMatchResult result = new MatchResult(true);
                    // The required String atom is checked first; a failure ends the match before
                    // either optional property is examined.
                    var localResult = StringPropMatcher.MatchAtom(target.String);
                    if(!localResult.Success) return localResult;
                    result = result.Combine(localResult);
                    // Presence rule for And: both present runs the inner matcher, both absent
                    // succeeds, otherwise fails.
                    localResult = target.And.HasValue && AndPropMatcher.Specified
    ? AndPropMatcher.Matcher.MatchAtom(target.And.Value)
    : (!target.And.HasValue && !AndPropMatcher.Specified
        ? new MatchResult(true)
        : MatchResult.Fail);
                    if(!localResult.Success) return localResult;
                    result = result.Combine(localResult);
                    // The same rule for String2, judged independently of And, so a pattern can
                    // expect String2 with or without And.
                    localResult = target.String2.HasValue && String2PropMatcher.Specified
    ? String2PropMatcher.Matcher.MatchAtom(target.String2.Value)
    : (!target.String2.HasValue && !String2PropMatcher.Specified
        ? new MatchResult(true)
        : MatchResult.Fail);
                    if(!localResult.Success) return localResult;
                    result = result.Combine(localResult);
                    return result;
                }
                return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> 
                MultiMatchCompound(
                    Zenletia.Common.AST.ICompound compound, 
                    IMatchResult currBs,
                    IMatchContext ctxt
                )
            {
                var result = currBs;
                if (compound is OraEnclosedBy )
                {
                    var target = ((OraEnclosedBy)compound);
                    // Three levels of nesting give every combination of String, And and String2
                    // results, each level starting from the result of the one above.
                    foreach(var result1 in StringPropMatcher.MultiMatchAtom(target.String, result,ctxt))
                    {
                        result =result1;
                        // A presence mismatch on And produces the empty array, so this String
                        // alternative yields nothing further.
                        var results = target.And.HasValue && AndPropMatcher.Specified
        ? AndPropMatcher.Matcher.MultiMatchAtom(target.And.Value, result,ctxt)
        : !target.And.HasValue && !AndPropMatcher.Specified
            ? MatchResult.SingleElementSequence(result)
            : new IMatchResult[]{};
                        foreach(var result2 in results)
                        {
                            result =result2;
                            // String2's sequence starts from the And result of this pass; when
                            // both are absent and unspecified it just forwards that result.
                            var results2 = target.String2.HasValue && String2PropMatcher.Specified
            ? String2PropMatcher.Matcher.MultiMatchAtom(target.String2.Value, result,ctxt)
            : !target.String2.HasValue && !String2PropMatcher.Specified
                ? MatchResult.SingleElementSequence(result)
                : new IMatchResult[]{};
                            foreach(var result3 in results2)
                            {
                                result =result3;
                                yield return result;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(OraEnclosedBy _: ((@`_.String` :A)&amp;(@`_.And` :B)&amp;(@`_.String2`
            /// :C)))" with A, B and C from the three sub-matchers.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                
                builder.Append("OraEnclosedBy _");
                builder.Append(": (");
                builder.Append("("); 
                
                builder.Append("@`_.String`");
                builder.Append(" :");
                StringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Two ampersands separate three property clauses; adding a property means adding
                // another separator and clause here.
                builder.Append("&");
                
                builder.Append("("); 
                
                builder.Append("@`_.And`");
                builder.Append(" :");
                AndPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                
                builder.Append("("); 
                
                builder.Append("@`_.String2`");
                builder.Append(" :");
                String2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class 
            OraEncryptionClauseMatcher
            : BaseTypeMatcher
        {
            /// <summary>
            /// Option matcher for the EnabledDisabled property of OraEncryptionClause nodes,
            /// supplied through the constructor.
            /// </summary>
            private OptionMatcher
            EnabledDisabledPropMatcher
            ;
            /// <summary>
            /// Stores the given option matcher; the matching methods of this partial class read its
            /// Specified flag and Matcher.
            /// </summary>
            public OraEncryptionClauseMatcher(
                OptionMatcher EnabledDisabledPropMatcher)
            {
                this.EnabledDisabledPropMatcher = 
                    EnabledDisabledPropMatcher;
            }
        }
    }
}
