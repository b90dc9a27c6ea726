/*
 * Routes every visitor callback (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode) of
 * each DB2-specific node kind to the same callback for a more general node category, such as
 * DataType, TableTypeOptions, Stat, PartitionArgument, TableFactor, Compound or ImportingOption. A
 * DB2 node therefore behaves like its general category unless a subclass overrides its own
 * handler. Each handler carries a DelegateRequest attribute whose second number is shared by all
 * handlers for one node type, and whose VisitorRequest value names the callback. No state is kept
 * here: every method makes one forwarding call and passes the context through unchanged.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
	#pragma warning disable       CA1005
    #pragma warning disable       IDE0079
    #pragma warning disable       RCS1079
	[DelegateProviderRoot( 1, 515 )]
	public abstract partial class Db2DelegateProvider< TContext > : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Handlers tagged 184 serve Db2RefType. Each one passes the node to the DataType handler
		/// of the same callback kind, so a reference type is treated exactly like any other data
		/// type.
		/// </summary>
		[DelegateRequest( 1, 184, VisitorRequest.Visit )]
		protected virtual void VisitRefType( Db2RefType node, TContext ctx )
		{
			// Overriding VisitRefType changes the behaviour for reference-type nodes alone. The
			// shared VisitDataType stays in place for the row and security-label types below,
			// which forward to it as well.
			VisitDataType(node, ctx );
		}

		[DelegateRequest( 1, 184, VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenRefType( Db2RefType node, TContext ctx )
		{
			// Keeps the pairing of callbacks intact. BeforeChildren here reaches
			// BeforeChildrenDataType, and AfterChildren reaches AfterChildrenDataType, so whatever
			// the generic handlers do around the child walk still happens for this node.
			BeforeChildrenDataType(node, ctx );
		}

		[DelegateRequest( 1, 184, VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenRefType( Db2RefType node, TContext ctx )
		{
			AfterChildrenDataType(node, ctx );
		}

		[DelegateRequest( 1, 184, VisitorRequest.EnterNode )]
		protected virtual void EnterNodeRefType( Db2RefType node, TContext ctx )
		{
			// EnterNode and ExitNode forward to their own DataType counterparts and never to
			// Visit. Each callback kind is routed separately, so overriding one of them leaves the
			// other four untouched.
			EnterNodeDataType(node, ctx );
		}

		[DelegateRequest( 1, 184, VisitorRequest.ExitNode )]
		protected virtual void ExitNodeRefType( Db2RefType node, TContext ctx )
		{
			ExitNodeDataType(node, ctx );
		}
	
		/// <summary>
		/// Handlers tagged 185 serve Db2RowDataType, again with DataType as the fallback. A change
		/// to a shared DataType handler affects all three kinds tagged 184 to 186 together.
		/// </summary>
		[DelegateRequest( 1, 185, VisitorRequest.Visit )]
		protected virtual void VisitRowDataType( Db2RowDataType node, TContext ctx )
		{
			// The node is passed as is, with no cast. The call binds to the DataType overload by
			// its distinct name, so there is no risk of calling this same method again.
			VisitDataType(node, ctx );
		}

		[DelegateRequest( 1, 185, VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenRowDataType( Db2RowDataType node, TContext ctx )
		{
			BeforeChildrenDataType(node, ctx );
		}

		[DelegateRequest( 1, 185, VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenRowDataType( Db2RowDataType node, TContext ctx )
		{
			AfterChildrenDataType(node, ctx );
		}

		[DelegateRequest( 1, 185, VisitorRequest.EnterNode )]
		protected virtual void EnterNodeRowDataType( Db2RowDataType node, TContext ctx )
		{
			EnterNodeDataType(node, ctx );
		}

		[DelegateRequest( 1, 185, VisitorRequest.ExitNode )]
		protected virtual void ExitNodeRowDataType( Db2RowDataType node, TContext ctx )
		{
			ExitNodeDataType(node, ctx );
		}
	
		/// <summary>
		/// Handlers tagged 186 serve Db2SecurityLabelType. They follow the same DataType forwarding
		/// as the two groups above, with no extra handling for this node kind.
		/// </summary>
		[DelegateRequest( 1, 186, VisitorRequest.Visit )]
		protected virtual void VisitSecurityLabelType( Db2SecurityLabelType node, TContext ctx )
		{
			VisitDataType(node, ctx );
		}

		[DelegateRequest( 1, 186, VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenSecurityLabelType( Db2SecurityLabelType node, TContext ctx )
		{
			BeforeChildrenDataType(node, ctx );
		}

		[DelegateRequest( 1, 186, VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenSecurityLabelType( Db2SecurityLabelType node, TContext ctx )
		{
			AfterChildrenDataType(node, ctx );
		}

		[DelegateRequest( 1, 186, VisitorRequest.EnterNode )]
		protected virtual void EnterNodeSecurityLabelType( Db2SecurityLabelType node, TContext ctx )
		{
			EnterNodeDataType(node, ctx );
		}

		[DelegateRequest( 1, 186, VisitorRequest.ExitNode )]
		protected virtual void ExitNodeSecurityLabelType( Db2SecurityLabelType node, TContext ctx )
		{
			ExitNodeDataType(node, ctx );
		}
	
		/// <summary>
		/// Handlers tagged 187 to 189 cover three table-type node kinds: anchored, element-of and
		/// named. All of them share the TableTypeOptions handlers instead of the DataType ones used
		/// above.
		/// </summary>
		[DelegateRequest( 1, 187, VisitorRequest.Visit )]
		protected virtual void VisitTableTypeAnchored( Db2TableTypeAnchored node, TContext ctx )
		{
			// An anchored table type reaches VisitTableTypeOptions. Code that needs to tell the
			// three table-type variants apart must override the per-kind handler, because the
			// shared one receives all three.
			VisitTableTypeOptions(node, ctx );
		}

		[DelegateRequest( 1, 187, VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenTableTypeAnchored( Db2TableTypeAnchored node, TContext ctx )
		{
			BeforeChildrenTableTypeOptions(node, ctx );
		}

		[DelegateRequest( 1, 187, VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenTableTypeAnchored( Db2TableTypeAnchored node, TContext ctx )
		{
			AfterChildrenTableTypeOptions(node, ctx );
		}

		[DelegateRequest( 1, 187, VisitorRequest.EnterNode )]
		protected virtual void EnterNodeTableTypeAnchored( Db2TableTypeAnchored node, TContext ctx )
		{
			EnterNodeTableTypeOptions(node, ctx );
		}

		[DelegateRequest( 1, 187, VisitorRequest.ExitNode )]
		protected virtual void ExitNodeTableTypeAnchored( Db2TableTypeAnchored node, TContext ctx )
		{
			ExitNodeTableTypeOptions(node, ctx );
		}
	
		[DelegateRequest( 1, 188, VisitorRequest.Visit )]
		protected virtual void VisitTableTypeElementOf( Db2TableTypeElementOf node, TContext ctx )
		{
			// Same forwarding for the element-of variant, tagged 188. The node reaches
			// VisitTableTypeOptions with the context unchanged.
			VisitTableTypeOptions(node, ctx );
		}

		[DelegateRequest( 1, 188, VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenTableTypeElementOf( Db2TableTypeElementOf node, TContext ctx )
		{
			BeforeChildrenTableTypeOptions(node, ctx );
		}

		[DelegateRequest( 1, 188, VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenTableTypeElementOf( Db2TableTypeElementOf node, TContext ctx )
		{
			AfterChildrenTableTypeOptions(node, ctx );
		}

		[DelegateRequest( 1, 188, VisitorRequest.EnterNode )]
		protected virtual void EnterNodeTableTypeElementOf( Db2TableTypeElementOf node, TContext ctx )
		{
			EnterNodeTableTypeOptions(node, ctx );
		}

		[DelegateRequest( 1, 188, VisitorRequest.ExitNode )]
		protected virtual void ExitNodeTableTypeElementOf( Db2TableTypeElementOf node, TContext ctx )
		{
			ExitNodeTableTypeOptions(node, ctx );
		}
	
		[DelegateRequest( 1, 189, VisitorRequest.Visit )]
		protected virtual void VisitTableTypeName( Db2TableTypeName node, TContext ctx )
		{
			// Same forwarding for the named variant, tagged 189. It is the last group here that
			// falls back to TableTypeOptions.
			VisitTableTypeOptions(node, ctx );
		}

		[DelegateRequest( 1, 189, VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenTableTypeName( Db2TableTypeName node, TContext ctx )
		{
			BeforeChildrenTableTypeOptions(node, ctx );
		}

		[DelegateRequest( 1, 189, VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenTableTypeName( Db2TableTypeName node, TContext ctx )
		{
			AfterChildrenTableTypeOptions(node, ctx );
		}

		[DelegateRequest( 1, 189, VisitorRequest.EnterNode )]
		protected virtual void EnterNodeTableTypeName( Db2TableTypeName node, TContext ctx )
		{
			// The EnterNode callback of the named table type goes to EnterNodeTableTypeOptions,
			// mirroring the other two table-type groups.
			EnterNodeTableTypeOptions(node, ctx );
		}

		[DelegateRequest( 1, 189, VisitorRequest.ExitNode )]
		protected virtual void ExitNodeTableTypeName( Db2TableTypeName node, TContext ctx )
		{
			ExitNodeTableTypeOptions(node, ctx );
		}
	
		/// <summary>
		/// Handlers tagged 190 serve Db2TypeDeclaration. It falls back to the Stat handlers, so by
		/// default it is visited as a statement rather than as a data type.
		/// </summary>
		[DelegateRequest( 1, 190, VisitorRequest.Visit )]
		protected virtual void VisitTypeDeclaration( Db2TypeDeclaration node, TContext ctx )
		{
			// Forwards to VisitStat. Any handling given to statements in general also applies to
			// DB2 type declarations until VisitTypeDeclaration is overridden.
			VisitStat(node, ctx );
		}

		[DelegateRequest( 1, 190, VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenTypeDeclaration( Db2TypeDeclaration node, TContext ctx )
		{
			BeforeChildrenStat(node, ctx );
		}

		[DelegateRequest( 1, 190, VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenTypeDeclaration( Db2TypeDeclaration node, TContext ctx )
		{
			AfterChildrenStat(node, ctx );
		}

		[DelegateRequest( 1, 190, VisitorRequest.EnterNode )]
		protected virtual void EnterNodeTypeDeclaration( Db2TypeDeclaration node, TContext ctx )
		{
			EnterNodeStat(node, ctx );
		}

		[DelegateRequest( 1, 190, VisitorRequest.ExitNode )]
		protected virtual void ExitNodeTypeDeclaration( Db2TypeDeclaration node, TContext ctx )
		{
			ExitNodeStat(node, ctx );
		}

		//Start patch of basic class Db2AllArgument.
		#region For public class Db2AllArgument : Db2PartitionArgument

		[DelegateRequest( 1, 191, VisitorRequest.Visit )]
		protected virtual void VisitAllArgument( Db2AllArgument node, TContext ctx )
		{
			// Db2AllArgument, tagged 191, derives from Db2PartitionArgument as the region header
			// states. Its callbacks therefore go to the PartitionArgument handlers.
			VisitPartitionArgument( node, ctx );
		}

		[DelegateRequest( 1, 191, VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenAllArgument( Db2AllArgument node, TContext ctx )
		{
			BeforeChildrenPartitionArgument( node, ctx );
		}

		[DelegateRequest( 1, 191, VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenAllArgument( Db2AllArgument node, TContext ctx )
		{
			AfterChildrenPartitionArgument( node, ctx );
		}

		[DelegateRequest( 1, 191, VisitorRequest.EnterNode )]
		protected virtual void EnterNodeAllArgument( Db2AllArgument node, TContext ctx )
		{
			EnterNodePartitionArgument( node, ctx );
		}

		[DelegateRequest( 1, 191, VisitorRequest.ExitNode )]
		protected virtual void ExitNodeAllArgument( Db2AllArgument node, TContext ctx )
		{
			ExitNodePartitionArgument( node, ctx );
		}
		#endregion
		//End patch of basic class Db2AllArgument.
	
		[DelegateRequest( 1, 192, VisitorRequest.Visit )]
		protected virtual void VisitAnalyzeTableFactor( Db2AnalyzeTableFactor node, TContext ctx )
		{
			// Handlers tagged 192 send Db2AnalyzeTableFactor to the TableFactor handlers. By
			// default it is treated like any other table factor.
			VisitTableFactor(node, ctx );
		}

		[DelegateRequest( 1, 192, VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenAnalyzeTableFactor( Db2AnalyzeTableFactor node, TContext ctx )
		{
			BeforeChildrenTableFactor(node, ctx );
		}

		[DelegateRequest( 1, 192, VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenAnalyzeTableFactor( Db2AnalyzeTableFactor node, TContext ctx )
		{
			AfterChildrenTableFactor(node, ctx );
		}

		[DelegateRequest( 1, 192, VisitorRequest.EnterNode )]
		protected virtual void EnterNodeAnalyzeTableFactor( Db2AnalyzeTableFactor node, TContext ctx )
		{
			EnterNodeTableFactor(node, ctx );
		}

		[DelegateRequest( 1, 192, VisitorRequest.ExitNode )]
		protected virtual void ExitNodeAnalyzeTableFactor( Db2AnalyzeTableFactor node, TContext ctx )
		{
			ExitNodeTableFactor(node, ctx );
		}
	
		/// <summary>
		/// Handlers tagged 193 serve Db2AsCorrelationName. Unlike the other groups, the general
		/// handler they call has the same name as the DB2 handler.
		/// </summary>
		[DelegateRequest( 1, 193, VisitorRequest.Visit )]
		protected virtual void VisitAsCorrelationName( Db2AsCorrelationName node, TContext ctx )
		{
			// The cast to SqlAsCorrelationName makes overload resolution pick the general
			// overload. Without it, the argument's static type Db2AsCorrelationName would bind the
			// call back to this same method, which would recurse until the stack overflows. The
			// same holds for the four sibling handlers below.
			VisitAsCorrelationName( ( SqlAsCorrelationName )node, ctx );
		}

		[DelegateRequest( 1, 193, VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenAsCorrelationName( Db2AsCorrelationName node, TContext ctx )
		{
			// Same cast for the same reason. Removing it would turn
			// BeforeChildrenAsCorrelationName into a call to itself.
			BeforeChildrenAsCorrelationName( ( SqlAsCorrelationName )node, ctx );
		}

		[DelegateRequest( 1, 193, VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenAsCorrelationName( Db2AsCorrelationName node, TContext ctx )
		{
			AfterChildrenAsCorrelationName( ( SqlAsCorrelationName )node, ctx );
		}

		[DelegateRequest( 1, 193, VisitorRequest.EnterNode )]
		protected virtual void EnterNodeAsCorrelationName( Db2AsCorrelationName node, TContext ctx )
		{
			EnterNodeAsCorrelationName( ( SqlAsCorrelationName )node, ctx );
		}

		[DelegateRequest( 1, 193, VisitorRequest.ExitNode )]
		protected virtual void ExitNodeAsCorrelationName( Db2AsCorrelationName node, TContext ctx )
		{
			ExitNodeAsCorrelationName( ( SqlAsCorrelationName )node, ctx );
		}
	
		/// <summary>
		/// Handlers tagged 194 send Db2AtomicOption to the Compound handlers. The groups tagged
		/// 196, 197, 198 and 200 follow the same pattern.
		/// </summary>
		[DelegateRequest( 1, 194, VisitorRequest.Visit )]
		protected virtual void VisitAtomicOption( Db2AtomicOption node, TContext ctx )
		{
			VisitCompound( node, ctx );
		}

		[DelegateRequest( 1, 194, VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenAtomicOption( Db2AtomicOption node, TContext ctx )
		{
			BeforeChildrenCompound( node, ctx );
		}

		[DelegateRequest( 1, 194, VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenAtomicOption( Db2AtomicOption node, TContext ctx )
		{
			AfterChildrenCompound( node, ctx );
		}

		[DelegateRequest( 1, 194, VisitorRequest.EnterNode )]
		protected virtual void EnterNodeAtomicOption( Db2AtomicOption node, TContext ctx )
		{
			EnterNodeCompound( node, ctx );
		}

		[DelegateRequest( 1, 194, VisitorRequest.ExitNode )]
		protected virtual void ExitNodeAtomicOption( Db2AtomicOption node, TContext ctx )
		{
			ExitNodeCompound( node, ctx );
		}
	
		/// <summary>
		/// Handlers tagged 195 send Db2BoolStyleOption to the ImportingOption handlers.
		/// Db2CardinalityOption, tagged 199, shares that fallback.
		/// </summary>
		[DelegateRequest( 1, 195, VisitorRequest.Visit )]
		protected virtual void VisitBoolStyleOption( Db2BoolStyleOption node, TContext ctx )
		{
			VisitImportingOption( node, ctx );
		}

		[DelegateRequest( 1, 195, VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenBoolStyleOption( Db2BoolStyleOption node, TContext ctx )
		{
			BeforeChildrenImportingOption( node, ctx );
		}

		[DelegateRequest( 1, 195, VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenBoolStyleOption( Db2BoolStyleOption node, TContext ctx )
		{
			AfterChildrenImportingOption( node, ctx );
		}

		[DelegateRequest( 1, 195, VisitorRequest.EnterNode )]
		protected virtual void EnterNodeBoolStyleOption( Db2BoolStyleOption node, TContext ctx )
		{
			EnterNodeImportingOption( node, ctx );
		}

		[DelegateRequest( 1, 195, VisitorRequest.ExitNode )]
		protected virtual void ExitNodeBoolStyleOption( Db2BoolStyleOption node, TContext ctx )
		{
			ExitNodeImportingOption( node, ctx );
		}
	
		/// <summary>
		/// Db2BuildMissingIndexes, tagged 196, uses the Compound fallback. Changing a shared
		/// Compound handler alters the default for every kind here that forwards to it.
		/// </summary>
		[DelegateRequest( 1, 196, VisitorRequest.Visit )]
		protected virtual void VisitBuildMissingIndexes( Db2BuildMissingIndexes node, TContext ctx )
		{
			VisitCompound( node, ctx );
		}

		[DelegateRequest( 1, 196, VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenBuildMissingIndexes( Db2BuildMissingIndexes node, TContext ctx )
		{
			BeforeChildrenCompound( node, ctx );
		}

		[DelegateRequest( 1, 196, VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenBuildMissingIndexes( Db2BuildMissingIndexes node, TContext ctx )
		{
			AfterChildrenCompound( node, ctx );
		}

		[DelegateRequest( 1, 196, VisitorRequest.EnterNode )]
		protected virtual void EnterNodeBuildMissingIndexes( Db2BuildMissingIndexes node, TContext ctx )
		{
			EnterNodeCompound( node, ctx );
		}

		[DelegateRequest( 1, 196, VisitorRequest.ExitNode )]
		protected virtual void ExitNodeBuildMissingIndexes( Db2BuildMissingIndexes node, TContext ctx )
		{
			ExitNodeCompound( node, ctx );
		}
	
		/// <summary>
		/// Db2ByRef, tagged 197, goes to the Compound handlers. Only an override of these ByRef
		/// methods gives it behaviour of its own.
		/// </summary>
		[DelegateRequest( 1, 197, VisitorRequest.Visit )]
		protected virtual void VisitByRef( Db2ByRef node, TContext ctx )
		{
			VisitCompound( node, ctx );
		}

		[DelegateRequest( 1, 197, VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenByRef( Db2ByRef node, TContext ctx )
		{
			BeforeChildrenCompound( node, ctx );
		}

		[DelegateRequest( 1, 197, VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenByRef( Db2ByRef node, TContext ctx )
		{
			AfterChildrenCompound( node, ctx );
		}

		[DelegateRequest( 1, 197, VisitorRequest.EnterNode )]
		protected virtual void EnterNodeByRef( Db2ByRef node, TContext ctx )
		{
			EnterNodeCompound( node, ctx );
		}

		[DelegateRequest( 1, 197, VisitorRequest.ExitNode )]
		protected virtual void ExitNodeByRef( Db2ByRef node, TContext ctx )
		{
			ExitNodeCompound( node, ctx );
		}
	
		/// <summary>
		/// Db2CardinalityClause, tagged 198, is a Compound node. Db2CardinalityOption, tagged 199
		/// just below, is an ImportingOption, so the two cardinality kinds fall back to different
		/// handlers.
		/// </summary>
		[DelegateRequest( 1, 198, VisitorRequest.Visit )]
		protected virtual void VisitCardinalityClause( Db2CardinalityClause node, TContext ctx )
		{
			VisitCompound( node, ctx );
		}

		[DelegateRequest( 1, 198, VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenCardinalityClause( Db2CardinalityClause node, TContext ctx )
		{
			BeforeChildrenCompound( node, ctx );
		}

		[DelegateRequest( 1, 198, VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenCardinalityClause( Db2CardinalityClause node, TContext ctx )
		{
			AfterChildrenCompound( node, ctx );
		}

		[DelegateRequest( 1, 198, VisitorRequest.EnterNode )]
		protected virtual void EnterNodeCardinalityClause( Db2CardinalityClause node, TContext ctx )
		{
			EnterNodeCompound( node, ctx );
		}

		[DelegateRequest( 1, 198, VisitorRequest.ExitNode )]
		protected virtual void ExitNodeCardinalityClause( Db2CardinalityClause node, TContext ctx )
		{
			ExitNodeCompound( node, ctx );
		}
	
		[DelegateRequest( 1, 199, VisitorRequest.Visit )]
		protected virtual void VisitCardinalityOption( Db2CardinalityOption node, TContext ctx )
		{
			// The cardinality option reaches VisitImportingOption, the same target as the
			// bool-style option tagged 195.
			VisitImportingOption( node, ctx );
		}

		[DelegateRequest( 1, 199, VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenCardinalityOption( Db2CardinalityOption node, TContext ctx )
		{
			BeforeChildrenImportingOption( node, ctx );
		}

		[DelegateRequest( 1, 199, VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenCardinalityOption( Db2CardinalityOption node, TContext ctx )
		{
			AfterChildrenImportingOption( node, ctx );
		}

		[DelegateRequest( 1, 199, VisitorRequest.EnterNode )]
		protected virtual void EnterNodeCardinalityOption( Db2CardinalityOption node, TContext ctx )
		{
			EnterNodeImportingOption( node, ctx );
		}

		[DelegateRequest( 1, 199, VisitorRequest.ExitNode )]
		protected virtual void ExitNodeCardinalityOption( Db2CardinalityOption node, TContext ctx )
		{
			ExitNodeImportingOption( node, ctx );
		}
	
		/// <summary>
		/// Handlers tagged 200 send Db2Column to the Compound handlers. The group has Visit,
		/// BeforeChildren, AfterChildren and EnterNode entries.
		/// </summary>
		[DelegateRequest( 1, 200, VisitorRequest.Visit )]
		protected virtual void VisitColumn( Db2Column node, TContext ctx )
		{
			VisitCompound( node, ctx );
		}

		[DelegateRequest( 1, 200, VisitorRequest.BeforeChildren )]
		protected virtual void BeforeChildrenColumn( Db2Column node, TContext ctx )
		{
			BeforeChildrenCompound( node, ctx );
		}

		[DelegateRequest( 1, 200, VisitorRequest.AfterChildren )]
		protected virtual void AfterChildrenColumn( Db2Column node, TContext ctx )
		{
			AfterChildrenCompound( node, ctx );
		}

		[DelegateRequest( 1, 200, VisitorRequest.EnterNode )]
		protected virtual void EnterNodeColumn( Db2Column node, TContext ctx )
		{
			// EnterNode for a column reaches EnterNodeCompound with the context unchanged, as in
			// the other Compound groups.
			EnterNodeCompound( node, ctx );
		}
	}
	#pragma warning restore       CA1005
	#pragma warning restore       IDE0079
	#pragma warning restore       RCS1079
}
