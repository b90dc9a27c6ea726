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
        [DelegateRequest(0, 596, VisitorRequest.VisitRequest)]
        protected virtual void VisitColumnNameList(SqlColumnNameList node, TContext ctx) => VisitViewSpecification(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlColumnNameList type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 596, VisitorRequest.BeforeChildrenOperation)]
        protected virtual void BeforeChildrenColumnNameList(SqlColumnNameList node, TContext ctx) => BeforeChildrenViewSpecification(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlColumnNameList type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 596, VisitorRequest.AfterChildrenOperation)]
        protected virtual void AfterChildrenColumnNameList(SqlColumnNameList node, TContext ctx) => AfterChildrenViewSpecification(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlColumnNameList type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 596, VisitorRequest.EnterNodeOperation)]
        protected virtual void EnterNodeColumnNameList(SqlColumnNameList node, TContext ctx) => EnterNodeViewSpecification(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlColumnNameList type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 596, VisitorRequest.ExitNodeOperation)]
        protected virtual void ExitNodeColumnNameList(SqlColumnNameList node, TContext ctx) => ExitNodeViewSpecification(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlComma type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 974, VisitorRequest.VisitRequest)]
        protected virtual void VisitComma(SqlComma node, TContext ctx) => VisitPunctuator(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlComma type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 974, VisitorRequest.BeforeChildrenOperation)]
        protected virtual void BeforeChildrenComma(SqlComma node, TContext ctx) => BeforeChildrenPunctuator(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlComma type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 974, VisitorRequest.AfterChildrenOperation)]
        protected virtual void AfterChildrenComma(SqlComma node, TContext ctx) => AfterChildrenPunctuator(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlComma type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 974, VisitorRequest.EnterNodeOperation)]
        protected virtual void EnterNodeComma(SqlComma node, TContext ctx) => EnterNodePunctuator(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlComma type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 974, VisitorRequest.ExitNodeOperation)]
        protected virtual void ExitNodeComma(SqlComma node, TContext ctx) => ExitNodePunctuator(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlCommonTableExpression type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 597, VisitorRequest.VisitRequest)]
        protected virtual void VisitCommonTableExpression(SqlCommonTableExpression node, TContext ctx) => VisitWithElement(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCommonTableExpression type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 597, VisitorRequest.BeforeChildrenOperation)]
        protected virtual void BeforeChildrenCommonTableExpression(SqlCommonTableExpression node, TContext ctx) => BeforeChildrenWithElement(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCommonTableExpression type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 597, VisitorRequest.AfterChildrenOperation)]
        protected virtual void AfterChildrenCommonTableExpression(SqlCommonTableExpression node, TContext ctx) => AfterChildrenWithElement(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCommonTableExpression type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 597, VisitorRequest.EnterNodeOperation)]
        protected virtual void EnterNodeCommonTableExpression(SqlCommonTableExpression node, TContext ctx) => EnterNodeWithElement(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCommonTableExpression type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 597, VisitorRequest.ExitNodeOperation)]
        protected virtual void ExitNodeCommonTableExpression(SqlCommonTableExpression node, TContext ctx) => ExitNodeWithElement(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlCompilationUnit type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 598, VisitorRequest.VisitRequest)]
        protected virtual void VisitCompilationUnit(SqlCompilationUnit node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCompilationUnit type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 598, VisitorRequest.BeforeChildrenOperation)]
        protected virtual void BeforeChildrenCompilationUnit(SqlCompilationUnit node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCompilationUnit type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 598, VisitorRequest.AfterChildrenOperation)]
        protected virtual void AfterChildrenCompilationUnit(SqlCompilationUnit node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCompilationUnit type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 598, VisitorRequest.EnterNodeOperation)]
        protected virtual void EnterNodeCompilationUnit(SqlCompilationUnit node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCompilationUnit type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 598, VisitorRequest.ExitNodeOperation)]
        protected virtual void ExitNodeCompilationUnit(SqlCompilationUnit node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlConnect type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 599, VisitorRequest.VisitRequest)]
        protected virtual void VisitConnect(SqlConnect node, TContext ctx) => VisitStat(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnect type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 599, VisitorRequest.BeforeChildrenOperation)]
        protected virtual void BeforeChildrenConnect(SqlConnect node, TContext ctx) => BeforeChildrenStat(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnect type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 599, VisitorRequest.AfterChildrenOperation)]
        protected virtual void AfterChildrenConnect(SqlConnect node, TContext ctx) => AfterChildrenStat(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnect type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 599, VisitorRequest.EnterNodeOperation)]
        protected virtual void EnterNodeConnect(SqlConnect node, TContext ctx) => EnterNodeStat(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnect type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 599, VisitorRequest.ExitNodeOperation)]
        protected virtual void ExitNodeConnect(SqlConnect node, TContext ctx) => ExitNodeStat(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToAlias type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 600, VisitorRequest.VisitRequest)]
        protected virtual void VisitConnectToAlias(SqlConnectToAlias node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToAlias type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 600, VisitorRequest.BeforeChildrenOperation)]
        protected virtual void BeforeChildrenConnectToAlias(SqlConnectToAlias node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToAlias type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 600, VisitorRequest.AfterChildrenOperation)]
        protected virtual void AfterChildrenConnectToAlias(SqlConnectToAlias node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToAlias type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 600, VisitorRequest.EnterNodeOperation)]
        protected virtual void EnterNodeConnectToAlias(SqlConnectToAlias node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToAlias type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 600, VisitorRequest.ExitNodeOperation)]
        protected virtual void ExitNodeConnectToAlias(SqlConnectToAlias node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToServer type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 601, VisitorRequest.VisitRequest)]
        protected virtual void VisitConnectToServer(SqlConnectToServer node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToServer type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 601, VisitorRequest.BeforeChildrenOperation)]
        protected virtual void BeforeChildrenConnectToServer(SqlConnectToServer node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToServer type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 601, VisitorRequest.AfterChildrenOperation)]
        protected virtual void AfterChildrenConnectToServer(SqlConnectToServer node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToServer type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 601, VisitorRequest.EnterNodeOperation)]
        protected virtual void EnterNodeConnectToServer(SqlConnectToServer node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToServer type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 601, VisitorRequest.ExitNodeOperation)]
        protected virtual void ExitNodeConnectToServer(SqlConnectToServer node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToUser type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 602, VisitorRequest.VisitRequest)]
        protected virtual void VisitConnectToUser(SqlConnectToUser node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToUser type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 602, VisitorRequest.BeforeChildrenOperation)]
        protected virtual void BeforeChildrenConnectToUser(SqlConnectToUser node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToUser type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 602, VisitorRequest.AfterChildrenOperation)]
        protected virtual void AfterChildrenConnectToUser(SqlConnectToUser node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToUser type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 602, VisitorRequest.EnterNodeOperation)]
        protected virtual void EnterNodeConnectToUser(SqlConnectToUser node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlConnectToUser type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 602, VisitorRequest.ExitNodeOperation)]
        protected virtual void ExitNodeConnectToUser(SqlConnectToUser node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlContainsOrNoSQL type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 603, VisitorRequest.VisitRequest)]
        protected virtual void VisitContainsOrNoSQL(SqlContainsOrNoSQL node, TContext ctx) => VisitSQLDataAccessIndication(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlContainsOrNoSQL type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 603, VisitorRequest.BeforeChildrenOperation)]
        protected virtual void BeforeChildrenContainsOrNoSQL(SqlContainsOrNoSQL node, TContext ctx) => BeforeChildrenSQLDataAccessIndication(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlContainsOrNoSQL type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 603, VisitorRequest.AfterChildrenOperation)]
        protected virtual void AfterChildrenContainsOrNoSQL(SqlContainsOrNoSQL node, TContext ctx) => AfterChildrenSQLDataAccessIndication(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlContainsOrNoSQL type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 603, VisitorRequest.EnterNodeOperation)]
        protected virtual void EnterNodeContainsOrNoSQL(SqlContainsOrNoSQL node, TContext ctx) => EnterNodeSQLDataAccessIndication(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlContainsOrNoSQL type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 603, VisitorRequest.ExitNodeOperation)]
        protected virtual void ExitNodeContainsOrNoSQL(SqlContainsOrNoSQL node, TContext ctx) => ExitNodeSQLDataAccessIndication(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlCreateDatabase type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 604, VisitorRequest.VisitRequest)]
        protected virtual void VisitCreateDatabase(SqlCreateDatabase node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateDatabase type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 604, VisitorRequest.BeforeChildrenOperation)]
        protected virtual void BeforeChildrenCreateDatabase(SqlCreateDatabase node, TContext ctx) => BeforeChildrenDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateDatabase type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 604, VisitorRequest.AfterChildrenOperation)]
        protected virtual void AfterChildrenCreateDatabase(SqlCreateDatabase node, TContext ctx) => AfterChildrenDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateDatabase type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 604, VisitorRequest.EnterNodeOperation)]
        protected virtual void EnterNodeCreateDatabase(SqlCreateDatabase node, TContext ctx) => EnterNodeDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateDatabase type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 604, VisitorRequest.ExitNodeOperation)]
        protected virtual void ExitNodeCreateDatabase(SqlCreateDatabase node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlCreateRole type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 605, VisitorRequest.VisitRequest)]
        protected virtual void VisitCreateRole(SqlCreateRole node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateRole type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 605, VisitorRequest.BeforeChildrenOperation)]
        protected virtual void BeforeChildrenCreateRole(SqlCreateRole node, TContext ctx) => BeforeChildrenDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateRole type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 605, VisitorRequest.AfterChildrenOperation)]
        protected virtual void AfterChildrenCreateRole(SqlCreateRole node, TContext ctx) => AfterChildrenDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateRole type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 605, VisitorRequest.EnterNodeOperation)]
        protected virtual void EnterNodeCreateRole(SqlCreateRole node, TContext ctx) => EnterNodeDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateRole type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 605, VisitorRequest.ExitNodeOperation)]
        protected virtual void ExitNodeCreateRole(SqlCreateRole node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlCreateSchema type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 606, VisitorRequest.VisitRequest)]
        protected virtual void VisitCreateSchema(SqlCreateSchema node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateSchema type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 606, VisitorRequest.BeforeChildrenOperation)]
        protected virtual void BeforeChildrenCreateSchema(SqlCreateSchema node, TContext ctx) => BeforeChildrenDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateSchema type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 606, VisitorRequest.AfterChildrenOperation)]
        protected virtual void AfterChildrenCreateSchema(SqlCreateSchema node, TContext ctx) => AfterChildrenDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateSchema type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 606, VisitorRequest.EnterNodeOperation)]
        protected virtual void EnterNodeCreateSchema(SqlCreateSchema node, TContext ctx) => EnterNodeDataDefinitionLanguage(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCreateSchema type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 606, VisitorRequest.ExitNodeOperation)]
        protected virtual void ExitNodeCreateSchema(SqlCreateSchema node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlCurrentOf type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 607, VisitorRequest.VisitRequest)]
        protected virtual void VisitCurrentOf(SqlCurrentOf node, TContext ctx) => VisitExpr(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCurrentOf type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 607, VisitorRequest.BeforeChildrenOperation)]
        protected virtual void BeforeChildrenCurrentOf(SqlCurrentOf node, TContext ctx) => BeforeChildrenExpr(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCurrentOf type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 607, VisitorRequest.AfterChildrenOperation)]
        protected virtual void AfterChildrenCurrentOf(SqlCurrentOf node, TContext ctx) => AfterChildrenExpr(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCurrentOf type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 607, VisitorRequest.EnterNodeOperation)]
        protected virtual void EnterNodeCurrentOf(SqlCurrentOf node, TContext ctx) => EnterNodeExpr(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCurrentOf type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 607, VisitorRequest.ExitNodeOperation)]
        protected virtual void ExitNodeCurrentOf(SqlCurrentOf node, TContext ctx) => ExitNodeExpr(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlCycleClause type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 608, VisitorRequest.VisitRequest)]
        protected virtual void VisitCycleClause(SqlCycleClause node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCycleClause type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 608, VisitorRequest.BeforeChildrenOperation)]
        protected virtual void BeforeChildrenCycleClause(SqlCycleClause node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCycleClause type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 608, VisitorRequest.AfterChildrenOperation)]
        protected virtual void AfterChildrenCycleClause(SqlCycleClause node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCycleClause type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 608, VisitorRequest.EnterNodeOperation)]
        protected virtual void EnterNodeCycleClause(SqlCycleClause node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlCycleClause type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 608, VisitorRequest.ExitNodeOperation)]
        protected virtual void ExitNodeCycleClause(SqlCycleClause node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlDataTypeAttribute type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 609, VisitorRequest.VisitRequest)]
        protected virtual void VisitDataTypeAttribute(SqlDataTypeAttribute node, TContext ctx) => VisitTypeAttribute(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDataTypeAttribute type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 609, VisitorRequest.BeforeChildrenOperation)]
        protected virtual void BeforeChildrenDataTypeAttribute(SqlDataTypeAttribute node, TContext ctx) => BeforeChildrenTypeAttribute(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDataTypeAttribute type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 609, VisitorRequest.AfterChildrenOperation)]
        protected virtual void AfterChildrenDataTypeAttribute(SqlDataTypeAttribute node, TContext ctx) => AfterChildrenTypeAttribute(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDataTypeAttribute type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 609, VisitorRequest.EnterNodeOperation)]
        protected virtual void EnterNodeDataTypeAttribute(SqlDataTypeAttribute node, TContext ctx) => EnterNodeTypeAttribute(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDataTypeAttribute type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 609, VisitorRequest.ExitNodeOperation)]
        protected virtual void ExitNodeDataTypeAttribute(SqlDataTypeAttribute node, TContext ctx) => ExitNodeTypeAttribute(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlDefaultKeywordExpr type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 610, VisitorRequest.VisitRequest)]
        protected virtual void VisitDefaultKeywordExpr(SqlDefaultKeywordExpr node, TContext ctx) => VisitExpr(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDefaultKeywordExpr type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 610, VisitorRequest.BeforeChildrenOperation)]
        protected virtual void BeforeChildrenDefaultKeywordExpr(SqlDefaultKeywordExpr node, TContext ctx) => BeforeChildrenExpr(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDefaultKeywordExpr type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 610, VisitorRequest.AfterChildrenOperation)]
        protected virtual void AfterChildrenDefaultKeywordExpr(SqlDefaultKeywordExpr node, TContext ctx) => AfterChildrenExpr(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDefaultKeywordExpr type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 610, VisitorRequest.EnterNodeOperation)]
        protected virtual void EnterNodeDefaultKeywordExpr(SqlDefaultKeywordExpr node, TContext ctx) => EnterNodeExpr(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDefaultKeywordExpr type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 610, VisitorRequest.ExitNodeOperation)]
        protected virtual void ExitNodeDefaultKeywordExpr(SqlDefaultKeywordExpr node, TContext ctx) => ExitNodeExpr(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlDeferrable type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 611, VisitorRequest.VisitRequest)]
        protected virtual void VisitDeferrable(SqlDeferrable node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDeferrable type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 611, VisitorRequest.BeforeChildrenOperation)]
        protected virtual void BeforeChildrenDeferrable(SqlDeferrable node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDeferrable type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 611, VisitorRequest.AfterChildrenOperation)]
        protected virtual void AfterChildrenDeferrable(SqlDeferrable node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDeferrable type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 611, VisitorRequest.EnterNodeOperation)]
        protected virtual void EnterNodeDeferrable(SqlDeferrable node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDeferrable type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 611, VisitorRequest.ExitNodeOperation)]
        protected virtual void ExitNodeDeferrable(SqlDeferrable node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlDeleteCommitAction type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 612, VisitorRequest.VisitRequest)]
        protected virtual void VisitDeleteCommitAction(SqlDeleteCommitAction node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDeleteCommitAction type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 612, VisitorRequest.BeforeChildrenOperation)]
        protected virtual void BeforeChildrenDeleteCommitAction(SqlDeleteCommitAction node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDeleteCommitAction type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 612, VisitorRequest.AfterChildrenOperation)]
        protected virtual void AfterChildrenDeleteCommitAction(SqlDeleteCommitAction node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDeleteCommitAction type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 612, VisitorRequest.EnterNodeOperation)]
        protected virtual void EnterNodeDeleteCommitAction(SqlDeleteCommitAction node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDeleteCommitAction type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 612, VisitorRequest.ExitNodeOperation)]
        protected virtual void ExitNodeDeleteCommitAction(SqlDeleteCommitAction node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        ///   Visit method for AST nodes of SqlDescribe type.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 613, VisitorRequest.VisitRequest)]
        protected virtual void VisitDescribe(SqlDescribe node, TContext ctx) => VisitStat(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDescribe type that is called before the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 613, VisitorRequest.BeforeChildrenOperation)]
        protected virtual void BeforeChildrenDescribe(SqlDescribe node, TContext ctx) => BeforeChildrenStat(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDescribe type that is called after the Visit to the children nodes.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 613, VisitorRequest.AfterChildrenOperation)]
        protected virtual void AfterChildrenDescribe(SqlDescribe node, TContext ctx) => AfterChildrenStat(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDescribe type that is called when the node is entered and preceding to the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 613, VisitorRequest.EnterNodeOperation)]
        protected virtual void EnterNodeDescribe(SqlDescribe node, TContext ctx) => EnterNodeStat(node, ctx);
        /// <summary>
        ///   Visit method for AST nodes of SqlDescribe type that is called after the Visit to the children nodes and the exit of the node.
        /// </summary>
        /// <param name="node"> AST node that is be analized. </param>
        /// <param name="ctx"> Context used during the visit. </param>
        [DelegateRequest(0, 613, VisitorRequest.ExitNodeOperation)]
        protected virtual void ExitNodeDescribe(SqlDescribe node, TContext ctx) => ExitNodeStat(node, ctx);
    }
}
