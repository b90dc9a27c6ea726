/*
 * Builds a 115-slot lookup table of delegates that each turn a compound and a prepare context into
 * a matcher, using HvConstants codes as the indexes, and defines HvDropPartitionMatcher, one
 * matcher that such a table can produce. HvDropPartitionMatcher holds one sub-matcher per
 * HvDropPartition property. Its Match first checks the node type, then tests IfExists,
 * PartitionClauses, IgnoreProtection and Purge in that fixed order. It returns the first failing
 * result as is; if all four pass, it returns all the results combined into one. The three optional
 * properties pass only when the node's value is present exactly when the OptionMatcher is
 * Specified.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Hv.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Each processor instance gets its own factory. Field initializers run before the
        /// constructor body, so the factory already exists when the table below is filled.
        /// </summary>
        public ASTMatcherFactory Factory = new ASTMatcherFactory();

        /// <summary>
        /// base() runs first, so anything the base constructor stored in functions is replaced by
        /// the new array below.
        /// </summary>
        public MatcherProcessor() : base()
        {
            // The table has a fixed length of 115. Every HvConstants code used as an index must be
            // between 0 and 114, or the assignment throws IndexOutOfRangeException. Slots that no
            // line below assigns stay null.
            this.functions = new Func<ICompound, IPrepareContext, IMatcher>[115];
            // Each method group becomes a delegate bound to this instance, so the prepared
            // matchers can use instance state such as Factory. If two constants shared a value,
            // the later line would overwrite the earlier entry.
            this.functions[HvConstants.DropPartition] = PrepareDropPartitionMatcher;
            this.functions[HvConstants.IgnoreProtection] = PrepareIgnoreProtectionMatcher;
            this.functions[HvConstants.SetTableProperties] = PrepareSetTablePropertiesMatcher;
            this.functions[HvConstants.AnalyzeTable] = PrepareAnalyzeTableMatcher;
            this.functions[HvConstants.ComputeStatistics] = PrepareComputeStatisticsMatcher;
            this.functions[HvConstants.ForClause] = PrepareForClauseMatcher;
            this.functions[HvConstants.AsSelectTableContent] = PrepareAsSelectTableContentMatcher;
            this.functions[HvConstants.DisableOption] = PrepareDisableOptionMatcher;
            this.functions[HvConstants.EnableOption] = PrepareEnableOptionMatcher;
            this.functions[HvConstants.WithSerdeProperties] = PrepareWithSerdePropertiesMatcher;
            this.functions[HvConstants.CheckConstraintDefinition] = PrepareCheckConstraintDefinitionMatcher;
            this.functions[HvConstants.ReferentialConstraintDefinition] = PrepareReferentialConstraintDefinitionMatcher;
            this.functions[HvConstants.UniqueConstraintDefinition] = PrepareUniqueConstraintDefinitionMatcher;
            this.functions[HvConstants.Clustered] = PrepareClusteredMatcher;
            this.functions[HvConstants.ClusteredBy] = PrepareClusteredByMatcher;
            this.functions[HvConstants.InputFormat] = PrepareInputFormatMatcher;
            this.functions[HvConstants.Location] = PrepareLocationMatcher;
            this.functions[HvConstants.PartitionedBy] = PreparePartitionedByMatcher;
            this.functions[HvConstants.SkewedBy] = PrepareSkewedByMatcher;
            this.functions[HvConstants.SortedBy] = PrepareSortedByMatcher;
            this.functions[HvConstants.Stored] = PrepareStoredMatcher;
            this.functions[HvConstants.StoredAsFileType] = PrepareStoredAsFileTypeMatcher;
            this.functions[HvConstants.StoredByBody] = PrepareStoredByBodyMatcher;
            this.functions[HvConstants.TableComment] = PrepareTableCommentMatcher;
            this.functions[HvConstants.DelimitedCollection] = PrepareDelimitedCollectionMatcher;
            this.functions[HvConstants.DelimitedFields] = PrepareDelimitedFieldsMatcher;
            this.functions[HvConstants.DelimitedLines] = PrepareDelimitedLinesMatcher;
            this.functions[HvConstants.DelimitedMapKeys] = PrepareDelimitedMapKeysMatcher;
            this.functions[HvConstants.DelimitedNull] = PrepareDelimitedNullMatcher;
            this.functions[HvConstants.DelimitedOptionBody] = PrepareDelimitedOptionBodyMatcher;
            this.functions[HvConstants.Escaped] = PrepareEscapedMatcher;
            this.functions[HvConstants.RowFormat] = PrepareRowFormatMatcher;
            this.functions[HvConstants.RowFormatDelimited] = PrepareRowFormatDelimitedMatcher;
            this.functions[HvConstants.RowFormatSerde] = PrepareRowFormatSerdeMatcher;
            this.functions[HvConstants.AllocateCursor] = PrepareAllocateCursorMatcher;
            this.functions[HvConstants.AllocateCursorProcedure] = PrepareAllocateCursorProcedureMatcher;
            this.functions[HvConstants.AllocateCursorResult] = PrepareAllocateCursorResultMatcher;
            this.functions[HvConstants.CursorDeclare] = PrepareCursorDeclareMatcher;
            this.functions[HvConstants.Expression] = PrepareExpressionMatcher;
            this.functions[HvConstants.OpenStatement] = PrepareOpenStatementMatcher;
            this.functions[HvConstants.Query] = PrepareQueryMatcher;
            this.functions[HvConstants.DescribeDatabase] = PrepareDescribeDatabaseMatcher;
            this.functions[HvConstants.DescribeTable] = PrepareDescribeTableMatcher;
            this.functions[HvConstants.BitwiseExpr] = PrepareBitwiseExprMatcher;
            this.functions[HvConstants.CursorNameAttribute] = PrepareCursorNameAttributeMatcher;
            this.functions[HvConstants.DivExpr] = PrepareDivExprMatcher;
            this.functions[HvConstants.DoubleEqlExpr] = PrepareDoubleEqlExprMatcher;
            this.functions[HvConstants.EqualExpr] = PrepareEqualExprMatcher;
            this.functions[HvConstants.Regexp] = PrepareRegexpMatcher;
            this.functions[HvConstants.TypeAttributeAccess] = PrepareTypeAttributeAccessMatcher;
            this.functions[HvConstants.NotSymbolOperator] = PrepareNotSymbolOperatorMatcher;
            this.functions[HvConstants.AlterFunctionStart] = PrepareAlterFunctionStartMatcher;
            this.functions[HvConstants.ReplaceFunctionStart] = PrepareReplaceFunctionStartMatcher;
            this.functions[HvConstants.ComputeStats] = PrepareComputeStatsMatcher;
            this.functions[HvConstants.InvalidateMetadata] = PrepareInvalidateMetadataMatcher;
            this.functions[HvConstants.LoadData] = PrepareLoadDataMatcher;
            this.functions[HvConstants.Refresh] = PrepareRefreshMatcher;
            this.functions[HvConstants.AssignmentStat] = PrepareAssignmentStatMatcher;
            this.functions[HvConstants.ColumnDefinition] = PrepareColumnDefinitionMatcher;
            this.functions[HvConstants.Comment] = PrepareCommentMatcher;
            this.functions[HvConstants.DistributeBy] = PrepareDistributeByMatcher;
            this.functions[HvConstants.ExecuteBodyArgumentList] = PrepareExecuteBodyArgumentListMatcher;
            this.functions[HvConstants.InAndOutParameterMode] = PrepareInAndOutParameterModeMatcher;
            this.functions[HvConstants.LateralView] = PrepareLateralViewMatcher;
            this.functions[HvConstants.LeftSemiOrAntiJoin] = PrepareLeftSemiOrAntiJoinMatcher;
            this.functions[HvConstants.LocalVariableDeclare] = PrepareLocalVariableDeclareMatcher;
            this.functions[HvConstants.LocalVariableDeclareSingleLine] = PrepareLocalVariableDeclareSingleLineMatcher;
            this.functions[HvConstants.LocalVariableSet] = PrepareLocalVariableSetMatcher;
            this.functions[HvConstants.LocalVariableSetParen] = PrepareLocalVariableSetParenMatcher;
            this.functions[HvConstants.PartitionClause] = PreparePartitionClauseMatcher;
            this.functions[HvConstants.RecordReaderWriterClass] = PrepareRecordReaderWriterClassMatcher;
            this.functions[HvConstants.RoutineBodyExpr] = PrepareRoutineBodyExprMatcher;
            this.functions[HvConstants.RoutineBodyStartIs] = PrepareRoutineBodyStartIsMatcher;
            this.functions[HvConstants.RoutineBodyStat] = PrepareRoutineBodyStatMatcher;
            this.functions[HvConstants.SelectClusterBy] = PrepareSelectClusterByMatcher;
            this.functions[HvConstants.SetUnsetSerdeProperties] = PrepareSetUnsetSerdePropertiesMatcher;
            this.functions[HvConstants.SetUnsetLocation] = PrepareSetUnsetLocationMatcher;
            this.functions[HvConstants.SetStatement] = PrepareSetStatementMatcher;
            this.functions[HvConstants.ShowPartitions] = PrepareShowPartitionsMatcher;
            this.functions[HvConstants.SortBy] = PrepareSortByMatcher;
            this.functions[HvConstants.Stat] = PrepareStatMatcher;
            this.functions[HvConstants.TableProperties] = PrepareTablePropertiesMatcher;
            this.functions[HvConstants.UseDatabase] = PrepareUseDatabaseMatcher;
            this.functions[HvConstants.InsertFromClause] = PrepareInsertFromClauseMatcher;
            this.functions[HvConstants.InsertIntoBody] = PrepareInsertIntoBodyMatcher;
            this.functions[HvConstants.JvmBooleanFlag] = PrepareJvmBooleanFlagMatcher;
            this.functions[HvConstants.JvmCustomFlag] = PrepareJvmCustomFlagMatcher;
            this.functions[HvConstants.JvmFlagListExpr] = PrepareJvmFlagListExprMatcher;
            this.functions[HvConstants.AlterProcedureStart] = PrepareAlterProcedureStartMatcher;
            this.functions[HvConstants.CreateProcedureStart] = PrepareCreateProcedureStartMatcher;
            this.functions[HvConstants.ReplaceProcedureStart] = PrepareReplaceProcedureStartMatcher;
            this.functions[HvConstants.ArrayType] = PrepareArrayTypeMatcher;
            this.functions[HvConstants.DataTypeArray] = PrepareDataTypeArrayMatcher;
            this.functions[HvConstants.MapType] = PrepareMapTypeMatcher;
            this.functions[HvConstants.UniontypeType] = PrepareUniontypeTypeMatcher;
            this.functions[HvConstants.ColumnName] = PrepareColumnNameMatcher;
            this.functions[HvConstants.GlobalStartOption] = PrepareGlobalStartOptionMatcher;
            this.functions[HvConstants.ViewComment] = PrepareViewCommentMatcher;
            this.functions[HvConstants.ViewTableProperties] = PrepareViewTablePropertiesMatcher;
        }

        public partial class HvDropPartitionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Pairs a Specified flag with the Matcher used on the node's nullable IfExists value.
            /// The flag must agree with whether that value is present.
            /// </summary>
            private OptionMatcher IfExistsPropMatcher;
            /// <summary>
            /// Sequence matcher for the node's list of partition clauses. Match starts it at index
            /// 0, so it sees the whole list.
            /// </summary>
            private ISeqMatcher<HvPartitionClause> PartitionClausesPropMatcher;
            /// <summary>
            /// Same presence rule as IfExistsPropMatcher, applied to the nullable IgnoreProtection
            /// value.
            /// </summary>
            private OptionMatcher IgnoreProtectionPropMatcher;
            /// <summary>
            /// Same presence rule, applied to the nullable Purge value, which is matched as an atom
            /// rather than as a compound.
            /// </summary>
            private OptionMatcher PurgePropMatcher;

            /// <summary>
            /// Stores the four matchers as given. Match dereferences every one of them, so none may
            /// be null.
            /// </summary>
            public HvDropPartitionMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<HvPartitionClause> PartitionClausesPropMatcher, OptionMatcher IgnoreProtectionPropMatcher, OptionMatcher PurgePropMatcher)
            {
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.PartitionClausesPropMatcher = PartitionClausesPropMatcher;
                this.IgnoreProtectionPropMatcher = IgnoreProtectionPropMatcher;
                this.PurgePropMatcher = PurgePropMatcher;
            }
            /// <summary>
            /// Any other compound type, and also null, fails at once, because the is test returns
            /// false for both.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is HvDropPartition)
                {
                    HvDropPartition hvDropPartition = (HvDropPartition)compound;
                    // Starts as a success, and each passing property result is folded into it with
                    // Combine.
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propMatchResult;
                    // Three-way presence rule. If both the value and the matcher are present, the
                    // sub-matcher decides. If both are absent, the check passes. If only one is
                    // present, it fails. For example, a node whose IfExists has no value, matched
                    // against an OptionMatcher with Specified true, takes the else branch and
                    // yields MatchResult.Fail.
                    if (hvDropPartition.IfExists.HasValue && IfExistsPropMatcher.Specified)
                    {
                        // Only this branch reads IfExists.Value, which is safe here because
                        // HasValue was checked first.
                        propMatchResult = IfExistsPropMatcher.Matcher.MatchCompound(hvDropPartition.IfExists.Value);
                    }
                    else if (!hvDropPartition.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                    {
                        // Absent on both sides counts as agreement, so an unspecified option
                        // matches a node that lacks it.
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    // Returns the failing result itself rather than a fresh Fail, so whatever the
                    // sub-matcher put in it reaches the caller. The properties after this one are
                    // then not examined.
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    else
                    {
                        // Combine returns a result that is reassigned to result, so keeping the
                        // return value is what accumulates the earlier matches.
                        result = result.Combine(propMatchResult);
                    }
                    // No presence check here. The sequence matcher alone decides how an empty or
                    // non-matching list of clauses turns out.
                    propMatchResult = PartitionClausesPropMatcher.Match(0, hvDropPartition.PartitionClauses);
                    if (!propMatchResult.Success)
                    {
                        // Failing on the clauses stops the match before IgnoreProtection and Purge
                        // are examined.
                        return propMatchResult;
                    }
                    else
                    {
                        result = result.Combine(propMatchResult);
                    }
                    // Same three-way rule as for IfExists: the sub-matcher is consulted only when
                    // both the value and the matcher are present.
                    if (hvDropPartition.IgnoreProtection.HasValue && IgnoreProtectionPropMatcher.Specified)
                    {
                        // IgnoreProtection.Value is handed to MatchCompound, as with IfExists.
                        propMatchResult = IgnoreProtectionPropMatcher.Matcher.MatchCompound(hvDropPartition.IgnoreProtection.Value);
                    }
                    else if (!hvDropPartition.IgnoreProtection.HasValue && !IgnoreProtectionPropMatcher.Specified)
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        // A mismatch in presence, either a value with no specified matcher or a
                        // specified matcher with no value, fails this property.
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    else
                    {
                        result = result.Combine(propMatchResult);
                    }
                    // Last property checked, so it runs only if all three earlier checks
                    // succeeded.
                    if (hvDropPartition.Purge.HasValue && PurgePropMatcher.Specified)
                    {
                        // MatchAtom is used here instead of MatchCompound, because Purge's value
                        // is matched as an atom while the other two options are matched as
                        // compounds.
                        propMatchResult = PurgePropMatcher.Matcher.MatchAtom(hvDropPartition.Purge.Value);
                    }
                    else if (!hvDropPartition.Purge.HasValue && !PurgePropMatcher.Specified)
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        // Presence mismatch on Purge fails the whole match, even though every
                        // earlier property passed.
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    else
                    {
                        result = result.Combine(propMatchResult);
                    }
                    // Reached only when all four properties passed. It holds the initial success
                    // combined with the four property results, in property order.
                    return result;
                }
                else
                {
                    // The node type is the first gate: no property matcher runs for a compound
                    // that is not an HvDropPartition.
                    return MatchResult.Fail;
                }
            }
        }
    }
}
