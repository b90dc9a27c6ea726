/*
 * Defines the syntax-tree nodes for the SQL MULTISET EXCEPT and MULTISET INTERSECT operators. The
 * two classes run in parallel, and each holds five children in a fixed order: left operand,
 * operator token, keyword, optional ALL or DISTINCT, and right operand. Nodes are created through
 * validating constructors, copied or rewritten through SqlEmit.Instance, and walked through
 * GetSlot. A nested serializer stores them, and its write order must match the order its
 * CreateObject reads back. Each class also has a mutable Builder that starts empty or from an
 * existing node and turns its edits back into a node in BuildImpl, plus a lazily created factory
 * that makes error nodes and builders.
 */
using System;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Binary set-operation node for MULTISET EXCEPT. It reuses the base class's Left, Operator and
    /// Right and adds the EXCEPT keyword and an optional ALL or DISTINCT modifier.
    /// </summary>
    [CategoryAttribute("Set Operator", true, false), GrammarElementAttribute("MULTISET EXCEPT", true, false)]
    public class SqlMultisetExcept : SqlCalculationOperation
    {
        /// <summary>
        /// The After attributes name the member each field follows, Operator and then Except.
        /// GetSlot uses the same order for slots 1 to 3.
        /// </summary>
        [After("Operator")]
        public readonly SqlKeyword Except;

        /// <summary>
        /// Held as an Option, so a missing ALL or DISTINCT is an empty value rather than null.
        /// MemberValidation does not check it.
        /// </summary>
        [After("Except")]
        public readonly Option<SqlAllOrDistinctAlias> AllOrDistinct;

        public const string NodeName = "MultisetExcept";
        private static NodeFactory factory;
        /// <summary>
        /// Fixed key returned by the nested Serializer. The INTERSECT class uses a different
        /// constant.
        /// </summary>
        private const long uniqueKey = 639276723486123209L;

        /// <summary>
        /// Another name for the base Operator member; it returns the same object.
        /// </summary>
        public SqlOperator Multiset { get { return this.Operator; } }

        protected internal override Precedence Precedence
        {
            get { return Precedence.Assignment; }
        }

        /// <summary>
        /// Validating constructor. C# allows no statements before a chained constructor call, so
        /// MemberValidation runs inside the argument expression. It either throws or returns true,
        /// so left passes through unchanged and the null branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlMultisetExcept(SqlExpr left, SqlOperator @operator, SqlKeyword except, Option<SqlAllOrDistinctAlias> allOrDistinct, SqlExpr right)
            : this(MemberValidation(left, @operator, except, right) ? left : null, @operator, except, allOrDistinct, right, 0)
        {
        }

        /// <summary>
        /// Checks the required members in the order Left, Operator, Except, Right and throws
        /// ArgumentNullException naming the first null one. For example, a null operator together
        /// with a null right operand reports only Operator. AllOrDistinct is not checked because an
        /// empty Option is valid.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlKeyword except, SqlExpr right)
        {
            string missing = left == null ? "Left"
                : @operator == null ? "Operator"
                : except == null ? "Except"
                : right == null ? "Right"
                : null;
            if (missing != null)
                throw new ArgumentNullException(missing, "SqlMultisetExcept must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unvalidated constructor. The unused int parameter only keeps its signature distinct from
        /// the internal five-argument constructor. The Serializer calls it directly, so
        /// deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMultisetExcept(SqlExpr left, SqlOperator @operator, SqlKeyword except, Option<SqlAllOrDistinctAlias> allOrDistinct, SqlExpr right, int __filler)
            : base(left, @operator, right, 0)
        {
            Except = except;
            AllOrDistinct = allOrDistinct;
        }

        /// <summary>
        /// Runs the same validation as the first constructor and also records a source location
        /// through the location-taking base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlMultisetExcept(SqlExpr left, SqlOperator @operator, SqlKeyword except, Option<SqlAllOrDistinctAlias> allOrDistinct, SqlExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, except, right) ? left : null, @operator, except, allOrDistinct, right)
        {
        }

        /// <summary>
        /// Unvalidated counterpart that stores location information. Putting the location first
        /// sets it apart from the validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMultisetExcept(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlKeyword except, Option<SqlAllOrDistinctAlias> allOrDistinct, SqlExpr right)
            : base(ref locationInfo, left, @operator, right)
        {
            Except = except;
            AllOrDistinct = allOrDistinct;
        }

        /// <summary>
        /// Error-node constructors build nodes without children, from a location, from raw text or
        /// from a single atom. The location-only form always passes isError as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMultisetExcept(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlMultisetExcept(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlMultisetExcept(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlMultisetExcept(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Same constant as Builder.TypeId, so the node and its builder report the same type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.MultisetExcept; }
        }

        /// <summary>
        /// Exposes the children by index for generic traversal. Indices 0 to 4 map to Left,
        /// Operator, Except, AllOrDistinct and Right, and any other index throws. This is the same
        /// order the Serializer writes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill((ICompound)Left);
                case 1: return slot.Fill((Atom)this.Operator);
                case 2: return slot.Fill((Atom)Except);
                // The Option fills the slot itself, so an empty modifier is handled by the Option
                // type rather than by a cast.
                case 3: return AllOrDistinct.Fill(ref slot);
                case 4: return slot.Fill((ICompound)Right);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot, which accepts indices 0 through 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 5; }
        }

        /// <summary>
        /// Created on first access and then reused; it supplies error nodes and builders for this
        /// node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlMultisetExcept, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Both base copy hooks replace only the operands. Passing null for the modifier makes Copy
        /// keep the current AllOrDistinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, null, right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, null, right, trackerTokenSource);
        }

        /// <summary>
        /// Null arguments mean keep the existing value: Copy(right: x) keeps Left and AllOrDistinct
        /// and swaps in x. Because the modifier parameter is a nullable Option, an explicitly empty
        /// Option clears it while null keeps it. Operator and Except always come from this node.
        /// The new node comes from SqlEmit.Instance.CreateMultisetExcept and is then passed to
        /// TrackCopy with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlMultisetExcept Copy(SqlExpr left = null, Option<SqlAllOrDistinctAlias>? allOrDistinct = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlMultisetExcept copy = SqlEmit.Instance.CreateMultisetExcept(left ?? Left, this.Operator, Except, allOrDistinct ?? AllOrDistinct, right ?? Right);
            TrackCopy((Compound)copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with each child passed through the replacer context in slot order, so
        /// any child, including Operator and the keyword, can be substituted. Unlike Copy, it does
        /// not call TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateMultisetExcept(
                ctx.Apply<SqlExpr>(Left),
                ctx.Apply<SqlOperator>(this.Operator),
                ctx.Apply<SqlKeyword>(Except),
                ctx.Apply<SqlAllOrDistinctAlias>(AllOrDistinct),
                ctx.Apply<SqlExpr>(Right));
        }

        /// <summary>
        /// Private factory behind the static Factory property. It turns a location or text into an
        /// error node and wraps a node in a new Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlMultisetExcept, Builder>
        {
            protected override SqlMultisetExcept CreateErrorNode(ref LocationInfo location)
            {
                return new SqlMultisetExcept(ref location);
            }

            protected override SqlMultisetExcept CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlMultisetExcept(text);
            }

            public override Builder CreateBuilder(SqlMultisetExcept node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can discover
        /// it by that contract type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlMultisetExcept>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the five children in slot order. The modifier writes itself through the
            /// Option's own Serialize method, and CreateObject reads it back with Option.Read.
            /// </summary>
            protected override void WriteChildren(SqlMultisetExcept node, SerializerContext ctx)
            {
                ctx.Write<SqlExpr>(node.Left);
                ctx.Write<SqlOperator>(node.Operator);
                ctx.Write<SqlKeyword>(node.Except);
                node.AllOrDistinct.Serialize(ctx);
                ctx.Write<SqlExpr>(node.Right);
            }

            /// <summary>
            /// Reads in exactly the order WriteChildren wrote; changing one side without the other
            /// would shift every later child. The trailing 0 selects the unvalidated constructor.
            /// </summary>
            protected override SqlMultisetExcept CreateObject(SerializerContext ctx)
            {
                return new SqlMultisetExcept(
                    (SqlExpr)ctx.Read(),
                    (SqlOperator)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Option<SqlAllOrDistinctAlias>.Read(ctx),
                    (SqlExpr)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Mutable editor for the node. The operands live in Member slots that are set either to a
        /// value or to a nested builder, while the modifier is a plain field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlMultisetExcept>
        {
            private BaseBuilder.Member<SqlExpr> left;
            private SqlAllOrDistinctAlias allOrDistinct;
            private BaseBuilder.Member<SqlExpr> right;

            /// <summary>
            /// With an origin, the fields are seeded from it, and an origin without a modifier
            /// leaves allOrDistinct at its default value. Without an origin, the fields keep their
            /// defaults.
            /// </summary>
            public Builder(SqlMultisetExcept origin = null) : base(origin)
            {
                if (origin != null)
                {
                    left.Value = origin.Left;
                    if (origin.AllOrDistinct.HasValue)
                        allOrDistinct = origin.AllOrDistinct.Value;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.MultisetExcept; }
            }

            public SqlExpr Left
            {
                get { return left.Value; }
                // Rejects null, so an operand can be replaced but not cleared through this
                // property.
                set { left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this); }
            }

            /// <summary>
            /// Returns a builder for the left operand made by the given factory and attached to the
            /// left Member slot through the base builder interface.
            /// </summary>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref left);
            }

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                left.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            /// <summary>
            /// The proxy reaches the field through a ref-returning lambda, so writes through it
            /// change this builder's own left field.
            /// </summary>
            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, new BaseBuilder.MemberAccessor<SqlExpr, Builder>((Builder b) => ref b.left));
            }

            public SqlAllOrDistinctAlias AllOrDistinct
            {
                get { return allOrDistinct; }
                // Unlike the operand setters, this accepts any value and calls SetModified
                // directly instead of going through a Member slot.
                set
                {
                    allOrDistinct = value;
                    SetModified();
                }
            }

            public SqlExpr Right
            {
                get { return right.Value; }
                set { right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this); }
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref right);
            }

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                right.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetRightSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, new BaseBuilder.MemberAccessor<SqlExpr, Builder>((Builder b) => ref b.right));
            }

            /// <summary>
            /// With an origin, builds through Origin.Copy, so Operator and Except come from the
            /// original node and the copy is tracked with CopyTrackerToken; the modifier field is
            /// converted to an Option first. Without an origin, SqlEmit.Instance.MultisetExcept
            /// builds a fresh node from the operands, the modifier and Comments.
            /// </summary>
            protected override SqlMultisetExcept BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(left.GetValue(), (Option<SqlAllOrDistinctAlias>)allOrDistinct, right.GetValue(), CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.MultisetExcept(left.GetValue(), right.GetValue(), allOrDistinct, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Node for MULTISET INTERSECT, with the INTERSECT keyword in slot 2. Its members, constructors
    /// and nested classes follow the EXCEPT class one for one.
    /// </summary>
    [CategoryAttribute("Set Operator", true, false), GrammarElementAttribute("MULTISET INTERSECT", true, false)]
    public class SqlMultisetIntersect : SqlCalculationOperation
    {
        [After("Operator")]
        public readonly SqlKeyword Intersect;

        [After("Intersect")]
        public readonly Option<SqlAllOrDistinctAlias> AllOrDistinct;

        public const string NodeName = "MultisetIntersect";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer key for this class, different from the EXCEPT class's key.
        /// </summary>
        private const long uniqueKey = 639276723486124653L;

        public SqlOperator Multiset { get { return this.Operator; } }

        protected internal override Precedence Precedence
        {
            get { return Precedence.Assignment; }
        }

        [ExcludeFromCodeCoverage]
        internal SqlMultisetIntersect(SqlExpr left, SqlOperator @operator, SqlKeyword intersect, Option<SqlAllOrDistinctAlias> allOrDistinct, SqlExpr right)
            : this(MemberValidation(left, @operator, intersect, right) ? left : null, @operator, intersect, allOrDistinct, right, 0)
        {
        }

        /// <summary>
        /// Same null check as the EXCEPT class, reporting Intersect instead of Except when the
        /// keyword is missing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlKeyword intersect, SqlExpr right)
        {
            string missing = left == null ? "Left"
                : @operator == null ? "Operator"
                : intersect == null ? "Intersect"
                : right == null ? "Right"
                : null;
            if (missing != null)
                throw new ArgumentNullException(missing, "SqlMultisetIntersect must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only separates this unvalidated overload from the validating one; the
        /// Serializer below uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMultisetIntersect(SqlExpr left, SqlOperator @operator, SqlKeyword intersect, Option<SqlAllOrDistinctAlias> allOrDistinct, SqlExpr right, int __filler)
            : base(left, @operator, right, 0)
        {
            Intersect = intersect;
            AllOrDistinct = allOrDistinct;
        }

        [ExcludeFromCodeCoverage]
        internal SqlMultisetIntersect(SqlExpr left, SqlOperator @operator, SqlKeyword intersect, Option<SqlAllOrDistinctAlias> allOrDistinct, SqlExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, intersect, right) ? left : null, @operator, intersect, allOrDistinct, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlMultisetIntersect(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlKeyword intersect, Option<SqlAllOrDistinctAlias> allOrDistinct, SqlExpr right)
            : base(ref locationInfo, left, @operator, right)
        {
            Intersect = intersect;
            AllOrDistinct = allOrDistinct;
        }

        [ExcludeFromCodeCoverage]
        protected SqlMultisetIntersect(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlMultisetIntersect(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlMultisetIntersect(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlMultisetIntersect(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.MultisetIntersect; }
        }

        /// <summary>
        /// Slot 2 holds Intersect; otherwise the order matches the EXCEPT node and this class's
        /// Serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill((ICompound)Left);
                case 1: return slot.Fill((Atom)this.Operator);
                case 2: return slot.Fill((Atom)Intersect);
                case 3: return AllOrDistinct.Fill(ref slot);
                case 4: return slot.Fill((ICompound)Right);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 5; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlMultisetIntersect, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            // A null modifier keeps the existing AllOrDistinct, so only the operands change.
            return Copy(left, null, right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, null, right, trackerTokenSource);
        }

        /// <summary>
        /// Null operands and a null Option keep the current values, while Operator and Intersect
        /// always come from this node before TrackCopy registers the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlMultisetIntersect Copy(SqlExpr left = null, Option<SqlAllOrDistinctAlias>? allOrDistinct = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlMultisetIntersect copy = SqlEmit.Instance.CreateMultisetIntersect(left ?? Left, this.Operator, Intersect, allOrDistinct ?? AllOrDistinct, right ?? Right);
            TrackCopy((Compound)copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child goes through the replacer context, so even the INTERSECT keyword can be
        /// swapped for another keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateMultisetIntersect(
                ctx.Apply<SqlExpr>(Left),
                ctx.Apply<SqlOperator>(this.Operator),
                ctx.Apply<SqlKeyword>(Intersect),
                ctx.Apply<SqlAllOrDistinctAlias>(AllOrDistinct),
                ctx.Apply<SqlExpr>(Right));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlMultisetIntersect, Builder>
        {
            protected override SqlMultisetIntersect CreateErrorNode(ref LocationInfo location)
            {
                return new SqlMultisetIntersect(ref location);
            }

            protected override SqlMultisetIntersect CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlMultisetIntersect(text);
            }

            public override Builder CreateBuilder(SqlMultisetIntersect node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Its write and read orders must stay in step with each other and with GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlMultisetIntersect>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlMultisetIntersect node, SerializerContext ctx)
            {
                ctx.Write<SqlExpr>(node.Left);
                ctx.Write<SqlOperator>(node.Operator);
                ctx.Write<SqlKeyword>(node.Intersect);
                node.AllOrDistinct.Serialize(ctx);
                ctx.Write<SqlExpr>(node.Right);
            }

            /// <summary>
            /// The 0 argument picks the unvalidated constructor, so CreateObject does not check
            /// stored members for null.
            /// </summary>
            protected override SqlMultisetIntersect CreateObject(SerializerContext ctx)
            {
                return new SqlMultisetIntersect(
                    (SqlExpr)ctx.Read(),
                    (SqlOperator)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Option<SqlAllOrDistinctAlias>.Read(ctx),
                    (SqlExpr)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlMultisetIntersect>
        {
            private BaseBuilder.Member<SqlExpr> left;
            private SqlAllOrDistinctAlias allOrDistinct;
            private BaseBuilder.Member<SqlExpr> right;

            /// <summary>
            /// Copies the operands from the origin, and the modifier only when the origin has one.
            /// </summary>
            public Builder(SqlMultisetIntersect origin = null) : base(origin)
            {
                if (origin != null)
                {
                    left.Value = origin.Left;
                    if (origin.AllOrDistinct.HasValue)
                        allOrDistinct = origin.AllOrDistinct.Value;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.MultisetIntersect; }
            }

            public SqlExpr Left
            {
                get { return left.Value; }
                set { left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this); }
            }

            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref left);
            }

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                left.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, new BaseBuilder.MemberAccessor<SqlExpr, Builder>((Builder b) => ref b.left));
            }

            public SqlAllOrDistinctAlias AllOrDistinct
            {
                get { return allOrDistinct; }
                // Calls SetModified directly, whereas the operand setters pass this builder to the
                // Member slot instead.
                set
                {
                    allOrDistinct = value;
                    SetModified();
                }
            }

            public SqlExpr Right
            {
                get { return right.Value; }
                set { right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this); }
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref right);
            }

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                right.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            /// <summary>
            /// Proxy for the right operand, backed by a ref accessor to the right field.
            /// </summary>
            public MemberProxy<SqlExpr> GetRightSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, new BaseBuilder.MemberAccessor<SqlExpr, Builder>((Builder b) => ref b.right));
            }

            /// <summary>
            /// As in the EXCEPT builder, an origin is copied and tracked, and otherwise a new node
            /// is emitted, with missing operands reported through GetMissingMemberException.
            /// </summary>
            protected override SqlMultisetIntersect BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(left.GetValue(), (Option<SqlAllOrDistinctAlias>)allOrDistinct, right.GetValue(), CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.MultisetIntersect(left.GetValue(), right.GetValue(), allOrDistinct, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
