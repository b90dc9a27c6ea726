/*
 * Represents a starred expression as three children held in slots 0 to 2: an optional backslash
 * punctuator, a star operator and the expression. The internal constructors validate Star and Expr
 * inside the constructor initializer. BackSlash is an Option that may be empty and is not checked.
 * Copy, Replace and the serializer all keep the three children in that order, and the serializer
 * must read them back in the order it writes them. The Builder edits only the backslash flag and
 * the expression; when it has an origin it builds through Origin.Copy, which carries the origin's
 * Star over unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Definition of the Python node StarredExpr.
    /// Children:
    /// Decisions:
    /// Others: 
    /// 1: BackSlash?
    /// 2: Star
    /// 3: Expr
    /// </summary>
    [RulePascalCase]
    public class PyStarredExpr : PyCompound
    {
        /// <summary>
        /// Empty when no backslash is present; GetSlot and the serializer handle the empty case
        /// through the Option's own Fill and Serialize.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<PyPunctuator> BackSlash;
        public readonly PyOperator Star;
        public readonly PyExpr Expr;

        public const string NodeName = "StarredExpr";

        private static Factory274 factory;
        private const long uniqueKey = 638309936253120080L;

        public override string GetName()
        {
            // The name comes from the expression, not from the star operator.
            return Expr.GetName();
        }

        /// <summary>
        /// Checks Star first and then Expr, so when both are null the exception names Star.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyOperator star, PyExpr expr)
        {
            if (star == null) {
                throw new ArgumentNullException("Star", "PyStarredExpr must not contain null members.");
            }
            if (expr == null) {
                throw new ArgumentNullException("Expr", "PyStarredExpr must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Once validation returns true, the ternary passes backSlash through unchanged; its
        /// default branch is never reached because MemberValidation throws instead of returning
        /// false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyStarredExpr(Zenletia.Common.AST.Option<PyPunctuator> backSlash, PyOperator star, PyExpr expr) : this(MemberValidation(star, expr) ? backSlash : default, star, expr, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyStarredExpr(Zenletia.Common.AST.Option<PyPunctuator> backSlash, PyOperator star, PyExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(star, expr) ? backSlash : default, star, expr) { }

        /// <summary>
        /// The filler int separates this unvalidated overload from the internal ones;
        /// Serializer.CreateObject uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarredExpr(Zenletia.Common.AST.Option<PyPunctuator> backSlash, PyOperator star, PyExpr expr, int __filler) // This order of arguments is used by the factory
            : base(0)
        {
            BackSlash = backSlash;
            Star = star;
            Expr = expr;
        }

        /// <summary>
        /// This constructor must not be called directly as it may change from one version to another.
        /// You must instantiate this node using the <see cref="PyEmit"/> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarredExpr(ref LocationInfo locationInfo, Zenletia.Common.AST.Option<PyPunctuator> backSlash, PyOperator star, PyExpr expr)
            : base(ref locationInfo, false)
        {
            BackSlash = backSlash;
            Star = star;
            Expr = expr;
        }

        /// <summary>
        /// Sets only the location and the error flag; all three children stay at their defaults.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarredExpr(ref LocationInfo locationInfo, bool isError) : base(ref  locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw text by Factory274.CreateErrorNode; no children are set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyStarredExpr(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Location-only error node: passes true as the error flag and is used by
        /// Factory274.CreateErrorNode.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyStarredExpr(ref LocationInfo locationInfo) : base(ref  locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarredExpr(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Same constant as Builder.TypeId.
            get { return PyConstants.StarredExpr; }
        }

        /// <summary>
        /// Returns the i-th slot of this node. Fills the given slot accordingly.
        /// <remarks>Used internally by Zenletia.Common.AST classes.</remarks>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Slot 0 is filled through the Option, which covers the case of no backslash. Star
                // and Expr take slots 1 and 2, and SlotCount must stay 3 to match.
                case 0: return BackSlash.Fill(ref slot);
                case 1: return slot.Fill(Star);
                case 2: return slot.Fill(Expr);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Returns the number of slots on this node.
        /// <remarks>Used internally by Zenletia.Common.AST classes.</remarks>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Gets the type that provides factory services for this node.
        /// <remarks>Used by Zenletia.Common.AST.Factory classes.</remarks>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyStarredExpr, Builder> Factory
        {
            // Factory274 is created on first access and reused afterwards.
            get { return factory ?? (factory = new Factory274()); }
        }

        /// <summary>
        /// backSlash is a three-way choice: null keeps this node's BackSlash, true puts in
        /// Punctuator.BackSlash, and false makes it Option.Empty. For example, Copy(false) on a
        /// node with a backslash yields one without it. Star is always kept, and a null expr keeps
        /// the current Expr.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyStarredExpr Copy(bool? backSlash = null, PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newCopy = (PyEmit.Instance.CreateStarredExpr(
                            backSlash.HasValue ? (backSlash.Value) ? (Zenletia.Common.AST.Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : (Zenletia.Common.AST.Option<PyPunctuator>)Zenletia.Common.AST.Option.Empty : this.BackSlash,
                            this.Star,
                            expr ??
                            this.Expr));
            TrackCopy(newCopy, trackerTokenSource);
            return newCopy;
        }

        /// <summary>
        /// Gets a clone of this instance replacing the given node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // All three children go through ctx.Apply in slot order before a new node is created,
            // so Star can be replaced here even though Copy never changes it.
            return PyEmit.Instance.CreateStarredExpr(
                ctx.Apply(this.BackSlash),
                ctx.Apply(this.Star),
                ctx.Apply(this.Expr));
        }

        //------------------------------------------------------------
        // Class factory
        //------------------------------------------------------------

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory274 : Zenletia.Common.AST.Factory<PyStarredExpr, PyStarredExpr.Builder> //This node child of its Language node
        {
            protected override PyStarredExpr CreateErrorNode(ref LocationInfo location)
            {
                return new PyStarredExpr(ref location);
            }

            protected override PyStarredExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyStarredExpr(text);
            }

            public override Builder CreateBuilder(PyStarredExpr node)
            {
                return new Builder(node);
            }
        }

        //------------------------------------------------------------
        // Serialization
        //------------------------------------------------------------
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyStarredExpr>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PyStarredExpr node, SerializerContext ctx)
            {
                // The Option writes itself so that an empty backslash can be recorded.
                // CreateObject reads it back first with Option.Read, then Star, then Expr.
                node.BackSlash.Serialize(ctx);
                ctx.Write(node.Star);
                ctx.Write(node.Expr);
            }
            
            protected override PyStarredExpr CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so no null check runs on the Star and Expr read
                // back and no location is set.
                return new PyStarredExpr(Zenletia.Common.AST.Option<PyPunctuator>.Read(ctx), (PyOperator)ctx.Read(), (PyExpr)ctx.Read(), 0);
            }
        }

        //------------------------------------------------------------
        // Builder
        //------------------------------------------------------------
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PyStarredExpr>
        {
            /// <summary>
            /// Null means keep the origin's backslash when copying; true or false forces it on or
            /// off.
            /// </summary>
            private bool? backSlash;
            /// <summary>
            /// Holds the expression as a value or a nested builder; the builder has no member for
            /// Star.
            /// </summary>
            private BaseBuilder.Member<PyExpr> expr;

            public Builder(PyStarredExpr origin = null) : base(origin)
            {
                if (origin != null) {
                    // Only a present backslash is recorded, as true. An origin without one leaves
                    // the flag null, which Copy treats as keeping the empty option.
                    if (origin.BackSlash.HasValue) {
                        backSlash = (origin.BackSlash.HasValue);
                    }
                    // Preloads Expr so an untouched builder copies the origin's expression.
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.StarredExpr; }
            }

            public bool? BackSlash
            {
                get { return backSlash; }
                // Calls SetModified on every assignment, including null and the same value.
                set { backSlash = value; SetModified(); }
            }
            public PyExpr Expr
            {
                get { return expr.Value; }
                // Null is refused at once with ArgumentNullException; SetValue also receives this
                // builder.
                set { expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                // Obtains a builder for Expr from the given factory through GetBuilder, so the
                // nested expression can be edited before Build.
                return GetBuilder(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
            {
                expr.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<PyExpr> GetExprSlot()
            {
                // The static lambda returns the expr field by reference, so the proxy works on
                // this builder's member rather than a copy.
                return CreateMemberProxy<PyStarredExpr.Builder, PyExpr>(this, static builder => ref builder.expr);
            }

            protected override PyStarredExpr BuildImpl()
            {
                // With an origin, the node is rebuilt by Copy, which keeps the origin's Star and
                // applies the flag and the expression; the builder's Comments are not passed on
                // this path. For example, an origin without a backslash plus BackSlash set to true
                // gives Copy(true, ...), which adds Punctuator.BackSlash.
                if (Origin != null) {
                    return Origin.Copy(backSlash, expr.GetValue(), CopyTrackerToken);
                }
                try {
                    // Without an origin, the expression, the nullable flag and this builder's
                    // Comments go to PyEmit.StarredExpr; the builder supplies no Star.
                    return PyEmit.Instance.StarredExpr(expr.GetValue(), backSlash, this.Comments);
                }
                catch (ArgumentNullException ane) {
                    // An ArgumentNullException from reading Expr or creating the node is rethrown
                    // as the builder's missing-member exception. The origin path above lies
                    // outside this try.
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
