using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        [DelegateRequest(0, 165, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAssignEqual(SqlAssignEqual node, TContext ctx)
        	=> ExitNodeCompound(node, ctx);

        [DelegateRequest(0, 166, VisitorRequest.Visit)]
        protected virtual void VisitDeclarationItemCommaList(SqlDeclarationItemCommaList node, TContext ctx)
        	=> VisitDeclareStatementBody(node, ctx);

        [DelegateRequest(0, 166, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeclarationItemCommaList(SqlDeclarationItemCommaList node, TContext ctx)
        	=> BeforeChildrenDeclareStatementBody(node, ctx);

        [DelegateRequest(0, 166, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeclarationItemCommaList(SqlDeclarationItemCommaList node, TContext ctx)
        	=> AfterChildrenDeclareStatementBody(node, ctx);

        [DelegateRequest(0, 166, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeclarationItemCommaList(SqlDeclarationItemCommaList node, TContext ctx)
        	=> EnterNodeDeclareStatementBody(node, ctx);

        [DelegateRequest(0, 166, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeclarationItemCommaList(SqlDeclarationItemCommaList node, TContext ctx)
        	=> ExitNodeDeclareStatementBody(node, ctx);

        [DelegateRequest(0, 167, VisitorRequest.Visit)]
        protected virtual void VisitDeclarationItemList(SqlDeclarationItemList node, TContext ctx)
        	=> VisitDeclareStatementBody(node, ctx);

        [DelegateRequest(0, 167, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeclarationItemList(SqlDeclarationItemList node, TContext ctx)
        	=> BeforeChildrenDeclareStatementBody(node, ctx);

        [DelegateRequest(0, 167, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeclarationItemList(SqlDeclarationItemList node, TContext ctx)
        	=> AfterChildrenDeclareStatementBody(node, ctx);

        [DelegateRequest(0, 167, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeclarationItemList(SqlDeclarationItemList node, TContext ctx)
        	=> EnterNodeDeclareStatementBody(node, ctx);

        [DelegateRequest(0, 167, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeclarationItemList(SqlDeclarationItemList node, TContext ctx)
        	=> ExitNodeDeclareStatementBody(node, ctx);

        [DelegateRequest(0, 168, VisitorRequest.Visit)]
        protected virtual void VisitDeclarationItemWithSemiColon(SqlDeclarationItemWithSemiColon node, TContext ctx)
        	=> VisitCompound(node, ctx);

        [DelegateRequest(0, 168, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeclarationItemWithSemiColon(SqlDeclarationItemWithSemiColon node, TContext ctx)
        	=> BeforeChildrenCompound(node, ctx);

        [DelegateRequest(0, 168, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeclarationItemWithSemiColon(SqlDeclarationItemWithSemiColon node, TContext ctx)
        	=> AfterChildrenCompound(node, ctx);

        [DelegateRequest(0, 168, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeclarationItemWithSemiColon(SqlDeclarationItemWithSemiColon node, TContext ctx)
        	=> EnterNodeCompound(node, ctx);

        [DelegateRequest(0, 168, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeclarationItemWithSemiColon(SqlDeclarationItemWithSemiColon node, TContext ctx)
        	=> ExitNodeCompound(node, ctx);

        [DelegateRequest(0, 169, VisitorRequest.Visit)]
        protected virtual void VisitDeclareStatement(SqlDeclareStatement node, TContext ctx)
        	=> VisitStat(node, ctx);

        [DelegateRequest(0, 169, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeclareStatement(SqlDeclareStatement node, TContext ctx)
        	=> BeforeChildrenStat(node, ctx);

        [DelegateRequest(0, 169, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeclareStatement(SqlDeclareStatement node, TContext ctx)
        	=> AfterChildrenStat(node, ctx);

        [DelegateRequest(0, 169, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeclareStatement(SqlDeclareStatement node, TContext ctx)
        	=> EnterNodeStat(node, ctx);

        [DelegateRequest(0, 169, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeclareStatement(SqlDeclareStatement node, TContext ctx)
        	=> ExitNodeStat(node, ctx);

        [DelegateRequest(0, 170, VisitorRequest.Visit)]
        protected virtual void VisitLocalVariableAssignExpression(SqlLocalVariableAssignExpression node, TContext ctx)
        	=> VisitCompound(node, ctx);

        [DelegateRequest(0, 170, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLocalVariableAssignExpression(SqlLocalVariableAssignExpression node, TContext ctx)
        	=> BeforeChildrenCompound(node, ctx);

        [DelegateRequest(0, 170, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLocalVariableAssignExpression(SqlLocalVariableAssignExpression node, TContext ctx)
        	=> AfterChildrenCompound(node, ctx);

        [DelegateRequest(0, 170, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLocalVariableAssignExpression(SqlLocalVariableAssignExpression node, TContext ctx)
        	=> EnterNodeCompound(node, ctx);

        [DelegateRequest(0, 170, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLocalVariableAssignExpression(SqlLocalVariableAssignExpression node, TContext ctx)
        	=> ExitNodeCompound(node, ctx);

        [DelegateRequest(0, 171, VisitorRequest.Visit)]
        protected virtual void VisitLocalVariableDeclare(SqlLocalVariableDeclare node, TContext ctx)
        	=> VisitCompound(node, ctx);

        [DelegateRequest(0, 171, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLocalVariableDeclare(SqlLocalVariableDeclare node, TContext ctx)
        	=> BeforeChildrenCompound(node, ctx);

        [DelegateRequest(0, 171, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLocalVariableDeclare(SqlLocalVariableDeclare node, TContext ctx)
        	=> AfterChildrenCompound(node, ctx);

        [DelegateRequest(0, 171, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLocalVariableDeclare(SqlLocalVariableDeclare node, TContext ctx)
        	=> EnterNodeCompound(node, ctx);

        [DelegateRequest(0, 171, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLocalVariableDeclare(SqlLocalVariableDeclare node, TContext ctx)
        	=> ExitNodeCompound(node, ctx);

        [DelegateRequest(0, 172, VisitorRequest.Visit)]
        protected virtual void VisitAdvancedFunctionValueOption(SqlAdvancedFunctionValueOption node, TContext ctx)
        	=> VisitAdvancedFunctionDefaultOption(node, ctx);

        [DelegateRequest(0, 172, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAdvancedFunctionValueOption(SqlAdvancedFunctionValueOption node, TContext ctx)
        	=> BeforeChildrenAdvancedFunctionDefaultOption(node, ctx);

        [DelegateRequest(0, 172, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAdvancedFunctionValueOption(SqlAdvancedFunctionValueOption node, TContext ctx)
        	=> AfterChildrenAdvancedFunctionDefaultOption(node, ctx);

        [DelegateRequest(0, 172, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAdvancedFunctionValueOption(SqlAdvancedFunctionValueOption node, TContext ctx)
        	=> EnterNodeAdvancedFunctionDefaultOption(node, ctx);

        [DelegateRequest(0, 172, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAdvancedFunctionValueOption(SqlAdvancedFunctionValueOption node, TContext ctx)
        	=> ExitNodeAdvancedFunctionDefaultOption(node, ctx);

        [DelegateRequest(0, 173, VisitorRequest.Visit)]
        protected virtual void VisitDefaultAdvancedFunction(SqlDefaultAdvancedFunction node, TContext ctx)
        	=> VisitDefaultOption(node, ctx);

        [DelegateRequest(0, 173, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefaultAdvancedFunction(SqlDefaultAdvancedFunction node, TContext ctx)
        	=> BeforeChildrenDefaultOption(node, ctx);

        [DelegateRequest(0, 173, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefaultAdvancedFunction(SqlDefaultAdvancedFunction node, TContext ctx)
        	=> AfterChildrenDefaultOption(node, ctx);

        [DelegateRequest(0, 173, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefaultAdvancedFunction(SqlDefaultAdvancedFunction node, TContext ctx)
        	=> EnterNodeDefaultOption(node, ctx);

        [DelegateRequest(0, 173, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefaultAdvancedFunction(SqlDefaultAdvancedFunction node, TContext ctx)
        	=> ExitNodeDefaultOption(node, ctx);

        [DelegateRequest(0, 174, VisitorRequest.Visit)]
        protected virtual void VisitDefaultClause(SqlDefaultClause node, TContext ctx)
        	=> VisitCompound(node, ctx);

        [DelegateRequest(0, 174, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefaultClause(SqlDefaultClause node, TContext ctx)
        	=> BeforeChildrenCompound(node, ctx);

        [DelegateRequest(0, 174, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefaultClause(SqlDefaultClause node, TContext ctx)
        	=> AfterChildrenCompound(node, ctx);

        [DelegateRequest(0, 174, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefaultClause(SqlDefaultClause node, TContext ctx)
        	=> EnterNodeCompound(node, ctx);

        [DelegateRequest(0, 174, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefaultClause(SqlDefaultClause node, TContext ctx)
        	=> ExitNodeCompound(node, ctx);

        [DelegateRequest(0, 961, VisitorRequest.Visit)]
        protected virtual void VisitDefaultOptionAdvancedFunctionKeyword(SqlDefaultOptionAdvancedFunctionKeyword node, TContext ctx)
        	=> VisitKeyword(node, ctx);

        [DelegateRequest(0, 961, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefaultOptionAdvancedFunctionKeyword(SqlDefaultOptionAdvancedFunctionKeyword node, TContext ctx)
        	=> BeforeChildrenKeyword(node, ctx);

        [DelegateRequest(0, 961, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefaultOptionAdvancedFunctionKeyword(SqlDefaultOptionAdvancedFunctionKeyword node, TContext ctx)
        	=> AfterChildrenKeyword(node, ctx);

        [DelegateRequest(0, 961, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefaultOptionAdvancedFunctionKeyword(SqlDefaultOptionAdvancedFunctionKeyword node, TContext ctx)
        	=> EnterNodeKeyword(node, ctx);

        [DelegateRequest(0, 961, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefaultOptionAdvancedFunctionKeyword(SqlDefaultOptionAdvancedFunctionKeyword node, TContext ctx)
        	=> ExitNodeKeyword(node, ctx);

        [DelegateRequest(0, 175, VisitorRequest.Visit)]
        protected virtual void VisitDefaultOptionDateTimeValueFunction(SqlDefaultOptionDateTimeValueFunction node, TContext ctx)
        	=> VisitDefaultOption(node, ctx);

        [DelegateRequest(0, 175, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefaultOptionDateTimeValueFunction(SqlDefaultOptionDateTimeValueFunction node, TContext ctx)
        	=> BeforeChildrenDefaultOption(node, ctx);

        [DelegateRequest(0, 175, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefaultOptionDateTimeValueFunction(SqlDefaultOptionDateTimeValueFunction node, TContext ctx)
        	=> AfterChildrenDefaultOption(node, ctx);

        [DelegateRequest(0, 175, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefaultOptionDateTimeValueFunction(SqlDefaultOptionDateTimeValueFunction node, TContext ctx)
        	=> EnterNodeDefaultOption(node, ctx);

        [DelegateRequest(0, 175, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefaultOptionDateTimeValueFunction(SqlDefaultOptionDateTimeValueFunction node, TContext ctx)
        	=> ExitNodeDefaultOption(node, ctx);

        [DelegateRequest(0, 176, VisitorRequest.Visit)]
        protected virtual void VisitDefaultOptionExpression(SqlDefaultOptionExpression node, TContext ctx)
        	=> VisitDefaultOption(node, ctx);

        [DelegateRequest(0, 176, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefaultOptionExpression(SqlDefaultOptionExpression node, TContext ctx)
        	=> BeforeChildrenDefaultOption(node, ctx);

        [DelegateRequest(0, 176, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefaultOptionExpression(SqlDefaultOptionExpression node, TContext ctx)
        	=> AfterChildrenDefaultOption(node, ctx);

        [DelegateRequest(0, 176, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefaultOptionExpression(SqlDefaultOptionExpression node, TContext ctx)
        	=> EnterNodeDefaultOption(node, ctx);

        [DelegateRequest(0, 176, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefaultOptionExpression(SqlDefaultOptionExpression node, TContext ctx)
        	=> ExitNodeDefaultOption(node, ctx);

        [DelegateRequest(0, 177, VisitorRequest.Visit)]
        protected virtual void VisitCreateFunction(SqlCreateFunction node, TContext ctx)
        	=> VisitDataDefinitionLanguage(node, ctx);

        [DelegateRequest(0, 177, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateFunction(SqlCreateFunction node, TContext ctx)
        	=> BeforeChildrenDataDefinitionLanguage(node, ctx);

        [DelegateRequest(0, 177, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateFunction(SqlCreateFunction node, TContext ctx)
        	=> AfterChildrenDataDefinitionLanguage(node, ctx);

        [DelegateRequest(0, 177, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateFunction(SqlCreateFunction node, TContext ctx)
        	=> EnterNodeDataDefinitionLanguage(node, ctx);

        [DelegateRequest(0, 177, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateFunction(SqlCreateFunction node, TContext ctx)
        	=> ExitNodeDataDefinitionLanguage(node, ctx);

        [DelegateRequest(0, 178, VisitorRequest.Visit)]
        protected virtual void VisitCreateFunctionStart(SqlCreateFunctionStart node, TContext ctx)
        	=> VisitFunctionDefinitionStart(node, ctx);

        [DelegateRequest(0, 178, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateFunctionStart(SqlCreateFunctionStart node, TContext ctx)
        	=> BeforeChildrenFunctionDefinitionStart(node, ctx);

        [DelegateRequest(0, 178, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateFunctionStart(SqlCreateFunctionStart node, TContext ctx)
        	=> AfterChildrenFunctionDefinitionStart(node, ctx);

        [DelegateRequest(0, 178, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateFunctionStart(SqlCreateFunctionStart node, TContext ctx)
        	=> EnterNodeFunctionDefinitionStart(node, ctx);

        [DelegateRequest(0, 178, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateFunctionStart(SqlCreateFunctionStart node, TContext ctx)
        	=> ExitNodeFunctionDefinitionStart(node, ctx);

        [DelegateRequest(0, 179, VisitorRequest.Visit)]
        protected virtual void VisitCreateMaterializedView(SqlCreateMaterializedView node, TContext ctx)
        	=> VisitCreateView(node, ctx);

        [DelegateRequest(0, 179, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateMaterializedView(SqlCreateMaterializedView node, TContext ctx)
        	=> BeforeChildrenCreateView(node, ctx);

        [DelegateRequest(0, 179, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateMaterializedView(SqlCreateMaterializedView node, TContext ctx)
        	=> AfterChildrenCreateView(node, ctx);

        [DelegateRequest(0, 179, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateMaterializedView(SqlCreateMaterializedView node, TContext ctx)
        	=> EnterNodeCreateView(node, ctx);

        [DelegateRequest(0, 179, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateMaterializedView(SqlCreateMaterializedView node, TContext ctx)
        	=> ExitNodeCreateView(node, ctx);

        [DelegateRequest(0, 180, VisitorRequest.Visit)]
        protected virtual void VisitCreateMethod(SqlCreateMethod node, TContext ctx)
        	=> VisitDataDefinitionLanguage(node, ctx);

        [DelegateRequest(0, 180, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateMethod(SqlCreateMethod node, TContext ctx)
        	=> BeforeChildrenDataDefinitionLanguage(node, ctx);

        [DelegateRequest(0, 180, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateMethod(SqlCreateMethod node, TContext ctx)
        	=> AfterChildrenDataDefinitionLanguage(node, ctx);

        [DelegateRequest(0, 180, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateMethod(SqlCreateMethod node, TContext ctx)
        	=> EnterNodeDataDefinitionLanguage(node, ctx);

        [DelegateRequest(0, 180, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateMethod(SqlCreateMethod node, TContext ctx)
        	=> ExitNodeDataDefinitionLanguage(node, ctx);

        [DelegateRequest(0, 181, VisitorRequest.Visit)]
        protected virtual void VisitCreateProcedure(SqlCreateProcedure node, TContext ctx)
        	=> VisitDataDefinitionLanguage(node, ctx);

        [DelegateRequest(0, 181, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateProcedure(SqlCreateProcedure node, TContext ctx)
        	=> BeforeChildrenDataDefinitionLanguage(node, ctx);

        [DelegateRequest(0, 181, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateProcedure(SqlCreateProcedure node, TContext ctx)
        	=> AfterChildrenDataDefinitionLanguage(node, ctx);

        [DelegateRequest(0, 181, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateProcedure(SqlCreateProcedure node, TContext ctx)
        	=> EnterNodeDataDefinitionLanguage(node, ctx);

        [DelegateRequest(0, 181, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateProcedure(SqlCreateProcedure node, TContext ctx)
        	=> ExitNodeDataDefinitionLanguage(node, ctx);

        [DelegateRequest(0, 182, VisitorRequest.Visit)]
        protected virtual void VisitCreateProcedureStart(SqlCreateProcedureStart node, TContext ctx)
        	=> VisitProcedureStart(node, ctx);

        [DelegateRequest(0, 182, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateProcedureStart(SqlCreateProcedureStart node, TContext ctx)
        	=> BeforeChildrenProcedureStart(node, ctx);

        [DelegateRequest(0, 182, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateProcedureStart(SqlCreateProcedureStart node, TContext ctx)
        	=> AfterChildrenProcedureStart(node, ctx);
     }
}
