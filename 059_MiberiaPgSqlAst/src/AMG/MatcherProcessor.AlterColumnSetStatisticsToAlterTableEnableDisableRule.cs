/*
 * Pattern matchers over syntax-tree nodes, one nested matcher class per node type
 * (PgAlterColumnSetStatistics, PgAlterTableAttachPartition and others). Each class gets the
 * matchers for its node's properties through its constructor. Each uses them in three operations.
 * Match checks the node's runtime type, then checks the properties in a fixed order and stops at
 * the first one that fails. MultiMatchCompound lazily yields every combined result the property
 * matchers allow, passing an accumulated result from one property to the next.
 * GenerateMatchinePattern writes the same pattern as parenthesised text. An optional property goes
 * through an OptionMatcher, whose Specified flag must agree with whether the node has the value
 * before the inner matcher is used.
 */
namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        #region PgAlterColumnSetResetAttributeMatcher (public class)
        public partial class PgAlterColumnSetResetAttributeMatcher :
            Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Single-result match. A node of another runtime type gets MatchResult.Fail, and so
            /// does null, because the is test is false for null. Otherwise the node's NodeValue
            /// goes to NodeValuePropMatcher, and that result is combined into a result that starts
            /// as success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult rs;
                // This is test guards the explicit cast below, so the cast cannot throw for a node
                // that reaches it.
                if (compound is PgAlterColumnSetResetAttribute)
                {
                    {
                        // The node is bound to a local named _, the same name the generated
                        // pattern text uses for the node in @`_.NodeValue`.
                        Miberia.Pg.Sql.Ast.PgAlterColumnSetResetAttribute _ = (PgAlterColumnSetResetAttribute)compound;
                        Zenletia.Common.Tools.Matching.IMatchResult r0;
                        // Starts from a plain success so that Combine has a neutral value to fold
                        // each property result into. With no failing property, the final result is
                        // just this success combined with the property results in order.
                        rs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        r0 = NodeValuePropMatcher.MatchCompound(_.NodeValue);
                        // A failing property result is returned as it is, not swapped for
                        // MatchResult.Fail, so the caller sees whatever the sub-matcher reported.
                        if (!r0.Success)
                        {
                            return r0;
                        }
                        rs = rs.Combine(r0);
                    }
                }
                else
                {
                    // No property matcher runs for a node of another type; the shared failure
                    // result is returned straight away.
                    rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rs;
            }

            /// <summary>
            /// Lazy backtracking match. It yields one result for each way NodeValuePropMatcher can
            /// match NodeValue, each built on top of currBs. A node of another type gives an empty
            /// sequence rather than a failure result. Because this is an iterator, none of its body
            /// runs until the caller enumerates it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // acc carries the accumulated result forward; it starts as the caller's currBs, so
                // any earlier bindings stay part of every result.
                Zenletia.Common.Tools.Matching.IMatchResult acc = currBs;
                if (compound is PgAlterColumnSetResetAttribute)
                {
                    Miberia.Pg.Sql.Ast.PgAlterColumnSetResetAttribute _ = (PgAlterColumnSetResetAttribute)compound;
                    // The sub-matcher gets acc and extends it itself, so each result it yields is
                    // already complete and is passed on without another Combine.
                    foreach (var cr in NodeValuePropMatcher.MultiMatchCompound(_.NodeValue, acc, ctxt))
                    {
                        acc = cr;
                        yield return acc;
                    }
                }
            }

            /// <summary>
            /// Writes this matcher's pattern as text. If NodeValuePropMatcher writes P, the output
            /// is (PgAlterColumnSetResetAttribute _: ((@`_.NodeValue` :P))): an outer group, the
            /// type and node name, then one parenthesised clause per property.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("PgAlterColumnSetResetAttribute _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        // The backquoted @`_.NodeValue` label names the property the next
                        // sub-pattern applies to, written in the same form as the C# access
                        // _.NodeValue.
                        builder.Append("@`_.NodeValue` :");
                        NodeValuePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }
        #endregion
        #region PgAlterColumnSetStatisticsMatcher (public class)
        /// <summary>
        /// Matches PgAlterColumnSetStatistics nodes by their ExprValue property alone, with the
        /// same single-property scheme as the matcher above.
        /// </summary>
        public class PgAlterColumnSetStatisticsMatcher :
            Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for ExprValue, shared by Match, MultiMatchCompound and
            /// GenerateMatchinePattern; it is set once in the constructor and not reassigned in
            /// this class.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ExprValuePropMatcher;

            public PgAlterColumnSetStatisticsMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprValuePropMatcher)
            {
                this.ExprValuePropMatcher = ExprValuePropMatcher;
            }

            /// <summary>
            /// Gives Fail for any other node type. For a PgAlterColumnSetStatistics node the result
            /// is success combined with the ExprValue result, or that result alone when it fails.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult rs;
                if (compound is PgAlterColumnSetStatistics)
                {
                    {
                        Miberia.Pg.Sql.Ast.PgAlterColumnSetStatistics _ = (PgAlterColumnSetStatistics)compound;
                        Zenletia.Common.Tools.Matching.IMatchResult r0;
                        rs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        // ExprValue is treated as a compound node, so MatchCompound is used.
                        r0 = ExprValuePropMatcher.MatchCompound(_.ExprValue);
                        if (!r0.Success)
                        {
                            return r0;
                        }
                        rs = rs.Combine(r0);
                    }
                }
                else
                {
                    rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rs;
            }

            /// <summary>
            /// Yields one result per ExprValue match, each extending currBs. For a node of another
            /// type it yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult acc = currBs;
                if (compound is PgAlterColumnSetStatistics)
                {
                    Miberia.Pg.Sql.Ast.PgAlterColumnSetStatistics _ = (PgAlterColumnSetStatistics)compound;
                    foreach (var cr in ExprValuePropMatcher.MultiMatchCompound(_.ExprValue, acc, ctxt))
                    {
                        acc = cr;
                        yield return acc;
                    }
                }
            }

            /// <summary>
            /// With ExprValuePropMatcher writing E, this produces (PgAlterColumnSetStatistics _:
            /// ((@`_.ExprValue` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("PgAlterColumnSetStatistics _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.ExprValue` :");
                        ExprValuePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }
        #endregion
        #region PgAlterColumnSetStorageMatcher (public class)
        /// <summary>
        /// Matches PgAlterColumnSetStorage nodes through their one Storage property, in the same
        /// single-property scheme.
        /// </summary>
        public class PgAlterColumnSetStorageMatcher :
            Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the Storage property, set once in the constructor and used by all three
            /// operations.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher StoragePropMatcher;

            public PgAlterColumnSetStorageMatcher(Zenletia.Common.Tools.Matching.IMatcher StoragePropMatcher)
            {
                this.StoragePropMatcher = StoragePropMatcher;
            }

            /// <summary>
            /// Type check first, then Storage. A Storage failure is returned unchanged; a success
            /// is combined onto the starting success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult rs;
                if (compound is PgAlterColumnSetStorage)
                {
                    {
                        Miberia.Pg.Sql.Ast.PgAlterColumnSetStorage _ = (PgAlterColumnSetStorage)compound;
                        Zenletia.Common.Tools.Matching.IMatchResult r0;
                        rs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        // Storage goes through MatchCompound, as a compound node.
                        r0 = StoragePropMatcher.MatchCompound(_.Storage);
                        if (!r0.Success)
                        {
                            return r0;
                        }
                        rs = rs.Combine(r0);
                    }
                }
                else
                {
                    rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rs;
            }

            /// <summary>
            /// Lazily yields each way Storage can match, starting from currBs. The sequence is
            /// empty when the node is not a PgAlterColumnSetStorage.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult acc = currBs;
                if (compound is PgAlterColumnSetStorage)
                {
                    Miberia.Pg.Sql.Ast.PgAlterColumnSetStorage _ = (PgAlterColumnSetStorage)compound;
                    foreach (var cr in StoragePropMatcher.MultiMatchCompound(_.Storage, acc, ctxt))
                    {
                        acc = cr;
                        yield return acc;
                    }
                }
            }

            /// <summary>
            /// With StoragePropMatcher writing S, the text is (PgAlterColumnSetStorage _:
            /// ((@`_.Storage` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("PgAlterColumnSetStorage _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.Storage` :");
                        StoragePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }
        #endregion
        #region PgAlterTableAccessMethodMatcher (public class)
        /// <summary>
        /// Matches PgAlterTableAccessMethod nodes on two required properties, Access then With,
        /// both compound.
        /// </summary>
        public class PgAlterTableAccessMethodMatcher :
            Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for Access, the first property checked in both Match and MultiMatchCompound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher AccessPropMatcher;

            /// <summary>
            /// Matcher for With, checked only after Access has matched.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher WithPropMatcher;

            public PgAlterTableAccessMethodMatcher(Zenletia.Common.Tools.Matching.IMatcher AccessPropMatcher, Zenletia.Common.Tools.Matching.IMatcher WithPropMatcher)
            {
                this.AccessPropMatcher = AccessPropMatcher;
                this.WithPropMatcher = WithPropMatcher;
            }

            /// <summary>
            /// Access is checked before With. If Access fails, WithPropMatcher is never called and
            /// the Access failure result is returned; otherwise a With failure is returned. On
            /// success the result is the starting success combined with the Access result, then the
            /// With result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult rs;
                if (compound is PgAlterTableAccessMethod)
                {
                    {
                        Miberia.Pg.Sql.Ast.PgAlterTableAccessMethod _ = (PgAlterTableAccessMethod)compound;
                        Zenletia.Common.Tools.Matching.IMatchResult r0;
                        Zenletia.Common.Tools.Matching.IMatchResult r1;
                        rs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        r0 = AccessPropMatcher.MatchCompound(_.Access);
                        if (!r0.Success)
                        {
                            return r0;
                        }
                        rs = rs.Combine(r0);
                        r1 = WithPropMatcher.MatchCompound(_.With);
                        if (!r1.Success)
                        {
                            return r1;
                        }
                        // Reaching here means both properties matched, and rs now holds the two
                        // results combined in Access-then-With order.
                        rs = rs.Combine(r1);
                    }
                }
                else
                {
                    rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rs;
            }

            /// <summary>
            /// Nested loops yield the cross product of alternatives. If Access matches in 2 ways
            /// and With matches in 3 ways for each of them, up to 6 results come out, each
            /// extending its own Access result. If either property has no alternatives for a
            /// branch, that branch yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult acc = currBs;
                if (compound is PgAlterTableAccessMethod)
                {
                    Miberia.Pg.Sql.Ast.PgAlterTableAccessMethod _ = (PgAlterTableAccessMethod)compound;
                    foreach (var cr0 in AccessPropMatcher.MultiMatchCompound(_.Access, acc, ctxt))
                    {
                        // acc is reset from cr0 on every outer pass. The With matcher for each
                        // Access alternative therefore starts from that alternative, not from the
                        // last With result of the previous pass, and bindings from one branch
                        // cannot leak into another.
                        acc = cr0;
                        foreach (var cr1 in WithPropMatcher.MultiMatchCompound(_.With, acc, ctxt))
                        {
                            // Each inner result already holds currBs, the Access result and the
                            // With result, so it is yielded directly.
                            acc = cr1;
                            yield return acc;
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns A and W, the text is (PgAlterTableAccessMethod _: ((@`_.Access`
            /// :A)&amp;(@`_.With` :W))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("PgAlterTableAccessMethod _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.Access` :");
                        AccessPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        // & joins the property clauses, in the same order that Match and
                        // MultiMatchCompound check the properties.
                        builder.Append("&");
                        builder.Append("(");
                        builder.Append("@`_.With` :");
                        WithPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }
        #endregion
        #region PgAlterTableActionElementMatcher (public class)
        /// <summary>
        /// Matches PgAlterTableActionElement nodes: a required compound Action, then an optional
        /// Comma that is matched as an atom.
        /// </summary>
        public class PgAlterTableActionElementMatcher :
            Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for Action, checked first.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ActionPropMatcher;

            /// <summary>
            /// Option wrapper for Comma. Specified says whether the pattern expects a comma; the
            /// wrapped Matcher is used only when both the pattern and the node have one.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher;

            public PgAlterTableActionElementMatcher(Zenletia.Common.Tools.Matching.IMatcher ActionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher)
            {
                this.ActionPropMatcher = ActionPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
            }

            /// <summary>
            /// Action is checked first and its failure is returned unchanged. Then Comma's presence
            /// must agree with the pattern before any value is compared.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult rs;
                if (compound is PgAlterTableActionElement)
                {
                    {
                        Miberia.Pg.Sql.Ast.PgAlterTableActionElement _ = (PgAlterTableActionElement)compound;
                        Zenletia.Common.Tools.Matching.IMatchResult r0;
                        Zenletia.Common.Tools.Matching.IMatchResult r1;
                        rs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        r0 = ActionPropMatcher.MatchCompound(_.Action);
                        if (!r0.Success)
                        {
                            return r0;
                        }
                        rs = rs.Combine(r0);
                        // Three cases. Comma present and pattern specified: the inner matcher runs
                        // on the value. Both absent: success with nothing added. One without the
                        // other: Fail. For example, a node with a comma against an unspecified
                        // pattern gets Fail.
                        if (_.Comma.HasValue && CommaPropMatcher.Specified)
                        {
                            // Comma is an atom rather than a compound, so MatchAtom is used on the
                            // unwrapped value.
                            r1 = CommaPropMatcher.Matcher.MatchAtom(_.Comma.Value);
                        }
                        else if (!_.Comma.HasValue && !CommaPropMatcher.Specified)
                        {
                            r1 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            r1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                        if (!r1.Success)
                        {
                            return r1;
                        }
                        rs = rs.Combine(r1);
                    }
                }
                else
                {
                    rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rs;
            }

            /// <summary>
            /// Yields every combination of an Action alternative with a Comma result. When Comma
            /// presence disagrees with the pattern, the sequence ends empty.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult acc = currBs;
                if (compound is PgAlterTableActionElement)
                {
                    Miberia.Pg.Sql.Ast.PgAlterTableActionElement _ = (PgAlterTableActionElement)compound;
                    foreach (var cr0 in ActionPropMatcher.MultiMatchCompound(_.Action, acc, ctxt))
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> commaResults;
                        // Resetting acc to this Action alternative keeps each Comma match from
                        // building on the previous alternative's Comma result.
                        acc = cr0;
                        if (_.Comma.HasValue && CommaPropMatcher.Specified)
                        {
                            commaResults = CommaPropMatcher.Matcher.MultiMatchAtom(_.Comma.Value, acc, ctxt);
                        }
                        else if (!_.Comma.HasValue && !CommaPropMatcher.Specified)
                        {
                            // SingleElementSequence(acc) turns the absent-on-both-sides case into
                            // exactly one result equal to acc. The shared loop below then treats
                            // it like a match with one alternative.
                            commaResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(acc);
                        }
                        else
                        {
                            // Presence mismatch does not depend on cr0, so break leaves the outer
                            // Action loop on its first pass, before anything is yielded, and the
                            // sequence is empty.
                            break;
                        }
                        // In each case the results already extend acc, so they are yielded without
                        // further combining.
                        foreach (var cr1 in commaResults)
                        {
                            acc = cr1;
                            yield return acc;
                        }
                    }
                }
            }

            /// <summary>
            /// Action is written through its own matcher and Comma through the OptionMatcher's
            /// pattern, joined by &amp; as (PgAlterTableActionElement _: ((@`_.Action`
            /// :X)&amp;(@`_.Comma` :Y))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("PgAlterTableActionElement _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.Action` :");
                        ActionPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        builder.Append("@`_.Comma` :");
                        CommaPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }
        #endregion
        #region PgAlterTableAttachPartitionMatcher (public class)
        /// <summary>
        /// Matches PgAlterTableAttachPartition nodes: an optional compound PartitionName checked
        /// first, then a required compound Value.
        /// </summary>
        public class PgAlterTableAttachPartitionMatcher :
            Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Option wrapper for PartitionName; Specified must agree with the node's HasValue
            /// before the wrapped Matcher is used.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher PartitionNamePropMatcher;

            /// <summary>
            /// Matcher for the required Value property, used only once PartitionName has passed.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;

            public PgAlterTableAttachPartitionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PartitionNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
            {
                this.PartitionNamePropMatcher = PartitionNamePropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// PartitionName's presence check and match come first. A mismatch or failure there
            /// returns before ValuePropMatcher is called; otherwise Value decides the final result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult rs;
                if (compound is PgAlterTableAttachPartition)
                {
                    {
                        Miberia.Pg.Sql.Ast.PgAlterTableAttachPartition _ = (PgAlterTableAttachPartition)compound;
                        Zenletia.Common.Tools.Matching.IMatchResult r0;
                        Zenletia.Common.Tools.Matching.IMatchResult r1;
                        rs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        // PartitionName is optional but compound, so the inner matcher gets the
                        // unwrapped Value through MatchCompound.
                        if (_.PartitionName.HasValue && PartitionNamePropMatcher.Specified)
                        {
                            r0 = PartitionNamePropMatcher.Matcher.MatchCompound(_.PartitionName.Value);
                        }
                        else if (!_.PartitionName.HasValue && !PartitionNamePropMatcher.Specified)
                        {
                            // Both sides absent counts as success and adds nothing, so the Combine
                            // below leaves rs unchanged in effect.
                            r0 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            r0 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                        if (!r0.Success)
                        {
                            return r0;
                        }
                        rs = rs.Combine(r0);
                        r1 = ValuePropMatcher.MatchCompound(_.Value);
                        if (!r1.Success)
                        {
                            return r1;
                        }
                        rs = rs.Combine(r1);
                    }
                }
                else
                {
                    rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rs;
            }

            /// <summary>
            /// Yields each combination of a PartitionName result with a Value match. A presence
            /// mismatch on PartitionName gives an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult acc = currBs;
                if (compound is PgAlterTableAttachPartition)
                {
                    Miberia.Pg.Sql.Ast.PgAlterTableAttachPartition _ = (PgAlterTableAttachPartition)compound;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> partitionNameResults;
                    // The option check comes before any loop, so a mismatch can end the iterator
                    // at once with yield break, and ValuePropMatcher is never consulted.
                    if (_.PartitionName.HasValue && PartitionNamePropMatcher.Specified)
                    {
                        partitionNameResults = PartitionNamePropMatcher.Matcher.MultiMatchCompound(_.PartitionName.Value, acc, ctxt);
                    }
                    else if (!_.PartitionName.HasValue && !PartitionNamePropMatcher.Specified)
                    {
                        // When PartitionName is absent on both sides, acc passes through as a
                        // single result, so the Value loop still runs once.
                        partitionNameResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(acc);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (var cr0 in partitionNameResults)
                    {
                        // acc is set from each PartitionName result before Value is matched, so
                        // every Value alternative builds on its own PartitionName branch.
                        acc = cr0;
                        foreach (var cr1 in ValuePropMatcher.MultiMatchCompound(_.Value, acc, ctxt))
                        {
                            acc = cr1;
                            yield return acc;
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns N and V, the text is (PgAlterTableAttachPartition _:
            /// ((@`_.PartitionName` :N)&amp;(@`_.Value` :V))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("PgAlterTableAttachPartition _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.PartitionName` :");
                        PartitionNamePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        builder.Append("@`_.Value` :");
                        ValuePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }
        #endregion
        #region PgAlterTableClusterOnIndexMatcher (public class)
        /// <summary>
        /// Matches PgAlterTableClusterOnIndex nodes by a single compound IndexName property.
        /// </summary>
        public class PgAlterTableClusterOnIndexMatcher :
            Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for IndexName, set once in the constructor.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher IndexNamePropMatcher;

            public PgAlterTableClusterOnIndexMatcher(Zenletia.Common.Tools.Matching.IMatcher IndexNamePropMatcher)
            {
                this.IndexNamePropMatcher = IndexNamePropMatcher;
            }

            /// <summary>
            /// Fail for other node types. Otherwise the IndexName result is returned as is on
            /// failure, or combined onto success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult rs;
                if (compound is PgAlterTableClusterOnIndex)
                {
                    {
                        Miberia.Pg.Sql.Ast.PgAlterTableClusterOnIndex _ = (PgAlterTableClusterOnIndex)compound;
                        Zenletia.Common.Tools.Matching.IMatchResult r0;
                        rs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        r0 = IndexNamePropMatcher.MatchCompound(_.IndexName);
                        if (!r0.Success)
                        {
                            return r0;
                        }
                        rs = rs.Combine(r0);
                    }
                }
                else
                {
                    rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rs;
            }

            /// <summary>
            /// Yields each IndexName match extending currBs; nothing for other node types.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult acc = currBs;
                if (compound is PgAlterTableClusterOnIndex)
                {
                    Miberia.Pg.Sql.Ast.PgAlterTableClusterOnIndex _ = (PgAlterTableClusterOnIndex)compound;
                    foreach (var cr in IndexNamePropMatcher.MultiMatchCompound(_.IndexName, acc, ctxt))
                    {
                        acc = cr;
                        yield return acc;
                    }
                }
            }

            /// <summary>
            /// With IndexNamePropMatcher writing I, the text is (PgAlterTableClusterOnIndex _:
            /// ((@`_.IndexName` :I))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("PgAlterTableClusterOnIndex _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.IndexName` :");
                        IndexNamePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }
        #endregion
        #region PgAlterTableDetachPartitionMatcher (public class)
        /// <summary>
        /// Matches PgAlterTableDetachPartition nodes with two optional properties: a compound
        /// PartitionName, then an atom Keyword.
        /// </summary>
        public class PgAlterTableDetachPartitionMatcher :
            Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Option wrapper for PartitionName; its inner matcher is called with MatchCompound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher PartitionNamePropMatcher;

            /// <summary>
            /// Option wrapper for Keyword; its inner matcher is called with MatchAtom.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher KeywordPropMatcher;

            public PgAlterTableDetachPartitionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PartitionNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher KeywordPropMatcher)
            {
                this.PartitionNamePropMatcher = PartitionNamePropMatcher;
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            /// <summary>
            /// Each optional property goes through the same presence table in turn. A node with
            /// neither property matches a pattern with neither specified, giving success combined
            /// with two empty successes.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult rs;
                if (compound is PgAlterTableDetachPartition)
                {
                    {
                        Miberia.Pg.Sql.Ast.PgAlterTableDetachPartition _ = (PgAlterTableDetachPartition)compound;
                        Zenletia.Common.Tools.Matching.IMatchResult r0;
                        Zenletia.Common.Tools.Matching.IMatchResult r1;
                        rs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        // A PartitionName presence mismatch fails here and returns, so Keyword is
                        // not examined.
                        if (_.PartitionName.HasValue && PartitionNamePropMatcher.Specified)
                        {
                            r0 = PartitionNamePropMatcher.Matcher.MatchCompound(_.PartitionName.Value);
                        }
                        else if (!_.PartitionName.HasValue && !PartitionNamePropMatcher.Specified)
                        {
                            r0 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            r0 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                        if (!r0.Success)
                        {
                            return r0;
                        }
                        rs = rs.Combine(r0);
                        // Keyword follows the same table: both present compares values, both
                        // absent succeeds, otherwise Fail.
                        if (_.Keyword.HasValue && KeywordPropMatcher.Specified)
                        {
                            r1 = KeywordPropMatcher.Matcher.MatchAtom(_.Keyword.Value);
                        }
                        else if (!_.Keyword.HasValue && !KeywordPropMatcher.Specified)
                        {
                            r1 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            r1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                        if (!r1.Success)
                        {
                            return r1;
                        }
                        rs = rs.Combine(r1);
                    }
                }
                else
                {
                    rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rs;
            }

            /// <summary>
            /// Yields every PartitionName-then-Keyword combination. A presence mismatch on either
            /// property makes the sequence empty.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult acc = currBs;
                if (compound is PgAlterTableDetachPartition)
                {
                    Miberia.Pg.Sql.Ast.PgAlterTableDetachPartition _ = (PgAlterTableDetachPartition)compound;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> partitionNameResults;
                    // The PartitionName mismatch is found before any loop, so it ends the iterator
                    // with yield break.
                    if (_.PartitionName.HasValue && PartitionNamePropMatcher.Specified)
                    {
                        partitionNameResults = PartitionNamePropMatcher.Matcher.MultiMatchCompound(_.PartitionName.Value, acc, ctxt);
                    }
                    else if (!_.PartitionName.HasValue && !PartitionNamePropMatcher.Specified)
                    {
                        // The absent-on-both-sides case passes acc through as one result so the
                        // loop below runs once.
                        partitionNameResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(acc);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (var cr0 in partitionNameResults)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> keywordResults;
                        // Resetting acc from cr0 keeps each PartitionName alternative's Keyword
                        // match independent of earlier passes.
                        acc = cr0;
                        if (_.Keyword.HasValue && KeywordPropMatcher.Specified)
                        {
                            keywordResults = KeywordPropMatcher.Matcher.MultiMatchAtom(_.Keyword.Value, acc, ctxt);
                        }
                        else if (!_.Keyword.HasValue && !KeywordPropMatcher.Specified)
                        {
                            keywordResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(acc);
                        }
                        else
                        {
                            // The Keyword mismatch is the same for every cr0, so break ends the
                            // outer loop on its first pass and nothing is yielded.
                            break;
                        }
                        foreach (var cr1 in keywordResults)
                        {
                            acc = cr1;
                            yield return acc;
                        }
                    }
                }
            }

            /// <summary>
            /// Both option wrappers write their own patterns, giving (PgAlterTableDetachPartition
            /// _: ((@`_.PartitionName` :N)&amp;(@`_.Keyword` :K))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("PgAlterTableDetachPartition _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.PartitionName` :");
                        PartitionNamePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        builder.Append("@`_.Keyword` :");
                        KeywordPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }
        #endregion
        #region PgAlterTableEnableDisableRowLevelMatcher (public class)
        /// <summary>
        /// Matches PgAlterTableEnableDisableRowLevel nodes: a required atom EnableDisable, then a
        /// required compound RowLevel.
        /// </summary>
        public class PgAlterTableEnableDisableRowLevelMatcher :
            Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for EnableDisable, used with the atom entry points MatchAtom and
            /// MultiMatchAtom.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher EnableDisablePropMatcher;

            /// <summary>
            /// Matcher for RowLevel, used with the compound entry points.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher RowLevelPropMatcher;

            public PgAlterTableEnableDisableRowLevelMatcher(Zenletia.Common.Tools.Matching.IMatcher EnableDisablePropMatcher, Zenletia.Common.Tools.Matching.IMatcher RowLevelPropMatcher)
            {
                this.EnableDisablePropMatcher = EnableDisablePropMatcher;
                this.RowLevelPropMatcher = RowLevelPropMatcher;
            }

            /// <summary>
            /// EnableDisable is checked first as an atom and RowLevel second as a compound. The
            /// first failure is returned unchanged.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult rs;
                if (compound is PgAlterTableEnableDisableRowLevel)
                {
                    {
                        Miberia.Pg.Sql.Ast.PgAlterTableEnableDisableRowLevel _ = (PgAlterTableEnableDisableRowLevel)compound;
                        Zenletia.Common.Tools.Matching.IMatchResult r0;
                        Zenletia.Common.Tools.Matching.IMatchResult r1;
                        rs = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        // EnableDisable is not an optional property, so it goes to MatchAtom
                        // directly, with no presence check.
                        r0 = EnableDisablePropMatcher.MatchAtom(_.EnableDisable);
                        if (!r0.Success)
                        {
                            return r0;
                        }
                        rs = rs.Combine(r0);
                        r1 = RowLevelPropMatcher.MatchCompound(_.RowLevel);
                        if (!r1.Success)
                        {
                            return r1;
                        }
                        rs = rs.Combine(r1);
                    }
                }
                else
                {
                    rs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rs;
            }

            /// <summary>
            /// Cross product of EnableDisable alternatives and RowLevel alternatives, each
            /// extending currBs.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult acc = currBs;
                if (compound is PgAlterTableEnableDisableRowLevel)
                {
                    Miberia.Pg.Sql.Ast.PgAlterTableEnableDisableRowLevel _ = (PgAlterTableEnableDisableRowLevel)compound;
                    foreach (var cr0 in EnableDisablePropMatcher.MultiMatchAtom(_.EnableDisable, acc, ctxt))
                    {
                        // acc is reset for each EnableDisable alternative so RowLevel matching
                        // starts from that branch alone.
                        acc = cr0;
                        foreach (var cr1 in RowLevelPropMatcher.MultiMatchCompound(_.RowLevel, acc, ctxt))
                        {
                            acc = cr1;
                            yield return acc;
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns E and R, the text is (PgAlterTableEnableDisableRowLevel _:
            /// ((@`_.EnableDisable` :E)&amp;(@`_.RowLevel` :R))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("PgAlterTableEnableDisableRowLevel _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.EnableDisable` :");
                        EnableDisablePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        builder.Append("@`_.RowLevel` :");
                        RowLevelPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }
        #endregion
        #region PgAlterTableEnableDisableRuleMatcher (public class)
        public partial class PgAlterTableEnableDisableRuleMatcher :
            Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the EnableDisable property of PgAlterTableEnableDisableRule.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher EnableDisablePropMatcher;

            /// <summary>
            /// Option wrapper for ReplicaAlways; as with the other OptionMatcher fields, its
            /// Specified flag states whether the pattern expects the property to be present.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher ReplicaAlwaysPropMatcher;

            /// <summary>
            /// Matcher for the RuleName property.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher RuleNamePropMatcher;
        }
        #endregion
    }
}
