/*
 * Represents a close statement whose cursor is a host parameter name, held as the node's only
 * child. The internal constructors run MemberValidation first, so a null HostCursor throws before
 * the protected constructor stores it. The remaining protected constructors build error nodes from
 * a location or from raw text, and NodeFactory uses these. GetSlot and SlotCount expose the single
 * child to generic traversal, while Copy and Replace rebuild the node through OraEmit. Serializer
 * writes HostCursor and reads it back, and Builder collects a HostCursor before BuildImpl emits
 * the node.
 */
namespace Miberia.Ora.Sql.Ast;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

public class OraPlCloseStatementHost : SqlCloseStatementValue, IOraAst {
    public readonly SqlHostParameterName HostCursor;
    public const string NodeName = "PlCloseStatementHost";
    /// <summary>
    /// Assigned once by the static constructor from OraLanguageServices.InitToken; every
    /// constructor reads it and discards the value.
    /// </summary>
    private static readonly Nil InitToken;
    /// <summary>
    /// Left null until the Factory getter first runs, which then creates it and reuses it
    /// afterwards.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723780321072L;

    /// <summary>
    /// MemberValidation either throws or returns true, so the ternary always passes hostCursor
    /// through unchanged; the extra 0 selects the protected storing overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlCloseStatementHost(SqlHostParameterName hostCursor)
        : this(MemberValidation(hostCursor) ? hostCursor : null, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlHostParameterName hostCursor) {
        // The member name becomes the exception's parameter name.
        string missing = hostCursor is null ? "HostCursor" : null;
        if (missing != null) {
            throw new ArgumentNullException(missing, "OraPlCloseStatementHost must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Stores hostCursor without any null check; Serializer.CreateObject also calls this overload
    /// with whatever value it reads back.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlCloseStatementHost(SqlHostParameterName hostCursor, int __filler) : base(0) {
        _ = InitToken;
        HostCursor = hostCursor;
    }

    /// <summary>
    /// Same validation as above, but keeps source location and passes isError false to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlCloseStatementHost(SqlHostParameterName hostCursor, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(hostCursor) ? hostCursor : null) {
    }

    [ExcludeFromCodeCoverage]
    protected OraPlCloseStatementHost(ref LocationInfo locationInfo, SqlHostParameterName hostCursor) : base(ref locationInfo, false) {
        _ = InitToken;
        HostCursor = hostCursor;
    }

    /// <summary>
    /// Error-node constructors like this one and the three below leave HostCursor null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlCloseStatementHost(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal OraPlCloseStatementHost(Sequence<PlainAtom> text) : base(text) {
        _ = InitToken;
    }

    /// <summary>
    /// Passes isError true, so a node built from a location alone is marked as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPlCloseStatementHost(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected OraPlCloseStatementHost(PlainAtom node) : base(node) {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType {
        get {
            return OraConstants.PlCloseStatementHost;
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        // Index 0 is the only valid slot, which matches SlotCount of 1; any other index throws.
        if (index == 0) {
            return slot.Fill((ICompound)HostCursor);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
        get {
            return 1;
        }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<OraPlCloseStatementHost, Builder> Factory {
        get {
            return factory ?? (factory = new NodeFactory());
        }
    }

    [ExcludeFromCodeCoverage]
    public OraPlCloseStatementHost Copy(SqlExpr identifier = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        // The child is copied with the same identifier and tracker source, then the new node is
        // passed to TrackCopy.
        OraPlCloseStatementHost copy = OraEmit.Instance.CreatePlCloseStatementHost(HostCursor.Copy(identifier, trackerTokenSource));
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        // The replacer context is applied to HostCursor, and a new node is built from the result.
        return OraEmit.Instance.CreatePlCloseStatementHost(ctx.Apply<SqlHostParameterName>(HostCursor));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services {
        get {
            return OraLanguageServices.Instance;
        }
    }

    static OraPlCloseStatementHost() {
        InitToken = OraLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPlCloseStatementHost, Builder> {
        protected override OraPlCloseStatementHost CreateErrorNode(ref LocationInfo location) {
            return new OraPlCloseStatementHost(ref location);
        }

        protected override OraPlCloseStatementHost CreateErrorNode(Sequence<PlainAtom> text) {
            return new OraPlCloseStatementHost(text);
        }

        public override Builder CreateBuilder(OraPlCloseStatementHost node) {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraPlCloseStatementHost> {
        public override long Key {
            get {
                return uniqueKey;
            }
        }

        protected override void WriteChildren(OraPlCloseStatementHost node, SerializerContext ctx) {
            // Writes the single child; CreateObject must read back in the same order.
            ctx.Write<SqlHostParameterName>(node.HostCursor);
        }

        protected override OraPlCloseStatementHost CreateObject(SerializerContext ctx) {
            // The filler overload skips validation, so a null read from the stream is stored
            // as-is.
            return new OraPlCloseStatementHost((SqlHostParameterName)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraPlCloseStatementHost> {
        /// <summary>
        /// Holds either a finished value or a nested builder for the cursor, filled from origin
        /// when one is given.
        /// </summary>
        private BaseBuilder.Member<SqlHostParameterName> hostCursor;

        public Builder(OraPlCloseStatementHost origin = null) : base(origin) {
            if (origin is not null) {
                hostCursor.Value = origin.HostCursor;
            }
        }

        public override int TypeId {
            get {
                return OraConstants.PlCloseStatementHost;
            }
        }

        public SqlHostParameterName HostCursor {
            get {
                return hostCursor.Value;
            }
            set {
                // Null is rejected here even when the builder has an origin.
                hostCursor.SetValue(value ?? throw new ArgumentNullException("value", "HostCursor value can't be null."), this);
            }
        }

        public TBuilder GetHostCursorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlHostParameterName
            where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            // Obtains or creates a child builder for the cursor through the member reference, so
            // later edits to that builder feed into hostCursor.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlHostParameterName, TNode, TBuilder>(factory, ref hostCursor);
        }

        public void SetHostCursorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlHostParameterName {
            hostCursor.SetBuilder((IAstBuilder<SqlHostParameterName>)builder, this);
        }

        public MemberProxy<SqlHostParameterName> GetHostCursorSlot() {
            return BaseBuilder.CreateMemberProxy<Builder, SqlHostParameterName>(this, builder => ref builder.hostCursor);
        }

        protected override OraPlCloseStatementHost BuildImpl() {
            try {
                // An ArgumentNullException raised while getting the value or emitting the node is
                // replaced with the exception from GetMissingMemberException.
                return OraEmit.Instance.PlCloseStatementHost(hostCursor.GetValue());
            } catch (ArgumentNullException ex) {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
