/*
 * Tests syntax-tree nodes against patterns assembled from per-property sub-matchers, one matcher
 * class per node type. A matcher first checks the node's runtime type, then visits its properties
 * in a fixed order. Match returns one combined result and stops at the first failing property.
 * MultiMatchCompound lazily yields every binding result, passing each result of one property in as
 * the starting state of the next property's matcher. Optional properties go through an
 * OptionMatcher, which passes only when the node's value and the pattern's Specified flag are both
 * present or both absent, and GenerateMatchinePattern writes the same structure as text with "&"
 * between properties.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
        public partial class TdColumnPartitionDefinitionMatcher : BaseTypeMatcher {
            /// <summary>
            /// Enumerates every way a TdColumnPartitionDefinition can match, visiting ColumnOrRow,
            /// MultipleColumns and AutoCompress in that order, each in a loop nested inside the
            /// previous one. A node of any other type yields an empty sequence, which callers treat
            /// as no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // parentBs carries the bindings gathered so far, and each nested loop overwrites
                // it before going deeper. This way each property's matcher starts from the
                // bindings of all earlier properties.
                IMatchResult parentBs = currBs;
                if ((compound is TdColumnPartitionDefinition)) {
                    var typedCompound = (TdColumnPartitionDefinition)compound;
                    IEnumerable<IMatchResult> rs;
                    {
                        // When the node has a value and the pattern specifies one, the
                        // OptionMatcher's inner matcher is run on the unwrapped value.
                        if ((typedCompound.ColumnOrRow.HasValue && ColumnOrRowPropMatcher.Specified)) rs = ColumnOrRowPropMatcher.Matcher.MultiMatchCompound(typedCompound.ColumnOrRow.Value, parentBs, ctxt);
                        else {
                            // Exactly one side present means a mismatch. For example, a node with
                            // ColumnOrRow set, matched against a pattern that leaves it
                            // unspecified, gives true OR false, so the sequence ends with no
                            // results. When both are absent, the unchanged bindings are wrapped in
                            // a one-element sequence so the loop below still runs once.
                            if ((typedCompound.ColumnOrRow.HasValue || ColumnOrRowPropMatcher.Specified)) yield break;
                            else rs = MatchResult.SingleElementSequence(parentBs);
                        }
                    }
                    // Results multiply across properties: if ColumnOrRow yields 2 results and
                    // MultipleColumns yields 3 for each, and AutoCompress passes each once, the
                    // caller sees 6 results.
                    foreach (var r0 in rs) {
                        IEnumerable<IMatchResult> rs1;
                        // Resetting parentBs on each outer pass matters because the inner loops
                        // leave it holding the last deeper result; without the reset, the next
                        // branch would start from another branch's bindings.
                        parentBs = r0;
                        // MultipleColumns is not wrapped in an option check, so its matcher is
                        // always consulted, even when the property is empty.
                        foreach (var r1 in MultipleColumnsPropMatcher.MultiMatchCompound(typedCompound.MultipleColumns, parentBs, ctxt)) {
                            parentBs = r1;
                            {
                                if ((typedCompound.AutoCompress.HasValue && AutoCompressPropMatcher.Specified)) rs1 = AutoCompressPropMatcher.Matcher.MultiMatchCompound(typedCompound.AutoCompress.Value, parentBs, ctxt);
                                else {
                                    // The option test depends only on the node and the pattern,
                                    // never on r1. If it fails, the yield break is reached on the
                                    // first pass, before anything has been yielded, so the whole
                                    // enumeration is empty.
                                    if ((!typedCompound.AutoCompress.HasValue && !AutoCompressPropMatcher.Specified)) rs1 = MatchResult.SingleElementSequence(parentBs);
                                    else yield break;
                                }
                            }
                            foreach (var r2 in rs1) {
                                parentBs = r2;
                                // A result is yielded only after all three properties have matched
                                // along this branch.
                                yield return parentBs;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes a textual form of the pattern. With sub-patterns A, B and C it produces
            /// "(TdColumnPartitionDefinition _: ((@`_.ColumnOrRow` :A)&amp;(@`_.MultipleColumns`
            /// :B)&amp;(@`_.AutoCompress` :C)))". The sub-pattern text follows the colon directly,
            /// and the opening and closing brackets must stay paired.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdColumnPartitionDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnOrRow` :");
                ColumnOrRowPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MultipleColumns` :");
                MultipleColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AutoCompress` :");
                AutoCompressPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches on node type alone, because the keyword node has no properties to compare and
        /// contributes no bindings.
        /// </summary>
        public class TdSystemKeywordMatcher : BaseTypeMatcher {
            public TdSystemKeywordMatcher() {
            }
            /// <summary>
            /// Success is a fresh result with nothing combined into it, and any other node type
            /// gives the shared failure value.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if ((compound is TdSystemKeyword)) {
                    var typedCompound = (TdSystemKeyword)compound;
                    return new MatchResult(true);
                } else return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult parentBs = currBs;
                if ((compound is TdSystemKeyword)) {
                    var typedCompound = (TdSystemKeyword)compound;
                    // The incoming bindings are passed through exactly once. A non-keyword node
                    // produces an empty sequence instead.
                    yield return parentBs;
                }
            }
            /// <summary>
            /// With no properties, the pattern text is just "(TdSystemKeyword _)" and has no ":
            /// (...)" section.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdSystemKeyword _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TdColumnsDefinitionPath by delegating its single required property, Expr, to
        /// the sub-matcher given at construction.
        /// </summary>
        public class TdColumnsDefinitionPathMatcher : BaseTypeMatcher {
            private IMatcher ExprPropMatcher;
            public TdColumnsDefinitionPathMatcher(IMatcher ExprPropMatcher) {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            /// <summary>
            /// Starts from an empty success and folds in the Expr result. A failing Expr result is
            /// returned as it is, not replaced with MatchResult.Fail, so the caller receives the
            /// property-level result.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if ((compound is TdColumnsDefinitionPath)) {
                    var typedCompound = (TdColumnsDefinitionPath)compound;
                    IMatchResult rs = new MatchResult(true);
                    var rExpr = ExprPropMatcher.MatchCompound(typedCompound.Expr);
                    if (!rExpr.Success) return rExpr;
                    rs = rs.Combine(rExpr);
                    return rs;
                } else return MatchResult.Fail;
            }
            /// <summary>
            /// Yields once for each result the Expr matcher produces, each carrying that result's
            /// bindings. If Expr has no matches, nothing is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult parentBs = currBs;
                if ((compound is TdColumnsDefinitionPath)) {
                    var typedCompound = (TdColumnsDefinitionPath)compound;
                    foreach (var r0 in ExprPropMatcher.MultiMatchCompound(typedCompound.Expr, parentBs, ctxt)) {
                        parentBs = r0;
                        yield return parentBs;
                    }
                }
            }
            /// <summary>
            /// With sub-pattern E the output is "(TdColumnsDefinitionPath _: ((@`_.Expr` :E)))",
            /// and there is no "&amp;" because only one property exists.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdColumnsDefinitionPath _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Same single-property scheme as the path matcher above, applied to the ColumnName of a
        /// TdColumnsForOrdinality node.
        /// </summary>
        public class TdColumnsForOrdinalityMatcher : BaseTypeMatcher {
            private IMatcher ColumnNamePropMatcher;
            public TdColumnsForOrdinalityMatcher(IMatcher ColumnNamePropMatcher) {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
            }
            /// <summary>
            /// Returns the ColumnName matcher's own failure unchanged, or an empty success combined
            /// with its successful result.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if ((compound is TdColumnsForOrdinality)) {
                    var typedCompound = (TdColumnsForOrdinality)compound;
                    IMatchResult rs = new MatchResult(true);
                    var rColumnName = ColumnNamePropMatcher.MatchCompound(typedCompound.ColumnName);
                    if (!rColumnName.Success) return rColumnName;
                    rs = rs.Combine(rColumnName);
                    return rs;
                } else return MatchResult.Fail;
            }
            /// <summary>
            /// Produces as many results as the ColumnName matcher yields from the incoming
            /// bindings, in the same order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult parentBs = currBs;
                if ((compound is TdColumnsForOrdinality)) {
                    var typedCompound = (TdColumnsForOrdinality)compound;
                    foreach (var r0 in ColumnNamePropMatcher.MultiMatchCompound(typedCompound.ColumnName, parentBs, ctxt)) {
                        parentBs = r0;
                        yield return parentBs;
                    }
                }
            }
            /// <summary>
            /// With sub-pattern N this writes "(TdColumnsForOrdinality _: ((@`_.ColumnName` :N)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdColumnsForOrdinality _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TdCompoundName by handing its NameSequence, a sequence of SqlName values, to a
        /// sequence matcher rather than a single-node matcher.
        /// </summary>
        public class TdCompoundNameMatcher : BaseTypeMatcher {
            private ISeqMatcher<SqlName> NameSequencePropMatcher;
            public TdCompoundNameMatcher(ISeqMatcher<SqlName> NameSequencePropMatcher) {
                this.NameSequencePropMatcher = NameSequencePropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                if ((compound is TdCompoundName)) {
                    var typedCompound = (TdCompoundName)compound;
                    IMatchResult rs = new MatchResult(true);
                    // The sequence matcher is started at position 0 of NameSequence.
                    var rNameSequence = NameSequencePropMatcher.Match(0, typedCompound.NameSequence);
                    if (!rNameSequence.Success) return rNameSequence;
                    rs = rs.Combine(rNameSequence);
                    return rs;
                } else return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult parentBs = currBs;
                if ((compound is TdCompoundName)) {
                    var typedCompound = (TdCompoundName)compound;
                    // Each yielded result is one way the sequence matcher, starting at position 0,
                    // can match the names from the current bindings.
                    foreach (var r0 in NameSequencePropMatcher.MultiMatch(0, typedCompound.NameSequence, parentBs, ctxt)) {
                        parentBs = r0;
                        yield return parentBs;
                    }
                }
            }
            /// <summary>
            /// The sequence matcher writes its own pattern text inside the "@`_.NameSequence` :"
            /// slot.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdCompoundName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NameSequence` :");
                NameSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TdConnector on two required properties, ForeignTableName and Name, and the
        /// optional AsClause, in that order.
        /// </summary>
        public class TdConnectorMatcher : BaseTypeMatcher {
            private IMatcher ForeignTableNamePropMatcher;
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Holds the pattern for AsClause together with whether the pattern specifies one at
            /// all. Specified must agree with the node's HasValue for a match.
            /// </summary>
            private OptionMatcher AsClausePropMatcher;
            public TdConnectorMatcher(IMatcher ForeignTableNamePropMatcher, IMatcher NamePropMatcher, OptionMatcher AsClausePropMatcher) {
                this.ForeignTableNamePropMatcher = ForeignTableNamePropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.AsClausePropMatcher = AsClausePropMatcher;
            }
            /// <summary>
            /// Checks ForeignTableName, then Name, then AsClause, and returns the first failing
            /// result. AsClause is therefore only consulted when both names have matched.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if ((compound is TdConnector)) {
                    var typedCompound = (TdConnector)compound;
                    IMatchResult rs = new MatchResult(true);
                    var rForeignTableName = ForeignTableNamePropMatcher.MatchCompound(typedCompound.ForeignTableName);
                    if (!rForeignTableName.Success) return rForeignTableName;
                    rs = rs.Combine(rForeignTableName);
                    var rName = NamePropMatcher.MatchCompound(typedCompound.Name);
                    if (!rName.Success) return rName;
                    rs = rs.Combine(rName);
                    IMatchResult rAsClause;
                    {
                        // If the node has an AsClause and the pattern specifies one, the inner
                        // matcher is applied to the unwrapped value.
                        if ((typedCompound.AsClause.HasValue && AsClausePropMatcher.Specified)) rAsClause = AsClausePropMatcher.Matcher.MatchCompound(typedCompound.AsClause.Value);
                        else {
                            // If both are absent, the property passes with an empty success. If
                            // only one side is present, it fails: for example, a pattern with
                            // AsClause specified against a node without one.
                            if ((!typedCompound.AsClause.HasValue && !AsClausePropMatcher.Specified)) rAsClause = new MatchResult(true);
                            else rAsClause = MatchResult.Fail;
                        }
                    };
                    if (!rAsClause.Success) return rAsClause;
                    rs = rs.Combine(rAsClause);
                    return rs;
                } else return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult parentBs = currBs;
                if ((compound is TdConnector)) {
                    var typedCompound = (TdConnector)compound;
                    // The loops nest in property order, so AsClause is matched once per
                    // (ForeignTableName, Name) result pair, starting from that pair's bindings.
                    foreach (var r0 in ForeignTableNamePropMatcher.MultiMatchCompound(typedCompound.ForeignTableName, parentBs, ctxt)) {
                        parentBs = r0;
                        foreach (var r1 in NamePropMatcher.MultiMatchCompound(typedCompound.Name, parentBs, ctxt)) {
                            parentBs = r1;
                            IEnumerable<IMatchResult> rs;
                            {
                                if ((typedCompound.AsClause.HasValue && AsClausePropMatcher.Specified)) rs = AsClausePropMatcher.Matcher.MultiMatchCompound(typedCompound.AsClause.Value, parentBs, ctxt);
                                else {
                                    // In the example of a pattern that specifies AsClause against
                                    // a node lacking one, both tests are false. The iterator stops
                                    // here on its first pass and yields nothing at all.
                                    if ((!typedCompound.AsClause.HasValue && !AsClausePropMatcher.Specified)) rs = MatchResult.SingleElementSequence(parentBs);
                                    else yield break;
                                }
                            }
                            foreach (var r2 in rs) {
                                parentBs = r2;
                                yield return parentBs;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// With sub-patterns F, N and A this writes "(TdConnector _: ((@`_.ForeignTableName`
            /// :F)&amp;(@`_.Name` :N)&amp;(@`_.AsClause` :A)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdConnector _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ForeignTableName` :");
                ForeignTableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsClause` :");
                AsClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TdCreateDatasetSchema whose StorageFormat and SchemaValue are matched as atoms
        /// and whose SchemaName is matched as a compound node.
        /// </summary>
        public class TdCreateDatasetSchemaMatcher : BaseTypeMatcher {
            private IMatcher StorageFormatPropMatcher;
            private IMatcher SchemaNamePropMatcher;
            private IMatcher SchemaValuePropMatcher;
            public TdCreateDatasetSchemaMatcher(IMatcher StorageFormatPropMatcher, IMatcher SchemaNamePropMatcher, IMatcher SchemaValuePropMatcher) {
                this.StorageFormatPropMatcher = StorageFormatPropMatcher;
                this.SchemaNamePropMatcher = SchemaNamePropMatcher;
                this.SchemaValuePropMatcher = SchemaValuePropMatcher;
            }
            /// <summary>
            /// Checks StorageFormat, SchemaName and SchemaValue in order and stops at the first
            /// failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if ((compound is TdCreateDatasetSchema)) {
                    var typedCompound = (TdCreateDatasetSchema)compound;
                    IMatchResult rs = new MatchResult(true);
                    // The cast selects the atom overload, so StorageFormat is compared as a leaf
                    // value rather than walked as a compound.
                    var rStorageFormat = StorageFormatPropMatcher.MatchAtom(((Atom)typedCompound.StorageFormat));
                    if (!rStorageFormat.Success) return rStorageFormat;
                    rs = rs.Combine(rStorageFormat);
                    // SchemaName goes through the compound path, unlike its two neighbours.
                    var rSchemaName = SchemaNamePropMatcher.MatchCompound(((ICompound)typedCompound.SchemaName));
                    if (!rSchemaName.Success) return rSchemaName;
                    rs = rs.Combine(rSchemaName);
                    var rSchemaValue = SchemaValuePropMatcher.MatchAtom(((Atom)typedCompound.SchemaValue));
                    if (!rSchemaValue.Success) return rSchemaValue;
                    rs = rs.Combine(rSchemaValue);
                    return rs;
                } else return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult parentBs = currBs;
                if ((compound is TdCreateDatasetSchema)) {
                    var typedCompound = (TdCreateDatasetSchema)compound;
                    // The atom and compound multi-match variants mirror those chosen in Match, so
                    // both methods treat each property the same way.
                    foreach (var r0 in StorageFormatPropMatcher.MultiMatchAtom(typedCompound.StorageFormat, parentBs, ctxt)) {
                        parentBs = r0;
                        foreach (var r1 in SchemaNamePropMatcher.MultiMatchCompound(typedCompound.SchemaName, parentBs, ctxt)) {
                            parentBs = r1;
                            foreach (var r2 in SchemaValuePropMatcher.MultiMatchAtom(typedCompound.SchemaValue, parentBs, ctxt)) {
                                parentBs = r2;
                                yield return parentBs;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// With sub-patterns S, N and V this writes "(TdCreateDatasetSchema _:
            /// ((@`_.StorageFormat` :S)&amp;(@`_.SchemaName` :N)&amp;(@`_.SchemaValue` :V)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdCreateDatasetSchema _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StorageFormat` :");
                StorageFormatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SchemaName` :");
                SchemaNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SchemaValue` :");
                SchemaValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TdCreateErrorTable with three optional properties, ErrorTableName, No and Rls,
        /// and one required property, DataTableName.
        /// </summary>
        public class TdCreateErrorTableMatcher : BaseTypeMatcher {
            private OptionMatcher ErrorTableNamePropMatcher;
            private IMatcher DataTableNamePropMatcher;
            private OptionMatcher NoPropMatcher;
            private OptionMatcher RlsPropMatcher;
            public TdCreateErrorTableMatcher(OptionMatcher ErrorTableNamePropMatcher, IMatcher DataTableNamePropMatcher, OptionMatcher NoPropMatcher, OptionMatcher RlsPropMatcher) {
                this.ErrorTableNamePropMatcher = ErrorTableNamePropMatcher;
                this.DataTableNamePropMatcher = DataTableNamePropMatcher;
                this.NoPropMatcher = NoPropMatcher;
                this.RlsPropMatcher = RlsPropMatcher;
            }
            /// <summary>
            /// Checks properties in the order ErrorTableName, DataTableName, No, Rls and returns
            /// the first failing result unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if ((compound is TdCreateErrorTable)) {
                    var typedCompound = (TdCreateErrorTable)compound;
                    IMatchResult rs = new MatchResult(true);
                    IMatchResult rErrorTableName;
                    {
                        // An optional name is matched as a compound only when both the node value
                        // and the pattern are present.
                        if ((typedCompound.ErrorTableName.HasValue && ErrorTableNamePropMatcher.Specified)) rErrorTableName = ErrorTableNamePropMatcher.Matcher.MatchCompound(typedCompound.ErrorTableName.Value);
                        else {
                            if ((!typedCompound.ErrorTableName.HasValue && !ErrorTableNamePropMatcher.Specified)) rErrorTableName = new MatchResult(true);
                            else rErrorTableName = MatchResult.Fail;
                        }
                    };
                    if (!rErrorTableName.Success) return rErrorTableName;
                    rs = rs.Combine(rErrorTableName);
                    var rDataTableName = DataTableNamePropMatcher.MatchCompound(typedCompound.DataTableName);
                    if (!rDataTableName.Success) return rDataTableName;
                    rs = rs.Combine(rDataTableName);
                    IMatchResult rNo;
                    {
                        // No and Rls hold atoms, so their unwrapped values go through MatchAtom
                        // rather than MatchCompound.
                        if ((typedCompound.No.HasValue && NoPropMatcher.Specified)) rNo = NoPropMatcher.Matcher.MatchAtom(typedCompound.No.Value);
                        else {
                            // When both sides are absent, No passes with an empty success. When
                            // only one side is present, it fails before Rls is looked at.
                            if ((!typedCompound.No.HasValue && !NoPropMatcher.Specified)) rNo = new MatchResult(true);
                            else rNo = MatchResult.Fail;
                        }
                    };
                    if (!rNo.Success) return rNo;
                    rs = rs.Combine(rNo);
                    IMatchResult rRls;
                    {
                        if ((typedCompound.Rls.HasValue && RlsPropMatcher.Specified)) rRls = RlsPropMatcher.Matcher.MatchAtom(typedCompound.Rls.Value);
                        else {
                            if ((!typedCompound.Rls.HasValue && !RlsPropMatcher.Specified)) rRls = new MatchResult(true);
                            else rRls = MatchResult.Fail;
                        }
                    };
                    if (!rRls.Success) return rRls;
                    rs = rs.Combine(rRls);
                    return rs;
                } else return MatchResult.Fail;
            }
            /// <summary>
            /// Enumerates matches through four nested stages in the same property order as Match. A
            /// branch yields only after Rls has been consulted.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult parentBs = currBs;
                if ((compound is TdCreateErrorTable)) {
                    var typedCompound = (TdCreateErrorTable)compound;
                    IEnumerable<IMatchResult> rs;
                    {
                        if ((typedCompound.ErrorTableName.HasValue && ErrorTableNamePropMatcher.Specified)) rs = ErrorTableNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.ErrorTableName.Value, parentBs, ctxt);
                        else {
                            // When exactly one side of ErrorTableName is present, the sequence
                            // ends before DataTableName is ever matched.
                            if ((typedCompound.ErrorTableName.HasValue || ErrorTableNamePropMatcher.Specified)) yield break;
                            else rs = MatchResult.SingleElementSequence(parentBs);
                        }
                    }
                    foreach (var r0 in rs) {
                        IEnumerable<IMatchResult> rs1;
                        parentBs = r0;
                        foreach (var r1 in DataTableNamePropMatcher.MultiMatchCompound(typedCompound.DataTableName, parentBs, ctxt)) {
                            parentBs = r1;
                            {
                                // The option decision for No depends only on the node and the
                                // pattern, so a mismatch ends the whole sequence on its first
                                // pass, before any yield.
                                if ((typedCompound.No.HasValue && NoPropMatcher.Specified)) rs1 = NoPropMatcher.Matcher.MultiMatchAtom(typedCompound.No.Value, parentBs, ctxt);
                                else {
                                    if ((!typedCompound.No.HasValue && !NoPropMatcher.Specified)) rs1 = MatchResult.SingleElementSequence(parentBs);
                                    else yield break;
                                }
                            }
                            foreach (var r2 in rs1) {
                                parentBs = r2;
                                IEnumerable<IMatchResult> rs2;
                                {
                                    // Rls follows the same rule: the inner atom matcher is used
                                    // when both sides are present, the bindings pass through when
                                    // both are absent, and otherwise enumeration ends.
                                    if ((typedCompound.Rls.HasValue && RlsPropMatcher.Specified)) rs2 = RlsPropMatcher.Matcher.MultiMatchAtom(typedCompound.Rls.Value, parentBs, ctxt);
                                    else {
                                        if ((!typedCompound.Rls.HasValue && !RlsPropMatcher.Specified)) rs2 = MatchResult.SingleElementSequence(parentBs);
                                        else yield break;
                                    }
                                }
                                foreach (var r3 in rs2) {
                                    parentBs = r3;
                                    yield return parentBs;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// With sub-patterns E, D, N and R this writes "(TdCreateErrorTable _:
            /// ((@`_.ErrorTableName` :E)&amp;(@`_.DataTableName` :D)&amp;(@`_.No` :N)&amp;(@`_.Rls`
            /// :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdCreateErrorTable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ErrorTableName` :");
                ErrorTableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataTableName` :");
                DataTableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.No` :");
                NoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rls` :");
                RlsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class TdCreateHashIndexMatcher : BaseTypeMatcher {
            /// <summary>
            /// The required HashIndexName, IndexColumns and TableName properties take plain
            /// matchers. The OptionMatcher fields for HashIndexOptions, ByColumns and Ordering also
            /// record whether the pattern specifies a value.
            /// </summary>
            private IMatcher HashIndexNamePropMatcher;
            private OptionMatcher HashIndexOptionsPropMatcher;
            private IMatcher IndexColumnsPropMatcher;
            private IMatcher TableNamePropMatcher;
            private OptionMatcher ByColumnsPropMatcher;
            private OptionMatcher OrderingPropMatcher;
            /// <summary>
            /// Stores the six property matchers exactly as given, so arguments passed in the wrong
            /// order end up applied to the wrong properties.
            /// </summary>
            public TdCreateHashIndexMatcher(IMatcher HashIndexNamePropMatcher, OptionMatcher HashIndexOptionsPropMatcher, IMatcher IndexColumnsPropMatcher, IMatcher TableNamePropMatcher, OptionMatcher ByColumnsPropMatcher, OptionMatcher OrderingPropMatcher) {
                this.HashIndexNamePropMatcher = HashIndexNamePropMatcher;
                this.HashIndexOptionsPropMatcher = HashIndexOptionsPropMatcher;
                this.IndexColumnsPropMatcher = IndexColumnsPropMatcher;
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.ByColumnsPropMatcher = ByColumnsPropMatcher;
                this.OrderingPropMatcher = OrderingPropMatcher;
            }
        }
    }
}
