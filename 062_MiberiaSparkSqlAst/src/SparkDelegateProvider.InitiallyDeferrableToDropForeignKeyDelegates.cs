/*
 * Routes AST visitor callbacks for Spark SQL nodes to overridable handler methods on the provider.
 * CreateDelegate maps an extension number and an integer node-type code to a small private
 * delegate object. For extension 2 it returns one of the nested delegate classes; any other
 * combination goes to the HvDelegateProvider base. Each nested delegate keeps a reference to the
 * provider that built it and forwards its Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode callbacks to the provider's per-node methods, so subclasses change behaviour by
 * overriding those virtual methods rather than the delegates. The hand-written handlers at the top
 * reuse existing logic instead of defining their own.
 */
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.Spark.Sql.Ast;
using Miberia.Hv.Sql.Ast;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.Spark.Sql.Ast
{
	public abstract partial class SparkDelegateProvider<TContext> : HvDelegateProvider<TContext>
	{
		#region HAND-WRITTEN CODE
		
		/// <summary>
		/// Tagged with extension 2, type code 106 and the ExitNode stage. Its body keeps the base
		/// class's SelectBodyClause exit handling for the Spark node type.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(2, 106, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSelectBodyClause(SparkSelectBodyClause node, TContext ctx)
		{
			// A subclass that overrides this method and does not call base itself loses whatever
			// the HvDelegateProvider exit handling does for select bodies.
			base.ExitNodeSelectBodyClause(node, ctx);
		}

		/// <summary>
		/// Handle common properties of all Spark Compound nodes
		/// </summary>
		[DelegateProviderBase.DelegateRequest(2, 107, VisitorRequest.Visit)]
		protected virtual void VisitCompound(SparkCompound node, TContext ctx)
		{
			// The base call is the whole Visit-stage handling for type code 107. The SetItem
			// handlers below route through this virtual method, so an override here also changes
			// how SetItem nodes are visited.
			base.VisitCompound(node, ctx);
		}

		/// <summary>
		/// BeforeChildren stage for type code 107, shared with BeforeChildrenSetItem, which calls
		/// this method rather than the base one.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(2, 107, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCompound(SparkCompound node, TContext ctx)
		{
			// Passes the SparkCompound node to the inherited compound handler unchanged, so the
			// Hv-level behaviour applies before children as well.
			base.BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// AfterChildren stage for type code 107; it is also the path AfterChildrenSetItem takes.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(2, 107, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCompound(SparkCompound node, TContext ctx)
		{
			base.AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// EnterNode stage for type code 107. Overriding it affects both plain compounds and
		/// SetItem nodes.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(2, 107, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCompound(SparkCompound node, TContext ctx)
		{
			base.EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// ExitNode stage for type code 107, the last of the five stages tagged with this code.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(2, 107, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCompound(SparkCompound node, TContext ctx)
		{
			base.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Type code 108 handlers receive a SparkPositionIdentifier but reuse the base class's
		/// AlterColumnAction handlers at all five stages. A position identifier is therefore
		/// processed by the same inherited code as an alter-column action unless these methods are
		/// overridden.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(2, 108, VisitorRequest.Visit)]
		protected virtual void VisitPositionIdentifier(SparkPositionIdentifier node, TContext ctx)
		{
			// This call compiles only because a SparkPositionIdentifier can be passed where the
			// base VisitAlterColumnAction expects its node, so changing either node type's
			// hierarchy breaks this line.
			base.VisitAlterColumnAction(node, ctx);
		}

		[DelegateProviderBase.DelegateRequest(2, 108, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPositionIdentifier(SparkPositionIdentifier node, TContext ctx)
		{
			// Same reuse at the BeforeChildren stage: the node goes to the inherited
			// alter-column-action handler.
			base.BeforeChildrenAlterColumnAction(node, ctx);
		}

		[DelegateProviderBase.DelegateRequest(2, 108, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPositionIdentifier(SparkPositionIdentifier node, TContext ctx)
		{
			// AfterChildren stage of type code 108, again handed to the base alter-column-action
			// code.
			base.AfterChildrenAlterColumnAction(node, ctx);
		}

		[DelegateProviderBase.DelegateRequest(2, 108, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePositionIdentifier(SparkPositionIdentifier node, TContext ctx)
		{
			// EnterNode stage of type code 108; a subclass wanting position-specific entry logic
			// overrides this method.
			base.EnterNodeAlterColumnAction(node, ctx);
		}

		[DelegateProviderBase.DelegateRequest(2, 108, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePositionIdentifier(SparkPositionIdentifier node, TContext ctx)
		{
			// ExitNode stage of type code 108, completing the five stages that map onto
			// AlterColumnAction.
			base.ExitNodeAlterColumnAction(node, ctx);
		}

		/// <summary>
		/// Handle common properties of all Spark SetItem nodes
		/// </summary>
		[DelegateProviderBase.DelegateRequest(2, 109, VisitorRequest.Visit)]
		protected virtual void VisitSetItem(SparkSetItem node, TContext ctx)
		{
			// Calls this class's own virtual VisitCompound, not base, so a subclass override of
			// VisitCompound also runs for SetItem nodes. Passing the node requires that a
			// SparkSetItem can be used as a SparkCompound.
			VisitCompound(node, ctx);
		}

		[DelegateProviderBase.DelegateRequest(2, 109, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetItem(SparkSetItem node, TContext ctx)
		{
			// Type code 109 at BeforeChildren delegates to BeforeChildrenCompound, which in turn
			// reaches the base handler, giving two levels of virtual dispatch.
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateProviderBase.DelegateRequest(2, 109, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetItem(SparkSetItem node, TContext ctx)
		{
			// Routed through AfterChildrenCompound so SetItem and Compound nodes share one
			// AfterChildren override point.
			AfterChildrenCompound(node, ctx);
		}

		[DelegateProviderBase.DelegateRequest(2, 109, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetItem(SparkSetItem node, TContext ctx)
		{
			// EnterNode for SetItem uses the compound entry handler. Overriding EnterNodeSetItem
			// instead cuts SetItem off from compound-level changes.
			EnterNodeCompound(node, ctx);
		}

		[DelegateProviderBase.DelegateRequest(2, 109, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetItem(SparkSetItem node, TContext ctx)
		{
			// ExitNode for SetItem ends in ExitNodeCompound, matching the other four SetItem
			// stages.
			ExitNodeCompound(node, ctx);
		}
		#endregion

		/// <summary>
		///  Creates a delegate for a specific language extension.
		/// </summary>
		/// <remarks>
		///  It should be overriden for every other language extension.
		/// </remarks>
		protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
		{
			// Extension 2 is the same value the DelegateRequest attributes above carry as their
			// first argument, so only requests for that extension are matched against Spark node
			// types here. Any other value, say 1, skips the switch entirely and reaches the base
			// call at the end.
			if (languageExtent == 2)
			{
				// Each case casts a SparkDelegateProviderTypes member to int for comparison with
				// astType. C# rejects duplicate case labels, so every listed member must have a
				// distinct integer value.
				switch(astType)
				{
					// Example: CreateDelegate(2,
					// (int)SparkDelegateProviderTypes.InitiallyDeferrable, VisitorRequest.Visit)
					// matches this case and returns a new InitiallyDeferrableDelegate holding this
					// provider and the Visit request.
					case (int)SparkDelegateProviderTypes.InitiallyDeferrable:
					// Every case builds a fresh delegate on each call; nothing is cached in this
					// method.
					return new InitiallyDeferrableDelegate(this, request);
					case (int)SparkDelegateProviderTypes.NoRelyConstraint:
					return new NoRelyConstraintDelegate(this, request);
					case (int)SparkDelegateProviderTypes.TimeSeriesColumnItem:
					return new TimeSeriesColumnItemDelegate(this, request);
					// The two column-alteration node types get separate delegates, so their
					// handlers can be overridden independently.
					case (int)SparkDelegateProviderTypes.AlterColumnComment:
					return new AlterColumnCommentDelegate(this, request);
					case (int)SparkDelegateProviderTypes.AlterColumnDefinition:
					return new AlterColumnDefinitionDelegate(this, request);
					case (int)SparkDelegateProviderTypes.MaskDrop:
					return new MaskDropDelegate(this, request);
					case (int)SparkDelegateProviderTypes.MaskSet:
					return new MaskSetDelegate(this, request);
					case (int)SparkDelegateProviderTypes.SetDropNotNull:
					return new SetDropNotNullDelegate(this, request);
					case (int)SparkDelegateProviderTypes.SyncIdentity:
					return new SyncIdentityDelegate(this, request);
					// DropAlterTableAction, DropConstraint and DropForeignKey each get their own
					// delegate, and each forwards to differently named handlers on the provider.
					case (int)SparkDelegateProviderTypes.DropAlterTableAction:
					return new DropAlterTableActionDelegate(this, request);
					case (int)SparkDelegateProviderTypes.DropConstraint:
					return new DropConstraintDelegate(this, request);
					case (int)SparkDelegateProviderTypes.DropForeignKey:
					return new DropForeignKeyDelegate(this, request);
					case (int)SparkDelegateProviderTypes.DropPartition:
					return new DropPartitionDelegate(this, request);
					case (int)SparkDelegateProviderTypes.DropPrimaryKey:
					return new DropPrimaryKeyDelegate(this, request);
					case (int)SparkDelegateProviderTypes.DropRowFilter:
					return new DropRowFilterDelegate(this, request);
					case (int)SparkDelegateProviderTypes.AddPartition:
					return new AddPartitionDelegate(this, request);
					case (int)SparkDelegateProviderTypes.DropColumnDefinition:
					return new DropColumnDefinitionDelegate(this, request);
					case (int)SparkDelegateProviderTypes.PartitionSetLocation:
					return new PartitionSetLocationDelegate(this, request);
					case (int)SparkDelegateProviderTypes.RecoverPartitions:
					return new RecoverPartitionsDelegate(this, request);
					case (int)SparkDelegateProviderTypes.RenamePartition:
					return new RenamePartitionDelegate(this, request);
					case (int)SparkDelegateProviderTypes.SetLocation:
					return new SetLocationDelegate(this, request);
					case (int)SparkDelegateProviderTypes.SetOwnerTo:
					return new SetOwnerToDelegate(this, request);
					case (int)SparkDelegateProviderTypes.SetRowFilter:
					return new SetRowFilterDelegate(this, request);
					case (int)SparkDelegateProviderTypes.SetSerde:
					return new SetSerdeDelegate(this, request);
					case (int)SparkDelegateProviderTypes.SetUnsetTags:
					return new SetUnsetTagsDelegate(this, request);
					case (int)SparkDelegateProviderTypes.WithSerdeProperties:
					return new WithSerdePropertiesDelegate(this, request);
					case (int)SparkDelegateProviderTypes.AlterViewOwnerTo:
					return new AlterViewOwnerToDelegate(this, request);
					case (int)SparkDelegateProviderTypes.AnalyzeTable:
					return new AnalyzeTableDelegate(this, request);
					case (int)SparkDelegateProviderTypes.ComputeStatistics:
					return new ComputeStatisticsDelegate(this, request);
					case (int)SparkDelegateProviderTypes.ComputeStatisticsOptions:
					return new ComputeStatisticsOptionsDelegate(this, request);
					case (int)SparkDelegateProviderTypes.ForClause:
					return new ForClauseDelegate(this, request);
					case (int)SparkDelegateProviderTypes.AlterChangeKeyword:
					return new AlterChangeKeywordDelegate(this, request);
					case (int)SparkDelegateProviderTypes.BinaryOperator:
					return new BinaryOperatorDelegate(this, request);
					case (int)SparkDelegateProviderTypes.DatabaseSchemaKeyword:
					return new DatabaseSchemaKeywordDelegate(this, request);
					case (int)SparkDelegateProviderTypes.DelimitedIdent:
					return new DelimitedIdentDelegate(this, request);
					case (int)SparkDelegateProviderTypes.DescOrDescribeKeyword:
					return new DescOrDescribeKeywordDelegate(this, request);
					case (int)SparkDelegateProviderTypes.FileFormatKeyword:
					return new FileFormatKeywordDelegate(this, request);
					case (int)SparkDelegateProviderTypes.FunctionKindKeyword:
					return new FunctionKindKeywordDelegate(this, request);
					case (int)SparkDelegateProviderTypes.Ident:
					return new IdentDelegate(this, request);
					case (int)SparkDelegateProviderTypes.Keyword:
					return new KeywordDelegate(this, request);
					case (int)SparkDelegateProviderTypes.Operator:
					return new OperatorDelegate(this, request);
					case (int)SparkDelegateProviderTypes.Punctuator:
					return new PunctuatorDelegate(this, request);
					case (int)SparkDelegateProviderTypes.SetDropKeyword:
					return new SetDropKeywordDelegate(this, request);
					case (int)SparkDelegateProviderTypes.ShallowDeepKeyword:
					return new ShallowDeepKeywordDelegate(this, request);
					case (int)SparkDelegateProviderTypes.TablesViewsKeyword:
					return new TablesViewsKeywordDelegate(this, request);
					case (int)SparkDelegateProviderTypes.TypeAliasKeyword:
					return new TypeAliasKeywordDelegate(this, request);
					case (int)SparkDelegateProviderTypes.CreateDbSchemaComment:
					return new CreateDbSchemaCommentDelegate(this, request);
					case (int)SparkDelegateProviderTypes.WithDatabaseProperties:
					return new WithDatabasePropertiesDelegate(this, request);
					case (int)SparkDelegateProviderTypes.CreateDatabaseSchema:
					return new CreateDatabaseSchemaDelegate(this, request);
					case (int)SparkDelegateProviderTypes.TableCloneClause:
					return new TableCloneClauseDelegate(this, request);
					case (int)SparkDelegateProviderTypes.TableContentsSourceOption:
					return new TableContentsSourceOptionDelegate(this, request);
					case (int)SparkDelegateProviderTypes.DataSourceOptions:
					return new DataSourceOptionsDelegate(this, request);
					case (int)SparkDelegateProviderTypes.DescribeTable:
					return new DescribeTableDelegate(this, request);
					case (int)SparkDelegateProviderTypes.FromOrInKeyword:
					return new FromOrInKeywordDelegate(this, request);
					case (int)SparkDelegateProviderTypes.BinaryArgumentExpr:
					return new BinaryArgumentExprDelegate(this, request);
					case (int)SparkDelegateProviderTypes.BinaryExpr:
					return new BinaryExprDelegate(this, request);
					case (int)SparkDelegateProviderTypes.IntervalUnitValue:
					return new IntervalUnitValueDelegate(this, request);
					case (int)SparkDelegateProviderTypes.MultiUnitsIntervalExpr:
					return new MultiUnitsIntervalExprDelegate(this, request);
					case (int)SparkDelegateProviderTypes.FileFromElement:
					return new FileFromElementDelegate(this, request);
					case (int)SparkDelegateProviderTypes.LateralTableFactor:
					return new LateralTableFactorDelegate(this, request);
					case (int)SparkDelegateProviderTypes.InsertIntoBody:
					return new InsertIntoBodyDelegate(this, request);
					case (int)SparkDelegateProviderTypes.InsertStatementBody:
					return new InsertStatementBodyDelegate(this, request);
					case (int)SparkDelegateProviderTypes.ReplaceWhereClause:
					return new ReplaceWhereClauseDelegate(this, request);
					case (int)SparkDelegateProviderTypes.MergeInsertSpecification:
					return new MergeInsertSpecificationDelegate(this, request);
					case (int)SparkDelegateProviderTypes.MergeUpdateSpecification:
					return new MergeUpdateSpecificationDelegate(this, request);
					case (int)SparkDelegateProviderTypes.SelectExceptClause:
					return new SelectExceptClauseDelegate(this, request);
					case (int)SparkDelegateProviderTypes.FromInSchema:
					return new FromInSchemaDelegate(this, request);
					case (int)SparkDelegateProviderTypes.LikeSqlNameOrRegex:
					return new LikeSqlNameOrRegexDelegate(this, request);
					case (int)SparkDelegateProviderTypes.ShowFunctions:
					return new ShowFunctionsDelegate(this, request);
					case (int)SparkDelegateProviderTypes.ShowTablesViews:
					return new ShowTablesViewsDelegate(this, request);
					case (int)SparkDelegateProviderTypes.AsColumnNameTypes:
					return new AsColumnNameTypesDelegate(this, request);
					case (int)SparkDelegateProviderTypes.Comment:
					return new CommentDelegate(this, request);
					case (int)SparkDelegateProviderTypes.ConcatStat:
					return new ConcatStatDelegate(this, request);
					case (int)SparkDelegateProviderTypes.DatabaseProperties:
					return new DatabasePropertiesDelegate(this, request);
					case (int)SparkDelegateProviderTypes.DeleteStatement:
					return new DeleteStatementDelegate(this, request);
					case (int)SparkDelegateProviderTypes.LateralView:
					return new LateralViewDelegate(this, request);
					case (int)SparkDelegateProviderTypes.LocalVariableSet:
					return new LocalVariableSetDelegate(this, request);
					case (int)SparkDelegateProviderTypes.LocalVariableSetParen:
					return new LocalVariableSetParenDelegate(this, request);
					case (int)SparkDelegateProviderTypes.MaskClause:
					return new MaskClauseDelegate(this, request);
					case (int)SparkDelegateProviderTypes.Name:
					return new NameDelegate(this, request);
					case (int)SparkDelegateProviderTypes.Optimize:
					return new OptimizeDelegate(this, request);
					case (int)SparkDelegateProviderTypes.Options:
					return new OptionsDelegate(this, request);
					case (int)SparkDelegateProviderTypes.ParameterDeclarationValue:
					return new ParameterDeclarationValueDelegate(this, request);
					case (int)SparkDelegateProviderTypes.PartitionLocation:
					return new PartitionLocationDelegate(this, request);
					// The After and First position variants dispatch through their own delegate
					// classes rather than through the hand-written PositionIdentifier handlers
					// above.
					case (int)SparkDelegateProviderTypes.PositionIdentifierAfter:
					return new PositionIdentifierAfterDelegate(this, request);
					case (int)SparkDelegateProviderTypes.PositionIdentifierFirst:
					return new PositionIdentifierFirstDelegate(this, request);
					case (int)SparkDelegateProviderTypes.QueryParameter:
					return new QueryParameterDelegate(this, request);
					case (int)SparkDelegateProviderTypes.QueryParameterName:
					return new QueryParameterNameDelegate(this, request);
					case (int)SparkDelegateProviderTypes.QueryParameterNameExpr:
					return new QueryParameterNameExprDelegate(this, request);
					case (int)SparkDelegateProviderTypes.Refresh:
					return new RefreshDelegate(this, request);
					case (int)SparkDelegateProviderTypes.RowFilter:
					return new RowFilterDelegate(this, request);
					case (int)SparkDelegateProviderTypes.RowFilterStatement:
					return new RowFilterStatementDelegate(this, request);
					case (int)SparkDelegateProviderTypes.SetStatement:
					return new SetStatementDelegate(this, request);
					case (int)SparkDelegateProviderTypes.Stat:
					return new StatDelegate(this, request);
					case (int)SparkDelegateProviderTypes.TransformFunctionExpr:
					return new TransformFunctionExprDelegate(this, request);
					case (int)SparkDelegateProviderTypes.Using:
					return new UsingDelegate(this, request);
					case (int)SparkDelegateProviderTypes.UsingColumns:
					return new UsingColumnsDelegate(this, request);
					case (int)SparkDelegateProviderTypes.UsingCommandOrScript:
					return new UsingCommandOrScriptDelegate(this, request);
					case (int)SparkDelegateProviderTypes.ZOrderClause:
					return new ZOrderClauseDelegate(this, request);
					case (int)SparkDelegateProviderTypes.CreateWidget:
					return new CreateWidgetDelegate(this, request);
					case (int)SparkDelegateProviderTypes.RemoveWidget:
					return new RemoveWidgetDelegate(this, request);
				} 
			} 
			// Reached when the extension is not 2 or when astType matches no case, for example
			// extension 2 with an unlisted code. Those combinations are left to the
			// HvDelegateProvider's CreateDelegate.
			return base.CreateDelegate(languageExtent, astType, request);
		}

		#region InitiallyDeferrable Delegate class
		/// <summary>
		/// Adapter returned for SparkInitiallyDeferrable nodes. Being nested in the provider lets
		/// it call the provider's protected handler methods, which outside classes cannot reach.
		/// </summary>
		private class InitiallyDeferrableDelegate: AstDelegate<SparkInitiallyDeferrable, TContext>
		{
			/// <summary>
			/// The provider that created this delegate. CreateDelegate always passes this, and
			/// every callback below is forwarded to it, so the delegate keeps no node state of its
			/// own.
			/// </summary>
			private readonly SparkDelegateProvider<TContext> owner;
			
			/// <summary>
			/// The request goes to the AstDelegate constructor; this class stores only the owner.
			/// </summary>
			public InitiallyDeferrableDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
			 : base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkInitiallyDeferrable node, TContext ctx)
			{
				// Calls the owner's virtual VisitInitiallyDeferrable, so a subclass override of
				// that method takes effect here without touching this class.
				owner.VisitInitiallyDeferrable(node, ctx);
			}
			
			protected override void BeforeChildren(SparkInitiallyDeferrable node, TContext ctx)
			{
				// The BeforeChildren callback forwards to the owner's matching handler with the
				// same node and context.
				owner.BeforeChildrenInitiallyDeferrable(node, ctx);
			}
			
			protected override void AfterChildren(SparkInitiallyDeferrable node, TContext ctx)
			{
				owner.AfterChildrenInitiallyDeferrable(node, ctx);
			}
			
			protected override void EnterNode(SparkInitiallyDeferrable node, TContext ctx)
			{
				owner.EnterNodeInitiallyDeferrable(node, ctx);
			}
			
			protected override void ExitNode(SparkInitiallyDeferrable node, TContext ctx)
			{
				owner.ExitNodeInitiallyDeferrable(node, ctx);
			}
		}
		#endregion

		#region NoRelyConstraint Delegate class
		/// <summary>
		/// Same forwarding shape, for SparkNoRelyConstraint nodes, returned by the NoRelyConstraint
		/// case.
		/// </summary>
		private class NoRelyConstraintDelegate: AstDelegate<SparkNoRelyConstraint, TContext>
		{
			/// <summary>
			/// Set once in the constructor and readonly afterwards, so the delegate stays bound to
			/// its creating provider.
			/// </summary>
			private readonly SparkDelegateProvider<TContext> owner;
			
			public NoRelyConstraintDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
			 : base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkNoRelyConstraint node, TContext ctx)
			{
				// Each of the five overrides in this class pairs one visitor stage with the owner
				// method of the same prefix and the NoRelyConstraint suffix.
				owner.VisitNoRelyConstraint(node, ctx);
			}
			
			protected override void BeforeChildren(SparkNoRelyConstraint node, TContext ctx)
			{
				owner.BeforeChildrenNoRelyConstraint(node, ctx);
			}
			
			protected override void AfterChildren(SparkNoRelyConstraint node, TContext ctx)
			{
				owner.AfterChildrenNoRelyConstraint(node, ctx);
			}
			
			protected override void EnterNode(SparkNoRelyConstraint node, TContext ctx)
			{
				owner.EnterNodeNoRelyConstraint(node, ctx);
			}
			
			protected override void ExitNode(SparkNoRelyConstraint node, TContext ctx)
			{
				owner.ExitNodeNoRelyConstraint(node, ctx);
			}
		}
		#endregion

		#region TimeSeriesColumnItem Delegate class
		/// <summary>
		/// Adapter for SparkTimeSeriesColumnItem nodes; the AstDelegate base is closed over that
		/// node type, so the overrides receive it already typed.
		/// </summary>
		private class TimeSeriesColumnItemDelegate: AstDelegate<SparkTimeSeriesColumnItem, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public TimeSeriesColumnItemDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
			 : base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkTimeSeriesColumnItem node, TContext ctx)
			{
				// No cast is needed, because the generic base hands the node in as
				// SparkTimeSeriesColumnItem.
				owner.VisitTimeSeriesColumnItem(node, ctx);
			}
			
			protected override void BeforeChildren(SparkTimeSeriesColumnItem node, TContext ctx)
			{
				owner.BeforeChildrenTimeSeriesColumnItem(node, ctx);
			}
			
			protected override void AfterChildren(SparkTimeSeriesColumnItem node, TContext ctx)
			{
				owner.AfterChildrenTimeSeriesColumnItem(node, ctx);
			}
			
			protected override void EnterNode(SparkTimeSeriesColumnItem node, TContext ctx)
			{
				owner.EnterNodeTimeSeriesColumnItem(node, ctx);
			}
			
			protected override void ExitNode(SparkTimeSeriesColumnItem node, TContext ctx)
			{
				owner.ExitNodeTimeSeriesColumnItem(node, ctx);
			}
		}
		#endregion

		#region AlterColumnComment Delegate class
		/// <summary>
		/// Adapter for SparkAlterColumnComment nodes, built by the AlterColumnComment case.
		/// </summary>
		private class AlterColumnCommentDelegate: AstDelegate<SparkAlterColumnComment, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public AlterColumnCommentDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
			 : base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkAlterColumnComment node, TContext ctx)
			{
				// Forwards to VisitAlterColumnComment on the owner; changing comment handling
				// means overriding that method, not editing here.
				owner.VisitAlterColumnComment(node, ctx);
			}
			
			protected override void BeforeChildren(SparkAlterColumnComment node, TContext ctx)
			{
				owner.BeforeChildrenAlterColumnComment(node, ctx);
			}
			
			protected override void AfterChildren(SparkAlterColumnComment node, TContext ctx)
			{
				owner.AfterChildrenAlterColumnComment(node, ctx);
			}
			
			protected override void EnterNode(SparkAlterColumnComment node, TContext ctx)
			{
				owner.EnterNodeAlterColumnComment(node, ctx);
			}
			
			protected override void ExitNode(SparkAlterColumnComment node, TContext ctx)
			{
				owner.ExitNodeAlterColumnComment(node, ctx);
			}
		}
		#endregion

		#region AlterColumnDefinition Delegate class
		/// <summary>
		/// Adapter for SparkAlterColumnDefinition nodes, paired with the AlterColumnDefinition
		/// case.
		/// </summary>
		private class AlterColumnDefinitionDelegate: AstDelegate<SparkAlterColumnDefinition, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public AlterColumnDefinitionDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
			 : base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkAlterColumnDefinition node, TContext ctx)
			{
				// The context object passes through unchanged, so any state kept in ctx is shared
				// with the owner's handler.
				owner.VisitAlterColumnDefinition(node, ctx);
			}
			
			protected override void BeforeChildren(SparkAlterColumnDefinition node, TContext ctx)
			{
				owner.BeforeChildrenAlterColumnDefinition(node, ctx);
			}
			
			protected override void AfterChildren(SparkAlterColumnDefinition node, TContext ctx)
			{
				owner.AfterChildrenAlterColumnDefinition(node, ctx);
			}
			
			protected override void EnterNode(SparkAlterColumnDefinition node, TContext ctx)
			{
				owner.EnterNodeAlterColumnDefinition(node, ctx);
			}
			
			protected override void ExitNode(SparkAlterColumnDefinition node, TContext ctx)
			{
				owner.ExitNodeAlterColumnDefinition(node, ctx);
			}
		}
		#endregion

		#region MaskDrop Delegate class
		/// <summary>
		/// Adapter for SparkMaskDrop nodes, created by the MaskDrop case.
		/// </summary>
		private class MaskDropDelegate: AstDelegate<SparkMaskDrop, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public MaskDropDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
			 : base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkMaskDrop node, TContext ctx)
			{
				// Forwards the Visit stage to the owner's VisitMaskDrop.
				owner.VisitMaskDrop(node, ctx);
			}
			
			protected override void BeforeChildren(SparkMaskDrop node, TContext ctx)
			{
				owner.BeforeChildrenMaskDrop(node, ctx);
			}
			
			protected override void AfterChildren(SparkMaskDrop node, TContext ctx)
			{
				owner.AfterChildrenMaskDrop(node, ctx);
			}
			
			protected override void EnterNode(SparkMaskDrop node, TContext ctx)
			{
				owner.EnterNodeMaskDrop(node, ctx);
			}
			
			protected override void ExitNode(SparkMaskDrop node, TContext ctx)
			{
				owner.ExitNodeMaskDrop(node, ctx);
			}
		}
		#endregion

		#region MaskSet Delegate class
		/// <summary>
		/// Adapter for SparkMaskSet nodes. It is kept separate from MaskDropDelegate, so setting
		/// and dropping a mask reach different owner handlers.
		/// </summary>
		private class MaskSetDelegate: AstDelegate<SparkMaskSet, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public MaskSetDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
			 : base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkMaskSet node, TContext ctx)
			{
				// Visit stage for mask-set nodes goes to the owner's VisitMaskSet.
				owner.VisitMaskSet(node, ctx);
			}
			
			protected override void BeforeChildren(SparkMaskSet node, TContext ctx)
			{
				owner.BeforeChildrenMaskSet(node, ctx);
			}
			
			protected override void AfterChildren(SparkMaskSet node, TContext ctx)
			{
				owner.AfterChildrenMaskSet(node, ctx);
			}
			
			protected override void EnterNode(SparkMaskSet node, TContext ctx)
			{
				owner.EnterNodeMaskSet(node, ctx);
			}
			
			protected override void ExitNode(SparkMaskSet node, TContext ctx)
			{
				owner.ExitNodeMaskSet(node, ctx);
			}
		}
		#endregion

		#region SetDropNotNull Delegate class
		/// <summary>
		/// Adapter for SparkSetDropNotNull nodes, returned by the SetDropNotNull case.
		/// </summary>
		private class SetDropNotNullDelegate: AstDelegate<SparkSetDropNotNull, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public SetDropNotNullDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
			 : base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkSetDropNotNull node, TContext ctx)
			{
				// Forwards to VisitSetDropNotNull on the owner with the node unchanged.
				owner.VisitSetDropNotNull(node, ctx);
			}
			
			protected override void BeforeChildren(SparkSetDropNotNull node, TContext ctx)
			{
				owner.BeforeChildrenSetDropNotNull(node, ctx);
			}
			
			protected override void AfterChildren(SparkSetDropNotNull node, TContext ctx)
			{
				owner.AfterChildrenSetDropNotNull(node, ctx);
			}
			
			protected override void EnterNode(SparkSetDropNotNull node, TContext ctx)
			{
				owner.EnterNodeSetDropNotNull(node, ctx);
			}
			
			protected override void ExitNode(SparkSetDropNotNull node, TContext ctx)
			{
				owner.ExitNodeSetDropNotNull(node, ctx);
			}
		}
		#endregion

		#region SyncIdentity Delegate class
		/// <summary>
		/// Adapter for SparkSyncIdentity nodes, built by the SyncIdentity case.
		/// </summary>
		private class SyncIdentityDelegate: AstDelegate<SparkSyncIdentity, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public SyncIdentityDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
			 : base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkSyncIdentity node, TContext ctx)
			{
				// The owner's VisitSyncIdentity receives the node; this delegate adds no logic of
				// its own.
				owner.VisitSyncIdentity(node, ctx);
			}
			
			protected override void BeforeChildren(SparkSyncIdentity node, TContext ctx)
			{
				owner.BeforeChildrenSyncIdentity(node, ctx);
			}
			
			protected override void AfterChildren(SparkSyncIdentity node, TContext ctx)
			{
				owner.AfterChildrenSyncIdentity(node, ctx);
			}
			
			protected override void EnterNode(SparkSyncIdentity node, TContext ctx)
			{
				owner.EnterNodeSyncIdentity(node, ctx);
			}
			
			protected override void ExitNode(SparkSyncIdentity node, TContext ctx)
			{
				owner.ExitNodeSyncIdentity(node, ctx);
			}
		}
		#endregion

		#region DropAlterTableAction Delegate class
		/// <summary>
		/// Adapter for SparkDropAlterTableAction nodes, created by the DropAlterTableAction case.
		/// </summary>
		private class DropAlterTableActionDelegate: AstDelegate<SparkDropAlterTableAction, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public DropAlterTableActionDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
			 : base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkDropAlterTableAction node, TContext ctx)
			{
				// Visit stage for drop actions forwards to the owner's VisitDropAlterTableAction.
				owner.VisitDropAlterTableAction(node, ctx);
			}
			
			protected override void BeforeChildren(SparkDropAlterTableAction node, TContext ctx)
			{
				owner.BeforeChildrenDropAlterTableAction(node, ctx);
			}
			
			protected override void AfterChildren(SparkDropAlterTableAction node, TContext ctx)
			{
				owner.AfterChildrenDropAlterTableAction(node, ctx);
			}
			
			protected override void EnterNode(SparkDropAlterTableAction node, TContext ctx)
			{
				owner.EnterNodeDropAlterTableAction(node, ctx);
			}
			
			protected override void ExitNode(SparkDropAlterTableAction node, TContext ctx)
			{
				owner.ExitNodeDropAlterTableAction(node, ctx);
			}
		}
		#endregion


		#region DropConstraint Delegate class
		/// <summary>
		/// Adapter for SparkDropConstraint nodes, returned by the DropConstraint case.
		/// </summary>
		private class DropConstraintDelegate: AstDelegate<SparkDropConstraint, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public DropConstraintDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
			 : base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkDropConstraint node, TContext ctx)
			{
				// Forwards to VisitDropConstraint, distinct from the handlers used for foreign-key
				// or alter-table drops.
				owner.VisitDropConstraint(node, ctx);
			}
			
			protected override void BeforeChildren(SparkDropConstraint node, TContext ctx)
			{
				owner.BeforeChildrenDropConstraint(node, ctx);
			}
			
			protected override void AfterChildren(SparkDropConstraint node, TContext ctx)
			{
				owner.AfterChildrenDropConstraint(node, ctx);
			}
			
			protected override void EnterNode(SparkDropConstraint node, TContext ctx)
			{
				owner.EnterNodeDropConstraint(node, ctx);
			}
			
			protected override void ExitNode(SparkDropConstraint node, TContext ctx)
			{
				owner.ExitNodeDropConstraint(node, ctx);
			}
		}
		#endregion

		#region DropForeignKey Delegate class
		/// <summary>
		/// Adapter for SparkDropForeignKey nodes, built by the DropForeignKey case.
		/// </summary>
		private class DropForeignKeyDelegate: AstDelegate<SparkDropForeignKey, TContext>
		{
			private readonly SparkDelegateProvider<TContext> owner;
			
			public DropForeignKeyDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
			 : base(request)
			{
				this.owner = owner;
			}
			
			protected override void Visit(SparkDropForeignKey node, TContext ctx)
			{
				// Visit stage goes to the owner's VisitDropForeignKey.
				owner.VisitDropForeignKey(node, ctx);
			}
			
			protected override void BeforeChildren(SparkDropForeignKey node, TContext ctx)
			{
				owner.BeforeChildrenDropForeignKey(node, ctx);
			}
			
			protected override void AfterChildren(SparkDropForeignKey node, TContext ctx)
			{
				owner.AfterChildrenDropForeignKey(node, ctx);
			}
			
			protected override void EnterNode(SparkDropForeignKey node, TContext ctx)
			{
				owner.EnterNodeDropForeignKey(node, ctx);
			}
			
			protected override void ExitNode(SparkDropForeignKey node, TContext ctx)
			{
				// ExitNode is the last of the five forwarded stages, mirroring the other delegate
				// classes.
				owner.ExitNodeDropForeignKey(node, ctx);
			}
		}
		#endregion
	}
}
