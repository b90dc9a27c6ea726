/*
 * Maps a pair of numbers, languageExtent and astType, to a newly built delegate object for one
 * numbered AST type of the dialect marked Pg, extending the ANSI SQL provider this class derives
 * from. For extent 1, a flat switch over astType picks one concrete delegate type and constructs
 * it from the provider itself and the caller's visitor request. Any other extent, and any astType
 * the switch does not list, goes unchanged to the base class's CreateDelegate. The number is the
 * only link between a node kind and its delegate, so each label must stay paired with its type.
 * The method stores no state of its own between calls.
 */
namespace Miberia.Pg.Sql.Ast
{
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateProviderRootAttribute(1, 426)]
	public abstract partial class PgDelegateProvider<TContext>
		: Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Returns a new delegate for the node type named by astType within languageExtent. The
		/// provider passes itself as the first constructor argument, so every delegate built here
		/// gets a reference to this instance along with the caller's request. Because the method is
		/// a protected override, a derived provider can override it again and call this version as
		/// its base to reuse the whole table. Example: (1, 109, r) yields new
		/// CopyStatementDelegate(this, r), while (1, 426, r) and (2, 109, r) both go to the base
		/// method with their arguments untouched.
		/// </summary>
		protected override Zenletia.Common.Tools.IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, Zenletia.Common.Visitor.VisitorRequest request){
			// Only this one extent value is handled here, and the test is exact equality. Any
			// other value, including 0 or a negative number, skips the whole switch and reaches
			// the final base call.
			if(languageExtent == 1) // Pg
			{
				// The switch has no default label and every case returns directly, so a matched
				// case never falls through to another case or to the base call; only an unmatched
				// astType leaves the switch. Across its cases it covers every integer from 0
				// through 425 with no gap, each exactly once, since C# rejects duplicate case
				// labels. A new label must therefore be 426 or higher, or it would clash with an
				// existing one.
				switch(astType)
				{
					// The cases do not appear in numeric order. 0 through 64 come first, then the
					// block 373 through 420, then 65 onward, and 421 to 425 each sit singly among
					// the lower-numbered cases. Source order has no effect on which case runs,
					// because dispatch is by value, so search for a number rather than rely on its
					// position.
					case 0:
					{
						// Each case constructs a fresh object from the same two arguments and
						// caches nothing. Two calls with equal arguments therefore return two
						// distinct instances.
						return new AlterAggregateDelegate(this, request);
					}
					case 1:
					{
						return new AlterMaterializedViewDelegate(this, request);
					}
					case 2:
					{
						return new AlterViewTablespaceStatementDelegate(this, request);
					}
					case 3:
					{
						return new AlterRoutineStatementDelegate(this, request);
					}
					case 4:
					{
						return new AlterSchemaStatementDelegate(this, request);
					}
					case 5:
					{
						return new AddColumnTableConstraintDelegate(this, request);
					}
					case 6:
					{
						return new AddTableConstraintUsingIndexDelegate(this, request);
					}
					case 7:
					{
						return new AddTableElementDelegate(this, request);
					}
					case 8:
					{
						return new AlterColumnAddGeneratedDelegate(this, request);
					}
					case 9:
					{
						return new AlterColumnDataTypeClauseDelegate(this, request);
					}
					case 10:
					{
						// The AlterColumn-prefixed types fill labels 8 through 13. Storage also
						// appears in the names AlterColumnSetStorageDelegate at 13,
						// ColumnStorageDelegate at 267 and SetStorageKeywordDelegate at 418, which
						// are three separate types under three separate numbers.
						return new AlterColumnSetCompressionDelegate(this, request);
					}
					case 11:
					{
						// SetReset recurs in the names of distinct types:
						// AlterColumnSetResetAttributeDelegate here at 11,
						// AlterTableSetResetStorageParameterDelegate at 30,
						// AlterViewSetResetExpressionDelegate at 58, SetResetExpressionDelegate at
						// 314 and SetResetKeywordDelegate at 417. Only the label decides which one
						// is built.
						return new AlterColumnSetResetAttributeDelegate(this, request);
					}
					case 12:
					{
						return new AlterColumnSetStatisticsDelegate(this, request);
					}
					case 13:
					{
						return new AlterColumnSetStorageDelegate(this, request);
					}
					case 14:
					{
						return new AlterTableAccessMethodDelegate(this, request);
					}
					case 15:
					{
						return new AlterTableActionElementDelegate(this, request);
					}
					case 16:
					{
						return new AlterTableAttachPartitionDelegate(this, request);
					}
					case 17:
					{
						return new AlterTableClusterOnIndexDelegate(this, request);
					}
					case 18:
					{
						return new AlterTableDetachPartitionDelegate(this, request);
					}
					case 19:
					{
						return new AlterTableEnableDisableRowLevelDelegate(this, request);
					}
					case 20:
					{
						return new AlterTableEnableDisableRuleDelegate(this, request);
					}
					case 21:
					{
						return new AlterTableEnableDisableTriggerDelegate(this, request);
					}
					case 22:
					{
						return new AlterTableEnableDisableTriggerValueDelegate(this, request);
					}
					case 23:
					{
						return new AlterTableForceRowLevelDelegate(this, request);
					}
					case 24:
					{
						return new AlterTableInheritTableDelegate(this, request);
					}
					case 25:
					{
						return new AlterTableNotOfDelegate(this, request);
					}
					case 26:
					{
						return new AlterTableOfTypeNameDelegate(this, request);
					}
					case 27:
					{
						// Several distinct types share OwnerTo in their names:
						// AlterTableOwnerToDelegate here at 27, OwnerToDelegate at 42,
						// OwnerToOptionDelegate at 43, AlterViewOwnerToDelegate at 56 and
						// OwnerToKeywordDelegate at 405. All of them are returned as the same
						// interface type, so swapping two of these numbers would still compile;
						// the mistake would only show when the wrong delegate handles a node.
						return new AlterTableOwnerToDelegate(this, request);
					}
					case 28:
					{
						return new AlterTableReplicaIdentityDelegate(this, request);
					}
					case 29:
					{
						return new AlterTableSetLoggedDelegate(this, request);
					}
					case 30:
					{
						return new AlterTableSetResetStorageParameterDelegate(this, request);
					}
					case 31:
					{
						// The same caution applies to the SetSchema family:
						// AlterTableSetSchemaDelegate at 31, SetSchemaDelegate at 46,
						// SetSchemaOptionDelegate at 47 and AlterViewSetSchemaDelegate at 59 are
						// four types with four labels. Nothing in the switch ties them together
						// beyond their names.
						return new AlterTableSetSchemaDelegate(this, request);
					}
					case 32:
					{
						return new AlterTableSetTablespaceDelegate(this, request);
					}
					case 33:
					{
						return new AlterTableSetWithoutDelegate(this, request);
					}
					case 34:
					{
						// AlterTableStatementDelegate at 34 sits among the AlterTable-prefixed
						// labels, which run from 14 through 36. It is a different type from
						// AlterTableTablespaceStatementDelegate at 35 and
						// AlterViewTablespaceStatementDelegate at 2.
						return new AlterTableStatementDelegate(this, request);
					}
					case 35:
					{
						return new AlterTableTablespaceStatementDelegate(this, request);
					}
					case 36:
					{
						return new AlterTableValidateConstraintDelegate(this, request);
					}
					case 37:
					{
						return new DependsOnExtensionDelegate(this, request);
					}
					case 38:
					{
						return new DropGenerationExpressionClauseDelegate(this, request);
					}
					case 39:
					{
						return new DropIdentityPropertyClauseDelegate(this, request);
					}
					case 40:
					{
						return new DropTableConstraintDefinitionDelegate(this, request);
					}
					case 41:
					{
						// EnableDisableReplicaAlwaysDelegate at 41 and
						// ReplicaAlwaysKeywordDelegate at 413 are separate types. They keep
						// separate labels even though their names overlap.
						return new EnableDisableReplicaAlwaysDelegate(this, request);
					}
					case 42:
					{
						return new OwnerToDelegate(this, request);
					}
					case 43:
					{
						return new OwnerToOptionDelegate(this, request);
					}
					case 44:
					{
						return new RenameToOptionDelegate(this, request);
					}
					case 45:
					{
						return new ResetOptionDelegate(this, request);
					}
					case 46:
					{
						return new SetSchemaDelegate(this, request);
					}
					case 47:
					{
						return new SetSchemaOptionDelegate(this, request);
					}
					case 48:
					{
						return new AddValueDelegate(this, request);
					}
					case 49:
					{
						// AfterOrBeforeStatementDelegate at 49 and AfterOrBeforeKeywordDelegate at
						// 374 are built under different numbers. The keyword-suffixed one lives in
						// the high block instead of next to this case.
						return new AfterOrBeforeStatementDelegate(this, request);
					}
					case 50:
					{
						return new AlterAttributeElementDelegate(this, request);
					}
					case 51:
					{
						return new RenameAttributeToDelegate(this, request);
					}
					case 52:
					{
						return new RenameValueDelegate(this, request);
					}
					case 53:
					{
						return new AlterViewAlterColumnDelegate(this, request);
					}
					case 54:
					{
						return new AlterViewAlterColumnDropDelegate(this, request);
					}
					case 55:
					{
						return new AlterViewAlterColumnSetDelegate(this, request);
					}
					case 56:
					{
						return new AlterViewOwnerToDelegate(this, request);
					}
					case 57:
					{
						return new AlterViewRenameDelegate(this, request);
					}
					case 58:
					{
						return new AlterViewSetResetExpressionDelegate(this, request);
					}
					case 59:
					{
						return new AlterViewSetSchemaDelegate(this, request);
					}
					case 60:
					{
						// The Analyze-prefixed types take labels 60 through 64, and 64 is the last
						// label before the source jumps to the high block.
						// AnalyseOrAnalyzeKeywordDelegate is a separate type at 378.
						return new AnalyzeSkipLockedDelegate(this, request);
					}
					case 61:
					{
						return new AnalyzeSpecificationDelegate(this, request);
					}
					case 62:
					{
						return new AnalyzeStatementDelegate(this, request);
					}
					case 63:
					{
						return new AnalyzeTableColumnDelegate(this, request);
					}
					case 64:
					{
						return new AnalyzeVerboseDelegate(this, request);
					}
					// This block of 48 labels, 373 through 420, appears between 64 and 65 in the
					// source. Before the Delegate suffix, every type it builds ends in Keyword,
					// Operator, Processor or Punctuator. Within the block the type names are in
					// alphabetical order matching the numbers, but the switch does not depend on
					// that ordering. Inserting a name alphabetically here would mean renumbering
					// later labels rather than just adding a case.
					case 373:
					{
						return new ActionKeywordDelegate(this, request);
					}
					case 374:
					{
						return new AfterOrBeforeKeywordDelegate(this, request);
					}
					case 375:
					{
						return new AggregateOptionKeywordDelegate(this, request);
					}
					case 376:
					{
						return new AllSchemaObjectKeywordDelegate(this, request);
					}
					case 377:
					{
						return new AllUserKeywordDelegate(this, request);
					}
					case 378:
					{
						return new AnalyseOrAnalyzeKeywordDelegate(this, request);
					}
					case 379:
					{
						return new ClassFamilyKeywordDelegate(this, request);
					}
					case 380:
					{
						return new ClusterOidsKeywordDelegate(this, request);
					}
					case 381:
					{
						return new CommentOnObjectKeywordDelegate(this, request);
					}
					// CommentOnObjectKeywordDelegate at 381, CommentOnObjectOnKeywordDelegate at
					// 382 and CommentOnTextKeywordDelegate at 383 parallel CommentOnObjectDelegate
					// at 76, CommentOnObjectOnDelegate at 77 and CommentOnTextDelegate at 81. Each
					// of the six has its own label.
					case 382:
					{
						return new CommentOnObjectOnKeywordDelegate(this, request);
					}
					case 383:
					{
						return new CommentOnTextKeywordDelegate(this, request);
					}
					case 384:
					{
						return new ConcurrentlyFinalizeKeywordDelegate(this, request);
					}
					case 385:
					{
						// CreateUserKeywordDelegate at 385 is a different type from
						// CreateUserDelegate at 176, so each must keep its own number.
						return new CreateUserKeywordDelegate(this, request);
					}
					case 386:
					{
						return new DataTableKeywordDelegate(this, request);
					}
					case 387:
					{
						return new DefaultFullNothingKeywordDelegate(this, request);
					}
					case 388:
					{
						return new DeferredOrImmediateKeywordDelegate(this, request);
					}
					case 389:
					{
						return new DeleteOrPreserveKeywordDelegate(this, request);
					}
					case 390:
					{
						// ExcludeOperatorProcessorDelegate at 390 is one of only two
						// Processor-suffixed types in the switch. The other,
						// UsingOperatorProcessorDelegate, sits at 422 in the low-numbered part of
						// the source.
						return new ExcludeOperatorProcessorDelegate(this, request);
					}
					case 391:
					{
						return new FinalFuncModifyKeywordDelegate(this, request);
					}
					case 392:
					{
						return new FirstOrLastKeywordDelegate(this, request);
					}
					case 393:
					{
						return new GeometryTypeKeywordDelegate(this, request);
					}
					case 394:
					{
						return new GlobalOrLocalKeywordDelegate(this, request);
					}
					case 395:
					{
						return new InOrVariadicKeywordDelegate(this, request);
					}
					case 396:
					{
						return new IsOrNotKeywordDelegate(this, request);
					}
					case 397:
					{
						// The bare KeywordDelegate here, OperatorDelegate at 404 and
						// PunctuatorDelegate at 409 share the block with the more specific
						// suffixed types. Each has its own label, so the switch never uses one as
						// a fallback for another; an unlisted number goes to the base method
						// instead.
						return new KeywordDelegate(this, request);
					}
					case 398:
					{
						return new LanguageNameKeywordDelegate(this, request);
					}
					case 399:
					{
						// Four separate types carry Like in their names: LikeOperatorDelegate here
						// at 399, LikeOptionKeywordDelegate at 400, LikeOptionDelegate at 165 and
						// LikePredicateDelegate at 327.
						return new LikeOperatorDelegate(this, request);
					}
					case 400:
					{
						return new LikeOptionKeywordDelegate(this, request);
					}
					case 401:
					{
						return new LoggedUnloggedKeywordDelegate(this, request);
					}
					case 402:
					{
						return new MaxvalueOrMinvalueKeywordDelegate(this, request);
					}
					case 403:
					{
						return new ObjectIdentifierTypeKeywordDelegate(this, request);
					}
					case 404:
					{
						return new OperatorDelegate(this, request);
					}
					case 405:
					{
						return new OwnerToKeywordDelegate(this, request);
					}
					case 406:
					{
						return new ParallelKeywordDelegate(this, request);
					}
					case 407:
					{
						// PredicateKeywordDelegate at 407 and PredicateDelegate at 328 are
						// separate types. The same split applies to PseudoTypeKeywordDelegate at
						// 408 and PseudoTypesDelegate at 367, whose names also differ in the
						// plural.
						return new PredicateKeywordDelegate(this, request);
					}
					case 408:
					{
						return new PseudoTypeKeywordDelegate(this, request);
					}
					case 409:
					{
						return new PunctuatorDelegate(this, request);
					}
					case 410:
					{
						return new RaiseLevelKeywordDelegate(this, request);
					}
					case 411:
					{
						return new RangeOrListOrHashKeywordDelegate(this, request);
					}
					case 412:
					{
						return new ReferenceKeywordDelegate(this, request);
					}
					case 413:
					{
						return new ReplicaAlwaysKeywordDelegate(this, request);
					}
					case 414:
					{
						return new RoleSpecificationKeywordDelegate(this, request);
					}
					case 415:
					{
						return new RowTypeOrTypeKeywordDelegate(this, request);
					}
					case 416:
					{
						return new SelectIntoKeywordDelegate(this, request);
					}
					case 417:
					{
						return new SetResetKeywordDelegate(this, request);
					}
					case 418:
					{
						return new SetStorageKeywordDelegate(this, request);
					}
					case 419:
					{
						return new TypeAliasKeywordDelegate(this, request);
					}
					case 420:
					{
						// UserDefinedOperatorDelegate at 420 is the last label of the high block.
						// It is a different type from UserDefinedOperationDelegate at 252.
						return new UserDefinedOperatorDelegate(this, request);
					}
					// Numbering resumes at 65 right after the high block. It rises without a gap
					// to 268 before the first of the single high labels, 421, appears.
					case 65:
					{
						return new AggregateSignatureAllDelegate(this, request);
					}
					case 66:
					{
						return new AggregateSignatureArgTypeDelegate(this, request);
					}
					case 67:
					{
						return new AggregateSignatureOrderByDelegate(this, request);
					}
					case 68:
					{
						return new CommentOnAccessDelegate(this, request);
					}
					case 69:
					{
						return new CommentOnAggregateDelegate(this, request);
					}
					case 70:
					{
						return new CommentOnCastDelegate(this, request);
					}
					case 71:
					{
						return new CommentOnConstraintDelegate(this, request);
					}
					case 72:
					{
						return new CommentOnEventDelegate(this, request);
					}
					case 73:
					{
						return new CommentOnForeignDelegate(this, request);
					}
					case 74:
					{
						return new CommentOnLanguageDelegate(this, request);
					}
					case 75:
					{
						return new CommentOnLargeObjectDelegate(this, request);
					}
					case 76:
					{
						// The CommentOn-prefixed types fill labels 68 through 82, ending with
						// CommentOnTransformDelegate. Example: CreateDelegate(1, 76, r) returns a
						// new CommentOnObjectDelegate, not the keyword-suffixed type at 381.
						return new CommentOnObjectDelegate(this, request);
					}
					case 77:
					{
						return new CommentOnObjectOnDelegate(this, request);
					}
					case 78:
					{
						return new CommentOnOperatorDelegate(this, request);
					}
					case 79:
					{
						return new CommentOnOperatorFunctionDelegate(this, request);
					}
					case 80:
					{
						return new CommentOnOperatorUsingDelegate(this, request);
					}
					case 81:
					{
						return new CommentOnTextDelegate(this, request);
					}
					case 82:
					{
						return new CommentOnTransformDelegate(this, request);
					}
					case 83:
					{
						// Labels 83 through 109 all construct Copy-prefixed types, ending with
						// CopyStatementDelegate at 109. The With-named ones run from 88 to 99;
						// CopyWithClauseOptionDelegate at 105 and CopyWithOptionDelegate at 106
						// are separate types outside that run.
						return new CopyCsvForceNotNullDelegate(this, request);
					}
					case 84:
					{
						return new CopyCsvForceQuoteDelegate(this, request);
					}
					case 85:
					{
						return new CopyFromProgramDelegate(this, request);
					}
					case 86:
					{
						return new CopyFromStdinDelegate(this, request);
					}
					case 87:
					{
						return new CopyFromStdoutDelegate(this, request);
					}
					case 88:
					{
						return new CopyWithDelimiterDelegate(this, request);
					}
					case 89:
					{
						return new CopyWithEncodingDelegate(this, request);
					}
					case 90:
					{
						return new CopyWithEscapeDelegate(this, request);
					}
					case 91:
					{
						return new CopyWithForceNotNullDelegate(this, request);
					}
					case 92:
					{
						return new CopyWithForceNullDelegate(this, request);
					}
					case 93:
					{
						return new CopyWithForceQuoteDelegate(this, request);
					}
					case 94:
					{
						return new CopyWithFormatDelegate(this, request);
					}
					case 95:
					{
						return new CopyWithFreezeDelegate(this, request);
					}
					case 96:
					{
						return new CopyWithHeaderDelegate(this, request);
					}
					case 97:
					{
						return new CopyWithHeaderExprDelegate(this, request);
					}
					case 98:
					{
						return new CopyWithNullDelegate(this, request);
					}
					case 99:
					{
						return new CopyWithQuoteDelegate(this, request);
					}
					case 100:
					{
						return new CopyBinaryOptionDelegate(this, request);
					}
					case 101:
					{
						return new CopyCsvClauseOptionDelegate(this, request);
					}
					case 102:
					{
						return new CopyDelimitersOptionDelegate(this, request);
					}
					case 103:
					{
						return new CopyFromOrToClauseOptionDelegate(this, request);
					}
					case 104:
					{
						return new CopyWhereClauseOptionDelegate(this, request);
					}
					case 105:
					{
						return new CopyWithClauseOptionDelegate(this, request);
					}
					case 106:
					{
						return new CopyWithOptionDelegate(this, request);
					}
					case 107:
					{
						return new CopyColumnOptionDelegate(this, request);
					}
					case 108:
					{
						return new CopyQueryOptionDelegate(this, request);
					}
					case 109:
					{
						return new CopyStatementDelegate(this, request);
					}
					case 110:
					{
						// Labels 110 through 119 construct Aggregate-prefixed types, followed by
						// CreateAggregateStatementDelegate at 120. These are separate from the
						// AggregateSignature types at 65 through 67, from
						// AggregateOptionKeywordDelegate at 375 and from AlterAggregateDelegate at
						// 0.
						return new AggregateArgumentDelegate(this, request);
					}
					case 111:
					{
						return new AggregateArgumentListClauseDelegate(this, request);
					}
					case 112:
					{
						return new AggregateExpressionOptionDelegate(this, request);
					}
					case 113:
					{
						return new AggregateFinalFuncModifyOptionDelegate(this, request);
					}
					case 114:
					{
						return new AggregateNameOptionDelegate(this, request);
					}
					case 115:
					{
						return new AggregateOptionDelegate(this, request);
					}
					case 116:
					{
						return new AggregateParallelOptionDelegate(this, request);
					}
					case 117:
					{
						return new AggregateTypeOptionDelegate(this, request);
					}
					case 118:
					{
						return new AggregateOptionClauseDelegate(this, request);
					}
					case 119:
					{
						return new AggregateOrderByDelegate(this, request);
					}
					case 120:
					{
						return new CreateAggregateStatementDelegate(this, request);
					}
					case 121:
					{
						return new EncodingAttributeDelegate(this, request);
					}
					case 122:
					{
						return new OwnerAttributeDelegate(this, request);
					}
					case 123:
					{
						return new CostClauseDelegate(this, request);
					}
					case 124:
					{
						// The Create-prefixed types are scattered rather than grouped:
						// CreateAggregateStatementDelegate 120, CreateFunctionDelegate 124,
						// CreateGroupDelegate 132, CreateIndexDelegate 133, CreateUserDelegate
						// 176, CreateDatabaseDelegate 272 and CreateProcedureDelegate 331. Finding
						// one means searching by name, not by range.
						return new CreateFunctionDelegate(this, request);
					}
					case 125:
					{
						return new LeakproofClauseDelegate(this, request);
					}
					case 126:
					{
						// ParallelClauseDelegate at 126, AggregateParallelOptionDelegate at 116
						// and ParallelKeywordDelegate at 406 are three separate types with three
						// labels.
						return new ParallelClauseDelegate(this, request);
					}
					case 127:
					{
						return new ReturnBehaviorClauseDelegate(this, request);
					}
					case 128:
					{
						return new RoutineBodyDollarTagDelegate(this, request);
					}
					case 129:
					{
						return new RowsClauseDelegate(this, request);
					}
					case 130:
					{
						return new SupportFunctionClauseDelegate(this, request);
					}
					case 131:
					{
						return new WindowRoutineClauseDelegate(this, request);
					}
					case 132:
					{
						return new CreateGroupDelegate(this, request);
					}
					case 133:
					{
						return new CreateIndexDelegate(this, request);
					}
					case 134:
					{
						return new NullsDistinctOptionDelegate(this, request);
					}
					case 135:
					{
						return new OpClassDelegate(this, request);
					}
					case 136:
					{
						return new TableIndexDefinitionDelegate(this, request);
					}
					case 137:
					{
						return new UnloggedStartOptionDelegate(this, request);
					}
					case 138:
					{
						return new CheckColumnConstraintDelegate(this, request);
					}
					case 139:
					{
						return new ColumnConstraintDeferrableDelegate(this, request);
					}
					case 140:
					{
						return new ColumnConstraintGeneratedDelegate(this, request);
					}
					case 141:
					{
						return new ColumnConstraintInitiallyDelegate(this, request);
					}
					case 142:
					{
						return new GeneratedAsStoredDelegate(this, request);
					}
					case 143:
					{
						return new NoInheritOptionDelegate(this, request);
					}
					case 144:
					{
						return new UniqueColumnConstraintDelegate(this, request);
					}
					case 145:
					{
						return new DropCommitActionDelegate(this, request);
					}
					case 146:
					{
						return new InheritsDelegate(this, request);
					}
					case 147:
					{
						return new PartitionByDelegate(this, request);
					}
					case 148:
					{
						return new PartitionByElementDelegate(this, request);
					}
					case 149:
					{
						return new TableSpaceDelegate(this, request);
					}
					case 150:
					{
						return new UsingDelegate(this, request);
					}
					case 151:
					{
						return new WithClauseDelegate(this, request);
					}
					case 152:
					{
						return new WithOutClauseDelegate(this, request);
					}
					case 153:
					{
						return new IncludeParameterDelegate(this, request);
					}
					case 154:
					{
						return new UsingParameterDelegate(this, request);
					}
					case 155:
					{
						return new WithParameterDelegate(this, request);
					}
					case 156:
					{
						return new AsSubqueryTableContentDelegate(this, request);
					}
					case 157:
					{
						return new BoundExprDelegate(this, request);
					}
					case 158:
					{
						return new BoundSpecFromToDelegate(this, request);
					}
					case 159:
					{
						return new BoundSpecFromToBodyDelegate(this, request);
					}
					case 160:
					{
						return new BoundSpecInDelegate(this, request);
					}
					case 161:
					{
						return new BoundSpecWithDelegate(this, request);
					}
					case 162:
					{
						return new DefaultDelegate(this, request);
					}
					case 163:
					{
						return new ExcludeElementDelegate(this, request);
					}
					case 164:
					{
						return new ForValuesDelegate(this, request);
					}
					case 165:
					{
						return new LikeOptionDelegate(this, request);
					}
					case 166:
					{
						return new NullsClauseDelegate(this, request);
					}
					case 167:
					{
						return new OfTypeNameDelegate(this, request);
					}
					case 168:
					{
						return new PartitionOfDelegate(this, request);
					}
					case 169:
					{
						return new UnloggedTableScopeDelegate(this, request);
					}
					case 170:
					{
						return new WithOptionsDelegate(this, request);
					}
					case 171:
					{
						return new CheckTableConstraintDelegate(this, request);
					}
					case 172:
					{
						return new ExcludeBodyDelegate(this, request);
					}
					case 173:
					{
						return new ExcludeConstraintDefinitionDelegate(this, request);
					}
					case 174:
					{
						return new UniqueConstraintDefinitionDelegate(this, request);
					}
					case 175:
					{
						return new UsingIndexMethodDelegate(this, request);
					}
					case 176:
					{
						return new CreateUserDelegate(this, request);
					}
					case 177:
					{
						return new WithViewParametersDelegate(this, request);
					}
					case 178:
					{
						return new CursorDeclareDelegate(this, request);
					}
					case 179:
					{
						return new CursorOpenDelegate(this, request);
					}
					case 180:
					{
						return new CursorOpenBoundDelegate(this, request);
					}
					case 181:
					{
						return new CursorOpenBoundValueDelegate(this, request);
					}
					case 182:
					{
						// ReferenceDelegate at 182 and ReferenceKeywordDelegate at 412 are
						// separate types. The same holds for RoleSpecificationDelegate at 192 and
						// RoleSpecificationKeywordDelegate at 414.
						return new ReferenceDelegate(this, request);
					}
					case 183:
					{
						return new ActionValueDelegate(this, request);
					}
					case 184:
					{
						return new AllPrivilegesDelegate(this, request);
					}
					case 185:
					{
						return new AllSchemaPrivilegesObjectDelegate(this, request);
					}
					case 186:
					{
						return new AlterSystemPrivilegeDelegate(this, request);
					}
					case 187:
					{
						return new ForeignDataWrapperPrivilegesDelegate(this, request);
					}
					case 188:
					{
						return new ForeignServerPrivilegesDelegate(this, request);
					}
					case 189:
					{
						return new GrantedByBodyDelegate(this, request);
					}
					case 190:
					{
						return new GroupRoleNameDelegate(this, request);
					}
					case 191:
					{
						return new LargeObjectPrivilegesDelegate(this, request);
					}
					case 192:
					{
						return new RoleSpecificationDelegate(this, request);
					}
					case 193:
					{
						return new WithAdminOptionDelegate(this, request);
					}
					case 194:
					{
						return new DeallocatePreparedDelegate(this, request);
					}
					case 195:
					{
						return new PrepareStatementDelegate(this, request);
					}
					case 196:
					{
						return new FunctionCastDelegate(this, request);
					}
					case 197:
					{
						return new IsDistinctFromDelegate(this, request);
					}
					case 198:
					{
						return new LowerUpperSubscriptDelegate(this, request);
					}
					case 199:
					{
						return new VariadicFunctionExprDelegate(this, request);
					}
					case 200:
					{
						return new ForeachDelegate(this, request);
					}
					case 201:
					{
						return new SliceClauseDelegate(this, request);
					}
					case 202:
					{
						return new TableOrQueryFactorDelegate(this, request);
					}
					case 203:
					{
						return new InsertValuesDefaultValuesDelegate(this, request);
					}
					case 204:
					{
						return new AccessExclusiveDelegate(this, request);
					}
					case 205:
					{
						return new AccessShareDelegate(this, request);
					}
					case 206:
					{
						return new ExclusiveDelegate(this, request);
					}
					case 207:
					{
						return new RowExclusiveDelegate(this, request);
					}
					case 208:
					{
						return new RowShareDelegate(this, request);
					}
					case 209:
					{
						// Labels 204 through 211 build the single lock-mode types, followed by
						// LockModeDelegate at 212 and LockTableDelegate at 213. ShareDelegate at
						// 209 is a different type from LockShareDelegate at 292, and
						// LockKeyShareDelegate and LockNoKeyUpdateDelegate sit beside it at 290
						// and 291.
						return new ShareDelegate(this, request);
					}
					case 210:
					{
						return new ShareRowExclusiveDelegate(this, request);
					}
					case 211:
					{
						return new ShareUpdateExclusiveDelegate(this, request);
					}
					case 212:
					{
						return new LockModeDelegate(this, request);
					}
					case 213:
					{
						return new LockTableDelegate(this, request);
					}
					case 214:
					{
						return new MergeDoNothingSpecificationDelegate(this, request);
					}
					case 215:
					{
						// Every label from 215 through 261 builds an Operator-suffixed type except
						// 252, whose type ends in Operation. That run is the longest stretch in
						// the switch whose names share one ending.
						return new AdjacentOperatorDelegate(this, request);
					}
					case 216:
					{
						return new AllTopKeyOperatorDelegate(this, request);
					}
					case 217:
					{
						return new AndQueryOperatorDelegate(this, request);
					}
					case 218:
					{
						return new AnyTopKeyOperatorDelegate(this, request);
					}
					case 219:
					{
						return new ArePararellOperatorDelegate(this, request);
					}
					case 220:
					{
						return new ArePerpendicularOperatorDelegate(this, request);
					}
					case 221:
					{
						return new AreTheSameOperatorDelegate(this, request);
					}
					case 222:
					{
						return new ClosestPointOperatorDelegate(this, request);
					}
					case 223:
					{
						return new DeleteFieldOperatorDelegate(this, request);
					}
					case 224:
					{
						return new DistanceBetweenOperatorDelegate(this, request);
					}
					case 225:
					{
						return new ExclusiveOrOperatorDelegate(this, request);
					}
					case 226:
					{
						return new ExponentiationOperatorDelegate(this, request);
					}
					case 227:
					{
						return new ExtendAboveOperatorDelegate(this, request);
					}
					case 228:
					{
						return new ExtendBelowOperatorDelegate(this, request);
					}
					case 229:
					{
						return new ExtendLeftOperatorDelegate(this, request);
					}
					case 230:
					{
						return new ExtendRightOperatorDelegate(this, request);
					}
					case 231:
					{
						return new ExtractNOperatorDelegate(this, request);
					}
					case 232:
					{
						return new ExtractNTextOperatorDelegate(this, request);
					}
					case 233:
					{
						return new ExtractSubObjectOperatorDelegate(this, request);
					}
					case 234:
					{
						return new ExtractSubObjectTextOperatorDelegate(this, request);
					}
					case 235:
					{
						return new IsAboveOperatorDelegate(this, request);
					}
					case 236:
					{
						return new IsBelowOperatorDelegate(this, request);
					}
					case 237:
					{
						return new IsTopKeyOperatorDelegate(this, request);
					}
					case 238:
					{
						return new LeftContainedOperatorDelegate(this, request);
					}
					case 239:
					{
						return new MatchInsensitiveOperatorDelegate(this, request);
					}
					case 240:
					{
						return new MatchQueryOperatorDelegate(this, request);
					}
					case 241:
					{
						return new MatchSensitiveOperatorDelegate(this, request);
					}
					case 242:
					{
						return new NotMatchInsensitiveOperatorDelegate(this, request);
					}
					case 243:
					{
						return new NotMatchSensitiveOperatorDelegate(this, request);
					}
					case 244:
					{
						return new ObjectIntersectOperatorDelegate(this, request);
					}
					case 245:
					{
						return new PathAnyItemOperatorDelegate(this, request);
					}
					case 246:
					{
						return new PathCheckOperatorDelegate(this, request);
					}
					case 247:
					{
						return new RightContainedOperatorDelegate(this, request);
					}
					case 248:
					{
						return new StrictAboveOperatorDelegate(this, request);
					}
					case 249:
					{
						return new StrictBelowOperatorDelegate(this, request);
					}
					case 250:
					{
						return new SubNetLeftEqualOperatorDelegate(this, request);
					}
					case 251:
					{
						return new SubNetRightEqualOperatorDelegate(this, request);
					}
					case 252:
					{
						return new UserDefinedOperationDelegate(this, request);
					}
					case 253:
					{
						return new AbsoluteOperatorDelegate(this, request);
					}
					case 254:
					{
						return new CenterPointOperatorDelegate(this, request);
					}
					case 255:
					{
						return new CubeRootOperatorDelegate(this, request);
					}
					case 256:
					{
						return new IsHorizontalOperatorDelegate(this, request);
					}
					case 257:
					{
						return new IsVerticalOperatorDelegate(this, request);
					}
					case 258:
					{
						return new NegatesQueryOperatorDelegate(this, request);
					}
					case 259:
					{
						return new NumberOfPointsOperatorDelegate(this, request);
					}
					case 260:
					{
						return new SquareRootOperatorDelegate(this, request);
					}
					case 261:
					{
						return new TotalLengthOperatorDelegate(this, request);
					}
					case 262:
					{
						return new AliasParameterDelegate(this, request);
					}
					case 263:
					{
						return new ArgumentAssignmentDelegate(this, request);
					}
					case 264:
					{
						return new AssignmentExpressionDelegate(this, request);
					}
					case 265:
					{
						return new AssignStatDelegate(this, request);
					}
					case 266:
					{
						return new ColumnCompressionDelegate(this, request);
					}
					case 267:
					{
						return new ColumnStorageDelegate(this, request);
					}
					case 268:
					{
						return new CommonTableExpressionDelegate(this, request);
					}
					// CompoundAssignmentOperatorDelegate takes label 421 although it sits between
					// 268 and 269 in the source. Only the label value decides when it is built.
					case 421:
					{
						return new CompoundAssignmentOperatorDelegate(this, request);
					}
					case 269:
					{
						return new ConfigurationParameterClauseDelegate(this, request);
					}
					case 270:
					{
						return new ConflictActionDelegate(this, request);
					}
					case 271:
					{
						return new ConflictTargetDelegate(this, request);
					}
					case 272:
					{
						return new CreateDatabaseDelegate(this, request);
					}
					case 273:
					{
						return new DeleteDelegate(this, request);
					}
					case 274:
					{
						return new DoStatementDelegate(this, request);
					}
					case 275:
					{
						return new DropFunctionDelegate(this, request);
					}
					case 276:
					{
						return new DropIndexDelegate(this, request);
					}
					case 277:
					{
						return new DropProcedureDelegate(this, request);
					}
					case 278:
					{
						return new ExprByQueryDelegate(this, request);
					}
					case 279:
					{
						return new ForLockingClauseDelegate(this, request);
					}
					case 280:
					{
						return new ForQueryOrExecuteDelegate(this, request);
					}
					case 281:
					{
						return new ForRangeBodyDelegate(this, request);
					}
					case 282:
					{
						return new ForTypeClauseDelegate(this, request);
					}
					case 283:
					{
						return new FromCurrentClauseDelegate(this, request);
					}
					case 284:
					{
						return new IndexExpressionNameDelegate(this, request);
					}
					case 285:
					{
						return new InsertIntoBodyDelegate(this, request);
					}
					case 286:
					{
						// LanguageKeywordDelegate at 286 ends in Keyword yet sits outside the 373
						// to 420 block. Being keyword-suffixed does not imply membership in that
						// block, and this type is separate from LanguageNameKeywordDelegate at
						// 398.
						return new LanguageKeywordDelegate(this, request);
					}
					case 287:
					{
						return new LanguageLiteralDelegate(this, request);
					}
					case 288:
					{
						return new LimitClauseAllDelegate(this, request);
					}
					case 289:
					{
						return new LocalVariableDeclareDelegate(this, request);
					}
					case 290:
					{
						return new LockKeyShareDelegate(this, request);
					}
					case 291:
					{
						return new LockNoKeyUpdateDelegate(this, request);
					}
					case 292:
					{
						return new LockShareDelegate(this, request);
					}
					case 293:
					{
						return new MaterializedStatementDelegate(this, request);
					}
					case 294:
					{
						return new NotNullStatementDelegate(this, request);
					}
					case 295:
					{
						return new NotValidDelegate(this, request);
					}
					case 296:
					{
						return new NoWaitDelegate(this, request);
					}
					case 297:
					{
						return new NullPredicateIsOrNotNullDelegate(this, request);
					}
					case 298:
					{
						return new OnConflictClauseDelegate(this, request);
					}
					case 299:
					{
						return new OnConstraintClauseDelegate(this, request);
					}
					case 300:
					{
						return new OnlyTableClauseDelegate(this, request);
					}
					case 301:
					{
						return new OutputExpressionDelegate(this, request);
					}
					case 302:
					{
						return new OwnedByNameDelegate(this, request);
					}
					case 303:
					{
						return new ParameterDeclarationValueDelegate(this, request);
					}
					case 304:
					{
						return new ParameterDefaultExprDelegate(this, request);
					}
					case 305:
					{
						return new PercRowTypeOrTypeAttributeDelegate(this, request);
					}
					case 306:
					{
						return new PerformQueryDelegate(this, request);
					}
					case 307:
					{
						return new RefreshMaterializedViewDelegate(this, request);
					}
					case 308:
					{
						return new ReturningClauseDelegate(this, request);
					}
					case 309:
					{
						return new ReturnsDataTypeDelegate(this, request);
					}
					case 310:
					{
						return new RowLevelSecurityDelegate(this, request);
					}
					case 311:
					{
						return new RowsFromStatementDelegate(this, request);
					}
					case 312:
					{
						return new SetClauseDelegate(this, request);
					}
					case 313:
					{
						return new SetDataDelegate(this, request);
					}
					case 314:
					{
						return new SetResetExpressionDelegate(this, request);
					}
					case 315:
					{
						return new SkipLockedDelegate(this, request);
					}
					case 316:
					{
						return new StatDelegate(this, request);
					}
					case 317:
					{
						return new TableClauseDelegate(this, request);
					}
					case 318:
					{
						return new TimestampLiteralDelegate(this, request);
					}
					case 319:
					{
						return new TriggerExecuteFunctionDelegate(this, request);
					}
					case 320:
					{
						return new UsingIndexDelegate(this, request);
					}
					case 321:
					{
						return new UsingItemDelegate(this, request);
					}
					case 322:
					{
						return new UsingOperatorDelegate(this, request);
					}
					case 422:
					{
						// UsingOperatorProcessorDelegate has label 422 and appears right after
						// UsingOperatorDelegate at 322. The two are distinct types.
						return new UsingOperatorProcessorDelegate(this, request);
					}
					case 323:
					{
						return new ValuesQueryDelegate(this, request);
					}
					case 324:
					{
						return new VariadicParameterModeDelegate(this, request);
					}
					case 325:
					{
						return new WhenClauseDelegate(this, request);
					}
					case 326:
					{
						return new BetweenPredicatePart2Delegate(this, request);
					}
					case 327:
					{
						return new LikePredicateDelegate(this, request);
					}
					case 328:
					{
						return new PredicateDelegate(this, request);
					}
					case 329:
					{
						return new AtomicProcedureBodyDelegate(this, request);
					}
					case 330:
					{
						return new CompoundStatDelegate(this, request);
					}
					case 331:
					{
						return new CreateProcedureDelegate(this, request);
					}
					case 332:
					{
						return new ExternalSecurityClauseDelegate(this, request);
					}
					case 333:
					{
						return new SetClauseRoutineCharacteristicDelegate(this, request);
					}
					case 334:
					{
						return new TransformClauseDelegate(this, request);
					}
					case 335:
					{
						return new RaiseStatDelegate(this, request);
					}
					case 336:
					{
						return new ReturnExecuteCommandDelegate(this, request);
					}
					case 337:
					{
						return new ReturnNextExpressionDelegate(this, request);
					}
					case 338:
					{
						return new ReturnQueryDelegate(this, request);
					}
					case 339:
					{
						// Labels 339 through 348 construct Option-suffixed types. All of them
						// except ConnectionLimitOptionDelegate end in RoleOption.
						return new AdminRoleOptionDelegate(this, request);
					}
					case 340:
					{
						return new ConnectionLimitOptionDelegate(this, request);
					}
					case 341:
					{
						return new InGroupRoleOptionDelegate(this, request);
					}
					case 342:
					{
						return new InRoleRoleOptionDelegate(this, request);
					}
					case 343:
					{
						return new KeywordRoleOptionDelegate(this, request);
					}
					case 344:
					{
						return new PasswordRoleOptionDelegate(this, request);
					}
					case 345:
					{
						return new SysidRoleOptionDelegate(this, request);
					}
					case 346:
					{
						return new UserNameRoleOptionDelegate(this, request);
					}
					case 347:
					{
						return new ValidUntilRoleOptionDelegate(this, request);
					}
					case 348:
					{
						return new WithRoleOptionDelegate(this, request);
					}
					case 349:
					{
						return new AsColumnDefinitionDelegate(this, request);
					}
					case 350:
					{
						return new IntoClauseDelegate(this, request);
					}
					case 351:
					{
						return new NestedQueryDelegate(this, request);
					}
					case 352:
					{
						return new OnExpressionDelegate(this, request);
					}
					case 353:
					{
						return new SelectExprDelegate(this, request);
					}
					case 354:
					{
						return new SetQuantifierDistinctDelegate(this, request);
					}
					case 355:
					{
						return new NameWithAsteriskDelegate(this, request);
					}
					case 356:
					{
						return new RevokeOperationOptionDelegate(this, request);
					}
					case 357:
					{
						return new TruncateTableStatementDelegate(this, request);
					}
					case 358:
					{
						return new ArraySizeTypeDelegate(this, request);
					}
					case 359:
					{
						return new ArrayTypeDelegate(this, request);
					}
					case 423:
					{
						// BitStringLiteralDelegate holds 423, while BitStringLiteralExprDelegate
						// holds 360. The same split applies to DollarStringLiteralDelegate at 424
						// with its Expr form at 362, and EStringLiteralDelegate at 425 with its
						// Expr form at 363. In each pair the plain literal type has the high
						// number.
						return new BitStringLiteralDelegate(this, request);
					}
					case 360:
					{
						return new BitStringLiteralExprDelegate(this, request);
					}
					case 361:
					{
						return new BitVaryingTypeDelegate(this, request);
					}
					case 424:
					{
						return new DollarStringLiteralDelegate(this, request);
					}
					case 362:
					{
						return new DollarStringLiteralExprDelegate(this, request);
					}
					case 425:
					{
						// 425 is the highest label in the switch. At extent 1, any astType above
						// it, or below 0, matches nothing and goes to the base call.
						return new EStringLiteralDelegate(this, request);
					}
					case 363:
					{
						return new EStringLiteralExprDelegate(this, request);
					}
					case 364:
					{
						// GeometryTypeDelegate at 364 and ObjectIdentifierTypeDelegate at 366 each
						// have a keyword-suffixed counterpart, at 393 and 403.
						// GeometryTypeParametersDelegate at 365 is a further separate type.
						return new GeometryTypeDelegate(this, request);
					}
					case 365:
					{
						return new GeometryTypeParametersDelegate(this, request);
					}
					case 366:
					{
						return new ObjectIdentifierTypeDelegate(this, request);
					}
					case 367:
					{
						return new PseudoTypesDelegate(this, request);
					}
					case 368:
					{
						return new SimpleDataTypeDelegate(this, request);
					}
					case 369:
					{
						return new VarbitTypeDelegate(this, request);
					}
					case 370:
					{
						return new UpdateRowClauseDelegate(this, request);
					}
					case 371:
					{
						return new UpdateTargetNameDelegate(this, request);
					}
					// 372 is the last case in source order. After it the switch closes, and an
					// unmatched value continues to the base call below.
					case 372:
					{
						return new UpdateTargetOnlyDelegate(this, request);
					}
				}
			}
			// This line is reached only when the extent is not 1 or the astType is not one of 0
			// through 425. All three arguments are forwarded unchanged, and whatever the base
			// method returns becomes this method's result.
			return base.CreateDelegate(languageExtent, astType, request);
		}
	}
}
