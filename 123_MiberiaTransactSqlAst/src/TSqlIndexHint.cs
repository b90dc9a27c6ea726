using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Option;
using static Miberia.AnsiSql.AST.Operator;

using ValueType = Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOperator>;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlIndexHint : TSqlTableHint
    {
        public const string NodeName = "IndexHint";

        private const long uniqueKey = 639276723842324891L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlIndexHint(SqlKeyword index, ValueType equal, SqlExpr expr)
            : this(MemberValidation(index, expr) ? index : null, equal, expr, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword index, SqlExpr expr)
        {
            // Index is checked first, so when both are null the exception names "Index" only.
            string message = index == null ? "Index" : expr == null ? "Expr" : null;
            if (message != null)
            {
                throw new System.ArgumentNullException(message, "" + "TSqlIndexHint must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only tells this unvalidated constructor apart from the public
        /// one with the same member types. The deserializer calls it directly, so loaded nodes skip
        /// the null check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlIndexHint(SqlKeyword index, ValueType equal, SqlExpr expr, int __filler) : base(0) {
            Index = index;
            Equal = equal;
            Expr = expr;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlIndexHint(SqlKeyword index, ValueType equal, SqlExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(index, expr) ? index : null, equal, expr) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlIndexHint(ref LocationInfo locationInfo, SqlKeyword index, ValueType equal, SqlExpr expr) : base(ref locationInfo, false) {
            Index = index;
            Equal = equal;
            Expr = expr;
        }

        /// <summary>
        /// Builds an empty node, possibly marked as an error, with no members set; Index, Equal and
        /// Expr stay null or default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlIndexHint(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlIndexHint(Sequence<PlainAtom> text)
            : base(text) {
            }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlIndexHint(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlIndexHint(PlainAtom node)
            : base(node) { }

        /// <summary>
        /// Returns a unique identifier value for this node type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return TSqlConstants.IndexHint; }
        }

        /// <summary>
        /// Returns the contents for the slot at the index specified.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // The slot order 0 Index, 1 Equal, 2 Expr must stay in step with SlotCount and with
            // the order the serializer writes children.
            switch (index) {
                case 0: return slot.Fill(Index);
                // Equal is an optional operator, so it fills its own slot and may leave it empty.
                case 1: return Equal.Fill(ref slot);
                case 2: return slot.Fill(Expr);
                default: throw new System.ArgumentException("" + "Index out of bounds");
            }
        }

        /// <summary>
        /// Returns the number of slots exposed for this node type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 3; }
        }

        public readonly SqlKeyword Index;

        public readonly ValueType Equal;

        public readonly SqlExpr Expr;

        /// <summary>
        /// Gets a factory that can be used 
        /// to create new instances of this type of node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TSqlIndexHint, Builder> Factory {
            // The factory is created lazily without locking, so two threads may each build one;
            // the instances behave the same.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlIndexHint, Builder> {
            protected override TSqlIndexHint CreateErrorNode(ref LocationInfo location) {
                return new TSqlIndexHint(ref location);
            }
            protected override TSqlIndexHint CreateErrorNode(Sequence<PlainAtom> text) {
                return new TSqlIndexHint(text);
            }
            public override Builder CreateBuilder(TSqlIndexHint node) {
                return new Builder(node);
            }

            /// <summary>
            /// Creates a factory that creates TSqlIndexHint nodes.
            /// </summary>
            public NodeFactory() { }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlIndexHint Copy(
            bool? equal = default,
            SqlExpr expr = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // Index is always kept from this node. A null equal keeps the current Equal, true
            // forces the "=" operator and false empties it. A null expr keeps the current Expr.
            var result = TSqlEmit.Instance.CreateIndexHint(
                Index,
                equal.HasValue ? equal.Value ? (ValueType)(SqlOperator)Miberia.AnsiSql.AST.Operator.Equal : (ValueType)Option.Empty : Equal,
                expr ?? Expr
            );
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return TSqlEmit.Instance.CreateIndexHint(ctx.Apply(Index), ctx.Apply(Equal), ctx.Apply(Expr));
        }

        /// <summary>
        /// Custom serializer that writes <see cref="TSqlIndexHint"/> nodes to the binary format specified by the AST's implementation of the <see cref="ISerializerDelegate"/> abstraction.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : TSqlIndexHint.CompoundSerializer<TSqlIndexHint>
        {
            /// <summary>
            /// Gets an unique number to distinctively identify the compound supported by this serializer.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Children are written as Index, Equal, Expr, and CreateObject reads them back in that
            /// same order; changing one without the other corrupts loading.
            /// </summary>
            protected override void WriteChildren(TSqlIndexHint node, SerializerContext ctx)
            {
                ctx.Write(node.Index);
                node.Equal.Serialize(ctx);
                ctx.Write(node.Expr);
            }

            protected override TSqlIndexHint CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so null members read from the stream are
                // accepted as they are.
                return new TSqlIndexHint((SqlKeyword)ctx.Read(), ValueType.Read(ctx), (SqlExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Represents a builder of TSqlIndexHint nodes. TSqlIndexHint nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlIndexHint>
        {
            /// <summary>
            /// Constructs a TSqlIndexHint builder. 
            /// </summary>
            public Builder(TSqlIndexHint origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // The builder keeps only whether an "=" was present, not the operator itself;
                    // an origin with no Equal leaves equal null. Index is not copied into the
                    // builder.
                    if (origin.Equal.HasValue)
                    {
                        equal = origin.Equal.HasValue;
                    }
                    expr.Value = origin.Expr;
                }
            }

            /// <summary>
            /// Returns a unique identifier for this type of node.
            /// </summary>
            public override int TypeId
            {
                get { return TSqlConstants.IndexHint; }
            }

            private bool? equal;

            /// <summary>
            /// Gets or sets Equal property.
            /// </summary>
            public bool? Equal
            {
                get
                {
                    return equal;
                }
                set
                {
                    equal = value;
                    SetModified();
                }
            }

            BaseBuilder.Member<SqlExpr> expr;

            /// <summary>
            /// Gets or sets Expr property.
            /// </summary>
            public SqlExpr Expr
            {
                get
                {
                    return expr.Value;
                }
                set
                {
                    // Null is rejected here so a missing Expr shows up on assignment rather than
                    // at build time.
                    expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a builder for the Expr slot.
            /// </summary>
            /// <typeparam name="TNode">Type of node.</typeparam>
            /// <typeparam name="TBuilder">Type of builder.
            /// Should derive from <see cref="BaseBuilder"/> and implement <see cref="IAstBuilder{TNode}"/>.</typeparam>
            /// <param name="factory">Factory to create the builder.</param>
            /// <returns>A builder for the corresponding slot for the node.</returns>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
            
            /// <summary>
            /// Sets an IBuilder instance for the Expr slot.
            /// </summary>
            /// <typeparam name="TNode">Type of node.</typeparam>
            /// <param name="builder">Any class implementing <see cref="IAstBuilder{TNode}"/> and derived from <see cref="BaseBuilder"/>.</param>
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
                => expr.SetBuilder((IAstBuilder<SqlExpr>)builder, this);

            /// <summary>
            /// Returns a delegate to get/set the member Expr.
            /// </summary>
            /// <returns>A member proxy instance with access to the member and its builder.</returns>
            public MemberProxy<SqlExpr> GetExprSlot()
                => CreateMemberProxy(this, (TSqlIndexHint.Builder builder) => ref builder.expr);

            /// <summary>
            /// Implementation of AST building.
            /// </summary>
            /// <returns>The new node being built.</returns>
            protected override TSqlIndexHint BuildImpl()
            {
                // With an origin the build is a Copy: a null equal or Expr keeps the origin's
                // values, and Index always comes from the origin.
                if (Origin != null)
                {
                    return Origin.Copy(equal, expr.GetValue(), base.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a missing member surfaces as ArgumentNullException from
                    // the emitter and is turned into the builder's missing-member exception.
                    return TSqlEmit.Instance.IndexHint(expr.GetValue(), equal, base.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

        }
    }
}
