/*
 * Represents an OPEN statement node that names a cursor and carries a FOR keyword, a query and an
 * optional USING part, on top of the base OPEN statement node. The internal constructors check
 * that the four required members are non-null, then hand off to protected constructors that only
 * store them. Error nodes come from location info or raw text instead. GetSlot and the nested
 * Serializer both walk the children in the fixed order Open, CursorName, For, Query, Using. The
 * nested Builder edits the cursor name, query and USING and makes a new node through Copy or
 * VtEmit, and Replace rebuilds the node from transformed children.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
    public class VtCursorUnboundOpenStatement : SqlOpenStatement
    {
        public const string NodeName = "CursorUnboundOpenStatement";
        
        /// <summary>
        /// These attributes declare For to follow the inherited CursorName and Query to follow For,
        /// the same order GetSlot and the serializer use.
        /// </summary>
        [AfterAttribute("CursorName")]
        public readonly VtKeyword For;
        
        [AfterAttribute("For")]
        public readonly ISqlQuery Query;
/// <summary>
/// Every constructor discards this field, which forces this class's static initializers, including
/// the read of VtLanguageServices.InitToken, to run before any node exists.
/// </summary>
private static readonly Nil InitToken = VtLanguageServices.InitToken;
/// <summary>
/// Returned as the nested Serializer's Key.
/// </summary>
private const long uniqueKey = 639276723730638117;
        /// <summary>
        /// Validation runs inside the this(...) argument list, so it happens before any base
        /// constructor. MemberValidation either throws or returns true, so open always passes
        /// through, and the trailing 0 picks the protected overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal VtCursorUnboundOpenStatement(SqlKeyword open, SqlName cursorName, VtKeyword @for, ISqlQuery query,
            Option<SqlUsing> @using)
            :  this(MemberValidation(open, cursorName, @for, query) ? open : null, cursorName,  @for, query, @using, 0)
        {}
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword open, SqlName cursorName, VtKeyword @for, ISqlQuery query)
        {
            string par = open == null ? nameof(Open) :
                        cursorName == null ? nameof(CursorName) :
                        @for == null ? nameof(For) :
                        query == null ? nameof(Query) :
                        null;
            if(par != null)
            {
                throw new ArgumentNullException(par, nameof(VtCursorUnboundOpenStatement) + " must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this signature from the internal one. It stores the
        /// members with no null check, which is what the serializer's CreateObject relies on.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtCursorUnboundOpenStatement(SqlKeyword open, SqlName cursorName, VtKeyword @for, ISqlQuery query,
            Option<SqlUsing> @using, int __filler)
            :  base(open, cursorName, @using, 0)
        {
            _ = InitToken;
            For = @for;
            Query = query;
        }
        
        /// <summary>
        /// Same validation as the first constructor, but the node also keeps the given location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal VtCursorUnboundOpenStatement(SqlKeyword open, SqlName cursorName, VtKeyword @for, ISqlQuery query,
            Option<SqlUsing> @using, ref LocationInfo locationInfo)
            :  this(ref locationInfo, MemberValidation(open, cursorName, @for, query) ? open : null, cursorName,
                   @for, query, @using)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtCursorUnboundOpenStatement(ref LocationInfo locationInfo,
            SqlKeyword open, SqlName cursorName, VtKeyword @for, ISqlQuery query, Option<SqlUsing> @using)
            :  base(ref locationInfo, open, cursorName, @using)
        {
            _ = InitToken;
            For = @for;
            Query = query;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtCursorUnboundOpenStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal VtCursorUnboundOpenStatement(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

        /// <summary>
        /// Passes true as the base error flag. NodeFactory uses this for error nodes built from a
        /// location alone.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal VtCursorUnboundOpenStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtCursorUnboundOpenStatement(PlainAtom node) : base(node) { _ = InitToken; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => VtConstants.CursorUnboundOpenStatement;

        /// <summary>
        /// Index 4 goes through the Option's own Fill because USING may be absent. Any index
        /// outside 0 to 4 throws, so SlotCount must stay 5.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Open);
                case 1: return slot.Fill(CursorName);
                case 2: return slot.Fill(For);
                case 3: return slot.Fill(Query);
                case 4: return Using.Fill(ref slot);
                default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<VtCursorUnboundOpenStatement, Builder> Factory => factory ?? (factory = new NodeFactory());

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtCursorUnboundOpenStatement, Builder>
        {
            protected override VtCursorUnboundOpenStatement CreateErrorNode(ref LocationInfo location)
            => new VtCursorUnboundOpenStatement(ref location);

            protected override VtCursorUnboundOpenStatement CreateErrorNode(Sequence<PlainAtom> text)
            => new VtCursorUnboundOpenStatement(text);

            public override VtCursorUnboundOpenStatement.Builder CreateBuilder(VtCursorUnboundOpenStatement node)
            => new VtCursorUnboundOpenStatement.Builder(node);
        }

/// <summary>
/// Exported as an ISerializerDelegate. CreateObject must read children in exactly the order
/// WriteChildren writes them, with Using last and read as an Option.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
internal class Serializer : CompoundSerializer<VtCursorUnboundOpenStatement>
{
    public override long Key => uniqueKey;
    protected override void WriteChildren(VtCursorUnboundOpenStatement node, SerializerContext ctx)
    {
        ctx.Write(node.Open);
        ctx.Write(node.CursorName);
        ctx.Write(node.For);
        ctx.Write(node.Query);
        node.Using.Serialize(ctx);
    }

    protected override VtCursorUnboundOpenStatement CreateObject(SerializerContext ctx)
    => new VtCursorUnboundOpenStatement((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (VtKeyword)ctx.Read(),
        (ISqlQuery)ctx.Read(), Option<SqlUsing>.Read(ctx), 0);
}

/// <summary>
/// Holds only CursorName, Query and Using. Open and For are not editable here: with an origin they
/// come from the origin through Copy, and without one VtEmit supplies them.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<VtCursorUnboundOpenStatement>
{
    public Builder(VtCursorUnboundOpenStatement origin = null)
        : base(origin)
    {
        // Copies the origin's editable members so an unchanged builder rebuilds an equivalent
        // node. Using is set only when the origin has one.
        if(origin != null)
        {
            cursorName.Value = origin.CursorName;
            query.Value = origin.Query;
            if(origin.Using.HasValue)
            {
                @using.Value = origin.Using.Value;
            }
        }
    }

    public override int TypeId => VtConstants.CursorUnboundOpenStatement;

    public SqlName CursorName
    {
        get => cursorName.Value;
        // Required member, so null is rejected here rather than at build time. The Using setter
        // below accepts null because USING is optional.
        set => cursorName.SetValue(value ?? throw new ArgumentNullException(nameof(value),
            "CursorName value can't be null."), this);
    }

    public TBuilder GetCursorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
    => ((IBaseBuilder)this).GetBuilder(factory, ref cursorName);

    public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
    => cursorName.SetBuilder(builder, this);

    public MemberProxy<SqlName> GetCursorNameSlot()
    => CreateMemberProxy(this, b => ref b.cursorName);

    public ISqlQuery Query
    {
        get => query.Value;
        set => query.SetValue(value ?? throw new ArgumentNullException(nameof(value),
            "Query value can't be null."), this);
    }

    public TBuilder GetQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : class, ISqlQuery
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
    => ((IBaseBuilder)this).GetBuilder(factory, ref query);

    public void SetQueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlQuery
    => query.SetBuilder(builder, this);

    public MemberProxy<ISqlQuery> GetQuerySlot()
    => CreateMemberProxy(this, b => ref b.query);

    public SqlUsing Using
    {
        get => @using.Value;
        set => @using.SetValue(value, this);
    }

    public TBuilder GetUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlUsing
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
    => ((IBaseBuilder)this).GetBuilder(factory, ref @using);

    /// <summary>
    /// Shortcut that gets or creates the USING sub-builder with the standard SqlUsing factory.
    /// </summary>
    public SqlUsing.Builder GetUsingBuilder() => GetUsingBuilder(SqlUsing.Factory);

    public void SetUsingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUsing
    => @using.SetBuilder(builder, this);

    public MemberProxy<SqlUsing> GetUsingSlot()
    => CreateMemberProxy(this, b => ref b.@using);

    /// <summary>
    /// A USING sub-builder, if one was set, is built and takes priority over the stored USING
    /// value. With an origin the result comes from Copy, so the origin's Open and For are kept.
    /// </summary>
    protected override VtCursorUnboundOpenStatement BuildImpl()
    {
        if(Origin != null)
        {
            return Origin.Copy(cursorName.GetValue(), query.GetValue(),
                Option.New(((IBuilder<SqlUsing>)@using.Builder)?.Build() ?? @using.Value), CopyTrackerToken);
        }
        
        // With no origin, VtEmit checks the members. A null member surfaces as
        // ArgumentNullException and is turned into the builder's missing-member exception.
        try
        {
            return VtEmit.Instance.CursorUnboundOpenStatement(
            cursorName.GetValue(), query.GetValue(), ((IBuilder<SqlUsing>)@using.Builder)?.Build() ?? @using.Value, Comments);
        }
        catch(ArgumentNullException ex)
        {
            throw GetMissingMemberException(ex);
        }
    }

    private Member<SqlName> cursorName;
    private Member<ISqlQuery> query;
    private Member<SqlUsing> @using;
}
/// <summary>
/// A null argument keeps the current value, and Open and For are always kept. For USING, any
/// supplied Option, even an empty one, replaces the current one, while null keeps it. TrackCopy
/// records the new node against the token source.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public VtCursorUnboundOpenStatement Copy(SqlName cursorName = null, ISqlQuery query = null,
    Option<SqlUsing>? @using = null, ICopyTrackerTokenSource trackerTokenSource = null)
{
    var res = Vt.Sql.Ast.VtEmit.Instance.CreateCursorUnboundOpenStatement(Open, cursorName ?? this.CursorName,
        For, query ?? this.Query, @using ?? Using);
    TrackCopy(res, trackerTokenSource);
    return res;
}

/// <summary>
/// Unlike Copy, every child including Open and For is passed through the context before the node is
/// rebuilt.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
        => VtEmit.Instance.CreateCursorUnboundOpenStatement(ctx.Apply(Open),
        ctx.Apply(CursorName), ctx.Apply(For), ctx.Apply(Query), ctx.Apply(Using));

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public override LanguageServices Services => VtLanguageServices.Instance;

    }
}
