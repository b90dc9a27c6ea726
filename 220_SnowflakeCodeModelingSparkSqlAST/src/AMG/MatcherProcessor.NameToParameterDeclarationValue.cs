/*
 * Structural matchers for four Spark SQL syntax node types, each checking that a node is of one
 * type and then running one sub-matcher per property against that node's values. Match gives a
 * single pass/fail answer: it stops at the first failing property and hands that failing result
 * back, otherwise it combines all property results into one. MultiMatchCompound produces every
 * possible binding lazily. It feeds each result from one property's matcher into the next
 * property's matcher as the starting bindings, so the output is a depth-first product of all
 * property matches. GenerateMatchinePattern writes a textual form of the same pattern by nesting
 * the sub-matchers' own pattern text inside a header naming the node type.
 */
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST ;

namespace Snowflake.CodeModeling.Spark.Sql.AST.AMG
{
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.Tools.Matching ;

    using Miberia.AnsiSql.AST ;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        // SparkMaskClauseMatcher.MultiMatchCompound is in MatcherProcessor.DeleteStatementToMaskClause.cs (with the rest of that matcher); a second copy here was removed (CS0111).

        public class SparkNameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the Ident value. It is applied as an atom (MatchAtom/MultiMatchAtom),
            /// not as a compound, unlike the property matchers of the other node types here.
            /// </summary>
            private IMatcher IdentPropMatcher;
            public SparkNameMatcher(IMatcher IdentPropMatcher)
            {
                this.IdentPropMatcher = IdentPropMatcher;
            }

            /// <summary>
            /// Any compound that is not a SparkName fails at once, before the Ident matcher is
            /// consulted.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SparkName node)
                {
                    SparkName f = node;

                    var mr = new MatchResult(true) as IMatchResult;

                    // The failing result from the Ident matcher is returned as is, not replaced by
                    // MatchResult.Fail, so whatever that result carries reaches the caller.
                    IMatchResult propResult = this.IdentPropMatcher.MatchAtom(f.Ident);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    // Folds the Ident result into the initial successful result, so the returned
                    // value carries whatever the property match produced.
                    mr = mr.Combine(propResult);
                    return mr;
                }
                else
                {
                    return MatchResult.Fail ;
                }

            }

            /// <summary>
            /// Yields one result for each way the Ident matcher can match, each built on currBs. A
            /// non-SparkName compound gives an empty sequence rather than a failure value.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;

                if (compound is SparkName node)
                {
                    SparkName f = node;

                    // The enumeration is lazy: the Ident matcher only advances as far as the
                    // caller pulls results.
                    foreach (var child in this.IdentPropMatcher.MultiMatchAtom(f.Ident, bs, ctxt))
                    {
                        bs = child;
                        yield return bs;
                    }

                }
                else
                {
                    yield break;
                }

            }

            /// <summary>
            /// Example: if the Ident matcher writes X, the builder receives "(SparkName _:
            /// ((@`_.Ident` :X)))". The three closing parentheses balance the opening ones written
            /// before the sub-pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Ident` :");
                this.IdentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for SPARK OPTIMIZE nodes with a required TableName and two optional properties,
        /// WhereClause and ZOrder.
        /// </summary>
        public class SparkOptimizeMatcher : BaseTypeMatcher
        {
            private IMatcher TableNamePropMatcher;
            /// <summary>
            /// For each optional property, Specified decides whether the node must have a value. A
            /// value that is present is matched only if Specified is true, and an absent value
            /// matches only if Specified is false.
            /// </summary>
            private OptionMatcher WhereClausePropMatcher;
            private OptionMatcher ZOrderPropMatcher;
            public SparkOptimizeMatcher(IMatcher TableNamePropMatcher, OptionMatcher WhereClausePropMatcher, OptionMatcher ZOrderPropMatcher)
            {
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.WhereClausePropMatcher = WhereClausePropMatcher;
                this.ZOrderPropMatcher = ZOrderPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SparkOptimize node)
                {
                    SparkOptimize f = node;

                    var mr = new MatchResult(true) as IMatchResult;

                    // TableName is required, so it is matched directly with no HasValue check. Its
                    // failure ends the match before either optional property is looked at.
                    IMatchResult propResult = this.TableNamePropMatcher.MatchCompound(f.TableName);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    mr = mr.Combine(propResult);
                    // The optional check has three cases. If the value is present and expected,
                    // the inner matcher decides. If it is absent and not expected, the check
                    // succeeds. Any mismatch fails: for example, a WHERE clause is present but
                    // Specified is false, or Specified is true and no WHERE clause exists.
                    if (f.WhereClause.HasValue && this.WhereClausePropMatcher.Specified)
                    {
                        propResult = this.WhereClausePropMatcher.Matcher.MatchCompound(f.WhereClause.Value);
                    }

                    else if (!f.WhereClause.HasValue && !this.WhereClausePropMatcher.Specified)
                    {
                        propResult = new MatchResult(true) ;
                    }

                    else
                    {
                        propResult = MatchResult.Fail ;
                    }

                    // The three-way check above always assigns propResult, so this test covers all
                    // three outcomes.
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    mr = mr.Combine(propResult);
                    // ZOrder follows the same present/expected rule as WhereClause, and it is
                    // checked only after TableName and WhereClause have both succeeded.
                    if (f.ZOrder.HasValue && this.ZOrderPropMatcher.Specified)
                    {
                        propResult = this.ZOrderPropMatcher.Matcher.MatchCompound(f.ZOrder.Value);
                    }

                    else if (!f.ZOrder.HasValue && !this.ZOrderPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true) ;
                    }

                    else
                    {
                        propResult = MatchResult.Fail ;
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    mr = mr.Combine(propResult);
                    return mr;
                }
                else
                {
                    return MatchResult.Fail ;
                }

            }

            /// <summary>
            /// Nests one loop per property in the order TableName, WhereClause, ZOrder. Each inner
            /// loop starts from the bindings produced by the outer one, so a result is yielded only
            /// when all three properties agree on one binding set.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;

                if (compound is SparkOptimize node)
                {
                    SparkOptimize f = node;

                    // Each TableName binding starts its own pass through the optional properties.
                    // bs is overwritten at every level before it is used, so an earlier pass's
                    // bindings don't leak into the next.
                    foreach (var child in this.TableNamePropMatcher.MultiMatchCompound(f.TableName, bs, ctxt))
                    {
                        bs = child;

                        // The optional-property test runs inside the TableName loop, so on a
                        // mismatch the TableName matcher has already produced its first result
                        // before enumeration ends.
                        var maybPropBsULengthRangeVar100_16_283_341 = f.WhereClause;
                        if ( maybPropBsULengthRangeVar100_16_283_341.HasValue
                            && this.WhereClausePropMatcher.Specified)
                        {

                            // Present and expected WhereClause: each of its matches is extended by
                            // the ZOrder step below.
                            foreach (var child2 in this.WhereClausePropMatcher.Matcher.MultiMatchCompound(f.WhereClause.Value, bs, ctxt))
                            {
                                bs = child2;

                                // ZOrder's presence and Specified flag are the same on every
                                // iteration. If they disagree, the yield break ends the whole
                                // sequence on the first pass, and no results are lost.
                                var maybPropBsULengthRangeVar102_20_414_466 = f.ZOrder;
                                if ( maybPropBsULengthRangeVar102_20_414_466.HasValue
                                    && this.ZOrderPropMatcher.Specified)
                                {

                                    foreach (var child3 in this.ZOrderPropMatcher.Matcher.MultiMatchCompound(f.ZOrder.Value, bs, ctxt))
                                    {
                                        bs = child3;
                                        yield return bs;
                                    }

                                }

                                else
                                {
                                    // Absent and unspecified ZOrder adds no new binding, so the
                                    // current WhereClause binding is yielded unchanged.
                                    var maybPropBsUMatchPropsVar102_20_560_608 = f.ZOrder;
                                    if ( !maybPropBsUMatchPropsVar102_20_560_608.HasValue
                                        && !this.ZOrderPropMatcher.Specified)
                                    {
                                        yield return bs;
                                    }

                                    else
                                    {
                                        yield break;
                                    }

                                }

                            }

                        }

                        else
                        {
                            // WhereClause was not both present and expected. Enumeration continues
                            // only in the absent-and-unspecified case; the other mismatch ends the
                            // whole sequence.
                            var maybPropBsUMatchPropsVar100_16_701_749 = f.WhereClause;
                            if ( !maybPropBsUMatchPropsVar100_16_701_749.HasValue
                                && !this.WhereClausePropMatcher.Specified)
                            {

                                // This repeats the ZOrder handling from the WHERE branch, but here
                                // it builds on the TableName binding directly.
                                var maybPropBsULengthRangeVar104_20_841_893 = f.ZOrder;
                                if ( maybPropBsULengthRangeVar104_20_841_893.HasValue
                                    && this.ZOrderPropMatcher.Specified)
                                {

                                    foreach (var child2 in this.ZOrderPropMatcher.Matcher.MultiMatchCompound(f.ZOrder.Value, bs, ctxt))
                                    {
                                        bs = child2;
                                        yield return bs;
                                    }

                                }

                                else
                                {
                                    var maybPropBsUMatchPropsVar104_20_1004_1052 = f.ZOrder;
                                    if ( !maybPropBsUMatchPropsVar104_20_1004_1052.HasValue
                                        && !this.ZOrderPropMatcher.Specified)
                                    {
                                        yield return bs;
                                    }

                                    else
                                    {
                                        yield break;
                                    }

                                }

                            }

                            else
                            {
                                // A WhereClause that disagrees with its Specified flag makes the
                                // node unmatchable, so nothing is yielded for it.
                                yield break;
                            }

                        }

                    }

                }
                else
                {
                    // A node of the wrong type yields an empty sequence.
                    yield break;
                }

            }

            /// <summary>
            /// Writes the node header, then one parenthesised group per property joined by "&amp;".
            /// The optional matchers write their own text, whatever it says about presence.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkOptimize _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                this.TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The "&" separators mean all three property groups must hold at once, in line
                // with the nested loops of MultiMatchCompound.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WhereClause` :");
                this.WhereClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ZOrder` :");
                this.ZOrderPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for SparkOptions nodes, which have a single required Args property.
        /// </summary>
        public class SparkOptionsMatcher : BaseTypeMatcher
        {
            private IMatcher ArgsPropMatcher;
            public SparkOptionsMatcher(IMatcher ArgsPropMatcher)
            {
                this.ArgsPropMatcher = ArgsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SparkOptions node)
                {
                    SparkOptions f = node;

                    var mr = new MatchResult(true) as IMatchResult;

                    // Args is matched as a compound. Its failing result is passed up unchanged, in
                    // the same way as the other required properties in this file.
                    IMatchResult propResult = this.ArgsPropMatcher.MatchCompound(f.Args);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    mr = mr.Combine(propResult);
                    return mr;
                }
                else
                {
                    return MatchResult.Fail ;
                }

            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;

                if (compound is SparkOptions node)
                {
                    SparkOptions f = node;

                    // Each Args match is yielded directly, because no further property follows it.
                    foreach (var child in this.ArgsPropMatcher.MultiMatchCompound(f.Args, bs, ctxt))
                    {
                        bs = child;
                        yield return bs;
                    }

                }
                else
                {
                    yield break;
                }

            }

            /// <summary>
            /// Example: if the Args matcher writes Y, the output is "(SparkOptions _: ((@`_.Args`
            /// :Y)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkOptions _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Args` :");
                this.ArgsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class SparkParameterDeclarationValueMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Three of the four properties are optional and use the Specified rule. ColumnType is
            /// the only required one.
            /// </summary>
            private OptionMatcher ParameterModePropMatcher;
            private OptionMatcher NamePropMatcher;
            private IMatcher ColumnTypePropMatcher;
            private OptionMatcher DefaultClausePropMatcher;
            public SparkParameterDeclarationValueMatcher(OptionMatcher ParameterModePropMatcher, OptionMatcher NamePropMatcher, IMatcher ColumnTypePropMatcher, OptionMatcher DefaultClausePropMatcher)
            {
                this.ParameterModePropMatcher = ParameterModePropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.ColumnTypePropMatcher = ColumnTypePropMatcher;
                this.DefaultClausePropMatcher = DefaultClausePropMatcher;
            }

            /// <summary>
            /// Checks the properties in the order ParameterMode, Name, ColumnType, DefaultClause,
            /// and returns the first failure found.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SparkParameterDeclarationValue node)
                {
                    SparkParameterDeclarationValue f = node;

                    var mr = new MatchResult(true) as IMatchResult;

                    // The null start value is always replaced by one of the branches below before
                    // Success is read.
                    IMatchResult propResult = null ;
                    // ParameterMode is read into a local for the presence test. The inner matcher
                    // still gets f.ParameterMode.Value, read from the property again.
                    var maybPropMatchOptionVar0_16_252_305 = f.ParameterMode;
                    if (maybPropMatchOptionVar0_16_252_305.HasValue
                        && this.ParameterModePropMatcher.Specified)
                    {
                        propResult = this.ParameterModePropMatcher.Matcher.MatchCompound(f.ParameterMode.Value);
                    }

                    else
                    {
                        // Falls back here when the value is not both present and expected. Only
                        // absent-and-unspecified succeeds; for example, a mode that is present
                        // when Specified is false fails.
                        var maybPropMatchOptionVar1_16_418_447 = f.ParameterMode;
                        if ( !maybPropMatchOptionVar1_16_418_447.HasValue
                            && !this.ParameterModePropMatcher.Specified)
                        {
                            propResult = new MatchResult(true) ;
                        }

                        else
                        {
                            propResult = MatchResult.Fail ;
                        }
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    mr = mr.Combine(propResult);
                    // Name is read through the SqlParameterDeclaration type rather than through
                    // f's own type, both for the presence test and for the value passed on.
                    if (((SqlParameterDeclaration)f).Name.HasValue && this.NamePropMatcher.Specified)
                    {
                        propResult = this.NamePropMatcher.Matcher.MatchCompound(((SqlParameterDeclaration)f).Name.Value);
                    }

                    else if (!((SqlParameterDeclaration)f).Name.HasValue && !this.NamePropMatcher.Specified)
                    {
                        propResult = new MatchResult(true) ;
                    }

                    else
                    {
                        propResult = MatchResult.Fail ;
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    mr = mr.Combine(propResult);
                    // ColumnType is required and matched without a presence test, so a parameter
                    // is never matched on its optional parts alone.
                    propResult = this.ColumnTypePropMatcher.MatchCompound(f.ColumnType);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    mr = mr.Combine(propResult);
                    // DefaultClause is the last optional property. A default that is present when
                    // the pattern is unspecified fails the whole match at this point.
                    if (f.DefaultClause.HasValue && this.DefaultClausePropMatcher.Specified)
                    {
                        propResult = this.DefaultClausePropMatcher.Matcher.MatchCompound(f.DefaultClause.Value);
                    }

                    else if (!f.DefaultClause.HasValue && !this.DefaultClausePropMatcher.Specified)
                    {
                        propResult = new MatchResult(true) ;
                    }

                    else
                    {
                        propResult = MatchResult.Fail ;
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    mr = mr.Combine(propResult);
                    return mr;
                }
                else
                {
                    return MatchResult.Fail ;
                }

            }

            /// <summary>
            /// Unlike the SparkOptimize version, each optional check picks a result sequence before
            /// its loop. This keeps the nesting depth fixed at four loops, one per property.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;

                if (compound is SparkParameterDeclarationValue node)
                {
                    SparkParameterDeclarationValue f = node;

                    // modeResults holds either the inner matcher's lazy results or a sequence
                    // built from the current bindings.
                    IEnumerable<IMatchResult> modeResults;
                    var parameterMode = f.ParameterMode;
                    if (parameterMode.HasValue
                        && this.ParameterModePropMatcher.Specified)
                    {
                        modeResults = this.ParameterModePropMatcher.Matcher.MultiMatchCompound(parameterMode.Value, bs, ctxt);
                    }

                    else if (!parameterMode.HasValue
                        && !this.ParameterModePropMatcher.Specified)
                    {
                        // Absent and unspecified ParameterMode adds no constraint. The current
                        // bindings are wrapped as the sequence the Name step iterates over.
                        modeResults = MatchResult.SingleElementSequence(bs);
                    }

                    else
                    {
                        // A ParameterMode mismatch ends the sequence before any later property is
                        // tried, so nothing is yielded.
                        yield break;
                    }

                    // Each ParameterMode result becomes the starting bindings for the Name step.
                    foreach (var child in modeResults)
                    {
                        bs = child;

                        IEnumerable<IMatchResult> nameResults;
                        // Name is read once per mode result through the SqlParameterDeclaration
                        // type. It never changes between iterations, so the outcome of the check
                        // repeats each time.
                        var name = ((SqlParameterDeclaration)f).Name;
                        if (name.HasValue
                            && this.NamePropMatcher.Specified)
                        {
                            nameResults = this.NamePropMatcher.Matcher.MultiMatchCompound(name.Value, bs, ctxt);
                        }

                        else if (!name.HasValue
                            && !this.NamePropMatcher.Specified)
                        {
                            nameResults = MatchResult.SingleElementSequence(bs);
                        }

                        else
                        {
                            // Because Name's presence and Specified flag are the same on every
                            // iteration, stopping here on the first pass drops no results.
                            yield break;
                        }

                        foreach (var child2 in nameResults)
                        {
                            bs = child2;

                            // The required ColumnType matcher extends each Name binding, and every
                            // one of its results goes on to the DefaultClause step.
                            foreach (var child3 in this.ColumnTypePropMatcher.MultiMatchCompound(f.ColumnType, bs, ctxt))
                            {
                                bs = child3;

                                IEnumerable<IMatchResult> defaultResults;
                                if (f.DefaultClause.HasValue
                                    && this.DefaultClausePropMatcher.Specified)
                                {
                                    defaultResults = this.DefaultClausePropMatcher.Matcher.MultiMatchCompound(f.DefaultClause.Value, bs, ctxt);
                                }

                                else if (!f.DefaultClause.HasValue
                                    && !this.DefaultClausePropMatcher.Specified)
                                {
                                    defaultResults = MatchResult.SingleElementSequence(bs);
                                }

                                else
                                {
                                    // As with Name, a DefaultClause mismatch is the same on every
                                    // pass, so ending the whole sequence loses no results.
                                    yield break;
                                }

                                // Only results that have passed all four property steps reach the
                                // caller.
                                foreach (var child4 in defaultResults)
                                {
                                    bs = child4;
                                    yield return bs;
                                }

                            }

                        }

                    }

                }
                else
                {
                    // A non-SparkParameterDeclarationValue compound produces no results.
                    yield break;
                }

            }
        }
    }
}
