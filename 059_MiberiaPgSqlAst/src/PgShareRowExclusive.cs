/*
 * Represents the three-keyword lock option with the members Share, Row and Exclusive as an
 * immutable tree node. It implements IPgLockOptions, so it can sit in the OptsMode member of a
 * lock mode node. The internal constructors null-check every member before the assigning
 * constructor runs, and the serializer writes and reads the keywords in slot order 0, 1, 2. Its
 * Builder has no editable members: building either copies the origin node or asks PgEmit for a
 * fresh one, carrying only comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
    public class PgShareRowExclusive : PgCompound, IPgLockOptions, IPgCompound, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
    {
        public readonly PgKeyword Share;
        public readonly SqlKeyword Row;
        public readonly PgKeyword Exclusive;
        public const string NodeName = "ShareRowExclusive";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to identify this node's serializer.
        /// </summary>
        private const long uniqueKey = 639276723731874120L;
        /// <summary>
        /// The ternary first calls MemberValidation, which throws on a null member or returns true,
        /// so share reaches the assigning constructor unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgShareRowExclusive(PgKeyword share, SqlKeyword row, PgKeyword exclusive) : this(MemberValidation(share, row, exclusive) ? share : null, row, exclusive, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword share, SqlKeyword row, PgKeyword exclusive)
        {
            // The check order is Share, Row, Exclusive, and only the first null member is
            // reported; if row and exclusive are both null, "Row" is named.
            string text = ((share == null) ? "Share" : ((row == null) ? "Row" : ((exclusive == null) ? "Exclusive" : null)));
            if (text != null)
            {
                throw new System.ArgumentNullException(text, $"PgShareRowExclusive must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The filler int only separates this overload from the validating one; members are stored
        /// as given, including null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgShareRowExclusive(PgKeyword share, SqlKeyword row, PgKeyword exclusive, int __filler) : base(0)
        {
            Share = share;
            Row = row;
            Exclusive = exclusive;
        }
        /// <summary>
        /// Validates like the three-argument constructor, then stores the location with isError
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgShareRowExclusive(PgKeyword share, SqlKeyword row, PgKeyword exclusive, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(share, row, exclusive) ? share : null, row, exclusive)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PgShareRowExclusive(ref LocationInfo locationInfo, PgKeyword share, SqlKeyword row, PgKeyword exclusive) : base(ref locationInfo, isError: false)
        {
            Share = share;
            Row = row;
            Exclusive = exclusive;
        }
        /// <summary>
        /// Leaves all three keywords null, with the error flag supplied by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgShareRowExclusive(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node built from raw text by NodeFactory; the keyword members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgShareRowExclusive(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Error node built from a location by NodeFactory; isError is always true here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgShareRowExclusive(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PgShareRowExclusive(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.ShareRowExclusive;
        /// <summary>
        /// Index 0 is Share, 1 is Row and 2 is Exclusive; any index outside 0 to 2 throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => slot.Fill(Share), 
                1 => slot.Fill(Row), 
                2 => slot.Fill(Exclusive), 
                _ => throw new System.ArgumentException("Index out of bounds"), 
            };
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Created on first access and then reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgShareRowExclusive, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// All three keywords are reused as they are; only the tracking link to the new node comes
        /// from trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgShareRowExclusive Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgShareRowExclusive pgShareRowExclusive = PgEmit.Instance.CreateShareRowExclusive(Share, Row, Exclusive);
            base.TrackCopy(pgShareRowExclusive, trackerTokenSource);
            return pgShareRowExclusive;
        }
        /// <summary>
        /// Every keyword goes through ctx.Apply, so a replacement of any child yields a rebuilt
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateShareRowExclusive(ctx.Apply(Share), ctx.Apply(Row), ctx.Apply(Exclusive));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgShareRowExclusive, Builder>
        {
            protected override PgShareRowExclusive CreateErrorNode(ref LocationInfo location)
            {
                return new PgShareRowExclusive(ref location);
            }
            protected override PgShareRowExclusive CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgShareRowExclusive(text);
            }
            public override Builder CreateBuilder(PgShareRowExclusive node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgShareRowExclusive>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Share, Row, Exclusive: the same order CreateObject reads back. Swapping either side
            /// would cast the wrong value to PgKeyword or SqlKeyword.
            /// </summary>
            protected override void WriteChildren(PgShareRowExclusive node, SerializerContext ctx)
            {
                ctx.Write(node.Share);
                ctx.Write(node.Row);
                ctx.Write(node.Exclusive);
            }
            protected override PgShareRowExclusive CreateObject(SerializerContext ctx)
            {
                // Goes through the unchecked filler constructor, so null values read from the
                // stream are stored as they are.
                return new PgShareRowExclusive((PgKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (PgKeyword)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgShareRowExclusive>
        {
            public Builder(PgShareRowExclusive origin = null) : base(origin)
            {
            }
            public override int TypeId => PgConstants.ShareRowExclusive;

            /// <summary>
            /// An origin is copied as is, since the builder holds no members to change. Otherwise
            /// PgEmit builds the node with the builder's comments only.
            /// </summary>
            protected override PgShareRowExclusive BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(base.CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.ShareRowExclusive(base.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // Turns an ArgumentNullException raised during emission into the builder's
                    // missing-member exception.
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }
}
