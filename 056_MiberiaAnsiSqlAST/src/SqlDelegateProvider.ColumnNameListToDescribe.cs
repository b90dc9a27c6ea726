namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        ///   Visit method for AST nodes of SqlColumnNameList type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 596, VisitorRequest.Visit)]
        protected virtual void VisitColumnNameList(SqlColumnNameList node, TContext ctx) => VisitViewSpecification(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlColumnNameList type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 596, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnNameList(SqlColumnNameList node, TContext ctx) => BeforeChildrenViewSpecification(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlColumnNameList type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 596, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnNameList(SqlColumnNameList node, TContext ctx) => AfterChildrenViewSpecification(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlColumnNameList type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 596, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnNameList(SqlColumnNameList node, TContext ctx) => EnterNodeViewSpecification(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlColumnNameList type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 596, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnNameList(SqlColumnNameList node, TContext ctx) => ExitNodeViewSpecification(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlComma type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 974, VisitorRequest.Visit)]
        protected virtual void VisitComma(SqlComma node, TContext ctx) => VisitPunctuator(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlComma type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 974, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComma(SqlComma node, TContext ctx) => BeforeChildrenPunctuator(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlComma type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 974, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComma(SqlComma node, TContext ctx) => AfterChildrenPunctuator(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlComma type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 974, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComma(SqlComma node, TContext ctx) => EnterNodePunctuator(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlComma type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 974, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComma(SqlComma node, TContext ctx) => ExitNodePunctuator(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlCommonTableExpression type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 597, VisitorRequest.Visit)]
        protected virtual void VisitCommonTableExpression(SqlCommonTableExpression node, TContext ctx) => VisitWithElement(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCommonTableExpression type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 597, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonTableExpression(SqlCommonTableExpression node, TContext ctx) => BeforeChildrenWithElement(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCommonTableExpression type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 597, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonTableExpression(SqlCommonTableExpression node, TContext ctx) => AfterChildrenWithElement(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCommonTableExpression type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 597, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonTableExpression(SqlCommonTableExpression node, TContext ctx) => EnterNodeWithElement(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCommonTableExpression type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 597, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonTableExpression(SqlCommonTableExpression node, TContext ctx) => ExitNodeWithElement(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlCompilationUnit type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 598, VisitorRequest.Visit)]
        protected virtual void VisitCompilationUnit(SqlCompilationUnit node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCompilationUnit type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 598, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompilationUnit(SqlCompilationUnit node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCompilationUnit type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 598, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompilationUnit(SqlCompilationUnit node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCompilationUnit type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 598, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompilationUnit(SqlCompilationUnit node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCompilationUnit type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 598, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompilationUnit(SqlCompilationUnit node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlConnect type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 599, VisitorRequest.Visit)]
        protected virtual void VisitConnect(SqlConnect node, TContext ctx) => VisitStat(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnect type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 599, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConnect(SqlConnect node, TContext ctx) => BeforeChildrenStat(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnect type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 599, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConnect(SqlConnect node, TContext ctx) => AfterChildrenStat(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnect type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 599, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConnect(SqlConnect node, TContext ctx) => EnterNodeStat(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnect type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 599, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConnect(SqlConnect node, TContext ctx) => ExitNodeStat(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToAlias type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 600, VisitorRequest.Visit)]
        protected virtual void VisitConnectToAlias(SqlConnectToAlias node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToAlias type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 600, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConnectToAlias(SqlConnectToAlias node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToAlias type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 600, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConnectToAlias(SqlConnectToAlias node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToAlias type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 600, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConnectToAlias(SqlConnectToAlias node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToAlias type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 600, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConnectToAlias(SqlConnectToAlias node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToServer type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 601, VisitorRequest.Visit)]
        protected virtual void VisitConnectToServer(SqlConnectToServer node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToServer type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 601, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConnectToServer(SqlConnectToServer node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToServer type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 601, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConnectToServer(SqlConnectToServer node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToServer type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 601, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConnectToServer(SqlConnectToServer node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToServer type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 601, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConnectToServer(SqlConnectToServer node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToUser type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 602, VisitorRequest.Visit)]
        protected virtual void VisitConnectToUser(SqlConnectToUser node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToUser type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 602, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConnectToUser(SqlConnectToUser node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToUser type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 602, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConnectToUser(SqlConnectToUser node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToUser type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 602, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConnectToUser(SqlConnectToUser node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToUser type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 602, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConnectToUser(SqlConnectToUser node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlContainsOrNoSQL type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 603, VisitorRequest.Visit)]
        protected virtual void VisitContainsOrNoSQL(SqlContainsOrNoSQL node, TContext ctx) => VisitSQLDataAccessIndication(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlContainsOrNoSQL type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 603, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenContainsOrNoSQL(SqlContainsOrNoSQL node, TContext ctx) => BeforeChildrenSQLDataAccessIndication(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlContainsOrNoSQL type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 603, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenContainsOrNoSQL(SqlContainsOrNoSQL node, TContext ctx) => AfterChildrenSQLDataAccessIndication(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlContainsOrNoSQL type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 603, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeContainsOrNoSQL(SqlContainsOrNoSQL node, TContext ctx) => EnterNodeSQLDataAccessIndication(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlContainsOrNoSQL type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 603, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeContainsOrNoSQL(SqlContainsOrNoSQL node, TContext ctx) => ExitNodeSQLDataAccessIndication(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlCreateDatabase type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 604, VisitorRequest.Visit)]
        protected virtual void VisitCreateDatabase(SqlCreateDatabase node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateDatabase type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 604, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateDatabase(SqlCreateDatabase node, TContext ctx) => BeforeChildrenDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateDatabase type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 604, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateDatabase(SqlCreateDatabase node, TContext ctx) => AfterChildrenDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateDatabase type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 604, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateDatabase(SqlCreateDatabase node, TContext ctx) => EnterNodeDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateDatabase type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 604, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateDatabase(SqlCreateDatabase node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlCreateRole type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 605, VisitorRequest.Visit)]
        protected virtual void VisitCreateRole(SqlCreateRole node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateRole type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 605, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateRole(SqlCreateRole node, TContext ctx) => BeforeChildrenDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateRole type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 605, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateRole(SqlCreateRole node, TContext ctx) => AfterChildrenDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateRole type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 605, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateRole(SqlCreateRole node, TContext ctx) => EnterNodeDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateRole type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 605, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateRole(SqlCreateRole node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlCreateSchema type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 606, VisitorRequest.Visit)]
        protected virtual void VisitCreateSchema(SqlCreateSchema node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateSchema type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 606, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateSchema(SqlCreateSchema node, TContext ctx) => BeforeChildrenDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateSchema type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 606, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateSchema(SqlCreateSchema node, TContext ctx) => AfterChildrenDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateSchema type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 606, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateSchema(SqlCreateSchema node, TContext ctx) => EnterNodeDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateSchema type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 606, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateSchema(SqlCreateSchema node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlCurrentOf type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 607, VisitorRequest.Visit)]
        protected virtual void VisitCurrentOf(SqlCurrentOf node, TContext ctx) => VisitExpr(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCurrentOf type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 607, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCurrentOf(SqlCurrentOf node, TContext ctx) => BeforeChildrenExpr(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCurrentOf type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 607, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCurrentOf(SqlCurrentOf node, TContext ctx) => AfterChildrenExpr(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCurrentOf type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 607, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCurrentOf(SqlCurrentOf node, TContext ctx) => EnterNodeExpr(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCurrentOf type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 607, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCurrentOf(SqlCurrentOf node, TContext ctx) => ExitNodeExpr(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlCycleClause type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 608, VisitorRequest.Visit)]
        protected virtual void VisitCycleClause(SqlCycleClause node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCycleClause type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 608, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCycleClause(SqlCycleClause node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCycleClause type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 608, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCycleClause(SqlCycleClause node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCycleClause type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 608, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCycleClause(SqlCycleClause node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCycleClause type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 608, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCycleClause(SqlCycleClause node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlDataTypeAttribute type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 609, VisitorRequest.Visit)]
        protected virtual void VisitDataTypeAttribute(SqlDataTypeAttribute node, TContext ctx) => VisitTypeAttribute(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDataTypeAttribute type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 609, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDataTypeAttribute(SqlDataTypeAttribute node, TContext ctx) => BeforeChildrenTypeAttribute(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDataTypeAttribute type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 609, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDataTypeAttribute(SqlDataTypeAttribute node, TContext ctx) => AfterChildrenTypeAttribute(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDataTypeAttribute type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 609, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDataTypeAttribute(SqlDataTypeAttribute node, TContext ctx) => EnterNodeTypeAttribute(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDataTypeAttribute type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 609, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDataTypeAttribute(SqlDataTypeAttribute node, TContext ctx) => ExitNodeTypeAttribute(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlDefaultKeywordExpr type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 610, VisitorRequest.Visit)]
        protected virtual void VisitDefaultKeywordExpr(SqlDefaultKeywordExpr node, TContext ctx) => VisitExpr(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDefaultKeywordExpr type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 610, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefaultKeywordExpr(SqlDefaultKeywordExpr node, TContext ctx) => BeforeChildrenExpr(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDefaultKeywordExpr type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 610, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefaultKeywordExpr(SqlDefaultKeywordExpr node, TContext ctx) => AfterChildrenExpr(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDefaultKeywordExpr type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 610, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefaultKeywordExpr(SqlDefaultKeywordExpr node, TContext ctx) => EnterNodeExpr(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDefaultKeywordExpr type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 610, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefaultKeywordExpr(SqlDefaultKeywordExpr node, TContext ctx) => ExitNodeExpr(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlDeferrable type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 611, VisitorRequest.Visit)]
        protected virtual void VisitDeferrable(SqlDeferrable node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDeferrable type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 611, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeferrable(SqlDeferrable node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDeferrable type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 611, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeferrable(SqlDeferrable node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDeferrable type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 611, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeferrable(SqlDeferrable node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDeferrable type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 611, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeferrable(SqlDeferrable node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlDeleteCommitAction type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 612, VisitorRequest.Visit)]
        protected virtual void VisitDeleteCommitAction(SqlDeleteCommitAction node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDeleteCommitAction type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 612, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeleteCommitAction(SqlDeleteCommitAction node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDeleteCommitAction type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 612, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeleteCommitAction(SqlDeleteCommitAction node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDeleteCommitAction type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 612, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeleteCommitAction(SqlDeleteCommitAction node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDeleteCommitAction type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 612, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeleteCommitAction(SqlDeleteCommitAction node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlDescribe type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 613, VisitorRequest.Visit)]
        protected virtual void VisitDescribe(SqlDescribe node, TContext ctx) => VisitStat(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDescribe type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 613, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDescribe(SqlDescribe node, TContext ctx) => BeforeChildrenStat(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDescribe type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 613, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDescribe(SqlDescribe node, TContext ctx) => AfterChildrenStat(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDescribe type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 613, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDescribe(SqlDescribe node, TContext ctx) => EnterNodeStat(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDescribe type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 613, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDescribe(SqlDescribe node, TContext ctx) => ExitNodeStat(node, ctx);
    }
}
