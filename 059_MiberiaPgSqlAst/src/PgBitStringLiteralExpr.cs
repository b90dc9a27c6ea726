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
    /// A bit-string literal (B'0101', X'1F') used as an expression.
    /// </summary>
    public class PgBitStringLiteralExpr : SqlExpr, IPgAst
    {
        /// <summary>
        /// The wrapped literal node. The validating constructors reject null, but the filler, error
        /// and text constructors do not check it, so error nodes hold null here.
        /// </summary>
        public readonly PgBitStringLiteral LiteralValue;

        public const string NodeName = "BitStringLiteralExpr";

        /// <summary>
        /// Reported as Atomic because the expression is one literal with no operands of its own.
        /// </summary>
        protected override Precedence Precedence => Precedence.Atomic;

        /// <summary>
        /// The static constructor copies this from PgLanguageServices.InitToken, so
        /// PgLanguageServices finishes its static initialization before this type's first instance.
        /// Every constructor reads it again.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// The value the Serializer gives as its Key.
        /// </summary>
        private const long uniqueKey = 639276723761989316L;
        /// <summary>
        /// Filled on the first read of Factory and then reused.
        /// </summary>
        private static NodeFactory factory;

        static PgBitStringLiteralExpr()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// The conditional runs MemberValidation before the base constructor. Because that method
        /// returns true or throws, the default branch cannot be reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgBitStringLiteralExpr(PgBitStringLiteral literalValue)
            : this(MemberValidation(literalValue) ? literalValue : default, 0)
        {
        }

        /// <summary>
        /// A null literalValue throws ArgumentNullException with "LiteralValue" as the parameter
        /// name; anything else returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgBitStringLiteral literalValue)
        {
            string fieldName =
                literalValue == null ? "LiteralValue" :
                null;
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "PgBitStringLiteralExpr must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int exists only to give this overload a signature apart from the validating one. It
        /// stores the literal without a check, and the Serializer's CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgBitStringLiteralExpr(PgBitStringLiteral literalValue, int __filler)
            : base(0)
        {
            _ = InitToken;
            LiteralValue = literalValue;
        }

        /// <summary>
        /// Validates first, then chains to the protected overload that takes the location as its
        /// first parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgBitStringLiteralExpr(PgBitStringLiteral literalValue, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(literalValue) ? literalValue : default)
        {
        }

        /// <summary>
        /// Passing false to the base makes this a regular node that carries a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgBitStringLiteralExpr(ref LocationInfo locationInfo, PgBitStringLiteral literalValue)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            LiteralValue = literalValue;
        }

        /// <summary>
        /// LiteralValue is left null whichever error flag is passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgBitStringLiteralExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Raw-text error node built by NodeFactory; LiteralValue stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgBitStringLiteralExpr(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only error node: the base gets true and LiteralValue stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgBitStringLiteralExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgBitStringLiteralExpr(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Matches the id in Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.BitStringLiteralExpr;

        /// <summary>
        /// Slot 0 holds the literal, and SlotCount says there is one slot. Any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(LiteralValue);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<PgBitStringLiteralExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Passing null keeps the current literal, so a copy always has one. The copy is made by
        /// PgEmit.Instance and registered through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgBitStringLiteralExpr Copy(PgBitStringLiteral literalValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateBitStringLiteralExpr(literalValue ?? LiteralValue);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node around what ctx.Apply returns for the literal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateBitStringLiteralExpr(ctx.Apply(LiteralValue));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        /// <summary>
        /// Supplies the two error-node constructors and a Builder seeded from a given node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgBitStringLiteralExpr, Builder>
        {
            protected override PgBitStringLiteralExpr CreateErrorNode(ref LocationInfo location) => new PgBitStringLiteralExpr(ref location);

            protected override PgBitStringLiteralExpr CreateErrorNode(Sequence<PlainAtom> text) => new PgBitStringLiteralExpr(text);

            public override Builder CreateBuilder(PgBitStringLiteralExpr node) => new Builder(node);
        }

        /// <summary>
        /// Discovered through the MEF export of ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgBitStringLiteralExpr>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the one child; CreateObject must read the same sequence back.
            /// </summary>
            protected override void WriteChildren(PgBitStringLiteralExpr node, SerializerContext ctx)
            {
                ctx.Write(node.LiteralValue);
            }

            /// <summary>
            /// Uses the unchecked constructor, so a null value read back is not rejected. A value
            /// that is not a PgBitStringLiteral makes the cast throw InvalidCastException.
            /// </summary>
            protected override PgBitStringLiteralExpr CreateObject(SerializerContext ctx)
            {
                return new PgBitStringLiteralExpr((PgBitStringLiteral)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgBitStringLiteralExpr>
        {
            /// <summary>
            /// Stores either a finished literal or a builder that produces one.
            /// </summary>
            private Member<PgBitStringLiteral> literalValue;

            public Builder(PgBitStringLiteralExpr origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    literalValue.Value = origin.LiteralValue;
                }
            }

            public override int TypeId => PgConstants.BitStringLiteralExpr;

            public PgBitStringLiteral LiteralValue
            {
                get => this.literalValue.Value;
                // A null assignment throws here instead of waiting for BuildImpl.
                set => this.literalValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), "LiteralValue value can't be null."), this);
            }

            /// <summary>
            /// GetBuilder receives the member by reference, so the builder it gets from factory is
            /// kept on this builder.
            /// </summary>
            public TBuilder GetLiteralValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgBitStringLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.literalValue);
            }

            /// <summary>
            /// Stores a child builder in place of a finished value.
            /// </summary>
            public void SetLiteralValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgBitStringLiteral
            {
                this.literalValue.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda yields a ref to the field, so the proxy reads and writes this builder's
            /// member directly.
            /// </summary>
            public MemberProxy<PgBitStringLiteral> GetLiteralValueSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.literalValue);
            }

            /// <summary>
            /// An origin leads to Origin.Copy, where a null value keeps the origin's literal.
            /// Otherwise PgEmit builds a new node, and an ArgumentNullException for an unset
            /// literal becomes the exception from GetMissingMemberException.
            /// </summary>
            protected override PgBitStringLiteralExpr BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(literalValue.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.BitStringLiteralExpr(literalValue.GetValue());
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
