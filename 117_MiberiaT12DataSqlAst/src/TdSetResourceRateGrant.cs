/*
 * Represents a grant clause of three keywords, Set, Resource and Rate, as an immutable syntax tree
 * node, along with the hooks the tree framework uses to walk, copy, rebuild and serialize it. The
 * validating constructors reject any null child before the storing constructors run. The error
 * constructors, taking a location or raw text, leave all three children null. Slot access,
 * serialization and construction all use the order Set, Resource, Rate. New nodes from Copy,
 * Replace and the Builder come from TdEmit.Instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdSetResourceRateGrant : TdCompound, ISqlGrant
    {
        /// <summary>
        /// The three readonly children fix the node's content at construction; error nodes leave
        /// all of them null.
        /// </summary>
        public readonly SqlKeyword Set;
        public readonly SqlKeyword Resource;
        public readonly TdKeyword Rate;

        public const string NodeName = @"SetResourceRateGrant";

        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        private const long uniqueKey = 639276723623708583L;

        [ExcludeFromCodeCoverage]
        internal TdSetResourceRateGrant(SqlKeyword @set, SqlKeyword resource, TdKeyword rate)
            : this(MemberValidation(@set, resource, rate) ? @set : null, resource, rate, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @set, SqlKeyword resource, TdKeyword rate)
        {
            // Only the first null in the order Set, Resource, Rate is reported: with set and
            // resource given but rate null, the exception names "Rate".
            string missing = @set == null ? "Set"
                : resource == null ? "Resource"
                : rate == null ? "Rate"
                : null;
            if (missing != null)
                throw new ArgumentNullException(missing, "TdSetResourceRateGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the children unchecked; the unused int parameter only separates this signature
        /// from the internal three-keyword constructor. Serializer.CreateObject relies on it, so
        /// deserialized children bypass the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSetResourceRateGrant(SqlKeyword @set, SqlKeyword resource, TdKeyword rate, int __filler) : base(0)
        {
            Set = @set;
            Resource = resource;
            Rate = rate;
        }

        /// <summary>
        /// Validates like the three-argument constructor, then hands the location by ref to the
        /// constructor below, which marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSetResourceRateGrant(SqlKeyword @set, SqlKeyword resource, TdKeyword rate, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@set, resource, rate) ? @set : null, resource, rate)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdSetResourceRateGrant(ref LocationInfo locationInfo, SqlKeyword @set, SqlKeyword resource, TdKeyword rate)
            : base(ref locationInfo, false)
        {
            Set = @set;
            Resource = resource;
            Rate = rate;
        }

        [ExcludeFromCodeCoverage]
        protected TdSetResourceRateGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdSetResourceRateGrant(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: isError is true and the three children remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdSetResourceRateGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdSetResourceRateGrant(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.SetResourceRateGrant;
            }
        }

        /// <summary>
        /// Indices 0, 1 and 2 map to Set, Resource and Rate, agreeing with SlotCount of 3; any
        /// other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Set);
                case 1:
                    return slot.Fill((Atom)Resource);
                case 2:
                    return slot.Fill((Atom)Rate);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdSetResourceRateGrant, Builder> Factory
        {
            get
            {
                // The factory is built on first use and then reused.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Emits a new node from the same child references, then TrackCopy records this node as its
        /// source through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSetResourceRateGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdSetResourceRateGrant copy = TdEmit.Instance.CreateSetResourceRateGrant(Set, Resource, Rate);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies ctx to each child in slot order and emits a new node from the results; this node
        /// is not modified.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateSetResourceRateGrant(
                ctx.Apply<SqlKeyword>(Set),
                ctx.Apply<SqlKeyword>(Resource),
                ctx.Apply<TdKeyword>(Rate));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdSetResourceRateGrant, Builder>
        {
            protected override TdSetResourceRateGrant CreateErrorNode(ref LocationInfo location)
            {
                return new TdSetResourceRateGrant(ref location);
            }

            protected override TdSetResourceRateGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdSetResourceRateGrant(text);
            }

            public override Builder CreateBuilder(TdSetResourceRateGrant node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdSetResourceRateGrant>
        {
            public Builder(TdSetResourceRateGrant origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.SetResourceRateGrant;
                }
            }

            /// <summary>
            /// With an origin node the builder returns a tracked copy. Without one, it emits from
            /// the builder's comments and converts an ArgumentNullException into the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override TdSetResourceRateGrant BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.SetResourceRateGrant(
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Discovered through its MEF export as an ISerializerDelegate; WriteChildren writes in
        /// slot order and CreateObject must read in that same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdSetResourceRateGrant>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdSetResourceRateGrant node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Set);
                ctx.Write<SqlKeyword>(node.Resource);
                ctx.Write<TdKeyword>(node.Rate);
            }

            protected override TdSetResourceRateGrant CreateObject(SerializerContext ctx)
            {
                // Reads are positional: the first value becomes Set, the second Resource and the
                // third Rate; the trailing 0 picks the unchecked constructor.
                return new TdSetResourceRateGrant(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (TdKeyword)ctx.Read(),
                    0);
            }
        }
    }
}
