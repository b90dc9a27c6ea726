/*
 * Immutable syntax-tree node implementing IOraTimingPointOption, holding two SqlKeyword children,
 * Each and Row, in slots 0 and 1. The internal constructors check both keywords for null before
 * base construction. The serializer and the error-node factory use constructors that skip those
 * checks. Copy and Replace return new nodes through OraEmit.Instance, and the Builder keeps no
 * child state: it copies its origin when it has one and otherwise asks OraEmit for a node from its
 * Comments. The Serializer writes Each and then Row, and reads them back in that order.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{

    [ExcludeFromCodeCoverage]
    public class OraEachRowTimingOption
        : OraCompound, IOraTimingPointOption, ISqlCompound
    {
        public readonly SqlKeyword Each;

        public readonly SqlKeyword Row;

        public const string NodeName = "EachRowTimingOption";

        /// <summary>
        /// Both keywords are validated inside the initializer, so a null throws before the base
        /// constructor runs. The trailing default picks the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraEachRowTimingOption(
            SqlKeyword each,
            SqlKeyword row)
            : this(MemberValidation(each, row) ? each : default, row, default)
        {
        }

        /// <summary>
        /// Each is checked before Row, so when both are null the exception names "Each". Returning
        /// true lets the check sit in a conditional expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword each,
            SqlKeyword row)
        {
            string name =
                each is null ? "Each" :
                row is null ? "Row" : null;
            if (name != null)
                throw new System.ArgumentNullException(
                    name,
                    "OraEachRowTimingOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this unchecked overload. The Serializer uses it to
        /// rebuild nodes with base(0) and no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraEachRowTimingOption(
            SqlKeyword each,
            SqlKeyword row, int __filler)
            : base(0)
        {
            Each = each;
            Row = row;
        }

        /// <summary>
        /// Validated constructor that keeps a source location and passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraEachRowTimingOption(
            SqlKeyword each,
            SqlKeyword row,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(each, row) ? each : default(SqlKeyword), row)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraEachRowTimingOption(
            ref LocationInfo locationInfo,
            SqlKeyword each,
            SqlKeyword row)
            : base(ref locationInfo, false)
        {
            Each = each;
            Row = row;
        }

        [ExcludeFromCodeCoverage]
        protected OraEachRowTimingOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraEachRowTimingOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory: the error flag is true and both keywords
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraEachRowTimingOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraEachRowTimingOption(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.EachRowTimingOption;
            }
        }

        /// <summary>
        /// Index 0 returns Each and index 1 returns Row. Any index outside 0 to 1 throws, matching
        /// SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Each);
                case 1: return slot.Fill(Row);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        private static NodeFactory factory;
        /// <summary>
        /// Created on the first read and then cached in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraEachRowTimingOption, OraEachRowTimingOption.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Takes no child overrides, so the copy always reuses Each and Row. TrackCopy records the
        /// copy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraEachRowTimingOption Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = OraEmit.Instance.CreateEachRowTimingOption(Each, Row);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Applies the replacer to Each and then Row, since arguments evaluate left to right, and
        /// builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateEachRowTimingOption(
                ctx.Apply(Each),
                ctx.Apply(Row));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<OraEachRowTimingOption, Builder>
        {
            protected override OraEachRowTimingOption CreateErrorNode(ref LocationInfo location)
            {
                return new OraEachRowTimingOption(ref location);
            }

            protected override OraEachRowTimingOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraEachRowTimingOption(text);
            }

            public override Builder CreateBuilder(OraEachRowTimingOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through System.ComponentModel.Composition as an ISerializerDelegate so a
        /// composition container can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<OraEachRowTimingOption>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Each is written before Row, and CreateObject depends on that order.
            /// </summary>
            protected override void WriteChildren(
                OraEachRowTimingOption node,
                SerializerContext ctx)
            {
                ctx.Write(node.Each);
                ctx.Write(node.Row);
            }

            /// <summary>
            /// The two Read calls run left to right, so the first value read becomes Each and the
            /// second becomes Row. The filler constructor applies no null checks.
            /// </summary>
            protected override OraEachRowTimingOption CreateObject(
                SerializerContext ctx)
            {
                return new OraEachRowTimingOption(
                    (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), default);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<OraEachRowTimingOption>
        {
            /// <summary>
            /// Stores nothing beyond the origin; at build time the origin, if any, supplies both
            /// keywords.
            /// </summary>
            public Builder(OraEachRowTimingOption origin = null)
                : base(origin)
            {
            }

            public override int TypeId { get { return OraConstants.EachRowTimingOption; } }

            /// <summary>
            /// With an origin, the build returns a copy of it. Otherwise OraEmit.Instance is called
            /// with the builder's Comments, and an ArgumentNullException from that call is rethrown
            /// through GetMissingMemberException.
            /// </summary>
            protected override OraEachRowTimingOption BuildImpl()
            {
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.EachRowTimingOption(Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

        }

        /// <summary>
        /// The value reported by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723778959186L;
    }
}
