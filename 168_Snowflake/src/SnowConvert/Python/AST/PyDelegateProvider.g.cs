namespace Snowflake.SnowConvert.Python.AST
{
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        [DelegateRequest(0, 341, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePatterns(PyPatterns node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 342, VisitorRequest.Visit)]
        protected virtual void VisitSubjectExpr(PySubjectExpr node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 342, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSubjectExpr(PySubjectExpr node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 342, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSubjectExpr(PySubjectExpr node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 342, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSubjectExpr(PySubjectExpr node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 342, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSubjectExpr(PySubjectExpr node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 343, VisitorRequest.Visit)]
        protected virtual void VisitSequencePattern(PySequencePattern node, TContext ctx) => VisitClosedPattern(node, ctx);
        [DelegateRequest(0, 343, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSequencePattern(PySequencePattern node, TContext ctx) => BeforeChildrenClosedPattern(node, ctx);
        [DelegateRequest(0, 343, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSequencePattern(PySequencePattern node, TContext ctx) => AfterChildrenClosedPattern(node, ctx);
        [DelegateRequest(0, 343, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSequencePattern(PySequencePattern node, TContext ctx) => EnterNodeClosedPattern(node, ctx);
        [DelegateRequest(0, 343, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSequencePattern(PySequencePattern node, TContext ctx) => ExitNodeClosedPattern(node, ctx);
        [DelegateRequest(0, 344, VisitorRequest.Visit)]
        protected virtual void VisitStarPattern(PyStarPattern node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 344, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarPattern(PyStarPattern node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 344, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarPattern(PyStarPattern node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 344, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarPattern(PyStarPattern node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 344, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarPattern(PyStarPattern node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 345, VisitorRequest.Visit)]
        protected virtual void VisitAtom(PyAtom node, TContext ctx) {}
        [DelegateRequest(0, 345, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtom(PyAtom node, TContext ctx) {}
        [DelegateRequest(0, 345, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtom(PyAtom node, TContext ctx) {}
        [DelegateRequest(0, 345, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtom(PyAtom node, TContext ctx) {}
        [DelegateRequest(0, 345, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtom(PyAtom node, TContext ctx) {}
        [DelegateRequest(0, 346, VisitorRequest.Visit)]
        protected virtual void VisitComment(PyComment node, TContext ctx) {}
        [DelegateRequest(0, 346, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComment(PyComment node, TContext ctx) {}
        [DelegateRequest(0, 346, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComment(PyComment node, TContext ctx) {}
        [DelegateRequest(0, 346, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComment(PyComment node, TContext ctx) {}
        [DelegateRequest(0, 346, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComment(PyComment node, TContext ctx) {}
        [DelegateRequest(0, 347, VisitorRequest.Visit)]
        protected virtual void VisitCompound(PyCompound node, TContext ctx) {}
        [DelegateRequest(0, 347, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompound(PyCompound node, TContext ctx) {}
        [DelegateRequest(0, 347, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompound(PyCompound node, TContext ctx) {}
        [DelegateRequest(0, 347, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompound(PyCompound node, TContext ctx) {}
        [DelegateRequest(0, 347, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompound(PyCompound node, TContext ctx) {}
        [DelegateRequest(0, 348, VisitorRequest.Visit)]
        protected virtual void VisitSlice(PySlice node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 348, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSlice(PySlice node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 348, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSlice(PySlice node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 348, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSlice(PySlice node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 348, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSlice(PySlice node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 349, VisitorRequest.Visit)]
        protected virtual void VisitSlices(PySlices node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 349, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSlices(PySlices node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 349, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSlices(PySlices node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 349, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSlices(PySlices node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 349, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSlices(PySlices node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 350, VisitorRequest.Visit)]
        protected virtual void VisitSliceStarredExpr(PySliceStarredExpr node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 350, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSliceStarredExpr(PySliceStarredExpr node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 350, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSliceStarredExpr(PySliceStarredExpr node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 350, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSliceStarredExpr(PySliceStarredExpr node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 350, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSliceStarredExpr(PySliceStarredExpr node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 351, VisitorRequest.Visit)]
        protected virtual void VisitAnnotatedRhs(PyAnnotatedRhs node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 351, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnnotatedRhs(PyAnnotatedRhs node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 351, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnnotatedRhs(PyAnnotatedRhs node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 351, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnnotatedRhs(PyAnnotatedRhs node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 351, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnnotatedRhs(PyAnnotatedRhs node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 352, VisitorRequest.Visit)]
        protected virtual void VisitFuncTypeComment(PyFuncTypeComment node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 352, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFuncTypeComment(PyFuncTypeComment node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 352, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFuncTypeComment(PyFuncTypeComment node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 352, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFuncTypeComment(PyFuncTypeComment node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 352, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFuncTypeComment(PyFuncTypeComment node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 355, VisitorRequest.Visit)]
        protected virtual void VisitCompoundStat(PyCompoundStat node, TContext ctx) => VisitStat(node, ctx);
        [DelegateRequest(0, 355, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompoundStat(PyCompoundStat node, TContext ctx) => BeforeChildrenStat(node, ctx);
        [DelegateRequest(0, 355, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompoundStat(PyCompoundStat node, TContext ctx) => AfterChildrenStat(node, ctx);
        [DelegateRequest(0, 355, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompoundStat(PyCompoundStat node, TContext ctx) => EnterNodeStat(node, ctx);
        [DelegateRequest(0, 355, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompoundStat(PyCompoundStat node, TContext ctx) => ExitNodeStat(node, ctx);
        [DelegateRequest(0, 353, VisitorRequest.Visit)]
        protected virtual void VisitElifStat(PyElifStat node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 353, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenElifStat(PyElifStat node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 353, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenElifStat(PyElifStat node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 353, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeElifStat(PyElifStat node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 353, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeElifStat(PyElifStat node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 354, VisitorRequest.Visit)]
        protected virtual void VisitIf(PyIf node, TContext ctx) => VisitCompoundStat(node, ctx);
        [DelegateRequest(0, 354, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIf(PyIf node, TContext ctx) => BeforeChildrenCompoundStat(node, ctx);
        [DelegateRequest(0, 354, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIf(PyIf node, TContext ctx) => AfterChildrenCompoundStat(node, ctx);
        [DelegateRequest(0, 354, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIf(PyIf node, TContext ctx) => EnterNodeCompoundStat(node, ctx);
        [DelegateRequest(0, 354, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIf(PyIf node, TContext ctx) => ExitNodeCompoundStat(node, ctx);
        [DelegateRequest(0, 356, VisitorRequest.Visit)]
        protected virtual void VisitTry(PyTry node, TContext ctx) => VisitCompoundStat(node, ctx);
        [DelegateRequest(0, 356, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTry(PyTry node, TContext ctx) => BeforeChildrenCompoundStat(node, ctx);
        [DelegateRequest(0, 356, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTry(PyTry node, TContext ctx) => AfterChildrenCompoundStat(node, ctx);
        [DelegateRequest(0, 356, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTry(PyTry node, TContext ctx) => EnterNodeCompoundStat(node, ctx);
        [DelegateRequest(0, 356, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTry(PyTry node, TContext ctx) => ExitNodeCompoundStat(node, ctx);
        [DelegateRequest(0, 357, VisitorRequest.Visit)]
        protected virtual void VisitWith(PyWith node, TContext ctx) => VisitCompoundStat(node, ctx);
        [DelegateRequest(0, 357, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWith(PyWith node, TContext ctx) => BeforeChildrenCompoundStat(node, ctx);
        [DelegateRequest(0, 357, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWith(PyWith node, TContext ctx) => AfterChildrenCompoundStat(node, ctx);
        [DelegateRequest(0, 357, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWith(PyWith node, TContext ctx) => EnterNodeCompoundStat(node, ctx);
        [DelegateRequest(0, 357, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWith(PyWith node, TContext ctx) => ExitNodeCompoundStat(node, ctx);
        [DelegateRequest(0, 358, VisitorRequest.Visit)]
        protected virtual void VisitParamNoDefaultStarAnnotation(PyParamNoDefaultStarAnnotation node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 358, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamNoDefaultStarAnnotation(PyParamNoDefaultStarAnnotation node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 358, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamNoDefaultStarAnnotation(PyParamNoDefaultStarAnnotation node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 358, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamNoDefaultStarAnnotation(PyParamNoDefaultStarAnnotation node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 358, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamNoDefaultStarAnnotation(PyParamNoDefaultStarAnnotation node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 359, VisitorRequest.Visit)]
        protected virtual void VisitParams(PyParams node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 359, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParams(PyParams node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 359, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParams(PyParams node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 359, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParams(PyParams node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 359, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParams(PyParams node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 360, VisitorRequest.Visit)]
        protected virtual void VisitSlashCommaOrSlash(PySlashCommaOrSlash node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 360, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSlashCommaOrSlash(PySlashCommaOrSlash node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 360, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSlashCommaOrSlash(PySlashCommaOrSlash node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 360, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSlashCommaOrSlash(PySlashCommaOrSlash node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 360, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSlashCommaOrSlash(PySlashCommaOrSlash node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 361, VisitorRequest.Visit)]
        protected virtual void VisitStarEtc(PyStarEtc node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 361, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarEtc(PyStarEtc node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 361, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarEtc(PyStarEtc node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 361, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarEtc(PyStarEtc node, TContext ctx) => EnterNodeCompound(node, ctx);
    }
}
