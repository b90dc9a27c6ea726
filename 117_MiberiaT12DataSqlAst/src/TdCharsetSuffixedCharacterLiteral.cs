/*
 * Defines a syntax-tree node for a character string literal with an optional character-set
 * keyword, with both parts held by the TdCharacterStringLiteral base. The nested Serializer writes
 * the character set and then the literal, and reads them back in the same order. The Builder
 * either copies an existing node with new values or asks TdEmit to create a fresh one. Copy,
 * Replace and both overridden copy hooks create nodes through
 * TdEmit.Instance.CreateCharsetSuffixedCharacterLiteral, and GetSlot exposes the two children as
 * character set then literal.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdCharsetSuffixedCharacterLiteral : TdCharacterStringLiteral
    {
        public const string NodeName = "CharsetSuffixedCharacterLiteral";

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<TdCharsetSuffixedCharacterLiteral>
        {
            /// <summary>
            /// The key comes from the private constant uniqueKey at the end of the class, and the
            /// MEF Export attribute makes this serializer discoverable as an ISerializerDelegate.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdCharsetSuffixedCharacterLiteral node,
                                                  SerializerContext ctx)
            {
                // The write order has to match CreateObject: the optional character set goes first
                // through the Option's own Serialize, then the literal.
                node.CharacterSet.Serialize(ctx);
                ctx.Write(node.Literal);
            }

            protected override TdCharsetSuffixedCharacterLiteral CreateObject(SerializerContext ctx)
            {
                // Reads in the same order WriteChildren wrote, and the trailing 0 selects the
                // filler constructor, which passes no location info to the base.
                return new TdCharsetSuffixedCharacterLiteral(
                    Option<TdCharacterSetKeyword>.Read(ctx),
                    (SqlLiteral)ctx.Read(),
                    0);
            }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCharsetSuffixedCharacterLiteral>
        {
            public Builder(TdCharsetSuffixedCharacterLiteral origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The origin's keyword is stored as its Kind cast to CharacterSetKeyword, or
                    // null when the origin has none, which is the form Copy accepts back.
                    this.characterSet = origin.CharacterSet.HasValue
                        ? (CharacterSetKeyword)origin.CharacterSet.Value.Kind
                        : null;
                    this.literal = origin.Literal;
                }
            }

            public override int TypeId => TdConstants.CharsetSuffixedCharacterLiteral;

            CharacterSetKeyword? characterSet;
            public CharacterSetKeyword? CharacterSet
            {
                get { return characterSet; }
                set { characterSet = value; SetModified(); }
            }


            SqlLiteral literal;

            public SqlLiteral Literal
            {
                get { return literal; }
                set
                {
                    // Null is rejected only when no origin exists, because with an origin a null
                    // literal means "keep the origin's literal" through literal ?? Literal in
                    // Copy.
                    if (Origin == null && value == null) throw new ArgumentNullException("value", "Literal value can't be null.");
                    literal = value; SetModified();
                }
            }



            protected override TdCharsetSuffixedCharacterLiteral BuildImpl()
            {
                // With an origin, a null characterSet keeps the origin's character set, since Copy
                // only replaces it when HasValue is true, so setting CharacterSet to null leaves
                // the origin's value in place.
                if (Origin != null) return Origin.Copy(characterSet, literal, CopyTrackerToken);
                // Without an origin, TdEmit builds the node from the builder's values and
                // comments, and an ArgumentNullException for an unset member is rethrown as the
                // exception from GetMissingMemberException.
                try { return TdEmit.Instance.CharsetSuffixedCharacterLiteral(literal, characterSet, Comments); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlLiteral literal)
        {
            var memberErrorName =
                literal == null ? "Literal" : null;
            if (memberErrorName != null) throw new ArgumentNullException(memberErrorName, "TdCharsetSuffixedCharacterLiteral must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal TdCharsetSuffixedCharacterLiteral(Option<TdCharacterSetKeyword> characterSet, SqlLiteral literal) : this(characterSet, literal, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdCharsetSuffixedCharacterLiteral(Option<TdCharacterSetKeyword> characterSet, SqlLiteral literal, ref LocationInfo locationInfo) : this(ref locationInfo, characterSet, literal) { }

        /// <summary>
        /// The unused int parameter only separates this overload from the two-argument internal
        /// constructor that delegates here, and no location info is passed on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCharsetSuffixedCharacterLiteral(
             Option<TdCharacterSetKeyword> characterSet,
             SqlLiteral literal,
             int __filler)
            : base(
            characterSet,
            literal,
            0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCharsetSuffixedCharacterLiteral(
            ref LocationInfo locationInfo,
            Option<TdCharacterSetKeyword> characterSet,
             SqlLiteral literal)
            : base(
            ref locationInfo,
            characterSet,
            literal)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCharsetSuffixedCharacterLiteral(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)

        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCharsetSuffixedCharacterLiteral(Sequence<PlainAtom> text)
            : base(
            text)
        {
        }

        /// <summary>
        /// Builds an error node at a location by passing isError true to the base, and
        /// NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCharsetSuffixedCharacterLiteral(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCharsetSuffixedCharacterLiteral(
            PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.CharsetSuffixedCharacterLiteral; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the optional character set, which fills the slot through the Option's
            // Fill. Slot 1 is the literal. Any other index throws, in line with SlotCount being 2.
            switch (index)
            {
                case 0: return CharacterSet.Fill(ref slot);
                case 1: return slot.Fill(Literal);

                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TdCharsetSuffixedCharacterLiteral, TdCharsetSuffixedCharacterLiteral.Builder> Factory
        {
            // The NodeFactory is created on first access and then cached in the static field
            // factory.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCharsetSuffixedCharacterLiteral, TdCharsetSuffixedCharacterLiteral.Builder>
        {
            protected override TdCharsetSuffixedCharacterLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new TdCharsetSuffixedCharacterLiteral(ref location);
            }

            protected override TdCharsetSuffixedCharacterLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCharsetSuffixedCharacterLiteral(text);
            }

            public override TdCharsetSuffixedCharacterLiteral.Builder CreateBuilder(TdCharsetSuffixedCharacterLiteral node)
            {
                return new TdCharsetSuffixedCharacterLiteral.Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        protected override TdCharacterStringLiteral CopyCharacterStringLiteral(CharacterSetKeyword? characterSet, SqlLiteral literal, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(characterSet, literal, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override SqlLiteralExpr CopyLiteralExpr(SqlLiteral literal, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passing default for a CharacterSetKeyword? is null, so this keeps the current
            // character set and swaps only the literal.
            return Copy(default, literal, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TdCharsetSuffixedCharacterLiteral Copy(
         CharacterSetKeyword? characterSet = null, SqlLiteral literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument falls back to this node's value. For example, Copy(literal: x) keeps
            // CharacterSet and uses x, while Copy(characterSet: k) casts k to
            // TdCharacterSetKeyword and wraps it in an Option.
            var newNode = TdEmit.Instance.CreateCharsetSuffixedCharacterLiteral(
                characterSet.HasValue ? (Option<TdCharacterSetKeyword>)((TdCharacterSetKeyword)characterSet.Value) : CharacterSet,
                literal ?? Literal);
            // Records newNode as a copy against the given token source before returning it.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to each child in slot order, and unlike Copy this path
            // does not call TrackCopy.
            return TdEmit.Instance.CreateCharsetSuffixedCharacterLiteral(
                ctx.Apply(CharacterSet),
                ctx.Apply(Literal));
        }

        private const long uniqueKey = 639276723623731571L;
    }
}
