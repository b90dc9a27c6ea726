/*
 * Represents an index attribute node whose only child is the Reverse keyword, and supplies its
 * construction, slot access, copying, replacement, serialization and builder support. Internal
 * constructors check that the keyword is non-null before they chain to protected constructors that
 * store it. The constructors used by the error-node factory leave the keyword unset. Copy and
 * Replace both produce new nodes through the emitter singleton rather than calling constructors
 * directly. The nested serializer writes and reads the single child in the same order, and the
 * builder either copies an origin node or asks the emitter for a fresh one.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Derived class: OraIndexAttributeReverse
    /// </summary>
    #nullable disable
    public class OraIndexAttributeReverse : OraIndexAttribute
    { // Node
        /// <summary>
        /// The single child: slot 0 in GetSlot and the only value the serializer writes. It is null
        /// on error nodes, and the serializer path does not check it.
        /// </summary>
        public readonly SqlKeyword Reverse;

        public const string NodeName = "IndexAttributeReverse";

        private static NodeFactory? factory;

        /// <summary>
        /// Returned as the serializer's Key, which ties this serializer to the node type.
        /// </summary>
        private const long uniqueKey = 639276723778351585L;

        /// <summary>
        /// Validating entry point. The conditional runs MemberValidation inside the constructor
        /// initializer, so a null keyword throws before any base constructor runs. When validation
        /// returns, reverse is always passed through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraIndexAttributeReverse(
            SqlKeyword reverse) : this(MemberValidation(reverse) ? reverse : default!, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword reverse)
        {
            string? empty
                = reverse == null ? "Reverse"
                : null;

            if (empty != null)
            {
                throw new ArgumentNullException(empty, $"{nameof(OraIndexAttributeReverse)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the keyword without validation. The unused int only gives this constructor a
        /// signature distinct from the internal one-argument constructor. The serializer uses it,
        /// so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraIndexAttributeReverse(
            SqlKeyword reverse,
            int __filler) : base(0)
        {
            Reverse = reverse;
        }

        /// <summary>
        /// Applies the same validation as the one-argument constructor, but also keeps the source
        /// location and passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraIndexAttributeReverse(
            SqlKeyword reverse,
            ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(reverse) ? reverse : default!)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraIndexAttributeReverse(
            ref LocationInfo locationInfo,
            SqlKeyword reverse) : base(ref locationInfo, false)
        {
            Reverse = reverse;
        }

        [ExcludeFromCodeCoverage]
        protected OraIndexAttributeReverse(
            ref LocationInfo locationInfo,
            bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraIndexAttributeReverse(
            Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor reached through NodeFactory: it passes isError true and leaves
        /// Reverse null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraIndexAttributeReverse(
            ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraIndexAttributeReverse(
            PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.IndexAttributeReverse;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
                int index,
                ref Slot slot)
        {
            // Only index 0 exists, matching SlotCount of 1; any other index, including a negative
            // one, throws.
            if (index == 0) return slot.Fill(Reverse);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

// factory method regarding this node
        [ExcludeFromCodeCoverage]
        public static Factory<OraIndexAttributeReverse, Builder> Factory
        {
            // Created lazily on first access and cached in the static field.
            get { return factory ??= new NodeFactory(); }
        }

        [ExcludeFromCodeCoverage]
        public OraIndexAttributeReverse Copy(
            ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // Builds the copy through the emitter with the same keyword instance, then records it
            // with the optional tracker token source.
            var result = OraEmit.Instance
                .CreateIndexAttributeReverse(
                    Reverse);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(
            ReplacerContext ctx)
        {
            // Applies the replacer to the child and builds a new node from the result; this node
            // itself is not modified.
            return OraEmit.Instance
                .CreateIndexAttributeReverse(
                    ctx.Apply(Reverse));
        }

// factory class
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraIndexAttributeReverse, Builder>
        {// create for NodeFactory
            protected override OraIndexAttributeReverse CreateErrorNode(ref LocationInfo location)
            {
                return new OraIndexAttributeReverse(ref location);
            }

            protected override OraIndexAttributeReverse CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraIndexAttributeReverse(text);
            }

            public override Builder CreateBuilder(OraIndexAttributeReverse node)
            {
                return new Builder(node);
            }
        }

// serializer for node
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraIndexAttributeReverse>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(
                    OraIndexAttributeReverse node,
                    SerializerContext ctx)
            {
                // Writes the one child; CreateObject must read it back in the same order.
                ctx.Write(node.Reverse);
            }

            protected override OraIndexAttributeReverse CreateObject(
                    SerializerContext ctx)
            {
                // Reads the keyword back and uses the filler constructor, so no null check is made
                // on this path.
                return new OraIndexAttributeReverse((SqlKeyword)ctx.Read(), 0);
            }
        }

// builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraIndexAttributeReverse>
        {
            public Builder(OraIndexAttributeReverse? origin = null) : base(origin)
            {
            }

            public override int TypeId => OraConstants.IndexAttributeReverse;

            protected override OraIndexAttributeReverse BuildImpl()
            {
                // With an origin the build is a plain copy, because this builder exposes no member
                // that could change.
                if (Origin != null) {
                return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // Without an origin only the builder's comments are passed. An
                    // ArgumentNullException from the emitter is rethrown as the builder's
                    // missing-member exception.
                    return OraEmit.Instance
                        .IndexAttributeReverse(
                            Comments);
                } catch (ArgumentNullException ane) {
                    throw GetMissingMemberException(ane);
                }
            }
        }

    }
}
