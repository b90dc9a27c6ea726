/*
 * Defines an SQL syntax-tree node that holds exactly one SqlExpr child and is one kind of
 * TdExprOrNameAsterisk. Normal nodes come from the validating internal constructors, TdEmit, the
 * lazily cached Factory or the nested Builder. Error nodes carry a location or raw text instead of
 * a child. The Serializer writes and reads the single child, and GetSlot, Copy and Replace expose
 * it or rebuild the node around it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

using Generated = Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdExpr : TdExprOrNameAsterisk
    {
        /// <summary>
        /// The only child: slot 0 in GetSlot and the one value the Serializer writes. Error-node
        /// constructors never assign it, so it stays null there.
        /// </summary>
        public readonly SqlExpr Expr;
        /// <summary>
        /// Hides the base NodeName, and MemberValidation uses it as the parameter name of its
        /// ArgumentNullException.
        /// </summary>
        public new const string NodeName = "Expr";
        #region Constructors

        /// <summary>
        /// MemberValidation either throws on null or returns true, so the conditional always passes
        /// expr on to the unvalidated filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdExpr(SqlExpr expr)
            : this(MemberValidation(expr) ? expr : null,0)
        {

        }

		/// <summary>
		/// Runs the same null check, then stores expr and the location through the protected
		/// constructor, which passes isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
        #pragma warning disable IDE0060
        internal TdExpr(SqlExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(expr) ? expr : null)
        {

        }
        #pragma warning restore IDE0060
        #endregion

        #region Factory

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        public static Factory<Generated.TdExpr, Generated.TdExpr.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Supplies the node-specific parts the generic Factory needs: error nodes from a location
        /// or from raw text, and a Builder seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Generated.TdExpr, Generated.TdExpr.Builder>
        {
            protected override Generated.TdExpr CreateErrorNode(ref LocationInfo location)
            {
                return new Generated.TdExpr(ref location);
            }

            protected override Generated.TdExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Generated.TdExpr(text);
            }

            public override Generated.TdExpr.Builder CreateBuilder(Generated.TdExpr node)
            {
                return new Generated.TdExpr.Builder(node);
            }
        }
        #endregion

        #region Validations
        /// <summary>
        /// Returns true or throws, never false, which lets it run inside the constructor
        /// initializers above before any field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlExpr expr)
        {
            var invalidMember = expr == null ? NodeName : null;
            if (invalidMember != null) 
            {
                throw new ArgumentNullException(invalidMember, "TdExpr must not contain null members.");
            }
            return true;
        }
        #endregion

        #region Serialization

        /// <summary>
        /// Returned as the Serializer's Key to tag TdExpr records.
        /// </summary>
        private const long uniqueKey = 639276723624043929L;

        /// <summary>
        /// The Export attribute makes this serializer discoverable through MEF composition as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Generated.TdExpr>
        {
            public override long Key { get { return Generated.TdExpr.uniqueKey; } }

            protected override void WriteChildren(Generated.TdExpr node, SerializerContext ctx)
            {
                // Writes exactly one child, so CreateObject must read exactly one, in the same
                // order.
                ctx.Write(node.Expr);
            }

            protected override Generated.TdExpr CreateObject(SerializerContext ctx)
            {
                // Casts the read object to SqlExpr, which throws InvalidCastException for any
                // other type, and builds through the filler constructor, so MemberValidation is
                // not run here.
                return new Generated.TdExpr((SqlExpr)ctx.Read(),0);
            }
        }
        #endregion

        #region AST implementation
        /// <summary>
        /// The int parameter only keeps this signature distinct from the validating
        /// TdExpr(SqlExpr); its value is ignored and base always receives 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdExpr(SqlExpr expr, int __filler)
            : base(0)
        {
            Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        protected TdExpr(ref LocationInfo locationInfo, SqlExpr expr)
            : base(ref locationInfo, false)
        {
            Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        protected TdExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal TdExpr(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// Error-node constructor used by NodeFactory: it passes isError true and leaves Expr null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected TdExpr(PlainAtom node) : base(node) {}


        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.Expr; } }

        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Expr);
            else throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }


        /// <summary>
        /// A null expr argument keeps the current Expr, so Copy() clones the node and Copy(e) swaps
        /// in e. The new node comes from TdEmit and is then passed to TrackCopy with the optional
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Generated.TdExpr Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateExpr(expr ?? Expr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from whatever ctx.Apply returns for the single child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateExpr(
                    ctx.Apply(Expr));
        }

        #endregion
        #region Builder
        /// <summary>
        /// Mutable counterpart of TdExpr: it keeps the child in a Member that can be given a value
        /// or a nested builder, and BuildImpl turns that into a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Generated.TdExpr>
        {
            Member<SqlExpr> expr;

            /// <summary>
            /// Seeding from origin means an untouched builder rebuilds the same child.
            /// </summary>
            public Builder(Generated.TdExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId { get { return TdConstants.Expr; } }

            public SqlExpr Expr
            {
                get { return expr.Value; }
                // Null is rejected with ArgumentNullException before SetValue runs, so this setter
                // cannot clear the member.
                set { expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
            }
            /// <summary>
            /// Hands the supplied factory and this builder's member, by reference, to GetBuilder.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                expr.SetBuilder(builder: builder, owner: this);
            }

            public MemberProxy<SqlExpr> GetExprSlot()
            {
                // The ref-returning accessor gives the proxy access to this builder's own expr
                // field rather than a copy of it.
                return CreateMemberProxy(this, accessor: (Builder builder) => ref builder.expr);
            }

            /// <summary>
            /// With an origin, the result is Origin.Copy with the current member value and this
            /// builder's CopyTrackerToken; otherwise TdEmit creates a new node.
            /// </summary>
            protected override Generated.TdExpr BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(expr.GetValue(), this.CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.Expr(expr.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    // Any ArgumentNullException from construction is replaced by the exception
                    // GetMissingMemberException builds from it.
                    throw GetMissingMemberException(e);
                }
            }

        }
        #endregion
    }
}
