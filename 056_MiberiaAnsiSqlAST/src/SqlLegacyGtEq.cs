/*
 * Represents a SQL ">=" comparison held as two operator tokens, Operator from the SqlGtEq base and
 * an added Equal, with an optional quantifier alias between the Left and Right expressions. The
 * validating constructors check that Left, Operator, Equal and Right are not null, then hand off
 * to protected constructors that assign the fields. Copy, Replace and the Builder create new nodes
 * through SqlEmit.Instance and keep Equal. Children are exposed as five slots in the order Left,
 * Operator, Equal, Alias, Right, and the Serializer writes and reads them in that same order.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST.Interfaces;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST;

[Category("Operator"), GrammarElement(">=")]
public class SqlLegacyGtEq : SqlGtEq, ISqlLegacyOperation, IDynamicGrammarElement
{
    public const string NodeName = "LegacyGtEq";

    /// <summary>
    /// Cache for the factory, shared by every instance; the Factory getter creates it on first
    /// access.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Returned as the Serializer's Key, which ties serialized data to this node type.
    /// </summary>
    private const long uniqueKey = 639276723486090586L;

    /// <summary>
    /// Gives the base Operator child a second name; Equal holds the other token of the pair.
    /// </summary>
    public SqlOperator GreaterThan => Operator;

    /// <summary>
    /// Builds "&gt;=" and, only when Alias has a value, adds a space and the alias's own grammar
    /// element, so an alias rendering as X gives "&gt;= X".
    /// </summary>
    public string GetGrammarElement(IElementsContext elementsContext)
        => $">={(Alias.HasValue ? $" {Alias.Value.GetGrammarElement(elementsContext)}" : string.Empty)}";

    /// <summary>
    /// The attribute orders this child after Operator, which matches slot 2 in GetSlot and its
    /// place in the serializer.
    /// </summary>
    [Compound.After("Operator")]
    public readonly SqlOperator Equal;

    #region NodeFactory

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SqlLegacyGtEq, Builder> Factory { get => factory ?? (factory = new NodeFactory()); }

    #endregion

    #region AST
  
    #region CopyProperlyImplementation

    /// <summary>
    /// Each base-level copy hook forwards to Copy, so copying through a base type still yields
    /// SqlLegacyGtEq and keeps Equal. The evaluation and binary overloads pass no alias, so the
    /// current Alias is kept.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override SqlGtEq CopyGtEq(SqlExpr left, Option<SqlQuantifierAlias>? alias, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) => 
        Copy(left, alias, right, trackerTokenSource);
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override SqlComparisonOperation CopyComparisonOperation(SqlExpr left, Option<SqlQuantifierAlias>? alias, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) =>
        Copy(left, alias, right, trackerTokenSource);

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override SqlEvaluationOperation CopyEvaluationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right: right, trackerTokenSource: trackerTokenSource);

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right: right, trackerTokenSource: trackerTokenSource);
   
    #endregion

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlLegacyGtEq Copy(SqlExpr left = null, Option<SqlQuantifierAlias>? alias = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null left or right keeps this node's value. A null alias keeps Alias, but a given
        // Option with no value clears it. Operator and Equal are always reused from this node.
        var copy = SqlEmit.Instance.CreateLegacyGtEq(left ?? Left, Operator, Equal, alias.HasValue ? alias.Value : Alias, right ?? Right);
        // Registers the new node as a copy of this one, using the given token source.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Runs ctx.Apply on all five children in slot order and rebuilds the node through the emitter.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
        SqlEmit.Instance.CreateLegacyGtEq(ctx.Apply(Left), ctx.Apply(Operator), ctx.Apply(Equal),
            ctx.Apply(Alias), ctx.Apply(Right));

    #endregion
    #region Constructors

    /// <summary>
    /// MemberValidation runs inside the this(...) argument list. It either throws or returns true,
    /// so left passes through unchanged. The 0 selects the filler overload, which assigns the
    /// fields without validating again.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlLegacyGtEq(SqlExpr left, SqlOperator @operator, SqlOperator equal, Option<SqlQuantifierAlias> alias, SqlExpr right)
    : this(MemberValidation(left, @operator, equal,
                right) // Inject validation-call inside constructor call because it can not be declared as a var due to property initializer rule.
            ? left
            : null /* Can never occur. */,
        @operator, equal, alias, right, 0 /* Filler to mark that custom validation acceptance. */)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlOperator equal, SqlExpr right)
    {
        // Names the first null member in the order Left, Operator, Equal, Right; for example, a
        // non-null left with a null operator gives "Operator". Alias is not checked, because it is
        // an Option.
        string __name = left == null ? "Left" : @operator == null ? "Operator" : equal == null ? "Equal" :
            right == null ? "Right" : null;
        if (__name != null)
        {
            throw new ArgumentNullException(__name, "SqlLegacyGtEq must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Used by the validating constructor and by Serializer.CreateObject. Deserialized nodes
    /// therefore skip MemberValidation. The base receives the same 0 filler.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlLegacyGtEq(SqlExpr left, SqlOperator @operator, SqlOperator equal, Option<SqlQuantifierAlias> alias,
        SqlExpr right, int __filler) : base(left, @operator, alias, right, 0)
    {
        Equal = equal;
    }

    /// <summary>
    /// The location-aware variant uses the same pattern: validate inside the argument list, then
    /// pass the location to the protected constructor below.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlLegacyGtEq(SqlExpr left, SqlOperator @operator, SqlOperator equal, Option<SqlQuantifierAlias> alias,
        SqlExpr right, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(left, @operator, equal,
            right) // Inject validation-call inside constructor call because it can not be declared as a var due to property initializer rule.
        ? left
        : null /* Can never occur. */, @operator, equal, alias, right)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlLegacyGtEq(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlOperator equal,
        Option<SqlQuantifierAlias> alias, SqlExpr right) : base(ref locationInfo, left, @operator, alias, right)
    {
        Equal = equal;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlLegacyGtEq(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// NodeFactory uses this to create an error node from raw text; Equal stays unset.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlLegacyGtEq(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// NodeFactory uses this to create an error node at a location; isError is passed as true, and
    /// Equal stays unset.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlLegacyGtEq(ref LocationInfo locationInfo): base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlLegacyGtEq(PlainAtom node) : base(node) { }
	
    #endregion

    #region Compound

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.LegacyGtEq;

    /// <summary>
    /// Index 3 lets Alias.Fill decide what the slot receives, which covers an absent alias. Any
    /// index outside 0 to 4 throws.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(Left);
            case 1:
                return slot.Fill(Operator);
            case 2:
                return slot.Fill(Equal);
            case 3:
                return Alias.Fill(ref slot);
            case 4:
                return slot.Fill(Right);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must equal the number of cases handled in GetSlot.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;

    #endregion

    #region NodeFactory

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SqlLegacyGtEq, Builder>
    {
        protected override SqlLegacyGtEq CreateErrorNode(ref LocationInfo location) => new SqlLegacyGtEq(ref location);

        protected override SqlLegacyGtEq CreateErrorNode(Sequence<PlainAtom> text) => new SqlLegacyGtEq(text);
        public override Builder CreateBuilder(SqlLegacyGtEq node) => new Builder(node);
    }
    #endregion
    #region Serialization

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlLegacyGtEq>
    {
        /// <summary>
        /// Written with the data so the reader can pick this serializer back.
        /// </summary>
        public override long Key => uniqueKey;

        /// <summary>
        /// The order must match CreateObject: Left, Operator, Equal, Alias, Right.
        /// </summary>
        protected override void WriteChildren(SqlLegacyGtEq node, SerializerContext ctx)
        {
            ctx.Write(node.Left);
            ctx.Write(node.Operator);
            ctx.Write(node.Equal);
            node.Alias.Serialize(ctx);
            ctx.Write(node.Right);
        }

        protected override SqlLegacyGtEq CreateObject(SerializerContext ctx)
        {
            // Reads the children back in write order and casts each one. The filler 0 selects the
            // constructor that does no null checks.
            return new SqlLegacyGtEq(
                (SqlExpr)ctx.Read(),
                (SqlOperator)ctx.Read(),
                (SqlOperator)ctx.Read(),
                Option<SqlQuantifierAlias>.Read(ctx),
                (SqlExpr)ctx.Read(), 0);
        }
    }
    #endregion
    #region Builder

    /// <summary>
    /// Holds only Left, Alias and Right. Operator and Equal come from Origin when it is copied;
    /// otherwise the emitter supplies them.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlLegacyGtEq>
    {
        #region Fields

        BaseBuilder.Member<SqlExpr> left;

        /// <summary>
        /// A plain field, not a Member, so it has no child builder; when no origin alias is given
        /// it stays at its default.
        /// </summary>
        SqlQuantifierAlias alias;

        BaseBuilder.Member<SqlExpr> right;

        #endregion
        #region Constructor

        public Builder(SqlLegacyGtEq origin = null) : base(origin)
        {
            if (origin != null)
            {
                // Prefills from the origin. The alias is copied only when present, so an absent
                // alias keeps the field's default.
                left.Value = origin.Left;
                if (origin.Alias.HasValue)
                    alias = origin.Alias.Value;
                right.Value = origin.Right;
            }
        }

        #endregion
        #region Members

        public override int TypeId => SqlConstants.LegacyGtEq;

        public SqlExpr Left
        {
            get=> left.Value;
            // Rejects null. Passing this lets the member record the change on this builder.
            set => left.SetValue((value ?? throw new ArgumentNullException(nameof(value),"Left value can't be null.")), this);
        }

        public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref left);
        }

        public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
        {
            left.SetBuilder(builder, this);
        }

        /// <summary>
        /// The static ref accessor points at the builder's own left field, so the proxy reads and
        /// writes that member directly.
        /// </summary>
        public MemberProxy<SqlExpr> GetLeftSlot() { return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<SqlExpr, Builder>(static builder => ref builder.left)); }

        public SqlQuantifierAlias Alias
        {
            get=> alias;
            set
            {
                alias = value;
                // Needed because alias is a plain field, unlike left and right, whose SetValue is
                // given this.
                SetModified();
            }
        }

        public SqlExpr Right
        {
            get=> right.Value;
            set => right.SetValue((value ?? throw new ArgumentNullException(nameof(value),"Right value can't be null.")), this);
        }

        public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref right);
        }

        public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
        {
            right.SetBuilder(builder, this);
        }

        public MemberProxy<SqlExpr> GetRightSlot() { return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<SqlExpr, Builder>(static builder => ref builder.right)); }

        #endregion

        protected override SqlLegacyGtEq BuildImpl()
        {
            // With an origin, the result is a copy that reuses the origin's Operator and Equal and
            // takes the builder's Left, Alias and Right.
            if (Origin != null)
            {
                return Origin.Copy(left.GetValue(), alias, right.GetValue(), CopyTrackerToken);
            }
            try
            {
                // Without an origin, the emitter builds a fresh node that also carries the
                // builder's Comments.
                return SqlEmit.Instance.LegacyGtEq(left.GetValue(), right.GetValue(), alias, Comments);
            }
            catch (ArgumentNullException ex)
            {
                // A null required member is reported through GetMissingMemberException rather than
                // as a raw ArgumentNullException.
                throw GetMissingMemberException(ex);
            }
        }
    }
    #endregion
}
