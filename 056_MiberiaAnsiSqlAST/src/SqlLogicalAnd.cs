/*
 * Represents a binary logical-or expression as an AST node holding a left expression, an operator
 * and a right expression. Public-facing constructors null-check all three children before
 * delegating to base constructors. The serializer and error paths use overloads that skip that
 * check. Slot access, copying, replacement, serialization and the nested Builder all handle the
 * children in the same Left, Operator, Right order. The Builder gathers children one at a time,
 * then either copies an origin node or asks SqlEmit for a fresh one.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST;

[Category(@"Operator", true, false)]
[GrammarElement(@"&", true, false)]
public class SqlLogicalAnd: SqlCalculationOperation
{
    #region // static members
    public const string NodeName = "LogicalAnd";
    private static NodeFactory factory;
    /// <summary>
    /// Returned as the serializer's Key; the logical-or node uses a different value.
    /// </summary>
    const long uniqueKey = 639276723486068341L;
    #endregion

    /// <summary>
    /// Alias for the inherited Operator child, giving the operator token a name specific to this
    /// node.
    /// </summary>
    public SqlOperator LogicalAnd { get => Operator; }

    protected internal override Precedence Precedence { get => Precedence.RelationalAndTypeTesting; }

    #region // Minimal constructor
    /// <summary>
    /// Constructor initializers cannot run statements, so the null check is folded into the
    /// argument list. MemberValidation either throws or returns true, and the conditional then
    /// passes left through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlLogicalAnd(SqlExpr left, SqlOperator @operator, SqlExpr right) :
                this(MemberValidation(left, @operator, right) ? left :null, @operator,right, 0)
    {
    }
    /// <summary>
    /// Reports the first null child in Left, Operator, Right order. With left and right both null,
    /// the exception names Left only.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlExpr right)
    {
        var memberName = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" :  null;
        if(memberName != null)
            throw new System.ArgumentNullException(memberName, "SqlLogicalAnd must not contain null members.");
        return true;
    }
    #endregion

    #region // Complete constructor
    /// <summary>
    /// The trailing int only gives this overload a signature distinct from the three-argument one.
    /// It skips validation, which lets the serializer rebuild a node directly from the values it
    /// reads.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlLogicalAnd(SqlExpr left, SqlOperator @operator, SqlExpr right, int __filler) :
                            base(left, @operator,right, 0)
    {
    }
    /// <summary>
    /// Uses the same in-initializer validation as the minimal constructor, then forwards the source
    /// location to the location-aware base constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlLogicalAnd(SqlExpr left, SqlOperator @operator, SqlExpr right, ref LocationInfo locationInfo) :
                this(ref locationInfo, MemberValidation(left, @operator, right) ? left :null, @operator,right)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SqlLogicalAnd(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlExpr right) :
                base(ref locationInfo, left, @operator,right)
    {
    }
    #endregion

    #region // Error constructor
    /// <summary>
    /// Builds a node with only a location and the caller's error flag, and no children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlLogicalAnd(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }
    #endregion

    /// <summary>
    /// Creates a node from a raw atom sequence; NodeFactory uses it for error nodes built from
    /// text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlLogicalAnd(Sequence<PlainAtom> text) : base(text)
    {}

    /// <summary>
    /// NodeFactory's location-based error nodes come through here, which passes true as the error
    /// flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlLogicalAnd(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SqlLogicalAnd(PlainAtom node) : base(node)
    {}

    /// <summary>
    /// Numeric type tag; the Builder's TypeId reports the same SqlConstants value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return SqlConstants.LogicalAnd; }
    }

    /// <summary>
    /// Maps slot positions to children: 0 is Left, 1 is Operator, 2 is Right. Any other index, such
    /// as 3 or -1, throws ArgumentException. This mapping must stay in step with SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch(index)
        {
            case 0: return slot.Fill(Left);
            case 1: return slot.Fill(Operator);
            case 2: return slot.Fill(Right);
        }
        throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 3; }
    }

    /// <summary>
    /// Created on first access and cached in the static field, so later calls get the same factory
    /// instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlLogicalAnd, SqlLogicalAnd.Builder> Factory
    {
        get { return factory ?? (factory = new SqlLogicalAnd.NodeFactory());}
    }

    /// <summary>
    /// Both copy overrides route to Copy, so callers typed as a base class still get a
    /// SqlLogicalAnd back.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
    {
        return Copy(left, right, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
    {
        return Copy(left, right, trackerTokenSource);
    }

    /// <summary>
    /// A null argument keeps the current child. For example, Copy(right: x) yields a node with this
    /// node's Left, the same Operator and x on the right. The copy is passed to TrackCopy before it
    /// is returned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlLogicalAnd Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var obj = SqlEmit.Instance.CreateLogicalAnd(left ?? Left, Operator, right ?? Right);
        TrackCopy(obj, trackerTokenSource);
        return obj;
    }

    /// <summary>
    /// Runs the replacer over each child, operator included, and creates a new node from the three
    /// results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SqlEmit.Instance.CreateLogicalAnd(
            ctx.Apply<SqlExpr>(Left), ctx.Apply<SqlOperator>(Operator),
            ctx.Apply<SqlExpr>(Right));
    }

    #region Builders
    /// <summary>
    /// Supplies error nodes and builders to the generic Factory base for this node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SqlLogicalAnd, SqlLogicalAnd.Builder>
    {
        protected override SqlLogicalAnd CreateErrorNode(ref LocationInfo location)
        {
            return new SqlLogicalAnd(ref location);
        }

        protected override SqlLogicalAnd CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlLogicalAnd(text);
        }

        public override SqlLogicalAnd.Builder CreateBuilder(SqlLogicalAnd node)
        {
            return new SqlLogicalAnd.Builder(node);
        }
    }
    #endregion

    #region Serializer
    /// <summary>
    /// Exported through MEF as an ISerializerDelegate, so composition can pick it up without a
    /// direct reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlLogicalAnd>
    {
        public override long Key
        {
            get { return SqlLogicalAnd.uniqueKey; }
        }

        /// <summary>
        /// The write order here must match the read order in CreateObject.
        /// </summary>
        protected override void WriteChildren(SqlLogicalAnd node, SerializerContext ctx)
        {
            ctx.Write(node.Left);
            ctx.Write(node.Operator);
            ctx.Write(node.Right);
        }

        protected override SqlLogicalAnd CreateObject(SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so the three reads consume Left, Operator and
            // Right in the order WriteChildren wrote them. The int overload skips the null check.
            return new SqlLogicalAnd( (SqlExpr)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
        }
    }
    #endregion
    #region Builder
    /// <summary>
    /// Mutable builder: children are set directly or through nested builders, and BuildImpl
    /// produces the finished node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlLogicalAnd>
    {
        /// <summary>
        /// Starting from an existing node preloads both expression children. The builder keeps no
        /// operator field; the origin's operator is reused when copying.
        /// </summary>
        public Builder(SqlLogicalAnd origin = null)
        : base(origin)
        {
            if(origin != null)
            {
                left.Value = origin.Left;
                right.Value = origin.Right;
            }
        }

        public override int TypeId
        {
            get { return SqlConstants.LogicalAnd; }
        }

        private BaseBuilder.Member<SqlExpr> left;
        public SqlExpr Left
        {
            get { return left.Value; }
            // Null is rejected when assigned rather than left for BuildImpl to find.
            set { left.SetValue((value ?? throw new System.ArgumentNullException("value", "Left value can't be null.")), this); }
        }

        public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Hands a ref to the left member to the base builder's GetBuilder along with the
            // caller's factory.
            return (this as BaseBuilder.IBaseBuilder).GetBuilder(factory, ref left);
        }

        public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
            left.SetBuilder(builder, this);
        }

        public MemberProxy<SqlExpr> GetLeftSlot()
        {
            // The lambda receives the builder and returns a reference to its left field, so the
            // proxy works on that member in place.
            return BaseBuilder.CreateMemberProxy(this, right => ref right.left);
        }

        private BaseBuilder.Member<SqlExpr> right;
        public SqlExpr Right
        {
            get { return right.Value; }
            set { right.SetValue((value ?? throw new System.ArgumentNullException("value", "Right value can't be null.")), this); }
        }

        public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return (this as BaseBuilder.IBaseBuilder).GetBuilder(factory, ref right);
        }

        public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
            right.SetBuilder(builder, this);
        }

        public MemberProxy<SqlExpr> GetRightSlot()
        {
            // Same as GetLeftSlot, but the returned reference points at the right field.
            return BaseBuilder.CreateMemberProxy(this, right => ref right.right);
        }

        protected override SqlLogicalAnd BuildImpl()
        {
            // With an origin, the result is a copy of it carrying the collected children and the
            // copy tracker token. Otherwise SqlEmit builds a new node together with the collected
            // comments.
            if(this.Origin != null)
            {
                return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
            }
            try
            {
                return SqlEmit.Instance.LogicalAnd(left.GetValue(),right.GetValue(), Comments);
            }
            catch(System.ArgumentNullException e)
            {
                // A missing child surfacing as ArgumentNullException is rethrown as the base
                // builder's missing-member exception.
                throw GetMissingMemberException(e);
            }
        }
    }
    #endregion
}
