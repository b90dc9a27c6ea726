/*
 * Matches SQL column-constraint and column-definition AST nodes against structural patterns; each
 * matcher class first checks the node's runtime type and then runs one child matcher per node
 * property in a fixed order. Match gives a single answer: it returns the first failing child
 * result, or else a success result that has folded in every child's result through Combine.
 * MultiMatchCompound lazily enumerates every combination the child matchers produce, passing the
 * result so far (currBs) from one property's matcher into the next. An optional property
 * (NameDefinition, and ColumnType in the column definition) matches only when the node and the
 * pattern agree on whether it is present. GenerateMatchinePattern writes a textual form of the
 * pattern by recursing into the child matchers in the same property order.
 */
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdCompressColumnConstraintMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Returns MatchResult.Fail for any node that is not a TdCompressColumnConstraint.
            /// Otherwise it starts from a success result and folds in the NameDefinition result and
            /// then the CompressPhrase result, returning the first failing child result itself
            /// rather than Fail.
            /// </summary>
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult local;
                if ((compound is TdCompressColumnConstraint))
                {
                    TdCompressColumnConstraint node = ((TdCompressColumnConstraint)(compound));
                    local = new MatchResult(true);
                    IMatchResult matchResult;
                    // The optional name is checked by presence on both sides. If the name is
                    // present and the pattern specifies one, the inner matcher decides. If neither
                    // has one, the step succeeds with no child check. If exactly one side has it,
                    // the step fails. For example, a named constraint checked against a pattern
                    // that leaves NameDefinition unspecified lands in the Fail branch.
                    if ((node.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified))
                    {
                        matchResult = NameDefinitionPropMatcher.Matcher.MatchCompound(node.NameDefinition.Value);
                    }
                    else
                    {
                        if ((!node.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified))
                        {
                            matchResult = new MatchResult(true);
                        }
                        else
                        {
                            matchResult = MatchResult.Fail;
                        }
                    }
                    // A failing name check returns here, before CompressPhrase is examined, so the
                    // phrase matcher never runs for a node whose name already mismatched.
                    if ((!matchResult.Success))
                    {
                        return matchResult;
                    }
                    // Only successful results are combined into local, so a node whose children
                    // all succeed returns the initial success merged with both child results.
                    local = local.Combine(matchResult);
                    matchResult = CompressPhrasePropMatcher.MatchCompound(node.CompressPhrase);
                    if ((!matchResult.Success))
                    {
                        return matchResult;
                    }
                    local = local.Combine(matchResult);
                }
                else
                {
                    // A node of any other type fails outright, even if it exposes properties with
                    // the same names.
                    local = MatchResult.Fail;
                }
                return local;
            }
            
            /// <summary>
            /// This is an iterator, so nothing runs until the caller enumerates it. Each name
            /// result becomes the starting currBs for the CompressPhrase matcher, and each phrase
            /// result reached that way is yielded. For a node of another type the sequence is empty
            /// rather than containing a failure.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if ((compound is TdCompressColumnConstraint))
                {
                    TdCompressColumnConstraint node = ((TdCompressColumnConstraint)(compound));
                    IEnumerable<IMatchResult> matchResults;
                    if ((node.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified))
                    {
                        matchResults = NameDefinitionPropMatcher.Matcher.MultiMatchCompound(node.NameDefinition.Value, currBs, ctxt);
                    }
                    else
                    {
                        // Exactly one of node name and pattern name exists here, so no match is
                        // possible and the sequence ends empty.
                        if ((node.NameDefinition.HasValue || NameDefinitionPropMatcher.Specified))
                        {
                            yield break;
                        }
                        // Neither side has a name, so the name contributes nothing and the
                        // incoming currBs is passed on unchanged as the only starting point.
                        matchResults = MatchResult.SingleElementSequence(currBs);
                    }
                    foreach (IMatchResult x in matchResults)
                    {
                        // Reassigning currBs makes this name match the context for the phrase
                        // matcher. With two name matches and three phrase matches for each, up to
                        // six results are yielded, each built on the name match that led to it.
                        currBs = x;
                        foreach (IMatchResult y in CompressPhrasePropMatcher.MultiMatchCompound(node.CompressPhrase, currBs, ctxt))
                        {
                            currBs = y;
                            yield return currBs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes the pattern as nested parentheses: the node type with the placeholder _, then
            /// each property as @`_.Property` : followed by its child matcher's text, with the
            /// properties joined by &amp;. With child texts A and B the output is
            /// (TdCompressColumnConstraint _: ((@`_.NameDefinition` :A)&amp;(@`_.CompressPhrase`
            /// :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCompressColumnConstraint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NameDefinition` :");
                NameDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CompressPhrase` :");
                CompressPhrasePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // This closes the property group opened by ": (", and the next line closes the
                // outer group opened before the type name. Both are needed to keep the text
                // balanced.
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a compress-using constraint node on three properties: the optional name, then
        /// CompressUsing, then DecompressUsing. The three methods below check them in this same
        /// order.
        /// </summary>
        public class TdCompressUsingColumnConstraintMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Wraps the name matcher with a Specified flag, so a pattern can also require that the
            /// node has no name.
            /// </summary>
            private OptionMatcher NameDefinitionPropMatcher;
            private IMatcher CompressUsingPropMatcher;
            private IMatcher DecompressUsingPropMatcher;
            
            /// <summary>
            /// All three arguments must be non-null. They are stored without checks, and a null one
            /// is only reached when matching gets to the property it covers.
            /// </summary>
            public TdCompressUsingColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher CompressUsingPropMatcher, IMatcher DecompressUsingPropMatcher)
            {
                this.NameDefinitionPropMatcher = NameDefinitionPropMatcher;
                this.CompressUsingPropMatcher = CompressUsingPropMatcher;
                this.DecompressUsingPropMatcher = DecompressUsingPropMatcher;
            }
            
            /// <summary>
            /// Uses the same short-circuit scheme as the single-phrase matcher, extended to two
            /// required properties. A failure at the name, CompressUsing or DecompressUsing step
            /// returns that step's result and skips the later steps.
            /// </summary>
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult local;
                if ((compound is TdCompressUsingColumnConstraint))
                {
                    TdCompressUsingColumnConstraint node = ((TdCompressUsingColumnConstraint)(compound));
                    local = new MatchResult(true);
                    IMatchResult matchResult;
                    if ((node.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified))
                    {
                        matchResult = NameDefinitionPropMatcher.Matcher.MatchCompound(node.NameDefinition.Value);
                    }
                    else
                    {
                        if ((!node.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified))
                        {
                            matchResult = new MatchResult(true);
                        }
                        else
                        {
                            matchResult = MatchResult.Fail;
                        }
                    }
                    if ((!matchResult.Success))
                    {
                        return matchResult;
                    }
                    local = local.Combine(matchResult);
                    // CompressUsing and DecompressUsing are required properties, so they go
                    // straight to their matchers with no presence check.
                    matchResult = CompressUsingPropMatcher.MatchCompound(node.CompressUsing);
                    if ((!matchResult.Success))
                    {
                        return matchResult;
                    }
                    local = local.Combine(matchResult);
                    matchResult = DecompressUsingPropMatcher.MatchCompound(node.DecompressUsing);
                    if ((!matchResult.Success))
                    {
                        return matchResult;
                    }
                    local = local.Combine(matchResult);
                }
                else
                {
                    local = MatchResult.Fail;
                }
                return local;
            }
            
            /// <summary>
            /// Three nested loops form a chained product: each name result feeds the CompressUsing
            /// matcher, and each of its results feeds the DecompressUsing matcher. With 1, 2 and 2
            /// results per level, up to four matches are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if ((compound is TdCompressUsingColumnConstraint))
                {
                    TdCompressUsingColumnConstraint node = ((TdCompressUsingColumnConstraint)(compound));
                    IEnumerable<IMatchResult> matchResults;
                    if ((node.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified))
                    {
                        matchResults = NameDefinitionPropMatcher.Matcher.MultiMatchCompound(node.NameDefinition.Value, currBs, ctxt);
                    }
                    else
                    {
                        // A name present on only one side ends the sequence before either
                        // using-property matcher is called.
                        if ((node.NameDefinition.HasValue || NameDefinitionPropMatcher.Specified))
                        {
                            yield break;
                        }
                        matchResults = MatchResult.SingleElementSequence(currBs);
                    }
                    foreach (IMatchResult x in matchResults)
                    {
                        currBs = x;
                        foreach (IMatchResult y in CompressUsingPropMatcher.MultiMatchCompound(node.CompressUsing, currBs, ctxt))
                        {
                            currBs = y;
                            // Each DecompressUsing enumeration starts from the current
                            // CompressUsing result y, so results that grow from different y values
                            // are never mixed.
                            foreach (IMatchResult z in DecompressUsingPropMatcher.MultiMatchCompound(node.DecompressUsing, currBs, ctxt))
                            {
                                currBs = z;
                                yield return currBs;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Uses the same layout as the single-phrase pattern with a third &amp; term. For child
            /// texts A, B and C it gives (TdCompressUsingColumnConstraint _: ((@`_.NameDefinition`
            /// :A)&amp;(@`_.CompressUsing` :B)&amp;(@`_.DecompressUsing` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCompressUsingColumnConstraint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NameDefinition` :");
                NameDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CompressUsing` :");
                CompressUsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DecompressUsing` :");
                DecompressUsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Has the same structure as TdCompressUsingColumnConstraintMatcher, but DecompressUsing is
        /// checked before CompressUsing in Match, in MultiMatchCompound and in the pattern text.
        /// </summary>
        public class TdDecompressUsingColumnConstraintMatcher : BaseTypeMatcher
        {
            private OptionMatcher NameDefinitionPropMatcher;
            private IMatcher DecompressUsingPropMatcher;
            private IMatcher CompressUsingPropMatcher;
            
            /// <summary>
            /// The argument order differs from the compress-using matcher: the decompress matcher
            /// comes second and the compress matcher third. Passing them in that other matcher's
            /// order would check each property against the wrong child pattern.
            /// </summary>
            public TdDecompressUsingColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher DecompressUsingPropMatcher, IMatcher CompressUsingPropMatcher)
            {
                this.NameDefinitionPropMatcher = NameDefinitionPropMatcher;
                this.DecompressUsingPropMatcher = DecompressUsingPropMatcher;
                this.CompressUsingPropMatcher = CompressUsingPropMatcher;
            }
            
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult local;
                if ((compound is TdDecompressUsingColumnConstraint))
                {
                    TdDecompressUsingColumnConstraint node = ((TdDecompressUsingColumnConstraint)(compound));
                    local = new MatchResult(true);
                    IMatchResult matchResult;
                    if ((node.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified))
                    {
                        matchResult = NameDefinitionPropMatcher.Matcher.MatchCompound(node.NameDefinition.Value);
                    }
                    else
                    {
                        // Both node and pattern lack a name, so the name step is an unconditional
                        // success and matching moves on to the two using properties.
                        if ((!node.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified))
                        {
                            matchResult = new MatchResult(true);
                        }
                        else
                        {
                            matchResult = MatchResult.Fail;
                        }
                    }
                    if ((!matchResult.Success))
                    {
                        return matchResult;
                    }
                    local = local.Combine(matchResult);
                    // DecompressUsing comes first here, so when both using properties would fail,
                    // the failure returned is the DecompressUsing result.
                    matchResult = DecompressUsingPropMatcher.MatchCompound(node.DecompressUsing);
                    if ((!matchResult.Success))
                    {
                        return matchResult;
                    }
                    local = local.Combine(matchResult);
                    matchResult = CompressUsingPropMatcher.MatchCompound(node.CompressUsing);
                    if ((!matchResult.Success))
                    {
                        return matchResult;
                    }
                    local = local.Combine(matchResult);
                }
                else
                {
                    local = MatchResult.Fail;
                }
                return local;
            }
            
            /// <summary>
            /// Yields nothing for other node types or for a name presence mismatch. Otherwise it
            /// yields one result per chain of name match, DecompressUsing match and CompressUsing
            /// match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if ((compound is TdDecompressUsingColumnConstraint))
                {
                    TdDecompressUsingColumnConstraint node = ((TdDecompressUsingColumnConstraint)(compound));
                    IEnumerable<IMatchResult> matchResults;
                    if ((node.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified))
                    {
                        matchResults = NameDefinitionPropMatcher.Matcher.MultiMatchCompound(node.NameDefinition.Value, currBs, ctxt);
                    }
                    else
                    {
                        if ((node.NameDefinition.HasValue || NameDefinitionPropMatcher.Specified))
                        {
                            yield break;
                        }
                        matchResults = MatchResult.SingleElementSequence(currBs);
                    }
                    foreach (IMatchResult x in matchResults)
                    {
                        currBs = x;
                        // The nesting order decides the order of yielded results. Every
                        // CompressUsing match for the first DecompressUsing match comes out before
                        // any for the second.
                        foreach (IMatchResult y in DecompressUsingPropMatcher.MultiMatchCompound(node.DecompressUsing, currBs, ctxt))
                        {
                            currBs = y;
                            foreach (IMatchResult z in CompressUsingPropMatcher.MultiMatchCompound(node.CompressUsing, currBs, ctxt))
                            {
                                currBs = z;
                                yield return currBs;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Property terms appear in matching order, so the text reads
            /// (TdDecompressUsingColumnConstraint _: ((@`_.NameDefinition`
            /// :A)&amp;(@`_.DecompressUsing` :B)&amp;(@`_.CompressUsing` :C))) for child texts A, B
            /// and C.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDecompressUsingColumnConstraint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NameDefinition` :");
                NameDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DecompressUsing` :");
                DecompressUsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CompressUsing` :");
                CompressUsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a not-case-specific column constraint on its optional name and its required
        /// NotCaseSpecificPhrase. The name follows the same presence rule as in the other
        /// constraint matchers here.
        /// </summary>
        public class TdNotCaseSpecificColumnConstraintMatcher : BaseTypeMatcher
        {
            private OptionMatcher NameDefinitionPropMatcher;
            private IMatcher NotCaseSpecificPhrasePropMatcher;
            
            public TdNotCaseSpecificColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher NotCaseSpecificPhrasePropMatcher)
            {
                this.NameDefinitionPropMatcher = NameDefinitionPropMatcher;
                this.NotCaseSpecificPhrasePropMatcher = NotCaseSpecificPhrasePropMatcher;
            }
            
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult local;
                if ((compound is TdNotCaseSpecificColumnConstraint))
                {
                    TdNotCaseSpecificColumnConstraint node = ((TdNotCaseSpecificColumnConstraint)(compound));
                    local = new MatchResult(true);
                    IMatchResult matchResult;
                    // Present name with a specified pattern delegates to the inner matcher. Both
                    // absent succeeds. Any other combination fails before the phrase is looked at.
                    if ((node.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified))
                    {
                        matchResult = NameDefinitionPropMatcher.Matcher.MatchCompound(node.NameDefinition.Value);
                    }
                    else
                    {
                        if ((!node.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified))
                        {
                            matchResult = new MatchResult(true);
                        }
                        else
                        {
                            matchResult = MatchResult.Fail;
                        }
                    }
                    if ((!matchResult.Success))
                    {
                        return matchResult;
                    }
                    local = local.Combine(matchResult);
                    // This is reached only when the name check passed, so the phrase result alone
                    // decides the rest of the match.
                    matchResult = NotCaseSpecificPhrasePropMatcher.MatchCompound(node.NotCaseSpecificPhrase);
                    if ((!matchResult.Success))
                    {
                        return matchResult;
                    }
                    local = local.Combine(matchResult);
                }
                else
                {
                    local = MatchResult.Fail;
                }
                return local;
            }
            
            /// <summary>
            /// Yields one result per pair of name match and phrase match. If the phrase matcher
            /// yields nothing for a given name match, that name match contributes no result at all.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if ((compound is TdNotCaseSpecificColumnConstraint))
                {
                    TdNotCaseSpecificColumnConstraint node = ((TdNotCaseSpecificColumnConstraint)(compound));
                    IEnumerable<IMatchResult> matchResults;
                    if ((node.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified))
                    {
                        matchResults = NameDefinitionPropMatcher.Matcher.MultiMatchCompound(node.NameDefinition.Value, currBs, ctxt);
                    }
                    else
                    {
                        // Either side alone having a name means the node cannot match, so the
                        // sequence ends empty.
                        if ((node.NameDefinition.HasValue || NameDefinitionPropMatcher.Specified))
                        {
                            yield break;
                        }
                        matchResults = MatchResult.SingleElementSequence(currBs);
                    }
                    foreach (IMatchResult x in matchResults)
                    {
                        currBs = x;
                        foreach (IMatchResult y in NotCaseSpecificPhrasePropMatcher.MultiMatchCompound(node.NotCaseSpecificPhrase, currBs, ctxt))
                        {
                            currBs = y;
                            yield return currBs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// For child texts A and B this writes (TdNotCaseSpecificColumnConstraint _:
            /// ((@`_.NameDefinition` :A)&amp;(@`_.NotCaseSpecificPhrase` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdNotCaseSpecificColumnConstraint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NameDefinition` :");
                NameDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NotCaseSpecificPhrase` :");
                NotCaseSpecificPhrasePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a temporal column constraint on its optional name and its required
        /// TemporalConstraint, in that order, using the same presence rule for the name.
        /// </summary>
        public class TdTemporalColumnConstraintMatcher : BaseTypeMatcher
        {
            private OptionMatcher NameDefinitionPropMatcher;
            private IMatcher TemporalConstraintPropMatcher;
            
            public TdTemporalColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher TemporalConstraintPropMatcher)
            {
                this.NameDefinitionPropMatcher = NameDefinitionPropMatcher;
                this.TemporalConstraintPropMatcher = TemporalConstraintPropMatcher;
            }
            
            /// <summary>
            /// Returns Fail for other node types, the first failing child result when a check
            /// fails, or the success seed combined with the name and TemporalConstraint results.
            /// </summary>
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult local;
                if ((compound is TdTemporalColumnConstraint))
                {
                    TdTemporalColumnConstraint node = ((TdTemporalColumnConstraint)(compound));
                    local = new MatchResult(true);
                    IMatchResult matchResult;
                    if ((node.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified))
                    {
                        matchResult = NameDefinitionPropMatcher.Matcher.MatchCompound(node.NameDefinition.Value);
                    }
                    else
                    {
                        if ((!node.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified))
                        {
                            matchResult = new MatchResult(true);
                        }
                        else
                        {
                            matchResult = MatchResult.Fail;
                        }
                    }
                    if ((!matchResult.Success))
                    {
                        return matchResult;
                    }
                    local = local.Combine(matchResult);
                    // TemporalConstraint is required, so it is matched directly with no HasValue
                    // check.
                    matchResult = TemporalConstraintPropMatcher.MatchCompound(node.TemporalConstraint);
                    if ((!matchResult.Success))
                    {
                        return matchResult;
                    }
                    local = local.Combine(matchResult);
                }
                else
                {
                    local = MatchResult.Fail;
                }
                return local;
            }
            
            /// <summary>
            /// Chains the name results into the TemporalConstraint matcher and yields each combined
            /// result. A node of another type produces an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if ((compound is TdTemporalColumnConstraint))
                {
                    TdTemporalColumnConstraint node = ((TdTemporalColumnConstraint)(compound));
                    IEnumerable<IMatchResult> matchResults;
                    if ((node.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified))
                    {
                        matchResults = NameDefinitionPropMatcher.Matcher.MultiMatchCompound(node.NameDefinition.Value, currBs, ctxt);
                    }
                    else
                    {
                        if ((node.NameDefinition.HasValue || NameDefinitionPropMatcher.Specified))
                        {
                            yield break;
                        }
                        // Neither side has a name, so the only starting point for the
                        // TemporalConstraint matcher is the caller's currBs.
                        matchResults = MatchResult.SingleElementSequence(currBs);
                    }
                    foreach (IMatchResult x in matchResults)
                    {
                        currBs = x;
                        foreach (IMatchResult y in TemporalConstraintPropMatcher.MultiMatchCompound(node.TemporalConstraint, currBs, ctxt))
                        {
                            currBs = y;
                            yield return currBs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// For child texts A and B this writes (TdTemporalColumnConstraint _:
            /// ((@`_.NameDefinition` :A)&amp;(@`_.TemporalConstraint` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdTemporalColumnConstraint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NameDefinition` :");
                NameDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TemporalConstraint` :");
                TemporalConstraintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class TdColumnDefinitionMatcher : BaseTypeMatcher
        {
            private IMatcher ColumnNamePropMatcher;
            /// <summary>
            /// Both option-list matchers share the element type ISqlColumnDefinitionOption, but
            /// they are checked against different lists of the node: PosColumnOptions and
            /// ColumnOptions.
            /// </summary>
            private ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> PosColumnOptionsPropMatcher;
            /// <summary>
            /// Wrapped as an option, so ColumnType follows the same presence rule as
            /// NameDefinition: a column with a type matches only a pattern that specifies one.
            /// </summary>
            private OptionMatcher ColumnTypePropMatcher;
            private ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> ColumnOptionsPropMatcher;
            
            public TdColumnDefinitionMatcher(IMatcher ColumnNamePropMatcher, ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> PosColumnOptionsPropMatcher, OptionMatcher ColumnTypePropMatcher, ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> ColumnOptionsPropMatcher)
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.PosColumnOptionsPropMatcher = PosColumnOptionsPropMatcher;
                this.ColumnTypePropMatcher = ColumnTypePropMatcher;
                this.ColumnOptionsPropMatcher = ColumnOptionsPropMatcher;
            }
            
            /// <summary>
            /// Checks ColumnName, the PosColumnOptions list, the optional ColumnType and the
            /// ColumnOptions list, in that order, and returns the first failing step's result. The
            /// two lists go through sequence matchers, while name and type go through single-node
            /// matchers.
            /// </summary>
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult local;
                if ((compound is TdColumnDefinition))
                {
                    TdColumnDefinition node = ((TdColumnDefinition)(compound));
                    local = new MatchResult(true);
                    IMatchResult matchResult;
                    // ColumnName is required and checked first, so a name mismatch skips the list
                    // and type checks entirely.
                    matchResult = ColumnNamePropMatcher.MatchCompound(node.ColumnName);
                    if ((!matchResult.Success))
                    {
                        return matchResult;
                    }
                    local = local.Combine(matchResult);
                    // The sequence matcher is called with start position 0 and the node's whole
                    // PosColumnOptions list. Its result is treated like any other child result.
                    matchResult = PosColumnOptionsPropMatcher.Match(0, node.PosColumnOptions);
                    if ((!matchResult.Success))
                    {
                        return matchResult;
                    }
                    local = local.Combine(matchResult);
                    // A column without a type matches only a pattern that leaves ColumnType
                    // unspecified. For example, a typed column checked against such a pattern gets
                    // Fail here.
                    if ((node.ColumnType.HasValue && ColumnTypePropMatcher.Specified))
                    {
                        matchResult = ColumnTypePropMatcher.Matcher.MatchCompound(node.ColumnType.Value);
                    }
                    else
                    {
                        if ((!node.ColumnType.HasValue && !ColumnTypePropMatcher.Specified))
                        {
                            matchResult = new MatchResult(true);
                        }
                        else
                        {
                            matchResult = MatchResult.Fail;
                        }
                    }
                    if ((!matchResult.Success))
                    {
                        return matchResult;
                    }
                    local = local.Combine(matchResult);
                    // ColumnOptions is matched last, also from position 0, and only after the type
                    // check has succeeded.
                    matchResult = ColumnOptionsPropMatcher.Match(0, node.ColumnOptions);
                    if ((!matchResult.Success))
                    {
                        return matchResult;
                    }
                    local = local.Combine(matchResult);
                }
                else
                {
                    // A node that is not a TdColumnDefinition fails without any property being
                    // examined.
                    local = MatchResult.Fail;
                }
                return local;
            }
        }
    }
}
