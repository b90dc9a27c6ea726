/*
 * Nested matchers check whether an AST compound is one particular logging-related node type and,
 * for most of them, whether its properties satisfy sub-matchers given to the constructor. Every
 * matcher has three operations. Match returns a single pass/fail result built by combining the
 * per-property results. MultiMatchCompound lazily lists every binding state the property
 * sub-matchers can reach from a state the caller supplies. GenerateMatchinePattern writes a text
 * pattern naming the type and its property constraints. TdLoggingLimitThresholdMatcher handles
 * three optional properties, ten matchers handle one Name property each, and
 * TdLoggingFrecuencyEachMatcher checks the node type alone.
 */
#pragma warning disable
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST.AMG;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor: BaseMatcherProcessor
    {
        /// <summary>
        /// Matches a TdLoggingLimitThreshold node on its three optional properties, And,
        /// AssignNumber and Units. Each property is paired with an OptionMatcher whose Specified
        /// flag must agree with whether the node actually has a value for it.
        /// </summary>
        public class TdLoggingLimitThresholdMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Specified says whether the pattern expects And to be present, and Matcher is the
            /// test applied to it. These three option fields are assigned only in the constructor
            /// and only read afterwards.
            /// </summary>
            OptionMatcher AndPropMatcher;
            OptionMatcher AssignNumberPropMatcher;
            OptionMatcher UnitsPropMatcher;
            /// <summary>
            /// Stores the three option matchers as given. They are used in And, AssignNumber, Units
            /// order in every method below.
            /// </summary>
            public TdLoggingLimitThresholdMatcher(
            OptionMatcher AndPropMatcher
            , OptionMatcher AssignNumberPropMatcher
            , OptionMatcher UnitsPropMatcher)
            {
                this.AndPropMatcher = AndPropMatcher;
                this.AssignNumberPropMatcher = AssignNumberPropMatcher;
                this.UnitsPropMatcher = UnitsPropMatcher;
            }
            /// <summary>
            /// Checks the properties in the fixed order And, AssignNumber, Units and stops at the
            /// first one that fails. The result returned is the combination of every passing
            /// property result, or the failing result itself.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult rs;
                // A compound of any other type skips all property checks and goes straight to
                // Fail.
                if (compound is TdLoggingLimitThreshold)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult rs2;
                    TdLoggingLimitThreshold casted = (TdLoggingLimitThreshold)compound;
                    // Seeds the accumulator with a plain success, so a node whose three properties
                    // are all absent and unspecified still matches.
                    rs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Presence rule: value present and option specified delegates to the
                    // sub-matcher, both absent passes, and either mismatch fails. For example, a
                    // node with no And value checked against an option that is Specified gives
                    // Fail, even when the sub-matcher would accept anything.
                    if (casted.And.HasValue && AndPropMatcher.Specified)
                    {
                        rs2 = AndPropMatcher.Matcher.MatchAtom((Zenletia.Common.AST.Atom)casted.And.Value);
                    }
                    else if (!casted.And.HasValue && !AndPropMatcher.Specified)
                    {
                        rs2 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        rs2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // Returns the sub-matcher's own failing result rather than a generic Fail, so
                    // whatever that result carries reaches the caller unchanged.
                    if (rs2.Success == false) return rs2;
                    // Combine merges the property result into the running result, so the final
                    // value reflects all three properties that passed.
                    rs = rs.Combine(rs2);
                    if (casted.AssignNumber.HasValue && AssignNumberPropMatcher.Specified)
                    {
                        // AssignNumber is cast to ICompound and sent to MatchCompound, whereas And
                        // and Units are cast to Atom and sent to MatchAtom. Changing a property's
                        // node kind means changing the call here too.
                        rs2 = AssignNumberPropMatcher.Matcher.MatchCompound((Zenletia.Common.AST.ICompound)casted.AssignNumber.Value);
                    }
                    else if (!casted.AssignNumber.HasValue && !AssignNumberPropMatcher.Specified)
                    {
                        rs2 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        rs2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (rs2.Success == false) return rs2;
                    rs = rs.Combine(rs2);
                    // Units follows the same presence rule as And and is also matched as an atom.
                    if (casted.Units.HasValue && UnitsPropMatcher.Specified)
                    {
                        rs2 = UnitsPropMatcher.Matcher.MatchAtom((Zenletia.Common.AST.Atom)casted.Units.Value);
                    }
                    else if (!casted.Units.HasValue && !UnitsPropMatcher.Specified)
                    {
                        rs2 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        rs2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (rs2.Success == false) return rs2;
                    rs = rs.Combine(rs2);
                }
                else
                {
                    // Wrong node type. This is the only path that returns Fail without looking at
                    // any property.
                    rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rs;
            }
            /// <summary>
            /// Lazy iterator: nothing runs until the caller enumerates it. A compound of another
            /// type produces an empty sequence instead of a failure value. The nested loops form a
            /// depth-first product, yielding one state per combination of And, AssignNumber and
            /// Units bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // bs holds the binding state being extended. Each sub-matcher receives the state
                // produced by the previous property, so bindings accumulate in And, AssignNumber,
                // Units order.
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is TdLoggingLimitThreshold)
                {
                    TdLoggingLimitThreshold casted = (TdLoggingLimitThreshold)compound;
                    IEnumerable<IMatchResult> rs;
                    // Both sides present: every binding the And matcher yields becomes a starting
                    // point for the AssignNumber stage.
                    if (casted.And.HasValue && AndPropMatcher.Specified)
                    {
                        rs = AndPropMatcher.Matcher.MultiMatchAtom((Zenletia.Common.AST.Atom)casted.And.Value, bs, ctxt);
                    }
                    else
                    {
                        // Presence mismatch on And ends the sequence before anything is yielded,
                        // which mirrors Fail in Match.
                        if (casted.And.HasValue || AndPropMatcher.Specified)
                        {
                            yield break;
                        }
                        // Both absent: wraps the incoming state in a one-element sequence, so the
                        // outer loop still runs exactly once and the later properties are checked.
                        rs = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                    }
                    foreach (var rs1 in rs)
                    {
                        // Resets bs from the current And branch on each outer iteration. This
                        // stops state written by a previous branch's inner loops from leaking into
                        // the next branch's AssignNumber call.
                        bs = rs1;
                        IEnumerable<IMatchResult> rs2;
                        if (casted.AssignNumber.HasValue && AssignNumberPropMatcher.Specified)
                        {
                            // The AssignNumber sub-matcher is given the state reached after And,
                            // and each state it yields feeds the Units stage.
                            rs2 = AssignNumberPropMatcher.Matcher.MultiMatchCompound((Zenletia.Common.AST.ICompound)casted.AssignNumber.Value, bs, ctxt);
                        }
                        else if (!casted.AssignNumber.HasValue && !AssignNumberPropMatcher.Specified)
                        {
                            rs2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // The mismatch test does not depend on rs1, so it is true on the first
                            // outer iteration. The break then leaves the only loop, nothing
                            // follows it, and the sequence ends empty just like a yield break.
                            break;
                        }
                        foreach (var rs3 in rs2)
                        {
                            // Re-seeds bs from the current AssignNumber branch before Units is
                            // matched, for the same isolation reason as the outer reset.
                            bs = rs3;
                            IEnumerable<IMatchResult> rs4;
                            if (casted.Units.HasValue && UnitsPropMatcher.Specified)
                            {
                                rs4 = UnitsPropMatcher.Matcher.MultiMatchAtom((Zenletia.Common.AST.Atom)casted.Units.Value, bs, ctxt);
                            }
                            else if (!casted.Units.HasValue && !UnitsPropMatcher.Specified)
                            {
                                rs4 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // Units mismatch stops the whole enumeration, including any outer
                                // branches not yet visited.
                                yield break;
                            }
                            foreach (var rs5 in rs4)
                            {
                                bs = rs5;
                                // Each yielded state has passed all three properties. For example,
                                // 2 And bindings times 3 AssignNumber bindings each times 1 Units
                                // binding gives 6 yields.
                                yield return bs;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes a pattern of the form "(TdLoggingLimitThreshold _: ((@`_.And`
            /// :A)&amp;(@`_.AssignNumber` :B)&amp;(@`_.Units` :C)))". A, B and C are whatever each
            /// option matcher appends. The two parentheses opened by the header are closed by the
            /// final two appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLoggingLimitThreshold");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.And`");
                builder.Append(" :");
                // The option matcher writes its own constraint text right after " :" and before
                // the group's closing parenthesis.
                this.AndPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the property groups, so all three constraints must hold together, as
                // in Match.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AssignNumber`");
                builder.Append(" :");
                this.AssignNumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Units`");
                builder.Append(" :");
                this.UnitsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property list and then the outer type group opened at the start,
                // keeping the parentheses balanced.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdLogAccessAuthorization node by its single Name property. Unlike the
        /// threshold matcher, Name uses a plain IMatcher with no Specified flag, so Name is always
        /// passed to the sub-matcher.
        /// </summary>
        public class TdLogAccessAuthorizationMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// The sub-matcher applied to Name as a compound. It is set only by the constructor.
            /// </summary>
            IMatcher NamePropMatcher;
            public TdLogAccessAuthorizationMatcher(
            IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// A wrong type gives Fail. Otherwise the result is either the Name matcher's failing
            /// result or a success combined with it.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult rs;
                if (compound is TdLogAccessAuthorization)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult rs2;
                    TdLogAccessAuthorization casted = (TdLogAccessAuthorization)compound;
                    rs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Name is cast to ICompound without a presence check, so its value goes
                    // straight to the sub-matcher.
                    rs2 = this.NamePropMatcher.MatchCompound((Zenletia.Common.AST.ICompound)casted.Name);
                    // Passes the sub-matcher's failure through as is, so the caller sees its
                    // content rather than a generic Fail.
                    if (rs2.Success == false) return rs2;
                    rs = rs.Combine(rs2);
                }
                else
                {
                    rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rs;
            }
            /// <summary>
            /// Yields every binding state the Name matcher produces from currBs, one for one. A
            /// node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is TdLogAccessAuthorization)
                {
                    TdLogAccessAuthorization casted = (TdLogAccessAuthorization)compound;
                    // Each state produced while matching Name is yielded directly, because Name is
                    // the only property to extend.
                    foreach (var rs1 in this.NamePropMatcher.MultiMatchCompound((Zenletia.Common.AST.ICompound)casted.Name, bs, ctxt))
                    {
                        bs = rs1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Writes "(TdLogAccessAuthorization _: ((@`_.Name` :N)))", where N is the Name
            /// matcher's own pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLogAccessAuthorization");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name`");
                builder.Append(" :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Same single-Name scheme as the authorization matcher, applied to TdLogAccessDatabase
        /// nodes.
        /// </summary>
        public class TdLogAccessDatabaseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            public TdLogAccessDatabaseMatcher(
            IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Succeeds only for a TdLogAccessDatabase whose Name passes the sub-matcher, and
            /// returns that sub-result's failure when it does not.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult rs;
                if (compound is TdLogAccessDatabase)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult rs2;
                    TdLogAccessDatabase casted = (TdLogAccessDatabase)compound;
                    rs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    rs2 = this.NamePropMatcher.MatchCompound((Zenletia.Common.AST.ICompound)casted.Name);
                    if (rs2.Success == false) return rs2;
                    rs = rs.Combine(rs2);
                }
                else
                {
                    rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rs;
            }
            /// <summary>
            /// Lazily forwards each Name binding extended from currBs. Wrong-typed input gives an
            /// empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is TdLogAccessDatabase)
                {
                    TdLogAccessDatabase casted = (TdLogAccessDatabase)compound;
                    foreach (var rs1 in this.NamePropMatcher.MultiMatchCompound((Zenletia.Common.AST.ICompound)casted.Name, bs, ctxt))
                    {
                        bs = rs1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Pattern text is "(TdLogAccessDatabase _: ((@`_.Name` :N)))", with N appended by the
            /// Name matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLogAccessDatabase");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name`");
                builder.Append(" :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Single-Name matcher for TdLogAccessFunction nodes. The Name sub-matcher is fixed at
        /// construction.
        /// </summary>
        public class TdLogAccessFunctionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            public TdLogAccessFunctionMatcher(
            IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// A type check followed by one Name match, which is combined into the seed success
            /// when it passes.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult rs;
                if (compound is TdLogAccessFunction)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult rs2;
                    TdLogAccessFunction casted = (TdLogAccessFunction)compound;
                    rs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    rs2 = this.NamePropMatcher.MatchCompound((Zenletia.Common.AST.ICompound)casted.Name);
                    if (rs2.Success == false) return rs2;
                    rs = rs.Combine(rs2);
                }
                else
                {
                    rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rs;
            }
            /// <summary>
            /// Produces as many states as the Name matcher yields for this node, and none for other
            /// node types.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is TdLogAccessFunction)
                {
                    TdLogAccessFunction casted = (TdLogAccessFunction)compound;
                    foreach (var rs1 in this.NamePropMatcher.MultiMatchCompound((Zenletia.Common.AST.ICompound)casted.Name, bs, ctxt))
                    {
                        bs = rs1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Emits the type name followed by a single @`_.Name` constraint group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLogAccessFunction");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name`");
                builder.Append(" :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Single-Name matcher for TdLogAccessFunctionMapping nodes. The type test is exact to this
        /// class, so it is distinct from the TdLogAccessFunction matcher unless one node type
        /// derives from the other.
        /// </summary>
        public class TdLogAccessFunctionMappingMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            public TdLogAccessFunctionMappingMatcher(
            IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Fails on other types. Otherwise the outcome is decided entirely by the Name
            /// sub-matcher.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult rs;
                if (compound is TdLogAccessFunctionMapping)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult rs2;
                    TdLogAccessFunctionMapping casted = (TdLogAccessFunctionMapping)compound;
                    rs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    rs2 = this.NamePropMatcher.MatchCompound((Zenletia.Common.AST.ICompound)casted.Name);
                    if (rs2.Success == false) return rs2;
                    rs = rs.Combine(rs2);
                }
                else
                {
                    rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rs;
            }
            /// <summary>
            /// Lists each Name binding built on currBs, in the order the sub-matcher produces them.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is TdLogAccessFunctionMapping)
                {
                    TdLogAccessFunctionMapping casted = (TdLogAccessFunctionMapping)compound;
                    foreach (var rs1 in this.NamePropMatcher.MultiMatchCompound((Zenletia.Common.AST.ICompound)casted.Name, bs, ctxt))
                    {
                        bs = rs1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Writes "(TdLogAccessFunctionMapping _: ((@`_.Name` :N)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLogAccessFunctionMapping");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name`");
                builder.Append(" :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Single-Name matcher for TdLogAccessMacro nodes.
        /// </summary>
        public class TdLogAccessMacroMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            public TdLogAccessMacroMatcher(
            IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Returns the Name sub-result's failure directly, or the seed success combined with
            /// it.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult rs;
                if (compound is TdLogAccessMacro)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult rs2;
                    TdLogAccessMacro casted = (TdLogAccessMacro)compound;
                    rs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    rs2 = this.NamePropMatcher.MatchCompound((Zenletia.Common.AST.ICompound)casted.Name);
                    if (rs2.Success == false) return rs2;
                    rs = rs.Combine(rs2);
                }
                else
                {
                    rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rs;
            }
            /// <summary>
            /// Lazy pass-through of Name bindings. A node of another type ends the sequence before
            /// anything is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is TdLogAccessMacro)
                {
                    TdLogAccessMacro casted = (TdLogAccessMacro)compound;
                    foreach (var rs1 in this.NamePropMatcher.MultiMatchCompound((Zenletia.Common.AST.ICompound)casted.Name, bs, ctxt))
                    {
                        bs = rs1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// The pattern has one property group. A change to the group format must be repeated in
            /// each single-Name matcher, since each builds its text independently.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLogAccessMacro");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name`");
                builder.Append(" :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Single-Name matcher for TdLogAccessProcedure nodes.
        /// </summary>
        public class TdLogAccessProcedureMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            public TdLogAccessProcedureMatcher(
            IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// The only property checked is Name, so one sub-match decides the result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult rs;
                if (compound is TdLogAccessProcedure)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult rs2;
                    TdLogAccessProcedure casted = (TdLogAccessProcedure)compound;
                    rs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    rs2 = this.NamePropMatcher.MatchCompound((Zenletia.Common.AST.ICompound)casted.Name);
                    if (rs2.Success == false) return rs2;
                    rs = rs.Combine(rs2);
                }
                else
                {
                    rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rs;
            }
            /// <summary>
            /// Each state yielded by the Name matcher is passed on unchanged as a full match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is TdLogAccessProcedure)
                {
                    TdLogAccessProcedure casted = (TdLogAccessProcedure)compound;
                    foreach (var rs1 in this.NamePropMatcher.MultiMatchCompound((Zenletia.Common.AST.ICompound)casted.Name, bs, ctxt))
                    {
                        bs = rs1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Writes "(TdLogAccessProcedure _: ((@`_.Name` :N)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLogAccessProcedure");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name`");
                builder.Append(" :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Single-Name matcher for TdLogAccessTable nodes.
        /// </summary>
        public class TdLogAccessTableMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            public TdLogAccessTableMatcher(
            IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Gives Fail for any other type. For a table node it gives the success or failure of
            /// matching its Name.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult rs;
                if (compound is TdLogAccessTable)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult rs2;
                    TdLogAccessTable casted = (TdLogAccessTable)compound;
                    rs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    rs2 = this.NamePropMatcher.MatchCompound((Zenletia.Common.AST.ICompound)casted.Name);
                    if (rs2.Success == false) return rs2;
                    rs = rs.Combine(rs2);
                }
                else
                {
                    rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rs;
            }
            /// <summary>
            /// Extends currBs through the Name matcher and yields every resulting state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is TdLogAccessTable)
                {
                    TdLogAccessTable casted = (TdLogAccessTable)compound;
                    foreach (var rs1 in this.NamePropMatcher.MultiMatchCompound((Zenletia.Common.AST.ICompound)casted.Name, bs, ctxt))
                    {
                        bs = rs1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Produces the table type name with one @`_.Name` constraint, its parentheses balanced
            /// by the three closing appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLogAccessTable");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name`");
                builder.Append(" :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Single-Name matcher for TdLogAccessType nodes.
        /// </summary>
        public class TdLogAccessTypeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            public TdLogAccessTypeMatcher(
            IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// A failing Name result is returned as is, and a passing one is merged into the seed
            /// success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult rs;
                if (compound is TdLogAccessType)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult rs2;
                    TdLogAccessType casted = (TdLogAccessType)compound;
                    rs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    rs2 = this.NamePropMatcher.MatchCompound((Zenletia.Common.AST.ICompound)casted.Name);
                    if (rs2.Success == false) return rs2;
                    rs = rs.Combine(rs2);
                }
                else
                {
                    rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rs;
            }
            /// <summary>
            /// Yields nothing for other types, and otherwise one state per Name binding.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is TdLogAccessType)
                {
                    TdLogAccessType casted = (TdLogAccessType)compound;
                    foreach (var rs1 in this.NamePropMatcher.MultiMatchCompound((Zenletia.Common.AST.ICompound)casted.Name, bs, ctxt))
                    {
                        bs = rs1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Writes "(TdLogAccessType _: ((@`_.Name` :N)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLogAccessType");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name`");
                builder.Append(" :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Single-Name matcher for TdLogAccessUser nodes.
        /// </summary>
        public class TdLogAccessUserMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            public TdLogAccessUserMatcher(
            IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Uses the same type-then-Name sequence as the other single-Name matchers.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult rs;
                if (compound is TdLogAccessUser)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult rs2;
                    TdLogAccessUser casted = (TdLogAccessUser)compound;
                    rs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    rs2 = this.NamePropMatcher.MatchCompound((Zenletia.Common.AST.ICompound)casted.Name);
                    if (rs2.Success == false) return rs2;
                    rs = rs.Combine(rs2);
                }
                else
                {
                    rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rs;
            }
            /// <summary>
            /// Lazily forwards Name bindings extended from the caller's state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is TdLogAccessUser)
                {
                    TdLogAccessUser casted = (TdLogAccessUser)compound;
                    foreach (var rs1 in this.NamePropMatcher.MultiMatchCompound((Zenletia.Common.AST.ICompound)casted.Name, bs, ctxt))
                    {
                        bs = rs1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Writes "(TdLogAccessUser _: ((@`_.Name` :N)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLogAccessUser");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name`");
                builder.Append(" :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Single-Name matcher for TdLogAccessView nodes, the last of the group.
        /// </summary>
        public class TdLogAccessViewMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            public TdLogAccessViewMatcher(
            IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Success requires the view type and a passing Name.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult rs;
                if (compound is TdLogAccessView)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult rs2;
                    TdLogAccessView casted = (TdLogAccessView)compound;
                    rs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    rs2 = this.NamePropMatcher.MatchCompound((Zenletia.Common.AST.ICompound)casted.Name);
                    if (rs2.Success == false) return rs2;
                    rs = rs.Combine(rs2);
                }
                else
                {
                    rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rs;
            }
            /// <summary>
            /// Each Name binding from currBs is yielded, and wrong-typed input yields none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is TdLogAccessView)
                {
                    TdLogAccessView casted = (TdLogAccessView)compound;
                    foreach (var rs1 in this.NamePropMatcher.MultiMatchCompound((Zenletia.Common.AST.ICompound)casted.Name, bs, ctxt))
                    {
                        bs = rs1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Writes "(TdLogAccessView _: ((@`_.Name` :N)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLogAccessView");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name`");
                builder.Append(" :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdLoggingFrecuencyEach nodes on type alone. It takes no sub-matchers, so any
        /// instance of that type is accepted.
        /// </summary>
        public class TdLoggingFrecuencyEachMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            public TdLoggingFrecuencyEachMatcher()
            {
            }
            /// <summary>
            /// Success depends only on the type test. No property is inspected and nothing is
            /// combined into the result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult rs;
                if (compound is TdLoggingFrecuencyEach)
                {
                    _ = (TdLoggingFrecuencyEach)compound;
                    rs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rs;
            }
            /// <summary>
            /// Yields the caller's state unchanged exactly once for a matching type, and nothing
            /// otherwise, so it adds no bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is TdLoggingFrecuencyEach)
                {
                    _ = (TdLoggingFrecuencyEach)compound;
                    yield return bs;
                }
            }
            /// <summary>
            /// The pattern has no property clause, just "(TdLoggingFrecuencyEach _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLoggingFrecuencyEach");
                builder.Append(" _");
                builder.Append(")");
            }
        }
    }
}
#pragma warning restore
