/*
 * Defines an immutable expression node holding one raw string literal, with primary operator
 * precedence. Validating constructors reject a null literal, while protected overloads build error
 * or text-based nodes with no literal. Copy, Replace and the Builder all create nodes through the
 * shared emitter. The exported serializer writes and reads the one literal child, and the lazily
 * built factory hands out builders and error nodes.
 */
namespace Miberia.BQ.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// A AST type representing an Raw String Literal Expression
    /// </summary>
    public class BQRawStringLiteralExpr : SqlExpr, IBQAst
    {
        /// <summary>
        /// Raw String Value
        /// </summary>
        public readonly BQRawStringLiteral LiteralValue;

        /// <summary>
        /// Node name
        /// </summary>
        public const string NodeName = "RawStringLiteralExpr";

        /// <summary>
        /// Init token
        /// </summary>
        static readonly Nil InitToken = BQLanguageServices.InitToken;

        /// <summary>
        /// Node factory
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Serialization identifier
        /// </summary>
        private const long uniqueKey = 639276723730123670;

        /// <summary>
        /// Operator Precedence for the BQRawStringLiteralExpr
        /// </summary>
        protected override Precedence Precedence => Precedence.Primary;

        /// <summary>
        /// The literal is checked inside the constructor initializer, so a null literal throws
        /// ArgumentNullException before the base constructor runs. Otherwise the ternary passes the
        /// literal through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQRawStringLiteralExpr(BQRawStringLiteral literalValue)
            : this(MemberValidation(literalValue) ? literalValue : default(BQRawStringLiteral), 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(BQRawStringLiteral literalValue)
        {
            // The exception names the LiteralValue field rather than the argument.
            if (literalValue == null) { throw new System.ArgumentNullException(nameof(LiteralValue), @"BQRawStringLiteralExpr must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The int exists only to pick this overload over the validating one. It stores the literal
        /// unchecked, and the serializer relies on that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQRawStringLiteralExpr(BQRawStringLiteral literalValue, int __filler)
            : base(0)
        {
            // Touching this static field ensures the class's static initializer, and so the
            // language-services token read, has run before the node is used.
            _ = InitToken;
            this.LiteralValue = literalValue;
        }

        /// <summary>
        /// Checks the literal, then builds a located, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQRawStringLiteralExpr(BQRawStringLiteral literalValue, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(literalValue) ? literalValue : default(BQRawStringLiteral))
        {
        }

        /// <summary>
        /// Calls the base constructor with error flag false and assigns the literal as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQRawStringLiteralExpr(ref LocationInfo locationInfo, BQRawStringLiteral literalValue)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.LiteralValue = literalValue;
        }

        /// <summary>
        /// LiteralValue is left null here. Whether the node counts as an error depends on the flag
        /// passed in.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQRawStringLiteralExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error-node path from raw text, used by the factory. No literal is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQRawStringLiteralExpr(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always an error node: the base gets true and LiteralValue stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQRawStringLiteralExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a plain atom without setting LiteralValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQRawStringLiteralExpr(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => BQConstants.RawStringLiteralExpr;

        /// <summary>
        /// Only index 0 is valid and returns the literal. Any other index throws, in line with
        /// SlotCount being 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(LiteralValue);
            }
            throw new System.ArgumentException(@"Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Built once on first use, then cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<BQRawStringLiteralExpr, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// Passing null, the default, reuses the current literal, so this method cannot produce a
        /// node with a null literal. The copy is registered against this node through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BQRawStringLiteralExpr Copy(BQRawStringLiteral literalValue = default(BQRawStringLiteral), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            var newnode = BQEmit.Instance.CreateRawStringLiteralExpr(literalValue ?? (BQRawStringLiteral)this.LiteralValue);
            this.TrackCopy(newnode, trackerTokenSource); ;;
            return newnode;
        }

        /// <summary>
        /// Lets the replacer substitute the literal child and wraps the result in a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return BQEmit.Instance.CreateRawStringLiteralExpr(ctx.Apply(this.LiteralValue));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => BQLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<BQRawStringLiteralExpr, Builder>
        {
            /// <summary time='2026-08-12T11:35:11Z'>
            /// Node creation for error nodes
            /// </summary>
            protected override BQRawStringLiteralExpr CreateErrorNode(ref LocationInfo location) => new BQRawStringLiteralExpr(ref location);
            /// <summary time='2026-08-12T11:35:11Z'>
            /// Node creation for error nodes
            /// </summary>
            protected override BQRawStringLiteralExpr CreateErrorNode(Sequence<PlainAtom> text) => new BQRawStringLiteralExpr(text);
            /// <summary time='2026-08-12T11:35:11Z'>
            /// Builder creation
            /// </summary>
            public override Builder CreateBuilder(BQRawStringLiteralExpr node) => new Builder(node);
        }

        /// <summary>
        /// Child order must match between WriteChildren and CreateObject: one write, then one read
        /// cast back to the literal type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQRawStringLiteralExpr>
        {
            /// <summary time='2026-08-12T11:35:11Z'>
            /// Serializer key
            /// </summary>
            public override long Key => BQRawStringLiteralExpr.uniqueKey;
            /// <summary time='2026-08-12T11:35:11Z'>
            /// Serializer's write compound elements
            /// </summary>
            protected override void WriteChildren(BQRawStringLiteralExpr node, SerializerContext ctx) => ctx.Write(node.LiteralValue);
            /// <summary time='2026-08-12T11:35:11Z'>
            /// Object construction from the context
            /// </summary>
            protected override BQRawStringLiteralExpr CreateObject(SerializerContext ctx) => new BQRawStringLiteralExpr((BQRawStringLiteral)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQRawStringLiteralExpr>
        {
            /// <summary>
            /// Seeded from the origin when there is one; otherwise it stays null until set.
            /// </summary>
            BQRawStringLiteral literalValue;

            public Builder(BQRawStringLiteralExpr origin = default(BQRawStringLiteralExpr)) : base(origin) 
            {
                if (origin != null)
                {
                    this.literalValue = origin.LiteralValue;
                }
            }

            /// <summary time='2026-08-12T11:35:11Z'>
            /// Node EXPRESSION for the builder type
            /// </summary>
            public override int TypeId => BQConstants.RawStringLiteralExpr;
                        /// <summary time='2026-08-12T11:35:11Z'>
            /// LiteralValue property
            /// </summary>
            public BQRawStringLiteral LiteralValue
            {
                get { return literalValue; }
                set
                {
                    // A builder without an origin refuses null. With an origin, null falls through
                    // to Copy, which then keeps the origin's literal.
                    if (this.Origin == default(BQRawStringLiteralExpr) && value == default(BQRawStringLiteral)) { throw new System.ArgumentNullException(nameof(value), @"LiteralValue value can't be null."); }
                    literalValue = value; this.SetModified();
                }
            }
            /// <summary time='2026-08-12T11:35:11Z'>
            /// Creates a new instance for BQRawStringLiteralExpr
            /// </summary>
            protected override BQRawStringLiteralExpr BuildImpl()
            {
                // An origin means this is an edit, done by copying with the tracked token.
                if (this.Origin != default(BQRawStringLiteralExpr))
                {
                    return this.Origin.Copy(literalValue, this.CopyTrackerToken);
                }
                // Without an origin, a missing literal surfaces as the emitter's
                // ArgumentNullException, which is rethrown as the builder's missing-member error.
                try{ return BQEmit.Instance.RawStringLiteralExpr(literalValue); }    
                catch(System.ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
    }
}    
