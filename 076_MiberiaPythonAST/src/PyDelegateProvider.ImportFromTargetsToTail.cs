namespace Miberia.Python.AST
{

  public abstract partial class PyDelegateProvider<TContext> : global::Zenletia.Common.Tools.DelegateProviderBase<TContext>
  {
    /// <summary>
    /// Provides an implementation for VisitImportFromTargets that allows for the control of the evaluation order of visitor methods on child and parent nodes.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 365, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenImportFromTargets(global::Miberia.Python.AST.PyImportFromTargets node, TContext ctx)
    {
      // By default use the generic BeforeChildrenCompound method.
      BeforeChildrenCompound(node /* as PyCompound */, ctx);
    }

    /// <summary>
    /// Provides an implementation for VisitImportFromTargets that allows for the control of the evaluation order of visitor methods on child and parent nodes.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 365, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenImportFromTargets(global::Miberia.Python.AST.PyImportFromTargets node, TContext ctx)
    {
      // By default use the generic AfterChildrenCompound method.
      AfterChildrenCompound(node /* as PyCompound */, ctx);
    }

    /// <summary>
    /// Provides an implementation for VisitImportFromTargets that allows for the control of the evaluation order of visitor methods on child and parent nodes.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 365, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeImportFromTargets(global::Miberia.Python.AST.PyImportFromTargets node, TContext ctx)
    {
      // By default use the generic EnterNodeCompound method.
      EnterNodeCompound(node /* as PyCompound */, ctx);
    }

    /// <summary>
    /// Provides an implementation for VisitImportFromTargets that allows for the control of the evaluation order of visitor methods on child and parent nodes.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 365, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeImportFromTargets(global::Miberia.Python.AST.PyImportFromTargets node, TContext ctx)
    {
      // By default use the generic ExitNodeCompound method.
      ExitNodeCompound(node /* as PyCompound */, ctx);
    }


    /// <summary>
    /// Provides an implementation for VisitSmallStat that allows for the control of the evaluation order of visitor methods on child and parent nodes.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 366, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitSmallStat(global::Miberia.Python.AST.PySmallStat node, TContext ctx)
    {
      // By default use the generic VisitStat method.
      VisitStat(node /* as PyStat */, ctx);
    }

    /// <summary>
    /// Provides an implementation for VisitSmallStat that allows for the control of the evaluation order of visitor methods on child and parent nodes.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 366, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSmallStat(global::Miberia.Python.AST.PySmallStat node, TContext ctx)
    {
      // By default use the generic BeforeChildrenStat method.
      BeforeChildrenStat(node /* as PyStat */, ctx);
    }

    /// <summary>
    /// Provides an implementation for VisitSmallStat that allows for the control of the evaluation order of visitor methods on child and parent nodes.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 366, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSmallStat(global::Miberia.Python.AST.PySmallStat node, TContext ctx)
    {
      // By default use the generic AfterChildrenStat method.
      AfterChildrenStat(node /* as PyStat */, ctx);
    }

    /// <summary>
    /// Provides an implementation for VisitSmallStat that allows for the control of the evaluation order of visitor methods on child and parent nodes.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 366, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSmallStat(global::Miberia.Python.AST.PySmallStat node, TContext ctx)
    {
      // By default use the generic EnterNodeStat method.
      EnterNodeStat(node /* as PyStat */, ctx);
    }

    /// <summary>
    /// Provides an implementation for VisitSmallStat that allows for the control of the evaluation order of visitor methods on child and parent nodes.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 366, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSmallStat(global::Miberia.Python.AST.PySmallStat node, TContext ctx)
    {
      // By default use the generic ExitNodeStat method.
      ExitNodeStat(node /* as PyStat */, ctx);
    }


    /// <summary>
    /// Provides an implementation for VisitTail that allows for the control of the evaluation order of visitor methods on child and parent nodes.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 367, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitTail(global::Miberia.Python.AST.PyTail node, TContext ctx)
    {
      // By default use the generic VisitCompound method.
      VisitCompound(node /* as PyCompound */, ctx);
    }

    /// <summary>
    /// Provides an implementation for VisitTail that allows for the control of the evaluation order of visitor methods on child and parent nodes.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 367, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTail(global::Miberia.Python.AST.PyTail node, TContext ctx)
    {
      // By default use the generic BeforeChildrenCompound method.
      BeforeChildrenCompound(node /* as PyCompound */, ctx);
    }

    /// <summary>
    /// Provides an implementation for VisitTail that allows for the control of the evaluation order of visitor methods on child and parent nodes.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 367, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTail(global::Miberia.Python.AST.PyTail node, TContext ctx)
    {
      // By default use the generic AfterChildrenCompound method.
      AfterChildrenCompound(node /* as PyCompound */, ctx);
    }

    /// <summary>
    /// Provides an implementation for VisitTail that allows for the control of the evaluation order of visitor methods on child and parent nodes.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 367, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTail(global::Miberia.Python.AST.PyTail node, TContext ctx)
    {
      // By default use the generic EnterNodeCompound method.
      EnterNodeCompound(node /* as PyCompound */, ctx);
    }

    /// <summary>
    /// Provides an implementation for VisitTail that allows for the control of the evaluation order of visitor methods on child and parent nodes.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 367, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTail(global::Miberia.Python.AST.PyTail node, TContext ctx)
    {
      // By default use the generic ExitNodeCompound method.
      ExitNodeCompound(node /* as PyCompound */, ctx);
    }


    }
}
