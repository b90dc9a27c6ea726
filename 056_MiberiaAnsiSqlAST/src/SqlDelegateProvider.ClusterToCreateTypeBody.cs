/*
 * Supplies the default hooks that a visitor over the SQL syntax tree can call for table-definition
 * nodes: CREATE TABLE and its start, column, index and period elements, LIKE options,
 * partitioning, clustering, versioning and ON COMMIT clauses, and CREATE TYPE. Each hook is a
 * protected virtual method tagged with a DelegateRequest attribute that names one VisitorRequest
 * phase: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Each body only passes the
 * node and context on to another hook of the same phase, mostly one for a broader node kind such
 * as Compound, TableElement or DataDefinitionLanguage. Overriding a broad hook in a subclass
 * therefore changes every node kind routed to it here. Overriding a specific hook takes that kind
 * out of the broad route unless the override calls base. The context is handed through unchanged,
 * and these methods keep no state of their own.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST;

public abstract partial class SqlDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext>
{
   /// <summary>
   /// A Cluster node's exit is routed to the ClusterStart exit hook, not to a generic one. An
   /// override of ExitNodeClusterStart therefore also runs when a Cluster node is exited, unless
   /// this method is itself overridden without calling base.
   /// </summary>
   [DelegateRequest(0, 92, VisitorRequest.ExitNode)]
   protected virtual void ExitNodeCluster(SqlCluster node, TContext ctx)
   {
      ExitNodeClusterStart(node, ctx);
   }

   /// <summary>
   /// The attribute's second argument is the same for all five hooks of one node kind and rises by
   /// one per kind in this class, from 92 for Cluster and 93 here up to 111 for CreateTypeBody.
   /// Edits should keep the five hooks of a kind on one shared value.
   /// </summary>
   [DelegateRequest(0, 93, VisitorRequest.Visit)]
   protected virtual void VisitClusterBy(SqlClusterBy node, TContext ctx)
   {
      // Routing to the Compound hook gives ClusterBy whatever generic compound handling a subclass
      // defines. The node is passed as is, so that hook receives the ClusterBy instance itself.
      VisitCompound(node, ctx);
   }

   /// <summary>
   /// Each forward stays in its own phase. Sending BeforeChildren on to an AfterChildren or
   /// ExitNode hook would run the generic code at the wrong point of the walk, relative to the
   /// children being visited.
   /// </summary>
   [DelegateRequest(0, 93, VisitorRequest.BeforeChildren)]
   protected virtual void BeforeChildrenClusterBy(SqlClusterBy node, TContext ctx)
   {
      BeforeChildrenCompound(node, ctx);
   }

   /// <summary>
   /// Paired with the BeforeChildren forward above. A subclass that opens something in one generic
   /// hook and closes it in the other needs both forwards in place for ClusterBy nodes.
   /// </summary>
   [DelegateRequest(0, 93, VisitorRequest.AfterChildren)]
   protected virtual void AfterChildrenClusterBy(SqlClusterBy node, TContext ctx)
   {
      AfterChildrenCompound(node, ctx);
   }

   /// <summary>
   /// EnterNode and ExitNode are forwarded to the same broad kind as the other phases. An override
   /// of only one of them still leaves the remaining phases on the Compound route.
   /// </summary>
   [DelegateRequest(0, 93, VisitorRequest.EnterNode)]
   protected virtual void EnterNodeClusterBy(SqlClusterBy node, TContext ctx)
   {
      EnterNodeCompound(node, ctx);
   }

   [DelegateRequest(0, 93, VisitorRequest.ExitNode)]
   protected virtual void ExitNodeClusterBy(SqlClusterBy node, TContext ctx)
   {
      ExitNodeCompound(node, ctx);
   }

   /// <summary>
   /// ColumnDefinition, SecondaryIndex and TablePeriodDefinition all forward every phase to the
   /// TableElement hooks. One override of a TableElement hook therefore fires for all three element
   /// kinds.
   /// </summary>
   [DelegateRequest(0, 94, VisitorRequest.Visit)]
   protected virtual void VisitColumnDefinition(SqlColumnDefinition node, TContext ctx)
   {
      VisitTableElement(node, ctx);
   }

   [DelegateRequest(0, 94, VisitorRequest.BeforeChildren)]
   protected virtual void BeforeChildrenColumnDefinition(SqlColumnDefinition node, TContext ctx)
   {
      BeforeChildrenTableElement(node, ctx);
   }

   [DelegateRequest(0, 94, VisitorRequest.AfterChildren)]
   protected virtual void AfterChildrenColumnDefinition(SqlColumnDefinition node, TContext ctx)
   {
      AfterChildrenTableElement(node, ctx);
   }

   [DelegateRequest(0, 94, VisitorRequest.EnterNode)]
   protected virtual void EnterNodeColumnDefinition(SqlColumnDefinition node, TContext ctx)
   {
      EnterNodeTableElement(node, ctx);
   }

   [DelegateRequest(0, 94, VisitorRequest.ExitNode)]
   protected virtual void ExitNodeColumnDefinition(SqlColumnDefinition node, TContext ctx)
   {
      ExitNodeTableElement(node, ctx);
   }

   /// <summary>
   /// CreateTable and CreateType both route to the DataDefinitionLanguage hooks. Generic handling
   /// of data-definition statements placed there covers both statements unless either specific hook
   /// is overridden.
   /// </summary>
   [DelegateRequest(0, 95, VisitorRequest.Visit)]
   protected virtual void VisitCreateTable(SqlCreateTable node, TContext ctx)
   {
      VisitDataDefinitionLanguage(node, ctx);
   }

   [DelegateRequest(0, 95, VisitorRequest.BeforeChildren)]
   protected virtual void BeforeChildrenCreateTable(SqlCreateTable node, TContext ctx)
   {
      BeforeChildrenDataDefinitionLanguage(node, ctx);
   }

   [DelegateRequest(0, 95, VisitorRequest.AfterChildren)]
   protected virtual void AfterChildrenCreateTable(SqlCreateTable node, TContext ctx)
   {
      AfterChildrenDataDefinitionLanguage(node, ctx);
   }

   [DelegateRequest(0, 95, VisitorRequest.EnterNode)]
   protected virtual void EnterNodeCreateTable(SqlCreateTable node, TContext ctx)
   {
      EnterNodeDataDefinitionLanguage(node, ctx);
   }

   [DelegateRequest(0, 95, VisitorRequest.ExitNode)]
   protected virtual void ExitNodeCreateTable(SqlCreateTable node, TContext ctx)
   {
      ExitNodeDataDefinitionLanguage(node, ctx);
   }

   /// <summary>
   /// The ON COMMIT clause of a CREATE TABLE is treated as a plain compound node, with the same
   /// five-phase forwarding as ClusterBy.
   /// </summary>
   [DelegateRequest(0, 96, VisitorRequest.Visit)]
   protected virtual void VisitCreateTableOnCommit(SqlCreateTableOnCommit node, TContext ctx)
   {
      VisitCompound(node, ctx);
   }

   [DelegateRequest(0, 96, VisitorRequest.BeforeChildren)]
   protected virtual void BeforeChildrenCreateTableOnCommit(SqlCreateTableOnCommit node, TContext ctx)
   {
      BeforeChildrenCompound(node, ctx);
   }

   [DelegateRequest(0, 96, VisitorRequest.AfterChildren)]
   protected virtual void AfterChildrenCreateTableOnCommit(SqlCreateTableOnCommit node, TContext ctx)
   {
      AfterChildrenCompound(node, ctx);
   }

   [DelegateRequest(0, 96, VisitorRequest.EnterNode)]
   protected virtual void EnterNodeCreateTableOnCommit(SqlCreateTableOnCommit node, TContext ctx)
   {
      EnterNodeCompound(node, ctx);
   }

   [DelegateRequest(0, 96, VisitorRequest.ExitNode)]
   protected virtual void ExitNodeCreateTableOnCommit(SqlCreateTableOnCommit node, TContext ctx)
   {
      ExitNodeCompound(node, ctx);
   }

   /// <summary>
   /// CreateTableStart and DeclareTableStart (next kind, 98) share the CreateTableStartBase hooks
   /// in every phase. Code placed in a base hook runs for both the CREATE and the DECLARE form of a
   /// table start.
   /// </summary>
   [DelegateRequest(0, 97, VisitorRequest.Visit)]
   protected virtual void VisitCreateTableStart(SqlCreateTableStart node, TContext ctx)
   {
      VisitCreateTableStartBase(node, ctx);
   }

   [DelegateRequest(0, 97, VisitorRequest.BeforeChildren)]
   protected virtual void BeforeChildrenCreateTableStart(SqlCreateTableStart node, TContext ctx)
   {
      BeforeChildrenCreateTableStartBase(node, ctx);
   }

   [DelegateRequest(0, 97, VisitorRequest.AfterChildren)]
   protected virtual void AfterChildrenCreateTableStart(SqlCreateTableStart node, TContext ctx)
   {
      AfterChildrenCreateTableStartBase(node, ctx);
   }

   [DelegateRequest(0, 97, VisitorRequest.EnterNode)]
   protected virtual void EnterNodeCreateTableStart(SqlCreateTableStart node, TContext ctx)
   {
      EnterNodeCreateTableStartBase(node, ctx);
   }

   [DelegateRequest(0, 97, VisitorRequest.ExitNode)]
   protected virtual void ExitNodeCreateTableStart(SqlCreateTableStart node, TContext ctx)
   {
      ExitNodeCreateTableStartBase(node, ctx);
   }

   /// <summary>
   /// This hook routes to the same CreateTableStartBase hook as its CreateTableStart counterpart.
   /// To treat DECLARE differently, override this method instead of the shared base hook.
   /// </summary>
   [DelegateRequest(0, 98, VisitorRequest.Visit)]
   protected virtual void VisitDeclareTableStart(SqlDeclareTableStart node, TContext ctx)
   {
      VisitCreateTableStartBase(node, ctx);
   }

   [DelegateRequest(0, 98, VisitorRequest.BeforeChildren)]
   protected virtual void BeforeChildrenDeclareTableStart(SqlDeclareTableStart node, TContext ctx)
   {
      BeforeChildrenCreateTableStartBase(node, ctx);
   }

   [DelegateRequest(0, 98, VisitorRequest.AfterChildren)]
   protected virtual void AfterChildrenDeclareTableStart(SqlDeclareTableStart node, TContext ctx)
   {
      AfterChildrenCreateTableStartBase(node, ctx);
   }

   [DelegateRequest(0, 98, VisitorRequest.EnterNode)]
   protected virtual void EnterNodeDeclareTableStart(SqlDeclareTableStart node, TContext ctx)
   {
      EnterNodeCreateTableStartBase(node, ctx);
   }

   [DelegateRequest(0, 98, VisitorRequest.ExitNode)]
   protected virtual void ExitNodeDeclareTableStart(SqlDeclareTableStart node, TContext ctx)
   {
      ExitNodeCreateTableStartBase(node, ctx);
   }

   /// <summary>
   /// The INCLUDE column list goes to the Compound hooks, so it gets no element-specific handling
   /// here.
   /// </summary>
   [DelegateRequest(0, 99, VisitorRequest.Visit)]
   protected virtual void VisitIncludeColumns(SqlIncludeColumns node, TContext ctx)
   {
      VisitCompound(node, ctx);
   }

   [DelegateRequest(0, 99, VisitorRequest.BeforeChildren)]
   protected virtual void BeforeChildrenIncludeColumns(SqlIncludeColumns node, TContext ctx)
   {
      BeforeChildrenCompound(node, ctx);
   }

   [DelegateRequest(0, 99, VisitorRequest.AfterChildren)]
   protected virtual void AfterChildrenIncludeColumns(SqlIncludeColumns node, TContext ctx)
   {
      AfterChildrenCompound(node, ctx);
   }

   [DelegateRequest(0, 99, VisitorRequest.EnterNode)]
   protected virtual void EnterNodeIncludeColumns(SqlIncludeColumns node, TContext ctx)
   {
      EnterNodeCompound(node, ctx);
   }

   [DelegateRequest(0, 99, VisitorRequest.ExitNode)]
   protected virtual void ExitNodeIncludeColumns(SqlIncludeColumns node, TContext ctx)
   {
      ExitNodeCompound(node, ctx);
   }

   /// <summary>
   /// All three LIKE-clause options (column default, generation, identity, kinds 100 to 102)
   /// forward to the TableLikeClauseOption hooks. Per-option behaviour belongs in these specific
   /// overrides, and behaviour common to every option belongs in the shared one.
   /// </summary>
   [DelegateRequest(0, 100, VisitorRequest.Visit)]
   protected virtual void VisitLikeClauseColumnDefaultOption(SqlLikeClauseColumnDefaultOption node, TContext ctx)
   {
      VisitTableLikeClauseOption(node, ctx);
   }

   [DelegateRequest(0, 100, VisitorRequest.BeforeChildren)]
   protected virtual void BeforeChildrenLikeClauseColumnDefaultOption(SqlLikeClauseColumnDefaultOption node,
                                                                      TContext ctx)
   {
      BeforeChildrenTableLikeClauseOption(node, ctx);
   }

   [DelegateRequest(0, 100, VisitorRequest.AfterChildren)]
   protected virtual void AfterChildrenLikeClauseColumnDefaultOption(SqlLikeClauseColumnDefaultOption node, TContext ctx)
   {
      AfterChildrenTableLikeClauseOption(node, ctx);
   }

   [DelegateRequest(0, 100, VisitorRequest.EnterNode)]
   protected virtual void EnterNodeLikeClauseColumnDefaultOption(SqlLikeClauseColumnDefaultOption node, TContext ctx)
   {
      EnterNodeTableLikeClauseOption(node, ctx);
   }

   [DelegateRequest(0, 100, VisitorRequest.ExitNode)]
   protected virtual void ExitNodeLikeClauseColumnDefaultOption(SqlLikeClauseColumnDefaultOption node, TContext ctx)
   {
      ExitNodeTableLikeClauseOption(node, ctx);
   }

   /// <summary>
   /// Same routing as the column-default option. Overriding TableLikeClauseOption hooks changes
   /// generation options as well.
   /// </summary>
   [DelegateRequest(0, 101, VisitorRequest.Visit)]
   protected virtual void VisitLikeClauseGenerationOption(SqlLikeClauseGenerationOption node, TContext ctx)
   {
      VisitTableLikeClauseOption(node, ctx);
   }

   [DelegateRequest(0, 101, VisitorRequest.BeforeChildren)]
   protected virtual void BeforeChildrenLikeClauseGenerationOption(SqlLikeClauseGenerationOption node, TContext ctx)
   {
      BeforeChildrenTableLikeClauseOption(node, ctx);
   }

   [DelegateRequest(0, 101, VisitorRequest.AfterChildren)]
   protected virtual void AfterChildrenLikeClauseGenerationOption(SqlLikeClauseGenerationOption node, TContext ctx)
   {
      AfterChildrenTableLikeClauseOption(node, ctx);
   }

   [DelegateRequest(0, 101, VisitorRequest.EnterNode)]
   protected virtual void EnterNodeLikeClauseGenerationOption(SqlLikeClauseGenerationOption node, TContext ctx)
   {
      EnterNodeTableLikeClauseOption(node, ctx);
   }

   [DelegateRequest(0, 101, VisitorRequest.ExitNode)]
   protected virtual void ExitNodeLikeClauseGenerationOption(SqlLikeClauseGenerationOption node, TContext ctx)
   {
      ExitNodeTableLikeClauseOption(node, ctx);
   }

   /// <summary>
   /// The identity option closes the group of three LIKE options that share TableLikeClauseOption.
   /// </summary>
   [DelegateRequest(0, 102, VisitorRequest.Visit)]
   protected virtual void VisitLikeClauseIdentityOption(SqlLikeClauseIdentityOption node, TContext ctx)
   {
      VisitTableLikeClauseOption(node, ctx);
   }

   [DelegateRequest(0, 102, VisitorRequest.BeforeChildren)]
   protected virtual void BeforeChildrenLikeClauseIdentityOption(SqlLikeClauseIdentityOption node, TContext ctx)
   {
      BeforeChildrenTableLikeClauseOption(node, ctx);
   }

   [DelegateRequest(0, 102, VisitorRequest.AfterChildren)]
   protected virtual void AfterChildrenLikeClauseIdentityOption(SqlLikeClauseIdentityOption node, TContext ctx)
   {
      AfterChildrenTableLikeClauseOption(node, ctx);
   }

   [DelegateRequest(0, 102, VisitorRequest.EnterNode)]
   protected virtual void EnterNodeLikeClauseIdentityOption(SqlLikeClauseIdentityOption node, TContext ctx)
   {
      EnterNodeTableLikeClauseOption(node, ctx);
   }

   [DelegateRequest(0, 102, VisitorRequest.ExitNode)]
   protected virtual void ExitNodeLikeClauseIdentityOption(SqlLikeClauseIdentityOption node, TContext ctx)
   {
      ExitNodeTableLikeClauseOption(node, ctx);
   }

   /// <summary>
   /// PARTITION BY is handled like CLUSTER BY: every phase goes to the matching Compound hook.
   /// </summary>
   [DelegateRequest(0, 103, VisitorRequest.Visit)]
   protected virtual void VisitPartitionBy(SqlPartitionBy node, TContext ctx)
   {
      VisitCompound(node, ctx);
   }

   [DelegateRequest(0, 103, VisitorRequest.BeforeChildren)]
   protected virtual void BeforeChildrenPartitionBy(SqlPartitionBy node, TContext ctx)
   {
      BeforeChildrenCompound(node, ctx);
   }

   [DelegateRequest(0, 103, VisitorRequest.AfterChildren)]
   protected virtual void AfterChildrenPartitionBy(SqlPartitionBy node, TContext ctx)
   {
      AfterChildrenCompound(node, ctx);
   }

   [DelegateRequest(0, 103, VisitorRequest.EnterNode)]
   protected virtual void EnterNodePartitionBy(SqlPartitionBy node, TContext ctx)
   {
      EnterNodeCompound(node, ctx);
   }

   [DelegateRequest(0, 103, VisitorRequest.ExitNode)]
   protected virtual void ExitNodePartitionBy(SqlPartitionBy node, TContext ctx)
   {
      ExitNodeCompound(node, ctx);
   }

   /// <summary>
   /// SecondaryIndex is routed as a table element, the same as a column definition. A TableElement
   /// override that assumes a column would also see index nodes.
   /// </summary>
   [DelegateRequest(0, 104, VisitorRequest.Visit)]
   protected virtual void VisitSecondaryIndex(SqlSecondaryIndex node, TContext ctx)
   {
      VisitTableElement(node, ctx);
   }

   [DelegateRequest(0, 104, VisitorRequest.BeforeChildren)]
   protected virtual void BeforeChildrenSecondaryIndex(SqlSecondaryIndex node, TContext ctx)
   {
      BeforeChildrenTableElement(node, ctx);
   }

   [DelegateRequest(0, 104, VisitorRequest.AfterChildren)]
   protected virtual void AfterChildrenSecondaryIndex(SqlSecondaryIndex node, TContext ctx)
   {
      AfterChildrenTableElement(node, ctx);
   }

   [DelegateRequest(0, 104, VisitorRequest.EnterNode)]
   protected virtual void EnterNodeSecondaryIndex(SqlSecondaryIndex node, TContext ctx)
   {
      EnterNodeTableElement(node, ctx);
   }

   [DelegateRequest(0, 104, VisitorRequest.ExitNode)]
   protected virtual void ExitNodeSecondaryIndex(SqlSecondaryIndex node, TContext ctx)
   {
      ExitNodeTableElement(node, ctx);
   }

   /// <summary>
   /// The element list goes to the TableContentsSource hooks rather than to Compound, so it shares
   /// that generic route with whatever other table-contents kinds a subclass handles there.
   /// </summary>
   [DelegateRequest(0, 105, VisitorRequest.Visit)]
   protected virtual void VisitTableElementList(SqlTableElementList node, TContext ctx)
   {
      VisitTableContentsSource(node, ctx);
   }

   [DelegateRequest(0, 105, VisitorRequest.BeforeChildren)]
   protected virtual void BeforeChildrenTableElementList(SqlTableElementList node, TContext ctx)
   {
      BeforeChildrenTableContentsSource(node, ctx);
   }

   [DelegateRequest(0, 105, VisitorRequest.AfterChildren)]
   protected virtual void AfterChildrenTableElementList(SqlTableElementList node, TContext ctx)
   {
      AfterChildrenTableContentsSource(node, ctx);
   }

   [DelegateRequest(0, 105, VisitorRequest.EnterNode)]
   protected virtual void EnterNodeTableElementList(SqlTableElementList node, TContext ctx)
   {
      EnterNodeTableContentsSource(node, ctx);
   }

   [DelegateRequest(0, 105, VisitorRequest.ExitNode)]
   protected virtual void ExitNodeTableElementList(SqlTableElementList node, TContext ctx)
   {
      ExitNodeTableContentsSource(node, ctx);
   }

   /// <summary>
   /// The LIKE clause itself goes to Compound, not to TableLikeClauseOption. Overriding the option
   /// hooks leaves the enclosing clause node untouched, and the reverse holds too.
   /// </summary>
   [DelegateRequest(0, 106, VisitorRequest.Visit)]
   protected virtual void VisitTableLikeClause(SqlTableLikeClause node, TContext ctx)
   {
      VisitCompound(node, ctx);
   }

   [DelegateRequest(0, 106, VisitorRequest.BeforeChildren)]
   protected virtual void BeforeChildrenTableLikeClause(SqlTableLikeClause node, TContext ctx)
   {
      BeforeChildrenCompound(node, ctx);
   }

   [DelegateRequest(0, 106, VisitorRequest.AfterChildren)]
   protected virtual void AfterChildrenTableLikeClause(SqlTableLikeClause node, TContext ctx)
   {
      AfterChildrenCompound(node, ctx);
   }

   [DelegateRequest(0, 106, VisitorRequest.EnterNode)]
   protected virtual void EnterNodeTableLikeClause(SqlTableLikeClause node, TContext ctx)
   {
      EnterNodeCompound(node, ctx);
   }

   [DelegateRequest(0, 106, VisitorRequest.ExitNode)]
   protected virtual void ExitNodeTableLikeClause(SqlTableLikeClause node, TContext ctx)
   {
      ExitNodeCompound(node, ctx);
   }

   /// <summary>
   /// A period definition is the third kind routed to the TableElement hooks.
   /// </summary>
   [DelegateRequest(0, 107, VisitorRequest.Visit)]
   protected virtual void VisitTablePeriodDefinition(SqlTablePeriodDefinition node, TContext ctx)
   {
      VisitTableElement(node, ctx);
   }

   [DelegateRequest(0, 107, VisitorRequest.BeforeChildren)]
   protected virtual void BeforeChildrenTablePeriodDefinition(SqlTablePeriodDefinition node, TContext ctx)
   {
      BeforeChildrenTableElement(node, ctx);
   }

   [DelegateRequest(0, 107, VisitorRequest.AfterChildren)]
   protected virtual void AfterChildrenTablePeriodDefinition(SqlTablePeriodDefinition node, TContext ctx)
   {
      AfterChildrenTableElement(node, ctx);
   }

   [DelegateRequest(0, 107, VisitorRequest.EnterNode)]
   protected virtual void EnterNodeTablePeriodDefinition(SqlTablePeriodDefinition node, TContext ctx)
   {
      EnterNodeTableElement(node, ctx);
   }

   [DelegateRequest(0, 107, VisitorRequest.ExitNode)]
   protected virtual void ExitNodeTablePeriodDefinition(SqlTablePeriodDefinition node, TContext ctx)
   {
      ExitNodeTableElement(node, ctx);
   }

   /// <summary>
   /// TemporaryScope forwards to the TableScope hooks. Generic scope handling placed there applies
   /// to temporary tables unless these hooks are overridden.
   /// </summary>
   [DelegateRequest(0, 108, VisitorRequest.Visit)]
   protected virtual void VisitTemporaryScope(SqlTemporaryScope node, TContext ctx)
   {
      VisitTableScope(node, ctx);
   }

   [DelegateRequest(0, 108, VisitorRequest.BeforeChildren)]
   protected virtual void BeforeChildrenTemporaryScope(SqlTemporaryScope node, TContext ctx)
   {
      BeforeChildrenTableScope(node, ctx);
   }

   [DelegateRequest(0, 108, VisitorRequest.AfterChildren)]
   protected virtual void AfterChildrenTemporaryScope(SqlTemporaryScope node, TContext ctx)
   {
      AfterChildrenTableScope(node, ctx);
   }

   [DelegateRequest(0, 108, VisitorRequest.EnterNode)]
   protected virtual void EnterNodeTemporaryScope(SqlTemporaryScope node, TContext ctx)
   {
      EnterNodeTableScope(node, ctx);
   }

   [DelegateRequest(0, 108, VisitorRequest.ExitNode)]
   protected virtual void ExitNodeTemporaryScope(SqlTemporaryScope node, TContext ctx)
   {
      ExitNodeTableScope(node, ctx);
   }

   /// <summary>
   /// WITH SYSTEM VERSIONING is the last compound-routed kind of this group and is forwarded phase
   /// for phase.
   /// </summary>
   [DelegateRequest(0, 109, VisitorRequest.Visit)]
   protected virtual void VisitWithSystemVersioning(SqlWithSystemVersioning node, TContext ctx)
   {
      VisitCompound(node, ctx);
   }

   [DelegateRequest(0, 109, VisitorRequest.BeforeChildren)]
   protected virtual void BeforeChildrenWithSystemVersioning(SqlWithSystemVersioning node, TContext ctx)
   {
      BeforeChildrenCompound(node, ctx);
   }

   [DelegateRequest(0, 109, VisitorRequest.AfterChildren)]
   protected virtual void AfterChildrenWithSystemVersioning(SqlWithSystemVersioning node, TContext ctx)
   {
      AfterChildrenCompound(node, ctx);
   }

   [DelegateRequest(0, 109, VisitorRequest.EnterNode)]
   protected virtual void EnterNodeWithSystemVersioning(SqlWithSystemVersioning node, TContext ctx)
   {
      EnterNodeCompound(node, ctx);
   }

   [DelegateRequest(0, 109, VisitorRequest.ExitNode)]
   protected virtual void ExitNodeWithSystemVersioning(SqlWithSystemVersioning node, TContext ctx)
   {
      ExitNodeCompound(node, ctx);
   }

   /// <summary>
   /// CreateType shares the DataDefinitionLanguage route with CreateTable.
   /// </summary>
   [DelegateRequest(0, 110, VisitorRequest.Visit)]
   protected virtual void VisitCreateType(SqlCreateType node, TContext ctx)
   {
      VisitDataDefinitionLanguage(node, ctx);
   }

   [DelegateRequest(0, 110, VisitorRequest.BeforeChildren)]
   protected virtual void BeforeChildrenCreateType(SqlCreateType node, TContext ctx)
   {
      BeforeChildrenDataDefinitionLanguage(node, ctx);
   }

   [DelegateRequest(0, 110, VisitorRequest.AfterChildren)]
   protected virtual void AfterChildrenCreateType(SqlCreateType node, TContext ctx)
   {
      AfterChildrenDataDefinitionLanguage(node, ctx);
   }

   [DelegateRequest(0, 110, VisitorRequest.EnterNode)]
   protected virtual void EnterNodeCreateType(SqlCreateType node, TContext ctx)
   {
      EnterNodeDataDefinitionLanguage(node, ctx);
   }

   [DelegateRequest(0, 110, VisitorRequest.ExitNode)]
   protected virtual void ExitNodeCreateType(SqlCreateType node, TContext ctx)
   {
      ExitNodeDataDefinitionLanguage(node, ctx);
   }

   /// <summary>
   /// The type body forwards to the CreateTypeBaseBody Visit hook, under kind 111, one past
   /// CreateType's 110.
   /// </summary>
   [DelegateRequest(0, 111, VisitorRequest.Visit)]
   protected virtual void VisitCreateTypeBody(SqlCreateTypeBody node, TContext ctx)
   {
      VisitCreateTypeBaseBody(node, ctx);
   }
}
