/*
 * Matches Oracle SQL syntax tree nodes against patterns; each nested class targets one node type
 * and holds sub-matchers for that node's properties. Match tests a single node: it checks the
 * runtime type, then tries each property in a fixed order, returns the first failing sub-result
 * unchanged and otherwise folds every sub-result into one through Combine. MultiMatchCompound
 * enumerates every way the properties can match, threading the running result from one property's
 * matcher into the next through nested loops. GenerateMatchinePattern writes the same properties,
 * in the same order, out as pattern text, so the three methods of a class stay aligned property
 * for property.
 */
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor: BaseMatcherProcessor
    {
        public partial class OraMoveTablePartitionClauseMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Checks PartitionName, then Options, then the optional Online value, and stops at the
            /// first failure; a node of any other type fails outright.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // This is a type test, not a cast: any other node type, and null, takes the else
                // branch and gets MatchResult.Fail.
                if ((compound is Miberia.Ora.Sql.Ast.OraMoveTablePartitionClause))
                {
                    Miberia.Ora.Sql.Ast.OraMoveTablePartitionClause cum = ((Miberia.Ora.Sql.Ast.OraMoveTablePartitionClause)(compound));
                    // Starts from a plain success so Combine can fold each property's result into
                    // it; when every property matches, the returned value holds all of them
                    // combined.
                    Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult tempResult;
            // A failing sub-result is returned as it is rather than replaced by MatchResult.Fail,
            // so the caller sees exactly what the property matcher reported.
            tempResult = PartitionNamePropMatcher.MatchCompound(cum.PartitionName);
                    if ((tempResult.Success == false))
                    {
                        return tempResult;
                    }
                    // Combine folds this property's result into the running one; later properties
                    // are skipped as soon as one of them fails.
                    result = result.Combine(tempResult);
                    // Options is a list, so it goes through the sequence matcher, which receives
                    // the whole list in one call.
                    tempResult = OptionsPropMatcher.Match(0, cum.Options);
                    if ((tempResult.Success == false))
                    {
                        return tempResult;
                    }
                    result = result.Combine(tempResult);
                    // Presence rule for an optional value: a present Online value is compared only
                    // when the option matcher is Specified, and both absent counts as a match.
                    // Example: Online has a value but Specified is false, or Online is null but
                    // Specified is true, and the node fails at once.
                    if (((cum.Online.HasValue == true) 
                                && (OnlinePropMatcher.Specified == true)))
                    {
            tempResult = OnlinePropMatcher.Matcher.MatchAtom(cum.Online.Value);
                    }
                    else
                    {
                        if (((cum.Online.HasValue == false) 
                                    && (OnlinePropMatcher.Specified == false)))
                        {
                            // With both sides absent there is nothing to compare, so a plain
                            // success lets the shared Success check and Combine below run
                            // unchanged.
                            tempResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            // A presence mismatch fails with the shared Fail value rather than a
                            // sub-result, since no sub-matcher was called.
                            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((tempResult.Success == false))
                    {
                        return tempResult;
                    }
                    result = result.Combine(tempResult);
                    return result;
                }
                else
                {
                    // A wrong node type fails with the shared Fail value, not with a sub-matcher's
                    // result.
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Lazily yields every combined result under which the node matches, starting from
            /// currBs; an empty sequence means no match, including when the node has the wrong
            /// type.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // newBs carries the running result down the nesting: each level overwrites it with
                // the current alternative from the level above before passing it to the next
                // property's matcher.
                Zenletia.Common.Tools.Matching.IMatchResult newBs = currBs;
                if ((compound is Miberia.Ora.Sql.Ast.OraMoveTablePartitionClause))
                {
                    Miberia.Ora.Sql.Ast.OraMoveTablePartitionClause cum = ((Miberia.Ora.Sql.Ast.OraMoveTablePartitionClause)(compound));
                    // The nested loops form a cross product: if PartitionName yields 2 results and
                    // Options yields 3 for each of them, up to 6 candidates reach the Online step.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult t0 in PartitionNamePropMatcher.MultiMatchCompound(cum.PartitionName, newBs, ctxt))
                    {
                        newBs = t0;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult t1 in OptionsPropMatcher.MultiMatch(0, cum.Options, newBs, ctxt))
                        {
                            newBs = t1;
                            // The same presence rule as in Match picks the Online branch; it
                            // depends only on the node and the matcher, not on newBs, so it comes
                            // out the same for every combination.
                            if (((cum.Online.HasValue == true) 
                                        && (OnlinePropMatcher.Specified == true)))
                            {
                                foreach (Zenletia.Common.Tools.Matching.IMatchResult t2 in OnlinePropMatcher.Matcher.MultiMatchAtom(cum.Online.Value, newBs, ctxt))
                                {
                                    // Each Online result is a complete candidate and is yielded at
                                    // once; a consumer that stops early leaves the outer loops
                                    // unfinished.
                                    newBs = t2;
                                    yield return newBs;
                                }
                            }
                            else if (((cum.Online.HasValue == false) 
                                        && (OnlinePropMatcher.Specified == false))) {
                                // SingleElementSequence wraps newBs as a one-item sequence, so the
                                // absent case yields exactly one result with the same loop shape
                                // as the present case.
                                foreach(Zenletia.Common.Tools.Matching.IMatchResult t2 in Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(newBs))
                                {
                                    newBs = t2;
                                    yield return newBs;
                                }
                            }
                            else
                            {
                                // yield break ends the whole enumeration, not only this
                                // combination; nothing is lost, because the presence mismatch
                                // would recur for every remaining combination.
                                yield break;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes (OraMoveTablePartitionClause _: ((@`_.PartitionName` :P)&amp;(@`_.Options`
            /// :O)&amp;(@`_.Online` :L))), where P, O and L are whatever the property matchers
            /// append; the parts are joined with &amp; in the order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraMoveTablePartitionClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartitionName` :");
                this.PartitionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Online` :");
                this.OnlinePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers end the property group opened by ": (" and the outer group
                // opened first; dropping either one leaves the pattern unbalanced.
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OraNestedTableOrLobStorageOrVarrayColPropMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Matches the Item property, which holds one of two alternatives tagged by Kind; the
            /// choice matcher fixes which Kind it accepts and supplies the matcher for that
            /// alternative.
            /// </summary>
            Zenletia.Common.Tools.Matching.ChoiceMatcher ItemPropMatcher;
            /// <summary>
            /// Keeps a reference to the given choice matcher; every method of this class reads it.
            /// </summary>
            public OraNestedTableOrLobStorageOrVarrayColPropMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher ItemPropMatcher)
            {
                this.ItemPropMatcher = ItemPropMatcher;
            }
            /// <summary>
            /// Succeeds only when Item's Kind equals the choice matcher's Kind and that
            /// alternative's value matches; any other node type fails.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is Miberia.Ora.Sql.Ast.OraNestedTableOrLobStorageOrVarrayColProp))
                {
                    Miberia.Ora.Sql.Ast.OraNestedTableOrLobStorageOrVarrayColProp cum = ((Miberia.Ora.Sql.Ast.OraNestedTableOrLobStorageOrVarrayColProp)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult tempResult;
                    // Kind is compared before any value is read, so a node holding alternative 2
                    // never reaches a matcher set up for alternative 1.
                    if ((cum.Item.Kind == ItemPropMatcher.Kind))
                    {
                        // Kind 1 reads Value1 and Kind 2 reads Value2; both go to the same
                        // ItemPropMatcher.Matcher, which already belongs to the accepted Kind.
                        if ((cum.Item.Kind == 1))
                        {
            tempResult = ItemPropMatcher.Matcher.MatchCompound(cum.Item.Value1);
                        }
                        else
                        {
                            if ((cum.Item.Kind == 2))
                            {
                tempResult = ItemPropMatcher.Matcher.MatchCompound(cum.Item.Value2);
                            }
                            else
                            {
                                // A Kind other than 1 or 2 fails here even when it equals the
                                // choice matcher's Kind, so tempResult is assigned on every path
                                // that reaches the check below.
                                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                            }
                        }
                    }
                    else
                    {
                        return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // Only a successful alternative result is combined; a failure is passed back
                    // exactly as the alternative's matcher reported it.
                    if ((tempResult.Success == false))
                    {
                        return tempResult;
                    }
                    result = result.Combine(tempResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Applies the same Kind checks as Match but yields every result the alternative's
            /// matcher produces from currBs; a Kind mismatch, an unknown Kind or a wrong node type
            /// yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult newBs = currBs;
                if ((compound is Miberia.Ora.Sql.Ast.OraNestedTableOrLobStorageOrVarrayColProp))
                {
                    Miberia.Ora.Sql.Ast.OraNestedTableOrLobStorageOrVarrayColProp cum = ((Miberia.Ora.Sql.Ast.OraNestedTableOrLobStorageOrVarrayColProp)(compound));
                    if ((cum.Item.Kind == ItemPropMatcher.Kind))
                    {
                        if ((cum.Item.Kind == 1))
                        {
                // Each result from the alternative's matcher is yielded as it arrives, one for
                // each way the alternative matches.
                foreach (var t0 in ItemPropMatcher.Matcher.MultiMatchCompound(cum.Item.Value1, newBs, ctxt))
                            {
                                newBs = t0;
                                yield return newBs;
                            }
                        }
                        else
                        {
                            if ((cum.Item.Kind == 2))
                            {
                  foreach (var t1 in ItemPropMatcher.Matcher.MultiMatchCompound(cum.Item.Value2, newBs, ctxt))
                                {
                                    newBs = t1;
                                    yield return newBs;
                                }
                            }
                            else
                            {
                                // With no alternative to enumerate, the iterator ends empty, the
                                // counterpart of Fail in Match.
                                yield break;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Produces (OraNestedTableOrLobStorageOrVarrayColProp _: ((@`_.Item` :C))), where C is
            /// the choice matcher's own text.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraNestedTableOrLobStorageOrVarrayColProp _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Item` :");
                this.ItemPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OraOutofLineConstraintSequenceMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Lpar and Rpar are optional values on the node, so each has an option matcher whose
            /// Specified flag decides whether a value must be present.
            /// </summary>
            Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher;
            /// <summary>
            /// Matches the Constraints list through a sequence matcher over out-of-line constraint
            /// nodes.
            /// </summary>
            Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Ora.Sql.Ast.OraColumnOutOfLineConstraint> ConstraintsPropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher;
            /// <summary>
            /// Takes the three property matchers in the node's property order, the order in which
            /// every method here walks them.
            /// </summary>
            public OraOutofLineConstraintSequenceMatcher(Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Ora.Sql.Ast.OraColumnOutOfLineConstraint> ConstraintsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.ConstraintsPropMatcher = ConstraintsPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }
            /// <summary>
            /// Checks Lpar, Constraints and Rpar in that order and returns the first failing
            /// result. For example, a node with Lpar present and Rpar absent matches only when
            /// LparPropMatcher is Specified and RparPropMatcher is not.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is Miberia.Ora.Sql.Ast.OraOutofLineConstraintSequence))
                {
                    Miberia.Ora.Sql.Ast.OraOutofLineConstraintSequence cum = ((Miberia.Ora.Sql.Ast.OraOutofLineConstraintSequence)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult tempResult;
                    // This is the presence rule used for every optional value here: both present
                    // means compare, both absent means success, and anything else fails.
                    if (((cum.Lpar.HasValue == true) 
                                && (LparPropMatcher.Specified == true)))
                    {
            tempResult = LparPropMatcher.Matcher.MatchAtom(cum.Lpar.Value);
                    }
                    else
                    {
                        if (((cum.Lpar.HasValue == false) 
                                    && (LparPropMatcher.Specified == false)))
                        {
                            tempResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((tempResult.Success == false))
                    {
                        return tempResult;
                    }
                    result = result.Combine(tempResult);
                    // Constraints is checked only after Lpar succeeds, so a parenthesis mismatch
                    // never runs the sequence matcher.
                    tempResult = ConstraintsPropMatcher.Match(0, cum.Constraints);
                    if ((tempResult.Success == false))
                    {
                        return tempResult;
                    }
                    result = result.Combine(tempResult);
                    // Rpar is handled exactly like Lpar; an Rpar mismatch discards the results
                    // already combined for Lpar and Constraints.
                    if (((cum.Rpar.HasValue == true) 
                                && (RparPropMatcher.Specified == true)))
                    {
            tempResult = RparPropMatcher.Matcher.MatchAtom(cum.Rpar.Value);
                    }
                    else
                    {
                        if (((cum.Rpar.HasValue == false) 
                                    && (RparPropMatcher.Specified == false)))
                        {
                            tempResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((tempResult.Success == false))
                    {
                        return tempResult;
                    }
                    result = result.Combine(tempResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields every combined result for Lpar, Constraints and Rpar, starting from currBs.
            /// The Lpar presence rule splits the body into two branches whose inner loops are
            /// identical, so any change to the Constraints or Rpar step has to be made in both.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult newBs = currBs;
                if ((compound is Miberia.Ora.Sql.Ast.OraOutofLineConstraintSequence))
                {
                    Miberia.Ora.Sql.Ast.OraOutofLineConstraintSequence cum = ((Miberia.Ora.Sql.Ast.OraOutofLineConstraintSequence)(compound));
                    if (((cum.Lpar.HasValue == true) 
                                && (LparPropMatcher.Specified == true)))
                    {
                        // A present, specified Lpar may match in several ways, and every one of
                        // them is carried into the Constraints step.
                        foreach (var t0 in LparPropMatcher.Matcher.MultiMatchAtom(cum.Lpar.Value, newBs, ctxt))
                        {
                            newBs = t0;
                            // The sequence matcher may yield more than one result for the same
                            // list; each one is then tried against Rpar.
                            foreach (var t1 in ConstraintsPropMatcher.MultiMatch(0, cum.Constraints, newBs, ctxt))
                            {
                                newBs = t1;
                                if (((cum.Rpar.HasValue == true) 
                                            && (RparPropMatcher.Specified == true)))
                                {
                                    foreach (var t2 in RparPropMatcher.Matcher.MultiMatchAtom(cum.Rpar.Value, newBs, ctxt)) {
                                        newBs = t2;
                                        yield return newBs;
                                    }
                                }
                                else if (((cum.Rpar.HasValue == false) && (RparPropMatcher.Specified == false)))
                                {
                                    foreach(var t2 in Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(newBs))
                                    {
                                        newBs = t2;
                                        yield return newBs;
                                    }
                                }
                                else
                                {
                                    // Ends the iterator as a whole; the Rpar mismatch does not
                                    // depend on the current combination, so every later one would
                                    // fail the same way.
                                    yield break;
                                }
                            }
                        }
                    }
                    else if (((cum.Lpar.HasValue == false) && (LparPropMatcher.Specified == false)))
                    {
                        // With Lpar absent on both sides, newBs passes through unchanged as a
                        // single-element sequence, which keeps the same nesting depth as the other
                        // branch.
                        foreach (var t0 in Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(newBs))
                        {
                            newBs = t0;
                            foreach (var t1 in ConstraintsPropMatcher.MultiMatch(0, cum.Constraints, newBs, ctxt))
                            {
                                newBs = t1;
                                if (((cum.Rpar.HasValue == true) 
                                            && (RparPropMatcher.Specified == true)))
                                {
                                    foreach (var t2 in RparPropMatcher.Matcher.MultiMatchAtom(cum.Rpar.Value, newBs, ctxt)) {
                                        newBs = t2;
                                        yield return newBs;
                                    }
                                }
                                else if (((cum.Rpar.HasValue == false) && (RparPropMatcher.Specified == false)))
                                {
                                    foreach(var t2 in Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(newBs))
                                    {
                                        newBs = t2;
                                        yield return newBs;
                                    }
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
                        // On an Lpar presence mismatch nothing is yielded, which matches Fail in
                        // Match.
                        yield break;
                    }
                }
            }
            /// <summary>
            /// Emits the three properties joined by &amp; in the order Lpar, Constraints, Rpar,
            /// inside the (OraOutofLineConstraintSequence _: ( ... )) wrapper.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraOutofLineConstraintSequence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Constraints` :");
                this.ConstraintsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                this.RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OraOutOfLinePartStorageMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Name is matched as a compound node by a general matcher, Items and Subpartitions are
            /// lists with sequence matchers, and Lpar and Rpar are optional values with option
            /// matchers.
            /// </summary>
            Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Ora.Sql.Ast.OraNestedTableOrLobStorageOrVarrayColProp> ItemsPropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher;
            Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Ora.Sql.Ast.OraOutOfLinePartStorageSubpartition> SubpartitionsPropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher;
            /// <summary>
            /// The property matchers arrive in the node's property order: Name, Items, Lpar,
            /// Subpartitions, Rpar.
            /// </summary>
            public OraOutOfLinePartStorageMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Ora.Sql.Ast.OraNestedTableOrLobStorageOrVarrayColProp> ItemsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Ora.Sql.Ast.OraOutOfLinePartStorageSubpartition> SubpartitionsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.ItemsPropMatcher = ItemsPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.SubpartitionsPropMatcher = SubpartitionsPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }
            /// <summary>
            /// Walks Name, Items, Lpar, Subpartitions and Rpar in that order and returns at the
            /// first failure, so a mismatch in Name means none of the list matchers run.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is Miberia.Ora.Sql.Ast.OraOutOfLinePartStorage))
                {
                    Miberia.Ora.Sql.Ast.OraOutOfLinePartStorage cum = ((Miberia.Ora.Sql.Ast.OraOutOfLinePartStorage)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult tempResult;
            // Name is a compound node, so it is matched with MatchCompound rather than through a
            // sequence or option matcher.
            tempResult = NamePropMatcher.MatchCompound(cum.Name);
                    if ((tempResult.Success == false))
                    {
                        return tempResult;
                    }
                    result = result.Combine(tempResult);
                    // Items is checked after Name; a failure here returns before Lpar is looked
                    // at.
                    tempResult = ItemsPropMatcher.Match(0, cum.Items);
                    if ((tempResult.Success == false))
                    {
                        return tempResult;
                    }
                    result = result.Combine(tempResult);
                    // Presence rule for Lpar: for example, Lpar null with
                    // LparPropMatcher.Specified true returns Fail without checking Subpartitions
                    // or Rpar.
                    if (((cum.Lpar.HasValue == true) 
                                && (LparPropMatcher.Specified == true)))
                    {
            tempResult = LparPropMatcher.Matcher.MatchAtom(cum.Lpar.Value);
                    }
                    else
                    {
                        if (((cum.Lpar.HasValue == false) 
                                    && (LparPropMatcher.Specified == false)))
                        {
                            tempResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((tempResult.Success == false))
                    {
                        return tempResult;
                    }
                    result = result.Combine(tempResult);
                    // Subpartitions goes through its sequence matcher with the same leading 0
                    // argument as Items.
                    tempResult = SubpartitionsPropMatcher.Match(0, cum.Subpartitions);
                    if ((tempResult.Success == false))
                    {
                        return tempResult;
                    }
                    result = result.Combine(tempResult);
                    if (((cum.Rpar.HasValue == true) 
                                && (RparPropMatcher.Specified == true)))
                    {
            tempResult = RparPropMatcher.Matcher.MatchAtom(cum.Rpar.Value);
                    }
                    else
                    {
                        if (((cum.Rpar.HasValue == false) 
                                    && (RparPropMatcher.Specified == false)))
                        {
                            tempResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((tempResult.Success == false))
                    {
                        return tempResult;
                    }
                    result = result.Combine(tempResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Enumerates every combination across the five properties. The Name and Items loops
            /// are shared; the Lpar presence rule then picks one of two branches that repeat the
            /// Subpartitions and Rpar loops, and both copies must stay in step.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult newBs = currBs;
                if ((compound is Miberia.Ora.Sql.Ast.OraOutOfLinePartStorage))
                {
                    Miberia.Ora.Sql.Ast.OraOutOfLinePartStorage cum = ((Miberia.Ora.Sql.Ast.OraOutOfLinePartStorage)(compound));
                    // Example: if Name yields 1 result, Items 2, Lpar 1 and Subpartitions 2 for
                    // each, then up to 4 results reach the Rpar step.
                    foreach (var t0 in NamePropMatcher.MultiMatchCompound(cum.Name, newBs, ctxt))
                    {
                        newBs = t0;
                        foreach (var t1 in ItemsPropMatcher.MultiMatch(0, cum.Items, newBs, ctxt))
                        {
                            newBs = t1;
                            if (((cum.Lpar.HasValue == true) 
                                        && (LparPropMatcher.Specified == true)))
                            {
                                foreach(var t2 in LparPropMatcher.Matcher.MultiMatchAtom(cum.Lpar.Value, newBs, ctxt))
                                {
                                    newBs = t2;
                                    foreach(var t3 in SubpartitionsPropMatcher.MultiMatch(0, cum.Subpartitions, newBs, ctxt))
                                    {
                                        newBs = t3;
                                        if (((cum.Rpar.HasValue == true) 
                                                    && (RparPropMatcher.Specified == true))) {
                                            foreach(var t4 in RparPropMatcher.Matcher.MultiMatchAtom(cum.Rpar.Value, newBs, ctxt))
                                            {
                                                newBs = t4;
                                                yield return newBs;
                                            }
                                        }
                                        else if (((cum.Rpar.HasValue == false) && (RparPropMatcher.Specified == false)))
                                        {
                                            foreach(var t4 in Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(newBs))
                                            {
                                                newBs = t4;
                                                yield return newBs;
                                            }
                                        }
                                        else
                                        {
                                            // Stops the iterator altogether; later combinations
                                            // would hit the same Rpar mismatch, since the check
                                            // ignores newBs.
                                            yield break;
                                        }
                                    }
                                }
                            }
                            else if (((cum.Lpar.HasValue == false) && (LparPropMatcher.Specified == false)))
                            {
                                // When Lpar is absent on both sides, newBs passes through once, so
                                // the Subpartitions loop starts from the Items result.
                                foreach(var t2 in Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(newBs))
                                {
                                    newBs = t2;
                                    foreach(var t3 in SubpartitionsPropMatcher.MultiMatch(0, cum.Subpartitions, newBs, ctxt)) {
                                        newBs = t3;
                                        if (((cum.Rpar.HasValue == true) 
                                                    && (RparPropMatcher.Specified == true)))
                                        {
                                            foreach(var t4 in RparPropMatcher.Matcher.MultiMatchAtom(cum.Rpar.Value, newBs, ctxt))
                                            {
                                                newBs = t4;
                                                yield return newBs;
                                            }
                                        }
                                        else if (((cum.Rpar.HasValue == false) && (RparPropMatcher.Specified == false)))
                                        {
                                            foreach (var t4 in Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(newBs))
                                            {
                                                newBs = t4;
                                                yield return newBs;
                                            }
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
                                // This is reached only after Name and Items have each produced a
                                // result; the iterator then ends with nothing yielded, the same
                                // outcome as a failed Match.
                                yield break;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// The pattern order is Name, Items, Lpar, Subpartitions, Rpar; each part is wrapped as
            /// (@`_.Prop` :...) and the parts are joined by &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraOutOfLinePartStorage _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Items` :");
                this.ItemsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Subpartitions` :");
                this.SubpartitionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                this.RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OraOutOfLinePartStorageSubpartitionMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Holds two required properties: Name through a general matcher and Props through a
            /// sequence matcher over column property nodes.
            /// </summary>
            Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Ora.Sql.Ast.OraNestedTableOrLobStorageOrVarrayColProp> PropsPropMatcher;
            public OraOutOfLinePartStorageSubpartitionMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Ora.Sql.Ast.OraNestedTableOrLobStorageOrVarrayColProp> PropsPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.PropsPropMatcher = PropsPropMatcher;
            }
            /// <summary>
            /// Name is matched first and Props only if Name succeeds; the combined result of both
            /// is returned.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is Miberia.Ora.Sql.Ast.OraOutOfLinePartStorageSubpartition))
                {
                    Miberia.Ora.Sql.Ast.OraOutOfLinePartStorageSubpartition cum = ((Miberia.Ora.Sql.Ast.OraOutOfLinePartStorageSubpartition)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult tempResult;
            tempResult = NamePropMatcher.MatchCompound(cum.Name);
                    if ((tempResult.Success == false))
                    {
                        return tempResult;
                    }
                    result = result.Combine(tempResult);
                    tempResult = PropsPropMatcher.Match(0, cum.Props);
                    if ((tempResult.Success == false))
                    {
                        return tempResult;
                    }
                    result = result.Combine(tempResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// A plain two-level cross product with no optional values, so there is no early exit:
            /// every Props result for every Name result is yielded.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult newBs = currBs;
                if ((compound is Miberia.Ora.Sql.Ast.OraOutOfLinePartStorageSubpartition))
                {
                    Miberia.Ora.Sql.Ast.OraOutOfLinePartStorageSubpartition cum = ((Miberia.Ora.Sql.Ast.OraOutOfLinePartStorageSubpartition)(compound));
                    foreach (var t0 in NamePropMatcher.MultiMatchCompound(cum.Name, newBs, ctxt))
                    {
                        newBs = t0;
                        // The Props enumeration is started afresh for each Name result, beginning
                        // from that result.
                        foreach (var t1 in PropsPropMatcher.MultiMatch(0, cum.Props, newBs, ctxt))
                        {
                            newBs = t1;
                            yield return newBs;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces (OraOutOfLinePartStorageSubpartition _: ((@`_.Name` :N)&amp;(@`_.Props`
            /// :P))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraOutOfLinePartStorageSubpartition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Props` :");
                this.PropsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OraParenthesizeOutOfLinePartStorageSeqMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// The node's only property is its Partitions list, matched by a sequence matcher over
            /// out-of-line partition storage nodes.
            /// </summary>
            Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Ora.Sql.Ast.OraOutOfLinePartStorage> PartitionsPropMatcher;
            public OraParenthesizeOutOfLinePartStorageSeqMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Ora.Sql.Ast.OraOutOfLinePartStorage> PartitionsPropMatcher)
            {
                this.PartitionsPropMatcher = PartitionsPropMatcher;
            }
            /// <summary>
            /// The result is the sequence matcher's result combined into an initial success; a
            /// failing sequence result is returned as it is.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is Miberia.Ora.Sql.Ast.OraParenthesizeOutOfLinePartStorageSeq))
                {
                    Miberia.Ora.Sql.Ast.OraParenthesizeOutOfLinePartStorageSeq cum = ((Miberia.Ora.Sql.Ast.OraParenthesizeOutOfLinePartStorageSeq)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult tempResult;
                    // The whole Partitions list is handed to the sequence matcher in one call.
                    tempResult = PartitionsPropMatcher.Match(0, cum.Partitions);
                    if ((tempResult.Success == false))
                    {
                        return tempResult;
                    }
                    result = result.Combine(tempResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields the sequence matcher's results one by one; newBs only relays each of them.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult newBs = currBs;
                if ((compound is Miberia.Ora.Sql.Ast.OraParenthesizeOutOfLinePartStorageSeq))
                {
                    Miberia.Ora.Sql.Ast.OraParenthesizeOutOfLinePartStorageSeq cum = ((Miberia.Ora.Sql.Ast.OraParenthesizeOutOfLinePartStorageSeq)(compound));
                    foreach (var t0 in PartitionsPropMatcher.MultiMatch(0, cum.Partitions, newBs, ctxt))
                    {
                        newBs = t0;
                        yield return newBs;
                    }
                }
            }
            /// <summary>
            /// Writes (OraParenthesizeOutOfLinePartStorageSeq _: ((@`_.Partitions` :S))), where S
            /// is the sequence matcher's text.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraParenthesizeOutOfLinePartStorageSeq _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Partitions` :");
                this.PartitionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OraParentheziseColVisiblitySeqMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Matches the Items list of column visibility entries, the only property this class
            /// checks.
            /// </summary>
            Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Ora.Sql.Ast.OraModifyColVisibility> ItemsPropMatcher;
            public OraParentheziseColVisiblitySeqMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Ora.Sql.Ast.OraModifyColVisibility> ItemsPropMatcher)
            {
                this.ItemsPropMatcher = ItemsPropMatcher;
            }
            /// <summary>
            /// Has the same single-sequence shape as the partition storage list matcher and differs
            /// only in node type and property name.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is Miberia.Ora.Sql.Ast.OraParentheziseColVisiblitySeq))
                {
                    Miberia.Ora.Sql.Ast.OraParentheziseColVisiblitySeq cum = ((Miberia.Ora.Sql.Ast.OraParentheziseColVisiblitySeq)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult tempResult;
                    tempResult = ItemsPropMatcher.Match(0, cum.Items);
                    if ((tempResult.Success == false))
                    {
                        return tempResult;
                    }
                    result = result.Combine(tempResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Any node that is not of this type gives an empty sequence, the multi-result form of
            /// Fail.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult newBs = currBs;
                if ((compound is Miberia.Ora.Sql.Ast.OraParentheziseColVisiblitySeq))
                {
                    Miberia.Ora.Sql.Ast.OraParentheziseColVisiblitySeq cum = ((Miberia.Ora.Sql.Ast.OraParentheziseColVisiblitySeq)(compound));
                    // Each sequence result is yielded in the order the sequence matcher produces
                    // it.
                    foreach (var t0 in ItemsPropMatcher.MultiMatch(0, cum.Items, newBs, ctxt))
                    {
                        newBs = t0;
                        yield return newBs;
                    }
                }
            }
            /// <summary>
            /// Writes (OraParentheziseColVisiblitySeq _: ((@`_.Items` :S))), with the type name
            /// spelled exactly as the node class is.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraParentheziseColVisiblitySeq _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Items` :");
                this.ItemsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OraPartitionFilterConditionMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Holds the matcher for the node's Where property as a general matcher, passed in
            /// through the constructor below.
            /// </summary>
            Zenletia.Common.Tools.Matching.IMatcher WherePropMatcher;
            public OraPartitionFilterConditionMatcher(Zenletia.Common.Tools.Matching.IMatcher WherePropMatcher)
            {
                this.WherePropMatcher = WherePropMatcher;
            }
        }
    }
}
