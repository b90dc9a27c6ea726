#pragma warning disable

namespace Snowflake.SnowConvert.Python.AST
{
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateProviderRoot(0, 308)]
    public abstract partial class PyDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext>
    {
        
        /// <summary>
        /// Passes whatever PyLanguageServices.Instance returns at construction time to the base
        /// class, so a subclass that needs no other language setup can call this constructor with
        /// no arguments.
        /// </summary>
        protected PyDelegateProvider()
            : base(Snowflake.SnowConvert.Python.AST.PyLanguageServices.Instance)
        {
        }
        
        /// <summary>
        /// Lets a subclass supply its own LanguageServices in place of the Python default; the
        /// argument goes straight to the base constructor, and this class does no check on it, so a
        /// null value is not caught here.
        /// </summary>
        protected PyDelegateProvider(Zenletia.Common.AST.LanguageServices language)
            : base(language)
        {
        }

        /// <summary>
        /// The request kind in this attribute matches the method name's prefix, and the pair (0, 0)
        /// is the same on all five PyArgAssigExpr hooks; a new hook should keep the same pattern:
        /// one pair shared by every hook of a node type, and one request kind per method.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 0, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitArgAssigExpr(global::Snowflake.SnowConvert.Python.AST.PyArgAssigExpr node, TContext ctx)
        {
            // Because of this forward, an override of VisitArgExpr also runs for PyArgAssigExpr
            // nodes. An override of this method that does not call base cuts the chain, and the
            // general hook then no longer sees these nodes for the Visit request.
            VisitArgExpr(node, ctx);
        }

        /// <summary>
        /// The call compiles only because PyArgAssigExpr converts to the node parameter of
        /// BeforeChildrenArgExpr. Changing that node's base type would break all five of its hooks
        /// at compile time, not only this one.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 0, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArgAssigExpr(global::Snowflake.SnowConvert.Python.AST.PyArgAssigExpr node, TContext ctx)
        {
            // Example: a subclass that overrides only BeforeChildrenArgExpr receives
            // PyArgAssigExpr, PyArgExprExpr and PyArgStarExpr nodes through it, because the
            // BeforeChildren hooks of all three types forward there and none of them adds logic
            // first.
            BeforeChildrenArgExpr(node, ctx);
        }

        /// <summary>
        /// Nothing in this class links a BeforeChildren call to its AfterChildren partner. Any
        /// pairing between them, such as undoing in AfterChildren what BeforeChildren set up, has
        /// to be kept by the subclass, for instance in TContext.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 0, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArgAssigExpr(global::Snowflake.SnowConvert.Python.AST.PyArgAssigExpr node, TContext ctx)
        {
            // Forwards with the node and context unchanged. The general hook therefore cannot tell
            // from its arguments alone whether it was reached through this method or called
            // directly, unless it inspects the node's runtime type.
            AfterChildrenArgExpr(node, ctx);
        }

        /// <summary>
        /// EnterNode follows the same forwarding rule as the other four kinds. An override placed
        /// here affects only PyArgAssigExpr entries; ArgExpr's other subtypes keep reaching
        /// EnterNodeArgExpr directly.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 0, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArgAssigExpr(global::Snowflake.SnowConvert.Python.AST.PyArgAssigExpr node, TContext ctx)
        {
            // Keeping the forward as the last and only statement means an override can run its own
            // code either before or after calling base, and so choose whether the general hook
            // sees the node before or after its changes.
            EnterNodeArgExpr(node, ctx);
        }

        /// <summary>
        /// This is the closing hook of the PyArgAssigExpr group. It is attribute-tagged with the
        /// same (0, 0) pair as the other four and with the ExitNode request kind.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 0, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArgAssigExpr(global::Snowflake.SnowConvert.Python.AST.PyArgAssigExpr node, TContext ctx)
        {
            // As with EnterNode, a subclass that overrides the ArgExpr version sees exits for
            // every node type in this group unless a specific hook is overridden without calling
            // base.
            ExitNodeArgExpr(node, ctx);
        }

        /// <summary>
        /// The second attribute argument moves to 1 for PyArgExprExpr. In this file it rises by one
        /// for each node type, in the alphabetical order of the type names, and stays the same
        /// across all five hooks of a type.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 1, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitArgExprExpr(global::Snowflake.SnowConvert.Python.AST.PyArgExprExpr node, TContext ctx)
        {
            // PyArgExprExpr joins PyArgAssigExpr and PyArgStarExpr in forwarding to the ArgExpr
            // hooks, so the three share one place where common argument logic can be written once.
            VisitArgExpr(node, ctx);
        }

        /// <summary>
        /// Same BeforeChildren forward as in the group above. The general hook receives this node
        /// typed as its own parameter type, so it must cast to reach PyArgExprExpr-specific
        /// members.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 1, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArgExprExpr(global::Snowflake.SnowConvert.Python.AST.PyArgExprExpr node, TContext ctx)
        {
            BeforeChildrenArgExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 1, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArgExprExpr(global::Snowflake.SnowConvert.Python.AST.PyArgExprExpr node, TContext ctx)
        {
            AfterChildrenArgExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 1, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArgExprExpr(global::Snowflake.SnowConvert.Python.AST.PyArgExprExpr node, TContext ctx)
        {
            EnterNodeArgExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 1, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArgExprExpr(global::Snowflake.SnowConvert.Python.AST.PyArgExprExpr node, TContext ctx)
        {
            ExitNodeArgExpr(node, ctx);
        }

        /// <summary>
        /// PyArgsExprs starts a second family: its hooks forward to the Args hooks rather than
        /// ArgExpr, so overriding VisitArgExpr has no effect on these nodes.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 2, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitArgsExprs(global::Snowflake.SnowConvert.Python.AST.PyArgsExprs node, TContext ctx)
        {
            // Example: an override of VisitArgs sees PyArgsExprs and PyArgsKwargs nodes, the two
            // types whose Visit hooks forward to it in this file, and nothing from the ArgExpr or
            // Compound families.
            VisitArgs(node, ctx);
        }

        /// <summary>
        /// Every Args-family hook passes its arguments through unchanged, just like the ArgExpr
        /// family. A change that makes one of them do work on its own would need a base call to
        /// keep the general hook running.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 2, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArgsExprs(global::Snowflake.SnowConvert.Python.AST.PyArgsExprs node, TContext ctx)
        {
            BeforeChildrenArgs(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 2, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArgsExprs(global::Snowflake.SnowConvert.Python.AST.PyArgsExprs node, TContext ctx)
        {
            AfterChildrenArgs(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 2, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArgsExprs(global::Snowflake.SnowConvert.Python.AST.PyArgsExprs node, TContext ctx)
        {
            EnterNodeArgs(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 2, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArgsExprs(global::Snowflake.SnowConvert.Python.AST.PyArgsExprs node, TContext ctx)
        {
            ExitNodeArgs(node, ctx);
        }

        /// <summary>
        /// PyArgsKwargs uses the pair (0, 3). Its hooks forward to the same Args targets as
        /// PyArgsExprs, so the two types differ only in the node type each hook declares.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 3, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitArgsKwargs(global::Snowflake.SnowConvert.Python.AST.PyArgsKwargs node, TContext ctx)
        {
            // Overriding this method without a base call removes PyArgsKwargs from the shared
            // Visit handling, while PyArgsExprs keeps reaching VisitArgs through its own hook.
            VisitArgs(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 3, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArgsKwargs(global::Snowflake.SnowConvert.Python.AST.PyArgsKwargs node, TContext ctx)
        {
            BeforeChildrenArgs(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 3, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArgsKwargs(global::Snowflake.SnowConvert.Python.AST.PyArgsKwargs node, TContext ctx)
        {
            AfterChildrenArgs(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 3, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArgsKwargs(global::Snowflake.SnowConvert.Python.AST.PyArgsKwargs node, TContext ctx)
        {
            EnterNodeArgs(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 3, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArgsKwargs(global::Snowflake.SnowConvert.Python.AST.PyArgsKwargs node, TContext ctx)
        {
            ExitNodeArgs(node, ctx);
        }

        /// <summary>
        /// PyArgStarExpr is the third and last type in this file forwarding to the ArgExpr hooks,
        /// even though it comes after the Args types in the alphabetical order.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 4, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitArgStarExpr(global::Snowflake.SnowConvert.Python.AST.PyArgStarExpr node, TContext ctx)
        {
            // The forward matches the one in VisitArgAssigExpr and VisitArgExprExpr, so all three
            // ArgExpr-family Visit hooks reach the general hook in the same way.
            VisitArgExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 4, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArgStarExpr(global::Snowflake.SnowConvert.Python.AST.PyArgStarExpr node, TContext ctx)
        {
            BeforeChildrenArgExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 4, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArgStarExpr(global::Snowflake.SnowConvert.Python.AST.PyArgStarExpr node, TContext ctx)
        {
            AfterChildrenArgExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 4, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArgStarExpr(global::Snowflake.SnowConvert.Python.AST.PyArgStarExpr node, TContext ctx)
        {
            EnterNodeArgExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 4, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArgStarExpr(global::Snowflake.SnowConvert.Python.AST.PyArgStarExpr node, TContext ctx)
        {
            ExitNodeArgExpr(node, ctx);
        }

        /// <summary>
        /// PyArguments forwards to the Compound hooks. Compound is the broadest target used here;
        /// it also receives PyCommaKwargOrStar, PyCommaKwargs, PyDoubleStarExpr, PyKwarg,
        /// PyKwargsDoubleStarSeq and PyKwargsStarSeq.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 5, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitArguments(global::Snowflake.SnowConvert.Python.AST.PyArguments node, TContext ctx)
        {
            // An override of VisitCompound therefore runs for seven node types in this file. Code
            // placed there should check the node's runtime type before using members that only
            // some of those types have.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Same Compound forward for the BeforeChildren kind. As with Visit, an override here that
        /// skips base takes PyArguments out of the shared BeforeChildrenCompound handling.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 5, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArguments(global::Snowflake.SnowConvert.Python.AST.PyArguments node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 5, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArguments(global::Snowflake.SnowConvert.Python.AST.PyArguments node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 5, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArguments(global::Snowflake.SnowConvert.Python.AST.PyArguments node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 5, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArguments(global::Snowflake.SnowConvert.Python.AST.PyArguments node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyCommaKwargOrStar forwards to Compound, not to KwargOrStar, despite the shared words in
        /// the names. An override of the KwargOrStar hooks never sees this node type through these
        /// forwards.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 6, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCommaKwargOrStar(global::Snowflake.SnowConvert.Python.AST.PyCommaKwargOrStar node, TContext ctx)
        {
            // The forwarding target follows the code, not the name: here the Compound hook, so
            // handling meant for both PyCommaKwargOrStar and the KwargOrStar types has to be
            // placed in two separate general hooks.
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 6, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommaKwargOrStar(global::Snowflake.SnowConvert.Python.AST.PyCommaKwargOrStar node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 6, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommaKwargOrStar(global::Snowflake.SnowConvert.Python.AST.PyCommaKwargOrStar node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 6, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommaKwargOrStar(global::Snowflake.SnowConvert.Python.AST.PyCommaKwargOrStar node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 6, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommaKwargOrStar(global::Snowflake.SnowConvert.Python.AST.PyCommaKwargOrStar node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyCommaKwargs likewise forwards to Compound, not to the Kwargs hooks, so an override of
        /// VisitKwargs will not see it.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 7, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCommaKwargs(global::Snowflake.SnowConvert.Python.AST.PyCommaKwargs node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 7, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommaKwargs(global::Snowflake.SnowConvert.Python.AST.PyCommaKwargs node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 7, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommaKwargs(global::Snowflake.SnowConvert.Python.AST.PyCommaKwargs node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 7, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommaKwargs(global::Snowflake.SnowConvert.Python.AST.PyCommaKwargs node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 7, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommaKwargs(global::Snowflake.SnowConvert.Python.AST.PyCommaKwargs node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyDoubleStarExpr forwards to Compound, while the two KwargOrDoubleStar types forward to
        /// their own hooks; the double-star types are split across two general targets.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 8, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDoubleStarExpr(global::Snowflake.SnowConvert.Python.AST.PyDoubleStarExpr node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 8, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDoubleStarExpr(global::Snowflake.SnowConvert.Python.AST.PyDoubleStarExpr node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 8, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDoubleStarExpr(global::Snowflake.SnowConvert.Python.AST.PyDoubleStarExpr node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 8, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDoubleStarExpr(global::Snowflake.SnowConvert.Python.AST.PyDoubleStarExpr node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 8, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDoubleStarExpr(global::Snowflake.SnowConvert.Python.AST.PyDoubleStarExpr node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyKwarg also forwards to Compound. It is not among the types whose hooks call the
        /// KwargOrStar or Kwargs hooks, even though those names share the word Kwarg.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 9, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitKwarg(global::Snowflake.SnowConvert.Python.AST.PyKwarg node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 9, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKwarg(global::Snowflake.SnowConvert.Python.AST.PyKwarg node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 9, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKwarg(global::Snowflake.SnowConvert.Python.AST.PyKwarg node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 9, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKwarg(global::Snowflake.SnowConvert.Python.AST.PyKwarg node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 9, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKwarg(global::Snowflake.SnowConvert.Python.AST.PyKwarg node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyKwargOrDoubleStarDoubleStar and PyKwargOrDoubleStarKwarg, pairs (0, 10) and (0, 11),
        /// are the only types here that forward to the KwargOrDoubleStar hooks.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 10, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitKwargOrDoubleStarDoubleStar(global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStarDoubleStar node, TContext ctx)
        {
            // Example: overriding VisitKwargOrDoubleStar handles both of these node types at once.
            // Overriding this method alone, without calling base, limits the change to
            // PyKwargOrDoubleStarDoubleStar.
            VisitKwargOrDoubleStar(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 10, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKwargOrDoubleStarDoubleStar(global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStarDoubleStar node, TContext ctx)
        {
            BeforeChildrenKwargOrDoubleStar(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 10, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKwargOrDoubleStarDoubleStar(global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStarDoubleStar node, TContext ctx)
        {
            AfterChildrenKwargOrDoubleStar(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 10, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKwargOrDoubleStarDoubleStar(global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStarDoubleStar node, TContext ctx)
        {
            EnterNodeKwargOrDoubleStar(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 10, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKwargOrDoubleStarDoubleStar(global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStarDoubleStar node, TContext ctx)
        {
            ExitNodeKwargOrDoubleStar(node, ctx);
        }

        /// <summary>
        /// Same forward as PyKwargOrDoubleStarDoubleStar, so the two types reach the general
        /// KwargOrDoubleStar hooks the same way for every request kind.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 11, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitKwargOrDoubleStarKwarg(global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStarKwarg node, TContext ctx)
        {
            VisitKwargOrDoubleStar(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 11, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKwargOrDoubleStarKwarg(global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStarKwarg node, TContext ctx)
        {
            BeforeChildrenKwargOrDoubleStar(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 11, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKwargOrDoubleStarKwarg(global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStarKwarg node, TContext ctx)
        {
            AfterChildrenKwargOrDoubleStar(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 11, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKwargOrDoubleStarKwarg(global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStarKwarg node, TContext ctx)
        {
            EnterNodeKwargOrDoubleStar(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 11, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKwargOrDoubleStarKwarg(global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStarKwarg node, TContext ctx)
        {
            ExitNodeKwargOrDoubleStar(node, ctx);
        }

        /// <summary>
        /// PyKwargOrStarKwarg and PyKwargOrStarStar, pairs (0, 12) and (0, 13), form the
        /// KwargOrStar family: their five hooks each call the same-kind KwargOrStar hook.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 12, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitKwargOrStarKwarg(global::Snowflake.SnowConvert.Python.AST.PyKwargOrStarKwarg node, TContext ctx)
        {
            // Because both family members forward here, an override of VisitKwargOrStar receives
            // both types and has to tell them apart by runtime type if their handling differs.
            VisitKwargOrStar(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 12, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKwargOrStarKwarg(global::Snowflake.SnowConvert.Python.AST.PyKwargOrStarKwarg node, TContext ctx)
        {
            BeforeChildrenKwargOrStar(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 12, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKwargOrStarKwarg(global::Snowflake.SnowConvert.Python.AST.PyKwargOrStarKwarg node, TContext ctx)
        {
            AfterChildrenKwargOrStar(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 12, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKwargOrStarKwarg(global::Snowflake.SnowConvert.Python.AST.PyKwargOrStarKwarg node, TContext ctx)
        {
            EnterNodeKwargOrStar(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 12, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKwargOrStarKwarg(global::Snowflake.SnowConvert.Python.AST.PyKwargOrStarKwarg node, TContext ctx)
        {
            ExitNodeKwargOrStar(node, ctx);
        }

        /// <summary>
        /// Mirrors the PyKwargOrStarKwarg group above, with the node type and the pair (0, 13) as
        /// the only differences.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 13, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitKwargOrStarStar(global::Snowflake.SnowConvert.Python.AST.PyKwargOrStarStar node, TContext ctx)
        {
            VisitKwargOrStar(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 13, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKwargOrStarStar(global::Snowflake.SnowConvert.Python.AST.PyKwargOrStarStar node, TContext ctx)
        {
            BeforeChildrenKwargOrStar(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 13, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKwargOrStarStar(global::Snowflake.SnowConvert.Python.AST.PyKwargOrStarStar node, TContext ctx)
        {
            AfterChildrenKwargOrStar(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 13, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKwargOrStarStar(global::Snowflake.SnowConvert.Python.AST.PyKwargOrStarStar node, TContext ctx)
        {
            EnterNodeKwargOrStar(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 13, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKwargOrStarStar(global::Snowflake.SnowConvert.Python.AST.PyKwargOrStarStar node, TContext ctx)
        {
            ExitNodeKwargOrStar(node, ctx);
        }

        /// <summary>
        /// PyKwargsDoubleStar, PyKwargsStar and PyKwargsStarDoubleStar, pairs (0, 14), (0, 16) and
        /// (0, 17), make up the Kwargs family, with the three types forwarding to the Kwargs hooks.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 14, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitKwargsDoubleStar(global::Snowflake.SnowConvert.Python.AST.PyKwargsDoubleStar node, TContext ctx)
        {
            // Example: an override of VisitKwargs sees all three Kwargs-family types, but not
            // PyKwargsDoubleStarSeq, whose hooks sit between them in the file and forward to
            // Compound instead.
            VisitKwargs(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 14, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKwargsDoubleStar(global::Snowflake.SnowConvert.Python.AST.PyKwargsDoubleStar node, TContext ctx)
        {
            BeforeChildrenKwargs(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 14, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKwargsDoubleStar(global::Snowflake.SnowConvert.Python.AST.PyKwargsDoubleStar node, TContext ctx)
        {
            AfterChildrenKwargs(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 14, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKwargsDoubleStar(global::Snowflake.SnowConvert.Python.AST.PyKwargsDoubleStar node, TContext ctx)
        {
            EnterNodeKwargs(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 14, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKwargsDoubleStar(global::Snowflake.SnowConvert.Python.AST.PyKwargsDoubleStar node, TContext ctx)
        {
            ExitNodeKwargs(node, ctx);
        }

        /// <summary>
        /// PyKwargsDoubleStarSeq breaks the Kwargs pattern: its hooks forward to Compound, so the
        /// Seq types are handled together with PyArguments and the other Compound-family types.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 15, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitKwargsDoubleStarSeq(global::Snowflake.SnowConvert.Python.AST.PyKwargsDoubleStarSeq node, TContext ctx)
        {
            // A change meant to cover every keyword-argument shape therefore has to go into both
            // VisitKwargs and VisitCompound, since the Seq and non-Seq types reach different
            // general hooks.
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 15, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKwargsDoubleStarSeq(global::Snowflake.SnowConvert.Python.AST.PyKwargsDoubleStarSeq node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 15, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKwargsDoubleStarSeq(global::Snowflake.SnowConvert.Python.AST.PyKwargsDoubleStarSeq node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 15, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKwargsDoubleStarSeq(global::Snowflake.SnowConvert.Python.AST.PyKwargsDoubleStarSeq node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 15, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKwargsDoubleStarSeq(global::Snowflake.SnowConvert.Python.AST.PyKwargsDoubleStarSeq node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyKwargsStar uses the pair (0, 16), one more than the Seq type just before it, and is
        /// the second Kwargs-family member to forward to the Kwargs hooks.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 16, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitKwargsStar(global::Snowflake.SnowConvert.Python.AST.PyKwargsStar node, TContext ctx)
        {
            // Same Kwargs forward as VisitKwargsDoubleStar. Skipping base in an override here
            // affects PyKwargsStar only; the other two family members still reach VisitKwargs.
            VisitKwargs(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 16, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKwargsStar(global::Snowflake.SnowConvert.Python.AST.PyKwargsStar node, TContext ctx)
        {
            BeforeChildrenKwargs(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 16, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKwargsStar(global::Snowflake.SnowConvert.Python.AST.PyKwargsStar node, TContext ctx)
        {
            AfterChildrenKwargs(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 16, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKwargsStar(global::Snowflake.SnowConvert.Python.AST.PyKwargsStar node, TContext ctx)
        {
            EnterNodeKwargs(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 16, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKwargsStar(global::Snowflake.SnowConvert.Python.AST.PyKwargsStar node, TContext ctx)
        {
            ExitNodeKwargs(node, ctx);
        }

        /// <summary>
        /// PyKwargsStarDoubleStar is the last Kwargs-family type. Its hooks forward to Kwargs
        /// exactly as the other two do, under the pair (0, 17).
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 17, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitKwargsStarDoubleStar(global::Snowflake.SnowConvert.Python.AST.PyKwargsStarDoubleStar node, TContext ctx)
        {
            VisitKwargs(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 17, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKwargsStarDoubleStar(global::Snowflake.SnowConvert.Python.AST.PyKwargsStarDoubleStar node, TContext ctx)
        {
            BeforeChildrenKwargs(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 17, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKwargsStarDoubleStar(global::Snowflake.SnowConvert.Python.AST.PyKwargsStarDoubleStar node, TContext ctx)
        {
            AfterChildrenKwargs(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 17, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKwargsStarDoubleStar(global::Snowflake.SnowConvert.Python.AST.PyKwargsStarDoubleStar node, TContext ctx)
        {
            EnterNodeKwargs(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 17, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKwargsStarDoubleStar(global::Snowflake.SnowConvert.Python.AST.PyKwargsStarDoubleStar node, TContext ctx)
        {
            ExitNodeKwargs(node, ctx);
        }

        /// <summary>
        /// PyKwargsStarSeq, with the pair (0, 18), follows PyKwargsDoubleStarSeq in forwarding to
        /// Compound rather than Kwargs.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 18, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitKwargsStarSeq(global::Snowflake.SnowConvert.Python.AST.PyKwargsStarSeq node, TContext ctx)
        {
            // An override of VisitCompound receives these nodes as well, which raises the count of
            // Compound-family Visit hooks in this file to seven.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// The BeforeChildren hook for PyKwargsStarSeq is the last hook in this file. It shares the
        /// pair (0, 18) with VisitKwargsStarSeq.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 18, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKwargsStarSeq(global::Snowflake.SnowConvert.Python.AST.PyKwargsStarSeq node, TContext ctx)
        {
            // Forwards to BeforeChildrenCompound like the other Compound-family types, so the
            // broad Compound override also gets this node before its children unless this hook is
            // overridden without calling base.
            BeforeChildrenCompound(node, ctx);
        }
    }
}
