/*
 * Routes visitor callbacks for a batch of DB2 SQL syntax-tree node types to the handlers of
 * broader node categories, so a derived provider can override either one node type or a whole
 * category. Every method here is a protected virtual hook tagged with DelegateRequestAttribute.
 * Its first argument is 1 throughout, its second is shared by all hooks for one node type, and its
 * VisitorRequest value names the callback kind. Each hook passes its node and context unchanged to
 * the same-kind hook of its category: Atom, Keyword, Compound, CreateIndexOption or
 * UsingStogroupElement. No state is kept here.
 */
namespace Miberia.DB2.Sql.Ast
{
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Zenletia.Common.Visitor;

    public abstract partial class Db2DelegateProvider<TContext>
    {
        /// <summary>
        /// Db2TypeStringConstant falls back to the Atom hooks, not to Keyword or Compound like the
        /// rest of this file. An override of BeforeChildrenAtom therefore also covers this node
        /// unless this method is overridden as well. All hooks for this node type carry 510.
        /// </summary>
        [DelegateRequestAttribute(1, 510, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeStringConstant(Db2TypeStringConstant node, TContext ctx) => BeforeChildrenAtom(node, ctx);

        /// <summary>
        /// Paired with the BeforeChildren hook above, since both forward to their Atom
        /// counterparts. A subclass that overrides only one of the pair keeps the Atom behaviour
        /// for the other and must keep the two consistent itself.
        /// </summary>
        [DelegateRequestAttribute(1, 510, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeStringConstant(Db2TypeStringConstant node, TContext ctx) => AfterChildrenAtom(node, ctx);

        /// <summary>
        /// EnterNode and ExitNode follow the same rule as the children hooks: the node reaches
        /// EnterNodeAtom as is, and ctx is passed on unchanged, so the Atom hook sees exactly the
        /// context the caller supplied.
        /// </summary>
        [DelegateRequestAttribute(1, 510, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeStringConstant(Db2TypeStringConstant node, TContext ctx) => EnterNodeAtom(node, ctx);

        /// <summary>
        /// Overriding this hook without calling base skips ExitNodeAtom for Db2TypeStringConstant
        /// nodes only; the Atom hook itself is untouched.
        /// </summary>
        [DelegateRequestAttribute(1, 510, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeStringConstant(Db2TypeStringConstant node, TContext ctx) => ExitNodeAtom(node, ctx);

        /// <summary>
        /// From here through 514, four keyword node types forward each callback kind to the
        /// matching Keyword hook, so one override of VisitKeyword changes all four at once. To
        /// change only this node type, override VisitUriLocationKeyword itself, and call base to
        /// keep the Keyword behaviour.
        /// </summary>
        [DelegateRequestAttribute(1, 511, VisitorRequest.Visit)]
        protected virtual void VisitUriLocationKeyword(Db2UriLocationKeyword node, TContext ctx) => VisitKeyword(node, ctx);

        /// <summary>
        /// This call compiles only because Db2UriLocationKeyword converts to the parameter type of
        /// BeforeChildrenKeyword. Moving the node class under another base breaks these forwards at
        /// build time rather than at run time.
        /// </summary>
        [DelegateRequestAttribute(1, 511, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUriLocationKeyword(Db2UriLocationKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

        [DelegateRequestAttribute(1, 511, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUriLocationKeyword(Db2UriLocationKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

        [DelegateRequestAttribute(1, 511, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUriLocationKeyword(Db2UriLocationKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

        [DelegateRequestAttribute(1, 511, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUriLocationKeyword(Db2UriLocationKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

        /// <summary>
        /// Hooks for Db2UserGroupRoleKeyword carry 512. Trace: VisitUserGroupRoleKeyword(node, ctx)
        /// calls VisitKeyword(node, ctx), so a subclass that overrides only VisitKeyword runs its
        /// code for this node as well.
        /// </summary>
        [DelegateRequestAttribute(1, 512, VisitorRequest.Visit)]
        protected virtual void VisitUserGroupRoleKeyword(Db2UserGroupRoleKeyword node, TContext ctx) => VisitKeyword(node, ctx);

        [DelegateRequestAttribute(1, 512, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUserGroupRoleKeyword(Db2UserGroupRoleKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

        [DelegateRequestAttribute(1, 512, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUserGroupRoleKeyword(Db2UserGroupRoleKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

        [DelegateRequestAttribute(1, 512, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUserGroupRoleKeyword(Db2UserGroupRoleKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

        [DelegateRequestAttribute(1, 512, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUserGroupRoleKeyword(Db2UserGroupRoleKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

        /// <summary>
        /// Db2UserSchemaMemberKeyword (513) keeps the plain Keyword fallback. To give it behaviour
        /// of its own, override the hooks here rather than the Keyword ones, which would also
        /// affect the other keyword types in this file.
        /// </summary>
        [DelegateRequestAttribute(1, 513, VisitorRequest.Visit)]
        protected virtual void VisitUserSchemaMemberKeyword(Db2UserSchemaMemberKeyword node, TContext ctx) => VisitKeyword(node, ctx);

        [DelegateRequestAttribute(1, 513, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUserSchemaMemberKeyword(Db2UserSchemaMemberKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

        [DelegateRequestAttribute(1, 513, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUserSchemaMemberKeyword(Db2UserSchemaMemberKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

        [DelegateRequestAttribute(1, 513, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUserSchemaMemberKeyword(Db2UserSchemaMemberKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

        [DelegateRequestAttribute(1, 513, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUserSchemaMemberKeyword(Db2UserSchemaMemberKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

        /// <summary>
        /// Db2YesNoKeyword (514) is a keyword node. Db2CloseYesNo, Db2CopyYesNo, Db2DeferYesNo and
        /// Db2EraseYesNo further down are separate node types with their own numbers and fallbacks,
        /// so overrides here do not reach them.
        /// </summary>
        [DelegateRequestAttribute(1, 514, VisitorRequest.Visit)]
        protected virtual void VisitYesNoKeyword(Db2YesNoKeyword node, TContext ctx) => VisitKeyword(node, ctx);

        [DelegateRequestAttribute(1, 514, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenYesNoKeyword(Db2YesNoKeyword node, TContext ctx) => BeforeChildrenKeyword(node, ctx);

        [DelegateRequestAttribute(1, 514, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenYesNoKeyword(Db2YesNoKeyword node, TContext ctx) => AfterChildrenKeyword(node, ctx);

        [DelegateRequestAttribute(1, 514, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeYesNoKeyword(Db2YesNoKeyword node, TContext ctx) => EnterNodeKeyword(node, ctx);

        [DelegateRequestAttribute(1, 514, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeYesNoKeyword(Db2YesNoKeyword node, TContext ctx) => ExitNodeKeyword(node, ctx);

        /// <summary>
        /// The number drops from 514 to 54 because the second attribute argument identifies the
        /// node type, not a position in this file. A new hook therefore reuses its node's existing
        /// number. Db2CloseYesNo falls back to Compound, unlike Db2YesNoKeyword above.
        /// </summary>
        [DelegateRequestAttribute(1, 54, VisitorRequest.Visit)]
        protected virtual void VisitCloseYesNo(Db2CloseYesNo node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequestAttribute(1, 54, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCloseYesNo(Db2CloseYesNo node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 54, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCloseYesNo(Db2CloseYesNo node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 54, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCloseYesNo(Db2CloseYesNo node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequestAttribute(1, 54, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCloseYesNo(Db2CloseYesNo node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Db2Cluster (55) uses the Compound fallback. Each of its five hooks forwards to the
        /// Compound hook of the same kind and never crosses kinds, so a Visit request never reaches
        /// EnterNodeCompound through this code.
        /// </summary>
        [DelegateRequestAttribute(1, 55, VisitorRequest.Visit)]
        protected virtual void VisitCluster(Db2Cluster node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequestAttribute(1, 55, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCluster(Db2Cluster node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 55, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCluster(Db2Cluster node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 55, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCluster(Db2Cluster node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequestAttribute(1, 55, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCluster(Db2Cluster node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Db2CollectStatistics (56): these hooks receive the concrete type, so an override here
        /// can use Db2CollectStatistics members without a cast, while VisitCompound sees only what
        /// its own parameter type exposes.
        /// </summary>
        [DelegateRequestAttribute(1, 56, VisitorRequest.Visit)]
        protected virtual void VisitCollectStatistics(Db2CollectStatistics node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequestAttribute(1, 56, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCollectStatistics(Db2CollectStatistics node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 56, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCollectStatistics(Db2CollectStatistics node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 56, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCollectStatistics(Db2CollectStatistics node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequestAttribute(1, 56, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCollectStatistics(Db2CollectStatistics node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Db2CopyYesNo (57) shares the Compound fallback with Db2CloseYesNo and Db2DeferYesNo,
        /// while Db2EraseYesNo goes elsewhere. The YesNo in a name does not decide the category.
        /// </summary>
        [DelegateRequestAttribute(1, 57, VisitorRequest.Visit)]
        protected virtual void VisitCopyYesNo(Db2CopyYesNo node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequestAttribute(1, 57, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCopyYesNo(Db2CopyYesNo node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 57, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCopyYesNo(Db2CopyYesNo node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 57, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCopyYesNo(Db2CopyYesNo node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequestAttribute(1, 57, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCopyYesNo(Db2CopyYesNo node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Overriding VisitCompound changes Db2DeferYesNo (58) as well, since this hook passes
        /// straight through. To add behaviour for this node type alone, override VisitDeferYesNo
        /// and call base to keep the Compound behaviour.
        /// </summary>
        [DelegateRequestAttribute(1, 58, VisitorRequest.Visit)]
        protected virtual void VisitDeferYesNo(Db2DeferYesNo node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequestAttribute(1, 58, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeferYesNo(Db2DeferYesNo node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 58, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeferYesNo(Db2DeferYesNo node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 58, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeferYesNo(Db2DeferYesNo node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequestAttribute(1, 58, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeferYesNo(Db2DeferYesNo node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Db2Define (59) forwards to the CreateIndexOption hooks, not to Compound. An override of
        /// VisitCompound affects this node only through whatever VisitCreateIndexOption itself
        /// calls.
        /// </summary>
        [DelegateRequestAttribute(1, 59, VisitorRequest.Visit)]
        protected virtual void VisitDefine(Db2Define node, TContext ctx) => VisitCreateIndexOption(node, ctx);

        [DelegateRequestAttribute(1, 59, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefine(Db2Define node, TContext ctx) => BeforeChildrenCreateIndexOption(node, ctx);

        [DelegateRequestAttribute(1, 59, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefine(Db2Define node, TContext ctx) => AfterChildrenCreateIndexOption(node, ctx);

        [DelegateRequestAttribute(1, 59, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefine(Db2Define node, TContext ctx) => EnterNodeCreateIndexOption(node, ctx);

        [DelegateRequestAttribute(1, 59, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefine(Db2Define node, TContext ctx) => ExitNodeCreateIndexOption(node, ctx);

        /// <summary>
        /// Db2Detailed (60) returns to the Compound fallback. It has no logic of its own, so its
        /// behaviour is whatever the Compound hooks do.
        /// </summary>
        [DelegateRequestAttribute(1, 60, VisitorRequest.Visit)]
        protected virtual void VisitDetailed(Db2Detailed node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequestAttribute(1, 60, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDetailed(Db2Detailed node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 60, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDetailed(Db2Detailed node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 60, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDetailed(Db2Detailed node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequestAttribute(1, 60, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDetailed(Db2Detailed node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Db2EraseYesNo (61) forwards to the UsingStogroupElement hooks. Overrides there change
        /// this node, while overrides of the Compound hooks reach it only through whatever the
        /// UsingStogroupElement hooks call.
        /// </summary>
        [DelegateRequestAttribute(1, 61, VisitorRequest.Visit)]
        protected virtual void VisitEraseYesNo(Db2EraseYesNo node, TContext ctx) => VisitUsingStogroupElement(node, ctx);

        [DelegateRequestAttribute(1, 61, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEraseYesNo(Db2EraseYesNo node, TContext ctx) => BeforeChildrenUsingStogroupElement(node, ctx);

        [DelegateRequestAttribute(1, 61, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEraseYesNo(Db2EraseYesNo node, TContext ctx) => AfterChildrenUsingStogroupElement(node, ctx);

        [DelegateRequestAttribute(1, 61, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEraseYesNo(Db2EraseYesNo node, TContext ctx) => EnterNodeUsingStogroupElement(node, ctx);

        [DelegateRequestAttribute(1, 61, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEraseYesNo(Db2EraseYesNo node, TContext ctx) => ExitNodeUsingStogroupElement(node, ctx);

        /// <summary>
        /// Db2ExtendUsing (62) routes to Compound, not to UsingStogroupElement like Db2EraseYesNo
        /// just above. Overrides of the UsingStogroupElement hooks do not see this node through
        /// these methods.
        /// </summary>
        [DelegateRequestAttribute(1, 62, VisitorRequest.Visit)]
        protected virtual void VisitExtendUsing(Db2ExtendUsing node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequestAttribute(1, 62, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExtendUsing(Db2ExtendUsing node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 62, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExtendUsing(Db2ExtendUsing node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 62, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExtendUsing(Db2ExtendUsing node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequestAttribute(1, 62, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExtendUsing(Db2ExtendUsing node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Db2FreePage (63): each hook forwards one to one, and the hooks for a node never call
        /// each other here. Any ordering among EnterNode, BeforeChildren, AfterChildren and
        /// ExitNode comes from the caller, not from this class.
        /// </summary>
        [DelegateRequestAttribute(1, 63, VisitorRequest.Visit)]
        protected virtual void VisitFreePage(Db2FreePage node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequestAttribute(1, 63, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFreePage(Db2FreePage node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 63, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFreePage(Db2FreePage node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 63, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFreePage(Db2FreePage node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequestAttribute(1, 63, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFreePage(Db2FreePage node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Db2Gbpcache (64): the hooks return void and add nothing around the forward. An override
        /// that wants to suppress the Compound handling for this node simply omits the base call.
        /// </summary>
        [DelegateRequestAttribute(1, 64, VisitorRequest.Visit)]
        protected virtual void VisitGbpcache(Db2Gbpcache node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequestAttribute(1, 64, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGbpcache(Db2Gbpcache node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 64, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGbpcache(Db2Gbpcache node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 64, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGbpcache(Db2Gbpcache node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequestAttribute(1, 64, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGbpcache(Db2Gbpcache node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Despite its name, Db2IndexOptionPctfree (65) is routed to Compound, not to the
        /// CreateIndexOption hooks used by Db2Define. Overrides of the CreateIndexOption hooks do
        /// not see it through this path.
        /// </summary>
        [DelegateRequestAttribute(1, 65, VisitorRequest.Visit)]
        protected virtual void VisitIndexOptionPctfree(Db2IndexOptionPctfree node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequestAttribute(1, 65, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndexOptionPctfree(Db2IndexOptionPctfree node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 65, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndexOptionPctfree(Db2IndexOptionPctfree node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 65, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndexOptionPctfree(Db2IndexOptionPctfree node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequestAttribute(1, 65, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndexOptionPctfree(Db2IndexOptionPctfree node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Db2InTablespace (66): because these hooks are protected virtual, a derived provider can
        /// override them but outside code cannot call them directly. The five hooks here all carry
        /// 66.
        /// </summary>
        [DelegateRequestAttribute(1, 66, VisitorRequest.Visit)]
        protected virtual void VisitInTablespace(Db2InTablespace node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequestAttribute(1, 66, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInTablespace(Db2InTablespace node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 66, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInTablespace(Db2InTablespace node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 66, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInTablespace(Db2InTablespace node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequestAttribute(1, 66, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInTablespace(Db2InTablespace node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Db2Minpctused (67) uses the Compound fallback. A hook overridden here replaces only the
        /// Minpctused handling and leaves VisitCompound as it is for every other compound node.
        /// </summary>
        [DelegateRequestAttribute(1, 67, VisitorRequest.Visit)]
        protected virtual void VisitMinpctused(Db2Minpctused node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequestAttribute(1, 67, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMinpctused(Db2Minpctused node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 67, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMinpctused(Db2Minpctused node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequestAttribute(1, 67, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMinpctused(Db2Minpctused node, TContext ctx) => EnterNodeCompound(node, ctx);

        /// <summary>
        /// ExitNodeMinpctused passes the node to ExitNodeCompound, so exit handling shared by all
        /// compounds still runs for this node unless a subclass overrides this method without
        /// calling base.
        /// </summary>
        [DelegateRequestAttribute(1, 67, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMinpctused(Db2Minpctused node, TContext ctx) => ExitNodeCompound(node, ctx);
    }
}
