/*
 * Declares overridable visitor hooks for DB2 syntax-tree node types, one per node type and
 * VisitorRequest kind, each tagged with a DelegateRequest attribute that carries the constant 1, a
 * number shared by all hooks of one node type, and the request kind. Every hook body only forwards
 * the node and context to the hook of the same request kind for a more general node. By default,
 * nickname sub-actions fall back to the AlterNicknameRequiredStatements hooks, the nickname
 * statement to AlterStatement, constraint clauses to UniqueSpecification, option nodes to
 * Compound, and keyword nodes to Keyword. A subclass changes one node type by overriding its hook,
 * or a whole family by overriding the general hook. TContext passes through unchanged, so any
 * state the hooks share lives in the context the caller supplies.
 */
using System.Collections.Immutable;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.DB2.Sql.Ast
{
    public abstract partial class Db2DelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        //Code related to DB2AlterNicknameAddConstraint
        [DelegateRequest(1, 44, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeAlterNicknameAddConstraint(Db2AlterNicknameAddConstraint node, TContext ctx) { EnterNodeAlterNicknameRequiredStatements(node, ctx); } 
         /// <summary>
         /// The ExitNode hook pairs with the EnterNode hook above through the same number, 44. Both
         /// forward to the AlterNicknameRequiredStatements hooks, so an override of either general
         /// hook reaches add-constraint nodes unless this hook is overridden without calling base.
         /// </summary>
         [DelegateRequest(1, 44, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeAlterNicknameAddConstraint(Db2AlterNicknameAddConstraint node, TContext ctx) { ExitNodeAlterNicknameRequiredStatements(node, ctx); } 

        //Code related to DB2AlterNicknameAllowDisallowCaching
        [DelegateRequest(1, 45, VisitorRequest.Visit)] 
        protected virtual void VisitAlterNicknameAllowDisallowCaching(Db2AlterNicknameAllowDisallowCaching node, TContext ctx) { VisitAlterNicknameRequiredStatements(node, ctx); } 
        /// <summary>
        /// All five hooks tagged 45 handle the same node type, and only the VisitorRequest argument
        /// tells them apart in the attribute. When copying or editing a group, keep the number
        /// identical across its request kinds.
        /// </summary>
        [DelegateRequest(1, 45, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenAlterNicknameAllowDisallowCaching(Db2AlterNicknameAllowDisallowCaching node, TContext ctx) { BeforeChildrenAlterNicknameRequiredStatements(node, ctx); } 
        /// <summary>
        /// An override of this hook that does not call base stops the shared
        /// AfterChildrenAlterNicknameRequiredStatements step only for allow/disallow-caching nodes.
        /// Other nickname nodes still reach it.
        /// </summary>
        [DelegateRequest(1, 45, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenAlterNicknameAllowDisallowCaching(Db2AlterNicknameAllowDisallowCaching node, TContext ctx) { AfterChildrenAlterNicknameRequiredStatements(node, ctx); } 
        /// <summary>
        /// The node is passed to EnterNodeAlterNicknameRequiredStatements as it is, which compiles
        /// only while Db2AlterNicknameAllowDisallowCaching converts to that hook's parameter type.
        /// Changing the node's base type breaks this forward at compile time.
        /// </summary>
        [DelegateRequest(1, 45, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeAlterNicknameAllowDisallowCaching(Db2AlterNicknameAllowDisallowCaching node, TContext ctx) { EnterNodeAlterNicknameRequiredStatements(node, ctx); } 
         [DelegateRequest(1, 45, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeAlterNicknameAllowDisallowCaching(Db2AlterNicknameAllowDisallowCaching node, TContext ctx) { ExitNodeAlterNicknameRequiredStatements(node, ctx); } 

        //Code related to DB2AlterNicknameAlterColumn
        [DelegateRequest(1, 46, VisitorRequest.Visit)] 
        protected virtual void VisitAlterNicknameAlterColumn(Db2AlterNicknameAlterColumn node, TContext ctx) { VisitAlterNicknameRequiredStatements(node, ctx); } 
        /// <summary>
        /// Alter-column nodes reuse the same nickname fallback as the other sub-actions tagged 45
        /// to 48. A change to the shared BeforeChildren hook therefore affects all of them at once.
        /// </summary>
        [DelegateRequest(1, 46, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenAlterNicknameAlterColumn(Db2AlterNicknameAlterColumn node, TContext ctx) { BeforeChildrenAlterNicknameRequiredStatements(node, ctx); } 
        [DelegateRequest(1, 46, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenAlterNicknameAlterColumn(Db2AlterNicknameAlterColumn node, TContext ctx) { AfterChildrenAlterNicknameRequiredStatements(node, ctx); } 
        /// <summary>
        /// EnterNode for alter-column forwards before any node-specific work exists, so an override
        /// can run its own step either before or after calling base, depending on where it places
        /// that call.
        /// </summary>
        [DelegateRequest(1, 46, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeAlterNicknameAlterColumn(Db2AlterNicknameAlterColumn node, TContext ctx) { EnterNodeAlterNicknameRequiredStatements(node, ctx); } 
         [DelegateRequest(1, 46, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeAlterNicknameAlterColumn(Db2AlterNicknameAlterColumn node, TContext ctx) { ExitNodeAlterNicknameRequiredStatements(node, ctx); } 

        //Code related to DB2AlterNickNameAlterConstraint
        [DelegateRequest(1, 47, VisitorRequest.Visit)] 
        protected virtual void VisitAlterNickNameAlterConstraint(Db2AlterNickNameAlterConstraint node, TContext ctx) { VisitAlterNicknameRequiredStatements(node, ctx); } 
        /// <summary>
        /// This node type and its hooks spell NickName with a capital N, unlike the hooks they
        /// forward to. An override in a subclass must copy this exact casing, or the compiler finds
        /// no method to override.
        /// </summary>
        [DelegateRequest(1, 47, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenAlterNickNameAlterConstraint(Db2AlterNickNameAlterConstraint node, TContext ctx) { BeforeChildrenAlterNicknameRequiredStatements(node, ctx); } 
        [DelegateRequest(1, 47, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenAlterNickNameAlterConstraint(Db2AlterNickNameAlterConstraint node, TContext ctx) { AfterChildrenAlterNicknameRequiredStatements(node, ctx); } 
        /// <summary>
        /// Despite the different casing, EnterNode for alter-constraint forwards to the lower-case
        /// Nickname general hook. Overriding EnterNodeAlterNicknameRequiredStatements therefore
        /// still covers this node by default.
        /// </summary>
        [DelegateRequest(1, 47, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeAlterNickNameAlterConstraint(Db2AlterNickNameAlterConstraint node, TContext ctx) { EnterNodeAlterNicknameRequiredStatements(node, ctx); } 
         [DelegateRequest(1, 47, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeAlterNickNameAlterConstraint(Db2AlterNickNameAlterConstraint node, TContext ctx) { ExitNodeAlterNicknameRequiredStatements(node, ctx); } 

        //Code related to DB2AlterNicknameDrop
        [DelegateRequest(1, 48, VisitorRequest.Visit)] 
        protected virtual void VisitAlterNicknameDrop(Db2AlterNicknameDrop node, TContext ctx) { VisitAlterNicknameRequiredStatements(node, ctx); } 
        /// <summary>
        /// Drop nodes are tagged 48 and, like the sub-actions above, route BeforeChildren to the
        /// shared nickname hook rather than to a drop-specific one.
        /// </summary>
        [DelegateRequest(1, 48, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenAlterNicknameDrop(Db2AlterNicknameDrop node, TContext ctx) { BeforeChildrenAlterNicknameRequiredStatements(node, ctx); } 
        [DelegateRequest(1, 48, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenAlterNicknameDrop(Db2AlterNicknameDrop node, TContext ctx) { AfterChildrenAlterNicknameRequiredStatements(node, ctx); } 
        [DelegateRequest(1, 48, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeAlterNicknameDrop(Db2AlterNicknameDrop node, TContext ctx) { EnterNodeAlterNicknameRequiredStatements(node, ctx); } 
         /// <summary>
         /// ExitNode for drop mirrors its EnterNode, so enter and exit handling for drop nodes stay
         /// in the same general family unless one of them is overridden alone.
         /// </summary>
         [DelegateRequest(1, 48, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeAlterNicknameDrop(Db2AlterNicknameDrop node, TContext ctx) { ExitNodeAlterNicknameRequiredStatements(node, ctx); } 

        //Code related to DB2AlterNicknameStatement
        [DelegateRequest(1, 49, VisitorRequest.Visit)] 
        protected virtual void VisitAlterNicknameStatement(Db2AlterNicknameStatement node, TContext ctx) { VisitAlterStatement(node, ctx); } 
        /// <summary>
        /// The ALTER NICKNAME statement node skips the RequiredStatements layer and forwards
        /// straight to the AlterStatement hooks. Its default path therefore does not pass through
        /// the RequiredStatements hooks that the sub-actions above use.
        /// </summary>
        [DelegateRequest(1, 49, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenAlterNicknameStatement(Db2AlterNicknameStatement node, TContext ctx) { BeforeChildrenAlterStatement(node, ctx); } 
        [DelegateRequest(1, 49, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenAlterNicknameStatement(Db2AlterNicknameStatement node, TContext ctx) { AfterChildrenAlterStatement(node, ctx); } 
        /// <summary>
        /// EnterNode for the statement relies on EnterNodeAlterStatement, so overriding that
        /// general hook changes the default both for this DB2 node and for any other node whose
        /// hook forwards there.
        /// </summary>
        [DelegateRequest(1, 49, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeAlterNicknameStatement(Db2AlterNicknameStatement node, TContext ctx) { EnterNodeAlterStatement(node, ctx); } 
         /// <summary>
         /// ExitNode mirrors EnterNode by forwarding to the same AlterStatement family, which keeps
         /// this node's enter and exit handling in one place.
         /// </summary>
         [DelegateRequest(1, 49, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeAlterNicknameStatement(Db2AlterNicknameStatement node, TContext ctx) { ExitNodeAlterStatement(node, ctx); } 

        //Code related to DB2CheckOrConstraintClause
        [DelegateRequest(1, 50, VisitorRequest.Visit)] 
        protected virtual void VisitCheckOrConstraintClause(Db2CheckOrConstraintClause node, TContext ctx) { VisitUniqueSpecification(node, ctx); } 
        /// <summary>
        /// Check-or-constraint clauses fall back to the UniqueSpecification hooks, the same family
        /// that foreign-key clauses tagged 51 use. One override of a UniqueSpecification hook
        /// changes the default for both.
        /// </summary>
        [DelegateRequest(1, 50, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenCheckOrConstraintClause(Db2CheckOrConstraintClause node, TContext ctx) { BeforeChildrenUniqueSpecification(node, ctx); } 
        [DelegateRequest(1, 50, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenCheckOrConstraintClause(Db2CheckOrConstraintClause node, TContext ctx) { AfterChildrenUniqueSpecification(node, ctx); } 
        [DelegateRequest(1, 50, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeCheckOrConstraintClause(Db2CheckOrConstraintClause node, TContext ctx) { EnterNodeUniqueSpecification(node, ctx); } 
         /// <summary>
         /// Overriding only this ExitNode hook while leaving EnterNode on its default splits the
         /// clause's handling across two families, so the two are normally changed together.
         /// </summary>
         [DelegateRequest(1, 50, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeCheckOrConstraintClause(Db2CheckOrConstraintClause node, TContext ctx) { ExitNodeUniqueSpecification(node, ctx); } 

        //Code related to DB2ForeignKeyClause
        [DelegateRequest(1, 51, VisitorRequest.Visit)] 
        protected virtual void VisitForeignKeyClause(Db2ForeignKeyClause node, TContext ctx) { VisitUniqueSpecification(node, ctx); } 
        /// <summary>
        /// Foreign-key clauses also pass BeforeChildren to BeforeChildrenUniqueSpecification. An
        /// override here that calls base keeps that shared step and adds foreign-key work around
        /// it.
        /// </summary>
        [DelegateRequest(1, 51, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenForeignKeyClause(Db2ForeignKeyClause node, TContext ctx) { BeforeChildrenUniqueSpecification(node, ctx); } 
        [DelegateRequest(1, 51, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenForeignKeyClause(Db2ForeignKeyClause node, TContext ctx) { AfterChildrenUniqueSpecification(node, ctx); } 
        [DelegateRequest(1, 51, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeForeignKeyClause(Db2ForeignKeyClause node, TContext ctx) { EnterNodeUniqueSpecification(node, ctx); } 
         /// <summary>
         /// The ExitNode forward for foreign-key clauses matches the one for check-or-constraint
         /// clauses, so the two clause types behave alike on exit until one is overridden.
         /// </summary>
         [DelegateRequest(1, 51, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeForeignKeyClause(Db2ForeignKeyClause node, TContext ctx) { ExitNodeUniqueSpecification(node, ctx); } 

        //Code related to DB2AlterNicknameOption
        [DelegateRequest(1, 52, VisitorRequest.Visit)] 
        protected virtual void VisitAlterNicknameOption(Db2AlterNicknameOption node, TContext ctx) { VisitCompound(node, ctx); } 
        /// <summary>
        /// Option nodes, tagged 52, and option-clause nodes, tagged 53, default to the Compound
        /// hooks rather than to any nickname hook. Nickname-level overrides therefore do not affect
        /// them by default.
        /// </summary>
        [DelegateRequest(1, 52, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenAlterNicknameOption(Db2AlterNicknameOption node, TContext ctx) { BeforeChildrenCompound(node, ctx); } 
        [DelegateRequest(1, 52, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenAlterNicknameOption(Db2AlterNicknameOption node, TContext ctx) { AfterChildrenCompound(node, ctx); } 
        [DelegateRequest(1, 52, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeAlterNicknameOption(Db2AlterNicknameOption node, TContext ctx) { EnterNodeCompound(node, ctx); } 
         /// <summary>
         /// ExitNodeCompound receives option nodes through this forward, so an override of it runs
         /// for these nodes as well as for every other node type routed to Compound.
         /// </summary>
         [DelegateRequest(1, 52, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeAlterNicknameOption(Db2AlterNicknameOption node, TContext ctx) { ExitNodeCompound(node, ctx); } 

        //Code related to DB2AlterNicknameOptionClause
        [DelegateRequest(1, 53, VisitorRequest.Visit)] 
        protected virtual void VisitAlterNicknameOptionClause(Db2AlterNicknameOptionClause node, TContext ctx) { VisitCompound(node, ctx); } 
        /// <summary>
        /// The clause forwards BeforeChildren to BeforeChildrenCompound exactly as the option node
        /// does. Both share whatever the Compound hooks do until one of them is overridden.
        /// </summary>
        [DelegateRequest(1, 53, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenAlterNicknameOptionClause(Db2AlterNicknameOptionClause node, TContext ctx) { BeforeChildrenCompound(node, ctx); } 
        [DelegateRequest(1, 53, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenAlterNicknameOptionClause(Db2AlterNicknameOptionClause node, TContext ctx) { AfterChildrenCompound(node, ctx); } 
        [DelegateRequest(1, 53, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeAlterNicknameOptionClause(Db2AlterNicknameOptionClause node, TContext ctx) { EnterNodeCompound(node, ctx); } 
         /// <summary>
         /// ExitNode for the option clause closes the Compound-routed group. Each of its five hooks
         /// forwards to the Compound hook of the same request kind.
         /// </summary>
         [DelegateRequest(1, 53, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeAlterNicknameOptionClause(Db2AlterNicknameOptionClause node, TContext ctx) { ExitNodeCompound(node, ctx); } 

        //Code related to DB2ActivateDeactivateKeyword
        [DelegateRequest(1, 432, VisitorRequest.Visit)] 
        protected virtual void VisitActivateDeactivateKeyword(Db2ActivateDeactivateKeyword node, TContext ctx) { VisitKeyword(node, ctx); } 
        /// <summary>
        /// The keyword node types tagged 432 through 439 follow one pattern: each request kind
        /// forwards to the matching Keyword hook, so default keyword handling is written once in
        /// those general hooks.
        /// </summary>
        [DelegateRequest(1, 432, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenActivateDeactivateKeyword(Db2ActivateDeactivateKeyword node, TContext ctx) { BeforeChildrenKeyword(node, ctx); } 
        [DelegateRequest(1, 432, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenActivateDeactivateKeyword(Db2ActivateDeactivateKeyword node, TContext ctx) { AfterChildrenKeyword(node, ctx); } 
        [DelegateRequest(1, 432, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeActivateDeactivateKeyword(Db2ActivateDeactivateKeyword node, TContext ctx) { EnterNodeKeyword(node, ctx); } 
         /// <summary>
         /// ExitNode for activate/deactivate keywords forwards to ExitNodeKeyword. Overriding it
         /// without calling base removes the shared exit step for this keyword type alone.
         /// </summary>
         [DelegateRequest(1, 432, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeActivateDeactivateKeyword(Db2ActivateDeactivateKeyword node, TContext ctx) { ExitNodeKeyword(node, ctx); } 

        //Code related to DB2AddSetDropKeyword
        [DelegateRequest(1, 433, VisitorRequest.Visit)] 
        protected virtual void VisitAddSetDropKeyword(Db2AddSetDropKeyword node, TContext ctx) { VisitKeyword(node, ctx); } 
        /// <summary>
        /// Add/set/drop keyword nodes use the same Keyword fallback. Their tag, 433, differs from
        /// every neighbouring group, one number per keyword node type.
        /// </summary>
        [DelegateRequest(1, 433, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenAddSetDropKeyword(Db2AddSetDropKeyword node, TContext ctx) { BeforeChildrenKeyword(node, ctx); } 
        [DelegateRequest(1, 433, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenAddSetDropKeyword(Db2AddSetDropKeyword node, TContext ctx) { AfterChildrenKeyword(node, ctx); } 
        [DelegateRequest(1, 433, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeAddSetDropKeyword(Db2AddSetDropKeyword node, TContext ctx) { EnterNodeKeyword(node, ctx); } 
         /// <summary>
         /// ExitNode here passes the node to ExitNodeKeyword, which compiles only while
         /// Db2AddSetDropKeyword converts to that hook's parameter type.
         /// </summary>
         [DelegateRequest(1, 433, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeAddSetDropKeyword(Db2AddSetDropKeyword node, TContext ctx) { ExitNodeKeyword(node, ctx); } 

        //Code related to DB2AllowDisallowKeyword
        [DelegateRequest(1, 434, VisitorRequest.Visit)] 
        protected virtual void VisitAllowDisallowKeyword(Db2AllowDisallowKeyword node, TContext ctx) { VisitKeyword(node, ctx); } 
        /// <summary>
        /// Allow/disallow keyword nodes, tagged 434, route BeforeChildren to BeforeChildrenKeyword.
        /// An override of that general hook also changes this node's default.
        /// </summary>
        [DelegateRequest(1, 434, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenAllowDisallowKeyword(Db2AllowDisallowKeyword node, TContext ctx) { BeforeChildrenKeyword(node, ctx); } 
        [DelegateRequest(1, 434, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenAllowDisallowKeyword(Db2AllowDisallowKeyword node, TContext ctx) { AfterChildrenKeyword(node, ctx); } 
        [DelegateRequest(1, 434, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeAllowDisallowKeyword(Db2AllowDisallowKeyword node, TContext ctx) { EnterNodeKeyword(node, ctx); } 
         /// <summary>
         /// Allow/disallow keyword nodes are a separate node type from the allow/disallow-caching
         /// sub-action tagged 45, and they leave through ExitNodeKeyword rather than through the
         /// nickname hooks.
         /// </summary>
         [DelegateRequest(1, 434, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeAllowDisallowKeyword(Db2AllowDisallowKeyword node, TContext ctx) { ExitNodeKeyword(node, ctx); } 

        //Code related to DB2AscDescRandomKeyword
        [DelegateRequest(1, 435, VisitorRequest.Visit)] 
        protected virtual void VisitAscDescRandomKeyword(Db2AscDescRandomKeyword node, TContext ctx) { VisitKeyword(node, ctx); } 
        /// <summary>
        /// The asc/desc/random keyword node, tagged 435, shares the BeforeChildren fallback with
        /// every other keyword node here.
        /// </summary>
        [DelegateRequest(1, 435, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenAscDescRandomKeyword(Db2AscDescRandomKeyword node, TContext ctx) { BeforeChildrenKeyword(node, ctx); } 
        [DelegateRequest(1, 435, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenAscDescRandomKeyword(Db2AscDescRandomKeyword node, TContext ctx) { AfterChildrenKeyword(node, ctx); } 
        [DelegateRequest(1, 435, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeAscDescRandomKeyword(Db2AscDescRandomKeyword node, TContext ctx) { EnterNodeKeyword(node, ctx); } 
         /// <summary>
         /// ExitNode forwards to ExitNodeKeyword, so asc/desc/random nodes get no exit behaviour of
         /// their own unless this hook is overridden.
         /// </summary>
         [DelegateRequest(1, 435, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeAscDescRandomKeyword(Db2AscDescRandomKeyword node, TContext ctx) { ExitNodeKeyword(node, ctx); } 

        //Code related to DB2BeginEndKeyword
        [DelegateRequest(1, 436, VisitorRequest.Visit)] 
        protected virtual void VisitBeginEndKeyword(Db2BeginEndKeyword node, TContext ctx) { VisitKeyword(node, ctx); } 
        /// <summary>
        /// Begin/end keyword nodes, tagged 436, pass BeforeChildren to BeforeChildrenKeyword like
        /// the other keyword types.
        /// </summary>
        [DelegateRequest(1, 436, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenBeginEndKeyword(Db2BeginEndKeyword node, TContext ctx) { BeforeChildrenKeyword(node, ctx); } 
        [DelegateRequest(1, 436, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenBeginEndKeyword(Db2BeginEndKeyword node, TContext ctx) { AfterChildrenKeyword(node, ctx); } 
        [DelegateRequest(1, 436, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeBeginEndKeyword(Db2BeginEndKeyword node, TContext ctx) { EnterNodeKeyword(node, ctx); } 
         /// <summary>
         /// ExitNode for begin/end keywords follows the Keyword fallback, which keeps its enter and
         /// exit handling in the same family.
         /// </summary>
         [DelegateRequest(1, 436, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeBeginEndKeyword(Db2BeginEndKeyword node, TContext ctx) { ExitNodeKeyword(node, ctx); } 

        //Code related to DB2BoolStyleKeyword
        [DelegateRequest(1, 437, VisitorRequest.Visit)] 
        protected virtual void VisitBoolStyleKeyword(Db2BoolStyleKeyword node, TContext ctx) { VisitKeyword(node, ctx); } 
        /// <summary>
        /// Bool-style keyword nodes, tagged 437, reach BeforeChildrenKeyword through this forward.
        /// </summary>
        [DelegateRequest(1, 437, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenBoolStyleKeyword(Db2BoolStyleKeyword node, TContext ctx) { BeforeChildrenKeyword(node, ctx); } 
        [DelegateRequest(1, 437, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenBoolStyleKeyword(Db2BoolStyleKeyword node, TContext ctx) { AfterChildrenKeyword(node, ctx); } 
        [DelegateRequest(1, 437, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeBoolStyleKeyword(Db2BoolStyleKeyword node, TContext ctx) { EnterNodeKeyword(node, ctx); } 
         /// <summary>
         /// ExitNode forwards the bool-style keyword node with the caller's context untouched, as
         /// every hook here does.
         /// </summary>
         [DelegateRequest(1, 437, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeBoolStyleKeyword(Db2BoolStyleKeyword node, TContext ctx) { ExitNodeKeyword(node, ctx); } 

        //Code related to DB2ByOnKeyword
        [DelegateRequest(1, 438, VisitorRequest.Visit)] 
        protected virtual void VisitByOnKeyword(Db2ByOnKeyword node, TContext ctx) { VisitKeyword(node, ctx); } 
        /// <summary>
        /// By/on keyword nodes, tagged 438, use the shared keyword BeforeChildren step by default.
        /// </summary>
        [DelegateRequest(1, 438, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenByOnKeyword(Db2ByOnKeyword node, TContext ctx) { BeforeChildrenKeyword(node, ctx); } 
        [DelegateRequest(1, 438, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenByOnKeyword(Db2ByOnKeyword node, TContext ctx) { AfterChildrenKeyword(node, ctx); } 
        [DelegateRequest(1, 438, VisitorRequest.EnterNode)] 
        protected virtual void EnterNodeByOnKeyword(Db2ByOnKeyword node, TContext ctx) { EnterNodeKeyword(node, ctx); } 
         /// <summary>
         /// ExitNode for by/on keywords forwards to ExitNodeKeyword. An override that calls base
         /// keeps that shared step.
         /// </summary>
         [DelegateRequest(1, 438, VisitorRequest.ExitNode)] 
        protected virtual void ExitNodeByOnKeyword(Db2ByOnKeyword node, TContext ctx) { ExitNodeKeyword(node, ctx); } 

        //Code related to DB2CallerClientKeyword
        [DelegateRequest(1, 439, VisitorRequest.Visit)] 
        protected virtual void VisitCallerClientKeyword(Db2CallerClientKeyword node, TContext ctx) { VisitKeyword(node, ctx); } 
        /// <summary>
        /// Caller/client keyword nodes, tagged 439, forward BeforeChildren to BeforeChildrenKeyword
        /// like every other keyword node here.
        /// </summary>
        [DelegateRequest(1, 439, VisitorRequest.BeforeChildren)] 
        protected virtual void BeforeChildrenCallerClientKeyword(Db2CallerClientKeyword node, TContext ctx) { BeforeChildrenKeyword(node, ctx); } 
        /// <summary>
        /// The AfterChildren hook forwards to AfterChildrenKeyword. An override that omits the base
        /// call drops the shared keyword handling for caller/client nodes only.
        /// </summary>
        [DelegateRequest(1, 439, VisitorRequest.AfterChildren)] 
        protected virtual void AfterChildrenCallerClientKeyword(Db2CallerClientKeyword node, TContext ctx) { AfterChildrenKeyword(node, ctx); } 
    }
}
