/*
 * Defines a target-primary node made of one PyAtomElem head followed by a sequence of
 * PyTPrimarySuffix nodes, such as PyTPSBracedSlices. Validation, error nodes, serialization and
 * replacement follow the same pattern as the single-child suffix nodes, with the sequence added as
 * a second slot. The Builder holds the suffixes in one of two forms: a plain Sequence, or a
 * SequenceBuilder made on demand. When the Builder has an origin node, it produces its result
 * through Copy so the new node is tracked against that origin.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Linq;
/* Ast class generated from 'TPrimary' rule*/

namespace Miberia.Python.AST
{
    using System.ComponentModel.Composition;

    public class PyTPrimary : PyCompound
    {

        public readonly PyAtomElem AtomElem;

        /// <summary>
        /// Set on every node from the validating constructors, and left null on error nodes.
        /// </summary>
        public readonly Sequence<PyTPrimarySuffix> TPrimarySuffix;

        public const string NodeName = "TPrimary";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyTPrimary(PyAtomElem atomElem, Sequence<PyTPrimarySuffix> tPrimarySuffix)
            :
            this(MemberValidation(atomElem, tPrimarySuffix) ? atomElem : null, tPrimarySuffix, default(int))
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyAtomElem atomElem, Sequence<PyTPrimarySuffix> tPrimarySuffix)
        {
            // Members are tested in declaration order, so when both are null the exception names
            // "AtomElem".
            string p = null
                    ?? (atomElem == null ? "AtomElem" : null)
                    ?? (tPrimarySuffix == null ? "TPrimarySuffix" : null);
            if (p != null)
                throw new ArgumentNullException(p, "PyTPrimary must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only separates this overload from the validating one; the serializer
        /// relies on it to skip MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTPrimary(PyAtomElem atomElem, Sequence<PyTPrimarySuffix> tPrimarySuffix, int __filler)
        : base(0)
        {
            AtomElem = atomElem;
            TPrimarySuffix = tPrimarySuffix;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyTPrimary(PyAtomElem atomElem, Sequence<PyTPrimarySuffix> tPrimarySuffix, ref LocationInfo locationInfo)
            :
            this(ref locationInfo, MemberValidation(atomElem, tPrimarySuffix) ? atomElem : null, tPrimarySuffix)
        {
        }

        /// <summary>
        /// Validates first through the internal constructor that chains here, then stores both
        /// members with the error flag false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTPrimary(ref LocationInfo locationInfo, PyAtomElem atomElem, Sequence<PyTPrimarySuffix> tPrimarySuffix)
        : base(ref locationInfo, false)
        {
            AtomElem = atomElem;
            TPrimarySuffix = tPrimarySuffix;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTPrimary(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyTPrimary(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyTPrimary(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTPrimary(PlainAtom node)
        : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.TPrimary; } }

        /// <summary>
        /// Slot 0 is the head, and slot 1 is the whole suffix sequence, which fills the slot
        /// itself. SlotCount of 2 must match these indices.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(AtomElem);
            else if (index == 1) return TPrimarySuffix.Fill(ref slot);
            else throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyTPrimary, Builder>
        {
            protected override PyTPrimary CreateErrorNode(ref LocationInfo location)
            {
                return new PyTPrimary(ref location);
            }

            protected override PyTPrimary CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTPrimary(text);
            }

            public override Builder CreateBuilder(PyTPrimary node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on the first read of Factory without locking, so concurrent first reads may each
        /// create an instance.
        /// </summary>
        private static PyTPrimary.NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyTPrimary, PyTPrimary.Builder> Factory { get { return factory ?? (factory = new PyTPrimary.NodeFactory()); } }

        /// <summary>
        /// Each argument falls back to this node's value when null, so Copy() with no arguments
        /// rebuilds from the current members and a null argument can never clear one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyTPrimary Copy(PyAtomElem atomElem = null, Sequence<PyTPrimarySuffix> tPrimarySuffix = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyTPrimary result = PyEmit.Instance.CreateTPrimary(atomElem ?? AtomElem, tPrimarySuffix ?? TPrimarySuffix);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer to the head and to the suffix sequence, then emits a new node from
        /// the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateTPrimary(ctx.Apply<PyAtomElem>(AtomElem), ctx.Apply<PyTPrimarySuffix>(TPrimarySuffix));
        }

        /// <summary>
        /// Serializer.Key returns this constant, and the Export attribute lets MEF discover the
        /// serializer as an ISerializerDelegate.
        /// </summary>
        private const long uniqueKey = 637818994579711033L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyTPrimary>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(PyTPrimary node, SerializerContext ctx)
            {
                ctx.Write(node.AtomElem);
                // The sequence serializes itself after the head; CreateObject reads the head first
                // and then Sequence.Read, matching this order.
                node.TPrimarySuffix.Serialize(ctx);
            }

            protected override PyTPrimary CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a null from the stream is stored without
                // validation.
                PyTPrimary result = new PyTPrimary((PyAtomElem)ctx.Read(), Sequence<PyTPrimarySuffix>.Read(ctx), default(int));
                return result;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTPrimary>
        {
            private BaseBuilder.Member<PyAtomElem> atomElem;
            /// <summary>
            /// A plain field, unlike atomElem, so it has no child-builder or slot proxy;
            /// element-level edits go through TPrimarySuffixBuilder instead.
            /// </summary>
            private Sequence<PyTPrimarySuffix> tPrimarySuffix;
            public Builder(PyTPrimary origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    atomElem.Value = origin.AtomElem;
                    tPrimarySuffix = origin.TPrimarySuffix;
                }
            }

            public override int TypeId { get { return PyConstants.TPrimary; } }

            public PyAtomElem AtomElem
            {
                get
                {
                    return atomElem.Value;
                }
                set
                {
                    atomElem.SetValue(value ?? throw new ArgumentNullException(nameof(value), "AtomElem value can't be null."), this);
                }
            }

            public TBuilder GetAtomElemBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : PyAtomElem
            where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder<PyAtomElem, TNode, TBuilder>(factory, ref atomElem);

            public void SetAtomElemBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : PyAtomElem =>
                atomElem.SetBuilder(builder, this);

            public MemberProxy<PyAtomElem> GetAtomElemSlot() => CreateMemberProxy<PyTPrimary.Builder, PyAtomElem>(this, static builder => ref builder.atomElem);

            /// <summary>
            /// Non-null only after TPrimarySuffixBuilder has been read, and from then on BuildImpl
            /// prefers its output over tPrimarySuffix.
            /// </summary>
            private SequenceBuilder<PyTPrimarySuffix> tPrimarySuffixBuilder;

            /// <summary>
            /// Built on first access from whatever sequence is stored at that moment.
            /// </summary>
            public SequenceBuilder<PyTPrimarySuffix> TPrimarySuffixBuilder =>
                tPrimarySuffixBuilder
                    ?? (tPrimarySuffixBuilder = CreateSequenceBuilder(tPrimarySuffix));

            public Sequence<PyTPrimarySuffix> TPrimarySuffix
            {
                get { return tPrimarySuffix; }
                // Dropping the sequence builder matters. Without the reset, a SequenceBuilder
                // opened earlier would still be built by BuildImpl and its output would override
                // the newly assigned sequence.
                set
                {
                    tPrimarySuffix = value;
                    SetModified();
                    tPrimarySuffixBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the builder copies it, passing the current head and either the built
            /// or the stored sequence; Copy substitutes the origin's values for nulls. For example,
            /// if only AtomElem was changed, tPrimarySuffixBuilder stays null, so the copy keeps
            /// the origin's suffixes with the new head. Without an origin, the builder emits a new
            /// node and turns ArgumentNullException into the missing-member exception.
            /// </summary>
            protected override PyTPrimary BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(atomElem.GetValue(), tPrimarySuffixBuilder?.Build() ?? tPrimarySuffix, CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.TPrimary(atomElem.GetValue(), tPrimarySuffixBuilder?.Build() ?? tPrimarySuffix);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
