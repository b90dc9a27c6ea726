/*
 * Represents a character string literal in the T12Data SQL tree: an ANSI SqlLiteralExpr that holds
 * the literal, plus an optional TdCharacterSetKeyword. Internal constructors reject a null literal
 * before chaining to protected constructors. Every instance constructor reads InitToken, so
 * TdLanguageServices is initialized before a node exists. Tree walkers see the character set at
 * slot 0 and the literal at slot 1, and the Serializer writes and reads them in that same order.
 * Copy, Replace and the Builder all create new nodes through TdEmit rather than changing existing
 * ones.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast
{
    public class TdCharacterStringLiteral : global::Miberia.AnsiSql.AST.SqlLiteralExpr, global::Miberia.AnsiSql.AST.ISqlCharacterStringLiteral
    {
        /// <summary>
        /// Optional. When it is absent, copies and builders started from this node carry no
        /// character set.
        /// </summary>
        [First]
        public readonly Option<TdCharacterSetKeyword> CharacterSet;
        private static readonly Nil InitToken;
        public const string NodeName = "CharacterStringLiteral";

        /// <summary>
        /// Reading TdLanguageServices.InitToken here forces that class's static initialization
        /// before any node of this type is created.
        /// </summary>
        static TdCharacterStringLiteral()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Hook the base literal expression uses for copying. characterSet is left null, so the
        /// copy keeps this node's character set and only the literal can change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override global::Miberia.AnsiSql.AST.SqlLiteralExpr CopyLiteralExpr(global::Miberia.AnsiSql.AST.SqlLiteral @literal, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(@literal: @literal, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// A null argument means keep the current value: Copy(literal: x) yields a node with the
        /// same CharacterSet and literal x. For this reason a character set that is present can't
        /// be cleared through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCharacterStringLiteral Copy(
            CharacterSetKeyword? characterSet = null,
            global::Miberia.AnsiSql.AST.SqlLiteral @literal = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyCharacterStringLiteral(characterSet, literal, trackerTokenSource);
        }

        /// <summary>
        /// Being virtual, this method can be overridden by derived types. The nullable enum is
        /// converted to TdCharacterSetKeyword only when a value was given; otherwise the existing
        /// Option is reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected virtual TdCharacterStringLiteral CopyCharacterStringLiteral(
            CharacterSetKeyword? characterSet,
            global::Miberia.AnsiSql.AST.SqlLiteral literal,
            ICopyTrackerTokenSource trackerTokenSource)
        {
            var newNode = TdEmit.Instance.CreateCharacterStringLiteral(
                (characterSet == null ? CharacterSet : (TdCharacterSetKeyword)characterSet.Value),
                (literal == null ? Literal : literal)
                );
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            global::Miberia.AnsiSql.AST.SqlLiteral literal)
        {
            // Only the literal is required; a missing character set is accepted.
            if ((literal == null))
                throw new System.ArgumentNullException(
                    paramName: (literal == null) ? "Literal" : null,
                    message: "TdCharacterStringLiteral must not contain null members.");
            return true;
        }

        /// <summary>
        /// The conditional exists only to run MemberValidation before chaining. It either throws on
        /// a null literal or returns true, so characterSet passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCharacterStringLiteral(Option<TdCharacterSetKeyword> characterSet, global::Miberia.AnsiSql.AST.SqlLiteral literal) : this(MemberValidation(literal) ? characterSet : default, literal, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdCharacterStringLiteral(Option<TdCharacterSetKeyword> characterSet, global::Miberia.AnsiSql.AST.SqlLiteral literal, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literal) ? characterSet : default, literal) { }

        /// <summary>
        /// Stores values without validation. The Serializer calls this constructor directly, so
        /// deserialized nodes skip the literal null check. The literal itself is kept by the base
        /// class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCharacterStringLiteral(
            Option<TdCharacterSetKeyword> characterSet,
            global::Miberia.AnsiSql.AST.SqlLiteral literal,
            int __filler) : base(literal, 0)
        {
            _ = InitToken;
            this.CharacterSet = characterSet;
        }


        [ExcludeFromCodeCoverage]
        protected TdCharacterStringLiteral(
            ref LocationInfo locationInfo,
            Option<TdCharacterSetKeyword> characterSet,
            global::Miberia.AnsiSql.AST.SqlLiteral literal) : base(ref locationInfo, literal)
        {
            _ = InitToken;
            this.CharacterSet = characterSet;
        }



        /// <summary>
        /// From here down, constructors build nodes without members: CharacterSet keeps its default
        /// and no literal is given to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCharacterStringLiteral(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCharacterStringLiteral(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCharacterStringLiteral(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdCharacterStringLiteral(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.CharacterStringLiteral;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the optional character set, filled through the Option, and slot 1 is the
            // literal. SlotCount of 2 bounds the index, and any other value throws.
            switch (index)
            {
                case 0: return this.CharacterSet.Fill(ref slot);
                case 1: return slot.Fill(this.Literal);
                default:
                    break;
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdCharacterStringLiteral, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to both children, including the optional character set, and
            // builds a new node from the results.
            return TdEmit.Instance.CreateCharacterStringLiteral(
                ctx.Apply<TdCharacterSetKeyword>(this.CharacterSet),
                ctx.Apply<global::Miberia.AnsiSql.AST.SqlLiteral>(this.Literal));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        private const long uniqueKey = 639276723623946822;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCharacterStringLiteral, Builder>
        {
            protected override TdCharacterStringLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new TdCharacterStringLiteral(ref location);
            }

            protected override TdCharacterStringLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCharacterStringLiteral(text);
            }

            public override Builder CreateBuilder(TdCharacterStringLiteral node)
            {
                return new TdCharacterStringLiteral.Builder(node);
            }
        }


        /// <summary>
        /// Serializer for TdCharacterStringLiteral nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdCharacterStringLiteral>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Order matters here: CreateObject reads the Option first and the literal second,
            /// mirroring this write order.
            /// </summary>
            protected override void WriteChildren(TdCharacterStringLiteral node, SerializerContext ctx)
            {
                node.CharacterSet.Serialize(ctx);
                ctx.Write(node.Literal);
            }

            protected override TdCharacterStringLiteral CreateObject(SerializerContext ctx)
            {
                return new TdCharacterStringLiteral(
                    Option<TdCharacterSetKeyword>.Read(ctx),
                    (global::Miberia.AnsiSql.AST.SqlLiteral)ctx.Read(),
                    __filler: 0);
            }
        }



        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<global::Miberia.T12Data.Sql.Ast.TdCharacterStringLiteral>
        {
            /// <summary>
            /// Holds the plain enum kind rather than the keyword node; null means no character set.
            /// </summary>
            private CharacterSetKeyword? characterSet = null;
            private global::Miberia.AnsiSql.AST.SqlLiteral literal = default;

            [ExcludeFromCodeCoverage]
            public Builder(global::Miberia.T12Data.Sql.Ast.TdCharacterStringLiteral origin = null)
                : base(origin)
            {
                // When started from an origin, the builder preloads its values, so any property
                // left untouched keeps the origin's content. For example, an origin that has a
                // character set puts that keyword's Kind here.
                if (origin != null)
                {
                    this.characterSet = origin.CharacterSet.HasValue ? (CharacterSetKeyword?)origin.CharacterSet.Value.Kind : null;
                    this.literal = origin.Literal;
                }
            }
            public override int TypeId { get { return TdConstants.CharacterStringLiteral; } }

            public CharacterSetKeyword? CharacterSet
            {
                get { return this.characterSet; }
                set { this.characterSet = value; SetModified(); }
            }

            public global::Miberia.AnsiSql.AST.SqlLiteral Literal
            {
                get { return this.literal; }
                set
                {
                    // A null literal is refused only when there is no origin. With an origin, a
                    // null literal later makes Copy fall back to the origin's literal.
                    if (Origin == null && value == null)
                        throw new System.ArgumentNullException("value", "Literal value can't be null.");
                    this.literal = value;

                    SetModified(); 
                }
            }
            
            protected override global::Miberia.T12Data.Sql.Ast.TdCharacterStringLiteral BuildImpl()
            {
                // Copying the origin passes the builder's values. Because characterSet was
                // preloaded from the origin, setting it to null keeps the origin's character set
                // rather than removing it.
                if (Origin != null)
                    return Origin.Copy(
                        characterSet: this.characterSet,
                        @literal: this.literal,
                        trackerTokenSource: CopyTrackerToken);
				
                try
                {
                    // Without an origin, TdEmit builds the node from the collected values. Any
                    // ArgumentNullException raised there is rethrown as the exception
                    // GetMissingMemberException makes from it.
                    return TdEmit.Instance.CharacterStringLiteral(
                        literal: this.literal,
                        characterSet: this.characterSet,                        
                        comments: this.Comments);
                }
                
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

        }
    }
}
