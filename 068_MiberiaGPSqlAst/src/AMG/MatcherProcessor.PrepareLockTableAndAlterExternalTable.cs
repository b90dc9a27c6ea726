/*
 * Builds matcher objects for SQL syntax-tree nodes, which later test other compounds against a
 * prepared pattern. The constructor fills the shared functions table, which maps each GPConstants
 * node-kind index to the Prepare method for that kind. A prepare method reads the node's
 * properties, builds sub-matchers for them and passes those to Factory.
 * GPAlterExternalTableMatcher checks the table name first and then the action list, and stops at
 * the first part that does not match.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.GP.Sql.Ast.AMG
{

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Created once per processor instance. PrepareLockTableMatcher builds its final matcher
        /// through this factory, so replacing the field changes which matcher objects are produced.
        /// </summary>
        public ASTMatcherFactory Factory = new ASTMatcherFactory();

        /// <summary>
        /// Builds the matcher for a lock-table node from its six parts, in the parameter order of
        /// CreateGPLockTableMatcher. Each optional part that has no value is passed to
        /// PrepareOptionTypeMatcher as null rather than skipped, so the argument positions stay
        /// fixed. Atom-valued parts use PrepareAtomValueMatcher with the flag false; LockMode and
        /// Coordinator hold compounds, so they use PrepareTypeMatcher with the flag true.
        /// </summary>
        public virtual IMatcher PrepareLockTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // A direct cast throws InvalidCastException for any other node type. The method is
            // reached through the LockTable slot of the functions table, where only lock-table
            // nodes are routed.
            GPLockTable x = (GPLockTable)xP;
            // TableName is the only part that is not wrapped as an option. It is prepared as a
            // sequence of compounds, so the matcher compares the whole name sequence.
            return Factory.CreateGPLockTableMatcher(
                PrepareOptionTypeMatcher(false,
                    x.Table.HasValue ? PrepareAtomValueMatcher(x.Table.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false,
                    x.Only.HasValue ? PrepareAtomValueMatcher(x.Only.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(x.TableName, ctxt),
                PrepareOptionTypeMatcher(true,
                    x.LockMode.HasValue ? PrepareTypeMatcher(x.LockMode.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false,
                    x.Nowait.HasValue ? PrepareAtomValueMatcher(x.Nowait.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true,
                    x.Coordinator.HasValue ? PrepareTypeMatcher(x.Coordinator.Value, ctxt) : null)
                );
        }

        public partial class GPAlterExternalTableMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds the sub-matcher for the table name. The constructor assigns it, and Match
            /// reads it first.
            /// </summary>
            private IMatcher TableNamePropMatcher;
            /// <summary>
            /// Holds the matcher for the list of alter-table actions. It is applied from position 0
            /// of the node's action list.
            /// </summary>
            private ISeqMatcher<SqlAlterTableAction> AlterTableActionPropMatcher;

            public GPAlterExternalTableMatcher(IMatcher TableNamePropMatcher, ISeqMatcher<SqlAlterTableAction> AlterTableActionPropMatcher) : base()
            {
				this.TableNamePropMatcher = TableNamePropMatcher;
				this.AlterTableActionPropMatcher = AlterTableActionPropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for any compound that is not a GPAlterExternalTable.
            /// Otherwise it matches the table name and then the actions. If either fails, that
            /// failing result is returned as it is, without the results gathered so far, so a
            /// caller sees only the part that broke.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is GPAlterExternalTable) {
                    GPAlterExternalTable cmp = (GPAlterExternalTable)compound;
                    // Starts from a successful result so that the first Combine has a neutral
                    // value to merge into.
                    IMatchResult total = new MatchResult(true);
                    IMatchResult match = TableNamePropMatcher.MatchCompound(cmp.TableName);
                    if(!match.Success)return match;
                    total = total.Combine(match);
                    // Position 0 makes the sequence matcher start at the first action, not
                    // part-way through the list.
                    match = AlterTableActionPropMatcher.Match(0,cmp.AlterTableAction);
                    if(!match.Success)return match;
                    // After both parts succeed, total holds the merged results of the name match
                    // and the action match.
                    total = total.Combine(match);

                    return total;
                }else{
                    return MatchResult.Fail;
                }
            }
        }

        /// <summary>
        /// Allocates 106 slots, so every GPConstants index used below must be below 106, or
        /// construction throws IndexOutOfRangeException. The constructor assigns 91 slots, and any
        /// index not listed keeps a null delegate.
        /// </summary>
        public MatcherProcessor(): base()
        {
            functions = new Func<ICompound, IPrepareContext, IMatcher>[106]; 

    		// Each method group becomes a delegate bound to this instance. For a virtual method
    		// such as PrepareLockTableMatcher, the delegate calls the derived class's override, so
    		// subclasses change behaviour by overriding, not by editing this table. Adding a node
    		// kind means adding both its constant and a line here.
    		functions[GPConstants.AlterExternalTable] = PrepareAlterExternalTableMatcher;
		functions[GPConstants.AlterPartition] = PrepareAlterPartitionMatcher;
		functions[GPConstants.AlterPartitionChoiceValue] = PrepareAlterPartitionChoiceValueMatcher;
		functions[GPConstants.AlterProtocol] = PrepareAlterProtocolMatcher;
		functions[GPConstants.AlterTableAlterPartition] = PrepareAlterTableAlterPartitionMatcher;
		functions[GPConstants.AlterTableSetEncoding] = PrepareAlterTableSetEncodingMatcher;
		functions[GPConstants.AlterTableSetWith] = PrepareAlterTableSetWithMatcher;
		functions[GPConstants.AddPartition] = PrepareAddPartitionMatcher;
		functions[GPConstants.AlterDefaultPartition] = PrepareAlterDefaultPartitionMatcher;
		functions[GPConstants.DropPartition] = PrepareDropPartitionMatcher;
		functions[GPConstants.ExchangePartition] = PrepareExchangePartitionMatcher;
		functions[GPConstants.RenamePartition] = PrepareRenamePartitionMatcher;
		functions[GPConstants.SetSubpartition] = PrepareSetSubpartitionMatcher;
		functions[GPConstants.SplitDefaultPartition] = PrepareSplitDefaultPartitionMatcher;
		functions[GPConstants.SplitPartition] = PrepareSplitPartitionMatcher;
		functions[GPConstants.TruncatePartition] = PrepareTruncatePartitionMatcher;
		functions[GPConstants.AnalyzeRootPartitionOption] = PrepareAnalyzeRootPartitionOptionMatcher;
		functions[GPConstants.CommentOnResource] = PrepareCommentOnResourceMatcher;
		functions[GPConstants.CopyWithIgnoreExternal] = PrepareCopyWithIgnoreExternalMatcher;
		functions[GPConstants.CopyWithOids] = PrepareCopyWithOidsMatcher;
		functions[GPConstants.CopyNewLineOption] = PrepareCopyNewLineOptionMatcher;
		functions[GPConstants.CopyOnSegmentOption] = PrepareCopyOnSegmentOptionMatcher;
		functions[GPConstants.DescribeFunction] = PrepareDescribeFunctionMatcher;
		functions[GPConstants.ExecuteOnAllSegments] = PrepareExecuteOnAllSegmentsMatcher;
		functions[GPConstants.ExecuteOnOptions] = PrepareExecuteOnOptionsMatcher;
		functions[GPConstants.WithDescribeFunctionClause] = PrepareWithDescribeFunctionClauseMatcher;
		functions[GPConstants.ExecuteLocationAll] = PrepareExecuteLocationAllMatcher;
		functions[GPConstants.ExecuteLocationHost] = PrepareExecuteLocationHostMatcher;
		functions[GPConstants.ExecuteLocationMaster] = PrepareExecuteLocationMasterMatcher;
		functions[GPConstants.ExecuteLocationNumberSegments] = PrepareExecuteLocationNumberSegmentsMatcher;
		functions[GPConstants.ExecuteLocationSegment] = PrepareExecuteLocationSegmentMatcher;
		functions[GPConstants.ExternalTableOnOption] = PrepareExternalTableOnOptionMatcher;
		functions[GPConstants.FormatAsterisk] = PrepareFormatAsteriskMatcher;
		functions[GPConstants.FormatFill] = PrepareFormatFillMatcher;
		functions[GPConstants.FormatForceNotNull] = PrepareFormatForceNotNullMatcher;
		functions[GPConstants.FormatForceQuote] = PrepareFormatForceQuoteMatcher;
		functions[GPConstants.FormatFormatter] = PrepareFormatFormatterMatcher;
		functions[GPConstants.FormatHeader] = PrepareFormatHeaderMatcher;
		functions[GPConstants.FormatNames] = PrepareFormatNamesMatcher;
		functions[GPConstants.FormatOptionsList] = PrepareFormatOptionsListMatcher;
		functions[GPConstants.FormatOptionsWithLiteral] = PrepareFormatOptionsWithLiteralMatcher;
		// The external-table entries in this block each route one clause node kind to its own
		// prepare method. The clauses include start, encoding, execute, format, options, location
		// and segment reject.
		functions[GPConstants.CreateExternalTableStart] = PrepareCreateExternalTableStartMatcher;
		functions[GPConstants.ExternalTableEncoding] = PrepareExternalTableEncodingMatcher;
		functions[GPConstants.ExternalTableExecute] = PrepareExternalTableExecuteMatcher;
		functions[GPConstants.ExternalTableFormat] = PrepareExternalTableFormatMatcher;
		functions[GPConstants.ExternalTableFormatOptionList] = PrepareExternalTableFormatOptionListMatcher;
		functions[GPConstants.ExternalTableKeyValueOption] = PrepareExternalTableKeyValueOptionMatcher;
		functions[GPConstants.ExternalTableLocation] = PrepareExternalTableLocationMatcher;
		functions[GPConstants.ExternalTableSegmentReject] = PrepareExternalTableSegmentRejectMatcher;
		functions[GPConstants.LiteralExprList] = PrepareLiteralExprListMatcher;
		functions[GPConstants.LogErrorsClause] = PrepareLogErrorsClauseMatcher;
		functions[GPConstants.AtValue] = PrepareAtValueMatcher;
		functions[GPConstants.ColumnReferenceColumnName] = PrepareColumnReferenceColumnNameMatcher;
		functions[GPConstants.ColumnReferenceDefault] = PrepareColumnReferenceDefaultMatcher;
		functions[GPConstants.Encoding] = PrepareEncodingMatcher;
		functions[GPConstants.IntoPartition] = PrepareIntoPartitionMatcher;
		functions[GPConstants.AfterPartitionColumnBody] = PrepareAfterPartitionColumnBodyMatcher;
		functions[GPConstants.AfterPartitionElementColumn] = PrepareAfterPartitionElementColumnMatcher;
		functions[GPConstants.AfterPartitionElementTableSpace] = PrepareAfterPartitionElementTableSpaceMatcher;
		functions[GPConstants.AfterPartitionElementWith] = PrepareAfterPartitionElementWithMatcher;
		functions[GPConstants.ChainedPartitionSpec] = PrepareChainedPartitionSpecMatcher;
		functions[GPConstants.DefaultPartitionElement] = PrepareDefaultPartitionElementMatcher;
		functions[GPConstants.EndPartitionElement] = PrepareEndPartitionElementMatcher;
		functions[GPConstants.EveryPartitionElement] = PrepareEveryPartitionElementMatcher;
		functions[GPConstants.ParenthesizedPartitionSpec] = PrepareParenthesizedPartitionSpecMatcher;
		// Partition-related node kinds run from here to ValuesPartitionElement. Each has its own
		// slot, so a partition spec is matched clause by clause through separate matchers.
		functions[GPConstants.PartitionBy] = PreparePartitionByMatcher;
		functions[GPConstants.PartitionElement] = PreparePartitionElementMatcher;
		functions[GPConstants.PartitionElementWithSubpartitionSpec] = PreparePartitionElementWithSubpartitionSpecMatcher;
		functions[GPConstants.PartitionName] = PreparePartitionNameMatcher;
		functions[GPConstants.PartitionOrSubpartitionSpec] = PreparePartitionOrSubpartitionSpecMatcher;
		functions[GPConstants.StartOrEndPartitionElement] = PrepareStartOrEndPartitionElementMatcher;
		functions[GPConstants.StartPartitionElement] = PrepareStartPartitionElementMatcher;
		functions[GPConstants.SubpartitionBy] = PrepareSubpartitionByMatcher;
		functions[GPConstants.SubpartitionElement] = PrepareSubpartitionElementMatcher;
		functions[GPConstants.SubpartitionElementBody] = PrepareSubpartitionElementBodyMatcher;
		functions[GPConstants.SubpartitionElements] = PrepareSubpartitionElementsMatcher;
		functions[GPConstants.SubpartitionTemplate] = PrepareSubpartitionTemplateMatcher;
		functions[GPConstants.ValuesPartitionElement] = PrepareValuesPartitionElementMatcher;
		functions[GPConstants.CursorProperties] = PrepareCursorPropertiesMatcher;
		functions[GPConstants.ParallelRetrieve] = PrepareParallelRetrieveMatcher;
		functions[GPConstants.Distributed] = PrepareDistributedMatcher;
		functions[GPConstants.DistributedBy] = PrepareDistributedByMatcher;
		functions[GPConstants.DistributedByBody] = PrepareDistributedByBodyMatcher;
		functions[GPConstants.DistributedRandomlyOrReplicated] = PrepareDistributedRandomlyOrReplicatedMatcher;
		functions[GPConstants.DropExternalTableStatement] = PrepareDropExternalTableStatementMatcher;
		functions[GPConstants.ForExpr] = PrepareForExprMatcher;
		functions[GPConstants.Stat] = PrepareStatMatcher;
		functions[GPConstants.WithWithoutValidation] = PrepareWithWithoutValidationMatcher;
		functions[GPConstants.ProtocolPrivilege] = PrepareProtocolPrivilegeMatcher;
		functions[GPConstants.CoordinatorOption] = PrepareCoordinatorOptionMatcher;
		// Routes lock-table nodes to PrepareLockTableMatcher above. This slot is the one that
		// makes its direct cast hold.
		functions[GPConstants.LockTable] = PrepareLockTableMatcher;

        }
    }
}
