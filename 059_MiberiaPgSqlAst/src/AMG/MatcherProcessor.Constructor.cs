/*
 * Builds the lookup table that links each grammar node kind, given as an integer constant from
 * PgConstants, to the method that prepares a matcher for that kind. The constructor allocates an
 * array of 426 Func<ICompound, IPrepareContext, IMatcher> delegates and then stores one delegate
 * per listed kind. Later code can then find a preparation routine by indexing with a node's
 * constant instead of testing its type. The Factory field is created by its initializer before the
 * constructor body runs, so each processor instance has its own factory. The table is filled only
 * once the body finishes.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Pg.Sql.Ast.AMG
{

	/// <summary>
	/// Represents the matcher generator for the input language abstract grammar.
	/// </summary>
	/// <remarks> 
	/// This class intent is to hide the implementation details related to the matcher generation
	/// Part of this details are instantiate the function descriptors function array that enables
	/// the delegation mechanism. 
	/// </remarks> 
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{

		/// <summary>
		/// <para>
		/// AST'S specific matcher factory
		/// </para>
		/// </summary>
		public ASTMatcherFactory Factory = new ASTMatcherFactory();

		/// <summary>
		/// <para>
		/// Default constructor for MatcherProcessor
		/// </para>
		/// </summary>
		public MatcherProcessor()
		{
			// Allocate memory to a descriptor for each delegate method
            functions = new Func<ICompound, IPrepareContext, IMatcher>[426];

			//
			// AST COMPOUND FUNCTIONS
			//
			functions[PgConstants.AlterAggregate] = PrepareAlterAggregateMatcher;
			// Each slot is chosen by the value of the constant, not by where its line sits, so the
			// entries can appear in any order. Order matters only if two constants share a value.
			// In that case the later assignment silently overwrites the earlier one, and the first
			// method is never reached through the table.
			functions[PgConstants.AlterMaterializedView] = PrepareAlterMaterializedViewMatcher;
			// Every constant used as an index must lie between 0 and 425, the bounds of the
			// 426-element array. A constant equal to 426 or above would throw
			// IndexOutOfRangeException here, during construction of every processor, rather than
			// later when a node is matched.
			functions[PgConstants.AlterViewTablespaceStatement] = PrepareAlterViewTablespaceStatementMatcher;
			// The entries follow one naming pattern: Prepare, then the constant's name, then
			// Matcher. Keeping that pattern makes a misrouted pairing stand out when a constant is
			// added or renamed.
			functions[PgConstants.AlterRoutineStatement] = PrepareAlterRoutineStatementMatcher;
			functions[PgConstants.AlterSchemaStatement] = PrepareAlterSchemaStatementMatcher;
			// The run of entries named after table alterations starts here. Each clause kind gets
			// its own slot, so a new clause constant needs its own line in this list. Without one,
			// its slot stays null.
			functions[PgConstants.AddColumnTableConstraint] = PrepareAddColumnTableConstraintMatcher;
			functions[PgConstants.AddTableConstraintUsingIndex] = PrepareAddTableConstraintUsingIndexMatcher;
			functions[PgConstants.AddTableElement] = PrepareAddTableElementMatcher;
			functions[PgConstants.AlterColumnAddGenerated] = PrepareAlterColumnAddGeneratedMatcher;
			functions[PgConstants.AlterColumnDataTypeClause] = PrepareAlterColumnDataTypeClauseMatcher;
			functions[PgConstants.AlterColumnSetCompression] = PrepareAlterColumnSetCompressionMatcher;
			functions[PgConstants.AlterColumnSetResetAttribute] = PrepareAlterColumnSetResetAttributeMatcher;
			functions[PgConstants.AlterColumnSetStatistics] = PrepareAlterColumnSetStatisticsMatcher;
			functions[PgConstants.AlterColumnSetStorage] = PrepareAlterColumnSetStorageMatcher;
			functions[PgConstants.AlterTableAccessMethod] = PrepareAlterTableAccessMethodMatcher;
			functions[PgConstants.AlterTableActionElement] = PrepareAlterTableActionElementMatcher;
			functions[PgConstants.AlterTableAttachPartition] = PrepareAlterTableAttachPartitionMatcher;
			functions[PgConstants.AlterTableClusterOnIndex] = PrepareAlterTableClusterOnIndexMatcher;
			functions[PgConstants.AlterTableDetachPartition] = PrepareAlterTableDetachPartitionMatcher;
			functions[PgConstants.AlterTableEnableDisableRowLevel] = PrepareAlterTableEnableDisableRowLevelMatcher;
			functions[PgConstants.AlterTableEnableDisableRule] = PrepareAlterTableEnableDisableRuleMatcher;
			functions[PgConstants.AlterTableEnableDisableTrigger] = PrepareAlterTableEnableDisableTriggerMatcher;
			functions[PgConstants.AlterTableEnableDisableTriggerValue] = PrepareAlterTableEnableDisableTriggerValueMatcher;
			functions[PgConstants.AlterTableForceRowLevel] = PrepareAlterTableForceRowLevelMatcher;
			functions[PgConstants.AlterTableInheritTable] = PrepareAlterTableInheritTableMatcher;
			functions[PgConstants.AlterTableNotOf] = PrepareAlterTableNotOfMatcher;
			functions[PgConstants.AlterTableOfTypeName] = PrepareAlterTableOfTypeNameMatcher;
			functions[PgConstants.AlterTableOwnerTo] = PrepareAlterTableOwnerToMatcher;
			functions[PgConstants.AlterTableReplicaIdentity] = PrepareAlterTableReplicaIdentityMatcher;
			functions[PgConstants.AlterTableSetLogged] = PrepareAlterTableSetLoggedMatcher;
			functions[PgConstants.AlterTableSetResetStorageParameter] = PrepareAlterTableSetResetStorageParameterMatcher;
			functions[PgConstants.AlterTableSetSchema] = PrepareAlterTableSetSchemaMatcher;
			functions[PgConstants.AlterTableSetTablespace] = PrepareAlterTableSetTablespaceMatcher;
			functions[PgConstants.AlterTableSetWithout] = PrepareAlterTableSetWithoutMatcher;
			// AlterTableStatement and AlterTableTablespaceStatement are separate keys bound to
			// separate methods. A node tagged with one constant never reaches the other's matcher
			// through this table.
			functions[PgConstants.AlterTableStatement] = PrepareAlterTableStatementMatcher;
			functions[PgConstants.AlterTableTablespaceStatement] = PrepareAlterTableTablespaceStatementMatcher;
			functions[PgConstants.AlterTableValidateConstraint] = PrepareAlterTableValidateConstraintMatcher;
			functions[PgConstants.DependsOnExtension] = PrepareDependsOnExtensionMatcher;
			functions[PgConstants.DropGenerationExpressionClause] = PrepareDropGenerationExpressionClauseMatcher;
			functions[PgConstants.DropIdentityPropertyClause] = PrepareDropIdentityPropertyClauseMatcher;
			functions[PgConstants.DropTableConstraintDefinition] = PrepareDropTableConstraintDefinitionMatcher;
			functions[PgConstants.EnableDisableReplicaAlways] = PrepareEnableDisableReplicaAlwaysMatcher;
			// OwnerTo, OwnerToOption, AlterTableOwnerTo and AlterViewOwnerTo are four distinct
			// keys with four distinct methods. Swapping two of them still compiles, because every
			// method has the same delegate shape, but it sends those nodes to the wrong
			// preparation routine.
			functions[PgConstants.OwnerTo] = PrepareOwnerToMatcher;
			functions[PgConstants.OwnerToOption] = PrepareOwnerToOptionMatcher;
			// RenameToOption is a different key from AlterViewRename and RenameAttributeTo further
			// down. Each rename form is routed on its own.
			functions[PgConstants.RenameToOption] = PrepareRenameToOptionMatcher;
			functions[PgConstants.ResetOption] = PrepareResetOptionMatcher;
			// SetSchema and SetSchemaOption are kept apart from AlterTableSetSchema and
			// AlterViewSetSchema. A maintainer merging these kinds must merge the constants as
			// well, or some slots would keep pointing at the old methods.
			functions[PgConstants.SetSchema] = PrepareSetSchemaMatcher;
			functions[PgConstants.SetSchemaOption] = PrepareSetSchemaOptionMatcher;
			// Each right-hand side is a method group converted to the delegate type. So every
			// listed method must take an ICompound and an IPrepareContext and return an IMatcher.
			// A signature change on any of them breaks this constructor at compile time rather
			// than at run time.
			functions[PgConstants.AddValue] = PrepareAddValueMatcher;
			functions[PgConstants.AfterOrBeforeStatement] = PrepareAfterOrBeforeStatementMatcher;
			functions[PgConstants.AlterAttributeElement] = PrepareAlterAttributeElementMatcher;
			functions[PgConstants.RenameAttributeTo] = PrepareRenameAttributeToMatcher;
			functions[PgConstants.RenameValue] = PrepareRenameValueMatcher;
			// The view-alteration entries run from here to AlterViewSetSchema.
			// AlterViewAlterColumn, AlterViewAlterColumnDrop and AlterViewAlterColumnSet are three
			// slots, so each sub-form is prepared by its own method.
			functions[PgConstants.AlterViewAlterColumn] = PrepareAlterViewAlterColumnMatcher;
			functions[PgConstants.AlterViewAlterColumnDrop] = PrepareAlterViewAlterColumnDropMatcher;
			functions[PgConstants.AlterViewAlterColumnSet] = PrepareAlterViewAlterColumnSetMatcher;
			functions[PgConstants.AlterViewOwnerTo] = PrepareAlterViewOwnerToMatcher;
			functions[PgConstants.AlterViewRename] = PrepareAlterViewRenameMatcher;
			functions[PgConstants.AlterViewSetResetExpression] = PrepareAlterViewSetResetExpressionMatcher;
			functions[PgConstants.AlterViewSetSchema] = PrepareAlterViewSetSchemaMatcher;
			// Five analyze-related kinds are registered in this run. AnalyzeSkipLocked is a
			// separate key from the plain SkipLocked entry further down.
			functions[PgConstants.AnalyzeSkipLocked] = PrepareAnalyzeSkipLockedMatcher;
			functions[PgConstants.AnalyzeSpecification] = PrepareAnalyzeSpecificationMatcher;
			functions[PgConstants.AnalyzeStatement] = PrepareAnalyzeStatementMatcher;
			functions[PgConstants.AnalyzeTableColumn] = PrepareAnalyzeTableColumnMatcher;
			functions[PgConstants.AnalyzeVerbose] = PrepareAnalyzeVerboseMatcher;
			// The three AggregateSignature kinds are separate from AggregateOrderBy and
			// AggregateArgument below. AggregateSignatureOrderBy and AggregateOrderBy therefore
			// never share a preparation method here.
			functions[PgConstants.AggregateSignatureAll] = PrepareAggregateSignatureAllMatcher;
			functions[PgConstants.AggregateSignatureArgType] = PrepareAggregateSignatureArgTypeMatcher;
			functions[PgConstants.AggregateSignatureOrderBy] = PrepareAggregateSignatureOrderByMatcher;
			// Fifteen comment-related kinds follow, from CommentOnAccess to CommentOnTransform.
			// CommentOnObject and CommentOnObjectOn are distinct keys, as are CommentOnOperator,
			// CommentOnOperatorFunction and CommentOnOperatorUsing.
			functions[PgConstants.CommentOnAccess] = PrepareCommentOnAccessMatcher;
			functions[PgConstants.CommentOnAggregate] = PrepareCommentOnAggregateMatcher;
			functions[PgConstants.CommentOnCast] = PrepareCommentOnCastMatcher;
			functions[PgConstants.CommentOnConstraint] = PrepareCommentOnConstraintMatcher;
			functions[PgConstants.CommentOnEvent] = PrepareCommentOnEventMatcher;
			functions[PgConstants.CommentOnForeign] = PrepareCommentOnForeignMatcher;
			functions[PgConstants.CommentOnLanguage] = PrepareCommentOnLanguageMatcher;
			functions[PgConstants.CommentOnLargeObject] = PrepareCommentOnLargeObjectMatcher;
			functions[PgConstants.CommentOnObject] = PrepareCommentOnObjectMatcher;
			functions[PgConstants.CommentOnObjectOn] = PrepareCommentOnObjectOnMatcher;
			functions[PgConstants.CommentOnOperator] = PrepareCommentOnOperatorMatcher;
			functions[PgConstants.CommentOnOperatorFunction] = PrepareCommentOnOperatorFunctionMatcher;
			functions[PgConstants.CommentOnOperatorUsing] = PrepareCommentOnOperatorUsingMatcher;
			functions[PgConstants.CommentOnText] = PrepareCommentOnTextMatcher;
			functions[PgConstants.CommentOnTransform] = PrepareCommentOnTransformMatcher;
			// CopyCsvForceNotNull and CopyCsvForceQuote are registered apart from
			// CopyWithForceNotNull and CopyWithForceQuote a few lines down. Each of the four has
			// its own slot and method.
			functions[PgConstants.CopyCsvForceNotNull] = PrepareCopyCsvForceNotNullMatcher;
			functions[PgConstants.CopyCsvForceQuote] = PrepareCopyCsvForceQuoteMatcher;
			functions[PgConstants.CopyFromProgram] = PrepareCopyFromProgramMatcher;
			functions[PgConstants.CopyFromStdin] = PrepareCopyFromStdinMatcher;
			// CopyFromStdin and CopyFromStdout are two keys even though their names share the
			// CopyFrom prefix. Each is prepared by the method carrying its own name.
			functions[PgConstants.CopyFromStdout] = PrepareCopyFromStdoutMatcher;
			functions[PgConstants.CopyWithDelimiter] = PrepareCopyWithDelimiterMatcher;
			functions[PgConstants.CopyWithEncoding] = PrepareCopyWithEncodingMatcher;
			functions[PgConstants.CopyWithEscape] = PrepareCopyWithEscapeMatcher;
			functions[PgConstants.CopyWithForceNotNull] = PrepareCopyWithForceNotNullMatcher;
			functions[PgConstants.CopyWithForceNull] = PrepareCopyWithForceNullMatcher;
			functions[PgConstants.CopyWithForceQuote] = PrepareCopyWithForceQuoteMatcher;
			functions[PgConstants.CopyWithFormat] = PrepareCopyWithFormatMatcher;
			functions[PgConstants.CopyWithFreeze] = PrepareCopyWithFreezeMatcher;
			functions[PgConstants.CopyWithHeader] = PrepareCopyWithHeaderMatcher;
			// CopyWithHeader and CopyWithHeaderExpr are separate kinds. A node carrying either
			// constant is routed to its matching method only.
			functions[PgConstants.CopyWithHeaderExpr] = PrepareCopyWithHeaderExprMatcher;
			functions[PgConstants.CopyWithNull] = PrepareCopyWithNullMatcher;
			functions[PgConstants.CopyWithQuote] = PrepareCopyWithQuoteMatcher;
			// The entries named as copy options run from here to CopyQueryOption. They are
			// distinct from the CopyWith kinds above, for example CopyWithClauseOption versus
			// CopyWithOption.
			functions[PgConstants.CopyBinaryOption] = PrepareCopyBinaryOptionMatcher;
			functions[PgConstants.CopyCsvClauseOption] = PrepareCopyCsvClauseOptionMatcher;
			functions[PgConstants.CopyDelimitersOption] = PrepareCopyDelimitersOptionMatcher;
			functions[PgConstants.CopyFromOrToClauseOption] = PrepareCopyFromOrToClauseOptionMatcher;
			functions[PgConstants.CopyWhereClauseOption] = PrepareCopyWhereClauseOptionMatcher;
			functions[PgConstants.CopyWithClauseOption] = PrepareCopyWithClauseOptionMatcher;
			functions[PgConstants.CopyWithOption] = PrepareCopyWithOptionMatcher;
			functions[PgConstants.CopyColumnOption] = PrepareCopyColumnOptionMatcher;
			functions[PgConstants.CopyQueryOption] = PrepareCopyQueryOptionMatcher;
			// CopyStatement is listed after the option kinds. Because lookup goes by constant
			// value, this placement has no effect on which method handles which node.
			functions[PgConstants.CopyStatement] = PrepareCopyStatementMatcher;
			// The aggregate-definition entries run from here to CreateAggregateStatement.
			// AggregateOption and AggregateOptionClause are different keys, as are
			// AggregateNameOption, AggregateTypeOption and AggregateParallelOption.
			functions[PgConstants.AggregateArgument] = PrepareAggregateArgumentMatcher;
			functions[PgConstants.AggregateArgumentListClause] = PrepareAggregateArgumentListClauseMatcher;
			functions[PgConstants.AggregateExpressionOption] = PrepareAggregateExpressionOptionMatcher;
			functions[PgConstants.AggregateFinalFuncModifyOption] = PrepareAggregateFinalFuncModifyOptionMatcher;
			functions[PgConstants.AggregateNameOption] = PrepareAggregateNameOptionMatcher;
			functions[PgConstants.AggregateOption] = PrepareAggregateOptionMatcher;
			functions[PgConstants.AggregateParallelOption] = PrepareAggregateParallelOptionMatcher;
			functions[PgConstants.AggregateTypeOption] = PrepareAggregateTypeOptionMatcher;
			functions[PgConstants.AggregateOptionClause] = PrepareAggregateOptionClauseMatcher;
			functions[PgConstants.AggregateOrderBy] = PrepareAggregateOrderByMatcher;
			functions[PgConstants.CreateAggregateStatement] = PrepareCreateAggregateStatementMatcher;
			functions[PgConstants.EncodingAttribute] = PrepareEncodingAttributeMatcher;
			functions[PgConstants.OwnerAttribute] = PrepareOwnerAttributeMatcher;
			// The routine-clause kinds from CostClause to WindowRoutineClause sit around
			// CreateFunction. ParallelClause here is a different key from AggregateParallelOption
			// above.
			functions[PgConstants.CostClause] = PrepareCostClauseMatcher;
			functions[PgConstants.CreateFunction] = PrepareCreateFunctionMatcher;
			functions[PgConstants.LeakproofClause] = PrepareLeakproofClauseMatcher;
			functions[PgConstants.ParallelClause] = PrepareParallelClauseMatcher;
			functions[PgConstants.ReturnBehaviorClause] = PrepareReturnBehaviorClauseMatcher;
			// RoutineBodyDollarTag and DollarStringLiteralExpr near the end are separate
			// constants. They are routed to separate methods.
			functions[PgConstants.RoutineBodyDollarTag] = PrepareRoutineBodyDollarTagMatcher;
			functions[PgConstants.RowsClause] = PrepareRowsClauseMatcher;
			functions[PgConstants.SupportFunctionClause] = PrepareSupportFunctionClauseMatcher;
			functions[PgConstants.WindowRoutineClause] = PrepareWindowRoutineClauseMatcher;
			// CreateGroup and CreateUser are registered separately, and both are apart from the
			// role-option kinds further down. Each statement form keeps its own matcher
			// preparation.
			functions[PgConstants.CreateGroup] = PrepareCreateGroupMatcher;
			// CreateIndex heads the index-related entries. TableIndexDefinition and DropIndex,
			// much further down, each have their own slots.
			functions[PgConstants.CreateIndex] = PrepareCreateIndexMatcher;
			functions[PgConstants.NullsDistinctOption] = PrepareNullsDistinctOptionMatcher;
			functions[PgConstants.OpClass] = PrepareOpClassMatcher;
			functions[PgConstants.TableIndexDefinition] = PrepareTableIndexDefinitionMatcher;
			functions[PgConstants.UnloggedStartOption] = PrepareUnloggedStartOptionMatcher;
			// The column-constraint entries run to UniqueColumnConstraint. CheckColumnConstraint
			// and UniqueColumnConstraint are distinct from CheckTableConstraint and
			// UniqueConstraintDefinition later in the list.
			functions[PgConstants.CheckColumnConstraint] = PrepareCheckColumnConstraintMatcher;
			functions[PgConstants.ColumnConstraintDeferrable] = PrepareColumnConstraintDeferrableMatcher;
			functions[PgConstants.ColumnConstraintGenerated] = PrepareColumnConstraintGeneratedMatcher;
			functions[PgConstants.ColumnConstraintInitially] = PrepareColumnConstraintInitiallyMatcher;
			functions[PgConstants.GeneratedAsStored] = PrepareGeneratedAsStoredMatcher;
			functions[PgConstants.NoInheritOption] = PrepareNoInheritOptionMatcher;
			functions[PgConstants.UniqueColumnConstraint] = PrepareUniqueColumnConstraintMatcher;
			// This run holds table-level options, from DropCommitAction to WithOutClause.
			// WithClause and WithOutClause are distinct keys, and both differ from WithOptions,
			// WithParameter and WithViewParameters.
			functions[PgConstants.DropCommitAction] = PrepareDropCommitActionMatcher;
			functions[PgConstants.Inherits] = PrepareInheritsMatcher;
			functions[PgConstants.PartitionBy] = PreparePartitionByMatcher;
			functions[PgConstants.PartitionByElement] = PreparePartitionByElementMatcher;
			functions[PgConstants.TableSpace] = PrepareTableSpaceMatcher;
			functions[PgConstants.Using] = PrepareUsingMatcher;
			functions[PgConstants.WithClause] = PrepareWithClauseMatcher;
			functions[PgConstants.WithOutClause] = PrepareWithOutClauseMatcher;
			// IncludeParameter, UsingParameter and WithParameter are three separate keys. Using,
			// UsingIndex, UsingItem and UsingOperator elsewhere are also routed individually.
			functions[PgConstants.IncludeParameter] = PrepareIncludeParameterMatcher;
			functions[PgConstants.UsingParameter] = PrepareUsingParameterMatcher;
			functions[PgConstants.WithParameter] = PrepareWithParameterMatcher;
			// The bound-specification entries come next. BoundSpecFromTo and BoundSpecFromToBody
			// are separate slots, so the outer form and its body are prepared by different
			// methods.
			functions[PgConstants.AsSubqueryTableContent] = PrepareAsSubqueryTableContentMatcher;
			functions[PgConstants.BoundExpr] = PrepareBoundExprMatcher;
			functions[PgConstants.BoundSpecFromTo] = PrepareBoundSpecFromToMatcher;
			functions[PgConstants.BoundSpecFromToBody] = PrepareBoundSpecFromToBodyMatcher;
			functions[PgConstants.BoundSpecIn] = PrepareBoundSpecInMatcher;
			functions[PgConstants.BoundSpecWith] = PrepareBoundSpecWithMatcher;
			// Default is a short, generic constant name. Only its numeric value selects the slot,
			// so it must not collide with another constant's value, or one of the two assignments
			// would be lost.
			functions[PgConstants.Default] = PrepareDefaultMatcher;
			functions[PgConstants.ExcludeElement] = PrepareExcludeElementMatcher;
			functions[PgConstants.ForValues] = PrepareForValuesMatcher;
			functions[PgConstants.LikeOption] = PrepareLikeOptionMatcher;
			functions[PgConstants.NullsClause] = PrepareNullsClauseMatcher;
			functions[PgConstants.OfTypeName] = PrepareOfTypeNameMatcher;
			functions[PgConstants.PartitionOf] = PreparePartitionOfMatcher;
			functions[PgConstants.UnloggedTableScope] = PrepareUnloggedTableScopeMatcher;
			functions[PgConstants.WithOptions] = PrepareWithOptionsMatcher;
			// The table-constraint entries run from here to UsingIndexMethod. ExcludeBody and
			// ExcludeConstraintDefinition are distinct from ExcludeElement registered a few lines
			// above.
			functions[PgConstants.CheckTableConstraint] = PrepareCheckTableConstraintMatcher;
			functions[PgConstants.ExcludeBody] = PrepareExcludeBodyMatcher;
			functions[PgConstants.ExcludeConstraintDefinition] = PrepareExcludeConstraintDefinitionMatcher;
			functions[PgConstants.UniqueConstraintDefinition] = PrepareUniqueConstraintDefinitionMatcher;
			functions[PgConstants.UsingIndexMethod] = PrepareUsingIndexMethodMatcher;
			functions[PgConstants.CreateUser] = PrepareCreateUserMatcher;
			functions[PgConstants.WithViewParameters] = PrepareWithViewParametersMatcher;
			// The four cursor kinds are each registered once. CursorOpenBound and
			// CursorOpenBoundValue are separate keys.
			functions[PgConstants.CursorDeclare] = PrepareCursorDeclareMatcher;
			functions[PgConstants.CursorOpen] = PrepareCursorOpenMatcher;
			functions[PgConstants.CursorOpenBound] = PrepareCursorOpenBoundMatcher;
			functions[PgConstants.CursorOpenBoundValue] = PrepareCursorOpenBoundValueMatcher;
			functions[PgConstants.Reference] = PrepareReferenceMatcher;
			// The privilege-related entries run to WithAdminOption. WithAdminOption is a different
			// key from AdminRoleOption in the role-option run below.
			functions[PgConstants.ActionValue] = PrepareActionValueMatcher;
			functions[PgConstants.AllPrivileges] = PrepareAllPrivilegesMatcher;
			functions[PgConstants.AllSchemaPrivilegesObject] = PrepareAllSchemaPrivilegesObjectMatcher;
			functions[PgConstants.AlterSystemPrivilege] = PrepareAlterSystemPrivilegeMatcher;
			functions[PgConstants.ForeignDataWrapperPrivileges] = PrepareForeignDataWrapperPrivilegesMatcher;
			functions[PgConstants.ForeignServerPrivileges] = PrepareForeignServerPrivilegesMatcher;
			functions[PgConstants.GrantedByBody] = PrepareGrantedByBodyMatcher;
			functions[PgConstants.GroupRoleName] = PrepareGroupRoleNameMatcher;
			functions[PgConstants.LargeObjectPrivileges] = PrepareLargeObjectPrivilegesMatcher;
			functions[PgConstants.RoleSpecification] = PrepareRoleSpecificationMatcher;
			functions[PgConstants.WithAdminOption] = PrepareWithAdminOptionMatcher;
			// The method for the PrepareStatement key is PreparePrepareStatementMatcher. The
			// doubled "Prepare" comes from applying the naming pattern to a constant whose own
			// name already starts with Prepare.
			functions[PgConstants.DeallocatePrepared] = PrepareDeallocatePreparedMatcher;
			functions[PgConstants.PrepareStatement] = PreparePrepareStatementMatcher;
			// FunctionCast, IsDistinctFrom, LowerUpperSubscript and VariadicFunctionExpr are
			// expression-level kinds. VariadicFunctionExpr differs from VariadicParameterMode
			// further down.
			functions[PgConstants.FunctionCast] = PrepareFunctionCastMatcher;
			functions[PgConstants.IsDistinctFrom] = PrepareIsDistinctFromMatcher;
			functions[PgConstants.LowerUpperSubscript] = PrepareLowerUpperSubscriptMatcher;
			functions[PgConstants.VariadicFunctionExpr] = PrepareVariadicFunctionExprMatcher;
			// Foreach and SliceClause are adjacent but distinct. ForQueryOrExecute, ForRangeBody
			// and ForTypeClause later are separate slots too.
			functions[PgConstants.Foreach] = PrepareForeachMatcher;
			functions[PgConstants.SliceClause] = PrepareSliceClauseMatcher;
			functions[PgConstants.TableOrQueryFactor] = PrepareTableOrQueryFactorMatcher;
			functions[PgConstants.InsertValuesDefaultValues] = PrepareInsertValuesDefaultValuesMatcher;
			// Eight lock-strength kinds follow, from AccessExclusive to ShareUpdateExclusive. They
			// are separate from the LockMode and LockTable entries that come right after them.
			functions[PgConstants.AccessExclusive] = PrepareAccessExclusiveMatcher;
			functions[PgConstants.AccessShare] = PrepareAccessShareMatcher;
			// Exclusive is its own key, unrelated to ExclusiveOrOperator in the operator run
			// below. Share here likewise differs from LockShare further down.
			functions[PgConstants.Exclusive] = PrepareExclusiveMatcher;
			functions[PgConstants.RowExclusive] = PrepareRowExclusiveMatcher;
			functions[PgConstants.RowShare] = PrepareRowShareMatcher;
			functions[PgConstants.Share] = PrepareShareMatcher;
			functions[PgConstants.ShareRowExclusive] = PrepareShareRowExclusiveMatcher;
			functions[PgConstants.ShareUpdateExclusive] = PrepareShareUpdateExclusiveMatcher;
			// LockMode and LockTable each get a slot apart from the individual lock strengths. So
			// a node tagged LockMode is prepared by PrepareLockModeMatcher, not by any of the
			// eight strength methods.
			functions[PgConstants.LockMode] = PrepareLockModeMatcher;
			functions[PgConstants.LockTable] = PrepareLockTableMatcher;
			functions[PgConstants.MergeDoNothingSpecification] = PrepareMergeDoNothingSpecificationMatcher;
			// A run of thirty-eight operator kinds starts here and ends at UserDefinedOperation.
			// Each one maps to its own preparation method.
			functions[PgConstants.AdjacentOperator] = PrepareAdjacentOperatorMatcher;
			functions[PgConstants.AllTopKeyOperator] = PrepareAllTopKeyOperatorMatcher;
			functions[PgConstants.AndQueryOperator] = PrepareAndQueryOperatorMatcher;
			functions[PgConstants.AnyTopKeyOperator] = PrepareAnyTopKeyOperatorMatcher;
			// ArePararellOperator is used with its spelling as it stands. The constant and the
			// method must keep the same spelling for the naming pattern to hold.
			functions[PgConstants.ArePararellOperator] = PrepareArePararellOperatorMatcher;
			functions[PgConstants.ArePerpendicularOperator] = PrepareArePerpendicularOperatorMatcher;
			functions[PgConstants.AreTheSameOperator] = PrepareAreTheSameOperatorMatcher;
			functions[PgConstants.ClosestPointOperator] = PrepareClosestPointOperatorMatcher;
			functions[PgConstants.DeleteFieldOperator] = PrepareDeleteFieldOperatorMatcher;
			functions[PgConstants.DistanceBetweenOperator] = PrepareDistanceBetweenOperatorMatcher;
			functions[PgConstants.ExclusiveOrOperator] = PrepareExclusiveOrOperatorMatcher;
			functions[PgConstants.ExponentiationOperator] = PrepareExponentiationOperatorMatcher;
			functions[PgConstants.ExtendAboveOperator] = PrepareExtendAboveOperatorMatcher;
			functions[PgConstants.ExtendBelowOperator] = PrepareExtendBelowOperatorMatcher;
			functions[PgConstants.ExtendLeftOperator] = PrepareExtendLeftOperatorMatcher;
			functions[PgConstants.ExtendRightOperator] = PrepareExtendRightOperatorMatcher;
			// ExtractNOperator, ExtractNTextOperator, ExtractSubObjectOperator and
			// ExtractSubObjectTextOperator are four separate keys. Their text and non-text forms
			// are routed independently.
			functions[PgConstants.ExtractNOperator] = PrepareExtractNOperatorMatcher;
			functions[PgConstants.ExtractNTextOperator] = PrepareExtractNTextOperatorMatcher;
			functions[PgConstants.ExtractSubObjectOperator] = PrepareExtractSubObjectOperatorMatcher;
			functions[PgConstants.ExtractSubObjectTextOperator] = PrepareExtractSubObjectTextOperatorMatcher;
			functions[PgConstants.IsAboveOperator] = PrepareIsAboveOperatorMatcher;
			functions[PgConstants.IsBelowOperator] = PrepareIsBelowOperatorMatcher;
			functions[PgConstants.IsTopKeyOperator] = PrepareIsTopKeyOperatorMatcher;
			functions[PgConstants.LeftContainedOperator] = PrepareLeftContainedOperatorMatcher;
			functions[PgConstants.MatchInsensitiveOperator] = PrepareMatchInsensitiveOperatorMatcher;
			functions[PgConstants.MatchQueryOperator] = PrepareMatchQueryOperatorMatcher;
			functions[PgConstants.MatchSensitiveOperator] = PrepareMatchSensitiveOperatorMatcher;
			functions[PgConstants.NotMatchInsensitiveOperator] = PrepareNotMatchInsensitiveOperatorMatcher;
			functions[PgConstants.NotMatchSensitiveOperator] = PrepareNotMatchSensitiveOperatorMatcher;
			functions[PgConstants.ObjectIntersectOperator] = PrepareObjectIntersectOperatorMatcher;
			functions[PgConstants.PathAnyItemOperator] = PreparePathAnyItemOperatorMatcher;
			functions[PgConstants.PathCheckOperator] = PreparePathCheckOperatorMatcher;
			functions[PgConstants.RightContainedOperator] = PrepareRightContainedOperatorMatcher;
			functions[PgConstants.StrictAboveOperator] = PrepareStrictAboveOperatorMatcher;
			functions[PgConstants.StrictBelowOperator] = PrepareStrictBelowOperatorMatcher;
			functions[PgConstants.SubNetLeftEqualOperator] = PrepareSubNetLeftEqualOperatorMatcher;
			functions[PgConstants.SubNetRightEqualOperator] = PrepareSubNetRightEqualOperatorMatcher;
			// UserDefinedOperation closes the first operator run. It is a separate key from every
			// named operator before it.
			functions[PgConstants.UserDefinedOperation] = PrepareUserDefinedOperationMatcher;
			// A second run of nine operator kinds follows, from AbsoluteOperator to
			// TotalLengthOperator. These are kept in their own slots, separate from the run above.
			functions[PgConstants.AbsoluteOperator] = PrepareAbsoluteOperatorMatcher;
			functions[PgConstants.CenterPointOperator] = PrepareCenterPointOperatorMatcher;
			functions[PgConstants.CubeRootOperator] = PrepareCubeRootOperatorMatcher;
			functions[PgConstants.IsHorizontalOperator] = PrepareIsHorizontalOperatorMatcher;
			functions[PgConstants.IsVerticalOperator] = PrepareIsVerticalOperatorMatcher;
			functions[PgConstants.NegatesQueryOperator] = PrepareNegatesQueryOperatorMatcher;
			functions[PgConstants.NumberOfPointsOperator] = PrepareNumberOfPointsOperatorMatcher;
			functions[PgConstants.SquareRootOperator] = PrepareSquareRootOperatorMatcher;
			functions[PgConstants.TotalLengthOperator] = PrepareTotalLengthOperatorMatcher;
			// From here the entries cover a mixed set of statement, clause and expression kinds.
			// There is no common prefix, so each line must be checked on its own against its
			// constant.
			functions[PgConstants.AliasParameter] = PrepareAliasParameterMatcher;
			functions[PgConstants.ArgumentAssignment] = PrepareArgumentAssignmentMatcher;
			functions[PgConstants.AssignmentExpression] = PrepareAssignmentExpressionMatcher;
			functions[PgConstants.AssignStat] = PrepareAssignStatMatcher;
			functions[PgConstants.ColumnCompression] = PrepareColumnCompressionMatcher;
			functions[PgConstants.ColumnStorage] = PrepareColumnStorageMatcher;
			functions[PgConstants.CommonTableExpression] = PrepareCommonTableExpressionMatcher;
			functions[PgConstants.ConfigurationParameterClause] = PrepareConfigurationParameterClauseMatcher;
			functions[PgConstants.ConflictAction] = PrepareConflictActionMatcher;
			functions[PgConstants.ConflictTarget] = PrepareConflictTargetMatcher;
			functions[PgConstants.CreateDatabase] = PrepareCreateDatabaseMatcher;
			// Delete and DoStatement are both statement-level kinds. DropFunction, DropIndex and
			// DropProcedure after them are each routed separately.
			functions[PgConstants.Delete] = PrepareDeleteMatcher;
			functions[PgConstants.DoStatement] = PrepareDoStatementMatcher;
			functions[PgConstants.DropFunction] = PrepareDropFunctionMatcher;
			functions[PgConstants.DropIndex] = PrepareDropIndexMatcher;
			functions[PgConstants.DropProcedure] = PrepareDropProcedureMatcher;
			functions[PgConstants.ExprByQuery] = PrepareExprByQueryMatcher;
			functions[PgConstants.ForLockingClause] = PrepareForLockingClauseMatcher;
			functions[PgConstants.ForQueryOrExecute] = PrepareForQueryOrExecuteMatcher;
			functions[PgConstants.ForRangeBody] = PrepareForRangeBodyMatcher;
			functions[PgConstants.ForTypeClause] = PrepareForTypeClauseMatcher;
			functions[PgConstants.FromCurrentClause] = PrepareFromCurrentClauseMatcher;
			functions[PgConstants.IndexExpressionName] = PrepareIndexExpressionNameMatcher;
			functions[PgConstants.InsertIntoBody] = PrepareInsertIntoBodyMatcher;
			functions[PgConstants.LanguageKeyword] = PrepareLanguageKeywordMatcher;
			functions[PgConstants.LanguageLiteral] = PrepareLanguageLiteralMatcher;
			// LimitClauseAll and LocalVariableDeclare are adjacent by name only. Their slots are
			// fixed by their constant values.
			functions[PgConstants.LimitClauseAll] = PrepareLimitClauseAllMatcher;
			functions[PgConstants.LocalVariableDeclare] = PrepareLocalVariableDeclareMatcher;
			functions[PgConstants.LockKeyShare] = PrepareLockKeyShareMatcher;
			functions[PgConstants.LockNoKeyUpdate] = PrepareLockNoKeyUpdateMatcher;
			functions[PgConstants.LockShare] = PrepareLockShareMatcher;
			functions[PgConstants.MaterializedStatement] = PrepareMaterializedStatementMatcher;
			functions[PgConstants.NotNullStatement] = PrepareNotNullStatementMatcher;
			functions[PgConstants.NotValid] = PrepareNotValidMatcher;
			functions[PgConstants.NoWait] = PrepareNoWaitMatcher;
			// NullPredicateIsOrNotNull differs from NotNullStatement two lines up. It also differs
			// from NullsClause and NullsDistinctOption earlier in the list.
			functions[PgConstants.NullPredicateIsOrNotNull] = PrepareNullPredicateIsOrNotNullMatcher;
			functions[PgConstants.OnConflictClause] = PrepareOnConflictClauseMatcher;
			functions[PgConstants.OnConstraintClause] = PrepareOnConstraintClauseMatcher;
			functions[PgConstants.OnlyTableClause] = PrepareOnlyTableClauseMatcher;
			functions[PgConstants.OutputExpression] = PrepareOutputExpressionMatcher;
			functions[PgConstants.OwnedByName] = PrepareOwnedByNameMatcher;
			functions[PgConstants.ParameterDeclarationValue] = PrepareParameterDeclarationValueMatcher;
			functions[PgConstants.ParameterDefaultExpr] = PrepareParameterDefaultExprMatcher;
			// PercRowTypeOrTypeAttribute is used as named. Its method follows the same
			// Prepare-name-Matcher pattern as every neighbouring entry.
			functions[PgConstants.PercRowTypeOrTypeAttribute] = PreparePercRowTypeOrTypeAttributeMatcher;
			functions[PgConstants.PerformQuery] = PreparePerformQueryMatcher;
			functions[PgConstants.RefreshMaterializedView] = PrepareRefreshMaterializedViewMatcher;
			functions[PgConstants.ReturningClause] = PrepareReturningClauseMatcher;
			functions[PgConstants.ReturnsDataType] = PrepareReturnsDataTypeMatcher;
			functions[PgConstants.RowLevelSecurity] = PrepareRowLevelSecurityMatcher;
			functions[PgConstants.RowsFromStatement] = PrepareRowsFromStatementMatcher;
			functions[PgConstants.SetClause] = PrepareSetClauseMatcher;
			functions[PgConstants.SetData] = PrepareSetDataMatcher;
			functions[PgConstants.SetResetExpression] = PrepareSetResetExpressionMatcher;
			functions[PgConstants.SkipLocked] = PrepareSkipLockedMatcher;
			// Stat is a separate key from AssignStat, CompoundStat and RaiseStat. A node tagged
			// Stat reaches only PrepareStatMatcher through this table.
			functions[PgConstants.Stat] = PrepareStatMatcher;
			functions[PgConstants.TableClause] = PrepareTableClauseMatcher;
			functions[PgConstants.TimestampLiteral] = PrepareTimestampLiteralMatcher;
			functions[PgConstants.TriggerExecuteFunction] = PrepareTriggerExecuteFunctionMatcher;
			functions[PgConstants.UsingIndex] = PrepareUsingIndexMatcher;
			functions[PgConstants.UsingItem] = PrepareUsingItemMatcher;
			functions[PgConstants.UsingOperator] = PrepareUsingOperatorMatcher;
			functions[PgConstants.ValuesQuery] = PrepareValuesQueryMatcher;
			functions[PgConstants.VariadicParameterMode] = PrepareVariadicParameterModeMatcher;
			functions[PgConstants.WhenClause] = PrepareWhenClauseMatcher;
			// BetweenPredicatePart2, LikePredicate and Predicate are three distinct keys.
			// Predicate does not absorb the other two here.
			functions[PgConstants.BetweenPredicatePart2] = PrepareBetweenPredicatePart2Matcher;
			functions[PgConstants.LikePredicate] = PrepareLikePredicateMatcher;
			functions[PgConstants.Predicate] = PreparePredicateMatcher;
			// The procedure-related entries run to TransformClause. CreateProcedure differs from
			// CreateFunction above, and SetClauseRoutineCharacteristic differs from SetClause.
			functions[PgConstants.AtomicProcedureBody] = PrepareAtomicProcedureBodyMatcher;
			functions[PgConstants.CompoundStat] = PrepareCompoundStatMatcher;
			functions[PgConstants.CreateProcedure] = PrepareCreateProcedureMatcher;
			functions[PgConstants.ExternalSecurityClause] = PrepareExternalSecurityClauseMatcher;
			functions[PgConstants.SetClauseRoutineCharacteristic] = PrepareSetClauseRoutineCharacteristicMatcher;
			functions[PgConstants.TransformClause] = PrepareTransformClauseMatcher;
			// RaiseStat and the three Return kinds follow. ReturnExecuteCommand,
			// ReturnNextExpression and ReturnQuery are routed separately from ReturningClause and
			// ReturnsDataType.
			functions[PgConstants.RaiseStat] = PrepareRaiseStatMatcher;
			functions[PgConstants.ReturnExecuteCommand] = PrepareReturnExecuteCommandMatcher;
			functions[PgConstants.ReturnNextExpression] = PrepareReturnNextExpressionMatcher;
			functions[PgConstants.ReturnQuery] = PrepareReturnQueryMatcher;
			// Ten role-option kinds follow, from AdminRoleOption to WithRoleOption.
			// InGroupRoleOption and InRoleRoleOption are distinct keys, and so are
			// KeywordRoleOption and UserNameRoleOption.
			functions[PgConstants.AdminRoleOption] = PrepareAdminRoleOptionMatcher;
			functions[PgConstants.ConnectionLimitOption] = PrepareConnectionLimitOptionMatcher;
			functions[PgConstants.InGroupRoleOption] = PrepareInGroupRoleOptionMatcher;
			functions[PgConstants.InRoleRoleOption] = PrepareInRoleRoleOptionMatcher;
			functions[PgConstants.KeywordRoleOption] = PrepareKeywordRoleOptionMatcher;
			functions[PgConstants.PasswordRoleOption] = PreparePasswordRoleOptionMatcher;
			functions[PgConstants.SysidRoleOption] = PrepareSysidRoleOptionMatcher;
			functions[PgConstants.UserNameRoleOption] = PrepareUserNameRoleOptionMatcher;
			functions[PgConstants.ValidUntilRoleOption] = PrepareValidUntilRoleOptionMatcher;
			functions[PgConstants.WithRoleOption] = PrepareWithRoleOptionMatcher;
			// The query-related entries run to SetQuantifierDistinct. NestedQuery here is separate
			// from ExprByQuery and ValuesQuery registered earlier.
			functions[PgConstants.AsColumnDefinition] = PrepareAsColumnDefinitionMatcher;
			functions[PgConstants.IntoClause] = PrepareIntoClauseMatcher;
			functions[PgConstants.NestedQuery] = PrepareNestedQueryMatcher;
			functions[PgConstants.OnExpression] = PrepareOnExpressionMatcher;
			functions[PgConstants.SelectExpr] = PrepareSelectExprMatcher;
			functions[PgConstants.SetQuantifierDistinct] = PrepareSetQuantifierDistinctMatcher;
			// NameWithAsterisk, RevokeOperationOption and TruncateTableStatement are unrelated
			// kinds listed together. Each has its own slot.
			functions[PgConstants.NameWithAsterisk] = PrepareNameWithAsteriskMatcher;
			functions[PgConstants.RevokeOperationOption] = PrepareRevokeOperationOptionMatcher;
			functions[PgConstants.TruncateTableStatement] = PrepareTruncateTableStatementMatcher;
			// The data-type and literal entries run to VarbitType. BitVaryingType and VarbitType
			// are separate keys, as are ArraySizeType and ArrayType.
			functions[PgConstants.ArraySizeType] = PrepareArraySizeTypeMatcher;
			functions[PgConstants.ArrayType] = PrepareArrayTypeMatcher;
			functions[PgConstants.BitStringLiteralExpr] = PrepareBitStringLiteralExprMatcher;
			functions[PgConstants.BitVaryingType] = PrepareBitVaryingTypeMatcher;
			functions[PgConstants.DollarStringLiteralExpr] = PrepareDollarStringLiteralExprMatcher;
			functions[PgConstants.EStringLiteralExpr] = PrepareEStringLiteralExprMatcher;
			// GeometryType and GeometryTypeParameters are two slots. The type and its parameter
			// list are therefore prepared by different methods.
			functions[PgConstants.GeometryType] = PrepareGeometryTypeMatcher;
			functions[PgConstants.GeometryTypeParameters] = PrepareGeometryTypeParametersMatcher;
			functions[PgConstants.ObjectIdentifierType] = PrepareObjectIdentifierTypeMatcher;
			functions[PgConstants.PseudoTypes] = PreparePseudoTypesMatcher;
			functions[PgConstants.SimpleDataType] = PrepareSimpleDataTypeMatcher;
			functions[PgConstants.VarbitType] = PrepareVarbitTypeMatcher;
			// The final three entries concern update targets and rows. UpdateTargetName and
			// UpdateTargetOnly differ from OnlyTableClause registered earlier.
			functions[PgConstants.UpdateRowClause] = PrepareUpdateRowClauseMatcher;
			functions[PgConstants.UpdateTargetName] = PrepareUpdateTargetNameMatcher;
			// After this last assignment, at most 373 of the 426 slots hold a delegate, counting
			// AlterAggregate at the top of the list. So at least 53 slots keep the default null
			// value. Any lookup of an unlisted constant yields null, and invoking that null
			// delegate would throw NullReferenceException.
			functions[PgConstants.UpdateTargetOnly] = PrepareUpdateTargetOnlyMatcher;
		}
	}
}
