/*
 * Matches T-SQL table-option AST nodes against patterns built from sub-matchers, and writes those
 * patterns back out as text. Each matcher class first tests for one node type. It then checks that
 * node's properties in a fixed order, using sub-matchers passed to its constructor. Match returns
 * one combined result, or the first failing property's own result. MultiMatchCompound is a lazy
 * iterator that passes the binding state through nested loops, so every way one property can match
 * carries into the next property, and it yields one state per complete combination. An optional
 * property passes only when the node's value being present agrees with the OptionMatcher being
 * Specified. GenerateMatchinePattern writes the type name and one "@`_.Prop` :" clause per
 * property, joined by "&" in the same order the properties are checked.
 */
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Linq;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Zenletia.Common.AST;
using System.Text;
namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TSqlTableOptionDistributionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields every binding state under which a TSqlTableOptionDistribution satisfies its
            /// four property matchers; a node of any other type yields nothing. Properties are
            /// visited in the order Value, Lpar, DistributionColumnName, Rpar, and each loop starts
            /// from the state produced by the loop around it. If Value matches two ways and the
            /// rest one way each, two states come out.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // __bs__ is the state handed to the next property matcher. Each loop overwrites it
                // with the alternative it is trying, and every outer loop resets it before going
                // deeper, so a state from an abandoned branch never reaches a later property.
                IMatchResult __bs__ = currBs;
                if (compound is TSqlTableOptionDistribution)
                {
                    global::Miberia.Transact.Sql.Ast.TSqlTableOptionDistribution __tmp__ = (global::Miberia.Transact.Sql.Ast.TSqlTableOptionDistribution)((object)compound);
                    foreach (IMatchResult __bi__ in ValuePropMatcher.MultiMatchCompound(__tmp__.Value, __bs__, ctxt))
                    {
                        IEnumerable<IMatchResult> __tmp__1;
                        __bs__ = __bi__;
                        // Lpar is optional. A present token is matched only when the option
                        // matcher is Specified; an absent token with an unspecified matcher lets
                        // the current state through unchanged.
                        if (__tmp__.Lpar.HasValue && LparPropMatcher.Specified)
                        {
                            __tmp__1 = (LparPropMatcher.Matcher.MultiMatchAtom(__tmp__.Lpar.Value, __bs__, ctxt));
                        }
                        else if (!__tmp__.Lpar.HasValue && !LparPropMatcher.Specified)
                        {
                            // SingleElementSequence wraps the current state as a one-item
                            // sequence, so the following loop runs exactly once with it.
                            __tmp__1 = (MatchResult.SingleElementSequence(__bs__));
                        }
                        else
                        {
                            // Presence and Specified disagree here, for example a node with a left
                            // parenthesis against a pattern that leaves Lpar unspecified. The test
                            // does not depend on the Value result, so leaving the Value loop ends
                            // the enumeration with no result.
                            break;
                        }
                        foreach (IMatchResult __bi__1 in __tmp__1)
                        {
                            IEnumerable<IMatchResult> __tmp__2;
                            __bs__ = __bi__1;
                            // The column-name list is cast to ISequence<SqlName> for the sequence
                            // matcher's MultiMatch, which receives 0 and the whole list.
                            foreach (IMatchResult __bi__2 in DistributionColumnNamePropMatcher.MultiMatch(0, ((global::Zenletia.Common.AST.ISequence<global::Miberia.AnsiSql.AST.SqlName>)(__tmp__.DistributionColumnName)), __bs__, ctxt))
                            {
                                __bs__ = __bi__2;
                                // Rpar gets the same presence-versus-Specified test as Lpar.
                                if (__tmp__.Rpar.HasValue && RparPropMatcher.Specified)
                                {
                                    __tmp__2 = (RparPropMatcher.Matcher.MultiMatchAtom(__tmp__.Rpar.Value, __bs__, ctxt));
                                }
                                else if (!__tmp__.Rpar.HasValue && !RparPropMatcher.Specified)
                                {
                                    __tmp__2 = (MatchResult.SingleElementSequence(__bs__));
                                }
                                else
                                {
                                    // yield break ends the whole iterator, not only this loop. The
                                    // test is the same for every alternative and runs before the
                                    // first yield, so a mismatch always means an empty sequence.
                                    yield break;
                                }
                                foreach (IMatchResult __bi__3 in __tmp__2)
                                {
                                    __bs__ = __bi__3;
                                    // Each yielded state is a full binding after all four
                                    // properties matched, produced lazily as the caller
                                    // enumerates.
                                    yield return __bs__;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(TSqlTableOptionDistribution _: (" followed by one parenthesized "@`_.Prop`
            /// :" clause each for Value, Lpar, DistributionColumnName and Rpar, then "))". Each
            /// clause body comes from that property's own matcher, so nested patterns are written
            /// inline.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlTableOptionDistribution _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" separates the property clauses, which appear in the same order
                // MultiMatchCompound checks them.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DistributionColumnName` :");
                DistributionColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property group opened by ": ("; the next line closes the outer
                // parenthesis opened first.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlTableOptionFileTable by its single compound FileTable property, using the
        /// sub-matcher given to the constructor.
        /// </summary>
        public class TSqlTableOptionFileTableMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the FileTable child. It is set once in the constructor and shared by
            /// Match, MultiMatchCompound and pattern generation.
            /// </summary>
            private IMatcher FileTablePropMatcher;
            public TSqlTableOptionFileTableMatcher(IMatcher FileTablePropMatcher)
            {
                this.FileTablePropMatcher = (FileTablePropMatcher);
            }

            /// <summary>
            /// Succeeds only if the node has the right type and FileTable matches. When the child
            /// fails, the child's own result is returned rather than MatchResult.Fail, so whatever
            /// that result carries is kept. Other node types give MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult __result;
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlTableOptionFileTable)
                {
                    IMatchResult __iresult;
                    global::Miberia.Transact.Sql.Ast.TSqlTableOptionFileTable __tmp__ = (global::Miberia.Transact.Sql.Ast.TSqlTableOptionFileTable)((object)compound);
                    // Starts from a success result, so Combine can fold each property result into
                    // it.
                    __result = (new MatchResult(true));
                    __iresult = (FileTablePropMatcher.MatchCompound(__tmp__.FileTable));
                    if (!__iresult.Success)
                    {
                        return __iresult;
                    }
                    // Only reached on success. Combine merges the child's result into the
                    // accumulated one.
                    __result = (__result.Combine(__iresult));
                }
                else
                {
                    __result = (MatchResult.Fail);
                }
                return __result;
            }
            /// <summary>
            /// Yields one state per way FileTable matches starting from currBs; a node of another
            /// type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult __bs__ = currBs;
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlTableOptionFileTable)
                {
                    global::Miberia.Transact.Sql.Ast.TSqlTableOptionFileTable __tmp__ = (global::Miberia.Transact.Sql.Ast.TSqlTableOptionFileTable)((object)compound);
                    foreach (IMatchResult __bi__ in FileTablePropMatcher.MultiMatchCompound(__tmp__.FileTable, __bs__, ctxt))
                    {
                        __bs__ = __bi__;
                        yield return __bs__;
                    }
                }
            }
            /// <summary>
            /// Produces "(TSqlTableOptionFileTable _: ((@`_.FileTable` :", then the child pattern,
            /// then ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlTableOptionFileTable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FileTable` :");
                FileTablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TSqlTableOptionHeap by type alone. It has no property matchers, so every node of
        /// that type matches.
        /// </summary>
        public class TSqlTableOptionHeapMatcher : BaseTypeMatcher
        {
            public TSqlTableOptionHeapMatcher()
            {
            }

            /// <summary>
            /// Success for a TSqlTableOptionHeap and MatchResult.Fail otherwise; no property is
            /// inspected.
            /// </summary>
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult __result;
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlTableOptionHeap)
                {
                    global::Miberia.Transact.Sql.Ast.TSqlTableOptionHeap __tmp__ = (global::Miberia.Transact.Sql.Ast.TSqlTableOptionHeap)((object)compound);
                    __result = (new MatchResult(true));
                }
                else
                {
                    __result = (MatchResult.Fail);
                }
                return __result;
            }
            /// <summary>
            /// For a heap node, yields currBs unchanged exactly once, adding no bindings; any other
            /// node type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult __bs__ = currBs;
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlTableOptionHeap)
                {
                    global::Miberia.Transact.Sql.Ast.TSqlTableOptionHeap __tmp__ = (global::Miberia.Transact.Sql.Ast.TSqlTableOptionHeap)((object)compound);
                    yield return __bs__;
                }
            }
            /// <summary>
            /// With no properties, the pattern is just "(TSqlTableOptionHeap _)" and has no ":
            /// (...)" group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlTableOptionHeap _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TSqlTableOptionMemoryOptimized by its OnOff property. OnOff is an atom, so
        /// MatchAtom and MultiMatchAtom are used instead of the compound forms.
        /// </summary>
        public class TSqlTableOptionMemoryOptimizedMatcher : BaseTypeMatcher
        {
            private IMatcher OnOffPropMatcher;
            public TSqlTableOptionMemoryOptimizedMatcher(IMatcher OnOffPropMatcher)
            {
                this.OnOffPropMatcher = (OnOffPropMatcher);
            }

            /// <summary>
            /// Tests the type, then OnOff through MatchAtom. A failing atom result is returned as
            /// it is, and a success is combined into the starting success.
            /// </summary>
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult __result;
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlTableOptionMemoryOptimized)
                {
                    IMatchResult __iresult;
                    global::Miberia.Transact.Sql.Ast.TSqlTableOptionMemoryOptimized __tmp__ = (global::Miberia.Transact.Sql.Ast.TSqlTableOptionMemoryOptimized)((object)compound);
                    __result = (new MatchResult(true));
                    __iresult = (OnOffPropMatcher.MatchAtom(__tmp__.OnOff));
                    if (!__iresult.Success)
                    {
                        return __iresult;
                    }
                    __result = (__result.Combine(__iresult));
                }
                else
                {
                    __result = (MatchResult.Fail);
                }
                return __result;
            }
            /// <summary>
            /// Yields one state per way OnOff matches from currBs, and nothing for other node
            /// types.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult __bs__ = currBs;
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlTableOptionMemoryOptimized)
                {
                    global::Miberia.Transact.Sql.Ast.TSqlTableOptionMemoryOptimized __tmp__ = (global::Miberia.Transact.Sql.Ast.TSqlTableOptionMemoryOptimized)((object)compound);
                    foreach (IMatchResult __bi__ in OnOffPropMatcher.MultiMatchAtom(__tmp__.OnOff, __bs__, ctxt))
                    {
                        __bs__ = __bi__;
                        yield return __bs__;
                    }
                }
            }
            /// <summary>
            /// Writes "(TSqlTableOptionMemoryOptimized _: ((@`_.OnOff` :", then the atom pattern,
            /// then ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlTableOptionMemoryOptimized _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OnOff` :");
                OnOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TSqlTableOptionPartition over three properties in order: PartitionColumnName as
        /// a compound, LeftRight as an optional atom, and BoundaryValue as a sequence of SqlExpr.
        /// </summary>
        public class TSqlTableOptionPartitionMatcher : BaseTypeMatcher
        {
            private IMatcher PartitionColumnNamePropMatcher;
            /// <summary>
            /// LeftRight may be absent on the node, so its matcher is an OptionMatcher whose
            /// Specified flag must agree with whether the node has a value.
            /// </summary>
            private OptionMatcher LeftRightPropMatcher;
            /// <summary>
            /// BoundaryValue is a list, so its matcher takes the whole sequence rather than one
            /// child.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> BoundaryValuePropMatcher;
            public TSqlTableOptionPartitionMatcher(IMatcher PartitionColumnNamePropMatcher, OptionMatcher LeftRightPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> BoundaryValuePropMatcher)
            {
                this.PartitionColumnNamePropMatcher = (PartitionColumnNamePropMatcher);
                this.LeftRightPropMatcher = (LeftRightPropMatcher);
                this.BoundaryValuePropMatcher = (BoundaryValuePropMatcher);
            }

            /// <summary>
            /// Checks the properties in order and stops at the first failure, returning that
            /// property's result; later properties are not examined. For example, a failing
            /// PartitionColumnName returns before LeftRight is read.
            /// </summary>
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult __result;
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlTableOptionPartition)
                {
                    IMatchResult __iresult;
                    global::Miberia.Transact.Sql.Ast.TSqlTableOptionPartition __tmp__ = (global::Miberia.Transact.Sql.Ast.TSqlTableOptionPartition)((object)compound);
                    __result = (new MatchResult(true));
                    __iresult = (PartitionColumnNamePropMatcher.MatchCompound(__tmp__.PartitionColumnName));
                    if (!__iresult.Success)
                    {
                        return __iresult;
                    }
                    __result = (__result.Combine(__iresult));
                    // There are four cases: value present and matcher Specified, so the atom is
                    // matched; both absent, so success; present but unspecified, or absent but
                    // Specified, so MatchResult.Fail.
                    if (__tmp__.LeftRight.HasValue && LeftRightPropMatcher.Specified)
                    {
                        __iresult = (LeftRightPropMatcher.Matcher.MatchAtom(__tmp__.LeftRight.Value));
                    }
                    else if (!__tmp__.LeftRight.HasValue && !LeftRightPropMatcher.Specified)
                    {
                        __iresult = (new MatchResult(true));
                    }
                    else
                    {
                        __iresult = (MatchResult.Fail);
                    }
                    if (!__iresult.Success)
                    {
                        return __iresult;
                    }
                    __result = (__result.Combine(__iresult));
                    // The sequence matcher receives 0 and the whole BoundaryValue list, and its
                    // result is checked like any other property's.
                    __iresult = (BoundaryValuePropMatcher.Match(0, __tmp__.BoundaryValue));
                    if (!__iresult.Success)
                    {
                        return __iresult;
                    }
                    __result = (__result.Combine(__iresult));
                }
                else
                {
                    __result = (MatchResult.Fail);
                }
                return __result;
            }
            /// <summary>
            /// Nested enumeration: each PartitionColumnName state feeds the LeftRight step, and
            /// each of its states feeds the BoundaryValue sequence matcher. Every innermost state
            /// is yielded, so the count is the product of the alternatives along each path.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult __bs__ = currBs;
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlTableOptionPartition)
                {
                    global::Miberia.Transact.Sql.Ast.TSqlTableOptionPartition __tmp__ = (global::Miberia.Transact.Sql.Ast.TSqlTableOptionPartition)((object)compound);
                    foreach (IMatchResult __bi__ in PartitionColumnNamePropMatcher.MultiMatchCompound(__tmp__.PartitionColumnName, __bs__, ctxt))
                    {
                        IEnumerable<IMatchResult> __tmp__1;
                        __bs__ = __bi__;
                        if (__tmp__.LeftRight.HasValue && LeftRightPropMatcher.Specified)
                        {
                            __tmp__1 = (LeftRightPropMatcher.Matcher.MultiMatchAtom(__tmp__.LeftRight.Value, __bs__, ctxt));
                        }
                        else if (!__tmp__.LeftRight.HasValue && !LeftRightPropMatcher.Specified)
                        {
                            // When LeftRight is absent and unspecified, the current state passes
                            // on as a one-item sequence.
                            __tmp__1 = (MatchResult.SingleElementSequence(__bs__));
                        }
                        else
                        {
                            // On a presence-versus-Specified mismatch, break leaves the
                            // PartitionColumnName loop and the iterator finishes. The test ignores
                            // the column-name result, so no state is ever yielded.
                            break;
                        }
                        foreach (IMatchResult __bi__1 in __tmp__1)
                        {
                            __bs__ = __bi__1;
                            foreach (IMatchResult __bi__2 in BoundaryValuePropMatcher.MultiMatch(0, __tmp__.BoundaryValue, __bs__, ctxt))
                            {
                                __bs__ = __bi__2;
                                yield return __bs__;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes three "&amp;"-joined clauses, for PartitionColumnName, LeftRight and
            /// BoundaryValue, inside "(TSqlTableOptionPartition _: (" and "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlTableOptionPartition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartitionColumnName` :");
                PartitionColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LeftRight` :");
                LeftRightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BoundaryValue` :");
                BoundaryValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TSqlTableOptionRemote, whose Value holds one of two alternatives. The
        /// ChoiceMatcher carries a Kind that must equal the node's Kind before the inner matcher is
        /// used.
        /// </summary>
        public class TSqlTableOptionRemoteMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Kind selects which alternative the pattern expects, and Matcher is applied to that
            /// alternative.
            /// </summary>
            private ChoiceMatcher ValuePropMatcher;
            public TSqlTableOptionRemoteMatcher(ChoiceMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = (ValuePropMatcher);
            }

            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult __result;
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlTableOptionRemote)
                {
                    IMatchResult __iresult;
                    global::Miberia.Transact.Sql.Ast.TSqlTableOptionRemote __tmp__ = (global::Miberia.Transact.Sql.Ast.TSqlTableOptionRemote)((object)compound);
                    __result = (new MatchResult(true));
                    // The kinds must agree first. A node holding its second alternative (Kind 2)
                    // checked against a matcher with Kind 1 fails without calling the inner
                    // matcher.
                    if (__tmp__.Value.Kind == ValuePropMatcher.Kind)
                    {
                        // Kind 1 reads Value1 and Kind 2 reads Value2, and both go to the same
                        // inner matcher; any other Kind gives Fail.
                        if (__tmp__.Value.Kind == 1)
                        {
                            __iresult = (ValuePropMatcher.Matcher.MatchCompound(__tmp__.Value.Value1));
                        }
                        else if (__tmp__.Value.Kind == 2)
                        {
                            __iresult = (ValuePropMatcher.Matcher.MatchCompound(__tmp__.Value.Value2));
                        }
                        else
                        {
                            __iresult = (MatchResult.Fail);
                        }
                    }
                    else
                    {
                        __iresult = (MatchResult.Fail);
                    }
                    if (!__iresult.Success)
                    {
                        return __iresult;
                    }
                    __result = (__result.Combine(__iresult));
                }
                else
                {
                    __result = (MatchResult.Fail);
                }
                return __result;
            }
            /// <summary>
            /// Uses the same Kind dispatch as Match and yields one state per way the chosen
            /// alternative matches. A Kind mismatch, a Kind other than 1 or 2, or another node type
            /// yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult __bs__ = currBs;
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlTableOptionRemote)
                {
                    global::Miberia.Transact.Sql.Ast.TSqlTableOptionRemote __tmp__ = (global::Miberia.Transact.Sql.Ast.TSqlTableOptionRemote)((object)compound);
                    if (__tmp__.Value.Kind == ValuePropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> __tmp__1;
                        if (__tmp__.Value.Kind == 1)
                        {
                            __tmp__1 = (ValuePropMatcher.Matcher.MultiMatchCompound(__tmp__.Value.Value1, __bs__, ctxt));
                        }
                        else if (__tmp__.Value.Kind == 2)
                        {
                            __tmp__1 = (ValuePropMatcher.Matcher.MultiMatchCompound(__tmp__.Value.Value2, __bs__, ctxt));
                        }
                        else
                        {
                            yield break;
                        }
                        foreach (IMatchResult __bi__ in __tmp__1)
                        {
                            __bs__ = __bi__;
                            yield return __bs__;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(TSqlTableOptionRemote _: ((@`_.Value` :", then the choice matcher's
            /// pattern, then ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlTableOptionRemote _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TSqlTableOptionSystemVersioning by a required OnOff atom followed by an optional
        /// compound Body.
        /// </summary>
        public class TSqlTableOptionSystemVersioningMatcher : BaseTypeMatcher
        {
            private IMatcher OnOffPropMatcher;
            /// <summary>
            /// OptionMatcher for Body; its Specified flag must agree with whether the node has a
            /// Body.
            /// </summary>
            private OptionMatcher BodyPropMatcher;
            public TSqlTableOptionSystemVersioningMatcher(IMatcher OnOffPropMatcher, OptionMatcher BodyPropMatcher)
            {
                this.OnOffPropMatcher = (OnOffPropMatcher);
                this.BodyPropMatcher = (BodyPropMatcher);
            }

            /// <summary>
            /// OnOff must match first. Body then follows the presence-versus-Specified rule, in
            /// which both absent counts as success and any disagreement fails.
            /// </summary>
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult __result;
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlTableOptionSystemVersioning)
                {
                    IMatchResult __iresult;
                    global::Miberia.Transact.Sql.Ast.TSqlTableOptionSystemVersioning __tmp__ = (global::Miberia.Transact.Sql.Ast.TSqlTableOptionSystemVersioning)((object)compound);
                    __result = (new MatchResult(true));
                    __iresult = (OnOffPropMatcher.MatchAtom(__tmp__.OnOff));
                    if (!__iresult.Success)
                    {
                        return __iresult;
                    }
                    __result = (__result.Combine(__iresult));
                    if (__tmp__.Body.HasValue && BodyPropMatcher.Specified)
                    {
                        __iresult = (BodyPropMatcher.Matcher.MatchCompound(__tmp__.Body.Value));
                    }
                    else if (!__tmp__.Body.HasValue && !BodyPropMatcher.Specified)
                    {
                        __iresult = (new MatchResult(true));
                    }
                    else
                    {
                        __iresult = (MatchResult.Fail);
                    }
                    if (!__iresult.Success)
                    {
                        return __iresult;
                    }
                    __result = (__result.Combine(__iresult));
                }
                else
                {
                    __result = (MatchResult.Fail);
                }
                return __result;
            }
            /// <summary>
            /// Body is tried from each OnOff state. A presence mismatch breaks out of the OnOff
            /// loop before any yield, so nothing is produced.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult __bs__ = currBs;
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlTableOptionSystemVersioning)
                {
                    global::Miberia.Transact.Sql.Ast.TSqlTableOptionSystemVersioning __tmp__ = (global::Miberia.Transact.Sql.Ast.TSqlTableOptionSystemVersioning)((object)compound);
                    foreach (IMatchResult __bi__ in OnOffPropMatcher.MultiMatchAtom(__tmp__.OnOff, __bs__, ctxt))
                    {
                        IEnumerable<IMatchResult> __tmp__1;
                        __bs__ = __bi__;
                        if (__tmp__.Body.HasValue && BodyPropMatcher.Specified)
                        {
                            __tmp__1 = (BodyPropMatcher.Matcher.MultiMatchCompound(__tmp__.Body.Value, __bs__, ctxt));
                        }
                        else if (!__tmp__.Body.HasValue && !BodyPropMatcher.Specified)
                        {
                            __tmp__1 = (MatchResult.SingleElementSequence(__bs__));
                        }
                        else
                        {
                            break;
                        }
                        foreach (IMatchResult __bi__1 in __tmp__1)
                        {
                            __bs__ = __bi__1;
                            yield return __bs__;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes OnOff and Body clauses joined by "&amp;" inside
            /// "(TSqlTableOptionSystemVersioning _: (" and "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlTableOptionSystemVersioning _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OnOff` :");
                OnOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TSqlTableStretchOptions in this order: optional compound FilterPredicate,
        /// optional atom Comma, then required compound MigrationState.
        /// </summary>
        public class TSqlTableStretchOptionsMatcher : BaseTypeMatcher
        {
            private OptionMatcher FilterPredicatePropMatcher;
            /// <summary>
            /// Comma is an optional atom, so this matcher's Matcher is applied through MatchAtom
            /// and MultiMatchAtom.
            /// </summary>
            private OptionMatcher CommaPropMatcher;
            private IMatcher MigrationStatePropMatcher;
            public TSqlTableStretchOptionsMatcher(OptionMatcher FilterPredicatePropMatcher, OptionMatcher CommaPropMatcher, IMatcher MigrationStatePropMatcher)
            {
                this.FilterPredicatePropMatcher = (FilterPredicatePropMatcher);
                this.CommaPropMatcher = (CommaPropMatcher);
                this.MigrationStatePropMatcher = (MigrationStatePropMatcher);
            }

            /// <summary>
            /// Each optional property needs its presence on the node to agree with Specified on its
            /// matcher. MigrationState always goes through its matcher, and the first failure among
            /// the three is returned.
            /// </summary>
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult __result;
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlTableStretchOptions)
                {
                    IMatchResult __iresult;
                    global::Miberia.Transact.Sql.Ast.TSqlTableStretchOptions __tmp__ = (global::Miberia.Transact.Sql.Ast.TSqlTableStretchOptions)((object)compound);
                    __result = (new MatchResult(true));
                    if (__tmp__.FilterPredicate.HasValue && FilterPredicatePropMatcher.Specified)
                    {
                        __iresult = (FilterPredicatePropMatcher.Matcher.MatchCompound(__tmp__.FilterPredicate.Value));
                    }
                    else if (!__tmp__.FilterPredicate.HasValue && !FilterPredicatePropMatcher.Specified)
                    {
                        __iresult = (new MatchResult(true));
                    }
                    else
                    {
                        __iresult = (MatchResult.Fail);
                    }
                    if (!__iresult.Success)
                    {
                        return __iresult;
                    }
                    __result = (__result.Combine(__iresult));
                    if (__tmp__.Comma.HasValue && CommaPropMatcher.Specified)
                    {
                        __iresult = (CommaPropMatcher.Matcher.MatchAtom(__tmp__.Comma.Value));
                    }
                    else if (!__tmp__.Comma.HasValue && !CommaPropMatcher.Specified)
                    {
                        __iresult = (new MatchResult(true));
                    }
                    else
                    {
                        __iresult = (MatchResult.Fail);
                    }
                    if (!__iresult.Success)
                    {
                        return __iresult;
                    }
                    __result = (__result.Combine(__iresult));
                    __iresult = (MigrationStatePropMatcher.MatchCompound(__tmp__.MigrationState));
                    if (!__iresult.Success)
                    {
                        return __iresult;
                    }
                    __result = (__result.Combine(__iresult));
                }
                else
                {
                    __result = (MatchResult.Fail);
                }
                return __result;
            }
            /// <summary>
            /// The FilterPredicate check runs before any loop, so a mismatch there uses yield
            /// break. The Comma check runs inside the FilterPredicate loop and uses break, which
            /// also ends the iterator because no code follows that loop.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult __bs__ = currBs;
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlTableStretchOptions)
                {
                    global::Miberia.Transact.Sql.Ast.TSqlTableStretchOptions __tmp__ = (global::Miberia.Transact.Sql.Ast.TSqlTableStretchOptions)((object)compound);
                    IEnumerable<IMatchResult> __tmp__1;
                    if (__tmp__.FilterPredicate.HasValue && FilterPredicatePropMatcher.Specified)
                    {
                        __tmp__1 = (FilterPredicatePropMatcher.Matcher.MultiMatchCompound(__tmp__.FilterPredicate.Value, __bs__, ctxt));
                    }
                    else if (!__tmp__.FilterPredicate.HasValue && !FilterPredicatePropMatcher.Specified)
                    {
                        // An absent, unspecified FilterPredicate passes the state on unchanged as
                        // a one-item sequence.
                        __tmp__1 = (MatchResult.SingleElementSequence(__bs__));
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (IMatchResult __bi__ in __tmp__1)
                    {
                        IEnumerable<IMatchResult> __tmp__2;
                        __bs__ = __bi__;
                        if (__tmp__.Comma.HasValue && CommaPropMatcher.Specified)
                        {
                            __tmp__2 = (CommaPropMatcher.Matcher.MultiMatchAtom(__tmp__.Comma.Value, __bs__, ctxt));
                        }
                        else if (!__tmp__.Comma.HasValue && !CommaPropMatcher.Specified)
                        {
                            __tmp__2 = (MatchResult.SingleElementSequence(__bs__));
                        }
                        else
                        {
                            break;
                        }
                        foreach (IMatchResult __bi__1 in __tmp__2)
                        {
                            __bs__ = __bi__1;
                            // Every state that survives both optional steps goes to
                            // MigrationState, and each of its states is a complete match.
                            foreach (IMatchResult __bi__2 in MigrationStatePropMatcher.MultiMatchCompound(__tmp__.MigrationState, __bs__, ctxt))
                            {
                                __bs__ = __bi__2;
                                yield return __bs__;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes FilterPredicate, Comma and MigrationState clauses, joined by "&amp;", inside
            /// "(TSqlTableStretchOptions _: (" and "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlTableStretchOptions _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FilterPredicate` :");
                FilterPredicatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MigrationState` :");
                MigrationStatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TSqlAsFileTable by type alone, like the heap matcher: success for that type, one
        /// unchanged state from MultiMatchCompound, and the pattern "(TSqlAsFileTable _)".
        /// </summary>
        public class TSqlAsFileTableMatcher : BaseTypeMatcher
        {
            public TSqlAsFileTableMatcher()
            {
            }
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult __result;
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlAsFileTable)
                {
                    global::Miberia.Transact.Sql.Ast.TSqlAsFileTable __tmp__ = (global::Miberia.Transact.Sql.Ast.TSqlAsFileTable)((object)compound);
                    __result = (new MatchResult(true));
                }
                else
                {
                    __result = (MatchResult.Fail);
                }
                return __result;
            }
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult __bs__ = currBs;
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlAsFileTable)
                {
                    global::Miberia.Transact.Sql.Ast.TSqlAsFileTable __tmp__ = (global::Miberia.Transact.Sql.Ast.TSqlAsFileTable)((object)compound);
                    // The node has no properties to bind, so the incoming state is yielded once as
                    // it is.
                    yield return __bs__;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlAsFileTable _");
                builder.Append(")");
            }
        }

        public partial class TSqlPeriodSystemTimeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matchers for the SystemStartTimeColumn and SystemEndTimeColumn properties, each
            /// set once by the constructor.
            /// </summary>
            private IMatcher SystemStartTimeColumnPropMatcher;
            private IMatcher SystemEndTimeColumnPropMatcher;
            /// <summary>
            /// Stores both matchers exactly as given; neither argument is checked here.
            /// </summary>
            public TSqlPeriodSystemTimeMatcher(IMatcher SystemStartTimeColumnPropMatcher, IMatcher SystemEndTimeColumnPropMatcher)
            {
                this.SystemStartTimeColumnPropMatcher = (SystemStartTimeColumnPropMatcher);
                this.SystemEndTimeColumnPropMatcher = (SystemEndTimeColumnPropMatcher);
            }
        }
    }
}
