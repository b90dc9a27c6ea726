/*
 * Models a numeric literal with an optional leading sign as a syntax-tree node with two slots: the
 * Sign, held in an Option, and the required Literal kept by the SqlLiteralExpr base. The internal
 * constructors check only the literal for null, the protected ones build unchecked or error nodes,
 * and NodeFactory supplies error nodes and builders. Copy, Replace and the nested Serializer all
 * handle the sign before the literal. The Builder holds the sign either as a value or as a nested
 * builder so it can be edited before BuildImpl puts the node together.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents the script node 'SqlSignedNumericLiteral'
    /// </summary>
    public class SqlSignedNumericLiteral: SqlLiteralExpr
    {
        /// <summary>
        /// The name of the script node.
        /// </summary>
        public new const string NodeName = "SignedNumericLiteral";

        /// <summary>
        /// Created by the Factory property on first access and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key; each node type in this document has its own constant.
        /// </summary>
        private const long uniqueKey = 639276723486004706L;

        /// <summary>
        /// The node Sign.
        /// </summary>
        [First]
        public readonly Option<SqlSign> Sign;
        
        /// <summary>
        /// Only the literal is checked, since the sign may be absent; the method throws or returns
        /// true, never false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlLiteral literal)
        {
            string message = literal == null ? "Literal" : null;
            if (message != null)
                throw new ArgumentNullException(message, "SqlSignedNumericLiteral must not contain null members.");
            return true;
        }
        /// <summary>
        /// Validation runs in the initializer before the base constructor, so a null literal throws
        /// first; otherwise it returns true and the sign passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSignedNumericLiteral(Option<SqlSign> sign, SqlLiteral literal) : this(MemberValidation(literal) ? sign : default, literal, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlSignedNumericLiteral(Option<SqlSign> sign, SqlLiteral literal, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literal) ? sign : default, literal) { }

        /// <summary>
        /// Unchecked overload chosen by the filler int; the serializer uses it, so data read back
        /// gets no null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSignedNumericLiteral(Option<SqlSign> sign, SqlLiteral literal, int __filler) : base(
            literal, 0
        )
        {

            // Sign is assigned after the base constructor has stored the literal.
            Sign = sign;}
        [ExcludeFromCodeCoverage]
        protected SqlSignedNumericLiteral(ref LocationInfo locationInfo, Option<SqlSign> sign, SqlLiteral literal) : base(ref locationInfo, literal)
        {

            Sign = sign;}
        [ExcludeFromCodeCoverage]
        protected SqlSignedNumericLiteral(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlSignedNumericLiteral(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlSignedNumericLiteral(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlSignedNumericLiteral(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.SignedNumericLiteral; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 stays reserved for the sign whether or not one is present, so the literal is
            // always at index 1 and SlotCount stays 2.
            if (index == 0)
                return Sign.Fill(ref slot);
            if (index == 1)
                return slot.Fill(Literal);
            else
                throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        [ExcludeFromCodeCoverage]
        public static Factory<SqlSignedNumericLiteral, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSignedNumericLiteral, Builder>
        {
            protected override SqlSignedNumericLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSignedNumericLiteral(ref location);
            }

            protected override SqlSignedNumericLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSignedNumericLiteral(text);
            }

            public override Builder CreateBuilder(SqlSignedNumericLiteral node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Lets base-class code swap only the literal; the sign is kept because Copy gets no sign
        /// argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlLiteralExpr CopyLiteralExpr(SqlLiteral literal, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(literal: literal, trackerTokenSource: trackerTokenSource);
        }
        
        /// <summary>
        /// The nullable Option lets null mean keep the current sign, while any Option, even an
        /// empty one, replaces it: Copy(literal: x) keeps Sign and swaps in x, and passing an empty
        /// Option drops the sign.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlSignedNumericLiteral Copy(Option<SqlSign>? sign = null, SqlLiteral literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateSignedNumericLiteral(
                                (sign ?? Sign),
                                (literal ?? Literal));
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through ctx.Apply, sign first, and a new node is built from the
            // results.
            return SqlEmit.Instance.CreateSignedNumericLiteral(
                                    ctx.Apply(this.Sign),
                                    ctx.Apply(this.Literal));
        }
        
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SqlSignedNumericLiteral>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SqlSignedNumericLiteral node, SerializerContext ctx)
            {
                // The sign is written before the literal; CreateObject reads an Option<SqlSign>
                // first and then the literal, so the two orders must stay matched.
                node.Sign.Serialize(ctx);
                ctx.Write(node.Literal);
            }
            
            protected override SqlSignedNumericLiteral CreateObject(SerializerContext ctx)
            {
                return new SqlSignedNumericLiteral(Option<SqlSign>.Read(ctx), (SqlLiteral)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Represents a builder for the node type SqlSignedNumericLiteral.
        /// </summary>
        public class Builder : CompoundBuilder<SqlSignedNumericLiteral>
        {
            /// <summary>
            /// Seeds the builder from the origin: it takes the sign only when the origin has one
            /// and always takes the literal.
            /// </summary>
            public Builder(SqlSignedNumericLiteral origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Sign.HasValue)
                        this.sign.Value = origin.Sign.Value;
                    this.literal = origin.Literal;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.SignedNumericLiteral; }
            }
            /// <summary>
            /// Holds either a plain SqlSign value or a nested builder for it; BuildImpl prefers the
            /// nested builder's result.
            /// </summary>
            BaseBuilder.Member<SqlSign> sign;

            public SqlSign Sign
            {
                get
                {
                    return sign.Value; 
                }
                
                set { this.sign.SetValue(value, this); }
            }

            /// <summary>
            /// Returns the nested builder for the sign through GetBuilder with the given factory,
            /// which works on the sign field by reference.
            /// </summary>
            public TBuilder GetSignBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSign where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref sign);
            }

            public void SetSignBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSign
            {
                this.sign.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlSign> GetSignSlot()
            {
                // The static lambda returns the sign field by reference, so the proxy reads and
                // writes this builder's own member rather than a copy of it.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, SqlSign>(this, static (Builder builder) => ref builder.sign);
            }
            
            SqlLiteral literal;

            public SqlLiteral Literal
            {
                get { return literal; }
                set
                {
                    // Null is refused only for a builder without an origin; with an origin a null
                    // is stored and later handed to Copy, where it falls back to the origin's
                    // literal.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException("value", "Literal value can't be null.");
                    this.literal = value;
                    // Marks the builder as changed after every accepted assignment.
                    this.SetModified();
                }
            }
            
            protected override SqlSignedNumericLiteral BuildImpl()
            {
                // A nested sign builder, if any, is built first and wins over the stored value;
                // the result is wrapped with Option.New and passed explicitly, so Copy never falls
                // back to the origin's own sign.
                if (Origin != null)
                    return Origin.Copy(sign: Option.New(this.sign.Builder?.Build() ?? this.sign.Value), literal: this.literal, CopyTrackerToken);
                try
                {
                     // SqlEmit takes the literal first and the sign second, the reverse of the
                     // slot order; any ArgumentNullException it throws is rethrown as the
                     // missing-member exception.
                     return SqlEmit.Instance.SignedNumericLiteral(this.literal, this.sign.Builder?.Build() ?? this.sign.Value);
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
