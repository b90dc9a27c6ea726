/*
 * Represents a Skip clause as an immutable compound AST node with four required children: a comma
 * punctuator, a Skip keyword, an equals operator and a literal N. The internal constructors reject
 * any null child, while the protected filler constructor used by deserialization takes the
 * children as given. Error nodes can also be built from a location or from raw text through the
 * factory. GetSlot, the serializer and Replace all walk the children in the same order: Comma,
 * Skip, Equals, N. The nested Builder can change only N; it rebuilds through Copy when it starts
 * from an existing node and through TdsEmit otherwise.
 */
namespace Miberia.T12Data.Script.Ast;

using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.Linq;

public class TdsSkip : TdsCompound, IBteqAst
{
    /// <summary>
    /// These children fill slots 0 to 3. The validating constructors guarantee they are non-null,
    /// but the filler constructor does not check them and the error constructors never assign them.
    /// </summary>
    public readonly TdsPunctuator Comma;
    public readonly TdsKeyword Skip;
    public readonly TdsOperator Equals;
    public readonly TdsLiteral N;

    #region  Node struct

    public const string NodeName = "Skip";

    /// <summary>
    /// MemberValidation runs inside the chained-constructor argument list, so a null child throws
    /// before any field is assigned. The conditional always yields comma, because validation either
    /// returns true or throws.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdsSkip(
        TdsPunctuator comma,
        TdsKeyword skip,
        TdsOperator equals,
        TdsLiteral n
    ) : this(
            MemberValidation(comma, skip, equals, n) ? comma : default,
            skip,
            equals,
            n,
            0
        ) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        TdsPunctuator comma,
        TdsKeyword skip,
        TdsOperator equals,
        TdsLiteral n
    ) {
        // The first null child in declaration order becomes the ArgumentNullException parameter
        // name. A null skip reports NodeName, whose value is "Skip".
        var nullMember = comma == null ? "Comma" : skip == null ? NodeName : equals == null ? "Equals" : n == null ? "N" : default;
        if (nullMember != null)
            throw new ArgumentNullException(
                nullMember,
                "TdsSkip must not contain null members.");
        return true;
    }

    /// <summary>
    /// The unused __filler argument separates this non-validating overload from the internal one
    /// that takes the same four children; the serializer's CreateObject calls it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsSkip(
        TdsPunctuator comma,
        TdsKeyword skip,
        TdsOperator equals,
        TdsLiteral n,
        int __filler
    ) : base(0) {
        this.Comma = comma;
        this.Skip = skip;
        this.Equals = equals;
        this.N = n;
    }

    /// <summary>
    /// Validates the children as above, then records the given source location and marks the node
    /// as not an error.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdsSkip(
        TdsPunctuator comma,
        TdsKeyword skip,
        TdsOperator equals,
        TdsLiteral n,
        ref LocationInfo locationInfo
    ) : this(ref locationInfo, MemberValidation(comma, skip, equals, n) ? comma : default, skip, equals, n) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsSkip(
        ref LocationInfo locationInfo,
        TdsPunctuator comma,
        TdsKeyword skip,
        TdsOperator equals,
        TdsLiteral n) : base(ref locationInfo, isError: false) {
        this.Comma = comma;
        this.Skip = skip;
        this.Equals = equals;
        this.N = n;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsSkip(
        ref LocationInfo locationInfo,
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060", Justification = "Distinct from public constructor.")] bool isError
    ) : base(ref locationInfo, isError) { }

    /// <summary>
    /// Builds an error node that holds unparsed text instead of children.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdsSkip(
        Sequence<PlainAtom> text
    ) : base(text) { }

    /// <summary>
    /// Builds an error node with only a location, so all four children stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdsSkip(
        ref LocationInfo locationInfo
    ) : base(ref locationInfo, isError: true) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsSkip(
        PlainAtom node
    ) : base(node) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.Skip;

    /// <summary>
    /// Maps indexes 0 to 3 to children in the same order as serialization and Replace. Any other
    /// index throws, so SlotCount must stay 4.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch (index) {
            case 0: return slot.Fill(Comma);
            case 1: return slot.Fill(Skip);
            case 2: return slot.Fill(Equals);
            case 3: return slot.Fill(N);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    /// <summary>
    /// The factory is created on first access and cached in the static field; it produces error
    /// nodes and builders for this type.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TdsSkip, Builder> Factory => factory ?? (factory = new NodeFactory());

    private static NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsSkip, Builder> {
        protected override TdsSkip CreateErrorNode(ref LocationInfo location)
            => new(ref location);

        protected override TdsSkip CreateErrorNode(Sequence<PlainAtom> text)
            => new(text);

        public override Builder CreateBuilder(TdsSkip node) => new(node);
    }

    /// <summary>
    /// Only N can be swapped, and a null n keeps the current N, so Copy() with no arguments
    /// rebuilds an equal node through TdsEmit. The new node is then handed to TrackCopy with the
    /// tracker source.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdsSkip Copy(
        TdsLiteral n = default,
        ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)
    ) {
        var self = TdsEmit.Instance.CreateSkip(Comma, Skip, Equals, n is null ? N : n);
        this.TrackCopy(self, trackerTokenSource);
        return self;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        // Each child passes through ctx.Apply, so a replacement anywhere below yields a fresh
        // parent node; the readonly fields of this node are never touched.
        return TdsEmit.Instance.CreateSkip(ctx.Apply(Comma), ctx.Apply(Skip), ctx.Apply(Equals), ctx.Apply(N));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsSkip> {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order must match the Read order in CreateObject, otherwise each read value is
        /// cast to the wrong child type on load.
        /// </summary>
        protected override void WriteChildren(TdsSkip node, SerializerContext ctx) {
            ctx.Write(node.Comma);
            ctx.Write(node.Skip);
            ctx.Write(node.Equals);
            ctx.Write(node.N);
        }

        protected override TdsSkip CreateObject(SerializerContext ctx)
            => new(
                (TdsPunctuator)ctx.Read(),
                (TdsKeyword)ctx.Read(),
                (TdsOperator)ctx.Read(),
                (TdsLiteral)ctx.Read(),
                0);
    }

    /// <summary>
    /// Key returns this value to identify this node type to the serializer.
    /// </summary>
    private const long uniqueKey = 639276723738783249L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsSkip>
    {
        private TdsLiteral n;

        /// <summary>
        /// Only N is captured from origin; the other children are taken from origin at build time
        /// through Copy.
        /// </summary>
        public Builder(TdsSkip origin = default) : base(origin) {
            if (origin is not null) {
                this.n = origin.N;
            }
        }

        public override int TypeId => TdsConstants.Skip;

        public TdsLiteral N {
            get => this.n;
            set {
                // Null is rejected only for a fresh builder. With an origin, a null N is passed to
                // Copy, which then keeps origin's N.
                if (this.Origin is null && value == null) {
                    throw new System.ArgumentNullException(nameof(value), nameof(N) + " value can't be null.");
                }
                this.n = value;
                this.SetModified();
            }
        }

        protected override TdsSkip BuildImpl() {
            if (this.Origin is not null) {
                return this.Origin.Copy(this.n, this.CopyTrackerToken);
            }
            // Without an origin, TdsEmit.Skip receives only N and the comments. A missing N
            // surfaces as an ArgumentNullException, which is turned into the builder's
            // missing-member exception.
            try {
                return TdsEmit.Instance.Skip(this.n, this.Comments);
            }
            catch (System.ArgumentNullException e) {
                throw this.GetMissingMemberException(e);
            }
        }
    }

    #endregion
}
