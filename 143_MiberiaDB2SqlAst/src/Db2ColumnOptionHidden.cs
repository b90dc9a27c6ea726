/*
 * Models a DB2 column option of two tokens, a Db2ImplicitlyNotKeyword held in Keyword followed by
 * the HIDDEN keyword, as an immutable syntax-tree node. Construction, slots, copying, replacement
 * and serialization all follow the order Keyword then HIDDEN. Keyword is the only replaceable
 * child: Copy accepts a substitute for it, and the nested Builder exposes it as a property. The
 * builder then either copies its origin with that keyword or creates a new node through Db2Emit.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2ColumnOptionHidden : Db2Compound, ISqlColumnDefinitionOption
    {
        [ExcludeFromCodeCoverage]
        internal Db2ColumnOptionHidden(Db2ImplicitlyNotKeyword keyword, Db2Keyword hIDDEN)
        : this(MemberValidation(keyword, hIDDEN) ? keyword : null, hIDDEN, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2ImplicitlyNotKeyword keyword, Db2Keyword hIDDEN)
        {
            string nullArg = keyword == null ? "Keyword" :
                               hIDDEN == null ? "HIDDEN" :
                               null;
            if (nullArg != null)
            {
                throw new ArgumentNullException(nullArg, $"{nameof(Db2ColumnOptionHidden)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Non-validating overload that the serializer uses. The int parameter is never read and
        /// only distinguishes the signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ColumnOptionHidden(Db2ImplicitlyNotKeyword Keyword, Db2Keyword HIDDEN, int __filler)
            : base(0)
        {
            this.Keyword = Keyword;
            this.HIDDEN = HIDDEN;
        }

        public readonly Db2ImplicitlyNotKeyword Keyword;
        [ExcludeFromCodeCoverage]
        internal Db2ColumnOptionHidden(Db2ImplicitlyNotKeyword keyword, Db2Keyword hIDDEN, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword, hIDDEN) ? keyword : null, hIDDEN) { }
        /// <summary>
        /// Location-carrying constructor used after validation; the base call passes false, so the
        /// node is not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ColumnOptionHidden(
          ref LocationInfo locationInfo, Db2ImplicitlyNotKeyword keyword, Db2Keyword hIDDEN) : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            this.HIDDEN = hIDDEN;
        }

        [ExcludeFromCodeCoverage]
        protected Db2ColumnOptionHidden(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error nodes from raw text or from a location flagged as an error leave Keyword and
        /// HIDDEN null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2ColumnOptionHidden(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal Db2ColumnOptionHidden(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected Db2ColumnOptionHidden(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.ColumnOptionHidden;
        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount => 2;
        /// <summary>
        /// Index 0 maps to Keyword and 1 to HIDDEN, matching the serializer's order. Every other
        /// index, including negative ones, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.Keyword);
            if (index == 1) return slot.Fill(this.HIDDEN);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        public static Factory<Db2ColumnOptionHidden, Builder> Factory => factory ?? (factory = new NodeFactory());

        public const string NodeName = "ColumnOptionHidden";

        // Memebers
        public readonly Db2Keyword HIDDEN;
        /// <summary>
        /// A null keyword argument keeps the current Keyword through the ?? fallback, so Copy()
        /// with no arguments duplicates the children. The result is registered with TrackCopy
        /// before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2ColumnOptionHidden Copy(Db2ImplicitlyNotKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateColumnOptionHidden(keyword ?? Keyword, HIDDEN);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through the replacer context, and the node is rebuilt from whatever
            // it returns.
            return Db2Emit.Instance.CreateColumnOptionHidden(ctx.Apply(Keyword), ctx.Apply(HIDDEN));
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2ColumnOptionHidden, Builder>
        {
            protected override Db2ColumnOptionHidden CreateErrorNode(ref LocationInfo location)
            {
                return new Db2ColumnOptionHidden(ref location);
            }

            protected override Db2ColumnOptionHidden CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2ColumnOptionHidden(text);
            }

            public override Builder CreateBuilder(Db2ColumnOptionHidden node)
            {
                return new Builder(node);
            }
        }
        private const Int64 uniqueKey = 639276723740087117L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2ColumnOptionHidden>
        {
            public override Int64 Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(Db2ColumnOptionHidden node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.HIDDEN);
            }

            protected override Db2ColumnOptionHidden CreateObject(SerializerContext ctx)
            {
                // The first Read is cast to the keyword type and the second to Db2Keyword, so the
                // stream must hold them in the order WriteChildren wrote them.
                return new Db2ColumnOptionHidden((Db2ImplicitlyNotKeyword)ctx.Read(), (Db2Keyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2ColumnOptionHidden>
        {
            [ExcludeFromCodeCoverage]
            public Builder(Db2ColumnOptionHidden origin = null)
                : base(origin)
            {
                // Seeds the editable keyword from the origin, so building without changes
                // reproduces the origin's Keyword.
                if (origin != null)
                {
                    keyword = origin.Keyword;
                }
            }

            public override int TypeId
            {
                [ExcludeFromCodeCoverage]
                get { return Db2Constants.ColumnOptionHidden; }
            }

            private Db2ImplicitlyNotKeyword keyword;
            public Db2ImplicitlyNotKeyword Keyword
            {
                [ExcludeFromCodeCoverage]
                get { return keyword; }
                set
                {
                    // Null is refused only when there is no origin. With an origin, a null keyword
                    // reaches Copy, whose ?? falls back to the origin's Keyword. For example,
                    // setting Keyword to null on a builder made from an existing node yields a
                    // copy that keeps the original keyword.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
                    keyword = value;
                    SetModified();
                }
            }

            [ExcludeFromCodeCoverage]
            protected override Db2ColumnOptionHidden BuildImpl()
            {
                // With an origin, the current keyword is passed into Copy so that a changed
                // keyword ends up in the new node. Without one, Db2Emit builds the node from the
                // keyword and the comments. An ArgumentNullException from that call, such as for a
                // keyword never set, becomes the builder's missing-member exception.
                if (Origin != null)
                    return Origin.Copy(keyword, CopyTrackerToken);
                try
                {
                    return Db2Emit.Instance.ColumnOptionHidden(keyword, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
