/*
 * Provides type-specific matchers for SQL AST nodes. Each matcher first checks that a compound
 * node is of one node type, then passes each of that node's properties to a child matcher given in
 * its constructor. Match returns a single result: it stops at the first failing property, and
 * otherwise folds the property results together with Combine. MultiMatchCompound is lazy and
 * yields one result per combination the child matchers produce, with one nested loop per property,
 * so each child starts from the result chosen by the previous one. GenerateMatchinePattern writes
 * a textual pattern with the same structure and recurses into the child matchers for each
 * property.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdShowQueryLoggingMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The given matcher is applied to the node's On property by all three operations
            /// below, so it decides what this matcher accepts beyond the node type.
            /// </summary>
            public TdShowQueryLoggingMatcher(IMatcher OnPropMatcher)
            {
                this.OnPropMatcher = OnPropMatcher;
            }
            /// <summary>
            /// The type test comes first. Any other node type gives MatchResult.Fail without the On
            /// matcher being consulted.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdShowQueryLogging)
                {
                    var compObj = (TdShowQueryLogging) compound;
                    // Starts from an empty success, so a node whose only property matches returns
                    // that property's result combined onto a plain success.
                    var res = new MatchResult(true);

                    // On is a compound, so the compound variant of the child matcher is used here.
                    var m_On = OnPropMatcher.MatchCompound(compObj.On);
                    // A failing child result is returned unchanged instead of MatchResult.Fail, so
                    // whatever the child put in its failure reaches the caller.
                    if (!m_On.Success) return m_On;
                    res = res.Combine(m_On);
                    
                    return res;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Starts from the caller's result currBs and yields one result for each match the On
            /// matcher produces from it. A node of another type yields an empty sequence, which the
            /// caller's foreach sees as no match at all.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is TdShowQueryLogging)
                {
                    var compObj = (TdShowQueryLogging) compound;

                    // currBs is passed down so that the child can extend or check against results
                    // already gathered earlier in the enclosing match.
                    foreach (var m_On in OnPropMatcher.MultiMatchCompound(compObj.On, res, ctxt))
                    {
                        res = m_On;
                        yield return res;
                    }
                }
            }

            /// <summary>
            /// Emits "(TdShowQueryLogging _: ((@`_.On` :" followed by the child's own pattern and
            /// then ")))". Each opening parenthesis appended here is closed by one of the three at
            /// the end.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdShowQueryLogging _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.On` :");
                OnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches drop-procedure statement nodes by delegating their ProcedureName to a single
        /// child matcher.
        /// </summary>
        public class TdDropProcedureStatementMatcher : BaseTypeMatcher
        {
           
            /// <summary>
            /// Child matcher for ProcedureName. It is assigned only in the constructor and used by
            /// Match, MultiMatchCompound and pattern generation alike.
            /// </summary>
            IMatcher ProcedureNamePropMatcher;
            public TdDropProcedureStatementMatcher(IMatcher ProcedureNamePropMatcher)
            {
                this.ProcedureNamePropMatcher = ProcedureNamePropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for other node types, and otherwise the ProcedureName
            /// result combined onto an initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdDropProcedureStatement)
                {
                    var compObj = (TdDropProcedureStatement) compound;
                    var res = new MatchResult(true);

                    var m_ProcedureName = ProcedureNamePropMatcher.MatchCompound(compObj.ProcedureName);
                    // Short-circuits with the child's own failure result, so nothing after this
                    // point runs for a non-matching name.
                    if (!m_ProcedureName.Success) return m_ProcedureName;
                    res = res.Combine(m_ProcedureName);
                    
                    return res;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Lazy: nothing is matched until the caller enumerates. Each yielded value is the
            /// result the ProcedureName matcher produced starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is TdDropProcedureStatement)
                {
                    var compObj = (TdDropProcedureStatement) compound;

                    foreach (var m_ProcedureName in ProcedureNamePropMatcher.MultiMatchCompound(compObj.ProcedureName, res, ctxt))
                    {
                        res = m_ProcedureName;
                        yield return res;
                    }
                }
            }

            /// <summary>
            /// For a child pattern P this writes "(TdDropProcedureStatement _: ((@`_.ProcedureName`
            /// :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDropProcedureStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ProcedureName` :");
                ProcedureNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdBashTemplatedName nodes, whose Name property is handled as an atom, not as a
        /// compound.
        /// </summary>
        public class TdBashTemplatedNameMatcher : BaseTypeMatcher
        {
           
            /// <summary>
            /// Child matcher applied to Name through its atom entry points, MatchAtom and
            /// MultiMatchAtom.
            /// </summary>
            IMatcher NamePropMatcher;
            public TdBashTemplatedNameMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdBashTemplatedName)
                {
                    var compObj = (TdBashTemplatedName) compound;
                    var res = new MatchResult(true);

                    // Name is passed to MatchAtom. The compound variant used by the other matchers
                    // in this file would be the wrong entry point for this property.
                    var m_Name = NamePropMatcher.MatchAtom(compObj.Name);
                    if (!m_Name.Success) return m_Name;
                    res = res.Combine(m_Name);
                    
                    return res;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields every atom match of Name that the child produces from currBs. Other node
            /// types yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is TdBashTemplatedName)
                {
                    var compObj = (TdBashTemplatedName) compound;

                    // The atom variant of multi-matching mirrors the MatchAtom call in Match, so
                    // both paths treat Name the same way.
                    foreach (var m_Name in NamePropMatcher.MultiMatchAtom(compObj.Name, res, ctxt))
                    {
                        res = m_Name;
                        yield return res;
                    }
                }
            }

            /// <summary>
            /// Writes "(TdBashTemplatedName _: ((@`_.Name` :" then the child's pattern, then ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdBashTemplatedName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdAllOperations nodes, which have no properties to check, so the node type alone
        /// decides the outcome.
        /// </summary>
        public class TdAllOperationsMatcher : BaseTypeMatcher
        {
           
            /// <summary>
            /// Takes no child matchers because there is nothing below the node type to constrain.
            /// </summary>
            public TdAllOperationsMatcher()
            {
            }
            /// <summary>
            /// Succeeds with a fresh MatchResult(true) for a TdAllOperations node and fails for
            /// anything else.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdAllOperations)
                {
                    var compObj = (TdAllOperations) compound;
                    var res = new MatchResult(true);

                    
                    return res;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// For a matching node, yields currBs unchanged exactly once, so earlier results pass
            /// through untouched. Any other node yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is TdAllOperations)
                {
                    var compObj = (TdAllOperations) compound;

                    
                    yield return res;
                }
            }

            /// <summary>
            /// The pattern has no property section; the whole output is "(TdAllOperations _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAllOperations _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdGrantOperation nodes by type alone, with no properties to check.
        /// </summary>
        public class TdGrantOperationMatcher : BaseTypeMatcher
        {
           
            public TdGrantOperationMatcher()
            {
            }
            /// <summary>
            /// A TdGrantOperation gives a fresh success carrying nothing from child matchers. Any
            /// other node gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdGrantOperation)
                {
                    var compObj = (TdGrantOperation) compound;
                    var res = new MatchResult(true);

                    
                    return res;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Passes currBs through once on a type match, and yields nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is TdGrantOperation)
                {
                    var compObj = (TdGrantOperation) compound;

                    
                    yield return res;
                }
            }

            /// <summary>
            /// Produces "(TdGrantOperation _)", the same shape as the other property-less matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdGrantOperation _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdOperation nodes by running a sequence matcher over their Operations list of
        /// SqlIdent elements.
        /// </summary>
        public class TdOperationMatcher : BaseTypeMatcher
        {
           
            /// <summary>
            /// Sequence matcher typed to SqlIdent, so it works on the whole Operations list rather
            /// than on one node.
            /// </summary>
            ISeqMatcher<SqlIdent> OperationsPropMatcher;
            public TdOperationMatcher(ISeqMatcher<SqlIdent> OperationsPropMatcher)
            {
                this.OperationsPropMatcher = OperationsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdOperation)
                {
                    var compObj = (TdOperation) compound;
                    var res = new MatchResult(true);

                    // The sequence matcher gets 0 together with the full Operations list. Its
                    // result is treated like any other child result: returned as is on failure,
                    // combined on success.
                    var m_Operations = OperationsPropMatcher.Match(0, compObj.Operations);
                    if (!m_Operations.Success) return m_Operations;
                    res = res.Combine(m_Operations);
                    
                    return res;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields every result the sequence matcher's MultiMatch produces for Operations,
            /// starting from currBs. A sequence matcher can yield several results for one list, and
            /// each is passed on separately.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is TdOperation)
                {
                    var compObj = (TdOperation) compound;

                    foreach (var m_Operations in OperationsPropMatcher.MultiMatch(0, compObj.Operations, res, ctxt))
                    {
                        res = m_Operations;
                        yield return res;
                    }
                }
            }

            /// <summary>
            /// Writes "(TdOperation _: ((@`_.Operations` :" followed by the sequence matcher's
            /// pattern and ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdOperation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Operations` :");
                OperationsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdOperationsList nodes, whose Operations list holds ISqlGrant elements, through
        /// a sequence matcher.
        /// </summary>
        public class TdOperationsListMatcher : BaseTypeMatcher
        {
           
            /// <summary>
            /// The element type here is ISqlGrant, which separates this matcher from the
            /// SqlIdent-based TdOperationMatcher above even though both read a property named
            /// Operations.
            /// </summary>
            ISeqMatcher<ISqlGrant> OperationsPropMatcher;
            public TdOperationsListMatcher(ISeqMatcher<ISqlGrant> OperationsPropMatcher)
            {
                this.OperationsPropMatcher = OperationsPropMatcher;
            }
            /// <summary>
            /// Fails immediately for other node types. Otherwise the result depends entirely on the
            /// sequence matcher run from 0 over Operations.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdOperationsList)
                {
                    var compObj = (TdOperationsList) compound;
                    var res = new MatchResult(true);

                    var m_Operations = OperationsPropMatcher.Match(0, compObj.Operations);
                    if (!m_Operations.Success) return m_Operations;
                    res = res.Combine(m_Operations);
                    
                    return res;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Each yielded result comes from one way the ISqlGrant sequence matched, starting from
            /// currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is TdOperationsList)
                {
                    var compObj = (TdOperationsList) compound;

                    foreach (var m_Operations in OperationsPropMatcher.MultiMatch(0, compObj.Operations, res, ctxt))
                    {
                        res = m_Operations;
                        yield return res;
                    }
                }
            }

            /// <summary>
            /// Writes "(TdOperationsList _: ((@`_.Operations` :" then the sequence pattern, then
            /// ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdOperationsList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Operations` :");
                OperationsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdEql nodes through three properties: Left and Right are compounds, and Alias is
        /// optional and checked against an OptionMatcher.
        /// </summary>
        public class TdEqlMatcher : BaseTypeMatcher
        {
           
            IMatcher LeftPropMatcher;
            /// <summary>
            /// OptionMatcher records whether an alias pattern was specified. When it was, its
            /// Matcher checks the alias value.
            /// </summary>
            OptionMatcher AliasPropMatcher;
            IMatcher RightPropMatcher;
            public TdEqlMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Checks Left, Alias and Right in that order and returns the first failing result. A
            /// later property is never evaluated once an earlier one fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdEql)
                {
                    var compObj = (TdEql) compound;
                    var res = new MatchResult(true);

                    var m_Left = LeftPropMatcher.MatchCompound(compObj.Left);
                    if (!m_Left.Success) return m_Left;
                    res = res.Combine(m_Left);
                    // There are four cases. If both the node's alias and the pattern are present,
                    // the inner matcher decides. If both are absent, the result is success. If
                    // only one side is present, the result is Fail. For example, a node with no
                    // alias against a specified alias pattern fails here.
                    var m_Alias = compObj.Alias.HasValue && AliasPropMatcher.Specified ?
                        AliasPropMatcher.Matcher.MatchAtom(compObj.Alias.Value) :
                    !compObj.Alias.HasValue && !AliasPropMatcher.Specified ?
                        new MatchResult(true) :
                        MatchResult.Fail;
                    if (!m_Alias.Success) return m_Alias;
                    res = res.Combine(m_Alias);
                    // Right is reached only after Left and Alias have both succeeded and been
                    // combined into res.
                    var m_Right = RightPropMatcher.MatchCompound(compObj.Right);
                    if (!m_Right.Success) return m_Right;
                    res = res.Combine(m_Right);
                    
                    return res;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Nested loops act as backtracking. For each Left match, every Alias outcome is tried,
            /// and for each of those, every Right match is yielded, so the results are the cross
            /// product of the three.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is TdEql)
                {
                    var compObj = (TdEql) compound;

                    foreach (var m_Left in LeftPropMatcher.MultiMatchCompound(compObj.Left, res, ctxt))
                    {
                        // res is overwritten with the current Left candidate before the Alias
                        // sequence is built, so that sequence starts from the bindings of this
                        // Left match.
                        res = m_Left;
                        // Follows the same four cases as Match. When both sides are absent, the
                        // current result passes through once. When only one side is present, the
                        // empty sequence skips the Right loop for this Left candidate.
                        foreach (var m_Alias in compObj.Alias.HasValue && AliasPropMatcher.Specified ?
                            AliasPropMatcher.Matcher.MultiMatchAtom(compObj.Alias.Value, res, ctxt) :
                        !compObj.Alias.HasValue && !AliasPropMatcher.Specified ?
                            MatchResult.SingleElementSequence(res) :
                            Enumerable.Empty<IMatchResult>())
                        {
                            res = m_Alias;
                            // Right starts from the result of the current Alias choice. On the
                            // next Alias iteration, res is overwritten again before Right runs.
                            foreach (var m_Right in RightPropMatcher.MultiMatchCompound(compObj.Right, res, ctxt))
                            {
                                res = m_Right;
                                yield return res;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Property patterns are joined with "&amp;". With child patterns L, A and R the output
            /// is "(TdEql _: ((@`_.Left` :L)&amp;(@`_.Alias` :A)&amp;(@`_.Right` :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdEql _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                // The OptionMatcher writes its own pattern, whether or not an alias was specified.
                AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdGt nodes using the same Left, optional Alias and Right scheme as TdEqlMatcher.
        /// Only the node type differs.
        /// </summary>
        public class TdGtMatcher : BaseTypeMatcher
        {
           
            IMatcher LeftPropMatcher;
            OptionMatcher AliasPropMatcher;
            IMatcher RightPropMatcher;
            public TdGtMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Short-circuits on the first failing property, and gives MatchResult.Fail if the node
            /// is not a TdGt.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdGt)
                {
                    var compObj = (TdGt) compound;
                    var res = new MatchResult(true);

                    var m_Left = LeftPropMatcher.MatchCompound(compObj.Left);
                    if (!m_Left.Success) return m_Left;
                    res = res.Combine(m_Left);
                    // The alias check succeeds only when node and pattern agree on whether an
                    // alias exists, and then only if the inner matcher accepts the value.
                    var m_Alias = compObj.Alias.HasValue && AliasPropMatcher.Specified ?
                        AliasPropMatcher.Matcher.MatchAtom(compObj.Alias.Value) :
                    !compObj.Alias.HasValue && !AliasPropMatcher.Specified ?
                        new MatchResult(true) :
                        MatchResult.Fail;
                    if (!m_Alias.Success) return m_Alias;
                    res = res.Combine(m_Alias);
                    var m_Right = RightPropMatcher.MatchCompound(compObj.Right);
                    if (!m_Right.Success) return m_Right;
                    res = res.Combine(m_Right);
                    
                    return res;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Each Left match feeds the Alias choices, and each Alias choice feeds the Right
            /// matches. Every completed chain is yielded in turn.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is TdGt)
                {
                    var compObj = (TdGt) compound;

                    foreach (var m_Left in LeftPropMatcher.MultiMatchCompound(compObj.Left, res, ctxt))
                    {
                        res = m_Left;
                        // The empty sequence for a presence mismatch means this Left candidate
                        // contributes no results, and enumeration moves on to the next one.
                        foreach (var m_Alias in compObj.Alias.HasValue && AliasPropMatcher.Specified ?
                            AliasPropMatcher.Matcher.MultiMatchAtom(compObj.Alias.Value, res, ctxt) :
                        !compObj.Alias.HasValue && !AliasPropMatcher.Specified ?
                            MatchResult.SingleElementSequence(res) :
                            Enumerable.Empty<IMatchResult>())
                        {
                            res = m_Alias;
                            foreach (var m_Right in RightPropMatcher.MultiMatchCompound(compObj.Right, res, ctxt))
                            {
                                res = m_Right;
                                yield return res;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(TdGt _: (" followed by the three "@`_.Prop` :" sections joined with
            /// "&amp;", then "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdGt _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdGtEq nodes with the same three-property scheme as the equality and
        /// greater-than matchers.
        /// </summary>
        public class TdGtEqMatcher : BaseTypeMatcher
        {
           
            IMatcher LeftPropMatcher;
            OptionMatcher AliasPropMatcher;
            IMatcher RightPropMatcher;
            public TdGtEqMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Left is evaluated first, then Alias, then Right. The first failure is returned
            /// unchanged, and the type mismatch case gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdGtEq)
                {
                    var compObj = (TdGtEq) compound;
                    var res = new MatchResult(true);

                    var m_Left = LeftPropMatcher.MatchCompound(compObj.Left);
                    if (!m_Left.Success) return m_Left;
                    res = res.Combine(m_Left);
                    // If an alias is present on only one side, whether in the node or in the
                    // pattern, the result is Fail before Right is examined.
                    var m_Alias = compObj.Alias.HasValue && AliasPropMatcher.Specified ?
                        AliasPropMatcher.Matcher.MatchAtom(compObj.Alias.Value) :
                    !compObj.Alias.HasValue && !AliasPropMatcher.Specified ?
                        new MatchResult(true) :
                        MatchResult.Fail;
                    if (!m_Alias.Success) return m_Alias;
                    res = res.Combine(m_Alias);
                    var m_Right = RightPropMatcher.MatchCompound(compObj.Right);
                    if (!m_Right.Success) return m_Right;
                    res = res.Combine(m_Right);
                    
                    return res;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields nothing for non-TdGtEq nodes. Otherwise it yields one result per combination
            /// of Left, Alias and Right matches, each starting from the result before it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is TdGtEq)
                {
                    var compObj = (TdGtEq) compound;

                    foreach (var m_Left in LeftPropMatcher.MultiMatchCompound(compObj.Left, res, ctxt))
                    {
                        res = m_Left;
                        // An unspecified pattern against a node with no alias keeps the current
                        // result and yields it once, so Right still runs.
                        foreach (var m_Alias in compObj.Alias.HasValue && AliasPropMatcher.Specified ?
                            AliasPropMatcher.Matcher.MultiMatchAtom(compObj.Alias.Value, res, ctxt) :
                        !compObj.Alias.HasValue && !AliasPropMatcher.Specified ?
                            MatchResult.SingleElementSequence(res) :
                            Enumerable.Empty<IMatchResult>())
                        {
                            res = m_Alias;
                            foreach (var m_Right in RightPropMatcher.MultiMatchCompound(compObj.Right, res, ctxt))
                            {
                                res = m_Right;
                                yield return res;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TdGtEq _: ((@`_.Left` :L)&amp;(@`_.Alias` :A)&amp;(@`_.Right` :R)))" for
            /// child patterns L, A and R.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdGtEq _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TdLtMatcher : BaseTypeMatcher
        {
           
            /// <summary>
            /// Same field layout as the other comparison matchers: compound matchers for Left and
            /// Right, and an OptionMatcher for Alias.
            /// </summary>
            IMatcher LeftPropMatcher;
            OptionMatcher AliasPropMatcher;
            IMatcher RightPropMatcher;
            public TdLtMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Single-result matching for TdLt nodes. It checks Left, then the optional Alias, then
            /// Right, and stops at the first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdLt)
                {
                    var compObj = (TdLt) compound;
                    var res = new MatchResult(true);

                    var m_Left = LeftPropMatcher.MatchCompound(compObj.Left);
                    if (!m_Left.Success) return m_Left;
                    res = res.Combine(m_Left);
                    // Success without consulting an inner matcher happens only when the node has
                    // no alias and no alias pattern was specified.
                    var m_Alias = compObj.Alias.HasValue && AliasPropMatcher.Specified ?
                        AliasPropMatcher.Matcher.MatchAtom(compObj.Alias.Value) :
                    !compObj.Alias.HasValue && !AliasPropMatcher.Specified ?
                        new MatchResult(true) :
                        MatchResult.Fail;
                    if (!m_Alias.Success) return m_Alias;
                    res = res.Combine(m_Alias);
                    // Right is matched last, and its result is combined into the accumulated res
                    // only when it succeeds.
                    var m_Right = RightPropMatcher.MatchCompound(compObj.Right);
                    if (!m_Right.Success) return m_Right;
                    res = res.Combine(m_Right);
                    
                    return res;
                }

                return MatchResult.Fail;
            }
        }
    }
}
