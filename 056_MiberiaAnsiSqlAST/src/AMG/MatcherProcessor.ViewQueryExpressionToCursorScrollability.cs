/*
 * Matchers that test SQL syntax-tree nodes for cursor declarations, cursor movement, cursor
 * properties, scrollability, hold and return markers, and view query expressions against one
 * sub-matcher per node property. Each matcher offers three entry points. Match gives one combined
 * result and stops at the first property that fails. MultiMatchCompound lazily lists every match
 * state by nesting the property matchers, passing each state into the next property in order.
 * GenerateMatchinePattern writes the same property order as a textual pattern, with properties
 * joined by "&". Optional properties use an OptionMatcher: a value with a specified matcher is
 * delegated, no value with no matcher succeeds, and any other mix fails.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using static Miberia.AnsiSql.AST.AMG.MatcherProcessor;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SqlViewQueryExpressionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Streams every state that QueryExpressionPropMatcher produces for the node's
            /// QueryExpression, starting from currBs, so its matches become this node's matches one
            /// for one.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                // A compound of any other type gives an empty sequence, which callers of the
                // multi-match see as no match.
                if (compound is SqlViewQueryExpression)
                {
                    var t = (SqlViewQueryExpression) compound;

    			    // curr is reassigned to each state yielded by the property matcher; with a
    			    // single property, each state is yielded unchanged.
    			    foreach(var cb in QueryExpressionPropMatcher.MultiMatchCompound(t.QueryExpression, curr, ctxt)) 
                    { 
                        curr = cb; 
                        yield return curr; 
                    }
                }
            }

            /// <summary>
            /// Builds "(SqlViewQueryExpression _: ((@`_.QueryExpression` :P)))", where P is
            /// whatever QueryExpressionPropMatcher appends; the three closing parentheses close the
            /// property group, the body group and the outer type group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlViewQueryExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.QueryExpression` :");
                QueryExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a cursor declaration across six properties in a fixed order: Declare,
        /// CursorName, CursorProperties, For, SetQueryOrName and UpdatabilityClause. CursorName is
        /// always matched. The other five are optional and go through OptionMatchers. Declare and
        /// For are checked as atoms, and the rest as compounds.
        /// </summary>
        public class SqlCursorDeclareMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// For each OptionMatcher, Specified says whether the pattern expects the property at
            /// all, and Matcher is only consulted when both the pattern and the node have a value.
            /// </summary>
            OptionMatcher DeclarePropMatcher;
            /// <summary>
            /// Plain IMatcher rather than OptionMatcher, because CursorName is read directly from
            /// the node with no HasValue check.
            /// </summary>
            IMatcher CursorNamePropMatcher;
            OptionMatcher CursorPropertiesPropMatcher;
            OptionMatcher ForPropMatcher;
            OptionMatcher SetQueryOrNamePropMatcher;
            OptionMatcher UpdatabilityClausePropMatcher;
            
            public SqlCursorDeclareMatcher(OptionMatcher DeclarePropMatcher, IMatcher CursorNamePropMatcher, OptionMatcher CursorPropertiesPropMatcher, OptionMatcher ForPropMatcher, OptionMatcher SetQueryOrNamePropMatcher, OptionMatcher UpdatabilityClausePropMatcher)
            {
            this.DeclarePropMatcher = DeclarePropMatcher;
            this.CursorNamePropMatcher = CursorNamePropMatcher;
            this.CursorPropertiesPropMatcher = CursorPropertiesPropMatcher;
            this.ForPropMatcher = ForPropMatcher;
            this.SetQueryOrNamePropMatcher = SetQueryOrNamePropMatcher;
            this.UpdatabilityClausePropMatcher = UpdatabilityClausePropMatcher;
            }

            /// <summary>
            /// Starts from a successful result and folds in one property result at a time with
            /// Combine. The first failure is returned as is, so later properties are never examined
            /// and their results are not combined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r;
                if (compound is SqlCursorDeclare)
                {
                    IMatchResult cm;
	                var t = (SqlCursorDeclare) compound;
	                r = new MatchResult(true);
	                // Presence rule, traced: the node has Declare and the matcher is specified, so
	                // the atom matcher decides. Neither has it, so this is a success that adds
	                // nothing. The node has Declare but the pattern left it unspecified, or the
	                // reverse, so this is a failure.
	                if (t.Declare.HasValue && DeclarePropMatcher.Specified) cm = DeclarePropMatcher.Matcher.MatchAtom(t.Declare.Value);
	                else if (!t.Declare.HasValue && !DeclarePropMatcher.Specified) cm = new MatchResult(true);
	                else cm = MatchResult.Fail;

	                // Returning cm hands the caller the failing sub-result itself, which may be
	                // MatchResult.Fail or whatever failure the property matcher produced.
	                if (!cm.Success) return cm; r = r.Combine(cm);
	                // CursorName has no optional branch, so its matcher sees every node whatever
	                // else the node holds.
	                cm = CursorNamePropMatcher.MatchCompound(t.CursorName);

	                if (!cm.Success) return cm; r = r.Combine(cm);
	                // Same three-way presence rule as Declare, but the value is matched with
	                // MatchCompound because CursorProperties is a compound node.
	                if (t.CursorProperties.HasValue && CursorPropertiesPropMatcher.Specified) cm = CursorPropertiesPropMatcher.Matcher.MatchCompound(t.CursorProperties.Value);
	                else if (!t.CursorProperties.HasValue && !CursorPropertiesPropMatcher.Specified) cm = new MatchResult(true);
	                else cm = MatchResult.Fail;

	                if (!cm.Success) return cm; r = r.Combine(cm);
	                // For is matched as an atom, like Declare.
	                if (t.For.HasValue && ForPropMatcher.Specified) cm = ForPropMatcher.Matcher.MatchAtom(t.For.Value);
	                else if (!t.For.HasValue && !ForPropMatcher.Specified) cm = new MatchResult(true);
	                else cm = MatchResult.Fail;

	                if (!cm.Success) return cm; r = r.Combine(cm);
	                if (t.SetQueryOrName.HasValue && SetQueryOrNamePropMatcher.Specified) cm = SetQueryOrNamePropMatcher.Matcher.MatchCompound(t.SetQueryOrName.Value);
	                else if (!t.SetQueryOrName.HasValue && !SetQueryOrNamePropMatcher.Specified) cm = new MatchResult(true);
	                else cm = MatchResult.Fail;

	                if (!cm.Success) return cm; r = r.Combine(cm);
	                if (t.UpdatabilityClause.HasValue && UpdatabilityClausePropMatcher.Specified) cm = UpdatabilityClausePropMatcher.Matcher.MatchCompound(t.UpdatabilityClause.Value);
	                else if (!t.UpdatabilityClause.HasValue && !UpdatabilityClausePropMatcher.Specified) cm = new MatchResult(true);
	                else cm = MatchResult.Fail;

	                // After the last property, r holds the combination of all six successful
	                // results and reaches the return below.
	                if (!cm.Success) return cm; r = r.Combine(cm);
                }else
                    r = MatchResult.Fail;

                return r;
            }

            /// <summary>
            /// Enumerates all match states by nesting one loop per property in the same order as
            /// Match. Each alternative of an earlier property is tried against every alternative of
            /// the later ones, so the output count is the product of the branch counts. For
            /// example, 2 Declare states × 1 name state × 3 property states gives up to 6 yields.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if (compound is SqlCursorDeclare)
                {
                    var t = (SqlCursorDeclare) compound;
                    IEnumerable<IMatchResult> qv;

	                // On a presence mismatch the whole sequence ends without yielding. The test
	                // depends only on the node and the matcher, not on curr, so it would fail the
	                // same way for every outer alternative.
	                if (t.Declare.HasValue && DeclarePropMatcher.Specified) 
                        qv = DeclarePropMatcher.Matcher.MultiMatchAtom(t.Declare.Value, curr, ctxt);
	                else if (!t.Declare.HasValue && !DeclarePropMatcher.Specified) 
                        qv = MatchResult.SingleElementSequence(curr);
	                else yield break;

                    // curr is set from each outer state before the inner matchers run, so every
                    // nested call starts from the state its own branch produced, not from whatever
                    // an inner loop left behind.
                    foreach(var s0 in qv) { 
                        curr = s0;

	                    // CursorName is mandatory, so its multi-matcher is always entered. A name
	                    // with no matching states silences this branch only.
	                    foreach(var s1 in CursorNamePropMatcher.MultiMatchCompound(t.CursorName, curr, ctxt)) { 
                            curr = s1;
                            IEnumerable<IMatchResult> os;

	                        // A mismatch here also ends the whole enumeration, although it is
	                        // tested inside the outer loops. States from earlier branches have all
	                        // been yielded already, or will never be, because the same test fails
	                        // for each of them.
	                        if (t.CursorProperties.HasValue && CursorPropertiesPropMatcher.Specified) 
                                os = CursorPropertiesPropMatcher.Matcher.MultiMatchCompound(t.CursorProperties.Value, curr, ctxt);
	                        else if (!t.CursorProperties.HasValue && !CursorPropertiesPropMatcher.Specified) 
                                os = MatchResult.SingleElementSequence(curr);
	                        else yield break;

                            // Each CursorProperties alternative becomes the starting state for the
                            // For property.
                            foreach(var s2 in os) { 
                                curr = s2;
                                IEnumerable<IMatchResult> hm;

	                            if (t.For.HasValue && ForPropMatcher.Specified) 
                                    hm = ForPropMatcher.Matcher.MultiMatchAtom(t.For.Value, curr, ctxt);
	                            else if (!t.For.HasValue && !ForPropMatcher.Specified) 
                                    hm = MatchResult.SingleElementSequence(curr);
	                            else yield break;

                                // Each For alternative feeds SetQueryOrName, the fourth level of
                                // nesting.
                                foreach(var s3 in hm) { 
                                    curr = s3;
                                    IEnumerable<IMatchResult> on;

	                                if (t.SetQueryOrName.HasValue && SetQueryOrNamePropMatcher.Specified) 
                                        on = SetQueryOrNamePropMatcher.Matcher.MultiMatchCompound(t.SetQueryOrName.Value, curr, ctxt);
	                                else if (!t.SetQueryOrName.HasValue && !SetQueryOrNamePropMatcher.Specified) 
                                        on = MatchResult.SingleElementSequence(curr);
	                                else yield break;

                                    // Each SetQueryOrName alternative feeds the last property,
                                    // UpdatabilityClause.
                                    foreach(var s4 in on) { 
                                        curr = s4;
                                        IEnumerable<IMatchResult> tm;

	                                    if (t.UpdatabilityClause.HasValue && UpdatabilityClausePropMatcher.Specified) 
                                            tm = UpdatabilityClausePropMatcher.Matcher.MultiMatchCompound(t.UpdatabilityClause.Value, curr, ctxt);
	                                    else if (!t.UpdatabilityClause.HasValue && !UpdatabilityClausePropMatcher.Specified) 
                                            tm = MatchResult.SingleElementSequence(curr);
	                                    else yield break;

                                        // Only states that passed through all six property levels
                                        // are yielded, so every output is a full match of the
                                        // declaration.
                                        foreach(var s5 in tm) { 
                                            curr = s5; 
                                            yield return curr; 
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(SqlCursorDeclare _: ((@`_.Declare` :A)&amp;(@`_.CursorName`
            /// :B)&amp;…&amp;(@`_.UpdatabilityClause` :F)))". Each property matcher appends its own
            /// sub-pattern in place of A to F, in the same order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCursorDeclare _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Declare` :");
                DeclarePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the property groups; there is one fewer separator than properties.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CursorName` :");
                CursorNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CursorProperties` :");
                CursorPropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.For` :");
                ForPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SetQueryOrName` :");
                SetQueryOrNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UpdatabilityClause` :");
                UpdatabilityClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches a node with no properties to compare, so only its runtime type decides success.
        /// </summary>
        public class SqlWithHoldMatcher : BaseTypeMatcher
        {
            
            public SqlWithHoldMatcher()
            {
            }

            /// <summary>
            /// Succeeds for any SqlWithHold instance and fails for everything else. The cast is
            /// done but the variable is not read.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r;
                if (compound is SqlWithHold)
                {

	                var t = (SqlWithHold) compound;
	                r = new MatchResult(true);
                }else
                    r = MatchResult.Fail;

                return r;
            }

            /// <summary>
            /// Yields the incoming state exactly once for a SqlWithHold and nothing otherwise, so
            /// it neither adds nor removes bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if (compound is SqlWithHold)
                {

	                var t = (SqlWithHold) compound;
                    yield return curr;
                }
            }

            /// <summary>
            /// With no properties the pattern is just "(SqlWithHold _)", with no ": (…)" body.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWithHold _");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Same type-only test as SqlWithHoldMatcher, applied to SqlWithoutHold nodes.
        /// </summary>
        public class SqlWithoutHoldMatcher : BaseTypeMatcher
        {
            
            public SqlWithoutHoldMatcher()
            {
            }

            /// <summary>
            /// Succeeds only for a SqlWithoutHold instance.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r;
                if (compound is SqlWithoutHold)
                {

	                var t = (SqlWithoutHold) compound;
	                r = new MatchResult(true);
                }else
                    r = MatchResult.Fail;

                return r;
            }

            /// <summary>
            /// Passes currBs through once when the type matches.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if (compound is SqlWithoutHold)
                {

	                var t = (SqlWithoutHold) compound;
                    yield return curr;
                }
            }

            /// <summary>
            /// Emits "(SqlWithoutHold _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWithoutHold _");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches a cursor move statement on an optional Direction followed by a mandatory
        /// CursorName.
        /// </summary>
        public class SqlCursorMoveStatementMatcher : BaseTypeMatcher
        {
            OptionMatcher DirectionPropMatcher;
            IMatcher CursorNamePropMatcher;
            
            public SqlCursorMoveStatementMatcher(OptionMatcher DirectionPropMatcher, IMatcher CursorNamePropMatcher)
            {
            this.DirectionPropMatcher = DirectionPropMatcher;
            this.CursorNamePropMatcher = CursorNamePropMatcher;
            }

            /// <summary>
            /// Direction is checked before CursorName; a Direction failure returns at once and
            /// CursorName is never matched.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r;
                if (compound is SqlCursorMoveStatement)
                {
                    IMatchResult cm;
	                var t = (SqlCursorMoveStatement) compound;
	                r = new MatchResult(true);
	                // Direction is a compound node, so the specified matcher uses MatchCompound,
	                // and the same presence rule as the other optional properties applies.
	                if (t.Direction.HasValue && DirectionPropMatcher.Specified) cm = DirectionPropMatcher.Matcher.MatchCompound(t.Direction.Value);
	                else if (!t.Direction.HasValue && !DirectionPropMatcher.Specified) cm = new MatchResult(true);
	                else cm = MatchResult.Fail;

	                if (!cm.Success) return cm; r = r.Combine(cm);
	                cm = CursorNamePropMatcher.MatchCompound(t.CursorName);

	                if (!cm.Success) return cm; r = r.Combine(cm);
                }else
                    r = MatchResult.Fail;

                return r;
            }

            /// <summary>
            /// Two-level nesting: each Direction state, or the unchanged currBs when Direction is
            /// absent on both sides, seeds the CursorName multi-match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if (compound is SqlCursorMoveStatement)
                {
                    var t = (SqlCursorMoveStatement) compound;
                    IEnumerable<IMatchResult> dh;

	                if (t.Direction.HasValue && DirectionPropMatcher.Specified) 
                        dh = DirectionPropMatcher.Matcher.MultiMatchCompound(t.Direction.Value, curr, ctxt);
	                else if (!t.Direction.HasValue && !DirectionPropMatcher.Specified) 
                        dh = MatchResult.SingleElementSequence(curr);
	                else yield break;

                    foreach(var s0 in dh) { 
                        curr = s0;

	                    // Each CursorName state completes a match and is yielded at once, so
	                    // callers receive results lazily as they are found.
	                    foreach(var s1 in CursorNamePropMatcher.MultiMatchCompound(t.CursorName, curr, ctxt)) { 
                            curr = s1; 
                            yield return curr; 
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(SqlCursorMoveStatement _: ((@`_.Direction` :D)&amp;(@`_.CursorName`
            /// :N)))", with D and N written by the two property matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCursorMoveStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Direction` :");
                DirectionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CursorName` :");
                CursorNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches cursor properties on optional Sensitivity and Scrollability, then on the
        /// CursorOptions list through a sequence matcher.
        /// </summary>
        public class SqlCursorPropertiesMatcher : BaseTypeMatcher
        {
            OptionMatcher SensitivityPropMatcher;
            OptionMatcher ScrollabilityPropMatcher;
            /// <summary>
            /// Sequence matcher for SqlCursorOption elements. Unlike the OptionMatchers it is
            /// called without a presence check, so it alone decides how the option list matches,
            /// including an empty list.
            /// </summary>
            ISeqMatcher<SqlCursorOption> CursorOptionsPropMatcher;
            
            public SqlCursorPropertiesMatcher(OptionMatcher SensitivityPropMatcher, OptionMatcher ScrollabilityPropMatcher, ISeqMatcher<SqlCursorOption> CursorOptionsPropMatcher)
            {
            this.SensitivityPropMatcher = SensitivityPropMatcher;
            this.ScrollabilityPropMatcher = ScrollabilityPropMatcher;
            this.CursorOptionsPropMatcher = CursorOptionsPropMatcher;
            }

            /// <summary>
            /// Order is Sensitivity, then Scrollability, then CursorOptions; a failure at any step
            /// returns that step's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r;
                if (compound is SqlCursorProperties)
                {
                    IMatchResult cm;
	                var t = (SqlCursorProperties) compound;
	                r = new MatchResult(true);
	                if (t.Sensitivity.HasValue && SensitivityPropMatcher.Specified) cm = SensitivityPropMatcher.Matcher.MatchCompound(t.Sensitivity.Value);
	                else if (!t.Sensitivity.HasValue && !SensitivityPropMatcher.Specified) cm = new MatchResult(true);
	                else cm = MatchResult.Fail;

	                if (!cm.Success) return cm; r = r.Combine(cm);
	                if (t.Scrollability.HasValue && ScrollabilityPropMatcher.Specified) cm = ScrollabilityPropMatcher.Matcher.MatchCompound(t.Scrollability.Value);
	                else if (!t.Scrollability.HasValue && !ScrollabilityPropMatcher.Specified) cm = new MatchResult(true);
	                else cm = MatchResult.Fail;

	                if (!cm.Success) return cm; r = r.Combine(cm);
	                // The sequence matcher is given 0 as its first argument together with the
	                // whole CursorOptions list.
	                cm = CursorOptionsPropMatcher.Match(0, t.CursorOptions);

	                if (!cm.Success) return cm; r = r.Combine(cm);
                }else
                    r = MatchResult.Fail;

                return r;
            }

            /// <summary>
            /// Nests Sensitivity, then Scrollability, then the CursorOptions sequence, so one
            /// sequence alternative is tried for each Sensitivity and Scrollability pair.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if (compound is SqlCursorProperties)
                {
                    var t = (SqlCursorProperties) compound;
                    IEnumerable<IMatchResult> ry;

	                // A presence mismatch on Sensitivity ends the enumeration before any state is
	                // produced.
	                if (t.Sensitivity.HasValue && SensitivityPropMatcher.Specified) 
                        ry = SensitivityPropMatcher.Matcher.MultiMatchCompound(t.Sensitivity.Value, curr, ctxt);
	                else if (!t.Sensitivity.HasValue && !SensitivityPropMatcher.Specified) 
                        ry = MatchResult.SingleElementSequence(curr);
	                else yield break;

                    foreach(var s0 in ry) { 
                        curr = s0;
                        IEnumerable<IMatchResult> ok;

	                    // This presence test is inside the Sensitivity loop, but a mismatch still
	                    // ends the whole sequence, since it fails for every Sensitivity
	                    // alternative alike.
	                    if (t.Scrollability.HasValue && ScrollabilityPropMatcher.Specified) 
                            ok = ScrollabilityPropMatcher.Matcher.MultiMatchCompound(t.Scrollability.Value, curr, ctxt);
	                    else if (!t.Scrollability.HasValue && !ScrollabilityPropMatcher.Specified) 
                            ok = MatchResult.SingleElementSequence(curr);
	                    else yield break;

                        foreach(var s1 in ok) { 
                            curr = s1;

	                        // The sequence matcher's MultiMatch gets the same 0 and the list, plus
	                        // the current state, and every state it yields is a complete match.
	                        foreach(var s2 in CursorOptionsPropMatcher.MultiMatch(0, t.CursorOptions, curr, ctxt)) { 
                                curr = s2; 
                                yield return curr; 
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Emits "(SqlCursorProperties _: ((@`_.Sensitivity` :S)&amp;(@`_.Scrollability`
            /// :C)&amp;(@`_.CursorOptions` :O)))", with O written by the sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCursorProperties _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Sensitivity` :");
                SensitivityPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Scrollability` :");
                ScrollabilityPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CursorOptions` :");
                CursorOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Type-only matcher for SqlWithReturn nodes; there are no properties and no sub-matchers.
        /// </summary>
        public class SqlWithReturnMatcher : BaseTypeMatcher
        {
            
            public SqlWithReturnMatcher()
            {
            }

            /// <summary>
            /// Success depends only on the compound being a SqlWithReturn.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r;
                if (compound is SqlWithReturn)
                {

	                var t = (SqlWithReturn) compound;
	                r = new MatchResult(true);
                }else
                    r = MatchResult.Fail;

                return r;
            }

            /// <summary>
            /// Yields the incoming state once on a type match, leaving the bindings unchanged.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if (compound is SqlWithReturn)
                {

	                var t = (SqlWithReturn) compound;
                    yield return curr;
                }
            }

            /// <summary>
            /// Emits "(SqlWithReturn _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWithReturn _");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Type-only matcher for SqlWithoutReturn nodes.
        /// </summary>
        public class SqlWithoutReturnMatcher : BaseTypeMatcher
        {
            
            public SqlWithoutReturnMatcher()
            {
            }

            /// <summary>
            /// Succeeds only for a SqlWithoutReturn instance.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r;
                if (compound is SqlWithoutReturn)
                {

	                var t = (SqlWithoutReturn) compound;
	                r = new MatchResult(true);
                }else
                    r = MatchResult.Fail;

                return r;
            }

            /// <summary>
            /// Passes the current state through once on a type match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if (compound is SqlWithoutReturn)
                {

	                var t = (SqlWithoutReturn) compound;
                    yield return curr;
                }
            }

            /// <summary>
            /// Emits "(SqlWithoutReturn _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlWithoutReturn _");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches a scrollability node on its single optional property, No.
        /// </summary>
        public class SqlCursorScrollabilityMatcher : BaseTypeMatcher
        {
            OptionMatcher NoPropMatcher;
            
            public SqlCursorScrollabilityMatcher(OptionMatcher NoPropMatcher)
            {
            this.NoPropMatcher = NoPropMatcher;
            }

            /// <summary>
            /// With only one property, the result is the initial success combined with the No
            /// result, or that result's failure returned directly.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r;
                if (compound is SqlCursorScrollability)
                {
                    IMatchResult cm;
	                var t = (SqlCursorScrollability) compound;
	                r = new MatchResult(true);
	                // No is matched as an atom. A node with No against an unspecified matcher, or
	                // the reverse, fails.
	                if (t.No.HasValue && NoPropMatcher.Specified) cm = NoPropMatcher.Matcher.MatchAtom(t.No.Value);
	                else if (!t.No.HasValue && !NoPropMatcher.Specified) cm = new MatchResult(true);
	                else cm = MatchResult.Fail;

	                if (!cm.Success) return cm; r = r.Combine(cm);
                }else
                    r = MatchResult.Fail;

                return r;
            }

            /// <summary>
            /// Yields each state from the No atom matcher, or the unchanged currBs when No is
            /// absent on both sides, and nothing on a presence mismatch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if (compound is SqlCursorScrollability)
                {
                    var t = (SqlCursorScrollability) compound;
                    IEnumerable<IMatchResult> vp;

	                if (t.No.HasValue && NoPropMatcher.Specified) 
                        vp = NoPropMatcher.Matcher.MultiMatchAtom(t.No.Value, curr, ctxt);
	                else if (!t.No.HasValue && !NoPropMatcher.Specified) 
                        vp = MatchResult.SingleElementSequence(curr);
	                else yield break;

                    foreach(var s0 in vp) { 
                        curr = s0; 
                        yield return curr; 
                    }
                }
            }

            /// <summary>
            /// Emits "(SqlCursorScrollability _: ((@`_.No` :X)))", where X is written by the No
            /// OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCursorScrollability _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.No` :");
                NoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
    }
}
