/*
 * Routes visitor callbacks for SQL syntax nodes to handlers for broader node categories. The nodes
 * cover parts of CREATE TYPE, a view query expression, and cursor declarations, movement and
 * attributes. Every method is a protected virtual hook tagged with DelegateRequest, whose second
 * argument is the identifier shared by one node type's hooks and whose third names the visitor
 * phase it serves. Each body passes the same node and context unchanged to the same phase of a
 * category handler, such as Compound, Stat, CursorHoldability or CursorReturnability. A subclass
 * can therefore override one node type's hook while every other type keeps the category behaviour.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.AnsiSql.AST
{

    public abstract partial class SqlDelegateProvider<TContext>
    {
        // Identifier: 111
        [DelegateRequest(0, 111, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeBody(SqlCreateTypeBody node, TContext ctx)
        {
            // The SqlCreateTypeBody node goes to the CreateTypeBaseBody handler for the same
            // phase. A subclass that customises only the base-body handler therefore changes this
            // node type too. Overriding this hook without calling base instead skips the base-body
            // handler for identifier 111 alone.
            BeforeChildrenCreateTypeBaseBody(node, ctx);
        }

        /// <summary>
        /// The phase named in the attribute and the phase of the forwarded handler match in every
        /// hook here. This AfterChildren hook calls AfterChildrenCreateTypeBaseBody, and any edit
        /// to one half of that pair should keep the two aligned.
        /// </summary>
        [DelegateRequest(0, 111, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeBody(SqlCreateTypeBody node, TContext ctx)
        {
            AfterChildrenCreateTypeBaseBody(node, ctx);
        }

        [DelegateRequest(0, 111, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeBody(SqlCreateTypeBody node, TContext ctx)
        {
            // Entering a type body is forwarded as-is, so whatever EnterNodeCreateTypeBaseBody
            // records in the context applies to this node with no extra step in between.
            EnterNodeCreateTypeBaseBody(node, ctx);
        }

        [DelegateRequest(0, 111, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeBody(SqlCreateTypeBody node, TContext ctx)
        {
            // Exit mirrors entry for identifier 111. An override that adds work on entry usually
            // needs the matching exit override to undo it, while still calling the base-body
            // handler so shared bookkeeping stays balanced.
            ExitNodeCreateTypeBaseBody(node, ctx);
        }

        // Identifier: 112
        [DelegateRequest(0, 112, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeDefinition(SqlCreateTypeDefinition node, TContext ctx)
        {
            // SqlCreateTypeDefinition falls straight back to VisitCompound. The call compiles only
            // because VisitCompound's parameter accepts this node type, so moving the type out of
            // that hierarchy would break every hook of identifier 112.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 112, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeDefinition(SqlCreateTypeDefinition node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 112, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeDefinition(SqlCreateTypeDefinition node, TContext ctx)
        {
            // After the children of a type definition have been visited, only the generic compound
            // handler runs. Any definition-specific post-processing has to be added by overriding
            // this hook.
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 112, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeDefinition(SqlCreateTypeDefinition node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 112, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeDefinition(SqlCreateTypeDefinition node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        // Identifier: 113
        [DelegateRequest(0, 113, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeElement(SqlCreateTypeElement node, TContext ctx)
        {
            // A single type element is treated as a plain compound node, although the list that
            // holds elements (identifier 114) uses the CreateTypeDefinitionBody handlers. Parent
            // and children therefore reach different category code.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 113, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeElement(SqlCreateTypeElement node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 113, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeElement(SqlCreateTypeElement node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 113, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeElement(SqlCreateTypeElement node, TContext ctx)
        {
            // Both the enter and exit hooks of identifier 113 go to the compound handlers, so
            // paired work done there sees this node in the same way on the way in and on the way
            // out.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 113, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeElement(SqlCreateTypeElement node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        // Identifier: 114
        [DelegateRequest(0, 114, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeElementList(SqlCreateTypeElementList node, TContext ctx)
        {
            // A type element list is handled as a CreateTypeDefinitionBody rather than as a plain
            // compound. It shares those handlers with SqlCreateTypePredefinedDefinition
            // (identifier 117), so overriding VisitCreateTypeDefinitionBody changes the behaviour
            // of both node types at once.
            VisitCreateTypeDefinitionBody(node, ctx);
        }

        [DelegateRequest(0, 114, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeElementList(SqlCreateTypeElementList node, TContext ctx)
        {
            BeforeChildrenCreateTypeDefinitionBody(node, ctx);
        }

        [DelegateRequest(0, 114, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeElementList(SqlCreateTypeElementList node, TContext ctx)
        {
            // The list's post-children step reaches the definition-body handler, which sees an
            // element list here and a predefined definition from identifier 117. That handler has
            // to cope with both runtime types.
            AfterChildrenCreateTypeDefinitionBody(node, ctx);
        }

        [DelegateRequest(0, 114, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeElementList(SqlCreateTypeElementList node, TContext ctx)
        {
            EnterNodeCreateTypeDefinitionBody(node, ctx);
        }

        [DelegateRequest(0, 114, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeElementList(SqlCreateTypeElementList node, TContext ctx)
        {
            ExitNodeCreateTypeDefinitionBody(node, ctx);
        }

        // Identifier: 115
        [DelegateRequest(0, 115, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeOption(SqlCreateTypeOption node, TContext ctx)
        {
            // A single type option goes to the CreateTypeBaseOption handlers, while the option
            // list of identifier 116 goes to the Compound handlers. Code meant for every option
            // belongs in the base-option handlers, not in the list hooks.
            VisitCreateTypeBaseOption(node, ctx);
        }

        [DelegateRequest(0, 115, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeOption(SqlCreateTypeOption node, TContext ctx)
        {
            BeforeChildrenCreateTypeBaseOption(node, ctx);
        }

        [DelegateRequest(0, 115, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeOption(SqlCreateTypeOption node, TContext ctx)
        {
            // AfterChildren for an option follows the same forwarding rule as its Visit hook.
            // Overriding one phase leaves the remaining phases on the base-option handlers.
            AfterChildrenCreateTypeBaseOption(node, ctx);
        }

        [DelegateRequest(0, 115, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeOption(SqlCreateTypeOption node, TContext ctx)
        {
            EnterNodeCreateTypeBaseOption(node, ctx);
        }

        [DelegateRequest(0, 115, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeOption(SqlCreateTypeOption node, TContext ctx)
        {
            ExitNodeCreateTypeBaseOption(node, ctx);
        }

        // Identifier: 116
        [DelegateRequest(0, 116, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeOptionList(SqlCreateTypeOptionList node, TContext ctx)
        {
            // The option list is treated as a generic compound, so visiting it applies no
            // option-specific logic; that logic runs only when each contained option reaches its
            // own hooks.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 116, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeOptionList(SqlCreateTypeOptionList node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 116, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeOptionList(SqlCreateTypeOptionList node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 116, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeOptionList(SqlCreateTypeOptionList node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 116, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeOptionList(SqlCreateTypeOptionList node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        // Identifier: 117
        [DelegateRequest(0, 117, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypePredefinedDefinition(SqlCreateTypePredefinedDefinition node, TContext ctx)
        {
            // A predefined type definition shares the definition-body handlers with the element
            // list. For example, an override of BeforeChildrenCreateTypeDefinitionBody runs for
            // both identifier 114 and identifier 117 unless one of them overrides its own hook.
            VisitCreateTypeDefinitionBody(node, ctx);
        }

        [DelegateRequest(0, 117, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypePredefinedDefinition(SqlCreateTypePredefinedDefinition node, TContext ctx)
        {
            BeforeChildrenCreateTypeDefinitionBody(node, ctx);
        }

        [DelegateRequest(0, 117, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypePredefinedDefinition(SqlCreateTypePredefinedDefinition node, TContext ctx)
        {
            AfterChildrenCreateTypeDefinitionBody(node, ctx);
        }

        [DelegateRequest(0, 117, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypePredefinedDefinition(SqlCreateTypePredefinedDefinition node, TContext ctx)
        {
            // Entry and exit for identifier 117 go to the definition-body handlers, keeping this
            // node's pairing the same as the element list's.
            EnterNodeCreateTypeDefinitionBody(node, ctx);
        }

        [DelegateRequest(0, 117, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypePredefinedDefinition(SqlCreateTypePredefinedDefinition node, TContext ctx)
        {
            ExitNodeCreateTypeDefinitionBody(node, ctx);
        }

        // Identifier: 118
        [DelegateRequest(0, 118, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeStart(SqlCreateTypeStart node, TContext ctx)
        {
            // The start of a CREATE TYPE statement is handled as a generic compound here, not as a
            // statement, so the Stat handlers used by the cursor statements below do not run for
            // it.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 118, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeStart(SqlCreateTypeStart node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 118, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeStart(SqlCreateTypeStart node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 118, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeStart(SqlCreateTypeStart node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 118, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeStart(SqlCreateTypeStart node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        // Identifier: 119
        [DelegateRequest(0, 119, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeSubtypeClause(SqlCreateTypeSubtypeClause node, TContext ctx)
        {
            // A subtype clause also reaches only the compound handlers. Nothing here ties it to
            // the type start or to the option hooks, so subtype-specific work needs an override of
            // these identifier 119 hooks.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 119, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeSubtypeClause(SqlCreateTypeSubtypeClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 119, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeSubtypeClause(SqlCreateTypeSubtypeClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 119, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeSubtypeClause(SqlCreateTypeSubtypeClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 119, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeSubtypeClause(SqlCreateTypeSubtypeClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        // Identifier: 120
        [DelegateRequest(0, 120, VisitorRequest.Visit)]
        protected virtual void VisitViewQueryExpression(SqlViewQueryExpression node, TContext ctx)
        {
            // A view query expression goes to the ViewQuery handlers, so changes made there affect
            // this node and any other node types that forward to them.
            VisitViewQuery(node, ctx);
        }

        [DelegateRequest(0, 120, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenViewQueryExpression(SqlViewQueryExpression node, TContext ctx)
        {
            BeforeChildrenViewQuery(node, ctx);
        }

        [DelegateRequest(0, 120, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenViewQueryExpression(SqlViewQueryExpression node, TContext ctx)
        {
            AfterChildrenViewQuery(node, ctx);
        }

        [DelegateRequest(0, 120, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeViewQueryExpression(SqlViewQueryExpression node, TContext ctx)
        {
            EnterNodeViewQuery(node, ctx);
        }

        [DelegateRequest(0, 120, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeViewQueryExpression(SqlViewQueryExpression node, TContext ctx)
        {
            ExitNodeViewQuery(node, ctx);
        }

        // Identifier: 121
        [DelegateRequest(0, 121, VisitorRequest.Visit)]
        protected virtual void VisitCursorDeclare(SqlCursorDeclare node, TContext ctx)
        {
            // Cursor declarations are forwarded to the Stat handlers, just like cursor move
            // statements (identifier 124). Statement-wide logic in VisitStat and its phase
            // siblings therefore runs for both cursor statements unless either hook is overridden.
            VisitStat(node, ctx);
        }

        [DelegateRequest(0, 121, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCursorDeclare(SqlCursorDeclare node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(0, 121, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCursorDeclare(SqlCursorDeclare node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(0, 121, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCursorDeclare(SqlCursorDeclare node, TContext ctx)
        {
            // Entering a declaration runs the statement entry handler. An override that skips the
            // base call also skips whatever EnterNodeStat does for this statement, while
            // ExitNodeStat still runs unless it is overridden too.
            EnterNodeStat(node, ctx);
        }

        [DelegateRequest(0, 121, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCursorDeclare(SqlCursorDeclare node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        // Identifier: 122
        [DelegateRequest(0, 122, VisitorRequest.Visit)]
        protected virtual void VisitWithHold(SqlWithHold node, TContext ctx)
        {
            // WITH HOLD and WITHOUT HOLD (identifier 123) both end in the CursorHoldability
            // handlers. A handler there receives either node and must test the runtime type if the
            // two need different treatment.
            VisitCursorHoldability(node, ctx);
        }

        [DelegateRequest(0, 122, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithHold(SqlWithHold node, TContext ctx)
        {
            BeforeChildrenCursorHoldability(node, ctx);
        }

        [DelegateRequest(0, 122, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithHold(SqlWithHold node, TContext ctx)
        {
            AfterChildrenCursorHoldability(node, ctx);
        }

        [DelegateRequest(0, 122, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithHold(SqlWithHold node, TContext ctx)
        {
            EnterNodeCursorHoldability(node, ctx);
        }

        [DelegateRequest(0, 122, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithHold(SqlWithHold node, TContext ctx)
        {
            ExitNodeCursorHoldability(node, ctx);
        }

        // Identifier: 123
        [DelegateRequest(0, 123, VisitorRequest.Visit)]
        protected virtual void VisitWithoutHold(SqlWithoutHold node, TContext ctx)
        {
            // To act only on WITHOUT HOLD, override this hook. VisitCursorHoldability still serves
            // WITH HOLD through identifier 122.
            VisitCursorHoldability(node, ctx);
        }

        [DelegateRequest(0, 123, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithoutHold(SqlWithoutHold node, TContext ctx)
        {
            BeforeChildrenCursorHoldability(node, ctx);
        }

        [DelegateRequest(0, 123, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithoutHold(SqlWithoutHold node, TContext ctx)
        {
            AfterChildrenCursorHoldability(node, ctx);
        }

        [DelegateRequest(0, 123, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithoutHold(SqlWithoutHold node, TContext ctx)
        {
            EnterNodeCursorHoldability(node, ctx);
        }

        [DelegateRequest(0, 123, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithoutHold(SqlWithoutHold node, TContext ctx)
        {
            // The exit hook completes the same forwarding for identifier 123, so both holdability
            // variants leave through ExitNodeCursorHoldability.
            ExitNodeCursorHoldability(node, ctx);
        }

        // Identifier: 124
        [DelegateRequest(0, 124, VisitorRequest.Visit)]
        protected virtual void VisitCursorMoveStatement(SqlCursorMoveStatement node, TContext ctx)
        {
            // Cursor movement is a statement for dispatch purposes and shares the Stat handlers
            // with cursor declarations.
            VisitStat(node, ctx);
        }

        [DelegateRequest(0, 124, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCursorMoveStatement(SqlCursorMoveStatement node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(0, 124, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCursorMoveStatement(SqlCursorMoveStatement node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(0, 124, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCursorMoveStatement(SqlCursorMoveStatement node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }

        [DelegateRequest(0, 124, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCursorMoveStatement(SqlCursorMoveStatement node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        // Identifier: 125
        [DelegateRequest(0, 125, VisitorRequest.Visit)]
        protected virtual void VisitCursorProperties(SqlCursorProperties node, TContext ctx)
        {
            // The cursor property group is a generic compound. Its individual holdability,
            // returnability and sensitivity children reach their own category handlers when they
            // are visited.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 125, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCursorProperties(SqlCursorProperties node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 125, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCursorProperties(SqlCursorProperties node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 125, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCursorProperties(SqlCursorProperties node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 125, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCursorProperties(SqlCursorProperties node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        // Identifier: 126
        [DelegateRequest(0, 126, VisitorRequest.Visit)]
        protected virtual void VisitWithReturn(SqlWithReturn node, TContext ctx)
        {
            // WITH RETURN and WITHOUT RETURN (identifier 127) both reach the CursorReturnability
            // handlers. A shared handler sees both and needs a type check to tell them apart.
            VisitCursorReturnability(node, ctx);
        }

        [DelegateRequest(0, 126, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithReturn(SqlWithReturn node, TContext ctx)
        {
            BeforeChildrenCursorReturnability(node, ctx);
        }

        [DelegateRequest(0, 126, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithReturn(SqlWithReturn node, TContext ctx)
        {
            AfterChildrenCursorReturnability(node, ctx);
        }

        [DelegateRequest(0, 126, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithReturn(SqlWithReturn node, TContext ctx)
        {
            EnterNodeCursorReturnability(node, ctx);
        }

        [DelegateRequest(0, 126, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithReturn(SqlWithReturn node, TContext ctx)
        {
            ExitNodeCursorReturnability(node, ctx);
        }

        // Identifier: 127
        [DelegateRequest(0, 127, VisitorRequest.Visit)]
        protected virtual void VisitWithoutReturn(SqlWithoutReturn node, TContext ctx)
        {
            // Like the holdability pair, this variant differs from identifier 126 only in the node
            // type passed on. The handler called and the phase are the same.
            VisitCursorReturnability(node, ctx);
        }

        [DelegateRequest(0, 127, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithoutReturn(SqlWithoutReturn node, TContext ctx)
        {
            BeforeChildrenCursorReturnability(node, ctx);
        }

        [DelegateRequest(0, 127, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithoutReturn(SqlWithoutReturn node, TContext ctx)
        {
            AfterChildrenCursorReturnability(node, ctx);
        }

        [DelegateRequest(0, 127, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithoutReturn(SqlWithoutReturn node, TContext ctx)
        {
            EnterNodeCursorReturnability(node, ctx);
        }

        [DelegateRequest(0, 127, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithoutReturn(SqlWithoutReturn node, TContext ctx)
        {
            ExitNodeCursorReturnability(node, ctx);
        }

        // Identifier: 128
        [DelegateRequest(0, 128, VisitorRequest.Visit)]
        protected virtual void VisitCursorScrollability(SqlCursorScrollability node, TContext ctx)
        {
            // Scrollability uses the generic Compound handlers instead of a dedicated category of
            // its own, unlike holdability, returnability and sensitivity, which each reach their
            // own category methods.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 128, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCursorScrollability(SqlCursorScrollability node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 128, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCursorScrollability(SqlCursorScrollability node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 128, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCursorScrollability(SqlCursorScrollability node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 128, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCursorScrollability(SqlCursorScrollability node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        // Identifier: 129
        [DelegateRequest(0, 129, VisitorRequest.Visit)]
        protected virtual void VisitSensitiveCursor(SqlSensitiveCursor node, TContext ctx)
        {
            // A sensitive cursor option goes to the CursorSensitivity handlers, so code shared by
            // the sensitivity variants belongs in those methods.
            VisitCursorSensitivity(node, ctx);
        }

        [DelegateRequest(0, 129, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSensitiveCursor(SqlSensitiveCursor node, TContext ctx)
        {
            BeforeChildrenCursorSensitivity(node, ctx);
        }

        [DelegateRequest(0, 129, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSensitiveCursor(SqlSensitiveCursor node, TContext ctx)
        {
            // The post-children step for identifier 129 forwards to
            // AfterChildrenCursorSensitivity. This keeps the node's Visit, BeforeChildren and
            // AfterChildren hooks on the same category handler set.
            AfterChildrenCursorSensitivity(node, ctx);
        }
    }
}
