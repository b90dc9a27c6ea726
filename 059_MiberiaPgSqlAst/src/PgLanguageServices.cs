/*
 * Configures the PostgreSQL dialect on top of the ANSI SQL language services. It supplies the
 * language name, comment tokens and line-ending characters, and plugs in a PostgreSQL template
 * reader, pretty-printer template and pretty-printer. The static constructor first creates
 * Instance and then runs Init, which registers a fixed non-compound count with the base class.
 * CreateLanguageSetup assembles the dialect's node tables into one LanguageSetup whose Parent is
 * the ANSI SQL Instance: singleton and grouped tag sets, a flattened base-to-descendant table, an
 * ordered name list and a name-to-index map. The pretty-printer template is read once and cached,
 * and the OnLanguageSetUpdated hook forwards to PgPrettyPrinter.Reset.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Common.Text;
using Miberia.Pg.Sql.Tools.PrettyPrinter;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using static Miberia.Pg.Sql.Ast.PgTaggedConstants;

namespace Miberia.Pg.Sql.Ast
{
	/// <summary>
	/// Supplies PostgreSQL-specific values by overriding LanguageServices members. The class
	/// declares no instance fields of its own. The only state it writes is the inherited template
	/// field, which GetPrettyPrinterTemplate fills, and the two static fields set by the static
	/// constructor.
	/// </summary>
	public class PgLanguageServices : LanguageServices
	{
		/// <summary>
		/// Dialect name, returned as the same literal on every read. The exact casing "PostgreSql"
		/// is what any caller of the base name property receives.
		/// </summary>
		protected override string InitName => "PostgreSql";

		/// <summary>
		/// Returns a one-element array, so "--" is the only line-comment opener. As in PostgreSQL,
		/// the comment runs from that token to the end of the line.
		/// </summary>
		protected override ImmutableArray<string> InitLineCommentMarks()
			=> ImmutableArray.Create<string>("--");

		protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
			=> ImmutableArray.Create<(string, string)>(("/*", "*/"));

		/// <summary>
		/// Returns three marks for commented-out AST text. The first two are both the line-comment
		/// token "--" and the third is null, so any code reading this tuple gets no third mark for
		/// this dialect and must cope with the null.
		/// </summary>
		protected override (string, string, string) InitCommentedAstMarks()
			=> ("--", "--", null);

		/// <summary>
		/// Builds a new end-of-line finder on each call, passing two true flags positionally,
		/// followed by five line-ending characters. These are carriage return, line feed, U+0085
		/// NEXT LINE, U+2028 LINE SEPARATOR and U+2029 PARAGRAPH SEPARATOR. Any other character,
		/// such as a form feed, is not in this list.
		/// </summary>
		protected override EolFinder CreateEolFinder() => new(
			true,
			true,
			'\r', '\n', '\u0085', '\u2028', '\u2029');

		/// <summary>
		/// Builds the complete LanguageSetup for the dialect from the four tables below and writes
		/// it into the caller's variable through the out parameter. [UnscopedRef] widens that
		/// parameter's scope so the method may return it by ref; without it C# treats out
		/// parameters as scoped and rejects the final return ref. The tables are tied together by
		/// position and by name: compoundMap values line up with interestingNames and with the
		/// leading arrays of compoundSets, and otherInfo uses the same tag constants. Editing one
		/// table therefore needs matching edits in the others. ExcludeFromCodeCoverage keeps
		/// coverage tools from counting these literal tables.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
		{
			// Each inner array is one set of node tags. The leading run has one single-tag array
			// per dialect node, in the same order as interestingNames. For example, compoundMap
			// gives "AlterAggregate" 0 and compoundSets[0] is { AlterAggregate }, while index 2
			// pairs "AlterViewTablespaceStatement" with { AlterViewTablespaceStatement }. Next
			// comes a run of 53 single-tag arrays for keyword, operator, punctuator and literal
			// tags that have no name in interestingNames. The trailing arrays group several tags,
			// and a tag may belong to several sets: AlterViewAlterColumnDrop appears alone, paired
			// with AlterViewAlterColumnSet, and inside the large group. Inserting an array in the
			// leading run moves every later node off the index compoundMap gives it.
			int[][] compoundSets = new int[][]
			{
			new int[] { AlterAggregate }, new int[] { AlterMaterializedView },
			new int[] { AlterViewTablespaceStatement },
			new int[] { AlterRoutineStatement }, new int[] { AlterSchemaStatement },
			new int[] { AddColumnTableConstraint }, new int[] { AddTableConstraintUsingIndex }, 
			new int[] { AddTableElement }, new int[] { AlterColumnAddGenerated }, 
			new int[] { AlterColumnDataTypeClause }, new int[] { AlterColumnSetCompression }, 
			new int[] { AlterColumnSetResetAttribute }, new int[] { AlterColumnSetStatistics }, 
			new int[] { AlterColumnSetStorage }, new int[] { AlterTableAccessMethod }, 
			new int[] { AlterTableActionElement }, new int[] { AlterTableAttachPartition }, 
			new int[] { AlterTableClusterOnIndex }, new int[] { AlterTableDetachPartition },
			new int[] { AlterTableEnableDisableRowLevel }, new int[] { AlterTableEnableDisableRule },
			new int[] { AlterTableEnableDisableTrigger }, new int[] { AlterTableEnableDisableTriggerValue },
			new int[] { AlterTableForceRowLevel }, new int[] { AlterTableInheritTable }, new int[] { AlterTableNotOf }, 
			new int[] { AlterTableOfTypeName }, new int[] { AlterTableOwnerTo }, new int[] { AlterTableReplicaIdentity }, 
			new int[] { AlterTableSetLogged }, new int[] { AlterTableSetResetStorageParameter }, new int[] { AlterTableSetSchema }, 
			new int[] { AlterTableSetTablespace }, new int[] { AlterTableSetWithout }, new int[] { AlterTableStatement }, 
			new int[] { AlterTableTablespaceStatement }, new int[] { AlterTableValidateConstraint }, new int[] { DependsOnExtension },
			new int[] { DropGenerationExpressionClause }, new int[] { DropIdentityPropertyClause }, new int[] { DropTableConstraintDefinition }, 
			new int[] { EnableDisableReplicaAlways }, new int[] { OwnerTo }, new int[] { OwnerToOption }, new int[] { RenameToOption }, 
			new int[] { ResetOption }, new int[] { SetSchema }, new int[] { SetSchemaOption }, new int[] { AddValue }, 
			new int[] { AfterOrBeforeStatement }, new int[] { AlterAttributeElement }, new int[] { RenameAttributeTo }, 
			new int[] { RenameValue }, new int[] { AlterViewAlterColumn }, new int[] { AlterViewAlterColumnDrop }, new int[] { AlterViewAlterColumnSet }, 
			new int[] { AlterViewOwnerTo }, new int[] { AlterViewRename }, new int[] { AlterViewSetResetExpression }, 
			new int[] { AlterViewSetSchema }, new int[] { AnalyzeSkipLocked }, new int[] { AnalyzeSpecification }, new int[] { AnalyzeStatement }, 
			new int[] { AnalyzeTableColumn }, new int[] { AnalyzeVerbose }, new int[] { AggregateSignatureAll }, new int[] { AggregateSignatureArgType }, 
			new int[] { AggregateSignatureOrderBy }, new int[] { CommentOnAccess }, new int[] { CommentOnAggregate }, new int[] { CommentOnCast },
			new int[] { CommentOnConstraint }, new int[] { CommentOnEvent }, new int[] { CommentOnForeign }, new int[] { CommentOnLanguage }, 
			new int[] { CommentOnLargeObject }, new int[] { CommentOnObject }, new int[] { CommentOnObjectOn }, new int[] { CommentOnOperator },
			new int[] { CommentOnOperatorFunction }, new int[] { CommentOnOperatorUsing }, new int[] { CommentOnText }, 
			new int[] { CommentOnTransform }, new int[] { CopyCsvForceNotNull }, new int[] { CopyCsvForceQuote }, new int[] { CopyFromProgram }, new int[] { CopyFromStdin }, 
			new int[] { CopyFromStdout }, new int[] { CopyWithDelimiter }, new int[] { CopyWithEncoding }, new int[] { CopyWithEscape }, new int[] { CopyWithForceNotNull },
			new int[] { CopyWithForceNull }, new int[] { CopyWithForceQuote }, new int[] { CopyWithFormat }, new int[] { CopyWithFreeze }, 
			new int[] { CopyWithHeader }, new int[] { CopyWithHeaderExpr }, new int[] { CopyWithNull }, new int[] { CopyWithQuote }, new int[] { CopyBinaryOption }, 
			new int[] { CopyCsvClauseOption }, new int[] { CopyDelimitersOption }, new int[] { CopyFromOrToClauseOption }, new int[] { CopyWhereClauseOption }, 
			new int[] { CopyWithClauseOption }, new int[] { CopyWithOption }, new int[] { CopyColumnOption }, new int[] { CopyQueryOption }, new int[] { CopyStatement }, 
			new int[] { AggregateArgument }, new int[] { AggregateArgumentListClause }, new int[] { AggregateExpressionOption }, 
			new int[] { AggregateFinalFuncModifyOption }, new int[] { AggregateNameOption }, new int[] { AggregateOption }, new int[] { AggregateParallelOption }, new int[] { AggregateTypeOption }, 
			new int[] { AggregateOptionClause }, new int[] { AggregateOrderBy }, new int[] { CreateAggregateStatement }, new int[] { EncodingAttribute }, new int[] { OwnerAttribute }, 
			new int[] { CostClause }, new int[] { CreateFunction }, new int[] { LeakproofClause }, 
			new int[] { ParallelClause }, new int[] { ReturnBehaviorClause }, new int[] { RoutineBodyDollarTag }, new int[] { RowsClause }, 
			new int[] { SupportFunctionClause }, new int[] { WindowRoutineClause }, new int[] { CreateGroup }, 
			new int[] { CreateIndex }, new int[] { NullsDistinctOption }, new int[] { OpClass }, new int[] { TableIndexDefinition }, new int[] { UnloggedStartOption }, new int[] { CheckColumnConstraint },
			new int[] { ColumnConstraintDeferrable }, new int[] { ColumnConstraintGenerated }, new int[] { ColumnConstraintInitially }, new int[] { GeneratedAsStored }, new int[] { NoInheritOption }, 
			new int[] { UniqueColumnConstraint }, new int[] { DropCommitAction }, new int[] { Inherits }, new int[] { PartitionBy }, new int[] { PartitionByElement }, new int[] { TableSpace }, new int[] { Using },
			new int[] { WithClause }, new int[] { WithOutClause }, new int[] { IncludeParameter }, new int[] { UsingParameter }, new int[] { WithParameter }, new int[] { AsSubqueryTableContent }, 
			new int[] { BoundExpr }, new int[] { BoundSpecFromTo }, new int[] { BoundSpecFromToBody }, new int[] { BoundSpecIn }, new int[] { BoundSpecWith }, new int[] { Default }, new int[] { ExcludeElement }, 
			new int[] { ForValues }, new int[] { LikeOption }, new int[] { NullsClause }, new int[] { OfTypeName }, new int[] { PartitionOf }, new int[] { UnloggedTableScope }, new int[] { WithOptions }, 
			new int[] { CheckTableConstraint }, new int[] { ExcludeBody }, new int[] { ExcludeConstraintDefinition }, new int[] { UniqueConstraintDefinition }, new int[] { UsingIndexMethod }, 
			new int[] { CreateUser }, new int[] { WithViewParameters }, new int[] { CursorDeclare }, new int[] { CursorOpen },
			new int[] { CursorOpenBound }, new int[] { CursorOpenBoundValue }, new int[] { Reference }, new int[] { ActionValue }, new int[] { AllPrivileges }, 
			new int[] { AllSchemaPrivilegesObject }, new int[] { AlterSystemPrivilege }, new int[] { ForeignDataWrapperPrivileges }, 
			new int[] { ForeignServerPrivileges }, new int[] { GrantedByBody }, new int[] { GroupRoleName }, new int[] { LargeObjectPrivileges }, 
			new int[] { RoleSpecification }, new int[] { WithAdminOption }, new int[] { DeallocatePrepared }, new int[] { PrepareStatement }, 
			new int[] { FunctionCast }, new int[] { IsDistinctFrom }, new int[] { LowerUpperSubscript }, new int[] { VariadicFunctionExpr }, 
			new int[] { Foreach }, new int[] { SliceClause }, new int[] { TableOrQueryFactor }, new int[] { InsertValuesDefaultValues }, 
			new int[] { AccessExclusive }, new int[] { AccessShare }, new int[] { Exclusive }, new int[] { RowExclusive }, new int[] { RowShare }, 
			new int[] { Share }, new int[] { ShareRowExclusive }, new int[] { ShareUpdateExclusive }, new int[] { LockMode }, new int[] { LockTable },
			new int[] { MergeDoNothingSpecification }, new int[] { AdjacentOperator }, new int[] { AllTopKeyOperator }, 
			new int[] { AndQueryOperator }, new int[] { AnyTopKeyOperator }, new int[] { ArePararellOperator }, 
			new int[] { ArePerpendicularOperator }, new int[] { AreTheSameOperator }, new int[] { ClosestPointOperator }, 
			new int[] { DeleteFieldOperator }, new int[] { DistanceBetweenOperator }, new int[] { ExclusiveOrOperator }, 
			new int[] { ExponentiationOperator }, new int[] { ExtendAboveOperator }, new int[] { ExtendBelowOperator }, 
			new int[] { ExtendLeftOperator }, new int[] { ExtendRightOperator }, new int[] { ExtractNOperator }, 
			new int[] { ExtractNTextOperator }, new int[] { ExtractSubObjectOperator }, new int[] { ExtractSubObjectTextOperator }, 
			new int[] { IsAboveOperator }, new int[] { IsBelowOperator }, new int[] { IsTopKeyOperator }, new int[] { LeftContainedOperator }, 
			new int[] { MatchInsensitiveOperator }, new int[] { MatchQueryOperator }, new int[] { MatchSensitiveOperator }, 
			new int[] { NotMatchInsensitiveOperator }, new int[] { NotMatchSensitiveOperator }, new int[] { ObjectIntersectOperator }, 
			new int[] { PathAnyItemOperator }, new int[] { PathCheckOperator }, new int[] { RightContainedOperator }, new int[] { StrictAboveOperator }, 
			new int[] { StrictBelowOperator }, new int[] { SubNetLeftEqualOperator }, new int[] { SubNetRightEqualOperator }, 
			new int[] { UserDefinedOperation }, new int[] { AbsoluteOperator }, new int[] { CenterPointOperator }, new int[] { CubeRootOperator }, 
			new int[] { IsHorizontalOperator }, new int[] { IsVerticalOperator }, new int[] { NegatesQueryOperator }, new int[] { NumberOfPointsOperator }, 
			new int[] { SquareRootOperator }, new int[] { TotalLengthOperator }, new int[] { AliasParameter }, new int[] { ArgumentAssignment }, new int[] { AssignmentExpression }, 
			new int[] { AssignStat }, new int[] { ColumnCompression }, new int[] { ColumnStorage }, new int[] { CommonTableExpression }, new int[] { ConfigurationParameterClause }, 
			new int[] { ConflictAction }, new int[] { ConflictTarget }, new int[] { CreateDatabase }, new int[] { Delete }, new int[] { DoStatement }, 
			new int[] { DropFunction }, new int[] { DropIndex }, new int[] { DropProcedure }, new int[] { ExprByQuery }, new int[] { ForLockingClause }, 
			new int[] { ForQueryOrExecute }, new int[] { ForRangeBody }, new int[] { ForTypeClause }, new int[] { FromCurrentClause }, new int[] { IndexExpressionName }, 
			new int[] { InsertIntoBody }, new int[] { LanguageKeyword }, new int[] { LanguageLiteral }, new int[] { LimitClauseAll }, new int[] { LocalVariableDeclare }, 
			new int[] { LockKeyShare }, new int[] { LockNoKeyUpdate }, new int[] { LockShare }, new int[] { MaterializedStatement }, new int[] { NotNullStatement }, 
			new int[] { NotValid }, new int[] { NoWait }, new int[] { NullPredicateIsOrNotNull }, new int[] { OnConflictClause }, new int[] { OnConstraintClause }, 
			new int[] { OnlyTableClause }, new int[] { OutputExpression }, new int[] { OwnedByName }, new int[] { ParameterDeclarationValue }, 
			new int[] { ParameterDefaultExpr }, new int[] { PercRowTypeOrTypeAttribute }, new int[] { PerformQuery }, new int[] { RefreshMaterializedView }, 
			new int[] { ReturningClause }, new int[] { ReturnsDataType }, new int[] { RowLevelSecurity }, new int[] { RowsFromStatement }, 
			new int[] { SetClause }, new int[] { SetData }, new int[] { SetResetExpression }, new int[] { SkipLocked }, new int[] { Stat }, 
			new int[] { TableClause }, new int[] { TimestampLiteral }, new int[] { TriggerExecuteFunction }, new int[] { UsingIndex }, 
			new int[] { UsingItem }, new int[] { PgTaggedConstants.UsingOperator }, new int[] { ValuesQuery }, new int[] { VariadicParameterMode }, 
			new int[] { WhenClause }, new int[] { BetweenPredicatePart2 }, new int[] { LikePredicate }, new int[] { Predicate }, 
			new int[] { AtomicProcedureBody }, new int[] { CompoundStat }, new int[] { CreateProcedure }, 
			new int[] { ExternalSecurityClause }, new int[] { SetClauseRoutineCharacteristic }, new int[] { TransformClause }, 
			new int[] { RaiseStat }, new int[] { ReturnExecuteCommand }, new int[] { ReturnNextExpression }, new int[] { ReturnQuery }, 
			new int[] { AdminRoleOption }, new int[] { ConnectionLimitOption }, new int[] { InGroupRoleOption }, 
			new int[] { InRoleRoleOption }, new int[] { KeywordRoleOption }, new int[] { PasswordRoleOption }, 
			new int[] { SysidRoleOption }, new int[] { UserNameRoleOption }, new int[] { ValidUntilRoleOption }, 
			new int[] { WithRoleOption }, new int[] { AsColumnDefinition }, new int[] { IntoClause }, new int[] { NestedQuery }, new int[] { OnExpression }, new int[] { SelectExpr }, 
			new int[] { SetQuantifierDistinct }, new int[] { NameWithAsterisk }, new int[] { RevokeOperationOption }, new int[] { TruncateTableStatement }, 
			new int[] { ArraySizeType }, new int[] { ArrayType }, new int[] { BitStringLiteralExpr }, new int[] { BitVaryingType }, new int[] { DollarStringLiteralExpr }, 
			new int[] { EStringLiteralExpr }, new int[] { GeometryType }, new int[] { GeometryTypeParameters }, new int[] { ObjectIdentifierType }, 
			new int[] { PseudoTypes }, new int[] { SimpleDataType }, new int[] { VarbitType }, new int[] { UpdateRowClause }, new int[] { UpdateTargetName }, 
			new int[] { UpdateTargetOnly },

			new int[] { ActionKeyword }, new int[] { AfterOrBeforeKeyword }, new int[] { AggregateOptionKeyword }, new int[] { AllSchemaObjectKeyword }, new int[] { PgTaggedConstants.AllUserKeyword },
			new int[] { AnalyseOrAnalyzeKeyword }, new int[] { ClassFamilyKeyword }, new int[] { PgTaggedConstants.ClusterOidsKeyword }, new int[] { CommentOnObjectKeyword },
			new int[] { CommentOnObjectOnKeyword }, new int[] { CommentOnTextKeyword }, new int[] { ConcurrentlyFinalizeKeyword }, new int[] { CreateUserKeyword }, 
			new int[] { DataTableKeyword }, new int[] { PgTaggedConstants.DefaultFullNothingKeyword }, new int[] { DeferredOrImmediateKeyword }, new int[] { DeleteOrPreserveKeyword }, 
			new int[] { ExcludeOperatorProcessor }, new int[] { FinalFuncModifyKeyword }, new int[] { FirstOrLastKeyword }, new int[] { GeometryTypeKeyword }, 
			new int[] { GlobalOrLocalKeyword }, new int[] { InOrVariadicKeyword }, new int[] { PgTaggedConstants.IsOrNotKeyword }, new int[] { PgTaggedConstants.Keyword }, new int[] { LanguageNameKeyword }, 
			new int[] { LikeOperator }, new int[] { LikeOptionKeyword }, new int[] { PgTaggedConstants.LoggedUnloggedKeyword }, new int[] { MaxvalueOrMinvalueKeyword }, 
			new int[] { ObjectIdentifierTypeKeyword }, new int[] { PgTaggedConstants.Operator }, new int[] { PgTaggedConstants.OwnerToKeyword }, new int[] { ParallelKeyword }, 
			new int[] { PredicateKeyword }, new int[] { PseudoTypeKeyword }, new int[] { PgTaggedConstants.Punctuator }, new int[] { RaiseLevelKeyword }, 
			new int[] { RangeOrListOrHashKeyword }, new int[] { ReferenceKeyword }, new int[] { PgTaggedConstants.ReplicaAlwaysKeyword }, new int[] { RoleSpecificationKeyword }, 
			new int[] { RowTypeOrTypeKeyword }, new int[] { SelectIntoKeyword }, new int[] { SetResetKeyword }, new int[] { PgTaggedConstants.SetStorageKeyword }, new int[] { TypeAliasKeyword }, 
			new int[] { UserDefinedOperator }, new int[] { CompoundAssignmentOperator }, new int[] { UsingOperatorProcessor }, 
			new int[] { BitStringLiteral }, new int[] { DollarStringLiteral }, new int[] { EStringLiteral }, 

			new int[] { AlterViewAlterColumnDrop, AlterViewAlterColumnSet },
			new int[] { AggregateSignatureAll, AggregateSignatureArgType, AggregateSignatureOrderBy },
			new int[] { WithClause, WithOutClause },
			new int[] { IncludeParameter, UsingParameter, WithParameter }, new int[] { Default, ForValues },
			new int[] { BoundSpecFromTo, BoundSpecIn, BoundSpecWith }, 
			new int[] { AdjacentOperator, AllTopKeyOperator, AndQueryOperator, AnyTopKeyOperator, ArePararellOperator,
			ArePerpendicularOperator, AreTheSameOperator, ClosestPointOperator, DeleteFieldOperator, DistanceBetweenOperator,
			ExclusiveOrOperator, ExponentiationOperator, ExtendAboveOperator, ExtendBelowOperator, ExtendLeftOperator,
			ExtendRightOperator, ExtractNOperator, ExtractNTextOperator, ExtractSubObjectOperator, ExtractSubObjectTextOperator,
			IsAboveOperator, IsBelowOperator, IsTopKeyOperator, LeftContainedOperator, MatchInsensitiveOperator,
			MatchQueryOperator, MatchSensitiveOperator, NotMatchInsensitiveOperator, NotMatchSensitiveOperator, ObjectIntersectOperator,
			PathAnyItemOperator, PathCheckOperator, RightContainedOperator, StrictAboveOperator, StrictBelowOperator,
			SubNetLeftEqualOperator, SubNetRightEqualOperator, UserDefinedOperation },
			new int[] { AbsoluteOperator, CenterPointOperator, CubeRootOperator, IsHorizontalOperator, IsVerticalOperator,
			NegatesQueryOperator, NumberOfPointsOperator, SquareRootOperator, TotalLengthOperator },

			 new int[] { AlterTableEnableDisableTriggerValue, SetSchema, AddValue, AfterOrBeforeStatement, 
			AlterAttributeElement, RenameAttributeTo, RenameValue, AlterViewAlterColumn, AlterViewAlterColumnDrop, 
			AlterViewAlterColumnSet, AlterViewOwnerTo, AlterViewRename, AlterViewSetResetExpression, AlterViewSetSchema, 
			AnalyzeSkipLocked, AnalyzeSpecification, AnalyzeTableColumn, AnalyzeVerbose, AggregateSignatureAll, 
			AggregateSignatureArgType, AggregateSignatureOrderBy, CommentOnAccess, CommentOnAggregate, CommentOnCast, 
			CommentOnConstraint, CommentOnEvent, CommentOnForeign, CommentOnLanguage, CommentOnLargeObject, CommentOnObject, 
			CommentOnObjectOn, CommentOnOperator, CommentOnOperatorFunction, CommentOnOperatorUsing, CommentOnText, 
			CommentOnTransform, CopyCsvForceNotNull, CopyCsvForceQuote, CopyFromProgram, CopyFromStdin, CopyFromStdout, 
			CopyWithDelimiter, CopyWithEncoding, CopyWithEscape, CopyWithForceNotNull, CopyWithForceNull, CopyWithForceQuote, 
			CopyWithFormat, CopyWithFreeze, CopyWithHeader, CopyWithHeaderExpr, CopyWithNull, CopyWithQuote, CopyBinaryOption, 
			CopyCsvClauseOption, CopyDelimitersOption, CopyFromOrToClauseOption, CopyWithClauseOption, CopyWithOption, 
			CopyColumnOption, CopyQueryOption, AggregateArgument, AggregateArgumentListClause, AggregateOption, AggregateExpressionOption, 
			AggregateFinalFuncModifyOption, AggregateNameOption, AggregateParallelOption, AggregateTypeOption, AggregateOptionClause, AggregateOrderBy, 
			EncodingAttribute, OwnerAttribute, CreateGroup, NullsDistinctOption, OpClass, ColumnConstraintDeferrable, ColumnConstraintInitially, 
			NoInheritOption, DropCommitAction, IncludeParameter, UsingParameter, WithParameter, BoundExpr, BoundSpecFromTo, BoundSpecFromToBody, 
			BoundSpecIn, BoundSpecWith, Default, ExcludeElement, ForValues, NullsClause, WithOptions, ExcludeBody, UsingIndexMethod, CreateUser, 
			CursorOpenBoundValue, ActionValue, AlterSystemPrivilege,
			ForeignDataWrapperPrivileges, ForeignServerPrivileges, LargeObjectPrivileges, RoleSpecification, WithAdminOption, 
			AccessExclusive, AccessShare, Exclusive, RowExclusive, RowShare, Share, ShareRowExclusive, ShareUpdateExclusive, LockMode, 
			AliasParameter, ArgumentAssignment, ConfigurationParameterClause, ConflictAction, ConflictTarget, ForTypeClause, FromCurrentClause, 
			IndexExpressionName, MaterializedStatement, NotNullStatement, NotValid, OnConflictClause, OutputExpression, OwnedByName, 
			ParameterDefaultExpr, RowLevelSecurity, SetData, SetResetExpression, UsingIndex, WhenClause, ReturnExecuteCommand, ReturnNextExpression, ReturnQuery, 
			AdminRoleOption, ConnectionLimitOption, InGroupRoleOption, InRoleRoleOption, KeywordRoleOption, PasswordRoleOption, SysidRoleOption, 
			UserNameRoleOption, ValidUntilRoleOption, WithRoleOption, AsColumnDefinition },
			new int[] { LanguageKeyword, LanguageLiteral },
			new int[] { LockKeyShare, LockNoKeyUpdate, LockShare },
			new int[] { ValuesQuery },
			new int[] { NoWait, SkipLocked }
			};

			// A flattened descendant table made of consecutive records: a base tag, a count n,
			// then n dialect tags filed under that base. For example,
			// SqlTaggedConstants.AlterTableAttachPartition, 2 is followed by
			// AlterTableAttachPartition and AlterTableDetachPartition, and the next value,
			// SqlTaggedConstants.AlterTableStatement, starts a new record. One dialect tag can
			// appear under many bases: Delete is listed under Stat, Compound,
			// DataManipulationLanguage, DeleteStatement and Delete. Members are not limited to
			// named nodes; SetQuery has no compoundMap entry but appears in several records. Each
			// count must equal the number of tags that follow it, or a sequential read would take
			// a member for the next base.
			int[] otherInfo = new int[]
			{
			SqlTaggedConstants.AlterStatement, 6, AlterAggregate, AlterMaterializedView, AlterRoutineStatement, AlterSchemaStatement,
			AlterTableStatement, AlterTableTablespaceStatement,
			SqlTaggedConstants.DataDefinitionLanguage, 15, AlterAggregate, AlterMaterializedView, AlterRoutineStatement,
			AlterSchemaStatement, AlterTableStatement, AlterTableTablespaceStatement, CreateAggregateStatement, CreateFunction, CreateIndex,
			CreateDatabase, DropFunction, DropIndex, DropProcedure, RefreshMaterializedView, CreateProcedure,
			SqlTaggedConstants.Stat, 37, AlterAggregate, AlterMaterializedView, AlterRoutineStatement,
			AlterSchemaStatement, AlterTableStatement, AlterTableTablespaceStatement, AnalyzeStatement, CopyStatement,
			CreateAggregateStatement, CreateFunction, CreateIndex, CursorDeclare, CursorOpen, CursorOpenBound, DeallocatePrepared,
			PrepareStatement, Foreach, LockTable, AssignStat, CreateDatabase, Delete, DoStatement, DropFunction, DropIndex,
			DropProcedure, ForQueryOrExecute, PerformQuery, RefreshMaterializedView, SetClause, Stat, TableClause, CompoundStat,
			CreateProcedure, RaiseStat, NestedQuery, TruncateTableStatement, SetQuery,
			SqlTaggedConstants.Compound, 174, AlterAggregate, AlterMaterializedView, AlterRoutineStatement, AlterSchemaStatement,
			AddColumnTableConstraint, AddTableConstraintUsingIndex, AddTableElement, AlterColumnAddGenerated, AlterColumnDataTypeClause, 
			AlterColumnSetCompression, AlterColumnSetResetAttribute, AlterColumnSetStatistics, AlterColumnSetStorage, 
			AlterTableAccessMethod, AlterTableActionElement, AlterTableAttachPartition, AlterTableClusterOnIndex, AlterTableDetachPartition, 
			AlterTableEnableDisableRowLevel, AlterTableForceRowLevel, AlterTableInheritTable, AlterTableNotOf, 
			AlterTableOfTypeName, AlterTableOwnerTo, AlterTableReplicaIdentity, AlterTableSetLogged, AlterTableSetResetStorageParameter, 
			AlterTableSetSchema, AlterTableSetTablespace, AlterTableSetWithout, AlterTableStatement, AlterTableTablespaceStatement, 
			AlterTableValidateConstraint, DependsOnExtension, DropGenerationExpressionClause, DropIdentityPropertyClause, 
			DropTableConstraintDefinition, EnableDisableReplicaAlways, OwnerTo, OwnerToOption, RenameToOption, ResetOption, SetSchemaOption, AnalyzeStatement,
			CopyWhereClauseOption, CopyStatement, CreateAggregateStatement, CostClause, CreateFunction, LeakproofClause, ParallelClause, 
			ReturnBehaviorClause, RoutineBodyDollarTag, RowsClause, SupportFunctionClause, WindowRoutineClause, CreateIndex, TableIndexDefinition, 
			UnloggedStartOption, CheckColumnConstraint, ColumnConstraintGenerated, GeneratedAsStored, UniqueColumnConstraint, Inherits, 
			PartitionBy, PartitionByElement, TableSpace, Using, AsSubqueryTableContent, LikeOption, OfTypeName, PartitionOf, UnloggedTableScope,
			CheckTableConstraint, ExcludeConstraintDefinition, UniqueConstraintDefinition, WithViewParameters,
			CursorDeclare, CursorOpen, CursorOpenBound, Reference, AllPrivileges, AllSchemaPrivilegesObject, GrantedByBody, GroupRoleName,
			DeallocatePrepared, PrepareStatement, FunctionCast, IsDistinctFrom, LowerUpperSubscript, VariadicFunctionExpr, Foreach, SliceClause,
			TableOrQueryFactor, InsertValuesDefaultValues, LockTable, MergeDoNothingSpecification, AssignmentExpression, AssignStat, 
			ColumnCompression, ColumnStorage, CommonTableExpression, CreateDatabase, Delete, DoStatement, DropFunction, DropIndex, DropProcedure, 
			ExprByQuery, ForLockingClause, ForQueryOrExecute, ForRangeBody, InsertIntoBody, LimitClauseAll, LocalVariableDeclare, 
			NullPredicateIsOrNotNull, OnConstraintClause, OnlyTableClause, ParameterDeclarationValue, PercRowTypeOrTypeAttribute, PerformQuery, 
			RefreshMaterializedView, ReturningClause, ReturnsDataType, RowsFromStatement, SetClause, Stat, TableClause, TimestampLiteral, 
			TriggerExecuteFunction, UsingItem, PgTaggedConstants.UsingOperator, VariadicParameterMode, BetweenPredicatePart2, LikePredicate, Predicate, AtomicProcedureBody, 
			CompoundStat, CreateProcedure, ExternalSecurityClause, SetClauseRoutineCharacteristic, TransformClause, RaiseStat, IntoClause, 
			NestedQuery, OnExpression, SelectExpr, SetQuantifierDistinct, NameWithAsterisk, RevokeOperationOption, TruncateTableStatement, 
			ArraySizeType, ArrayType, BitStringLiteralExpr, BitVaryingType, DollarStringLiteralExpr, EStringLiteralExpr, GeometryType, GeometryTypeParameters, 
			ObjectIdentifierType, PseudoTypes, SimpleDataType, VarbitType, UpdateRowClause, UpdateTargetName, UpdateTargetOnly, 
			WithTableOption, BinaryOperatorBase, UnaryExpr, PgTaggedConstants.Compound, PgTaggedConstants.LanguageName, LockStrength, SetQuery, WaitOption,

			SqlTaggedConstants.AlterRoutineStatement, 1, AlterRoutineStatement,
			SqlTaggedConstants.AddColumnElement, 1, AddColumnTableConstraint,
			SqlTaggedConstants.AlterTableAction, 21, AddTableConstraintUsingIndex, AddTableElement, AlterTableAccessMethod,
			AlterTableActionElement, AlterTableAttachPartition, AlterTableClusterOnIndex, AlterTableDetachPartition,
			AlterTableEnableDisableRowLevel, AlterTableForceRowLevel, AlterTableInheritTable, AlterTableNotOf, 
			AlterTableOfTypeName, AlterTableOwnerTo, AlterTableReplicaIdentity, AlterTableSetLogged, AlterTableSetResetStorageParameter, 
			AlterTableSetSchema, AlterTableSetTablespace, AlterTableSetWithout, AlterTableValidateConstraint, EnableDisableReplicaAlways,
			SqlTaggedConstants.AddTableElement, 1, AddTableElement,
			SqlTaggedConstants.AlterColumnAction, 8, AlterColumnAddGenerated, AlterColumnDataTypeClause, AlterColumnSetCompression,
			AlterColumnSetResetAttribute, AlterColumnSetStatistics, AlterColumnSetStorage, DropGenerationExpressionClause, DropIdentityPropertyClause,
			SqlTaggedConstants.AlterColumnDataTypeClause, 1, AlterColumnDataTypeClause,
			SqlTaggedConstants.AlterTableAttachPartition, 2, AlterTableAttachPartition, AlterTableDetachPartition,
			SqlTaggedConstants.AlterTableStatement, 2, AlterTableStatement, AlterTableTablespaceStatement,
			SqlTaggedConstants.DropGenerationExpressionClause, 1, DropGenerationExpressionClause,
			SqlTaggedConstants.DropIdentityPropertyClause, 1, DropIdentityPropertyClause,
			SqlTaggedConstants.DropTableConstraintDefinition, 1, DropTableConstraintDefinition,
			SqlTaggedConstants.DropTableElement, 1, DropTableConstraintDefinition,
			SqlTaggedConstants.Query, 3, AnalyzeStatement, NestedQuery, SetQuery,
			SqlTaggedConstants.DataManipulationLanguage, 6, AnalyzeStatement, LockTable, Delete, NestedQuery, TruncateTableStatement, SetQuery,
			SqlTaggedConstants.Atom, 7, PgTaggedConstants.Keyword, PgTaggedConstants.Operator, PgTaggedConstants.Punctuator, TypeAliasKeyword, BitStringLiteral, DollarStringLiteral, EStringLiteral,
			SqlTaggedConstants.TypeAliasKeywordBase, 1, TypeAliasKeyword, 
			SqlTaggedConstants.Keyword, 1, TypeAliasKeyword, 
			SqlTaggedConstants.WhereClause, 1, CopyWhereClauseOption,
			SqlTaggedConstants.SelectBodyClause, 3, CopyWhereClauseOption, ForLockingClause, IntoClause,
			SqlTaggedConstants.CreateFunction, 1, CreateFunction,
			SqlTaggedConstants.RoutineBodyOptions, 1, RoutineBodyDollarTag,
			SqlTaggedConstants.CreateIndex, 1, CreateIndex,
			SqlTaggedConstants.TableIndexDefinition, 1, TableIndexDefinition,
			SqlTaggedConstants.IndexDefinition, 1, TableIndexDefinition,
			SqlTaggedConstants.StartOption, 1, UnloggedStartOption,
			SqlTaggedConstants.CheckColumnConstraint, 1, CheckColumnConstraint,
			SqlTaggedConstants.ColumnConstraint, 3, CheckColumnConstraint, ColumnConstraintGenerated, UniqueColumnConstraint, 
			SqlTaggedConstants.GeneratedClauseValue, 1, GeneratedAsStored,
			SqlTaggedConstants.UniqueColumnConstraint, 1, UniqueColumnConstraint,
			SqlTaggedConstants.PartitionBy, 1, PartitionBy,
			SqlTaggedConstants.AsSubqueryClause, 1, AsSubqueryTableContent,
			SqlTaggedConstants.TableContentsSource, 3, AsSubqueryTableContent, OfTypeName, PartitionOf,
			SqlTaggedConstants.TableLikeClauseOption, 1, LikeOption,
			SqlTaggedConstants.TableScope, 1, UnloggedTableScope,
			SqlTaggedConstants.CheckConstraintDefinition, 1, CheckTableConstraint,
			SqlTaggedConstants.TableConstraint, 3, CheckTableConstraint, ExcludeConstraintDefinition, UniqueConstraintDefinition, 
			SqlTaggedConstants.UniqueConstraintDefinition, 1, UniqueConstraintDefinition,
			SqlTaggedConstants.ViewSpecification, 1, WithViewParameters,
			SqlTaggedConstants.CursorDeclare, 1, CursorDeclare,
			SqlTaggedConstants.OpenStatement, 2, CursorOpen, CursorOpenBound,
			SqlTaggedConstants.Reference, 1, Reference,
			SqlTaggedConstants.AllPrivileges, 1, AllPrivileges,
			SqlTaggedConstants.AllSchemaPrivilegesObject, 1, AllSchemaPrivilegesObject,
			SqlTaggedConstants.GrantedByBody, 1, GrantedByBody,
			SqlTaggedConstants.RoleName, 1, GroupRoleName,
			SqlTaggedConstants.DeallocatePrepared, 1, DeallocatePrepared,
			SqlTaggedConstants.PrepareStatement, 1, PrepareStatement,
			SqlTaggedConstants.Cast, 1, FunctionCast,
			SqlTaggedConstants.Expr, 17, FunctionCast, IsDistinctFrom, LowerUpperSubscript, VariadicFunctionExpr, ExprByQuery, LimitClauseAll,
			TimestampLiteral, LikePredicate, Predicate, SelectExpr, ArraySizeType, BitStringLiteralExpr, DollarStringLiteralExpr, EStringLiteralExpr,
			UpdateRowClause, BinaryOperatorBase, UnaryExpr,
			SqlTaggedConstants.TableOrQueryFactor, 1, TableOrQueryFactor,
			SqlTaggedConstants.TableOrQueryFactorBase, 1, TableOrQueryFactor,
			SqlTaggedConstants.TableFactor, 2, TableOrQueryFactor, RowsFromStatement,
			SqlTaggedConstants.TableReference, 2, TableOrQueryFactor, RowsFromStatement,
			SqlTaggedConstants.FromElement, 2, TableOrQueryFactor, RowsFromStatement,
			SqlTaggedConstants.InsertValuesDefaultValues, 1, InsertValuesDefaultValues,
			SqlTaggedConstants.InsertIntoValues, 1, InsertValuesDefaultValues, 
			SqlTaggedConstants.MergeQuerySpecification, 1, MergeDoNothingSpecification,
			SqlTaggedConstants.CommonTableExpression, 1, CommonTableExpression,
			SqlTaggedConstants.WithElement, 1, CommonTableExpression,
			SqlTaggedConstants.CreateDatabase, 1, CreateDatabase,
			SqlTaggedConstants.DeleteStatement, 1, Delete,
			SqlTaggedConstants.Delete, 1, Delete,
			SqlTaggedConstants.DropFunction, 1, DropFunction,
			SqlTaggedConstants.DropStatement, 3, DropFunction, DropIndex, DropProcedure,
			SqlTaggedConstants.DropIndex, 1, DropIndex,
			SqlTaggedConstants.DropProcedure, 1, DropProcedure,
			SqlTaggedConstants.ExprByQuery, 1, ExprByQuery,
			SqlTaggedConstants.ForUpdate, 1, ForLockingClause,
			SqlTaggedConstants.ForRangeBody, 1, ForRangeBody,
			SqlTaggedConstants.BaseForBody, 1, ForRangeBody,
			SqlTaggedConstants.InsertIntoBody, 1, InsertIntoBody,
			SqlTaggedConstants.InsertStatementBody, 1, InsertIntoBody,
			SqlTaggedConstants.LocalVariableDeclare, 1, LocalVariableDeclare,
			SqlTaggedConstants.NullPredicateOption, 1, NullPredicateIsOrNotNull,
			SqlTaggedConstants.UpdateOption, 2, OnConstraintClause, ReturningClause, 
			SqlTaggedConstants.ParameterDeclarationValue, 1, ParameterDeclarationValue,
			SqlTaggedConstants.ParameterDeclaration, 1, ParameterDeclarationValue,
			SqlTaggedConstants.TypeAttribute, 1, PercRowTypeOrTypeAttribute,
			SqlTaggedConstants.ReturnsDataType, 1, ReturnsDataType,
			SqlTaggedConstants.ReturnsType, 1, ReturnsDataType,
			SqlTaggedConstants.TimestampLiteral, 1, TimestampLiteral,
			SqlTaggedConstants.LiteralExpr, 1, TimestampLiteral,
			SqlTaggedConstants.TriggeredStatement, 1, TriggerExecuteFunction,
			SqlTaggedConstants.UsingItem, 1, UsingItem,
			SqlTaggedConstants.Direction, 1, PgTaggedConstants.UsingOperator,
			SqlTaggedConstants.BaseParameterMode, 1, VariadicParameterMode,
			SqlTaggedConstants.BetweenPredicatePart2, 1, BetweenPredicatePart2,
			SqlTaggedConstants.Predicate, 2, LikePredicate, Predicate,
			SqlTaggedConstants.RoutineBody, 1, AtomicProcedureBody, 
			SqlTaggedConstants.CompoundStat, 1, CompoundStat,
			SqlTaggedConstants.CreateProcedure, 1, CreateProcedure,
			SqlTaggedConstants.Raise, 1, RaiseStat,
			SqlTaggedConstants.Into, 1, IntoClause,
			SqlTaggedConstants.NestedQuery, 1, NestedQuery,
			SqlTaggedConstants.SetQuery, 2, NestedQuery, SetQuery,
			SqlTaggedConstants.SelectExpr, 1, SelectExpr,
			SqlTaggedConstants.SetQuantifierDistinct, 1, SetQuantifierDistinct,
			SqlTaggedConstants.SetQuantifier, 1, SetQuantifierDistinct,
			SqlTaggedConstants.Name, 1, NameWithAsterisk, 
			SqlTaggedConstants.RevokeOperationOption, 1, RevokeOperationOption,
			SqlTaggedConstants.TruncateTableStatement, 1, TruncateTableStatement,
			SqlTaggedConstants.DataType, 7, ArrayType, BitVaryingType, GeometryType, ObjectIdentifierType,
			PseudoTypes, SimpleDataType, VarbitType,
			SqlTaggedConstants.SimpleDataType, 1, SimpleDataType,
			SqlTaggedConstants.UpdateTargetName, 1, UpdateTargetName,
			SqlTaggedConstants.UpdateTarget, 2, UpdateTargetName, UpdateTargetOnly, 
			SqlTaggedConstants.LanguageName, 1, PgTaggedConstants.LanguageName,
			SqlTaggedConstants.LockStrengthBase, 1, LockStrength
			
			
			};

			// Node names stored as plain strings, so renaming a tag constant does not update them
			// and the compiler cannot catch the mismatch. Positions follow compoundMap's values;
			// for example, the map gives "AlterAggregate" 0, "AlterMaterializedView" 1 and
			// "AlterViewTablespaceStatement" 2, matching the first three entries here.
			// "UsingOperator" is written without qualification here, although compoundSets refers
			// to the tag as PgTaggedConstants.UsingOperator. Keyword and literal tags from the
			// second run of compoundSets have no name in this list.
			string[] interestingNames = new string[]
			{
			"AlterAggregate", "AlterMaterializedView", "AlterViewTablespaceStatement", "AlterRoutineStatement", "AlterSchemaStatement", "AddColumnTableConstraint",
			"AddTableConstraintUsingIndex", "AddTableElement", "AlterColumnAddGenerated", "AlterColumnDataTypeClause", "AlterColumnSetCompression",
			"AlterColumnSetResetAttribute", "AlterColumnSetStatistics", "AlterColumnSetStorage", "AlterTableAccessMethod", "AlterTableActionElement",
			"AlterTableAttachPartition", "AlterTableClusterOnIndex", "AlterTableDetachPartition", "AlterTableEnableDisableRowLevel",
			"AlterTableEnableDisableRule", "AlterTableEnableDisableTrigger", "AlterTableEnableDisableTriggerValue", "AlterTableForceRowLevel",
			"AlterTableInheritTable", "AlterTableNotOf", "AlterTableOfTypeName", "AlterTableOwnerTo", "AlterTableReplicaIdentity",
			"AlterTableSetLogged", "AlterTableSetResetStorageParameter", "AlterTableSetSchema", "AlterTableSetTablespace", "AlterTableSetWithout",
			"AlterTableStatement", "AlterTableTablespaceStatement", "AlterTableValidateConstraint", "DependsOnExtension", "DropGenerationExpressionClause",
			"DropIdentityPropertyClause", "DropTableConstraintDefinition", "EnableDisableReplicaAlways", "OwnerTo", "OwnerToOption", "RenameToOption",
			"ResetOption", "SetSchema", "SetSchemaOption", "AddValue", "AfterOrBeforeStatement", "AlterAttributeElement", "RenameAttributeTo", "RenameValue",
			"AlterViewAlterColumn", "AlterViewAlterColumnDrop", "AlterViewAlterColumnSet", "AlterViewOwnerTo", "AlterViewRename", "AlterViewSetResetExpression",
			"AlterViewSetSchema", "AnalyzeSkipLocked", "AnalyzeSpecification", "AnalyzeStatement", "AnalyzeTableColumn", "AnalyzeVerbose",
			"AggregateSignatureAll", "AggregateSignatureArgType", "AggregateSignatureOrderBy", "CommentOnAccess", "CommentOnAggregate", "CommentOnCast",
			"CommentOnConstraint", "CommentOnEvent", "CommentOnForeign", "CommentOnLanguage", "CommentOnLargeObject", "CommentOnObject", "CommentOnObjectOn",
			"CommentOnOperator", "CommentOnOperatorFunction", "CommentOnOperatorUsing", "CommentOnText", "CommentOnTransform", "CopyCsvForceNotNull",
			"CopyCsvForceQuote", "CopyFromProgram", "CopyFromStdin", "CopyFromStdout", "CopyWithDelimiter", "CopyWithEncoding", "CopyWithEscape",
			"CopyWithForceNotNull", "CopyWithForceNull", "CopyWithForceQuote", "CopyWithFormat", "CopyWithFreeze", "CopyWithHeader", "CopyWithHeaderExpr",
			"CopyWithNull", "CopyWithQuote", "CopyBinaryOption", "CopyCsvClauseOption", "CopyDelimitersOption", "CopyFromOrToClauseOption",
			"CopyWhereClauseOption", "CopyWithClauseOption", "CopyWithOption", "CopyColumnOption", "CopyQueryOption", "CopyStatement",
			"AggregateArgument", "AggregateArgumentListClause", "AggregateExpressionOption", "AggregateFinalFuncModifyOption", "AggregateNameOption",
			"AggregateOption", "AggregateParallelOption", "AggregateTypeOption", "AggregateOptionClause", "AggregateOrderBy", "CreateAggregateStatement",
			"EncodingAttribute", "OwnerAttribute", "CostClause", "CreateFunction", "LeakproofClause", "ParallelClause", "ReturnBehaviorClause",
			"RoutineBodyDollarTag", "RowsClause", "SupportFunctionClause", "WindowRoutineClause", "CreateGroup", "CreateIndex", "NullsDistinctOption",
			"OpClass", "TableIndexDefinition", "UnloggedStartOption", "CheckColumnConstraint", "ColumnConstraintDeferrable", "ColumnConstraintGenerated",
			"ColumnConstraintInitially", "GeneratedAsStored", "NoInheritOption", "UniqueColumnConstraint", "DropCommitAction", "Inherits", "PartitionBy",
			"PartitionByElement", "TableSpace", "Using", "WithClause", "WithOutClause", "IncludeParameter", "UsingParameter", "WithParameter", "AsSubqueryTableContent",
			"BoundExpr", "BoundSpecFromTo", "BoundSpecFromToBody", "BoundSpecIn", "BoundSpecWith", "Default", "ExcludeElement", "ForValues", "LikeOption",
			"NullsClause", "OfTypeName", "PartitionOf", "UnloggedTableScope", "WithOptions", "CheckTableConstraint", "ExcludeBody", "ExcludeConstraintDefinition",
			"UniqueConstraintDefinition", "UsingIndexMethod", "CreateUser", "WithViewParameters", "CursorDeclare", "CursorOpen", "CursorOpenBound",
			"CursorOpenBoundValue", "Reference", "ActionValue", "AllPrivileges", "AllSchemaPrivilegesObject", "AlterSystemPrivilege",
			"ForeignDataWrapperPrivileges", "ForeignServerPrivileges", "GrantedByBody", "GroupRoleName", "LargeObjectPrivileges", "RoleSpecification",
			"WithAdminOption", "DeallocatePrepared", "PrepareStatement", "FunctionCast", "IsDistinctFrom", "LowerUpperSubscript", "VariadicFunctionExpr",
			"Foreach", "SliceClause", "TableOrQueryFactor", "InsertValuesDefaultValues", "AccessExclusive", "AccessShare", "Exclusive", "RowExclusive",
			"RowShare", "Share", "ShareRowExclusive", "ShareUpdateExclusive", "LockMode", "LockTable", "MergeDoNothingSpecification",
			"AdjacentOperator", "AllTopKeyOperator", "AndQueryOperator", "AnyTopKeyOperator", "ArePararellOperator", "ArePerpendicularOperator", "AreTheSameOperator",
			"ClosestPointOperator", "DeleteFieldOperator", "DistanceBetweenOperator", "ExclusiveOrOperator", "ExponentiationOperator", "ExtendAboveOperator",
			"ExtendBelowOperator", "ExtendLeftOperator", "ExtendRightOperator", "ExtractNOperator", "ExtractNTextOperator", "ExtractSubObjectOperator",
			"ExtractSubObjectTextOperator", "IsAboveOperator", "IsBelowOperator", "IsTopKeyOperator", "LeftContainedOperator", "MatchInsensitiveOperator",
			"MatchQueryOperator", "MatchSensitiveOperator", "NotMatchInsensitiveOperator", "NotMatchSensitiveOperator", "ObjectIntersectOperator",
			"PathAnyItemOperator", "PathCheckOperator", "RightContainedOperator", "StrictAboveOperator", "StrictBelowOperator", "SubNetLeftEqualOperator",
			"SubNetRightEqualOperator", "UserDefinedOperation", "AbsoluteOperator", "CenterPointOperator", "CubeRootOperator", "IsHorizontalOperator",
			"IsVerticalOperator", "NegatesQueryOperator", "NumberOfPointsOperator", "SquareRootOperator", "TotalLengthOperator", "AliasParameter",
			"ArgumentAssignment", "AssignmentExpression", "AssignStat", "ColumnCompression", "ColumnStorage", "CommonTableExpression",
			"ConfigurationParameterClause", "ConflictAction", "ConflictTarget", "CreateDatabase", "Delete", "DoStatement", "DropFunction", "DropIndex",
			"DropProcedure", "ExprByQuery", "ForLockingClause", "ForQueryOrExecute", "ForRangeBody", "ForTypeClause", "FromCurrentClause",
			"IndexExpressionName", "InsertIntoBody", "LanguageKeyword", "LanguageLiteral", "LimitClauseAll", "LocalVariableDeclare", "LockKeyShare",
			"LockNoKeyUpdate", "LockShare", "MaterializedStatement", "NotNullStatement", "NotValid", "NoWait", "NullPredicateIsOrNotNull", "OnConflictClause",
			"OnConstraintClause", "OnlyTableClause", "OutputExpression", "OwnedByName", "ParameterDeclarationValue", "ParameterDefaultExpr",
			"PercRowTypeOrTypeAttribute", "PerformQuery", "RefreshMaterializedView", "ReturningClause", "ReturnsDataType", "RowLevelSecurity",
			"RowsFromStatement", "SetClause", "SetData", "SetResetExpression", "SkipLocked", "Stat", "TableClause", "TimestampLiteral", "TriggerExecuteFunction",
			"UsingIndex", "UsingItem", "UsingOperator", "ValuesQuery", "VariadicParameterMode", "WhenClause", "BetweenPredicatePart2", "LikePredicate",
			"Predicate", "AtomicProcedureBody", "CompoundStat", "CreateProcedure", "ExternalSecurityClause", "SetClauseRoutineCharacteristic",
			 "TransformClause", "RaiseStat", "ReturnExecuteCommand", "ReturnNextExpression", "ReturnQuery", "AdminRoleOption", "ConnectionLimitOption",
			"InGroupRoleOption", "InRoleRoleOption", "KeywordRoleOption", "PasswordRoleOption", "SysidRoleOption", "UserNameRoleOption", "ValidUntilRoleOption",
			"WithRoleOption", "AsColumnDefinition", "IntoClause", "NestedQuery", "OnExpression", "SelectExpr", "SetQuantifierDistinct", "NameWithAsterisk",
			"RevokeOperationOption", "TruncateTableStatement", "ArraySizeType", "ArrayType", "BitStringLiteralExpr", "BitVaryingType", "DollarStringLiteralExpr",
			"EStringLiteralExpr", "GeometryType", "GeometryTypeParameters", "ObjectIdentifierType", "PseudoTypes", "SimpleDataType", "VarbitType",
			"UpdateRowClause", "UpdateTargetName", "UpdateTargetOnly"
			};

			// Maps each node name to its index. Values count up by one from {"AlterAggregate", 0}
			// to {"UpdateTargetOnly", 372}, in the same order as interestingNames and the leading
			// singleton arrays of compoundSets. The collection initializer calls Add, so a
			// repeated key throws ArgumentException when this method runs instead of overwriting.
			// Keys use the default string comparer and are matched case-sensitively and ordinally,
			// so "alteraggregate" finds nothing. Reading a name absent from the map, such as a
			// keyword tag's name, through the indexer throws KeyNotFoundException.
			var compoundMap = new Dictionary<string, int>()
			{
			{"AlterAggregate", 0}, {"AlterMaterializedView", 1}, {"AlterViewTablespaceStatement", 2}, {"AlterRoutineStatement", 3}, {"AlterSchemaStatement", 4}, {"AddColumnTableConstraint", 5},
			{"AddTableConstraintUsingIndex", 6}, {"AddTableElement", 7}, {"AlterColumnAddGenerated", 8}, {"AlterColumnDataTypeClause", 9}, {"AlterColumnSetCompression", 10}, {"AlterColumnSetResetAttribute", 11},
			{"AlterColumnSetStatistics", 12}, {"AlterColumnSetStorage", 13}, {"AlterTableAccessMethod", 14}, {"AlterTableActionElement", 15}, {"AlterTableAttachPartition", 16}, {"AlterTableClusterOnIndex", 17}, {"AlterTableDetachPartition", 18},
			{"AlterTableEnableDisableRowLevel", 19}, {"AlterTableEnableDisableRule", 20}, {"AlterTableEnableDisableTrigger", 21}, {"AlterTableEnableDisableTriggerValue", 22}, {"AlterTableForceRowLevel", 23}, {"AlterTableInheritTable", 24},
			{"AlterTableNotOf", 25}, {"AlterTableOfTypeName", 26}, {"AlterTableOwnerTo", 27}, {"AlterTableReplicaIdentity", 28}, {"AlterTableSetLogged", 29}, {"AlterTableSetResetStorageParameter", 30}, {"AlterTableSetSchema", 31}, {"AlterTableSetTablespace", 32}, {"AlterTableSetWithout", 33}, {"AlterTableStatement", 34}, {"AlterTableTablespaceStatement", 35},
			{"AlterTableValidateConstraint", 36}, {"DependsOnExtension", 37}, {"DropGenerationExpressionClause", 38}, {"DropIdentityPropertyClause", 39}, {"DropTableConstraintDefinition", 40}, {"EnableDisableReplicaAlways", 41}, {"OwnerTo", 42},
			{"OwnerToOption", 43}, {"RenameToOption", 44}, {"ResetOption", 45}, {"SetSchema", 46}, {"SetSchemaOption", 47}, {"AddValue", 48}, {"AfterOrBeforeStatement", 49}, {"AlterAttributeElement", 50}, {"RenameAttributeTo", 51}, {"RenameValue", 52},
			{"AlterViewAlterColumn", 53}, {"AlterViewAlterColumnDrop", 54}, {"AlterViewAlterColumnSet", 55}, {"AlterViewOwnerTo", 56}, {"AlterViewRename", 57}, {"AlterViewSetResetExpression",58},
			{"AlterViewSetSchema", 59}, {"AnalyzeSkipLocked",60}, {"AnalyzeSpecification",61}, {"AnalyzeStatement", 62}, {"AnalyzeTableColumn", 63}, {"AnalyzeVerbose", 64},
			{"AggregateSignatureAll", 65}, {"AggregateSignatureArgType", 66}, {"AggregateSignatureOrderBy", 67}, {"CommentOnAccess", 68}, {"CommentOnAggregate", 69}, {"CommentOnCast", 70},
			{"CommentOnConstraint", 71}, {"CommentOnEvent", 72}, {"CommentOnForeign", 73}, {"CommentOnLanguage", 74}, {"CommentOnLargeObject", 75}, {"CommentOnObject", 76},
			{"CommentOnObjectOn", 77}, {"CommentOnOperator", 78}, {"CommentOnOperatorFunction", 79}, {"CommentOnOperatorUsing", 80}, {"CommentOnText", 81}, {"CommentOnTransform", 82},
			{"CopyCsvForceNotNull", 83}, {"CopyCsvForceQuote", 84}, {"CopyFromProgram", 85}, {"CopyFromStdin", 86}, {"CopyFromStdout", 87}, {"CopyWithDelimiter", 88},
			{"CopyWithEncoding", 89}, {"CopyWithEscape", 90}, {"CopyWithForceNotNull", 91}, {"CopyWithForceNull", 92}, {"CopyWithForceQuote", 93}, {"CopyWithFormat", 94},
			{"CopyWithFreeze", 95}, {"CopyWithHeader", 96}, {"CopyWithHeaderExpr", 97}, {"CopyWithNull", 98}, {"CopyWithQuote", 99}, {"CopyBinaryOption", 100},
			{"CopyCsvClauseOption", 101}, {"CopyDelimitersOption", 102}, {"CopyFromOrToClauseOption", 103}, {"CopyWhereClauseOption", 104}, {"CopyWithClauseOption", 105}, {"CopyWithOption", 106},
			{"CopyColumnOption", 107}, {"CopyQueryOption", 108}, {"CopyStatement", 109}, {"AggregateArgument", 110}, {"AggregateArgumentListClause", 111}, {"AggregateExpressionOption", 112},
			{"AggregateFinalFuncModifyOption", 113}, {"AggregateNameOption", 114}, {"AggregateOption", 115}, {"AggregateParallelOption", 116}, {"AggregateTypeOption", 117}, {"AggregateOptionClause", 118},
			{"AggregateOrderBy", 119}, {"CreateAggregateStatement", 120}, {"EncodingAttribute", 121}, {"OwnerAttribute", 122}, {"CostClause", 123}, {"CreateFunction", 124},
			{"LeakproofClause", 125}, {"ParallelClause", 126}, {"ReturnBehaviorClause", 127}, {"RoutineBodyDollarTag", 128}, {"RowsClause", 129}, {"SupportFunctionClause", 130},
			{"WindowRoutineClause", 131}, {"CreateGroup", 132}, {"CreateIndex", 133}, {"NullsDistinctOption", 134}, {"OpClass", 135}, {"TableIndexDefinition", 136},
			{"UnloggedStartOption", 137}, {"CheckColumnConstraint", 138}, {"ColumnConstraintDeferrable", 139}, {"ColumnConstraintGenerated", 140}, {"ColumnConstraintInitially", 141}, {"GeneratedAsStored", 142},
			{"NoInheritOption", 143}, {"UniqueColumnConstraint", 144}, {"DropCommitAction", 145}, {"Inherits", 146}, {"PartitionBy", 147}, {"PartitionByElement", 148},
			{"TableSpace", 149}, {"Using", 150}, {"WithClause", 151}, {"WithOutClause", 152}, {"IncludeParameter", 153}, {"UsingParameter", 154}, {"WithParameter", 155}, {"AsSubqueryTableContent", 156},
			{"BoundExpr", 157}, {"BoundSpecFromTo", 158}, {"BoundSpecFromToBody", 159}, {"BoundSpecIn", 160}, {"BoundSpecWith", 161}, {"Default", 162},
			{"ExcludeElement", 163}, {"ForValues", 164},{"LikeOption", 165}, {"NullsClause", 166}, {"OfTypeName", 167}, {"PartitionOf", 168}, {"UnloggedTableScope", 169}, {"WithOptions", 170},
			{"CheckTableConstraint", 171}, {"ExcludeBody", 172}, {"ExcludeConstraintDefinition", 173}, {"UniqueConstraintDefinition", 174}, {"UsingIndexMethod", 175}, {"CreateUser", 176}, 
			{"WithViewParameters", 177}, {"CursorDeclare", 178}, {"CursorOpen", 179}, {"CursorOpenBound", 180},{"CursorOpenBoundValue", 181}, 
			{"Reference", 182}, {"ActionValue", 183}, {"AllPrivileges", 184}, {"AllSchemaPrivilegesObject", 185}, {"AlterSystemPrivilege", 186}, {"ForeignDataWrapperPrivileges", 187},
			{"ForeignServerPrivileges", 188}, {"GrantedByBody", 189}, {"GroupRoleName", 190}, {"LargeObjectPrivileges", 191}, {"RoleSpecification", 192}, {"WithAdminOption", 193},
			{"DeallocatePrepared", 194}, {"PrepareStatement", 195}, {"FunctionCast", 196}, {"IsDistinctFrom", 197}, {"LowerUpperSubscript", 198}, {"VariadicFunctionExpr", 199}, 
			{"Foreach", 200}, {"SliceClause", 201}, {"TableOrQueryFactor", 202}, {"InsertValuesDefaultValues", 203}, {"AccessExclusive", 204}, {"AccessShare", 205},
			{"Exclusive", 206}, {"RowExclusive", 207}, {"RowShare", 208}, {"Share", 209}, {"ShareRowExclusive", 210}, {"ShareUpdateExclusive", 211}, {"LockMode", 212}, 
			{"LockTable", 213}, {"MergeDoNothingSpecification", 214}, {"AdjacentOperator", 215}, {"AllTopKeyOperator", 216}, {"AndQueryOperator", 217}, {"AnyTopKeyOperator", 218}, {"ArePararellOperator", 219},
			{"ArePerpendicularOperator", 220}, {"AreTheSameOperator", 221}, {"ClosestPointOperator", 222}, {"DeleteFieldOperator", 223}, {"DistanceBetweenOperator", 224}, {"ExclusiveOrOperator", 225},
			{"ExponentiationOperator", 226}, {"ExtendAboveOperator", 227}, {"ExtendBelowOperator", 228}, {"ExtendLeftOperator", 229}, {"ExtendRightOperator", 230}, {"ExtractNOperator", 231},
			{"ExtractNTextOperator", 232}, {"ExtractSubObjectOperator", 233}, {"ExtractSubObjectTextOperator", 234}, {"IsAboveOperator", 235}, {"IsBelowOperator", 236}, {"IsTopKeyOperator", 237},
			{"LeftContainedOperator", 238}, {"MatchInsensitiveOperator", 239}, {"MatchQueryOperator", 240}, {"MatchSensitiveOperator", 241}, {"NotMatchInsensitiveOperator", 242},
			{"NotMatchSensitiveOperator", 243},{"ObjectIntersectOperator", 244}, {"PathAnyItemOperator", 245}, {"PathCheckOperator", 246}, {"RightContainedOperator", 247}, {"StrictAboveOperator", 248}, {"StrictBelowOperator", 249},
			{"SubNetLeftEqualOperator", 250}, {"SubNetRightEqualOperator", 251}, {"UserDefinedOperation", 252}, {"AbsoluteOperator", 253},
			{"CenterPointOperator", 254}, {"CubeRootOperator", 255}, {"IsHorizontalOperator", 256}, {"IsVerticalOperator", 257}, {"NegatesQueryOperator", 258}, {"NumberOfPointsOperator", 259}, {"SquareRootOperator", 260},
			{"TotalLengthOperator", 261}, {"AliasParameter", 262}, {"ArgumentAssignment", 263}, {"AssignmentExpression", 264}, {"AssignStat", 265}, {"ColumnCompression", 266}, {"ColumnStorage", 267},
			{"CommonTableExpression", 268}, {"ConfigurationParameterClause", 269}, {"ConflictAction", 270}, {"ConflictTarget", 271}, {"CreateDatabase", 272}, {"Delete", 273}, {"DoStatement", 274},
			{"DropFunction", 275}, {"DropIndex", 276}, {"DropProcedure", 277}, {"ExprByQuery", 278}, {"ForLockingClause", 279}, {"ForQueryOrExecute", 280}, {"ForRangeBody", 281}, {"ForTypeClause", 282},
			{"FromCurrentClause", 283}, {"IndexExpressionName", 284}, {"InsertIntoBody", 285}, {"LanguageKeyword", 286}, {"LanguageLiteral", 287}, {"LimitClauseAll", 288}, {"LocalVariableDeclare", 289},{"LockKeyShare", 290}, {"LockNoKeyUpdate", 291}, {"LockShare", 292},
			{"MaterializedStatement", 293}, {"NotNullStatement", 294}, {"NotValid", 295}, {"NoWait", 296}, {"NullPredicateIsOrNotNull", 297}, {"OnConflictClause", 298}, {"OnConstraintClause", 299},
			{"OnlyTableClause", 300}, {"OutputExpression", 301}, {"OwnedByName", 302}, {"ParameterDeclarationValue", 303}, {"ParameterDefaultExpr", 304}, {"PercRowTypeOrTypeAttribute", 305},
			{"PerformQuery", 306}, {"RefreshMaterializedView", 307}, {"ReturningClause", 308}, {"ReturnsDataType", 309}, {"RowLevelSecurity", 310}, {"RowsFromStatement", 311}, {"SetClause", 312}, {"SetData", 313},
			{"SetResetExpression", 314}, {"SkipLocked", 315}, {"Stat", 316}, {"TableClause", 317}, {"TimestampLiteral", 318}, {"TriggerExecuteFunction", 319}, {"UsingIndex", 320}, {"UsingItem", 321}, {"UsingOperator", 322},
			{"ValuesQuery", 323}, {"VariadicParameterMode", 324}, {"WhenClause", 325}, {"BetweenPredicatePart2", 326}, {"LikePredicate", 327}, {"Predicate", 328}, {"AtomicProcedureBody", 329}, {"CompoundStat", 330},
			{"CreateProcedure", 331}, {"ExternalSecurityClause", 332}, {"SetClauseRoutineCharacteristic", 333}, {"TransformClause", 334}, {"RaiseStat", 335}, {"ReturnExecuteCommand", 336}, {"ReturnNextExpression", 337},
			{"ReturnQuery", 338}, {"AdminRoleOption", 339}, {"ConnectionLimitOption", 340}, {"InGroupRoleOption", 341}, {"InRoleRoleOption", 342}, {"KeywordRoleOption", 343},
			{"PasswordRoleOption", 344}, {"SysidRoleOption", 345}, {"UserNameRoleOption", 346}, {"ValidUntilRoleOption", 347}, {"WithRoleOption", 348}, {"AsColumnDefinition", 349}, {"IntoClause", 350},
			{"NestedQuery", 351}, {"OnExpression", 352}, {"SelectExpr", 353}, {"SetQuantifierDistinct", 354}, {"NameWithAsterisk", 355}, {"RevokeOperationOption", 356}, {"TruncateTableStatement", 357}, {"ArraySizeType", 358},
			{"ArrayType", 359}, {"BitStringLiteralExpr", 360}, {"BitVaryingType", 361}, {"DollarStringLiteralExpr", 362}, {"EStringLiteralExpr", 363}, {"GeometryType", 364},
			{"GeometryTypeParameters", 365}, {"ObjectIdentifierType", 366}, {"PseudoTypes", 367}, {"SimpleDataType", 368}, {"VarbitType", 369}, {"UpdateRowClause", 370}, {"UpdateTargetName", 371}, {"UpdateTargetOnly", 372}

			};

			// Assigns the out parameter, so the caller's variable already holds the result before
			// the ref is returned. Parent is the ANSI SQL services Instance as it stands when this
			// method runs. Extent and LastNodeType are fixed literals that none of the tables
			// above compute. Note the renames between locals and properties: otherInfo becomes
			// DescendantsInfo and interestingNames becomes CompoundNames.
			setup = new LanguageSetup()
			{
				Parent = Miberia.AnsiSql.AST.SqlLanguageServices.Instance,
				Extent = 1,
				LastNodeType = 425,
				CompoundSets = compoundSets,
				DescendantsInfo = otherInfo,
				CompoundNames = interestingNames,
				CompoundMap = compoundMap,
				Prefix = "Pg"
			};

			// Returns a reference to the caller's own variable that the out parameter just filled,
			// so a caller that binds the result to a ref local aliases that same variable. The
			// compiler accepts this return only because of [UnscopedRef] on the parameter.
			return ref setup;
		}

		/// <summary>
		/// Called once from the static constructor, after Instance has been assigned. It returns
		/// the default Nil, which the static constructor stores in InitToken so that the call can
		/// appear in an assignment.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static Nil Init()
		{
			// The count 53 is a literal and is not computed from the tables in
			// CreateLanguageSetup. Adding or removing entries there leaves this value unchanged.
			RegisterNonCompoundCount(53);
			return default;
		}

		/// <summary>
		/// Returns a new PgTemplateReader on every call. Nothing is cached here, unlike the
		/// pretty-printer template below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TemplateReader GetTemplateReader() => new PgTemplateReader();

		/// <summary>
		/// On the first call, reads "PgTemplate.pp" through ReadTemplate&lt;PgPrettyPrinter&gt; and
		/// stores the result in the inherited template field. Later calls return the stored object,
		/// because ?? evaluates its right side only when template is null. If the read returns
		/// null, the field stays null and the next call reads the template again.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override SingleLanguageTemplate GetPrettyPrinterTemplate()
			=> template ?? (template = ReadTemplate<PgPrettyPrinter>("PgTemplate.pp"));

		/// <summary>
		/// Forwards the language-set-updated hook to PgPrettyPrinter.Reset. Because this is a
		/// static call, it resets state on the PgPrettyPrinter type and touches nothing held by
		/// this object.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override void OnLanguageSetUpdated() => PgPrettyPrinter.Reset();

		/// <summary>
		/// Every read returns the static PgPrettyPrinter.Instance, so all users of this service
		/// share the same printer object and nothing is created per call.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override IPrettyPrinter PrettyPrinter => PgPrettyPrinter.Instance;

		/// <summary>
		/// Assigned once by the static constructor to a new PgLanguageServices. The field is public
		/// and not readonly, so other code can replace it later. A first access from outside the
		/// type triggers the static constructor, which performs this assignment before the value is
		/// read.
		/// </summary>
		public static PgLanguageServices Instance;
		/// <summary>
		/// Holds the Nil that Init returns; the value carries no data. Accessing it, like any
		/// static member access, first runs the static constructor and therefore Init.
		/// </summary>
		internal static Nil InitToken;

		/// <summary>
		/// C# runs this once per type, before the first instance is created or any static member is
		/// used. Instance is created first so that it already exists while Init runs; reversing the
		/// two statements would run Init while Instance is still null.
		/// </summary>
		static PgLanguageServices() { Instance = new(); InitToken = Init(); }
	}
}
