/*
 * Builds matchers that test BigQuery syntax-tree nodes against patterns. The constructor fills a
 * dispatch table from node-kind constants to the methods that prepare a matcher for that kind. The
 * nested matcher classes hold one sub-matcher per node property. Match checks the node's runtime
 * type, then runs the sub-matchers in property order, returning at the first failure and otherwise
 * combining the results. Optional properties go through an OptionMatcher, whose Specified flag
 * must agree with whether the node actually holds a value.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.BQ.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Each processor instance creates its own factory; nothing else in this file reads it.
        /// </summary>
        public ASTMatcherFactory Factory = new ASTMatcherFactory();
        public MatcherProcessor()
        {
            // The table has 101 slots, so every BQConstants value used below must lie between 0
            // and 100, or the constructor throws IndexOutOfRangeException. Slots that are not
            // assigned here stay null.
            functions = new Func<ICompound, IPrepareContext, IMatcher>[101];

            // Each statement writes one slot keyed by a node-kind constant. If two constants
            // shared a value, the later assignment would silently replace the earlier one.
            functions[BQConstants.AddOrDropReplica] = PrepareAddOrDropReplicaMatcher;
            functions[BQConstants.AlterSchema] = PrepareAlterSchemaMatcher;
            functions[BQConstants.SetAlterSchema] = PrepareSetAlterSchemaMatcher;
            functions[BQConstants.AddTableElement] = PrepareAddTableElementMatcher;
            functions[BQConstants.AlterTableDropColumn] = PrepareAlterTableDropColumnMatcher;
            functions[BQConstants.AlterTableDropConstraint] = PrepareAlterTableDropConstraintMatcher;
            functions[BQConstants.AlterTableDropPrimaryKey] = PrepareAlterTableDropPrimaryKeyMatcher;
            functions[BQConstants.AlterTableSetDefaultCollate] = PrepareAlterTableSetDefaultCollateMatcher;
            functions[BQConstants.AlterTableSetOptions] = PrepareAlterTableSetOptionsMatcher;
            functions[BQConstants.AlterTableStatement] = PrepareAlterTableStatementMatcher;
            functions[BQConstants.AlterColumnDefinition] = PrepareAlterColumnDefinitionMatcher;
            functions[BQConstants.AlterColumnSetOptions] = PrepareAlterColumnSetOptionsMatcher;
            functions[BQConstants.AlterRename] = PrepareAlterRenameMatcher;
            functions[BQConstants.SetOptions] = PrepareSetOptionsMatcher;
            functions[BQConstants.CastWithFormat] = PrepareCastWithFormatMatcher;
            functions[BQConstants.Collate] = PrepareCollateMatcher;
            functions[BQConstants.ColumnDefinitionList] = PrepareColumnDefinitionListMatcher;
            functions[BQConstants.ConstraintNameDefinition] = PrepareConstraintNameDefinitionMatcher;
            functions[BQConstants.DefaultCollate] = PrepareDefaultCollateMatcher;
            functions[BQConstants.ExceptionCondition] = PrepareExceptionConditionMatcher;
            functions[BQConstants.Options] = PrepareOptionsMatcher;
            functions[BQConstants.PythonLanguage] = PreparePythonLanguageMatcher;
            functions[BQConstants.SafeCast] = PrepareSafeCastMatcher;
            functions[BQConstants.SetLocalVariable] = PrepareSetLocalVariableMatcher;
            functions[BQConstants.SpecificLanguage] = PrepareSpecificLanguageMatcher;
            functions[BQConstants.Stat] = PrepareStatMatcher;
            functions[BQConstants.SystemVariableName] = PrepareSystemVariableNameMatcher;
            functions[BQConstants.AggregateParameterDeclaration] = PrepareAggregateParameterDeclarationMatcher;
            functions[BQConstants.AggregateStartOption] = PrepareAggregateStartOptionMatcher;
            functions[BQConstants.ConnectionClause] = PrepareConnectionClauseMatcher;
            functions[BQConstants.CreateFunction] = PrepareCreateFunctionMatcher;
            functions[BQConstants.RemoteFunction] = PrepareRemoteFunctionMatcher;
            functions[BQConstants.ReturnsTable] = PrepareReturnsTableMatcher;
            functions[BQConstants.RoutineBodyExpr] = PrepareRoutineBodyExprMatcher;
            functions[BQConstants.TableStartOption] = PrepareTableStartOptionMatcher;
            functions[BQConstants.MaterializedViewClusterBy] = PrepareMaterializedViewClusterByMatcher;
            functions[BQConstants.MaterializedViewPartitionBy] = PrepareMaterializedViewPartitionByMatcher;
            functions[BQConstants.SnapshotTableScope] = PrepareSnapshotTableScopeMatcher;
            functions[BQConstants.TableCloneClause] = PrepareTableCloneClauseMatcher;
            functions[BQConstants.TableCopyClause] = PrepareTableCopyClauseMatcher;
            functions[BQConstants.WithConnectionTableOption] = PrepareWithConnectionTableOptionMatcher;
            functions[BQConstants.WithPartitionColumnsTableOption] = PrepareWithPartitionColumnsTableOptionMatcher;
            functions[BQConstants.DatePartition] = PrepareDatePartitionMatcher;
            functions[BQConstants.PartitionBy] = PreparePartitionByMatcher;
            functions[BQConstants.PartitionColumn] = PreparePartitionColumnMatcher;
            functions[BQConstants.PartitionDate] = PreparePartitionDateMatcher;
            functions[BQConstants.PartitionTime] = PreparePartitionTimeMatcher;
            functions[BQConstants.RangeBucketPartition] = PrepareRangeBucketPartitionMatcher;
            functions[BQConstants.TruncPartition] = PrepareTruncPartitionMatcher;
            functions[BQConstants.AnyType] = PrepareAnyTypeMatcher;
            functions[BQConstants.RangeType] = PrepareRangeTypeMatcher;
            functions[BQConstants.TableType] = PrepareTableTypeMatcher;
            functions[BQConstants.DropTableFunction] = PrepareDropTableFunctionMatcher;
            functions[BQConstants.ArrayLiteralExpr] = PrepareArrayLiteralExprMatcher;
            functions[BQConstants.BitStringLiteralExpr] = PrepareBitStringLiteralExprMatcher;
            functions[BQConstants.BytesLiteralExpr] = PrepareBytesLiteralExprMatcher;
            functions[BQConstants.CollateExpr] = PrepareCollateExprMatcher;
            functions[BQConstants.DatetimeLiteral] = PrepareDatetimeLiteralMatcher;
            functions[BQConstants.IntervalExpr] = PrepareIntervalExprMatcher;
            functions[BQConstants.LiteralDataTypeExpression] = PrepareLiteralDataTypeExpressionMatcher;
            functions[BQConstants.MultipleQuotesLiteralExpr] = PrepareMultipleQuotesLiteralExprMatcher;
            functions[BQConstants.NamedParameter] = PrepareNamedParameterMatcher;
            functions[BQConstants.RawBytesLiteralExpr] = PrepareRawBytesLiteralExprMatcher;
            functions[BQConstants.RawStringLiteralExpr] = PrepareRawStringLiteralExprMatcher;
            functions[BQConstants.ExceptReplaceNameExpr] = PrepareExceptReplaceNameExprMatcher;
            functions[BQConstants.ExceptReplaceOperator] = PrepareExceptReplaceOperatorMatcher;
            functions[BQConstants.Percent] = PreparePercentMatcher;
            functions[BQConstants.StructBody] = PrepareStructBodyMatcher;
            functions[BQConstants.HavingMaxMin] = PrepareHavingMaxMinMatcher;
            functions[BQConstants.WithOffset] = PrepareWithOffsetMatcher;
            functions[BQConstants.MergeInsertRowBody] = PrepareMergeInsertRowBodyMatcher;
            functions[BQConstants.LogicalXor] = PrepareLogicalXorMatcher;
            functions[BQConstants.PivotingFor] = PreparePivotingForMatcher;
            functions[BQConstants.PivotingIn] = PreparePivotingInMatcher;
            functions[BQConstants.PivotUnpivotClause] = PreparePivotUnpivotClauseMatcher;
            functions[BQConstants.PivotUnpivotTableReference] = PreparePivotUnpivotTableReferenceMatcher;
            functions[BQConstants.LikeQuantified] = PrepareLikeQuantifiedMatcher;
            functions[BQConstants.Predicate] = PreparePredicateMatcher;
            functions[BQConstants.CreateProcedureStart] = PrepareCreateProcedureStartMatcher;
            functions[BQConstants.RoutineBody] = PrepareRoutineBodyMatcher;
            functions[BQConstants.AsStructValue] = PrepareAsStructValueMatcher;
            functions[BQConstants.WithDifferentialPrivacyClause] = PrepareWithDifferentialPrivacyClauseMatcher;
            functions[BQConstants.AlterMaterializedViewStatement] = PrepareAlterMaterializedViewStatementMatcher;
            functions[BQConstants.AlterViewSetOption] = PrepareAlterViewSetOptionMatcher;
            functions[BQConstants.NameOption] = PrepareNameOptionMatcher;
        }

        /// <summary>
        /// Matches a BQAddOrDropReplica node by checking Keyword, ReplicaName and the optional
        /// Options, in that order, with the sub-matchers passed to the constructor.
        /// </summary>
        public class BQAddOrDropReplicaMatcher : BaseTypeMatcher
        {
            IMatcher KeywordPropMatcher;
            IMatcher ReplicaNamePropMatcher;
            /// <summary>
            /// Unlike the other two properties, Options is optional on the node.
            /// OptionMatcher.Specified records whether the pattern expects a value, and Matcher is
            /// only consulted when both sides have one.
            /// </summary>
            OptionMatcher OptionsPropMatcher;
            public BQAddOrDropReplicaMatcher(IMatcher KeywordPropMatcher, IMatcher ReplicaNamePropMatcher, OptionMatcher OptionsPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.ReplicaNamePropMatcher = ReplicaNamePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for any compound that is not a BQAddOrDropReplica.
            /// Otherwise it returns the combination of all three property results.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                IMatchResult matchResult;
                if (compound is BQAddOrDropReplica bQAddOrDropReplica)
                {
                    // The accumulator starts as a success so that each property result can be
                    // folded in with Combine.
                    result = new MatchResult(true);

                    // Keyword is matched as an atom, while ReplicaName and Options are matched as
                    // compounds.
                    matchResult = KeywordPropMatcher.MatchAtom(bQAddOrDropReplica.Keyword);
                    // On failure the sub-matcher's own result is returned, not MatchResult.Fail,
                    // so later properties are never tested.
                    if (!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);

                    matchResult = ReplicaNamePropMatcher.MatchCompound(bQAddOrDropReplica.ReplicaName);
                    if (!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);

                    // There are three cases. If the node has Options and the pattern specifies it,
                    // the inner matcher runs. If neither has it, the result is a plain success. If
                    // exactly one side has it, for example the node carries Options but the
                    // pattern left it unspecified, the match fails.
                    if (bQAddOrDropReplica.Options.HasValue && OptionsPropMatcher.Specified) matchResult = OptionsPropMatcher.Matcher.MatchCompound(bQAddOrDropReplica.Options.Value);
                    else if (!bQAddOrDropReplica.Options.HasValue && !OptionsPropMatcher.Specified) matchResult = new MatchResult(true);
                    else return MatchResult.Fail;
                    if (!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                }
                else result = MatchResult.Fail;
                // Reaching this line means either every property matched, giving the combined
                // result, or the type check failed.
                return result;
            }
            /// <summary>
            /// Lazily yields every way the node can match, nesting one loop per property. Each
            /// level receives the result produced by the level above, so results build up along
            /// each path and one result is yielded per complete combination.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is BQAddOrDropReplica bQAddOrDropReplica)
                {
                    foreach (var bs1 in KeywordPropMatcher.MultiMatchAtom(bQAddOrDropReplica.Keyword, bs, ctxt))
                    {
                        // Reassigning bs passes the result of this Keyword alternative into the
                        // ReplicaName matcher. Each outer iteration overwrites it again before it
                        // is used.
                        bs = bs1;

                        foreach (var bs2 in ReplicaNamePropMatcher.MultiMatchCompound(bQAddOrDropReplica.ReplicaName, bs, ctxt))
                        {
                            bs = bs2;

                            IEnumerable<IMatchResult> bs3;
                            // This uses the same three-way presence rule as Match. On a mismatch,
                            // yield break ends the whole enumeration. That gives the same outcome
                            // as skipping one branch, because the presence check does not depend
                            // on the loop variables and would fail on every path.
                            if (bQAddOrDropReplica.Options.HasValue && OptionsPropMatcher.Specified) bs3 = OptionsPropMatcher.Matcher.MultiMatchCompound(bQAddOrDropReplica.Options.Value, bs, ctxt);
                            else if (!bQAddOrDropReplica.Options.HasValue && !OptionsPropMatcher.Specified) bs3 = MatchResult.SingleElementSequence(bs);
                            else yield break;
                            // When Options is absent on both sides, SingleElementSequence yields
                            // the incoming result unchanged, so the path still produces exactly
                            // one result.
                            foreach (var bs3_ in bs3)
                            {
                                bs = bs3_;
                                yield return bs;
                            }
                        }
                    }
                }
                // A compound of any other type reaches here without yielding anything, so callers
                // see an empty sequence rather than a failure value.
                yield break;
            }
            /// <summary>
            /// Writes a textual pattern with the properties in the same order as Match, for example
            /// "(BQAddOrDropReplica _: ((@`_.Keyword` :k)&amp;(@`_.ReplicaName`
            /// :r)&amp;(@`_.Options` :o)))", where k, r and o are the texts each sub-matcher
            /// appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQAddOrDropReplica _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ReplicaName` :");
                ReplicaNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                // The OptionMatcher writes its own text here, whether or not it is Specified.
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class BQAlterSchemaMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// IfExists is the optional property here, handled through OptionMatcher.Specified in
            /// the same way as Options above.
            /// </summary>
            OptionMatcher IfExistsPropMatcher;
            IMatcher SchemaNamePropMatcher;
            IMatcher ActionPropMatcher;
            public BQAlterSchemaMatcher(OptionMatcher IfExistsPropMatcher, IMatcher SchemaNamePropMatcher, IMatcher ActionPropMatcher)
            {
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.SchemaNamePropMatcher = SchemaNamePropMatcher;
                this.ActionPropMatcher = ActionPropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for any other node type. All three properties are matched
            /// as compounds, and the first failing property's result is returned as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                IMatchResult matchResult;
                if (compound is BQAlterSchema bQAlterSchema)
                {
                    result = new MatchResult(true);

                    // The three cases are: both present, so the inner matcher runs; both absent,
                    // so it succeeds; exactly one present, so it fails. This check runs before
                    // SchemaName, so a presence mismatch fails without ever calling the other
                    // sub-matchers.
                    if (bQAlterSchema.IfExists.HasValue && IfExistsPropMatcher.Specified) matchResult = IfExistsPropMatcher.Matcher.MatchCompound(bQAlterSchema.IfExists.Value);
                    else if (!bQAlterSchema.IfExists.HasValue && !IfExistsPropMatcher.Specified) matchResult = new MatchResult(true);
                    else return MatchResult.Fail;
                    if (!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);

                    matchResult = SchemaNamePropMatcher.MatchCompound(bQAlterSchema.SchemaName);
                    if (!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);

                    // Action is matched last. Its result is combined only when IfExists and
                    // SchemaName have both already succeeded.
                    matchResult = ActionPropMatcher.MatchCompound(bQAlterSchema.Action);
                    if (!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                }
                else result = MatchResult.Fail;
                // The result is either the combination of all three property results or Fail from
                // the type check.
                return result;
            }
        }
    }
}
