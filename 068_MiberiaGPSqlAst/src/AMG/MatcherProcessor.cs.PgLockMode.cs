/*
 * Decides whether a GPLockTable syntax node fits a pattern made of one matcher per property, in
 * two modes. Match gives a single combined result and stops at the first property that fails.
 * MultiMatchCompound lazily lists every way all properties can match at once, passing the bindings
 * gathered so far into the next property. Both modes visit the properties in the same order:
 * Table, Only, TableName, LockMode, Nowait, Coordinator. GenerateMatchinePattern writes the same
 * pattern out as text.
 */
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Pg.Sql.Ast;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace Miberia.GP.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class GPLockTableMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Keeps the six property matchers for later calls; it does not check them. TableName
            /// gets a sequence matcher, while the other five get OptionMatcher values that may be
            /// left unspecified.
            /// </summary>
            public GPLockTableMatcher(OptionMatcher TablePropMatcher, OptionMatcher OnlyPropMatcher, ISeqMatcher<SqlName> TableNamePropMatcher, OptionMatcher LockModePropMatcher, OptionMatcher NowaitPropMatcher, OptionMatcher CoordinatorPropMatcher)
            {
                this.TablePropMatcher = TablePropMatcher;
                this.OnlyPropMatcher = OnlyPropMatcher;
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.LockModePropMatcher = LockModePropMatcher;
                this.NowaitPropMatcher = NowaitPropMatcher;
                this.CoordinatorPropMatcher = CoordinatorPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for any compound that is not a GPLockTable. Otherwise it
            /// starts from a successful empty result and folds in one result per property. It
            /// returns the first failing property result as it is, so that result, not a combined
            /// one, reaches the caller.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if (compound is GPLockTable)
                {
                    GPLockTable c = (GPLockTable)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult bs;
                    bs = new MatchResult(true);
                    // Match the 'Table' property                    
                    Zenletia.Common.Tools.Matching.IMatchResult bag;
                    // An optional property matches in only three ways. If the value and the
                    // matcher are both present, the matcher decides. If both are absent, it
                    // succeeds with nothing bound. If only one is present, it fails; for example,
                    // a node with Table set against a pattern whose Table matcher is unspecified
                    // fails here.
                    if (c.Table.HasValue && TablePropMatcher.Specified)
                    {
                        // Table, Only and Nowait hold atom values, so they are passed to
                        // MatchAtom.
                        bag = TablePropMatcher.Matcher.MatchAtom(c.Table.Value);
                    }
                    else if (!c.Table.HasValue && !TablePropMatcher.Specified)
                    {
                        bag = new MatchResult(true);
                    }
                    else
                    {
                        bag = MatchResult.Fail;
                    }
                    // Returning at once skips the later properties, because a single failure
                    // already decides the whole match.
                    if (!bag.Success) return bag;
                    // Adds this property's bindings to the running result so that the final result
                    // carries the bindings of every property.
                    bs = bs.Combine(bag);
                    // Match the 'Only' property                    
                    if (c.Only.HasValue && OnlyPropMatcher.Specified)
                    {
                        bag = OnlyPropMatcher.Matcher.MatchAtom(c.Only.Value);
                    }
                    else if (!c.Only.HasValue && !OnlyPropMatcher.Specified)
                    {
                        bag = new MatchResult(true);
                    }
                    else
                    {
                        bag = MatchResult.Fail;
                    }
                    if (!bag.Success) return bag;
                    bs = bs.Combine(bag);
                    // Match the 'TableName' property                    
                    bag = TableNamePropMatcher.Match(0, c.TableName);
                    if (!bag.Success) return bag;
                    bs = bs.Combine(bag);
                    // Match the 'LockMode' property                    
                    if (c.LockMode.HasValue && LockModePropMatcher.Specified)
                    {
                        // LockMode and Coordinator hold compound values, so they go through
                        // MatchCompound, which can match recursively, instead of MatchAtom.
                        bag = LockModePropMatcher.Matcher.MatchCompound(c.LockMode.Value);
                    }
                    else if (!c.LockMode.HasValue && !LockModePropMatcher.Specified)
                    {
                        bag = new MatchResult(true);
                    }
                    else
                    {
                        bag = MatchResult.Fail;
                    }
                    if (!bag.Success) return bag;
                    bs = bs.Combine(bag);
                    // Match the 'Nowait' property                    
                    if (c.Nowait.HasValue && NowaitPropMatcher.Specified)
                    {
                        bag = NowaitPropMatcher.Matcher.MatchAtom(c.Nowait.Value);
                    }
                    else if (!c.Nowait.HasValue && !NowaitPropMatcher.Specified)
                    {
                        bag = new MatchResult(true);
                    }
                    else
                    {
                        bag = MatchResult.Fail;
                    }
                    if (!bag.Success) return bag;
                    bs = bs.Combine(bag);
                    // Match the 'Coordinator' property                                        
                    if (c.Coordinator.HasValue && CoordinatorPropMatcher.Specified)
                    {
                        bag = CoordinatorPropMatcher.Matcher.MatchCompound(c.Coordinator.Value);
                    }
                    else if (!c.Coordinator.HasValue && !CoordinatorPropMatcher.Specified)
                    {
                        bag = new MatchResult(true);
                    }
                    else
                    {
                        bag = MatchResult.Fail;
                    }
                    if (!bag.Success) return bag;
                    bs = bs.Combine(bag);
                    // At this point all six properties have succeeded, and bs holds their combined
                    // bindings.
                    return bs;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// A lazy iterator with backtracking. Each loop level takes every result of the
            /// previous property as its starting bindings and then tries the next property. Each
            /// full combination across all six levels is yielded once. A compound that is not a
            /// GPLockTable produces an empty sequence and no failure result.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // bs starts from the caller's bindings, so matches from this node extend what the
                // surrounding pattern has already bound.
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is GPLockTable)
                {
                    GPLockTable c = (GPLockTable)compound;
                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bag;
                    // Match the 'Table' property                    
                    if (c.Table.HasValue && TablePropMatcher.Specified)
                    {
                        bag = TablePropMatcher.Matcher.MultiMatchAtom(c.Table.Value, bs, ctxt);
                    }
                    else if (!c.Table.HasValue && !TablePropMatcher.Specified)
                    {
                        // With both Table and its matcher absent, the bindings pass through
                        // unchanged as the only alternative.
                        bag = MatchResult.SingleElementSequence(bs);
                    }
                    else
                    {
                        // A presence mismatch means no alternative can exist, so the sequence ends
                        // with nothing yielded.
                        yield break;
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult bag1 in bag)
                    {
                        IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bag2;
                        // Each alternative from the previous level replaces bs before the next
                        // property is tried, so later levels extend only that alternative.
                        bs = bag1;
                        // Match the 'Only' property                        
                        if (c.Only.HasValue && OnlyPropMatcher.Specified)
                        {
                            bag2 = OnlyPropMatcher.Matcher.MultiMatchAtom(c.Only.Value, bs, ctxt);
                        }
                        else if (!c.Only.HasValue && !OnlyPropMatcher.Specified)
                        {
                            bag2 = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // Leaving the loop over the Table alternatives also ends the method,
                            // because no code follows it. The effect is the same as the yield
                            // break used at the other levels.
                            break;
                        }
                        
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult bag3 in bag2)
                        {
                            // Any bindings made by Only are now in bs, and the TableName sequence
                            // matcher receives them and may yield more than one way to match from
                            // position 0.
                            bs = bag3;
                            // Match the 'TableName' property                            
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult bag4 in TableNamePropMatcher.MultiMatch(0, c.TableName, bs, ctxt))
                            {
                                IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bag5;
                                bs = bag4;
                                // Match the 'LockMode' property                                
                                if (c.LockMode.HasValue && LockModePropMatcher.Specified)
                                {
                                    bag5 = LockModePropMatcher.Matcher.MultiMatchCompound(c.LockMode.Value, bs, ctxt);
                                }
                                else if (!c.LockMode.HasValue && !LockModePropMatcher.Specified)
                                {
                                    bag5 = MatchResult.SingleElementSequence(bs);
                                }
                                else
                                {
                                    // The presence check depends only on the node and the matcher,
                                    // not on bs. A mismatch is therefore found on the first pass
                                    // through this level, before anything has been yielded, and
                                    // the whole enumeration is empty.
                                    yield break;
                                }
                                foreach (Zenletia.Common.Tools.Matching.IMatchResult bag6 in bag5)
                                {
                                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bag7;
                                    bs = bag6;
                                    // Match the 'Nowait' property                                    
                                    if (c.Nowait.HasValue && NowaitPropMatcher.Specified)
                                    {
                                        bag7 = NowaitPropMatcher.Matcher.MultiMatchAtom(c.Nowait.Value, bs, ctxt);
                                    }
                                    else if (!c.Nowait.HasValue && !NowaitPropMatcher.Specified)
                                    {
                                        bag7 = MatchResult.SingleElementSequence(bs);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    
                                    foreach (Zenletia.Common.Tools.Matching.IMatchResult bag8 in bag7)
                                    {
                                        IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bag9;
                                        bs = bag8;
                                        // Match the 'Coordinator' property                                        
                                        if (c.Coordinator.HasValue && CoordinatorPropMatcher.Specified)
                                        {
                                            // Coordinator is the last property, so each
                                            // alternative it yields is a complete match of the
                                            // node.
                                            bag9 = CoordinatorPropMatcher.Matcher.MultiMatchCompound(c.Coordinator.Value, bs, ctxt);
                                        }
                                        else if (!c.Coordinator.HasValue && !CoordinatorPropMatcher.Specified)
                                        {
                                            bag9 = MatchResult.SingleElementSequence(bs);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (Zenletia.Common.Tools.Matching.IMatchResult bag10 in bag9)
                                        {
                                            bs = bag10;
                                            // Yields one complete binding set. If the caller stops
                                            // enumerating early, no later alternatives are
                                            // computed.
                                            yield return bs;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Appends a text form of the pattern that joins one labelled group per property with
            /// &amp;. The output has the shape "(GPLockTable _: ((@`_.Table` :X)&amp;(@`_.Only`
            /// :Y)&amp;...&amp;(@`_.Coordinator` :Z)))", where X, Y and Z are written by each
            /// property matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("GPLockTable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Table` :");
                this.TablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Only` :");
                this.OnlyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                this.TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LockMode` :");
                this.LockModePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Nowait` :");
                this.NowaitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Coordinator` :");
                this.CoordinatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closing parentheses balance the "(" written at the start and the one
                // opened by ": (". The six property groups close their own parentheses.
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
