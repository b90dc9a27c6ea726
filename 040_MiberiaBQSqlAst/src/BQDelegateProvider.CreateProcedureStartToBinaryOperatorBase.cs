using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast
{
[DelegateProviderRoot( 1, 101 )]
public abstract partial class BQDelegateProvider<TContext> : SqlDelegateProvider<TContext> 
{
	#region Partial methods and methods, for overrides
	

	///<summary>
	/// Acts just after visiting the children of the CreateProcedureStart node.
	///</summary>
	[DelegateRequest( 1, 78, 
	VisitorRequest.AfterChildren )]
	protected virtual void AfterChildrenCreateProcedureStart(BQCreateProcedureStart node,TContext ctx)
	{
		// The cast makes overload resolution pick the SqlCompound-side ANSI hook. Without it, the
		// call would bind to this same BQ method and recurse without end. A BQCreateProcedureStart
		// therefore gets the generic CreateProcedureStart handling unless a derived provider
		// overrides this hook.
		AfterChildrenCreateProcedureStart( (SqlCreateProcedureStart)node, ctx );
	}

	///<summary>
	/// Acts just before entering the CreateProcedureStart node.
	///</summary>
	[DelegateRequest( 1, 78, 
	VisitorRequest.EnterNode )]
	protected virtual void EnterNodeCreateProcedureStart(BQCreateProcedureStart node,TContext ctx)
	{
		// The cast to SqlCreateProcedureStart selects the ANSI overload. Dropping it would make
		// this method call itself.
		EnterNodeCreateProcedureStart( (SqlCreateProcedureStart)node, ctx );
	}

	///<summary>
	/// Acts just after exiting the CreateProcedureStart node.
	///</summary>
	[DelegateRequest( 1, 78, 
	VisitorRequest.ExitNode )]
	protected virtual void ExitNodeCreateProcedureStart(BQCreateProcedureStart node,TContext ctx)
	{
		// Same cast rule as the other CreateProcedureStart hooks. Overriding only this method
		// leaves the enter and after-children events on the ANSI defaults.
		ExitNodeCreateProcedureStart( (SqlCreateProcedureStart)node, ctx );
	}


	///<summary>
	/// Acts when visiting the RoutineBody node.
	///</summary>
	[DelegateRequest( 1, 79, 
	VisitorRequest.Visit )]
	protected virtual void VisitRoutineBody(BQRoutineBody node,TContext ctx)
	{
		// The cast to SqlRoutineBody routes to the ANSI hook. Removing it rebinds the call to this
		// BQ method and overflows the stack.
		VisitRoutineBody( (SqlRoutineBody)node, ctx );
	}

	///<summary>
	/// Acts just before visiting the children of the RoutineBody node.
	///</summary>
	[DelegateRequest( 1, 79, 
	VisitorRequest.BeforeChildren )]
	protected virtual void BeforeChildrenRoutineBody(BQRoutineBody node,TContext ctx)
	{
		// The cast selects the ANSI RoutineBody overload, as in VisitRoutineBody.
		BeforeChildrenRoutineBody( (SqlRoutineBody)node, ctx );
	}

	///<summary>
	/// Acts just after visiting the children of the RoutineBody node.
	///</summary>
	[DelegateRequest( 1, 79, 
	VisitorRequest.AfterChildren )]
	protected virtual void AfterChildrenRoutineBody(BQRoutineBody node,TContext ctx)
	{
		// The cast selects the ANSI RoutineBody overload, as in VisitRoutineBody.
		AfterChildrenRoutineBody( (SqlRoutineBody)node, ctx );
	}

	///<summary>
	/// Acts just before entering the RoutineBody node.
	///</summary>
	[DelegateRequest( 1, 79, 
	VisitorRequest.EnterNode )]
	protected virtual void EnterNodeRoutineBody(BQRoutineBody node,TContext ctx)
	{
		// The cast selects the ANSI RoutineBody overload, as in VisitRoutineBody.
		EnterNodeRoutineBody( (SqlRoutineBody)node, ctx );
	}

	///<summary>
	/// Acts just after exiting the RoutineBody node.
	///</summary>
	[DelegateRequest( 1, 79, 
	VisitorRequest.ExitNode )]
	protected virtual void ExitNodeRoutineBody(BQRoutineBody node,TContext ctx)
	{
		// The cast selects the ANSI RoutineBody overload, as in VisitRoutineBody.
		ExitNodeRoutineBody( (SqlRoutineBody)node, ctx );
	}


	///<summary>
	/// Acts when visiting the AsStructValue node.
	///</summary>
	[DelegateRequest( 1, 80, 
	VisitorRequest.Visit )]
	protected virtual void VisitAsStructValue(BQAsStructValue node,TContext ctx)
	{
		// No cast is used here, so the call binds to the BQCompound overload, the most specific
		// one that applies. That overload then forwards to the SqlCompound hook. Overriding
		// VisitCompound(BQCompound) in a derived provider therefore changes the default for
		// AsStructValue too.
		VisitCompound( node, ctx );
	}

	///<summary>
	/// Acts just before visiting the children of the AsStructValue node.
	///</summary>
	[DelegateRequest( 1, 80, 
	VisitorRequest.BeforeChildren )]
	protected virtual void BeforeChildrenAsStructValue(BQAsStructValue node,TContext ctx)
	{
		// The call binds to the BQCompound hook first, then reaches the ANSI one.
		BeforeChildrenCompound( node, ctx );
	}

	///<summary>
	/// Acts just after visiting the children of the AsStructValue node.
	///</summary>
	[DelegateRequest( 1, 80, 
	VisitorRequest.AfterChildren )]
	protected virtual void AfterChildrenAsStructValue(BQAsStructValue node,TContext ctx)
	{
		// The call binds to the BQCompound hook first, then reaches the ANSI one.
		AfterChildrenCompound( node, ctx );
	}

	///<summary>
	/// Acts just before entering the AsStructValue node.
	///</summary>
	[DelegateRequest( 1, 80, 
	VisitorRequest.EnterNode )]
	protected virtual void EnterNodeAsStructValue(BQAsStructValue node,TContext ctx)
	{
		// The call binds to the BQCompound hook first, then reaches the ANSI one.
		EnterNodeCompound( node, ctx );
	}

	///<summary>
	/// Acts just after exiting the AsStructValue node.
	///</summary>
	[DelegateRequest( 1, 80, 
	VisitorRequest.ExitNode )]
	protected virtual void ExitNodeAsStructValue(BQAsStructValue node,TContext ctx)
	{
		// The call binds to the BQCompound hook first, then reaches the ANSI one.
		ExitNodeCompound( node, ctx );
	}


	///<summary>
	/// Acts when visiting the WithDifferentialPrivacyClause node.
	///</summary>
	[DelegateRequest( 1, 81, 
	VisitorRequest.Visit )]
	protected virtual void VisitWithDifferentialPrivacyClause(BQWithDifferentialPrivacyClause node,TContext ctx)
	{
		// The call goes through the BQCompound overload, so BQ-wide compound overrides also apply
		// to this clause.
		VisitCompound( node, ctx );
	}

	///<summary>
	/// Acts just before visiting the children of the WithDifferentialPrivacyClause node.
	///</summary>
	[DelegateRequest( 1, 81, 
	VisitorRequest.BeforeChildren )]
	protected virtual void BeforeChildrenWithDifferentialPrivacyClause(BQWithDifferentialPrivacyClause node,TContext ctx)
	{
		// The call passes through BQCompound, then SqlCompound.
		BeforeChildrenCompound( node, ctx );
	}

	///<summary>
	/// Acts just after visiting the children of the WithDifferentialPrivacyClause node.
	///</summary>
	[DelegateRequest( 1, 81, 
	VisitorRequest.AfterChildren )]
	protected virtual void AfterChildrenWithDifferentialPrivacyClause(BQWithDifferentialPrivacyClause node,TContext ctx)
	{
		// The call passes through BQCompound, then SqlCompound.
		AfterChildrenCompound( node, ctx );
	}

	///<summary>
	/// Acts just before entering the WithDifferentialPrivacyClause node.
	///</summary>
	[DelegateRequest( 1, 81, 
	VisitorRequest.EnterNode )]
	protected virtual void EnterNodeWithDifferentialPrivacyClause(BQWithDifferentialPrivacyClause node,TContext ctx)
	{
		// The call passes through BQCompound, then SqlCompound.
		EnterNodeCompound( node, ctx );
	}

	///<summary>
	/// Acts just after exiting the WithDifferentialPrivacyClause node.
	///</summary>
	[DelegateRequest( 1, 81, 
	VisitorRequest.ExitNode )]
	protected virtual void ExitNodeWithDifferentialPrivacyClause(BQWithDifferentialPrivacyClause node,TContext ctx)
	{
		// The call passes through BQCompound, then SqlCompound.
		ExitNodeCompound( node, ctx );
	}


	///<summary>
	/// Acts when visiting the AlterMaterializedViewStatement node.
	///</summary>
	[DelegateRequest( 1, 82, 
	VisitorRequest.Visit )]
	protected virtual void VisitAlterMaterializedViewStatement(BQAlterMaterializedViewStatement node,TContext ctx)
	{
		// A BQ materialized-view alter falls back to the generic ALTER VIEW handling. The cast is
		// what selects the ANSI AlterViewStatement overload.
		VisitAlterViewStatement( (SqlAlterViewStatement)node, ctx );
	}

	///<summary>
	/// Acts just before visiting the children of the AlterMaterializedViewStatement node.
	///</summary>
	[DelegateRequest( 1, 82, 
	VisitorRequest.BeforeChildren )]
	protected virtual void BeforeChildrenAlterMaterializedViewStatement(BQAlterMaterializedViewStatement node,TContext ctx)
	{
		// The cast selects the ANSI AlterViewStatement overload, as in the Visit hook.
		BeforeChildrenAlterViewStatement( (SqlAlterViewStatement)node, ctx );
	}

	///<summary>
	/// Acts just after visiting the children of the AlterMaterializedViewStatement node.
	///</summary>
	[DelegateRequest( 1, 82, 
	VisitorRequest.AfterChildren )]
	protected virtual void AfterChildrenAlterMaterializedViewStatement(BQAlterMaterializedViewStatement node,TContext ctx)
	{
		// The cast selects the ANSI AlterViewStatement overload, as in the Visit hook.
		AfterChildrenAlterViewStatement( (SqlAlterViewStatement)node, ctx );
	}

	///<summary>
	/// Acts just before entering the AlterMaterializedViewStatement node.
	///</summary>
	[DelegateRequest( 1, 82, 
	VisitorRequest.EnterNode )]
	protected virtual void EnterNodeAlterMaterializedViewStatement(BQAlterMaterializedViewStatement node,TContext ctx)
	{
		// The cast selects the ANSI AlterViewStatement overload, as in the Visit hook.
		EnterNodeAlterViewStatement( (SqlAlterViewStatement)node, ctx );
	}

	///<summary>
	/// Acts just after exiting the AlterMaterializedViewStatement node.
	///</summary>
	[DelegateRequest( 1, 82, 
	VisitorRequest.ExitNode )]
	protected virtual void ExitNodeAlterMaterializedViewStatement(BQAlterMaterializedViewStatement node,TContext ctx)
	{
		// The cast selects the ANSI AlterViewStatement overload, as in the Visit hook.
		ExitNodeAlterViewStatement( (SqlAlterViewStatement)node, ctx );
	}


	///<summary>
	/// Acts when visiting the AlterViewSetOption node.
	///</summary>
	[DelegateRequest( 1, 83, 
	VisitorRequest.Visit )]
	protected virtual void VisitAlterViewSetOption(BQAlterViewSetOption node,TContext ctx)
	{
		// The call chains through the BQCompound hook into the ANSI compound default.
		VisitCompound( node, ctx );
	}

	///<summary>
	/// Acts just before visiting the children of the AlterViewSetOption node.
	///</summary>
	[DelegateRequest( 1, 83, 
	VisitorRequest.BeforeChildren )]
	protected virtual void BeforeChildrenAlterViewSetOption(BQAlterViewSetOption node,TContext ctx)
	{
		BeforeChildrenCompound( node, ctx );
	}

	///<summary>
	/// Acts just after visiting the children of the AlterViewSetOption node.
	///</summary>
	[DelegateRequest( 1, 83, 
	VisitorRequest.AfterChildren )]
	protected virtual void AfterChildrenAlterViewSetOption(BQAlterViewSetOption node,TContext ctx)
	{
		AfterChildrenCompound( node, ctx );
	}

	///<summary>
	/// Acts just before entering the AlterViewSetOption node.
	///</summary>
	[DelegateRequest( 1, 83, 
	VisitorRequest.EnterNode )]
	protected virtual void EnterNodeAlterViewSetOption(BQAlterViewSetOption node,TContext ctx)
	{
		EnterNodeCompound( node, ctx );
	}

	///<summary>
	/// Acts just after exiting the AlterViewSetOption node.
	///</summary>
	[DelegateRequest( 1, 83, 
	VisitorRequest.ExitNode )]
	protected virtual void ExitNodeAlterViewSetOption(BQAlterViewSetOption node,TContext ctx)
	{
		ExitNodeCompound( node, ctx );
	}


	///<summary>
	/// Acts when visiting the NameOption node.
	///</summary>
	[DelegateRequest( 1, 84, 
	VisitorRequest.Visit )]
	protected virtual void VisitNameOption(BQNameOption node,TContext ctx)
	{
		// NameOption is handled by default as a plain SqlName. The cast picks the ANSI Name hook.
		VisitName( (SqlName)node, ctx );
	}

	///<summary>
	/// Acts just before visiting the children of the NameOption node.
	///</summary>
	[DelegateRequest( 1, 84, 
	VisitorRequest.BeforeChildren )]
	protected virtual void BeforeChildrenNameOption(BQNameOption node,TContext ctx)
	{
		// The cast picks the ANSI Name hook, as in VisitNameOption.
		BeforeChildrenName( (SqlName)node, ctx );
	}

	///<summary>
	/// Acts just after visiting the children of the NameOption node.
	///</summary>
	[DelegateRequest( 1, 84, 
	VisitorRequest.AfterChildren )]
	protected virtual void AfterChildrenNameOption(BQNameOption node,TContext ctx)
	{
		// The cast picks the ANSI Name hook, as in VisitNameOption.
		AfterChildrenName( (SqlName)node, ctx );
	}

	///<summary>
	/// Acts just before entering the NameOption node.
	///</summary>
	[DelegateRequest( 1, 84, 
	VisitorRequest.EnterNode )]
	protected virtual void EnterNodeNameOption(BQNameOption node,TContext ctx)
	{
		// The cast picks the ANSI Name hook, as in VisitNameOption.
		EnterNodeName( (SqlName)node, ctx );
	}

	///<summary>
	/// Acts just after exiting the NameOption node.
	///</summary>
	[DelegateRequest( 1, 84, 
	VisitorRequest.ExitNode )]
	protected virtual void ExitNodeNameOption(BQNameOption node,TContext ctx)
	{
		// The cast picks the ANSI Name hook, as in VisitNameOption.
		ExitNodeName( (SqlName)node, ctx );
	}


	///<summary>
	/// Acts when visiting the BQCompound node.
	///</summary>
	[DelegateRequest( 1, 101, 
	VisitorRequest.Visit )]
	protected virtual void VisitCompound(BQCompound node,TContext ctx)
	{
		// This is the shared step for every BQ kind that defaults to VisitCompound(node). The cast
		// is required: without it, the call resolves back to this method and recurses forever.
		VisitCompound( (SqlCompound)node, ctx );
	}

	///<summary>
	/// Acts just before visiting the children of the BQCompound node.
	///</summary>
	[DelegateRequest( 1, 101, 
	VisitorRequest.BeforeChildren )]
	protected virtual void BeforeChildrenCompound(BQCompound node,TContext ctx)
	{
		// The cast to SqlCompound is required for the same reason as in VisitCompound.
		BeforeChildrenCompound( (SqlCompound)node, ctx );
	}

	///<summary>
	/// Acts just after visiting the children of the BQCompound node.
	///</summary>
	[DelegateRequest( 1, 101, 
	VisitorRequest.AfterChildren )]
	protected virtual void AfterChildrenCompound(BQCompound node,TContext ctx)
	{
		// The cast to SqlCompound is required for the same reason as in VisitCompound.
		AfterChildrenCompound( (SqlCompound)node, ctx );
	}

	///<summary>
	/// Acts just before entering the BQCompound node.
	///</summary>
	[DelegateRequest( 1, 101, 
	VisitorRequest.EnterNode )]
	protected virtual void EnterNodeCompound(BQCompound node,TContext ctx)
	{
		// The cast to SqlCompound is required for the same reason as in VisitCompound.
		EnterNodeCompound( (SqlCompound)node, ctx );
	}

	///<summary>
	/// Acts just after exiting the BQCompound node.
	///</summary>
	[DelegateRequest( 1, 101, 
	VisitorRequest.ExitNode )]
	protected virtual void ExitNodeCompound(BQCompound node,TContext ctx)
	{
		// The cast to SqlCompound is required for the same reason as in VisitCompound.
		ExitNodeCompound( (SqlCompound)node, ctx );
	}


	///<summary>
	/// Acts when visiting the PartitionBody node.
	///</summary>
	[DelegateRequest( 1, 102, 
	VisitorRequest.Visit )]
	protected virtual void VisitPartitionBody(BQPartitionBody node,TContext ctx)
	{
		// The call chains through the BQCompound hook into the ANSI compound default.
		VisitCompound( node, ctx );
	}

	///<summary>
	/// Acts just before visiting the children of the PartitionBody node.
	///</summary>
	[DelegateRequest( 1, 102, 
	VisitorRequest.BeforeChildren )]
	protected virtual void BeforeChildrenPartitionBody(BQPartitionBody node,TContext ctx)
	{
		BeforeChildrenCompound( node, ctx );
	}

	///<summary>
	/// Acts just after visiting the children of the PartitionBody node.
	///</summary>
	[DelegateRequest( 1, 102, 
	VisitorRequest.AfterChildren )]
	protected virtual void AfterChildrenPartitionBody(BQPartitionBody node,TContext ctx)
	{
		AfterChildrenCompound( node, ctx );
	}

	///<summary>
	/// Acts just before entering the PartitionBody node.
	///</summary>
	[DelegateRequest( 1, 102, 
	VisitorRequest.EnterNode )]
	protected virtual void EnterNodePartitionBody(BQPartitionBody node,TContext ctx)
	{
		EnterNodeCompound( node, ctx );
	}

	///<summary>
	/// Acts just after exiting the PartitionBody node.
	///</summary>
	[DelegateRequest( 1, 102, 
	VisitorRequest.ExitNode )]
	protected virtual void ExitNodePartitionBody(BQPartitionBody node,TContext ctx)
	{
		ExitNodeCompound( node, ctx );
	}


	///<summary>
	/// Acts when visiting the BinaryOperatorBase node.
	///</summary>
	[DelegateRequest( 1, 103, 
	VisitorRequest.Visit )]
	protected virtual void VisitBinaryOperatorBase(BQBinaryOperatorBase node,TContext ctx)
	{
		// BinaryOperatorBase defaults to the generic expression hook, not the compound one. The
		// cast selects the SqlExpr overload.
		VisitExpr( (SqlExpr)node, ctx );
	}

	///<summary>
	/// Acts just before visiting the children of the BinaryOperatorBase node.
	///</summary>
	[DelegateRequest( 1, 103, 
	VisitorRequest.BeforeChildren )]
	protected virtual void BeforeChildrenBinaryOperatorBase(BQBinaryOperatorBase node,TContext ctx)
	{
		// The cast selects the SqlExpr overload, as in VisitBinaryOperatorBase.
		BeforeChildrenExpr( (SqlExpr)node, ctx );
	}

	///<summary>
	/// Acts just after visiting the children of the BinaryOperatorBase node.
	///</summary>
	[DelegateRequest( 1, 103, 
	VisitorRequest.AfterChildren )]
	protected virtual void AfterChildrenBinaryOperatorBase(BQBinaryOperatorBase node,TContext ctx)
	{
		// The cast selects the SqlExpr overload, as in VisitBinaryOperatorBase.
		AfterChildrenExpr( (SqlExpr)node, ctx );
	}

	///<summary>
	/// Acts just before entering the BinaryOperatorBase node.
	///</summary>
	[DelegateRequest( 1, 103, 
	VisitorRequest.EnterNode )]
	protected virtual void EnterNodeBinaryOperatorBase(BQBinaryOperatorBase node,TContext ctx)
	{
		// The cast selects the SqlExpr overload, as in VisitBinaryOperatorBase.
		EnterNodeExpr( (SqlExpr)node, ctx );
	}

	///<summary>
	/// Acts just after exiting the BinaryOperatorBase node.
	///</summary>
	[DelegateRequest( 1, 103, 
	VisitorRequest.ExitNode )]
	protected virtual void ExitNodeBinaryOperatorBase(BQBinaryOperatorBase node,TContext ctx)
	{
		// The cast selects the SqlExpr overload, as in VisitBinaryOperatorBase.
		ExitNodeExpr( (SqlExpr)node, ctx );
	}


	/// <summary>
	/// Create a delegate based in a kind of node
	/// </summary>
	/// <param name="languageExtent">Language extent identifier.</param>
	/// <param name="astType">Type of the AST node.</param>
	/// <param name="request">Requested visit event.</param>
	protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
	{
		// Only language extent 1 is resolved here. Every other extent goes straight to the base
		// provider.
		if(languageExtent == 1)
		{
			// Case order does not matter, because each kind number maps to exactly one delegate
			// class. A number must not appear twice, or the switch will not compile. Adding a node
			// kind means adding its case here with the same number used in its DelegateRequest
			// attributes, such as 78 for CreateProcedureStart.
			switch(astType)
			{				
				// Each delegate is created per request with this provider as its owner. The
				// delegate can then call the provider's virtual hooks, so overrides in derived
				// providers take effect.
				case 85: return new AddOrDropKeywordDelegate(this, request);
				case 86: return new BitStringLiteralDelegate(this, request);
				case 87: return new BytesLiteralDelegate(this, request);
				case 88: return new ExceptReplaceKeywordDelegate(this, request);
				case 89: return new KeywordDelegate(this, request);
				case 90: return new MaxMinKeywordDelegate(this, request);
				case 91: return new MultipleQuotesLiteralDelegate(this, request);
				case 92: return new OperatorDelegate(this, request);
				case 93: return new PredicateKeywordDelegate(this, request);
				case 94: return new PunctuatorDelegate(this, request);
				case 95: return new RawBytesLiteralDelegate(this, request);
				case 96: return new RawStringLiteralDelegate(this, request);
				case 97: return new StructValueKeywordDelegate(this, request);
				case 98: return new TimeKeywordDelegate(this, request);
				case 99: return new TruncOptionKeywordDelegate(this, request);
				case 100: return new TypeAliasKeywordDelegate(this, request);
				case 0: return new AddOrDropReplicaDelegate(this, request);
				case 14: return new CastWithFormatDelegate(this, request);
				case 15: return new CollateDelegate(this, request);
				case 16: return new ColumnDefinitionListDelegate(this, request);
				case 17: return new ConstraintNameDefinitionDelegate(this, request);
				case 18: return new DefaultCollateDelegate(this, request);
				case 19: return new ExceptionConditionDelegate(this, request);
				case 20: return new OptionsDelegate(this, request);
				case 21: return new PythonLanguageDelegate(this, request);
				case 22: return new SafeCastDelegate(this, request);
				case 23: return new SetLocalVariableDelegate(this, request);
				case 24: return new SpecificLanguageDelegate(this, request);
				case 25: return new StatDelegate(this, request);
				case 26: return new SystemVariableNameDelegate(this, request);
				case 1: return new AlterSchemaDelegate(this, request);
				case 2: return new SetAlterSchemaDelegate(this, request);
				case 3: return new AddTableElementDelegate(this, request);
				case 4: return new AlterTableDropColumnDelegate(this, request);
				case 5: return new AlterTableDropConstraintDelegate(this, request);
				case 6: return new AlterTableDropPrimaryKeyDelegate(this, request);
				case 7: return new AlterTableSetDefaultCollateDelegate(this, request);
				case 8: return new AlterTableSetOptionsDelegate(this, request);
				case 9: return new AlterTableStatementDelegate(this, request);
				case 10: return new AlterColumnDefinitionDelegate(this, request);
				case 11: return new AlterColumnSetOptionsDelegate(this, request);
				case 12: return new AlterRenameDelegate(this, request);
				case 13: return new SetOptionsDelegate(this, request);
				case 27: return new AggregateParameterDeclarationDelegate(this, request);
				case 28: return new AggregateStartOptionDelegate(this, request);
				case 29: return new ConnectionClauseDelegate(this, request);
				case 30: return new CreateFunctionDelegate(this, request);
				case 31: return new RemoteFunctionDelegate(this, request);
				case 32: return new ReturnsTableDelegate(this, request);
				case 33: return new RoutineBodyExprDelegate(this, request);
				case 34: return new TableStartOptionDelegate(this, request);
				case 35: return new MaterializedViewClusterByDelegate(this, request);
				case 36: return new MaterializedViewPartitionByDelegate(this, request);
				case 37: return new SnapshotTableScopeDelegate(this, request);
				case 38: return new TableCloneClauseDelegate(this, request);
				case 39: return new TableCopyClauseDelegate(this, request);
				case 40: return new WithConnectionTableOptionDelegate(this, request);
				case 41: return new WithPartitionColumnsTableOptionDelegate(this, request);
				case 42: return new DatePartitionDelegate(this, request);
				case 43: return new PartitionByDelegate(this, request);
				case 44: return new PartitionColumnDelegate(this, request);
				case 45: return new PartitionDateDelegate(this, request);
				case 46: return new PartitionTimeDelegate(this, request);
				case 47: return new RangeBucketPartitionDelegate(this, request);
				case 48: return new TruncPartitionDelegate(this, request);
				case 49: return new AnyTypeDelegate(this, request);
				case 50: return new RangeTypeDelegate(this, request);
				case 51: return new TableTypeDelegate(this, request);
				case 52: return new DropTableFunctionDelegate(this, request);
				case 53: return new ArrayLiteralExprDelegate(this, request);
				case 54: return new BitStringLiteralExprDelegate(this, request);
				case 55: return new BytesLiteralExprDelegate(this, request);
				case 56: return new CollateExprDelegate(this, request);
				case 57: return new DatetimeLiteralDelegate(this, request);
				case 58: return new IntervalExprDelegate(this, request);
				case 59: return new LiteralDataTypeExpressionDelegate(this, request);
				case 60: return new MultipleQuotesLiteralExprDelegate(this, request);
				case 61: return new NamedParameterDelegate(this, request);
				case 62: return new RawBytesLiteralExprDelegate(this, request);
				case 63: return new RawStringLiteralExprDelegate(this, request);
				case 64: return new ExceptReplaceNameExprDelegate(this, request);
				case 65: return new ExceptReplaceOperatorDelegate(this, request);
				case 66: return new PercentDelegate(this, request);
				case 67: return new StructBodyDelegate(this, request);
				case 68: return new HavingMaxMinDelegate(this, request);
				case 69: return new WithOffsetDelegate(this, request);
				case 70: return new MergeInsertRowBodyDelegate(this, request);
				case 71: return new LogicalXorDelegate(this, request);
				case 72: return new PivotingForDelegate(this, request);
				case 73: return new PivotingInDelegate(this, request);
				case 74: return new PivotUnpivotClauseDelegate(this, request);
				case 75: return new PivotUnpivotTableReferenceDelegate(this, request);
				case 76: return new LikeQuantifiedDelegate(this, request);
				case 77: return new PredicateDelegate(this, request);
				case 78: return new CreateProcedureStartDelegate(this, request);
				case 79: return new RoutineBodyDelegate(this, request);
				case 80: return new AsStructValueDelegate(this, request);
				case 81: return new WithDifferentialPrivacyClauseDelegate(this, request);
				case 82: return new AlterMaterializedViewStatementDelegate(this, request);
				case 83: return new AlterViewSetOptionDelegate(this, request);
				case 84: return new NameOptionDelegate(this, request);
			}		
		}
		// Kinds not listed above, and all other extents, are left to the generic SQL provider.
		// Unknown kinds get whatever the base returns.
		return base.CreateDelegate(languageExtent, astType, request);
	}
	#endregion

	#region Delegate classes to AddOrDropReplica
	/// <summary>
	/// This delegate adapts the visitor's generic callbacks to the typed AddOrDropReplica hooks on
	/// the owning provider.
	/// </summary>
	private class AddOrDropReplicaDelegate : AstDelegate<BQAddOrDropReplica, TContext>
	{
		/// <summary>
		/// The owner is held so each callback dispatches through the provider's virtual methods
		/// rather than fixed behavior.
		/// </summary>
		private readonly BQDelegateProvider<TContext> owner;
		public AddOrDropReplicaDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			// The request passed to the base decides which of the callbacks below the visitor
			// invokes.
			this.owner = owner;
		}

		protected override void Visit(BQAddOrDropReplica node, TContext ctx)
		{
			// This forwards to the owner so a derived provider's override runs.
			owner.VisitAddOrDropReplica(node, ctx);
		}


		protected override void BeforeChildren(BQAddOrDropReplica node, TContext ctx)
		{
			owner.BeforeChildrenAddOrDropReplica(node, ctx);
		}


		protected override void AfterChildren(BQAddOrDropReplica node, TContext ctx)
		{
			owner.AfterChildrenAddOrDropReplica(node, ctx);
		}


		protected override void EnterNode(BQAddOrDropReplica node, TContext ctx)
		{
			owner.EnterNodeAddOrDropReplica(node, ctx);
		}


		protected override void ExitNode(BQAddOrDropReplica node, TContext ctx)
		{
			owner.ExitNodeAddOrDropReplica(node, ctx);
		}


	}
	#endregion

	#region Delegate classes to AlterSchema
	private partial class AlterSchemaDelegate : AstDelegate<BQAlterSchema, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		/// <summary>
		/// The constructor follows the same owner and request pattern as AddOrDropReplicaDelegate.
		/// </summary>
		public AlterSchemaDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(BQAlterSchema node, TContext ctx)
		{
			// This forwards to the owner's virtual hook so overrides take effect.
			owner.VisitAlterSchema(node, ctx);
		}


		protected override void BeforeChildren(BQAlterSchema node, TContext ctx)
		{
			owner.BeforeChildrenAlterSchema(node, ctx);
		}


	}
	#endregion
}
}
