/*
 * Tests nodes of the SQL syntax tree against structural patterns, with one matcher class per node
 * type and sub-matchers for that node's properties. Match checks the node's runtime type, runs
 * each property's sub-matcher in order, stops at the first failing result and otherwise folds the
 * successes together with Combine. MultiMatchCompound runs the same check lazily over every way
 * the sub-matchers can succeed. It nests one foreach per property, so each result for one property
 * becomes the starting result for the next. GenerateMatchinePattern writes the equivalent textual
 * pattern, recursing into the sub-matchers in the same property order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdRenameMacroMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Enumerates every combined result for a TdRenameMacro by nesting the three property
            /// matchers, yielding once per combination of branches that all succeed. For example,
            /// if OldName yields 2 results and each leads to 1 RenameAsTo result and 3 NewName
            /// results, 6 results are yielded. A node of any other type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // initBs is reassigned at each level, but each inner MultiMatchCompound call
                // receives the value it held at call time. A reassignment in a deeper loop
                // therefore does not reach sibling branches, and the next outer iteration
                // overwrites it before it is used again.
                var initBs = currBs;
                // The type test decides whether the matcher applies at all; falling through to the
                // yield break gives an empty sequence rather than a failure result.
                if (compound is TdRenameMacro)
                {
                    var typed = (TdRenameMacro)(compound);
                    // ctxt is passed unchanged to every level; only the running result changes
                    // from one level to the next.
                    foreach (var b_0 in OldNamePropMatcher.MultiMatchCompound(typed.OldName, initBs, ctxt))
                    {
                        initBs = b_0;
                        foreach (var b_1 in RenameAsToPropMatcher.MultiMatchCompound(typed.RenameAsTo, initBs, ctxt))
                        {
                            initBs = b_1;
                            foreach (var b_2 in NewNamePropMatcher.MultiMatchCompound(typed.NewName, initBs, ctxt))
                            {
                                initBs = b_2;
                                // Only paths on which all three properties matched reach this
                                // yield, carrying whatever the three sub-matchers added along the
                                // way.
                                yield return initBs;
                            }
                        }
                    }
                }
                // Reached once every branch is exhausted or when the type test failed; either way
                // the enumeration ends here.
                yield break;
            }

            /// <summary>
            /// Emits a pattern of the form (TdRenameMacro _: ((@`_.OldName`
            /// :X)&amp;(@`_.RenameAsTo` :Y)&amp;(@`_.NewName` :Z))), where X, Y and Z are what the
            /// sub-matchers write; the &amp; joins require all three property clauses to hold.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdRenameMacro _");
                builder.Append(": (");
                builder.Append("(");
                // The property order here is the same as the order of the nested loops in
                // MultiMatchCompound.
                builder.Append("@`_.OldName`");
                builder.Append(" :");
                OldNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RenameAsTo`");
                builder.Append(" :");
                RenameAsToPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NewName`");
                builder.Append(" :");
                NewNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Two closers: the first ends the group opened after the colon, the second the
                // group opened at the very start.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdRenameTable nodes by their OldName, RenameAsTo and NewName properties, each
        /// tested as a compound by the matcher given to the constructor.
        /// </summary>
        public class TdRenameTableMatcher : BaseTypeMatcher
        {
            private IMatcher OldNamePropMatcher;
            private IMatcher RenameAsToPropMatcher;
            private IMatcher NewNamePropMatcher;
            /// <summary>
            /// The three matchers are stored as given and used in the same order by Match,
            /// MultiMatchCompound and GenerateMatchinePattern.
            /// </summary>
            public TdRenameTableMatcher(IMatcher OldNamePropMatcher, IMatcher RenameAsToPropMatcher, IMatcher NewNamePropMatcher)
            {
                this.OldNamePropMatcher = OldNamePropMatcher;
                this.RenameAsToPropMatcher = RenameAsToPropMatcher;
                this.NewNamePropMatcher = NewNamePropMatcher;
            }

            /// <summary>
            /// Single-answer match that starts from a successful result and folds in each
            /// property's result with Combine. It returns the first failing sub-result itself
            /// rather than MatchResult.Fail, so whatever that result carries reaches the caller.
            /// For example, if OldName matches but RenameAsTo does not, the RenameAsTo failure is
            /// returned and NewName is never tested.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdRenameTable)
                {
                    IMatchResult b;
                    var typed = (TdRenameTable)(compound);
                    // The seed success gives Combine something to fold into, so a node whose
                    // properties all succeed returns the seed combined with each property's result
                    // in turn.
                    result = new MatchResult(true);
                    b = OldNamePropMatcher.MatchCompound(typed.OldName);
                    if (!(b.Success))
                    {
                        return b;
                    }
                    result = result.Combine(b);
                    b = RenameAsToPropMatcher.MatchCompound(typed.RenameAsTo);
                    if (!(b.Success))
                    {
                        return b;
                    }
                    result = result.Combine(b);
                    b = NewNamePropMatcher.MatchCompound(typed.NewName);
                    if (!(b.Success))
                    {
                        return b;
                    }
                    result = result.Combine(b);
                }
                else
                {
                    // A node of another type fails outright, without consulting any property
                    // matcher.
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Runs the same nested search as the macro matcher on TdRenameTable, with all three
            /// properties going through MultiMatchCompound.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var initBs = currBs;
                if (compound is TdRenameTable)
                {
                    var typed = (TdRenameTable)(compound);
                    foreach (var b_0 in OldNamePropMatcher.MultiMatchCompound(typed.OldName, initBs, ctxt))
                    {
                        initBs = b_0;
                        foreach (var b_1 in RenameAsToPropMatcher.MultiMatchCompound(typed.RenameAsTo, initBs, ctxt))
                        {
                            initBs = b_1;
                            foreach (var b_2 in NewNamePropMatcher.MultiMatchCompound(typed.NewName, initBs, ctxt))
                            {
                                initBs = b_2;
                                yield return initBs;
                            }
                        }
                    }
                }
                yield break;
            }

            /// <summary>
            /// Writes the same three-clause pattern as the other rename matchers, headed by
            /// TdRenameTable; with sub-patterns a, b and c the output is (TdRenameTable _:
            /// ((@`_.OldName` :a)&amp;(@`_.RenameAsTo` :b)&amp;(@`_.NewName` :c))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdRenameTable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OldName`");
                builder.Append(" :");
                OldNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RenameAsTo`");
                builder.Append(" :");
                RenameAsToPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NewName`");
                builder.Append(" :");
                NewNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Differs from the table matcher in that RenameAsTo is treated as an atom: Match and
        /// MultiMatchCompound both call the atom entry points of its matcher, while OldName and
        /// NewName stay compounds.
        /// </summary>
        public class TdRenameViewMatcher : BaseTypeMatcher
        {
            private IMatcher OldNamePropMatcher;
            private IMatcher RenameAsToPropMatcher;
            private IMatcher NewNamePropMatcher;
            public TdRenameViewMatcher(IMatcher OldNamePropMatcher, IMatcher RenameAsToPropMatcher, IMatcher NewNamePropMatcher)
            {
                this.OldNamePropMatcher = OldNamePropMatcher;
                this.RenameAsToPropMatcher = RenameAsToPropMatcher;
                this.NewNamePropMatcher = NewNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdRenameView)
                {
                    IMatchResult b;
                    var typed = (TdRenameView)(compound);
                    result = new MatchResult(true);
                    b = OldNamePropMatcher.MatchCompound(typed.OldName);
                    if (!(b.Success))
                    {
                        return b;
                    }
                    result = result.Combine(b);
                    // RenameAsTo goes through MatchAtom, so the matcher supplied for it must
                    // handle atom values; the pattern text still writes it as an ordinary property
                    // clause.
                    b = RenameAsToPropMatcher.MatchAtom(typed.RenameAsTo);
                    if (!(b.Success))
                    {
                        return b;
                    }
                    result = result.Combine(b);
                    b = NewNamePropMatcher.MatchCompound(typed.NewName);
                    if (!(b.Success))
                    {
                        return b;
                    }
                    result = result.Combine(b);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var initBs = currBs;
                if (compound is TdRenameView)
                {
                    var typed = (TdRenameView)(compound);
                    foreach (var b_0 in OldNamePropMatcher.MultiMatchCompound(typed.OldName, initBs, ctxt))
                    {
                        initBs = b_0;
                        // The atom variant is used here as well, which keeps the multi-match in
                        // step with Match for the same property.
                        foreach (var b_1 in RenameAsToPropMatcher.MultiMatchAtom(typed.RenameAsTo, initBs, ctxt))
                        {
                            initBs = b_1;
                            foreach (var b_2 in NewNamePropMatcher.MultiMatchCompound(typed.NewName, initBs, ctxt))
                            {
                                initBs = b_2;
                                yield return initBs;
                            }
                        }
                    }
                }
                yield break;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdRenameView _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OldName`");
                builder.Append(" :");
                OldNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RenameAsTo`");
                builder.Append(" :");
                RenameAsToPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NewName`");
                builder.Append(" :");
                NewNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdReplaceMacroStart by type alone; it has no properties and so no sub-matchers.
        /// </summary>
        public class TdReplaceMacroStartMatcher : BaseTypeMatcher
        {
            public TdReplaceMacroStartMatcher()
            {
            }

            /// <summary>
            /// Returns a fresh success for the right type and MatchResult.Fail otherwise; nothing
            /// about the node beyond its type is examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdReplaceMacroStart)
                {
                    var typed = (TdReplaceMacroStart)(compound);
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields the incoming result exactly once for the right type, adding nothing to it,
            /// and an empty sequence otherwise. The node can therefore sit inside a larger nested
            /// search without changing the running result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var initBs = currBs;
                if (compound is TdReplaceMacroStart)
                {
                    var typed = (TdReplaceMacroStart)(compound);
                    yield return initBs;
                }
                yield break;
            }

            /// <summary>
            /// The pattern is just the type with a wildcard, (TdReplaceMacroStart _), with no colon
            /// clause because there are no properties.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdReplaceMacroStart _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Type-only matching, the same as the macro-start matcher, for TdReplaceProcedureStart.
        /// </summary>
        public class TdReplaceProcedureStartMatcher : BaseTypeMatcher
        {
            public TdReplaceProcedureStartMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdReplaceProcedureStart)
                {
                    var typed = (TdReplaceProcedureStart)(compound);
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Passes currBs through once on a type match and yields nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var initBs = currBs;
                if (compound is TdReplaceProcedureStart)
                {
                    var typed = (TdReplaceProcedureStart)(compound);
                    yield return initBs;
                }
                yield break;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdReplaceProcedureStart _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Type-only matcher for TdReturningSequence: a success or one pass-through result when the
        /// type fits, and a failure or an empty sequence when it does not.
        /// </summary>
        public class TdReturningSequenceMatcher : BaseTypeMatcher
        {
            public TdReturningSequenceMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdReturningSequence)
                {
                    var typed = (TdReturningSequence)(compound);
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var initBs = currBs;
                if (compound is TdReturningSequence)
                {
                    var typed = (TdReturningSequence)(compound);
                    yield return initBs;
                }
                yield break;
            }

            /// <summary>
            /// Writes (TdReturningSequence _).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdReturningSequence _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdReturnsDataType nodes on a required DataType and two optional properties. The
        /// optional ones are wrapped in OptionMatcher, whose Specified flag says whether the
        /// pattern expects the property to be present.
        /// </summary>
        public class TdReturnsDataTypeMatcher : BaseTypeMatcher
        {
            private IMatcher DataTypePropMatcher;
            /// <summary>
            /// When Specified, the inner Matcher must accept a LocatorIndication that is present;
            /// when not Specified, LocatorIndication must be absent.
            /// </summary>
            private OptionMatcher LocatorIndicationPropMatcher;
            private OptionMatcher CharacterSetPhrasePropMatcher;
            public TdReturnsDataTypeMatcher(IMatcher DataTypePropMatcher, OptionMatcher LocatorIndicationPropMatcher, OptionMatcher CharacterSetPhrasePropMatcher)
            {
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.LocatorIndicationPropMatcher = LocatorIndicationPropMatcher;
                this.CharacterSetPhrasePropMatcher = CharacterSetPhrasePropMatcher;
            }

            /// <summary>
            /// Optional properties follow a four-way rule. A present value with a specified option
            /// is delegated to the inner matcher, and an absent value with an unspecified option is
            /// a plain success. Either mismatch fails: a node that has a LocatorIndication, checked
            /// against an option that is not Specified, fails without any inner matcher running.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdReturnsDataType)
                {
                    IMatchResult b;
                    var typed = (TdReturnsDataType)(compound);
                    result = new MatchResult(true);
                    b = DataTypePropMatcher.MatchCompound(typed.DataType);
                    if (!(b.Success))
                    {
                        return b;
                    }
                    result = result.Combine(b);
                    // The inner matcher sees the unwrapped Value only when both sides agree that
                    // the property is present.
                    if (typed.LocatorIndication.HasValue && LocatorIndicationPropMatcher.Specified)
                    {
                        b = LocatorIndicationPropMatcher.Matcher.MatchCompound(typed.LocatorIndication.Value);
                    }
                    else
                    {
                        if (!typed.LocatorIndication.HasValue && !LocatorIndicationPropMatcher.Specified)
                        {
                            // Absent on both sides counts as a match and adds nothing beyond a
                            // plain success to the combined result.
                            b = new MatchResult(true);
                        }
                        else
                        {
                            // Present on one side only; the check just below returns this failure
                            // and ends the match.
                            b = MatchResult.Fail;
                        }
                    }
                    if (!(b.Success))
                    {
                        return b;
                    }
                    result = result.Combine(b);
                    // CharacterSetPhrase follows the same presence rule and is reached only after
                    // DataType and LocatorIndication have both succeeded.
                    if (typed.CharacterSetPhrase.HasValue && CharacterSetPhrasePropMatcher.Specified)
                    {
                        b = CharacterSetPhrasePropMatcher.Matcher.MatchCompound(typed.CharacterSetPhrase.Value);
                    }
                    else
                    {
                        if (!typed.CharacterSetPhrase.HasValue && !CharacterSetPhrasePropMatcher.Specified)
                        {
                            b = new MatchResult(true);
                        }
                        else
                        {
                            b = MatchResult.Fail;
                        }
                    }
                    if (!(b.Success))
                    {
                        return b;
                    }
                    result = result.Combine(b);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Lazy version of the same rules, nesting DataType, then LocatorIndication, then
            /// CharacterSetPhrase. An optional property that is absent on both sides passes the
            /// current result on as one branch via MatchResult.SingleElementSequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var initBs = currBs;
                if (compound is TdReturnsDataType)
                {
                    var typed = (TdReturnsDataType)(compound);
                    foreach (var b_0 in DataTypePropMatcher.MultiMatchCompound(typed.DataType, initBs, ctxt))
                    {
                        initBs = b_0;
                        IEnumerable<IMatchResult> f_1;
                        // f_1 is the branch sequence for LocatorIndication, chosen afresh for each
                        // DataType result.
                        if (typed.LocatorIndication.HasValue && LocatorIndicationPropMatcher.Specified)
                        {
                            f_1 = LocatorIndicationPropMatcher.Matcher.MultiMatchCompound(typed.LocatorIndication.Value, initBs, ctxt);
                        }
                        else
                        {
                            if (!typed.LocatorIndication.HasValue && !LocatorIndicationPropMatcher.Specified)
                            {
                                f_1 = MatchResult.SingleElementSequence(initBs);
                            }
                            else
                            {
                                // A presence mismatch leaves the outer loop, so no further
                                // DataType results are tried and nothing is yielded. The test
                                // depends only on the node and the option, never on b_0, so every
                                // later DataType result would fail the same way and stopping early
                                // changes nothing in the output.
                                break;
                            }
                        }
                        foreach (var b_2 in f_1)
                        {
                            initBs = b_2;
                            IEnumerable<IMatchResult> f_3;
                            if (typed.CharacterSetPhrase.HasValue && CharacterSetPhrasePropMatcher.Specified)
                            {
                                f_3 = CharacterSetPhrasePropMatcher.Matcher.MultiMatchCompound(typed.CharacterSetPhrase.Value, initBs, ctxt);
                            }
                            else
                            {
                                if (!typed.CharacterSetPhrase.HasValue && !CharacterSetPhrasePropMatcher.Specified)
                                {
                                    f_3 = MatchResult.SingleElementSequence(initBs);
                                }
                                else
                                {
                                    // The CharacterSetPhrase presence test does not depend on
                                    // earlier branches either, so ending the whole sequence with
                                    // yield break loses no result.
                                    yield break;
                                }
                            }
                            foreach (var b_4 in f_3)
                            {
                                initBs = b_4;
                                // A result is yielded only after all three properties have
                                // produced a branch along this path.
                                yield return initBs;
                            }
                        }
                    }
                }
                yield break;
            }

            /// <summary>
            /// The optional properties are written through each OptionMatcher's own pattern method,
            /// so the text for a present or absent option is decided by that class.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdReturnsDataType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DataType`");
                builder.Append(" :");
                DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LocatorIndication`");
                builder.Append(" :");
                LocatorIndicationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CharacterSetPhrase`");
                builder.Append(" :");
                CharacterSetPhrasePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdReturnsStyleClause on its single Name property.
        /// </summary>
        public class TdReturnsStyleClauseMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            public TdReturnsStyleClauseMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            /// <summary>
            /// With only one property, the result is the seed success combined with Name's result,
            /// or Name's failure returned as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdReturnsStyleClause)
                {
                    IMatchResult b;
                    var typed = (TdReturnsStyleClause)(compound);
                    result = new MatchResult(true);
                    b = NamePropMatcher.MatchCompound(typed.Name);
                    if (!(b.Success))
                    {
                        return b;
                    }
                    result = result.Combine(b);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields one result for each way Name can match, each one built from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var initBs = currBs;
                if (compound is TdReturnsStyleClause)
                {
                    var typed = (TdReturnsStyleClause)(compound);
                    foreach (var b_0 in NamePropMatcher.MultiMatchCompound(typed.Name, initBs, ctxt))
                    {
                        initBs = b_0;
                        yield return initBs;
                    }
                }
                yield break;
            }

            /// <summary>
            /// With a Name sub-pattern n this writes (TdReturnsStyleClause _: ((@`_.Name` :n))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdReturnsStyleClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name`");
                builder.Append(" :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdRollBackLiteral on AbortMessage, which is handled through the atom entry
        /// points rather than the compound ones.
        /// </summary>
        public class TdRollBackLiteralMatcher : BaseTypeMatcher
        {
            private IMatcher AbortMessagePropMatcher;
            public TdRollBackLiteralMatcher(IMatcher AbortMessagePropMatcher)
            {
                this.AbortMessagePropMatcher = AbortMessagePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdRollBackLiteral)
                {
                    IMatchResult b;
                    var typed = (TdRollBackLiteral)(compound);
                    result = new MatchResult(true);
                    // MatchAtom is used because AbortMessage is passed as an atom value, so the
                    // supplied matcher must accept that form.
                    b = AbortMessagePropMatcher.MatchAtom(typed.AbortMessage);
                    if (!(b.Success))
                    {
                        return b;
                    }
                    result = result.Combine(b);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var initBs = currBs;
                if (compound is TdRollBackLiteral)
                {
                    var typed = (TdRollBackLiteral)(compound);
                    // Each atom match of AbortMessage becomes one yielded result; if there are
                    // none, the sequence is empty.
                    foreach (var b_0 in AbortMessagePropMatcher.MultiMatchAtom(typed.AbortMessage, initBs, ctxt))
                    {
                        initBs = b_0;
                        yield return initBs;
                    }
                }
                yield break;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdRollBackLiteral _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AbortMessage`");
                builder.Append(" :");
                AbortMessagePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Type-only matcher for TdRowKeyword: a success or one pass-through result when the type
        /// fits, and a failure or an empty sequence when it does not.
        /// </summary>
        public class TdRowKeywordMatcher : BaseTypeMatcher
        {
            public TdRowKeywordMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdRowKeyword)
                {
                    var typed = (TdRowKeyword)(compound);
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var initBs = currBs;
                if (compound is TdRowKeyword)
                {
                    var typed = (TdRowKeyword)(compound);
                    yield return initBs;
                }
                yield break;
            }

            /// <summary>
            /// Writes (TdRowKeyword _).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdRowKeyword _");
                builder.Append(")");
            }
        }
        public partial class TdSampleClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Four of the properties are optional and wrapped in OptionMatcher, each with a
            /// Specified flag and an inner Matcher; SampleValue uses a ChoiceMatcher instead.
            /// </summary>
            private OptionMatcher WithPropMatcher;
            private OptionMatcher ReplacementPropMatcher;
            private OptionMatcher RandomizedPropMatcher;
            private OptionMatcher AllocationPropMatcher;
            private ChoiceMatcher SampleValuePropMatcher;
            /// <summary>
            /// All five matchers are stored as passed, and the constructor does no other work.
            /// </summary>
            public TdSampleClauseMatcher(OptionMatcher WithPropMatcher, OptionMatcher ReplacementPropMatcher, OptionMatcher RandomizedPropMatcher, OptionMatcher AllocationPropMatcher, ChoiceMatcher SampleValuePropMatcher)
            {
                this.WithPropMatcher = WithPropMatcher;
                this.ReplacementPropMatcher = ReplacementPropMatcher;
                this.RandomizedPropMatcher = RandomizedPropMatcher;
                this.AllocationPropMatcher = AllocationPropMatcher;
                this.SampleValuePropMatcher = SampleValuePropMatcher;
            }

        }
    }
}
