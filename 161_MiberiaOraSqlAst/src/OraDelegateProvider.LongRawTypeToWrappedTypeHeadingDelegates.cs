/*
 * Routes visitor hooks to the provider. Each private nested class derives from AstDelegate for one
 * node type and overrides its five hooks: Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode. Each override makes a single call to the owner method named for that hook and node
 * type, such as VisitSysPrefix. The owner is the provider instance given to the delegate, and the
 * VisitorRequest goes unchanged to the AstDelegate base. Node and context pass through untouched,
 * so any state shared between hooks lives in the TContext value or in the provider. Nothing here
 * calls the hooks; the base class decides when each one runs.
 */
using System.Collections.Immutable;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using JetBrains.Annotations;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;


namespace Miberia.Ora.Sql.Ast
{
	#region Abstract Factory 
	public abstract partial class OraDelegateProvider<TContext>: SqlDelegateProvider<TContext>
	{
        #region LengthUnit

        private partial class LengthUnitDelegate : AstDelegate<OraLengthUnit, TContext>
        {
            /// <summary>
            /// Sends every hook for OraLengthUnit nodes to the owner's LengthUnit methods. Node and
            /// context are passed on without checks, so a null node reaches the owner as null.
            /// </summary>
            protected override void Visit(OraLengthUnit node, TContext ctx)
            {
            owner.VisitLengthUnit(node,ctx);
            }
            /// <summary>
            /// This forward is separate from the AfterChildren one, so the owner can react at each
            /// of the two points on its own.
            /// </summary>
            protected override void BeforeChildren(OraLengthUnit node, TContext ctx)
            {
            owner.BeforeChildrenLengthUnit(node,ctx);
            }
            protected override void AfterChildren(OraLengthUnit node, TContext ctx)
            {
            owner.AfterChildrenLengthUnit(node,ctx);
            }
            protected override void EnterNode(OraLengthUnit node, TContext ctx)
            {
            // EnterNode and ExitNode forward to their own owner methods. An override that stays
            // empty in the owner does not silence the other three hooks.
            owner.EnterNodeLengthUnit(node,ctx);
            }
            protected override void ExitNode(OraLengthUnit node, TContext ctx)
            {
            owner.ExitNodeLengthUnit(node,ctx);
            }
        }
        #endregion

        #region LongRawType

        /// <summary>
        /// Typed on OraLongRawType, so the owner methods get the node already typed, with no cast
        /// or type test here. The class is private to the provider, so only provider code can
        /// create it.
        /// </summary>
        private class LongRawTypeDelegate : AstDelegate<OraLongRawType, TContext>
        {
            /// <summary>
            /// Set once in the constructor and never reassigned, so a delegate stays bound to one
            /// provider for its whole life. OraDelegateProvider is abstract, so the object stored
            /// here is always an instance of some derived class, and that object's members are the
            /// ones called.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// C# runs the base constructor first, so the request reaches AstDelegate before owner
            /// is stored. The request is kept by the base; this class keeps only the owner.
            /// </summary>
            public LongRawTypeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Returns nothing. Any result the owner computes for an OraLongRawType node must go
            /// into ctx or into the owner's own state. An exception thrown by the owner propagates
            /// out of this hook unchanged, since nothing here catches it.
            /// </summary>
            protected override void Visit(OraLongRawType node, TContext ctx)
            {
            owner.VisitLongRawType(node,ctx);
            }
            protected override void BeforeChildren(OraLongRawType node, TContext ctx)
            {
            owner.BeforeChildrenLongRawType(node,ctx);
            }
            protected override void AfterChildren(OraLongRawType node, TContext ctx)
            {
            owner.AfterChildrenLongRawType(node,ctx);
            }
            /// <summary>
            /// Enter and exit are forwarded one-to-one. If the owner pairs them, for example by
            /// pushing on enter and popping on exit, the base must call both for the same node.
            /// </summary>
            protected override void EnterNode(OraLongRawType node, TContext ctx)
            {
            owner.EnterNodeLongRawType(node,ctx);
            }
            protected override void ExitNode(OraLongRawType node, TContext ctx)
            {
            owner.ExitNodeLongRawType(node,ctx);
            }
        }
        #endregion

        #region NumberPrecisionWithoutParenthesis
        /// <summary>
        /// Handles OraNumberPrecisionWithoutParenthesis nodes with the same five forwards. The
        /// owner methods are found by name at compile time, so renaming any of them breaks the
        /// build here instead of silently skipping a hook.
        /// </summary>
        private class NumberPrecisionWithoutParenthesisDelegate : AstDelegate<OraNumberPrecisionWithoutParenthesis, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public NumberPrecisionWithoutParenthesisDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The context is the provider's own TContext type parameter, so a delegate built for
            /// one provider accepts only that provider's context type.
            /// </summary>
            protected override void Visit(OraNumberPrecisionWithoutParenthesis node, TContext ctx)
            {
            owner.VisitNumberPrecisionWithoutParenthesis(node,ctx);
            }
            protected override void BeforeChildren(OraNumberPrecisionWithoutParenthesis node, TContext ctx)
            {
            owner.BeforeChildrenNumberPrecisionWithoutParenthesis(node,ctx);
            }
            protected override void AfterChildren(OraNumberPrecisionWithoutParenthesis node, TContext ctx)
            {
            owner.AfterChildrenNumberPrecisionWithoutParenthesis(node,ctx);
            }
            protected override void EnterNode(OraNumberPrecisionWithoutParenthesis node, TContext ctx)
            {
            owner.EnterNodeNumberPrecisionWithoutParenthesis(node,ctx);
            }
            protected override void ExitNode(OraNumberPrecisionWithoutParenthesis node, TContext ctx)
            {
            owner.ExitNodeNumberPrecisionWithoutParenthesis(node,ctx);
            }
        }
        #endregion

        #region PrecisionDecimals
        /// <summary>
        /// Delegate for OraPrecisionDecimals nodes. It holds no state besides owner, so its
        /// behaviour comes entirely from the provider it was built with.
        /// </summary>
        private class PrecisionDecimalsDelegate : AstDelegate<OraPrecisionDecimals, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PrecisionDecimalsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// A straight pass-through. Validation or defaults for precision decimals, if any,
            /// belong in the owner's VisitPrecisionDecimals.
            /// </summary>
            protected override void Visit(OraPrecisionDecimals node, TContext ctx)
            {
            owner.VisitPrecisionDecimals(node,ctx);
            }
            protected override void BeforeChildren(OraPrecisionDecimals node, TContext ctx)
            {
            owner.BeforeChildrenPrecisionDecimals(node,ctx);
            }
            protected override void AfterChildren(OraPrecisionDecimals node, TContext ctx)
            {
            owner.AfterChildrenPrecisionDecimals(node,ctx);
            }
            protected override void EnterNode(OraPrecisionDecimals node, TContext ctx)
            {
            owner.EnterNodePrecisionDecimals(node,ctx);
            }
            protected override void ExitNode(OraPrecisionDecimals node, TContext ctx)
            {
            owner.ExitNodePrecisionDecimals(node,ctx);
            }
        }
        #endregion

        #region PrecisionIntegerDefined
        /// <summary>
        /// OraPrecisionIntegerDefined has its own delegate, apart from OraPrecisionIntegerUndefined
        /// below. Each node type reaches a distinct set of owner methods, so the owner can treat
        /// the two cases differently.
        /// </summary>
        private class PrecisionIntegerDefinedDelegate : AstDelegate<OraPrecisionIntegerDefined, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PrecisionIntegerDefinedDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraPrecisionIntegerDefined node, TContext ctx)
            {
            owner.VisitPrecisionIntegerDefined(node,ctx);
            }
            /// <summary>
            /// Node and context are forwarded without copying; anything the owner changes on either
            /// is what later hooks see.
            /// </summary>
            protected override void BeforeChildren(OraPrecisionIntegerDefined node, TContext ctx)
            {
            owner.BeforeChildrenPrecisionIntegerDefined(node,ctx);
            }
            protected override void AfterChildren(OraPrecisionIntegerDefined node, TContext ctx)
            {
            owner.AfterChildrenPrecisionIntegerDefined(node,ctx);
            }
            protected override void EnterNode(OraPrecisionIntegerDefined node, TContext ctx)
            {
            owner.EnterNodePrecisionIntegerDefined(node,ctx);
            }
            protected override void ExitNode(OraPrecisionIntegerDefined node, TContext ctx)
            {
            owner.ExitNodePrecisionIntegerDefined(node,ctx);
            }
        }
        #endregion

        #region PrecisionIntegerUndefined

        /// <summary>
        /// Mirrors the delegate above for OraPrecisionIntegerUndefined nodes. Only the node type
        /// and the owner method suffix differ.
        /// </summary>
        private class PrecisionIntegerUndefinedDelegate : AstDelegate<OraPrecisionIntegerUndefined, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PrecisionIntegerUndefinedDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Nothing here checks the node's contents, so an undefined-precision node reaches the
            /// owner exactly as the tree holds it.
            /// </summary>
            protected override void Visit(OraPrecisionIntegerUndefined node, TContext ctx)
            {
            owner.VisitPrecisionIntegerUndefined(node,ctx);
            }
            protected override void BeforeChildren(OraPrecisionIntegerUndefined node, TContext ctx)
            {
            owner.BeforeChildrenPrecisionIntegerUndefined(node,ctx);
            }
            protected override void AfterChildren(OraPrecisionIntegerUndefined node, TContext ctx)
            {
            owner.AfterChildrenPrecisionIntegerUndefined(node,ctx);
            }
            protected override void EnterNode(OraPrecisionIntegerUndefined node, TContext ctx)
            {
            owner.EnterNodePrecisionIntegerUndefined(node,ctx);
            }
            protected override void ExitNode(OraPrecisionIntegerUndefined node, TContext ctx)
            {
            owner.ExitNodePrecisionIntegerUndefined(node,ctx);
            }
        }
        #endregion

        #region StringType
        /// <summary>
        /// Delegate for OraStringType nodes. To add a node type, a maintainer writes a class like
        /// this plus five owner methods with the same suffix, and the compiler rejects the class if
        /// any of the five is absent.
        /// </summary>
        private class StringTypeDelegate : AstDelegate<OraStringType, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public StringTypeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The generic base passes an OraStringType here, so the owner's VisitStringType can
            /// use string-type members directly.
            /// </summary>
            protected override void Visit(OraStringType node, TContext ctx)
            {
            owner.VisitStringType(node,ctx);
            }
            protected override void BeforeChildren(OraStringType node, TContext ctx)
            {
            owner.BeforeChildrenStringType(node,ctx);
            }
            protected override void AfterChildren(OraStringType node, TContext ctx)
            {
            owner.AfterChildrenStringType(node,ctx);
            }
            protected override void EnterNode(OraStringType node, TContext ctx)
            {
            owner.EnterNodeStringType(node,ctx);
            }
            protected override void ExitNode(OraStringType node, TContext ctx)
            {
            owner.ExitNodeStringType(node,ctx);
            }
        }
        #endregion

        #region SysPrefix
        /// <summary>
        /// Delegate for OraSysPrefix nodes; the owner callbacks carry the SysPrefix suffix.
        /// </summary>
        private class SysPrefixDelegate : AstDelegate<OraSysPrefix, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public SysPrefixDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Like every hook in these classes, it makes exactly one owner call and adds no work
            /// before or after it.
            /// </summary>
            protected override void Visit(OraSysPrefix node, TContext ctx)
            {
            owner.VisitSysPrefix(node,ctx);
            }
            protected override void BeforeChildren(OraSysPrefix node, TContext ctx)
            {
            owner.BeforeChildrenSysPrefix(node,ctx);
            }
            protected override void AfterChildren(OraSysPrefix node, TContext ctx)
            {
            owner.AfterChildrenSysPrefix(node,ctx);
            }
            protected override void EnterNode(OraSysPrefix node, TContext ctx)
            {
            owner.EnterNodeSysPrefix(node,ctx);
            }
            protected override void ExitNode(OraSysPrefix node, TContext ctx)
            {
            owner.ExitNodeSysPrefix(node,ctx);
            }
        }
        #endregion

        #region UriType
        /// <summary>
        /// Delegate for OraUriType nodes, built like the others. The request given to the
        /// constructor goes only to the base, never to the owner.
        /// </summary>
        private class UriTypeDelegate : AstDelegate<OraUriType, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public UriTypeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Exceptions from VisitUriType are not caught or wrapped; the caller of the hook sees
            /// them as thrown.
            /// </summary>
            protected override void Visit(OraUriType node, TContext ctx)
            {
            owner.VisitUriType(node,ctx);
            }
            protected override void BeforeChildren(OraUriType node, TContext ctx)
            {
            owner.BeforeChildrenUriType(node,ctx);
            }
            protected override void AfterChildren(OraUriType node, TContext ctx)
            {
            owner.AfterChildrenUriType(node,ctx);
            }
            protected override void EnterNode(OraUriType node, TContext ctx)
            {
            owner.EnterNodeUriType(node,ctx);
            }
            protected override void ExitNode(OraUriType node, TContext ctx)
            {
            owner.ExitNodeUriType(node,ctx);
            }
        }
        #endregion

        #region WithLocalTimeZone
        /// <summary>
        /// Delegate for OraWithLocalTimeZone nodes. The owner methods use the WithLocalTimeZone
        /// suffix.
        /// </summary>
        private class WithLocalTimeZoneDelegate : AstDelegate<OraWithLocalTimeZone, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public WithLocalTimeZoneDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraWithLocalTimeZone node, TContext ctx)
            {
            owner.VisitWithLocalTimeZone(node,ctx);
            }
            /// <summary>
            /// Before and after the children, the owner is called with the same node and context
            /// objects it got in the other hooks for this node.
            /// </summary>
            protected override void BeforeChildren(OraWithLocalTimeZone node, TContext ctx)
            {
            owner.BeforeChildrenWithLocalTimeZone(node,ctx);
            }
            protected override void AfterChildren(OraWithLocalTimeZone node, TContext ctx)
            {
            owner.AfterChildrenWithLocalTimeZone(node,ctx);
            }
            protected override void EnterNode(OraWithLocalTimeZone node, TContext ctx)
            {
            owner.EnterNodeWithLocalTimeZone(node,ctx);
            }
            protected override void ExitNode(OraWithLocalTimeZone node, TContext ctx)
            {
            owner.ExitNodeWithLocalTimeZone(node,ctx);
            }
        }
        #endregion

        #region WrappedFunctionHeading
        /// <summary>
        /// First of six delegates for OraWrapped heading nodes: function, package body, package,
        /// procedure, type body and type. Each forwards to its own owner methods, so none of them
        /// shares a handler.
        /// </summary>
        private class WrappedFunctionHeadingDelegate : AstDelegate<OraWrappedFunctionHeading, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public WrappedFunctionHeadingDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The owner's VisitWrappedFunctionHeading alone decides what happens for this node
            /// type; this override adds nothing.
            /// </summary>
            protected override void Visit(OraWrappedFunctionHeading node, TContext ctx)
            {
            owner.VisitWrappedFunctionHeading(node,ctx);
            }
            protected override void BeforeChildren(OraWrappedFunctionHeading node, TContext ctx)
            {
            owner.BeforeChildrenWrappedFunctionHeading(node,ctx);
            }
            protected override void AfterChildren(OraWrappedFunctionHeading node, TContext ctx)
            {
            owner.AfterChildrenWrappedFunctionHeading(node,ctx);
            }
            protected override void EnterNode(OraWrappedFunctionHeading node, TContext ctx)
            {
            owner.EnterNodeWrappedFunctionHeading(node,ctx);
            }
            protected override void ExitNode(OraWrappedFunctionHeading node, TContext ctx)
            {
            owner.ExitNodeWrappedFunctionHeading(node,ctx);
            }
        }
        #endregion

        #region WrappedPackageBodyHeading
        /// <summary>
        /// Delegate for OraWrappedPackageBodyHeading. It is separate from the
        /// OraWrappedPackageHeading delegate below, so package body and package headings reach
        /// different owner methods.
        /// </summary>
        private class WrappedPackageBodyHeadingDelegate : AstDelegate<OraWrappedPackageBodyHeading, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public WrappedPackageBodyHeadingDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraWrappedPackageBodyHeading node, TContext ctx)
            {
            owner.VisitWrappedPackageBodyHeading(node,ctx);
            }
            /// <summary>
            /// Forwarded as is; any child handling between BeforeChildren and AfterChildren is not
            /// done in this class.
            /// </summary>
            protected override void BeforeChildren(OraWrappedPackageBodyHeading node, TContext ctx)
            {
            owner.BeforeChildrenWrappedPackageBodyHeading(node,ctx);
            }
            protected override void AfterChildren(OraWrappedPackageBodyHeading node, TContext ctx)
            {
            owner.AfterChildrenWrappedPackageBodyHeading(node,ctx);
            }
            protected override void EnterNode(OraWrappedPackageBodyHeading node, TContext ctx)
            {
            owner.EnterNodeWrappedPackageBodyHeading(node,ctx);
            }
            protected override void ExitNode(OraWrappedPackageBodyHeading node, TContext ctx)
            {
            owner.ExitNodeWrappedPackageBodyHeading(node,ctx);
            }
        }
        #endregion

        #region WrappedPackageHeading
        /// <summary>
        /// Delegate for OraWrappedPackageHeading nodes, forwarding to the owner's
        /// WrappedPackageHeading methods.
        /// </summary>
        private class WrappedPackageHeadingDelegate : AstDelegate<OraWrappedPackageHeading, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public WrappedPackageHeadingDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The node passed on is the one the base supplied; no other node is looked up.
            /// </summary>
            protected override void Visit(OraWrappedPackageHeading node, TContext ctx)
            {
            owner.VisitWrappedPackageHeading(node,ctx);
            }
            protected override void BeforeChildren(OraWrappedPackageHeading node, TContext ctx)
            {
            owner.BeforeChildrenWrappedPackageHeading(node,ctx);
            }
            protected override void AfterChildren(OraWrappedPackageHeading node, TContext ctx)
            {
            owner.AfterChildrenWrappedPackageHeading(node,ctx);
            }
            protected override void EnterNode(OraWrappedPackageHeading node, TContext ctx)
            {
            owner.EnterNodeWrappedPackageHeading(node,ctx);
            }
            protected override void ExitNode(OraWrappedPackageHeading node, TContext ctx)
            {
            owner.ExitNodeWrappedPackageHeading(node,ctx);
            }
        }
        #endregion

        #region WrappedProcedureHeading
        /// <summary>
        /// Delegate for OraWrappedProcedureHeading nodes, forwarding all five hooks to the matching
        /// owner methods.
        /// </summary>
        private class WrappedProcedureHeadingDelegate : AstDelegate<OraWrappedProcedureHeading, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public WrappedProcedureHeadingDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraWrappedProcedureHeading node, TContext ctx)
            {
            owner.VisitWrappedProcedureHeading(node,ctx);
            }
            protected override void BeforeChildren(OraWrappedProcedureHeading node, TContext ctx)
            {
            owner.BeforeChildrenWrappedProcedureHeading(node,ctx);
            }
            protected override void AfterChildren(OraWrappedProcedureHeading node, TContext ctx)
            {
            owner.AfterChildrenWrappedProcedureHeading(node,ctx);
            }
            protected override void EnterNode(OraWrappedProcedureHeading node, TContext ctx)
            {
            owner.EnterNodeWrappedProcedureHeading(node,ctx);
            }
            protected override void ExitNode(OraWrappedProcedureHeading node, TContext ctx)
            {
            owner.ExitNodeWrappedProcedureHeading(node,ctx);
            }
        }
        #endregion

        #region WrappedTypeBodyHeading
        /// <summary>
        /// Delegate for OraWrappedTypeBodyHeading nodes. It is distinct from the
        /// OraWrappedTypeHeading delegate that follows.
        /// </summary>
        private class WrappedTypeBodyHeadingDelegate : AstDelegate<OraWrappedTypeBodyHeading, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public WrappedTypeBodyHeadingDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraWrappedTypeBodyHeading node, TContext ctx)
            {
            owner.VisitWrappedTypeBodyHeading(node,ctx);
            }
            /// <summary>
            /// Forwards with no filtering, so the owner's BeforeChildrenWrappedTypeBodyHeading
            /// receives every call the base makes.
            /// </summary>
            protected override void BeforeChildren(OraWrappedTypeBodyHeading node, TContext ctx)
            {
            owner.BeforeChildrenWrappedTypeBodyHeading(node,ctx);
            }
            protected override void AfterChildren(OraWrappedTypeBodyHeading node, TContext ctx)
            {
            owner.AfterChildrenWrappedTypeBodyHeading(node,ctx);
            }
            protected override void EnterNode(OraWrappedTypeBodyHeading node, TContext ctx)
            {
            owner.EnterNodeWrappedTypeBodyHeading(node,ctx);
            }
            protected override void ExitNode(OraWrappedTypeBodyHeading node, TContext ctx)
            {
            owner.ExitNodeWrappedTypeBodyHeading(node,ctx);
            }
        }
        #endregion

        #region WrappedTypeHeading
        /// <summary>
        /// Delegate for OraWrappedTypeHeading nodes, the last of the six heading delegates.
        /// </summary>
        private class WrappedTypeHeadingDelegate : AstDelegate<OraWrappedTypeHeading, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public WrappedTypeHeadingDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                    : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraWrappedTypeHeading node, TContext ctx)
            {
            owner.VisitWrappedTypeHeading(node,ctx);
            }
            protected override void BeforeChildren(OraWrappedTypeHeading node, TContext ctx)
            {
            owner.BeforeChildrenWrappedTypeHeading(node,ctx);
            }
            protected override void AfterChildren(OraWrappedTypeHeading node, TContext ctx)
            {
            owner.AfterChildrenWrappedTypeHeading(node,ctx);
            }
            protected override void EnterNode(OraWrappedTypeHeading node, TContext ctx)
            {
            // As elsewhere, the owner receives the same ctx object the base passed in.
            owner.EnterNodeWrappedTypeHeading(node,ctx);
            }
            protected override void ExitNode(OraWrappedTypeHeading node, TContext ctx)
            {
            owner.ExitNodeWrappedTypeHeading(node,ctx);
            }
        }
        #endregion
	}
	#endregion

}
