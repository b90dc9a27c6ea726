/*
 * Defines an immutable syntax-tree statement node that pairs a "for" keyword with a query. The
 * internal constructors check that both children are non-null and then hand off to protected
 * constructors that only store them. Other protected constructors build error or text-backed nodes
 * for the factory. Generic traversal and the serializer both see the children in a fixed order:
 * the keyword, then the query. New nodes come from PgEmit through Copy, Replace or the Builder,
 * and the Builder tracks only the query.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast;

using Miberia.AnsiSql.AST;

public class PgForQueryOrExecute : SqlStat, IPgAst
{
    public readonly SqlKeyword For;          // "for"
    public readonly ISqlQuery ForQueryOrExecute;

    public const string NodeName = "ForQueryOrExecute";

    /// <summary>
    /// Set once by the static constructor from PgLanguageServices.InitToken. Every constructor
    /// reads it and discards the value, so creating any instance first runs this type's static
    /// initialization.
    /// </summary>
    private static readonly Nil InitToken;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgForQueryOrExecute(SqlKeyword @for, ISqlQuery forQueryOrExecute)
        : this(MemberValidation(@for, forQueryOrExecute) ? @for : null, forQueryOrExecute, 0)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword @for, ISqlQuery forQueryOrExecute)
    {
        // The keyword is checked first. A null @for reports "For", even when both are null. A null
        // query alone reports NodeName, "ForQueryOrExecute".
        var nullChild = @for is null ? nameof(For) : forQueryOrExecute is null ? NodeName : null;
        if (nullChild is not null)
        {
            throw new ArgumentNullException(nullChild, "PgForQueryOrExecute must not contain null members.");
        }
        return true;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgForQueryOrExecute(SqlKeyword @for, ISqlQuery forQueryOrExecute, int __filler) : base(0)
    {
        _ = InitToken;
        For = @for;
        ForQueryOrExecute = forQueryOrExecute;
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgForQueryOrExecute(SqlKeyword @for, ISqlQuery forQueryOrExecute, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(@for, forQueryOrExecute) ? @for : null, forQueryOrExecute)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgForQueryOrExecute(ref LocationInfo locationInfo, SqlKeyword @for, ISqlQuery forQueryOrExecute) : base(ref locationInfo, false)
    {
        _ = InitToken;
        For = @for;
        ForQueryOrExecute = forQueryOrExecute;
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgForQueryOrExecute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PgForQueryOrExecute(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PgForQueryOrExecute(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgForQueryOrExecute(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    #region Compound Members

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => PgConstants.ForQueryOrExecute;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is the keyword and index 1 is the query. SlotCount must stay 2 to match, and any
        // other index throws.
        if (index is 0) return slot.Fill(For);
        if (index is 1) return slot.Fill(ForQueryOrExecute);

        throw new ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    /// <summary>
    /// The factory is created on first access and then reused from the static field.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<PgForQueryOrExecute, Builder> Factory => factory ?? (factory = new NodeFactory());

    static NodeFactory? factory;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgForQueryOrExecute, Builder>
    {
        protected override PgForQueryOrExecute CreateErrorNode(ref LocationInfo location) =>
            new PgForQueryOrExecute(ref location);

        protected override PgForQueryOrExecute CreateErrorNode(Sequence<PlainAtom> text) =>
            new PgForQueryOrExecute(text);

        public override Builder CreateBuilder(PgForQueryOrExecute node) => new Builder(node);
    }


    /// <summary>Creates a new PgForQueryOrExecute with the same values but allows mutating one or some of the members.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgForQueryOrExecute Copy(
        ISqlQuery   forQueryOrExecute = null,
        ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        // The keyword is always kept from this node. A null forQueryOrExecute means "keep the
        // current query", so Copy cannot clear the query; passing q2 yields (For, q2).
        var copy = PgEmit.Instance.CreateForQueryOrExecute(For, forQueryOrExecute ?? ForQueryOrExecute);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
        PgEmit.Instance.CreateForQueryOrExecute(
            ctx.Apply(For),
            ctx.Apply(ForQueryOrExecute));


    #region Serialization

#pragma warning disable CA1812 // is never instantiated.
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgForQueryOrExecute>
    {
        /// <summary>
        /// Identifies this serializer's records; the value must not collide with other serializers'
        /// keys.
        /// </summary>
        public override long Key => uniqueKey;
        private const long uniqueKey = 639276723732056175L;

        protected override void WriteChildren(PgForQueryOrExecute node, SerializerContext ctx)
        {
            // CreateObject reads children back in this same order, keyword then query, so the two
            // methods must change together.
            ctx.Write(node.For);
            ctx.Write(node.ForQueryOrExecute);
        }

        protected override PgForQueryOrExecute CreateObject(SerializerContext ctx) =>
            new PgForQueryOrExecute(
                (SqlKeyword) ctx.Read(),
                (ISqlQuery) ctx.Read(),
                0);
    }
#pragma warning restore CA1812
    #endregion Serialization


    #region Compound Language Services
    /// <summary>Always return our Language Services singleton.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services => PgLanguageServices.Instance;
    #endregion Compound Language Services

    #endregion Compound Members

    static PgForQueryOrExecute()
    {
        InitToken = PgLanguageServices.InitToken;
    }


    #region BUILDER

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgForQueryOrExecute>
    {
        private Member<ISqlQuery> forQueryOrExecute;

        /// <summary>
        /// Only the query is copied into the builder. The keyword is not a builder member and comes
        /// from the origin when building.
        /// </summary>
        public Builder(PgForQueryOrExecute? origin = null) : base(origin)
        {
            if(origin is not null)
            {
                forQueryOrExecute.Value = origin.ForQueryOrExecute;
            }
        }

        public override int TypeId => PgConstants.ForQueryOrExecute;

        public ISqlQuery ForQueryOrExecute
        {
            get => forQueryOrExecute.Value;
            // Null is rejected with an ArgumentNullException naming value.
            set => forQueryOrExecute.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ForQueryOrExecute value can't be null."), this);
        }

        public TBuilder GetForQueryOrExecuteBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : class, ISqlQuery
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref forQueryOrExecute);

        public void SetForQueryOrExecuteBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : class, ISqlQuery
            => SetBuilder(builder, ref forQueryOrExecute);

        public MemberProxy<ISqlQuery> GetForQueryOrExecuteSlot() =>
            CreateMemberProxy<Builder, ISqlQuery>(this, static builder => ref builder.forQueryOrExecute);

        protected override PgForQueryOrExecute BuildImpl()
        {
            // With an origin, the result is the origin's Copy with the current query value and
            // this builder's copy-tracker token, so the origin's keyword is reused.
            if(Origin is not null)
            {
                return Origin.Copy(
                    forQueryOrExecute.GetValue(),
                    CopyTrackerToken);
            }
            try
            {
                // Without an origin, the node is built from the query and collected Comments. An
                // ArgumentNullException from this call is rethrown as the exception
                // GetMissingMemberException builds from it.
                return PgEmit.Instance.ForQueryOrExecute(
                    forQueryOrExecute.GetValue(),
                    Comments);
            }
            catch(ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
    #endregion Builder
}
