/*
 * Matches OraModifyConstraintClause nodes on three properties in order: NameOrPrimaryOrUnique
 * through a choice matcher, State through a plain compound matcher, and the optional Cascade
 * through an option matcher. Match returns one result and stops at the first property that fails.
 * MultiMatchCompound enumerates every binding set that satisfies all three, threading each result
 * into the next property's matcher. GenerateMatchinePattern renders the same three clauses as
 * pattern text.
 */
#pragma warning disable 1591
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using SqlSeq = Zenletia.Common.AST.ISequence<Miberia.AnsiSql.AST.SqlClause>;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        // -----------------------------------------------------------------------

            public class OraModifyConstraintClauseMatcher : BaseTypeMatcher
            {

                /// <summary>
                /// The choice matcher carries the Kind it expects and a single Matcher, used for
                /// whichever alternative that Kind selects.
                /// </summary>
                private ChoiceMatcher NameOrPrimaryOrUniquePropMatcher;
                private IMatcher StatePropMatcher;
                /// <summary>
                /// The option matcher's Specified flag says whether the pattern expects Cascade to
                /// be present.
                /// </summary>
                private OptionMatcher CascadePropMatcher;

                public OraModifyConstraintClauseMatcher(ChoiceMatcher NameOrPrimaryOrUniquePropMatcher,
                IMatcher StatePropMatcher, OptionMatcher CascadePropMatcher)
                {
                    this.NameOrPrimaryOrUniquePropMatcher = NameOrPrimaryOrUniquePropMatcher;
                    this.StatePropMatcher = StatePropMatcher;
                    this.CascadePropMatcher = CascadePropMatcher;
                }

                /// <summary>
                /// Single-result matching with no incoming bindings: it starts from a successful
                /// empty result and combines each property's result into it.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult result;
                    if (compound is OraModifyConstraintClause)
                    {
                        var modifyConstraintClause = (OraModifyConstraintClause)compound;
                        result = new MatchResult(true);
                        IMatchResult tmp;
                        // The choice must agree on Kind before any value is looked at: a node of
                        // Kind 2 against a matcher of Kind 1 fails here without calling the
                        // sub-matcher.
                        if (modifyConstraintClause.NameOrPrimaryOrUnique.Kind == this.NameOrPrimaryOrUniquePropMatcher.Kind)
                        {
                            // Kind 1 reads Value1 and Kind 2 reads Value2, both through the same
                            // sub-matcher; any other Kind value fails.
                            switch((int)modifyConstraintClause.NameOrPrimaryOrUnique.Kind) {
                                case 1:
                                    tmp = this.NameOrPrimaryOrUniquePropMatcher.Matcher.MatchCompound(modifyConstraintClause.NameOrPrimaryOrUnique.Value1);
                                    break;
                                case 2:
                                    tmp = this.NameOrPrimaryOrUniquePropMatcher.Matcher.MatchCompound(modifyConstraintClause.NameOrPrimaryOrUnique.Value2);
                                    break;
                                default:
                                    tmp = MatchResult.Fail;
                                    break;
                            }
                        }
                        else
                        {
                            tmp = MatchResult.Fail;
                        }
                        // Returning the failed result directly skips State and Cascade once the
                        // choice has failed.
                        if (!tmp.Success)
                        {
                            return tmp;
                        }
                        result = result.Combine(tmp);
                        // State is matched as a compound and must succeed before Cascade is
                        // examined.
                        tmp = this.StatePropMatcher.MatchCompound(modifyConstraintClause.State);
                        if (!tmp.Success)
                        {
                            return tmp;
                        }
                        result = result.Combine(tmp);
                        // Cascade matches only when presence agrees. If it is present on both
                        // sides, the sub-matcher runs on the value as an atom; if it is absent on
                        // both sides, the step succeeds without bindings; a one-sided mismatch
                        // fails.
                        if (modifyConstraintClause.Cascade.HasValue && this.CascadePropMatcher.Specified)
                        {
                            tmp = this.CascadePropMatcher.Matcher.MatchAtom(modifyConstraintClause.Cascade.Value);
                        }
                        else if (!modifyConstraintClause.Cascade.HasValue && !this.CascadePropMatcher.Specified)
                        {
                            tmp = new MatchResult(true);
                        }
                        else
                        {
                            tmp = MatchResult.Fail;
                        }
                        if (!tmp.Success)
                        {
                            return tmp;
                        }
                        result = result.Combine(tmp);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    return result;
                }

                /// <summary>
                /// Backtracking form of Match: yields each binding set reachable by matching the
                /// choice, then State, then Cascade, with every step starting from the bindings of
                /// the step before. A node of another type or a Kind mismatch yields nothing.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var currentBindings = currBs;
                    if (compound is OraModifyConstraintClause)
                    {
                        var modifyConstraintClause = (OraModifyConstraintClause)compound;
                        if (modifyConstraintClause.NameOrPrimaryOrUnique.Kind == this.NameOrPrimaryOrUniquePropMatcher.Kind)
                        {
                            IEnumerable<IMatchResult> nameOrPrimaryOrUniqueIterator;
                            switch((int)modifyConstraintClause.NameOrPrimaryOrUnique.Kind) {
                                case 1:
                                    nameOrPrimaryOrUniqueIterator = this.NameOrPrimaryOrUniquePropMatcher.Matcher.MultiMatchCompound(modifyConstraintClause.NameOrPrimaryOrUnique.Value1, currentBindings, ctxt);
                                    break;
                                case 2:
                                    nameOrPrimaryOrUniqueIterator = this.NameOrPrimaryOrUniquePropMatcher.Matcher.MultiMatchCompound(modifyConstraintClause.NameOrPrimaryOrUnique.Value2, currentBindings, ctxt);
                                    break;
                                // An unrecognised Kind ends the whole enumeration before anything
                                // is yielded.
                                default:
                                    yield break;
                            }
                            foreach (var nameOrPrimaryOrUniqueBinding in nameOrPrimaryOrUniqueIterator)
                            {
                                IEnumerable<IMatchResult> cascadeIterator;
                                // Each choice binding resets currentBindings, so State starts from
                                // that alternative and not from bindings left by an earlier pass.
                                currentBindings = nameOrPrimaryOrUniqueBinding;
                                foreach (var stateBinding in this.StatePropMatcher.MultiMatchCompound(modifyConstraintClause.State, currentBindings, ctxt))
                                {
                                    currentBindings = stateBinding;
                                    // The Cascade test depends only on the node and the matcher,
                                    // never on the bindings. If it fails, it fails on the first
                                    // pass, and yield break then ends the entire sequence with
                                    // nothing yielded.
                                    if (modifyConstraintClause.Cascade.HasValue && this.CascadePropMatcher.Specified)
                                    {
                                        cascadeIterator = this.CascadePropMatcher.Matcher.MultiMatchAtom(modifyConstraintClause.Cascade.Value, currentBindings, ctxt);
                                    }
                                    else if (!modifyConstraintClause.Cascade.HasValue && !this.CascadePropMatcher.Specified)
                                    {
                                        // Absent on both sides contributes exactly one result: the
                                        // bindings reached so far, unchanged.
                                        cascadeIterator = MatchResult.SingleElementSequence(currentBindings);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (var cascadeBinding in cascadeIterator)
                                    {
                                        currentBindings = cascadeBinding;
                                        yield return currentBindings;
                                    }
                                }
                            }
                        }
                    }
                }


        

                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraModifyConstraintClause _");
                    builder.Append(": (");
                    builder.Append("(");
                    // Clauses are written in the same order Match checks them, joined by &, each
                    // preceded by its backquoted property path on _.
                    builder.Append("@`_.NameOrPrimaryOrUnique` :");this.NameOrPrimaryOrUniquePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.State` :");this.StatePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Cascade` :");this.CascadePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }

        // -----------------------------------------------------------------------

    }
}
