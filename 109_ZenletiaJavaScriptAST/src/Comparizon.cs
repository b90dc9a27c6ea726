/*
 * Defines two syntax-tree node types for JavaScript equality comparisons, one for equals and one
 * for not-equals, each made of a left expression, an operator atom and a right expression.
 * Public-facing constructors null-check all three children before passing them to the shared
 * binary-operation base, while the serializer and error-recovery paths use constructors that skip
 * the check. New nodes are produced through JSEmit, either directly, by Copy and Replace, or by a
 * nested Builder that gathers the two operands. Each type also has a lazily created NodeFactory
 * for error nodes and builders, and a serializer that writes and reads the three children in a
 * fixed order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Zenletia.JavaScript.AST
{
    #region Equal to
    /// <summary>
    /// Represents the JavaScript instruction 'Equals-To'.
    /// </summary>
    public class JSEql
        : JSBinaryOperation
    {
        /// <summary>
        /// Name of this node kind; JSNotEql has its own NodeName.
        /// </summary>
        public const string NodeName = "Eql";
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type to the serializer through Serializer.Key, so it must differ
        /// from JSNotEql's key.
        /// </summary>
        private const long uniqueKey = 635931956084336116L;

        #region Accessing properties

        /// <summary>
        /// Gets an <see cref="JSOperator"/> as the operator expression that represents
        /// the equals comparison.
        /// </summary>
        public JSOperator EqualsOp
        {
            // Returns the base class's Operator, so this is only a type-specific name for the same
            // atom.
            get { return Operator; }
        }

        /// <summary>
        /// Puts the comparison at equality precedence, which is the same level JSNotEql reports.
        /// </summary>
        public override Precedence Precedence
        {
            get { return Precedence.Equality; }
        }
        #endregion

        /// <summary>
        /// Validating constructor. MemberValidation either throws or returns true, so the ternary
        /// always forwards the original left operand, and the check runs before any base
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSEql(JSExpr left, JSOperator @operator, JSExpr right)
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
        {
        }

        /// <summary>
        /// Checks the children in the order left, operator, right and reports only the first null
        /// one. For example, a non-null left with a null operator throws with parameter name
        /// "Operator", even if right is also null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right)
        {
            string memberName = left is null ? "Left" : @operator is null ? "Operator" : right is null ? "Right" : null;
            if (memberName != null) throw new ArgumentNullException(memberName, "JSEql must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unvalidated constructor. Only the extra int parameter sets it apart from the internal
        /// validating overload, and the deserializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSEql(JSExpr left, JSOperator @operator, JSExpr right, int __filler)
            : base(left, @operator, right, 0)
        {
        }

        /// <summary>
        /// Validating overload that also records a source location. The check again runs first, in
        /// the argument to the chained constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSEql(JSExpr left, JSOperator @operator, JSExpr right, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
        {
        }

        /// <summary>
        /// Unvalidated counterpart of the location-taking constructor, reached only after
        /// MemberValidation has passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSEql(ref Zenletia.Common.AST.LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right)
            : base(ref locationInfo, left, @operator, right)
        {
        }

        /// <summary>
        /// Passes an explicit error flag and location to the base, without any children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSEql(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms. NodeFactory uses it when a parse yields text but
        /// no structure.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSEql(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-only error node. It always passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSEql(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSEql(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Numeric type id. Builder.TypeId returns the same constant, so a builder and the nodes it
        /// makes agree.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return JSConstants.Eql; }
        }

        /// <summary>
        /// Exposes the children by position: 0 is Left, 1 is Operator and 2 is Right. This order
        /// must match SlotCount and the order the serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Zenletia.Common.AST.ICompound)Left);
                case 1:
                    return slot.Fill((Zenletia.Common.AST.Atom)Operator);
                case 2:
                    return slot.Fill((Zenletia.Common.AST.ICompound)Right);
                // Every index outside 0 to 2 fails here instead of returning a slot.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Has to equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<JSEql, Builder> Factory
        {
            // Creates the NodeFactory on first access and keeps it in the static field for later
            // calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Sends the base class's untyped copy request to Copy, so a copy made through the base
        /// type stays a JSEql.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override JSBinaryOperation CopyBinaryOperation(JSExpr left, JSExpr right, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right, trackerTokenSource);
        }

        /// <summary>
        /// Second base-class copy hook, routed to the same Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1(JSExpr left, JSExpr right, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right, trackerTokenSource);
        }

        /// <summary>
        /// A null argument keeps the current child. For example, Copy(right: x) gives Left == x?
        /// no: it gives a node whose Left is this node's Left and whose Right is x. A child can't
        /// be cleared through this method, and the operator atom is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSEql Copy(JSExpr left = null, JSExpr right = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            JSEql copy = JSEmit.Instance.CreateEql(left ?? Left, Operator, right ?? Right);
            // Links the new node to this one through the optional tracker source before it is
            // returned.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs the replacer on all three children, operator included, and builds a new node
            // from the results through JSEmit.
            return JSEmit.Instance.CreateEql(ctx.Apply<JSExpr>(Left), ctx.Apply<JSOperator>(Operator), ctx.Apply<JSExpr>(Right));
        }

        /// <summary>
        /// Provides the error nodes and builders for Factory. Each error node is built with one of
        /// the error constructors above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<JSEql, Builder>
        {
            protected override JSEql CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new JSEql(ref location);
            }

            protected override JSEql CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new JSEql(text);
            }

            public override Builder CreateBuilder(JSEql node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as a serializer delegate, so a composition container can find it
        /// without a direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<JSEql>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the children in slot order. CreateObject must read them back in exactly this
            /// sequence.
            /// </summary>
            protected override void WriteChildren(JSEql node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<JSExpr>(node.Left);
                ctx.Write<JSOperator>(node.Operator);
                ctx.Write<JSExpr>(node.Right);
            }

            protected override JSEql CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments from left to right, so the three reads return left,
                // operator and right in the order they were written. The unvalidated constructor
                // is used, so no null check runs here.
                JSEql node = new JSEql((JSExpr)ctx.Read(), (JSOperator)ctx.Read(), (JSExpr)ctx.Read(), 0);
                return node;
            }
        }

        /// <summary>
        /// Mutable form of the node. It holds only the two operands; the operator comes from the
        /// origin when copying, and from JSEmit otherwise.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<JSEql>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<JSExpr> left;
            private Zenletia.Common.AST.BaseBuilder.Member<JSExpr> right;

            /// <summary>
            /// With an origin, both operand members start out holding the origin's children, so a
            /// caller changes only what it sets.
            /// </summary>
            public Builder(JSEql origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId
            {
                get { return JSConstants.Eql; }
            }

            public JSExpr Left
            {
                get { return left.Value; }
                // Rejects null straight away, so a missing operand shows up at the assignment
                // rather than at build time.
                set { left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this); }
            }

            /// <summary>
            /// Returns a nested builder for the left operand, created by the given factory and
            /// stored in the left member.
            /// </summary>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<JSExpr, TNode, TBuilder>(factory, ref left);
            }

            /// <summary>
            /// Attaches an existing builder as the source of the left operand. The cast widens it
            /// to a JSExpr builder.
            /// </summary>
            public void SetLeftBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : JSExpr
            {
                left.SetBuilder((Zenletia.Common.AST.IAstBuilder<JSExpr>)builder, this);
            }

            /// <summary>
            /// Returns a proxy that reads and writes the left member by reference through the
            /// lambda, and not through a copy of the struct field.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<JSExpr> GetLeftSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, JSExpr>(this, builder => ref builder.left);
            }

            public JSExpr Right
            {
                get { return right.Value; }
                set { right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this); }
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<JSExpr, TNode, TBuilder>(factory, ref right);
            }

            public void SetRightBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : JSExpr
            {
                right.SetBuilder((Zenletia.Common.AST.IAstBuilder<JSExpr>)builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<JSExpr> GetRightSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, JSExpr>(this, builder => ref builder.right);
            }

            /// <summary>
            /// If an origin exists, the node is rebuilt with Copy, keeping the origin's operator.
            /// If a GetValue result is null, Copy falls back to the origin's child.
            /// </summary>
            protected override JSEql BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, JSEmit makes a fresh node from the operands and any
                    // comments attached to the builder.
                    return JSEmit.Instance.Eql(left.GetValue(), right.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null operand surfaces here as an ArgumentNullException, which is turned
                    // into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
    #endregion

    #region Not Equal
    /// <summary>
    /// Represents the JavaScript instruction 'Not Equals'.
    /// </summary>
    public class JSNotEql
        : JSBinaryOperation
    {
        /// <summary>
        /// Name of this node kind, separate from JSEql's.
        /// </summary>
        public const string NodeName = "NotEql";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer key for not-equals nodes. It must not match JSEql's key, or the two types
        /// could not be told apart in a stream.
        /// </summary>
        private const long uniqueKey = 635931956084346118L;

        #region Accessing properties

        /// <summary>
        /// Gets an <see cref="JSOperator"/> as the operator expression that represents
        /// the not equals comparison.
        /// </summary>
        public JSOperator NotEquals
        {
            // Gives the shared Operator under a not-equals-specific name.
            get { return Operator; }
        }

        /// <summary>
        /// Same precedence as equals, so mixed chains such as a == b != c rely on associativity,
        /// not on precedence.
        /// </summary>
        public override Precedence Precedence
        {
            get { return Precedence.Equality; }
        }
        #endregion

        /// <summary>
        /// Validates before anything is stored. The ternary always forwards left, because
        /// MemberValidation throws rather than returning false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSNotEql(JSExpr left, JSOperator @operator, JSExpr right)
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
        {
        }

        /// <summary>
        /// Reports the first null child in the order left, operator, right, naming it in the
        /// exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right)
        {
            string memberName = left is null ? "Left" : @operator is null ? "Operator" : right is null ? "Right" : null;
            if (memberName != null) throw new ArgumentNullException(memberName, "JSNotEql must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unvalidated path, told apart from the validating constructor only by the unused int
        /// argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSNotEql(JSExpr left, JSOperator @operator, JSExpr right, int __filler)
            : base(left, @operator, right, 0)
        {
        }

        /// <summary>
        /// Location-aware validating constructor. The check runs inside the chained argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSNotEql(JSExpr left, JSOperator @operator, JSExpr right, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSNotEql(ref Zenletia.Common.AST.LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right)
            : base(ref locationInfo, left, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSNotEql(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JSNotEql(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node carrying only a location, with the error flag forced to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSNotEql(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSNotEql(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Not-equals type id, also returned by Builder.TypeId.
            get { return JSConstants.NotEql; }
        }

        /// <summary>
        /// Slot 0 is Left, 1 is Operator and 2 is Right, matching SlotCount and the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Zenletia.Common.AST.ICompound)Left);
                case 1:
                    return slot.Fill((Zenletia.Common.AST.Atom)Operator);
                case 2:
                    return slot.Fill((Zenletia.Common.AST.ICompound)Right);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<JSNotEql, Builder> Factory
        {
            // Lazily creates and caches this type's NodeFactory.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Keeps copies made through the base class typed as JSNotEql.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override JSBinaryOperation CopyBinaryOperation(JSExpr left, JSExpr right, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1(JSExpr left, JSExpr right, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right, trackerTokenSource);
        }

        /// <summary>
        /// Operands left null are taken from this node, and the operator is always kept. The copy
        /// is made with CreateNotEql and then tracked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSNotEql Copy(JSExpr left = null, JSExpr right = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            JSNotEql copy = JSEmit.Instance.CreateNotEql(left ?? Left, Operator, right ?? Right);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Builds the replacement from all three children, each passed through the replacer
            // context.
            return JSEmit.Instance.CreateNotEql(ctx.Apply<JSExpr>(Left), ctx.Apply<JSOperator>(Operator), ctx.Apply<JSExpr>(Right));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<JSNotEql, Builder>
        {
            protected override JSNotEql CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new JSNotEql(ref location);
            }

            protected override JSNotEql CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new JSNotEql(text);
            }

            public override Builder CreateBuilder(JSNotEql node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// MEF export that makes this serializer discoverable, as with JSEql.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<JSNotEql>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(JSNotEql node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<JSExpr>(node.Left);
                ctx.Write<JSOperator>(node.Operator);
                ctx.Write<JSExpr>(node.Right);
            }

            /// <summary>
            /// Reads left, operator and right in the order WriteChildren wrote them, then builds
            /// the node without validation.
            /// </summary>
            protected override JSNotEql CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                JSNotEql node = new JSNotEql((JSExpr)ctx.Read(), (JSOperator)ctx.Read(), (JSExpr)ctx.Read(), 0);
                return node;
            }
        }

        /// <summary>
        /// Builder for not-equals nodes. Like the equals builder, it stores only the operands.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<JSNotEql>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<JSExpr> left;
            private Zenletia.Common.AST.BaseBuilder.Member<JSExpr> right;

            public Builder(JSNotEql origin = null)
                : base(origin)
            {
                // Seeds both operands from the origin so that an unchanged builder rebuilds the
                // same children.
                if (origin is not null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId
            {
                get { return JSConstants.NotEql; }
            }

            public JSExpr Left
            {
                get { return left.Value; }
                // Null is refused at assignment time.
                set { left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this); }
            }

            public TBuilder GetLeftBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<JSExpr, TNode, TBuilder>(factory, ref left);
            }

            public void SetLeftBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : JSExpr
            {
                left.SetBuilder((Zenletia.Common.AST.IAstBuilder<JSExpr>)builder, this);
            }

            /// <summary>
            /// Returns a proxy over the left member, captured by reference.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<JSExpr> GetLeftSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, JSExpr>(this, builder => ref builder.left);
            }

            public JSExpr Right
            {
                get { return right.Value; }
                set { right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this); }
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<JSExpr, TNode, TBuilder>(factory, ref right);
            }

            public void SetRightBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : JSExpr
            {
                right.SetBuilder((Zenletia.Common.AST.IAstBuilder<JSExpr>)builder, this);
            }

            /// <summary>
            /// Returns a proxy over the right member, captured by reference.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<JSExpr> GetRightSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, JSExpr>(this, builder => ref builder.right);
            }

            /// <summary>
            /// Copies from the origin when there is one. Otherwise it asks JSEmit for a fresh
            /// not-equals node, and a null operand is rethrown as a missing-member error.
            /// </summary>
            protected override JSNotEql BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return JSEmit.Instance.NotEql(left.GetValue(), right.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
    #endregion
}
