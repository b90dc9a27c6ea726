/*
 * Defines an SQL expression node with atomic precedence, holding a keyword, an opening punctuator,
 * a comma-separated sequence of expressions and a closing punctuator. Validating constructors
 * reject null children; an empty sequence passes, because only null is checked. Every constructor
 * reads InitToken, which the static constructor fills from TdLanguageServices.InitToken. Slot
 * access, Copy, Replace and the serializer all handle the argument list as one sequence child in
 * second-to-last position. The Builder edits only that sequence, either by setting it whole or
 * through a lazily created sequence builder that takes priority when building.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common;

namespace Miberia.T12Data.Sql.Ast {
    public class TdCharacterFunction : global::Miberia.AnsiSql.AST.SqlExpr, IT12DataAst {
        public const string NodeName = "CharacterFunction";
        /// <summary>
        /// Set once by the static constructor. Each instance constructor reads it and discards the
        /// value.
        /// </summary>
        readonly static Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723623611201L;
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword Character;
        public readonly global::Miberia.AnsiSql.AST.SqlPunctuator Lpar;
        public readonly Sequence<global::Miberia.AnsiSql.AST.SqlExpr,global::Miberia.AnsiSql.AST.SqlComma> Arguments;
        public readonly global::Miberia.AnsiSql.AST.SqlPunctuator Rpar;

        /// <summary>
        /// Reports atomic precedence for this node; its children always include their own Lpar and
        /// Rpar.
        /// </summary>
        protected override Precedence Precedence => 
            global::Miberia.AnsiSql.AST.Precedence.Atomic;

        /// <summary>
        /// Creates a TdCharacterFunction node.
        /// </summary>
        /// <returns>The new TdCharacterFunction node</returns>
        [ExcludeFromCodeCoverage]
        internal TdCharacterFunction(global::Miberia.AnsiSql.AST.SqlKeyword character, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<global::Miberia.AnsiSql.AST.SqlExpr,global::Miberia.AnsiSql.AST.SqlComma> arguments, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
            : this(
                MemberValidation(character, lpar, arguments, rpar) ? character : default(global::Miberia.AnsiSql.AST.SqlKeyword),
                lpar, arguments, rpar
            , 0) {
        }

        /// <summary>
        /// Checks that the sequence object is not null. Its contents are not checked, so a sequence
        /// with no expressions is accepted. If several members are null, the first in declaration
        /// order is named.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword character, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<global::Miberia.AnsiSql.AST.SqlExpr,global::Miberia.AnsiSql.AST.SqlComma> arguments, global::Miberia.AnsiSql.AST.SqlPunctuator rpar ) {
            var nullArg =
                character == null ? nameof(Character) :
                lpar == null ? nameof(Lpar) :
                arguments == null ? nameof(Arguments) :
                rpar == null ? nameof(Rpar) :
                null;
            if (nullArg != null)
                throw new System.ArgumentNullException(nullArg, "TdCharacterFunction must not contain null members.");
            return true;
        }

        /// <summary>
        /// Creates a TdCharacterFunction node.
        /// </summary>
        /// <returns>The new TdCharacterFunction node</returns>
        [ExcludeFromCodeCoverage]
        protected TdCharacterFunction(global::Miberia.AnsiSql.AST.SqlKeyword character, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<global::Miberia.AnsiSql.AST.SqlExpr,global::Miberia.AnsiSql.AST.SqlComma> arguments, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
        : base(0) {
            // The read is discarded; it only touches the static InitToken before fields are set,
            // as every constructor here does.
            var _ = TdCharacterFunction.InitToken;
            this.Character = character;
            this.Lpar = lpar;
            this.Arguments = arguments;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Validates like the first constructor, then keeps the source location and passes isError
        /// false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCharacterFunction(global::Miberia.AnsiSql.AST.SqlKeyword character, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<global::Miberia.AnsiSql.AST.SqlExpr,global::Miberia.AnsiSql.AST.SqlComma> arguments, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, 
        ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(character, lpar, arguments, rpar) ? character : default(global::Miberia.AnsiSql.AST.SqlKeyword),
                lpar, arguments, rpar
            ) {
        }


        [ExcludeFromCodeCoverage]
        protected TdCharacterFunction(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlKeyword character, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<global::Miberia.AnsiSql.AST.SqlExpr,global::Miberia.AnsiSql.AST.SqlComma> arguments, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
        : base(ref locationInfo, false) {
            var _ = TdCharacterFunction.InitToken;
            this.Character = character;
            this.Lpar = lpar;
            this.Arguments = arguments;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Forwards the caller's isError flag, unlike the location-only constructor below, which
        /// always passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCharacterFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            var _ = TdCharacterFunction.InitToken;
        }

        /// <summary>
        /// Text-only error form; NodeFactory uses it, as it does the location-only constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCharacterFunction(Sequence<PlainAtom> text) : base(text) {
            var _ = TdCharacterFunction.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCharacterFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            var _ = TdCharacterFunction.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdCharacterFunction(PlainAtom node) : base(node) {
            var _ = TdCharacterFunction.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return TdConstants.CharacterFunction; }
        }

        /// <summary>
        /// Slot 2 is filled by the sequence itself through Arguments.Fill rather than by slot.Fill,
        /// because the argument list is a Sequence and not a single node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Character);
                case 1: return slot.Fill(Lpar);
                case 2: return Arguments.Fill(ref slot);
                case 3: return slot.Fill(Rpar);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Counts the whole argument sequence as one slot, giving four slots, one per GetSlot case.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 4; }
        }



        [ExcludeFromCodeCoverage]
        public static Factory<TdCharacterFunction, Builder> Factory {
            // Created on first access and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null arguments value means keep the current sequence, so Copy cannot be used to drop
        /// the arguments. The keyword and parentheses are reused as they are.
        /// </summary>
        [ExcludeFromCodeCoverage( )]
        public TdCharacterFunction Copy(Sequence<global::Miberia.AnsiSql.AST.SqlExpr,global::Miberia.AnsiSql.AST.SqlComma> arguments = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        var result = TdEmit.Instance.CreateCharacterFunction(Character, Lpar,arguments ?? Arguments, Rpar);
        base.TrackCopy(result, trackerTokenSource);
        return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Uses the generic Apply overload for the sequence so its elements and comma
            // separators are processed with their own types.
            return TdEmit.Instance.CreateCharacterFunction(
            ctx.Apply(Character),
            ctx.Apply(Lpar),
            ctx.Apply<global::Miberia.AnsiSql.AST.SqlExpr,global::Miberia.AnsiSql.AST.SqlComma>(Arguments),
            ctx.Apply(Rpar)
            );
        }   

        /// <summary>
        /// Every node of this type returns the same TdLanguageServices.Instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => 
            TdLanguageServices.Instance;

        /// <summary>
        /// An explicit static constructor, so it runs before the first instance is created or any
        /// static member is used.
        /// </summary>
        static TdCharacterFunction() {
            InitToken = TdLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCharacterFunction, Builder> {
            protected override TdCharacterFunction CreateErrorNode(ref LocationInfo location) {
                return new TdCharacterFunction(locationInfo: ref location);
            }

            protected override TdCharacterFunction CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdCharacterFunction(text: text);
            }

            /// <summary>
            /// Seeds the builder with the node, so an unchanged build reproduces its arguments.
            /// </summary>
            public override Builder CreateBuilder(TdCharacterFunction node) {
                return new TdCharacterFunction.Builder(origin: node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export( typeof( ISerializerDelegate ) )]
        internal class Serializer : CompoundSerializer<TdCharacterFunction> {
            public override long Key => TdCharacterFunction.uniqueKey;

            /// <summary>
            /// The sequence writes itself with Serialize, and CreateObject reads it back with
            /// Sequence.Read at the same position. Changing the order would break deserialization.
            /// </summary>
            protected override void WriteChildren( TdCharacterFunction node, SerializerContext ctx ) {
                ctx.Write( node.Character );
                ctx.Write( node.Lpar );
                node.Arguments.Serialize(ctx);
                ctx.Write( node.Rpar );
            }

            /// <summary>
            /// Goes through the filler constructor, so deserialized nodes skip MemberValidation.
            /// </summary>
            protected override TdCharacterFunction CreateObject( SerializerContext ctx ) {
                return new TdCharacterFunction(
                    character: (global::Miberia.AnsiSql.AST.SqlKeyword) ctx.Read( ),
                    lpar: (global::Miberia.AnsiSql.AST.SqlPunctuator) ctx.Read( ),
                    arguments: Sequence<global::Miberia.AnsiSql.AST.SqlExpr,global::Miberia.AnsiSql.AST.SqlComma>.Read( ctx ),
                    rpar: (global::Miberia.AnsiSql.AST.SqlPunctuator) ctx.Read( )
, 0 );
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCharacterFunction> {
            /// <summary>
            /// The builder holds the arguments in two forms, a whole sequence or a sequence
            /// builder. When both exist, BuildImpl prefers the builder.
            /// </summary>
            private Sequence<global::Miberia.AnsiSql.AST.SqlExpr,global::Miberia.AnsiSql.AST.SqlComma> arguments;
            private SequenceBuilder<global::Miberia.AnsiSql.AST.SqlExpr,global::Miberia.AnsiSql.AST.SqlComma> argumentsBuilder;

            public Builder(TdCharacterFunction origin = null)
                : base(origin) {
                
                // Starts from the origin's sequence, so ArgumentsBuilder, when first used, is
                // seeded with it.
                if (origin != null) {arguments = origin.Arguments;}
            }
            
            public override int TypeId { get { return TdConstants.CharacterFunction; } }
            
            
            /// <summary>
            /// Created on first access from whatever arguments holds at that moment. For example,
            /// setting Arguments to x and then reading ArgumentsBuilder yields a builder seeded
            /// with x.
            /// </summary>
            public SequenceBuilder<global::Miberia.AnsiSql.AST.SqlExpr,global::Miberia.AnsiSql.AST.SqlComma> ArgumentsBuilder 
                => (argumentsBuilder ??= CreateSequenceBuilder<global::Miberia.AnsiSql.AST.SqlExpr,global::Miberia.AnsiSql.AST.SqlComma>(arguments));

            public Sequence<global::Miberia.AnsiSql.AST.SqlExpr,global::Miberia.AnsiSql.AST.SqlComma> Arguments {
                get { return arguments; }
                // Setting a whole sequence discards any sequence builder, so edits made through
                // ArgumentsBuilder before this set are lost. Null is not rejected here: with an
                // Origin it falls back to the origin's Arguments in Copy.
                set {
                    arguments = value;
                    base.SetModified();
                    argumentsBuilder = null;
                }
            }

            /// <summary>
            /// Picks the built sequence builder if one exists, or else the stored sequence. With an
            /// Origin, it copies the origin using CopyTrackerToken. Otherwise it emits a new node
            /// from the arguments and Comments, and converts any ArgumentNullException raised there
            /// into the exception from GetMissingMemberException.
            /// </summary>
            protected override TdCharacterFunction BuildImpl()
            {
                if ( Origin != null ) {
                    return Origin.Copy(
                        argumentsBuilder?.Build() ?? arguments,CopyTrackerToken
                    );
                }
                try {
                    return TdEmit.Instance.CharacterFunction(
                         argumentsBuilder?.Build() ?? arguments, Comments
                    );
                }
                catch ( System.ArgumentNullException e ) {
                    throw GetMissingMemberException( e );
                }
            }
        }
    }
}
