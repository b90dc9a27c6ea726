/*
 * Represents a query band setting: a Query_Band keyword, an equals operator and a literal of
 * name-value pairs, all held by TdQueryBandBase, plus an optional NotDefault clause added here.
 * The validating constructors require the three base members to be non-null, while NotDefault is
 * an Option and may be absent. Slots, serialization and Replace all visit the four members in the
 * same order: keyword, operator, literal, NotDefault. WriteChildren and CreateObject must keep
 * that order matched. Copies and builders create fresh nodes through TdEmit.Instance and can
 * change only NameValuePairs and NotDefault.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

[ExcludeFromCodeCoverage]
public class TdQueryBand : TdQueryBandBase
{
    public const string NodeName = "QueryBand";

    /// <summary>
    /// Marks this member as following NameValuePairs, the same position it takes as slot 3.
    /// </summary>
    [Compound.After("NameValuePairs")]
    public readonly Option<TdNotDefault> NotDefault;

    /// <summary>
    /// Only the three required members are validated. notDefault is an Option and is passed through
    /// unchecked.
    /// </summary>
    internal TdQueryBand(TdKeyword query_Band, SqlOperator equal, SqlLiteral nameValuePairs, Option<TdNotDefault> notDefault) : this(MemberValidation(query_Band, equal, nameValuePairs) ? query_Band : null, equal, nameValuePairs, notDefault, 0) { }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdKeyword query_Band, SqlOperator equal, SqlLiteral nameValuePairs)
    {
        if (query_Band == null) throw new ArgumentNullException("Query_Band", "TdQueryBand must not contain null members.");
        if (equal == null) throw new ArgumentNullException("Equal", "TdQueryBand must not contain null members.");
        if (nameValuePairs == null) throw new ArgumentNullException("NameValuePairs", "TdQueryBand must not contain null members.");
        return true;
    }

    /// <summary>
    /// Unvalidated path used by the serializer. The three required members go to the base
    /// constructor, and NotDefault is set here.
    /// </summary>
    protected TdQueryBand(TdKeyword query_Band, SqlOperator equal, SqlLiteral nameValuePairs, Option<TdNotDefault> notDefault, int __filler) : base(query_Band, equal, nameValuePairs, 0)
    {
        NotDefault = notDefault;
    }

    internal TdQueryBand(TdKeyword query_Band, SqlOperator equal, SqlLiteral nameValuePairs, Option<TdNotDefault> notDefault, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(query_Band, equal, nameValuePairs) ? query_Band : null, equal, nameValuePairs, notDefault) { }

    protected TdQueryBand(ref LocationInfo locationInfo, TdKeyword query_Band, SqlOperator equal, SqlLiteral nameValuePairs, Option<TdNotDefault> notDefault) : base(ref locationInfo, query_Band, equal, nameValuePairs)
    {
        NotDefault = notDefault;
    }

    protected TdQueryBand(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage]
    protected internal TdQueryBand(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal TdQueryBand(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected TdQueryBand(PlainAtom node) : base(node) { }

    /* Class Node - Begin */

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.QueryBand;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Query_Band);
            case 1: return slot.Fill(Equal);
            case 2: return slot.Fill(NameValuePairs);
            // The Option fills the slot itself, so this switch has no separate case for an absent
            // NotDefault.
            case 3: return NotDefault.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }
    /* Class Node - End */

    /* AbstractAstNode - Begin */

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    /* AbstractAstNode - End */

    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<TdQueryBand, Builder> Factory => factory ?? (factory = new NodeFactory());
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdQueryBand, Builder>
    {
        protected override TdQueryBand CreateErrorNode(ref LocationInfo location) => new TdQueryBand(ref location);
        protected override TdQueryBand CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text) => new TdQueryBand(text);
        public override Builder CreateBuilder(TdQueryBand node) => new Builder(node);
    }

    private const long uniqueKey = 639276723624436168L;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdQueryBand>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(TdQueryBand node, SerializerContext ctx)
        {
            ctx.Write(node.Query_Band);
            ctx.Write(node.Equal);
            ctx.Write(node.NameValuePairs);
            // NotDefault is written through Option so that its absence is recorded too.
            // CreateObject reads it back with Option<TdNotDefault>.Read as the fourth item.
            node.NotDefault.Serialize(ctx);
        }

        protected override TdQueryBand CreateObject(SerializerContext ctx) => new TdQueryBand((TdKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlLiteral)ctx.Read(), Option<TdNotDefault>.Read(ctx), 0);

    }

    [ExcludeFromCodeCoverage]
    protected override TdQueryBandBase CopyQueryBandBase(SqlLiteral nameValuePairs, ICopyTrackerTokenSource trackerTokenSource) => Copy(nameValuePairs, trackerTokenSource: trackerTokenSource);
    [ExcludeFromCodeCoverage]
    public TdQueryBand Copy(SqlLiteral nameValuePairs = null, [AllowNull] Option<TdNotDefault>? notDefault = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Query_Band and Equal are always reused, and a null literal keeps the current one.
        // notDefault is a nullable Option: leaving it null keeps the current clause, while passing
        // any Option value, including an empty one, replaces it. For example, Copy(lit) gives a
        // node with the same keyword, operator and NotDefault but with the literal lit.
        var node = TdEmit.Instance.CreateQueryBand(
            Query_Band, Equal, nameValuePairs is null ? this.NameValuePairs : nameValuePairs, notDefault.HasValue ? notDefault.Value : this.NotDefault);
        TrackCopy(node, trackerTokenSource);
        return node;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateQueryBand(
        ctx.Apply(Query_Band), ctx.Apply(Equal), ctx.Apply(NameValuePairs), ctx.Apply(NotDefault)
    );

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdQueryBand>
    {
        public Builder(TdQueryBand origin = null) : base(origin)
        {
            if (origin != null)
            {
                // The literal is kept in a plain field rather than a Member. NotDefault is copied
                // only when the origin has one, so otherwise the member stays at its default.
                this.nameValuePairs = origin.NameValuePairs;
                if (origin.NotDefault.HasValue) this.notDefault.Value = origin.NotDefault.Value;
            }
        }

        public override int TypeId => TdConstants.QueryBand;

        private SqlLiteral nameValuePairs;
        public SqlLiteral NameValuePairs
        {
            get => this.nameValuePairs;
            set
            {
                // Null is refused only when the builder has no origin. With an origin, a null
                // literal is allowed and makes Copy fall back to the origin's NameValuePairs.
                if (this.Origin == null && value == null) throw new ArgumentNullException("value", "NameValuePairs value can't be null.");
                this.nameValuePairs = value;
                this.SetModified();
            }
        }

        private BaseBuilder.Member<TdNotDefault> notDefault;
        public TdNotDefault NotDefault
        {
            get => this.notDefault.Value;
            // Unlike NameValuePairs, this setter accepts null, since the clause is optional.
            set => this.notDefault.SetValue(value, this);
        }
        public TBuilder GetNotDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdNotDefault
            where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.notDefault);
        public void SetNotDefaultBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdNotDefault => this.notDefault.SetBuilder(builder, this);
        public MemberProxy<TdNotDefault> GetNotDefaultSlot() => CreateMemberProxy(this, builder => ref builder.notDefault);


        protected override TdQueryBand BuildImpl()
        {
            // With an origin, NotDefault is always passed as a present Option. It is built from a
            // sub-builder if one was set, or else taken from the stored value the constructor
            // seeded from the origin, so Copy never takes its own keep-current branch for this
            // member.
            if (Origin != null) return Origin.Copy(nameValuePairs, Option.New(notDefault.Builder?.Build() ?? notDefault.Value), CopyTrackerToken);
            try
            {
                // Without an origin, only the literal, NotDefault and Comments come from the
                // builder. Any ArgumentNullException raised by QueryBand is rethrown below as a
                // missing-member exception.
                return TdEmit.Instance.QueryBand(
                    nameValuePairs: nameValuePairs,
                    notDefault: notDefault.Builder is not null ? notDefault.Builder.Build() : notDefault.Value,
                    comments: this.Comments
                );
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
