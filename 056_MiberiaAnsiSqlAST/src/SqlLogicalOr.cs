/*
 * Models a binary logical-or expression as an AST node with a left expression, an operator and a
 * right expression. Internal constructors reject null children before reaching the base class,
 * while the serializer and error-node paths bypass that check. The children are exposed as three
 * ordered slots. Copy, Replace, the serializer and the Builder all produce or read them as Left,
 * Operator, Right. The Builder accumulates children and finishes by copying an origin node or by
 * creating a new one through SqlEmit.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST;

[Category(@"Operator", true, false)]
[GrammarElement(@"|", true, false)]
public class SqlLogicalOr: SqlCalculationOperation
{
    #region // static members
    public const string NodeName = "LogicalOr";
    private static NodeFactory factory;
    /// <summary>
    /// Returned as the serializer's Key; the logical-and node uses a different value.
    /// </summary>
    const long uniqueKey = 639276723486069598L;
    #endregion

    /// <summary>
    /// Gives the inherited Operator child a name specific to logical-or.
    /// </summary>
    public SqlOperator LogicalOr { get => Operator; }

    protected internal override Precedence Precedence { get => Precedence.RelationalAndTypeTesting; }

    #region // Minimal constructor
    /// <summary>
    /// The null check runs inside the initializer's argument list because constructor initializers
    /// allow no statements. MemberValidation throws or returns true, so left always passes through
    /// as given.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlLogicalOr(SqlExpr left, SqlOperator @operator, SqlExpr right) :
                this(MemberValidation(left, @operator, right) ? left :null, @operator,right, 0)
    {
    }
    /// <summary>
    /// Names the first null child found, checking Left, then Operator, then Right. A call with only
    /// right null names Right.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlExpr right)
    {
        var memberName = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" :  null;
        if(memberName != null)
            throw new System.ArgumentNullException(memberName, "SqlLogicalOr must not contain null members.");
        return true;
    }
    #endregion

    #region // Complete constructor
    /// <summary>
    /// The int parameter exists only to separate this signature from the three-argument overload.
    /// No validation happens here, so the serializer can construct straight from the values it
    /// reads.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlLogicalOr(SqlExpr left, SqlOperator @operator, SqlExpr right, int __filler) :
                            base(left, @operator,right, 0)
    {
    }
    /// <summary>
    /// Validates exactly like the minimal constructor and then passes the location on to the base
    /// class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlLogicalOr(SqlExpr left, SqlOperator @operator, SqlExpr right, ref LocationInfo locationInfo) :
                this(ref locationInfo, MemberValidation(left, @operator, right) ? left :null, @operator,right)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SqlLogicalOr(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlExpr right) :
                base(ref locationInfo, left, @operator,right)
    {
    }
    #endregion

    #region // Error constructor
    /// <summary>
    /// Creates a childless node with a location and a caller-supplied error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlLogicalOr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }
    #endregion

    /// <summary>
    /// Builds a node from raw text atoms; NodeFactory calls it for text-based error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlLogicalOr(Sequence<PlainAtom> text) : base(text)
    {}

    /// <summary>
    /// Used by NodeFactory for location-based error nodes; it sets the error flag to true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlLogicalOr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SqlLogicalOr(PlainAtom node) : base(node)
    {}

    /// <summary>
    /// Type tag matching the Builder's TypeId, both SqlConstants.LogicalOr.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return SqlConstants.LogicalOr; }
    }

    /// <summary>
    /// Slot 0 is Left, 1 is Operator and 2 is Right. An index outside 0 to 2 throws
    /// ArgumentException, so SlotCount must stay at 3 while this mapping holds.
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
    /// The factory is built once on first use and kept in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlLogicalOr, SqlLogicalOr.Builder> Factory
    {
        get { return factory ?? (factory = new SqlLogicalOr.NodeFactory());}
    }

    /// <summary>
    /// Both overrides delegate to Copy, so a copy requested through a base type is still a
    /// SqlLogicalOr.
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
    /// Each null argument falls back to this node's own child. For example, Copy(left: a) gives a,
    /// the same Operator and this node's Right. TrackCopy records the new node before it is
    /// returned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlLogicalOr Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var obj = SqlEmit.Instance.CreateLogicalOr(left ?? Left, Operator, right ?? Right);
        TrackCopy(obj, trackerTokenSource);
        return obj;
    }

    /// <summary>
    /// Applies the replacer to all three children, operator included, and builds a new node from
    /// the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SqlEmit.Instance.CreateLogicalOr(
            ctx.Apply<SqlExpr>(Left), ctx.Apply<SqlOperator>(Operator),
            ctx.Apply<SqlExpr>(Right));
    }

    #region Builders
    /// <summary>
    /// Creates error nodes and builders for the generic Factory base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SqlLogicalOr, SqlLogicalOr.Builder>
    {
        protected override SqlLogicalOr CreateErrorNode(ref LocationInfo location)
        {
            return new SqlLogicalOr(ref location);
        }

        protected override SqlLogicalOr CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlLogicalOr(text);
        }

        public override SqlLogicalOr.Builder CreateBuilder(SqlLogicalOr node)
        {
            return new SqlLogicalOr.Builder(node);
        }
    }
    #endregion

    #region Serializer
    /// <summary>
    /// MEF export under ISerializerDelegate lets composition locate this serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlLogicalOr>
    {
        public override long Key
        {
            get { return SqlLogicalOr.uniqueKey; }
        }

        /// <summary>
        /// These writes must stay in the same order as the reads in CreateObject.
        /// </summary>
        protected override void WriteChildren(SqlLogicalOr node, SerializerContext ctx)
        {
            ctx.Write(node.Left);
            ctx.Write(node.Operator);
            ctx.Write(node.Right);
        }

        protected override SqlLogicalOr CreateObject(SerializerContext ctx)
        {
            // Arguments are evaluated left to right in C#, so the reads come back as Left,
            // Operator, Right. The int overload avoids the null check.
            return new SqlLogicalOr( (SqlExpr)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
        }
    }
    #endregion
    #region Builder
    /// <summary>
    /// Collects children for a new or copied node; BuildImpl turns them into a SqlLogicalOr.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlLogicalOr>
    {
        /// <summary>
        /// An origin node seeds both expression children. There is no operator member, and a copy
        /// takes the operator from the origin.
        /// </summary>
        public Builder(SqlLogicalOr origin = null)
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
            get { return SqlConstants.LogicalOr; }
        }

        private BaseBuilder.Member<SqlExpr> left;
        public SqlExpr Left
        {
            get { return left.Value; }
            // Throws immediately on null instead of waiting for BuildImpl.
            set { left.SetValue((value ?? throw new System.ArgumentNullException("value", "Left value can't be null.")), this); }
        }

        public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Delegates to the base builder's GetBuilder with a ref to the left member.
            return (this as BaseBuilder.IBaseBuilder).GetBuilder(factory, ref left);
        }

        public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
            left.SetBuilder(builder, this);
        }

        public MemberProxy<SqlExpr> GetLeftSlot()
        {
            // The lambda's parameter is the builder; it returns a reference to the builder's left
            // field for the proxy to read and write.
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
            // Returns a proxy over the right field, built the same way as GetLeftSlot.
            return BaseBuilder.CreateMemberProxy(this, right => ref right.right);
        }

        protected override SqlLogicalOr BuildImpl()
        {
            // When an origin exists, it is copied with the gathered children and the
            // CopyTrackerToken. Otherwise SqlEmit creates the node with the gathered comments.
            if(this.Origin != null)
            {
                return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
            }
            try
            {
                return SqlEmit.Instance.LogicalOr(left.GetValue(),right.GetValue(), Comments);
            }
            catch(System.ArgumentNullException e)
            {
                // Converts an ArgumentNullException raised for a missing child into the base
                // builder's missing-member exception.
                throw GetMissingMemberException(e);
            }
        }
    }
    #endregion
}
