/*
 * Defines two syntax-tree node types for binary comparisons, greater-than and less-than, each
 * holding a left expression, an operator and a right expression that it gets from
 * InfExprBinaryOperation. There are three ways to make a node. Internal constructors reject null
 * members. A nested Builder edits left and right, then builds through InfExprEmit or by copying
 * its origin. A NodeFactory, created on first use, also produces error nodes. Each type's
 * Serializer writes the three children in a fixed order and reads them back in that order into a
 * constructor that skips null checks. The two classes match line for line apart from names,
 * messages, keys, constants and the InfExprEmit calls they make.
 */
namespace Snowflake.SnowConvert.InfExpr.AST
{
    /// <summary>
    /// Comparison node whose Operator is the greater-than operator; its children are laid out as
    /// Left, Operator, Right in GetSlot, WriteChildren and Replace alike.
    /// </summary>
    public class InfExprGreaterThan : InfExprBinaryOperation
    {
        public const string NodeName = "GreaterThan";

        /// <summary>
        /// Alias for the inherited Operator, named after the node kind so callers can read the
        /// operator as GreaterThan.
        /// </summary>
        public InfExprOperator GreaterThan
        {
            get
            {
                return this.Operator;
            }
        }

        /// <summary>
        /// Validating constructor: MemberValidation runs inside the ternary, so the null check
        /// happens before the base constructor receives any argument. The method either returns
        /// true, passing left through, or throws, so the null branch is never taken. The trailing 0
        /// selects the protected four-argument overload below.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfExprGreaterThan(
            global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression left, global::Snowflake.SnowConvert.InfExpr.AST.InfExprOperator @operator, global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression right)
            : this(
                MemberValidation(
            left, @operator, right)
                    ? left
                    : null, @operator, right, 0)
        {
        }

        /// <summary>
        /// Checks left, operator and right in that order and throws ArgumentNullException naming
        /// the first null one; for example, a non-null left with both operator and right null
        /// reports "Operator", not "Right". It returns true only so it can sit inside a
        /// constructor-initializer expression.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression left, global::Snowflake.SnowConvert.InfExpr.AST.InfExprOperator @operator, global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression right)
        {
            var argument = left == null
                ? "Left"
                : @operator == null
                    ? "Operator"
                    : right == null
                        ? "Right"
                        : null;
            if (argument != null)
            {
                throw new global::System.ArgumentNullException(argument, "InfExprGreaterThan must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked constructor: the int parameter carries no data and only gives this overload a
        /// signature distinct from the internal three-argument one. The Serializer calls it, so
        /// deserialized nodes are built without MemberValidation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfExprGreaterThan(
            global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression left, global::Snowflake.SnowConvert.InfExpr.AST.InfExprOperator @operator, global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression right, int __filler)
            : base(left, @operator, right, 0)
        {
        }

        /// <summary>
        /// Same validation step as the three-argument constructor, but the location is forwarded to
        /// the protected location-first overload; the location sits last here and first there,
        /// which keeps the two signatures apart.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfExprGreaterThan(
            global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression left, global::Snowflake.SnowConvert.InfExpr.AST.InfExprOperator @operator, global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression right, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : this(
            ref locationInfo,
            MemberValidation(
            left, @operator, right)
                    ? left
                    : null, @operator, right)
        {
        }

        /// <summary>
        /// Unchecked counterpart that hands location and children straight to the base constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfExprGreaterThan(
            ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression left, global::Snowflake.SnowConvert.InfExpr.AST.InfExprOperator @operator, global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression right)
            : base(ref locationInfo, left, @operator, right)
        {
        }

        /// <summary>
        /// Passes the error flag through as given, unlike the one-argument location constructor
        /// below, which always sets it to true.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfExprGreaterThan(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node constructor from a raw text sequence; NodeFactory's text overload of
        /// CreateErrorNode calls it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal InfExprGreaterThan(
            global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: isError is always passed as true. NodeFactory's location
        /// overload of CreateErrorNode calls it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal InfExprGreaterThan(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single PlainAtom through the base constructor; no member checks run.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfExprGreaterThan(global::Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Type id taken from InfExprConstants; the Builder's TypeId returns the same constant.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return global::Snowflake.SnowConvert.InfExpr.AST.InfExprConstants.GreaterThan;
            }
        }

        /// <summary>
        /// Maps slot indexes to children: 0 is Left, 1 is Operator, 2 is Right. Any other index,
        /// negatives and 3 included, throws ArgumentException, so these cases must stay in step
        /// with SlotCount.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Left);
                case 1:
                    return slot.Fill(this.Operator);
                case 2:
                    return slot.Fill(this.Right);
                default:
                    throw new global::System.ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Three slots, matching the three cases GetSlot handles.
                return 3;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<global::Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan,
            global::Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan.Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on first access and keeps it in the static field, so
                // later reads return that same instance.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Both base copy hooks forward to Copy, so a caller holding the node as its base type
        /// still gets an InfExprGreaterThan back.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override global::Snowflake.SnowConvert.InfExpr.AST.InfExprBinaryOperation CopyBinaryOperation(global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression left, global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression right, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right, trackerTokenSource);
        }

        /// <summary>
        /// Second base hook, for the generic form of the binary operation; it forwards to Copy in
        /// the same way.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override global::Snowflake.SnowConvert.InfExpr.AST.InfExprBinaryOperation<global::Snowflake.SnowConvert.InfExpr.AST.InfExprOperator> CopyBinaryOperationʾ1(global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression left, global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression right, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right, trackerTokenSource);
        }

        /// <summary>
        /// Builds a new node through InfExprEmit. A null argument means keep the current child, and
        /// the operator always comes from this node. For example, Copy(right: x) yields the same
        /// Left, the same Operator and x on the right. Because null means keep, Copy cannot clear a
        /// child. TrackCopy then receives the result and the token source, which defaults to null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfExprGreaterThan Copy(
            InfExprExpression left = null,
            InfExprExpression right = null,
            global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res =
                global::Snowflake.SnowConvert.InfExpr.AST.InfExprEmit.Instance.CreateGreaterThan(left ?? this.Left, this.Operator, right ?? this.Right);
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// Unlike Copy, runs all three children through ctx.Apply, the operator included, before
        /// creating the new node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return global::Snowflake.SnowConvert.InfExpr.AST.InfExprEmit.Instance.CreateGreaterThan(ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Right));
        }

        /// <summary>
        /// Backing field for Factory; it stays null until Factory is first read.
        /// </summary>
        private static global::Zenletia.Common.AST.Factory<global::Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan,
            global::Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan.Builder> factory;

        /// <summary>
        /// Type-specific factory: builds error nodes through the location and text constructors,
        /// and builders that start from an existing node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<global::Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan,
            global::Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan.Builder>
        {
            protected override global::Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan CreateErrorNode(
                ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new global::Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan(ref location);
            }

            protected override global::Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan CreateErrorNode(
                global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new global::Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan(text);
            }

            /// <summary>
            /// The builder is seeded with the node as its origin, so its BuildImpl copies that node
            /// instead of emitting a fresh one.
            /// </summary>
            public override global::Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan.Builder CreateBuilder(
                global::Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan node)
            {
                return new global::Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan.Builder(node);
            }
        }

        // A field for that contains the unique, cross-versions, id for the type of the node
        private const long uniqueKey = 639276723443510686L;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(
            typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<global::Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan>
        {
            public override long Key
            {
                // Returns this type's uniqueKey; the LessThan serializer reports a different key.
                get { return global::Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan.uniqueKey; }
            }

            /// <summary>
            /// Writes Left, Operator, Right in this order; CreateObject reads them back in the same
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(
                global::Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            protected override Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan CreateObject(
                global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three ctx.Read calls consume Left,
                // Operator and Right in the order WriteChildren wrote them. The trailing 0 picks
                // the unchecked constructor, so no null check runs on read. A value that does not
                // match its cast type throws InvalidCastException.
                return new InfExprGreaterThan((global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression)ctx.Read(), (global::Snowflake.SnowConvert.InfExpr.AST.InfExprOperator)ctx.Read(), (global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable form of the node: holds Left and Right, set directly or through nested builders,
        /// and produces a node in BuildImpl. The operator is not stored here; it comes from the
        /// origin when copying, and the path without an origin passes no operator to InfExprEmit.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<global::Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan>
        {
            /// <summary>
            /// Member slots for the two children; the Left and Right getters read their Value,
            /// while BuildImpl reads them through GetValue().
            /// </summary>
            private global::Zenletia.Common.AST.BaseBuilder.Member<global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression> left;

            private global::Zenletia.Common.AST.BaseBuilder.Member<global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression> right;

            /// <summary>
            /// With an origin, copies its Left and Right into the member slots, so a child that is
            /// not replaced carries over. Without one, both members start unset.
            /// </summary>
            public Builder(global::Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.left.Value = origin.Left;
                    this.right.Value = origin.Right;
                }
            }

            // Gets the ID of the type being built.
            public override int TypeId
            {
                get { return global::Snowflake.SnowConvert.InfExpr.AST.InfExprConstants.GreaterThan; }
            }

            public global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression Left
            {
                get
                {
                    return this.left.Value;
                }

                set
                {
                    // Rejects null with an ArgumentNullException named "value" before SetValue is
                    // reached; this builder is passed along with the value.
                    this.left.SetValue(value ?? throw new global::System.ArgumentNullException("value", "Left value can't be null."), this);
                }
            }

            public TBuilder GetLeftBuilder<TNode, TBuilder>(
                global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Passes the left field by reference to the base GetBuilder, so that call can read
                // and update the field itself rather than a copy.
                return GetBuilder(factory, ref this.left);
            }

            public void SetLeftBuilder<TNode>(
                global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression
            {
                // Attaches a child builder to the left member instead of a finished node, passing
                // this builder along.
                left.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression> GetLeftSlot()
            {
                // The lambda returns a ref to the left field, so the proxy reaches the field held
                // in this builder rather than a copy of its value.
                return CreateMemberProxy<InfExprGreaterThan.Builder, InfExprExpression>(this, o => ref o.left);
            }

            public global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression Right
            {
                get
                {
                    return this.right.Value;
                }

                set
                {
                    // Right mirrors Left: null is refused, and the nested builder, slot proxy and
                    // setter below all target the right field.
                    this.right.SetValue(value ?? throw new global::System.ArgumentNullException("value", "Right value can't be null."), this);
                }
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(
                global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.right);
            }

            public void SetRightBuilder<TNode>(
                global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression
            {
                right.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression> GetRightSlot()
            {
                return CreateMemberProxy<InfExprGreaterThan.Builder, InfExprExpression>(this, o => ref o.right);
            }

            protected override global::Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan BuildImpl()
            {
                // Built from an existing node: delegates to Origin.Copy, which keeps the origin's
                // operator and treats a null from GetValue() as keeping the origin's child on that
                // side.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.left.GetValue(), this.right.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    // No origin: emits a fresh node from the two children and the builder's
                    // Comments; Comments is used only on this path, not when copying an origin.
                    return global::Snowflake.SnowConvert.InfExpr.AST.InfExprEmit.Instance.
                        GreaterThan(this.left.GetValue(), this.right.GetValue(), this.Comments);
                }
                catch (global::System.ArgumentNullException e)
                {
                    // An ArgumentNullException from the emitter is rethrown as the exception
                    // GetMissingMemberException builds from it, so a missing child surfaces as
                    // that exception rather than the raw one.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

    /// <summary>
    /// Less-than comparison node, built the same way as InfExprGreaterThan; only its name,
    /// constants, key, messages and InfExprEmit calls differ.
    /// </summary>
    public class InfExprLessThan : InfExprBinaryOperation
    {
        public const string NodeName = "LessThan";

        /// <summary>
        /// Alias for the inherited Operator under the less-than name.
        /// </summary>
        public InfExprOperator LessThan
        {
            get
            {
                return this.Operator;
            }
        }

        /// <summary>
        /// Runs MemberValidation before any base constructor call; the method returns true or
        /// throws, so left is passed through unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfExprLessThan(
            global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression left, global::Snowflake.SnowConvert.InfExpr.AST.InfExprOperator @operator, global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression right)
            : this(
                MemberValidation(
            left, @operator, right)
                    ? left
                    : null, @operator, right, 0)
        {
        }

        /// <summary>
        /// The first null wins in the order Left, Operator, Right: with only right null the
        /// exception names "Right", and with all three null it names "Left".
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression left, global::Snowflake.SnowConvert.InfExpr.AST.InfExprOperator @operator, global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression right)
        {
            var argument = left == null
                ? "Left"
                : @operator == null
                    ? "Operator"
                    : right == null
                        ? "Right"
                        : null;
            if (argument != null)
            {
                throw new global::System.ArgumentNullException(argument, "InfExprLessThan must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked overload that the Serializer calls; the int only separates its signature from
        /// the validating one.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfExprLessThan(
            global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression left, global::Snowflake.SnowConvert.InfExpr.AST.InfExprOperator @operator, global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression right, int __filler)
            : base(left, @operator, right, 0)
        {
        }

        /// <summary>
        /// Validating overload with a location; after MemberValidation passes, it forwards to the
        /// location-first unchecked constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfExprLessThan(
            global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression left, global::Snowflake.SnowConvert.InfExpr.AST.InfExprOperator @operator, global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression right, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : this(
            ref locationInfo,
            MemberValidation(
            left, @operator, right)
                    ? left
                    : null, @operator, right)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfExprLessThan(
            ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression left, global::Snowflake.SnowConvert.InfExpr.AST.InfExprOperator @operator, global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression right)
            : base(ref locationInfo, left, @operator, right)
        {
        }

        /// <summary>
        /// Forwards the given error flag unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfExprLessThan(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Text-based error node, created by NodeFactory's text overload.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal InfExprLessThan(
            global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error; NodeFactory uses it for error nodes at a location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal InfExprLessThan(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfExprLessThan(global::Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Type id from InfExprConstants.LessThan, the same constant the Builder reports as TypeId.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return global::Snowflake.SnowConvert.InfExpr.AST.InfExprConstants.LessThan;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            // Same slot layout as GreaterThan: 0 is Left, 1 is Operator, 2 is Right; an index
            // below 0 or above 2 throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Left);
                case 1:
                    return slot.Fill(this.Operator);
                case 2:
                    return slot.Fill(this.Right);
                default:
                    throw new global::System.ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases GetSlot accepts.
                return 3;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<global::Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan,
            global::Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan.Builder> Factory
        {
            get
            {
                // Created once on first read, then reused through the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Routes the base copy hook to the typed Copy so the concrete type is kept.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override global::Snowflake.SnowConvert.InfExpr.AST.InfExprBinaryOperation CopyBinaryOperation(global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression left, global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression right, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right, trackerTokenSource);
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override global::Snowflake.SnowConvert.InfExpr.AST.InfExprBinaryOperation<global::Snowflake.SnowConvert.InfExpr.AST.InfExprOperator> CopyBinaryOperationʾ1(global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression left, global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression right, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right, trackerTokenSource);
        }

        /// <summary>
        /// Null arguments keep the current children, and the operator is never replaced; Copy()
        /// with no arguments makes a new node with the same Left, Operator and Right, then passes
        /// it to TrackCopy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfExprLessThan Copy(
            InfExprExpression left = null,
            InfExprExpression right = null,
            global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res =
                global::Snowflake.SnowConvert.InfExpr.AST.InfExprEmit.Instance.CreateLessThan(left ?? this.Left, this.Operator, right ?? this.Right);
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// Applies ctx to every child, the operator included, then creates a new less-than node
        /// from the results.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return global::Snowflake.SnowConvert.InfExpr.AST.InfExprEmit.Instance.CreateLessThan(ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Right));
        }

        private static global::Zenletia.Common.AST.Factory<global::Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan,
            global::Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan.Builder> factory;

        /// <summary>
        /// Creates less-than error nodes, and builders seeded with an existing node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<global::Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan,
            global::Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan.Builder>
        {
            protected override global::Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan CreateErrorNode(
                ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new global::Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan(ref location);
            }

            protected override global::Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan CreateErrorNode(
                global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new global::Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan(text);
            }

            public override global::Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan.Builder CreateBuilder(
                global::Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan node)
            {
                return new global::Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan.Builder(node);
            }
        }

        // A field for that contains the unique, cross-versions, id for the type of the node
        private const long uniqueKey = 639276723443512612L;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(
            typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<global::Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan>
        {
            public override long Key
            {
                // Reports this type's own uniqueKey, distinct from the GreaterThan key.
                get { return global::Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan.uniqueKey; }
            }

            protected override void WriteChildren(
                global::Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The write order here is the read order in CreateObject.
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            protected override Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan CreateObject(
                global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads the three children in the order they were written and uses the unchecked
                // constructor, so deserialization skips null checks.
                return new InfExprLessThan((global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression)ctx.Read(), (global::Snowflake.SnowConvert.InfExpr.AST.InfExprOperator)ctx.Read(), (global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Holds Left and Right for a less-than node being built; the operator comes from the
        /// origin when there is one.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<global::Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan>
        {
            private global::Zenletia.Common.AST.BaseBuilder.Member<global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression> left;

            private global::Zenletia.Common.AST.BaseBuilder.Member<global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression> right;

            public Builder(global::Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan origin = null)
                : base(origin)
            {
                // Seeds both members from the origin when one is given; otherwise they start
                // unset.
                if (origin != null)
                {
                    this.left.Value = origin.Left;
                    this.right.Value = origin.Right;
                }
            }

            // Gets the ID of the type being built.
            public override int TypeId
            {
                get { return global::Snowflake.SnowConvert.InfExpr.AST.InfExprConstants.LessThan; }
            }

            public global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression Left
            {
                get
                {
                    return this.left.Value;
                }

                set
                {
                    // Null is refused with an ArgumentNullException rather than clearing the
                    // member.
                    this.left.SetValue(value ?? throw new global::System.ArgumentNullException("value", "Left value can't be null."), this);
                }
            }

            public TBuilder GetLeftBuilder<TNode, TBuilder>(
                global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.left);
            }

            public void SetLeftBuilder<TNode>(
                global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression
            {
                left.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression> GetLeftSlot()
            {
                // The ref-returning lambda gives the proxy direct access to the left field.
                return CreateMemberProxy<InfExprLessThan.Builder, InfExprExpression>(this, o => ref o.left);
            }

            public global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression Right
            {
                get
                {
                    return this.right.Value;
                }

                set
                {
                    // Same null rule as Left.
                    this.right.SetValue(value ?? throw new global::System.ArgumentNullException("value", "Right value can't be null."), this);
                }
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(
                global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.right);
            }

            public void SetRightBuilder<TNode>(
                global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression
            {
                right.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.InfExpr.AST.InfExprExpression> GetRightSlot()
            {
                // The ref-returning lambda gives the proxy direct access to the right field.
                return CreateMemberProxy<InfExprLessThan.Builder, InfExprExpression>(this, o => ref o.right);
            }

            protected override global::Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan BuildImpl()
            {
                // With an origin, copies it; because Copy treats null as keep, a member left unset
                // keeps the origin's child.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.left.GetValue(), this.right.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, asks InfExprEmit for a new node with the builder's
                    // Comments; an ArgumentNullException becomes the exception from
                    // GetMissingMemberException.
                    return global::Snowflake.SnowConvert.InfExpr.AST.InfExprEmit.Instance.
                        LessThan(this.left.GetValue(), this.right.GetValue(), this.Comments);
                }
                catch (global::System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
