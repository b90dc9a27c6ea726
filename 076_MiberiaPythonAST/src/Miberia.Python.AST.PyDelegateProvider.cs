#pragma warning disable
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.Python.AST
{
    ///<remarks>
    /// This abstract class represents the empty version (context specific) 
    /// of the full python 3 grammar.
    /// Direct inheritance from Visitor not recommended.
    ///</remarks>
    public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext> {

        /// <summary>
        /// Visits elements before its children are visited.
        /// </summary>
        /// <param name="node">The PyDoubleStarKvpair node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necesary validation for the node, should be done in this method.
        /// </remarks>
        [DelegateRequest(325, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDoubleStarKvpair(PyDoubleStarKvpair node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements after its children are visited.
        /// </summary>
        /// <param name="node">The PyDoubleStarKvpair node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necssary process must take place in this method.
        /// </remarks>
        [DelegateRequest(325, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDoubleStarKvpair(PyDoubleStarKvpair node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode like a vertical visit.
        /// </summary>
        /// <param name="node">The PyDoubleStarKvpair node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(325, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDoubleStarKvpair(PyDoubleStarKvpair node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode after its child have been traversed.
        /// </summary>
        /// <param name="node">The PyDoubleStarKvpair node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(325, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDoubleStarKvpair(PyDoubleStarKvpair node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits atom.
        /// </summary>
        /// <param name="node">The PyExprAtom node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// None, Name, IntNumber, FloatNumber, ImagNumber, Complex, and Ellipsis are Leaf and they have no children.
        /// In some cases node could be null in cuz of the optional elements.
        /// <remarks>
        [DelegateRequest(326, VisitorRequest.Visit)]
        protected virtual void VisitExprAtom(PyExprAtom node, TContext ctx) {
            VisitExpr(node, ctx);
        }

        /// <summary>
        /// Visits elements before its children are visited.
        /// </summary>
        /// <param name="node">The PyExprAtom node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necesary validation for the node, should be done in this method.
        /// </remarks>
        [DelegateRequest(326, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprAtom(PyExprAtom node, TContext ctx) {
            BeforeChildrenExpr(node, ctx);
        }

        /// <summary>
        /// Visits elements after its children are visited.
        /// </summary>
        /// <param name="node">The PyExprAtom node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necssary process must take place in this method.
        /// </remarks>
        [DelegateRequest(326, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprAtom(PyExprAtom node, TContext ctx) {
            AfterChildrenExpr(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode like a vertical visit.
        /// </summary>
        /// <param name="node">The PyExprAtom node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(326, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprAtom(PyExprAtom node, TContext ctx) {
            EnterNodeExpr(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode after its child have been traversed.
        /// </summary>
        /// <param name="node">The PyExprAtom node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(326, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprAtom(PyExprAtom node, TContext ctx) {
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// Visits factor.
        /// </summary>
        /// <param name="node">The PyFactor node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// UnaryOperator is normalized to Arithmetic::UnaryMinus/Dot for the preferences 
        /// in the standard AST structure.
        /// <remarks>
        [DelegateRequest(327, VisitorRequest.Visit)]
        protected virtual void VisitFactor(PyFactor node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements before its children are visited.
        /// </summary>
        /// <param name="node">The PyFactor node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necesary validation for the node, should be done in this method.
        /// </remarks>
        [DelegateRequest(327, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFactor(PyFactor node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements after its children are visited.
        /// </summary>
        /// <param name="node">The PyFactor node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necssary process must take place in this method.
        /// </remarks>
        [DelegateRequest(327, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFactor(PyFactor node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode like a vertical visit.
        /// </summary>
        /// <param name="node">The PyFactor node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(327, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFactor(PyFactor node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode after its child have been traversed.
        /// </summary>
        /// <param name="node">The PyFactor node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(327, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFactor(PyFactor node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits Sum.
        /// </summary>
        /// <param name="node">The PySum node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// 2 Abstract Syntax Tree. The AST form is also used as the basis for the ASDL. In an AST, the composite nodes do not store any information that is already present in their child nodes.
        /// <remarks>
        [DelegateRequest(328, VisitorRequest.Visit)]
        protected virtual void VisitSum(PySum node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements before its children are visited.
        /// </summary>
        /// <param name="node">The PySum node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necesary validation for the node, should be done in this method.
        /// </remarks>
        [DelegateRequest(328, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSum(PySum node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements after its children are visited.
        /// </summary>
        /// <param name="node">The PySum node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necssary process must take place in this method.
        /// </remarks>
        [DelegateRequest(328, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSum(PySum node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode like a vertical visit.
        /// </summary>
        /// <param name="node">The PySum node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(328, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSum(PySum node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode after its child have been traversed.
        /// </summary>
        /// <param name="node">The PySum node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(328, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSum(PySum node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits term.
        /// </summary>
        /// <param name="node">The PyTerm node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// BinaryOperator is normalized to Arithmetic.
        /// <remarks>
        [DelegateRequest(329, VisitorRequest.Visit)]
        protected virtual void VisitTerm(PyTerm node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements before its children are visited.
        /// </summary>
        /// <param name="node">The PyTerm node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necesary validation for the node, should be done in this method.
        /// </remarks>
        [DelegateRequest(329, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTerm(PyTerm node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements after its children are visited.
        /// </summary>
        /// <param name="node">The PyTerm node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necssary process must take place in this method.
        /// </remarks>
        [DelegateRequest(329, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTerm(PyTerm node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode like a vertical visit.
        /// </summary>
        /// <param name="node">The PyTerm node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(329, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTerm(PyTerm node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode after its child have been traversed.
        /// </summary>
        /// <param name="node">The PyTerm node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(329, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTerm(PyTerm node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits BitwiseAnd.
        /// </summary>
        /// <param name="node">The PyBitwiseAnd node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// BinaryOperator is normalized to BitWise.
        /// <remarks>
        [DelegateRequest(330, VisitorRequest.Visit)]
        protected virtual void VisitBitwiseAnd(PyBitwiseAnd node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements before its children are visited.
        /// </summary>
        /// <param name="node">The PyBitwiseAnd node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necesary validation for the node, should be done in this method.
        /// </remarks>
        [DelegateRequest(330, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBitwiseAnd(PyBitwiseAnd node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements after its children are visited.
        /// </summary>
        /// <param name="node">The PyBitwiseAnd node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necssary process must take place in this method.
        /// </remarks>
        [DelegateRequest(330, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBitwiseAnd(PyBitwiseAnd node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode like a vertical visit.
        /// </summary>
        /// <param name="node">The PyBitwiseAnd node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(330, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBitwiseAnd(PyBitwiseAnd node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode after its child have been traversed.
        /// </summary>
        /// <param name="node">The PyBitwiseAnd node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(330, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBitwiseAnd(PyBitwiseAnd node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits BitwiseOr.
        /// </summary>
        /// <param name="node">The PyBitwiseOr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// BinaryOperator is normalized to BitWise.
        /// <remarks>
        [DelegateRequest(331, VisitorRequest.Visit)]
        protected virtual void VisitBitwiseOr(PyBitwiseOr node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements before its children are visited.
        /// </summary>
        /// <param name="node">The PyBitwiseOr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necesary validation for the node, should be done in this method.
        /// </remarks>
        [DelegateRequest(331, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBitwiseOr(PyBitwiseOr node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements after its children are visited.
        /// </summary>
        /// <param name="node">The PyBitwiseOr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necssary process must take place in this method.
        /// </remarks>
        [DelegateRequest(331, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBitwiseOr(PyBitwiseOr node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode like a vertical visit.
        /// </summary>
        /// <param name="node">The PyBitwiseOr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(331, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBitwiseOr(PyBitwiseOr node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode after its child have been traversed.
        /// </summary>
        /// <param name="node">The PyBitwiseOr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(331, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBitwiseOr(PyBitwiseOr node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits BitwiseXor.
        /// </summary>
        /// <param name="node">The PyBitwiseXor node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// BinaryOperator is normalized to BitWise.
        /// <remarks>
        [DelegateRequest(332, VisitorRequest.Visit)]
        protected virtual void VisitBitwiseXor(PyBitwiseXor node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements before its children are visited.
        /// </summary>
        /// <param name="node">The PyBitwiseXor node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necesary validation for the node, should be done in this method.
        /// </remarks>
        [DelegateRequest(332, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBitwiseXor(PyBitwiseXor node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements after its children are visited.
        /// </summary>
        /// <param name="node">The PyBitwiseXor node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necssary process must take place in this method.
        /// </remarks>
        [DelegateRequest(332, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBitwiseXor(PyBitwiseXor node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode like a vertical visit.
        /// </summary>
        /// <param name="node">The PyBitwiseXor node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(332, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBitwiseXor(PyBitwiseXor node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode after its child have been traversed.
        /// </summary>
        /// <param name="node">The PyBitwiseXor node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(332, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBitwiseXor(PyBitwiseXor node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits ShiftExpr.
        /// </summary>
        /// <param name="node">The PyShiftExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// BinaryOperator is normalized to BitWise.
        /// <remarks>
        [DelegateRequest(333, VisitorRequest.Visit)]
        protected virtual void VisitShiftExpr(PyShiftExpr node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements before its children are visited.
        /// </summary>
        /// <param name="node">The PyShiftExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necesary validation for the node, should be done in this method.
        /// </remarks>
        [DelegateRequest(333, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShiftExpr(PyShiftExpr node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements after its children are visited.
        /// </summary>
        /// <param name="node">The PyShiftExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necssary process must take place in this method.
        /// </remarks>
        [DelegateRequest(333, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShiftExpr(PyShiftExpr node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode like a vertical visit.
        /// </summary>
        /// <param name="node">The PyShiftExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(333, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShiftExpr(PyShiftExpr node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode after its child have been traversed.
        /// </summary>
        /// <param name="node">The PyShiftExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(333, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShiftExpr(PyShiftExpr node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits Inversion.
        /// </summary>
        /// <param name="node">The PyInversion node.</param>
        /// <param name="context">The class context.</param>
        [DelegateRequest(334, VisitorRequest.Visit)]
        protected virtual void VisitInversion(PyInversion node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements before its children are visited.
        /// </summary>
        /// <param name="node">The PyInversion node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necesary validation for the node, should be done in this method.
        /// </remarks>
        [DelegateRequest(334, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInversion(PyInversion node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements after its children are visited.
        /// </summary>
        /// <param name="node">The PyInversion node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necssary process must take place in this method.
        /// </remarks>
        [DelegateRequest(334, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInversion(PyInversion node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode like a vertical visit.
        /// </summary>
        /// <param name="node">The PyInversion node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(334, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInversion(PyInversion node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode after its child have been traversed.
        /// </summary>
        /// <param name="node">The PyInversion node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(334, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInversion(PyInversion node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits lambdef_nocond and typedargslist.
        /// </summary>
        /// <param name="node">The PyLambdaStarEtc node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Node for 311 varargslist, 311 typedargslist: lambdef_nocond and 311 typedargslist.
        /// <remarks>
        /// 9 LambdaStarEtc exists in PEG only.
        /// <remarks>
        [DelegateRequest(335, VisitorRequest.Visit)]
        protected virtual void VisitLambdaStarEtc(PyLambdaStarEtc node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements before its children are visited.
        /// </summary>
        /// <param name="node">The PyLambdaStarEtc node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necesary validation for the node, should be done in this method.
        /// </remarks>
        [DelegateRequest(335, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLambdaStarEtc(PyLambdaStarEtc node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements after its children are visited.
        /// </summary>
        /// <param name="node">The PyLambdaStarEtc node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necssary process must take place in this method.
        /// </remarks>
        [DelegateRequest(335, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLambdaStarEtc(PyLambdaStarEtc node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode like a vertical visit.
        /// </summary>
        /// <param name="node">The PyLambdaStarEtc node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(335, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLambdaStarEtc(PyLambdaStarEtc node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode after its child have been traversed.
        /// </summary>
        /// <param name="node">The PyLambdaStarEtc node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(335, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLambdaStarEtc(PyLambdaStarEtc node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits namedExpr.
        /// </summary>
        /// <param name="node">The PyNamedExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// 311 grammar was changed, See https://www.python.org/dev/peps/pep-0572/
        /// <remarks>
        [DelegateRequest(336, VisitorRequest.Visit)]
        protected virtual void VisitNamedExpr(PyNamedExpr node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements before its children are visited.
        /// </summary>
        /// <param name="node">The PyNamedExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necesary validation for the node, should be done in this method.
        /// </remarks>
        [DelegateRequest(336, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNamedExpr(PyNamedExpr node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements after its children are visited.
        /// </summary>
        /// <param name="node">The PyNamedExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necssary process must take place in this method.
        /// </remarks>
        [DelegateRequest(336, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNamedExpr(PyNamedExpr node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode like a vertical visit.
        /// </summary>
        /// <param name="node">The PyNamedExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(336, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNamedExpr(PyNamedExpr node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode after its child have been traversed.
        /// </summary>
        /// <param name="node">The PyNamedExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(336, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNamedExpr(PyNamedExpr node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits BinaryOpotation.
        /// </summary>
        /// <param name="node">The PyBinaryOperation node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Node for expression like Sum, Term, 
        /// <remarks>
        [DelegateRequest(337, VisitorRequest.Visit)]
        protected virtual void VisitBinaryOperation(PyBinaryOperation node, TContext ctx) {
            VisitExpr(node, ctx);
        }

        /// <summary>
        /// Visits elements before its children are visited.
        /// </summary>
        /// <param name="node">The PyBinaryOperation node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necesary validation for the node, should be done in this method.
        /// </remarks>
        [DelegateRequest(337, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBinaryOperation(PyBinaryOperation node, TContext ctx) {
            BeforeChildrenExpr(node, ctx);
        }

        /// <summary>
        /// Visits elements after its children are visited.
        /// </summary>
        /// <param name="node">The PyBinaryOperation node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necssary process must take place in this method.
        /// </remarks>
        [DelegateRequest(337, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBinaryOperation(PyBinaryOperation node, TContext ctx) {
            AfterChildrenExpr(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode like a vertical visit.
        /// </summary>
        /// <param name="node">The PyBinaryOperation node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(337, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBinaryOperation(PyBinaryOperation node, TContext ctx) {
            EnterNodeExpr(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode after its child have been traversed.
        /// </summary>
        /// <param name="node">The PyBinaryOperation node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(337, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBinaryOperation(PyBinaryOperation node, TContext ctx) {
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// Visits expression.
        /// </summary>
        /// <param name="node">The PyExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Base type for ExpOperation.
        /// <remarks>
        [DelegateRequest(338, VisitorRequest.Visit)]
        protected virtual void VisitExpr(PyExpr node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements before its children are visited.
        /// </summary>
        /// <param name="node">The PyExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necesary validation for the node, should be done in this method.
        /// </remarks>
        [DelegateRequest(338, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExpr(PyExpr node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements after its children are visited.
        /// </summary>
        /// <param name="node">The PyExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necssary process must take place in this method.
        /// </remarks>
        [DelegateRequest(338, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExpr(PyExpr node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode like a vertical visit.
        /// </summary>
        /// <param name="node">The PyExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(338, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExpr(PyExpr node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode after its child have been traversed.
        /// </summary>
        /// <param name="node">The PyExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(338, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExpr(PyExpr node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits UnaryOpotation.
        /// </summary>
        /// <param name="node">The PyUnaryOperation node.</param>
        /// <param name="context">The class context.</param>
        [DelegateRequest(339, VisitorRequest.Visit)]
        protected virtual void VisitUnaryOperation(PyUnaryOperation node, TContext ctx) {
            VisitExpr(node, ctx);
        }

        /// <summary>
        /// Visits elements before its children are visited.
        /// </summary>
        /// <param name="node">The PyUnaryOperation node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necesary validation for the node, should be done in this method.
        /// </remarks>
        [DelegateRequest(339, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnaryOperation(PyUnaryOperation node, TContext ctx) {
            BeforeChildrenExpr(node, ctx);
        }

        /// <summary>
        /// Visits elements after its children are visited.
        /// </summary>
        /// <param name="node">The PyUnaryOperation node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necssary process must take place in this method.
        /// </remarks>
        [DelegateRequest(339, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnaryOperation(PyUnaryOperation node, TContext ctx) {
            AfterChildrenExpr(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode like a vertical visit.
        /// </summary>
        /// <param name="node">The PyUnaryOperation node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(339, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnaryOperation(PyUnaryOperation node, TContext ctx) {
            EnterNodeExpr(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode after its child have been traversed.
        /// </summary>
        /// <param name="node">The PyUnaryOperation node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(339, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnaryOperation(PyUnaryOperation node, TContext ctx) {
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// Visits StarExpr.
        /// </summary>
        /// <param name="node">The PyStarExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// 8 Star (possibly used as an argument to a function call)
        /// <remarks>
        [DelegateRequest(340, VisitorRequest.Visit)]
        protected virtual void VisitStarExpr(PyStarExpr node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements before its children are visited.
        /// </summary>
        /// <param name="node">The PyStarExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necesary validation for the node, should be done in this method.
        /// </remarks>
        [DelegateRequest(340, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarExpr(PyStarExpr node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements after its children are visited.
        /// </summary>
        /// <param name="node">The PyStarExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necssary process must take place in this method.
        /// </remarks>
        [DelegateRequest(340, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarExpr(PyStarExpr node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode like a vertical visit.
        /// </summary>
        /// <param name="node">The PyStarExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(340, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarExpr(PyStarExpr node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode after its child have been traversed.
        /// </summary>
        /// <param name="node">The PyStarExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(340, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarExpr(PyStarExpr node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits StarNamedExpr.
        /// </summary>
        /// <param name="node">The PyStarNamedExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This grammar was not mentioned in the official documentation, 
        /// See https://www.python.org/dev/peps/pep-0448/
        /// <remarks>
        [DelegateRequest(341, VisitorRequest.Visit)]
        protected virtual void VisitStarNamedExpr(PyStarNamedExpr node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements before its children are visited.
        /// </summary>
        /// <param name="node">The PyStarNamedExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necesary validation for the node, should be done in this method.
        /// </remarks>
        [DelegateRequest(341, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarNamedExpr(PyStarNamedExpr node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements after its children are visited.
        /// </summary>
        /// <param name="node">The PyStarNamedExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necssary process must take place in this method.
        /// </remarks>
        [DelegateRequest(341, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarNamedExpr(PyStarNamedExpr node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode like a vertical visit.
        /// </summary>
        /// <param name="node">The PyStarNamedExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(341, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarNamedExpr(PyStarNamedExpr node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode after its child have been traversed.
        /// </summary>
        /// <param name="node">The PyStarNamedExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(341, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarNamedExpr(PyStarNamedExpr node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits TrailerExpr.
        /// </summary>
        /// <param name="node">The PyTrailerExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Node for all of the following: ArgList, Call, Subscript, Slice.
        /// Each type has a `raw_grammar` label within the grammar using the label. 
        /// <remarks>
        [DelegateRequest(342, VisitorRequest.Visit)]
        protected virtual void VisitTrailerExpr(PyTrailerExpr node, TContext ctx) {
            VisitExpr(node, ctx);
        }

        /// <summary>
        /// Visits elements before its children are visited.
        /// </summary>
        /// <param name="node">The PyTrailerExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necesary validation for the node, should be done in this method.
        /// </remarks>
        [DelegateRequest(342, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTrailerExpr(PyTrailerExpr node, TContext ctx) {
            BeforeChildrenExpr(node, ctx);
        }

        /// <summary>
        /// Visits elements after its children are visited.
        /// </summary>
        /// <param name="node">The PyTrailerExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necssary process must take place in this method.
        /// </remarks>
        [DelegateRequest(342, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTrailerExpr(PyTrailerExpr node, TContext ctx) {
            AfterChildrenExpr(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode like a vertical visit.
        /// </summary>
        /// <param name="node">The PyTrailerExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(342, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTrailerExpr(PyTrailerExpr node, TContext ctx) {
            EnterNodeExpr(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode after its child have been traversed.
        /// </summary>
        /// <param name="node">The PyTrailerExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(342, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTrailerExpr(PyTrailerExpr node, TContext ctx) {
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// Visits YieldExpr.
        /// </summary>
        /// <param name="node">The PyYieldExpr node.</param>
        /// <param name="context">The class context.</param>
        [DelegateRequest(343, VisitorRequest.Visit)]
        protected virtual void VisitYieldExpr(PyYieldExpr node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements before its children are visited.
        /// </summary>
        /// <param name="node">The PyYieldExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necesary validation for the node, should be done in this method.
        /// </remarks>
        [DelegateRequest(343, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenYieldExpr(PyYieldExpr node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits elements after its children are visited.
        /// </summary>
        /// <param name="node">The PyYieldExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necssary process must take place in this method.
        /// </remarks>
        [DelegateRequest(343, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenYieldExpr(PyYieldExpr node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode like a vertical visit.
        /// </summary>
        /// <param name="node">The PyYieldExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(343, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeYieldExpr(PyYieldExpr node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits CommonNode after its child have been traversed.
        /// </summary>
        /// <param name="node">The PyYieldExpr node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(343, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeYieldExpr(PyYieldExpr node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visits atom.
        /// </summary>
        /// <param name="node">The PyAtom node.</param>
        /// <param name="context">The class context.</param>
        [DelegateRequest(344, VisitorRequest.Visit)]
        protected virtual void VisitAtom(PyAtom node, TContext ctx) {
        }

        /// <summary>
        /// Visits elements before its children are visited.
        /// </summary>
        /// <param name="node">The PyAtom node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necesary validation for the node, should be done in this method.
        /// </remarks>
        [DelegateRequest(344, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtom(PyAtom node, TContext ctx) {
        }

        /// <summary>
        /// Visits elements after its children are visited.
        /// </summary>
        /// <param name="node">The PyAtom node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// Any necssary process must take place in this method.
        /// </remarks>
        [DelegateRequest(344, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtom(PyAtom node, TContext ctx) {
        }

        /// <summary>
        /// Visits CommonNode like a vertical visit.
        /// </summary>
        /// <param name="node">The PyAtom node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(344, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtom(PyAtom node, TContext ctx) {
        }

        /// <summary>
        /// Visits CommonNode after its child have been traversed.
        /// </summary>
        /// <param name="node">The PyAtom node.</param>
        /// <param name="context">The class context.</param>
        /// <remarks>
        /// This method should not deal with elements transformation.
        /// </remarks>
        [DelegateRequest(344, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtom(PyAtom node, TContext ctx) {
        }

    }
}
