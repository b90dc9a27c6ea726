/*
 * Models an immutable syntax-tree node with five children in a fixed order: a From keyword, a
 * sequence of dot-or-ellipsis nodes, a dotted name, an Import keyword and the import targets. It
 * differs from PyImportFromDot by the dotted name, which sits in slot 2 and pushes Import and the
 * targets to slots 3 and 4. Validating constructors reject null members, while the filler
 * constructor used by deserialization does not. GetSlot, Replace, Copy and the serializer all keep
 * the same child order. The nested Builder holds the three replaceable children and rebuilds a
 * node through Copy or PyEmit.
 */
using System;
using System.Linq;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Runtime;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public class PyImportFromDotName : PyImportFrom
    {
        /// <summary>
        /// All five fields stay null on nodes made by the error constructors, which assign none of
        /// them.
        /// </summary>
        public readonly PyKeyword From;
        public readonly Sequence<PyDotOrEllipsis> DotOrEllipses;
        public readonly PyDottedName DottedName;
        public readonly PyKeyword Import;
        public readonly PyImportFromTargets ImportFromTargets;
        public const string NodeName = "ImportFromDotName";

/// <summary>
/// Validation runs inside the argument list before any field is assigned; it throws or returns
/// true, leaving from unchanged, and the trailing 0 picks the non-validating overload.
/// </summary>
internal PyImportFromDotName(PyKeyword from, Sequence<PyDotOrEllipsis> dotOrEllipses, PyDottedName dottedName, PyKeyword import, PyImportFromTargets importFromTargets)
            : this((MemberValidation(from, dotOrEllipses, dottedName, import, importFromTargets) ? from : null), dotOrEllipses, dottedName, import, importFromTargets, 0)
        {
        }
        /// <summary>
        /// Reports only the first null in declaration order: with dottedName and import both null,
        /// the exception names DottedName.
        /// </summary>
        private static bool MemberValidation(PyKeyword from, Sequence<PyDotOrEllipsis> dotOrEllipses, PyDottedName dottedName, PyKeyword import, PyImportFromTargets importFromTargets)
        {
            string argumentNullExceptionMsg = null
                ?? (from is null ? nameof(PyImportFromDotName.From) : null)
                ?? (dotOrEllipses is null ? nameof(PyImportFromDotName.DotOrEllipses) : null)
                ?? (dottedName is null ? nameof(PyImportFromDotName.DottedName) : null)
                ?? (import is null ? nameof(PyImportFromDotName.Import) : null)
                ?? (importFromTargets is null ? nameof(PyImportFromDotName.ImportFromTargets) : null);
                if (argumentNullExceptionMsg != null)
                    throw new ArgumentNullException(argumentNullExceptionMsg, $"{nameof(PyImportFromDotName)} must not contain null members.");
            return true;
        }
        /// <summary>
        /// No null check runs here; the int only tells this overload apart from the validating one,
        /// and Serializer.CreateObject is what calls it.
        /// </summary>
        protected PyImportFromDotName(
            PyKeyword from,
            Sequence<PyDotOrEllipsis> dotOrEllipses,
            PyDottedName dottedName,
            PyKeyword import,
            PyImportFromTargets importFromTargets,
            int __filler)
            : base(0)
        {
            this.From = from;
            this.DotOrEllipses = dotOrEllipses;
            this.DottedName = dottedName;
            this.Import = import;
            this.ImportFromTargets = importFromTargets;

        }
/// <summary>
/// Validates like the location-free constructor, then stores the location and marks the node as not
/// an error.
/// </summary>
internal PyImportFromDotName(PyKeyword from, Sequence<PyDotOrEllipsis> dotOrEllipses, PyDottedName dottedName, PyKeyword import, PyImportFromTargets importFromTargets, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(from, dotOrEllipses, dottedName, import, importFromTargets) ? from : null), dotOrEllipses, dottedName, import, importFromTargets)
        {
        }
        protected PyImportFromDotName(
                ref LocationInfo locationInfo,
                PyKeyword from,
                Sequence<PyDotOrEllipsis> dotOrEllipses,
                PyDottedName dottedName,
                PyKeyword import,
                PyImportFromTargets importFromTargets)
            : base(ref locationInfo, false)
        {
            this.From = from;
            this.DotOrEllipses = dotOrEllipses;
            this.DottedName = dottedName;
            this.Import = import;
            this.ImportFromTargets = importFromTargets;

        }

        protected PyImportFromDotName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory for error nodes built from raw text; like the location-only overload
        /// below, it leaves every member null.
        /// </summary>
        protected internal PyImportFromDotName(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        protected internal PyImportFromDotName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected PyImportFromDotName(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Must equal Builder.TypeId so nodes and builders report the same kind.
        /// </summary>
        protected override int AstType
        {
            get
            {
                return PyConstants.ImportFromDotName;
            }
        }

/// <summary>
/// Slot order matches the constructor: for example, index 2 yields DottedName and index 3 yields
/// Import. The sequence fills the slot itself, and any index above 4 or below 0 throws.
/// </summary>
protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.From);
                case 1:
                    return this.DotOrEllipses.Fill(ref slot);
                case 2:
                    return slot.Fill(this.DottedName);
                case 3:
                    return slot.Fill(this.Import);
                case 4:
                    return slot.Fill(this.ImportFromTargets);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        protected override int SlotCount
        {
            get { return 5; }
        }

/// <summary>
/// Created on first read of Factory without a lock, so concurrent first reads may each create one.
/// </summary>
static PyImportFromDotName.NodeFactory factory;
        /// <summary>
        /// This is Serializer.Key for this node type; it differs from the key of PyImportFromDot.
        /// </summary>
        private const long uniqueKey = 637786140265382602L;
        public static Factory<PyImportFromDotName, Builder> Factory
        {
            get { return PyImportFromDotName.factory ?? (PyImportFromDotName.factory = new PyImportFromDotName.NodeFactory()); }
        }

/// <summary>
/// The keywords are always reused from this node. For the other three children, a null argument
/// keeps the current child, e.g. Copy(dottedName: n) keeps both this sequence and these targets.
/// </summary>
public PyImportFromDotName Copy(Sequence<PyDotOrEllipsis> dotOrEllipses = null, PyDottedName dottedName = null, PyImportFromTargets importFromTargets = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyImportFromDotName result = PyEmit.Instance.CreateImportFromDotName(this.From, dotOrEllipses ?? this.DotOrEllipses, dottedName ?? this.DottedName, this.Import, importFromTargets ?? this.ImportFromTargets);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Every child goes through ctx in slot order before PyEmit assembles the replacement.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateImportFromDotName(
                ctx.Apply(this.From),
                ctx.Apply(this.DotOrEllipses),
                ctx.Apply(this.DottedName),
                ctx.Apply(this.Import),
                ctx.Apply(this.ImportFromTargets));
        }

        private class NodeFactory : Factory<PyImportFromDotName, Builder>
        {
            protected override PyImportFromDotName CreateErrorNode(ref LocationInfo location)
            {
                return new PyImportFromDotName(ref location);
            }
            protected override PyImportFromDotName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyImportFromDotName(text);
            }
            public override Builder CreateBuilder(PyImportFromDotName node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created through its MEF export as an ISerializerDelegate; the CA1812 suppression covers
        /// the fact that no code here constructs it directly.
        /// </summary>
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Reflection")]
        internal class Serializer : CompoundSerializer<PyImportFromDotName>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes children in slot order; CreateObject must read them in exactly this order.
            /// </summary>
            protected override void WriteChildren(PyImportFromDotName node, SerializerContext ctx)
            {
                ctx.Write(node.From);
                node.DotOrEllipses.Serialize(ctx);
                ctx.Write(node.DottedName);
                ctx.Write(node.Import);
                ctx.Write(node.ImportFromTargets);
            }

            /// <summary>
            /// Casts each value read, so a stream holding a different type at a position fails the
            /// cast; no null check runs because the filler constructor is used.
            /// </summary>
            protected override PyImportFromDotName CreateObject(SerializerContext ctx)
            {
                var result = new PyImportFromDotName(
                    (PyKeyword)ctx.Read(),
                    Sequence<PyDotOrEllipsis>.Read(ctx),
                    (PyDottedName)ctx.Read(),
                    (PyKeyword)ctx.Read(),
                    (PyImportFromTargets)ctx.Read(),
                    0);
                return result;
            }
        }
        /// <summary>
        /// Has no fields for the keywords: Copy supplies the origin's, and without an origin
        /// PyEmit.ImportFromDotName receives only the targets, dots, dotted name and Comments.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Reflection")]
        public new class Builder : CompoundBuilder<PyImportFromDotName>
        {
            /// <summary>
            /// The plain sequence and its lazily made builder coexist; once the builder exists, its
            /// Build result takes precedence at build time.
            /// </summary>
            Sequence<PyDotOrEllipsis> dotOrEllipses;
            SequenceBuilder<PyDotOrEllipsis> dotOrEllipsesBuilder;
            /// <summary>
            /// Each Member can carry a value or a child builder, as BuildImpl's use of
            /// dottedName.Builder shows.
            /// </summary>
            Member<PyDottedName> dottedName;
            Member<PyImportFromTargets> importFromTargets;

            /// <summary>
            /// Without an origin, every field starts at its default, so the sequence is null and no
            /// member is set until assigned.
            /// </summary>
            public Builder(PyImportFromDotName origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.dotOrEllipses = origin.DotOrEllipses;
                    this.dottedName.Value = origin.DottedName;
                    this.importFromTargets.Value = origin.ImportFromTargets;
                }
            }

            public override int TypeId { get { return PyConstants.ImportFromDotName; } }

            /// <summary>
            /// Seeded from the sequence current at first access; assigning DotOrEllipses afterwards
            /// discards it.
            /// </summary>
            public SequenceBuilder<PyDotOrEllipsis> DotOrEllipsesBuilder
            {
                get { return this.dotOrEllipsesBuilder ?? (this.dotOrEllipsesBuilder = this.CreateSequenceBuilder(this.dotOrEllipses)); }
            }

            public Sequence<PyDotOrEllipsis> DotOrEllipses
            {
                get
                {
                    return this.dotOrEllipses;
                }
                // Resetting the builder stops older builder edits from overriding the new
                // sequence; null is not rejected here, unlike the two Member setters.
                set
                {
                    this.dotOrEllipses = value;
                    SetModified();
                    this.dotOrEllipsesBuilder = null;
                }
            }

            public PyDottedName DottedName
            {
                get
                {
                    return this.dottedName.Value;
                }
                set
                {
                    // Rejects null with ArgumentNullException before anything is stored.
                    this.dottedName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(DottedName)} value can't be null."), this);
                }
            }

            /// <summary>
            /// The member is passed by ref so GetBuilder can update the stored field.
            /// </summary>
            public TBuilder GetDottedNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDottedName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.dottedName);
            }

            /// <summary>
            /// DottedName is concrete, so unlike the targets it gets an overload that supplies
            /// PyDottedName.Factory itself.
            /// </summary>
            public PyDottedName.Builder GetDottedNameBuilder()
            {
                return GetDottedNameBuilder(PyDottedName.Factory);
            }

            public void SetDottedNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDottedName
            {
                this.dottedName.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda gives the proxy direct access to this builder's dottedName
            /// field instead of a copy.
            /// </summary>
            public MemberProxy<PyDottedName> GetDottedNameSlot()
            {
                return CreateMemberProxy<Builder, PyDottedName>(this, m => ref m.dottedName);
            }

            public PyImportFromTargets ImportFromTargets
            {
                get
                {
                    return this.importFromTargets.Value;
                }
                set
                {
                    this.importFromTargets.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ImportFromTargets)} value can't be null."), this);
                }
            }

            /// <summary>
            /// The targets type is abstract, so the caller must pass the factory for the concrete
            /// subtype wanted.
            /// </summary>
            public TBuilder GetImportFromTargetsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyImportFromTargets where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.importFromTargets);
            }

            public void SetImportFromTargetsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyImportFromTargets
            {
                this.importFromTargets.SetBuilder(builder, this);
            }

            public MemberProxy<PyImportFromTargets> GetImportFromTargetsSlot()
            {
                return CreateMemberProxy<Builder, PyImportFromTargets>(this, m => ref m.importFromTargets);
            }

            /// <summary>
            /// A dotted-name builder, if set, wins over the stored value, while the targets are
            /// read with GetValue. With an origin, Copy turns any null back into the origin's
            /// child; only the no-origin path converts an ArgumentNullException into
            /// GetMissingMemberException's exception.
            /// </summary>
            protected override PyImportFromDotName BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(this.dotOrEllipsesBuilder?.Build() ?? this.dotOrEllipses, this.dottedName.Builder?.Build() ?? this.dottedName.Value, this.importFromTargets.GetValue(), CopyTrackerToken);
            
                try
                {
                    return PyEmit.Instance.ImportFromDotName(
                        this.importFromTargets.GetValue(),
                        this.dotOrEllipsesBuilder?.Build() ?? this.dotOrEllipses,
                        this.dottedName.Builder?.Build() ?? this.dottedName.Value,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
