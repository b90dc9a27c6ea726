/*
 * Models a PostgreSQL aggregate signature whose argument types are split by ORDER BY, as an
 * immutable syntax-tree node with four children: ArgType, the ORDER and BY keywords, and
 * OrderByArgType. Nodes come from validating constructors, from the serializer's unvalidated
 * constructor, or from Copy, Replace and the nested Builder. The child order 0 to 3 is shared by
 * GetSlot, SlotCount, WriteChildren and CreateObject, so changing it in one place means changing
 * it in all four. The Builder edits only the two sequences, so the keywords cannot be changed
 * through it.
 */
namespace Miberia.Pg.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;


    /// <summary>
    /// Represents the 'PgAggregateSignatureOrderBy' production.
    /// </summary>
    /// <remarks>
    /// Grammar info at (243,7): <code>
    /// pgAggregateSignature = pgAggregateSignatureNormalOrVariadic 
    /// | ordered:(argType=pgAggregateSignatureArg ((('ORDER') then:(('BY') @node={ argType= }) | ','
    /// ) node={ orderByArgType= } (node={ orderByArgType= } | ','))+
    /// => PgAggregateSignatureOrderBy</code>
    /// </remarks>
    public class PgAggregateSignatureOrderBy : PgAggregateSignature
    {
        /// <summary>
        /// Argument types written before ORDER BY, held as a sequence of declarations separated by
        /// SqlComma tokens; the validating constructors never let it be null.
        /// </summary>
        public readonly Sequence<SqlParameterDeclarationValue, SqlComma> ArgType;

        public readonly SqlKeyword Order;

        public readonly SqlKeyword By;

        /// <summary>
        /// Argument types written after ORDER BY, in the same comma-separated sequence form as
        /// ArgType.
        /// </summary>
        public readonly Sequence<SqlParameterDeclarationValue, SqlComma> OrderByArgType;

        public const string NodeName = "AggregateSignatureOrderBy";

        /// <summary>
        /// Created on the first read of the Factory property and reused by every later read.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Exposed only through Serializer.Key, which tags this node type for the serialization
        /// framework.
        /// </summary>
        private const long uniqueKey = 639276723731557789L;

        #region Constructors
        /// <summary>
        /// MemberValidation runs inside the chained-constructor argument, so a null member throws
        /// before any field is assigned. The ternary's default branch is never reached, because
        /// validation either throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAggregateSignatureOrderBy(Sequence<SqlParameterDeclarationValue, SqlComma> argType, SqlKeyword order, SqlKeyword by, Sequence<SqlParameterDeclarationValue, SqlComma> orderByArgType) : this((MemberValidation(argType, order, by, orderByArgType) ? argType : default), order, by, orderByArgType, default(int))
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SqlParameterDeclarationValue, SqlComma> argType, SqlKeyword order, SqlKeyword by, Sequence<SqlParameterDeclarationValue, SqlComma> orderByArgType)
        {
            // Members are checked in declaration order and only the first null one is named; for
            // example, with Order and By both null the exception names Order.
            string maybeNull = argType is null ? "ArgType" : order is null ? "Order" : by is null ? "By" : orderByArgType is null ? "OrderByArgType" : default;
            if (maybeNull is not null) throw new ArgumentNullException(maybeNull, "PgAggregateSignatureOrderBy must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating one. The
        /// serializer calls it, so deserialized members are assigned without null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAggregateSignatureOrderBy(Sequence<SqlParameterDeclarationValue, SqlComma> argType, SqlKeyword order, SqlKeyword by, Sequence<SqlParameterDeclarationValue, SqlComma> orderByArgType, int __filler) : base(0)
        {
            ArgType = argType;
            Order = order;
            By = by;
            OrderByArgType = orderByArgType;
        }

        /// <summary>
        /// Same null validation as the first constructor, but the node also records the given
        /// source location and is marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAggregateSignatureOrderBy(Sequence<SqlParameterDeclarationValue, SqlComma> argType, SqlKeyword order, SqlKeyword by, Sequence<SqlParameterDeclarationValue, SqlComma> orderByArgType, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(argType, order, by, orderByArgType) ? argType : default), order, by, orderByArgType)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAggregateSignatureOrderBy(ref LocationInfo locationInfo, Sequence<SqlParameterDeclarationValue, SqlComma> argType, SqlKeyword order, SqlKeyword by, Sequence<SqlParameterDeclarationValue, SqlComma> orderByArgType) : base(ref locationInfo, isError: false)
        {
            this.ArgType = argType;
            this.Order = order;
            this.By = by;
            this.OrderByArgType = orderByArgType;
        }

        [ExcludeFromCodeCoverage]
        protected PgAggregateSignatureOrderBy(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node that carries raw text instead of members, so all four members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAggregateSignatureOrderBy(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location with all four members left null, so readers of ArgType or
        /// OrderByArgType must expect null on error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAggregateSignatureOrderBy(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAggregateSignatureOrderBy(PlainAtom node) : base(node)
        {
        }
        #endregion

        #region Properties
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.AggregateSignatureOrderBy;
        #endregion

        #region Methods
        /// <summary>
        /// Children are exposed by position: 0 ArgType, 1 Order, 2 By and 3 OrderByArgType,
        /// matching SlotCount 4. The sequences fill the slot themselves, the keywords go through
        /// slot.Fill, and any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.ArgType.Fill(ref slot);
                case 1:
                    return slot.Fill(this.Order);
                case 2:
                    return slot.Fill(this.By);
                case 3:
                    return this.OrderByArgType.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        #endregion

        #region Proxy methods
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        #endregion

        #region Static methods
        [ExcludeFromCodeCoverage]
        public static Factory<PgAggregateSignatureOrderBy, PgAggregateSignatureOrderBy.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        #endregion

        #region Copy
        /// <summary>
        /// A null argument keeps the current sequence, so Copy cannot clear a sequence, and the
        /// ORDER and BY keywords are always carried over from this node. The new node is then
        /// registered with TrackCopy against the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAggregateSignatureOrderBy Copy(Sequence<SqlParameterDeclarationValue, SqlComma> argType = null, Sequence<SqlParameterDeclarationValue, SqlComma> orderByArgType = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateAggregateSignatureOrderBy((argType ?? this.ArgType), this.Order, this.By, (orderByArgType ?? this.OrderByArgType));
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Replace
        /// <summary>
        /// Every child, keywords included, is passed through ctx.Apply in slot order, and a new
        /// node is built from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateAggregateSignatureOrderBy(ctx.Apply(this.ArgType), ctx.Apply(this.Order), ctx.Apply(this.By), ctx.Apply(this.OrderByArgType));
        }
        #endregion

        #region Factory class
        /// <summary>
        /// Makes error nodes from a location or from raw text and wraps existing nodes in a
        /// Builder; the Factory property hands out one shared instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgAggregateSignatureOrderBy, PgAggregateSignatureOrderBy.Builder>
        {
            protected override PgAggregateSignatureOrderBy CreateErrorNode(ref LocationInfo location)
            {
                return new PgAggregateSignatureOrderBy(ref location);
            }

            protected override PgAggregateSignatureOrderBy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAggregateSignatureOrderBy(text);
            }

            public override PgAggregateSignatureOrderBy.Builder CreateBuilder(PgAggregateSignatureOrderBy node)
            {
                return new PgAggregateSignatureOrderBy.Builder(node);
            }
        }
        #endregion

        #region Serializer class
        /// <summary>
        /// Exported as an ISerializerDelegate so that MEF composition can discover it.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<PgAggregateSignatureOrderBy>
        {
            public override long Key => PgAggregateSignatureOrderBy.uniqueKey;

            /// <summary>
            /// Children are written in slot order, and CreateObject has to read them back in
            /// exactly this order because the reads are positional.
            /// </summary>
            protected override void WriteChildren(PgAggregateSignatureOrderBy node, SerializerContext ctx)
            {
                node.ArgType.Serialize(ctx);
                ctx.Write(node.Order);
                ctx.Write(node.By);
                node.OrderByArgType.Serialize(ctx);
            }

            protected override PgAggregateSignatureOrderBy CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the two keyword reads come back as
                // Order and then By. The filler constructor is used, so no null validation happens
                // on this path.
                return new PgAggregateSignatureOrderBy(Sequence<SqlParameterDeclarationValue, SqlComma>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<SqlParameterDeclarationValue, SqlComma>.Read(ctx), default(int));
            }
        }
        #endregion

        #region Builder class
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAggregateSignatureOrderBy>
        {
            /// <summary>
            /// Each sequence is held twice: as a plain value and as an optional sequence builder
            /// made on demand. When the builder exists, BuildImpl uses its result instead of the
            /// plain value.
            /// </summary>
            Sequence<SqlParameterDeclarationValue, SqlComma> argType;

            SequenceBuilder<SqlParameterDeclarationValue, SqlComma> argTypeBuilder;

            Sequence<SqlParameterDeclarationValue, SqlComma> orderByArgType;

            SequenceBuilder<SqlParameterDeclarationValue, SqlComma> orderByArgTypeBuilder;

            #region Constructors
            public Builder(PgAggregateSignatureOrderBy origin = default(PgAggregateSignatureOrderBy)) : base(origin)
            {
                if (origin is not null)
                {
                    this.argType = origin.ArgType;
                    this.orderByArgType = origin.OrderByArgType;
                }
            }
            #endregion

            #region Properties
            public override int TypeId => PgConstants.AggregateSignatureOrderBy;

            public SequenceBuilder<SqlParameterDeclarationValue, SqlComma> ArgTypeBuilder
            {
                get
                {
                    // The builder is seeded from the current argType, so when this Builder wraps a
                    // node its edits start from the origin's list.
                    return this.argTypeBuilder ?? (this.argTypeBuilder = CreateSequenceBuilder<SqlParameterDeclarationValue, SqlComma>(this.argType));
                }
            }

            public Sequence<SqlParameterDeclarationValue, SqlComma> ArgType
            {
                get
                {
                    return this.argType;
                }
                set
                {
                    this.argType = value;
                    this.SetModified();
                    // Discards any earlier sequence builder; otherwise its pending edits would
                    // override the value just assigned when BuildImpl runs.
                    this.argTypeBuilder = default(SequenceBuilder<SqlParameterDeclarationValue, SqlComma>);
                }
            }

            public SequenceBuilder<SqlParameterDeclarationValue, SqlComma> OrderByArgTypeBuilder
            {
                get
                {
                    // The builder is seeded from the current orderByArgType and cached until
                    // OrderByArgType is assigned again.
                    return this.orderByArgTypeBuilder ?? (this.orderByArgTypeBuilder = CreateSequenceBuilder<SqlParameterDeclarationValue, SqlComma>(this.orderByArgType));
                }
            }

            public Sequence<SqlParameterDeclarationValue, SqlComma> OrderByArgType
            {
                get
                {
                    return this.orderByArgType;
                }
                set
                {
                    this.orderByArgType = value;
                    this.SetModified();
                    this.orderByArgTypeBuilder = default(SequenceBuilder<SqlParameterDeclarationValue, SqlComma>);
                }
            }
            #endregion

            #region Build method
            /// <summary>
            /// With an origin, the node is copied so that it keeps its keywords and its copy
            /// tracking. Without one, PgEmit builds a fresh node from the two sequences and the
            /// builder's comments.
            /// </summary>
            protected override PgAggregateSignatureOrderBy BuildImpl()
            {
                if (this.Origin is not null)
                {
                    // If neither a builder nor a field value exists, the result is null, which
                    // Copy treats as keeping the origin's sequence.
                    var argType_final = (this.argTypeBuilder?.Build() ?? this.argType);
                    var orderByArgType_final = (this.orderByArgTypeBuilder?.Build() ?? this.orderByArgType);
                    return this.Origin.Copy(argType: argType_final, orderByArgType: orderByArgType_final, trackerTokenSource: this.CopyTrackerToken);
                }
                else
                {
                    // Any ArgumentNullException raised while building the fresh node is turned
                    // into the base class's missing-member exception.
                    try
                    {
                        var argType_final = (this.argTypeBuilder?.Build() ?? this.argType);
                        var orderByArgType_final = (this.orderByArgTypeBuilder?.Build() ?? this.orderByArgType);
                        return PgEmit.Instance.AggregateSignatureOrderBy(argType: argType_final, orderByArgType: orderByArgType_final, comments: this.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw base.GetMissingMemberException(ex);
                    }
                }
            }
            #endregion
        }
        #endregion
    }
}
