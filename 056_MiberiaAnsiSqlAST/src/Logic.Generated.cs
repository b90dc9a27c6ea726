/*
 * Defines the OR and AND boolean operator nodes of the SQL syntax tree. Each node holds three
 * slots: a left expression, the operator token and a right expression. The normal constructors
 * reject null members, while the serializer rebuilds nodes straight from the children it reads
 * back without that check. Copy, Replace and the nested Builder all produce nodes through
 * SqlEmit.Instance, and Builder.BuildImpl either copies its origin node or creates a fresh one.
 * Each class has a serializer that writes children in slot order and reads them back in the same
 * order, and a lazily created factory that supplies error nodes and builders.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// sqlOr := sqlBooleanOperation [ 'OR' sqlOperator sqlBooleanOperation ]*
    /// </summary>
    [CategoryAttribute("Operator", true, false)]
    [GrammarElementAttribute("OR", true, false)]
    public class SqlOr : SqlBooleanOperation
    {
        /// <summary>
        /// Hides the base SqlBooleanOperation.NodeName ("BooleanOperation") with the name reported
        /// for OR nodes.
        /// </summary>
        public new const string NodeName = "Or";

        /// <summary>
        /// sqlOperator:OR
        /// </summary>
        public SqlOperator Or { get { return Operator; } }

        /// <summary>
        /// Reports ConditionalOr, while SqlAnd reports ConditionalAnd, so the two connectives sit
        /// at distinct precedence levels.
        /// </summary>
        protected internal override Precedence Precedence { get { return Precedence.ConditionalOr; } }
        /// <summary>
        /// Decomposes the node into an "or" connective over the two operands; the operator token
        /// itself is not passed on.
        /// </summary>
        protected internal override Snowflake.SnowConvert.Testbed.Contracts.PredicateNode DecomposePredicateNode(Snowflake.SnowConvert.Testbed.Contracts.PredicateDecompositionContext context) { return context.Connective("or", Left, Right); }
        #region Construction
        /// <summary>
        /// Default constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlOr(SqlExpr left, SqlOperator @operator, SqlExpr right)
            : this(MemberValidation(left, @operator, right) ? left : default, @operator, right, 0)
        { }

        /// <summary>
        /// Throws ArgumentNullException naming the first null member, checked in the order Left,
        /// Operator, Right, and otherwise returns true. For example, with both operator and right
        /// null, the reported name is "Operator". Returning a bool lets constructors call it inside
        /// the chained this(...) argument list, so the check runs before any base constructor does.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlExpr right)
        {
            string emptyParameterName;
            if (null == left)
                emptyParameterName = "Left";
            else if (null == @operator)
                emptyParameterName = "Operator";
            else if (null == right)
                emptyParameterName = "Right";
            else
                emptyParameterName = null;
            // Only the first null found is reported; later null members are not checked once one
            // is found.
            if (emptyParameterName != null)
                throw new ArgumentNullException(emptyParameterName, "SqlOr must not contain null members.");
            return true;
        }
        /// <summary>
        /// Constructor for derived classes
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlOr(SqlExpr left, SqlOperator @operator, SqlExpr right, int __filler)
            : base(left, @operator, right, 0)
        { }
        /// <summary>
        /// Copy constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlOr(SqlExpr left, SqlOperator @operator, SqlExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : default, @operator, right)
        { }
        /// <summary>
        /// General constructor for derived classes
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlOr(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlExpr right)
            : base(ref locationInfo, left, @operator, right)
        { }
        /// <summary>
        /// General constructor for Error compounds
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlOr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
        /// <summary>
        /// Constructor when the parsing fails.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlOr(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Internal error constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlOr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        /// <summary>
        /// Invalid node constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlOr(PlainAtom node)
            : base(node)
        { }
        #endregion
        /// <summary>
        /// AST node type unique discriminator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.Or; } }
        /// <summary>
        /// Gets the slot at the given index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots follow child order: 0 is Left, 1 is Operator, 2 is Right. Any other index,
            // negative ones included, throws ArgumentException. This layout has to agree with
            // SlotCount and with the serializer's write order.
            switch (index)
            {
                case 0: return slot.Fill(Left);
                case 1: return slot.Fill(Operator);
                case 2: return slot.Fill(Right);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of indexes GetSlot accepts, here 0 through 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Expression factory
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Creates the NodeFactory on first access and reuses the instance cached in the static
        /// field afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlOr, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Supplies error nodes built from either a location or the unparsed token sequence, and
        /// builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlOr, Builder>
        {
            /// <summary>
            /// Uses the internal error constructor, which marks the node as an error at the given
            /// location.
            /// </summary>
            protected override SqlOr CreateErrorNode(ref LocationInfo location) { return new SqlOr(ref location); }
            protected override SqlOr CreateErrorNode(Sequence<PlainAtom> text) { return new SqlOr(text); }
            public override Builder CreateBuilder(SqlOr node) { return new Builder(node); }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that composition can discover the OR
        /// serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlOr>
        {
            /// <summary>
            /// Identifies records of this node type; it returns the class-level uniqueKey, which
            /// differs from SqlAnd's key.
            /// </summary>
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes the three children in slot order; CreateObject relies on this exact order
            /// when reading them back.
            /// </summary>
            protected override void WriteChildren(SqlOr node, SerializerContext ctx)
            {
                ctx.Write((SqlExpr)node.Left);
                ctx.Write((SqlOperator)node.Operator);
                ctx.Write((SqlExpr)node.Right);
            }

            protected override SqlOr CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three Read calls take Left,
                // Operator and Right in the order they were written. This uses the filler
                // constructor, so MemberValidation does not run on deserialized children.
                return new SqlOr((SqlExpr)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Serializer key returned by Key; it is distinct from SqlAnd's key, so OR and AND records
        /// carry different keys.
        /// </summary>
        const long uniqueKey = 639276723486081076L;

        #region Copy

        /// <summary>
        /// All three copy hooks route to Copy, so copying through a SqlBooleanOperation,
        /// SqlEvaluationOperation or SqlBinaryOperation reference still yields a SqlOr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlBooleanOperation CopyBooleanOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) { return Copy(left, right,trackerTokenSource); }

        [ExcludeFromCodeCoverage]
        protected override SqlEvaluationOperation CopyEvaluationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) { return Copy(left, right,trackerTokenSource); }

        [ExcludeFromCodeCoverage]
        protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) { return Copy(left, right, trackerTokenSource); }
        /// <summary>
        /// A null argument keeps the current child, so Copy() with no arguments duplicates both
        /// operands, and Copy(left: x) replaces only the left side. Because null means "keep", Copy
        /// cannot clear an operand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlOr Copy(SqlExpr left = default, SqlExpr right = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // The operator token is always taken from this node; only the operands can change
            // through Copy.
            SqlOr result = SqlEmit.Instance.CreateOr(
                left ?? Left,
                this.Operator,
                right ?? Right);

            // Registers the new node against the given token source before returning it.
            TrackCopy(result, trackerTokenSource);
            
            return result;
        }

        #endregion
        #region  Replace children compound

        /// <summary>
        /// Unlike Copy, Replace also passes the operator through the replacer context, so any of
        /// the three slots can be substituted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreateOr(
                ctx.Apply(this.Left),
                ctx.Apply(this.Operator),
                ctx.Apply(this.Right));
        }

        #endregion

        /// <summary>
        /// Collects the left and right operands for a new or modified OR node. The operator is not
        /// stored here: it comes from the origin node when copying, or from SqlEmit.Or when
        /// creating.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlOr>
        {
            /// <summary>
            /// Holds the left operand either as a plain value or through an attached child builder.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> left;
            private BaseBuilder.Member<SqlExpr> right;

            /// <summary>
            /// When an origin is given, both members start with its operands, so sides that are
            /// never set carry over unchanged.
            /// </summary>
            public Builder(SqlOr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }

            /// <summary>
            /// Matches the node's AstType, so a builder and the node it builds report the same type
            /// constant.
            /// </summary>
            public override int TypeId { get { return SqlConstants.Or; } }

            /// <summary>
            /// Setting null throws at once instead of leaving the member unset until build time.
            /// </summary>
            public SqlExpr Left
            {
                get { return left.Value; }
                set
                {
                    left.SetValue(
                        value ?? throw new ArgumentNullException("value", "Left value can't be null."),
                        this);
                }
            }
            /// <summary>
            /// Returns a nested builder for the left operand by running GetBuilder over the left
            /// member with the supplied factory.
            /// </summary>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref left);
            }
            /// <summary>
            /// Attaches a child builder as the source of the left operand in place of a fixed
            /// value.
            /// </summary>
            public void SetLeftBuilder<TNode>(
                IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                left.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                // The lambda returns a reference to the field, so the proxy reads and writes this
                // builder's own left member in place.
                return CreateMemberProxy(this, builder => ref builder.left);
            }
            /// <summary>
            /// Same null rule as Left: a null assignment throws immediately.
            /// </summary>
            public SqlExpr Right
            {
                get { return right.Value; }
                set
                {
                    right.SetValue(
                        value ?? throw new ArgumentNullException("value", "Right value can't be null."),
                        this);
                }
            }
            /// <summary>
            /// Counterpart of GetLeftBuilder for the right operand.
            /// </summary>
            public TBuilder GetRightBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref right);
            }
            public void SetRightBuilder<TNode>(
                IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                right.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetRightSlot()
            {
                // Returns a reference to the right field, for the same reason as GetLeftSlot.
                return CreateMemberProxy(this, builder => ref builder.right);
            }
            /// <summary>
            /// With an origin, the node is copied with CopyTrackerToken, and any member value that
            /// comes back null falls back to the origin's child through Copy's null handling.
            /// Without an origin, SqlEmit.Or builds a new node carrying the collected Comments.
            /// </summary>
            protected override SqlOr BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        left.GetValue(),
                        right.GetValue(),
                        CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.Or(
                            left.GetValue(),
                            right.GetValue(),
                            Comments);
                    }
                    catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
                }
            }
        }
    }

    /// <summary>
    /// sqlAnd := sqlBooleanOperation [ 'AND' sqlOperator sqlBooleanOperation ]*
    /// </summary>
    [CategoryAttribute("Operator", true, false)]
    [GrammarElementAttribute("AND", true, false)]
    public class SqlAnd : SqlBooleanOperation
    {
        /// <summary>
        /// Hides the base NodeName with the name reported for AND nodes.
        /// </summary>
        public new const string NodeName = "And";

        /// <summary>
        /// sqlOperator:AND
        /// </summary>
        public SqlOperator And { get { return Operator; } }

        /// <summary>
        /// Reports ConditionalAnd, the level distinct from SqlOr's ConditionalOr.
        /// </summary>
        protected internal override Precedence Precedence { get { return Precedence.ConditionalAnd; } }
        /// <summary>
        /// Decomposes into an "and" connective over Left and Right, leaving out the operator token.
        /// </summary>
        protected internal override Snowflake.SnowConvert.Testbed.Contracts.PredicateNode DecomposePredicateNode(Snowflake.SnowConvert.Testbed.Contracts.PredicateDecompositionContext context) { return context.Connective("and", Left, Right); }
        #region Construction
        /// <summary>
        /// Default constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAnd(SqlExpr left, SqlOperator @operator, SqlExpr right)
            : this(MemberValidation(left, @operator, right) ? left : default, @operator, right, 0)
        { }

        /// <summary>
        /// Same check as SqlOr's validation: the first null member is named in the order Left,
        /// Operator, Right. For example, null left and null right report "Left".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlExpr right)
        {
            string emptyParameterName;
            if (null == left)
                emptyParameterName = "Left";
            else if (null == @operator)
                emptyParameterName = "Operator";
            else if (null == right)
                emptyParameterName = "Right";
            else
                emptyParameterName = null;
            if (emptyParameterName != null)
                throw new ArgumentNullException(emptyParameterName, "SqlAnd must not contain null members.");
            return true;
        }
        /// <summary>
        /// Constructor for derived classes
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAnd(SqlExpr left, SqlOperator @operator, SqlExpr right, int __filler)
            : base(left, @operator, right, 0)
        { }
        /// <summary>
        /// Copy constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAnd(SqlExpr left, SqlOperator @operator, SqlExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : default, @operator, right)
        { }
        /// <summary>
        /// General constructor for derived classes
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAnd(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlExpr right)
            : base(ref locationInfo, left, @operator, right)
        { }
        /// <summary>
        /// General constructor for Error compounds
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAnd(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
        /// <summary>
        /// Constructor when the parsing fails.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlAnd(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Internal error constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlAnd(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        /// <summary>
        /// Invalid node constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAnd(PlainAtom node)
            : base(node)
        { }
        #endregion
        /// <summary>
        /// AST node type unique discriminator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.And; } }
        /// <summary>
        /// Gets the slot at the given index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot layout is 0 Left, 1 Operator, 2 Right, matching SlotCount of 3 and the
            // serializer's order.
            switch (index)
            {
                case 0: return slot.Fill(Left);
                case 1: return slot.Fill(Operator);
                case 2: return slot.Fill(Right);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Expression factory
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Lazily created on first access and cached in the static field, like SqlOr's factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlAnd, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlAnd, Builder>
        {
            protected override SqlAnd CreateErrorNode(ref LocationInfo location) { return new SqlAnd(ref location); }
            protected override SqlAnd CreateErrorNode(Sequence<PlainAtom> text) { return new SqlAnd(text); }
            public override Builder CreateBuilder(SqlAnd node) { return new Builder(node); }
        }

        /// <summary>
        /// MEF-exported serializer for AND nodes, keyed by uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlAnd>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Write order has to match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SqlAnd node, SerializerContext ctx)
            {
                ctx.Write((SqlExpr)node.Left);
                ctx.Write((SqlOperator)node.Operator);
                ctx.Write((SqlExpr)node.Right);
            }

            protected override SqlAnd CreateObject(SerializerContext ctx)
            {
                // Reads the children in write order and, by using the filler constructor, skips
                // MemberValidation.
                return new SqlAnd((SqlExpr)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Key distinct from SqlOr's, so AND and OR records carry different keys.
        /// </summary>
        const long uniqueKey = 639276723486079536L;

        #region Copy

        /// <summary>
        /// Each base copy hook forwards to Copy, so the result is always a SqlAnd.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlBooleanOperation CopyBooleanOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) { return Copy(left, right,trackerTokenSource); }

        [ExcludeFromCodeCoverage]
        protected override SqlEvaluationOperation CopyEvaluationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) { return Copy(left, right,trackerTokenSource); }

        [ExcludeFromCodeCoverage]
        protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) { return Copy(left, right, trackerTokenSource); }
        /// <summary>
        /// Null arguments keep the existing operands, the operator is always reused, and the result
        /// is registered through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlAnd Copy(SqlExpr left = default, SqlExpr right = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            SqlAnd result = SqlEmit.Instance.CreateAnd(
                left ?? Left,
                this.Operator,
                right ?? Right);

            TrackCopy(result, trackerTokenSource);
            
            return result;
        }

        #endregion
        #region  Replace children compound

        /// <summary>
        /// The operator also passes through the replacer context, unlike in Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreateAnd(
                ctx.Apply(this.Left),
                ctx.Apply(this.Operator),
                ctx.Apply(this.Right));
        }

        #endregion

        /// <summary>
        /// Builder for AND nodes; like SqlOr.Builder, it stores only the operands and takes the
        /// operator from the origin or from SqlEmit.And.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlAnd>
        {
            private BaseBuilder.Member<SqlExpr> left;
            private BaseBuilder.Member<SqlExpr> right;

            /// <summary>
            /// Seeds both operands from the origin when one is given.
            /// </summary>
            public Builder(SqlAnd origin = null) : base(origin)
            {
                if (origin != null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId { get { return SqlConstants.And; } }

            /// <summary>
            /// Rejects null immediately; assigning a child builder goes through SetLeftBuilder
            /// instead.
            /// </summary>
            public SqlExpr Left
            {
                get { return left.Value; }
                set
                {
                    left.SetValue(
                        value ?? throw new ArgumentNullException("value", "Left value can't be null."),
                        this);
                }
            }
            public TBuilder GetLeftBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref left);
            }
            public void SetLeftBuilder<TNode>(
                IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                left.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                // Returns a reference to the left field, so the proxy works on this builder's
                // member in place.
                return CreateMemberProxy(this, builder => ref builder.left);
            }
            public SqlExpr Right
            {
                get { return right.Value; }
                set
                {
                    right.SetValue(
                        value ?? throw new ArgumentNullException("value", "Right value can't be null."),
                        this);
                }
            }
            public TBuilder GetRightBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref right);
            }
            public void SetRightBuilder<TNode>(
                IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                right.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetRightSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.right);
            }
            /// <summary>
            /// Copies the origin with the current operand values and CopyTrackerToken, or otherwise
            /// builds through SqlEmit.And with Comments. An ArgumentNullException raised there is
            /// reported as a missing member.
            /// </summary>
            protected override SqlAnd BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        left.GetValue(),
                        right.GetValue(),
                        CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.And(
                            left.GetValue(),
                            right.GetValue(),
                            Comments);
                    }
                    catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
                }
            }
        }
    }
}
