/*
 * Matches Oracle JSON syntax-tree nodes (object arrays, object key sequences, JSON query columns,
 * JSON table column values and nested JSON table columns) against patterns built from one
 * sub-matcher per node property. Each matcher offers Match, which returns one combined result or
 * stops at the first failing property, and MultiMatchCompound, which lazily yields every way the
 * properties can match together while threading the running result through them in a fixed order.
 * Optional properties go through an OptionMatcher: a present value needs a specified sub-matcher,
 * and an absent value needs an unspecified one. GenerateMatchinePattern writes the pattern as text
 * by nesting each sub-matcher's own text inside the node's type name.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
        public partial class OraJsonObjectArrayMatcher : BaseTypeMatcher {
            /// <summary>
            /// Uses the type test only to reject other node kinds; on a failing property it returns
            /// that property's own result rather than MatchResult.Fail, so callers see the
            /// sub-matcher's failure object.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                IMatchResult result;
                // The "as" cast yields null for any other node type (and for null), so both cases
                // take the else branch and fail.
                if ((compound as OraJsonObjectArray) != default(OraJsonObjectArray)) {
                    IMatchResult ir1;
                    var id0 = (OraJsonObjectArray)(compound);
                    // Starts from a plain success so that Combine can fold in each property result
                    // in turn.
                    result = new MatchResult(true);
                    // ObjectKey is matched as an atom, so a failure here ends the match before
                    // ArrayStep is looked at.
                    ir1 = this.ObjectKeyPropMatcher.MatchAtom(id0.ObjectKey);
                    if ((ir1.Success == false)) {
                        return ir1;
                    }
                    result = result.Combine(ir1);
                    // ArrayStep is checked only after ObjectKey succeeded; its result is folded
                    // into the same running result.
                    ir1 = this.ArrayStepPropMatcher.MatchCompound(id0.ArrayStep);
                    if ((ir1.Success == false)) {
                        return ir1;
                    }
                    result = result.Combine(ir1);
                } else {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Nested enumeration gives backtracking: each binding yielded for ObjectKey is passed
            /// on as the starting state for ArrayStep, and every ArrayStep binding reached that way
            /// is yielded. If ObjectKey yields two results and ArrayStep one for each, the caller
            /// gets two results; a wrong node type yields none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currBsR = currBs;
                if ((compound as OraJsonObjectArray) != default(OraJsonObjectArray)) {
                    var id0 = (OraJsonObjectArray)(compound);
                    foreach (var ir1 in this.ObjectKeyPropMatcher.MultiMatchAtom(id0.ObjectKey, currBsR, ctxt)) {
                        // Overwriting currBsR with each ObjectKey binding makes the next ArrayStep
                        // pass start from that binding, not from the caller's currBs.
                        currBsR = ir1;
                        foreach (var ir2 in this.ArrayStepPropMatcher.MultiMatchCompound(id0.ArrayStep, currBsR, ctxt)) {
                            currBsR = ir2;
                            // Each yielded value already carries the bindings of both properties,
                            // since ArrayStep started from the ObjectKey result.
                            yield return currBsR;
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-patterns K and A the text comes out as "(OraJsonObjectArray _:
            /// ((@`_.ObjectKey` :K)&amp;(@`_.ArrayStep` :A)))", with "&amp;" joining the property
            /// clauses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraJsonObjectArray _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ObjectKey` :");
                // The sub-matcher appends its own pattern text straight into the same builder, so
                // the brackets around it must be written in this order.
                this.ObjectKeyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ArrayStep` :");
                this.ArrayStepPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraJsonObjectKeySequence through a single property, ObjectArray, which is a
        /// sequence of OraJsonObjectArray nodes handled by a sequence matcher.
        /// </summary>
        public class OraJsonObjectKeySequenceMatcher : BaseTypeMatcher {
            /// <summary>
            /// Sequence matcher given the whole ObjectArray collection; it decides how many
            /// elements match and in what order.
            /// </summary>
            private ISeqMatcher<OraJsonObjectArray> ObjectArrayPropMatcher;
            public OraJsonObjectKeySequenceMatcher(ISeqMatcher<OraJsonObjectArray> ObjectArrayPropMatcher) {
                this.ObjectArrayPropMatcher = ObjectArrayPropMatcher;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                IMatchResult result;
                if ((compound as OraJsonObjectKeySequence) != default(OraJsonObjectKeySequence)) {
                    IMatchResult ir1;
                    var id0 = (OraJsonObjectKeySequence)(compound);
                    result = new MatchResult(true);
                    // The sequence is matched from position 0, so the pattern is applied to the
                    // ObjectArray collection from its first element.
                    ir1 = this.ObjectArrayPropMatcher.Match(0, id0.ObjectArray);
                    if ((ir1.Success == false)) {
                        return ir1;
                    }
                    result = result.Combine(ir1);
                } else {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields one result for each way the sequence matcher can bind ObjectArray from
            /// position 0, each starting from the caller's currBs; a node of another type yields
            /// nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currBsR = currBs;
                if ((compound as OraJsonObjectKeySequence) != default(OraJsonObjectKeySequence)) {
                    var id0 = (OraJsonObjectKeySequence)(compound);
                    foreach (var ir1 in this.ObjectArrayPropMatcher.MultiMatch(0, id0.ObjectArray, currBsR, ctxt)) {
                        currBsR = ir1;
                        yield return currBsR;
                    }
                }
            }

            /// <summary>
            /// For a sequence pattern S the text is "(OraJsonObjectKeySequence _:
            /// ((@`_.ObjectArray` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraJsonObjectKeySequence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ObjectArray` :");
                this.ObjectArrayPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraJsonQueryColumn over eight properties in a fixed order: ColumnName,
        /// DataType, Truncate, FormatJson, WrapperClause, Path, ColumnPathSpecification and
        /// OnEmptyError. Five of them are optional on the node and use OptionMatcher rules;
        /// ColumnName and FormatJson are always matched, and OnEmptyError is matched as a sequence.
        /// </summary>
        public class OraJsonQueryColumnMatcher : BaseTypeMatcher {
            private IMatcher ColumnNamePropMatcher;
            /// <summary>
            /// OptionMatcher pairs a Specified flag with an inner Matcher; the inner Matcher is
            /// read only when both Specified and the node's value are present.
            /// </summary>
            private OptionMatcher DataTypePropMatcher;
            private OptionMatcher TruncatePropMatcher;
            private IMatcher FormatJsonPropMatcher;
            private OptionMatcher WrapperClausePropMatcher;
            private OptionMatcher PathPropMatcher;
            private OptionMatcher ColumnPathSpecificationPropMatcher;
            /// <summary>
            /// Matches the OnEmptyError sequence of SqlJsonTableBehavior values from position 0.
            /// </summary>
            private ISeqMatcher<SqlJsonTableBehavior> OnEmptyErrorPropMatcher;
            public OraJsonQueryColumnMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher TruncatePropMatcher, IMatcher FormatJsonPropMatcher, OptionMatcher WrapperClausePropMatcher, OptionMatcher PathPropMatcher, OptionMatcher ColumnPathSpecificationPropMatcher, ISeqMatcher<SqlJsonTableBehavior> OnEmptyErrorPropMatcher) {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.TruncatePropMatcher = TruncatePropMatcher;
                this.FormatJsonPropMatcher = FormatJsonPropMatcher;
                this.WrapperClausePropMatcher = WrapperClausePropMatcher;
                this.PathPropMatcher = PathPropMatcher;
                this.ColumnPathSpecificationPropMatcher = ColumnPathSpecificationPropMatcher;
                this.OnEmptyErrorPropMatcher = OnEmptyErrorPropMatcher;
            }
            /// <summary>
            /// Properties are tried one by one and the first failure is returned at once, so later
            /// properties are not examined; on success the result is the Combine of all eight
            /// property results.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                IMatchResult result;
                if ((compound as OraJsonQueryColumn) != default(OraJsonQueryColumn)) {
                    IMatchResult ir1;
                    var id0 = (OraJsonQueryColumn)(compound);
                    result = new MatchResult(true);
                    ir1 = this.ColumnNamePropMatcher.MatchCompound(id0.ColumnName);
                    if ((ir1.Success == false)) {
                        return ir1;
                    }
                    result = result.Combine(ir1);
                    // Optional-property rule: present value with a specified matcher delegates;
                    // absent value with an unspecified matcher succeeds at once; any mismatch
                    // fails. For example, a column with no DataType fails against a pattern that
                    // names a data type, and a column with a DataType fails against a pattern that
                    // leaves it unspecified.
                    if (((id0.DataType.HasValue == true)
                                && (this.DataTypePropMatcher.Specified == true))) {
                        ir1 = this.DataTypePropMatcher.Matcher.MatchCompound(id0.DataType.Value);
                    } else if (((id0.DataType.HasValue == false)
                                && (this.DataTypePropMatcher.Specified == false))) {
                        // An absent value meeting an unspecified matcher adds an empty success, so
                        // Combine leaves the running result as it was.
                        ir1 = new MatchResult(true);
                    } else {
                        ir1 = MatchResult.Fail;
                    }

                    if ((ir1.Success == false)) {
                        return ir1;
                    }
                    result = result.Combine(ir1);
                    if (((id0.Truncate.HasValue == true)
                                && (this.TruncatePropMatcher.Specified == true))) {
                        // Truncate's value is cast to Atom so it can go to the atom form of the
                        // inner matcher.
                        ir1 = this.TruncatePropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom)(id0.Truncate.Value)));
                    } else if (((id0.Truncate.HasValue == false)
                                && (this.TruncatePropMatcher.Specified == false))) {
                        ir1 = new MatchResult(true);
                    } else {
                        ir1 = MatchResult.Fail;
                    }

                    if ((ir1.Success == false)) {
                        return ir1;
                    }
                    result = result.Combine(ir1);
                    // FormatJson is not optional here, so its matcher is called directly with
                    // whatever value the node holds.
                    ir1 = this.FormatJsonPropMatcher.MatchCompound(id0.FormatJson);
                    if ((ir1.Success == false)) {
                        return ir1;
                    }
                    result = result.Combine(ir1);
                    if (((id0.WrapperClause.HasValue == true)
                                && (this.WrapperClausePropMatcher.Specified == true))) {
                        ir1 = this.WrapperClausePropMatcher.Matcher.MatchCompound(id0.WrapperClause.Value);
                    } else if (((id0.WrapperClause.HasValue == false)
                                && (this.WrapperClausePropMatcher.Specified == false))) {
                        ir1 = new MatchResult(true);
                    } else {
                        ir1 = MatchResult.Fail;
                    }

                    if ((ir1.Success == false)) {
                        return ir1;
                    }
                    result = result.Combine(ir1);
                    if (((id0.Path.HasValue == true)
                                && (this.PathPropMatcher.Specified == true))) {
                        // Path is matched in atom form, unlike WrapperClause and
                        // ColumnPathSpecification, which go through MatchCompound.
                        ir1 = this.PathPropMatcher.Matcher.MatchAtom(id0.Path.Value);
                    } else if (((id0.Path.HasValue == false)
                                && (this.PathPropMatcher.Specified == false))) {
                        ir1 = new MatchResult(true);
                    } else {
                        ir1 = MatchResult.Fail;
                    }

                    if ((ir1.Success == false)) {
                        return ir1;
                    }
                    result = result.Combine(ir1);
                    if (((id0.ColumnPathSpecification.HasValue == true)
                                && (this.ColumnPathSpecificationPropMatcher.Specified == true))) {
                        ir1 = this.ColumnPathSpecificationPropMatcher.Matcher.MatchCompound(id0.ColumnPathSpecification.Value);
                    } else if (((id0.ColumnPathSpecification.HasValue == false)
                                && (this.ColumnPathSpecificationPropMatcher.Specified == false))) {
                        ir1 = new MatchResult(true);
                    } else {
                        ir1 = MatchResult.Fail;
                    }

                    if ((ir1.Success == false)) {
                        return ir1;
                    }
                    result = result.Combine(ir1);
                    // OnEmptyError is last in order, so it is reached only when all seven earlier
                    // properties have matched.
                    ir1 = this.OnEmptyErrorPropMatcher.Match(0, id0.OnEmptyError);
                    if ((ir1.Success == false)) {
                        return ir1;
                    }
                    result = result.Combine(ir1);
                } else {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Eight nested loops, one per property in the same order as Match, pass each partial
            /// binding down as the start state for the next property, so every full combination is
            /// yielded. If ColumnName yields two bindings and each later property yields one, two
            /// results come out.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currBsR = currBs;
                if ((compound as OraJsonQueryColumn) != default(OraJsonQueryColumn)) {
                    var id0 = (OraJsonQueryColumn)(compound);
                    foreach (var ir1 in this.ColumnNamePropMatcher.MultiMatchCompound(id0.ColumnName, currBsR, ctxt)) {
                        currBsR = ir1;
                        IEnumerable<IMatchResult> irs2;
                        // Same optional-property rule as in Match, but it picks an enumeration: a
                        // present value with a specified matcher delegates, and an absent value
                        // with an unspecified matcher becomes a one-element sequence holding the
                        // current binding.
                        if (((id0.DataType.HasValue == true)
                                    && (this.DataTypePropMatcher.Specified == true))) {
                            irs2 = this.DataTypePropMatcher.Matcher.MultiMatchCompound(id0.DataType.Value, currBsR, ctxt);
                        } else if (((id0.DataType.HasValue == false)
                                    && (this.DataTypePropMatcher.Specified == false))) {
                            irs2 = MatchResult.SingleElementSequence(currBsR);
                        } else {
                            // An option mismatch leaves the ColumnName loop, and since nothing
                            // follows that loop the enumeration ends; results yielded before it
                            // are kept.
                            break;
                        }

                        // Every DataType binding, or the single passed-through binding, becomes
                        // the start state for Truncate.
                        foreach (var ir3 in irs2) {
                            currBsR = ir3;
                            IEnumerable<IMatchResult> irs4;
                            if (((id0.Truncate.HasValue == true)
                                        && (this.TruncatePropMatcher.Specified == true))) {
                                irs4 = this.TruncatePropMatcher.Matcher.MultiMatchAtom(id0.Truncate.Value, currBsR, ctxt);
                            } else if (((id0.Truncate.HasValue == false)
                                        && (this.TruncatePropMatcher.Specified == false))) {
                                irs4 = MatchResult.SingleElementSequence(currBsR);
                            } else {
                                // A mismatch on Truncate, or on any later optional property, stops
                                // the whole enumeration at once, including bindings not yet tried
                                // in outer loops.
                                yield break;
                            }

                            foreach (var ir5 in irs4) {
                                currBsR = ir5;
                                // FormatJson has no optional check, so every binding that reaches
                                // it goes straight to its matcher.
                                foreach (var ir6 in this.FormatJsonPropMatcher.MultiMatchCompound(id0.FormatJson, currBsR, ctxt)) {
                                    currBsR = ir6;
                                    IEnumerable<IMatchResult> irs7;
                                    if (((id0.WrapperClause.HasValue == true)
                                                && (this.WrapperClausePropMatcher.Specified == true))) {
                                        irs7 = this.WrapperClausePropMatcher.Matcher.MultiMatchCompound(id0.WrapperClause.Value, currBsR, ctxt);
                                    } else if (((id0.WrapperClause.HasValue == false)
                                                && (this.WrapperClausePropMatcher.Specified == false))) {
                                        irs7 = MatchResult.SingleElementSequence(currBsR);
                                    } else {
                                        yield break;
                                    }

                                    foreach (var ir8 in irs7) {
                                        currBsR = ir8;
                                        IEnumerable<IMatchResult> irs9;
                                        if (((id0.Path.HasValue == true)
                                                    && (this.PathPropMatcher.Specified == true))) {
                                            irs9 = this.PathPropMatcher.Matcher.MultiMatchAtom(id0.Path.Value, currBsR, ctxt);
                                        } else if (((id0.Path.HasValue == false)
                                                    && (this.PathPropMatcher.Specified == false))) {
                                            irs9 = MatchResult.SingleElementSequence(currBsR);
                                        } else {
                                            yield break;
                                        }

                                        foreach (var ir10 in irs9) {
                                            currBsR = ir10;
                                            IEnumerable<IMatchResult> irs11;
                                            if (((id0.ColumnPathSpecification.HasValue == true)
                                                        && (this.ColumnPathSpecificationPropMatcher.Specified == true))) {
                                                irs11 = this.ColumnPathSpecificationPropMatcher.Matcher.MultiMatchCompound(id0.ColumnPathSpecification.Value, currBsR, ctxt);
                                            } else if (((id0.ColumnPathSpecification.HasValue == false)
                                                        && (this.ColumnPathSpecificationPropMatcher.Specified == false))) {
                                                irs11 = MatchResult.SingleElementSequence(currBsR);
                                            } else {
                                                yield break;
                                            }

                                            foreach (var ir12 in irs11) {
                                                currBsR = ir12;
                                                // The last property; its sequence matcher starts at
                                                // position 0 and extends the binding built by all
                                                // earlier loops.
                                                foreach (var ir13 in this.OnEmptyErrorPropMatcher.MultiMatch(0, id0.OnEmptyError, currBsR, ctxt)) {
                                                    currBsR = ir13;
                                                    // Each yielded result carries the bindings of all
                                                    // eight properties.
                                                    yield return currBsR;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes one "(@`_.Property` :pattern)" clause per property in the same order as
            /// Match, joined by "&amp;" and wrapped in "(OraJsonQueryColumn _: (...))"; the
            /// OptionMatcher clauses write their own text for specified or unspecified cases.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraJsonQueryColumn _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Truncate` :");
                this.TruncatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FormatJson` :");
                this.FormatJsonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WrapperClause` :");
                this.WrapperClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Path` :");
                this.PathPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnPathSpecification` :");
                this.ColumnPathSpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnEmptyError` :");
                this.OnEmptyErrorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraJsonTableColumnsValue by its ErrorBehaviour sequence, then its
        /// TableColumnsClause, both always present on the node.
        /// </summary>
        public class OraJsonTableColumnsValueMatcher : BaseTypeMatcher {
            private ISeqMatcher<SqlJsonTableBehavior> ErrorBehaviourPropMatcher;
            private IMatcher TableColumnsClausePropMatcher;
            public OraJsonTableColumnsValueMatcher(ISeqMatcher<SqlJsonTableBehavior> ErrorBehaviourPropMatcher, IMatcher TableColumnsClausePropMatcher) {
                this.ErrorBehaviourPropMatcher = ErrorBehaviourPropMatcher;
                this.TableColumnsClausePropMatcher = TableColumnsClausePropMatcher;
            }
            /// <summary>
            /// ErrorBehaviour is matched from position 0 first; a failure there is returned without
            /// trying TableColumnsClause.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                IMatchResult result;
                if ((compound as OraJsonTableColumnsValue) != default(OraJsonTableColumnsValue)) {
                    IMatchResult ir1;
                    var id0 = (OraJsonTableColumnsValue)(compound);
                    result = new MatchResult(true);
                    ir1 = this.ErrorBehaviourPropMatcher.Match(0, id0.ErrorBehaviour);
                    if ((ir1.Success == false)) {
                        return ir1;
                    }
                    result = result.Combine(ir1);
                    ir1 = this.TableColumnsClausePropMatcher.MatchCompound(id0.TableColumnsClause);
                    if ((ir1.Success == false)) {
                        return ir1;
                    }
                    result = result.Combine(ir1);
                } else {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// For each ErrorBehaviour binding, TableColumnsClause is matched from that binding,
            /// and every pair that fits is yielded; a node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currBsR = currBs;
                if ((compound as OraJsonTableColumnsValue) != default(OraJsonTableColumnsValue)) {
                    var id0 = (OraJsonTableColumnsValue)(compound);
                    foreach (var ir1 in this.ErrorBehaviourPropMatcher.MultiMatch(0, id0.ErrorBehaviour, currBsR, ctxt)) {
                        // Replacing currBsR with the sequence binding lets TableColumnsClause see
                        // what ErrorBehaviour bound.
                        currBsR = ir1;
                        foreach (var ir2 in this.TableColumnsClausePropMatcher.MultiMatchCompound(id0.TableColumnsClause, currBsR, ctxt)) {
                            currBsR = ir2;
                            yield return currBsR;
                        }
                    }
                }
            }

            /// <summary>
            /// For patterns E and T the text is "(OraJsonTableColumnsValue _: ((@`_.ErrorBehaviour`
            /// :E)&amp;(@`_.TableColumnsClause` :T)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraJsonTableColumnsValue _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ErrorBehaviour` :");
                this.ErrorBehaviourPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableColumnsClause` :");
                this.TableColumnsClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OraJsonTableNestedColumnsMatcher : BaseTypeMatcher {
            /// <summary>
            /// Path, ArrayStep and NestedPathName are optional on the node and use OptionMatcher
            /// rules; PathSpecification and ColumnsClause are always matched.
            /// </summary>
            private OptionMatcher PathPropMatcher;
            private IMatcher PathSpecificationPropMatcher;
            private OptionMatcher ArrayStepPropMatcher;
            private OptionMatcher NestedPathNamePropMatcher;
            private IMatcher ColumnsClausePropMatcher;
            public OraJsonTableNestedColumnsMatcher(OptionMatcher PathPropMatcher, IMatcher PathSpecificationPropMatcher, OptionMatcher ArrayStepPropMatcher, OptionMatcher NestedPathNamePropMatcher, IMatcher ColumnsClausePropMatcher) {
                this.PathPropMatcher = PathPropMatcher;
                this.PathSpecificationPropMatcher = PathSpecificationPropMatcher;
                this.ArrayStepPropMatcher = ArrayStepPropMatcher;
                this.NestedPathNamePropMatcher = NestedPathNamePropMatcher;
                this.ColumnsClausePropMatcher = ColumnsClausePropMatcher;
            }
            /// <summary>
            /// Checks Path, PathSpecification, ArrayStep, NestedPathName and ColumnsClause in that
            /// order, returning the first failing result as is; otherwise it returns all five
            /// results joined by Combine.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                IMatchResult result;
                if ((compound as OraJsonTableNestedColumns) != default(OraJsonTableNestedColumns)) {
                    IMatchResult ir1;
                    var id0 = (OraJsonTableNestedColumns)(compound);
                    result = new MatchResult(true);
                    // An optional Path must agree with the pattern: present with specified
                    // delegates to the atom matcher, absent with unspecified succeeds, and any
                    // other pairing fails.
                    if (((id0.Path.HasValue == true)
                                && (this.PathPropMatcher.Specified == true))) {
                        ir1 = this.PathPropMatcher.Matcher.MatchAtom(id0.Path.Value);
                    } else if (((id0.Path.HasValue == false)
                                && (this.PathPropMatcher.Specified == false))) {
                        ir1 = new MatchResult(true);
                    } else {
                        ir1 = MatchResult.Fail;
                    }

                    if ((ir1.Success == false)) {
                        return ir1;
                    }
                    result = result.Combine(ir1);
                    // PathSpecification is required, so it is matched directly once Path has
                    // passed.
                    ir1 = this.PathSpecificationPropMatcher.MatchCompound(id0.PathSpecification);
                    if ((ir1.Success == false)) {
                        return ir1;
                    }
                    result = result.Combine(ir1);
                    // ArrayStep follows the same option rule as Path but is matched in compound
                    // form.
                    if (((id0.ArrayStep.HasValue == true)
                                && (this.ArrayStepPropMatcher.Specified == true))) {
                        ir1 = this.ArrayStepPropMatcher.Matcher.MatchCompound(id0.ArrayStep.Value);
                    } else if (((id0.ArrayStep.HasValue == false)
                                && (this.ArrayStepPropMatcher.Specified == false))) {
                        ir1 = new MatchResult(true);
                    } else {
                        ir1 = MatchResult.Fail;
                    }

                    if ((ir1.Success == false)) {
                        return ir1;
                    }
                    result = result.Combine(ir1);
                    // A NestedPathName on the node fails against a pattern that leaves it
                    // unspecified, and an absent one fails against a pattern that names one.
                    if (((id0.NestedPathName.HasValue == true)
                                && (this.NestedPathNamePropMatcher.Specified == true))) {
                        ir1 = this.NestedPathNamePropMatcher.Matcher.MatchCompound(id0.NestedPathName.Value);
                    } else if (((id0.NestedPathName.HasValue == false)
                                && (this.NestedPathNamePropMatcher.Specified == false))) {
                        ir1 = new MatchResult(true);
                    } else {
                        ir1 = MatchResult.Fail;
                    }

                    if ((ir1.Success == false)) {
                        return ir1;
                    }
                    result = result.Combine(ir1);
                    // ColumnsClause is matched last, so it is reached only when the four earlier
                    // properties succeed.
                    ir1 = this.ColumnsClausePropMatcher.MatchCompound(id0.ColumnsClause);
                    if ((ir1.Success == false)) {
                        return ir1;
                    }
                    result = result.Combine(ir1);
                } else {
                    // Any node that is not an OraJsonTableNestedColumns, null included, gives the
                    // shared failure result.
                    result = MatchResult.Fail;
                }

                return result;
            }
        }
    }
}
