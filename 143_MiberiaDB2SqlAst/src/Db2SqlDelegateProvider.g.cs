namespace Miberia.DB2.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Visitor;
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Miberia.AnsiSql.AST;
    
    public abstract partial class Db2DelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        [DelegateRequestAttribute(1, 167, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnderClause(Db2UnderClause node, TContext ctx)
        {
            EnterNodeTypedTableHierarchy(node, ctx);
        }
        [DelegateRequestAttribute(1, 167, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnderClause(Db2UnderClause node, TContext ctx)
        {
            ExitNodeTypedTableHierarchy(node, ctx);
        }
        [DelegateRequestAttribute(1, 168, VisitorRequest.Visit)]
        protected virtual void VisitWithOptions(Db2WithOptions node, TContext ctx)
        {
            VisitTypedElement(node, ctx);
        }
        [DelegateRequestAttribute(1, 168, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithOptions(Db2WithOptions node, TContext ctx)
        {
            BeforeChildrenTypedElement(node, ctx);
        }
        [DelegateRequestAttribute(1, 168, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithOptions(Db2WithOptions node, TContext ctx)
        {
            AfterChildrenTypedElement(node, ctx);
        }
        [DelegateRequestAttribute(1, 168, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithOptions(Db2WithOptions node, TContext ctx)
        {
            EnterNodeTypedElement(node, ctx);
        }
        [DelegateRequestAttribute(1, 168, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithOptions(Db2WithOptions node, TContext ctx)
        {
            ExitNodeTypedElement(node, ctx);
        }
        [DelegateRequestAttribute(1, 169, VisitorRequest.Visit)]
        protected virtual void VisitWithReplace(Db2WithReplace node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 169, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithReplace(Db2WithReplace node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 169, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithReplace(Db2WithReplace node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 169, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithReplace(Db2WithReplace node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 169, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithReplace(Db2WithReplace node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 170, VisitorRequest.Visit)]
        protected virtual void VisitCreateDistinctTypeStart(Db2CreateDistinctTypeStart node, TContext ctx)
        {
            VisitCreateTypeStart(node, ctx);
        }
        [DelegateRequestAttribute(1, 170, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateDistinctTypeStart(Db2CreateDistinctTypeStart node, TContext ctx)
        {
            BeforeChildrenCreateTypeStart(node, ctx);
        }
        [DelegateRequestAttribute(1, 170, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateDistinctTypeStart(Db2CreateDistinctTypeStart node, TContext ctx)
        {
            AfterChildrenCreateTypeStart(node, ctx);
        }
        [DelegateRequestAttribute(1, 170, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateDistinctTypeStart(Db2CreateDistinctTypeStart node, TContext ctx)
        {
            EnterNodeCreateTypeStart(node, ctx);
        }
        [DelegateRequestAttribute(1, 170, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateDistinctTypeStart(Db2CreateDistinctTypeStart node, TContext ctx)
        {
            ExitNodeCreateTypeStart(node, ctx);
        }
        [DelegateRequestAttribute(1, 171, VisitorRequest.Visit)]
        protected virtual void VisitWithComparisonsOption(Db2WithComparisonsOption node, TContext ctx)
        {
            VisitCreateTypeBaseOption(node, ctx);
        }
        [DelegateRequestAttribute(1, 171, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithComparisonsOption(Db2WithComparisonsOption node, TContext ctx)
        {
            BeforeChildrenCreateTypeBaseOption(node, ctx);
        }
        [DelegateRequestAttribute(1, 171, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithComparisonsOption(Db2WithComparisonsOption node, TContext ctx)
        {
            AfterChildrenCreateTypeBaseOption(node, ctx);
        }
        [DelegateRequestAttribute(1, 171, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithComparisonsOption(Db2WithComparisonsOption node, TContext ctx)
        {
            EnterNodeCreateTypeBaseOption(node, ctx);
        }
        [DelegateRequestAttribute(1, 171, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithComparisonsOption(Db2WithComparisonsOption node, TContext ctx)
        {
            ExitNodeCreateTypeBaseOption(node, ctx);
        }
        [DelegateRequestAttribute(1, 172, VisitorRequest.Visit)]
        protected virtual void VisitColumnOptionReadOnly(Db2ColumnOptionReadOnly node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 172, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnOptionReadOnly(Db2ColumnOptionReadOnly node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 172, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnOptionReadOnly(Db2ColumnOptionReadOnly node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 172, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnOptionReadOnly(Db2ColumnOptionReadOnly node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 172, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnOptionReadOnly(Db2ColumnOptionReadOnly node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 173, VisitorRequest.Visit)]
        protected virtual void VisitOfTypeViewDefinition(Db2OfTypeViewDefinition node, TContext ctx)
        {
            VisitViewSpecification(node, ctx);
        }
        [DelegateRequestAttribute(1, 173, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOfTypeViewDefinition(Db2OfTypeViewDefinition node, TContext ctx)
        {
            BeforeChildrenViewSpecification(node, ctx);
        }
        [DelegateRequestAttribute(1, 173, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOfTypeViewDefinition(Db2OfTypeViewDefinition node, TContext ctx)
        {
            AfterChildrenViewSpecification(node, ctx);
        }
        [DelegateRequestAttribute(1, 173, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOfTypeViewDefinition(Db2OfTypeViewDefinition node, TContext ctx)
        {
            EnterNodeViewSpecification(node, ctx);
        }
        [DelegateRequestAttribute(1, 173, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOfTypeViewDefinition(Db2OfTypeViewDefinition node, TContext ctx)
        {
            ExitNodeViewSpecification(node, ctx);
        }
        [DelegateRequestAttribute(1, 174, VisitorRequest.Visit)]
        protected virtual void VisitRootViewDefinition(Db2RootViewDefinition node, TContext ctx)
        {
            VisitViewDefinition(node, ctx);
        }
        [DelegateRequestAttribute(1, 174, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRootViewDefinition(Db2RootViewDefinition node, TContext ctx)
        {
            BeforeChildrenViewDefinition(node, ctx);
        }
        [DelegateRequestAttribute(1, 174, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRootViewDefinition(Db2RootViewDefinition node, TContext ctx)
        {
            AfterChildrenViewDefinition(node, ctx);
        }
        [DelegateRequestAttribute(1, 174, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRootViewDefinition(Db2RootViewDefinition node, TContext ctx)
        {
            EnterNodeViewDefinition(node, ctx);
        }
        [DelegateRequestAttribute(1, 174, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRootViewDefinition(Db2RootViewDefinition node, TContext ctx)
        {
            ExitNodeViewDefinition(node, ctx);
        }
        [DelegateRequestAttribute(1, 175, VisitorRequest.Visit)]
        protected virtual void VisitSubViewDefinition(Db2SubViewDefinition node, TContext ctx)
        {
            VisitViewDefinition(node, ctx);
        }
        [DelegateRequestAttribute(1, 175, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSubViewDefinition(Db2SubViewDefinition node, TContext ctx)
        {
            BeforeChildrenViewDefinition(node, ctx);
        }
        [DelegateRequestAttribute(1, 175, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSubViewDefinition(Db2SubViewDefinition node, TContext ctx)
        {
            AfterChildrenViewDefinition(node, ctx);
        }
        [DelegateRequestAttribute(1, 175, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSubViewDefinition(Db2SubViewDefinition node, TContext ctx)
        {
            EnterNodeViewDefinition(node, ctx);
        }
        [DelegateRequestAttribute(1, 175, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSubViewDefinition(Db2SubViewDefinition node, TContext ctx)
        {
            ExitNodeViewDefinition(node, ctx);
        }
        [DelegateRequestAttribute(1, 176, VisitorRequest.Visit)]
        protected virtual void VisitWithRowMovement(Db2WithRowMovement node, TContext ctx)
        {
            VisitViewOption(node, ctx);
        }
        [DelegateRequestAttribute(1, 176, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithRowMovement(Db2WithRowMovement node, TContext ctx)
        {
            BeforeChildrenViewOption(node, ctx);
        }
        [DelegateRequestAttribute(1, 176, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithRowMovement(Db2WithRowMovement node, TContext ctx)
        {
            AfterChildrenViewOption(node, ctx);
        }
        [DelegateRequestAttribute(1, 176, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithRowMovement(Db2WithRowMovement node, TContext ctx)
        {
            EnterNodeViewOption(node, ctx);
        }
        [DelegateRequestAttribute(1, 176, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithRowMovement(Db2WithRowMovement node, TContext ctx)
        {
            ExitNodeViewOption(node, ctx);
        }
        [DelegateRequestAttribute(1, 177, VisitorRequest.Visit)]
        protected virtual void VisitAnchoredDataType(Db2AnchoredDataType node, TContext ctx)
        {
            VisitDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 177, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnchoredDataType(Db2AnchoredDataType node, TContext ctx)
        {
            BeforeChildrenDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 177, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnchoredDataType(Db2AnchoredDataType node, TContext ctx)
        {
            AfterChildrenDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 177, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnchoredDataType(Db2AnchoredDataType node, TContext ctx)
        {
            EnterNodeDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 177, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnchoredDataType(Db2AnchoredDataType node, TContext ctx)
        {
            ExitNodeDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 178, VisitorRequest.Visit)]
        protected virtual void VisitArrayDataType(Db2ArrayDataType node, TContext ctx)
        {
            VisitDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 178, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArrayDataType(Db2ArrayDataType node, TContext ctx)
        {
            BeforeChildrenDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 178, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArrayDataType(Db2ArrayDataType node, TContext ctx)
        {
            AfterChildrenDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 178, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArrayDataType(Db2ArrayDataType node, TContext ctx)
        {
            EnterNodeDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 178, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArrayDataType(Db2ArrayDataType node, TContext ctx)
        {
            ExitNodeDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 179, VisitorRequest.Visit)]
        protected virtual void VisitDistinctDataType(Db2DistinctDataType node, TContext ctx)
        {
            VisitDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 179, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDistinctDataType(Db2DistinctDataType node, TContext ctx)
        {
            BeforeChildrenDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 179, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDistinctDataType(Db2DistinctDataType node, TContext ctx)
        {
            AfterChildrenDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 179, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDistinctDataType(Db2DistinctDataType node, TContext ctx)
        {
            EnterNodeDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 179, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDistinctDataType(Db2DistinctDataType node, TContext ctx)
        {
            ExitNodeDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 180, VisitorRequest.Visit)]
        protected virtual void VisitGraphicType(Db2GraphicType node, TContext ctx)
        {
            VisitDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 180, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGraphicType(Db2GraphicType node, TContext ctx)
        {
            BeforeChildrenDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 180, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGraphicType(Db2GraphicType node, TContext ctx)
        {
            AfterChildrenDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 180, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGraphicType(Db2GraphicType node, TContext ctx)
        {
            EnterNodeDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 180, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGraphicType(Db2GraphicType node, TContext ctx)
        {
            ExitNodeDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 181, VisitorRequest.Visit)]
        protected virtual void VisitLengthUnit(Db2LengthUnit node, TContext ctx)
        {
            VisitLengthUnitBase(node, ctx);
        }
        [DelegateRequestAttribute(1, 181, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLengthUnit(Db2LengthUnit node, TContext ctx)
        {
            BeforeChildrenLengthUnitBase(node, ctx);
        }
        [DelegateRequestAttribute(1, 181, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLengthUnit(Db2LengthUnit node, TContext ctx)
        {
            AfterChildrenLengthUnitBase(node, ctx);
        }
        [DelegateRequestAttribute(1, 181, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLengthUnit(Db2LengthUnit node, TContext ctx)
        {
            EnterNodeLengthUnitBase(node, ctx);
        }
        [DelegateRequestAttribute(1, 181, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLengthUnit(Db2LengthUnit node, TContext ctx)
        {
            ExitNodeLengthUnitBase(node, ctx);
        }
        [DelegateRequestAttribute(1, 182, VisitorRequest.Visit)]
        protected virtual void VisitLongDataType(Db2LongDataType node, TContext ctx)
        {
            VisitDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 182, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLongDataType(Db2LongDataType node, TContext ctx)
        {
            BeforeChildrenDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 182, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLongDataType(Db2LongDataType node, TContext ctx)
        {
            AfterChildrenDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 182, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLongDataType(Db2LongDataType node, TContext ctx)
        {
            EnterNodeDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 182, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLongDataType(Db2LongDataType node, TContext ctx)
        {
            ExitNodeDataType(node, ctx);
        }
        [DelegateRequestAttribute(1, 183, VisitorRequest.Visit)]
        protected virtual void VisitParenthesizedTypedColumnList(Db2ParenthesizedTypedColumnList node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 183, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParenthesizedTypedColumnList(Db2ParenthesizedTypedColumnList node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 183, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParenthesizedTypedColumnList(Db2ParenthesizedTypedColumnList node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 183, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParenthesizedTypedColumnList(Db2ParenthesizedTypedColumnList node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 183, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParenthesizedTypedColumnList(Db2ParenthesizedTypedColumnList node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
	}
}
