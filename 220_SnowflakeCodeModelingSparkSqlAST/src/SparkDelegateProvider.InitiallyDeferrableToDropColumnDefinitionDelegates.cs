/*
 * Maps a Spark node type code to a visitor delegate object and, through that object, routes each
 * traversal hook for one node type to a matching method on the provider. CreateDelegate is the
 * factory. For language extent 1 it picks a nested delegate class by the node's type code and
 * gives it the provider itself and the visitor request. Any other extent, or any code without a
 * case, goes to the SQL base provider. Each nested delegate keeps the provider as its owner and
 * turns each hook it overrides into one call on that owner. No state is shared between delegates
 * beyond that owner reference.
 */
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
		/// Receives a language extent and a node type code and returns the delegate that will carry
		/// that node's hooks back to this provider. Every matched case constructs a new delegate
		/// object, so two calls with the same arguments get two distinct instances from this
		/// method. The request is passed into the delegate unchanged and is not inspected here.
		/// </summary>
		protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
		{
			// Only extent 1 enters the switch. For example, an astType equal to
			// SparkConstants._MaskSet with extent 1 returns a MaskSetDelegate, while the same
			// astType with extent 2 skips the switch entirely and reaches base.CreateDelegate.
			if (languageExtent == 1)
			{
				// The node classes hold AstType as an overridden property, not a constant, so the labels are their SparkConstants values.
				switch (astType)
				{
					// C# requires case labels to be compile-time constants with distinct values,
					// so each SparkConstants code here selects exactly one delegate class. Two
					// codes given the same value would stop the switch compiling. Every case
					// passes this as the owner, so hooks land on the concrete subclass instance
					// that asked for the delegate.
					case SparkConstants._InitiallyDeferrable:
					{
						return new InitiallyDeferrableDelegate(this, request);
					}
					case SparkConstants._NoRelyConstraint:
					{
						return new NoRelyConstraintDelegate(this, request);
					}
					case SparkConstants._TimeSeriesColumnItem:
					{
						return new TimeSeriesColumnItemDelegate(this, request);
					}
					case SparkConstants._AlterColumnComment:
					{
						return new AlterColumnCommentDelegate(this, request);
					}
					case SparkConstants._AlterColumnDefinition:
					{
						return new AlterColumnDefinitionDelegate(this, request);
					}
					case SparkConstants._MaskDrop:
					{
						return new MaskDropDelegate(this, request);
					}
					case SparkConstants._MaskSet:
					{
						return new MaskSetDelegate(this, request);
					}
					case SparkConstants._SetDropNotNull:
					{
						return new SetDropNotNullDelegate(this, request);
					}
					case SparkConstants._SyncIdentity:
					{
						return new SyncIdentityDelegate(this, request);
					}
					case SparkConstants._DropAlterTableAction:
					{
						return new DropAlterTableActionDelegate(this, request);
					}
					case SparkConstants._DropConstraint:
					{
						return new DropConstraintDelegate(this, request);
					}
					case SparkConstants._DropForeignKey:
					{
						return new DropForeignKeyDelegate(this, request);
					}
					case SparkConstants._DropPartition:
					{
						return new DropPartitionDelegate(this, request);
					}
					case SparkConstants._DropPrimaryKey:
					{
						return new DropPrimaryKeyDelegate(this, request);
					}
					case SparkConstants._DropRowFilter:
					{
						return new DropRowFilterDelegate(this, request);
					}
					case SparkConstants._AddPartition:
					{
						return new AddPartitionDelegate(this, request);
					}
					// This case and the DropColumnDefinition case below are the two whose
					// delegates hand the owner the node as an SQL base type rather than as the
					// Spark type they are declared for.
					case SparkConstants._AddTableElement:
					{
						return new AddTableElementDelegate(this, request);
					}
					// Its delegate forwards only Visit and BeforeChildren in the class body shown
					// below.
					case SparkConstants._DropColumnDefinition:
					{
						return new DropColumnDefinitionDelegate(this, request);
					}
					case SparkConstants._PartitionSetLocation:
					{
						return new PartitionSetLocationDelegate(this, request);
					}
					case SparkConstants._RecoverPartitions:
					{
						return new RecoverPartitionsDelegate(this, request);
					}
					case SparkConstants._RenamePartition:
					{
						return new RenamePartitionDelegate(this, request);
					}
					case SparkConstants._SetLocation:
					{
						return new SetLocationDelegate(this, request);
					}
					case SparkConstants._SetOwnerTo:
					{
						return new SetOwnerToDelegate(this, request);
					}
					case SparkConstants._SetRowFilter:
					{
						return new SetRowFilterDelegate(this, request);
					}
					case SparkConstants._SetSerde:
					{
						return new SetSerdeDelegate(this, request);
					}
					case SparkConstants._SetUnsetTags:
					{
						return new SetUnsetTagsDelegate(this, request);
					}
					case SparkConstants._WithSerdeProperties:
					{
						return new WithSerdePropertiesDelegate(this, request);
					}
					case SparkConstants._AlterViewOwnerTo:
					{
						return new AlterViewOwnerToDelegate(this, request);
					}
					case SparkConstants._AnalyzeTable:
					{
						return new AnalyzeTableDelegate(this, request);
					}
					case SparkConstants._ComputeStatistics:
					{
						return new ComputeStatisticsDelegate(this, request);
					}
					case SparkConstants._ComputeStatisticsOptions:
					{
						return new ComputeStatisticsOptionsDelegate(this, request);
					}
					case SparkConstants._ForClause:
					{
						return new ForClauseDelegate(this, request);
					}
					case SparkConstants._PartitionClause:
					{
						return new PartitionClauseDelegate(this, request);
					}
					case SparkConstants._AlterChangeKeyword:
					{
						return new AlterChangeKeywordDelegate(this, request);
					}
					case SparkConstants._BinaryOperator:
					{
						return new BinaryOperatorDelegate(this, request);
					}
					case SparkConstants._DatabaseSchemaKeyword:
					{
						return new DatabaseSchemaKeywordDelegate(this, request);
					}
					case SparkConstants._DelimitedIdent:
					{
						return new DelimitedIdentDelegate(this, request);
					}
					case SparkConstants._DescOrDescribeKeyword:
					{
						return new DescOrDescribeKeywordDelegate(this, request);
					}
					case SparkConstants._FunctionKindKeyword:
					{
						return new FunctionKindKeywordDelegate(this, request);
					}
					case SparkConstants._Ident:
					{
						return new IdentDelegate(this, request);
					}
					case SparkConstants._Keyword:
					{
						return new KeywordDelegate(this, request);
					}
					case SparkConstants._Operator:
					{
						return new OperatorDelegate(this, request);
					}
					case SparkConstants._OverwriteIntoKeyword:
					{
						return new OverwriteIntoKeywordDelegate(this, request);
					}
					case SparkConstants._Punctuator:
					{
						return new PunctuatorDelegate(this, request);
					}
					case SparkConstants._SetDropKeyword:
					{
						return new SetDropKeywordDelegate(this, request);
					}
					case SparkConstants._ShallowDeepKeyword:
					{
						return new ShallowDeepKeywordDelegate(this, request);
					}
					case SparkConstants._TablesViewsKeyword:
					{
						return new TablesViewsKeywordDelegate(this, request);
					}
					case SparkConstants._TypeAliasKeyword:
					{
						return new TypeAliasKeywordDelegate(this, request);
					}
					case SparkConstants._CreateDbSchemaComment:
					{
						return new CreateDbSchemaCommentDelegate(this, request);
					}
					case SparkConstants._WithDatabaseProperties:
					{
						return new WithDatabasePropertiesDelegate(this, request);
					}
					case SparkConstants._CreateDatabaseSchema:
					{
						return new CreateDatabaseSchemaDelegate(this, request);
					}
					case SparkConstants._TableCloneClause:
					{
						return new TableCloneClauseDelegate(this, request);
					}
					case SparkConstants._Location:
					{
						return new LocationDelegate(this, request);
					}
					case SparkConstants._TableContentsSourceOption:
					{
						return new TableContentsSourceOptionDelegate(this, request);
					}
					case SparkConstants._DataSourceOptions:
					{
						return new DataSourceOptionsDelegate(this, request);
					}
					case SparkConstants._DescribeTable:
					{
						return new DescribeTableDelegate(this, request);
					}
					case SparkConstants._FromOrInKeyword:
					{
						return new FromOrInKeywordDelegate(this, request);
					}
					case SparkConstants._BinaryArgumentExpr:
					{
						return new BinaryArgumentExprDelegate(this, request);
					}
					case SparkConstants._BinaryExpr:
					{
						return new BinaryExprDelegate(this, request);
					}
					case SparkConstants._LateralTableFactor:
					{
						return new LateralTableFactorDelegate(this, request);
					}
					case SparkConstants._InsertIntoBody:
					{
						return new InsertIntoBodyDelegate(this, request);
					}
					case SparkConstants._InsertStatementBody:
					{
						return new InsertStatementBodyDelegate(this, request);
					}
					case SparkConstants._MergeInsertSpecification:
					{
						return new MergeInsertSpecificationDelegate(this, request);
					}
					case SparkConstants._MergeUpdateSpecification:
					{
						return new MergeUpdateSpecificationDelegate(this, request);
					}
					case SparkConstants._IntegerDivision:
					{
						return new IntegerDivisionDelegate(this, request);
					}
					case SparkConstants._Pivot:
					{
						return new PivotDelegate(this, request);
					}
					case SparkConstants._PivotColumnName:
					{
						return new PivotColumnNameDelegate(this, request);
					}
					case SparkConstants._PivotColumnNameList:
					{
						return new PivotColumnNameListDelegate(this, request);
					}
					case SparkConstants._PivotInClause:
					{
						return new PivotInClauseDelegate(this, request);
					}
					case SparkConstants._SelectExceptClause:
					{
						return new SelectExceptClauseDelegate(this, request);
					}
					case SparkConstants._FromInSchema:
					{
						return new FromInSchemaDelegate(this, request);
					}
					case SparkConstants._LikeSqlNameOrRegex:
					{
						return new LikeSqlNameOrRegexDelegate(this, request);
					}
					case SparkConstants._ShowFunctions:
					{
						return new ShowFunctionsDelegate(this, request);
					}
					case SparkConstants._ShowTablesViews:
					{
						return new ShowTablesViewsDelegate(this, request);
					}
					case SparkConstants._ConcatStat:
					{
						return new ConcatStatDelegate(this, request);
					}
					case SparkConstants._DatabaseProperties:
					{
						return new DatabasePropertiesDelegate(this, request);
					}
					case SparkConstants._DeleteStatement:
					{
						return new DeleteStatementDelegate(this, request);
					}
					case SparkConstants._LateralView:
					{
						return new LateralViewDelegate(this, request);
					}
					case SparkConstants._LocalVariableSet:
					{
						return new LocalVariableSetDelegate(this, request);
					}
					case SparkConstants._LocalVariableSetParen:
					{
						return new LocalVariableSetParenDelegate(this, request);
					}
					case SparkConstants._MaskClause:
					{
						return new MaskClauseDelegate(this, request);
					}
					case SparkConstants._Name:
					{
						return new NameDelegate(this, request);
					}
					case SparkConstants._Optimize:
					{
						return new OptimizeDelegate(this, request);
					}
					case SparkConstants._Options:
					{
						return new OptionsDelegate(this, request);
					}
					case SparkConstants._ParameterDeclarationValue:
					{
						return new ParameterDeclarationValueDelegate(this, request);
					}
					case SparkConstants._PartitionLocation:
					{
						return new PartitionLocationDelegate(this, request);
					}
					case SparkConstants._PositionIdentifierAfter:
					{
						return new PositionIdentifierAfterDelegate(this, request);
					}
					case SparkConstants._PositionIdentifierFirst:
					{
						return new PositionIdentifierFirstDelegate(this, request);
					}
					case SparkConstants._QueryParameter:
					{
						return new QueryParameterDelegate(this, request);
					}
					case SparkConstants._Refresh:
					{
						return new RefreshDelegate(this, request);
					}
					case SparkConstants._RowFilter:
					{
						return new RowFilterDelegate(this, request);
					}
					case SparkConstants._RowFilterStatement:
					{
						return new RowFilterStatementDelegate(this, request);
					}
					case SparkConstants._SetStatement:
					{
						return new SetStatementDelegate(this, request);
					}
					case SparkConstants._Statement:
					{
						return new StatementDelegate(this, request);
					}
					case SparkConstants._Using:
					{
						return new UsingDelegate(this, request);
					}
					case SparkConstants._UsingColumns:
					{
						return new UsingColumnsDelegate(this, request);
					}
					case SparkConstants._ZOrderClause:
					{
						return new ZOrderClauseDelegate(this, request);
					}
					case SparkConstants._CreateWidget:
					{
						return new CreateWidgetDelegate(this, request);
					}
					case SparkConstants._RemoveWidget:
					{
						return new RemoveWidgetDelegate(this, request);
					}
				}
			}
			// Reached when the extent is not 1 or when the switch has no case for astType. The
			// base provider then decides, so a type code not listed above gets whatever delegate
			// the SQL provider returns for it, with no error raised at this level.
			return base.CreateDelegate(languageExtent, astType, request);
		}
		
		#region Delegate types
		
		/// <summary>
		/// Adapter for SparkInitiallyDeferrable nodes and the template the delegates below follow.
		/// AstDelegate supplies the typed node to each overridden hook. The override passes node
		/// and context unchanged to the owner method whose name joins the hook name and the node
		/// name, such as VisitInitiallyDeferrable or BeforeChildrenInitiallyDeferrable. The
		/// delegate adds no logic of its own, so behaviour for this node lives entirely in the
		/// provider.
		/// </summary>
		private class InitiallyDeferrableDelegate
			: AstDelegate<SparkInitiallyDeferrable, TContext>
		{
			/// <summary>
			/// Back-reference to the provider that built this delegate. It is readonly, so it is
			/// fixed for the delegate's life. Because the provider class is abstract, the object
			/// held here is always an instance of a concrete subclass.
			/// </summary>
			private readonly SparkDelegateProvider<TContext> owner;
			
			/// <summary>
			/// CreateDelegate always passes this, so owner is not null for delegates it builds; the
			/// constructor adds no check of its own and hands request to AstDelegate untouched.
			/// </summary>
			public InitiallyDeferrableDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			/// <summary>
			/// Each hook is a single call: node and context go to the owner as received, and
			/// nothing runs before or after that call. Any ordering among Visit, BeforeChildren,
			/// AfterChildren, EnterNode and ExitNode therefore comes from AstDelegate, not from
			/// this class.
			/// </summary>
			protected override void Visit(SparkInitiallyDeferrable node, TContext ctx)
			{
				this.owner.VisitInitiallyDeferrable(node, ctx);
			}
			
			/// <summary>
			/// BeforeChildren and AfterChildren bracket the child traversal of the node in
			/// AstDelegate's scheme; here each one only names the owner method to run at that
			/// point.
			/// </summary>
			protected override void BeforeChildren(SparkInitiallyDeferrable node, TContext ctx)
			{
				this.owner.BeforeChildrenInitiallyDeferrable(node, ctx);
			}
			
			protected override void AfterChildren(SparkInitiallyDeferrable node, TContext ctx)
			{
				this.owner.AfterChildrenInitiallyDeferrable(node, ctx);
			}
			
			/// <summary>
			/// EnterNode and ExitNode forward the same way. Renaming an owner method without
			/// updating the call here breaks the build rather than silently skipping the hook,
			/// because each call is resolved at compile time.
			/// </summary>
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
		/// Routes SparkNoRelyConstraint hooks to the owner's NoRelyConstraint methods, one call per
		/// hook, with node and context passed through unchanged.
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
			
			/// <summary>
			/// The node arrives already typed as SparkNoRelyConstraint, so the owner receives the
			/// Spark type directly and no cast is needed.
			/// </summary>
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
		/// Carries SparkTimeSeriesColumnItem hooks to the owner's TimeSeriesColumnItem methods.
		/// Like its neighbours, it keeps no state besides the owner reference.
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
		/// Forwards SparkAlterColumnComment hooks to the owner's AlterColumnComment methods,
		/// keeping the same hook-to-method naming as every delegate in this region.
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
		/// Delegate for SparkAlterColumnDefinition nodes. Each of the five hooks maps one-to-one
		/// onto the owner's AlterColumnDefinition methods.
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
		/// Sends SparkMaskDrop hooks to the owner's MaskDrop methods. The node and context objects
		/// reach the owner exactly as AstDelegate supplied them.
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
		/// Sends SparkMaskSet hooks to the owner's MaskSet methods. This is the delegate returned
		/// in the extent-1, _MaskSet example traced in CreateDelegate.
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
		/// Adapter from SparkSetDropNotNull hooks to the owner's SetDropNotNull methods, following
		/// the same single-call pattern.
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
		/// Adapter from SparkSyncIdentity hooks to the owner's SyncIdentity methods; it has no
		/// branching, so every hook always reaches the owner.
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
		/// Delegate for SparkDropAlterTableAction nodes, forwarding each hook to the owner's
		/// DropAlterTableAction method of the same stage.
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
		/// Delegate for SparkDropConstraint nodes. Each hook calls the owner's DropConstraint
		/// method for that stage, with no other work.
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
		/// Routes SparkDropForeignKey hooks to the owner's DropForeignKey methods, passing node and
		/// context through unchanged.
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
		/// Routes SparkDropPartition hooks to the owner's DropPartition methods. The owner
		/// reference is the only field, so one delegate can be reused across nodes of this type
		/// without carrying data between them.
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
		/// Forwards SparkDropPrimaryKey hooks to the owner's DropPrimaryKey methods, one call per
		/// hook.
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
		/// Forwards SparkDropRowFilter hooks to the owner's DropRowFilter methods, one call per
		/// hook.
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
		/// Carries SparkAddPartition hooks to the owner's AddPartition methods. This is the last
		/// delegate here that passes the Spark-typed node straight through; the next two cast it.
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
		/// This delegate is typed to SparkAddTableElement, but in every hook it hands the owner the
		/// node cast to SqlAddTableElement. The explicit cast makes overload resolution pick owner
		/// methods whose parameter is SqlAddTableElement, so the handler reached is the one
		/// declared for the SQL node type. If the runtime object could not be converted, the cast
		/// would throw InvalidCastException before the owner is called.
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
			
			protected override void Visit(SparkAddTableElement node, TContext ctx)
			{
				// For example, a SparkAddTableElement node visited with context c leads to
				// VisitAddTableElement called with that node as SqlAddTableElement and c. Only the
				// static type used to choose the method differs from the other delegates.
				this.owner.VisitAddTableElement((SqlAddTableElement)node, ctx);
			}
			
			protected override void BeforeChildren(SparkAddTableElement node, TContext ctx)
			{
				// The same cast is repeated in each hook, so all five stages reach the SQL-typed
				// AddTableElement methods consistently.
				this.owner.BeforeChildrenAddTableElement((SqlAddTableElement)node, ctx);
			}
			
			protected override void AfterChildren(SparkAddTableElement node, TContext ctx)
			{
				this.owner.AfterChildrenAddTableElement((SqlAddTableElement)node, ctx);
			}
			
			protected override void EnterNode(SparkAddTableElement node, TContext ctx)
			{
				this.owner.EnterNodeAddTableElement((SqlAddTableElement)node, ctx);
			}
			
			protected override void ExitNode(SparkAddTableElement node, TContext ctx)
			{
				this.owner.ExitNodeAddTableElement((SqlAddTableElement)node, ctx);
			}
		}
		
		private partial class DropColumnDefinitionDelegate
			: AstDelegate<SparkDropColumnDefinition, TContext>
		{
			/// <summary>
			/// Owner back-reference for the SparkDropColumnDefinition delegate. This class is
			/// declared partial and, in the body shown, overrides only Visit and BeforeChildren.
			/// Both cast the node to SqlDropColumnDefinition, in the same way as
			/// AddTableElementDelegate.
			/// </summary>
			private readonly SparkDelegateProvider<TContext> owner;
			
			/// <summary>
			/// Built only through the _DropColumnDefinition case in CreateDelegate, which passes
			/// this provider as owner.
			/// </summary>
			public DropColumnDefinitionDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkDropColumnDefinition node, TContext ctx)
			{
				// The cast selects the owner's VisitDropColumnDefinition overload taking
				// SqlDropColumnDefinition, so the visit is handled by the SQL-typed method rather
				// than a Spark-typed one.
				this.owner.VisitDropColumnDefinition((SqlDropColumnDefinition)node, ctx);
			}
			
			protected override void BeforeChildren(SparkDropColumnDefinition node, TContext ctx)
			{
				// BeforeChildren uses the same cast. This keeps the pre-children stage on the same
				// SQL-typed method family as Visit.
				this.owner.BeforeChildrenDropColumnDefinition((SqlDropColumnDefinition)node, ctx);
			}
		}
		#endregion
	}
}
