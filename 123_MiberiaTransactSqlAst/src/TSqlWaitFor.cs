/*
 * Models a T-SQL WAITFOR statement as an immutable syntax node holding a required WAITFOR keyword
 * and item plus an optional comma, TIMEOUT keyword and expression. Nodes come from the validating
 * internal constructors, from the serializer, or from Builder, which either copies an origin node
 * or asks TSqlEmit for a new one. The five children have a fixed order: 0 Waitfor, 1 Item, 2
 * Comma, 3 Timeout, 4 Expression. GetSlot, the serializer and Replace all walk the children in
 * that order. Copy and Replace both rebuild through TSqlEmit.CreateWaitFor.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Transact.Sql.Ast;

[Category("Statement - Control of Flow")]
[GrammarElement("WAITFOR")]
public class TSqlWaitFor : SqlStat, ITSqlAst, ISqlTopLevelStatement
{
    /// <summary>
    /// Every constructor reads this field with a discard, so building any node runs this static
    /// initializer and so reads TSqlLanguageServices.InitToken.
    /// </summary>
    private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

    public string CodeUnitCategory => "FLOW CONTROL";

    public ElementKind GetElementKind() => ElementKind.Waitfor;

    public readonly TSqlKeyword Waitfor;
    public readonly TSqlWaitForItem Item;
    public readonly Option<SqlPunctuator> Comma;
    public readonly Option<TSqlKeyword> Timeout;
    public readonly Option<SqlExpr> Expression;

    /// <summary>
    /// The validation runs inside the chained-constructor argument, so a null keyword or item
    /// throws before the base constructor runs. The null! branch is never reached, because
    /// MemberValidation either returns true or throws.
    /// </summary>
    internal TSqlWaitFor(
        TSqlKeyword waitfor,
        TSqlWaitForItem item,
        Option<SqlPunctuator> comma,
        Option<TSqlKeyword> timeout,
        Option<SqlExpr> expression
    ) : this(
        MemberValidation(waitfor, item) ? waitfor : null!,
        item,
        comma,
        timeout,
        expression,
        0
    )
    {
    }

    /// <summary>
    /// Checks Waitfor before Item, so when both are null the exception names Waitfor. It returns a
    /// bool only so it can be called inside a constructor initializer.
    /// </summary>
    private static bool MemberValidation(TSqlKeyword waitfor, TSqlWaitForItem item)
    {
        string? missingMember =
            waitfor is null ? nameof(Waitfor) :
            item is null ? nameof(Item) :

            null;
        if (missingMember is not null) throw new ArgumentNullException(missingMember,
            $"{nameof(TSqlWaitFor)} must not contain null members.");

        return true;
    }

    /// <summary>
    /// The unused int parameter gives this overload a signature distinct from the internal
    /// five-member one; this path does no null validation.
    /// </summary>
    protected TSqlWaitFor(
        TSqlKeyword waitfor,
        TSqlWaitForItem item,
        Option<SqlPunctuator> comma,
        Option<TSqlKeyword> timeout,
        Option<SqlExpr> expression,
        int __filler)
        : base(0)
    {
        _ = InitToken;

        Waitfor = waitfor;
        Item = item;
        Comma = comma;
        Timeout = timeout;
        Expression = expression;
    }

    /// <summary>
    /// Same as the first internal constructor, but it also records source location. It validates
    /// first and then forwards to the protected overload, whose ref parameter comes first so the
    /// two signatures differ.
    /// </summary>
    internal TSqlWaitFor(
        TSqlKeyword waitfor,
        TSqlWaitForItem item,
        Option<SqlPunctuator> comma,
        Option<TSqlKeyword> timeout,
        Option<SqlExpr> expression,
        ref LocationInfo locationInfo
    )
        : this(
            ref locationInfo,
        MemberValidation(waitfor, item) ? waitfor : null!,
        item,
        comma,
        timeout,
        expression
        )
    {
    }

    /// <summary>
    /// Passes false for isError, whereas the location-only error constructor below passes true.
    /// </summary>
    protected TSqlWaitFor(
          ref LocationInfo locationInfo
        , TSqlKeyword waitfor
        , TSqlWaitForItem item
        , Option<SqlPunctuator> comma
        , Option<TSqlKeyword> timeout
        , Option<SqlExpr> expression
   )
      : base(ref locationInfo, false)
    {
        _ = InitToken;

        Waitfor = waitfor;
        Item = item;
        Comma = comma;
        Timeout = timeout;
        Expression = expression;
    }

    /// <summary>
    /// Leaves every member field at its default, so nodes built this way have no keyword, item or
    /// optional parts.
    /// </summary>
    protected TSqlWaitFor(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;

    }

    /// <summary>
    /// Builds an error node from raw text; NodeFactory uses it for unparsable input.
    /// </summary>
    protected internal TSqlWaitFor(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Error node carrying only a location, created by NodeFactory.CreateErrorNode; all members
    /// stay unset.
    /// </summary>
    protected internal TSqlWaitFor(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;

    }

    protected TSqlWaitFor(PlainAtom node)
        : base(node)
    {
        _ = InitToken;

    }

    /// <summary>
    /// Same constant that Builder.TypeId reports, so a node and its builder identify as the same
    /// kind.
    /// </summary>
    protected override int AstType { get { return TSqlConstants.WaitFor; } }

    /// <summary>
    /// Required members are filled directly and optional ones through Option.Fill. Any index
    /// outside 0 to 4 throws, matching SlotCount of 5.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Waitfor);
            case 1: return slot.Fill(Item);
            case 2: return Comma.Fill(ref slot);
            case 3: return Timeout.Fill(ref slot);
            case 4: return Expression.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    protected override int SlotCount { get { return 5; } }

    public override LanguageServices Services => TSqlLanguageServices.Instance;

    /// <summary>
    /// Creates error nodes and builders for this type; it is reached through the static Factory
    /// property.
    /// </summary>
    private class NodeFactory : Factory<TSqlWaitFor, TSqlWaitFor.Builder>
    {
        protected override TSqlWaitFor CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlWaitFor(ref location);
        }

        protected override TSqlWaitFor CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlWaitFor(text);
        }

        public override Builder CreateBuilder(TSqlWaitFor node)
        {
            return new Builder(node);
        }
    }

    public const string NodeName = "WaitFor";
    /// <summary>
    /// Created on the first access to Factory and reused afterwards.
    /// </summary>
    private static NodeFactory? factory;
    /// <summary>
    /// Returned as the serializer's Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723842412138L;

    public static Factory<TSqlWaitFor, TSqlWaitFor.Builder> Factory { get { return factory ??= new NodeFactory(); } }

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate. WriteChildren and CreateObject must keep the
    /// same member order, or deserialized children will be read into the wrong members.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlWaitFor>
    {
        public override long Key => TSqlWaitFor.uniqueKey;

        protected override void WriteChildren(TSqlWaitFor node, SerializerContext ctx)
        {
            ctx.Write(node.Waitfor);
            ctx.Write(node.Item);
            node.Comma.Serialize(ctx);
            node.Timeout.Serialize(ctx);
            node.Expression.Serialize(ctx);

        }

        /// <summary>
        /// Reads the children in the order WriteChildren wrote them and uses the filler
        /// constructor, so neither MemberValidation nor location info applies here.
        /// </summary>
        protected override TSqlWaitFor CreateObject(SerializerContext ctx)
        {
            return new TSqlWaitFor((TSqlKeyword)ctx.Read(),
                (TSqlWaitForItem)ctx.Read(),
                Option<SqlPunctuator>.Read(ctx),
                Option<TSqlKeyword>.Read(ctx),
                Option<SqlExpr>.Read(ctx),
                0);
        }
    }

    /// <summary>
    /// Each bool? is three-way: true inserts a default Comma or TIMEOUT token, false drops it, and
    /// null keeps the current one. For example, Copy(comma: false) returns the same statement
    /// without its comma. A non-null expression replaces Expression even when the Option it carries
    /// is empty. The WAITFOR keyword is always reused.
    /// </summary>
    public TSqlWaitFor Copy(TSqlWaitForItem? item = null, bool? comma = null, bool? timeout = null, Option<SqlExpr>? expression = null
        , ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        var copy = TSqlEmit.Instance.CreateWaitFor(Waitfor, item ?? Item
                    , comma is true ? Miberia.AnsiSql.AST.Punctuator.Comma : comma is false ? Option.Empty : Comma
                    , timeout is true ? Keyword.Timeout : timeout is false ? Option.Empty : Timeout
                    , expression.HasValue ? expression.Value : Expression);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Applies the replacer to every child in slot order and emits a new node from the results.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TSqlEmit.Instance.CreateWaitFor(ctx.Apply(Waitfor), ctx.Apply(Item), ctx.Apply(Comma), ctx.Apply(Timeout), ctx.Apply(Expression));
    }

    public new class Builder : CompoundBuilder<TSqlWaitFor>
    {
        public Builder(TSqlWaitFor? origin = null) : base(origin)
        {
            // Comma and timeout are set to true only when the origin has them; otherwise they stay
            // null, which Copy reads as keeping the origin's value.
            if (origin is not null)
            {
                item.Value = origin.Item;
                if (origin.Comma.HasValue) comma = origin.Comma.HasValue;
                if (origin.Timeout.HasValue) timeout = origin.Timeout.HasValue;
                if (origin.Expression.HasValue) expression.Value = origin.Expression.Value;
            }
        }

        public override int TypeId => TSqlConstants.WaitFor;

        BaseBuilder.Member<TSqlWaitForItem> item;
        public TSqlWaitForItem Item
        {
            get { return item.Value; }

            // Item is required, so a null value is rejected here rather than at build time.
            set { item.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Item value can't be null."), this); }
        }

        /// <summary>
        /// Returns a nested builder for the item slot. A later build of this builder uses that
        /// nested builder's output.
        /// </summary>
        public TBuilder GetItemBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : TSqlWaitForItem
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref item);
        }

        public void SetItemBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlWaitForItem
        {
            item.SetBuilder(builder, this);
        }

        public MemberProxy<TSqlWaitForItem> GetItemSlot()
        {
            return BaseBuilder.CreateMemberProxy(this, builder => ref builder.item);
        }

        /// <summary>
        /// The three-way flag is passed straight to Copy or TSqlEmit.WaitFor; null means no change
        /// requested.
        /// </summary>
        bool? comma;
        public bool? Comma
        {
            get { return comma; }
            set { comma = value; SetModified(); }
        }

        bool? timeout;
        public bool? Timeout
        {
            get { return timeout; }
            set { timeout = value; SetModified(); }
        }

        BaseBuilder.Member<SqlExpr> expression;
        /// <summary>
        /// Unlike Item, this setter accepts null, since the expression is optional.
        /// </summary>
        public SqlExpr Expression
        {
            get { return expression.Value; }

            set { expression.SetValue(value, this); }
        }

        public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlExpr
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref expression);
        }

        public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
        {
            expression.SetBuilder(builder, this);
        }

        public MemberProxy<SqlExpr> GetExpressionSlot()
        {
            return BaseBuilder.CreateMemberProxy(this, builder => ref builder.expression);
        }

        /// <summary>
        /// With an origin, the expression is always wrapped in Option.New, so Copy replaces the
        /// origin's Expression instead of keeping it. Without an origin, a null required member
        /// makes TSqlEmit throw ArgumentNullException, which is turned into a missing-member
        /// exception.
        /// </summary>
        protected override TSqlWaitFor BuildImpl()
        {
            if (Origin != null) return Origin.Copy(item.GetValue(), comma, timeout, Option.New(expression.Builder?.Build() ?? expression.Value)
                , CopyTrackerToken);

            try
            {
                return TSqlEmit.Instance.WaitFor(item.GetValue(), comma, timeout, expression.Builder?.Build() ?? expression.Value, Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
