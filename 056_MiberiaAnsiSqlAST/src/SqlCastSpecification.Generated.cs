/*
 * Defines the parse-tree node for an ANSI SQL CAST specification, which holds six children: the
 * CAST keyword, the opening parenthesis, the operand, the AS keyword, the target and the closing
 * parenthesis. Its internal constructors null-check every child before storing it. Its protected
 * constructors store children as given, or build error nodes from a location or from raw text.
 * Tree walkers reach the children through GetSlot in source order, and the serializer writes and
 * reads them in that same order. Copy, Replace and the nested Builder make new nodes through
 * SqlEmit and never change an existing one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlCastSpecification: SqlCast
    {
        /// <summary>
        /// The children are kept in source order, and GetSlot, the serializer and Replace all use
        /// this same order, so any change must be made in all of them together.
        /// </summary>
        public readonly SqlKeyword Cast;
        public readonly SqlPunctuator Lpar;
        public readonly SqlCastOperand CastOperand;
        public readonly SqlKeyword Aas;
        public readonly SqlCastTarget Target;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "CastSpecification";

        /// <summary>
        /// The Factory property creates this on first access, and later calls reuse it.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The nested Serializer returns this as its Key, which identifies this node type.
        /// </summary>
        private const long uniqueKey = 639276723485716964;

        /// <summary>
        /// This is the validating constructor. MemberValidation runs inside the chained call before
        /// any field is set and throws ArgumentNullException for the first null child it finds. It
        /// returns true only when all six children are present, so cast is passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCastSpecification(SqlKeyword cast, SqlPunctuator lpar, SqlCastOperand castOperand, SqlKeyword aas, SqlCastTarget target, SqlPunctuator rpar) : this(MemberValidation(cast, lpar, castOperand, aas, target, rpar) ? cast : null, lpar, castOperand, aas, target, rpar, default(int))
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword cast, SqlPunctuator lpar, SqlCastOperand castOperand, SqlKeyword aas, SqlCastTarget target, SqlPunctuator rpar)
        {
            if (cast == null) throw new System.ArgumentNullException(SqlCast.NodeName, "SqlCastSpecification must not contain null members.");
            if (lpar == null) throw new System.ArgumentNullException("Lpar", "SqlCastSpecification must not contain null members.");
            if (castOperand == null) throw new System.ArgumentNullException("CastOperand", "SqlCastSpecification must not contain null members.");
            if (aas == null) throw new System.ArgumentNullException("Aas", "SqlCastSpecification must not contain null members.");
            if (target == null) throw new System.ArgumentNullException("Target", "SqlCastSpecification must not contain null members.");
            if (rpar == null) throw new System.ArgumentNullException("Rpar", "SqlCastSpecification must not contain null members.");
            return true;
        }

        /// <summary>
        /// This constructor does no validation. The unused __filler parameter only gives it a
        /// signature that differs from the validating constructor with the same six children, and
        /// the serializer calls it with default(int).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCastSpecification(SqlKeyword cast, SqlPunctuator lpar, SqlCastOperand castOperand, SqlKeyword aas, SqlCastTarget target, SqlPunctuator rpar, int __filler) : base(default(int))
        {
            this.Cast = cast;
            this.Lpar = lpar;
            this.CastOperand = castOperand;
            this.Aas = aas;
            this.Target = target;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Works like the first constructor, with the same null checks, but also records the source
        /// location for the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCastSpecification(SqlKeyword cast, SqlPunctuator lpar, SqlCastOperand castOperand, SqlKeyword aas, SqlCastTarget target, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cast, lpar, castOperand, aas, target, rpar) ? cast : null, lpar, castOperand, aas, target, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCastSpecification(ref LocationInfo locationInfo, SqlKeyword cast, SqlPunctuator lpar, SqlCastOperand castOperand, SqlKeyword aas, SqlCastTarget target, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Cast = cast;
            this.Lpar = lpar;
            this.CastOperand = castOperand;
            this.Aas = aas;
            this.Target = target;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Builds a node with no children, and the caller decides whether it is flagged as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCastSpecification(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses it for text-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCastSpecification(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds a childless node that is always flagged as an error; NodeFactory uses it for
        /// location-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCastSpecification(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCastSpecification(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CastSpecification;

        /// <summary>
        /// Maps a child index to its field, with 0 for Cast through 5 for Rpar, which matches
        /// SlotCount of 6. Any other index, including a negative one, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Cast);
                case 1: return slot.Fill(this.Lpar);
                case 2: return slot.Fill(this.CastOperand);
                case 3: return slot.Fill(this.Aas);
                case 4: return slot.Fill(this.Target);
                case 5: return slot.Fill(this.Rpar);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlCastSpecification, SqlCastSpecification.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only the operand and target can be replaced, and a null argument keeps the current
        /// child, so Copy() with no arguments gives a node with the same six children. The keywords
        /// and parentheses are always reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCastSpecification Copy(SqlCastOperand castOperand = null, SqlCastTarget target = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SqlEmit.Instance.CreateCastSpecification(this.Cast, this.Lpar, castOperand ?? this.CastOperand, this.Aas, target ?? this.Target, this.Rpar);
            // Records the new node as a copy of this one, using the given token source.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Applies the replacer context to each of the six children and builds a new node from the
        /// results, so this node is left as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => SqlEmit.Instance.CreateCastSpecification(ctx.Apply(this.Cast), ctx.Apply(this.Lpar), ctx.Apply(this.CastOperand), ctx.Apply(this.Aas), ctx.Apply(this.Target), ctx.Apply(this.Rpar));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCastSpecification, SqlCastSpecification.Builder>
        {
            protected override SqlCastSpecification CreateErrorNode(ref LocationInfo location) => new SqlCastSpecification(ref location);

            protected override SqlCastSpecification CreateErrorNode(Sequence<PlainAtom> text) => new SqlCastSpecification(text);

            public override SqlCastSpecification.Builder CreateBuilder(SqlCastSpecification node) => new SqlCastSpecification.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<SqlCastSpecification>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in slot order. CreateObject reads them back and casts them in
            /// the same order, so both methods must stay in step.
            /// </summary>
            protected override void WriteChildren(SqlCastSpecification node, SerializerContext ctx)
            {
                ctx.Write(node.Cast);
                ctx.Write(node.Lpar);
                ctx.Write(node.CastOperand);
                ctx.Write(node.Aas);
                ctx.Write(node.Target);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// This goes through the unvalidated constructor, so a deserialized node does not get
            /// the null checks.
            /// </summary>
            protected override SqlCastSpecification CreateObject(SerializerContext ctx) => new SqlCastSpecification((SqlKeyword) ctx.Read(), (SqlPunctuator) ctx.Read(), (SqlCastOperand) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlCastTarget) ctx.Read(), (SqlPunctuator) ctx.Read(), default(int));
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SqlCastSpecification>
        {
            /// <summary>
            /// With an origin, the builder starts from the origin's operand and target. BuildImpl
            /// later copies the origin, which keeps its keyword and punctuation tokens.
            /// </summary>
            public Builder(SqlCastSpecification origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.castOperand.Value = origin.CastOperand;
                    this.target.Value = origin.Target;
                }
            }

            public override int TypeId => SqlConstants.CastSpecification;

            private Member<SqlCastOperand> castOperand;
            public SqlCastOperand CastOperand
            {
                get => this.castOperand.Value;
                // A null value throws at once, so once set, the member can never go back to null
                // through this property.
                set => this.castOperand.SetValue(value ?? throw new System.ArgumentNullException("value", "CastOperand value can't be null."), this);
            }
            public TBuilder GetCastOperandBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlCastOperand where TBuilder: BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.castOperand);

            /// <summary>
            /// This overload uses the operand type's own Factory. The target has only the form that
            /// takes a factory.
            /// </summary>
            public SqlCastOperand.Builder GetCastOperandBuilder() => GetCastOperandBuilder(SqlCastOperand.Factory);

            public void SetCastOperandBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlCastOperand => this.castOperand.SetBuilder(builder, this);

            /// <summary>
            /// The lambda returns the member field by reference, so the proxy reads and writes this
            /// builder's own operand member.
            /// </summary>
            public MemberProxy<SqlCastOperand> GetCastOperandSlot() => CreateMemberProxy(this, b => ref b.castOperand);

            private Member<SqlCastTarget> target;
            public SqlCastTarget Target
            {
                get => this.target.Value;
                set => this.target.SetValue(value ?? throw new System.ArgumentNullException("value", "Target value can't be null."), this);
            }
            public TBuilder GetTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlCastTarget where TBuilder: BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.target);

            public void SetTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlCastTarget => this.target.SetBuilder(builder, this);

            public MemberProxy<SqlCastTarget> GetTargetSlot() => CreateMemberProxy(this, b => ref b.target);

            /// <summary>
            /// With an origin, the node is built through Origin.Copy and passes on the builder's
            /// copy-tracker token. Without an origin, SqlEmit.CastSpecification makes the node from
            /// the operand, the target and the builder's comments.
            /// </summary>
            protected override SqlCastSpecification BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.castOperand.GetValue(), this.target.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.CastSpecification(
                        this.castOperand.GetValue(), this.target.GetValue(), 
                        this.Comments
                    );
                }
                catch (System.ArgumentNullException e)
                {
                    // Any ArgumentNullException from SqlEmit is turned into the builder's
                    // missing-member exception before it is thrown.
                    throw GetMissingMemberException(e);
                }
            }
        }
        
    }
}
