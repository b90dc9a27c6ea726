namespace Miberia.AnsiSql.AST {
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;


    public abstract partial class SqlDelegateProvider<TContext>: DelegateProviderBase<TContext> {
        /// <summary>
        /// CreateTypeOptionList -> SqlCreateTypeOptionList
        /// </summary>
        private partial class CreateTypeOptionListDelegate: AstDelegate<SqlCreateTypeOptionList, TContext> {
            protected override void BeforeChildren(SqlCreateTypeOptionList node, TContext ctx) {
                owner.BeforeChildrenCreateTypeOptionList(node, ctx);
            }
            protected override void AfterChildren(SqlCreateTypeOptionList node, TContext ctx) {
                owner.AfterChildrenCreateTypeOptionList(node, ctx);
            }
            protected override void EnterNode(SqlCreateTypeOptionList node, TContext ctx) {
                owner.EnterNodeCreateTypeOptionList(node, ctx);
            }
            protected override void ExitNode(SqlCreateTypeOptionList node, TContext ctx) {
                owner.ExitNodeCreateTypeOptionList(node, ctx);
            }
        }
        
        /// <summary>
        /// CREATE TYPE name AS SqlSpecialTypeDefinition PEEK( SqlInstanceTypeDefinitionList, SqlFixedArrayTypeDefinition ) -> SqlCreateTypePredefinedDefinition
        /// </summary>
        private class CreateTypePredefinedDefinitionDelegate: AstDelegate<SqlCreateTypePredefinedDefinition, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public CreateTypePredefinedDefinitionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlCreateTypePredefinedDefinition node, TContext ctx) {
                owner.VisitCreateTypePredefinedDefinition(node, ctx);
            }
            protected override void BeforeChildren(SqlCreateTypePredefinedDefinition node, TContext ctx) {
                owner.BeforeChildrenCreateTypePredefinedDefinition(node, ctx);
            }
            protected override void AfterChildren(SqlCreateTypePredefinedDefinition node, TContext ctx) {
                owner.AfterChildrenCreateTypePredefinedDefinition(node, ctx);
            }
            protected override void EnterNode(SqlCreateTypePredefinedDefinition node, TContext ctx) {
                owner.EnterNodeCreateTypePredefinedDefinition(node, ctx);
            }
            protected override void ExitNode(SqlCreateTypePredefinedDefinition node, TContext ctx) {
                owner.ExitNodeCreateTypePredefinedDefinition(node, ctx);
            }
        }

        /// <summary>
        /// CREATE TYPE name SqlCreateTypeScope* -> SqlCreateTypeStart
        /// </summary>
        private class CreateTypeStartDelegate: AstDelegate<SqlCreateTypeStart, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public CreateTypeStartDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlCreateTypeStart node, TContext ctx) {
                owner.VisitCreateTypeStart(node, ctx);
            }
            protected override void BeforeChildren(SqlCreateTypeStart node, TContext ctx) {
                owner.BeforeChildrenCreateTypeStart(node, ctx);
            }
            protected override void AfterChildren(SqlCreateTypeStart node, TContext ctx) {
                owner.AfterChildrenCreateTypeStart(node, ctx);
            }
            protected override void EnterNode(SqlCreateTypeStart node, TContext ctx) {
                owner.EnterNodeCreateTypeStart(node, ctx);
            }
            protected override void ExitNode(SqlCreateTypeStart node, TContext ctx) {
                owner.ExitNodeCreateTypeStart(node, ctx);
            }
        }

        /// <summary>
        /// UnderType? ForSystemVersioning? -> SqlCreateTypeSubtypeClause
        /// </summary>
        private class CreateTypeSubtypeClauseDelegate: AstDelegate<SqlCreateTypeSubtypeClause, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public CreateTypeSubtypeClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlCreateTypeSubtypeClause node, TContext ctx) {
                owner.VisitCreateTypeSubtypeClause(node, ctx);
            }
            protected override void BeforeChildren(SqlCreateTypeSubtypeClause node, TContext ctx) {
                owner.BeforeChildrenCreateTypeSubtypeClause(node, ctx);
            }
            protected override void AfterChildren(SqlCreateTypeSubtypeClause node, TContext ctx) {
                owner.AfterChildrenCreateTypeSubtypeClause(node, ctx);
            }
            protected override void EnterNode(SqlCreateTypeSubtypeClause node, TContext ctx) {
                owner.EnterNodeCreateTypeSubtypeClause(node, ctx);
            }
            protected override void ExitNode(SqlCreateTypeSubtypeClause node, TContext ctx) {
                owner.ExitNodeCreateTypeSubtypeClause(node, ctx);
            }
        }

        /// <summary>
        /// QueryExpression QueryExpressionBody? ScalarExpression? SortSpecificationList? -> SqlViewQueryExpression
        /// </summary>
        private class ViewQueryExpressionDelegate: AstDelegate<SqlViewQueryExpression, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public ViewQueryExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlViewQueryExpression node, TContext ctx) {
                owner.VisitViewQueryExpression(node, ctx);
            }
            protected override void BeforeChildren(SqlViewQueryExpression node, TContext ctx) {
                owner.BeforeChildrenViewQueryExpression(node, ctx);
            }
            protected override void AfterChildren(SqlViewQueryExpression node, TContext ctx) {
                owner.AfterChildrenViewQueryExpression(node, ctx);
            }
            protected override void EnterNode(SqlViewQueryExpression node, TContext ctx) {
                owner.EnterNodeViewQueryExpression(node, ctx);
            }
            protected override void ExitNode(SqlViewQueryExpression node, TContext ctx) {
                owner.ExitNodeViewQueryExpression(node, ctx);
            }
        }

        /// <summary>
        /// DECLARE name PEEK( SqlCursorPropertiesIsolationLevel, SqlCursorPropertiesHoldability, SqlScrollabilityCursor, SqlCursorUpdatability, SqlCursorReturnability ) -> SqlCursorDeclare
        /// </summary>
        private class CursorDeclareDelegate: AstDelegate<SqlCursorDeclare, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public CursorDeclareDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlCursorDeclare node, TContext ctx) {
                owner.VisitCursorDeclare(node, ctx);
            }
            protected override void BeforeChildren(SqlCursorDeclare node, TContext ctx) {
                owner.BeforeChildrenCursorDeclare(node, ctx);
            }
            protected override void AfterChildren(SqlCursorDeclare node, TContext ctx) {
                owner.AfterChildrenCursorDeclare(node, ctx);
            }
            protected override void EnterNode(SqlCursorDeclare node, TContext ctx) {
                owner.EnterNodeCursorDeclare(node, ctx);
            }
            protected override void ExitNode(SqlCursorDeclare node, TContext ctx) {
                owner.ExitNodeCursorDeclare(node, ctx);
            }
        }

        /// <summary>
        /// WITH HOLD -> SqlWithHold
        /// </summary>
        private class WithHoldDelegate: AstDelegate<SqlWithHold, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public WithHoldDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlWithHold node, TContext ctx) {
                owner.VisitWithHold(node, ctx);
            }
            protected override void BeforeChildren(SqlWithHold node, TContext ctx) {
                owner.BeforeChildrenWithHold(node, ctx);
            }
            protected override void AfterChildren(SqlWithHold node, TContext ctx) {
                owner.AfterChildrenWithHold(node, ctx);
            }
            protected override void EnterNode(SqlWithHold node, TContext ctx) {
                owner.EnterNodeWithHold(node, ctx);
            }
            protected override void ExitNode(SqlWithHold node, TContext ctx) {
                owner.ExitNodeWithHold(node, ctx);
            }
        }

        /// <summary>
        /// WITHOUT HOLD -> SqlWithoutHold
        /// </summary>
        private class WithoutHoldDelegate: AstDelegate<SqlWithoutHold, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public WithoutHoldDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlWithoutHold node, TContext ctx) {
                owner.VisitWithoutHold(node, ctx);
            }
            protected override void BeforeChildren(SqlWithoutHold node, TContext ctx) {
                owner.BeforeChildrenWithoutHold(node, ctx);
            }
            protected override void AfterChildren(SqlWithoutHold node, TContext ctx) {
                owner.AfterChildrenWithoutHold(node, ctx);
            }
            protected override void EnterNode(SqlWithoutHold node, TContext ctx) {
                owner.EnterNodeWithoutHold(node, ctx);
            }
            protected override void ExitNode(SqlWithoutHold node, TContext ctx) {
                owner.ExitNodeWithoutHold(node, ctx);
            }
        }

        /// <summary>
        /// SqlCursorName SqlFetchOrientation? -> SqlCursorMoveStatement
        /// </summary>
        private class CursorMoveStatementDelegate: AstDelegate<SqlCursorMoveStatement, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public CursorMoveStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlCursorMoveStatement node, TContext ctx) {
                owner.VisitCursorMoveStatement(node, ctx);
            }
            protected override void BeforeChildren(SqlCursorMoveStatement node, TContext ctx) {
                owner.BeforeChildrenCursorMoveStatement(node, ctx);
            }
            protected override void AfterChildren(SqlCursorMoveStatement node, TContext ctx) {
                owner.AfterChildrenCursorMoveStatement(node, ctx);
            }
            protected override void EnterNode(SqlCursorMoveStatement node, TContext ctx) {
                owner.EnterNodeCursorMoveStatement(node, ctx);
            }
            protected override void ExitNode(SqlCursorMoveStatement node, TContext ctx) {
                owner.ExitNodeCursorMoveStatement(node, ctx);
            }
        }

        /// <summary>
        /// CURSOR or CURSORS PEEK( SqlAsensitiveCursor, SqlInsensitiveCursor, SqlSensitiveCursor ) SqlScrollabilityCursor? PEEK( SqlCursorUpdatability, SqlCursorReturnability )? SqlCursorHoldOption? -> SqlCursorProperties
        /// </summary>
        private class CursorPropertiesDelegate: AstDelegate<SqlCursorProperties, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public CursorPropertiesDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlCursorProperties node, TContext ctx) {
                owner.VisitCursorProperties(node, ctx);
            }
            protected override void BeforeChildren(SqlCursorProperties node, TContext ctx) {
                owner.BeforeChildrenCursorProperties(node, ctx);
            }
            protected override void AfterChildren(SqlCursorProperties node, TContext ctx) {
                owner.AfterChildrenCursorProperties(node, ctx);
            }
            protected override void EnterNode(SqlCursorProperties node, TContext ctx) {
                owner.EnterNodeCursorProperties(node, ctx);
            }
            protected override void ExitNode(SqlCursorProperties node, TContext ctx) {
                owner.ExitNodeCursorProperties(node, ctx);
            }
        }

        /// <summary>
        /// WITH RETURN -> SqlWithReturn
        /// </summary>
        private class WithReturnDelegate: AstDelegate<SqlWithReturn, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public WithReturnDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlWithReturn node, TContext ctx) {
                owner.VisitWithReturn(node, ctx);
            }
            protected override void BeforeChildren(SqlWithReturn node, TContext ctx) {
                owner.BeforeChildrenWithReturn(node, ctx);
            }
            protected override void AfterChildren(SqlWithReturn node, TContext ctx) {
                owner.AfterChildrenWithReturn(node, ctx);
            }
            protected override void EnterNode(SqlWithReturn node, TContext ctx) {
                owner.EnterNodeWithReturn(node, ctx);
            }
            protected override void ExitNode(SqlWithReturn node, TContext ctx) {
                owner.ExitNodeWithReturn(node, ctx);
            }
        }

        /// <summary>
        /// WITHOUT RETURN -> SqlWithoutReturn
        /// </summary>
        private class WithoutReturnDelegate: AstDelegate<SqlWithoutReturn, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public WithoutReturnDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlWithoutReturn node, TContext ctx) {
                owner.VisitWithoutReturn(node, ctx);
            }
            protected override void BeforeChildren(SqlWithoutReturn node, TContext ctx) {
                owner.BeforeChildrenWithoutReturn(node, ctx);
            }
            protected override void AfterChildren(SqlWithoutReturn node, TContext ctx) {
                owner.AfterChildrenWithoutReturn(node, ctx);
            }
            protected override void EnterNode(SqlWithoutReturn node, TContext ctx) {
                owner.EnterNodeWithoutReturn(node, ctx);
            }
            protected override void ExitNode(SqlWithoutReturn node, TContext ctx) {
                owner.ExitNodeWithoutReturn(node, ctx);
            }
        }

        /// <summary>
        /// NO SCROLL -> SqlCursorScrollability
        /// </summary>
        private class CursorScrollabilityDelegate: AstDelegate<SqlCursorScrollability, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public CursorScrollabilityDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlCursorScrollability node, TContext ctx) {
                owner.VisitCursorScrollability(node, ctx);
            }
            protected override void BeforeChildren(SqlCursorScrollability node, TContext ctx) {
                owner.BeforeChildrenCursorScrollability(node, ctx);
            }
            protected override void AfterChildren(SqlCursorScrollability node, TContext ctx) {
                owner.AfterChildrenCursorScrollability(node, ctx);
            }
            protected override void EnterNode(SqlCursorScrollability node, TContext ctx) {
                owner.EnterNodeCursorScrollability(node, ctx);
            }
            protected override void ExitNode(SqlCursorScrollability node, TContext ctx) {
                owner.ExitNodeCursorScrollability(node, ctx);
            }
        }

        /// <summary>
        /// SENSITIVE -> SqlSensitiveCursor
        /// </summary>
        private class SensitiveCursorDelegate: AstDelegate<SqlSensitiveCursor, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public SensitiveCursorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlSensitiveCursor node, TContext ctx) {
                owner.VisitSensitiveCursor(node, ctx);
            }
            protected override void BeforeChildren(SqlSensitiveCursor node, TContext ctx) {
                owner.BeforeChildrenSensitiveCursor(node, ctx);
            }
            protected override void AfterChildren(SqlSensitiveCursor node, TContext ctx) {
                owner.AfterChildrenSensitiveCursor(node, ctx);
            }
            protected override void EnterNode(SqlSensitiveCursor node, TContext ctx) {
                owner.EnterNodeSensitiveCursor(node, ctx);
            }
            protected override void ExitNode(SqlSensitiveCursor node, TContext ctx) {
                owner.ExitNodeSensitiveCursor(node, ctx);
            }
        }

        /// <summary>
        /// INSENSITIVE -> SqlInsensitiveCursor
        /// </summary>
        private class InsensitiveCursorDelegate: AstDelegate<SqlInsensitiveCursor, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public InsensitiveCursorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlInsensitiveCursor node, TContext ctx) {
                owner.VisitInsensitiveCursor(node, ctx);
            }
            protected override void BeforeChildren(SqlInsensitiveCursor node, TContext ctx) {
                owner.BeforeChildrenInsensitiveCursor(node, ctx);
            }
            protected override void AfterChildren(SqlInsensitiveCursor node, TContext ctx) {
                owner.AfterChildrenInsensitiveCursor(node, ctx);
            }
            protected override void EnterNode(SqlInsensitiveCursor node, TContext ctx) {
                owner.EnterNodeInsensitiveCursor(node, ctx);
            }
            protected override void ExitNode(SqlInsensitiveCursor node, TContext ctx) {
                owner.ExitNodeInsensitiveCursor(node, ctx);
            }
        }

        /// <summary>
        /// ASENSITIVE -> SqlAsensitiveCursor
        /// </summary>
        private class AsensitiveCursorDelegate: AstDelegate<SqlAsensitiveCursor, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public AsensitiveCursorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlAsensitiveCursor node, TContext ctx) {
                owner.VisitAsensitiveCursor(node, ctx);
            }
            protected override void BeforeChildren(SqlAsensitiveCursor node, TContext ctx) {
                owner.BeforeChildrenAsensitiveCursor(node, ctx);
            }
            protected override void AfterChildren(SqlAsensitiveCursor node, TContext ctx) {
                owner.AfterChildrenAsensitiveCursor(node, ctx);
            }
            protected override void EnterNode(SqlAsensitiveCursor node, TContext ctx) {
                owner.EnterNodeAsensitiveCursor(node, ctx);
            }
            protected override void ExitNode(SqlAsensitiveCursor node, TContext ctx) {
                owner.ExitNodeAsensitiveCursor(node, ctx);
            }
        }

        /// <summary>
        /// SqlCursorQuery OrderByClause? OffsetFetchClause? -> SqlCursorSetQueryOrName
        /// </summary>
        private class CursorSetQueryOrNameDelegate: AstDelegate<SqlCursorSetQueryOrName, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public CursorSetQueryOrNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlCursorSetQueryOrName node, TContext ctx) {
                owner.VisitCursorSetQueryOrName(node, ctx);
            }
            protected override void BeforeChildren(SqlCursorSetQueryOrName node, TContext ctx) {
                owner.BeforeChildrenCursorSetQueryOrName(node, ctx);
            }
            protected override void AfterChildren(SqlCursorSetQueryOrName node, TContext ctx) {
                owner.AfterChildrenCursorSetQueryOrName(node, ctx);
            }
            protected override void EnterNode(SqlCursorSetQueryOrName node, TContext ctx) {
                owner.EnterNodeCursorSetQueryOrName(node, ctx);
            }
            protected override void ExitNode(SqlCursorSetQueryOrName node, TContext ctx) {
                owner.ExitNodeCursorSetQueryOrName(node, ctx);
            }
        }

        /// <summary>
        /// OPEN SqlCursorName -> SqlOpenStatement
        /// </summary>
        private class OpenStatementDelegate: AstDelegate<SqlOpenStatement, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public OpenStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlOpenStatement node, TContext ctx) {
                owner.VisitOpenStatement(node, ctx);
            }
            protected override void BeforeChildren(SqlOpenStatement node, TContext ctx) {
                owner.BeforeChildrenOpenStatement(node, ctx);
            }
            protected override void AfterChildren(SqlOpenStatement node, TContext ctx) {
                owner.AfterChildrenOpenStatement(node, ctx);
            }
            protected override void EnterNode(SqlOpenStatement node, TContext ctx) {
                owner.EnterNodeOpenStatement(node, ctx);
            }
            protected override void ExitNode(SqlOpenStatement node, TContext ctx) {
                owner.ExitNodeOpenStatement(node, ctx);
            }
        }

        /// <summary>
        /// SqlActionKeyword PEEK( INSERT, UPDATE, REFERENCES, USAGE ) -> SqlActionKeywordValue
        /// </summary>
        private class ActionKeywordValueDelegate: AstDelegate<SqlActionKeywordValue, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public ActionKeywordValueDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlActionKeywordValue node, TContext ctx) {
                owner.VisitActionKeywordValue(node, ctx);
            }
            protected override void BeforeChildren(SqlActionKeywordValue node, TContext ctx) {
                owner.BeforeChildrenActionKeywordValue(node, ctx);
            }
            protected override void AfterChildren(SqlActionKeywordValue node, TContext ctx) {
                owner.AfterChildrenActionKeywordValue(node, ctx);
            }
            protected override void EnterNode(SqlActionKeywordValue node, TContext ctx) {
                owner.EnterNodeActionKeywordValue(node, ctx);
            }
            protected override void ExitNode(SqlActionKeywordValue node, TContext ctx) {
                owner.ExitNodeActionKeywordValue(node, ctx);
            }
        }

        /// <summary>
        /// SqlActionKeyword SqlColumnNameList? -> SqlActionPrivileges
        /// </summary>
        private class ActionPrivilegesDelegate: AstDelegate<SqlActionPrivileges, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public ActionPrivilegesDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlActionPrivileges node, TContext ctx) {
                owner.VisitActionPrivileges(node, ctx);
            }
            protected override void BeforeChildren(SqlActionPrivileges node, TContext ctx) {
                owner.BeforeChildrenActionPrivileges(node, ctx);
            }
            protected override void AfterChildren(SqlActionPrivileges node, TContext ctx) {
                owner.AfterChildrenActionPrivileges(node, ctx);
            }
            protected override void EnterNode(SqlActionPrivileges node, TContext ctx) {
                owner.EnterNodeActionPrivileges(node, ctx);
            }
            protected override void ExitNode(SqlActionPrivileges node, TContext ctx) {
                owner.ExitNodeActionPrivileges(node, ctx);
            }
        }

        /// <summary>
        /// SqlActionMethodType+ -> SqlActionSelectMethodList
        /// </summary>
        private class ActionSelectMethodListDelegate: AstDelegate<SqlActionSelectMethodList, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public ActionSelectMethodListDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlActionSelectMethodList node, TContext ctx) {
                owner.VisitActionSelectMethodList(node, ctx);
            }
            protected override void BeforeChildren(SqlActionSelectMethodList node, TContext ctx) {
                owner.BeforeChildrenActionSelectMethodList(node, ctx);
            }
            protected override void AfterChildren(SqlActionSelectMethodList node, TContext ctx) {
                owner.AfterChildrenActionSelectMethodList(node, ctx);
            }
            protected override void EnterNode(SqlActionSelectMethodList node, TContext ctx) {
                owner.EnterNodeActionSelectMethodList(node, ctx);
            }
            protected override void ExitNode(SqlActionSelectMethodList node, TContext ctx) {
                owner.ExitNodeActionSelectMethodList(node, ctx);
            }
        }

        /// <summary>
        /// SqlAdminOption SqlOnObject SqlRevokePrivilege SqlRoleGrantee SqlGrantedByOption? -> SqlAdminOptionFor
        /// </summary>
        private class AdminOptionForDelegate: AstDelegate<SqlAdminOptionFor, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public AdminOptionForDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlAdminOptionFor node, TContext ctx) {
                owner.VisitAdminOptionFor(node, ctx);
            }
            protected override void BeforeChildren(SqlAdminOptionFor node, TContext ctx) {
                owner.BeforeChildrenAdminOptionFor(node, ctx);
            }
            protected override void AfterChildren(SqlAdminOptionFor node, TContext ctx) {
                owner.AfterChildrenAdminOptionFor(node, ctx);
            }
            protected override void EnterNode(SqlAdminOptionFor node, TContext ctx) {
                owner.EnterNodeAdminOptionFor(node, ctx);
            }
            protected override void ExitNode(SqlAdminOptionFor node, TContext ctx) {
                owner.ExitNodeAdminOptionFor(node, ctx);
            }
        }

        /// <summary>
        /// ALL PRIVILEGES -> SqlAllPrivileges
        /// </summary>
        private class AllPrivilegesDelegate: AstDelegate<SqlAllPrivileges, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public AllPrivilegesDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlAllPrivileges node, TContext ctx) {
                owner.VisitAllPrivileges(node, ctx);
            }
            protected override void BeforeChildren(SqlAllPrivileges node, TContext ctx) {
                owner.BeforeChildrenAllPrivileges(node, ctx);
            }
            protected override void AfterChildren(SqlAllPrivileges node, TContext ctx) {
                owner.AfterChildrenAllPrivileges(node, ctx);
            }
            protected override void EnterNode(SqlAllPrivileges node, TContext ctx) {
                owner.EnterNodeAllPrivileges(node, ctx);
            }
            protected override void ExitNode(SqlAllPrivileges node, TContext ctx) {
                owner.ExitNodeAllPrivileges(node, ctx);
            }
        }

        /// <summary>
        /// ALL PRIVILEGES -> SqlAllSchemaPrivileges
        /// </summary>
        private class AllSchemaPrivilegesDelegate: AstDelegate<SqlAllSchemaPrivileges, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public AllSchemaPrivilegesDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlAllSchemaPrivileges node, TContext ctx) {
                owner.VisitAllSchemaPrivileges(node, ctx);
            }
            protected override void BeforeChildren(SqlAllSchemaPrivileges node, TContext ctx) {
                owner.BeforeChildrenAllSchemaPrivileges(node, ctx);
            }
            protected override void AfterChildren(SqlAllSchemaPrivileges node, TContext ctx) {
                owner.AfterChildrenAllSchemaPrivileges(node, ctx);
            }
            protected override void EnterNode(SqlAllSchemaPrivileges node, TContext ctx) {
                owner.EnterNodeAllSchemaPrivileges(node, ctx);
            }
            protected override void ExitNode(SqlAllSchemaPrivileges node, TContext ctx) {
                owner.ExitNodeAllSchemaPrivileges(node, ctx);
            }
        }

        /// <summary>
        /// CHARACTER SET SqlQualifiedName+ -> SqlCharacterSetPrivileges
        /// </summary>
        private class CharacterSetPrivilegesDelegate: AstDelegate<SqlCharacterSetPrivileges, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public CharacterSetPrivilegesDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlCharacterSetPrivileges node, TContext ctx) {
                owner.VisitCharacterSetPrivileges(node, ctx);
            }
            protected override void BeforeChildren(SqlCharacterSetPrivileges node, TContext ctx) {
                owner.BeforeChildrenCharacterSetPrivileges(node, ctx);
            }
            protected override void AfterChildren(SqlCharacterSetPrivileges node, TContext ctx) {
                owner.AfterChildrenCharacterSetPrivileges(node, ctx);
            }
            protected override void EnterNode(SqlCharacterSetPrivileges node, TContext ctx) {
                owner.EnterNodeCharacterSetPrivileges(node, ctx);
            }
            protected override void ExitNode(SqlCharacterSetPrivileges node, TContext ctx) {
                owner.ExitNodeCharacterSetPrivileges(node, ctx);
            }
        }

        /// <summary>
        /// DataType+ ,+ -> SqlDataTypeList
        /// </summary>
        private class DataTypeListDelegate: AstDelegate<SqlDataTypeList, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public DataTypeListDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlDataTypeList node, TContext ctx) {
                owner.VisitDataTypeList(node, ctx);
            }
            protected override void BeforeChildren(SqlDataTypeList node, TContext ctx) {
                owner.BeforeChildrenDataTypeList(node, ctx);
            }
            protected override void AfterChildren(SqlDataTypeList node, TContext ctx) {
                owner.AfterChildrenDataTypeList(node, ctx);
            }
            protected override void EnterNode(SqlDataTypeList node, TContext ctx) {
                owner.EnterNodeDataTypeList(node, ctx);
            }
            protected override void ExitNode(SqlDataTypeList node, TContext ctx) {
                owner.ExitNodeDataTypeList(node, ctx);
            }
        }

        /// <summary>
        /// GRANTED BY DEFAULT -> SqlGrantedByDefaultOption
        /// </summary>
        private class GrantedByDefaultOptionDelegate: AstDelegate<SqlGrantedByDefaultOption, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public GrantedByDefaultOptionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlGrantedByDefaultOption node, TContext ctx) {
                owner.VisitGrantedByDefaultOption(node, ctx);
            }
            protected override void BeforeChildren(SqlGrantedByDefaultOption node, TContext ctx) {
                owner.BeforeChildrenGrantedByDefaultOption(node, ctx);
            }
            protected override void AfterChildren(SqlGrantedByDefaultOption node, TContext ctx) {
                owner.AfterChildrenGrantedByDefaultOption(node, ctx);
            }
            protected override void EnterNode(SqlGrantedByDefaultOption node, TContext ctx) {
                owner.EnterNodeGrantedByDefaultOption(node, ctx);
            }
            protected override void ExitNode(SqlGrantedByDefaultOption node, TContext ctx) {
                owner.ExitNodeGrantedByDefaultOption(node, ctx);
            }
        }

        /// <summary>
        /// GRANTED BY GRANTEDBY SqlGrantedBy -> SqlGrantedByGrantor
        /// </summary>
        private partial class GrantedByGrantorDelegate: AstDelegate<SqlGrantedByGrantor, TContext> {
            readonly SqlDelegateProvider<TContext> owner;

            public GrantedByGrantorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request) {
                this.owner = owner;
            }

            protected override void Visit(SqlGrantedByGrantor node, TContext ctx) {
                owner.VisitGrantedByGrantor(node, ctx);
            }
            protected override void BeforeChildren(SqlGrantedByGrantor node, TContext ctx) {
                owner.BeforeChildrenGrantedByGrantor(node, ctx);
            }
            protected override void AfterChildren(SqlGrantedByGrantor node, TContext ctx) {
                owner.AfterChildrenGrantedByGrantor(node, ctx);
            }
            protected override void EnterNode(SqlGrantedByGrantor node, TContext ctx) {
                owner.EnterNodeGrantedByGrantor(node, ctx);
            }
        }
    }
}
