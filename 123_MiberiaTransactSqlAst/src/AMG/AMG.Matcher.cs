/*
 * Type-specific matchers for T-SQL syntax tree nodes: each one checks that a node has the expected
 * runtime type and then matches that node's properties against per-property sub-matchers it holds.
 * Match checks the properties one after another and stops at the first failure. MultiMatchCompound
 * lazily enumerates every binding result under which the node matches, with one nested loop per
 * property, each seeded with the result of the loop around it. GenerateMatchinePattern writes a
 * textual pattern with one parenthesised clause per property, joined by '&'. Optional properties
 * go through matchers with Specified and Matcher members: the node's value and the matcher must be
 * both present or both absent, and any other pairing fails. Within a class, every method visits
 * the properties in the same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Transact.Sql.Ast.AMG
{    
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class TSqlColumnJsonPathHintMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// The number of results is the product of the alternatives each stage yields on its
            /// branch. For example, two ColumnName alternatives that each give one ColumnType
            /// alternative, with Path, Aas and Json absent on both sides, yield exactly two
            /// results. A node of another type yields nothing rather than a failure.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // res is overwritten at each nesting level before the next sub-matcher call reads
                // it, so every call receives the binding state built by its own enclosing branch.
                IMatchResult res = currBs;
                // The type test guards the cast below; any other node type leaves the iterator
                // without yielding, which gives an empty sequence.
                if(compound is TSqlColumnJsonPathHint)
                {
                    var target = (TSqlColumnJsonPathHint)compound;
                    // ColumnName and ColumnType are required properties, so their matchers are
                    // called with no presence check.
                    foreach(var res_ColumnName in ColumnNamePropMatcher.MultiMatchCompound(target.ColumnName, res, ctxt))
                    {
                        res = res_ColumnName;
                        foreach(var res_ColumnType in ColumnTypePropMatcher.MultiMatchCompound(target.ColumnType, res, ctxt))
                        {
                            res = res_ColumnType;
                            System.Collections.Generic.IEnumerable<IMatchResult> res_Path;
                            // Presence rule for an optional property: value and matcher both
                            // present delegates to the inner matcher, both absent passes the
                            // current result through unchanged, and any other pairing ends the
                            // whole enumeration. Path holds a compound, so it goes through
                            // MultiMatchCompound.
                            if (target.Path.HasValue && PathPropMatcher.Specified)
                                res_Path = PathPropMatcher.Matcher.MultiMatchCompound (target.Path.Value, res, ctxt);
                            else if (!target.Path.HasValue && !PathPropMatcher.Specified)
                                res_Path = MatchResult.SingleElementSequence (res);
                            else
                                yield break;
                            // Each Path alternative becomes the starting state for the Aas stage
                            // below.
                            foreach (var res_Path_raw in res_Path)
                            {
                                res = res_Path_raw;
                                System.Collections.Generic.IEnumerable<IMatchResult> res_Aas;
                                // Aas holds an atom rather than a compound, so MultiMatchAtom is
                                // used; the presence rule is the same as for Path.
                                if (target.Aas.HasValue && AasPropMatcher.Specified)
                                    res_Aas = AasPropMatcher.Matcher.MultiMatchAtom (target.Aas.Value, res, ctxt);
                                else if (!target.Aas.HasValue && !AasPropMatcher.Specified)
                                    res_Aas = MatchResult.SingleElementSequence (res);
                                else
                                    yield break;
                                foreach (var res_Aas_raw in res_Aas)
                                {
                                    res = res_Aas_raw;
                                    System.Collections.Generic.IEnumerable<IMatchResult> res_Json;
                                    // Json is matched as an atom under the same presence rule.
                                    // Results come only from the innermost loop, so the first time
                                    // this check is reached nothing has been yielded yet, and a
                                    // mismatch then leaves the sequence empty.
                                    if (target.Json.HasValue && JsonPropMatcher.Specified)
                                        res_Json = JsonPropMatcher.Matcher.MultiMatchAtom (target.Json.Value, res, ctxt);
                                    else if (!target.Json.HasValue && !JsonPropMatcher.Specified)
                                        res_Json = MatchResult.SingleElementSequence (res);
                                    else
                                        yield break;
                                    foreach (var res_Json_raw in res_Json)
                                    {
                                        res = res_Json_raw;
                                        // Yielding only here means a result exists only when every
                                        // property produced at least one alternative on this
                                        // branch.
                                        yield return res;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes (TSqlColumnJsonPathHint _: ((@`_.ColumnName` :P1)&amp;(@`_.ColumnType`
            /// :P2)&amp;(@`_.Path` :P3)&amp;(@`_.Aas` :P4)&amp;(@`_.Json` :P5))). Here P1 to P5
            /// stand for the text each sub-matcher appends in place.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // This outer parenthesis is closed by the last Append, and the one opened by ': ('
                // is closed by the Append before it. Keep both pairs balanced when adding a
                // property clause.
                builder.Append("(");
                builder.Append("TSqlColumnJsonPathHint _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        // Each clause labels the sub-pattern with a property path on the bound
                        // variable _. Clauses follow the order in which MultiMatchCompound visits
                        // the properties.
                        builder.Append("@`_.ColumnName` :");
                        ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    {
                        builder.Append("@`_.ColumnType` :");
                        ColumnTypePropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    {
                        builder.Append("@`_.Path` :");
                        PathPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    {
                        builder.Append("@`_.Aas` :");
                        AasPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    {
                        builder.Append("@`_.Json` :");
                        JsonPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }

        
        /// <summary>
        /// Matches TSqlColumnPointer nodes, whose two properties, ColumnName and Pointer, are
        /// required compounds handled by plain sub-matchers.
        /// </summary>
        public class TSqlColumnPointerMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Set once by the constructor and only read afterwards; every operation applies them
            /// in the order ColumnName, then Pointer.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher PointerPropMatcher;
            
            /// <summary>
            /// Stores the sub-matchers as given. All three operations call both of them without a
            /// null check.
            /// </summary>
            public TSqlColumnPointerMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher PointerPropMatcher)
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.PointerPropMatcher = PointerPropMatcher;
            }
            
            /// <summary>
            /// Single-result check. It starts from a successful result and folds each property's
            /// result into it with Combine. The first failing property's own result is returned
            /// instead of MatchResult.Fail. For example, if ColumnName fails, its failure comes
            /// back and Pointer is never tried. A node of another type returns MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult res;
                if(compound is TSqlColumnPointer)
                {
                    IMatchResult tmpRes;
                    var target = (TSqlColumnPointer)compound;
                    // Starting from a successful result means a node whose properties all succeed
                    // returns the combination of both property results.
                    res = new MatchResult(true);
                    tmpRes = ColumnNamePropMatcher.MatchCompound(target.ColumnName);
                    // An early return keeps a failed result out of the Combine chain and skips the
                    // remaining properties.
                    if (!tmpRes.Success) return tmpRes;
                    res = res.Combine(tmpRes);
                    tmpRes = PointerPropMatcher.MatchCompound(target.Pointer);
                    if (!tmpRes.Success) return tmpRes;
                    res = res.Combine(tmpRes);
                }
                else res = MatchResult.Fail;
                return res;
            }
            
            /// <summary>
            /// For each ColumnName alternative derived from currBs, every Pointer alternative
            /// derived from that alternative is yielded. A node of another type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if(compound is TSqlColumnPointer)
                {
                    var target = (TSqlColumnPointer)compound;
                    foreach(var res_ColumnName in ColumnNamePropMatcher.MultiMatchCompound(target.ColumnName, res, ctxt))
                    {
                        res = res_ColumnName;
                        foreach(var res_Pointer in PointerPropMatcher.MultiMatchCompound(target.Pointer, res, ctxt))
                        {
                            // res takes the innermost alternative so that the yielded value
                            // carries bindings from both properties.
                            res = res_Pointer;
                            yield return res;
                        }
                    }
                }
                
            }
            
            /// <summary>
            /// Writes (TSqlColumnPointer _: ((@`_.ColumnName` :P1)&amp;(@`_.Pointer` :P2))), where
            /// P1 and P2 are the texts the two sub-matchers append.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlColumnPointer _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.ColumnName` :");
                        ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    {
                        builder.Append("@`_.Pointer` :");
                        PointerPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TSqlCommitTransaction nodes, whose six properties are all optional and each
        /// paired with an OptionMatcher. TransactionName is matched as a compound and the other
        /// five as atoms.
        /// </summary>
        public class TSqlCommitTransactionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// For each property, Specified must agree with whether the node carries a value; the
            /// inner Matcher is consulted only when both are present.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher TransactionPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher TransactionNamePropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher WithPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher Delayed_DurabilityPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher EqualPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher OnOffPropMatcher;
            
            public TSqlCommitTransactionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher TransactionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TransactionNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher WithPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher Delayed_DurabilityPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher EqualPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OnOffPropMatcher)
            {
                this.TransactionPropMatcher = TransactionPropMatcher;
                this.TransactionNamePropMatcher = TransactionNamePropMatcher;
                this.WithPropMatcher = WithPropMatcher;
                this.Delayed_DurabilityPropMatcher = Delayed_DurabilityPropMatcher;
                this.EqualPropMatcher = EqualPropMatcher;
                this.OnOffPropMatcher = OnOffPropMatcher;
            }
            
            /// <summary>
            /// Checks the six optional properties in declaration order with the presence rule and
            /// returns at the first failure. For example, a node with Transaction but no
            /// TransactionName, matched against a Specified TransactionName option, fails at the
            /// second check, and the last four properties are never examined.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult res;
                if(compound is TSqlCommitTransaction)
                {
                    IMatchResult tmpRes;
                    var target = (TSqlCommitTransaction)compound;
                    res = new MatchResult(true);
                    // Transaction holds an atom, hence MatchAtom. The empty success on both-absent
                    // lets the Combine below run the same way in every passing case.
                    if (target.Transaction.HasValue && TransactionPropMatcher.Specified)
                        tmpRes = TransactionPropMatcher.Matcher.MatchAtom(target.Transaction.Value); 
                    else if (!target.Transaction.HasValue && !TransactionPropMatcher.Specified)
                        tmpRes = new MatchResult(true);
                    else
                        tmpRes = MatchResult.Fail;
                    // The returned tmpRes is either the inner matcher's own failure or
                    // MatchResult.Fail from a presence mismatch.
                    if (!tmpRes.Success) return tmpRes;
                    res = res.Combine(tmpRes);
                    // TransactionName holds a compound, so it is the only property here matched
                    // with MatchCompound.
                    if (target.TransactionName.HasValue && TransactionNamePropMatcher.Specified)
                        tmpRes = TransactionNamePropMatcher.Matcher.MatchCompound(target.TransactionName.Value); 
                    else if (!target.TransactionName.HasValue && !TransactionNamePropMatcher.Specified)
                        tmpRes = new MatchResult(true);
                    else
                        tmpRes = MatchResult.Fail;
                    if (!tmpRes.Success) return tmpRes;
                    res = res.Combine(tmpRes);
                    // With, Delayed_Durability, Equal and OnOff all hold atoms and follow the same
                    // three-way rule.
                    if (target.With.HasValue && WithPropMatcher.Specified)
                        tmpRes = WithPropMatcher.Matcher.MatchAtom(target.With.Value); 
                    else if (!target.With.HasValue && !WithPropMatcher.Specified)
                        tmpRes = new MatchResult(true);
                    else
                        tmpRes = MatchResult.Fail;
                    if (!tmpRes.Success) return tmpRes;
                    res = res.Combine(tmpRes);
                    if (target.Delayed_Durability.HasValue && Delayed_DurabilityPropMatcher.Specified)
                        tmpRes = Delayed_DurabilityPropMatcher.Matcher.MatchAtom(target.Delayed_Durability.Value); 
                    else if (!target.Delayed_Durability.HasValue && !Delayed_DurabilityPropMatcher.Specified)
                        tmpRes = new MatchResult(true);
                    else
                        tmpRes = MatchResult.Fail;
                    if (!tmpRes.Success) return tmpRes;
                    res = res.Combine(tmpRes);
                    if (target.Equal.HasValue && EqualPropMatcher.Specified)
                        tmpRes = EqualPropMatcher.Matcher.MatchAtom(target.Equal.Value); 
                    else if (!target.Equal.HasValue && !EqualPropMatcher.Specified)
                        tmpRes = new MatchResult(true);
                    else
                        tmpRes = MatchResult.Fail;
                    if (!tmpRes.Success) return tmpRes;
                    res = res.Combine(tmpRes);
                    if (target.OnOff.HasValue && OnOffPropMatcher.Specified)
                        tmpRes = OnOffPropMatcher.Matcher.MatchAtom(target.OnOff.Value); 
                    else if (!target.OnOff.HasValue && !OnOffPropMatcher.Specified)
                        tmpRes = new MatchResult(true);
                    else
                        tmpRes = MatchResult.Fail;
                    if (!tmpRes.Success) return tmpRes;
                    res = res.Combine(tmpRes);
                }
                else res = MatchResult.Fail;
                return res;
            }
            /// <summary>
            /// Enumerates results through six nested loops, one per optional property, each seeded
            /// with the alternative from the loop around it. A node of another type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if(compound is TSqlCommitTransaction)
                {
                    var target = (TSqlCommitTransaction)compound;
                    System.Collections.Generic.IEnumerable<IMatchResult> res_Transaction;
                    // If the Transaction presence check fails, the sequence ends before any loop
                    // runs.
                    if (target.Transaction.HasValue && TransactionPropMatcher.Specified)
                        res_Transaction = TransactionPropMatcher.Matcher.MultiMatchAtom (target.Transaction.Value, res, ctxt);
                    else if (!target.Transaction.HasValue && !TransactionPropMatcher.Specified)
                        res_Transaction = MatchResult.SingleElementSequence (res);
                    else
                        yield break;
                    foreach (var res_Transaction_raw in res_Transaction)
                    {
                        res = res_Transaction_raw;
                        System.Collections.Generic.IEnumerable<IMatchResult> res_TransactionName;
                        // A mismatch here leaves through break instead of yield break. Nothing
                        // follows the Transaction loop, so this also ends the enumeration, and no
                        // result has been yielded by that point.
                        if (target.TransactionName.HasValue && TransactionNamePropMatcher.Specified)
                            res_TransactionName = TransactionNamePropMatcher.Matcher.MultiMatchCompound (target.TransactionName.Value, res, ctxt);
                        else if (!target.TransactionName.HasValue && !TransactionNamePropMatcher.Specified)
                            res_TransactionName = MatchResult.SingleElementSequence (res);
                        else
                            break;
                        foreach (var res_TransactionName_raw in res_TransactionName)
                        {
                            res = res_TransactionName_raw;
                            System.Collections.Generic.IEnumerable<IMatchResult> res_With;
                            // The remaining stages use MultiMatchAtom. A presence mismatch in any
                            // of them ends the whole sequence, not just the current branch.
                            if (target.With.HasValue && WithPropMatcher.Specified)
                                res_With = WithPropMatcher.Matcher.MultiMatchAtom (target.With.Value, res, ctxt);
                            else if (!target.With.HasValue && !WithPropMatcher.Specified)
                                res_With = MatchResult.SingleElementSequence (res);
                            else
                                yield break;
                            foreach (var res_With_raw in res_With)
                            {
                                res = res_With_raw;
                                System.Collections.Generic.IEnumerable<IMatchResult> res_Delayed_Durability;
                                if (target.Delayed_Durability.HasValue && Delayed_DurabilityPropMatcher.Specified)
                                    res_Delayed_Durability = Delayed_DurabilityPropMatcher.Matcher.MultiMatchAtom (target.Delayed_Durability.Value, res, ctxt);
                                else if (!target.Delayed_Durability.HasValue && !Delayed_DurabilityPropMatcher.Specified)
                                    res_Delayed_Durability = MatchResult.SingleElementSequence (res);
                                else
                                    yield break;
                                foreach (var res_Delayed_Durability_raw in res_Delayed_Durability)
                                {
                                    res = res_Delayed_Durability_raw;
                                    System.Collections.Generic.IEnumerable<IMatchResult> res_Equal;
                                    if (target.Equal.HasValue && EqualPropMatcher.Specified)
                                        res_Equal = EqualPropMatcher.Matcher.MultiMatchAtom (target.Equal.Value, res, ctxt);
                                    else if (!target.Equal.HasValue && !EqualPropMatcher.Specified)
                                        res_Equal = MatchResult.SingleElementSequence (res);
                                    else
                                        yield break;
                                    foreach (var res_Equal_raw in res_Equal)
                                    {
                                        res = res_Equal_raw;
                                        System.Collections.Generic.IEnumerable<IMatchResult> res_OnOff;
                                        if (target.OnOff.HasValue && OnOffPropMatcher.Specified)
                                            res_OnOff = OnOffPropMatcher.Matcher.MultiMatchAtom (target.OnOff.Value, res, ctxt);
                                        else if (!target.OnOff.HasValue && !OnOffPropMatcher.Specified)
                                            res_OnOff = MatchResult.SingleElementSequence (res);
                                        else
                                            yield break;
                                        foreach (var res_OnOff_raw in res_OnOff)
                                        {
                                            res = res_OnOff_raw;
                                            // Reached only when all six stages produced an
                                            // alternative on this branch.
                                            yield return res;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                
            }
            
            /// <summary>
            /// Writes (TSqlCommitTransaction _: ((@`_.Transaction` :P1)&amp;...&amp;(@`_.OnOff`
            /// :P6))). Each OptionMatcher is asked for its text unconditionally, so an unspecified
            /// property still gets its labelled clause.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlCommitTransaction _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.Transaction` :");
                        TransactionPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    {
                        builder.Append("@`_.TransactionName` :");
                        TransactionNamePropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    {
                        builder.Append("@`_.With` :");
                        WithPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    {
                        builder.Append("@`_.Delayed_Durability` :");
                        Delayed_DurabilityPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    {
                        builder.Append("@`_.Equal` :");
                        EqualPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    {
                        builder.Append("@`_.OnOff` :");
                        OnOffPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }

        
        /// <summary>
        /// Matches TSqlCompoundSetStatement nodes. Values, a sequence of SqlName elements, is
        /// matched by a typed sequence matcher, and Argument is a required compound.
        /// </summary>
        public class TSqlCompoundSetStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Always called with start position 0, so matching of Values begins at its first
            /// element.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> ValuesPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher ArgumentPropMatcher;
            
            public TSqlCompoundSetStatementMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> ValuesPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ArgumentPropMatcher)
            {
                this.ValuesPropMatcher = ValuesPropMatcher;
                this.ArgumentPropMatcher = ArgumentPropMatcher;
            }
            
            /// <summary>
            /// Values is matched first; if it fails, its result is returned and Argument is never
            /// examined. Otherwise both results are folded into an initially successful result.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult res;
                if(compound is TSqlCompoundSetStatement)
                {
                    IMatchResult tmpRes;
                    var target = (TSqlCompoundSetStatement)compound;
                    res = new MatchResult(true);
                    // The sequence matcher takes the start position and the list, rather than
                    // going through MatchCompound.
                    tmpRes = ValuesPropMatcher.Match(0, target.Values);
                    if (!tmpRes.Success) return tmpRes;
                    res = res.Combine(tmpRes);
                    tmpRes = ArgumentPropMatcher.MatchCompound(target.Argument);
                    if (!tmpRes.Success) return tmpRes;
                    res = res.Combine(tmpRes);
                }
                else res = MatchResult.Fail;
                return res;
            }
            
            /// <summary>
            /// Values goes through MultiMatch, whose alternatives each seed the Argument matcher;
            /// every Argument alternative found is yielded. A node of another type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if(compound is TSqlCompoundSetStatement)
                {
                    var target = (TSqlCompoundSetStatement)compound;
                    foreach(var res_Values in ValuesPropMatcher.MultiMatch(0, target.Values, res, ctxt))
                    {
                        res = res_Values;
                        foreach(var res_Argument in ArgumentPropMatcher.MultiMatchCompound(target.Argument, res, ctxt))
                        {
                            res = res_Argument;
                            yield return res;
                        }
                    }
                }
                
            }
            
            /// <summary>
            /// Writes (TSqlCompoundSetStatement _: ((@`_.Values` :P1)&amp;(@`_.Argument` :P2))),
            /// with P1 supplied by the sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlCompoundSetStatement _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.Values` :");
                        ValuesPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    {
                        builder.Append("@`_.Argument` :");
                        ArgumentPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }

        
        /// <summary>
        /// Matches TSqlCreateStatisticsStatement nodes. StatisticsName, TableName and
        /// ColumnNameList are required compounds, while WhereFileterPredicate and
        /// UpdateStatisticsWith are optional compounds behind OptionMatcher.
        /// </summary>
        public class TSqlCreateStatisticsStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher StatisticsNamePropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher ColumnNameListPropMatcher;
            /// <summary>
            /// For these two, the node's value and Specified must agree; otherwise the match fails
            /// no matter what the inner Matcher would decide.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher WhereFileterPredicatePropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher UpdateStatisticsWithPropMatcher;
            
            public TSqlCreateStatisticsStatementMatcher(Zenletia.Common.Tools.Matching.IMatcher StatisticsNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ColumnNameListPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher WhereFileterPredicatePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UpdateStatisticsWithPropMatcher)
            {
                this.StatisticsNamePropMatcher = StatisticsNamePropMatcher;
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.ColumnNameListPropMatcher = ColumnNameListPropMatcher;
                this.WhereFileterPredicatePropMatcher = WhereFileterPredicatePropMatcher;
                this.UpdateStatisticsWithPropMatcher = UpdateStatisticsWithPropMatcher;
            }
            
            /// <summary>
            /// Checks the three required properties, then the two optional ones, and returns the
            /// first failing result. For example, a node that has a WhereFileterPredicate, matched
            /// against an unspecified option for it, returns MatchResult.Fail after the required
            /// three succeed, and UpdateStatisticsWith is never checked.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult res;
                if(compound is TSqlCreateStatisticsStatement)
                {
                    IMatchResult tmpRes;
                    var target = (TSqlCreateStatisticsStatement)compound;
                    res = new MatchResult(true);
                    tmpRes = StatisticsNamePropMatcher.MatchCompound(target.StatisticsName);
                    if (!tmpRes.Success) return tmpRes;
                    res = res.Combine(tmpRes);
                    tmpRes = TableNamePropMatcher.MatchCompound(target.TableName);
                    if (!tmpRes.Success) return tmpRes;
                    res = res.Combine(tmpRes);
                    tmpRes = ColumnNameListPropMatcher.MatchCompound(target.ColumnNameList);
                    if (!tmpRes.Success) return tmpRes;
                    res = res.Combine(tmpRes);
                    // Both optional properties hold compounds, so the inner matcher is called
                    // through MatchCompound.
                    if (target.WhereFileterPredicate.HasValue && WhereFileterPredicatePropMatcher.Specified)
                        tmpRes = WhereFileterPredicatePropMatcher.Matcher.MatchCompound(target.WhereFileterPredicate.Value); 
                    else if (!target.WhereFileterPredicate.HasValue && !WhereFileterPredicatePropMatcher.Specified)
                        tmpRes = new MatchResult(true);
                    else
                        tmpRes = MatchResult.Fail;
                    if (!tmpRes.Success) return tmpRes;
                    res = res.Combine(tmpRes);
                    if (target.UpdateStatisticsWith.HasValue && UpdateStatisticsWithPropMatcher.Specified)
                        tmpRes = UpdateStatisticsWithPropMatcher.Matcher.MatchCompound(target.UpdateStatisticsWith.Value); 
                    else if (!target.UpdateStatisticsWith.HasValue && !UpdateStatisticsWithPropMatcher.Specified)
                        tmpRes = new MatchResult(true);
                    else
                        tmpRes = MatchResult.Fail;
                    if (!tmpRes.Success) return tmpRes;
                    res = res.Combine(tmpRes);
                }
                else res = MatchResult.Fail;
                return res;
            }
            
            /// <summary>
            /// Enumerates results through three loops over the required properties followed by two
            /// optional stages under the presence rule, each stage seeded by the alternative from
            /// the one around it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if(compound is TSqlCreateStatisticsStatement)
                {
                    var target = (TSqlCreateStatisticsStatement)compound;
                    foreach(var res_StatisticsName in StatisticsNamePropMatcher.MultiMatchCompound(target.StatisticsName, res, ctxt))
                    {
                        res = res_StatisticsName;
                        foreach(var res_TableName in TableNamePropMatcher.MultiMatchCompound(target.TableName, res, ctxt))
                        {
                            res = res_TableName;
                            foreach(var res_ColumnNameList in ColumnNameListPropMatcher.MultiMatchCompound(target.ColumnNameList, res, ctxt))
                            {
                                res = res_ColumnNameList;
                                System.Collections.Generic.IEnumerable<IMatchResult> res_WhereFileterPredicate;
                                // A mismatch ends the whole enumeration with yield break. Because
                                // results come only from the innermost loop, nothing has been
                                // yielded the first time this check is reached.
                                if (target.WhereFileterPredicate.HasValue && WhereFileterPredicatePropMatcher.Specified)
                                    res_WhereFileterPredicate = WhereFileterPredicatePropMatcher.Matcher.MultiMatchCompound (target.WhereFileterPredicate.Value, res, ctxt);
                                else if (!target.WhereFileterPredicate.HasValue && !WhereFileterPredicatePropMatcher.Specified)
                                    res_WhereFileterPredicate = MatchResult.SingleElementSequence (res);
                                else
                                    yield break;
                                foreach (var res_WhereFileterPredicate_raw in res_WhereFileterPredicate)
                                {
                                    res = res_WhereFileterPredicate_raw;
                                    System.Collections.Generic.IEnumerable<IMatchResult> res_UpdateStatisticsWith;
                                    // Same presence rule; for each WhereFileterPredicate
                                    // alternative this stage either delegates, passes res through,
                                    // or ends the sequence.
                                    if (target.UpdateStatisticsWith.HasValue && UpdateStatisticsWithPropMatcher.Specified)
                                        res_UpdateStatisticsWith = UpdateStatisticsWithPropMatcher.Matcher.MultiMatchCompound (target.UpdateStatisticsWith.Value, res, ctxt);
                                    else if (!target.UpdateStatisticsWith.HasValue && !UpdateStatisticsWithPropMatcher.Specified)
                                        res_UpdateStatisticsWith = MatchResult.SingleElementSequence (res);
                                    else
                                        yield break;
                                    foreach (var res_UpdateStatisticsWith_raw in res_UpdateStatisticsWith)
                                    {
                                        res = res_UpdateStatisticsWith_raw;
                                        // Yielded only when all five properties matched on this
                                        // branch.
                                        yield return res;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes (TSqlCreateStatisticsStatement _: ((@`_.StatisticsName`
            /// :P1)&amp;(@`_.TableName` :P2)&amp;(@`_.ColumnNameList`
            /// :P3)&amp;(@`_.WhereFileterPredicate` :P4)&amp;(@`_.UpdateStatisticsWith` :P5))). The
            /// clause order matches that of Match and MultiMatchCompound.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlCreateStatisticsStatement _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.StatisticsName` :");
                        StatisticsNamePropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    {
                        builder.Append("@`_.TableName` :");
                        TableNamePropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    {
                        builder.Append("@`_.ColumnNameList` :");
                        ColumnNameListPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    {
                        builder.Append("@`_.WhereFileterPredicate` :");
                        WhereFileterPredicatePropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    {
                        builder.Append("@`_.UpdateStatisticsWith` :");
                        UpdateStatisticsWithPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
    
}
