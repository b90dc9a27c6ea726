/*
 * Models an immutable syntax-tree node with four children in a fixed order: a From keyword, a
 * sequence of dot-or-ellipsis nodes, an Import keyword and the import targets. The internal
 * constructors run MemberValidation before assigning anything. The protected filler constructor
 * skips that check, and the serializer uses it after reading children back. GetSlot, Replace, Copy
 * and the serializer all walk the children in the same order, so adding or reordering a member
 * means changing each of them together. The nested Builder holds the mutable parts and turns them
 * back into a node through Copy or PyEmit.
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
    public class PyImportFromDot : PyImportFrom
    {
        /// <summary>
        /// These four fields are set only by the member-taking constructors; every error
        /// constructor below leaves all four null, so code reading an error node must expect null
        /// here.
        /// </summary>
        public readonly PyKeyword From;
        public readonly Sequence<PyDotOrEllipsis> DotOrEllipsis;
        public readonly PyKeyword Import;
        public readonly PyImportFromTargets ImportFromTargets;
        public const string NodeName = "ImportFromDot";

/// <summary>
/// MemberValidation is folded into the argument list so it runs before the chained constructor
/// assigns anything; it either throws or returns true, so from passes through unchanged, and the
/// trailing 0 selects the non-validating overload.
/// </summary>
internal PyImportFromDot(PyKeyword from, Sequence<PyDotOrEllipsis> dotOrEllipsis, PyKeyword import, PyImportFromTargets importFromTargets)
            : this((MemberValidation(from, dotOrEllipsis, import, importFromTargets) ? from : null), dotOrEllipsis, import, importFromTargets, 0)
        {
        }
        /// <summary>
        /// The ?? chain yields the name of the first null member in declaration order, so with both
        /// import and importFromTargets null the exception names only Import. An empty sequence is
        /// not null and passes.
        /// </summary>
        private static bool MemberValidation(PyKeyword from, Sequence<PyDotOrEllipsis> dotOrEllipsis, PyKeyword import, PyImportFromTargets importFromTargets)
        {
            string argumentNullExceptionMsg = null
                ?? (from is null ? nameof(PyImportFromDot.From) : null)
                ?? (dotOrEllipsis is null ? nameof(PyImportFromDot.DotOrEllipsis) : null)
                ?? (import is null ? nameof(PyImportFromDot.Import) : null)
                ?? (importFromTargets is null ? nameof(PyImportFromDot.ImportFromTargets) : null);
                if (argumentNullExceptionMsg != null)
                    throw new ArgumentNullException(argumentNullExceptionMsg, $"{nameof(PyImportFromDot)} must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int only separates this overload from the validating four-argument one;
        /// nothing here checks for null, so Serializer.CreateObject accepts whatever it read.
        /// </summary>
        protected PyImportFromDot(
            PyKeyword from,
            Sequence<PyDotOrEllipsis> dotOrEllipsis,
            PyKeyword import,
            PyImportFromTargets importFromTargets,
            int __filler)
            : base(0)
        {
            this.From = from;
            this.DotOrEllipsis = dotOrEllipsis;
            this.Import = import;
            this.ImportFromTargets = importFromTargets;

        }
internal PyImportFromDot(PyKeyword from, Sequence<PyDotOrEllipsis> dotOrEllipsis, PyKeyword import, PyImportFromTargets importFromTargets, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(from, dotOrEllipsis, import, importFromTargets) ? from : null), dotOrEllipsis, import, importFromTargets)
        {
        }
        protected PyImportFromDot(
                ref LocationInfo locationInfo,
                PyKeyword from,
                Sequence<PyDotOrEllipsis> dotOrEllipsis,
                PyKeyword import,
                PyImportFromTargets importFromTargets)
            : base(ref locationInfo, false)
        {
            this.From = from;
            this.DotOrEllipsis = dotOrEllipsis;
            this.Import = import;
            this.ImportFromTargets = importFromTargets;

        }

        /// <summary>
        /// Members stay null here and in the three constructors below; the location-only and text
        /// overloads are the ones NodeFactory uses for error nodes.
        /// </summary>
        protected PyImportFromDot(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        protected internal PyImportFromDot(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        protected internal PyImportFromDot(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected PyImportFromDot(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType
        {
            get
            {
                return PyConstants.ImportFromDot;
            }
        }

/// <summary>
/// Indexes 0 to 3 follow the member order, and the dot sequence fills the slot itself rather than
/// through slot.Fill. Any other index throws, and SlotCount must stay equal to the number of cases.
/// </summary>
protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.From);
                case 1:
                    return this.DotOrEllipsis.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Import);
                case 3:
                    return slot.Fill(this.ImportFromTargets);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        protected override int SlotCount
        {
            get { return 4; }
        }

static PyImportFromDot.NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data; the other node type
        /// in this document uses a different value.
        /// </summary>
        private const long uniqueKey = 637786137260987916L;
        public static Factory<PyImportFromDot, Builder> Factory
        {
            get { return PyImportFromDot.factory ?? (PyImportFromDot.factory = new PyImportFromDot.NodeFactory()); }
        }

/// <summary>
/// Only the dot sequence and the targets can be replaced; both keywords always come from this node.
/// A null argument means keep the current value, so Copy cannot clear a member, e.g.
/// Copy(importFromTargets: t) keeps this DotOrEllipsis.
/// </summary>
public PyImportFromDot Copy(Sequence<PyDotOrEllipsis> dotOrEllipsis = null, PyImportFromTargets importFromTargets = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyImportFromDot result = PyEmit.Instance.CreateImportFromDot(this.From, dotOrEllipsis ?? this.DotOrEllipsis, this.Import, importFromTargets ?? this.ImportFromTargets);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateImportFromDot(
                ctx.Apply(this.From),
                ctx.Apply(this.DotOrEllipsis),
                ctx.Apply(this.Import),
                ctx.Apply(this.ImportFromTargets));
        }

        private class NodeFactory : Factory<PyImportFromDot, Builder>
        {
            protected override PyImportFromDot CreateErrorNode(ref LocationInfo location)
            {
                return new PyImportFromDot(ref location);
            }
            protected override PyImportFromDot CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyImportFromDot(text);
            }
            public override Builder CreateBuilder(PyImportFromDot node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, which is how it gets created; the CA1812
        /// suppression reflects that no code here constructs it directly.
        /// </summary>
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Reflection")]
        internal class Serializer : CompoundSerializer<PyImportFromDot>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject, and the sequence writes
            /// itself rather than going through ctx.Write.
            /// </summary>
            protected override void WriteChildren(PyImportFromDot node, SerializerContext ctx)
            {
                ctx.Write(node.From);
                node.DotOrEllipsis.Serialize(ctx);
                ctx.Write(node.Import);
                ctx.Write(node.ImportFromTargets);
            }

            /// <summary>
            /// Reads children back in write order and casts each one; a stream holding another node
            /// type at a position fails the cast, and because the filler constructor is used, no
            /// null check runs.
            /// </summary>
            protected override PyImportFromDot CreateObject(SerializerContext ctx)
            {
                var result = new PyImportFromDot(
                    (PyKeyword)ctx.Read(),
                    Sequence<PyDotOrEllipsis>.Read(ctx),
                    (PyKeyword)ctx.Read(),
                    (PyImportFromTargets)ctx.Read(),
                    0);
                return result;
            }
        }
        /// <summary>
        /// Keeps no fields for the two keywords: with an origin they come from it through Copy, and
        /// without one only the targets, dots and Comments reach PyEmit.ImportFromDot.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Reflection")]
        public new class Builder : CompoundBuilder<PyImportFromDot>
        {
            Sequence<PyDotOrEllipsis> dotOrEllipsis;
            SequenceBuilder<PyDotOrEllipsis> dotOrEllipsisBuilder;
            Member<PyImportFromTargets> importFromTargets;

            public Builder(PyImportFromDot origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.dotOrEllipsis = origin.DotOrEllipsis;
                    this.importFromTargets.Value = origin.ImportFromTargets;
                }
            }

            public override int TypeId { get { return PyConstants.ImportFromDot; } }

            public SequenceBuilder<PyDotOrEllipsis> DotOrEllipsisBuilder
            {
                get { return this.dotOrEllipsisBuilder ?? (this.dotOrEllipsisBuilder = this.CreateSequenceBuilder(this.dotOrEllipsis)); }
            }

            public Sequence<PyDotOrEllipsis> DotOrEllipsis
            {
                get
                {
                    return this.dotOrEllipsis;
                }
                // Dropping the builder stops older builder edits from overriding the new sequence
                // at build time; unlike ImportFromTargets, null is accepted here.
                set
                {
                    this.dotOrEllipsis = value;
                    SetModified();
                    this.dotOrEllipsisBuilder = null;
                }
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
            /// Targets are abstract, so the caller supplies the factory for the concrete subtype;
            /// the member is passed by ref so GetBuilder can update the stored field.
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
            /// With an origin, the result goes through Copy, where null values fall back to the
            /// origin's children. Only the no-origin path converts an ArgumentNullException into
            /// GetMissingMemberException's exception.
            /// </summary>
            protected override PyImportFromDot BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(this.dotOrEllipsisBuilder?.Build() ?? this.dotOrEllipsis, this.importFromTargets.GetValue(), CopyTrackerToken);
            
                try
                {
                    return PyEmit.Instance.ImportFromDot(
                        this.importFromTargets.GetValue(),
                        this.dotOrEllipsisBuilder?.Build() ?? this.dotOrEllipsis,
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
