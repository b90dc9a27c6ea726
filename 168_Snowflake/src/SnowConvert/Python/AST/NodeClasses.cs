/*
 * Defines three immutable Python syntax-tree nodes: a starred operand that pairs an operator token
 * with an operand, a type hint that wraps one expression, and a unary expression with optional
 * backslash punctuators around its operator. The internal constructors check that required
 * children are non-null before the base constructor runs. GetSlot exposes the children by index so
 * generic code can walk the tree, and Copy and Replace rebuild a node through PyEmit. Each node
 * has a lazily created factory for error nodes and builders, and a serializer that reads children
 * back in the order it wrote them. Each also has a mutable Builder that either copies an origin
 * node with changed members or emits a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Starred operand node: a star operator token followed by an FExpr operand, and both children
    /// are required.
    /// </summary>
    public class PyStarBitwiseOr : PyCompound
    {
        public readonly PyOperator Star;
        public readonly PyFExpr FExpr;
        public const string NodeName = "StarBitwiseOr";
        /// <summary>
        /// Created on the first read of Factory and then shared by every instance.
        /// </summary>
        private static Factory363 factory;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized output; each node class
        /// here uses a distinct value.
        /// </summary>
        private const long uniqueKey = 638309936253230580L;

        /// <summary>
        /// The node takes its name from its operand, so a starred name reports the same name as the
        /// bare operand.
        /// </summary>
        public override string GetName()
        {
            return FExpr.GetName();
        }

        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary always passes star
        /// through unchanged; it exists only to run the null check before the chained constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarBitwiseOr(PyOperator star, PyFExpr fExpr) : this(MemberValidation(star, fExpr) ? star : null, fExpr, 0)
        {
        }

        /// <summary>
        /// Reports the first null member in declaration order, so when both members are null the
        /// exception names Star.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyOperator star, PyFExpr fExpr)
        {
            string missing = star == null ? "Star" : fExpr == null ? "FExpr" : null;
            if (missing != null)
                throw new ArgumentNullException(missing, "PyStarBitwiseOr must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this unvalidated overload from the validating
        /// internal one with the same member types. The serializer calls it directly, so
        /// deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarBitwiseOr(PyOperator star, PyFExpr fExpr, int __filler) : base(0)
        {
            Star = star;
            FExpr = fExpr;
        }

        /// <summary>
        /// Same validation pattern as the constructor above, but it also records the source
        /// location and passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarBitwiseOr(PyOperator star, PyFExpr fExpr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(star, fExpr) ? star : null, fExpr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarBitwiseOr(ref LocationInfo locationInfo, PyOperator star, PyFExpr fExpr) : base(ref locationInfo, false)
        {
            Star = star;
            FExpr = fExpr;
        }

        /// <summary>
        /// Creates a node with a location but no children; isError chooses whether the node is
        /// marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarBitwiseOr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by Factory363 to build error nodes from raw text atoms; Star and FExpr stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarBitwiseOr(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-only error node: the error flag is fixed to true and both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarBitwiseOr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarBitwiseOr(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.StarBitwiseOr;

        /// <summary>
        /// Slot 0 holds the star token as an atom and slot 1 holds the operand as a compound, the
        /// same order the serializer writes them; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill((Atom)Star);
            if (index == 1)
                return slot.Fill((ICompound)FExpr);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Creates the shared factory on the first read; later reads return the cached instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyStarBitwiseOr, Builder> Factory => factory ?? (factory = new Factory363());

        /// <summary>
        /// Builds a new node through PyEmit and replaces the operand only when fExpr is given; Star
        /// always comes from this node. TrackCopy then links the copy to this node, using the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarBitwiseOr Copy(PyFExpr fExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyStarBitwiseOr copy = PyEmit.Instance.CreateStarBitwiseOr(Star, fExpr ?? FExpr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node after passing each child through the replacer context, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateStarBitwiseOr(ctx.Apply<PyOperator>(Star), ctx.Apply<PyFExpr>(FExpr));
        }

        /// <summary>
        /// Supplies error nodes and builders for this node type; both error overloads produce nodes
        /// whose members are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory363 : Zenletia.Common.AST.Factory<PyStarBitwiseOr, Builder>
        {
            protected override PyStarBitwiseOr CreateErrorNode(ref LocationInfo location)
            {
                return new PyStarBitwiseOr(ref location);
            }

            protected override PyStarBitwiseOr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyStarBitwiseOr(text);
            }

            public override Builder CreateBuilder(PyStarBitwiseOr node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so MEF composition can discover it; children are
        /// written star first, then the operand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyStarBitwiseOr>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyStarBitwiseOr node, SerializerContext ctx)
            {
                ctx.Write<PyOperator>(node.Star);
                ctx.Write<PyFExpr>(node.FExpr);
            }

            /// <summary>
            /// Reads the children back in write order. The filler constructor is used, so no null
            /// check runs on the values read.
            /// </summary>
            protected override PyStarBitwiseOr CreateObject(SerializerContext ctx)
            {
                return new PyStarBitwiseOr((PyOperator)ctx.Read(), (PyFExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable form of the node. Only the operand can be edited, because the builder has no
        /// member for the star operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyStarBitwiseOr>
        {
            /// <summary>
            /// Holds either a value or a nested builder for the operand, and BuildImpl resolves it
            /// through GetValue.
            /// </summary>
            private BaseBuilder.Member<PyFExpr> fExpr;

            /// <summary>
            /// When the builder is seeded from an existing node, the operand is copied straight
            /// into the member and bypasses the null-checking FExpr setter.
            /// </summary>
            public Builder(PyStarBitwiseOr origin = null) : base(origin)
            {
                if (origin != null)
                    fExpr.Value = origin.FExpr;
            }

            public override int TypeId => PyConstants.StarBitwiseOr;

            public PyFExpr FExpr
            {
                get => fExpr.Value;
                // Rejects null so that a node built from this builder always has an operand.
                set => fExpr.SetValue(value ?? throw new ArgumentNullException("value", "FExpr value can't be null."), this);
            }

            /// <summary>
            /// Returns a builder of the requested concrete type for the operand, created through
            /// the given factory and stored in fExpr so that BuildImpl picks it up.
            /// </summary>
            public TBuilder GetFExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyFExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyFExpr, TNode, TBuilder>(factory, ref fExpr);
            }

            public void SetFExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyFExpr
            {
                fExpr.SetBuilder((IAstBuilder<PyFExpr>)builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy reach the builder's own fExpr struct field
            /// rather than a copy of it.
            /// </summary>
            public MemberProxy<PyFExpr> GetFExprSlot()
            {
                return CreateMemberProxy<Builder, PyFExpr>(this, (Builder builder) => ref builder.fExpr);
            }

            /// <summary>
            /// With an origin, builds by copying that node, so its Star is kept and the copy is
            /// tracked with this builder's token. Otherwise it emits a new node from the operand
            /// and the collected comments. A missing operand surfaces from PyEmit as
            /// ArgumentNullException and is turned into the builder's missing-member exception.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override PyStarBitwiseOr BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(fExpr.GetValue(), CopyTrackerToken);

                try
                {
                    return PyEmit.Instance.StarBitwiseOr(fExpr.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Type annotation node that holds exactly one required expression.
    /// </summary>
    public class PyTypeHint : PyCompound
    {
        public readonly PyExpr Expr;
        public const string NodeName = "TypeHint";
        private static Factory364 factory;
        private const long uniqueKey = 638309936253231430L;

        /// <summary>
        /// The hint reports the name of the expression it wraps.
        /// </summary>
        public override string GetName()
        {
            return Expr.GetName();
        }

        /// <summary>
        /// MemberValidation either throws or returns true, so expr reaches the chained constructor
        /// unchanged once the null check has passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTypeHint(PyExpr expr) : this(MemberValidation(expr) ? expr : null, 0)
        {
        }

        /// <summary>
        /// Expr is the only member that can be missing, so the exception always names Expr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyExpr expr)
        {
            string missing = expr == null ? "Expr" : null;
            if (missing != null)
                throw new ArgumentNullException(missing, "PyTypeHint must not contain null members.");
            return true;
        }

        /// <summary>
        /// The filler parameter marks the unvalidated overload, which the serializer calls after
        /// reading the expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTypeHint(PyExpr expr, int __filler) : base(0)
        {
            Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        internal PyTypeHint(PyExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expr) ? expr : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTypeHint(ref LocationInfo locationInfo, PyExpr expr) : base(ref locationInfo, false)
        {
            Expr = expr;
        }

        /// <summary>
        /// Location-only constructor; isError chooses whether the node is an error node, and Expr
        /// stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTypeHint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms for Factory364; Expr stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTypeHint(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyTypeHint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTypeHint(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.TypeHint;

        /// <summary>
        /// The single expression sits in slot 0; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill((ICompound)Expr);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyTypeHint, Builder> Factory => factory ?? (factory = new Factory364());

        /// <summary>
        /// Keeps this node's expression unless a replacement is given, then tracks the copy against
        /// the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTypeHint Copy(PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyTypeHint copy = PyEmit.Instance.CreateTypeHint(expr ?? Expr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the hint from the replacer's result for its one child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateTypeHint(ctx.Apply<PyExpr>(Expr));
        }

        [ExcludeFromCodeCoverage]
        private class Factory364 : Zenletia.Common.AST.Factory<PyTypeHint, Builder>
        {
            protected override PyTypeHint CreateErrorNode(ref LocationInfo location)
            {
                return new PyTypeHint(ref location);
            }

            protected override PyTypeHint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTypeHint(text);
            }

            public override Builder CreateBuilder(PyTypeHint node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Writes the one child on save and reads it back into the unvalidated constructor on load.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyTypeHint>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyTypeHint node, SerializerContext ctx)
            {
                ctx.Write<PyExpr>(node.Expr);
            }

            protected override PyTypeHint CreateObject(SerializerContext ctx)
            {
                return new PyTypeHint((PyExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable form of the type hint; its only member is the wrapped expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTypeHint>
        {
            private BaseBuilder.Member<PyExpr> expr;

            public Builder(PyTypeHint origin = null) : base(origin)
            {
                // Seeding from an origin writes the member directly and bypasses the
                // null-rejecting setter.
                if (origin != null)
                    expr.Value = origin.Expr;
            }

            public override int TypeId => PyConstants.TypeHint;

            public PyExpr Expr
            {
                get => expr.Value;
                set => expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
            {
                expr.SetBuilder((IAstBuilder<PyExpr>)builder, this);
            }

            public MemberProxy<PyExpr> GetExprSlot()
            {
                return CreateMemberProxy<Builder, PyExpr>(this, (Builder builder) => ref builder.expr);
            }

            /// <summary>
            /// With an origin, copies it using the current expression; otherwise calls
            /// PyEmit.TypeHint with the expression alone. A missing expression is reported as a
            /// missing-member exception.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override PyTypeHint BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(expr.GetValue(), CopyTrackerToken);

                try
                {
                    return PyEmit.Instance.TypeHint(expr.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Unary expression: an operator and its operand, with an optional backslash punctuator before
    /// and after the operator.
    /// </summary>
    public class PyUnaryExpr : PyFExpr
    {
        /// <summary>
        /// Empty when no backslash comes before the operator; BackSlash2 plays the same role after
        /// it.
        /// </summary>
        public Option<PyPunctuator> BackSlash1;
        public readonly PyUnaryOperator Operator;
        public Option<PyPunctuator> BackSlash2;
        public readonly PyFExpr Expr;
        public const string NodeName = "UnaryExpr";
        private static Factory365 factory;
        private const long uniqueKey = 638309936253232670L;

        /// <summary>
        /// Returns null, because unlike the other two nodes this one does not take a name from its
        /// operand.
        /// </summary>
        public override string GetName()
        {
            return null;
        }

        /// <summary>
        /// Only Operator and Expr are checked, since the backslashes are optional; when both are
        /// missing, Operator is the one reported.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyUnaryOperator @operator, PyFExpr expr)
        {
            string missing = @operator == null ? "Operator" : expr == null ? "Expr" : null;
            if (missing != null)
                throw new ArgumentNullException(missing, "PyUnaryExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// Validation runs first. Because it returns true or throws, backSlash1 always passes
        /// through and the default branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyUnaryExpr(Option<PyPunctuator> backSlash1, PyUnaryOperator @operator, Option<PyPunctuator> backSlash2, PyFExpr expr) : this(MemberValidation(@operator, expr) ? backSlash1 : default, @operator, backSlash2, expr, 0) { }

        [ExcludeFromCodeCoverage]
        internal PyUnaryExpr(Option<PyPunctuator> backSlash1, PyUnaryOperator @operator, Option<PyPunctuator> backSlash2, PyFExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@operator, expr) ? backSlash1 : default, @operator, backSlash2, expr) { }

        [ExcludeFromCodeCoverage]
        protected PyUnaryExpr(Option<PyPunctuator> backSlash1, PyUnaryOperator @operator, Option<PyPunctuator> backSlash2, PyFExpr expr, int __filler) : base(0)
        {
            BackSlash1 = backSlash1;
            Operator = @operator;
            BackSlash2 = backSlash2;
            Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        protected PyUnaryExpr(ref LocationInfo locationInfo, Option<PyPunctuator> backSlash1, PyUnaryOperator @operator, Option<PyPunctuator> backSlash2, PyFExpr expr) : base(ref locationInfo, false)
        {
            BackSlash1 = backSlash1;
            Operator = @operator;
            BackSlash2 = backSlash2;
            Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        protected PyUnaryExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyUnaryExpr(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyUnaryExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyUnaryExpr(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.UnaryExpr;

        /// <summary>
        /// Four slots in source order: backslash, operator, backslash, operand. The optional slots
        /// are filled through the Option's own Fill, which handles the empty case.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return BackSlash1.Fill(ref slot);
                case 1:
                    return slot.Fill((Atom)Operator);
                case 2:
                    return BackSlash2.Fill(ref slot);
                case 3:
                    return slot.Fill((ICompound)Expr);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyUnaryExpr, Builder> Factory => factory ?? (factory = new Factory365());

        /// <summary>
        /// A null argument keeps the current child. For a backslash, true inserts a fresh BackSlash
        /// punctuator and false clears it; for example, Copy(backSlash2: false) on a node with both
        /// backslashes keeps the first and drops the second. A given operator kind builds a new
        /// operator node with default comments instead of reusing Operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyUnaryExpr Copy(bool? backSlash1 = null, UnaryOperator? @operator = null, bool? backSlash2 = null, PyFExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyUnaryExpr copy = PyEmit.Instance.CreateUnaryExpr(
                backSlash1.HasValue ? (backSlash1.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : Option.Empty) : BackSlash1,
                @operator.HasValue ? PyEmit.Instance.UnaryOperator(@operator.Value, default(Comments)) : Operator,
                backSlash2.HasValue ? (backSlash2.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : Option.Empty) : BackSlash2,
                expr ?? Expr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer to all four children, including the optional backslashes, in slot
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateUnaryExpr(ctx.Apply<PyPunctuator>(BackSlash1), ctx.Apply<PyUnaryOperator>(Operator), ctx.Apply<PyPunctuator>(BackSlash2), ctx.Apply<PyFExpr>(Expr));
        }

        [ExcludeFromCodeCoverage]
        private class Factory365 : Zenletia.Common.AST.Factory<PyUnaryExpr, Builder>
        {
            protected override PyUnaryExpr CreateErrorNode(ref LocationInfo location)
            {
                return new PyUnaryExpr(ref location);
            }

            protected override PyUnaryExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyUnaryExpr(text);
            }

            public override Builder CreateBuilder(PyUnaryExpr node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyUnaryExpr>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Each Option writes itself and is read back with Option.Read at the same position,
            /// which keeps the four children aligned between write and read.
            /// </summary>
            protected override void WriteChildren(PyUnaryExpr node, SerializerContext ctx)
            {
                node.BackSlash1.Serialize(ctx);
                ctx.Write<PyUnaryOperator>(node.Operator);
                node.BackSlash2.Serialize(ctx);
                ctx.Write<PyFExpr>(node.Expr);
            }

            protected override PyUnaryExpr CreateObject(SerializerContext ctx)
            {
                return new PyUnaryExpr(Option<PyPunctuator>.Read(ctx), (PyUnaryOperator)ctx.Read(), Option<PyPunctuator>.Read(ctx), (PyFExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Stores the backslashes as nullable flags and the operator as an enum kind rather than as
        /// nodes; nodes are created only at build time.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyUnaryExpr>
        {
            /// <summary>
            /// Null means no change when copying an origin; a builder seeded from an origin sets it
            /// to true only when that backslash is present.
            /// </summary>
            private bool? backSlash1;
            /// <summary>
            /// Non-nullable, so it always has a value; if never set, it stays at
            /// default(UnaryOperator).
            /// </summary>
            private UnaryOperator @operator;
            private bool? backSlash2;
            private BaseBuilder.Member<PyFExpr> expr;

            /// <summary>
            /// An absent backslash leaves its flag null rather than false, and Copy treats null as
            /// keep, so an absent backslash stays absent. The operator node's Kind is cast back to
            /// the enum.
            /// </summary>
            public Builder(PyUnaryExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.BackSlash1.HasValue)
                        backSlash1 = true;
                    @operator = (UnaryOperator)origin.Operator.Kind;
                    if (origin.BackSlash2.HasValue)
                        backSlash2 = true;
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId => PyConstants.UnaryExpr;

            /// <summary>
            /// Setting marks the builder modified. In a copy, true adds the backslash, false
            /// removes it and null keeps the origin's state.
            /// </summary>
            public bool? BackSlash1
            {
                get => backSlash1;
                set
                {
                    backSlash1 = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Changing the kind marks the builder modified; the operator node itself is created
            /// only in BuildImpl.
            /// </summary>
            public UnaryOperator Operator
            {
                get => @operator;
                set
                {
                    @operator = value;
                    SetModified();
                }
            }

            public bool? BackSlash2
            {
                get => backSlash2;
                set
                {
                    backSlash2 = value;
                    SetModified();
                }
            }

            public PyFExpr Expr
            {
                get => expr.Value;
                set => expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyFExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyFExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyFExpr
            {
                expr.SetBuilder((IAstBuilder<PyFExpr>)builder, this);
            }

            public MemberProxy<PyFExpr> GetExprSlot()
            {
                return CreateMemberProxy<Builder, PyFExpr>(this, (Builder builder) => ref builder.expr);
            }

            [ExcludeFromCodeCoverage]
            protected override PyUnaryExpr BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(backSlash1, @operator, backSlash2, expr.GetValue(), CopyTrackerToken);

                try
                {
                    return PyEmit.Instance.UnaryExpr(@operator, expr.GetValue(), backSlash1, backSlash2, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

}
