#pragma warning disable
#pragma warning disable 1591

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;
	
	/// <summary> Delegate provider base type for language spark. </summary>
	public abstract partial class SparkDelegateProvider<TContext>
		: SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Builds the delegate that routes one node kind to its handlers. Only language extent 1 is
		/// matched against the Spark node types. Any other extent, and any type not listed below,
		/// falls through to the general SQL provider. A new Spark node type needs a case here, or
		/// it will be handled as a plain SQL node, or not handled at all.
		/// </summary>
		protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
		{
			// Spark AstType values are compared only within extent 1, so the same number under
			// another extent never reaches a Spark delegate.
			if (languageExtent == 1)
			{
				switch (astType)
				{
					case SparkInitiallyDeferrable.AstType:
					{
						return new InitiallyDeferrableDelegate(this, request);
					}
					case SparkNoRelyConstraint.AstType:
					{
						return new NoRelyConstraintDelegate(this, request);
					}
					case SparkTimeSeriesColumnItem.AstType:
					{
						return new TimeSeriesColumnItemDelegate(this, request);
					}
					case SparkAlterColumnComment.AstType:
					{
						return new AlterColumnCommentDelegate(this, request);
					}
					case SparkAlterColumnDefinition.AstType:
					{
						return new AlterColumnDefinitionDelegate(this, request);
					}
					case SparkMaskDrop.AstType:
					{
						return new MaskDropDelegate(this, request);
					}
					case SparkMaskSet.AstType:
					{
						return new MaskSetDelegate(this, request);
					}
					case SparkSetDropNotNull.AstType:
					{
						return new SetDropNotNullDelegate(this, request);
					}
					case SparkSyncIdentity.AstType:
					{
						return new SyncIdentityDelegate(this, request);
					}
					case SparkDropAlterTableAction.AstType:
					{
						return new DropAlterTableActionDelegate(this, request);
					}
					case SparkDropConstraint.AstType:
					{
						return new DropConstraintDelegate(this, request);
					}
					case SparkDropForeignKey.AstType:
					{
						return new DropForeignKeyDelegate(this, request);
					}
					case SparkDropPartition.AstType:
					{
						return new DropPartitionDelegate(this, request);
					}
					case SparkDropPrimaryKey.AstType:
					{
						return new DropPrimaryKeyDelegate(this, request);
					}
					case SparkDropRowFilter.AstType:
					{
						return new DropRowFilterDelegate(this, request);
					}
					case SparkAddPartition.AstType:
					{
						return new AddPartitionDelegate(this, request);
					}
					case SparkAddTableElement.AstType:
					{
						return new AddTableElementDelegate(this, request);
					}
					case SparkDropColumnDefinition.AstType:
					{
						return new DropColumnDefinitionDelegate(this, request);
					}
					case SparkPartitionSetLocation.AstType:
					{
						return new PartitionSetLocationDelegate(this, request);
					}
					case SparkRecoverPartitions.AstType:
					{
						return new RecoverPartitionsDelegate(this, request);
					}
					case SparkRenamePartition.AstType:
					{
						return new RenamePartitionDelegate(this, request);
					}
					case SparkSetLocation.AstType:
					{
						return new SetLocationDelegate(this, request);
					}
					case SparkSetOwnerTo.AstType:
					{
						return new SetOwnerToDelegate(this, request);
					}
					case SparkSetRowFilter.AstType:
					{
						return new SetRowFilterDelegate(this, request);
					}
					case SparkSetSerde.AstType:
					{
						return new SetSerdeDelegate(this, request);
					}
					case SparkSetUnsetTags.AstType:
					{
						return new SetUnsetTagsDelegate(this, request);
					}
					case SparkWithSerdeProperties.AstType:
					{
						return new WithSerdePropertiesDelegate(this, request);
					}
					case SparkAlterViewOwnerTo.AstType:
					{
						return new AlterViewOwnerToDelegate(this, request);
					}
					case SparkAnalyzeTable.AstType:
					{
						return new AnalyzeTableDelegate(this, request);
					}
					case SparkComputeStatistics.AstType:
					{
						return new ComputeStatisticsDelegate(this, request);
					}
					case SparkComputeStatisticsOptions.AstType:
					{
						return new ComputeStatisticsOptionsDelegate(this, request);
					}
					case SparkForClause.AstType:
					{
						return new ForClauseDelegate(this, request);
					}
					case SparkPartitionClause.AstType:
					{
						return new PartitionClauseDelegate(this, request);
					}
					case SparkAlterChangeKeyword.AstType:
					{
						return new AlterChangeKeywordDelegate(this, request);
					}
					case SparkBinaryOperator.AstType:
					{
						return new BinaryOperatorDelegate(this, request);
					}
					case SparkDatabaseSchemaKeyword.AstType:
					{
						return new DatabaseSchemaKeywordDelegate(this, request);
					}
					case SparkDelimitedIdent.AstType:
					{
						return new DelimitedIdentDelegate(this, request);
					}
					case SparkDescOrDescribeKeyword.AstType:
					{
						return new DescOrDescribeKeywordDelegate(this, request);
					}
					case SparkFunctionKindKeyword.AstType:
					{
						return new FunctionKindKeywordDelegate(this, request);
					}
					case SparkIdent.AstType:
					{
						return new IdentDelegate(this, request);
					}
					case SparkKeyword.AstType:
					{
						return new KeywordDelegate(this, request);
					}
					case SparkOperator.AstType:
					{
						return new OperatorDelegate(this, request);
					}
					case SparkOverwriteIntoKeyword.AstType:
					{
						return new OverwriteIntoKeywordDelegate(this, request);
					}
					case SparkPunctuator.AstType:
					{
						return new PunctuatorDelegate(this, request);
					}
					case SparkSetDropKeyword.AstType:
					{
						return new SetDropKeywordDelegate(this, request);
					}
					case SparkShallowDeepKeyword.AstType:
					{
						return new ShallowDeepKeywordDelegate(this, request);
					}
					case SparkTablesViewsKeyword.AstType:
					{
						return new TablesViewsKeywordDelegate(this, request);
					}
					case SparkTypeAliasKeyword.AstType:
					{
						return new TypeAliasKeywordDelegate(this, request);
					}
					case SparkCreateDbSchemaComment.AstType:
					{
						return new CreateDbSchemaCommentDelegate(this, request);
					}
					case SparkWithDatabaseProperties.AstType:
					{
						return new WithDatabasePropertiesDelegate(this, request);
					}
					case SparkCreateDatabaseSchema.AstType:
					{
						return new CreateDatabaseSchemaDelegate(this, request);
					}
					case SparkTableCloneClause.AstType:
					{
						return new TableCloneClauseDelegate(this, request);
					}
					case SparkLocation.AstType:
					{
						return new LocationDelegate(this, request);
					}
					case SparkTableContentsSourceOption.AstType:
					{
						return new TableContentsSourceOptionDelegate(this, request);
					}
					case SparkDataSourceOptions.AstType:
					{
						return new DataSourceOptionsDelegate(this, request);
					}
					case SparkDescribeTable.AstType:
					{
						return new DescribeTableDelegate(this, request);
					}
					case SparkFromOrInKeyword.AstType:
					{
						return new FromOrInKeywordDelegate(this, request);
					}
					case SparkBinaryArgumentExpr.AstType:
					{
						return new BinaryArgumentExprDelegate(this, request);
					}
					case SparkBinaryExpr.AstType:
					{
						return new BinaryExprDelegate(this, request);
					}
					case SparkLateralTableFactor.AstType:
					{
						return new LateralTableFactorDelegate(this, request);
					}
					case SparkInsertIntoBody.AstType:
					{
						return new InsertIntoBodyDelegate(this, request);
					}
					case SparkInsertStatementBody.AstType:
					{
						return new InsertStatementBodyDelegate(this, request);
					}
					case SparkMergeInsertSpecification.AstType:
					{
						return new MergeInsertSpecificationDelegate(this, request);
					}
					case SparkMergeUpdateSpecification.AstType:
					{
						return new MergeUpdateSpecificationDelegate(this, request);
					}
					case SparkIntegerDivision.AstType:
					{
						return new IntegerDivisionDelegate(this, request);
					}
					case SparkPivot.AstType:
					{
						return new PivotDelegate(this, request);
					}
					case SparkPivotColumnName.AstType:
					{
						return new PivotColumnNameDelegate(this, request);
					}
					case SparkPivotColumnNameList.AstType:
					{
						return new PivotColumnNameListDelegate(this, request);
					}
					case SparkPivotInClause.AstType:
					{
						return new PivotInClauseDelegate(this, request);
					}
					case SparkSelectExceptClause.AstType:
					{
						return new SelectExceptClauseDelegate(this, request);
					}
					case SparkFromInSchema.AstType:
					{
						return new FromInSchemaDelegate(this, request);
					}
					case SparkLikeSqlNameOrRegex.AstType:
					{
						return new LikeSqlNameOrRegexDelegate(this, request);
					}
					case SparkShowFunctions.AstType:
					{
						return new ShowFunctionsDelegate(this, request);
					}
					case SparkShowTablesViews.AstType:
					{
						return new ShowTablesViewsDelegate(this, request);
					}
					case SparkConcatStat.AstType:
					{
						return new ConcatStatDelegate(this, request);
					}
					case SparkDatabaseProperties.AstType:
					{
						return new DatabasePropertiesDelegate(this, request);
					}
					case SparkDeleteStatement.AstType:
					{
						return new DeleteStatementDelegate(this, request);
					}
					case SparkLateralView.AstType:
					{
						return new LateralViewDelegate(this, request);
					}
					case SparkLocalVariableSet.AstType:
					{
						return new LocalVariableSetDelegate(this, request);
					}
					case SparkLocalVariableSetParen.AstType:
					{
						return new LocalVariableSetParenDelegate(this, request);
					}
					case SparkMaskClause.AstType:
					{
						return new MaskClauseDelegate(this, request);
					}
					case SparkName.AstType:
					{
						return new NameDelegate(this, request);
					}
					case SparkOptimize.AstType:
					{
						return new OptimizeDelegate(this, request);
					}
					case SparkOptions.AstType:
					{
						return new OptionsDelegate(this, request);
					}
					case SparkParameterDeclarationValue.AstType:
					{
						return new ParameterDeclarationValueDelegate(this, request);
					}
					case SparkPartitionLocation.AstType:
					{
						return new PartitionLocationDelegate(this, request);
					}
					case SparkPositionIdentifierAfter.AstType:
					{
						return new PositionIdentifierAfterDelegate(this, request);
					}
					case SparkPositionIdentifierFirst.AstType:
					{
						return new PositionIdentifierFirstDelegate(this, request);
					}
					case SparkQueryParameter.AstType:
					{
						return new QueryParameterDelegate(this, request);
					}
					case SparkRefresh.AstType:
					{
						return new RefreshDelegate(this, request);
					}
					case SparkRowFilter.AstType:
					{
						return new RowFilterDelegate(this, request);
					}
					case SparkRowFilterStatement.AstType:
					{
						return new RowFilterStatementDelegate(this, request);
					}
					case SparkSetStatement.AstType:
					{
						return new SetStatementDelegate(this, request);
					}
					case SparkStatement.AstType:
					{
						return new StatementDelegate(this, request);
					}
					case SparkUsing.AstType:
					{
						return new UsingDelegate(this, request);
					}
					case SparkUsingColumns.AstType:
					{
						return new UsingColumnsDelegate(this, request);
					}
					case SparkZOrderClause.AstType:
					{
						return new ZOrderClauseDelegate(this, request);
					}
					case SparkCreateWidget.AstType:
					{
						return new CreateWidgetDelegate(this, request);
					}
					case SparkRemoveWidget.AstType:
					{
						return new RemoveWidgetDelegate(this, request);
					}
				}
			}
			// Reached for every other extent and for unlisted extent-1 types. Returning the base
			// result keeps SQL nodes shared by both languages on their general handlers.
			return base.CreateDelegate(languageExtent, astType, request);
		}
		
		#region Delegate types
		
		/// <summary>
		/// Each delegate holds the provider that created it and forwards all five traversal hooks
		/// to that provider's handlers for its node type. The delegate itself keeps no state.
		/// </summary>
		private class InitiallyDeferrableDelegate
			: AstDelegate<SparkInitiallyDeferrable, TContext>
		{
			/// <summary>
			/// This is the provider instance that built the delegate. Handlers overridden in a
			/// concrete provider therefore run with that instance's state.
			/// </summary>
			private readonly SparkDelegateProvider<TContext> owner;
			
			public InitiallyDeferrableDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			/// <summary>
			/// Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode each go to the handler
			/// with the matching prefix. The base AstDelegate decides when each one is called.
			/// </summary>
			protected override void Visit(SparkInitiallyDeferrable node, TContext ctx)
			{
				this.owner.VisitInitiallyDeferrable(node, ctx);
			}
			
			protected override void BeforeChildren(SparkInitiallyDeferrable node, TContext ctx)
			{
				this.owner.BeforeChildrenInitiallyDeferrable(node, ctx);
			}
			
			protected override void AfterChildren(SparkInitiallyDeferrable node, TContext ctx)
			{
				this.owner.AfterChildrenInitiallyDeferrable(node, ctx);
			}
			
			protected override void EnterNode(SparkInitiallyDeferrable node, TContext ctx)
			{
				this.owner.EnterNodeInitiallyDeferrable(node, ctx);
			}
			
			protected override void ExitNode(SparkInitiallyDeferrable node, TContext ctx)
			{
				this.owner.ExitNodeInitiallyDeferrable(node, ctx);
			}
		}
		
		/// <summary>
		/// This delegate forwards the five hooks for no-rely constraint nodes to the owner's
		/// NoRelyConstraint handlers.
		/// </summary>
		private class NoRelyConstraintDelegate
			: AstDelegate<SparkNoRelyConstraint, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public NoRelyConstraintDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkNoRelyConstraint node, TContext ctx)
			{
				this.owner.VisitNoRelyConstraint(node, ctx);
			}
			
			protected override void BeforeChildren(SparkNoRelyConstraint node, TContext ctx)
			{
				this.owner.BeforeChildrenNoRelyConstraint(node, ctx);
			}
			
			protected override void AfterChildren(SparkNoRelyConstraint node, TContext ctx)
			{
				this.owner.AfterChildrenNoRelyConstraint(node, ctx);
			}
			
			protected override void EnterNode(SparkNoRelyConstraint node, TContext ctx)
			{
				this.owner.EnterNodeNoRelyConstraint(node, ctx);
			}
			
			protected override void ExitNode(SparkNoRelyConstraint node, TContext ctx)
			{
				this.owner.ExitNodeNoRelyConstraint(node, ctx);
			}
		}
		
		/// <summary>
		/// This delegate forwards the five hooks for time-series column items to the owner.
		/// </summary>
		private class TimeSeriesColumnItemDelegate
			: AstDelegate<SparkTimeSeriesColumnItem, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public TimeSeriesColumnItemDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkTimeSeriesColumnItem node, TContext ctx)
			{
				this.owner.VisitTimeSeriesColumnItem(node, ctx);
			}
			
			protected override void BeforeChildren(SparkTimeSeriesColumnItem node, TContext ctx)
			{
				this.owner.BeforeChildrenTimeSeriesColumnItem(node, ctx);
			}
			
			protected override void AfterChildren(SparkTimeSeriesColumnItem node, TContext ctx)
			{
				this.owner.AfterChildrenTimeSeriesColumnItem(node, ctx);
			}
			
			protected override void EnterNode(SparkTimeSeriesColumnItem node, TContext ctx)
			{
				this.owner.EnterNodeTimeSeriesColumnItem(node, ctx);
			}
			
			protected override void ExitNode(SparkTimeSeriesColumnItem node, TContext ctx)
			{
				this.owner.ExitNodeTimeSeriesColumnItem(node, ctx);
			}
		}
		
		/// <summary>
		/// This delegate forwards the five hooks for alter-column comment nodes to the owner.
		/// </summary>
		private class AlterColumnCommentDelegate
			: AstDelegate<SparkAlterColumnComment, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public AlterColumnCommentDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkAlterColumnComment node, TContext ctx)
			{
				this.owner.VisitAlterColumnComment(node, ctx);
			}
			
			protected override void BeforeChildren(SparkAlterColumnComment node, TContext ctx)
			{
				this.owner.BeforeChildrenAlterColumnComment(node, ctx);
			}
			
			protected override void AfterChildren(SparkAlterColumnComment node, TContext ctx)
			{
				this.owner.AfterChildrenAlterColumnComment(node, ctx);
			}
			
			protected override void EnterNode(SparkAlterColumnComment node, TContext ctx)
			{
				this.owner.EnterNodeAlterColumnComment(node, ctx);
			}
			
			protected override void ExitNode(SparkAlterColumnComment node, TContext ctx)
			{
				this.owner.ExitNodeAlterColumnComment(node, ctx);
			}
		}
		
		/// <summary>
		/// This delegate forwards the five hooks for alter-column definition nodes to the owner.
		/// </summary>
		private class AlterColumnDefinitionDelegate
			: AstDelegate<SparkAlterColumnDefinition, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public AlterColumnDefinitionDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkAlterColumnDefinition node, TContext ctx)
			{
				this.owner.VisitAlterColumnDefinition(node, ctx);
			}
			
			protected override void BeforeChildren(SparkAlterColumnDefinition node, TContext ctx)
			{
				this.owner.BeforeChildrenAlterColumnDefinition(node, ctx);
			}
			
			protected override void AfterChildren(SparkAlterColumnDefinition node, TContext ctx)
			{
				this.owner.AfterChildrenAlterColumnDefinition(node, ctx);
			}
			
			protected override void EnterNode(SparkAlterColumnDefinition node, TContext ctx)
			{
				this.owner.EnterNodeAlterColumnDefinition(node, ctx);
			}
			
			protected override void ExitNode(SparkAlterColumnDefinition node, TContext ctx)
			{
				this.owner.ExitNodeAlterColumnDefinition(node, ctx);
			}
		}
		
		/// <summary>
		/// This delegate forwards the five hooks for mask-drop nodes to the owner.
		/// </summary>
		private class MaskDropDelegate
			: AstDelegate<SparkMaskDrop, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public MaskDropDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkMaskDrop node, TContext ctx)
			{
				this.owner.VisitMaskDrop(node, ctx);
			}
			
			protected override void BeforeChildren(SparkMaskDrop node, TContext ctx)
			{
				this.owner.BeforeChildrenMaskDrop(node, ctx);
			}
			
			protected override void AfterChildren(SparkMaskDrop node, TContext ctx)
			{
				this.owner.AfterChildrenMaskDrop(node, ctx);
			}
			
			protected override void EnterNode(SparkMaskDrop node, TContext ctx)
			{
				this.owner.EnterNodeMaskDrop(node, ctx);
			}
			
			protected override void ExitNode(SparkMaskDrop node, TContext ctx)
			{
				this.owner.ExitNodeMaskDrop(node, ctx);
			}
		}
		
		/// <summary>
		/// This delegate forwards the five hooks for mask-set nodes to the owner.
		/// </summary>
		private class MaskSetDelegate
			: AstDelegate<SparkMaskSet, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public MaskSetDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkMaskSet node, TContext ctx)
			{
				this.owner.VisitMaskSet(node, ctx);
			}
			
			protected override void BeforeChildren(SparkMaskSet node, TContext ctx)
			{
				this.owner.BeforeChildrenMaskSet(node, ctx);
			}
			
			protected override void AfterChildren(SparkMaskSet node, TContext ctx)
			{
				this.owner.AfterChildrenMaskSet(node, ctx);
			}
			
			protected override void EnterNode(SparkMaskSet node, TContext ctx)
			{
				this.owner.EnterNodeMaskSet(node, ctx);
			}
			
			protected override void ExitNode(SparkMaskSet node, TContext ctx)
			{
				this.owner.ExitNodeMaskSet(node, ctx);
			}
		}
		
		/// <summary>
		/// This delegate forwards the five hooks for set/drop not-null nodes to the owner.
		/// </summary>
		private class SetDropNotNullDelegate
			: AstDelegate<SparkSetDropNotNull, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public SetDropNotNullDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkSetDropNotNull node, TContext ctx)
			{
				this.owner.VisitSetDropNotNull(node, ctx);
			}
			
			protected override void BeforeChildren(SparkSetDropNotNull node, TContext ctx)
			{
				this.owner.BeforeChildrenSetDropNotNull(node, ctx);
			}
			
			protected override void AfterChildren(SparkSetDropNotNull node, TContext ctx)
			{
				this.owner.AfterChildrenSetDropNotNull(node, ctx);
			}
			
			protected override void EnterNode(SparkSetDropNotNull node, TContext ctx)
			{
				this.owner.EnterNodeSetDropNotNull(node, ctx);
			}
			
			protected override void ExitNode(SparkSetDropNotNull node, TContext ctx)
			{
				this.owner.ExitNodeSetDropNotNull(node, ctx);
			}
		}
		
		/// <summary>
		/// This delegate forwards the five hooks for sync-identity nodes to the owner.
		/// </summary>
		private class SyncIdentityDelegate
			: AstDelegate<SparkSyncIdentity, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public SyncIdentityDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkSyncIdentity node, TContext ctx)
			{
				this.owner.VisitSyncIdentity(node, ctx);
			}
			
			protected override void BeforeChildren(SparkSyncIdentity node, TContext ctx)
			{
				this.owner.BeforeChildrenSyncIdentity(node, ctx);
			}
			
			protected override void AfterChildren(SparkSyncIdentity node, TContext ctx)
			{
				this.owner.AfterChildrenSyncIdentity(node, ctx);
			}
			
			protected override void EnterNode(SparkSyncIdentity node, TContext ctx)
			{
				this.owner.EnterNodeSyncIdentity(node, ctx);
			}
			
			protected override void ExitNode(SparkSyncIdentity node, TContext ctx)
			{
				this.owner.ExitNodeSyncIdentity(node, ctx);
			}
		}
		
		/// <summary>
		/// This delegate forwards the five hooks for drop alter-table action nodes to the owner.
		/// </summary>
		private class DropAlterTableActionDelegate
			: AstDelegate<SparkDropAlterTableAction, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public DropAlterTableActionDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkDropAlterTableAction node, TContext ctx)
			{
				this.owner.VisitDropAlterTableAction(node, ctx);
			}
			
			protected override void BeforeChildren(SparkDropAlterTableAction node, TContext ctx)
			{
				this.owner.BeforeChildrenDropAlterTableAction(node, ctx);
			}
			
			protected override void AfterChildren(SparkDropAlterTableAction node, TContext ctx)
			{
				this.owner.AfterChildrenDropAlterTableAction(node, ctx);
			}
			
			protected override void EnterNode(SparkDropAlterTableAction node, TContext ctx)
			{
				this.owner.EnterNodeDropAlterTableAction(node, ctx);
			}
			
			protected override void ExitNode(SparkDropAlterTableAction node, TContext ctx)
			{
				this.owner.ExitNodeDropAlterTableAction(node, ctx);
			}
		}
		
		/// <summary>
		/// This delegate forwards the five hooks for drop-constraint nodes to the owner.
		/// </summary>
		private class DropConstraintDelegate
			: AstDelegate<SparkDropConstraint, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public DropConstraintDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkDropConstraint node, TContext ctx)
			{
				this.owner.VisitDropConstraint(node, ctx);
			}
			
			protected override void BeforeChildren(SparkDropConstraint node, TContext ctx)
			{
				this.owner.BeforeChildrenDropConstraint(node, ctx);
			}
			
			protected override void AfterChildren(SparkDropConstraint node, TContext ctx)
			{
				this.owner.AfterChildrenDropConstraint(node, ctx);
			}
			
			protected override void EnterNode(SparkDropConstraint node, TContext ctx)
			{
				this.owner.EnterNodeDropConstraint(node, ctx);
			}
			
			protected override void ExitNode(SparkDropConstraint node, TContext ctx)
			{
				this.owner.ExitNodeDropConstraint(node, ctx);
			}
		}
		
		/// <summary>
		/// This delegate forwards the five hooks for drop-foreign-key nodes to the owner.
		/// </summary>
		private class DropForeignKeyDelegate
			: AstDelegate<SparkDropForeignKey, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public DropForeignKeyDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkDropForeignKey node, TContext ctx)
			{
				this.owner.VisitDropForeignKey(node, ctx);
			}
			
			protected override void BeforeChildren(SparkDropForeignKey node, TContext ctx)
			{
				this.owner.BeforeChildrenDropForeignKey(node, ctx);
			}
			
			protected override void AfterChildren(SparkDropForeignKey node, TContext ctx)
			{
				this.owner.AfterChildrenDropForeignKey(node, ctx);
			}
			
			protected override void EnterNode(SparkDropForeignKey node, TContext ctx)
			{
				this.owner.EnterNodeDropForeignKey(node, ctx);
			}
			
			protected override void ExitNode(SparkDropForeignKey node, TContext ctx)
			{
				this.owner.ExitNodeDropForeignKey(node, ctx);
			}
		}
		
		/// <summary>
		/// This delegate forwards the five hooks for drop-partition nodes to the owner.
		/// </summary>
		private class DropPartitionDelegate
			: AstDelegate<SparkDropPartition, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public DropPartitionDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkDropPartition node, TContext ctx)
			{
				this.owner.VisitDropPartition(node, ctx);
			}
			
			protected override void BeforeChildren(SparkDropPartition node, TContext ctx)
			{
				this.owner.BeforeChildrenDropPartition(node, ctx);
			}
			
			protected override void AfterChildren(SparkDropPartition node, TContext ctx)
			{
				this.owner.AfterChildrenDropPartition(node, ctx);
			}
			
			protected override void EnterNode(SparkDropPartition node, TContext ctx)
			{
				this.owner.EnterNodeDropPartition(node, ctx);
			}
			
			protected override void ExitNode(SparkDropPartition node, TContext ctx)
			{
				this.owner.ExitNodeDropPartition(node, ctx);
			}
		}
		
		/// <summary>
		/// This delegate forwards the five hooks for drop-primary-key nodes to the owner.
		/// </summary>
		private class DropPrimaryKeyDelegate
			: AstDelegate<SparkDropPrimaryKey, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public DropPrimaryKeyDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkDropPrimaryKey node, TContext ctx)
			{
				this.owner.VisitDropPrimaryKey(node, ctx);
			}
			
			protected override void BeforeChildren(SparkDropPrimaryKey node, TContext ctx)
			{
				this.owner.BeforeChildrenDropPrimaryKey(node, ctx);
			}
			
			protected override void AfterChildren(SparkDropPrimaryKey node, TContext ctx)
			{
				this.owner.AfterChildrenDropPrimaryKey(node, ctx);
			}
			
			protected override void EnterNode(SparkDropPrimaryKey node, TContext ctx)
			{
				this.owner.EnterNodeDropPrimaryKey(node, ctx);
			}
			
			protected override void ExitNode(SparkDropPrimaryKey node, TContext ctx)
			{
				this.owner.ExitNodeDropPrimaryKey(node, ctx);
			}
		}
		
		/// <summary>
		/// This delegate forwards the five hooks for drop-row-filter nodes to the owner.
		/// </summary>
		private class DropRowFilterDelegate
			: AstDelegate<SparkDropRowFilter, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public DropRowFilterDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkDropRowFilter node, TContext ctx)
			{
				this.owner.VisitDropRowFilter(node, ctx);
			}
			
			protected override void BeforeChildren(SparkDropRowFilter node, TContext ctx)
			{
				this.owner.BeforeChildrenDropRowFilter(node, ctx);
			}
			
			protected override void AfterChildren(SparkDropRowFilter node, TContext ctx)
			{
				this.owner.AfterChildrenDropRowFilter(node, ctx);
			}
			
			protected override void EnterNode(SparkDropRowFilter node, TContext ctx)
			{
				this.owner.EnterNodeDropRowFilter(node, ctx);
			}
			
			protected override void ExitNode(SparkDropRowFilter node, TContext ctx)
			{
				this.owner.ExitNodeDropRowFilter(node, ctx);
			}
		}
		
		/// <summary>
		/// This delegate forwards the five hooks for add-partition nodes to the owner.
		/// </summary>
		private class AddPartitionDelegate
			: AstDelegate<SparkAddPartition, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public AddPartitionDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkAddPartition node, TContext ctx)
			{
				this.owner.VisitAddPartition(node, ctx);
			}
			
			protected override void BeforeChildren(SparkAddPartition node, TContext ctx)
			{
				this.owner.BeforeChildrenAddPartition(node, ctx);
			}
			
			protected override void AfterChildren(SparkAddPartition node, TContext ctx)
			{
				this.owner.AfterChildrenAddPartition(node, ctx);
			}
			
			protected override void EnterNode(SparkAddPartition node, TContext ctx)
			{
				this.owner.EnterNodeAddPartition(node, ctx);
			}
			
			protected override void ExitNode(SparkAddPartition node, TContext ctx)
			{
				this.owner.ExitNodeAddPartition(node, ctx);
			}
		}
		
		/// <summary>
		/// Unlike the delegates above, this one targets the SQL-level AddTableElement handlers
		/// instead of Spark-named ones.
		/// </summary>
		private class AddTableElementDelegate
			: AstDelegate<SparkAddTableElement, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public AddTableElementDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			/// <summary>
			/// Spark add-table-element nodes reuse the general SQL handlers. The node is passed as
			/// SqlAddTableElement, so any override of the SQL handler in a subclass of this
			/// provider still runs, and no Spark-specific handler set is involved.
			/// </summary>
			protected override void Visit(SparkAddTableElement node, TContext ctx)
			{
				((SqlDelegateProvider<TContext>)this.owner).VisitAddTableElement((SqlAddTableElement)node, ctx);
			}
			
			protected override void BeforeChildren(SparkAddTableElement node, TContext ctx)
			{
				((SqlDelegateProvider<TContext>)this.owner).BeforeChildrenAddTableElement((SqlAddTableElement)node, ctx);
			}
			
			protected override void AfterChildren(SparkAddTableElement node, TContext ctx)
			{
				((SqlDelegateProvider<TContext>)this.owner).AfterChildrenAddTableElement((SqlAddTableElement)node, ctx);
			}
			
			protected override void EnterNode(SparkAddTableElement node, TContext ctx)
			{
				((SqlDelegateProvider<TContext>)this.owner).EnterNodeAddTableElement((SqlAddTableElement)node, ctx);
			}
			
			protected override void ExitNode(SparkAddTableElement node, TContext ctx)
			{
				((SqlDelegateProvider<TContext>)this.owner).ExitNodeAddTableElement((SqlAddTableElement)node, ctx);
			}
		}
		
		private partial class DropColumnDefinitionDelegate
			: AstDelegate<SparkDropColumnDefinition, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public DropColumnDefinitionDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			/// <summary>
			/// As with add-table-element, drop-column-definition nodes go to the general SQL
			/// handler, with the node passed as SqlDropColumnDefinition.
			/// </summary>
			protected override void Visit(SparkDropColumnDefinition node, TContext ctx)
			{
				((SqlDelegateProvider<TContext>)this.owner).VisitDropColumnDefinition((SqlDropColumnDefinition)node, ctx);
			}
			
			/// <summary>
			/// Before-children handling also goes to the SQL handler, so the Spark and SQL paths
			/// for this node stay the same.
			/// </summary>
			protected override void BeforeChildren(SparkDropColumnDefinition node, TContext ctx)
			{
				((SqlDelegateProvider<TContext>)this.owner).BeforeChildrenDropColumnDefinition((SqlDropColumnDefinition)node, ctx);
			}
		}
		#endregion
	}
}
