/*
 * Models a PostgreSQL `#>` path-extraction expression as a syntax node with three children, Left,
 * Operator and Right, on top of PgBinaryOperatorBase. Nodes are made by validating internal
 * constructors, by error-node constructors that NodeFactory calls, by Serializer when reading, or
 * by the mutable Builder. Copy and Replace never change a node; they build a new one through
 * PgEmit.Instance. Slot access, serialization and replacement all walk the children in the order
 * Left, Operator, Right, so a change to that order has to be made in each of them.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast;

/// <summary>
/// Represents the <c>#&gt;</c> (JSON extract subobject by path) operator.
/// Retrieves the JSON value at a key-path array (<c>text_array</c>), returning
/// a <c>jsonb</c> value.
/// Example: <c>data #&gt; '{set,location}'</c>.
/// </summary>
public class PgExtractSubObjectOperator : PgBinaryOperatorBase
{
    /// <summary>
    /// Node name used in serialization and diagnostics.
    /// </summary>
    public const string NodeName = "ExtractSubObjectOperator";

    /// <summary>
    /// Filled on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory? factory;
    /// <summary>
    /// Returned by Serializer.Key so the serialization framework can tell this node type apart from
    /// others.
    /// </summary>
    private const long uniqueKey = 639276723731944855L;

    /// <summary>The concrete <see cref="PgOperator"/> instance representing <c>#&gt;</c>.</summary>
    public PgOperator ExtractSubObject => Operator;

    /// <summary>
    /// Binary-operator precedence.
    /// </summary>
    protected override Precedence Precedence => Precedence.Primary;

    #region CodeDom Constructors
    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so a null child throws before the
    /// base constructor is reached; after the check it chains to the filler constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgExtractSubObjectOperator(SqlExpr left, PgOperator @operator, SqlExpr right)
        : this(MemberValidation(left, @operator, right) ? left : null!, @operator, right, 0)
    {
    }

    /// <summary>
    /// Returns true or throws, which lets it sit in a ternary inside a constructor initializer; the
    /// `null!` arm of that ternary is never reached.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr left, PgOperator @operator, SqlExpr right)
    {
        // Checks Left, then Operator, then Right, and names only the first null it finds; with
        // both Operator and Right null, the exception names Operator.
        string? memberName = left == null ? nameof(Left) : @operator == null ? nameof(Operator) : right == null ? nameof(Right) : null;
        if (memberName != null)
        {
            throw new ArgumentNullException(memberName, $"{nameof(PgExtractSubObjectOperator)} must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// The int parameter only tells this overload apart from the validating one with the same three
    /// children; it does not call MemberValidation, and Serializer.CreateObject uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgExtractSubObjectOperator(SqlExpr left, PgOperator @operator, SqlExpr right, int __filler)
        : base(left, @operator, right, 0)
    {
    }
    #endregion

    /// <summary>
    /// Runs the same null check as the three-argument constructor but keeps the source position by
    /// chaining to the LocationInfo overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgExtractSubObjectOperator(SqlExpr left, PgOperator @operator, SqlExpr right, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null!, @operator, right)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgExtractSubObjectOperator(ref LocationInfo locationInfo, SqlExpr left, PgOperator @operator, SqlExpr right)
          : base(ref locationInfo, left, @operator, right)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgExtractSubObjectOperator(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PgExtractSubObjectOperator(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Always passes isError as true; NodeFactory.CreateErrorNode(ref LocationInfo) uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgExtractSubObjectOperator(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgExtractSubObjectOperator(PlainAtom node)
        : base(node)
    {
    }

    /// <summary>
    /// Same constant as Builder.TypeId, so a node and its builder report the same kind.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => PgConstants.ExtractSubObjectOperator;

    /// <summary>
    /// Index 0 is Left, 1 is Operator and 2 is Right; any other index, including anything at or
    /// above SlotCount, throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Left);
            case 1: return slot.Fill(Operator);
            case 2: return slot.Fill(Right);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;
    /// <summary>
    /// `new` hides the base Factory, so callers get error nodes and builders of this exact type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static new Factory<PgExtractSubObjectOperator, Builder?> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgExtractSubObjectOperator, Builder?>
    {
        protected override PgExtractSubObjectOperator CreateErrorNode(ref LocationInfo location)
        {
            return new PgExtractSubObjectOperator(ref location);
        }

        protected override PgExtractSubObjectOperator CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PgExtractSubObjectOperator(text);
        }

        public override Builder? CreateBuilder(PgExtractSubObjectOperator node)
        {
            return new Builder(node);
        }
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<PgExtractSubObjectOperator>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order has to match the read order in CreateObject.
        /// </summary>
        protected override void WriteChildren(PgExtractSubObjectOperator node, SerializerContext ctx)
        {
            ctx.Write(node.Left);
            ctx.Write(node.Operator);
            ctx.Write(node.Right);
        }

        /// <summary>
        /// Reads the three children in the order they were written and casts each one; the filler
        /// constructor means no MemberValidation check runs here.
        /// </summary>
        protected override PgExtractSubObjectOperator CreateObject(SerializerContext ctx)
        {
            return new PgExtractSubObjectOperator(
                (SqlExpr)ctx.Read(),
                (PgOperator)ctx.Read(),
                (SqlExpr)ctx.Read(),
                0);
        }
    }

    /// <summary>
    /// Only Left and Right are editable; Operator has no member here and comes from Origin.Copy
    /// when there is an Origin.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgExtractSubObjectOperator>
    {
        public Builder(PgExtractSubObjectOperator? origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                left.Value = origin.Left;
                right.Value = origin.Right;
            }
        }

        public override int TypeId => PgConstants.ExtractSubObjectOperator;
        /// <summary>
        /// Passed by ref to GetBuilder and to the slot proxy so they update this field in place.
        /// </summary>
        private Member<SqlExpr> left;

        public SqlExpr Left
        {
            get => left.Value;
            // Null is rejected at once, whereas a member that was never set only fails in
            // BuildImpl.
            set => left.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Left)} value can't be null."), this);
        }

        public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref left);
        }

        public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
            left.SetBuilder(builder, this);
        }

        public MemberProxy<SqlExpr> GetLeftSlot()
        {
            // The static lambda returns a ref to this builder's own field, so the proxy reads and
            // writes the live member without capturing anything.
            return CreateMemberProxy<Builder, SqlExpr>(this, static accessThis => ref accessThis.left);
        }

        private Member<SqlExpr> right;

        public SqlExpr Right
        {
            get => right.Value;
            set => right.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Right)} value can't be null."), this);
        }

        public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref right);
        }

        public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
            right.SetBuilder(builder, this);
        }

        public MemberProxy<SqlExpr> GetRightSlot()
        {
            return CreateMemberProxy<Builder, SqlExpr>(this, static accessThis => ref accessThis.right);
        }

        /// <summary>
        /// With an Origin, the result is a Copy that keeps Origin's Operator and is tracked through
        /// CopyTrackerToken; otherwise a new node is emitted with the builder's Comments.
        /// </summary>
        protected override PgExtractSubObjectOperator BuildImpl()
        {
            if (Origin != null)
            {
                return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
            }

            try
            {
                return PgEmit.Instance.ExtractSubObjectOperator(left.GetValue(), right.GetValue(), Comments);
            }
            catch (ArgumentNullException ex)
            {
                // An ArgumentNullException raised while emitting is rethrown as the exception
                // built by GetMissingMemberException.
                throw GetMissingMemberException(ex);
            }
        }
    }

    /// <summary>
    /// Lets code that only knows PgBinaryOperatorBase get a copy typed as this class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override PgBinaryOperatorBase CopyBinaryOperatorBase(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource? trackerTokenSource)
    {
        return Copy(left, right, trackerTokenSource);
    }

    /// <summary>
    /// A null argument keeps the current child: Copy(right: x) gives the old Left, the same
    /// Operator and x as Right, and the new node is handed to TrackCopy along with the token
    /// source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new PgExtractSubObjectOperator Copy(SqlExpr? left = null, SqlExpr? right = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        var node = PgEmit.Instance.CreateExtractSubObjectOperator(left ?? Left, Operator, right ?? Right);
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    /// <summary>
    /// Unlike Copy, the replacer is also applied to Operator, so a replacement can swap the
    /// operator node as well.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return PgEmit.Instance.CreateExtractSubObjectOperator(
            ctx.Apply(Left),
            ctx.Apply(Operator),
            ctx.Apply(Right));
    }
}
