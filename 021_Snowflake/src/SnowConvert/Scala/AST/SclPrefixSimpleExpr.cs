/*
 * Defines the concrete syntax-tree node for a prefix expression with exactly one child, an
 * SclSimpleExprBase held in the inherited Expr field. Public creation paths run MemberValidation
 * first, so a node built that way always has a non-null child. The slot methods expose that single
 * child at index 0. Copy and Replace build new nodes through SclEmit.Instance instead of mutating,
 * and the nested Builder edits the child and later either copies its origin node or emits a fresh
 * one. The serializer writes and reads the one child, and the Factory supplies error nodes and
 * builders.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.AST.Compound;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclPrefixSimpleExpr : SclPrefixExpr
    {
        public new const string NodeName = "PrefixSimpleExpr" ;

        #region Constructors

        /// <summary>Initializes a new instance of the type <see cref="SclPrefixSimpleExpr" /> as a placeholder for deserialization.</summary>
        /// <param name="__filler">Unused argument.</param>
        [ExcludeFromCodeCoverage]
        protected SclPrefixSimpleExpr(SclSimpleExprBase expr, int __filler) : base(expr, 0)
        {
        }

        /// <summary>
        /// Creates and ejects a new instance of <see cref="SclPrefixSimpleExpr" /> at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclPrefixSimpleExpr(SclSimpleExprBase expr, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(expr) ? expr : null)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected SclPrefixSimpleExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, SclSimpleExprBase expr)
            : base(ref locationInfo, expr)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected SclPrefixSimpleExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected internal SclPrefixSimpleExpr(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected internal SclPrefixSimpleExpr(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected SclPrefixSimpleExpr(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        #endregion Constructors

        /// <summary>
        /// Creates and ejects a new instance of <see cref="SclPrefixSimpleExpr" />.
        /// </summary>
        /// <param name="expr">Value for the property <see cref="Expr" /> on the new instance.</param>
        [ExcludeFromCodeCoverage]
        internal SclPrefixSimpleExpr(SclSimpleExprBase expr) : this(MemberValidation(expr) ? expr : null, 0)
        {
        }

        /// <summary>
        /// Returns true or throws, and is called inside the constructor chains' ternaries, so the
        /// check runs before any base constructor. The ": null" branch of those ternaries is never
        /// reached, because a null child throws here first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclSimpleExprBase expr)
        {
            // With a single member this is either "Expr" or null. It becomes the parameter name
            // reported by ArgumentNullException.
            string NullMember = expr == null ? "Expr" : null;

            if (NullMember != null) throw new ArgumentNullException(NullMember, "SclPrefixSimpleExpr must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.PrefixSimpleExpr;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid, which matches SlotCount of 1. For example, GetSlot(1, ...)
            // throws ArgumentException.
            switch (index)
            {
            case 0:
                return slot.Fill(Expr);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        static Factory133 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SclPrefixSimpleExpr, Builder> Factory => factory ?? (factory = new Factory133());

        [ExcludeFromCodeCoverage]
        private class Factory133 : Factory<SclPrefixSimpleExpr, Builder>
        {
            /// <summary>
            /// Goes through the constructor that passes isError true to the base, so the node is
            /// marked as an error node and has no child.
            /// </summary>
            protected override SclPrefixSimpleExpr CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SclPrefixSimpleExpr(ref location);
            }

            protected override SclPrefixSimpleExpr CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SclPrefixSimpleExpr(text);
            }

            public override Builder CreateBuilder(SclPrefixSimpleExpr node)
            {
                return new Builder(node);
            }
        }

        #region Copy
        /// <summary>
        /// Implements the abstract hook in SclPrefixExpr, so calling Copy through a base-typed
        /// reference ends up in the typed Copy below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SclPrefixExpr CopyPrefixExpr(SclSimpleExprBase expr, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(expr, trackerTokenSource);
        }

        /// <summary>
        /// Creates a copy of the current node and replaces the specified members.
        /// </summary>
        /// <param name="expr">Value for the property <see cref="Expr" /> on the new instance if it is not <b>null</b>; previous code otherwise.</param>
        [ExcludeFromCodeCoverage]
        public SclPrefixSimpleExpr Copy(SclSimpleExprBase expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current child. For example, Copy() yields a new node
            // wrapping the same Expr, and Copy(e) wraps e.
            var target = SclEmit.Instance.CreatePrefixSimpleExpr((expr ?? Expr));
            // The copy is passed to TrackCopy only after it has been created, with the optional
            // token source, which may be null.
            this.TrackCopy(target, trackerTokenSource);
            return target;
        }
        #endregion
        #region Compound

        /// <summary>
        /// Applies the specified replacements using the given context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to the single child and wraps the result in a new node.
            // The existing node is left unchanged.
            return SclEmit.Instance.CreatePrefixSimpleExpr(ctx.Apply(Expr));
        }
        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclPrefixSimpleExpr>
        {
            /// <summary>
            /// Exposes uniqueKey as this serializer's identifying key.
            /// </summary>
            public override long Key => SclPrefixSimpleExpr.uniqueKey;

            protected override void WriteChildren(SclPrefixSimpleExpr node, SerializerContext ctx)
            {
                // Writes exactly one child, and CreateObject reads exactly one back. The two must
                // stay in the same order and count.
                ctx.Write<SclSimpleExprBase>(node.Expr);
            }

            protected override SclPrefixSimpleExpr CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, which assigns Expr directly and skips
                // MemberValidation. A null read from the stream is therefore not rejected here.
                return new SclPrefixSimpleExpr((SclSimpleExprBase)ctx.Read(), 0);
            }
        }

        const long uniqueKey = 637644854241067675L;
        #endregion
        #region Builder

        /// <summary>
        /// Creates a builder of <see cref="SclPrefixSimpleExpr" /> instances using this node as seed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclPrefixSimpleExpr>
        {
            /// <summary>
            /// Internal member.
            /// </summary>
            private BaseBuilder.Member<SclSimpleExprBase> expr;

            [ExcludeFromCodeCoverage]
            public Builder(SclPrefixSimpleExpr origin = null) : base(origin)
            {

                // A builder seeded from an existing node starts with that node's child, while an
                // unseeded builder starts empty.
                if (origin != null)
                {
                    this.expr.Value = origin.Expr;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId
            {
                get { return SclConstants.PrefixSimpleExpr; }
            }

            public SclSimpleExprBase Expr
            {
                get { return this.expr.Value; }
                set
                {
                    // Null is always rejected here, whether or not the builder has an origin.
                    this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
                }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclSimpleExprBase
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Hands out a child builder bound to the expr member. The result is resolved later
                // through expr.GetValue() in BuildImpl.
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclSimpleExprBase
            {
                // Replaces the expr member with a nested builder that produces the child.
                this.expr.SetBuilder(builder, this);
            }

            public MemberProxy<SclSimpleExprBase> GetExprSlot()
            {
                // Returns a proxy over the expr member through a ref-returning lambda, so changes
                // made through the proxy reach this builder's field.
                return CreateMemberProxy<Builder, SclSimpleExprBase>(this, (node) => ref node.expr);
            }

            [ExcludeFromCodeCoverage]
            protected override SclPrefixSimpleExpr BuildImpl()
            {
                // With an origin, building is a copy. If expr.GetValue() yields null, Copy keeps
                // the origin's existing Expr.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(expr.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, a missing child makes the emit call throw
                    // ArgumentNullException. The catch turns that into the builder's
                    // missing-member exception.
                    return SclEmit.Instance.PrefixSimpleExpr(expr.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
