    /*
     * Connects the provider's per-node-type hook methods to the AstDelegate visitor base for a run
     * of script AST node types. Each private nested class is tied to one node type through its
     * generic argument. It passes the visitor request to the AstDelegate constructor, keeps the
     * provider it was given, and turns each of its five overridden hooks (Visit, BeforeChildren,
     * AfterChildren, EnterNode, ExitNode) into one call to the provider method named after that
     * hook and node type. Node and context pass through unchanged, so the only shared state is
     * whatever the provider and ctx hold. AstDelegate decides when the hooks run and in what
     * order; these classes only decide where each call goes.
     */
    using Zenletia.Common.Tools;
    using Miberia.T12Data.Sql.Ast;

    namespace Miberia.T12Data.Script.Ast
    {
        public abstract partial class TdsDelegateProvider<TContext>
            : TdDelegateProvider<TContext>
        {
            #region Private classes

            private partial class MLDmlLabelDelegate
                : AstDelegate<TdsMLDmlLabel, TContext>
            {
                /// <summary>
                /// Provider that receives every forwarded call from this delegate. It is readonly,
                /// so after construction the delegate cannot be pointed at another provider, and
                /// all five hooks below reach the same instance.
                /// </summary>
                private readonly TdsDelegateProvider<TContext> owner;

                /// <summary>
                /// Takes the provider first and the visitor request second. The request goes only
                /// to the AstDelegate base, and the delegate itself stores nothing but the
                /// provider. There is no null check here, so a null provider is accepted at
                /// construction and fails with a NullReferenceException only when the first hook
                /// runs.
                /// </summary>
                public MLDmlLabelDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    // Runs after the base constructor has finished with the request, because the
                    // base call in the initializer executes before this body; owner is therefore
                    // unset while the base constructor runs.
                    this.owner = owner;
                }

                /// <summary>
                /// Hands the TdsMLDmlLabel node and the context to the provider unchanged. The
                /// parameter is already typed, so the provider method receives the exact node type
                /// without a cast here.
                /// </summary>
                protected override void Visit(TdsMLDmlLabel node, TContext ctx)
                {
                    owner.VisitMLDmlLabel(node, ctx);
                }

                /// <summary>
                /// BeforeChildren and AfterChildren are forwarded as their own provider calls,
                /// separate from EnterNode and ExitNode, so the provider can react to each of the
                /// four points independently of the others.
                /// </summary>
                protected override void BeforeChildren(TdsMLDmlLabel node, TContext ctx)
                {
                    owner.BeforeChildrenMLDmlLabel(node, ctx);
                }

                protected override void AfterChildren(TdsMLDmlLabel node, TContext ctx)
                {
                    owner.AfterChildrenMLDmlLabel(node, ctx);
                }

                protected override void EnterNode(TdsMLDmlLabel node, TContext ctx)
                {
                    owner.EnterNodeMLDmlLabel(node, ctx);
                }

                protected override void ExitNode(TdsMLDmlLabel node, TContext ctx)
                {
                    owner.ExitNodeMLDmlLabel(node, ctx);
                }
            }

            /// <summary>
            /// Adapter bound to TdsMLDmlLabelDoInsert through the AstDelegate generic argument.
            /// Being nested in the generic provider, it reuses the provider's TContext instead of
            /// declaring its own type parameter.
            /// </summary>
            private class MLDmlLabelDoInsertDelegate
                : AstDelegate<TdsMLDmlLabelDoInsert, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                /// <summary>
                /// Follows the same shape as the other adapters: the request is passed up to the
                /// base constructor and only the provider reference is kept.
                /// </summary>
                public MLDmlLabelDoInsertDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                /// <summary>
                /// Example: when the base invokes Visit with a TdsMLDmlLabelDoInsert node n and
                /// context c, the call becomes owner.VisitMLDmlLabelDoInsert(n, c), with the same
                /// two references in the same order.
                /// </summary>
                protected override void Visit(TdsMLDmlLabelDoInsert node, TContext ctx)
                {
                    owner.VisitMLDmlLabelDoInsert(node, ctx);
                }

                protected override void BeforeChildren(TdsMLDmlLabelDoInsert node, TContext ctx)
                {
                    owner.BeforeChildrenMLDmlLabelDoInsert(node, ctx);
                }

                protected override void AfterChildren(TdsMLDmlLabelDoInsert node, TContext ctx)
                {
                    owner.AfterChildrenMLDmlLabelDoInsert(node, ctx);
                }

                protected override void EnterNode(TdsMLDmlLabelDoInsert node, TContext ctx)
                {
                    owner.EnterNodeMLDmlLabelDoInsert(node, ctx);
                }

                protected override void ExitNode(TdsMLDmlLabelDoInsert node, TContext ctx)
                {
                    owner.ExitNodeMLDmlLabelDoInsert(node, ctx);
                }
            }

            /// <summary>
            /// This class is private and nested, so only code inside TdsDelegateProvider can create
            /// it. As a nested type it may call the provider's methods whatever their access level,
            /// because nested types can reach their container's private members.
            /// </summary>
            private class MLDmlLabelMarkIgnoreDelegate
                : AstDelegate<TdsMLDmlLabelMarkIgnore, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                public MLDmlLabelMarkIgnoreDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                /// <summary>
                /// Returns nothing. Whatever the provider method does can only show up through ctx,
                /// through the node, or through the provider's own state.
                /// </summary>
                protected override void Visit(TdsMLDmlLabelMarkIgnore node, TContext ctx)
                {
                    owner.VisitMLDmlLabelMarkIgnore(node, ctx);
                }

                protected override void BeforeChildren(TdsMLDmlLabelMarkIgnore node, TContext ctx)
                {
                    owner.BeforeChildrenMLDmlLabelMarkIgnore(node, ctx);
                }

                protected override void AfterChildren(TdsMLDmlLabelMarkIgnore node, TContext ctx)
                {
                    owner.AfterChildrenMLDmlLabelMarkIgnore(node, ctx);
                }

                protected override void EnterNode(TdsMLDmlLabelMarkIgnore node, TContext ctx)
                {
                    owner.EnterNodeMLDmlLabelMarkIgnore(node, ctx);
                }

                /// <summary>
                /// No try or catch wraps the forwarded call, so an exception thrown by the provider
                /// method passes straight out to the AstDelegate code that invoked this hook.
                /// </summary>
                protected override void ExitNode(TdsMLDmlLabelMarkIgnore node, TContext ctx)
                {
                    owner.ExitNodeMLDmlLabelMarkIgnore(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLDmlLabelMissing nodes. The node type, the class and the provider
            /// method names must change together: each hook names its provider method directly, so
            /// renaming only one side stops the code compiling.
            /// </summary>
            private class MLDmlLabelMissingDelegate
                : AstDelegate<TdsMLDmlLabelMissing, TContext>
            {
                /// <summary>
                /// The only field this class declares. It keeps no per-node state, so one instance
                /// can serve any number of TdsMLDmlLabelMissing nodes without carrying anything
                /// from one node to the next at this level.
                /// </summary>
                private readonly TdsDelegateProvider<TContext> owner;

                public MLDmlLabelMissingDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                protected override void Visit(TdsMLDmlLabelMissing node, TContext ctx)
                {
                    owner.VisitMLDmlLabelMissing(node, ctx);
                }

                protected override void BeforeChildren(TdsMLDmlLabelMissing node, TContext ctx)
                {
                    owner.BeforeChildrenMLDmlLabelMissing(node, ctx);
                }

                protected override void AfterChildren(TdsMLDmlLabelMissing node, TContext ctx)
                {
                    owner.AfterChildrenMLDmlLabelMissing(node, ctx);
                }

                /// <summary>
                /// EnterNode maps only to EnterNodeMLDmlLabelMissing, never to the Visit or
                /// BeforeChildren method. To change what happens on entry to this node type, edit
                /// that provider method alone.
                /// </summary>
                protected override void EnterNode(TdsMLDmlLabelMissing node, TContext ctx)
                {
                    owner.EnterNodeMLDmlLabelMissing(node, ctx);
                }

                protected override void ExitNode(TdsMLDmlLabelMissing node, TContext ctx)
                {
                    owner.ExitNodeMLDmlLabelMissing(node, ctx);
                }
            }

            /// <summary>
            /// Routes the five AstDelegate hooks for TdsMLEchoOptions nodes to the provider's
            /// matching MLEchoOptions methods.
            /// </summary>
            private class MLEchoOptionsDelegate
                : AstDelegate<TdsMLEchoOptions, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                /// <summary>
                /// The request is not validated or kept here. It goes to the base as given, and the
                /// provider is stored as given.
                /// </summary>
                public MLEchoOptionsDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                /// <summary>
                /// Because this is a protected override, the AstDelegate base decides when it runs;
                /// this class only chooses the provider method that handles the call.
                /// </summary>
                protected override void Visit(TdsMLEchoOptions node, TContext ctx)
                {
                    owner.VisitMLEchoOptions(node, ctx);
                }

                protected override void BeforeChildren(TdsMLEchoOptions node, TContext ctx)
                {
                    owner.BeforeChildrenMLEchoOptions(node, ctx);
                }

                protected override void AfterChildren(TdsMLEchoOptions node, TContext ctx)
                {
                    owner.AfterChildrenMLEchoOptions(node, ctx);
                }

                protected override void EnterNode(TdsMLEchoOptions node, TContext ctx)
                {
                    owner.EnterNodeMLEchoOptions(node, ctx);
                }

                protected override void ExitNode(TdsMLEchoOptions node, TContext ctx)
                {
                    owner.ExitNodeMLEchoOptions(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLEndMload nodes. It forwards Visit, BeforeChildren, AfterChildren,
            /// EnterNode and ExitNode to the provider methods with the MLEndMload suffix.
            /// </summary>
            private class MLEndMloadDelegate
                : AstDelegate<TdsMLEndMload, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                public MLEndMloadDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                /// <summary>
                /// Passes ctx on exactly as it arrived and substitutes no other context, so the
                /// provider works with what the base supplied.
                /// </summary>
                protected override void Visit(TdsMLEndMload node, TContext ctx)
                {
                    owner.VisitMLEndMload(node, ctx);
                }

                protected override void BeforeChildren(TdsMLEndMload node, TContext ctx)
                {
                    owner.BeforeChildrenMLEndMload(node, ctx);
                }

                protected override void AfterChildren(TdsMLEndMload node, TContext ctx)
                {
                    owner.AfterChildrenMLEndMload(node, ctx);
                }

                protected override void EnterNode(TdsMLEndMload node, TContext ctx)
                {
                    owner.EnterNodeMLEndMload(node, ctx);
                }

                /// <summary>
                /// ExitNode comes last in this class's source, but that source order has no effect.
                /// The order in which the hooks actually run is set by AstDelegate.
                /// </summary>
                protected override void ExitNode(TdsMLEndMload node, TContext ctx)
                {
                    owner.ExitNodeMLEndMload(node, ctx);
                }
            }

            /// <summary>
            /// Bound to TdsMLEnvironmentKeyword. It adds no logic of its own, so any handling of
            /// this node type beyond what the base class does lives in the provider's
            /// MLEnvironmentKeyword methods.
            /// </summary>
            private class MLEnvironmentKeywordDelegate
                : AstDelegate<TdsMLEnvironmentKeyword, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                /// <summary>
                /// Nothing here is static. Two delegates built with different providers each call
                /// into their own provider, even for the same node type.
                /// </summary>
                public MLEnvironmentKeywordDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                protected override void Visit(TdsMLEnvironmentKeyword node, TContext ctx)
                {
                    owner.VisitMLEnvironmentKeyword(node, ctx);
                }

                protected override void BeforeChildren(TdsMLEnvironmentKeyword node, TContext ctx)
                {
                    owner.BeforeChildrenMLEnvironmentKeyword(node, ctx);
                }

                protected override void AfterChildren(TdsMLEnvironmentKeyword node, TContext ctx)
                {
                    owner.AfterChildrenMLEnvironmentKeyword(node, ctx);
                }

                /// <summary>
                /// Logic placed directly in this override, rather than in the provider method,
                /// would apply to TdsMLEnvironmentKeyword nodes only, because every other node type
                /// has its own adapter class.
                /// </summary>
                protected override void EnterNode(TdsMLEnvironmentKeyword node, TContext ctx)
                {
                    owner.EnterNodeMLEnvironmentKeyword(node, ctx);
                }

                protected override void ExitNode(TdsMLEnvironmentKeyword node, TContext ctx)
                {
                    owner.ExitNodeMLEnvironmentKeyword(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLEoc nodes. Each of its five overrides makes exactly one provider
            /// call and nothing else.
            /// </summary>
            private class MLEocDelegate
                : AstDelegate<TdsMLEoc, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                public MLEocDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                /// <summary>
                /// A TdsMLEoc node e visited with context c becomes owner.VisitMLEoc(e, c). The
                /// delegate does not inspect e or c first, so a null node reaches the provider as
                /// null.
                /// </summary>
                protected override void Visit(TdsMLEoc node, TContext ctx)
                {
                    owner.VisitMLEoc(node, ctx);
                }

                protected override void BeforeChildren(TdsMLEoc node, TContext ctx)
                {
                    owner.BeforeChildrenMLEoc(node, ctx);
                }

                protected override void AfterChildren(TdsMLEoc node, TContext ctx)
                {
                    owner.AfterChildrenMLEoc(node, ctx);
                }

                protected override void EnterNode(TdsMLEoc node, TContext ctx)
                {
                    owner.EnterNodeMLEoc(node, ctx);
                }

                protected override void ExitNode(TdsMLEoc node, TContext ctx)
                {
                    owner.ExitNodeMLEoc(node, ctx);
                }
            }

            /// <summary>
            /// Forwards TdsMLErrLimit hooks to the provider. Its layout of owner field, constructor
            /// and five overrides matches every other adapter here, so a new node type can be added
            /// by copying one adapter and renaming its types and calls.
            /// </summary>
            private class MLErrLimitDelegate
                : AstDelegate<TdsMLErrLimit, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                public MLErrLimitDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                protected override void Visit(TdsMLErrLimit node, TContext ctx)
                {
                    owner.VisitMLErrLimit(node, ctx);
                }

                protected override void BeforeChildren(TdsMLErrLimit node, TContext ctx)
                {
                    owner.BeforeChildrenMLErrLimit(node, ctx);
                }

                protected override void AfterChildren(TdsMLErrLimit node, TContext ctx)
                {
                    owner.AfterChildrenMLErrLimit(node, ctx);
                }

                /// <summary>
                /// Entry hook for TdsMLErrLimit. The provider's EnterNodeMLErrLimit is the single
                /// place to change what entering this node does.
                /// </summary>
                protected override void EnterNode(TdsMLErrLimit node, TContext ctx)
                {
                    owner.EnterNodeMLErrLimit(node, ctx);
                }

                protected override void ExitNode(TdsMLErrLimit node, TContext ctx)
                {
                    owner.ExitNodeMLErrLimit(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLErrorTables. It is a separate class from the TdsMLErrorTablesNames
            /// adapter below, so the two node types reach different provider methods despite their
            /// shared name prefix.
            /// </summary>
            private class MLErrorTablesDelegate
                : AstDelegate<TdsMLErrorTables, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                public MLErrorTablesDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                protected override void Visit(TdsMLErrorTables node, TContext ctx)
                {
                    owner.VisitMLErrorTables(node, ctx);
                }

                /// <summary>
                /// Paired with AfterChildren below, but the delegate keeps no flag between the two
                /// calls. Any state that must last from before the children to after them has to
                /// live in ctx or in the provider.
                /// </summary>
                protected override void BeforeChildren(TdsMLErrorTables node, TContext ctx)
                {
                    owner.BeforeChildrenMLErrorTables(node, ctx);
                }

                protected override void AfterChildren(TdsMLErrorTables node, TContext ctx)
                {
                    owner.AfterChildrenMLErrorTables(node, ctx);
                }

                protected override void EnterNode(TdsMLErrorTables node, TContext ctx)
                {
                    owner.EnterNodeMLErrorTables(node, ctx);
                }

                protected override void ExitNode(TdsMLErrorTables node, TContext ctx)
                {
                    owner.ExitNodeMLErrorTables(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLErrorTablesNames nodes. It is routed to the provider methods ending
            /// in MLErrorTablesNames, not to those ending in MLErrorTables.
            /// </summary>
            private class MLErrorTablesNamesDelegate
                : AstDelegate<TdsMLErrorTablesNames, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                public MLErrorTablesNamesDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                /// <summary>
                /// Forwards the visit with no type test, because the AstDelegate generic argument
                /// already fixes the node type as TdsMLErrorTablesNames.
                /// </summary>
                protected override void Visit(TdsMLErrorTablesNames node, TContext ctx)
                {
                    owner.VisitMLErrorTablesNames(node, ctx);
                }

                protected override void BeforeChildren(TdsMLErrorTablesNames node, TContext ctx)
                {
                    owner.BeforeChildrenMLErrorTablesNames(node, ctx);
                }

                protected override void AfterChildren(TdsMLErrorTablesNames node, TContext ctx)
                {
                    owner.AfterChildrenMLErrorTablesNames(node, ctx);
                }

                protected override void EnterNode(TdsMLErrorTablesNames node, TContext ctx)
                {
                    owner.EnterNodeMLErrorTablesNames(node, ctx);
                }

                protected override void ExitNode(TdsMLErrorTablesNames node, TContext ctx)
                {
                    owner.ExitNodeMLErrorTablesNames(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLExit nodes, built the same way as its neighbours.
            /// </summary>
            private class MLExitDelegate
                : AstDelegate<TdsMLExit, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                public MLExitDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    // The only assignment of the readonly field. The compiler rejects any other
                    // assignment outside a constructor.
                    this.owner = owner;
                }

                /// <summary>
                /// The provider call is the whole body, so the effect of this hook on a TdsMLExit
                /// node is decided by VisitMLExit in the provider.
                /// </summary>
                protected override void Visit(TdsMLExit node, TContext ctx)
                {
                    owner.VisitMLExit(node, ctx);
                }

                protected override void BeforeChildren(TdsMLExit node, TContext ctx)
                {
                    owner.BeforeChildrenMLExit(node, ctx);
                }

                protected override void AfterChildren(TdsMLExit node, TContext ctx)
                {
                    owner.AfterChildrenMLExit(node, ctx);
                }

                protected override void EnterNode(TdsMLExit node, TContext ctx)
                {
                    owner.EnterNodeMLExit(node, ctx);
                }

                protected override void ExitNode(TdsMLExit node, TContext ctx)
                {
                    owner.ExitNodeMLExit(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLField. It is kept apart from the TdsMLFieldStatement adapter below,
            /// so the two node types reach different provider methods.
            /// </summary>
            private class MLFieldDelegate
                : AstDelegate<TdsMLField, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                /// <summary>
                /// Construction does nothing here beyond running the base constructor with the
                /// request and storing the provider.
                /// </summary>
                public MLFieldDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                protected override void Visit(TdsMLField node, TContext ctx)
                {
                    owner.VisitMLField(node, ctx);
                }

                protected override void BeforeChildren(TdsMLField node, TContext ctx)
                {
                    owner.BeforeChildrenMLField(node, ctx);
                }

                protected override void AfterChildren(TdsMLField node, TContext ctx)
                {
                    owner.AfterChildrenMLField(node, ctx);
                }

                protected override void EnterNode(TdsMLField node, TContext ctx)
                {
                    owner.EnterNodeMLField(node, ctx);
                }

                protected override void ExitNode(TdsMLField node, TContext ctx)
                {
                    owner.ExitNodeMLField(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLFieldStatement nodes. Its hooks call the MLFieldStatement provider
            /// methods, not the MLField ones, even though the names share a prefix.
            /// </summary>
            private class MLFieldStatementDelegate
                : AstDelegate<TdsMLFieldStatement, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                public MLFieldStatementDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                protected override void Visit(TdsMLFieldStatement node, TContext ctx)
                {
                    owner.VisitMLFieldStatement(node, ctx);
                }

                /// <summary>
                /// Forwards the pre-children point for TdsMLFieldStatement; whether and when child
                /// nodes follow is up to the base traversal, not this class.
                /// </summary>
                protected override void BeforeChildren(TdsMLFieldStatement node, TContext ctx)
                {
                    owner.BeforeChildrenMLFieldStatement(node, ctx);
                }

                protected override void AfterChildren(TdsMLFieldStatement node, TContext ctx)
                {
                    owner.AfterChildrenMLFieldStatement(node, ctx);
                }

                protected override void EnterNode(TdsMLFieldStatement node, TContext ctx)
                {
                    owner.EnterNodeMLFieldStatement(node, ctx);
                }

                protected override void ExitNode(TdsMLFieldStatement node, TContext ctx)
                {
                    owner.ExitNodeMLFieldStatement(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLFiller nodes, forwarding all five hooks to the provider.
            /// </summary>
            private class MLFillerDelegate
                : AstDelegate<TdsMLFiller, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                public MLFillerDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                /// <summary>
                /// Passes node and ctx to VisitMLFiller in that order. The provider methods called
                /// here all take the node first and the context second, matching the hook
                /// signatures.
                /// </summary>
                protected override void Visit(TdsMLFiller node, TContext ctx)
                {
                    owner.VisitMLFiller(node, ctx);
                }

                protected override void BeforeChildren(TdsMLFiller node, TContext ctx)
                {
                    owner.BeforeChildrenMLFiller(node, ctx);
                }

                protected override void AfterChildren(TdsMLFiller node, TContext ctx)
                {
                    owner.AfterChildrenMLFiller(node, ctx);
                }

                protected override void EnterNode(TdsMLFiller node, TContext ctx)
                {
                    owner.EnterNodeMLFiller(node, ctx);
                }

                protected override void ExitNode(TdsMLFiller node, TContext ctx)
                {
                    owner.ExitNodeMLFiller(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLHighOrMediumKeyword. It is separate from the
            /// TdsMLNotifyHighOrMedium adapter at the end of this class, so each of these node
            /// types has its own five provider methods.
            /// </summary>
            private class MLHighOrMediumKeywordDelegate
                : AstDelegate<TdsMLHighOrMediumKeyword, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                /// <summary>
                /// Same construction pattern as the rest: the request goes to the base and the
                /// provider goes to the field.
                /// </summary>
                public MLHighOrMediumKeywordDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                protected override void Visit(TdsMLHighOrMediumKeyword node, TContext ctx)
                {
                    owner.VisitMLHighOrMediumKeyword(node, ctx);
                }

                protected override void BeforeChildren(TdsMLHighOrMediumKeyword node, TContext ctx)
                {
                    owner.BeforeChildrenMLHighOrMediumKeyword(node, ctx);
                }

                protected override void AfterChildren(TdsMLHighOrMediumKeyword node, TContext ctx)
                {
                    owner.AfterChildrenMLHighOrMediumKeyword(node, ctx);
                }

                protected override void EnterNode(TdsMLHighOrMediumKeyword node, TContext ctx)
                {
                    owner.EnterNodeMLHighOrMediumKeyword(node, ctx);
                }

                protected override void ExitNode(TdsMLHighOrMediumKeyword node, TContext ctx)
                {
                    owner.ExitNodeMLHighOrMediumKeyword(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLImport nodes. Any import-specific handling belongs in the
            /// provider's MLImport methods, since this class only forwards.
            /// </summary>
            private class MLImportDelegate
                : AstDelegate<TdsMLImport, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                public MLImportDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                protected override void Visit(TdsMLImport node, TContext ctx)
                {
                    owner.VisitMLImport(node, ctx);
                }

                /// <summary>
                /// The provider is reached through the stored reference rather than a parameter, so
                /// this hook's signature matches the base exactly and needs no extra argument.
                /// </summary>
                protected override void BeforeChildren(TdsMLImport node, TContext ctx)
                {
                    owner.BeforeChildrenMLImport(node, ctx);
                }

                protected override void AfterChildren(TdsMLImport node, TContext ctx)
                {
                    owner.AfterChildrenMLImport(node, ctx);
                }

                protected override void EnterNode(TdsMLImport node, TContext ctx)
                {
                    owner.EnterNodeMLImport(node, ctx);
                }

                protected override void ExitNode(TdsMLImport node, TContext ctx)
                {
                    owner.ExitNodeMLImport(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLLayout nodes.
            /// </summary>
            private class MLLayoutDelegate
                : AstDelegate<TdsMLLayout, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                public MLLayoutDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                protected override void Visit(TdsMLLayout node, TContext ctx)
                {
                    owner.VisitMLLayout(node, ctx);
                }

                protected override void BeforeChildren(TdsMLLayout node, TContext ctx)
                {
                    owner.BeforeChildrenMLLayout(node, ctx);
                }

                protected override void AfterChildren(TdsMLLayout node, TContext ctx)
                {
                    owner.AfterChildrenMLLayout(node, ctx);
                }

                protected override void EnterNode(TdsMLLayout node, TContext ctx)
                {
                    owner.EnterNodeMLLayout(node, ctx);
                }

                /// <summary>
                /// Exit hook for TdsMLLayout. Like the other four, it forwards once and returns.
                /// </summary>
                protected override void ExitNode(TdsMLLayout node, TContext ctx)
                {
                    owner.ExitNodeMLLayout(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLLeadingOrTrailing nodes, one class for the single node type named
            /// in its generic argument.
            /// </summary>
            private class MLLeadingOrTrailingDelegate
                : AstDelegate<TdsMLLeadingOrTrailing, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                public MLLeadingOrTrailingDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                /// <summary>
                /// The node arrives typed as TdsMLLeadingOrTrailing, so VisitMLLeadingOrTrailing
                /// can use its members directly.
                /// </summary>
                protected override void Visit(TdsMLLeadingOrTrailing node, TContext ctx)
                {
                    owner.VisitMLLeadingOrTrailing(node, ctx);
                }

                protected override void BeforeChildren(TdsMLLeadingOrTrailing node, TContext ctx)
                {
                    owner.BeforeChildrenMLLeadingOrTrailing(node, ctx);
                }

                protected override void AfterChildren(TdsMLLeadingOrTrailing node, TContext ctx)
                {
                    owner.AfterChildrenMLLeadingOrTrailing(node, ctx);
                }

                protected override void EnterNode(TdsMLLeadingOrTrailing node, TContext ctx)
                {
                    owner.EnterNodeMLLeadingOrTrailing(node, ctx);
                }

                protected override void ExitNode(TdsMLLeadingOrTrailing node, TContext ctx)
                {
                    owner.ExitNodeMLLeadingOrTrailing(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLLogData. It shares no code with the other MLLog adapters that
            /// follow, so each can be changed without touching the others.
            /// </summary>
            private class MLLogDataDelegate
                : AstDelegate<TdsMLLogData, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                public MLLogDataDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                protected override void Visit(TdsMLLogData node, TContext ctx)
                {
                    owner.VisitMLLogData(node, ctx);
                }

                protected override void BeforeChildren(TdsMLLogData node, TContext ctx)
                {
                    owner.BeforeChildrenMLLogData(node, ctx);
                }

                protected override void AfterChildren(TdsMLLogData node, TContext ctx)
                {
                    owner.AfterChildrenMLLogData(node, ctx);
                }

                protected override void EnterNode(TdsMLLogData node, TContext ctx)
                {
                    owner.EnterNodeMLLogData(node, ctx);
                }

                protected override void ExitNode(TdsMLLogData node, TContext ctx)
                {
                    owner.ExitNodeMLLogData(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLLogMech nodes, forwarding to the MLLogMech provider methods.
            /// </summary>
            private class MLLogMechDelegate
                : AstDelegate<TdsMLLogMech, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                public MLLogMechDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                protected override void Visit(TdsMLLogMech node, TContext ctx)
                {
                    // Single forwarding call. Any error from the provider surfaces at the base's
                    // call site for this hook.
                    owner.VisitMLLogMech(node, ctx);
                }

                protected override void BeforeChildren(TdsMLLogMech node, TContext ctx)
                {
                    owner.BeforeChildrenMLLogMech(node, ctx);
                }

                protected override void AfterChildren(TdsMLLogMech node, TContext ctx)
                {
                    owner.AfterChildrenMLLogMech(node, ctx);
                }

                protected override void EnterNode(TdsMLLogMech node, TContext ctx)
                {
                    owner.EnterNodeMLLogMech(node, ctx);
                }

                protected override void ExitNode(TdsMLLogMech node, TContext ctx)
                {
                    owner.ExitNodeMLLogMech(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLLogOff. It is independent of the TdsMLLogOn adapter below, and each
            /// has its own set of provider methods.
            /// </summary>
            private class MLLogOffDelegate
                : AstDelegate<TdsMLLogOff, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                public MLLogOffDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                protected override void Visit(TdsMLLogOff node, TContext ctx)
                {
                    owner.VisitMLLogOff(node, ctx);
                }

                protected override void BeforeChildren(TdsMLLogOff node, TContext ctx)
                {
                    owner.BeforeChildrenMLLogOff(node, ctx);
                }

                protected override void AfterChildren(TdsMLLogOff node, TContext ctx)
                {
                    owner.AfterChildrenMLLogOff(node, ctx);
                }

                protected override void EnterNode(TdsMLLogOff node, TContext ctx)
                {
                    owner.EnterNodeMLLogOff(node, ctx);
                }

                protected override void ExitNode(TdsMLLogOff node, TContext ctx)
                {
                    owner.ExitNodeMLLogOff(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLLogOn nodes, the counterpart class to the TdsMLLogOff adapter
            /// above.
            /// </summary>
            private class MLLogOnDelegate
                : AstDelegate<TdsMLLogOn, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                public MLLogOnDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                protected override void Visit(TdsMLLogOn node, TContext ctx)
                {
                    owner.VisitMLLogOn(node, ctx);
                }

                protected override void BeforeChildren(TdsMLLogOn node, TContext ctx)
                {
                    owner.BeforeChildrenMLLogOn(node, ctx);
                }

                protected override void AfterChildren(TdsMLLogOn node, TContext ctx)
                {
                    owner.AfterChildrenMLLogOn(node, ctx);
                }

                protected override void EnterNode(TdsMLLogOn node, TContext ctx)
                {
                    // Forwards entry of a TdsMLLogOn node. The context passed here is the same
                    // object the provider sees in the other hooks only if the base passes the same
                    // one each time.
                    owner.EnterNodeMLLogOn(node, ctx);
                }

                protected override void ExitNode(TdsMLLogOn node, TContext ctx)
                {
                    owner.ExitNodeMLLogOn(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLLogTable nodes.
            /// </summary>
            private class MLLogTableDelegate
                : AstDelegate<TdsMLLogTable, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                public MLLogTableDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                /// <summary>
                /// Example: visiting a TdsMLLogTable node t with context c calls
                /// owner.VisitMLLogTable(t, c) once and then returns with no value.
                /// </summary>
                protected override void Visit(TdsMLLogTable node, TContext ctx)
                {
                    owner.VisitMLLogTable(node, ctx);
                }

                protected override void BeforeChildren(TdsMLLogTable node, TContext ctx)
                {
                    owner.BeforeChildrenMLLogTable(node, ctx);
                }

                protected override void AfterChildren(TdsMLLogTable node, TContext ctx)
                {
                    owner.AfterChildrenMLLogTable(node, ctx);
                }

                protected override void EnterNode(TdsMLLogTable node, TContext ctx)
                {
                    owner.EnterNodeMLLogTable(node, ctx);
                }

                protected override void ExitNode(TdsMLLogTable node, TContext ctx)
                {
                    owner.ExitNodeMLLogTable(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLMsg. It is separate from the TdsMLMsgKeyword adapter below, so each
            /// node type gets its own provider handling.
            /// </summary>
            private class MLMsgDelegate
                : AstDelegate<TdsMLMsg, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                public MLMsgDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                protected override void Visit(TdsMLMsg node, TContext ctx)
                {
                    owner.VisitMLMsg(node, ctx);
                }

                protected override void BeforeChildren(TdsMLMsg node, TContext ctx)
                {
                    owner.BeforeChildrenMLMsg(node, ctx);
                }

                protected override void AfterChildren(TdsMLMsg node, TContext ctx)
                {
                    owner.AfterChildrenMLMsg(node, ctx);
                }

                protected override void EnterNode(TdsMLMsg node, TContext ctx)
                {
                    owner.EnterNodeMLMsg(node, ctx);
                }

                protected override void ExitNode(TdsMLMsg node, TContext ctx)
                {
                    owner.ExitNodeMLMsg(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLMsgKeyword nodes, routed to the MLMsgKeyword provider methods.
            /// </summary>
            private class MLMsgKeywordDelegate
                : AstDelegate<TdsMLMsgKeyword, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                public MLMsgKeywordDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                /// <summary>
                /// No filtering happens here: every TdsMLMsgKeyword node that reaches this hook is
                /// passed to VisitMLMsgKeyword.
                /// </summary>
                protected override void Visit(TdsMLMsgKeyword node, TContext ctx)
                {
                    owner.VisitMLMsgKeyword(node, ctx);
                }

                protected override void BeforeChildren(TdsMLMsgKeyword node, TContext ctx)
                {
                    owner.BeforeChildrenMLMsgKeyword(node, ctx);
                }

                protected override void AfterChildren(TdsMLMsgKeyword node, TContext ctx)
                {
                    owner.AfterChildrenMLMsgKeyword(node, ctx);
                }

                protected override void EnterNode(TdsMLMsgKeyword node, TContext ctx)
                {
                    owner.EnterNodeMLMsgKeyword(node, ctx);
                }

                protected override void ExitNode(TdsMLMsgKeyword node, TContext ctx)
                {
                    owner.ExitNodeMLMsgKeyword(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLNotify nodes. It does not handle TdsMLNotifyHighOrMedium, which has
            /// its own adapter below.
            /// </summary>
            private class MLNotifyDelegate
                : AstDelegate<TdsMLNotify, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                /// <summary>
                /// Stores the provider for the five TdsMLNotify hooks. A different provider
                /// instance would produce a delegate that calls into that instance.
                /// </summary>
                public MLNotifyDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                protected override void Visit(TdsMLNotify node, TContext ctx)
                {
                    owner.VisitMLNotify(node, ctx);
                }

                protected override void BeforeChildren(TdsMLNotify node, TContext ctx)
                {
                    owner.BeforeChildrenMLNotify(node, ctx);
                }

                protected override void AfterChildren(TdsMLNotify node, TContext ctx)
                {
                    owner.AfterChildrenMLNotify(node, ctx);
                }

                protected override void EnterNode(TdsMLNotify node, TContext ctx)
                {
                    owner.EnterNodeMLNotify(node, ctx);
                }

                protected override void ExitNode(TdsMLNotify node, TContext ctx)
                {
                    owner.ExitNodeMLNotify(node, ctx);
                }
            }

            /// <summary>
            /// Adapter for TdsMLNotifyHighOrMedium nodes, built like the others: a provider field,
            /// a constructor that hands the request to the base, and five single-call overrides.
            /// </summary>
            private class MLNotifyHighOrMediumDelegate
                : AstDelegate<TdsMLNotifyHighOrMedium, TContext>
            {
                private readonly TdsDelegateProvider<TContext> owner;

                public MLNotifyHighOrMediumDelegate(TdsDelegateProvider<TContext> owner,
                    Zenletia.Common.Visitor.VisitorRequest request)
                      : base(request)
                {
                    this.owner = owner;
                }

                /// <summary>
                /// Delivers the node to VisitMLNotifyHighOrMedium with the context unchanged, so
                /// the provider decides everything this visit does for the node.
                /// </summary>
                protected override void Visit(TdsMLNotifyHighOrMedium node, TContext ctx)
                {
                    owner.VisitMLNotifyHighOrMedium(node, ctx);
                }

                protected override void BeforeChildren(TdsMLNotifyHighOrMedium node, TContext ctx)
                {
                    owner.BeforeChildrenMLNotifyHighOrMedium(node, ctx);
                }

                protected override void AfterChildren(TdsMLNotifyHighOrMedium node, TContext ctx)
                {
                    owner.AfterChildrenMLNotifyHighOrMedium(node, ctx);
                }

                protected override void EnterNode(TdsMLNotifyHighOrMedium node, TContext ctx)
                {
                    owner.EnterNodeMLNotifyHighOrMedium(node, ctx);
                }

                protected override void ExitNode(TdsMLNotifyHighOrMedium node, TContext ctx)
                {
                    // Forwards exit of a TdsMLNotifyHighOrMedium node, the final hook of the last
                    // adapter in this class.
                    owner.ExitNodeMLNotifyHighOrMedium(node, ctx);
                }
            }

            #endregion
        }
    }
