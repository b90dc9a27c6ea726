using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Anonymous Enter Visit Delegate Derived from "WhitespacePostArgument"
    /// </summary>
    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWhitespacePostArgument(TdWhitespacePostArgument node, TContext ctx) =>
        EnterNodeCompound(node, ctx);
    /// <summary>
    /// Anonymous Exit Visit Delegate Derived from "WhitespacePostArgument"
    /// </summary>
    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWhitespacePostArgument(TdWhitespacePostArgument node, TContext ctx) =>
        ExitNodeCompound(node, ctx);




    /// <summary>
    /// Anonymous Visit Delegate Derived from "NamePreArgument"
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitNamePreArgument(TdNamePreArgument node, TContext ctx) =>
        VisitCompound(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "NamePreArgument"
    /// </summary>
    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNamePreArgument(TdNamePreArgument node, TContext ctx) =>
        BeforeChildrenCompound(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "NamePreArgument"
    /// </summary>
    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNamePreArgument(TdNamePreArgument node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);
    /// <summary>
    /// Anonymous Enter Visit Delegate Derived from "NamePreArgument"
    /// </summary>
    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNamePreArgument(TdNamePreArgument node, TContext ctx) =>
        EnterNodeCompound(node, ctx);
    /// <summary>
    /// Anonymous Exit Visit Delegate Derived from "NamePreArgument"
    /// </summary>
    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNamePreArgument(TdNamePreArgument node, TContext ctx) =>
        ExitNodeCompound(node, ctx);




    /// <summary>
    /// Anonymous Visit Delegate Derived from "OnPreArgument"
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitOnPreArgument(TdOnPreArgument node, TContext ctx) =>
        VisitCompound(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "OnPreArgument"
    /// </summary>
    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOnPreArgument(TdOnPreArgument node, TContext ctx) =>
        BeforeChildrenCompound(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "OnPreArgument"
    /// </summary>
    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOnPreArgument(TdOnPreArgument node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);
    /// <summary>
    /// Anonymous Enter Visit Delegate Derived from "OnPreArgument"
    /// </summary>
    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOnPreArgument(TdOnPreArgument node, TContext ctx) =>
        EnterNodeCompound(node, ctx);
    /// <summary>
    /// Anonymous Exit Visit Delegate Derived from "OnPreArgument"
    /// </summary>
    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOnPreArgument(TdOnPreArgument node, TContext ctx) =>
        ExitNodeCompound(node, ctx);




    /// <summary>
    /// Anonymous Visit Delegate Derived from "CharacterSubstrFunctionExpr"
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitCharacterSubstrFunctionExpr(TdCharacterSubstrFunctionExpr node, TContext ctx) =>
        VisitStringValueFunctionExpr(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "CharacterSubstrFunctionExpr"
    /// </summary>
    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCharacterSubstrFunctionExpr(TdCharacterSubstrFunctionExpr node, TContext ctx) =>
        BeforeChildrenStringValueFunctionExpr(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "CharacterSubstrFunctionExpr"
    /// </summary>
    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCharacterSubstrFunctionExpr(TdCharacterSubstrFunctionExpr node, TContext ctx) =>
        AfterChildrenStringValueFunctionExpr(node, ctx);
    /// <summary>
    /// Anonymous Enter Visit Delegate Derived from "CharacterSubstrFunctionExpr"
    /// </summary>
    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCharacterSubstrFunctionExpr(TdCharacterSubstrFunctionExpr node, TContext ctx) =>
        EnterNodeStringValueFunctionExpr(node, ctx);
    /// <summary>
    /// Anonymous Exit Visit Delegate Derived from "CharacterSubstrFunctionExpr"
    /// </summary>
    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCharacterSubstrFunctionExpr(TdCharacterSubstrFunctionExpr node, TContext ctx) =>
        ExitNodeStringValueFunctionExpr(node, ctx);




    /// <summary>
    /// Anonymous Visit Delegate Derived from "SubstrFunctionSeparator"
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitSubstrFunctionSeparator(TdSubstrFunctionSeparator node, TContext ctx) =>
        VisitCompound(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "SubstrFunctionSeparator"
    /// </summary>
    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSubstrFunctionSeparator(TdSubstrFunctionSeparator node, TContext ctx) =>
        BeforeChildrenCompound(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "SubstrFunctionSeparator"
    /// </summary>
    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSubstrFunctionSeparator(TdSubstrFunctionSeparator node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);
    /// <summary>
    /// Anonymous Enter Visit Delegate Derived from "SubstrFunctionSeparator"
    /// </summary>
    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSubstrFunctionSeparator(TdSubstrFunctionSeparator node, TContext ctx) =>
        EnterNodeCompound(node, ctx);
    /// <summary>
    /// Anonymous Exit Visit Delegate Derived from "SubstrFunctionSeparator"
    /// </summary>
    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSubstrFunctionSeparator(TdSubstrFunctionSeparator node, TContext ctx) =>
        ExitNodeCompound(node, ctx);




    /// <summary>
    /// Anonymous Visit Delegate Derived from "UserValueFunction"
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitUserValueFunction(TdUserValueFunction node, TContext ctx) =>
        VisitStringValueFunctionExpr(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "UserValueFunction"
    /// </summary>
    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUserValueFunction(TdUserValueFunction node, TContext ctx) =>
        BeforeChildrenStringValueFunctionExpr(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "UserValueFunction"
    /// </summary>
    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUserValueFunction(TdUserValueFunction node, TContext ctx) =>
        AfterChildrenStringValueFunctionExpr(node, ctx);
    /// <summary>
    /// Anonymous Enter Visit Delegate Derived from "UserValueFunction"
    /// </summary>
    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUserValueFunction(TdUserValueFunction node, TContext ctx) =>
        EnterNodeStringValueFunctionExpr(node, ctx);
    /// <summary>
    /// Anonymous Exit Visit Delegate Derived from "UserValueFunction"
    /// </summary>
    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUserValueFunction(TdUserValueFunction node, TContext ctx) =>
        ExitNodeStringValueFunctionExpr(node, ctx);




    /// <summary>
    /// Anonymous Visit Delegate Derived from "ByExpressionSequence"
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitByExpressionSequence(TdByExpressionSequence node, TContext ctx) =>
        VisitCompound(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "ByExpressionSequence"
    /// </summary>
    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenByExpressionSequence(TdByExpressionSequence node, TContext ctx) =>
        BeforeChildrenCompound(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "ByExpressionSequence"
    /// </summary>
    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenByExpressionSequence(TdByExpressionSequence node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);
    /// <summary>
    /// Anonymous Enter Visit Delegate Derived from "ByExpressionSequence"
    /// </summary>
    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeByExpressionSequence(TdByExpressionSequence node, TContext ctx) =>
        EnterNodeCompound(node, ctx);
    /// <summary>
    /// Anonymous Exit Visit Delegate Derived from "ByExpressionSequence"
    /// </summary>
    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeByExpressionSequence(TdByExpressionSequence node, TContext ctx) =>
        ExitNodeCompound(node, ctx);




    /// <summary>
    /// Anonymous Visit Delegate Derived from "ExecuteMap"
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitExecuteMap(TdExecuteMap node, TContext ctx) =>
        VisitCompound(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "ExecuteMap"
    /// </summary>
    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExecuteMap(TdExecuteMap node, TContext ctx) =>
        BeforeChildrenCompound(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "ExecuteMap"
    /// </summary>
    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExecuteMap(TdExecuteMap node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);
    /// <summary>
    /// Anonymous Enter Visit Delegate Derived from "ExecuteMap"
    /// </summary>
    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExecuteMap(TdExecuteMap node, TContext ctx) =>
        EnterNodeCompound(node, ctx);
    /// <summary>
    /// Anonymous Exit Visit Delegate Derived from "ExecuteMap"
    /// </summary>
    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExecuteMap(TdExecuteMap node, TContext ctx) =>
        ExitNodeCompound(node, ctx);




    /// <summary>
    /// Anonymous Visit Delegate Derived from "HashOrPartitionOrDimension"
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitHashOrPartitionOrDimension(TdHashOrPartitionOrDimension node, TContext ctx) =>
        VisitCompound(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "HashOrPartitionOrDimension"
    /// </summary>
    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHashOrPartitionOrDimension(TdHashOrPartitionOrDimension node, TContext ctx) =>
        BeforeChildrenCompound(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "HashOrPartitionOrDimension"
    /// </summary>
    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHashOrPartitionOrDimension(TdHashOrPartitionOrDimension node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);
    /// <summary>
    /// Anonymous Enter Visit Delegate Derived from "HashOrPartitionOrDimension"
    /// </summary>
    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHashOrPartitionOrDimension(TdHashOrPartitionOrDimension node, TContext ctx) =>
        EnterNodeCompound(node, ctx);
    /// <summary>
    /// Anonymous Exit Visit Delegate Derived from "HashOrPartitionOrDimension"
    /// </summary>
    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHashOrPartitionOrDimension(TdHashOrPartitionOrDimension node, TContext ctx) =>
        ExitNodeCompound(node, ctx);




    /// <summary>
    /// Anonymous Visit Delegate Derived from "OutTable"
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitOutTable(TdOutTable node, TContext ctx) =>
        VisitCompound(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "OutTable"
    /// </summary>
    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOutTable(TdOutTable node, TContext ctx) =>
        BeforeChildrenCompound(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "OutTable"
    /// </summary>
    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOutTable(TdOutTable node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);
    /// <summary>
    /// Anonymous Enter Visit Delegate Derived from "OutTable"
    /// </summary>
    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOutTable(TdOutTable node, TContext ctx) =>
        EnterNodeCompound(node, ctx);
    /// <summary>
    /// Anonymous Exit Visit Delegate Derived from "OutTable"
    /// </summary>
    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOutTable(TdOutTable node, TContext ctx) =>
        ExitNodeCompound(node, ctx);




    /// <summary>
    /// Anonymous Visit Delegate Derived from "OutTableSequence"
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitOutTableSequence(TdOutTableSequence node, TContext ctx) =>
        VisitCompound(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "OutTableSequence"
    /// </summary>
    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOutTableSequence(TdOutTableSequence node, TContext ctx) =>
        BeforeChildrenCompound(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "OutTableSequence"
    /// </summary>
    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOutTableSequence(TdOutTableSequence node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);
    /// <summary>
    /// Anonymous Enter Visit Delegate Derived from "OutTableSequence"
    /// </summary>
    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOutTableSequence(TdOutTableSequence node, TContext ctx) =>
        EnterNodeCompound(node, ctx);
    /// <summary>
    /// Anonymous Exit Visit Delegate Derived from "OutTableSequence"
    /// </summary>
    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOutTableSequence(TdOutTableSequence node, TContext ctx) =>
        ExitNodeCompound(node, ctx);




    /// <summary>
    /// Anonymous Visit Delegate Derived from "TableOperator"
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitTableOperator(TdTableOperator node, TContext ctx) =>
        VisitTableReference(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "TableOperator"
    /// </summary>
    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableOperator(TdTableOperator node, TContext ctx) =>
        BeforeChildrenTableReference(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "TableOperator"
    /// </summary>
    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableOperator(TdTableOperator node, TContext ctx) =>
        AfterChildrenTableReference(node, ctx);
    /// <summary>
    /// Anonymous Enter Visit Delegate Derived from "TableOperator"
    /// </summary>
    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableOperator(TdTableOperator node, TContext ctx) =>
        EnterNodeTableReference(node, ctx);
    /// <summary>
    /// Anonymous Exit Visit Delegate Derived from "TableOperator"
    /// </summary>
    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableOperator(TdTableOperator node, TContext ctx) =>
        ExitNodeTableReference(node, ctx);




    /// <summary>
    /// Anonymous Visit Delegate Derived from "TableOperatorOnClause"
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitTableOperatorOnClause(TdTableOperatorOnClause node, TContext ctx) =>
        VisitCompound(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "TableOperatorOnClause"
    /// </summary>
    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableOperatorOnClause(TdTableOperatorOnClause node, TContext ctx) =>
        BeforeChildrenCompound(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "TableOperatorOnClause"
    /// </summary>
    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableOperatorOnClause(TdTableOperatorOnClause node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);
    /// <summary>
    /// Anonymous Enter Visit Delegate Derived from "TableOperatorOnClause"
    /// </summary>
    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableOperatorOnClause(TdTableOperatorOnClause node, TContext ctx) =>
        EnterNodeCompound(node, ctx);
    /// <summary>
    /// Anonymous Exit Visit Delegate Derived from "TableOperatorOnClause"
    /// </summary>
    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableOperatorOnClause(TdTableOperatorOnClause node, TContext ctx) =>
        ExitNodeCompound(node, ctx);




    /// <summary>
    /// Anonymous Visit Delegate Derived from "CalcMatrix"
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitCalcMatrix(TdCalcMatrix node, TContext ctx) =>
        VisitTableReference(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "CalcMatrix"
    /// </summary>
    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCalcMatrix(TdCalcMatrix node, TContext ctx) =>
        BeforeChildrenTableReference(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "CalcMatrix"
    /// </summary>
    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCalcMatrix(TdCalcMatrix node, TContext ctx) =>
        AfterChildrenTableReference(node, ctx);
    /// <summary>
    /// Anonymous Enter Visit Delegate Derived from "CalcMatrix"
    /// </summary>
    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCalcMatrix(TdCalcMatrix node, TContext ctx) =>
        EnterNodeTableReference(node, ctx);
    /// <summary>
    /// Anonymous Exit Visit Delegate Derived from "CalcMatrix"
    /// </summary>
    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCalcMatrix(TdCalcMatrix node, TContext ctx) =>
        ExitNodeTableReference(node, ctx);




    /// <summary>
    /// Anonymous Visit Delegate Derived from "CalcType"
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitCalcType(TdCalcType node, TContext ctx) =>
        VisitCompound(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "CalcType"
    /// </summary>
    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCalcType(TdCalcType node, TContext ctx) =>
        BeforeChildrenCompound(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "CalcType"
    /// </summary>
    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCalcType(TdCalcType node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);
    /// <summary>
    /// Anonymous Enter Visit Delegate Derived from "CalcType"
    /// </summary>
    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCalcType(TdCalcType node, TContext ctx) =>
        EnterNodeCompound(node, ctx);
    /// <summary>
    /// Anonymous Exit Visit Delegate Derived from "CalcType"
    /// </summary>
    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCalcType(TdCalcType node, TContext ctx) =>
        ExitNodeCompound(node, ctx);




    /// <summary>
    /// Anonymous Visit Delegate Derived from "CharacterFunction"
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitCharacterFunction(TdCharacterFunction node, TContext ctx) =>
        VisitExpr(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "CharacterFunction"
    /// </summary>
    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCharacterFunction(TdCharacterFunction node, TContext ctx) =>
        BeforeChildrenExpr(node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "CharacterFunction"
    /// </summary>
    [DelegateRequest(VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCharacterFunction(TdCharacterFunction node, TContext ctx) =>
        AfterChildrenExpr(node, ctx);
    /// <summary>
    /// Anonymous Enter Visit Delegate Derived from "CharacterFunction"
    /// </summary>
    [DelegateRequest(VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCharacterFunction(TdCharacterFunction node, TContext ctx) =>
        EnterNodeExpr(node, ctx);
    /// <summary>
    /// Anonymous Exit Visit Delegate Derived from "CharacterFunction"
    /// </summary>
    [DelegateRequest(VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCharacterFunction(TdCharacterFunction node, TContext ctx) =>
        ExitNodeExpr(node, ctx);




    /// <summary>
    /// Anonymous Visit Delegate Derived from "ColumnNameDataType"
    /// </summary>
    [DelegateRequest(VisitorRequest.Visit)]
    protected virtual void VisitColumnNameDataType(TdColumnNameDataType node, TContext ctx) =>
        VisitColumnNameDataType((SqlColumnNameDataType)node, ctx);
    /// <summary>
    /// Anonymous Visit Delegate Derived from "ColumnNameDataType"
    /// </summary>
    [DelegateRequest(VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenColumnNameDataType(TdColumnNameDataType node, TContext ctx) =>
        BeforeChildrenColumnNameDataType((SqlColumnNameDataType)node, ctx);
}
