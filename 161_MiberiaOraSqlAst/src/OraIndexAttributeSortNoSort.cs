/*
 * Represents an index attribute node that holds one sort-or-nosort keyword, with constructors,
 * slot access, copy and replace, a serializer and a builder. Internal constructors run
 * MemberValidation inside their initializers, so a null keyword throws before construction
 * continues. The storing, serializer and error-node constructors skip that check. Copy and Replace
 * both go through the emitter singleton, and Copy lets a caller substitute the keyword. The
 * builder holds a working copy of the keyword, seeded from an origin node when there is one.
 * BuildImpl either copies that origin with the working value or creates a new node through the
 * emitter.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Derived class: OraIndexAttributeSortNoSort
    /// </summary>
    #nullable disable
    public class OraIndexAttributeSortNoSort : OraIndexAttribute
    { // Node
        /// <summary>
        /// Slot 0 and the only serialized child. It is null on error nodes, and nodes read by the
        /// serializer are not validated.
        /// </summary>
        public readonly OraSortOrNoSortKeyword SortNoSort;

        public const string NodeName = "IndexAttributeSortNoSort";

        private static NodeFactory? factory;

        /// <summary>
        /// Returned as the serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723778352654L;

        /// <summary>
        /// The conditional in the initializer forces validation first; when validation returns, it
        /// always yields sortNoSort.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraIndexAttributeSortNoSort(
            OraSortOrNoSortKeyword sortNoSort) : this(MemberValidation(sortNoSort) ? sortNoSort : default!, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            OraSortOrNoSortKeyword sortNoSort)
        {
            string? empty
                = sortNoSort == null ? "SortNoSort"
                : null;

            if (empty != null)
            {
                throw new ArgumentNullException(empty, $"{nameof(OraIndexAttributeSortNoSort)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the keyword without checking it. The unused int only separates this signature
        /// from the internal one-argument constructor, and the serializer relies on this
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraIndexAttributeSortNoSort(
            OraSortOrNoSortKeyword sortNoSort,
            int __filler) : base(0)
        {
            SortNoSort = sortNoSort;
        }

        /// <summary>
        /// Validating variant that also keeps the source location and passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraIndexAttributeSortNoSort(
            OraSortOrNoSortKeyword sortNoSort,
            ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(sortNoSort) ? sortNoSort : default!)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraIndexAttributeSortNoSort(
            ref LocationInfo locationInfo,
            OraSortOrNoSortKeyword sortNoSort) : base(ref locationInfo, false)
        {
            SortNoSort = sortNoSort;
        }

        [ExcludeFromCodeCoverage]
        protected OraIndexAttributeSortNoSort(
            ref LocationInfo locationInfo,
            bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraIndexAttributeSortNoSort(
            Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor reached through NodeFactory: isError is true and SortNoSort stays
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraIndexAttributeSortNoSort(
            ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraIndexAttributeSortNoSort(
            PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.IndexAttributeSortNoSort;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
                int index,
                ref Slot slot)
        {
            // Index 0 is the only slot, as SlotCount states; any other index throws
            // ArgumentException.
            if (index == 0) return slot.Fill(SortNoSort);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

// factory method regarding this node
        [ExcludeFromCodeCoverage]
        public static Factory<OraIndexAttributeSortNoSort, Builder> Factory
        {
            // Created lazily on first access and cached in the static field.
            get { return factory ??= new NodeFactory(); }
        }

        [ExcludeFromCodeCoverage]
        public OraIndexAttributeSortNoSort Copy(
            OraSortOrNoSortKeyword? sortNoSort = null,
            ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // A null argument keeps this node's keyword, so Copy() with no arguments duplicates
            // the node, while Copy(k) with a non-null k yields a node holding k. The result is
            // then registered with the tracker token source.
            var result = OraEmit.Instance
                .CreateIndexAttributeSortNoSort(
                    sortNoSort == null ? this.SortNoSort : sortNoSort);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(
            ReplacerContext ctx)
        {
            // Runs the replacer over the keyword and emits a new node; the current node is left as
            // it is.
            return OraEmit.Instance
                .CreateIndexAttributeSortNoSort(
                    ctx.Apply(SortNoSort));
        }

// factory class
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraIndexAttributeSortNoSort, Builder>
        {// create for NodeFactory
            protected override OraIndexAttributeSortNoSort CreateErrorNode(ref LocationInfo location)
            {
                return new OraIndexAttributeSortNoSort(ref location);
            }

            protected override OraIndexAttributeSortNoSort CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraIndexAttributeSortNoSort(text);
            }

            public override Builder CreateBuilder(OraIndexAttributeSortNoSort node)
            {
                return new Builder(node);
            }
        }

// serializer for node
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraIndexAttributeSortNoSort>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(
                    OraIndexAttributeSortNoSort node,
                    SerializerContext ctx)
            {
                // Writes the single child; CreateObject reads exactly one value back.
                ctx.Write(node.SortNoSort);
            }

            protected override OraIndexAttributeSortNoSort CreateObject(
                    SerializerContext ctx)
            {
                // Casts the read value and uses the filler constructor, so a null read here is not
                // rejected.
                return new OraIndexAttributeSortNoSort((OraSortOrNoSortKeyword)ctx.Read(), 0);
            }
        }

// builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraIndexAttributeSortNoSort>
        {
            /// <summary>
            /// Working value: it starts null for a new builder and holds the origin's keyword when
            /// an existing node is being edited.
            /// </summary>
            private OraSortOrNoSortKeyword sortNoSort;

            public Builder(OraIndexAttributeSortNoSort? origin = null) : base(origin)
            {
                if (origin != null) {
                    sortNoSort = origin.SortNoSort;
                }
            }

            public override int TypeId => OraConstants.IndexAttributeSortNoSort;

            public OraSortOrNoSortKeyword SortNoSort
            {
                get { return sortNoSort; }
                set {
                    // Null is rejected only when there is no origin. With an origin, null is
                    // accepted, and Copy then falls back to the origin's keyword.
                    if (Origin == null && value == null) {
                        throw new ArgumentNullException(nameof(value), "SortNoSort value can't be null.");
                    }

                    sortNoSort = value;
                    // Called after every successful assignment, including when the same value is
                    // assigned again.
                    SetModified();
                }
            }

            protected override OraIndexAttributeSortNoSort BuildImpl()
            {
                if (Origin != null) {
                // Passes the working value to Copy; if that value is null, the origin's keyword is
                // kept.
                return Origin.Copy(sortNoSort, CopyTrackerToken);
                }

                try
                {
                    // For a new node the working value goes straight to the emitter. An
                    // ArgumentNullException raised there is rethrown as the builder's
                    // missing-member exception.
                    return OraEmit.Instance
                        .IndexAttributeSortNoSort(
                            sortNoSort);
                } catch (ArgumentNullException ane) {
                    throw GetMissingMemberException(ane);
                }
            }
        }

    }
}
