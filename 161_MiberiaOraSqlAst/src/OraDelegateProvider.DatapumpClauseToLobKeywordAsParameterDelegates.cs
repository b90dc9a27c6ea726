/*
 * Connects the generic AstDelegate visitor hooks to the enclosing OraDelegateProvider for a run of
 * node types, from OraDatapumpAccessParameter to OraLobKeywordAsParameter. Each nested delegate is
 * bound to one node type and keeps a readonly reference to the provider that built it. Each hook
 * it overrides becomes a single call on that provider, named by joining the hook with the node
 * type without its Ora prefix, such as VisitDebugClause or ExitNodeXmlTag. Node and context pass
 * through unchanged and nothing is returned, so any state a traversal builds lives in TContext or
 * in the provider. The delegates call their hooks in no order of their own; they only react when
 * the base class invokes them.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region DatapumpAccessParameterDelegate
        private partial class DatapumpAccessParameterDelegate : AstDelegate<OraDatapumpAccessParameter, TContext>
        {
            /// <summary>
            /// Passes the node and context to the provider's EnterNodeDatapumpAccessParameter. Only
            /// this hook and ExitNode are overridden for OraDatapumpAccessParameter, so Visit,
            /// BeforeChildren and AfterChildren are not routed to the provider by this code.
            /// </summary>
            protected override void EnterNode(OraDatapumpAccessParameter node, TContext ctx)
            {
                owner.EnterNodeDatapumpAccessParameter(node, ctx);
            }
            /// <summary>
            /// Counterpart of EnterNode above: ExitNodeDatapumpAccessParameter gets the same node
            /// and context. Nothing here catches exceptions, so anything the provider throws
            /// reaches whoever is driving the traversal.
            /// </summary>
            protected override void ExitNode(OraDatapumpAccessParameter node, TContext ctx)
            {
                owner.ExitNodeDatapumpAccessParameter(node, ctx);
            }
        }
#endregion
#region DatapumpClauseDelegate
        /// <summary>
        /// Binds OraDatapumpClause nodes to the provider by overriding Visit, BeforeChildren,
        /// AfterChildren, EnterNode and ExitNode and forwarding each one to one. Every later
        /// delegate in this file repeats this shape with only the node type and the target method
        /// names changed. The provider must declare all five matching methods with these parameter
        /// types, or the file does not compile.
        /// </summary>
        private class DatapumpClauseDelegate : AstDelegate<OraDatapumpClause, TContext>
        {
            /// <summary>
            /// The provider that receives every DatapumpClause hook. Because it is readonly, a
            /// delegate stays tied to one provider for its whole life. As a nested type, the
            /// delegate may call that provider's members whatever their access level.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The request is passed to the AstDelegate base constructor before owner is stored.
            /// Neither argument is checked, so a null owner only shows up as a
            /// NullReferenceException at the first forwarded hook.
            /// </summary>
            public DatapumpClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Example: when the base class calls Visit on an OraDatapumpClause, the result is
            /// owner.VisitDatapumpClause(node, ctx), with both arguments as received and nothing
            /// returned.
            /// </summary>
            protected override void Visit(OraDatapumpClause node, TContext ctx)
            {
                owner.VisitDatapumpClause(node, ctx);
            }
            /// <summary>
            /// BeforeChildren and AfterChildren map to the provider methods with the same prefix.
            /// The delegate does no work of its own between them, so how the node's children are
            /// walked is decided outside this class.
            /// </summary>
            protected override void BeforeChildren(OraDatapumpClause node, TContext ctx)
            {
                owner.BeforeChildrenDatapumpClause(node, ctx);
            }
            protected override void AfterChildren(OraDatapumpClause node, TContext ctx)
            {
                owner.AfterChildrenDatapumpClause(node, ctx);
            }
            protected override void EnterNode(OraDatapumpClause node, TContext ctx)
            {
                owner.EnterNodeDatapumpClause(node, ctx);
            }
            protected override void ExitNode(OraDatapumpClause node, TContext ctx)
            {
                owner.ExitNodeDatapumpClause(node, ctx);
            }
        }
#endregion
#region DebugClauseDelegate
        /// <summary>
        /// Routes OraDebugClause hooks to the provider's DebugClause methods. The class is private
        /// and nested, so only code inside OraDelegateProvider&lt;TContext&gt; can create one. That
        /// code also shares the outer TContext, so the context type always matches the owner's.
        /// </summary>
        private class DebugClauseDelegate : AstDelegate<OraDebugClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// Same construction rule as the other delegates: base(request) runs first, then the
            /// owner reference is stored, with no validation of either.
            /// </summary>
            public DebugClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// No extra processing wraps the call, so whatever VisitDebugClause does on the
            /// provider is the whole effect of visiting an OraDebugClause through this delegate.
            /// </summary>
            protected override void Visit(OraDebugClause node, TContext ctx)
            {
                owner.VisitDebugClause(node, ctx);
            }
            protected override void BeforeChildren(OraDebugClause node, TContext ctx)
            {
                owner.BeforeChildrenDebugClause(node, ctx);
            }
            protected override void AfterChildren(OraDebugClause node, TContext ctx)
            {
                owner.AfterChildrenDebugClause(node, ctx);
            }
            protected override void EnterNode(OraDebugClause node, TContext ctx)
            {
                owner.EnterNodeDebugClause(node, ctx);
            }
            protected override void ExitNode(OraDebugClause node, TContext ctx)
            {
                owner.ExitNodeDebugClause(node, ctx);
            }
        }
#endregion
#region DelimitedByDelegate
        /// <summary>
        /// Forwarding delegate for OraDelimitedBy. The generic argument of AstDelegate fixes the
        /// node parameter type, so each hook here is declared to take an OraDelimitedBy and passes
        /// it on already typed, and the provider methods need no cast.
        /// </summary>
        private class DelimitedByDelegate : AstDelegate<OraDelimitedBy, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public DelimitedByDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraDelimitedBy node, TContext ctx)
            {
                owner.VisitDelimitedBy(node, ctx);
            }
            protected override void BeforeChildren(OraDelimitedBy node, TContext ctx)
            {
                owner.BeforeChildrenDelimitedBy(node, ctx);
            }
            protected override void AfterChildren(OraDelimitedBy node, TContext ctx)
            {
                owner.AfterChildrenDelimitedBy(node, ctx);
            }
            /// <summary>
            /// EnterNode and ExitNode go to EnterNodeDelimitedBy and ExitNodeDelimitedBy. Pairing
            /// the names by node type keeps each node kind's handling in its own provider methods,
            /// separate from the rest.
            /// </summary>
            protected override void EnterNode(OraDelimitedBy node, TContext ctx)
            {
                owner.EnterNodeDelimitedBy(node, ctx);
            }
            protected override void ExitNode(OraDelimitedBy node, TContext ctx)
            {
                owner.ExitNodeDelimitedBy(node, ctx);
            }
        }
#endregion
#region DetectedNewlineDelegate
        /// <summary>
        /// Delegate for OraDetectedNewline. Each of its five overrides makes exactly one call, on
        /// the stored owner, with the arguments it was given, and returns nothing.
        /// </summary>
        private class DetectedNewlineDelegate : AstDelegate<OraDetectedNewline, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public DetectedNewlineDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraDetectedNewline node, TContext ctx)
            {
                owner.VisitDetectedNewline(node, ctx);
            }
            /// <summary>
            /// For instance, BeforeChildren on an OraDetectedNewline with context c becomes
            /// owner.BeforeChildrenDetectedNewline(node, c). The provider receives the same c that
            /// the base class passed in.
            /// </summary>
            protected override void BeforeChildren(OraDetectedNewline node, TContext ctx)
            {
                owner.BeforeChildrenDetectedNewline(node, ctx);
            }
            protected override void AfterChildren(OraDetectedNewline node, TContext ctx)
            {
                owner.AfterChildrenDetectedNewline(node, ctx);
            }
            protected override void EnterNode(OraDetectedNewline node, TContext ctx)
            {
                owner.EnterNodeDetectedNewline(node, ctx);
            }
            protected override void ExitNode(OraDetectedNewline node, TContext ctx)
            {
                owner.ExitNodeDetectedNewline(node, ctx);
            }
        }
#endregion
#region EnclosedByDelegate
        /// <summary>
        /// Connects OraEnclosedBy nodes to the provider's EnclosedBy methods. This class adds no
        /// state of its own besides owner, so the forwarding never depends on which node was seen
        /// before.
        /// </summary>
        private class EnclosedByDelegate : AstDelegate<OraEnclosedBy, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// Construction only records the provider after handing the request to the base class.
            /// Whatever the request controls is handled by AstDelegate, not here.
            /// </summary>
            public EnclosedByDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraEnclosedBy node, TContext ctx)
            {
                owner.VisitEnclosedBy(node, ctx);
            }
            protected override void BeforeChildren(OraEnclosedBy node, TContext ctx)
            {
                owner.BeforeChildrenEnclosedBy(node, ctx);
            }
            protected override void AfterChildren(OraEnclosedBy node, TContext ctx)
            {
                owner.AfterChildrenEnclosedBy(node, ctx);
            }
            protected override void EnterNode(OraEnclosedBy node, TContext ctx)
            {
                owner.EnterNodeEnclosedBy(node, ctx);
            }
            protected override void ExitNode(OraEnclosedBy node, TContext ctx)
            {
                owner.ExitNodeEnclosedBy(node, ctx);
            }
        }
#endregion
#region EncryptionClauseDelegate
        /// <summary>
        /// Delegate for OraEncryptionClause. It is a different node type from OraEncryptDecrypt
        /// further down, so a handler written for one of the two never receives the other's nodes.
        /// </summary>
        private class EncryptionClauseDelegate : AstDelegate<OraEncryptionClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public EncryptionClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The call runs on the caller's thread with no locking. How concurrent traversals
            /// behave therefore depends on the provider and on the context object, not on this
            /// delegate.
            /// </summary>
            protected override void Visit(OraEncryptionClause node, TContext ctx)
            {
                owner.VisitEncryptionClause(node, ctx);
            }
            protected override void BeforeChildren(OraEncryptionClause node, TContext ctx)
            {
                owner.BeforeChildrenEncryptionClause(node, ctx);
            }
            protected override void AfterChildren(OraEncryptionClause node, TContext ctx)
            {
                owner.AfterChildrenEncryptionClause(node, ctx);
            }
            protected override void EnterNode(OraEncryptionClause node, TContext ctx)
            {
                owner.EnterNodeEncryptionClause(node, ctx);
            }
            protected override void ExitNode(OraEncryptionClause node, TContext ctx)
            {
                owner.ExitNodeEncryptionClause(node, ctx);
            }
        }
#endregion
#region ExternalDataPropsDelegate
        /// <summary>
        /// Routes OraExternalDataProps hooks to the provider methods ending in ExternalDataProps.
        /// Renaming that node type means renaming the five provider methods this class calls, and
        /// the compiler flags any that no longer match.
        /// </summary>
        private class ExternalDataPropsDelegate : AstDelegate<OraExternalDataProps, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public ExternalDataPropsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit forwards straight to VisitExternalDataProps. Because the method is void, the
            /// provider cannot signal anything back to the traversal through this path except by
            /// throwing or by changing shared state.
            /// </summary>
            protected override void Visit(OraExternalDataProps node, TContext ctx)
            {
                owner.VisitExternalDataProps(node, ctx);
            }
            protected override void BeforeChildren(OraExternalDataProps node, TContext ctx)
            {
                owner.BeforeChildrenExternalDataProps(node, ctx);
            }
            protected override void AfterChildren(OraExternalDataProps node, TContext ctx)
            {
                owner.AfterChildrenExternalDataProps(node, ctx);
            }
            protected override void EnterNode(OraExternalDataProps node, TContext ctx)
            {
                owner.EnterNodeExternalDataProps(node, ctx);
            }
            protected override void ExitNode(OraExternalDataProps node, TContext ctx)
            {
                owner.ExitNodeExternalDataProps(node, ctx);
            }
        }
#endregion
#region ExternalTableClauseDelegate
        /// <summary>
        /// Delegate for OraExternalTableClause, with the usual five one-to-one forwards. owner is
        /// the only path from these hooks to any handling code.
        /// </summary>
        private class ExternalTableClauseDelegate : AstDelegate<OraExternalTableClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public ExternalTableClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraExternalTableClause node, TContext ctx)
            {
                owner.VisitExternalTableClause(node, ctx);
            }
            protected override void BeforeChildren(OraExternalTableClause node, TContext ctx)
            {
                owner.BeforeChildrenExternalTableClause(node, ctx);
            }
            protected override void AfterChildren(OraExternalTableClause node, TContext ctx)
            {
                owner.AfterChildrenExternalTableClause(node, ctx);
            }
            /// <summary>
            /// EnterNode on an OraExternalTableClause reaches EnterNodeExternalTableClause. Its
            /// partner ExitNode below reaches ExitNodeExternalTableClause with the same node.
            /// </summary>
            protected override void EnterNode(OraExternalTableClause node, TContext ctx)
            {
                owner.EnterNodeExternalTableClause(node, ctx);
            }
            protected override void ExitNode(OraExternalTableClause node, TContext ctx)
            {
                owner.ExitNodeExternalTableClause(node, ctx);
            }
        }
#endregion
#region HadoopTrailersClauseDelegate
        /// <summary>
        /// Routes OraHadoopTrailersClause hooks to the provider. Like the others, it neither reads
        /// nor changes the node, so any inspection of its content happens in the
        /// HadoopTrailersClause methods on the provider.
        /// </summary>
        private class HadoopTrailersClauseDelegate : AstDelegate<OraHadoopTrailersClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The owner passed here must be the provider whose HadoopTrailersClause methods should
            /// run. The reference is never replaced afterwards.
            /// </summary>
            public HadoopTrailersClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraHadoopTrailersClause node, TContext ctx)
            {
                owner.VisitHadoopTrailersClause(node, ctx);
            }
            protected override void BeforeChildren(OraHadoopTrailersClause node, TContext ctx)
            {
                owner.BeforeChildrenHadoopTrailersClause(node, ctx);
            }
            protected override void AfterChildren(OraHadoopTrailersClause node, TContext ctx)
            {
                owner.AfterChildrenHadoopTrailersClause(node, ctx);
            }
            protected override void EnterNode(OraHadoopTrailersClause node, TContext ctx)
            {
                owner.EnterNodeHadoopTrailersClause(node, ctx);
            }
            protected override void ExitNode(OraHadoopTrailersClause node, TContext ctx)
            {
                owner.ExitNodeHadoopTrailersClause(node, ctx);
            }
        }
#endregion
#region HexadecimalStringDelegate
        /// <summary>
        /// Delegate for OraHexadecimalString. It forwards the node object itself, so any text the
        /// node holds is read, if at all, by the provider's HexadecimalString methods and not by
        /// this class.
        /// </summary>
        private class HexadecimalStringDelegate : AstDelegate<OraHexadecimalString, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public HexadecimalStringDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Example: Visit on an OraHexadecimalString h with context c ends in
            /// owner.VisitHexadecimalString(h, c) and nothing more.
            /// </summary>
            protected override void Visit(OraHexadecimalString node, TContext ctx)
            {
                owner.VisitHexadecimalString(node, ctx);
            }
            protected override void BeforeChildren(OraHexadecimalString node, TContext ctx)
            {
                owner.BeforeChildrenHexadecimalString(node, ctx);
            }
            protected override void AfterChildren(OraHexadecimalString node, TContext ctx)
            {
                owner.AfterChildrenHexadecimalString(node, ctx);
            }
            protected override void EnterNode(OraHexadecimalString node, TContext ctx)
            {
                owner.EnterNodeHexadecimalString(node, ctx);
            }
            protected override void ExitNode(OraHexadecimalString node, TContext ctx)
            {
                owner.ExitNodeHexadecimalString(node, ctx);
            }
        }
#endregion
#region JobClauseDelegate
        /// <summary>
        /// Connects OraJobClause nodes to the provider's JobClause methods. This is the same
        /// five-hook pattern, so a change to the AstDelegate hook signatures would have to be
        /// applied here just as in every other delegate of the file.
        /// </summary>
        private class JobClauseDelegate : AstDelegate<OraJobClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public JobClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraJobClause node, TContext ctx)
            {
                owner.VisitJobClause(node, ctx);
            }
            protected override void BeforeChildren(OraJobClause node, TContext ctx)
            {
                owner.BeforeChildrenJobClause(node, ctx);
            }
            /// <summary>
            /// AfterChildren forwards to AfterChildrenJobClause. Any ordering relative to
            /// BeforeChildrenJobClause comes from the base class that calls these hooks.
            /// </summary>
            protected override void AfterChildren(OraJobClause node, TContext ctx)
            {
                owner.AfterChildrenJobClause(node, ctx);
            }
            protected override void EnterNode(OraJobClause node, TContext ctx)
            {
                owner.EnterNodeJobClause(node, ctx);
            }
            protected override void ExitNode(OraJobClause node, TContext ctx)
            {
                owner.ExitNodeJobClause(node, ctx);
            }
        }
#endregion
#region LogfileNologfileClauseDelegate
        /// <summary>
        /// Delegate for OraLogfileNologfileClause. The whole type name after Ora is kept in each
        /// provider method name, for example VisitLogfileNologfileClause.
        /// </summary>
        private class LogfileNologfileClauseDelegate : AstDelegate<OraLogfileNologfileClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider after the base constructor has taken the request. Nothing in
            /// this constructor calls the owner.
            /// </summary>
            public LogfileNologfileClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraLogfileNologfileClause node, TContext ctx)
            {
                owner.VisitLogfileNologfileClause(node, ctx);
            }
            protected override void BeforeChildren(OraLogfileNologfileClause node, TContext ctx)
            {
                owner.BeforeChildrenLogfileNologfileClause(node, ctx);
            }
            protected override void AfterChildren(OraLogfileNologfileClause node, TContext ctx)
            {
                owner.AfterChildrenLogfileNologfileClause(node, ctx);
            }
            protected override void EnterNode(OraLogfileNologfileClause node, TContext ctx)
            {
                owner.EnterNodeLogfileNologfileClause(node, ctx);
            }
            protected override void ExitNode(OraLogfileNologfileClause node, TContext ctx)
            {
                owner.ExitNodeLogfileNologfileClause(node, ctx);
            }
        }
#endregion
#region OpaqueFormatSpecDelegate
        /// <summary>
        /// Routes OraOpaqueFormatSpec hooks one to one to the provider. No filtering happens here:
        /// every node of this type that the base class hands over goes to the provider.
        /// </summary>
        private class OpaqueFormatSpecDelegate : AstDelegate<OraOpaqueFormatSpec, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public OpaqueFormatSpecDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraOpaqueFormatSpec node, TContext ctx)
            {
                // Visit passes the node and context to VisitOpaqueFormatSpec unchanged. An
                // exception there leaves this method at once.
                owner.VisitOpaqueFormatSpec(node, ctx);
            }
            protected override void BeforeChildren(OraOpaqueFormatSpec node, TContext ctx)
            {
                owner.BeforeChildrenOpaqueFormatSpec(node, ctx);
            }
            protected override void AfterChildren(OraOpaqueFormatSpec node, TContext ctx)
            {
                owner.AfterChildrenOpaqueFormatSpec(node, ctx);
            }
            protected override void EnterNode(OraOpaqueFormatSpec node, TContext ctx)
            {
                owner.EnterNodeOpaqueFormatSpec(node, ctx);
            }
            protected override void ExitNode(OraOpaqueFormatSpec node, TContext ctx)
            {
                owner.ExitNodeOpaqueFormatSpec(node, ctx);
            }
        }
#endregion
#region RecordFormatInfoDelegate
        /// <summary>
        /// Delegate for OraRecordFormatInfo, bound to its provider at construction. Replacing the
        /// provider means creating a new delegate, since owner is readonly.
        /// </summary>
        private class RecordFormatInfoDelegate : AstDelegate<OraRecordFormatInfo, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public RecordFormatInfoDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraRecordFormatInfo node, TContext ctx)
            {
                owner.VisitRecordFormatInfo(node, ctx);
            }
            protected override void BeforeChildren(OraRecordFormatInfo node, TContext ctx)
            {
                owner.BeforeChildrenRecordFormatInfo(node, ctx);
            }
            protected override void AfterChildren(OraRecordFormatInfo node, TContext ctx)
            {
                owner.AfterChildrenRecordFormatInfo(node, ctx);
            }
            protected override void EnterNode(OraRecordFormatInfo node, TContext ctx)
            {
                // EnterNodeRecordFormatInfo runs for each EnterNode call on an
                // OraRecordFormatInfo. This delegate keeps no count and puts no guard around
                // repeated calls.
                owner.EnterNodeRecordFormatInfo(node, ctx);
            }
            protected override void ExitNode(OraRecordFormatInfo node, TContext ctx)
            {
                owner.ExitNodeRecordFormatInfo(node, ctx);
            }
        }
#endregion
#region TerminatedByDelegate
        /// <summary>
        /// Connects OraTerminatedBy nodes to the provider's TerminatedBy methods. It matches
        /// DelimitedByDelegate and EnclosedByDelegate in shape but calls its own method names.
        /// </summary>
        private class TerminatedByDelegate : AstDelegate<OraTerminatedBy, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public TerminatedByDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Example: Visit(t, c) for an OraTerminatedBy t becomes owner.VisitTerminatedBy(t, c).
            /// DelimitedBy and EnclosedBy nodes never arrive here because of the parameter type.
            /// </summary>
            protected override void Visit(OraTerminatedBy node, TContext ctx)
            {
                owner.VisitTerminatedBy(node, ctx);
            }
            protected override void BeforeChildren(OraTerminatedBy node, TContext ctx)
            {
                owner.BeforeChildrenTerminatedBy(node, ctx);
            }
            protected override void AfterChildren(OraTerminatedBy node, TContext ctx)
            {
                owner.AfterChildrenTerminatedBy(node, ctx);
            }
            protected override void EnterNode(OraTerminatedBy node, TContext ctx)
            {
                owner.EnterNodeTerminatedBy(node, ctx);
            }
            protected override void ExitNode(OraTerminatedBy node, TContext ctx)
            {
                owner.ExitNodeTerminatedBy(node, ctx);
            }
        }
#endregion
#region VersionClauseDelegate
        /// <summary>
        /// Delegate for OraVersionClause. OraVersionString has its own delegate below, so code
        /// handling one of the two node types does not also receive the other.
        /// </summary>
        private class VersionClauseDelegate : AstDelegate<OraVersionClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public VersionClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraVersionClause node, TContext ctx)
            {
                owner.VisitVersionClause(node, ctx);
            }
            protected override void BeforeChildren(OraVersionClause node, TContext ctx)
            {
                // BeforeChildrenVersionClause is called with the clause node itself, not with any
                // of its children. Children are passed to whichever delegates match their own
                // types.
                owner.BeforeChildrenVersionClause(node, ctx);
            }
            protected override void AfterChildren(OraVersionClause node, TContext ctx)
            {
                owner.AfterChildrenVersionClause(node, ctx);
            }
            protected override void EnterNode(OraVersionClause node, TContext ctx)
            {
                owner.EnterNodeVersionClause(node, ctx);
            }
            protected override void ExitNode(OraVersionClause node, TContext ctx)
            {
                owner.ExitNodeVersionClause(node, ctx);
            }
        }
#endregion
#region VersionStringDelegate
        /// <summary>
        /// Routes OraVersionString hooks to the provider's VersionString methods with the same
        /// one-call-per-hook forwarding.
        /// </summary>
        private class VersionStringDelegate : AstDelegate<OraVersionString, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public VersionStringDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraVersionString node, TContext ctx)
            {
                owner.VisitVersionString(node, ctx);
            }
            protected override void BeforeChildren(OraVersionString node, TContext ctx)
            {
                owner.BeforeChildrenVersionString(node, ctx);
            }
            protected override void AfterChildren(OraVersionString node, TContext ctx)
            {
                owner.AfterChildrenVersionString(node, ctx);
            }
            protected override void EnterNode(OraVersionString node, TContext ctx)
            {
                owner.EnterNodeVersionString(node, ctx);
            }
            protected override void ExitNode(OraVersionString node, TContext ctx)
            {
                // ExitNode ends in ExitNodeVersionString. As with every hook here, the delegate
                // does nothing after the call returns.
                owner.ExitNodeVersionString(node, ctx);
            }
        }
#endregion
#region WorkeridClauseDelegate
        /// <summary>
        /// Delegate for OraWorkeridClause. The provider method names repeat the node's own
        /// spelling, for example VisitWorkeridClause, so searching for that exact spelling finds
        /// both ends of each forward.
        /// </summary>
        private class WorkeridClauseDelegate : AstDelegate<OraWorkeridClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// Binds the provider. The request argument is only passed to the base class and is not
            /// kept in a field here.
            /// </summary>
            public WorkeridClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraWorkeridClause node, TContext ctx)
            {
                owner.VisitWorkeridClause(node, ctx);
            }
            protected override void BeforeChildren(OraWorkeridClause node, TContext ctx)
            {
                owner.BeforeChildrenWorkeridClause(node, ctx);
            }
            protected override void AfterChildren(OraWorkeridClause node, TContext ctx)
            {
                owner.AfterChildrenWorkeridClause(node, ctx);
            }
            protected override void EnterNode(OraWorkeridClause node, TContext ctx)
            {
                owner.EnterNodeWorkeridClause(node, ctx);
            }
            protected override void ExitNode(OraWorkeridClause node, TContext ctx)
            {
                owner.ExitNodeWorkeridClause(node, ctx);
            }
        }
#endregion
#region XmlTagDelegate
        /// <summary>
        /// Connects OraXmlTag nodes to the provider's XmlTag methods, with five overrides that each
        /// forward once.
        /// </summary>
        private class XmlTagDelegate : AstDelegate<OraXmlTag, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public XmlTagDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit hands the node to VisitXmlTag without reading it. Any tag content is
            /// inspected, if at all, inside the provider.
            /// </summary>
            protected override void Visit(OraXmlTag node, TContext ctx)
            {
                owner.VisitXmlTag(node, ctx);
            }
            protected override void BeforeChildren(OraXmlTag node, TContext ctx)
            {
                owner.BeforeChildrenXmlTag(node, ctx);
            }
            protected override void AfterChildren(OraXmlTag node, TContext ctx)
            {
                owner.AfterChildrenXmlTag(node, ctx);
            }
            protected override void EnterNode(OraXmlTag node, TContext ctx)
            {
                owner.EnterNodeXmlTag(node, ctx);
            }
            protected override void ExitNode(OraXmlTag node, TContext ctx)
            {
                owner.ExitNodeXmlTag(node, ctx);
            }
        }
#endregion
#region CacheNoCacheCacheReadsDelegate
        /// <summary>
        /// Delegate for OraCacheNoCacheCacheReads. It is a separate node type from OraCacheReads,
        /// handled by the next delegate, so the provider's CacheReads methods are not called for
        /// it.
        /// </summary>
        private class CacheNoCacheCacheReadsDelegate : AstDelegate<OraCacheNoCacheCacheReads, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public CacheNoCacheCacheReadsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Example: Visit on an OraCacheNoCacheCacheReads node n ends in
            /// owner.VisitCacheNoCacheCacheReads(n, ctx) and never in VisitCacheReads.
            /// </summary>
            protected override void Visit(OraCacheNoCacheCacheReads node, TContext ctx)
            {
                owner.VisitCacheNoCacheCacheReads(node, ctx);
            }
            protected override void BeforeChildren(OraCacheNoCacheCacheReads node, TContext ctx)
            {
                owner.BeforeChildrenCacheNoCacheCacheReads(node, ctx);
            }
            protected override void AfterChildren(OraCacheNoCacheCacheReads node, TContext ctx)
            {
                owner.AfterChildrenCacheNoCacheCacheReads(node, ctx);
            }
            protected override void EnterNode(OraCacheNoCacheCacheReads node, TContext ctx)
            {
                owner.EnterNodeCacheNoCacheCacheReads(node, ctx);
            }
            protected override void ExitNode(OraCacheNoCacheCacheReads node, TContext ctx)
            {
                owner.ExitNodeCacheNoCacheCacheReads(node, ctx);
            }
        }
#endregion
#region CacheReadsDelegate
        /// <summary>
        /// Routes OraCacheReads hooks only to the methods ending in CacheReads with no longer
        /// prefix. Keep this distinct from CacheNoCacheCacheReads when editing either delegate.
        /// </summary>
        private class CacheReadsDelegate : AstDelegate<OraCacheReads, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public CacheReadsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// A straight forward to VisitCacheReads; the argument values are not changed on the
            /// way.
            /// </summary>
            protected override void Visit(OraCacheReads node, TContext ctx)
            {
                owner.VisitCacheReads(node, ctx);
            }
            protected override void BeforeChildren(OraCacheReads node, TContext ctx)
            {
                owner.BeforeChildrenCacheReads(node, ctx);
            }
            protected override void AfterChildren(OraCacheReads node, TContext ctx)
            {
                owner.AfterChildrenCacheReads(node, ctx);
            }
            protected override void EnterNode(OraCacheReads node, TContext ctx)
            {
                owner.EnterNodeCacheReads(node, ctx);
            }
            protected override void ExitNode(OraCacheReads node, TContext ctx)
            {
                owner.ExitNodeCacheReads(node, ctx);
            }
        }
#endregion
#region EnableDisableStorageInRowDelegate
        /// <summary>
        /// Delegate for OraEnableDisableStorageInRow, forwarding all five hooks to methods of that
        /// name.
        /// </summary>
        private class EnableDisableStorageInRowDelegate : AstDelegate<OraEnableDisableStorageInRow, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public EnableDisableStorageInRowDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraEnableDisableStorageInRow node, TContext ctx)
            {
                owner.VisitEnableDisableStorageInRow(node, ctx);
            }
            protected override void BeforeChildren(OraEnableDisableStorageInRow node, TContext ctx)
            {
                owner.BeforeChildrenEnableDisableStorageInRow(node, ctx);
            }
            protected override void AfterChildren(OraEnableDisableStorageInRow node, TContext ctx)
            {
                owner.AfterChildrenEnableDisableStorageInRow(node, ctx);
            }
            /// <summary>
            /// EnterNodeEnableDisableStorageInRow and ExitNodeEnableDisableStorageInRow below run
            /// only when the base class calls these hooks. This class never calls them itself.
            /// </summary>
            protected override void EnterNode(OraEnableDisableStorageInRow node, TContext ctx)
            {
                owner.EnterNodeEnableDisableStorageInRow(node, ctx);
            }
            protected override void ExitNode(OraEnableDisableStorageInRow node, TContext ctx)
            {
                owner.ExitNodeEnableDisableStorageInRow(node, ctx);
            }
        }
#endregion
#region EncryptDecryptDelegate
        /// <summary>
        /// Connects OraEncryptDecrypt nodes to the provider's EncryptDecrypt methods, which are
        /// kept apart from the EncryptionClause methods used by EncryptionClauseDelegate.
        /// </summary>
        private class EncryptDecryptDelegate : AstDelegate<OraEncryptDecrypt, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public EncryptDecryptDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit(node, ctx) becomes owner.VisitEncryptDecrypt(node, ctx); the delegate returns
            /// as soon as that call does.
            /// </summary>
            protected override void Visit(OraEncryptDecrypt node, TContext ctx)
            {
                owner.VisitEncryptDecrypt(node, ctx);
            }
            protected override void BeforeChildren(OraEncryptDecrypt node, TContext ctx)
            {
                owner.BeforeChildrenEncryptDecrypt(node, ctx);
            }
            protected override void AfterChildren(OraEncryptDecrypt node, TContext ctx)
            {
                owner.AfterChildrenEncryptDecrypt(node, ctx);
            }
            protected override void EnterNode(OraEncryptDecrypt node, TContext ctx)
            {
                owner.EnterNodeEncryptDecrypt(node, ctx);
            }
            protected override void ExitNode(OraEncryptDecrypt node, TContext ctx)
            {
                owner.ExitNodeEncryptDecrypt(node, ctx);
            }
        }
#endregion
#region LobChunkPctversionFreepoolsDelegate
        /// <summary>
        /// Delegate for OraLobChunkPctversionFreepools. The full name after Ora is used in each
        /// provider method, for example AfterChildrenLobChunkPctversionFreepools.
        /// </summary>
        private class LobChunkPctversionFreepoolsDelegate : AstDelegate<OraLobChunkPctversionFreepools, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public LobChunkPctversionFreepoolsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraLobChunkPctversionFreepools node, TContext ctx)
            {
                owner.VisitLobChunkPctversionFreepools(node, ctx);
            }
            protected override void BeforeChildren(OraLobChunkPctversionFreepools node, TContext ctx)
            {
                // BeforeChildren forwards once per call. If the base class invoked it twice for
                // one node, the provider would be called twice, since nothing here prevents that.
                owner.BeforeChildrenLobChunkPctversionFreepools(node, ctx);
            }
            protected override void AfterChildren(OraLobChunkPctversionFreepools node, TContext ctx)
            {
                owner.AfterChildrenLobChunkPctversionFreepools(node, ctx);
            }
            protected override void EnterNode(OraLobChunkPctversionFreepools node, TContext ctx)
            {
                owner.EnterNodeLobChunkPctversionFreepools(node, ctx);
            }
            protected override void ExitNode(OraLobChunkPctversionFreepools node, TContext ctx)
            {
                owner.ExitNodeLobChunkPctversionFreepools(node, ctx);
            }
        }
#endregion
#region LobCompressDelegate
        /// <summary>
        /// Routes OraLobCompress hooks to the LobCompress methods. OraLobCompressionClause is a
        /// different type with its own delegate next, so each node type reaches a separate set of
        /// provider methods.
        /// </summary>
        private class LobCompressDelegate : AstDelegate<OraLobCompress, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public LobCompressDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Example: Visit on an OraLobCompress node reaches VisitLobCompress, not
            /// VisitLobCompressionClause, because the override's parameter type selects the
            /// delegate.
            /// </summary>
            protected override void Visit(OraLobCompress node, TContext ctx)
            {
                owner.VisitLobCompress(node, ctx);
            }
            protected override void BeforeChildren(OraLobCompress node, TContext ctx)
            {
                owner.BeforeChildrenLobCompress(node, ctx);
            }
            protected override void AfterChildren(OraLobCompress node, TContext ctx)
            {
                owner.AfterChildrenLobCompress(node, ctx);
            }
            protected override void EnterNode(OraLobCompress node, TContext ctx)
            {
                owner.EnterNodeLobCompress(node, ctx);
            }
            protected override void ExitNode(OraLobCompress node, TContext ctx)
            {
                owner.ExitNodeLobCompress(node, ctx);
            }
        }
#endregion
#region LobCompressionClauseDelegate
        /// <summary>
        /// Delegate for OraLobCompressionClause, forwarding each hook to the provider method with
        /// the same hook prefix and this node type's name.
        /// </summary>
        private class LobCompressionClauseDelegate : AstDelegate<OraLobCompressionClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public LobCompressionClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraLobCompressionClause node, TContext ctx)
            {
                owner.VisitLobCompressionClause(node, ctx);
            }
            protected override void BeforeChildren(OraLobCompressionClause node, TContext ctx)
            {
                owner.BeforeChildrenLobCompressionClause(node, ctx);
            }
            protected override void AfterChildren(OraLobCompressionClause node, TContext ctx)
            {
                owner.AfterChildrenLobCompressionClause(node, ctx);
            }
            protected override void EnterNode(OraLobCompressionClause node, TContext ctx)
            {
                // EnterNodeLobCompressionClause gets the clause node. Its compression children, if
                // any, go to their own delegates.
                owner.EnterNodeLobCompressionClause(node, ctx);
            }
            protected override void ExitNode(OraLobCompressionClause node, TContext ctx)
            {
                owner.ExitNodeLobCompressionClause(node, ctx);
            }
        }
#endregion
#region LobDeduplicatedClauseDelegate
        /// <summary>
        /// Connects OraLobDeduplicatedClause nodes to the provider, one call per hook, with no
        /// state besides owner.
        /// </summary>
        private class LobDeduplicatedClauseDelegate : AstDelegate<OraLobDeduplicatedClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public LobDeduplicatedClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitLobDeduplicatedClause receives exactly the node and context passed in; a null
            /// node would be forwarded as it is.
            /// </summary>
            protected override void Visit(OraLobDeduplicatedClause node, TContext ctx)
            {
                owner.VisitLobDeduplicatedClause(node, ctx);
            }
            protected override void BeforeChildren(OraLobDeduplicatedClause node, TContext ctx)
            {
                owner.BeforeChildrenLobDeduplicatedClause(node, ctx);
            }
            protected override void AfterChildren(OraLobDeduplicatedClause node, TContext ctx)
            {
                owner.AfterChildrenLobDeduplicatedClause(node, ctx);
            }
            protected override void EnterNode(OraLobDeduplicatedClause node, TContext ctx)
            {
                owner.EnterNodeLobDeduplicatedClause(node, ctx);
            }
            protected override void ExitNode(OraLobDeduplicatedClause node, TContext ctx)
            {
                owner.ExitNodeLobDeduplicatedClause(node, ctx);
            }
        }
#endregion
#region LobKeywordAsParameterDelegate
        /// <summary>
        /// Delegate for OraLobKeywordAsParameter, the last node type handled in this file, using
        /// the same five one-to-one forwards as the rest.
        /// </summary>
        private class LobKeywordAsParameterDelegate : AstDelegate<OraLobKeywordAsParameter, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The provider reference is set once here and then used by every hook. A delegate
            /// built with a different provider reports to that provider instead.
            /// </summary>
            public LobKeywordAsParameterDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraLobKeywordAsParameter node, TContext ctx)
            {
                owner.VisitLobKeywordAsParameter(node, ctx);
            }
            protected override void BeforeChildren(OraLobKeywordAsParameter node, TContext ctx)
            {
                owner.BeforeChildrenLobKeywordAsParameter(node, ctx);
            }
            protected override void AfterChildren(OraLobKeywordAsParameter node, TContext ctx)
            {
                owner.AfterChildrenLobKeywordAsParameter(node, ctx);
            }
            protected override void EnterNode(OraLobKeywordAsParameter node, TContext ctx)
            {
                owner.EnterNodeLobKeywordAsParameter(node, ctx);
            }
            /// <summary>
            /// ExitNode forwards to ExitNodeLobKeywordAsParameter. Like the other hooks, it has no
            /// return value and catches no exceptions.
            /// </summary>
            protected override void ExitNode(OraLobKeywordAsParameter node, TContext ctx)
            {
                owner.ExitNodeLobKeywordAsParameter(node, ctx);
            }
        }
#endregion
    }
}
