/*
 * Models a three-part Snowflake schema option, a keyword, an assignment operator and a literal day
 * count, as an immutable syntax node whose members are fixed at construction. The internal
 * constructors check that no member is null before chaining to a protected constructor that stores
 * the fields. GetSlot, the nested Serializer and the Replace override all visit the three members
 * in the same order. Builder is the editing path: only Days can be changed, and BuildImpl either
 * copies an existing node or asks SfEmit for a fresh one. Error nodes come from NodeFactory
 * through the location or text constructors.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;


    public class SfDataRetentionTime : SqlCompound, ISqlCreateSchemaOption
    {
        /// <summary>
        /// The three members are always handled in this order: slot 0 keyword, slot 1 operator,
        /// slot 2 literal. GetSlot, WriteChildren and CreateObject rely on that same order.
        /// </summary>
        public readonly SfKeyword DataRetentionTimeInDays;
        public readonly SqlOperator Assign;
        public readonly SqlLiteral Days;
        public const string NodeName = "DataRetentionTime";
        /// <summary>
        /// Every constructor reads this field and discards the value. The read forces this type's
        /// static initializer to run, and that initializer reads SfLanguageServices.InitToken
        /// before any node exists.
        /// </summary>
        static readonly Nil InitToken = SfLanguageServices.InitToken;
        static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key. Each node type in this document uses its own constant here.
        /// </summary>
        const Int64 uniqueKey = 639276724022679881L;

        /// <summary>
        /// MemberValidation runs inside the chained call before any field is set. It either throws
        /// or returns true, so the ternary always passes the keyword through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDataRetentionTime(SfKeyword dataRetentionTimeInDays, SqlOperator assign, SqlLiteral days)
            : this(MemberValidation(dataRetentionTimeInDays, assign, days) ? dataRetentionTimeInDays : null, assign, days, 0)
        {
        }

        /// <summary>
        /// Names only the first null member, checked in field order. For example, if both assign
        /// and days are null, the exception names Assign.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SfKeyword dataRetentionTimeInDays, SqlOperator assign, SqlLiteral days)
        {
            string paramName =
                        dataRetentionTimeInDays == null ? nameof(DataRetentionTimeInDays) :
                        assign == null ? nameof(Assign) :
                        days == null ? nameof(Days) : null;

            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "SfDataRetentionTime must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the members without validating them; the deserializer calls this overload. The
        /// unused int parameter only sets this signature apart from the validating internal
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDataRetentionTime(SfKeyword dataRetentionTimeInDays, SqlOperator assign, SqlLiteral days, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.DataRetentionTimeInDays = dataRetentionTimeInDays;
            this.Assign = assign;
            this.Days = days;
        }

        /// <summary>
        /// Same check as the other internal constructor, but the node keeps its source location and
        /// is marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDataRetentionTime(SfKeyword dataRetentionTimeInDays, SqlOperator assign, SqlLiteral days, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dataRetentionTimeInDays, assign, days) ? dataRetentionTimeInDays : null, assign, days)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfDataRetentionTime(ref LocationInfo locationInfo, SfKeyword dataRetentionTimeInDays, SqlOperator assign, SqlLiteral days)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.DataRetentionTimeInDays = dataRetentionTimeInDays;
            this.Assign = assign;
            this.Days = days;
        }

        /// <summary>
        /// Builds a node with no members; isError decides whether it counts as an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDataRetentionTime(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from raw text; no members are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDataRetentionTime(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always an error node (isError true); NodeFactory uses it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDataRetentionTime(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfDataRetentionTime(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.DataRetentionTime; } }

        /// <summary>
        /// Maps a child index to a member. Valid indexes are 0 through SlotCount - 1 = 2, and any
        /// other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(DataRetentionTimeInDays);
                case 1: return slot.Fill(Assign);
                case 2: return slot.Fill(Days);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Created on first access and cached in the static field; later calls return the same
        /// instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfDataRetentionTime, Builder> Factory { get { return (factory ?? (factory = new NodeFactory())); } }

        /// <summary>
        /// Returns the copy of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDataRetentionTime Copy(SqlLiteral days = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only Days can be swapped. A null days keeps this node's literal, so Copy() with no
            // arguments produces a node with the same three members.
            var r = SfEmit.Instance.CreateDataRetentionTime(DataRetentionTimeInDays, Assign, days ?? this.Days);
            TrackCopy(r, trackerTokenSource);
            return r;
        }

        /// <summary>
        /// INTERNAL USE ONLY.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member is passed through the context first, so the result can replace any of
            // the three children.
            return SfEmit.Instance.CreateDataRetentionTime(ctx.Apply(DataRetentionTimeInDays), ctx.Apply(Assign), ctx.Apply(Days));
        }

        /// <summary>
        /// Language services instance for this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SfLanguageServices.Instance; } }

        /// <summary>
        /// Connects the generic factory to this type's error constructors and to Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SfDataRetentionTime, Builder>
        {
            protected override SfDataRetentionTime CreateErrorNode(ref LocationInfo location)
            {
                return new SfDataRetentionTime(ref location);
            }

            protected override SfDataRetentionTime CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDataRetentionTime(text);
            }

            public override Builder CreateBuilder(SfDataRetentionTime node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfDataRetentionTime>
        {
            public override Int64 Key { get { return uniqueKey; } }

            protected override void WriteChildren(SfDataRetentionTime node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject.
                ctx.Write<SfKeyword>(node.DataRetentionTimeInDays);
                ctx.Write<SqlOperator>(node.Assign);
                ctx.Write<SqlLiteral>(node.Days);
            }

            protected override SfDataRetentionTime CreateObject(SerializerContext ctx)
            {
                // The arguments read in the same order WriteChildren wrote them. The filler
                // overload skips the null check.
                return new SfDataRetentionTime((SfKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlLiteral)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// API for creating a SfDataRetentionTime.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDataRetentionTime>
        {
            /// <summary>
            /// The only editable member. The keyword and operator are not exposed by the builder.
            /// </summary>
            private SqlLiteral days;

            [ExcludeFromCodeCoverage]
            public Builder(SfDataRetentionTime origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeded from the origin, so a builder that is never edited rebuilds an equal
                    // literal.
                    this.days = origin.Days;
                }
            }

            public override Int32 TypeId { [ExcludeFromCodeCoverage]get { return SfConstants.DataRetentionTime; } }

            /// <summary>
            /// Use for modifying the Days member.
            /// </summary>
            public SqlLiteral Days
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return this.days;
                }
                [ExcludeFromCodeCoverage]
                set
                {
                    // Null is rejected only when there is no origin. With an origin, null is
                    // accepted, and Copy then keeps the origin's Days.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "Days value can't be null.");
                    }
                    this.days = value;
                    SetModified();
                }
            }

            [ExcludeFromCodeCoverage]
            protected override SfDataRetentionTime BuildImpl()
            {
                if (Origin != null)
                {
                    // Editing path: reuses the origin's keyword and operator and applies the
                    // builder's Days.
                    return Origin.Copy(days, CopyTrackerToken);
                }
                try
                {
                    // Fresh path: the literal and collected comments go to SfEmit, which supplies
                    // the rest.
                    return SfEmit.Instance.DataRetentionTime(this.days, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException, for example from a Days value that was never set,
                    // is turned into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
