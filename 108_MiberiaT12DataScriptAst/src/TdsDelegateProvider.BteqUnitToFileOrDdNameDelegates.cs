/*
 * Routes visitor callbacks for a run of script AST node types back to the enclosing
 * TdsDelegateProvider. Each nested class binds to one node type through the generic AstDelegate
 * base. At construction it receives the owning provider and a VisitorRequest. Its five hooks
 * (Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode) then become calls on the
 * provider's matching per-type methods, with the node and the TContext value passed through
 * untouched. Apart from the readonly owner reference, the delegates here declare no fields. Every
 * delegate built for one provider therefore works against that provider's state, and any real
 * behaviour lives in the provider's methods.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Concurrent;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    public abstract partial class TdsDelegateProvider<TContext> : 
        Sql.Ast.TdDelegateProvider<TContext>
    {
        private partial class BteqUnitDelegate : AstDelegate<TdsBteqUnit, TContext>
        {
            /// <summary>
            /// Keeps the provider for the hooks below. The request goes only to the AstDelegate
            /// base constructor, so this class never reads it itself.
            /// </summary>
            public BteqUnitDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                // Every hook in this class reads owner, so the assignment has to happen here,
                // before the base can invoke any override.
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to the provider's VisitBteqUnit with the same node and context. Nothing
            /// else happens here, so any change in how TdsBteqUnit is handled belongs in that
            /// provider method.
            /// </summary>
            protected override void Visit(TdsBteqUnit node, TContext ctx)
            {
                this.owner.VisitBteqUnit(node, ctx);
            }

            /// <summary>
            /// Calls the provider's BeforeChildrenBteqUnit. When this runs relative to the node's
            /// children is decided by whatever invokes this override, not by this class.
            /// </summary>
            protected override void BeforeChildren(TdsBteqUnit node, TContext ctx)
            {
                this.owner.BeforeChildrenBteqUnit(node, ctx);
            }

            /// <summary>
            /// Mirrors the step above for the after-children point and routes to
            /// AfterChildrenBteqUnit with the node and context unchanged.
            /// </summary>
            protected override void AfterChildren(TdsBteqUnit node, TContext ctx)
            {
                this.owner.AfterChildrenBteqUnit(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode are the second pair of hooks, and each maps one to one onto a
            /// provider method: EnterNodeBteqUnit here, ExitNodeBteqUnit below.
            /// </summary>
            protected override void EnterNode(TdsBteqUnit node, TContext ctx)
            {
                this.owner.EnterNodeBteqUnit(node, ctx);
            }

            protected override void ExitNode(TdsBteqUnit node, TContext ctx)
            {
                this.owner.ExitNodeBteqUnit(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for TdsBTLogOn nodes. Because the base is closed over TdsBTLogOn, each hook
        /// receives a node already typed as TdsBTLogOn and passes it on without a cast.
        /// </summary>
        private class BTLogOnDelegate : AstDelegate<TdsBTLogOn, TContext>
        {
            /// <summary>
            /// Assigned once in the constructor and read by every hook. Because it is readonly, it
            /// ties this delegate to a single provider for its whole lifetime.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;

            /// <summary>
            /// No null check is made. A null owner is accepted here and only shows up as a
            /// NullReferenceException when the first hook runs.
            /// </summary>
            public BTLogOnDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// For a TdsBTLogOn node n and context c, this calls owner.VisitBTLogOn(n, c) and hands
            /// on the very same two references.
            /// </summary>
            protected override void Visit(TdsBTLogOn node, TContext ctx)
            {
                this.owner.VisitBTLogOn(node, ctx);
            }

            /// <summary>
            /// Nothing here catches exceptions, so anything thrown by the provider's
            /// BeforeChildrenBTLogOn propagates out of this hook as is.
            /// </summary>
            protected override void BeforeChildren(TdsBTLogOn node, TContext ctx)
            {
                this.owner.BeforeChildrenBTLogOn(node, ctx);
            }

            /// <summary>
            /// Has no return value and leaves no trace in the delegate, so any result of the
            /// after-children step must be recorded in the provider or in the context.
            /// </summary>
            protected override void AfterChildren(TdsBTLogOn node, TContext ctx)
            {
                this.owner.AfterChildrenBTLogOn(node, ctx);
            }

            protected override void EnterNode(TdsBTLogOn node, TContext ctx)
            {
                this.owner.EnterNodeBTLogOn(node, ctx);
            }

            protected override void ExitNode(TdsBTLogOn node, TContext ctx)
            {
                this.owner.ExitNodeBTLogOn(node, ctx);
            }
        }

        /// <summary>
        /// Forwarder for TdsCompile. C# lets a nested type call members of its enclosing type
        /// whatever their accessibility, so these calls compile even if the provider's Compile
        /// methods are not public.
        /// </summary>
        private class CompileDelegate : AstDelegate<TdsCompile, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            /// <summary>
            /// Same construction rule as its siblings: the request configures the base, and the
            /// owner is kept for the callbacks.
            /// </summary>
            public CompileDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// This class does not inspect TContext. Whatever value the visitor passes as ctx,
            /// default(TContext) included, reaches VisitCompile as is.
            /// </summary>
            protected override void Visit(TdsCompile node, TContext ctx)
            {
                this.owner.VisitCompile(node, ctx);
            }

            /// <summary>
            /// Pre-children hook for TdsCompile, sent to BeforeChildrenCompile with no checks on
            /// the node.
            /// </summary>
            protected override void BeforeChildren(TdsCompile node, TContext ctx)
            {
                this.owner.BeforeChildrenCompile(node, ctx);
            }

            protected override void AfterChildren(TdsCompile node, TContext ctx)
            {
                this.owner.AfterChildrenCompile(node, ctx);
            }

            protected override void EnterNode(TdsCompile node, TContext ctx)
            {
                this.owner.EnterNodeCompile(node, ctx);
            }

            /// <summary>
            /// Exit hook for TdsCompile. Like the other four overrides, it makes exactly one call
            /// and does nothing before or after it.
            /// </summary>
            protected override void ExitNode(TdsCompile node, TContext ctx)
            {
                this.owner.ExitNodeCompile(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for TdsDecimalDigits. Its five overrides differ from the neighbouring delegates
        /// only in the node type and the method-name suffix, which must stay in step with the
        /// provider's methods.
        /// </summary>
        private class DecimalDigitsDelegate : AstDelegate<TdsDecimalDigits, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider; the VisitorRequest is consumed by the base and is not kept by
            /// this class.
            /// </summary>
            public DecimalDigitsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The target name is the hook name plus the node name, here VisitDecimalDigits.
            /// Renaming either side without the other stops the class from compiling.
            /// </summary>
            protected override void Visit(TdsDecimalDigits node, TContext ctx)
            {
                this.owner.VisitDecimalDigits(node, ctx);
            }

            protected override void BeforeChildren(TdsDecimalDigits node, TContext ctx)
            {
                this.owner.BeforeChildrenDecimalDigits(node, ctx);
            }

            /// <summary>
            /// Post-children hook for TdsDecimalDigits, routed to AfterChildrenDecimalDigits.
            /// </summary>
            protected override void AfterChildren(TdsDecimalDigits node, TContext ctx)
            {
                this.owner.AfterChildrenDecimalDigits(node, ctx);
            }

            protected override void EnterNode(TdsDecimalDigits node, TContext ctx)
            {
                this.owner.EnterNodeDecimalDigits(node, ctx);
            }

            protected override void ExitNode(TdsDecimalDigits node, TContext ctx)
            {
                this.owner.ExitNodeDecimalDigits(node, ctx);
            }
        }

        /// <summary>
        /// Routes each hook for TdsDefaults nodes to the provider's Defaults family of methods, one
        /// call per hook.
        /// </summary>
        private class DefaultsDelegate : AstDelegate<TdsDefaults, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner passed here decides which provider's Defaults methods run for every node
            /// this delegate sees.
            /// </summary>
            public DefaultsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// For a TdsDefaults node d and context c, the result is a single call
            /// owner.VisitDefaults(d, c); this method returns nothing of its own.
            /// </summary>
            protected override void Visit(TdsDefaults node, TContext ctx)
            {
                this.owner.VisitDefaults(node, ctx);
            }

            protected override void BeforeChildren(TdsDefaults node, TContext ctx)
            {
                this.owner.BeforeChildrenDefaults(node, ctx);
            }

            protected override void AfterChildren(TdsDefaults node, TContext ctx)
            {
                this.owner.AfterChildrenDefaults(node, ctx);
            }

            /// <summary>
            /// Entry hook for TdsDefaults, mapped to EnterNodeDefaults with the node and context
            /// unchanged.
            /// </summary>
            protected override void EnterNode(TdsDefaults node, TContext ctx)
            {
                this.owner.EnterNodeDefaults(node, ctx);
            }

            protected override void ExitNode(TdsDefaults node, TContext ctx)
            {
                this.owner.ExitNodeDefaults(node, ctx);
            }
        }

        /// <summary>
        /// Forwarder for TdsDeferCols nodes. It has the same five hooks and the same single owner
        /// field as every other delegate here.
        /// </summary>
        private class DeferColsDelegate : AstDelegate<TdsDeferCols, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public DeferColsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Hands the TdsDeferCols node to VisitDeferCols; any effect of a visit comes from that
            /// provider method alone.
            /// </summary>
            protected override void Visit(TdsDeferCols node, TContext ctx)
            {
                this.owner.VisitDeferCols(node, ctx);
            }

            protected override void BeforeChildren(TdsDeferCols node, TContext ctx)
            {
                this.owner.BeforeChildrenDeferCols(node, ctx);
            }

            /// <summary>
            /// Post-children step for TdsDeferCols; see BeforeChildren above for the matching call.
            /// </summary>
            protected override void AfterChildren(TdsDeferCols node, TContext ctx)
            {
                this.owner.AfterChildrenDeferCols(node, ctx);
            }

            protected override void EnterNode(TdsDeferCols node, TContext ctx)
            {
                this.owner.EnterNodeDeferCols(node, ctx);
            }

            protected override void ExitNode(TdsDeferCols node, TContext ctx)
            {
                this.owner.ExitNodeDeferCols(node, ctx);
            }
        }

        /// <summary>
        /// Forwarder for TdsDeferLimit. Its calls go only to the provider's DeferLimit methods.
        /// </summary>
        private class DeferLimitDelegate : AstDelegate<TdsDeferLimit, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public DeferLimitDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the TdsDeferLimit node to VisitDeferLimit with the context unchanged.
            /// </summary>
            protected override void Visit(TdsDeferLimit node, TContext ctx)
            {
                this.owner.VisitDeferLimit(node, ctx);
            }

            protected override void BeforeChildren(TdsDeferLimit node, TContext ctx)
            {
                this.owner.BeforeChildrenDeferLimit(node, ctx);
            }

            protected override void AfterChildren(TdsDeferLimit node, TContext ctx)
            {
                this.owner.AfterChildrenDeferLimit(node, ctx);
            }

            /// <summary>
            /// EnterNode for TdsDeferLimit, routed to EnterNodeDeferLimit.
            /// </summary>
            protected override void EnterNode(TdsDeferLimit node, TContext ctx)
            {
                this.owner.EnterNodeDeferLimit(node, ctx);
            }

            protected override void ExitNode(TdsDeferLimit node, TContext ctx)
            {
                this.owner.ExitNodeDeferLimit(node, ctx);
            }
        }

        /// <summary>
        /// Bound to TdsDeferTransOrDeferLimit, a different node type from TdsDeferLimit above. This
        /// class only ever calls the DeferTransOrDeferLimit methods, never the DeferLimit ones.
        /// </summary>
        private class DeferTransOrDeferLimitDelegate : AstDelegate<TdsDeferTransOrDeferLimit, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public DeferTransOrDeferLimitDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls VisitDeferTransOrDeferLimit; the node arrives already typed by the base
            /// class's generic argument.
            /// </summary>
            protected override void Visit(TdsDeferTransOrDeferLimit node, TContext ctx)
            {
                this.owner.VisitDeferTransOrDeferLimit(node, ctx);
            }

            protected override void BeforeChildren(TdsDeferTransOrDeferLimit node, TContext ctx)
            {
                this.owner.BeforeChildrenDeferTransOrDeferLimit(node, ctx);
            }

            protected override void AfterChildren(TdsDeferTransOrDeferLimit node, TContext ctx)
            {
                this.owner.AfterChildrenDeferTransOrDeferLimit(node, ctx);
            }

            protected override void EnterNode(TdsDeferTransOrDeferLimit node, TContext ctx)
            {
                this.owner.EnterNodeDeferTransOrDeferLimit(node, ctx);
            }

            /// <summary>
            /// Exit hook for TdsDeferTransOrDeferLimit. An exception from the provider method
            /// leaves this override uncaught.
            /// </summary>
            protected override void ExitNode(TdsDeferTransOrDeferLimit node, TContext ctx)
            {
                this.owner.ExitNodeDeferTransOrDeferLimit(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for TdsEchoreq nodes, one provider call per hook.
        /// </summary>
        private class EchoreqDelegate : AstDelegate<TdsEchoreq, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public EchoreqDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the TdsEchoreq node and context to VisitEchoreq.
            /// </summary>
            protected override void Visit(TdsEchoreq node, TContext ctx)
            {
                this.owner.VisitEchoreq(node, ctx);
            }

            protected override void BeforeChildren(TdsEchoreq node, TContext ctx)
            {
                this.owner.BeforeChildrenEchoreq(node, ctx);
            }

            protected override void AfterChildren(TdsEchoreq node, TContext ctx)
            {
                this.owner.AfterChildrenEchoreq(node, ctx);
            }

            /// <summary>
            /// Entry hook for TdsEchoreq, sent to EnterNodeEchoreq.
            /// </summary>
            protected override void EnterNode(TdsEchoreq node, TContext ctx)
            {
                this.owner.EnterNodeEchoreq(node, ctx);
            }

            protected override void ExitNode(TdsEchoreq node, TContext ctx)
            {
                this.owner.ExitNodeEchoreq(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdsEmptyStat. All five hooks are forwarded here just as for any other node
        /// type, and the provider's EmptyStat methods decide what, if anything, happens.
        /// </summary>
        private class EmptyStatDelegate : AstDelegate<TdsEmptyStat, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public EmptyStatDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the TdsEmptyStat node to VisitEmptyStat unchanged.
            /// </summary>
            protected override void Visit(TdsEmptyStat node, TContext ctx)
            {
                this.owner.VisitEmptyStat(node, ctx);
            }

            protected override void BeforeChildren(TdsEmptyStat node, TContext ctx)
            {
                this.owner.BeforeChildrenEmptyStat(node, ctx);
            }

            protected override void AfterChildren(TdsEmptyStat node, TContext ctx)
            {
                this.owner.AfterChildrenEmptyStat(node, ctx);
            }

            protected override void EnterNode(TdsEmptyStat node, TContext ctx)
            {
                this.owner.EnterNodeEmptyStat(node, ctx);
            }

            protected override void ExitNode(TdsEmptyStat node, TContext ctx)
            {
                this.owner.ExitNodeEmptyStat(node, ctx);
            }
        }

        /// <summary>
        /// Forwarder for TdsEncryption, routing each hook to the provider's Encryption methods.
        /// </summary>
        private class EncryptionDelegate : AstDelegate<TdsEncryption, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public EncryptionDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit hook for TdsEncryption. The node is handed on as received, and this class
            /// reads none of its contents.
            /// </summary>
            protected override void Visit(TdsEncryption node, TContext ctx)
            {
                this.owner.VisitEncryption(node, ctx);
            }

            protected override void BeforeChildren(TdsEncryption node, TContext ctx)
            {
                this.owner.BeforeChildrenEncryption(node, ctx);
            }

            protected override void AfterChildren(TdsEncryption node, TContext ctx)
            {
                this.owner.AfterChildrenEncryption(node, ctx);
            }

            protected override void EnterNode(TdsEncryption node, TContext ctx)
            {
                this.owner.EnterNodeEncryption(node, ctx);
            }

            protected override void ExitNode(TdsEncryption node, TContext ctx)
            {
                this.owner.ExitNodeEncryption(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for TdsEnvVariableCall. Like the rest, it holds no per-node state, so one
        /// instance can serve every TdsEnvVariableCall node it is given.
        /// </summary>
        private class EnvVariableCallDelegate : AstDelegate<TdsEnvVariableCall, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public EnvVariableCallDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls VisitEnvVariableCall with the node and context exactly as received.
            /// </summary>
            protected override void Visit(TdsEnvVariableCall node, TContext ctx)
            {
                this.owner.VisitEnvVariableCall(node, ctx);
            }

            protected override void BeforeChildren(TdsEnvVariableCall node, TContext ctx)
            {
                this.owner.BeforeChildrenEnvVariableCall(node, ctx);
            }

            protected override void AfterChildren(TdsEnvVariableCall node, TContext ctx)
            {
                this.owner.AfterChildrenEnvVariableCall(node, ctx);
            }

            /// <summary>
            /// Entry hook for TdsEnvVariableCall, mapped to EnterNodeEnvVariableCall.
            /// </summary>
            protected override void EnterNode(TdsEnvVariableCall node, TContext ctx)
            {
                this.owner.EnterNodeEnvVariableCall(node, ctx);
            }

            protected override void ExitNode(TdsEnvVariableCall node, TContext ctx)
            {
                this.owner.ExitNodeEnvVariableCall(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdsErroNoParameters. The node type and the provider methods share that
        /// exact spelling, and both must match for the calls to compile.
        /// </summary>
        private class ErroNoParametersDelegate : AstDelegate<TdsErroNoParameters, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public ErroNoParametersDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitErroNoParameters.
            /// </summary>
            protected override void Visit(TdsErroNoParameters node, TContext ctx)
            {
                this.owner.VisitErroNoParameters(node, ctx);
            }

            protected override void BeforeChildren(TdsErroNoParameters node, TContext ctx)
            {
                this.owner.BeforeChildrenErroNoParameters(node, ctx);
            }

            protected override void AfterChildren(TdsErroNoParameters node, TContext ctx)
            {
                this.owner.AfterChildrenErroNoParameters(node, ctx);
            }

            protected override void EnterNode(TdsErroNoParameters node, TContext ctx)
            {
                this.owner.EnterNodeErroNoParameters(node, ctx);
            }

            protected override void ExitNode(TdsErroNoParameters node, TContext ctx)
            {
                this.owner.ExitNodeErroNoParameters(node, ctx);
            }
        }

        /// <summary>
        /// Forwarder for TdsErrorLevel nodes to the provider's ErrorLevel methods.
        /// </summary>
        private class ErrorLevelDelegate : AstDelegate<TdsErrorLevel, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public ErrorLevelDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// A single call, owner.VisitErrorLevel(node, ctx), with no pre- or post-processing.
            /// </summary>
            protected override void Visit(TdsErrorLevel node, TContext ctx)
            {
                this.owner.VisitErrorLevel(node, ctx);
            }

            protected override void BeforeChildren(TdsErrorLevel node, TContext ctx)
            {
                this.owner.BeforeChildrenErrorLevel(node, ctx);
            }

            protected override void AfterChildren(TdsErrorLevel node, TContext ctx)
            {
                this.owner.AfterChildrenErrorLevel(node, ctx);
            }

            protected override void EnterNode(TdsErrorLevel node, TContext ctx)
            {
                this.owner.EnterNodeErrorLevel(node, ctx);
            }

            protected override void ExitNode(TdsErrorLevel node, TContext ctx)
            {
                this.owner.ExitNodeErrorLevel(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for TdsErrorOnDBSWarning, built and used like every other delegate in this
        /// group.
        /// </summary>
        private class ErrorOnDBSWarningDelegate : AstDelegate<TdsErrorOnDBSWarning, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public ErrorOnDBSWarningDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Hands the node to VisitErrorOnDBSWarning; the context is not replaced or wrapped.
            /// </summary>
            protected override void Visit(TdsErrorOnDBSWarning node, TContext ctx)
            {
                this.owner.VisitErrorOnDBSWarning(node, ctx);
            }

            protected override void BeforeChildren(TdsErrorOnDBSWarning node, TContext ctx)
            {
                this.owner.BeforeChildrenErrorOnDBSWarning(node, ctx);
            }

            protected override void AfterChildren(TdsErrorOnDBSWarning node, TContext ctx)
            {
                this.owner.AfterChildrenErrorOnDBSWarning(node, ctx);
            }

            protected override void EnterNode(TdsErrorOnDBSWarning node, TContext ctx)
            {
                this.owner.EnterNodeErrorOnDBSWarning(node, ctx);
            }

            protected override void ExitNode(TdsErrorOnDBSWarning node, TContext ctx)
            {
                this.owner.ExitNodeErrorOnDBSWarning(node, ctx);
            }
        }

        /// <summary>
        /// Forwarder for TdsErrorOut nodes.
        /// </summary>
        private class ErrorOutDelegate : AstDelegate<TdsErrorOut, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public ErrorOutDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls VisitErrorOut for the TdsErrorOut node with the context unchanged.
            /// </summary>
            protected override void Visit(TdsErrorOut node, TContext ctx)
            {
                this.owner.VisitErrorOut(node, ctx);
            }

            protected override void BeforeChildren(TdsErrorOut node, TContext ctx)
            {
                this.owner.BeforeChildrenErrorOut(node, ctx);
            }

            protected override void AfterChildren(TdsErrorOut node, TContext ctx)
            {
                this.owner.AfterChildrenErrorOut(node, ctx);
            }

            protected override void EnterNode(TdsErrorOut node, TContext ctx)
            {
                this.owner.EnterNodeErrorOut(node, ctx);
            }

            protected override void ExitNode(TdsErrorOut node, TContext ctx)
            {
                this.owner.ExitNodeErrorOut(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for TdsExecuteFile. This class only dispatches; it does not act on the node
        /// itself.
        /// </summary>
        private class ExecuteFileDelegate : AstDelegate<TdsExecuteFile, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public ExecuteFileDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the TdsExecuteFile node to VisitExecuteFile.
            /// </summary>
            protected override void Visit(TdsExecuteFile node, TContext ctx)
            {
                this.owner.VisitExecuteFile(node, ctx);
            }

            protected override void BeforeChildren(TdsExecuteFile node, TContext ctx)
            {
                this.owner.BeforeChildrenExecuteFile(node, ctx);
            }

            protected override void AfterChildren(TdsExecuteFile node, TContext ctx)
            {
                this.owner.AfterChildrenExecuteFile(node, ctx);
            }

            protected override void EnterNode(TdsExecuteFile node, TContext ctx)
            {
                this.owner.EnterNodeExecuteFile(node, ctx);
            }

            protected override void ExitNode(TdsExecuteFile node, TContext ctx)
            {
                this.owner.ExitNodeExecuteFile(node, ctx);
            }
        }

        /// <summary>
        /// Forwarder for TdsExitOnDelay. It is kept separate from the TdsExitOnDelayOnParameter
        /// delegate that follows, and each calls only its own provider methods.
        /// </summary>
        private class ExitOnDelayDelegate : AstDelegate<TdsExitOnDelay, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public ExitOnDelayDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls VisitExitOnDelay with the same node and context.
            /// </summary>
            protected override void Visit(TdsExitOnDelay node, TContext ctx)
            {
                this.owner.VisitExitOnDelay(node, ctx);
            }

            protected override void BeforeChildren(TdsExitOnDelay node, TContext ctx)
            {
                this.owner.BeforeChildrenExitOnDelay(node, ctx);
            }

            protected override void AfterChildren(TdsExitOnDelay node, TContext ctx)
            {
                this.owner.AfterChildrenExitOnDelay(node, ctx);
            }

            protected override void EnterNode(TdsExitOnDelay node, TContext ctx)
            {
                this.owner.EnterNodeExitOnDelay(node, ctx);
            }

            protected override void ExitNode(TdsExitOnDelay node, TContext ctx)
            {
                this.owner.ExitNodeExitOnDelay(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TdsExitOnDelayOnParameter, routed to the ExitOnDelayOnParameter family of
        /// provider methods.
        /// </summary>
        private class ExitOnDelayOnParameterDelegate : AstDelegate<TdsExitOnDelayOnParameter, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public ExitOnDelayOnParameterDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitExitOnDelayOnParameter.
            /// </summary>
            protected override void Visit(TdsExitOnDelayOnParameter node, TContext ctx)
            {
                this.owner.VisitExitOnDelayOnParameter(node, ctx);
            }

            protected override void BeforeChildren(TdsExitOnDelayOnParameter node, TContext ctx)
            {
                this.owner.BeforeChildrenExitOnDelayOnParameter(node, ctx);
            }

            protected override void AfterChildren(TdsExitOnDelayOnParameter node, TContext ctx)
            {
                this.owner.AfterChildrenExitOnDelayOnParameter(node, ctx);
            }

            protected override void EnterNode(TdsExitOnDelayOnParameter node, TContext ctx)
            {
                this.owner.EnterNodeExitOnDelayOnParameter(node, ctx);
            }

            protected override void ExitNode(TdsExitOnDelayOnParameter node, TContext ctx)
            {
                this.owner.ExitNodeExitOnDelayOnParameter(node, ctx);
            }
        }

        /// <summary>
        /// Forwarder for TdsExitOrQuit. Its companion below handles TdsExitOrQuitArguments through
        /// its own set of provider methods.
        /// </summary>
        private class ExitOrQuitDelegate : AstDelegate<TdsExitOrQuit, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public ExitOrQuitDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Hands the TdsExitOrQuit node to VisitExitOrQuit.
            /// </summary>
            protected override void Visit(TdsExitOrQuit node, TContext ctx)
            {
                this.owner.VisitExitOrQuit(node, ctx);
            }

            protected override void BeforeChildren(TdsExitOrQuit node, TContext ctx)
            {
                this.owner.BeforeChildrenExitOrQuit(node, ctx);
            }

            protected override void AfterChildren(TdsExitOrQuit node, TContext ctx)
            {
                this.owner.AfterChildrenExitOrQuit(node, ctx);
            }

            protected override void EnterNode(TdsExitOrQuit node, TContext ctx)
            {
                this.owner.EnterNodeExitOrQuit(node, ctx);
            }

            protected override void ExitNode(TdsExitOrQuit node, TContext ctx)
            {
                this.owner.ExitNodeExitOrQuit(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for TdsExitOrQuitArguments. It forwards the five hooks the same way as
        /// ExitOrQuitDelegate, but to different provider methods.
        /// </summary>
        private class ExitOrQuitArgumentsDelegate : AstDelegate<TdsExitOrQuitArguments, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public ExitOrQuitArgumentsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls VisitExitOrQuitArguments with the node and context as given.
            /// </summary>
            protected override void Visit(TdsExitOrQuitArguments node, TContext ctx)
            {
                this.owner.VisitExitOrQuitArguments(node, ctx);
            }

            protected override void BeforeChildren(TdsExitOrQuitArguments node, TContext ctx)
            {
                this.owner.BeforeChildrenExitOrQuitArguments(node, ctx);
            }

            protected override void AfterChildren(TdsExitOrQuitArguments node, TContext ctx)
            {
                this.owner.AfterChildrenExitOrQuitArguments(node, ctx);
            }

            protected override void EnterNode(TdsExitOrQuitArguments node, TContext ctx)
            {
                this.owner.EnterNodeExitOrQuitArguments(node, ctx);
            }

            protected override void ExitNode(TdsExitOrQuitArguments node, TContext ctx)
            {
                this.owner.ExitNodeExitOrQuitArguments(node, ctx);
            }
        }

        /// <summary>
        /// First of the Export node adapters. Each one below follows the same five-hook forwarding,
        /// differing only in the node type and the method suffix.
        /// </summary>
        private class ExportDataDelegate : AstDelegate<TdsExportData, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public ExportDataDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the TdsExportData node to VisitExportData.
            /// </summary>
            protected override void Visit(TdsExportData node, TContext ctx)
            {
                this.owner.VisitExportData(node, ctx);
            }

            protected override void BeforeChildren(TdsExportData node, TContext ctx)
            {
                this.owner.BeforeChildrenExportData(node, ctx);
            }

            protected override void AfterChildren(TdsExportData node, TContext ctx)
            {
                this.owner.AfterChildrenExportData(node, ctx);
            }

            protected override void EnterNode(TdsExportData node, TContext ctx)
            {
                this.owner.EnterNodeExportData(node, ctx);
            }

            protected override void ExitNode(TdsExportData node, TContext ctx)
            {
                this.owner.ExitNodeExportData(node, ctx);
            }
        }

        /// <summary>
        /// Forwarder for TdsExportDif nodes.
        /// </summary>
        private class ExportDifDelegate : AstDelegate<TdsExportDif, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public ExportDifDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls VisitExportDif.
            /// </summary>
            protected override void Visit(TdsExportDif node, TContext ctx)
            {
                this.owner.VisitExportDif(node, ctx);
            }

            protected override void BeforeChildren(TdsExportDif node, TContext ctx)
            {
                this.owner.BeforeChildrenExportDif(node, ctx);
            }

            protected override void AfterChildren(TdsExportDif node, TContext ctx)
            {
                this.owner.AfterChildrenExportDif(node, ctx);
            }

            protected override void EnterNode(TdsExportDif node, TContext ctx)
            {
                this.owner.EnterNodeExportDif(node, ctx);
            }

            protected override void ExitNode(TdsExportDif node, TContext ctx)
            {
                this.owner.ExitNodeExportDif(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for TdsExportEject.
        /// </summary>
        private class ExportEjectDelegate : AstDelegate<TdsExportEject, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public ExportEjectDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitExportEject with the context unchanged.
            /// </summary>
            protected override void Visit(TdsExportEject node, TContext ctx)
            {
                this.owner.VisitExportEject(node, ctx);
            }

            protected override void BeforeChildren(TdsExportEject node, TContext ctx)
            {
                this.owner.BeforeChildrenExportEject(node, ctx);
            }

            protected override void AfterChildren(TdsExportEject node, TContext ctx)
            {
                this.owner.AfterChildrenExportEject(node, ctx);
            }

            protected override void EnterNode(TdsExportEject node, TContext ctx)
            {
                this.owner.EnterNodeExportEject(node, ctx);
            }

            protected override void ExitNode(TdsExportEject node, TContext ctx)
            {
                this.owner.ExitNodeExportEject(node, ctx);
            }
        }

        /// <summary>
        /// Forwarder for TdsExportFile nodes.
        /// </summary>
        private class ExportFileDelegate : AstDelegate<TdsExportFile, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public ExportFileDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// For a TdsExportFile node f and context c, this runs owner.VisitExportFile(f, c) and
            /// nothing else.
            /// </summary>
            protected override void Visit(TdsExportFile node, TContext ctx)
            {
                this.owner.VisitExportFile(node, ctx);
            }

            protected override void BeforeChildren(TdsExportFile node, TContext ctx)
            {
                this.owner.BeforeChildrenExportFile(node, ctx);
            }

            protected override void AfterChildren(TdsExportFile node, TContext ctx)
            {
                this.owner.AfterChildrenExportFile(node, ctx);
            }

            protected override void EnterNode(TdsExportFile node, TContext ctx)
            {
                this.owner.EnterNodeExportFile(node, ctx);
            }

            protected override void ExitNode(TdsExportFile node, TContext ctx)
            {
                this.owner.ExitNodeExportFile(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for TdsExportIndicData.
        /// </summary>
        private class ExportIndicDataDelegate : AstDelegate<TdsExportIndicData, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public ExportIndicDataDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls VisitExportIndicData.
            /// </summary>
            protected override void Visit(TdsExportIndicData node, TContext ctx)
            {
                this.owner.VisitExportIndicData(node, ctx);
            }

            protected override void BeforeChildren(TdsExportIndicData node, TContext ctx)
            {
                this.owner.BeforeChildrenExportIndicData(node, ctx);
            }

            protected override void AfterChildren(TdsExportIndicData node, TContext ctx)
            {
                this.owner.AfterChildrenExportIndicData(node, ctx);
            }

            protected override void EnterNode(TdsExportIndicData node, TContext ctx)
            {
                this.owner.EnterNodeExportIndicData(node, ctx);
            }

            protected override void ExitNode(TdsExportIndicData node, TContext ctx)
            {
                this.owner.ExitNodeExportIndicData(node, ctx);
            }
        }

        /// <summary>
        /// Forwarder for TdsExportReport.
        /// </summary>
        private class ExportReportDelegate : AstDelegate<TdsExportReport, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public ExportReportDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the node on to VisitExportReport.
            /// </summary>
            protected override void Visit(TdsExportReport node, TContext ctx)
            {
                this.owner.VisitExportReport(node, ctx);
            }

            protected override void BeforeChildren(TdsExportReport node, TContext ctx)
            {
                this.owner.BeforeChildrenExportReport(node, ctx);
            }

            protected override void AfterChildren(TdsExportReport node, TContext ctx)
            {
                this.owner.AfterChildrenExportReport(node, ctx);
            }

            protected override void EnterNode(TdsExportReport node, TContext ctx)
            {
                this.owner.EnterNodeExportReport(node, ctx);
            }

            protected override void ExitNode(TdsExportReport node, TContext ctx)
            {
                this.owner.ExitNodeExportReport(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for TdsExportReset nodes.
        /// </summary>
        private class ExportResetDelegate : AstDelegate<TdsExportReset, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public ExportResetDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitExportReset.
            /// </summary>
            protected override void Visit(TdsExportReset node, TContext ctx)
            {
                this.owner.VisitExportReset(node, ctx);
            }

            protected override void BeforeChildren(TdsExportReset node, TContext ctx)
            {
                this.owner.BeforeChildrenExportReset(node, ctx);
            }

            protected override void AfterChildren(TdsExportReset node, TContext ctx)
            {
                this.owner.AfterChildrenExportReset(node, ctx);
            }

            protected override void EnterNode(TdsExportReset node, TContext ctx)
            {
                this.owner.EnterNodeExportReset(node, ctx);
            }

            protected override void ExitNode(TdsExportReset node, TContext ctx)
            {
                this.owner.ExitNodeExportReset(node, ctx);
            }
        }

        /// <summary>
        /// Forwarder for TdsExportWithUserDefineName, the last complete delegate in this group.
        /// </summary>
        private class ExportWithUserDefineNameDelegate : AstDelegate<TdsExportWithUserDefineName, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;

            public ExportWithUserDefineNameDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls VisitExportWithUserDefineName with the node and context exactly as received.
            /// </summary>
            protected override void Visit(TdsExportWithUserDefineName node, TContext ctx)
            {
                this.owner.VisitExportWithUserDefineName(node, ctx);
            }

            protected override void BeforeChildren(TdsExportWithUserDefineName node, TContext ctx)
            {
                this.owner.BeforeChildrenExportWithUserDefineName(node, ctx);
            }

            protected override void AfterChildren(TdsExportWithUserDefineName node, TContext ctx)
            {
                this.owner.AfterChildrenExportWithUserDefineName(node, ctx);
            }

            protected override void EnterNode(TdsExportWithUserDefineName node, TContext ctx)
            {
                this.owner.EnterNodeExportWithUserDefineName(node, ctx);
            }

            /// <summary>
            /// Exit hook for TdsExportWithUserDefineName, mapped to
            /// ExitNodeExportWithUserDefineName.
            /// </summary>
            protected override void ExitNode(TdsExportWithUserDefineName node, TContext ctx)
            {
                this.owner.ExitNodeExportWithUserDefineName(node, ctx);
            }
        }

        private partial class FileOrDdNameDelegate : AstDelegate<TdsFileOrDdName, TContext>
        {
            /// <summary>
            /// Holds the provider for TdsFileOrDdName nodes. Because it is readonly, it can only be
            /// set by a field initializer or a constructor of this class.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
        }
    }
}
