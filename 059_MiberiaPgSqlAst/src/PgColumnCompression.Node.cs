// Added: the generated half of partial class PgColumnCompression (constructors, slots, factory, copy,
// serializer, builder), which the first commit does not hold; PgColumnCompression.cs holds the fields. Written
// from its callers (PgEmit.CreateColumnCompression, the parser), in the form of the other node classes of this part.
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
    public partial class PgColumnCompression
    {
        public const string NodeName = "ColumnCompression";

        /// <summary>
        /// Every constructor reads this, and because the class has an explicit static constructor,
        /// PgLanguageServices.InitToken has been read before any PgColumnCompression instance is
        /// completed.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// The Serializer reports this as its Key; it is what marks serialized data as a column
        /// compression node.
        /// </summary>
        private const long uniqueKey = 639276723704192030L;
        private static NodeFactory factory;

        static PgColumnCompression()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// The validation call sits in the constructor initializer, so null members throw before
        /// the base constructor runs; because MemberValidation only returns true, compression is
        /// always forwarded unchanged to the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgColumnCompression(PgKeyword compression, SqlName compressionMethod)
            : this(MemberValidation(compression, compressionMethod) ? compression : default, compressionMethod, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword compression, SqlName compressionMethod)
        {
            // Compression is checked first, so when both are null the ArgumentNullException names
            // "Compression"; only a null method with a keyword present names "CompressionMethod".
            string fieldName =
                compression == null ? "Compression" :
                compressionMethod == null ? "CompressionMethod" :
                null;
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "PgColumnCompression must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores both members without checking them; the int only distinguishes this overload,
        /// which the validating constructor and the Serializer share.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgColumnCompression(PgKeyword compression, SqlName compressionMethod, int __filler)
            : base(0)
        {
            _ = InitToken;
            Compression = compression;
            CompressionMethod = compressionMethod;
        }

        /// <summary>
        /// Same null checks as the two-argument form, plus the location, with isError false passed
        /// to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgColumnCompression(PgKeyword compression, SqlName compressionMethod, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(compression, compressionMethod) ? compression : default, compressionMethod)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgColumnCompression(ref LocationInfo locationInfo, PgKeyword compression, SqlName compressionMethod)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Compression = compression;
            CompressionMethod = compressionMethod;
        }

        /// <summary>
        /// Error form with a location: neither Compression nor CompressionMethod is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgColumnCompression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Text-based error node made by NodeFactory; both members remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgColumnCompression(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes isError true; NodeFactory.CreateErrorNode uses this for located errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgColumnCompression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgColumnCompression(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.ColumnCompression;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword and slot 1 the method name, which must agree with SlotCount of
            // 2 and with WriteChildren; indexes outside 0..1 throw ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Compression);
                case 1: return slot.Fill(CompressionMethod);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Built lazily with no lock, so two threads reaching it first may each create a
        /// NodeFactory; the field keeps whichever was stored last.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgColumnCompression, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public PgColumnCompression Copy(SqlName compressionMethod = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passing null for compressionMethod keeps the current name, and the keyword is always
            // reused, so Copy() duplicates the node; TrackCopy then links the copy to this node
            // through the token source.
            var copy = PgEmit.Instance.CreateColumnCompression(Compression, compressionMethod ?? CompressionMethod);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, the keyword is also run through the replacer, so a rewrite may replace
            // either child.
            return PgEmit.Instance.CreateColumnCompression(ctx.Apply(Compression), ctx.Apply(CompressionMethod));
        }

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgColumnCompression, Builder>
        {
            protected override PgColumnCompression CreateErrorNode(ref LocationInfo location) => new PgColumnCompression(ref location);

            protected override PgColumnCompression CreateErrorNode(Sequence<PlainAtom> text) => new PgColumnCompression(text);

            public override Builder CreateBuilder(PgColumnCompression node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgColumnCompression>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PgColumnCompression node, SerializerContext ctx)
            {
                // Keyword first, then method name; CreateObject depends on this order.
                ctx.Write(node.Compression);
                ctx.Write(node.CompressionMethod);
            }

            protected override PgColumnCompression CreateObject(SerializerContext ctx)
            {
                // C# evaluates the Read calls left to right, so they return the keyword and then
                // the name; data of another node type fails at the cast.
                return new PgColumnCompression((PgKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgColumnCompression>
        {
            /// <summary>
            /// The builder holds only the method name: the keyword is not settable here, so it
            /// comes from Origin through Copy or, without an origin, the emitter receives only the
            /// name and Comments.
            /// </summary>
            private Member<SqlName> compressionMethod;

            public Builder(PgColumnCompression origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    compressionMethod.Value = origin.CompressionMethod;
                }
            }

            public override int TypeId => PgConstants.ColumnCompression;

            public SqlName CompressionMethod
            {
                get => this.compressionMethod.Value;
                // Throws at assignment for null, so a builder never holds a null name set through
                // this property.
                set => this.compressionMethod.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CompressionMethod value can't be null."), this);
            }

            public TBuilder GetCompressionMethodBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.compressionMethod);
            }

            public void SetCompressionMethodBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.compressionMethod.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetCompressionMethodSlot()
            {
                // A static lambda yielding a ref to the field lets the proxy read and write
                // compressionMethod in place without capturing state.
                return CreateMemberProxy(this, static builder => ref builder.compressionMethod);
            }

            protected override PgColumnCompression BuildImpl()
            {
                if (Origin != null)
                {
                    // The builder's CopyTrackerToken is passed so the copy can be traced to the
                    // node being edited.
                    return Origin.Copy(compressionMethod.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // If no name was supplied, the emitter's ArgumentNullException is caught
                    // below.
                    return PgEmit.Instance.ColumnCompression(compressionMethod.GetValue(), Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // The ArgumentNullException is rethrown as the builder's missing-member error.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
