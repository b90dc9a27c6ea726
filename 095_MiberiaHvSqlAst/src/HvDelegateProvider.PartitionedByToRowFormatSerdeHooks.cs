/*
 * Supplies per-node-type visitor hooks for the clause node types, from HvLocation through
 * HvRowFormatSerde. Each method carries a DelegateRequest attribute with two numbers and one of
 * five events: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Each body passes its
 * node and context unchanged to the hook for the same event one level more general. Nodes without
 * a shared category go to the compound hooks, storage options go to the StoredOption hooks,
 * delimited options go to the RowFormatDelimitedOption hooks, and row-format choices go to the
 * RowFormatOption hooks. These methods hold no state of their own, so a subclass can override
 * either one narrow hook or a shared hook that covers a whole group.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
    public abstract partial class HvDelegateProvider<TContext> : SqlDelegateProvider<TContext> 
    {
        /// <summary>
        /// The first attribute argument is 1 on every hook here. The second is the same for all
        /// hooks of one node type and rises by one per type, from 16 for HvLocation up to 33 for
        /// HvRowFormatSerde. A new hook should follow the same pairing of number, event and method
        /// role.
        /// </summary>
        [DelegateRequest(1, 16, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLocation(HvLocation node, TContext ctx)
        {
            // The base. prefix binds directly to the inherited EnterNodeCompound with no virtual
            // dispatch. An override of EnterNodeCompound in this class or a subclass is therefore
            // not reached from here. To change entry for HvLocation alone, override
            // EnterNodeLocation.
            base.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(1, 16, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLocation(HvLocation node, TContext ctx)
        {
            // Exit mirrors entry: if a subclass overrides only EnterNodeLocation to add work, this
            // hook still runs the inherited compound exit unchanged. Override both when the two
            // must stay symmetric.
            base.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// HvPartitionedBy is treated as a plain compound node in all five events. With no
        /// override, each event reaches the base-class compound hook of the same name and adds
        /// nothing of its own.
        /// </summary>
        [DelegateRequest(1, 17, VisitorRequest.Visit)]
        protected virtual void VisitPartitionedBy(HvPartitionedBy node, TContext ctx)
        {
            base.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(1, 17, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionedBy(HvPartitionedBy node, TContext ctx)
        {
            // BeforeChildren maps one-to-one onto the compound BeforeChildren hook. An override
            // here sees the same node and ctx instances that the other four PartitionedBy hooks
            // receive, so ctx can carry values between them.
            base.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 17, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionedBy(HvPartitionedBy node, TContext ctx)
        {
            base.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 17, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionedBy(HvPartitionedBy node, TContext ctx)
        {
            base.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(1, 17, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionedBy(HvPartitionedBy node, TContext ctx)
        {
            base.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// HvSkewedBy is tagged 18 and, like HvPartitionedBy, goes straight to the base compound
        /// hooks. A single override of those compound hooks sees both node types and must test the
        /// node's runtime type to treat them differently.
        /// </summary>
        [DelegateRequest(1, 18, VisitorRequest.Visit)]
        protected virtual void VisitSkewedBy(HvSkewedBy node, TContext ctx)
        {
            base.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(1, 18, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSkewedBy(HvSkewedBy node, TContext ctx)
        {
            base.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 18, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSkewedBy(HvSkewedBy node, TContext ctx)
        {
            base.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 18, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSkewedBy(HvSkewedBy node, TContext ctx)
        {
            base.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(1, 18, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSkewedBy(HvSkewedBy node, TContext ctx)
        {
            base.ExitNodeCompound(node, ctx);
        }
        
        [DelegateRequest(1, 19, VisitorRequest.Visit)]
        protected virtual void VisitSortedBy(HvSortedBy node, TContext ctx)
        {
            // Unlike the hooks above, the SortedBy hooks call VisitCompound and its siblings
            // without base. The call is resolved through normal member lookup, so if the method is
            // virtual and a derived provider overrides it, that override runs here. Adding or
            // removing base. changes which implementation a subclass gets.
            VisitCompound(node, ctx);
        }
        
        [DelegateRequest(1, 19, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSortedBy(HvSortedBy node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 19, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSortedBy(HvSortedBy node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 19, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSortedBy(HvSortedBy node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(1, 19, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSortedBy(HvSortedBy node, TContext ctx)
        {
            // Because this call is unqualified, a subclass that overrides ExitNodeCompound affects
            // HvSortedBy. The same override does not affect HvPartitionedBy or HvSkewedBy, which
            // use base.
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// HvStored, tagged 20, is a compound node in every event through base. Its storage
        /// variants below take the StoredOption route instead.
        /// </summary>
        [DelegateRequest(1, 20, VisitorRequest.Visit)]
        protected virtual void VisitStored(HvStored node, TContext ctx)
        {
            base.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(1, 20, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStored(HvStored node, TContext ctx)
        {
            base.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 20, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStored(HvStored node, TContext ctx)
        {
            base.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 20, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStored(HvStored node, TContext ctx)
        {
            base.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(1, 20, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStored(HvStored node, TContext ctx)
        {
            base.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// HvStoredAsFileType (21) and HvStoredByBody (22) both forward to the StoredOption hooks,
        /// so overriding VisitStoredOption changes both. Trace: visiting an HvStoredByBody with no
        /// overrides calls VisitStoredByBody, which passes the same node to VisitStoredOption.
        /// </summary>
        [DelegateRequest(1, 21, VisitorRequest.Visit)]
        protected virtual void VisitStoredAsFileType(HvStoredAsFileType node, TContext ctx)
        {
            // No cast is written: the node goes to a hook typed for its broader category. This
            // compiles only because HvStoredAsFileType converts implicitly to that hook's
            // parameter type.
            VisitStoredOption(node, ctx);
        }
        
        [DelegateRequest(1, 21, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStoredAsFileType(HvStoredAsFileType node, TContext ctx)
        {
            BeforeChildrenStoredOption(node, ctx);
        }
        
        [DelegateRequest(1, 21, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStoredAsFileType(HvStoredAsFileType node, TContext ctx)
        {
            AfterChildrenStoredOption(node, ctx);
        }
        
        [DelegateRequest(1, 21, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStoredAsFileType(HvStoredAsFileType node, TContext ctx)
        {
            EnterNodeStoredOption(node, ctx);
        }
        
        [DelegateRequest(1, 21, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStoredAsFileType(HvStoredAsFileType node, TContext ctx)
        {
            ExitNodeStoredOption(node, ctx);
        }
        
        /// <summary>
        /// A subclass that overrides VisitStoredByBody without calling this body cuts
        /// HvStoredByBody off from VisitStoredOption. HvStoredAsFileType is unaffected and still
        /// reaches VisitStoredOption.
        /// </summary>
        [DelegateRequest(1, 22, VisitorRequest.Visit)]
        protected virtual void VisitStoredByBody(HvStoredByBody node, TContext ctx)
        {
            VisitStoredOption(node, ctx);
        }
        
        [DelegateRequest(1, 22, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStoredByBody(HvStoredByBody node, TContext ctx)
        {
            BeforeChildrenStoredOption(node, ctx);
        }
        
        [DelegateRequest(1, 22, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStoredByBody(HvStoredByBody node, TContext ctx)
        {
            AfterChildrenStoredOption(node, ctx);
        }
        
        [DelegateRequest(1, 22, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStoredByBody(HvStoredByBody node, TContext ctx)
        {
            EnterNodeStoredOption(node, ctx);
        }
        
        [DelegateRequest(1, 22, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStoredByBody(HvStoredByBody node, TContext ctx)
        {
            ExitNodeStoredOption(node, ctx);
        }
        
        /// <summary>
        /// HvTableComment, tagged 23, is a plain compound node. All five of its hooks use base., so
        /// overrides of the compound hooks in this class are bypassed for it.
        /// </summary>
        [DelegateRequest(1, 23, VisitorRequest.Visit)]
        protected virtual void VisitTableComment(HvTableComment node, TContext ctx)
        {
            base.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(1, 23, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableComment(HvTableComment node, TContext ctx)
        {
            base.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 23, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableComment(HvTableComment node, TContext ctx)
        {
            base.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 23, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableComment(HvTableComment node, TContext ctx)
        {
            base.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(1, 23, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableComment(HvTableComment node, TContext ctx)
        {
            base.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Five node types, tags 24 to 28, share the RowFormatDelimitedOption hooks:
        /// HvDelimitedCollection, HvDelimitedFields, HvDelimitedLines, HvDelimitedMapKeys and
        /// HvDelimitedNull. Overriding EnterNodeRowFormatDelimitedOption reaches all five.
        /// Overriding EnterNodeDelimitedNull without forwarding takes only HvDelimitedNull out of
        /// that shared path.
        /// </summary>
        [DelegateRequest(1, 24, VisitorRequest.Visit)]
        protected virtual void VisitDelimitedCollection(HvDelimitedCollection node, TContext ctx)
        {
            VisitRowFormatDelimitedOption(node, ctx);
        }
        
        [DelegateRequest(1, 24, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDelimitedCollection(HvDelimitedCollection node, TContext ctx)
        {
            BeforeChildrenRowFormatDelimitedOption(node, ctx);
        }
        
        [DelegateRequest(1, 24, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDelimitedCollection(HvDelimitedCollection node, TContext ctx)
        {
            AfterChildrenRowFormatDelimitedOption(node, ctx);
        }
        
        [DelegateRequest(1, 24, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDelimitedCollection(HvDelimitedCollection node, TContext ctx)
        {
            EnterNodeRowFormatDelimitedOption(node, ctx);
        }
        
        [DelegateRequest(1, 24, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDelimitedCollection(HvDelimitedCollection node, TContext ctx)
        {
            ExitNodeRowFormatDelimitedOption(node, ctx);
        }
        
        /// <summary>
        /// HvDelimitedFields follows the same route as HvDelimitedCollection. Code in the shared
        /// RowFormatDelimitedOption hooks that needs to know which delimiter kind it has must
        /// inspect the node itself.
        /// </summary>
        [DelegateRequest(1, 25, VisitorRequest.Visit)]
        protected virtual void VisitDelimitedFields(HvDelimitedFields node, TContext ctx)
        {
            VisitRowFormatDelimitedOption(node, ctx);
        }
        
        [DelegateRequest(1, 25, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDelimitedFields(HvDelimitedFields node, TContext ctx)
        {
            BeforeChildrenRowFormatDelimitedOption(node, ctx);
        }
        
        [DelegateRequest(1, 25, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDelimitedFields(HvDelimitedFields node, TContext ctx)
        {
            AfterChildrenRowFormatDelimitedOption(node, ctx);
        }
        
        [DelegateRequest(1, 25, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDelimitedFields(HvDelimitedFields node, TContext ctx)
        {
            EnterNodeRowFormatDelimitedOption(node, ctx);
        }
        
        [DelegateRequest(1, 25, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDelimitedFields(HvDelimitedFields node, TContext ctx)
        {
            ExitNodeRowFormatDelimitedOption(node, ctx);
        }
        
        /// <summary>
        /// For HvDelimitedLines, each of the five events maps to the RowFormatDelimitedOption event
        /// of the same name. Visit here pairs with VisitRowFormatDelimitedOption, not with any
        /// compound hook directly.
        /// </summary>
        [DelegateRequest(1, 26, VisitorRequest.Visit)]
        protected virtual void VisitDelimitedLines(HvDelimitedLines node, TContext ctx)
        {
            VisitRowFormatDelimitedOption(node, ctx);
        }
        
        [DelegateRequest(1, 26, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDelimitedLines(HvDelimitedLines node, TContext ctx)
        {
            BeforeChildrenRowFormatDelimitedOption(node, ctx);
        }
        
        [DelegateRequest(1, 26, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDelimitedLines(HvDelimitedLines node, TContext ctx)
        {
            AfterChildrenRowFormatDelimitedOption(node, ctx);
        }
        
        [DelegateRequest(1, 26, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDelimitedLines(HvDelimitedLines node, TContext ctx)
        {
            EnterNodeRowFormatDelimitedOption(node, ctx);
        }
        
        [DelegateRequest(1, 26, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDelimitedLines(HvDelimitedLines node, TContext ctx)
        {
            ExitNodeRowFormatDelimitedOption(node, ctx);
        }
        
        /// <summary>
        /// HvDelimitedMapKeys is tagged 27, one above HvDelimitedLines, and is routed exactly like
        /// the other delimited options.
        /// </summary>
        [DelegateRequest(1, 27, VisitorRequest.Visit)]
        protected virtual void VisitDelimitedMapKeys(HvDelimitedMapKeys node, TContext ctx)
        {
            VisitRowFormatDelimitedOption(node, ctx);
        }
        
        [DelegateRequest(1, 27, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDelimitedMapKeys(HvDelimitedMapKeys node, TContext ctx)
        {
            BeforeChildrenRowFormatDelimitedOption(node, ctx);
        }
        
        [DelegateRequest(1, 27, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDelimitedMapKeys(HvDelimitedMapKeys node, TContext ctx)
        {
            AfterChildrenRowFormatDelimitedOption(node, ctx);
        }
        
        [DelegateRequest(1, 27, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDelimitedMapKeys(HvDelimitedMapKeys node, TContext ctx)
        {
            EnterNodeRowFormatDelimitedOption(node, ctx);
        }
        
        [DelegateRequest(1, 27, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDelimitedMapKeys(HvDelimitedMapKeys node, TContext ctx)
        {
            ExitNodeRowFormatDelimitedOption(node, ctx);
        }
        
        /// <summary>
        /// HvDelimitedNull, tagged 28, is the last of the five node types sharing the
        /// RowFormatDelimitedOption hooks.
        /// </summary>
        [DelegateRequest(1, 28, VisitorRequest.Visit)]
        protected virtual void VisitDelimitedNull(HvDelimitedNull node, TContext ctx)
        {
            VisitRowFormatDelimitedOption(node, ctx);
        }
        
        [DelegateRequest(1, 28, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDelimitedNull(HvDelimitedNull node, TContext ctx)
        {
            BeforeChildrenRowFormatDelimitedOption(node, ctx);
        }
        
        [DelegateRequest(1, 28, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDelimitedNull(HvDelimitedNull node, TContext ctx)
        {
            AfterChildrenRowFormatDelimitedOption(node, ctx);
        }
        
        [DelegateRequest(1, 28, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDelimitedNull(HvDelimitedNull node, TContext ctx)
        {
            EnterNodeRowFormatDelimitedOption(node, ctx);
        }
        
        [DelegateRequest(1, 28, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDelimitedNull(HvDelimitedNull node, TContext ctx)
        {
            ExitNodeRowFormatDelimitedOption(node, ctx);
        }
        
        /// <summary>
        /// Despite its name, HvDelimitedOptionBody does not go to the RowFormatDelimitedOption
        /// hooks. It is a compound node, and an override of the shared delimited-option hooks will
        /// not see it.
        /// </summary>
        [DelegateRequest(1, 29, VisitorRequest.Visit)]
        protected virtual void VisitDelimitedOptionBody(HvDelimitedOptionBody node, TContext ctx)
        {
            // This call is unqualified, like the SortedBy hooks, so an overridden VisitCompound in
            // a derived provider is reached for HvDelimitedOptionBody.
            VisitCompound(node, ctx);
        }
        
        [DelegateRequest(1, 29, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDelimitedOptionBody(HvDelimitedOptionBody node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 29, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDelimitedOptionBody(HvDelimitedOptionBody node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 29, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDelimitedOptionBody(HvDelimitedOptionBody node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(1, 29, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDelimitedOptionBody(HvDelimitedOptionBody node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// HvEscaped, tagged 30, is also a compound node reached through unqualified calls. It is
        /// not grouped with the delimited options.
        /// </summary>
        [DelegateRequest(1, 30, VisitorRequest.Visit)]
        protected virtual void VisitEscaped(HvEscaped node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        
        [DelegateRequest(1, 30, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEscaped(HvEscaped node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 30, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEscaped(HvEscaped node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 30, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEscaped(HvEscaped node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(1, 30, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEscaped(HvEscaped node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// HvRowFormat itself is a compound node through base. The concrete row-format choices,
        /// HvRowFormatDelimited and HvRowFormatSerde, instead forward to the RowFormatOption hooks.
        /// </summary>
        [DelegateRequest(1, 31, VisitorRequest.Visit)]
        protected virtual void VisitRowFormat(HvRowFormat node, TContext ctx)
        {
            base.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(1, 31, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowFormat(HvRowFormat node, TContext ctx)
        {
            base.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 31, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowFormat(HvRowFormat node, TContext ctx)
        {
            base.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 31, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowFormat(HvRowFormat node, TContext ctx)
        {
            base.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(1, 31, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowFormat(HvRowFormat node, TContext ctx)
        {
            base.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// HvRowFormatDelimited (32) goes to the RowFormatOption hooks, not to the
        /// RowFormatDelimitedOption hooks used by its delimiter children. Overriding one of those
        /// families leaves the other untouched.
        /// </summary>
        [DelegateRequest(1, 32, VisitorRequest.Visit)]
        protected virtual void VisitRowFormatDelimited(HvRowFormatDelimited node, TContext ctx)
        {
            VisitRowFormatOption(node, ctx);
        }
        
        [DelegateRequest(1, 32, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowFormatDelimited(HvRowFormatDelimited node, TContext ctx)
        {
            BeforeChildrenRowFormatOption(node, ctx);
        }
        
        [DelegateRequest(1, 32, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowFormatDelimited(HvRowFormatDelimited node, TContext ctx)
        {
            AfterChildrenRowFormatOption(node, ctx);
        }
        
        [DelegateRequest(1, 32, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowFormatDelimited(HvRowFormatDelimited node, TContext ctx)
        {
            EnterNodeRowFormatOption(node, ctx);
        }
        
        [DelegateRequest(1, 32, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowFormatDelimited(HvRowFormatDelimited node, TContext ctx)
        {
            ExitNodeRowFormatOption(node, ctx);
        }
        
        /// <summary>
        /// HvRowFormatSerde is tagged 33 and shares VisitRowFormatOption with HvRowFormatDelimited.
        /// A Visit override on the shared hook therefore sees both row-format choices, and only the
        /// node's type tells them apart.
        /// </summary>
        [DelegateRequest(1, 33, VisitorRequest.Visit)]
        protected virtual void VisitRowFormatSerde(HvRowFormatSerde node, TContext ctx)
        {
            VisitRowFormatOption(node, ctx);
        }
    }
}
