/*
 * Supplies default visitor handlers for a run of Oracle AST node types: grants such as
 * OraTranslateSqlGrant and OraUpdateAnyTableGrant, several options, Java resource and source
 * objects, object names and privileges, the mining clause and the translation profile object. Most
 * of these types get five protected virtual methods, one each for the Visit, EnterNode,
 * BeforeChildren, AfterChildren and ExitNode stages. Each method is tagged with a DelegateRequest
 * attribute naming its stage and passes node and context unchanged to the base class's Compound
 * handler for that same stage. A subclass changes how one node type is handled at one stage by
 * overriding just that method, while every other stage and type keeps the compound default.
 * OraDropBehavior is the exception: its only handler, for Visit, reuses VisitCascadeDropBehavior
 * instead of a Compound method.
 */
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;


namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {

        /*   OraSetContainerGrant   */

        [DelegateRequest(1, 666, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetContainerGrant(OraSetContainerGrant node, TContext ctx)
        {
            // Forwards to ExitNodeCompound, so at the exit stage an OraSetContainerGrant is
            // handled exactly like a generic compound node; an override that leaves out the base
            // call drops that default for this one stage and node type only.
            this.ExitNodeCompound(node, ctx);
        }

        /*   OraTranslateSqlGrant   */

        [DelegateRequest(1, 667, VisitorRequest.Visit)]
        protected virtual void VisitTranslateSqlGrant(OraTranslateSqlGrant node, TContext ctx)
        {
            // The parameter is typed as the concrete OraTranslateSqlGrant so an override can use
            // its members directly, while this forwarding call compiles because the node converts
            // to the parameter type that VisitCompound accepts.
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// Every handler for OraTranslateSqlGrant carries the same first two attribute arguments, 1
        /// and 667; only the VisitorRequest value changes from method to method.
        /// </summary>
        [DelegateRequest(1, 667, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTranslateSqlGrant(OraTranslateSqlGrant node, TContext ctx)
        {
            // In an override, where the base call sits decides the order: calling
            // base.BeforeChildrenTranslateSqlGrant first runs the compound default before the
            // custom work, and calling it last runs it afterwards.
            this.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// The attribute's VisitorRequest.AfterChildren matches the AfterChildrenCompound call
        /// below; every method in this class keeps that pairing of stage value and Compound method,
        /// and a newly copied group should keep it too.
        /// </summary>
        [DelegateRequest(1, 667, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTranslateSqlGrant(OraTranslateSqlGrant node, TContext ctx)
        {
            // The method returns void, so the only way this stage can pass anything onward is
            // through ctx or through the node itself.
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 667, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTranslateSqlGrant(OraTranslateSqlGrant node, TContext ctx)
        {
            // ctx is passed through untouched, so whatever state the traversal carries in the
            // TContext value reaches EnterNodeCompound exactly as the caller supplied it; this
            // method adds nothing to it.
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 667, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTranslateSqlGrant(OraTranslateSqlGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /*   OraUnderAnyTypeGrant   */

        [DelegateRequest(1, 668, VisitorRequest.Visit)]
        protected virtual void VisitUnderAnyTypeGrant(OraUnderAnyTypeGrant node, TContext ctx)
        {
            // OraUnderAnyTypeGrant follows the same five-method pattern as the grant above it,
            // with 668 as its shared attribute value; overriding only this Visit handler leaves
            // its other four stages on the compound defaults.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 668, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnderAnyTypeGrant(OraUnderAnyTypeGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 668, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnderAnyTypeGrant(OraUnderAnyTypeGrant node, TContext ctx)
        {
            // Because these handlers are protected, only this class and its subclasses can call
            // them; outside code cannot run a stage for OraUnderAnyTypeGrant by calling this
            // method directly.
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 668, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnderAnyTypeGrant(OraUnderAnyTypeGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 668, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnderAnyTypeGrant(OraUnderAnyTypeGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /*   OraUnderAnyViewGrant   */

        [DelegateRequest(1, 669, VisitorRequest.Visit)]
        protected virtual void VisitUnderAnyViewGrant(OraUnderAnyViewGrant node, TContext ctx)
        {
            // For OraUnderAnyViewGrant the Visit stage goes straight to VisitCompound; a subclass
            // override that does not call base means VisitCompound is not reached from this method
            // at all.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 669, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnderAnyViewGrant(OraUnderAnyViewGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 669, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnderAnyViewGrant(OraUnderAnyViewGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 669, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnderAnyViewGrant(OraUnderAnyViewGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 669, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnderAnyViewGrant(OraUnderAnyViewGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /*   OraUnlimitedTablespaceGrant   */

        [DelegateRequest(1, 670, VisitorRequest.Visit)]
        protected virtual void VisitUnlimitedTablespaceGrant(OraUnlimitedTablespaceGrant node, TContext ctx)
        {
            // The second attribute argument rises by one per node type through this class, from
            // 666 for OraSetContainerGrant to 685 for OraDropBehavior; 670 here belongs to
            // OraUnlimitedTablespaceGrant alone.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 670, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnlimitedTablespaceGrant(OraUnlimitedTablespaceGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 670, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnlimitedTablespaceGrant(OraUnlimitedTablespaceGrant node, TContext ctx)
        {
            // Each body is a single forwarding call with no branching, so the behavior of
            // OraUnlimitedTablespaceGrant at every stage is decided entirely by the base Compound
            // handler or by a subclass override.
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 670, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnlimitedTablespaceGrant(OraUnlimitedTablespaceGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 670, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnlimitedTablespaceGrant(OraUnlimitedTablespaceGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /*   OraUpdateAnyTableGrant   */

        [DelegateRequest(1, 671, VisitorRequest.Visit)]
        protected virtual void VisitUpdateAnyTableGrant(OraUpdateAnyTableGrant node, TContext ctx)
        {
            // OraUpdateAnyTableGrant gets no grant-specific handling at Visit; the node goes
            // directly to VisitCompound, the same route every grant type in this class takes.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 671, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdateAnyTableGrant(OraUpdateAnyTableGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 671, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdateAnyTableGrant(OraUpdateAnyTableGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 671, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdateAnyTableGrant(OraUpdateAnyTableGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 671, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdateAnyTableGrant(OraUpdateAnyTableGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /*   OraUpdateCubeBuildProcessGrant   */

        [DelegateRequest(1, 672, VisitorRequest.Visit)]
        protected virtual void VisitUpdateCubeBuildProcessGrant(OraUpdateCubeBuildProcessGrant node, TContext ctx)
        {
            // OraUpdateCubeBuildProcessGrant and OraUpdateCubeGrant below have separate virtual
            // methods, under 672 and 673, so an override written for one does not replace the
            // other's method.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 672, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdateCubeBuildProcessGrant(OraUpdateCubeBuildProcessGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 672, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdateCubeBuildProcessGrant(OraUpdateCubeBuildProcessGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 672, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdateCubeBuildProcessGrant(OraUpdateCubeBuildProcessGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 672, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdateCubeBuildProcessGrant(OraUpdateCubeBuildProcessGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /*   OraUpdateCubeGrant   */

        [DelegateRequest(1, 673, VisitorRequest.Visit)]
        protected virtual void VisitUpdateCubeGrant(OraUpdateCubeGrant node, TContext ctx)
        {
            // Same compound default for OraUpdateCubeGrant; customizing cube grants as a group
            // means overriding the matching stage method in both this group and the one above.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 673, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdateCubeGrant(OraUpdateCubeGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 673, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdateCubeGrant(OraUpdateCubeGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 673, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdateCubeGrant(OraUpdateCubeGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 673, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdateCubeGrant(OraUpdateCubeGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /*   OraUseAnyJobResourceGrant   */

        [DelegateRequest(1, 674, VisitorRequest.Visit)]
        protected virtual void VisitUseAnyJobResourceGrant(OraUseAnyJobResourceGrant node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 674, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUseAnyJobResourceGrant(OraUseAnyJobResourceGrant node, TContext ctx)
        {
            // The provider class is abstract, so these defaults run only through a concrete
            // subclass, which inherits this BeforeChildren behavior for OraUseAnyJobResourceGrant
            // unless it overrides it.
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 674, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUseAnyJobResourceGrant(OraUseAnyJobResourceGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 674, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUseAnyJobResourceGrant(OraUseAnyJobResourceGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 674, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUseAnyJobResourceGrant(OraUseAnyJobResourceGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /*   OraUseSqlTranslationProfileGrant   */

        [DelegateRequest(1, 675, VisitorRequest.Visit)]
        protected virtual void VisitUseSqlTranslationProfileGrant(OraUseSqlTranslationProfileGrant node, TContext ctx)
        {
            // OraUseSqlTranslationProfileGrant is handled as a compound node, as is
            // OraSqlTranslationProfileObject further down; the two are separate node types with
            // their own attribute values, 675 and 684.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 675, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUseSqlTranslationProfileGrant(OraUseSqlTranslationProfileGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 675, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUseSqlTranslationProfileGrant(OraUseSqlTranslationProfileGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 675, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUseSqlTranslationProfileGrant(OraUseSqlTranslationProfileGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 675, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUseSqlTranslationProfileGrant(OraUseSqlTranslationProfileGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /*   OraCascadeConstraintsOption   */

        [DelegateRequest(1, 676, VisitorRequest.Visit)]
        protected virtual void VisitCascadeConstraintsOption(OraCascadeConstraintsOption node, TContext ctx)
        {
            // The option node types begin here, and they follow the same rule as the grants: every
            // stage forwards to the matching Compound handler with no option-specific step.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 676, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCascadeConstraintsOption(OraCascadeConstraintsOption node, TContext ctx)
        {
            // OraCascadeConstraintsOption goes through BeforeChildrenCompound like the others, not
            // through the cascade drop behavior handler used for OraDropBehavior at the end of the
            // class.
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 676, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCascadeConstraintsOption(OraCascadeConstraintsOption node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 676, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCascadeConstraintsOption(OraCascadeConstraintsOption node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 676, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCascadeConstraintsOption(OraCascadeConstraintsOption node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /*   OraContainerOption   */

        [DelegateRequest(1, 677, VisitorRequest.Visit)]
        protected virtual void VisitContainerOption(OraContainerOption node, TContext ctx)
        {
            // OraContainerOption at 677 is a different node type from OraSetContainerGrant at 666;
            // each has its own handlers here, so overriding one leaves the other on its default.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 677, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenContainerOption(OraContainerOption node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 677, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenContainerOption(OraContainerOption node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 677, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeContainerOption(OraContainerOption node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 677, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeContainerOption(OraContainerOption node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /*   OraForceOption   */

        [DelegateRequest(1, 678, VisitorRequest.Visit)]
        protected virtual void VisitForceOption(OraForceOption node, TContext ctx)
        {
            // OraForceOption, under 678, keeps the plain compound default at Visit; nothing here
            // inspects the node before forwarding it.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 678, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForceOption(OraForceOption node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 678, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForceOption(OraForceOption node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 678, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForceOption(OraForceOption node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 678, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForceOption(OraForceOption node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /*   OraJavaResourceObject   */

        [DelegateRequest(1, 679, VisitorRequest.Visit)]
        protected virtual void VisitJavaResourceObject(OraJavaResourceObject node, TContext ctx)
        {
            // OraJavaResourceObject and OraJavaSourceObject, 679 and 680, are separate types with
            // separate groups, each sending every stage to the Compound handlers.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 679, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJavaResourceObject(OraJavaResourceObject node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 679, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJavaResourceObject(OraJavaResourceObject node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 679, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJavaResourceObject(OraJavaResourceObject node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 679, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJavaResourceObject(OraJavaResourceObject node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /*   OraJavaSourceObject   */

        [DelegateRequest(1, 680, VisitorRequest.Visit)]
        protected virtual void VisitJavaSourceObject(OraJavaSourceObject node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 680, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJavaSourceObject(OraJavaSourceObject node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 680, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJavaSourceObject(OraJavaSourceObject node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 680, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJavaSourceObject(OraJavaSourceObject node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 680, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJavaSourceObject(OraJavaSourceObject node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /*   OraObjectName   */

        [DelegateRequest(1, 681, VisitorRequest.Visit)]
        protected virtual void VisitObjectName(OraObjectName node, TContext ctx)
        {
            // OraObjectName is treated at every stage the same way as the grant and option nodes,
            // through the Compound methods, with 681 as its shared attribute value.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 681, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenObjectName(OraObjectName node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 681, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenObjectName(OraObjectName node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 681, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeObjectName(OraObjectName node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 681, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeObjectName(OraObjectName node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /*   OraObjectPrivilege   */

        [DelegateRequest(1, 682, VisitorRequest.Visit)]
        protected virtual void VisitObjectPrivilege(OraObjectPrivilege node, TContext ctx)
        {
            // OraObjectPrivilege, at 682, also forwards each stage unchanged; changing how
            // privileges are visited means overriding methods in this group.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 682, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenObjectPrivilege(OraObjectPrivilege node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 682, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenObjectPrivilege(OraObjectPrivilege node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 682, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeObjectPrivilege(OraObjectPrivilege node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 682, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeObjectPrivilege(OraObjectPrivilege node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /*   OraOnMiningClause   */

        [DelegateRequest(1, 683, VisitorRequest.Visit)]
        protected virtual void VisitOnMiningClause(OraOnMiningClause node, TContext ctx)
        {
            // OraOnMiningClause, at 683, is a clause node but is still routed through
            // VisitCompound, with no clause-specific step at this level.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 683, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnMiningClause(OraOnMiningClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 683, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnMiningClause(OraOnMiningClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 683, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnMiningClause(OraOnMiningClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 683, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnMiningClause(OraOnMiningClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /*   OraSqlTranslationProfileObject   */

        [DelegateRequest(1, 684, VisitorRequest.Visit)]
        protected virtual void VisitSqlTranslationProfileObject(OraSqlTranslationProfileObject node, TContext ctx)
        {
            // The last compound group is OraSqlTranslationProfileObject, at 684; after it the
            // forwarding pattern changes.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 684, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSqlTranslationProfileObject(OraSqlTranslationProfileObject node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 684, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSqlTranslationProfileObject(OraSqlTranslationProfileObject node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 684, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSqlTranslationProfileObject(OraSqlTranslationProfileObject node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 684, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSqlTranslationProfileObject(OraSqlTranslationProfileObject node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraDropBehavior gets a single handler, for the Visit stage, under 685.
        /// </summary>
        [DelegateRequest(1, 685, VisitorRequest.Visit)]
        protected virtual void VisitDropBehavior(OraDropBehavior node, TContext ctx)
        {
            // Instead of a Compound handler, this reuses VisitCascadeDropBehavior, so whatever
            // that method does for a cascade drop behavior node is applied to an OraDropBehavior;
            // the call compiles because OraDropBehavior converts to that method's parameter type,
            // and overriding this method is how a subclass handles the two differently.
            this.VisitCascadeDropBehavior(node, ctx);
        }
    }
}
