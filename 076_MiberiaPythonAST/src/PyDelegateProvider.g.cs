#pragma warning disable CS8618, CS0169, CS0114, CS0162


namespace Miberia.Python.AST
{
    public abstract partial class PyDelegateProvider<TContext>
    {
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 84, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] protected virtual void AfterChildrenListExpr(PyListExpr node, TContext ctx)
        {
            AfterChildrenExprAtom(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 84, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] protected virtual void EnterNodeListExpr(PyListExpr node, TContext ctx)
        {
            EnterNodeExprAtom(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 84, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] protected virtual void ExitNodeListExpr(PyListExpr node, TContext ctx)
        {
            ExitNodeExprAtom(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 85, Zenletia.Common.Visitor.VisitorRequest.Visit)] protected virtual void VisitSimpleLiteralExpr(PySimpleLiteralExpr node, TContext ctx)
        {
            VisitExprAtom(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 85, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] protected virtual void BeforeChildrenSimpleLiteralExpr(PySimpleLiteralExpr node, TContext ctx)
        {
            BeforeChildrenExprAtom(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 85, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] protected virtual void AfterChildrenSimpleLiteralExpr(PySimpleLiteralExpr node, TContext ctx)
        {
            AfterChildrenExprAtom(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 85, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] protected virtual void EnterNodeSimpleLiteralExpr(PySimpleLiteralExpr node, TContext ctx)
        {
            EnterNodeExprAtom(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 85, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] protected virtual void ExitNodeSimpleLiteralExpr(PySimpleLiteralExpr node, TContext ctx)
        {
            ExitNodeExprAtom(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 86, Zenletia.Common.Visitor.VisitorRequest.Visit)] protected virtual void VisitSingleAccess(PySingleAccess node, TContext ctx)
        {
            VisitExprAtom(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 86, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] protected virtual void BeforeChildrenSingleAccess(PySingleAccess node, TContext ctx)
        {
            BeforeChildrenExprAtom(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 86, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] protected virtual void AfterChildrenSingleAccess(PySingleAccess node, TContext ctx)
        {
            AfterChildrenExprAtom(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 86, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] protected virtual void EnterNodeSingleAccess(PySingleAccess node, TContext ctx)
        {
            EnterNodeExprAtom(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 86, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] protected virtual void ExitNodeSingleAccess(PySingleAccess node, TContext ctx)
        {
            ExitNodeExprAtom(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 87, Zenletia.Common.Visitor.VisitorRequest.Visit)] protected virtual void VisitTupleExpr(PyTupleExpr node, TContext ctx)
        {
            VisitExprAtom(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 87, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] protected virtual void BeforeChildrenTupleExpr(PyTupleExpr node, TContext ctx)
        {
            BeforeChildrenExprAtom(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 87, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] protected virtual void AfterChildrenTupleExpr(PyTupleExpr node, TContext ctx)
        {
            AfterChildrenExprAtom(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 87, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] protected virtual void EnterNodeTupleExpr(PyTupleExpr node, TContext ctx)
        {
            EnterNodeExprAtom(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 87, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] protected virtual void ExitNodeTupleExpr(PyTupleExpr node, TContext ctx)
        {
            ExitNodeExprAtom(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 88, Zenletia.Common.Visitor.VisitorRequest.Visit)] protected virtual void VisitDoubleStarFactor(PyDoubleStarFactor node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 88, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] protected virtual void BeforeChildrenDoubleStarFactor(PyDoubleStarFactor node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 88, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] protected virtual void AfterChildrenDoubleStarFactor(PyDoubleStarFactor node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 88, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] protected virtual void EnterNodeDoubleStarFactor(PyDoubleStarFactor node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 88, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] protected virtual void ExitNodeDoubleStarFactor(PyDoubleStarFactor node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 89, Zenletia.Common.Visitor.VisitorRequest.Visit)] protected virtual void VisitFactorOp(PyFactorOp node, TContext ctx)
        {
            VisitFactor(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 89, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] protected virtual void BeforeChildrenFactorOp(PyFactorOp node, TContext ctx)
        {
            BeforeChildrenFactor(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 89, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] protected virtual void AfterChildrenFactorOp(PyFactorOp node, TContext ctx)
        {
            AfterChildrenFactor(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 89, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] protected virtual void EnterNodeFactorOp(PyFactorOp node, TContext ctx)
        {
            EnterNodeFactor(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 89, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] protected virtual void ExitNodeFactorOp(PyFactorOp node, TContext ctx)
        {
            ExitNodeFactor(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 90, Zenletia.Common.Visitor.VisitorRequest.Visit)] protected virtual void VisitFactorPower(PyFactorPower node, TContext ctx)
        {
            VisitFactor(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 90, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] protected virtual void BeforeChildrenFactorPower(PyFactorPower node, TContext ctx)
        {
            BeforeChildrenFactor(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 90, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] protected virtual void AfterChildrenFactorPower(PyFactorPower node, TContext ctx)
        {
            AfterChildrenFactor(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 90, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] protected virtual void EnterNodeFactorPower(PyFactorPower node, TContext ctx)
        {
            EnterNodeFactor(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 90, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] protected virtual void ExitNodeFactorPower(PyFactorPower node, TContext ctx)
        {
            ExitNodeFactor(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 91, Zenletia.Common.Visitor.VisitorRequest.Visit)] protected virtual void VisitPower(PyPower node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 91, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] protected virtual void BeforeChildrenPower(PyPower node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 91, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] protected virtual void AfterChildrenPower(PyPower node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 91, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] protected virtual void EnterNodePower(PyPower node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 91, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] protected virtual void ExitNodePower(PyPower node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 92, Zenletia.Common.Visitor.VisitorRequest.Visit)] protected virtual void VisitSumOpTerm(PySumOpTerm node, TContext ctx)
        {
            VisitSum(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 92, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] protected virtual void BeforeChildrenSumOpTerm(PySumOpTerm node, TContext ctx)
        {
            BeforeChildrenSum(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 92, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] protected virtual void AfterChildrenSumOpTerm(PySumOpTerm node, TContext ctx)
        {
            AfterChildrenSum(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 92, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] protected virtual void EnterNodeSumOpTerm(PySumOpTerm node, TContext ctx)
        {
            EnterNodeSum(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 92, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] protected virtual void ExitNodeSumOpTerm(PySumOpTerm node, TContext ctx)
        {
            ExitNodeSum(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 93, Zenletia.Common.Visitor.VisitorRequest.Visit)] protected virtual void VisitSumTerm(PySumTerm node, TContext ctx)
        {
            VisitSum(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 93, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] protected virtual void BeforeChildrenSumTerm(PySumTerm node, TContext ctx)
        {
            BeforeChildrenSum(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 93, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] protected virtual void AfterChildrenSumTerm(PySumTerm node, TContext ctx)
        {
            AfterChildrenSum(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 93, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] protected virtual void EnterNodeSumTerm(PySumTerm node, TContext ctx)
        {
            EnterNodeSum(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 93, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] protected virtual void ExitNodeSumTerm(PySumTerm node, TContext ctx)
        {
            ExitNodeSum(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 94, Zenletia.Common.Visitor.VisitorRequest.Visit)] protected virtual void VisitTermFactor(PyTermFactor node, TContext ctx)
        {
            VisitTerm(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 94, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] protected virtual void BeforeChildrenTermFactor(PyTermFactor node, TContext ctx)
        {
            BeforeChildrenTerm(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 94, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] protected virtual void AfterChildrenTermFactor(PyTermFactor node, TContext ctx)
        {
            AfterChildrenTerm(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 94, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] protected virtual void EnterNodeTermFactor(PyTermFactor node, TContext ctx)
        {
            EnterNodeTerm(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 94, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] protected virtual void ExitNodeTermFactor(PyTermFactor node, TContext ctx)
        {
            ExitNodeTerm(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 95, Zenletia.Common.Visitor.VisitorRequest.Visit)] protected virtual void VisitTermOpFactor(PyTermOpFactor node, TContext ctx)
        {
            VisitTerm(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 95, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] protected virtual void BeforeChildrenTermOpFactor(PyTermOpFactor node, TContext ctx)
        {
            BeforeChildrenTerm(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 95, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] protected virtual void AfterChildrenTermOpFactor(PyTermOpFactor node, TContext ctx)
        {
            AfterChildrenTerm(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 95, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] protected virtual void EnterNodeTermOpFactor(PyTermOpFactor node, TContext ctx)
        {
            EnterNodeTerm(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 95, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] protected virtual void ExitNodeTermOpFactor(PyTermOpFactor node, TContext ctx)
        {
            ExitNodeTerm(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 96, Zenletia.Common.Visitor.VisitorRequest.Visit)] protected virtual void VisitBitwiseAndOpShift(PyBitwiseAndOpShift node, TContext ctx)
        {
            VisitBitwiseAnd(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 96, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] protected virtual void BeforeChildrenBitwiseAndOpShift(PyBitwiseAndOpShift node, TContext ctx)
        {
            BeforeChildrenBitwiseAnd(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 96, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] protected virtual void AfterChildrenBitwiseAndOpShift(PyBitwiseAndOpShift node, TContext ctx)
        {
            AfterChildrenBitwiseAnd(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 96, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] protected virtual void EnterNodeBitwiseAndOpShift(PyBitwiseAndOpShift node, TContext ctx)
        {
            EnterNodeBitwiseAnd(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 96, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] protected virtual void ExitNodeBitwiseAndOpShift(PyBitwiseAndOpShift node, TContext ctx)
        {
            ExitNodeBitwiseAnd(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 97, Zenletia.Common.Visitor.VisitorRequest.Visit)] protected virtual void VisitBitwiseAndShift(PyBitwiseAndShift node, TContext ctx)
        {
            VisitBitwiseAnd(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 97, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] protected virtual void BeforeChildrenBitwiseAndShift(PyBitwiseAndShift node, TContext ctx)
        {
            BeforeChildrenBitwiseAnd(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 97, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] protected virtual void AfterChildrenBitwiseAndShift(PyBitwiseAndShift node, TContext ctx)
        {
            AfterChildrenBitwiseAnd(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 97, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] protected virtual void EnterNodeBitwiseAndShift(PyBitwiseAndShift node, TContext ctx)
        {
            EnterNodeBitwiseAnd(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 97, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] protected virtual void ExitNodeBitwiseAndShift(PyBitwiseAndShift node, TContext ctx)
        {
            ExitNodeBitwiseAnd(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 98, Zenletia.Common.Visitor.VisitorRequest.Visit)] protected virtual void VisitBitwiseOrOpXor(PyBitwiseOrOpXor node, TContext ctx)
        {
            VisitBitwiseOr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 98, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] protected virtual void BeforeChildrenBitwiseOrOpXor(PyBitwiseOrOpXor node, TContext ctx)
        {
            BeforeChildrenBitwiseOr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 98, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] protected virtual void AfterChildrenBitwiseOrOpXor(PyBitwiseOrOpXor node, TContext ctx)
        {
            AfterChildrenBitwiseOr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 98, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] protected virtual void EnterNodeBitwiseOrOpXor(PyBitwiseOrOpXor node, TContext ctx)
        {
            EnterNodeBitwiseOr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 98, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] protected virtual void ExitNodeBitwiseOrOpXor(PyBitwiseOrOpXor node, TContext ctx)
        {
            ExitNodeBitwiseOr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 99, Zenletia.Common.Visitor.VisitorRequest.Visit)] protected virtual void VisitBitwiseOrXor(PyBitwiseOrXor node, TContext ctx)
        {
            VisitBitwiseOr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 99, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] protected virtual void BeforeChildrenBitwiseOrXor(PyBitwiseOrXor node, TContext ctx)
        {
            BeforeChildrenBitwiseOr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 99, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] protected virtual void AfterChildrenBitwiseOrXor(PyBitwiseOrXor node, TContext ctx)
        {
            AfterChildrenBitwiseOr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 99, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] protected virtual void EnterNodeBitwiseOrXor(PyBitwiseOrXor node, TContext ctx)
        {
            EnterNodeBitwiseOr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 99, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] protected virtual void ExitNodeBitwiseOrXor(PyBitwiseOrXor node, TContext ctx)
        {
            ExitNodeBitwiseOr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 100, Zenletia.Common.Visitor.VisitorRequest.Visit)] protected virtual void VisitBitwiseXorAnd(PyBitwiseXorAnd node, TContext ctx)
        {
            VisitBitwiseXor(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 100, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] protected virtual void BeforeChildrenBitwiseXorAnd(PyBitwiseXorAnd node, TContext ctx)
        {
            BeforeChildrenBitwiseXor(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 100, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] protected virtual void AfterChildrenBitwiseXorAnd(PyBitwiseXorAnd node, TContext ctx)
        {
            AfterChildrenBitwiseXor(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 100, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] protected virtual void EnterNodeBitwiseXorAnd(PyBitwiseXorAnd node, TContext ctx)
        {
            EnterNodeBitwiseXor(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 100, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] protected virtual void ExitNodeBitwiseXorAnd(PyBitwiseXorAnd node, TContext ctx)
        {
            ExitNodeBitwiseXor(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 101, Zenletia.Common.Visitor.VisitorRequest.Visit)] protected virtual void VisitBitwiseXorOpAnd(PyBitwiseXorOpAnd node, TContext ctx)
        {
            VisitBitwiseXor(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 101, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] protected virtual void BeforeChildrenBitwiseXorOpAnd(PyBitwiseXorOpAnd node, TContext ctx)
        {
            BeforeChildrenBitwiseXor(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 101, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] protected virtual void AfterChildrenBitwiseXorOpAnd(PyBitwiseXorOpAnd node, TContext ctx)
        {
            AfterChildrenBitwiseXor(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 101, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] protected virtual void EnterNodeBitwiseXorOpAnd(PyBitwiseXorOpAnd node, TContext ctx)
        {
            EnterNodeBitwiseXor(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 101, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] protected virtual void ExitNodeBitwiseXorOpAnd(PyBitwiseXorOpAnd node, TContext ctx)
        {
            ExitNodeBitwiseXor(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 102, Zenletia.Common.Visitor.VisitorRequest.Visit)] protected virtual void VisitShiftExprOpSum(PyShiftExprOpSum node, TContext ctx)
        {
            VisitShiftExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 102, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] protected virtual void BeforeChildrenShiftExprOpSum(PyShiftExprOpSum node, TContext ctx)
        {
            BeforeChildrenShiftExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 102, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] protected virtual void AfterChildrenShiftExprOpSum(PyShiftExprOpSum node, TContext ctx)
        {
            AfterChildrenShiftExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 102, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] protected virtual void EnterNodeShiftExprOpSum(PyShiftExprOpSum node, TContext ctx)
        {
            EnterNodeShiftExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 102, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] protected virtual void ExitNodeShiftExprOpSum(PyShiftExprOpSum node, TContext ctx)
        {
            ExitNodeShiftExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 103, Zenletia.Common.Visitor.VisitorRequest.Visit)] protected virtual void VisitShiftExprSum(PyShiftExprSum node, TContext ctx)
        {
            VisitShiftExpr(node, ctx);
        }

    }
}
