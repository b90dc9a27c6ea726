// Added: the first commit uses this node class (PgEmit, the delegate provider, the parser and the
// matchers take it) but does not hold it; written from its callers, in the form of the other
// node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// BIT VARYING [(n)] data type.
    /// </summary>
    public class PgBitVaryingType : SqlDataType, IPgAst
    {
        /// <summary>
        /// Bit and Varying are required and checked by MemberValidation. Size is an Option that may
        /// hold no value and is never checked.
        /// </summary>
        public readonly SqlKeyword Bit;
        public readonly SqlKeyword Varying;
        public readonly Option<SqlDataTypeSize> Size;

        public const string NodeName = "BitVaryingType";

        /// <summary>
        /// Ignores format and always returns the same name.
        /// </summary>
        public override string GetName(NameFormat format) => "BitVarying";

        /// <summary>
        /// The static constructor sets this from PgLanguageServices.InitToken, which forces
        /// PgLanguageServices to initialize first. Each constructor reads it again.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Reported by the Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 639276723728301653L;
        /// <summary>
        /// Made on the first read of Factory and cached for later reads.
        /// </summary>
        private static NodeFactory factory;

        static PgBitVaryingType()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// Only the two keywords are validated. The check rides on the bit argument, and varying
        /// and size pass through as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgBitVaryingType(SqlKeyword bit, SqlKeyword varying, Option<SqlDataTypeSize> size)
            : this(MemberValidation(bit, varying) ? bit : default, varying, size, 0)
        {
        }

        /// <summary>
        /// Bit is tested before Varying, so when both are null the exception names "Bit".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword bit, SqlKeyword varying)
        {
            string fieldName =
                bit == null ? "Bit" :
                varying == null ? "Varying" :
                null;
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "PgBitVaryingType must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int gives this overload its own signature. It assigns all three members with
        /// no check, and the Serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgBitVaryingType(SqlKeyword bit, SqlKeyword varying, Option<SqlDataTypeSize> size, int __filler)
            : base(0)
        {
            _ = InitToken;
            Bit = bit;
            Varying = varying;
            Size = size;
        }

        /// <summary>
        /// Validates the keywords, then chains to the protected overload that starts with the
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgBitVaryingType(SqlKeyword bit, SqlKeyword varying, Option<SqlDataTypeSize> size, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(bit, varying) ? bit : default, varying, size)
        {
        }

        /// <summary>
        /// Passing false marks a regular node that carries a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgBitVaryingType(ref LocationInfo locationInfo, SqlKeyword bit, SqlKeyword varying, Option<SqlDataTypeSize> size)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Bit = bit;
            Varying = varying;
            Size = size;
        }

        /// <summary>
        /// Leaves all three members at their defaults; the caller chooses the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgBitVaryingType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Raw-text error node used by NodeFactory; no member is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgBitVaryingType(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only error node: the flag is true and no member is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgBitVaryingType(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgBitVaryingType(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Same id as Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.BitVaryingType;

        /// <summary>
        /// Slots 0 and 1 are the keywords and slot 2 is the Option, which fills the slot itself
        /// even when empty. SlotCount of 3 must match these cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Bit);
                case 1: return slot.Fill(Varying);
                case 2: return Size.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<PgBitVaryingType, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The parameter is a nullable Option. Null keeps the current Size, while any Option
        /// passed, including one holding no value, replaces it, which lets a caller drop the size.
        /// Bit and Varying are always carried over.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgBitVaryingType Copy(Option<SqlDataTypeSize>? size = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateBitVaryingType(Bit, Varying, size ?? Size);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies ctx to all three members, including the Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateBitVaryingType(ctx.Apply(Bit), ctx.Apply(Varying), ctx.Apply(Size));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        /// <summary>
        /// Provides the two error-node constructors and a Builder seeded from a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgBitVaryingType, Builder>
        {
            protected override PgBitVaryingType CreateErrorNode(ref LocationInfo location) => new PgBitVaryingType(ref location);

            protected override PgBitVaryingType CreateErrorNode(Sequence<PlainAtom> text) => new PgBitVaryingType(text);

            public override Builder CreateBuilder(PgBitVaryingType node) => new Builder(node);
        }

        /// <summary>
        /// Made available through the MEF export of ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgBitVaryingType>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes Bit, then Varying, then Size. C# evaluates arguments left to right, so the
            /// three reads in CreateObject come back in this same order.
            /// </summary>
            protected override void WriteChildren(PgBitVaryingType node, SerializerContext ctx)
            {
                ctx.Write(node.Bit);
                ctx.Write(node.Varying);
                node.Size.Serialize(ctx);
            }

            protected override PgBitVaryingType CreateObject(SerializerContext ctx)
            {
                // Goes through the unchecked constructor. A read value of the wrong type makes its
                // cast throw InvalidCastException.
                return new PgBitVaryingType((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlDataTypeSize>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgBitVaryingType>
        {
            /// <summary>
            /// The builder holds only Size; the two keywords have no builder member.
            /// </summary>
            private Member<SqlDataTypeSize> size;

            public Builder(PgBitVaryingType origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Copied only when the origin has a size, so an origin without one leaves the
                    // member unset.
                    if (origin.Size.HasValue) size.Value = origin.Size.Value;
                }
            }

            public override int TypeId => PgConstants.BitVaryingType;

            public SqlDataTypeSize Size
            {
                get => this.size.Value;
                // No null check here, since the size is optional.
                set => this.size.SetValue(value, this);
            }

            /// <summary>
            /// GetBuilder receives the member by reference, so the size builder from factory is
            /// stored on this builder.
            /// </summary>
            public TBuilder GetSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataTypeSize
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.size);
            }

            public void SetSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSize
            {
                this.size.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDataTypeSize> GetSizeSlot()
            {
                // The static lambda returns a ref to the field, so the proxy edits this member in
                // place.
                return CreateMemberProxy(this, static builder => ref builder.size);
            }

            /// <summary>
            /// A size builder, when set, wins over a stored value. With an origin, Copy always
            /// receives an Option, so Size is always replaced from this builder rather than kept.
            /// Without an origin, PgEmit receives only the size and Comments. An
            /// ArgumentNullException is rethrown as the exception GetMissingMemberException
            /// returns.
            /// </summary>
            protected override PgBitVaryingType BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(Option.New<SqlDataTypeSize>(((size.Builder as IBuilder<SqlDataTypeSize>)?.Build() ?? size.Value)), CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.BitVaryingType(((size.Builder as IBuilder<SqlDataTypeSize>)?.Build() ?? size.Value), Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
