/*
 * Matches Spark SQL syntax-tree nodes for constraint, column-alteration, mask and drop clauses
 * against patterns made of per-property sub-matchers, and renders those patterns as text. Each
 * nested matcher receives one sub-matcher per node property through its constructor and first
 * checks the node's runtime type. Match walks the properties in a fixed order, returns the first
 * failing sub-result, and otherwise folds every partial result into one. MultiMatchCompound
 * threads the current bindings through nested lazy enumerations, one level per property, so each
 * yielded state reflects one consistent choice for every property. GenerateMatchinePattern writes
 * the properties in the same order, joined by "&".
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.Spark.Sql.Ast.AMG {
    /// <summary>
    /// Base class for SparkParseTreeMatcherGenerator code generators.
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {

        /// <summary>
        /// Actual type matcher code generator for <see cref="Miberia.Spark.Sql.Ast.SparkNoRelyConstraint"/>.
        /// </summary>
        public partial class SparkNoRelyConstraintMatcher : BaseTypeMatcher {

            /// <summary>
            /// Stores the sub-matcher for RelyNorely, which Match, MultiMatchCompound and
            /// GenerateMatchinePattern all read; it is the node's only property.
            /// </summary>
            public SparkNoRelyConstraintMatcher(IMatcher RelyNorelyPropMatcher) {
                this.RelyNorelyPropMatcher = RelyNorelyPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                // Any other node type fails before a sub-matcher runs; a null compound also fails,
                // because the type pattern is false for null.
                if (!(compound is SparkNoRelyConstraint m)) return MatchResult.Fail;
                IMatchResult partial;
                var result = new MatchResult(true);
                // RelyNorely holds an atom value, so it goes through MatchAtom rather than
                // MatchCompound.
                partial = RelyNorelyPropMatcher.MatchAtom(m.RelyNorely);
                // Returns the sub-matcher's own failure object instead of MatchResult.Fail, so the
                // caller sees the result the property matcher produced.
                if(!partial.Success) return partial;
                // result starts as an empty success, and each successful partial is combined into
                // it; with one property this is the only combination.
                result = result.Combine(partial);
                return result;
            }

            /// <summary>
            /// Lazy iterator: currBs holds the bindings gathered so far, and each yielded value is
            /// currBs extended by one way of matching RelyNorely.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult crrBs = currBs;
                // A wrong node type yields an empty sequence, which means no alternative matches.
                if (!(compound is SparkNoRelyConstraint m)) yield break;
                // Because RelyNorely is the last and only property, every alternative from its
                // matcher is already a complete match and is yielded as it stands.
                foreach (var val in RelyNorelyPropMatcher.MultiMatchAtom(m.RelyNorely, crrBs, ctxt)) {
                    crrBs = val;
                
                    yield return crrBs;
                }
            }

            /// <summary>
            /// If the inner matcher writes X, the output is "(SparkNoRelyConstraint _:
            /// ((@`_.RelyNorely` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SparkNoRelyConstraint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RelyNorely` :");
                RelyNorelyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Actual type matcher code generator for <see cref="Miberia.Spark.Sql.Ast.SparkTimeSeriesColumnItem"/>.
        /// </summary>
        public class SparkTimeSeriesColumnItemMatcher : BaseTypeMatcher {

            /// <summary>
            /// ColumnName is a nested node, so the compound forms of matching are used for it.
            /// </summary>
            private IMatcher ColumnNamePropMatcher;

            /// <summary>
            /// Timeseries is optional: Specified tells whether the pattern expects a value, and
            /// Matcher checks that value when both sides have one.
            /// </summary>
            private OptionMatcher TimeseriesPropMatcher;

            public SparkTimeSeriesColumnItemMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher TimeseriesPropMatcher) {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.TimeseriesPropMatcher = TimeseriesPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                if (!(compound is SparkTimeSeriesColumnItem m)) return MatchResult.Fail;
                IMatchResult partial;
                var result = new MatchResult(true);
                partial = ColumnNamePropMatcher.MatchCompound(m.ColumnName);
                if(!partial.Success) return partial;
                result = result.Combine(partial);
                // Presence must agree before values are compared: present and specified goes to
                // the inner matcher, absent and unspecified succeeds, and one without the other
                // fails. For example, a node without Timeseries fails against a pattern that
                // specifies one.
                if (m.Timeseries.HasValue && TimeseriesPropMatcher.Specified) {
                    partial = TimeseriesPropMatcher.Matcher.MatchAtom(m.Timeseries.Value);
                }
                else if (!m.Timeseries.HasValue && !TimeseriesPropMatcher.Specified) {
                    partial = new MatchResult(true);
                } else {
                    partial = MatchResult.Fail;
                }
                // ColumnName has already been combined, so a Timeseries failure discards that work
                // and returns the failing partial.
                if(!partial.Success) return partial;
                result = result.Combine(partial);
                return result;
            }

            /// <summary>
            /// Nesting order: every ColumnName alternative is tried, and for each one the
            /// Timeseries step runs with the bindings that alternative produced.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult crrBs = currBs;
                if (!(compound is SparkTimeSeriesColumnItem c)) yield break;
                foreach (var val in ColumnNamePropMatcher.MultiMatchCompound(c.ColumnName, crrBs, ctxt)) {
                    crrBs = val;
                    IEnumerable<IMatchResult> step;
                    // The inner matcher receives crrBs as just set from the ColumnName
                    // alternative, so its results build on those bindings.
                    if(c.Timeseries.HasValue && TimeseriesPropMatcher.Specified) {
                        step = TimeseriesPropMatcher.Matcher.MultiMatchAtom(c.Timeseries.Value, crrBs, ctxt);
                    }
                    else if(!c.Timeseries.HasValue && !TimeseriesPropMatcher.Specified) {
                        // Wraps the unchanged bindings in a one-item sequence so that the
                        // absent-absent case passes them through and the loop below can treat both
                        // branches alike.
                        step = MatchResult.SingleElementSequence(crrBs);
                    } else {
                        // The presence check does not depend on the ColumnName alternative, so on
                        // a mismatch break leaves the outer loop during its first pass and nothing
                        // is yielded.
                        break;
                    }
                    // Timeseries is the last property, so each of its alternatives is a full
                    // match.
                    foreach (var _ in step) {
                        crrBs = _;
                        yield return crrBs;
                    }
                }
            }

            /// <summary>
            /// With inner texts A and B the output is "(SparkTimeSeriesColumnItem _:
            /// ((@`_.ColumnName` :A)&amp;(@`_.Timeseries` :B)))"; the optional matcher writes its
            /// own text for B.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SparkTimeSeriesColumnItem _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Timeseries` :");
                TimeseriesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Actual type matcher code generator for <see cref="Miberia.Spark.Sql.Ast.SparkAlterColumnComment"/>.
        /// </summary>
        public class SparkAlterColumnCommentMatcher : BaseTypeMatcher {

            /// <summary>
            /// Sub-matcher for the single Comment property, which is a nested node.
            /// </summary>
            private IMatcher CommentPropMatcher;

            public SparkAlterColumnCommentMatcher(IMatcher CommentPropMatcher) {
                this.CommentPropMatcher = CommentPropMatcher;
            }

            /// <summary>
            /// Success depends only on the node type and on Comment, matched as a compound.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (!(compound is SparkAlterColumnComment m)) return MatchResult.Fail;
                IMatchResult partial;
                var result = new MatchResult(true);
                partial = CommentPropMatcher.MatchCompound(m.Comment);
                if(!partial.Success) return partial;
                result = result.Combine(partial);
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult crrBs = currBs;
                if (!(compound is SparkAlterColumnComment m)) yield break;
                // Each Comment alternative extends the incoming bindings and, as the only
                // property, is yielded as a complete match.
                foreach (var val in CommentPropMatcher.MultiMatchCompound(m.Comment, crrBs, ctxt)) {
                    crrBs = val;
                
                    yield return crrBs;
                }
            }

            /// <summary>
            /// If the Comment matcher writes C, the output is "(SparkAlterColumnComment _:
            /// ((@`_.Comment` :C)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SparkAlterColumnComment _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Comment` :");
                CommentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Actual type matcher code generator for <see cref="Miberia.Spark.Sql.Ast.SparkAlterColumnDefinition"/>.
        /// </summary>
        public class SparkAlterColumnDefinitionMatcher : BaseTypeMatcher {

            /// <summary>
            /// Alter is matched as an atom; ColumnIdentifier and AlterColumnAction are nested
            /// nodes.
            /// </summary>
            private IMatcher AlterPropMatcher;

            /// <summary>
            /// Optional Column value: presence in the node must agree with Specified in the pattern
            /// before Matcher is used.
            /// </summary>
            private OptionMatcher ColumnPropMatcher;

            private IMatcher ColumnIdentifierPropMatcher;

            private IMatcher AlterColumnActionPropMatcher;

            public SparkAlterColumnDefinitionMatcher(IMatcher AlterPropMatcher, OptionMatcher ColumnPropMatcher, IMatcher ColumnIdentifierPropMatcher, IMatcher AlterColumnActionPropMatcher) {
                this.AlterPropMatcher = AlterPropMatcher;
                this.ColumnPropMatcher = ColumnPropMatcher;
                this.ColumnIdentifierPropMatcher = ColumnIdentifierPropMatcher;
                this.AlterColumnActionPropMatcher = AlterColumnActionPropMatcher;
            }

            /// <summary>
            /// Fixed order Alter, Column, ColumnIdentifier, AlterColumnAction; the first failing
            /// property ends the match, so later sub-matchers do not run.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (!(compound is SparkAlterColumnDefinition m)) return MatchResult.Fail;
                IMatchResult partial;
                var result = new MatchResult(true);
                partial = AlterPropMatcher.MatchAtom(m.Alter);
                if(!partial.Success) return partial;
                result = result.Combine(partial);
                // Same three-way presence rule as for other optional properties: both present goes
                // to Matcher.MatchAtom, both absent succeeds, and a mismatch fails.
                if (m.Column.HasValue && ColumnPropMatcher.Specified) {
                    partial = ColumnPropMatcher.Matcher.MatchAtom(m.Column.Value);
                }
                else if (!m.Column.HasValue && !ColumnPropMatcher.Specified) {
                    partial = new MatchResult(true);
                } else {
                    partial = MatchResult.Fail;
                }
                if(!partial.Success) return partial;
                result = result.Combine(partial);
                // Runs only after Alter and Column have both succeeded.
                partial = ColumnIdentifierPropMatcher.MatchCompound(m.ColumnIdentifier);
                if(!partial.Success) return partial;
                result = result.Combine(partial);
                partial = AlterColumnActionPropMatcher.MatchCompound(m.AlterColumnAction);
                if(!partial.Success) return partial;
                result = result.Combine(partial);
                return result;
            }

            /// <summary>
            /// Four nested loops, one per property, each seeded with the bindings chosen at the
            /// level above. For example, two Alter alternatives that each allow one Column, one
            /// identifier and three actions give six yielded results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult crrBs = currBs;
                if (!(compound is SparkAlterColumnDefinition c)) yield break;
                foreach (var val in AlterPropMatcher.MultiMatchAtom(c.Alter, crrBs, ctxt)) {
                    crrBs = val;
                    IEnumerable<IMatchResult> step;
                    if(c.Column.HasValue && ColumnPropMatcher.Specified) {
                        step = ColumnPropMatcher.Matcher.MultiMatchAtom(c.Column.Value, crrBs, ctxt);
                    }
                    else if(!c.Column.HasValue && !ColumnPropMatcher.Specified) {
                        // Both absent: the bindings pass through unchanged as a single step.
                        step = MatchResult.SingleElementSequence(crrBs);
                    } else {
                        // Presence mismatch: break leaves the Alter loop on its first alternative,
                        // so the sequence ends with no results.
                        break;
                    }
                    foreach (var _ in step) {
                        crrBs = _;
                        // crrBs was just set from the Column step, so identifier matching builds
                        // on bindings from Alter and Column.
                        foreach (var val2 in ColumnIdentifierPropMatcher.MultiMatchCompound(c.ColumnIdentifier, crrBs, ctxt)) {
                            crrBs = val2;
                            // The innermost level handles the last property; each of its
                            // alternatives is a complete match for all four properties.
                            foreach (var val3 in AlterColumnActionPropMatcher.MultiMatchCompound(c.AlterColumnAction, crrBs, ctxt)) {
                                crrBs = val3;
                                
                                yield return crrBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the four property sections in the same order Match checks them, each as
            /// "(@`_.Name` :inner)" and joined by "&amp;".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SparkAlterColumnDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Alter` :");
                AlterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Column` :");
                ColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnIdentifier` :");
                ColumnIdentifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AlterColumnAction` :");
                AlterColumnActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Actual type matcher code generator for <see cref="Miberia.Spark.Sql.Ast.SparkMaskDrop"/>.
        /// </summary>
        public class SparkMaskDropMatcher : BaseTypeMatcher {

            /// <summary>
            /// The node has no properties to constrain, so no sub-matchers are stored.
            /// </summary>
            public SparkMaskDropMatcher() {
            }

            public override IMatchResult Match(ICompound compound) {
                // The type test is the whole match; any SparkMaskDrop node succeeds with an empty
                // result.
                if (!(compound is SparkMaskDrop m)) return MatchResult.Fail;
                var result = new MatchResult(true);
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult crrBs = currBs;
                // A matching type yields the incoming bindings exactly once and adds nothing; any
                // other type yields nothing.
                if (!(compound is SparkMaskDrop m)) yield break;
                yield return crrBs;
            }

            /// <summary>
            /// With no properties there is no ": (...)" section, so the output is exactly
            /// "(SparkMaskDrop _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SparkMaskDrop _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Actual type matcher code generator for <see cref="Miberia.Spark.Sql.Ast.SparkMaskSet"/>.
        /// </summary>
        public class SparkMaskSetMatcher : BaseTypeMatcher {

            /// <summary>
            /// Sub-matcher for Mask, a nested node matched with the compound methods.
            /// </summary>
            private IMatcher MaskPropMatcher;

            public SparkMaskSetMatcher(IMatcher MaskPropMatcher) {
                this.MaskPropMatcher = MaskPropMatcher;
            }

            /// <summary>
            /// Succeeds only if the node is a SparkMaskSet and its Mask matches; the failing
            /// partial is returned as it stands.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (!(compound is SparkMaskSet m)) return MatchResult.Fail;
                IMatchResult partial;
                var result = new MatchResult(true);
                partial = MaskPropMatcher.MatchCompound(m.Mask);
                if(!partial.Success) return partial;
                result = result.Combine(partial);
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult crrBs = currBs;
                if (!(compound is SparkMaskSet m)) yield break;
                // Each Mask alternative is a full match because Mask is the only property.
                foreach (var val in MaskPropMatcher.MultiMatchCompound(m.Mask, crrBs, ctxt)) {
                    crrBs = val;
                
                    yield return crrBs;
                }
            }

            /// <summary>
            /// If the Mask matcher writes M, the output is "(SparkMaskSet _: ((@`_.Mask` :M)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SparkMaskSet _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Mask` :");
                MaskPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Actual type matcher code generator for <see cref="Miberia.Spark.Sql.Ast.SparkSetDropNotNull"/>.
        /// </summary>
        public class SparkSetDropNotNullMatcher : BaseTypeMatcher {

            /// <summary>
            /// SetDrop is an atom value; NotNullClause is a nested node.
            /// </summary>
            private IMatcher SetDropPropMatcher;

            private IMatcher NotNullClausePropMatcher;

            public SparkSetDropNotNullMatcher(IMatcher SetDropPropMatcher, IMatcher NotNullClausePropMatcher) {
                this.SetDropPropMatcher = SetDropPropMatcher;
                this.NotNullClausePropMatcher = NotNullClausePropMatcher;
            }

            /// <summary>
            /// SetDrop is checked before NotNullClause, and a SetDrop failure returns early without
            /// touching the clause.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (!(compound is SparkSetDropNotNull m)) return MatchResult.Fail;
                IMatchResult partial;
                var result = new MatchResult(true);
                partial = SetDropPropMatcher.MatchAtom(m.SetDrop);
                if(!partial.Success) return partial;
                result = result.Combine(partial);
                partial = NotNullClausePropMatcher.MatchCompound(m.NotNullClause);
                if(!partial.Success) return partial;
                result = result.Combine(partial);
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult crrBs = currBs;
                if (!(compound is SparkSetDropNotNull c)) yield break;
                // Every SetDrop alternative is tried; for each one, NotNullClause alternatives are
                // enumerated from that alternative's bindings, and each pair is yielded.
                foreach (var val in SetDropPropMatcher.MultiMatchAtom(c.SetDrop, crrBs, ctxt)) {
                    crrBs = val;
                    foreach (var val2 in NotNullClausePropMatcher.MultiMatchCompound(c.NotNullClause, crrBs, ctxt)) {
                        crrBs = val2;
                        
                        yield return crrBs;
                    }
                }
            }

            /// <summary>
            /// Output shape: "(SparkSetDropNotNull _: ((@`_.SetDrop` :S)&amp;(@`_.NotNullClause`
            /// :N)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SparkSetDropNotNull _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SetDrop` :");
                SetDropPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NotNullClause` :");
                NotNullClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Actual type matcher code generator for <see cref="Miberia.Spark.Sql.Ast.SparkSyncIdentity"/>.
        /// </summary>
        public class SparkSyncIdentityMatcher : BaseTypeMatcher {

            /// <summary>
            /// No properties, so there is nothing to inject.
            /// </summary>
            public SparkSyncIdentityMatcher() {
            }

            /// <summary>
            /// Matching reduces to the type test; the result carries no combined partials.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (!(compound is SparkSyncIdentity m)) return MatchResult.Fail;
                var result = new MatchResult(true);
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult crrBs = currBs;
                // Type match yields the current bindings once unchanged; a wrong type yields an
                // empty sequence.
                if (!(compound is SparkSyncIdentity m)) yield break;
                yield return crrBs;
            }

            /// <summary>
            /// Output is exactly "(SparkSyncIdentity _)" because there are no property sections.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SparkSyncIdentity _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Actual type matcher code generator for <see cref="Miberia.Spark.Sql.Ast.SparkDropAlterTableAction"/>.
        /// </summary>
        public class SparkDropAlterTableActionMatcher : BaseTypeMatcher {

            /// <summary>
            /// Sequence matcher over the list of SparkDropAction items, not a single-value matcher.
            /// </summary>
            private ISeqMatcher<SparkDropAction> DropActionsPropMatcher;

            public SparkDropAlterTableActionMatcher(ISeqMatcher<SparkDropAction> DropActionsPropMatcher) {
                this.DropActionsPropMatcher = DropActionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                if (!(compound is SparkDropAlterTableAction m)) return MatchResult.Fail;
                IMatchResult partial;
                var result = new MatchResult(true);
                // Matches the DropActions list through the sequence matcher with start index 0.
                partial = DropActionsPropMatcher.Match(0, m.DropActions);
                if(!partial.Success) return partial;
                result = result.Combine(partial);
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult crrBs = currBs;
                if (!(compound is SparkDropAlterTableAction m)) yield break;
                // The sequence matcher also starts at index 0 here and receives the current
                // bindings; each alternative it yields is a full match.
                foreach (var val in DropActionsPropMatcher.MultiMatch(0, m.DropActions, crrBs, ctxt)) {
                    crrBs = val;
                
                    yield return crrBs;
                }
            }

            /// <summary>
            /// The sequence matcher writes its own text after "@`_.DropActions` :", inside the
            /// usual "(SparkDropAlterTableAction _: (...))" wrapper.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SparkDropAlterTableAction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DropActions` :");
                DropActionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Actual type matcher code generator for <see cref="Miberia.Spark.Sql.Ast.SparkDropConstraint"/>.
        /// </summary>
        public partial class SparkDropConstraintMatcher : BaseTypeMatcher {

            /// <summary>
            /// Optional IfExist part; its value is a nested node, so Matcher.MatchCompound is used
            /// when both sides have one.
            /// </summary>
            private OptionMatcher IfExistPropMatcher;

            /// <summary>
            /// Name is required and matched as a compound.
            /// </summary>
            private IMatcher NamePropMatcher;

            /// <summary>
            /// Optional CascadeOrRestrict; unlike IfExist, its value is an atom and goes through
            /// MatchAtom.
            /// </summary>
            private OptionMatcher CascadeOrRestrictPropMatcher;

            public SparkDropConstraintMatcher(OptionMatcher IfExistPropMatcher, IMatcher NamePropMatcher, OptionMatcher CascadeOrRestrictPropMatcher) {
                this.IfExistPropMatcher = IfExistPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.CascadeOrRestrictPropMatcher = CascadeOrRestrictPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                if (!(compound is SparkDropConstraint m)) return MatchResult.Fail;
                IMatchResult partial;
                var result = new MatchResult(true);
                // IfExist presence must agree with the pattern: present and specified is compared,
                // absent and unspecified succeeds, and any other combination fails.
                if (m.IfExist.HasValue && IfExistPropMatcher.Specified) {
                    partial = IfExistPropMatcher.Matcher.MatchCompound(m.IfExist.Value);
                }
                else if (!m.IfExist.HasValue && !IfExistPropMatcher.Specified) {
                    partial = new MatchResult(true);
                } else {
                    partial = MatchResult.Fail;
                }
                if(!partial.Success) return partial;
                result = result.Combine(partial);
                // Runs only if the IfExist step succeeded; a Name failure discards the IfExist
                // result.
                partial = NamePropMatcher.MatchCompound(m.Name);
                if(!partial.Success) return partial;
                result = result.Combine(partial);
                // Same three-way rule for CascadeOrRestrict. For example, a node with
                // CascadeOrRestrict set against a pattern that leaves it unspecified fails here
                // even when IfExist and Name matched.
                if (m.CascadeOrRestrict.HasValue && CascadeOrRestrictPropMatcher.Specified) {
                    partial = CascadeOrRestrictPropMatcher.Matcher.MatchAtom(m.CascadeOrRestrict.Value);
                }
                else if (!m.CascadeOrRestrict.HasValue && !CascadeOrRestrictPropMatcher.Specified) {
                    partial = new MatchResult(true);
                } else {
                    partial = MatchResult.Fail;
                }
                if(!partial.Success) return partial;
                result = result.Combine(partial);
                return result;
            }
        }
    }
}
