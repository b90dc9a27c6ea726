/*
 * Matches locking-clause syntax tree nodes against patterns and writes each pattern back out as
 * text. Every matcher first tests the runtime node type. If the node has child properties, it
 * hands those children, in declaration order, to the child matchers it received in its
 * constructor. Match gives one combined yes/no result and stops at the first failing property.
 * MultiMatchCompound threads a match state (currBs) through the same children and yields every
 * state that survives, so callers can backtrack over alternatives. GenerateMatchinePattern appends
 * a parenthesised text form of the pattern that nests the child matchers' own text.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Miberia.T12Data.Sql.Ast;
namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        ///<summary>
        ///    TdLockingViewConfig
        ///</summary>
        public partial class TdLockingViewConfigMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lazily forwards the incoming state to the view identifier matcher and re-yields each
            /// state it produces, so this node adds no branching of its own. A compound that is not
            /// a TdLockingViewConfig yields an empty sequence, which callers read as no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevRes = currBs;
                if (compound is TdLockingViewConfig typedCompound)
                {
                    foreach (var res in ViewIdentifierPropMatcher.MultiMatchCompound(typedCompound.ViewIdentifier, prevRes, ctxt))
                    {
                        // prevRes is updated before yielding so the value handed back is the state
                        // reached after the child matched, not the original currBs.
                        prevRes = res;
                        yield return prevRes;
                    }
                }
            }
            /// <summary>
            /// Produces "(TdLockingViewConfig _: ((@`_.ViewIdentifier` :" + child text + ")))"; the
            /// three closing Appends balance the three opening parentheses, and removing one leaves
            /// the text unbalanced.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLockingViewConfig _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ViewIdentifier` :");
                ViewIdentifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        ///<summary>
        ///    TdLockingDbConfig
        ///</summary>
        public class TdLockingDbConfigMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The single child matcher stored here is used by Match, MultiMatchCompound and
            /// GenerateMatchinePattern alike, so swapping it changes all three consistently.
            /// </summary>
            public TdLockingDbConfigMatcher(IMatcher DbNamePropMatcher)
            {
                this.DbNamePropMatcher = DbNamePropMatcher;
            }
            ///<summary>
            ///    Match of TdLockingDbConfig.DbName
            ///</summary>
            private IMatcher DbNamePropMatcher;
            /// <summary>
            /// Returns a failure for any other node type; otherwise the result is the success seed
            /// combined with the DbName result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdLockingDbConfig typedCompound)
                {
                    // Starts from a plain success so that Combine has a base to merge the child
                    // result into.
                    result = new MatchResult(true);
                    var preMatchResult = this.DbNamePropMatcher.MatchCompound(typedCompound.DbName);
                    if (!preMatchResult.Success)
                    {
                        // Returns the child's own failing result rather than MatchResult.Fail, so
                        // whatever the child recorded about the failure reaches the caller.
                        return preMatchResult;
                    }
                    result = result.Combine(preMatchResult);
                }
                else
                {
                    // A node of another type fails without consulting DbNamePropMatcher at all.
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields one state per way DbName can match starting from currBs; zero child matches,
            /// or a node of another type, give an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevRes = currBs;
                if (compound is TdLockingDbConfig typedCompound)
                {
                    foreach (var res in DbNamePropMatcher.MultiMatchCompound(typedCompound.DbName, prevRes, ctxt))
                    {
                        prevRes = res;
                        yield return prevRes;
                    }
                }
            }
            /// <summary>
            /// Example output: "(TdLockingDbConfig _: ((@`_.DbName` :X)))" where X is whatever
            /// DbNamePropMatcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLockingDbConfig _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DbName` :");
                DbNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        ///<summary>
        ///    TdLockingForPreposition
        ///</summary>
        public class TdLockingForPrepositionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Takes no child matchers because only the node type is checked; the node's contents
            /// play no part.
            /// </summary>
            public TdLockingForPrepositionMatcher()
            {
            }
            /// <summary>
            /// Success depends on the runtime type alone, so any TdLockingForPreposition instance
            /// matches.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdLockingForPreposition typedCompound)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// For a matching node the incoming state is yielded exactly once and unchanged, so
            /// this step neither adds bindings nor multiplies alternatives; for any other node
            /// nothing is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevRes = currBs;
                if (compound is TdLockingForPreposition typedCompound)
                {
                    yield return prevRes;
                }
            }
            /// <summary>
            /// With no properties to describe, the pattern is only the type clause
            /// "(TdLockingForPreposition _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLockingForPreposition _");
                builder.Append(")");
            }
        }
        ///<summary>
        ///    TdLockingInPreposition
        ///</summary>
        public class TdLockingInPrepositionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Built the same way as the for-preposition matcher above, but it accepts
            /// TdLockingInPreposition nodes.
            /// </summary>
            public TdLockingInPrepositionMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdLockingInPreposition typedCompound)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Passes currBs through once on a type hit and yields nothing otherwise, so a mismatch
            /// ends this branch of the caller's search.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevRes = currBs;
                if (compound is TdLockingInPreposition typedCompound)
                {
                    yield return prevRes;
                }
            }
            /// <summary>
            /// Writes "(TdLockingInPreposition _)" with no property clauses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLockingInPreposition _");
                builder.Append(")");
            }
        }
        ///<summary>
        ///    TdLockingQuery
        ///</summary>
        public class TdLockingQueryMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Locking is matched as a sequence. Lpar, Query and Rpar are optional properties whose
            /// OptionMatcher carries a Specified flag saying whether the pattern expects them, plus
            /// a Matcher used only when they are present.
            /// </summary>
            public TdLockingQueryMatcher(ISeqMatcher<TdLocking> LockingPropMatcher, OptionMatcher LparPropMatcher, OptionMatcher QueryPropMatcher, OptionMatcher RparPropMatcher)
            {
                this.LockingPropMatcher = LockingPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.QueryPropMatcher = QueryPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }
            ///<summary>
            ///    Match of TdLockingQuery.Locking
            ///</summary>
            private ISeqMatcher<TdLocking> LockingPropMatcher;
            ///<summary>
            ///    Match of TdLockingQuery.Lpar
            ///</summary>
            private OptionMatcher LparPropMatcher;
            ///<summary>
            ///    Match of TdLockingQuery.Query
            ///</summary>
            private OptionMatcher QueryPropMatcher;
            ///<summary>
            ///    Match of TdLockingQuery.Rpar
            ///</summary>
            private OptionMatcher RparPropMatcher;
            /// <summary>
            /// Checks the four properties in the order Locking, Lpar, Query, Rpar and returns the
            /// first failure it meets, so later properties are not examined once one fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdLockingQuery typedCompound)
                {
                    result = new MatchResult(true);
                    // The sequence matcher receives 0 as its first argument, the same value
                    // MultiMatchCompound passes to MultiMatch below.
                    var preMatchResult = this.LockingPropMatcher.Match(0, typedCompound.Locking);
                    if (!preMatchResult.Success)
                    {
                        return preMatchResult;
                    }
                    result = result.Combine(preMatchResult);
                    // Three-way rule for an optional property. Present and specified runs the
                    // child matcher; absent and unspecified succeeds; any other mix fails.
                    // Example: a node with no Lpar checked against a pattern whose LparPropMatcher
                    // is Specified falls to the Fail branch.
                    if (typedCompound.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        preMatchResult = LparPropMatcher.Matcher.MatchAtom(typedCompound.Lpar.Value);
                    }
                    else if (!typedCompound.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        // Absent and unspecified counts as a plain success, so Combine adds
                        // nothing for this property.
                        preMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        preMatchResult = MatchResult.Fail;
                    }
                    if (!preMatchResult.Success)
                    {
                        return preMatchResult;
                    }
                    result = result.Combine(preMatchResult);
                    // Query is a compound node, so it goes through MatchCompound, while Lpar and
                    // Rpar are atoms and use MatchAtom.
                    if (typedCompound.Query.HasValue && QueryPropMatcher.Specified)
                    {
                        preMatchResult = QueryPropMatcher.Matcher.MatchCompound(typedCompound.Query.Value);
                    }
                    else if (!typedCompound.Query.HasValue && !QueryPropMatcher.Specified)
                    {
                        preMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        preMatchResult = MatchResult.Fail;
                    }
                    if (!preMatchResult.Success)
                    {
                        return preMatchResult;
                    }
                    result = result.Combine(preMatchResult);
                    // The same presence rule applies to the closing parenthesis, independently of
                    // Lpar, so a pattern can require one without the other.
                    if (typedCompound.Rpar.HasValue && RparPropMatcher.Specified)
                    {
                        preMatchResult = RparPropMatcher.Matcher.MatchAtom(typedCompound.Rpar.Value);
                    }
                    else if (!typedCompound.Rpar.HasValue && !RparPropMatcher.Specified)
                    {
                        preMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        preMatchResult = MatchResult.Fail;
                    }
                    if (!preMatchResult.Success)
                    {
                        return preMatchResult;
                    }
                    // Only reached after all four checks pass; result then holds the seed combined
                    // with each property's result in order.
                    result = result.Combine(preMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Nested backtracking over the four properties. Every state from one level seeds the
            /// next, so the output is the product of alternatives. Example: 2 Locking states times
            /// 3 Query states for each (with one Lpar and one Rpar way each) gives up to 6 yielded
            /// states.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevRes = currBs;
                if (compound is TdLockingQuery typedCompound)
                {
                    // Each state produced by the Locking sequence matcher starts its own pass
                    // through Lpar, Query and Rpar.
                    foreach (var res in LockingPropMatcher.MultiMatch(0, typedCompound.Locking, prevRes, ctxt))
                    {
                        prevRes = res;
                        IEnumerable<IMatchResult> results;
                        // Applies the same presence-and-specified rule as Match, but builds a
                        // sequence of states instead of a single result.
                        if (typedCompound.Lpar.HasValue && LparPropMatcher.Specified)
                        {
                            results = LparPropMatcher.Matcher.MultiMatchAtom(typedCompound.Lpar.Value, prevRes, ctxt);
                        }
                        else if (!typedCompound.Lpar.HasValue && !LparPropMatcher.Specified)
                        {
                            // SingleElementSequence wraps the current state so the loop below runs
                            // exactly once and carries the state forward unchanged.
                            results = MatchResult.SingleElementSequence(prevRes);
                        }
                        else
                        {
                            // break leaves the Locking loop; with nothing after it, the method
                            // then ends, with the same effect as the yield break used for Query
                            // and Rpar.
                            break;
                        }
                        // The Lpar alternatives are enumerated lazily, and each one becomes the
                        // starting state for the Query step.
                        foreach (var res1 in results)
                        {
                            prevRes = res1;
                            IEnumerable<IMatchResult> results1;
                            if (typedCompound.Query.HasValue && QueryPropMatcher.Specified)
                            {
                                results1 = QueryPropMatcher.Matcher.MultiMatchCompound(typedCompound.Query.Value, prevRes, ctxt);
                            }
                            else if (!typedCompound.Query.HasValue && !QueryPropMatcher.Specified)
                            {
                                results1 = MatchResult.SingleElementSequence(prevRes);
                            }
                            else
                            {
                                // The presence checks depend only on the node and the matcher
                                // fields, not on the state. A mismatch therefore shows up on the
                                // first pass, before anything has been yielded, so ending the
                                // whole sequence loses no results.
                                yield break;
                            }
                            foreach (var res2 in results1)
                            {
                                prevRes = res2;
                                IEnumerable<IMatchResult> results2;
                                if (typedCompound.Rpar.HasValue && RparPropMatcher.Specified)
                                {
                                    // Rpar states are derived from each Query state, so the final
                                    // states carry bindings from all four properties.
                                    results2 = RparPropMatcher.Matcher.MultiMatchAtom(typedCompound.Rpar.Value, prevRes, ctxt);
                                }
                                else if (!typedCompound.Rpar.HasValue && !RparPropMatcher.Specified)
                                {
                                    results2 = MatchResult.SingleElementSequence(prevRes);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (var res3 in results2)
                                {
                                    prevRes = res3;
                                    // Only states that passed all four properties are yielded;
                                    // prevRes holds the deepest state at this point.
                                    yield return prevRes;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Example output: "(TdLockingQuery _: ((@`_.Locking` :L)&amp;(@`_.Lpar`
            /// :P)&amp;(@`_.Query` :Q)&amp;(@`_.Rpar` :R)))", where each letter is the text its
            /// child matcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLockingQuery _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Locking` :");
                LockingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins consecutive property clauses inside the ": (...)" group; a property
                // added here also needs its own "&" separator.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Query` :");
                QueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        ///<summary>
        ///    TdLockingTransaction
        ///</summary>
        public class TdLockingTransactionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Takes a sequence matcher for Locking and a required matcher for Stat; Stat has no
            /// OptionMatcher, so it must always match.
            /// </summary>
            public TdLockingTransactionMatcher(ISeqMatcher<TdLocking> LockingPropMatcher, IMatcher StatPropMatcher)
            {
                this.LockingPropMatcher = LockingPropMatcher;
                this.StatPropMatcher = StatPropMatcher;
            }
            ///<summary>
            ///    Match of TdLockingTransaction.Locking
            ///</summary>
            private ISeqMatcher<TdLocking> LockingPropMatcher;
            ///<summary>
            ///    Match of TdLockingTransaction.Stat
            ///</summary>
            private IMatcher StatPropMatcher;
            /// <summary>
            /// Locking is checked first and Stat only if Locking succeeded; the first failing child
            /// result is returned as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdLockingTransaction typedCompound)
                {
                    result = new MatchResult(true);
                    // Receives 0 as its first argument, the same as the Locking step of the query
                    // matcher.
                    var preMatchResult = this.LockingPropMatcher.Match(0, typedCompound.Locking);
                    if (!preMatchResult.Success)
                    {
                        return preMatchResult;
                    }
                    result = result.Combine(preMatchResult);
                    // Stat is matched as a compound with no presence check, so its matcher decides
                    // alone.
                    preMatchResult = this.StatPropMatcher.MatchCompound(typedCompound.Stat);
                    if (!preMatchResult.Success)
                    {
                        return preMatchResult;
                    }
                    result = result.Combine(preMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// For each Locking state the Stat matcher runs from that state, and every resulting
            /// state is yielded. The total is the sum, over Locking states, of the Stat
            /// alternatives for each.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevRes = currBs;
                if (compound is TdLockingTransaction typedCompound)
                {
                    foreach (var res in LockingPropMatcher.MultiMatch(0, typedCompound.Locking, prevRes, ctxt))
                    {
                        prevRes = res;
                        // The inner call receives prevRes after it has been set to the current
                        // Locking state, so Stat extends that state rather than the original
                        // currBs.
                        foreach (var res1 in StatPropMatcher.MultiMatchCompound(typedCompound.Stat, prevRes, ctxt))
                        {
                            prevRes = res1;
                            yield return prevRes;
                        }
                    }
                }
            }
            /// <summary>
            /// Example output: "(TdLockingTransaction _: ((@`_.Locking` :L)&amp;(@`_.Stat` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLockingTransaction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Locking` :");
                LockingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Stat` :");
                StatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        ///<summary>
        ///    TdLockingAccessType
        ///</summary>
        public class TdLockingAccessTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Has no children to configure; the matcher only checks the node type.
            /// </summary>
            public TdLockingAccessTypeMatcher()
            {
            }
            /// <summary>
            /// A TdLockingAccessType matches regardless of its contents; any other type returns
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdLockingAccessType typedCompound)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields the incoming state once for an access-type node and nothing for others.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevRes = currBs;
                if (compound is TdLockingAccessType typedCompound)
                {
                    yield return prevRes;
                }
            }
            /// <summary>
            /// Writes the bare type clause "(TdLockingAccessType _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLockingAccessType _");
                builder.Append(")");
            }
        }
        ///<summary>
        ///    TdLockingReadType
        ///</summary>
        public class TdLockingReadTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Override is the only property, and it is optional, so the OptionMatcher both records
            /// whether the pattern expects it and holds its matcher.
            /// </summary>
            public TdLockingReadTypeMatcher(OptionMatcher OverridePropMatcher)
            {
                this.OverridePropMatcher = OverridePropMatcher;
            }
            ///<summary>
            ///    Match of TdLockingReadType.Override
            ///</summary>
            private OptionMatcher OverridePropMatcher;
            /// <summary>
            /// Succeeds for a read-type node when Override presence agrees with the pattern and, if
            /// present, its atom matches.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdLockingReadType typedCompound)
                {
                    result = new MatchResult(true);
                    IMatchResult preMatchResult;
                    // Example: a node with an Override value against a pattern whose
                    // OverridePropMatcher is not Specified reaches the Fail branch, even though
                    // the type matched.
                    if (typedCompound.Override.HasValue && OverridePropMatcher.Specified)
                    {
                        preMatchResult = OverridePropMatcher.Matcher.MatchAtom(typedCompound.Override.Value);
                    }
                    else if (!typedCompound.Override.HasValue && !OverridePropMatcher.Specified)
                    {
                        // With no Override on either side, nothing is matched and the type test
                        // alone decides.
                        preMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        preMatchResult = MatchResult.Fail;
                    }
                    if (!preMatchResult.Success)
                    {
                        // Returns the failing result itself, which may be the generic Fail set
                        // just above.
                        return preMatchResult;
                    }
                    result = result.Combine(preMatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields each state produced by matching Override from currBs. It yields currBs once
            /// when Override is absent on both sides, and nothing on a presence mismatch or a wrong
            /// node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevRes = currBs;
                if (compound is TdLockingReadType typedCompound)
                {
                    IEnumerable<IMatchResult> results;
                    if (typedCompound.Override.HasValue && OverridePropMatcher.Specified)
                    {
                        results = OverridePropMatcher.Matcher.MultiMatchAtom(typedCompound.Override.Value, prevRes, ctxt);
                    }
                    else if (!typedCompound.Override.HasValue && !OverridePropMatcher.Specified)
                    {
                        // Wrapping prevRes keeps the loop below the single exit path for both the
                        // matched and the absent cases.
                        results = MatchResult.SingleElementSequence(prevRes);
                    }
                    else
                    {
                        // Ends before the loop, so a presence mismatch yields no states at all.
                        yield break;
                    }
                    foreach (var res in results)
                    {
                        prevRes = res;
                        yield return prevRes;
                    }
                }
            }
            /// <summary>
            /// Example output: "(TdLockingReadType _: ((@`_.Override` :O)))", with O being the
            /// OptionMatcher's own text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLockingReadType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Override` :");
                OverridePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        ///<summary>
        ///    TdLockingWriteType
        ///</summary>
        public class TdLockingWriteTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Type-only matcher for write locks; there are no properties to pass in.
            /// </summary>
            public TdLockingWriteTypeMatcher()
            {
            }
            /// <summary>
            /// Matches on the node type alone.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdLockingWriteType typedCompound)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Passes the state through once on a type hit; otherwise yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevRes = currBs;
                if (compound is TdLockingWriteType typedCompound)
                {
                    yield return prevRes;
                }
            }
            /// <summary>
            /// Writes "(TdLockingWriteType _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLockingWriteType _");
                builder.Append(")");
            }
        }
        ///<summary>
        ///    TdLockingExclusiveType
        ///</summary>
        public class TdLockingExclusiveTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Accepts TdLockingExclusiveType nodes only; the matcher has no child matchers.
            /// </summary>
            public TdLockingExclusiveTypeMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdLockingExclusiveType typedCompound)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// A wrong node type gives an empty sequence rather than a failed state, because only
            /// successful states are ever yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevRes = currBs;
                if (compound is TdLockingExclusiveType typedCompound)
                {
                    yield return prevRes;
                }
            }
            /// <summary>
            /// Writes "(TdLockingExclusiveType _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLockingExclusiveType _");
                builder.Append(")");
            }
        }
        ///<summary>
        ///    TdLockingExclType
        ///</summary>
        public class TdLockingExclTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A separate matcher from the exclusive-type one above. A TdLockingExclType node does
            /// not satisfy TdLockingExclusiveTypeMatcher unless one type derives from the other.
            /// </summary>
            public TdLockingExclTypeMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdLockingExclType typedCompound)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields currBs unchanged once for a TdLockingExclType node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevRes = currBs;
                if (compound is TdLockingExclType typedCompound)
                {
                    yield return prevRes;
                }
            }
            /// <summary>
            /// Writes "(TdLockingExclType _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLockingExclType _");
                builder.Append(")");
            }
        }
        ///<summary>
        ///    TdLockingShareType
        ///</summary>
        public class TdLockingShareTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Type-only matcher for share locks.
            /// </summary>
            public TdLockingShareTypeMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdLockingShareType typedCompound)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Type hit yields the incoming state once; a miss yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevRes = currBs;
                if (compound is TdLockingShareType typedCompound)
                {
                    yield return prevRes;
                }
            }
            /// <summary>
            /// Writes "(TdLockingShareType _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLockingShareType _");
                builder.Append(")");
            }
        }
        ///<summary>
        ///    TdLockingLoadCommittedType
        ///</summary>
        public class TdLockingLoadCommittedTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Type-only matcher; a TdLockingLoadCommittedType node matches whatever it holds.
            /// </summary>
            public TdLockingLoadCommittedTypeMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdLockingLoadCommittedType typedCompound)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Passes currBs through once on a type hit and yields nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevRes = currBs;
                if (compound is TdLockingLoadCommittedType typedCompound)
                {
                    yield return prevRes;
                }
            }
            /// <summary>
            /// Writes "(TdLockingLoadCommittedType _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLockingLoadCommittedType _");
                builder.Append(")");
            }
        }
        ///<summary>
        ///    TdLockKeyword
        ///</summary>
        public class TdLockKeywordMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks for TdLockKeyword nodes, a different type from the TdLockingKeyword handled
            /// by the next matcher.
            /// </summary>
            public TdLockKeywordMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdLockKeyword typedCompound)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields the incoming state once for a TdLockKeyword node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevRes = currBs;
                if (compound is TdLockKeyword typedCompound)
                {
                    yield return prevRes;
                }
            }
            /// <summary>
            /// Writes "(TdLockKeyword _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLockKeyword _");
                builder.Append(")");
            }
        }
        ///<summary>
        ///    TdLockingKeyword
        ///</summary>
        public partial class TdLockingKeywordMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Needs no child matchers; Match and MultiMatchCompound test only the runtime type.
            /// </summary>
            public TdLockingKeywordMatcher()
            {
            }
            /// <summary>
            /// Success or MatchResult.Fail depends only on whether the node is a TdLockingKeyword.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdLockingKeyword typedCompound)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields currBs once for a TdLockingKeyword node and nothing for any other type, so it
            /// adds no bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevRes = currBs;
                if (compound is TdLockingKeyword typedCompound)
                {
                    yield return prevRes;
                }
            }
        }
    }
}
