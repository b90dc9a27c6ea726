/*
 * Matches Snowflake DCM syntax tree nodes against patterns made from per-property sub-matchers,
 * with one nested matcher class per node type inside MatcherProcessor. Each matcher first tests
 * the node's runtime type and then checks its properties in a fixed order. Match returns one
 * combined result and stops at the first property that fails. MultiMatchCompound passes a binding
 * state from each property's matcher into the next one and yields every state that gets through
 * all of them. Optional properties go through an OptionMatcher whose Specified flag must agree
 * with whether the node holds a value, and GenerateMatchinePattern writes the same structure as
 * text.
 */
#pragma warning disable CA1822
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Text;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
   public abstract partial class MatcherProcessor : BaseMatcherProcessor
   {

       
        public partial class SfDcmAsQueryMatcher : BaseTypeMatcher
        {

        
            /// <summary>
            /// Yields nothing when compound is not an SfDcmAsQuery. Otherwise it yields each state
            /// the Query matcher produces from currBs. Because this is an iterator, nothing runs
            /// until the caller enumerates, and a caller that stops early also stops the
            /// sub-matcher.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfDcmAsQuery)
                {
                    SfDcmAsQuery inst = (SfDcmAsQuery)compound;
                    foreach (var QuerybsBuf in QueryPropMatcher.MultiMatchCompound(inst.Query, bs, ctxt))
                    {
                        // With a single property, bs only holds the latest state, and each state
                        // from the Query matcher is passed straight out.
                        bs = QuerybsBuf;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes "(SfDcmAsQuery _: ((@`_.Query` :Q)))", where Q is the text the Query matcher
            /// appends. The three closing parentheses balance the "(", ": (" and inner "(" written
            /// before Q.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDcmAsQuery _");
                builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Query` :");
                    QueryPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
        
        /// <summary>
        /// Checks an SfDcmAsRoutine node through its RoutineBody property.
        /// </summary>
        public class SfDcmAsRoutineMatcher : BaseTypeMatcher
        {
        /// <summary>
        /// Sub-matcher for the RoutineBody compound. It is set only by the constructor.
        /// </summary>
        private IMatcher RoutineBodyPropMatcher;

        /// <summary>
        /// Returns MatchResult.Fail for any other node type. For an SfDcmAsRoutine it starts from a
        /// successful result and folds in the RoutineBody result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult ret;
            if (compound is SfDcmAsRoutine)
            {
                SfDcmAsRoutine inst = (SfDcmAsRoutine)compound;
                ret = new MatchResult(true);
                // RoutineBody is a compound, so it is checked with MatchCompound.
                var RoutineBodyResult = RoutineBodyPropMatcher.MatchCompound(inst.RoutineBody);
                if (!RoutineBodyResult.Success)
                {
                    // Returns the sub-matcher's own failing result rather than MatchResult.Fail,
                    // so whatever that result holds reaches the caller unchanged.
                    return RoutineBodyResult;
                } else
                {
                    // Combine merges the property's successful result into the running one. Types
                    // with more properties below repeat this step once for each property, in
                    // declaration order.
                    ret = ret.Combine(RoutineBodyResult);
                }

            }
            else
            {
                // Any node that is not an SfDcmAsRoutine fails at once, and no sub-matcher runs.
                return MatchResult.Fail;;
            }
            return ret;
        }
        /// <summary>
        /// Stores the RoutineBody sub-matcher that Match, MultiMatchCompound and
        /// GenerateMatchinePattern all use.
        /// </summary>
        public SfDcmAsRoutineMatcher(IMatcher RoutineBodyPropMatcher) { 
            this.RoutineBodyPropMatcher = RoutineBodyPropMatcher;

        }
        

        /// <summary>
        /// Yields nothing for other node types. For an SfDcmAsRoutine it yields each state that the
        /// RoutineBody matcher derives from currBs.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfDcmAsRoutine)
                {
                    SfDcmAsRoutine inst = (SfDcmAsRoutine)compound;
                    foreach (var RoutineBodybsBuf in RoutineBodyPropMatcher.MultiMatchCompound(inst.RoutineBody, bs, ctxt))
                    {
                        bs = RoutineBodybsBuf;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes "(SfDcmAsRoutine _: ((@`_.RoutineBody` :R)))", where R comes from the
            /// RoutineBody sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDcmAsRoutine _");
                builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.RoutineBody` :");
                    RoutineBodyPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Checks an SfDcmAssignment node through Name and then Value.
        /// </summary>
        public class SfDcmAssignmentMatcher : BaseTypeMatcher
        {
        /// <summary>
        /// Sub-matcher for the Name compound. It is checked first in all three methods.
        /// </summary>
        private IMatcher NamePropMatcher;
        /// <summary>
        /// Sub-matcher for the Value compound. It is checked second in all three methods.
        /// </summary>
        private IMatcher ValuePropMatcher;

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult ret;
            if (compound is SfDcmAssignment)
            {
                SfDcmAssignment inst = (SfDcmAssignment)compound;
                ret = new MatchResult(true);
                // Name is checked before Value. If Name fails, the Value matcher never runs and
                // Name's failing result is returned.
                var NameResult = NamePropMatcher.MatchCompound(inst.Name);
                if (!NameResult.Success)
                {
                    return NameResult;
                } else
                {
                    ret = ret.Combine(NameResult);
                }
                // Value is checked only after Name has succeeded and has been combined into ret.
                var ValueResult = ValuePropMatcher.MatchCompound(inst.Value);
                if (!ValueResult.Success)
                {
                    return ValueResult;
                } else
                {
                    ret = ret.Combine(ValueResult);
                }

            }
            else
            {
                return MatchResult.Fail;;
            }
            return ret;
        }
        /// <summary>
        /// Both sub-matchers are fixed here. The order of the parameters matches the order in which
        /// the properties are checked.
        /// </summary>
        public SfDcmAssignmentMatcher(IMatcher NamePropMatcher, IMatcher ValuePropMatcher) { 
            this.NamePropMatcher = NamePropMatcher;
            this.ValuePropMatcher = ValuePropMatcher;

        }
        

        /// <summary>
        /// The loops are nested, so each state from the Name matcher becomes the start state for
        /// matching inst.Value. Example: Name yields two states, and Value succeeds twice from the
        /// first and never from the second, so the method yields two results.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfDcmAssignment)
                {
                    SfDcmAssignment inst = (SfDcmAssignment)compound;
                    foreach (var NamebsBuf in NamePropMatcher.MultiMatchCompound(inst.Name, bs, ctxt))
                    {
                        // bs is set again at the top of each outer pass. That way Value starts
                        // from this Name state and not from the last Value state of the previous
                        // pass.
                        bs = NamebsBuf;
                        foreach (var ValuebsBuf in ValuePropMatcher.MultiMatchCompound(inst.Value, bs, ctxt))
                        {
                            // Only states that got through both properties are yielded. A Name
                            // state that Value rejects adds nothing.
                            bs = ValuebsBuf;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(SfDcmAssignment _: ((@`_.Name` :N)&amp;(@`_.Value` :V)))", with N and V
            /// taken from the two sub-matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDcmAssignment _");
                builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Name` :");
                    NamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    // "&" joins property clauses inside the node clause. The clauses appear in the
                    // same order that Match checks the properties.
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Value` :");
                    ValuePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Checks an SfDcmDefine node through five properties in this order: Define, Kind, Name,
        /// Signature and Clauses.
        /// </summary>
        public class SfDcmDefineMatcher : BaseTypeMatcher
        {
        /// <summary>
        /// Sub-matcher for Define. It is used through the atom methods, not the compound ones.
        /// </summary>
        private IMatcher DefinePropMatcher;
        /// <summary>
        /// Sequence matcher for the Kind list of SqlIdent.
        /// </summary>
        private ISeqMatcher<SqlIdent> KindPropMatcher;
        private IMatcher NamePropMatcher;
        /// <summary>
        /// Sub-matcher for the optional Signature. Specified says whether the pattern expects a
        /// Signature, and Matcher is used when both the pattern and the node have one.
        /// </summary>
        private OptionMatcher SignaturePropMatcher;
        /// <summary>
        /// Sequence matcher for the Clauses list of SfDcmClause.
        /// </summary>
        private ISeqMatcher<SfDcmClause> ClausesPropMatcher;

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult ret;
            if (compound is SfDcmDefine)
            {
                SfDcmDefine inst = (SfDcmDefine)compound;
                ret = new MatchResult(true);
                // Define is checked with MatchAtom. It is the only property in this file checked
                // that way.
                var DefineResult = DefinePropMatcher.MatchAtom(inst.Define);
                if (!DefineResult.Success)
                {
                    return DefineResult;
                } else
                {
                    ret = ret.Combine(DefineResult);
                }
                // Sequence matchers are called with 0 as their first argument, and Kind is checked
                // only after Define has succeeded.
                var KindResult = KindPropMatcher.Match(0, inst.Kind);
                if (!KindResult.Success)
                {
                    return KindResult;
                } else
                {
                    ret = ret.Combine(KindResult);
                }
                var NameResult = NamePropMatcher.MatchCompound(inst.Name);
                if (!NameResult.Success)
                {
                    return NameResult;
                } else
                {
                    ret = ret.Combine(NameResult);
                }
                // Signature has three cases. If the node has one and the pattern specifies one,
                // the sub-matcher decides. If neither has one, the step succeeds. If only one side
                // has one, the match fails. Example: a node with no Signature against a pattern
                // that specifies one returns MatchResult.Fail, and Clauses is never checked.
                IMatchResult SignatureResult;
				if (inst.Signature.HasValue && SignaturePropMatcher.Specified)
                {
				    SignatureResult = SignaturePropMatcher.Matcher.MatchCompound(inst.Signature.Value);
                }
                else if (!inst.Signature.HasValue && !SignaturePropMatcher.Specified)
                {
                    // A plain success stands in for an absent Signature, so the shared success
                    // check and combine step below work the same for both agreeing cases.
                    SignatureResult = new MatchResult(true);
                }
                else
                {
                    // A presence mismatch returns MatchResult.Fail directly, before the shared
                    // success check.
                    return MatchResult.Fail;
                }
                if (!SignatureResult.Success)
                {
                    return SignatureResult;
                } else
                {
                    ret = ret.Combine(SignatureResult);
                }
                // Clauses is checked last. It is read from position 0, as Kind is.
                var ClausesResult = ClausesPropMatcher.Match(0, inst.Clauses);
                if (!ClausesResult.Success)
                {
                    return ClausesResult;
                } else
                {
                    ret = ret.Combine(ClausesResult);
                }

            }
            else
            {
                return MatchResult.Fail;;
            }
            return ret;
        }
        /// <summary>
        /// Takes the five property matchers in the order in which the properties are checked and
        /// written out.
        /// </summary>
        public SfDcmDefineMatcher(IMatcher DefinePropMatcher, ISeqMatcher<SqlIdent> KindPropMatcher, IMatcher NamePropMatcher, OptionMatcher SignaturePropMatcher, ISeqMatcher<SfDcmClause> ClausesPropMatcher) { 
            this.DefinePropMatcher = DefinePropMatcher;
            this.KindPropMatcher = KindPropMatcher;
            this.NamePropMatcher = NamePropMatcher;
            this.SignaturePropMatcher = SignaturePropMatcher;
            this.ClausesPropMatcher = ClausesPropMatcher;

        }
        

        /// <summary>
        /// Five nested levels run in the order Define, Kind, Name, Signature, Clauses. Each level
        /// starts from a state produced by the level above, and a state is yielded only when all
        /// five levels succeed for it.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfDcmDefine)
                {
                    SfDcmDefine inst = (SfDcmDefine)compound;
                    // Define is the only property here enumerated with MultiMatchAtom.
                    foreach (var DefinebsBuf in DefinePropMatcher.MultiMatchAtom(inst.Define, bs, ctxt))
                    {
                        bs = DefinebsBuf;
                        // Kind is enumerated as a sequence starting at index 0, seeded with the
                        // current Define state.
                        foreach (var KindbsBuf in KindPropMatcher.MultiMatch(0, inst.Kind, bs, ctxt))
                        {
                            bs = KindbsBuf;
                            foreach (var NamebsBuf in NamePropMatcher.MultiMatchCompound(inst.Name, bs, ctxt))
                            {
                                bs = NamebsBuf;
                                IEnumerable<IMatchResult> SignaturebsSource;
				                if (inst.Signature.HasValue && SignaturePropMatcher.Specified)
                                {
                				    // When both sides have a Signature, the option's inner matcher
                				    // supplies the alternatives, starting from the current Name
                				    // state.
                				    SignaturebsSource = SignaturePropMatcher.Matcher.MultiMatchCompound(inst.Signature.Value, bs, ctxt);
                                }
                                else if (!inst.Signature.HasValue && !SignaturePropMatcher.Specified)
                                {
                                    // When neither side has a Signature, a one-element sequence
                                    // built from the current state takes the place of this step,
                                    // so the Clauses loop still runs for that state.
                                    SignaturebsSource = MatchResult.SingleElementSequence(bs);
                                }
                                else
                                {
                                    // The presence mismatch depends only on inst and
                                    // SignaturePropMatcher, not on bs. It is therefore met at the
                                    // first Name state, before anything is yielded, and yield
                                    // break ends the whole sequence with no results.
                                    yield break;
                                }
                                foreach (var SignaturebsBuf in SignaturebsSource)
                                {
                                    bs = SignaturebsBuf;
                                    // Clauses is enumerated from index 0 for each Signature state.
                                    // Every state it yields is a complete match.
                                    foreach (var ClausesbsBuf in ClausesPropMatcher.MultiMatch(0, inst.Clauses, bs, ctxt))
                                    {
                                        bs = ClausesbsBuf;
                                        yield return bs;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes one node clause with five "&amp;"-joined property clauses. The Signature text
            /// always comes from the OptionMatcher, whether or not it is specified.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDcmDefine _");
                builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Define` :");
                    DefinePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Kind` :");
                    KindPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Name` :");
                    NamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Signature` :");
                    // The OptionMatcher writes its own text for the Signature clause, including
                    // the case where the pattern does not specify one.
                    SignaturePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Clauses` :");
                    ClausesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Checks an SfDcmFrom node through Name and then the optional Where.
        /// </summary>
        public class SfDcmFromMatcher : BaseTypeMatcher
        {
        /// <summary>
        /// Sub-matcher for the Name compound.
        /// </summary>
        private IMatcher NamePropMatcher;
        /// <summary>
        /// Option matcher for Where. Its Specified flag must agree with inst.Where.HasValue.
        /// </summary>
        private OptionMatcher WherePropMatcher;

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult ret;
            if (compound is SfDcmFrom)
            {
                SfDcmFrom inst = (SfDcmFrom)compound;
                ret = new MatchResult(true);
                // Name is checked first, and a failure here returns before Where is looked at.
                var NameResult = NamePropMatcher.MatchCompound(inst.Name);
                if (!NameResult.Success)
                {
                    return NameResult;
                } else
                {
                    ret = ret.Combine(NameResult);
                }
                IMatchResult WhereResult;
				// Follows the same three-way rule as Signature in SfDcmDefineMatcher. Both present
				// means the sub-matcher decides, both absent means success, and a mismatch means
				// MatchResult.Fail.
				if (inst.Where.HasValue && WherePropMatcher.Specified)
                {
				    WhereResult = WherePropMatcher.Matcher.MatchCompound(inst.Where.Value);
                }
                else if (!inst.Where.HasValue && !WherePropMatcher.Specified)
                {
                    // A plain success stands in for an absent Where, so the combine step below
                    // runs for both agreeing cases.
                    WhereResult = new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
                if (!WhereResult.Success)
                {
                    return WhereResult;
                } else
                {
                    ret = ret.Combine(WhereResult);
                }

            }
            else
            {
                return MatchResult.Fail;;
            }
            return ret;
        }
        /// <summary>
        /// Stores the Name matcher and the Where option matcher in the order they are checked.
        /// </summary>
        public SfDcmFromMatcher(IMatcher NamePropMatcher, OptionMatcher WherePropMatcher) { 
            this.NamePropMatcher = NamePropMatcher;
            this.WherePropMatcher = WherePropMatcher;

        }
        

        /// <summary>
        /// For each Name state, the Where step yields its own states, or passes the Name state
        /// through when neither side has a Where.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfDcmFrom)
                {
                    SfDcmFrom inst = (SfDcmFrom)compound;
                    foreach (var NamebsBuf in NamePropMatcher.MultiMatchCompound(inst.Name, bs, ctxt))
                    {
                        bs = NamebsBuf;
                        IEnumerable<IMatchResult> WherebsSource;
				        if (inst.Where.HasValue && WherePropMatcher.Specified)
                        {
    				        WherebsSource = WherePropMatcher.Matcher.MultiMatchCompound(inst.Where.Value, bs, ctxt);
                        }
                        else if (!inst.Where.HasValue && !WherePropMatcher.Specified)
                        {
                            // When neither side has a Where, the one-element sequence lets the
                            // current Name state be yielded as a result.
                            WherebsSource = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // break leaves the Name loop, which is the outermost loop, so the
                            // iterator ends just as the yield break in SfDcmDefineMatcher does.
                            // The mismatch does not depend on bs, so this happens before anything
                            // is yielded.
                            break;
                        }
                        foreach (var WherebsBuf in WherebsSource)
                        {
                            bs = WherebsBuf;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(SfDcmFrom _: ((@`_.Name` :N)&amp;(@`_.Where` :W)))", where W is written by
            /// the option matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDcmFrom _");
                builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Name` :");
                    NamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Where` :");
                    WherePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Checks an SfDcmFromClause node through its Value property only.
        /// </summary>
        public class SfDcmFromClauseMatcher : BaseTypeMatcher
        {
        /// <summary>
        /// Sub-matcher for the Value compound.
        /// </summary>
        private IMatcher ValuePropMatcher;

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult ret;
            if (compound is SfDcmFromClause)
            {
                SfDcmFromClause inst = (SfDcmFromClause)compound;
                ret = new MatchResult(true);
                // The single property decides the whole match. A failure returns the Value result
                // itself.
                var ValueResult = ValuePropMatcher.MatchCompound(inst.Value);
                if (!ValueResult.Success)
                {
                    return ValueResult;
                } else
                {
                    ret = ret.Combine(ValueResult);
                }

            }
            else
            {
                return MatchResult.Fail;;
            }
            return ret;
        }
        public SfDcmFromClauseMatcher(IMatcher ValuePropMatcher) { 
            this.ValuePropMatcher = ValuePropMatcher;

        }
        

        /// <summary>
        /// Yields each state the Value matcher derives from currBs, or nothing if compound is
        /// another type.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfDcmFromClause)
                {
                    SfDcmFromClause inst = (SfDcmFromClause)compound;
                    foreach (var ValuebsBuf in ValuePropMatcher.MultiMatchCompound(inst.Value, bs, ctxt))
                    {
                        bs = ValuebsBuf;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes "(SfDcmFromClause _: ((@`_.Value` :V)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDcmFromClause _");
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
        /// Checks an SfDcmIfAction node through Query and then Call.
        /// </summary>
        public class SfDcmIfActionMatcher : BaseTypeMatcher
        {
        /// <summary>
        /// Sub-matcher for the Query compound, which is checked first.
        /// </summary>
        private IMatcher QueryPropMatcher;
        /// <summary>
        /// Sub-matcher for the Call compound, which is checked only after Query succeeds.
        /// </summary>
        private IMatcher CallPropMatcher;

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult ret;
            if (compound is SfDcmIfAction)
            {
                SfDcmIfAction inst = (SfDcmIfAction)compound;
                ret = new MatchResult(true);
                var QueryResult = QueryPropMatcher.MatchCompound(inst.Query);
                if (!QueryResult.Success)
                {
                    return QueryResult;
                } else
                {
                    ret = ret.Combine(QueryResult);
                }
                // Call runs only when Query has succeeded and has been folded into ret.
                var CallResult = CallPropMatcher.MatchCompound(inst.Call);
                if (!CallResult.Success)
                {
                    return CallResult;
                } else
                {
                    ret = ret.Combine(CallResult);
                }

            }
            else
            {
                return MatchResult.Fail;;
            }
            return ret;
        }
        /// <summary>
        /// Stores the Query and Call sub-matchers in checking order.
        /// </summary>
        public SfDcmIfActionMatcher(IMatcher QueryPropMatcher, IMatcher CallPropMatcher) { 
            this.QueryPropMatcher = QueryPropMatcher;
            this.CallPropMatcher = CallPropMatcher;

        }
        

        /// <summary>
        /// Call is matched once for each state the Query matcher yields, starting from that state.
        /// The results are every Query state extended by every Call state that follows from it.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfDcmIfAction)
                {
                    SfDcmIfAction inst = (SfDcmIfAction)compound;
                    foreach (var QuerybsBuf in QueryPropMatcher.MultiMatchCompound(inst.Query, bs, ctxt))
                    {
                        bs = QuerybsBuf;
                        foreach (var CallbsBuf in CallPropMatcher.MultiMatchCompound(inst.Call, bs, ctxt))
                        {
                            bs = CallbsBuf;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(SfDcmIfAction _: ((@`_.Query` :Q)&amp;(@`_.Call` :C)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDcmIfAction _");
                builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Query` :");
                    QueryPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Call` :");
                    CallPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Checks an SfDcmLanguage node through its LanguageClause property only.
        /// </summary>
        public class SfDcmLanguageMatcher : BaseTypeMatcher
        {
        /// <summary>
        /// Sub-matcher for the LanguageClause compound.
        /// </summary>
        private IMatcher LanguageClausePropMatcher;

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult ret;
            if (compound is SfDcmLanguage)
            {
                SfDcmLanguage inst = (SfDcmLanguage)compound;
                ret = new MatchResult(true);
                // The LanguageClause result alone decides the match, and a failure returns it
                // unchanged.
                var LanguageClauseResult = LanguageClausePropMatcher.MatchCompound(inst.LanguageClause);
                if (!LanguageClauseResult.Success)
                {
                    return LanguageClauseResult;
                } else
                {
                    ret = ret.Combine(LanguageClauseResult);
                }

            }
            else
            {
                return MatchResult.Fail;;
            }
            return ret;
        }
        public SfDcmLanguageMatcher(IMatcher LanguageClausePropMatcher) { 
            this.LanguageClausePropMatcher = LanguageClausePropMatcher;

        }
        

        /// <summary>
        /// Yields each LanguageClause state derived from currBs, or nothing for other node types.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfDcmLanguage)
                {
                    SfDcmLanguage inst = (SfDcmLanguage)compound;
                    foreach (var LanguageClausebsBuf in LanguageClausePropMatcher.MultiMatchCompound(inst.LanguageClause, bs, ctxt))
                    {
                        bs = LanguageClausebsBuf;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes "(SfDcmLanguage _: ((@`_.LanguageClause` :L)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDcmLanguage _");
                builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.LanguageClause` :");
                    LanguageClausePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Checks an SfDcmMetricParameters node through Name, ColumnName and ColumnType, in that
        /// order.
        /// </summary>
        public class SfDcmMetricParametersMatcher : BaseTypeMatcher
        {
        /// <summary>
        /// Sub-matcher for Name, which is checked first.
        /// </summary>
        private IMatcher NamePropMatcher;
        /// <summary>
        /// Sub-matcher for ColumnName, which is checked second.
        /// </summary>
        private IMatcher ColumnNamePropMatcher;
        /// <summary>
        /// Sub-matcher for ColumnType, which is checked last.
        /// </summary>
        private IMatcher ColumnTypePropMatcher;

        /// <summary>
        /// Stops at the first of the three properties that fails and returns that property's
        /// result. Only when all three succeed are they combined into ret.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult ret;
            if (compound is SfDcmMetricParameters)
            {
                SfDcmMetricParameters inst = (SfDcmMetricParameters)compound;
                ret = new MatchResult(true);
                var NameResult = NamePropMatcher.MatchCompound(inst.Name);
                if (!NameResult.Success)
                {
                    return NameResult;
                } else
                {
                    ret = ret.Combine(NameResult);
                }
                var ColumnNameResult = ColumnNamePropMatcher.MatchCompound(inst.ColumnName);
                if (!ColumnNameResult.Success)
                {
                    return ColumnNameResult;
                } else
                {
                    ret = ret.Combine(ColumnNameResult);
                }
                var ColumnTypeResult = ColumnTypePropMatcher.MatchCompound(inst.ColumnType);
                if (!ColumnTypeResult.Success)
                {
                    return ColumnTypeResult;
                } else
                {
                    ret = ret.Combine(ColumnTypeResult);
                }

            }
            else
            {
                return MatchResult.Fail;;
            }
            return ret;
        }
        /// <summary>
        /// Stores the three sub-matchers in the order the properties are checked.
        /// </summary>
        public SfDcmMetricParametersMatcher(IMatcher NamePropMatcher, IMatcher ColumnNamePropMatcher, IMatcher ColumnTypePropMatcher) { 
            this.NamePropMatcher = NamePropMatcher;
            this.ColumnNamePropMatcher = ColumnNamePropMatcher;
            this.ColumnTypePropMatcher = ColumnTypePropMatcher;

        }
        

        /// <summary>
        /// The three nested loops yield one result for each chain of states that gets through all
        /// three properties. Example: two Name states, each leading to two ColumnName states, each
        /// leading to one ColumnType state, gives four results.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfDcmMetricParameters)
                {
                    SfDcmMetricParameters inst = (SfDcmMetricParameters)compound;
                    foreach (var NamebsBuf in NamePropMatcher.MultiMatchCompound(inst.Name, bs, ctxt))
                    {
                        bs = NamebsBuf;
                        foreach (var ColumnNamebsBuf in ColumnNamePropMatcher.MultiMatchCompound(inst.ColumnName, bs, ctxt))
                        {
                            bs = ColumnNamebsBuf;
                            foreach (var ColumnTypebsBuf in ColumnTypePropMatcher.MultiMatchCompound(inst.ColumnType, bs, ctxt))
                            {
                                // A state is yielded only after ColumnType has matched, so a
                                // partial chain is never seen by the caller.
                                bs = ColumnTypebsBuf;
                                yield return bs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes three "&amp;"-joined property clauses, in the same order the properties are
            /// checked.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDcmMetricParameters _");
                builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Name` :");
                    NamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.ColumnName` :");
                    ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.ColumnType` :");
                    ColumnTypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class SfDcmOnTableMatcher : BaseTypeMatcher
        {
        /// <summary>
        /// Sub-matcher for the Name compound of an SfDcmOnTable node.
        /// </summary>
        private IMatcher NamePropMatcher;

        /// <summary>
        /// Returns MatchResult.Fail for any other node type. Otherwise it returns the Name result:
        /// as-is on failure, or combined with the initial success.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult ret;
            if (compound is SfDcmOnTable)
            {
                SfDcmOnTable inst = (SfDcmOnTable)compound;
                ret = new MatchResult(true);
                var NameResult = NamePropMatcher.MatchCompound(inst.Name);
                if (!NameResult.Success)
                {
                    return NameResult;
                } else
                {
                    ret = ret.Combine(NameResult);
                }

            }
            else
            {
                return MatchResult.Fail;;
            }
            return ret;
        }
        /// <summary>
        /// Stores the Name sub-matcher used by Match.
        /// </summary>
        public SfDcmOnTableMatcher(IMatcher NamePropMatcher) { 
            this.NamePropMatcher = NamePropMatcher;

        }
        
        }
    }
}
#pragma warning restore CA1822
