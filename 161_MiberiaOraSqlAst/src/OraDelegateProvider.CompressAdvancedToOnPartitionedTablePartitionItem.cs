/*
 * Routes a batch of Oracle-specific syntax-tree node types to the visitor handlers of more general
 * node categories. Every method carries a DelegateRequest attribute that names one visitor request
 * (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode) and two integers. The methods that
 * share a second integer all belong to one node type. Most node types forward unchanged to the
 * Compound, Clause or PartitionedTable handlers. The two index-creation types are cast to a shared
 * SQL base type first, and the partition-item type forwards to the item handlers declared just
 * before it. Because every method is protected virtual, a derived provider can change one node
 * type by overriding its own method, or a whole category by overriding the shared handler.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        # region AbstractNonGen
        #region OraCompressAdvanced

        /// <summary>
        /// OraCompressAdvanced gets no handling of its own and passes straight to the generic
        /// compound handler. An override of VisitCompound therefore also applies to this node,
        /// unless this method is itself overridden.
        /// </summary>
        [DelegateRequest(1, 752, VisitorRequest.Visit)]
        protected virtual void VisitCompressAdvanced(OraCompressAdvanced node, TContext ctx)
            => VisitCompound(node, ctx);

        /// <summary>
        /// Runs before the node's children are visited and hands the node and the same context
        /// object to the compound hook unchanged.
        /// </summary>
        [DelegateRequest(1, 752, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompressAdvanced(OraCompressAdvanced node, TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// Mirrors the BeforeChildren forwarding above, so both sides of the child traversal reach
        /// handlers of the same category.
        /// </summary>
        [DelegateRequest(1, 752, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompressAdvanced(OraCompressAdvanced node, TContext ctx)
            => AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Entry hook, forwarded to EnterNodeCompound with the context passed through untouched.
        /// </summary>
        [DelegateRequest(1, 752, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompressAdvanced(OraCompressAdvanced node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit hook, paired with the EnterNode forwarding above; both go to the compound handlers.
        /// </summary>
        [DelegateRequest(1, 752, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompressAdvanced(OraCompressAdvanced node, TContext ctx)
            => ExitNodeCompound(node, ctx);
        #endregion

        #region OraConditionClause

        /// <summary>
        /// OraConditionClause uses the same compound forwarding as the region above, under its own
        /// second attribute value. All five of its requests share that value.
        /// </summary>
        [DelegateRequest(1, 753, VisitorRequest.Visit)]
        protected virtual void VisitConditionClause(OraConditionClause node, TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateRequest(1, 753, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConditionClause(OraConditionClause node, TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// Like every hook in this region, this one only forwards to the compound handler, so
        /// whatever the context collects is decided by that handler.
        /// </summary>
        [DelegateRequest(1, 753, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConditionClause(OraConditionClause node, TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 753, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConditionClause(OraConditionClause node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit hook for condition clauses. An override here affects only this node type and leaves
        /// other compound nodes alone.
        /// </summary>
        [DelegateRequest(1, 753, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConditionClause(OraConditionClause node, TContext ctx)
            => ExitNodeCompound(node, ctx);
        #endregion

        #region OraCreateIndexProperties

        /// <summary>
        /// The cast to SqlCreateIndexProperties is what sends this call to the shared SQL handler.
        /// Without it, overload resolution would bind the call to this same, more specific method.
        /// The method would then call itself until the stack overflowed.
        /// </summary>
        [DelegateRequest(1, 754, VisitorRequest.Visit)]
        protected virtual void VisitCreateIndexProperties(OraCreateIndexProperties node, TContext ctx)
            => VisitCreateIndexProperties((SqlCreateIndexProperties)node, ctx);

        /// <summary>
        /// This hook needs the same cast as the Visit hook. Without it, this call would also become
        /// self-recursive.
        /// </summary>
        [DelegateRequest(1, 754, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateIndexProperties(OraCreateIndexProperties node, TContext ctx)
            => BeforeChildrenCreateIndexProperties((SqlCreateIndexProperties)node, ctx);

        /// <summary>
        /// The cast again selects the SqlCreateIndexProperties overload, so Oracle index properties
        /// are handled like generic ones after the children are visited.
        /// </summary>
        [DelegateRequest(1, 754, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateIndexProperties(OraCreateIndexProperties node, TContext ctx)
            => AfterChildrenCreateIndexProperties((SqlCreateIndexProperties)node, ctx);

        /// <summary>
        /// Entry hook. The node is cast to SqlCreateIndexProperties, so
        /// EnterNodeCreateIndexProperties for that type receives it.
        /// </summary>
        [DelegateRequest(1, 754, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateIndexProperties(OraCreateIndexProperties node, TContext ctx)
            => EnterNodeCreateIndexProperties((SqlCreateIndexProperties)node, ctx);

        /// <summary>
        /// Exit hook with the same cast, completing the five forwarded requests for this node type.
        /// </summary>
        [DelegateRequest(1, 754, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateIndexProperties(OraCreateIndexProperties node, TContext ctx)
            => ExitNodeCreateIndexProperties((SqlCreateIndexProperties)node, ctx);
        #endregion

        #region OraCreateIndexStatement

        /// <summary>
        /// An OraCreateIndexStatement node is converted to SqlCreateIndex and handed to the
        /// VisitCreateIndex handler for that type. A derived provider that handles SqlCreateIndex
        /// therefore also sees this Oracle node, unless this method is overridden. The explicit
        /// cast fixes which overload is called.
        /// </summary>
        [DelegateRequest(1, 755, VisitorRequest.Visit)]
        protected virtual void VisitCreateIndexStatement(OraCreateIndexStatement node, TContext ctx)
            => VisitCreateIndex((SqlCreateIndex)node, ctx);

        /// <summary>
        /// Before-children hook, routed through the same SqlCreateIndex cast to
        /// BeforeChildrenCreateIndex.
        /// </summary>
        [DelegateRequest(1, 755, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateIndexStatement(OraCreateIndexStatement node, TContext ctx)
            => BeforeChildrenCreateIndex((SqlCreateIndex)node, ctx);

        /// <summary>
        /// After-children hook. Overriding it changes only the Oracle statement node; the
        /// SqlCreateIndex handler stays shared.
        /// </summary>
        [DelegateRequest(1, 755, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateIndexStatement(OraCreateIndexStatement node, TContext ctx)
            => AfterChildrenCreateIndex((SqlCreateIndex)node, ctx);

        /// <summary>
        /// Entry hook, converted to SqlCreateIndex before the call in the same way as the Visit
        /// hook.
        /// </summary>
        [DelegateRequest(1, 755, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateIndexStatement(OraCreateIndexStatement node, TContext ctx)
            => EnterNodeCreateIndex((SqlCreateIndex)node, ctx);

        /// <summary>
        /// Exit hook, completing the mapping of this node type onto the SqlCreateIndex handlers.
        /// </summary>
        [DelegateRequest(1, 755, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateIndexStatement(OraCreateIndexStatement node, TContext ctx)
            => ExitNodeCreateIndex((SqlCreateIndex)node, ctx);
        #endregion

        #region OraDeferredImmediateInvalidation

        /// <summary>
        /// OraDeferredImmediateInvalidation is treated as a plain compound node and has no
        /// node-specific work in any of its five hooks.
        /// </summary>
        [DelegateRequest(1, 756, VisitorRequest.Visit)]
        protected virtual void VisitDeferredImmediateInvalidation(OraDeferredImmediateInvalidation node, TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateRequest(1, 756, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeferredImmediateInvalidation(OraDeferredImmediateInvalidation node, TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// After-children hook, forwarded to AfterChildrenCompound like the before-children one
        /// above it.
        /// </summary>
        [DelegateRequest(1, 756, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeferredImmediateInvalidation(OraDeferredImmediateInvalidation node, TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 756, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeferredImmediateInvalidation(OraDeferredImmediateInvalidation node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit hook, forwarded to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(1, 756, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeferredImmediateInvalidation(OraDeferredImmediateInvalidation node, TContext ctx)
            => ExitNodeCompound(node, ctx);
        #endregion

        #region OraDeleteOrEnableOrDisablePolicy

        /// <summary>
        /// OraDeleteOrEnableOrDisablePolicy is also routed to the compound handlers. This is the
        /// place to override if only this node type needs custom behaviour.
        /// </summary>
        [DelegateRequest(1, 757, VisitorRequest.Visit)]
        protected virtual void VisitDeleteOrEnableOrDisablePolicy(OraDeleteOrEnableOrDisablePolicy node, TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateRequest(1, 757, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeleteOrEnableOrDisablePolicy(OraDeleteOrEnableOrDisablePolicy node, TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// After-children hook; the node reaches AfterChildrenCompound with no conversion.
        /// </summary>
        [DelegateRequest(1, 757, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeleteOrEnableOrDisablePolicy(OraDeleteOrEnableOrDisablePolicy node, TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 757, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeleteOrEnableOrDisablePolicy(OraDeleteOrEnableOrDisablePolicy node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit hook, forwarded to the compound exit handler.
        /// </summary>
        [DelegateRequest(1, 757, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeleteOrEnableOrDisablePolicy(OraDeleteOrEnableOrDisablePolicy node, TContext ctx)
            => ExitNodeCompound(node, ctx);
        #endregion

        #region OraIndexCompression

        /// <summary>
        /// Unlike the neighbouring compound nodes, OraIndexCompression forwards to the Clause
        /// handlers. An override of VisitClause affects it, while an override of VisitCompound does
        /// not.
        /// </summary>
        [DelegateRequest(1, 758, VisitorRequest.Visit)]
        protected virtual void VisitIndexCompression(OraIndexCompression node, TContext ctx)
            => VisitClause(node, ctx);

        /// <summary>
        /// Before-children hook, also on the clause path, so the whole node type stays in one
        /// handler category.
        /// </summary>
        [DelegateRequest(1, 758, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndexCompression(OraIndexCompression node, TContext ctx)
            => BeforeChildrenClause(node, ctx);

        [DelegateRequest(1, 758, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndexCompression(OraIndexCompression node, TContext ctx)
            => AfterChildrenClause(node, ctx);

        /// <summary>
        /// Entry hook, forwarded to EnterNodeClause.
        /// </summary>
        [DelegateRequest(1, 758, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndexCompression(OraIndexCompression node, TContext ctx)
            => EnterNodeClause(node, ctx);

        /// <summary>
        /// Exit hook, forwarded to ExitNodeClause.
        /// </summary>
        [DelegateRequest(1, 758, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndexCompression(OraIndexCompression node, TContext ctx)
            => ExitNodeClause(node, ctx);
        #endregion

        #region OraIndexSubpartitionClause

        /// <summary>
        /// OraIndexSubpartitionClause is sent to the PartitionedTable handlers, the same target as
        /// OraOnCompPartitionedTable and OraOnHashPartitionedTable below. Changing
        /// VisitPartitionedTable changes all three.
        /// </summary>
        [DelegateRequest(1, 759, VisitorRequest.Visit)]
        protected virtual void VisitIndexSubpartitionClause(OraIndexSubpartitionClause node, TContext ctx)
            => VisitPartitionedTable(node, ctx);

        /// <summary>
        /// Before-children hook on the partitioned-table path.
        /// </summary>
        [DelegateRequest(1, 759, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndexSubpartitionClause(OraIndexSubpartitionClause node, TContext ctx)
            => BeforeChildrenPartitionedTable(node, ctx);

        [DelegateRequest(1, 759, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndexSubpartitionClause(OraIndexSubpartitionClause node, TContext ctx)
            => AfterChildrenPartitionedTable(node, ctx);

        /// <summary>
        /// Entry hook, forwarded to EnterNodePartitionedTable.
        /// </summary>
        [DelegateRequest(1, 759, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndexSubpartitionClause(OraIndexSubpartitionClause node, TContext ctx)
            => EnterNodePartitionedTable(node, ctx);

        /// <summary>
        /// Exit hook, forwarded to ExitNodePartitionedTable.
        /// </summary>
        [DelegateRequest(1, 759, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndexSubpartitionClause(OraIndexSubpartitionClause node, TContext ctx)
            => ExitNodePartitionedTable(node, ctx);
        #endregion

        #region OraLocalDomainIndexClause

        /// <summary>
        /// OraLocalDomainIndexClause uses plain compound forwarding; none of its hooks adds logic
        /// of its own.
        /// </summary>
        [DelegateRequest(1, 760, VisitorRequest.Visit)]
        protected virtual void VisitLocalDomainIndexClause(OraLocalDomainIndexClause node, TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateRequest(1, 760, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLocalDomainIndexClause(OraLocalDomainIndexClause node, TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// After-children hook, forwarded to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(1, 760, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLocalDomainIndexClause(OraLocalDomainIndexClause node, TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 760, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLocalDomainIndexClause(OraLocalDomainIndexClause node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit hook, forwarded to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(1, 760, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLocalDomainIndexClause(OraLocalDomainIndexClause node, TContext ctx)
            => ExitNodeCompound(node, ctx);
        #endregion

        #region OraLocalPartitionedIndex

        /// <summary>
        /// OraLocalPartitionedIndex goes to the Clause handlers, like OraIndexCompression, rather
        /// than to the compound ones used by most nodes in this file.
        /// </summary>
        [DelegateRequest(1, 761, VisitorRequest.Visit)]
        protected virtual void VisitLocalPartitionedIndex(OraLocalPartitionedIndex node, TContext ctx)
            => VisitClause(node, ctx);

        [DelegateRequest(1, 761, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLocalPartitionedIndex(OraLocalPartitionedIndex node, TContext ctx)
            => BeforeChildrenClause(node, ctx);

        /// <summary>
        /// After-children hook on the clause path.
        /// </summary>
        [DelegateRequest(1, 761, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLocalPartitionedIndex(OraLocalPartitionedIndex node, TContext ctx)
            => AfterChildrenClause(node, ctx);

        [DelegateRequest(1, 761, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLocalPartitionedIndex(OraLocalPartitionedIndex node, TContext ctx)
            => EnterNodeClause(node, ctx);

        /// <summary>
        /// Exit hook, forwarded to ExitNodeClause.
        /// </summary>
        [DelegateRequest(1, 761, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLocalPartitionedIndex(OraLocalPartitionedIndex node, TContext ctx)
            => ExitNodeClause(node, ctx);
        #endregion

        #region OraLocalXMLIndexClause

        /// <summary>
        /// OraLocalXMLIndexClause is forwarded to the compound handlers across all five visitor
        /// requests.
        /// </summary>
        [DelegateRequest(1, 762, VisitorRequest.Visit)]
        protected virtual void VisitLocalXMLIndexClause(OraLocalXMLIndexClause node, TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateRequest(1, 762, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLocalXMLIndexClause(OraLocalXMLIndexClause node, TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// After-children hook, forwarded to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(1, 762, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLocalXMLIndexClause(OraLocalXMLIndexClause node, TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 762, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLocalXMLIndexClause(OraLocalXMLIndexClause node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit hook, forwarded to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(1, 762, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLocalXMLIndexClause(OraLocalXMLIndexClause node, TContext ctx)
            => ExitNodeCompound(node, ctx);
        #endregion

        #region OraNameOrAliasWithIndexExpr

        /// <summary>
        /// OraNameOrAliasWithIndexExpr is handled as a compound node.
        /// </summary>
        [DelegateRequest(1, 763, VisitorRequest.Visit)]
        protected virtual void VisitNameOrAliasWithIndexExpr(OraNameOrAliasWithIndexExpr node, TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateRequest(1, 763, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNameOrAliasWithIndexExpr(OraNameOrAliasWithIndexExpr node, TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// After-children hook. A node-specific override here affects only this type, not the other
        /// compound nodes.
        /// </summary>
        [DelegateRequest(1, 763, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNameOrAliasWithIndexExpr(OraNameOrAliasWithIndexExpr node, TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 763, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNameOrAliasWithIndexExpr(OraNameOrAliasWithIndexExpr node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit hook, forwarded to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(1, 763, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNameOrAliasWithIndexExpr(OraNameOrAliasWithIndexExpr node, TContext ctx)
            => ExitNodeCompound(node, ctx);
        #endregion

        #region OraNameWithAlias

        /// <summary>
        /// OraNameWithAlias uses the same compound routing as the name-or-alias node above, under
        /// its own second attribute value.
        /// </summary>
        [DelegateRequest(1, 764, VisitorRequest.Visit)]
        protected virtual void VisitNameWithAlias(OraNameWithAlias node, TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateRequest(1, 764, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNameWithAlias(OraNameWithAlias node, TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// After-children hook, forwarded to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(1, 764, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNameWithAlias(OraNameWithAlias node, TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 764, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNameWithAlias(OraNameWithAlias node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit hook, forwarded to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(1, 764, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNameWithAlias(OraNameWithAlias node, TContext ctx)
            => ExitNodeCompound(node, ctx);
        #endregion

        #region OraOnCompPartitionedTable

        /// <summary>
        /// OraOnCompPartitionedTable shares the PartitionedTable handlers with the subpartition
        /// clause above and the hash variant below.
        /// </summary>
        [DelegateRequest(1, 765, VisitorRequest.Visit)]
        protected virtual void VisitOnCompPartitionedTable(OraOnCompPartitionedTable node, TContext ctx)
            => VisitPartitionedTable(node, ctx);

        [DelegateRequest(1, 765, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnCompPartitionedTable(OraOnCompPartitionedTable node, TContext ctx)
            => BeforeChildrenPartitionedTable(node, ctx);

        /// <summary>
        /// After-children hook, forwarded to AfterChildrenPartitionedTable.
        /// </summary>
        [DelegateRequest(1, 765, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnCompPartitionedTable(OraOnCompPartitionedTable node, TContext ctx)
            => AfterChildrenPartitionedTable(node, ctx);

        [DelegateRequest(1, 765, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnCompPartitionedTable(OraOnCompPartitionedTable node, TContext ctx)
            => EnterNodePartitionedTable(node, ctx);

        /// <summary>
        /// Exit hook, forwarded to ExitNodePartitionedTable.
        /// </summary>
        [DelegateRequest(1, 765, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnCompPartitionedTable(OraOnCompPartitionedTable node, TContext ctx)
            => ExitNodePartitionedTable(node, ctx);
        #endregion

        #region OraOnHashPartitionedTable

        /// <summary>
        /// OraOnHashPartitionedTable uses the same partitioned-table forwarding. Overriding only
        /// this method separates hash handling from the other partitioned forms.
        /// </summary>
        [DelegateRequest(1, 766, VisitorRequest.Visit)]
        protected virtual void VisitOnHashPartitionedTable(OraOnHashPartitionedTable node, TContext ctx)
            => VisitPartitionedTable(node, ctx);

        [DelegateRequest(1, 766, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnHashPartitionedTable(OraOnHashPartitionedTable node, TContext ctx)
            => BeforeChildrenPartitionedTable(node, ctx);

        /// <summary>
        /// After-children hook on the partitioned-table path.
        /// </summary>
        [DelegateRequest(1, 766, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnHashPartitionedTable(OraOnHashPartitionedTable node, TContext ctx)
            => AfterChildrenPartitionedTable(node, ctx);

        [DelegateRequest(1, 766, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnHashPartitionedTable(OraOnHashPartitionedTable node, TContext ctx)
            => EnterNodePartitionedTable(node, ctx);

        /// <summary>
        /// Exit hook, forwarded to ExitNodePartitionedTable.
        /// </summary>
        [DelegateRequest(1, 766, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnHashPartitionedTable(OraOnHashPartitionedTable node, TContext ctx)
            => ExitNodePartitionedTable(node, ctx);
        #endregion

        #region OraOnPartitionedTableItem

        /// <summary>
        /// These item handlers are also the targets of the partition-item region at the end of the
        /// file. An override here changes both node types, unless the partition-item methods are
        /// overridden separately.
        /// </summary>
        [DelegateRequest(1, 767, VisitorRequest.Visit)]
        protected virtual void VisitOnPartitionedTableItem(OraOnPartitionedTableItem node, TContext ctx)
            => VisitCompound(node, ctx);

        /// <summary>
        /// The before-children hook is also reached from
        /// BeforeChildrenOnPartitionedTablePartitionItem, so changes here affect that node as well.
        /// </summary>
        [DelegateRequest(1, 767, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnPartitionedTableItem(OraOnPartitionedTableItem node, TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 767, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnPartitionedTableItem(OraOnPartitionedTableItem node, TContext ctx)
            => AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Entry hook, forwarded to EnterNodeCompound.
        /// </summary>
        [DelegateRequest(1, 767, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnPartitionedTableItem(OraOnPartitionedTableItem node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit hook, forwarded to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(1, 767, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnPartitionedTableItem(OraOnPartitionedTableItem node, TContext ctx)
            => ExitNodeCompound(node, ctx);
        #endregion

        #region OraOnPartitionedTableItemDescription

        /// <summary>
        /// OraOnPartitionedTableItemDescription uses plain compound forwarding and does not pass
        /// through the item handlers above.
        /// </summary>
        [DelegateRequest(1, 768, VisitorRequest.Visit)]
        protected virtual void VisitOnPartitionedTableItemDescription(OraOnPartitionedTableItemDescription node, TContext ctx)
            => VisitCompound(node, ctx);

        [DelegateRequest(1, 768, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnPartitionedTableItemDescription(OraOnPartitionedTableItemDescription node, TContext ctx)
            => BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// After-children hook, forwarded to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(1, 768, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnPartitionedTableItemDescription(OraOnPartitionedTableItemDescription node, TContext ctx)
            => AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 768, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnPartitionedTableItemDescription(OraOnPartitionedTableItemDescription node, TContext ctx)
            => EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit hook, forwarded to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(1, 768, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnPartitionedTableItemDescription(OraOnPartitionedTableItemDescription node, TContext ctx)
            => ExitNodeCompound(node, ctx);
        #endregion

        #region OraOnPartitionedTablePartitionItem

        /// <summary>
        /// This calls the virtual item handler rather than VisitCompound directly, so the node
        /// passes through two levels. With no overrides, visiting it runs this method, then
        /// VisitOnPartitionedTableItem, then VisitCompound. The node is accepted where an
        /// OraOnPartitionedTableItem is expected, so no cast is written.
        /// </summary>
        [DelegateRequest(1, 769, VisitorRequest.Visit)]
        protected virtual void VisitOnPartitionedTablePartitionItem(OraOnPartitionedTablePartitionItem node, TContext ctx)
            => VisitOnPartitionedTableItem(node, ctx);

        /// <summary>
        /// Before-children hook, chained the same two-level way through
        /// BeforeChildrenOnPartitionedTableItem to BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(1, 769, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnPartitionedTablePartitionItem(OraOnPartitionedTablePartitionItem node, TContext ctx)
            => BeforeChildrenOnPartitionedTableItem(node, ctx);
        #endregion

        #endregion
    }
}
