/*
 * Defines a syntax-tree node for a CalcType construct, made of a keyword, an opening punctuator, a
 * literal and a closing punctuator. The validating constructors reject null children before any
 * field is set. GetSlot exposes the four children by position, and the nested Serializer writes
 * and reads them in that same order. Copy and Replace never change a node; they build a new one
 * through TdEmit. The Builder lets only the literal be changed and produces its result either by
 * copying an origin node or by emitting a fresh node.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Sql.Ast {
    /// <summary>
    /// All four children are readonly, so any change produces a new instance through Copy, Replace
    /// or Builder.
    /// </summary>
    public class TdCalcType : TdCompound {
        public const string NodeName = "CalcType";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723623609750L;
        public readonly TdKeyword Calctype;
        public readonly global::Miberia.AnsiSql.AST.SqlPunctuator Lpar;
        public readonly global::Miberia.AnsiSql.AST.SqlLiteral QuotedString;
        public readonly global::Miberia.AnsiSql.AST.SqlPunctuator Rpar;

        /// <summary>
        /// Creates a TdCalcType node.
        /// </summary>
        /// <returns>The new TdCalcType node</returns>
        [ExcludeFromCodeCoverage]
        internal TdCalcType(TdKeyword calctype, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlLiteral quotedString, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
            : this(
                MemberValidation(calctype, lpar, quotedString, rpar) ? calctype : default(TdKeyword),
                lpar, quotedString, rpar
            , 0) {
        }

        /// <summary>
        /// Runs as an argument in the constructor chain, so the null check happens before the
        /// protected constructor assigns any field. It returns true only so it can sit in the
        /// conditional expression. If several members are null, the first in declaration order is
        /// reported; for example, with lpar and rpar both null, the exception names Lpar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword calctype, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlLiteral quotedString, global::Miberia.AnsiSql.AST.SqlPunctuator rpar ) {
            var nullArg =
                calctype == null ? nameof(Calctype) :
                lpar == null ? nameof(Lpar) :
                quotedString == null ? nameof(QuotedString) :
                rpar == null ? nameof(Rpar) :
                null;
            if (nullArg != null)
                throw new System.ArgumentNullException(nullArg, "TdCalcType must not contain null members.");
            return true;
        }

        /// <summary>
        /// Creates a TdCalcType node.
        /// </summary>
        /// <returns>The new TdCalcType node</returns>
        [ExcludeFromCodeCoverage]
        protected TdCalcType(TdKeyword calctype, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlLiteral quotedString, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
        : base(0) {
            // This filler-int constructor does not validate. The int only separates its signature
            // from the validating four-argument constructor, and Serializer.CreateObject reaches
            // it by passing 0.
            this.Calctype = calctype;
            this.Lpar = lpar;
            this.QuotedString = quotedString;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Does the same null check as the first constructor, and also records the source location
        /// and passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCalcType(TdKeyword calctype, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlLiteral quotedString, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, 
        ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(calctype, lpar, quotedString, rpar) ? calctype : default(TdKeyword),
                lpar, quotedString, rpar
            ) {
        }


        [ExcludeFromCodeCoverage]
        protected TdCalcType(ref LocationInfo locationInfo, TdKeyword calctype, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlLiteral quotedString, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
        : base(ref locationInfo, false) {
            this.Calctype = calctype;
            this.Lpar = lpar;
            this.QuotedString = quotedString;
            this.Rpar = rpar;
        }

        /// <summary>
        /// The location-only and text-only constructors below set no children; NodeFactory uses
        /// them for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCalcType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal TdCalcType(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// Passes isError true, so nodes built here are marked as errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCalcType(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected TdCalcType(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return TdConstants.CalcType; }
        }

        /// <summary>
        /// Index 0 to 3 maps to Calctype, Lpar, QuotedString and Rpar in declaration order; any
        /// other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Calctype);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(QuotedString);
                case 3: return slot.Fill(Rpar);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 4; }
        }



        [ExcludeFromCodeCoverage]
        public static Factory<TdCalcType, Builder> Factory {
            // Created on first access and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only the literal can be swapped; passing null keeps the current QuotedString, and the
        /// keyword and parentheses are reused. TrackCopy links the result to this node, using the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage( )]
        public TdCalcType Copy(global::Miberia.AnsiSql.AST.SqlLiteral quotedString = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        var result = TdEmit.Instance.CreateCalcType(Calctype, Lpar,quotedString ?? QuotedString, Rpar);
        base.TrackCopy(result, trackerTokenSource);
        return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies the replacer context to each child in slot order and emits a new node from
            // the results.
            return TdEmit.Instance.CreateCalcType(
            ctx.Apply(Calctype),
            ctx.Apply(Lpar),
            ctx.Apply(QuotedString),
            ctx.Apply(Rpar)
            );
        }   

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCalcType, Builder> {
            protected override TdCalcType CreateErrorNode(ref LocationInfo location) {
                return new TdCalcType(locationInfo: ref location);
            }

            protected override TdCalcType CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdCalcType(text: text);
            }

            /// <summary>
            /// Seeds the builder with the given node, so building without changes copies it.
            /// </summary>
            public override Builder CreateBuilder(TdCalcType node) {
                return new TdCalcType.Builder(origin: node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export( typeof( ISerializerDelegate ) )]
        internal class Serializer : CompoundSerializer<TdCalcType> {
            public override long Key => TdCalcType.uniqueKey;

            /// <summary>
            /// Write order must match the read order in CreateObject; otherwise children would be
            /// cast to the wrong types.
            /// </summary>
            protected override void WriteChildren( TdCalcType node, SerializerContext ctx ) {
                ctx.Write( node.Calctype );
                ctx.Write( node.Lpar );
                ctx.Write( node.QuotedString );
                ctx.Write( node.Rpar );
            }

            /// <summary>
            /// Each Read is cast to the type its position was written with.
            /// </summary>
            protected override TdCalcType CreateObject( SerializerContext ctx ) {
                return new TdCalcType(
                    calctype: (TdKeyword) ctx.Read( ),
                    lpar: (global::Miberia.AnsiSql.AST.SqlPunctuator) ctx.Read( ),
                    quotedString: (global::Miberia.AnsiSql.AST.SqlLiteral) ctx.Read( ),
                    rpar: (global::Miberia.AnsiSql.AST.SqlPunctuator) ctx.Read( )
, 0 );
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCalcType> {
            /// <summary>
            /// The literal is the only child a builder can edit; the keyword and parentheses come
            /// from Origin or from TdEmit.
            /// </summary>
            private global::Miberia.AnsiSql.AST.SqlLiteral quotedString;

            public Builder(TdCalcType origin = null)
                : base(origin) {
                
                // Starts from the origin's literal, so leaving QuotedString untouched reproduces
                // it.
                if (origin != null) {quotedString = origin.QuotedString;}
            }
            
            public override int TypeId { get { return TdConstants.CalcType; } }
            
            
            public global::Miberia.AnsiSql.AST.SqlLiteral QuotedString {
                get { return quotedString; }
                set {
                    // Null is rejected only when there is no Origin. With an Origin, null flows
                    // into Copy, where quotedString ?? QuotedString falls back to the origin's
                    // literal.
                    if ( Origin == null && value == null )
                        throw new System.ArgumentNullException( nameof(value), "QuotedString value can't be null." );
                    quotedString = value;
                    base.SetModified();
                }
            }

            /// <summary>
            /// With an Origin, copies it with the edited literal and CopyTrackerToken. Otherwise it
            /// emits a new node from the literal and Comments, and any ArgumentNullException raised
            /// there, for example when QuotedString was never set, is turned into the exception
            /// from GetMissingMemberException.
            /// </summary>
            protected override TdCalcType BuildImpl()
            {
                if ( Origin != null ) {
                    return Origin.Copy(
                        quotedString,CopyTrackerToken
                    );
                }
                try {
                    return TdEmit.Instance.CalcType(
                         quotedString, Comments
                    );
                }
                catch ( System.ArgumentNullException e ) {
                    throw GetMissingMemberException( e );
                }
            }
        }
    }
}
