/*
 * Supplies overridable hooks for a visitor over SQL syntax tree nodes, one hook per node class and
 * phase, each tagged with a DelegateRequest attribute that pairs a leading 0, a number shared by
 * all hooks of one node class, and a VisitorRequest phase: Visit, BeforeChildren, AfterChildren,
 * EnterNode or ExitNode. Every hook body only passes the same node and context on to the
 * same-phase hook of a broader family, such as Compound, Stat, CursorSensitivity, GrantedByBody or
 * DataControlPrivileges. A subclass can therefore handle a whole family by overriding the broad
 * hook, or single out one node class by overriding its hook here. The context is handed on
 * untouched and is not read by any hook here.
 */
using System.Collections.Immutable;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext>
    : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Forwards sensitive-cursor entry to EnterNodeCursorSensitivity, the hook the insensitive
        /// and asensitive cursor classes below also reach. An override of that broad hook therefore
        /// covers all three cursor classes. An override here that skips the base call removes the
        /// fallback for this node class only.
        /// </summary>
        [DelegateRequest(0, 129, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSensitiveCursor(SqlSensitiveCursor node, TContext ctx) { EnterNodeCursorSensitivity(node, ctx); }
        /// <summary>
        /// Exit goes to the same CursorSensitivity family as entry under the shared number 129. If
        /// a subclass overrides only one of this pair, a broad handler can run its enter step for a
        /// sensitive cursor without the matching exit step, or the other way round.
        /// </summary>
        [DelegateRequest(0, 129, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSensitiveCursor(SqlSensitiveCursor node, TContext ctx) { ExitNodeCursorSensitivity(node, ctx); }
        /// <summary>
        /// For insensitive cursors, number 130 tags all five phases, and each phase maps to the
        /// CursorSensitivity hook of the same phase. Visit lands in VisitCursorSensitivity, not in
        /// an enter or exit handler, so changing one phase leaves the other four as they were.
        /// </summary>
        [DelegateRequest(0, 130, VisitorRequest.Visit)]
        protected virtual void VisitInsensitiveCursor(SqlInsensitiveCursor node, TContext ctx) { VisitCursorSensitivity(node, ctx); }
        /// <summary>
        /// Like every forwarder here, this does no work of its own, so the base call inside an
        /// override decides whether the broader handling still runs. Calling it keeps that handling
        /// and adds to it; leaving it out replaces it.
        /// </summary>
        [DelegateRequest(0, 130, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInsensitiveCursor(SqlInsensitiveCursor node, TContext ctx) { BeforeChildrenCursorSensitivity(node, ctx); }
        [DelegateRequest(0, 130, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInsensitiveCursor(SqlInsensitiveCursor node, TContext ctx) { AfterChildrenCursorSensitivity(node, ctx); }
        [DelegateRequest(0, 130, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInsensitiveCursor(SqlInsensitiveCursor node, TContext ctx) { EnterNodeCursorSensitivity(node, ctx); }
        [DelegateRequest(0, 130, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInsensitiveCursor(SqlInsensitiveCursor node, TContext ctx) { ExitNodeCursorSensitivity(node, ctx); }
        /// <summary>
        /// Asensitive cursors use number 131 and route exactly like insensitive ones. As a result,
        /// VisitCursorSensitivity and its phase siblings form one shared handler set for both
        /// classes, and each class keeps its own override point here.
        /// </summary>
        [DelegateRequest(0, 131, VisitorRequest.Visit)]
        protected virtual void VisitAsensitiveCursor(SqlAsensitiveCursor node, TContext ctx) { VisitCursorSensitivity(node, ctx); }
        [DelegateRequest(0, 131, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsensitiveCursor(SqlAsensitiveCursor node, TContext ctx) { BeforeChildrenCursorSensitivity(node, ctx); }
        [DelegateRequest(0, 131, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsensitiveCursor(SqlAsensitiveCursor node, TContext ctx) { AfterChildrenCursorSensitivity(node, ctx); }
        [DelegateRequest(0, 131, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsensitiveCursor(SqlAsensitiveCursor node, TContext ctx) { EnterNodeCursorSensitivity(node, ctx); }
        [DelegateRequest(0, 131, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsensitiveCursor(SqlAsensitiveCursor node, TContext ctx) { ExitNodeCursorSensitivity(node, ctx); }
        /// <summary>
        /// Set-query-or-name cursor nodes, number 132, leave the cursor family and fall to the
        /// Compound hooks. Fourteen of the twenty numbers in this span, 129 through 148, route
        /// there, so Compound is the most common fallback. An override of a Compound hook reaches
        /// every one of those classes unless a specific hook intercepts it.
        /// </summary>
        [DelegateRequest(0, 132, VisitorRequest.Visit)]
        protected virtual void VisitCursorSetQueryOrName(SqlCursorSetQueryOrName node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(0, 132, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCursorSetQueryOrName(SqlCursorSetQueryOrName node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 132, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCursorSetQueryOrName(SqlCursorSetQueryOrName node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 132, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCursorSetQueryOrName(SqlCursorSetQueryOrName node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 132, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCursorSetQueryOrName(SqlCursorSetQueryOrName node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// Open statements, number 133, are the only node class here routed to the Stat family.
        /// Statement-wide overrides such as VisitStat reach them, while overrides of the Compound
        /// hooks do not.
        /// </summary>
        [DelegateRequest(0, 133, VisitorRequest.Visit)]
        protected virtual void VisitOpenStatement(SqlOpenStatement node, TContext ctx) { VisitStat(node, ctx); }
        [DelegateRequest(0, 133, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOpenStatement(SqlOpenStatement node, TContext ctx) { BeforeChildrenStat(node, ctx); }
        [DelegateRequest(0, 133, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOpenStatement(SqlOpenStatement node, TContext ctx) { AfterChildrenStat(node, ctx); }
        [DelegateRequest(0, 133, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOpenStatement(SqlOpenStatement node, TContext ctx) { EnterNodeStat(node, ctx); }
        [DelegateRequest(0, 133, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOpenStatement(SqlOpenStatement node, TContext ctx) { ExitNodeStat(node, ctx); }
        /// <summary>
        /// Action keyword values, number 134, start a long run of identical Compound forwarders. A
        /// subclass that needs to tell them apart must override the specific hook, because the
        /// Compound hook receives each node without any sign of which forwarder sent it beyond the
        /// node's own runtime type.
        /// </summary>
        [DelegateRequest(0, 134, VisitorRequest.Visit)]
        protected virtual void VisitActionKeywordValue(SqlActionKeywordValue node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(0, 134, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenActionKeywordValue(SqlActionKeywordValue node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 134, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenActionKeywordValue(SqlActionKeywordValue node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 134, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeActionKeywordValue(SqlActionKeywordValue node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 134, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeActionKeywordValue(SqlActionKeywordValue node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// Action privileges, number 135, route to Compound for all five phases. Mixing routes,
        /// such as sending Visit elsewhere while the other phases stay on Compound, would split one
        /// node's handling across two families.
        /// </summary>
        [DelegateRequest(0, 135, VisitorRequest.Visit)]
        protected virtual void VisitActionPrivileges(SqlActionPrivileges node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(0, 135, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenActionPrivileges(SqlActionPrivileges node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 135, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenActionPrivileges(SqlActionPrivileges node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 135, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeActionPrivileges(SqlActionPrivileges node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 135, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeActionPrivileges(SqlActionPrivileges node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// The select-method list, number 136, is handed to Compound as a single node. The hook
        /// itself does not iterate over any contents, so per-item work must come from elsewhere and
        /// not from this forwarder.
        /// </summary>
        [DelegateRequest(0, 136, VisitorRequest.Visit)]
        protected virtual void VisitActionSelectMethodList(SqlActionSelectMethodList node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(0, 136, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenActionSelectMethodList(SqlActionSelectMethodList node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 136, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenActionSelectMethodList(SqlActionSelectMethodList node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 136, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeActionSelectMethodList(SqlActionSelectMethodList node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 136, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeActionSelectMethodList(SqlActionSelectMethodList node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// Admin-option-for nodes, number 137, follow the Compound route. The number is repeated on
        /// all five attributes, so adding a phase for this class means reusing 137 with the new
        /// VisitorRequest value.
        /// </summary>
        [DelegateRequest(0, 137, VisitorRequest.Visit)]
        protected virtual void VisitAdminOptionFor(SqlAdminOptionFor node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(0, 137, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAdminOptionFor(SqlAdminOptionFor node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 137, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAdminOptionFor(SqlAdminOptionFor node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 137, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAdminOptionFor(SqlAdminOptionFor node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 137, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAdminOptionFor(SqlAdminOptionFor node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// All-privileges nodes, number 138, fall to Compound like the other privilege forms that
        /// follow, so a Compound override sees them mixed with object names and data type lists.
        /// </summary>
        [DelegateRequest(0, 138, VisitorRequest.Visit)]
        protected virtual void VisitAllPrivileges(SqlAllPrivileges node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(0, 138, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAllPrivileges(SqlAllPrivileges node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 138, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAllPrivileges(SqlAllPrivileges node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 138, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAllPrivileges(SqlAllPrivileges node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 138, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAllPrivileges(SqlAllPrivileges node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// Schema-wide privileges, number 139, use the same Compound route as the all-privileges
        /// form at 138. A broad override cannot tell the two apart except by the node's runtime
        /// type.
        /// </summary>
        [DelegateRequest(0, 139, VisitorRequest.Visit)]
        protected virtual void VisitAllSchemaPrivileges(SqlAllSchemaPrivileges node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(0, 139, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAllSchemaPrivileges(SqlAllSchemaPrivileges node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 139, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAllSchemaPrivileges(SqlAllSchemaPrivileges node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 139, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAllSchemaPrivileges(SqlAllSchemaPrivileges node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 139, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAllSchemaPrivileges(SqlAllSchemaPrivileges node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// Character-set privileges, number 140, route to Compound. Overriding just this Visit hook
        /// changes only this class's Visit phase and leaves its four other phases on Compound.
        /// </summary>
        [DelegateRequest(0, 140, VisitorRequest.Visit)]
        protected virtual void VisitCharacterSetPrivileges(SqlCharacterSetPrivileges node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(0, 140, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCharacterSetPrivileges(SqlCharacterSetPrivileges node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 140, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCharacterSetPrivileges(SqlCharacterSetPrivileges node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 140, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCharacterSetPrivileges(SqlCharacterSetPrivileges node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 140, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCharacterSetPrivileges(SqlCharacterSetPrivileges node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// The data type list, number 141, goes to Compound as a whole node, the same way as the
        /// select-method list at 136.
        /// </summary>
        [DelegateRequest(0, 141, VisitorRequest.Visit)]
        protected virtual void VisitDataTypeList(SqlDataTypeList node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(0, 141, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDataTypeList(SqlDataTypeList node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 141, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDataTypeList(SqlDataTypeList node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 141, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDataTypeList(SqlDataTypeList node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 141, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDataTypeList(SqlDataTypeList node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// Granted-by default options, number 142, route to the GrantedByBody family. The grantor
        /// form at 143 goes to Compound, so an override of a GrantedByBody hook reaches this form
        /// but not the grantor form.
        /// </summary>
        [DelegateRequest(0, 142, VisitorRequest.Visit)]
        protected virtual void VisitGrantedByDefaultOption(SqlGrantedByDefaultOption node, TContext ctx) { VisitGrantedByBody(node, ctx); }
        [DelegateRequest(0, 142, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGrantedByDefaultOption(SqlGrantedByDefaultOption node, TContext ctx) { BeforeChildrenGrantedByBody(node, ctx); }
        [DelegateRequest(0, 142, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGrantedByDefaultOption(SqlGrantedByDefaultOption node, TContext ctx) { AfterChildrenGrantedByBody(node, ctx); }
        [DelegateRequest(0, 142, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGrantedByDefaultOption(SqlGrantedByDefaultOption node, TContext ctx) { EnterNodeGrantedByBody(node, ctx); }
        [DelegateRequest(0, 142, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGrantedByDefaultOption(SqlGrantedByDefaultOption node, TContext ctx) { ExitNodeGrantedByBody(node, ctx); }
        /// <summary>
        /// The granted-by grantor form, number 143, uses the Compound route, unlike its
        /// default-option sibling. Code that handles both must override a hook in each family or
        /// the two specific hooks here.
        /// </summary>
        [DelegateRequest(0, 143, VisitorRequest.Visit)]
        protected virtual void VisitGrantedByGrantor(SqlGrantedByGrantor node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(0, 143, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGrantedByGrantor(SqlGrantedByGrantor node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 143, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGrantedByGrantor(SqlGrantedByGrantor node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 143, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGrantedByGrantor(SqlGrantedByGrantor node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 143, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGrantedByGrantor(SqlGrantedByGrantor node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// Grant-option-for nodes, number 144, route to Compound, the same as admin-option-for at
        /// 137.
        /// </summary>
        [DelegateRequest(0, 144, VisitorRequest.Visit)]
        protected virtual void VisitGrantOptionFor(SqlGrantOptionFor node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(0, 144, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGrantOptionFor(SqlGrantOptionFor node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 144, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGrantOptionFor(SqlGrantOptionFor node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 144, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGrantOptionFor(SqlGrantOptionFor node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 144, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGrantOptionFor(SqlGrantOptionFor node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// Grant statements, number 145, are the only node class here sent to the
        /// DataControlPrivileges family. Handling shared by privilege statements belongs in those
        /// hooks, and grant-only handling belongs in these overrides.
        /// </summary>
        [DelegateRequest(0, 145, VisitorRequest.Visit)]
        protected virtual void VisitGrantStatement(SqlGrantStatement node, TContext ctx) { VisitDataControlPrivileges(node, ctx); }
        [DelegateRequest(0, 145, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGrantStatement(SqlGrantStatement node, TContext ctx) { BeforeChildrenDataControlPrivileges(node, ctx); }
        [DelegateRequest(0, 145, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGrantStatement(SqlGrantStatement node, TContext ctx) { AfterChildrenDataControlPrivileges(node, ctx); }
        [DelegateRequest(0, 145, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGrantStatement(SqlGrantStatement node, TContext ctx) { EnterNodeDataControlPrivileges(node, ctx); }
        [DelegateRequest(0, 145, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGrantStatement(SqlGrantStatement node, TContext ctx) { ExitNodeDataControlPrivileges(node, ctx); }
        /// <summary>
        /// Object names, number 146, fall to Compound. Any name-specific handling has to be placed
        /// in an override here, because the Compound hooks also receive privilege and list nodes.
        /// </summary>
        [DelegateRequest(0, 146, VisitorRequest.Visit)]
        protected virtual void VisitObjectName(SqlObjectName node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(0, 146, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenObjectName(SqlObjectName node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 146, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenObjectName(SqlObjectName node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 146, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeObjectName(SqlObjectName node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 146, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeObjectName(SqlObjectName node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// Object privileges, number 147, follow the Compound route for all five phases. They stay
        /// distinct from the privileged-object class at 148 only through their number and their
        /// node type.
        /// </summary>
        [DelegateRequest(0, 147, VisitorRequest.Visit)]
        protected virtual void VisitObjectPrivilege(SqlObjectPrivilege node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(0, 147, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenObjectPrivilege(SqlObjectPrivilege node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(0, 147, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenObjectPrivilege(SqlObjectPrivilege node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(0, 147, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeObjectPrivilege(SqlObjectPrivilege node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(0, 147, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeObjectPrivilege(SqlObjectPrivilege node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// The privileged-object class, number 148, forwards Visit to VisitCompound, which ends
        /// this span of numbered hooks.
        /// </summary>
        [DelegateRequest(0, 148, VisitorRequest.Visit)]
        protected virtual void VisitPrivilegedObject(SqlPrivilegedObject node, TContext ctx) { VisitCompound(node, ctx); }
    }
}
