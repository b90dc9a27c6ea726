/*
 * Defines the syntax tree node for a QUOTE option in COPY, usable both as a WITH option and as a
 * CSV option. It holds a required PgKeyword Quote, an optional SqlKeyword Aas and a required
 * SqlExpr Value. The validating constructors reject a null Quote or Value, and the error
 * constructors leave all three unset. Copy treats Aas as a nullable bool: null keeps it, true
 * rebuilds it from Keyword.Aas, and false clears it. The Serializer writes the three children in
 * slot order. The Builder mirrors that scheme, keeping Aas as a bool? and Value as a member that
 * can hold either a node or a nested builder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Abstract Syntax Tree definition for: PgCopyWithQuote.
    /// </summary>
    public class PgCopyWithQuote : PgCompound, IPgCopyWithOption, IPgCopyCsvOption
    {
        public const string NodeName = "CopyWithQuote";

        public readonly PgKeyword Quote;

        /// <summary>
        /// Optional keyword: an Option wrapper, so it is not null-checked and an empty Option means
        /// the keyword is absent.
        /// </summary>
        public readonly Option<SqlKeyword> Aas;

        /// <summary>
        /// Required expression child; only nodes from the error constructors have it null.
        /// </summary>
        public readonly SqlExpr Value;

        #region Constructors

        [ExcludeFromCodeCoverage]
        internal PgCopyWithQuote(
            PgKeyword quote,
            Option<SqlKeyword> aas,
            SqlExpr value)
            : this(
                MemberValidation(quote: quote, value: value) ? quote : null,
                aas,
                value,
                0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            PgKeyword quote,
            SqlExpr value)
        {
            // Only Quote and Value are checked, in that order, so with both null the exception
            // names "Quote".
            string argument =
                null == quote ? "Quote" :
                null == value ? "Value" : null;
            if (argument != null)
            {
                throw new System.ArgumentNullException(argument, "PgCopyWithQuote must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter separates this signature from the validating internal constructor; no
        /// member is checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCopyWithQuote(
            PgKeyword quote,
            Option<SqlKeyword> aas,
            SqlExpr value,
            int __filler)
            : base(0)
        {
            Quote = quote;
            Aas = aas;
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal PgCopyWithQuote(
            PgKeyword quote,
            Option<SqlKeyword> aas,
            SqlExpr value,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(
                    quote: quote,
                    value: value) ? quote : null,
                aas,
                value)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgCopyWithQuote(
            ref LocationInfo locationInfo,
            PgKeyword quote,
            Option<SqlKeyword> aas,
            SqlExpr value)
            : base(
                ref locationInfo,
                false)
        {
            Quote = quote;
            Aas = aas;
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected PgCopyWithQuote(
            ref LocationInfo locationInfo,
            bool isError)
            : base(
                ref locationInfo,
                isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgCopyWithQuote(
            Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgCopyWithQuote(
            ref LocationInfo locationInfo)
            : base(
                ref locationInfo,
                true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgCopyWithQuote(
            PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.CopyWithQuote;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Slot slot)
        {
            // The three slots follow the member order. Slot 1 is filled by the Option itself, so
            // an empty Aas is handled by Aas.Fill, and any index above 2 throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(Quote);
                case 1:
                    return Aas.Fill(ref slot);
                case 2:
                    return slot.Fill(Value);
                default:
                    throw new System.ArgumentException("Index out of bounds");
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
        public static Factory<PgCopyWithQuote, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #endregion

        #region Visitor Support

        [ExcludeFromCodeCoverage]
        public PgCopyWithQuote Copy(
            bool? aas = default(bool?),
            SqlExpr value = default(SqlExpr),
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource))
        {
            // Aas is rebuilt from the nullable flag: null keeps this node's Option, true wraps
            // Keyword.Aas cast to SqlKeyword, and false gives an empty Option. For example,
            // Copy(aas: false) on a node that has Aas returns a node without it, while a null
            // value argument keeps this.Value.
            var clone = PgEmit.Instance.CreateCopyWithQuote(
            this.Quote,
            aas == null ? this.Aas :
                (true == aas ? new Option<SqlKeyword>((SqlKeyword)AnsiSql.AST.Keyword.Aas) : new Option<SqlKeyword>()),
                value ?? this.Value);
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(
            ReplacerContext ctx)
        {
            // The replacer context is applied to each child. The Option goes through the
            // SqlKeyword overload, so an empty Aas is passed along as is.
            return PgEmit.Instance.CreateCopyWithQuote(ctx.Apply<PgKeyword>(this.Quote),
                    ctx.Apply<SqlKeyword>(this.Aas),
                    ctx.Apply<SqlExpr>(this.Value));
        }

        #endregion

        #region Auxiliary Types

        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer
            : CompoundSerializer<PgCopyWithQuote>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(
                PgCopyWithQuote node,
                SerializerContext ctx)
            {
                ctx.Write(node.Quote);
                // The Option writes itself, absent or present, between the two required children;
                // CreateObject reads them back in this order.
                node.Aas.Serialize(ctx);
                ctx.Write(node.Value);
            }

            protected override PgCopyWithQuote CreateObject(
                SerializerContext ctx)
            {
                // Uses the filler constructor, so the deserialized children bypass
                // MemberValidation.
                return new PgCopyWithQuote(
                    quote: (PgKeyword)ctx.Read(),
                    aas: Option<SqlKeyword>.Read(ctx),
                    value: (SqlExpr)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<PgCopyWithQuote, Builder>
        {
            protected override PgCopyWithQuote CreateErrorNode(ref LocationInfo location)
            {
                return new PgCopyWithQuote(ref location);
            }

            protected override PgCopyWithQuote CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgCopyWithQuote(text);
            }

            public override Builder CreateBuilder(PgCopyWithQuote node)
            {
                return new Builder(node);
            }
        }

        private const long uniqueKey = 0x08df2acb0f32ffb6;

        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<PgCopyWithQuote>
        {
            public Builder(PgCopyWithQuote origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The flag is set only when the origin has Aas, so for an origin without it
                    // the flag stays null and Copy keeps the origin's empty Option.
                    if (origin.Aas.HasValue) 
                    {
                        this.aas = new bool?(origin.Aas.HasValue);
                    }
                    // Starts the member from the origin's expression, so a build that changes only
                    // Aas keeps the same Value.
                    this.value.Value = origin.Value;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PgConstants.CopyWithQuote;
                }
            }

            // -- Aas --
            private bool? aas;

            public bool? Aas
            {
                get
                {
                    return this.aas;
                }
                set
                {
                    // Any assignment, including null, marks the builder modified; null later tells
                    // Copy to keep the origin's Aas.
                    this.aas = value;
                    this.SetModified();
                }
            }
            
            private Member<Miberia.AnsiSql.AST.SqlExpr> value;

            public Miberia.AnsiSql.AST.SqlExpr Value
            {
                get
                {
                    return this.value.Value;
                }
                set
                {
                    // A null expression is rejected at once with ArgumentNullException; SetValue
                    // also receives this builder.
                    this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a typed builder for the Value member, created through the given factory and
            /// stored in the value field, so that later builds read from it.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory
                ) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                return GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.value);
            }

            public void SetValueBuilder<TNode>(
                IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                // Installs an external builder as the source of Value in place of a fixed
                // expression.
                this.value.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetValueSlot()
            {
                // The proxy reaches the value field by reference through the lambda, so changes
                // made through the slot act on this builder's member.
                return CreateMemberProxy(this, b => ref b.value);
            }

            protected override PgCopyWithQuote BuildImpl()
            {
                if (this.Origin != null)
                {
                    // GetValue supplies the member's current expression, and the Aas flag is
                    // handed straight to Copy; for example, a builder made from a node with Aas
                    // and then given Aas = false builds a copy without the keyword.
                    return this.Origin.Copy(
                        value: this.value.GetValue(),
                        aas: this.aas,
                        trackerTokenSource: this.CopyTrackerToken
                        );
                }
                try
                {
                    return PgEmit.Instance.CopyWithQuote(
                        value: this.value.GetValue(),
                        aas: this.aas,
                        comments: this.Comments
                        );
                }
                catch (ArgumentNullException ex)
                {
                    // A null required member reported by PgEmit as ArgumentNullException becomes
                    // the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion
    }
}
