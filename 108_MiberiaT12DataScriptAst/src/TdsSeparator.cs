/*
 * Defines the syntax-tree node for a BTEQ SEPARATOR statement: optional point operator and SET
 * keyword inherited from the base, a required SEPARATOR keyword, an optional column-separator
 * literal and an optional ALL keyword. Nodes cannot be changed once made. Edits go through Copy,
 * which rebuilds via TdsEmit, or through the nested Builder, whose BuildImpl either copies its
 * origin or asks the emitter for a new node. Slot access, Replace and the Serializer all visit the
 * members in the same order: point, set, separator, literal, all.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast;
#pragma warning disable 1591 

/// <summary>
/// Statement node that inherits the optional point and SET prefix members from its base class.
/// </summary>
[Category("BTEQ")]
[GrammarElement("SEPARATOR")]
public class TdsSeparator
        : TdsStatWithSet
    , IBteqAst     {

    /// <summary>
    /// The only member that must never be null; the column separator and ALL keyword may be empty.
    /// </summary>
    public readonly TdsKeyword Separator;
    public readonly Option<TdsLiteral> ColumSeparator;
    public readonly Option<TdsKeyword> All;

    public const string NodeName = "Separator";

    /// <summary>
    /// Used inside constructor-chaining expressions: it returns true or throws
    /// ArgumentNullException, naming NodeName, when the separator keyword is null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsKeyword separator) {
        var name = separator == null ? NodeName : null;
        if (name != null) throw new ArgumentNullException(name, "TdsSeparator must not contain null members.");
        return true;
    }
    [ExcludeFromCodeCoverage]
    internal TdsSeparator(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword separator, Option<TdsLiteral> columSeparator, Option<TdsKeyword> all) : this(MemberValidation(separator) ? point : default, set, separator, columSeparator, all, 0) { }

    [ExcludeFromCodeCoverage]
    internal TdsSeparator(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword separator, Option<TdsLiteral> columSeparator, Option<TdsKeyword> all, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(separator) ? point : default, set, separator, columSeparator, all) { }

    /// <summary>
    /// Unvalidated overload told apart by the dummy int. The serializer uses it, so deserialized
    /// nodes skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsSeparator(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword separator, Option<TdsLiteral> columSeparator, Option<TdsKeyword> all, int __filler)
        : base(point, set, 0) {
        this.Separator = separator;
        this.ColumSeparator = columSeparator;
        this.All = all;
    }
    [ExcludeFromCodeCoverage]
    protected TdsSeparator(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword separator, Option<TdsLiteral> columSeparator, Option<TdsKeyword> all)
        : base(ref locationInfo, point, set) {
        this.Separator = separator;
        this.ColumSeparator = columSeparator;
        this.All = all;
    }
    /// <summary>
    /// Error-node constructor: only location data is set, and every member stays at its default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsSeparator(ref LocationInfo locationInfo, Boolean isError)
        : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal TdsSeparator(Sequence<PlainAtom> text)
        : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal TdsSeparator(ref LocationInfo locationInfo)
        : this(ref locationInfo, isError: true) { }

    [ExcludeFromCodeCoverage]
    protected TdsSeparator(PlainAtom node)
        : base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdsConstants.Separator; } }
    /// <summary>
    /// Indexes 0 to 4 follow the serializer's write order; any other index throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch (index) {
            case 0: return this.Point.Fill(ref slot);
            case 1: return this.Set.Fill(ref slot);
            case 2: return slot.Fill(this.Separator);
            case 3: return this.ColumSeparator.Fill(ref slot);
            case 4: return this.All.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override Int32 SlotCount { get { return 5; } }

    #region Factory
    /// <summary>
    /// Provides error nodes and builders for the generic factory infrastructure.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsSeparator, Builder> {
        protected override TdsSeparator CreateErrorNode(ref LocationInfo location) {
            return new TdsSeparator(ref location);
        }
        protected override TdsSeparator CreateErrorNode(Sequence<PlainAtom> text) {
            return new TdsSeparator(text);
        }
        public override Builder CreateBuilder(TdsSeparator node) {
            return new Builder(node);
        }
    }

    private static NodeFactory factory;

    /// <summary>
    /// Lazily created on first read and reused after that.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdsSeparator, Builder> Factory { get { 
            return factory ?? (factory = new NodeFactory());
        }
    }
    #endregion

    #region Copy Operations
    /// <summary>
    /// (Internal) Copy operation overridden by derived class.
    /// </summary>
    /// <param name="point">The new value of the corresponding node member or <c>null</c> to maintain its value.</param>
    /// <param name="set">The new value of the corresponding node member or <c>null</c> to maintain its value.</param>
    /// <param name="trackerTokenSource">Copy-tracker of the original tree.</param>
    [ExcludeFromCodeCoverage]
    protected override TdsStatWithSet CopyStatWithSet(Boolean? point, Boolean? set, ICopyTrackerTokenSource trackerTokenSource) {
        // Base-class hook for the point and set flags; the separator literal and ALL keep their
        // current values.
        var by = point;
        var @do = set;
        var n = trackerTokenSource;
        return Copy(by, @do, trackerTokenSource: n);
    }

    /// <summary>
    /// (Internal) Copy operation overridden by derived class.
    /// </summary>
    /// <param name="point">The new value of the corresponding node member or <c>null</c> to maintain its value.</param>
    /// <param name="trackerTokenSource">Copy-tracker of the original tree.</param>
    [ExcludeFromCodeCoverage]
    protected override TdsStatWithPoint CopyStatWithPoint(Boolean? point, ICopyTrackerTokenSource trackerTokenSource) {
        // Hook for the point-only base: set, literal and ALL stay unchanged.
        var by = point;
        var n = trackerTokenSource;
        return Copy(by, trackerTokenSource: n);
    }

    /// <summary>
    /// <para> Creates a copy of the node object with the specified changes</para>
    /// </summary>
    /// <param name="point">The new value of the <see cref="Point"/> member or <c>null</c> to maintain its value.</param>
    /// <param name="set">The new value of the <see cref="Set"/> member or <c>null</c> to maintain its value.</param>
    /// <param name="columSeparator">The new value of the <see cref="ColumSeparator"/> member or <c>null</c> to maintain its value.</param>
    /// <param name="all">The new value of the <see cref="All"/> member or <c>null</c> to maintain its value.</param>
    [ExcludeFromCodeCoverage]
    public TdsSeparator Copy(Boolean? point = null, Boolean? set = null, Option<TdsLiteral>? columSeparator = null, Boolean? all = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        // Three-way flags: null keeps the current token, true puts in a fresh keyword or operator,
        // and false leaves it empty. For example, Copy(all: true, set: false) adds ALL, drops SET,
        // and keeps point and the literal.
        TdsSeparator result = TdsEmit.Instance.CreateSeparator((point != null ? point.Value ? (TdsOperator)Operator.Point : Option.Empty : this.Point), (set != null ? set.Value ? (TdsKeyword)Keyword.Set : Option.Empty : this.Set), this.Separator, (columSeparator != null ? columSeparator.Value : this.ColumSeparator), (all != null ? all.Value ? (TdsKeyword)Keyword.All : Option.Empty : this.All));
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    #endregion

    #region Replace
    /// <summary>
    /// Rebuilds the node with the replacer applied to each of the five members in slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        return TdsEmit.Instance.CreateSeparator(ctx.Apply(this.Point), ctx.Apply(this.Set), ctx.Apply(this.Separator), ctx.Apply(this.ColumSeparator), ctx.Apply(this.All));
    }
    #endregion

    #region Builder
    /// <summary>
    /// Mutable editor for SEPARATOR nodes. Unlike the child-node members in other builders, the
    /// literal is held as a plain reference with no nested-builder support.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsSeparator> {
        Boolean? point;
        Boolean? set;
        TdsLiteral columSeparator;
        Boolean? all;

        public Builder(TdsSeparator origin = null)
            : base(origin) {
            // A token present on the origin is seeded as true; an absent one stays null, which
            // later means keep whatever the origin has.
            if (origin != null) {
                if (origin.Point.HasValue)
                    this.point = origin.Point.HasValue;
                if (origin.Set.HasValue)
                    this.set = origin.Set.HasValue;
                if (origin.ColumSeparator.HasValue)
                    this.columSeparator = origin.ColumSeparator.Value;
                if (origin.All.HasValue)
                    this.all = origin.All.HasValue;
            }
        }

        public override int TypeId { get { return TdsConstants.Separator; } }

        public Boolean? Point
        {
            get { return this.point; }
            set { this.point = value; SetModified(); }
        }
        public Boolean? Set
        {
            get { return this.set; }
            set { this.set = value; SetModified(); }
        }
        public TdsLiteral ColumSeparator
        {
            get { return this.columSeparator; }
            set { this.columSeparator = value; SetModified(); }
        }
        public Boolean? All
        {
            get { return this.all; }
            set { this.all = value; SetModified(); }
        }

        /// <summary>
        /// With an origin, the literal is always converted to an option and passed on, so the copy
        /// takes the builder's literal rather than keeping the origin's. The flags still use null
        /// to mean unchanged.
        /// </summary>
        protected override TdsSeparator BuildImpl() {
            if (this.Origin != null) {
                return this.Origin.Copy((this.point) is { } v ? v : default(Boolean?), (this.set) is { } v2 ? v2 : default(Boolean?), (Option<TdsLiteral>)this.columSeparator, (this.all) is { } v3 ? v3 : default(Boolean?), CopyTrackerToken);
            }
            // Without an origin the emitter builds the node, and a null argument error is reported
            // as a missing member.
            try {
                 return TdsEmit.Instance.Separator(this.point, this.set, this.columSeparator, this.all, Comments);
            } catch (ArgumentNullException e) {
                throw GetMissingMemberException(e);
            }
        }
    }
    #endregion
    #region Serializer
    /// <summary>
    /// Registered through MEF export as a serializer delegate, and keyed by uniqueKey.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsSeparator> {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(TdsSeparator node, SerializerContext ctx) {
            node.Point.Serialize(ctx);
            node.Set.Serialize(ctx);
            ctx.Write<TdsKeyword>(node.Separator);
            node.ColumSeparator.Serialize(ctx);
            node.All.Serialize(ctx);
        }
        /// <summary>
        /// Reads the members in the same order WriteChildren wrote them, then builds through the
        /// unvalidated constructor.
        /// </summary>
        protected override TdsSeparator CreateObject(SerializerContext ctx) {
            return new TdsSeparator(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsLiteral>.Read(ctx), Option<TdsKeyword>.Read(ctx), __filler: 0);
        }
    }
    #endregion
    /// <summary>
    /// Identifies this node type in serialized streams; it must not collide with any other node's
    /// key.
    /// </summary>
    private const Int64 uniqueKey = 639276723738756102L;
}
