/*
 * Matchers here test whether an AST node is of one specific node type and whether each of its
 * properties satisfies a matcher supplied for that property. Each matcher has up to three
 * operations. Match gives a single result and stops at the first property that fails.
 * MultiMatchCompound lazily yields every result reachable by threading a running result through
 * the property matchers in declaration order. GenerateMatchinePattern writes a textual pattern
 * into a shared StringBuilder. Optional properties use an OptionMatcher with a Specified flag, and
 * one property uses a ChoiceMatcher keyed by Kind, so the node's shape must agree with the
 * matcher's before any inner matcher runs.
 */
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Pg.Sql.Ast.AMG
{
    /// <summary>
    /// <see cref="MatcherProcessor" /> encapsulates all derived Matcher classes
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// <see cref="PgRenameToOptionMatcher" /> Matchs elements of type <see cref="PgRenameToOption" />
        /// </summary>
        public partial class PgRenameToOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// MultiMatch for <see cref="PgRenameToOption"/>
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // br starts as the caller's running result. If compound is not a PgRenameToOption
                // the iterator yields nothing, and callers read that empty sequence as no match.
                IMatchResult br = currBs;
                if (compound is PgRenameToOption)
                {
                    PgRenameToOption node = (PgRenameToOption)compound;
                    // Each result the NewName matcher produces for node.NewName, given the
                    // incoming result, is passed on unchanged. The number of yields is therefore
                    // exactly the number that property matcher produces.
                    foreach (IMatchResult a in NewNamePropMatcher.MultiMatchCompound(node.NewName, br, ctxt))
                    {
                        br = a;
                        yield return br;
                    }
                }
            }

            /// <summary>
            /// GenerateMatchinePattern for <see cref="PgRenameToOption"/>
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // For a NewName matcher whose pattern text is X, this method writes
                // "(PgRenameToOption _: ((@`_.NewName` :X)))". The three opening brackets are
                // closed by the three closing Appends, so the calls must stay in this order.
                builder.Append("(");
                builder.Append("PgRenameToOption" + " " + "_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NewName` :");
                // The nested matcher appends straight into the same builder between the label and
                // the closing brackets. Its output therefore lands inside this node's brackets,
                // not after them.
                NewNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// <see cref="PgResetOptionMatcher" /> Matchs elements of type <see cref="PgResetOption" />
        /// </summary>
        public class PgResetOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The ChoiceMatcher carries both a Kind and an inner Matcher. A node's Value is only
            /// tested when its Kind equals this Kind.
            /// </summary>
            ChoiceMatcher ValuePropMatcher;
            
            /// <summary>
            /// .Ctor for <see cref="PgResetOptionMatcher"/>
            /// </summary>
            public PgResetOptionMatcher(ChoiceMatcher ValuePropMatcher)
            {
                // The matcher is stored as given and is dereferenced later without a null check,
                // so callers must pass a non-null ChoiceMatcher.
                this.ValuePropMatcher = ValuePropMatcher;
            }
            
            /// <summary>
            /// Match for <see cref="PgResetOption"/>
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // Any compound that is not a PgResetOption fails at once, before any property is
                // inspected.
                if (compound is PgResetOption)
                {
                    PgResetOption node = (PgResetOption)compound;
                    // rt starts as a success and absorbs each property result through Combine, so
                    // a node with no failing property returns the accumulated combination.
                    IMatchResult rt = new MatchResult(true);
                    //Match concrete member properties.
                    {
                        IMatchResult cur;
                        // The kinds are compared first, so a mismatch fails without calling the
                        // inner matcher. For example, a node whose Value is an Atom checked
                        // against a matcher of Kind Compound gives Fail.
                        if (node.Value.Kind == this.ValuePropMatcher.Kind)
                        {
                            switch (node.Value.Kind)
                            {
                                // The Atom kind reads Value1 and goes through MatchAtom, while the
                                // Compound kind reads Value2 and goes through MatchCompound. Each
                                // kind uses its own slot and its own method.
                                case var kind when kind == ChoiceMatcher.ValueKind.Atom:
                                    cur = this.ValuePropMatcher.Matcher.MatchAtom(node.Value.Value1);
                                    break;
                                case var kind when kind == ChoiceMatcher.ValueKind.Compound:
                                    cur = this.ValuePropMatcher.Matcher.MatchCompound(node.Value.Value2);
                                    break;
                                // Any kind other than Atom or Compound fails, even when node and
                                // matcher agree on it.
                                default:
                                    cur = MatchResult.Fail;
                                    break;
                            }
                        }
                        else
                        {
                            cur = MatchResult.Fail;
                        }
                        // A failing property result is returned as it is, not rt. The caller sees
                        // the property's own failure object.
                        if (!cur.Success)
                            return cur;
                        // The success is merged into the running result, which is then returned as
                        // the node's match.
                        rt = rt.Combine(cur);
                    }
                    return rt;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// MultiMatch for <see cref="PgResetOption"/>
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // If the compound is not a PgResetOption, or its Value kind differs from the
                // matcher's, the iterator ends with zero results.
                IMatchResult br = currBs;
                if (compound is PgResetOption)
                {
                    PgResetOption node = (PgResetOption)compound;
                    // This is the same Kind agreement rule as Match. Without it, the switch below
                    // could hand an Atom slot to a compound matcher.
                    if (node.Value.Kind == this.ValuePropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> valueResults;
                        // Each branch only builds the inner sequence here. Nothing is enumerated
                        // until the loop below runs.
                        switch (node.Value.Kind)
                        {
                            case var kind when kind == ChoiceMatcher.ValueKind.Atom:
                                valueResults = this.ValuePropMatcher.Matcher.MultiMatchAtom(node.Value.Value1, br, ctxt);
                                break;
                            case var kind when kind == ChoiceMatcher.ValueKind.Compound:
                                valueResults = this.ValuePropMatcher.Matcher.MultiMatchCompound(node.Value.Value2, br, ctxt);
                                break;
                            // An unrecognised kind ends the enumeration with no results. This
                            // mirrors the Fail branch in Match.
                            default:
                                yield break;
                        }
                        // Every inner result is yielded unchanged, with br tracking the latest
                        // one.
                        foreach (IMatchResult a in valueResults)
                        {
                            br = a;
                            yield return br;
                        }
                    }

                }
            }

            /// <summary>
            /// GenerateMatchinePattern for <see cref="PgResetOption"/>
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The output is "(PgResetOption _: ((@`_.Value` :C)))", where C is whatever the
                // ChoiceMatcher writes for itself.
                builder.Append("(");
                builder.Append("PgResetOption" + " " + "_");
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
        /// <see cref="PgSetSchemaMatcher" /> Matchs elements of type <see cref="PgSetSchema" />
        /// </summary>
        public class PgSetSchemaMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A single required property matcher. The node's NewName is always passed to it as a
            /// compound.
            /// </summary>
            IMatcher NewNamePropMatcher;
            
            /// <summary>
            /// .Ctor for <see cref="PgSetSchemaMatcher"/>
            /// </summary>
            public PgSetSchemaMatcher(IMatcher NewNamePropMatcher)
            {
                // The matcher is stored without a null check; Match and MultiMatchCompound
                // dereference it unconditionally.
                this.NewNamePropMatcher = NewNamePropMatcher;
            }
            
            /// <summary>
            /// Match for <see cref="PgSetSchema"/>
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // Non-PgSetSchema input fails. Otherwise success depends only on NewName.
                if (compound is PgSetSchema)
                {
                    PgSetSchema node = (PgSetSchema)compound;
                    IMatchResult rt = new MatchResult(true);
                    //Match concrete member properties.
                    {
                        // NewName is required, so there is no presence check. Its result decides
                        // the whole match.
                        IMatchResult cur = this.NewNamePropMatcher.MatchCompound(node.NewName);
                        if (!cur.Success)
                            return cur;
                        rt = rt.Combine(cur);
                    }
                    return rt;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// MultiMatch for <see cref="PgSetSchema"/>
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // If the compound is not a PgSetSchema, no results are yielded.
                IMatchResult br = currBs;
                if (compound is PgSetSchema)
                {
                    PgSetSchema node = (PgSetSchema)compound;
                    // Results for NewName are forwarded one for one, seeded with the caller's
                    // running result.
                    foreach (IMatchResult a in NewNamePropMatcher.MultiMatchCompound(node.NewName, br, ctxt))
                    {
                        br = a;
                        yield return br;
                    }
                }
            }

            /// <summary>
            /// GenerateMatchinePattern for <see cref="PgSetSchema"/>
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The output is "(PgSetSchema _: ((@`_.NewName` :X)))" for a NewName pattern X.
                builder.Append("(");
                builder.Append("PgSetSchema" + " " + "_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NewName` :");
                NewNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// <see cref="PgSetSchemaOptionMatcher" /> Matchs elements of type <see cref="PgSetSchemaOption" />
        /// </summary>
        public class PgSetSchemaOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The one required property matcher, used for the node's Value as a compound.
            /// </summary>
            IMatcher ValuePropMatcher;
            
            /// <summary>
            /// .Ctor for <see cref="PgSetSchemaOptionMatcher"/>
            /// </summary>
            public PgSetSchemaOptionMatcher(IMatcher ValuePropMatcher)
            {
                // Stored as given, with no null check.
                this.ValuePropMatcher = ValuePropMatcher;
            }
            
            /// <summary>
            /// Match for <see cref="PgSetSchemaOption"/>
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // Only a PgSetSchemaOption can succeed; anything else gets Fail.
                if (compound is PgSetSchemaOption)
                {
                    PgSetSchemaOption node = (PgSetSchemaOption)compound;
                    IMatchResult rt = new MatchResult(true);
                    //Match concrete member properties.
                    {
                        // The Value result is the only property check, so its failure is returned
                        // directly.
                        IMatchResult cur = this.ValuePropMatcher.MatchCompound(node.Value);
                        if (!cur.Success)
                            return cur;
                        rt = rt.Combine(cur);
                    }
                    return rt;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// MultiMatch for <see cref="PgSetSchemaOption"/>
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // A non-PgSetSchemaOption compound yields an empty sequence.
                IMatchResult br = currBs;
                if (compound is PgSetSchemaOption)
                {
                    PgSetSchemaOption node = (PgSetSchemaOption)compound;
                    // Each result from the Value matcher is yielded unchanged.
                    foreach (IMatchResult a in ValuePropMatcher.MultiMatchCompound(node.Value, br, ctxt))
                    {
                        br = a;
                        yield return br;
                    }
                }
            }

            /// <summary>
            /// GenerateMatchinePattern for <see cref="PgSetSchemaOption"/>
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The output is "(PgSetSchemaOption _: ((@`_.Value` :X)))" for a Value pattern X.
                builder.Append("(");
                builder.Append("PgSetSchemaOption" + " " + "_");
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
        /// <see cref="PgAddValueMatcher" /> Matchs elements of type <see cref="PgAddValue" />
        /// </summary>
        public class PgAddValueMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Two optional properties wrap their matchers in OptionMatcher, whose Specified flag
            /// says whether the property must be present. Expression is required and uses a plain
            /// IMatcher.
            /// </summary>
            OptionMatcher IfNotExistsPropMatcher;
            IMatcher ExpressionPropMatcher;
            OptionMatcher AfterOrBeforeStatementPropMatcher;
            
            /// <summary>
            /// .Ctor for <see cref="PgAddValueMatcher"/>
            /// </summary>
            public PgAddValueMatcher(OptionMatcher IfNotExistsPropMatcher, IMatcher ExpressionPropMatcher, OptionMatcher AfterOrBeforeStatementPropMatcher)
            {
                // All three are stored as given; the match methods dereference each one without
                // null checks.
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
                this.ExpressionPropMatcher = ExpressionPropMatcher;
                this.AfterOrBeforeStatementPropMatcher = AfterOrBeforeStatementPropMatcher;
            }
            
            /// <summary>
            /// Match for <see cref="PgAddValue"/>
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A non-PgAddValue compound fails before any property is looked at.
                if (compound is PgAddValue)
                {
                    PgAddValue node = (PgAddValue)compound;
                    // Properties are checked in the order IfNotExists, Expression,
                    // AfterOrBeforeStatement. The first failure returns immediately, so later
                    // properties are not evaluated.
                    IMatchResult rt = new MatchResult(true);
                    //Match concrete member properties.
                    {
                        IMatchResult cur;
                        // Presence must agree. A present value with a Specified matcher delegates
                        // to the inner matcher, and absent with unspecified succeeds. A present
                        // value with an unspecified matcher fails, as does the reverse. For
                        // example, a node with IfNotExists set checked against an unspecified
                        // option gives Fail.
                        if (node.IfNotExists.HasValue && this.IfNotExistsPropMatcher.Specified)
                            cur = this.IfNotExistsPropMatcher.Matcher.MatchCompound(node.IfNotExists.Value);
                        else if (!node.IfNotExists.HasValue && !this.IfNotExistsPropMatcher.Specified)
                            cur = new MatchResult(true);
                        else
                            cur = MatchResult.Fail;
                        if (!cur.Success)
                            return cur;
                        rt = rt.Combine(cur);
                    }
                    {
                        // Expression is always matched as a compound, with no presence check.
                        IMatchResult cur = this.ExpressionPropMatcher.MatchCompound(node.Expression);
                        if (!cur.Success)
                            return cur;
                        rt = rt.Combine(cur);
                    }
                    {
                        IMatchResult cur;
                        // This applies the same presence agreement rule to AfterOrBeforeStatement,
                        // using the inner matcher's MatchCompound when both sides are present.
                        if (node.AfterOrBeforeStatement.HasValue && this.AfterOrBeforeStatementPropMatcher.Specified)
                            cur = this.AfterOrBeforeStatementPropMatcher.Matcher.MatchCompound(node.AfterOrBeforeStatement.Value);
                        else if (!node.AfterOrBeforeStatement.HasValue && !this.AfterOrBeforeStatementPropMatcher.Specified)
                            cur = new MatchResult(true);
                        else
                            cur = MatchResult.Fail;
                        if (!cur.Success)
                            return cur;
                        rt = rt.Combine(cur);
                    }
                    // rt now holds the combination of all three property results.
                    return rt;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// MultiMatch for <see cref="PgAddValue"/>
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // br is overwritten at each nesting level. Each yielded result therefore carries
                // the bindings accumulated from all three properties along one path.
                IMatchResult br = currBs;
                if (compound is PgAddValue)
                {
                    PgAddValue node = (PgAddValue)compound;
                    IEnumerable<IMatchResult> IfNotExistsResults;
                    // The presence rule is applied again. When both sides are absent,
                    // SingleElementSequence(br) passes the current result through untouched, so
                    // the nested loops run exactly once for that property. A presence mismatch
                    // ends the iterator with zero results.
                    if (node.IfNotExists.HasValue && this.IfNotExistsPropMatcher.Specified)
                        IfNotExistsResults = this.IfNotExistsPropMatcher.Matcher.MultiMatchCompound(node.IfNotExists.Value, br, ctxt);
                    else if (!node.IfNotExists.HasValue && !this.IfNotExistsPropMatcher.Specified)
                        IfNotExistsResults = MatchResult.SingleElementSequence(br);
                    else
                        yield break;
                    // The loops form a cross product. Each IfNotExists result seeds Expression
                    // matching, and each Expression result seeds AfterOrBeforeStatement matching.
                    // With 2, 3 and 1 results at the three levels, up to 6 results are yielded.
                    foreach (IMatchResult IfNotExistsNextBs in IfNotExistsResults)
                    {
                        br = IfNotExistsNextBs;
                        // ExpressionResults holds the AfterOrBeforeStatement sequence, which is
                        // rebuilt for each Expression result.
                        IEnumerable<IMatchResult> ExpressionResults;
                        foreach (IMatchResult ExpressionNextBs in ExpressionPropMatcher.MultiMatchCompound(node.Expression, br, ctxt))
                        {
                            br = ExpressionNextBs;
                            // The presence check depends only on the node and the matcher, so a
                            // mismatch triggers the yield break on the first Expression result.
                            // That ends the whole enumeration, not just this loop.
                            if (node.AfterOrBeforeStatement.HasValue && this.AfterOrBeforeStatementPropMatcher.Specified)
                                ExpressionResults = this.AfterOrBeforeStatementPropMatcher.Matcher.MultiMatchCompound(node.AfterOrBeforeStatement.Value, br, ctxt);
                            else if (!node.AfterOrBeforeStatement.HasValue && !this.AfterOrBeforeStatementPropMatcher.Specified)
                                ExpressionResults = MatchResult.SingleElementSequence(br);
                            else
                                yield break;
                            // The innermost results are the ones yielded outward.
                            foreach (IMatchResult ExpressionResultBs in ExpressionResults)
                            {
                                br = ExpressionResultBs;
                                yield return br;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// GenerateMatchinePattern for <see cref="PgAddValue"/>
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // For property patterns A, B and C, the output is "(PgAddValue _:
                // ((@`_.IfNotExists` :A)&(@`_.Expression` :B)&(@`_.AfterOrBeforeStatement` :C)))".
                // Each property sits in its own brackets, joined by &.
                builder.Append("(");
                builder.Append("PgAddValue" + " " + "_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IfNotExists` :");
                // The OptionMatcher writes its own pattern text, whether or not the property is
                // Specified.
                IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AfterOrBeforeStatement` :");
                AfterOrBeforeStatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// <see cref="PgAfterOrBeforeStatementMatcher" /> Matchs elements of type <see cref="PgAfterOrBeforeStatement" />
        /// </summary>
        public class PgAfterOrBeforeStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Both properties are required. AfterOrBefore is matched as an atom, Expression as a
            /// compound.
            /// </summary>
            IMatcher AfterOrBeforePropMatcher;
            IMatcher ExpressionPropMatcher;
            
            /// <summary>
            /// .Ctor for <see cref="PgAfterOrBeforeStatementMatcher"/>
            /// </summary>
            public PgAfterOrBeforeStatementMatcher(IMatcher AfterOrBeforePropMatcher, IMatcher ExpressionPropMatcher)
            {
                this.AfterOrBeforePropMatcher = AfterOrBeforePropMatcher;
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }
            
            /// <summary>
            /// Match for <see cref="PgAfterOrBeforeStatement"/>
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // Non-PgAfterOrBeforeStatement input fails at once.
                if (compound is PgAfterOrBeforeStatement)
                {
                    PgAfterOrBeforeStatement node = (PgAfterOrBeforeStatement)compound;
                    IMatchResult rt = new MatchResult(true);
                    //Match concrete member properties.
                    {
                        // AfterOrBefore goes through MatchAtom, unlike the compound properties
                        // elsewhere here. A failure here skips the Expression check.
                        IMatchResult cur = this.AfterOrBeforePropMatcher.MatchAtom(node.AfterOrBefore);
                        if (!cur.Success)
                            return cur;
                        rt = rt.Combine(cur);
                    }
                    {
                        // Expression is only checked after AfterOrBefore has succeeded.
                        IMatchResult cur = this.ExpressionPropMatcher.MatchCompound(node.Expression);
                        if (!cur.Success)
                            return cur;
                        rt = rt.Combine(cur);
                    }
                    return rt;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// MultiMatch for <see cref="PgAfterOrBeforeStatement"/>
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // The nested loops pair each AfterOrBefore result with every Expression result
                // reachable from it. If either level yields nothing, no result comes out.
                IMatchResult br = currBs;
                if (compound is PgAfterOrBeforeStatement)
                {
                    PgAfterOrBeforeStatement node = (PgAfterOrBeforeStatement)compound;
                    // The atom variant MultiMatchAtom is used here, matching the MatchAtom call in
                    // Match.
                    foreach (IMatchResult AfterOrBeforeNextBs in AfterOrBeforePropMatcher.MultiMatchAtom(node.AfterOrBefore, br, ctxt))
                    {
                        br = AfterOrBeforeNextBs;
                        foreach (IMatchResult ExpressionNextBs in ExpressionPropMatcher.MultiMatchCompound(node.Expression, br, ctxt))
                        {
                            br = ExpressionNextBs;
                            yield return br;
                        }
                    }
                }
            }

            /// <summary>
            /// GenerateMatchinePattern for <see cref="PgAfterOrBeforeStatement"/>
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The output is "(PgAfterOrBeforeStatement _: ((@`_.AfterOrBefore`
                // :A)&(@`_.Expression` :B)))".
                builder.Append("(");
                builder.Append("PgAfterOrBeforeStatement" + " " + "_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AfterOrBefore` :");
                AfterOrBeforePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// <see cref="PgAlterAttributeElementMatcher" /> Matchs elements of type <see cref="PgAlterAttributeElement" />
        /// </summary>
        public class PgAlterAttributeElementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Name and TypeSpecification are required. SetData, Collate and CascadeOrRestrict are
            /// optional, each with its own Specified flag.
            /// </summary>
            IMatcher NamePropMatcher;
            OptionMatcher SetDataPropMatcher;
            IMatcher TypeSpecificationPropMatcher;
            OptionMatcher CollatePropMatcher;
            OptionMatcher CascadeOrRestrictPropMatcher;
            
            /// <summary>
            /// .Ctor for <see cref="PgAlterAttributeElementMatcher"/>
            /// </summary>
            public PgAlterAttributeElementMatcher(IMatcher NamePropMatcher, OptionMatcher SetDataPropMatcher, IMatcher TypeSpecificationPropMatcher, OptionMatcher CollatePropMatcher, OptionMatcher CascadeOrRestrictPropMatcher)
            {
                // The five matchers are stored as given, in constructor order. None is checked for
                // null.
                this.NamePropMatcher = NamePropMatcher;
                this.SetDataPropMatcher = SetDataPropMatcher;
                this.TypeSpecificationPropMatcher = TypeSpecificationPropMatcher;
                this.CollatePropMatcher = CollatePropMatcher;
                this.CascadeOrRestrictPropMatcher = CascadeOrRestrictPropMatcher;
            }
            
            /// <summary>
            /// Match for <see cref="PgAlterAttributeElement"/>
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A non-PgAlterAttributeElement compound fails before any property is examined.
                if (compound is PgAlterAttributeElement)
                {
                    PgAlterAttributeElement node = (PgAlterAttributeElement)compound;
                    IMatchResult rt = new MatchResult(true);
                    //Match concrete member properties.
                    {
                        // Checks run in the order Name, SetData, TypeSpecification, Collate,
                        // CascadeOrRestrict, and return at the first failure.
                        IMatchResult cur = this.NamePropMatcher.MatchCompound(node.Name);
                        if (!cur.Success)
                            return cur;
                        rt = rt.Combine(cur);
                    }
                    {
                        IMatchResult cur;
                        // SetData follows the presence agreement rule. Present with Specified
                        // delegates, both absent succeeds, and any mismatch fails.
                        if (node.SetData.HasValue && this.SetDataPropMatcher.Specified)
                            cur = this.SetDataPropMatcher.Matcher.MatchCompound(node.SetData.Value);
                        else if (!node.SetData.HasValue && !this.SetDataPropMatcher.Specified)
                            cur = new MatchResult(true);
                        else
                            cur = MatchResult.Fail;
                        if (!cur.Success)
                            return cur;
                        rt = rt.Combine(cur);
                    }
                    {
                        // TypeSpecification is required and matched as a compound.
                        IMatchResult cur = this.TypeSpecificationPropMatcher.MatchCompound(node.TypeSpecification);
                        if (!cur.Success)
                            return cur;
                        rt = rt.Combine(cur);
                    }
                    {
                        IMatchResult cur;
                        // Collate uses the same presence rule, delegating to MatchCompound only
                        // when the value is present and the option is Specified.
                        if (node.Collate.HasValue && this.CollatePropMatcher.Specified)
                            cur = this.CollatePropMatcher.Matcher.MatchCompound(node.Collate.Value);
                        else if (!node.Collate.HasValue && !this.CollatePropMatcher.Specified)
                            cur = new MatchResult(true);
                        else
                            cur = MatchResult.Fail;
                        if (!cur.Success)
                            return cur;
                        rt = rt.Combine(cur);
                    }
                    {
                        IMatchResult cur;
                        // CascadeOrRestrict is an atom, so when both sides are present it uses
                        // MatchAtom rather than MatchCompound.
                        if (node.CascadeOrRestrict.HasValue && this.CascadeOrRestrictPropMatcher.Specified)
                            cur = this.CascadeOrRestrictPropMatcher.Matcher.MatchAtom(node.CascadeOrRestrict.Value);
                        else if (!node.CascadeOrRestrict.HasValue && !this.CascadeOrRestrictPropMatcher.Specified)
                            cur = new MatchResult(true);
                        else
                            cur = MatchResult.Fail;
                        if (!cur.Success)
                            return cur;
                        rt = rt.Combine(cur);
                    }
                    // Reached only when all five properties succeed; rt is their combination.
                    return rt;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// MultiMatch for <see cref="PgAlterAttributeElement"/>
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // The five properties are nested in declaration order. Each level seeds the next
                // with its own result, and the innermost results are yielded.
                IMatchResult br = currBs;
                if (compound is PgAlterAttributeElement)
                {
                    PgAlterAttributeElement node = (PgAlterAttributeElement)compound;
                    // Each Name result becomes the starting result for SetData matching.
                    foreach (IMatchResult NameNextBs in NamePropMatcher.MultiMatchCompound(node.Name, br, ctxt))
                    {
                        br = NameNextBs;
                        IEnumerable<IMatchResult> SetDataResults;
                        // A SetData presence mismatch ends the whole enumeration. When both sides
                        // are absent, a one-element sequence carries br forward unchanged.
                        if (node.SetData.HasValue && this.SetDataPropMatcher.Specified)
                            SetDataResults = this.SetDataPropMatcher.Matcher.MultiMatchCompound(node.SetData.Value, br, ctxt);
                        else if (!node.SetData.HasValue && !this.SetDataPropMatcher.Specified)
                            SetDataResults = MatchResult.SingleElementSequence(br);
                        else
                            yield break;
                        // For each SetData result, TypeSpecification is matched from that result.
                        foreach (IMatchResult SetDataNextBs in SetDataResults)
                        {
                            br = SetDataNextBs;
                            foreach (IMatchResult TypeSpecificationNextBs in TypeSpecificationPropMatcher.MultiMatchCompound(node.TypeSpecification, br, ctxt))
                            {
                                br = TypeSpecificationNextBs;
                                IEnumerable<IMatchResult> CollateResults;
                                // Collate follows the same rule: both absent passes br through
                                // once, and any mismatch stops all further yields.
                                if (node.Collate.HasValue && this.CollatePropMatcher.Specified)
                                    CollateResults = this.CollatePropMatcher.Matcher.MultiMatchCompound(node.Collate.Value, br, ctxt);
                                else if (!node.Collate.HasValue && !this.CollatePropMatcher.Specified)
                                    CollateResults = MatchResult.SingleElementSequence(br);
                                else
                                    yield break;
                                // For each Collate result, CascadeOrRestrict is matched next, as
                                // an atom.
                                foreach (IMatchResult CollateNextBs in CollateResults)
                                {
                                    br = CollateNextBs;
                                    IEnumerable<IMatchResult> CascadeOrRestrictResults;
                                    // The atom variant MultiMatchAtom is used when
                                    // CascadeOrRestrict is present and the option is Specified.
                                    if (node.CascadeOrRestrict.HasValue && this.CascadeOrRestrictPropMatcher.Specified)
                                        CascadeOrRestrictResults = this.CascadeOrRestrictPropMatcher.Matcher.MultiMatchAtom(node.CascadeOrRestrict.Value, br, ctxt);
                                    else if (!node.CascadeOrRestrict.HasValue && !this.CascadeOrRestrictPropMatcher.Specified)
                                        CascadeOrRestrictResults = MatchResult.SingleElementSequence(br);
                                    else
                                        yield break;
                                    // Only results that have passed all five levels are yielded.
                                    // For example, 2 Name results, 1 for each absent option and 2
                                    // TypeSpecification results yield 4.
                                    foreach (IMatchResult CascadeOrRestrictResultBs in CascadeOrRestrictResults)
                                    {
                                        br = CascadeOrRestrictResultBs;
                                        yield return br;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// GenerateMatchinePattern for <see cref="PgAlterAttributeElement"/>
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The output is "(PgAlterAttributeElement _: (" followed by five "(@`_.Prop` :P)"
                // groups joined by &, then "))". The groups follow the property order used by the
                // match methods.
                builder.Append("(");
                builder.Append("PgAlterAttributeElement" + " " + "_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SetData` :");
                SetDataPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TypeSpecification` :");
                TypeSpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Collate` :");
                CollatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CascadeOrRestrict` :");
                CascadeOrRestrictPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// <see cref="PgRenameAttributeToMatcher" /> Matchs elements of type <see cref="PgRenameAttributeTo" />
        /// </summary>
        public partial class PgRenameAttributeToMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// OldName and NewName are required compounds. CascadeOrRestrict is an optional atom
            /// governed by its OptionMatcher.
            /// </summary>
            IMatcher OldNamePropMatcher;
            IMatcher NewNamePropMatcher;
            OptionMatcher CascadeOrRestrictPropMatcher;
            
            /// <summary>
            /// .Ctor for <see cref="PgRenameAttributeToMatcher"/>
            /// </summary>
            public PgRenameAttributeToMatcher(IMatcher OldNamePropMatcher, IMatcher NewNamePropMatcher, OptionMatcher CascadeOrRestrictPropMatcher)
            {
                // Stored as given, with no null checks.
                this.OldNamePropMatcher = OldNamePropMatcher;
                this.NewNamePropMatcher = NewNamePropMatcher;
                this.CascadeOrRestrictPropMatcher = CascadeOrRestrictPropMatcher;
            }
            
            /// <summary>
            /// Match for <see cref="PgRenameAttributeTo"/>
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // Only a PgRenameAttributeTo can match. Properties are checked in the order
                // OldName, NewName, CascadeOrRestrict, and the first failure returns immediately.
                if (compound is PgRenameAttributeTo)
                {
                    PgRenameAttributeTo node = (PgRenameAttributeTo)compound;
                    IMatchResult rt = new MatchResult(true);
                    //Match concrete member properties.
                    {
                        // OldName is matched first; if it fails, NewName is not examined.
                        IMatchResult cur = this.OldNamePropMatcher.MatchCompound(node.OldName);
                        if (!cur.Success)
                            return cur;
                        rt = rt.Combine(cur);
                    }
                    {
                        IMatchResult cur = this.NewNamePropMatcher.MatchCompound(node.NewName);
                        if (!cur.Success)
                            return cur;
                        rt = rt.Combine(cur);
                    }
                    {
                        IMatchResult cur;
                        // Presence must agree. A present atom with a Specified option goes through
                        // MatchAtom, both absent succeeds, and a mismatch fails.
                        if (node.CascadeOrRestrict.HasValue && this.CascadeOrRestrictPropMatcher.Specified)
                            cur = this.CascadeOrRestrictPropMatcher.Matcher.MatchAtom(node.CascadeOrRestrict.Value);
                        else if (!node.CascadeOrRestrict.HasValue && !this.CascadeOrRestrictPropMatcher.Specified)
                            cur = new MatchResult(true);
                        else
                            cur = MatchResult.Fail;
                        if (!cur.Success)
                            return cur;
                        rt = rt.Combine(cur);
                    }
                    // rt combines the results for OldName, NewName and CascadeOrRestrict.
                    return rt;
                }
                return MatchResult.Fail;
            }
        }
    }
}
