/*
 * Holds an immutable syntax node with four children: a keyword, two punctuators and a literal
 * expression between them. The public-facing constructors check every child for null before
 * storing it, while the serializer rebuilds nodes through an overload that skips that check.
 * GetSlot, WriteChildren and CreateObject all walk the children in one order, UsingExtension,
 * Lpar, Literal, Rpar, so slot indexes and the stream layout line up. Copy, Replace and the nested
 * Builder never change a node; each makes a new one through TdsEmit, and only Literal can be
 * swapped by Copy or the Builder.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Node with four children: a keyword, a char-or-character keyword, another keyword and a
    /// charset identifier that is either a literal or a single access. GetSlot, WriteChildren and
    /// CreateObject all walk the children in one order, Using, Keyword, Set, CharsetId, so slot
    /// indexes and the stream layout line up. Copy, Replace and the nested Builder never change a
    /// node; each makes a new one through TdsEmit.
    /// </summary>
    public class TdsTptUsingCharacter : TdsCompound, ITptAst
    {
        public readonly TdsKeyword Using;
        public readonly TdsCharOrCharacterKeyword Keyword;
        public readonly TdsKeyword Set;
        /// <summary>
        /// A two-way Choice: null checks look at its Value, and Copy reads its Kind to tell whether
        /// a caller passed a replacement.
        /// </summary>
        public readonly Choice<TdsLiteralExpr, TdsSingleAccess> CharsetId;

        public const string NodeName = "TptUsingCharacter";

        /// <summary>
        /// Created on first access to the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory = null;

        /// <summary>
        /// Returned as Key by the nested Serializer.
        /// </summary>
        private const long uniqueKey = 639276723739304637L;

        [ExcludeFromCodeCoverage]
        internal TdsTptUsingCharacter(TdsKeyword @using, TdsCharOrCharacterKeyword keyword, TdsKeyword @set, Choice<TdsLiteralExpr, TdsSingleAccess> charsetId)
            : this(
                MemberValidation(@using, keyword, @set, charsetId) ? @using : null,
                keyword,
                @set,
                charsetId, 0)
        {
        }

        /// <summary>
        /// Names only the first null child, checked as Using, Keyword, Set, CharsetId. For
        /// CharsetId the Choice's Value is tested. Example: with Keyword and Set both null, the
        /// exception names "Keyword".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword @using, TdsCharOrCharacterKeyword keyword, TdsKeyword @set, Choice<TdsLiteralExpr, TdsSingleAccess> charsetId)
        {
            string member = @using == null ? "Using" : keyword == null ? "Keyword" : @set == null ? "Set" : charsetId.Value == null ? "CharsetId" : null;
            if (member != null)
                throw new ArgumentNullException(member, "TdsTptUsingCharacter must not contain null members.");

            return true;
        }

        /// <summary>
        /// Stores children without any null check. The int only sets this signature apart from the
        /// validating one; CreateObject passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptUsingCharacter(
                TdsKeyword @using,
                TdsCharOrCharacterKeyword keyword,
                TdsKeyword @set,
                Choice<TdsLiteralExpr, TdsSingleAccess> charsetId,
                int __filler)
            : base(0)
        {
            this.Using = @using;
            this.Keyword = keyword;
            this.Set = @set;
            this.CharsetId = charsetId;
        }

        /// <summary>
        /// Validates like the first constructor, but also keeps the source location and marks the
        /// node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptUsingCharacter(TdsKeyword @using, TdsCharOrCharacterKeyword keyword, TdsKeyword @set, Choice<TdsLiteralExpr, TdsSingleAccess> charsetId, ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(@using, keyword, @set, charsetId) ? @using : null,
                keyword,
                @set,
                charsetId)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptUsingCharacter(ref LocationInfo locationInfo, TdsKeyword @using, TdsCharOrCharacterKeyword keyword, TdsKeyword @set, Choice<TdsLiteralExpr, TdsSingleAccess> charsetId)
            : base(ref locationInfo, false)
        {
            this.Using = @using;
            this.Keyword = keyword;
            this.Set = @set;
            this.CharsetId = charsetId;
        }

        /// <summary>
        /// The caller decides the error flag; all four children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptUsingCharacter(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text with all children null; NodeFactory uses it and the
        /// location-only constructor below for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptUsingCharacter(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptUsingCharacter(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptUsingCharacter(PlainAtom node) : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.TptUsingCharacter; }
        }

        /// <summary>
        /// Index 0 to 3 follows the serialization order. Slot 3 is filled by the Choice itself,
        /// because it may hold either of two node types. Any other index throws ArgumentException,
        /// so callers must stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Using);
                case 1: return slot.Fill(this.Keyword);
                case 2: return slot.Fill(this.Set);
                case 3: return this.CharsetId.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases GetSlot handles.
            get { return 4; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptUsingCharacter, Builder>
        {
            protected override TdsTptUsingCharacter CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptUsingCharacter(ref location);
            }

            protected override TdsTptUsingCharacter CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptUsingCharacter(text);
            }

            public override TdsTptUsingCharacter.Builder CreateBuilder(TdsTptUsingCharacter node)
            {
                return new TdsTptUsingCharacter.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsTptUsingCharacter>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Must write in exactly the order CreateObject reads back.
            /// </summary>
            protected override void WriteChildren(TdsTptUsingCharacter node, SerializerContext ctx)
            {
                ctx.Write(node.Using);
                ctx.Write(node.Keyword);
                ctx.Write(node.Set);
                node.CharsetId.Serialize(ctx);
            }

            protected override TdsTptUsingCharacter CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three Read calls and Choice.Read
                // consume the stream in write order. The unchecked constructor is used, so read
                // children are not null-checked.
                return new TdsTptUsingCharacter((TdsKeyword)ctx.Read(), (TdsCharOrCharacterKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), Choice<TdsLiteralExpr, TdsSingleAccess>.Read(ctx), 0);
            }
        }

        // Factory object
        public static Factory<TdsTptUsingCharacter, Builder> Factory
        {
            [ExcludeFromCodeCoverage]
            get { return factory ?? (factory = new NodeFactory()); }
        }


        /// <summary>
        /// Only keyword and charsetId can be replaced; Using and Set always come from this node. A
        /// null keyword, or a charsetId whose Kind is default, keeps the current child. Example:
        /// Copy(charsetId: x) keeps Keyword and sets CharsetId to x. TrackCopy is then called with
        /// the copy and the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTptUsingCharacter Copy(TdsCharOrCharacterKeyword keyword = null, Choice<TdsLiteralExpr, TdsSingleAccess> charsetId = default(Choice<TdsLiteralExpr, TdsSingleAccess>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateTptUsingCharacter(this.Using, keyword == null ? this.Keyword : keyword, this.Set, charsetId.Kind == default ? CharsetId : charsetId);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Unlike Copy, it passes every child, both plain keywords included, through the context
        /// before rebuilding.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateTptUsingCharacter(ctx.Apply(this.Using), ctx.Apply(this.Keyword), ctx.Apply(this.Set), ctx.Apply(this.CharsetId));
        }

        // Builder object
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptUsingCharacter>
        {
            /// <summary>
            /// The Builder holds only the two children Copy can replace; the constructor seeds them
            /// from origin when one is given.
            /// </summary>
            private TdsCharOrCharacterKeyword keyword;
            private Choice<TdsLiteralExpr, TdsSingleAccess> charsetId;
            /// <summary>
            /// Made from charsetId on first use of CharsetIdBuilder and dropped whenever CharsetId
            /// is assigned. While it exists, BuildImpl builds from it instead of charsetId.
            /// </summary>
            private ChoiceBuilder<TdsLiteralExpr, TdsSingleAccess> charsetIdBuilder;
            
            public Builder(TdsTptUsingCharacter origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                    this.charsetId = origin.CharsetId;
                }
            }
            
            public override int TypeId => TdsConstants.TptUsingCharacter;

            public TdsCharOrCharacterKeyword Keyword
            {
                get { return this.keyword; }
                set 
                { 
                    // Null is refused only when there is no origin. With an origin, a null keyword
                    // makes Copy keep the origin's Keyword.
                    if (Origin == null && value == null) throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
                    this.keyword = value;
                    SetModified();
                }
            }

            public ChoiceBuilder<TdsLiteralExpr, TdsSingleAccess> CharsetIdBuilder
            {
                get { return this.charsetIdBuilder ?? (this.charsetIdBuilder = this.CreateChoiceBuilder(this.charsetId)); }
            }

            public Choice<TdsLiteralExpr, TdsSingleAccess> CharsetId
            {
                get { return this.charsetId; }
                set 
                { 
                    // Same null rule as Keyword. The pending builder is then dropped, so it cannot
                    // override the value just assigned.
                    if (Origin == null) if (value.Value == null) throw new ArgumentNullException("value", "CharsetId value can't be null.");
                    this.charsetId = value;
                    SetModified();
                    this.charsetIdBuilder = null;
                }
            }

            protected override TdsTptUsingCharacter BuildImpl()
            {  
                // With an origin, the result is a Copy. A pending choice builder is built first,
                // and its result is stored back into charsetId.
                if (Origin != null) return Origin.Copy(keyword, charsetIdBuilder != null ? (this.charsetId = this.charsetIdBuilder.Build()) : this.charsetId, CopyTrackerToken);
                // Without an origin, only keyword, charsetId and Comments reach TdsEmit. A missing
                // child surfaces as ArgumentNullException and is rethrown as the exception from
                // GetMissingMemberException.
                try { return TdsEmit.Instance.TptUsingCharacter(
                    keyword, charsetIdBuilder != null ? (this.charsetId = this.charsetIdBuilder.Build()) : this.charsetId,
                     Comments
                    ); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }

        }
    }
}
