/*
 * Models the three-keyword lock option with the members Share, Update and Exclusive as an
 * immutable tree node usable wherever IPgLockOptions is expected. Nodes come from the validating
 * internal constructors, from error constructors that leave the members null, or from the
 * serializer through the unchecked filler-int constructor. GetSlot, WriteChildren and CreateObject
 * all follow the same member order. The Builder tracks no members of its own, so its result is
 * either a copy of the origin or a new node from PgEmit with attached comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
    public class PgShareUpdateExclusive : PgCompound, IPgLockOptions, IPgCompound, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
    {
        public readonly PgKeyword Share;
        public readonly SqlKeyword Update;
        public readonly PgKeyword Exclusive;
        public const string NodeName = "ShareUpdateExclusive";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to identify this node's serializer.
        /// </summary>
        private const long uniqueKey = 639276723731876354L;
        /// <summary>
        /// MemberValidation throws for the first null argument; otherwise it returns true, so the
        /// ternary passes share unchanged to the filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgShareUpdateExclusive(PgKeyword share, SqlKeyword update, PgKeyword exclusive) : this(MemberValidation(share, update, exclusive) ? share : null, update, exclusive, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword share, SqlKeyword update, PgKeyword exclusive)
        {
            // Members are checked in the order Share, Update, Exclusive, and only the first null
            // is named: share present with update and exclusive null gives "Update".
            string text = ((share == null) ? "Share" : ((update == null) ? "Update" : ((exclusive == null) ? "Exclusive" : null)));
            if (text != null)
            {
                throw new System.ArgumentNullException(text, $"PgShareUpdateExclusive must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The filler int exists only to pick this overload; it stores the members without any null
        /// check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgShareUpdateExclusive(PgKeyword share, SqlKeyword update, PgKeyword exclusive, int __filler) : base(0)
        {
            Share = share;
            Update = update;
            Exclusive = exclusive;
        }
        /// <summary>
        /// Validating constructor that also keeps the source location, with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgShareUpdateExclusive(PgKeyword share, SqlKeyword update, PgKeyword exclusive, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(share, update, exclusive) ? share : null, update, exclusive)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PgShareUpdateExclusive(ref LocationInfo locationInfo, PgKeyword share, SqlKeyword update, PgKeyword exclusive) : base(ref locationInfo, isError: false)
        {
            Share = share;
            Update = update;
            Exclusive = exclusive;
        }
        /// <summary>
        /// Members remain null; whether this is an error node depends on the caller's flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgShareUpdateExclusive(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Used by NodeFactory for error nodes created from raw text; all keyword members stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgShareUpdateExclusive(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Used by NodeFactory for error nodes created from a location; it always passes isError
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgShareUpdateExclusive(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PgShareUpdateExclusive(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.ShareUpdateExclusive;
        /// <summary>
        /// Slots map 0 to Share, 1 to Update and 2 to Exclusive, in line with SlotCount 3; other
        /// indices throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => slot.Fill(Share), 
                1 => slot.Fill(Update), 
                2 => slot.Fill(Exclusive), 
                _ => throw new System.ArgumentException("Index out of bounds"), 
            };
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// The NodeFactory instance is created on the first access and then shared.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgShareUpdateExclusive, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Rebuilds from the same three keywords and registers the new node with the optional copy
        /// tracker.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgShareUpdateExclusive Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgShareUpdateExclusive pgShareUpdateExclusive = PgEmit.Instance.CreateShareUpdateExclusive(Share, Update, Exclusive);
            base.TrackCopy(pgShareUpdateExclusive, trackerTokenSource);
            return pgShareUpdateExclusive;
        }
        /// <summary>
        /// Each child is passed through ctx.Apply before the new node is created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateShareUpdateExclusive(ctx.Apply(Share), ctx.Apply(Update), ctx.Apply(Exclusive));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgShareUpdateExclusive, Builder>
        {
            protected override PgShareUpdateExclusive CreateErrorNode(ref LocationInfo location)
            {
                return new PgShareUpdateExclusive(ref location);
            }
            protected override PgShareUpdateExclusive CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgShareUpdateExclusive(text);
            }
            public override Builder CreateBuilder(PgShareUpdateExclusive node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgShareUpdateExclusive>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The written order Share, Update, Exclusive is what CreateObject expects when it
            /// casts the values it reads.
            /// </summary>
            protected override void WriteChildren(PgShareUpdateExclusive node, SerializerContext ctx)
            {
                ctx.Write(node.Share);
                ctx.Write(node.Update);
                ctx.Write(node.Exclusive);
            }
            protected override PgShareUpdateExclusive CreateObject(SerializerContext ctx)
            {
                // Deserialization skips MemberValidation by using the filler constructor.
                return new PgShareUpdateExclusive((PgKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (PgKeyword)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgShareUpdateExclusive>
        {
            public Builder(PgShareUpdateExclusive origin = null) : base(origin)
            {
            }
            public override int TypeId => PgConstants.ShareUpdateExclusive;

            /// <summary>
            /// There are no members to apply, so an origin is simply copied with the tracker token.
            /// A new build relies on PgEmit and the builder's comments.
            /// </summary>
            protected override PgShareUpdateExclusive BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(base.CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.ShareUpdateExclusive(base.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // An ArgumentNullException from emission is reported as the builder's
                    // missing-member exception.
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }
}
