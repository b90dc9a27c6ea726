namespace Snowflake.SnowConvert.Python.AST
{
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        [DelegateRequest(0, 0x155, VisitorRequest.exit)]
        protected virtual void ExitNodePatterns(PyPatterns node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 0x156, VisitorRequest.visit)]
        protected virtual void VisitSubjectExpr(PySubjectExpr node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 0x156, VisitorRequest.before)]
        protected virtual void BeforeChildrenSubjectExpr(PySubjectExpr node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x156, VisitorRequest.after)]
        protected virtual void AfterChildrenSubjectExpr(PySubjectExpr node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x156, VisitorRequest.enter)]
        protected virtual void EnterNodeSubjectExpr(PySubjectExpr node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 0x156, VisitorRequest.exit)]
        protected virtual void ExitNodeSubjectExpr(PySubjectExpr node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 0x157, VisitorRequest.visit)]
        protected virtual void VisitSequencePattern(PySequencePattern node, TContext ctx) => VisitClosedPattern(node, ctx);
        [DelegateRequest(0, 0x157, VisitorRequest.before)]
        protected virtual void BeforeChildrenSequencePattern(PySequencePattern node, TContext ctx) => BeforeChildrenClosedPattern(node, ctx);
        [DelegateRequest(0, 0x157, VisitorRequest.after)]
        protected virtual void AfterChildrenSequencePattern(PySequencePattern node, TContext ctx) => AfterChildrenClosedPattern(node, ctx);
        [DelegateRequest(0, 0x157, VisitorRequest.enter)]
        protected virtual void EnterNodeSequencePattern(PySequencePattern node, TContext ctx) => EnterNodeClosedPattern(node, ctx);
        [DelegateRequest(0, 0x157, VisitorRequest.exit)]
        protected virtual void ExitNodeSequencePattern(PySequencePattern node, TContext ctx) => ExitNodeClosedPattern(node, ctx);
        [DelegateRequest(0, 0x158, VisitorRequest.visit)]
        protected virtual void VisitStarPattern(PyStarPattern node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 0x158, VisitorRequest.before)]
        protected virtual void BeforeChildrenStarPattern(PyStarPattern node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x158, VisitorRequest.after)]
        protected virtual void AfterChildrenStarPattern(PyStarPattern node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x158, VisitorRequest.enter)]
        protected virtual void EnterNodeStarPattern(PyStarPattern node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 0x158, VisitorRequest.exit)]
        protected virtual void ExitNodeStarPattern(PyStarPattern node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 0x159, VisitorRequest.visit)]
        protected virtual void VisitAtom(PyAtom node, TContext ctx) {}
        [DelegateRequest(0, 0x159, VisitorRequest.before)]
        protected virtual void BeforeChildrenAtom(PyAtom node, TContext ctx) {}
        [DelegateRequest(0, 0x159, VisitorRequest.after)]
        protected virtual void AfterChildrenAtom(PyAtom node, TContext ctx) {}
        [DelegateRequest(0, 0x159, VisitorRequest.enter)]
        protected virtual void EnterNodeAtom(PyAtom node, TContext ctx) {}
        [DelegateRequest(0, 0x159, VisitorRequest.exit)]
        protected virtual void ExitNodeAtom(PyAtom node, TContext ctx) {}
        [DelegateRequest(0, 0x15a, VisitorRequest.visit)]
        protected virtual void VisitComment(PyComment node, TContext ctx) {}
        [DelegateRequest(0, 0x15a, VisitorRequest.before)]
        protected virtual void BeforeChildrenComment(PyComment node, TContext ctx) {}
        [DelegateRequest(0, 0x15a, VisitorRequest.after)]
        protected virtual void AfterChildrenComment(PyComment node, TContext ctx) {}
        [DelegateRequest(0, 0x15a, VisitorRequest.enter)]
        protected virtual void EnterNodeComment(PyComment node, TContext ctx) {}
        [DelegateRequest(0, 0x15a, VisitorRequest.exit)]
        protected virtual void ExitNodeComment(PyComment node, TContext ctx) {}
        [DelegateRequest(0, 0x15b, VisitorRequest.visit)]
        protected virtual void VisitCompound(PyCompound node, TContext ctx) {}
        [DelegateRequest(0, 0x15b, VisitorRequest.before)]
        protected virtual void BeforeChildrenCompound(PyCompound node, TContext ctx) {}
        [DelegateRequest(0, 0x15b, VisitorRequest.after)]
        protected virtual void AfterChildrenCompound(PyCompound node, TContext ctx) {}
        [DelegateRequest(0, 0x15b, VisitorRequest.enter)]
        protected virtual void EnterNodeCompound(PyCompound node, TContext ctx) {}
        [DelegateRequest(0, 0x15b, VisitorRequest.exit)]
        protected virtual void ExitNodeCompound(PyCompound node, TContext ctx) {}
        [DelegateRequest(0, 0x15c, VisitorRequest.visit)]
        protected virtual void VisitSlice(PySlice node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 0x15c, VisitorRequest.before)]
        protected virtual void BeforeChildrenSlice(PySlice node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x15c, VisitorRequest.after)]
        protected virtual void AfterChildrenSlice(PySlice node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x15c, VisitorRequest.enter)]
        protected virtual void EnterNodeSlice(PySlice node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 0x15c, VisitorRequest.exit)]
        protected virtual void ExitNodeSlice(PySlice node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 0x15d, VisitorRequest.visit)]
        protected virtual void VisitSlices(PySlices node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 0x15d, VisitorRequest.before)]
        protected virtual void BeforeChildrenSlices(PySlices node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x15d, VisitorRequest.after)]
        protected virtual void AfterChildrenSlices(PySlices node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x15d, VisitorRequest.enter)]
        protected virtual void EnterNodeSlices(PySlices node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 0x15d, VisitorRequest.exit)]
        protected virtual void ExitNodeSlices(PySlices node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 0x15e, VisitorRequest.visit)]
        protected virtual void VisitSliceStarredExpr(PySliceStarredExpr node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 0x15e, VisitorRequest.before)]
        protected virtual void BeforeChildrenSliceStarredExpr(PySliceStarredExpr node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x15e, VisitorRequest.after)]
        protected virtual void AfterChildrenSliceStarredExpr(PySliceStarredExpr node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x15e, VisitorRequest.enter)]
        protected virtual void EnterNodeSliceStarredExpr(PySliceStarredExpr node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 0x15e, VisitorRequest.exit)]
        protected virtual void ExitNodeSliceStarredExpr(PySliceStarredExpr node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 0x15f, VisitorRequest.visit)]
        protected virtual void VisitAnnotatedRhs(PyAnnotatedRhs node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 0x15f, VisitorRequest.before)]
        protected virtual void BeforeChildrenAnnotatedRhs(PyAnnotatedRhs node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x15f, VisitorRequest.after)]
        protected virtual void AfterChildrenAnnotatedRhs(PyAnnotatedRhs node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x15f, VisitorRequest.enter)]
        protected virtual void EnterNodeAnnotatedRhs(PyAnnotatedRhs node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 0x15f, VisitorRequest.exit)]
        protected virtual void ExitNodeAnnotatedRhs(PyAnnotatedRhs node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 0x160, VisitorRequest.visit)]
        protected virtual void VisitFuncTypeComment(PyFuncTypeComment node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 0x160, VisitorRequest.before)]
        protected virtual void BeforeChildrenFuncTypeComment(PyFuncTypeComment node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x160, VisitorRequest.after)]
        protected virtual void AfterChildrenFuncTypeComment(PyFuncTypeComment node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x160, VisitorRequest.enter)]
        protected virtual void EnterNodeFuncTypeComment(PyFuncTypeComment node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 0x160, VisitorRequest.exit)]
        protected virtual void ExitNodeFuncTypeComment(PyFuncTypeComment node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 0x163, VisitorRequest.visit)]
        protected virtual void VisitCompoundStat(PyCompoundStat node, TContext ctx) => VisitStat(node, ctx);
        [DelegateRequest(0, 0x163, VisitorRequest.before)]
        protected virtual void BeforeChildrenCompoundStat(PyCompoundStat node, TContext ctx) => BeforeChildrenStat(node, ctx);
        [DelegateRequest(0, 0x163, VisitorRequest.after)]
        protected virtual void AfterChildrenCompoundStat(PyCompoundStat node, TContext ctx) => AfterChildrenStat(node, ctx);
        [DelegateRequest(0, 0x163, VisitorRequest.enter)]
        protected virtual void EnterNodeCompoundStat(PyCompoundStat node, TContext ctx) => EnterNodeStat(node, ctx);
        [DelegateRequest(0, 0x163, VisitorRequest.exit)]
        protected virtual void ExitNodeCompoundStat(PyCompoundStat node, TContext ctx) => ExitNodeStat(node, ctx);
        [DelegateRequest(0, 0x161, VisitorRequest.visit)]
        protected virtual void VisitElifStat(PyElifStat node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 0x161, VisitorRequest.before)]
        protected virtual void BeforeChildrenElifStat(PyElifStat node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x161, VisitorRequest.after)]
        protected virtual void AfterChildrenElifStat(PyElifStat node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x161, VisitorRequest.enter)]
        protected virtual void EnterNodeElifStat(PyElifStat node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 0x161, VisitorRequest.exit)]
        protected virtual void ExitNodeElifStat(PyElifStat node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 0x162, VisitorRequest.visit)]
        protected virtual void VisitIf(PyIf node, TContext ctx) => VisitCompoundStat(node, ctx);
        [DelegateRequest(0, 0x162, VisitorRequest.before)]
        protected virtual void BeforeChildrenIf(PyIf node, TContext ctx) => BeforeChildrenCompoundStat(node, ctx);
        [DelegateRequest(0, 0x162, VisitorRequest.after)]
        protected virtual void AfterChildrenIf(PyIf node, TContext ctx) => AfterChildrenCompoundStat(node, ctx);
        [DelegateRequest(0, 0x162, VisitorRequest.enter)]
        protected virtual void EnterNodeIf(PyIf node, TContext ctx) => EnterNodeCompoundStat(node, ctx);
        [DelegateRequest(0, 0x162, VisitorRequest.exit)]
        protected virtual void ExitNodeIf(PyIf node, TContext ctx) => ExitNodeCompoundStat(node, ctx);
        [DelegateRequest(0, 0x164, VisitorRequest.visit)]
        protected virtual void VisitTry(PyTry node, TContext ctx) => VisitCompoundStat(node, ctx);
        [DelegateRequest(0, 0x164, VisitorRequest.before)]
        protected virtual void BeforeChildrenTry(PyTry node, TContext ctx) => BeforeChildrenCompoundStat(node, ctx);
        [DelegateRequest(0, 0x164, VisitorRequest.after)]
        protected virtual void AfterChildrenTry(PyTry node, TContext ctx) => AfterChildrenCompoundStat(node, ctx);
        [DelegateRequest(0, 0x164, VisitorRequest.enter)]
        protected virtual void EnterNodeTry(PyTry node, TContext ctx) => EnterNodeCompoundStat(node, ctx);
        [DelegateRequest(0, 0x164, VisitorRequest.exit)]
        protected virtual void ExitNodeTry(PyTry node, TContext ctx) => ExitNodeCompoundStat(node, ctx);
        [DelegateRequest(0, 0x165, VisitorRequest.visit)]
        protected virtual void VisitWith(PyWith node, TContext ctx) => VisitCompoundStat(node, ctx);
        [DelegateRequest(0, 0x165, VisitorRequest.before)]
        protected virtual void BeforeChildrenWith(PyWith node, TContext ctx) => BeforeChildrenCompoundStat(node, ctx);
        [DelegateRequest(0, 0x165, VisitorRequest.after)]
        protected virtual void AfterChildrenWith(PyWith node, TContext ctx) => AfterChildrenCompoundStat(node, ctx);
        [DelegateRequest(0, 0x165, VisitorRequest.enter)]
        protected virtual void EnterNodeWith(PyWith node, TContext ctx) => EnterNodeCompoundStat(node, ctx);
        [DelegateRequest(0, 0x165, VisitorRequest.exit)]
        protected virtual void ExitNodeWith(PyWith node, TContext ctx) => ExitNodeCompoundStat(node, ctx);
        [DelegateRequest(0, 0x166, VisitorRequest.visit)]
        protected virtual void VisitParamNoDefaultStarAnnotation(PyParamNoDefaultStarAnnotation node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 0x166, VisitorRequest.before)]
        protected virtual void BeforeChildrenParamNoDefaultStarAnnotation(PyParamNoDefaultStarAnnotation node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x166, VisitorRequest.after)]
        protected virtual void AfterChildrenParamNoDefaultStarAnnotation(PyParamNoDefaultStarAnnotation node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x166, VisitorRequest.enter)]
        protected virtual void EnterNodeParamNoDefaultStarAnnotation(PyParamNoDefaultStarAnnotation node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 0x166, VisitorRequest.exit)]
        protected virtual void ExitNodeParamNoDefaultStarAnnotation(PyParamNoDefaultStarAnnotation node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 0x167, VisitorRequest.visit)]
        protected virtual void VisitParams(PyParams node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 0x167, VisitorRequest.before)]
        protected virtual void BeforeChildrenParams(PyParams node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x167, VisitorRequest.after)]
        protected virtual void AfterChildrenParams(PyParams node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x167, VisitorRequest.enter)]
        protected virtual void EnterNodeParams(PyParams node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 0x167, VisitorRequest.exit)]
        protected virtual void ExitNodeParams(PyParams node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 0x168, VisitorRequest.visit)]
        protected virtual void VisitSlashCommaOrSlash(PySlashCommaOrSlash node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 0x168, VisitorRequest.before)]
        protected virtual void BeforeChildrenSlashCommaOrSlash(PySlashCommaOrSlash node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x168, VisitorRequest.after)]
        protected virtual void AfterChildrenSlashCommaOrSlash(PySlashCommaOrSlash node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x168, VisitorRequest.enter)]
        protected virtual void EnterNodeSlashCommaOrSlash(PySlashCommaOrSlash node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 0x168, VisitorRequest.exit)]
        protected virtual void ExitNodeSlashCommaOrSlash(PySlashCommaOrSlash node, TContext ctx) => ExitNodeCompound(node, ctx);
        [DelegateRequest(0, 0x169, VisitorRequest.visit)]
        protected virtual void VisitStarEtc(PyStarEtc node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 0x169, VisitorRequest.before)]
        protected virtual void BeforeChildrenStarEtc(PyStarEtc node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x169, VisitorRequest.after)]
        protected virtual void AfterChildrenStarEtc(PyStarEtc node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 0x169, VisitorRequest.enter)]
        protected virtual void EnterNodeStarEtc(PyStarEtc node, TContext ctx) => EnterNodeCompound(node, ctx);
    }
}
