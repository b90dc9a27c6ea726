/*
 * Concrete Snowflake ALTER TABLE node that adds the TABLE keyword to the inherited ALTER statement
 * members and supplies the tree machinery around them. Its five children have a fixed order,
 * Alter, Table, IfExists, Name, AlterAction, which GetSlot, the serializer and the replace step
 * all follow. New nodes come from SfEmit, either through Copy, which keeps both keywords and swaps
 * the other members, or through the nested Builder, which copies from an origin node or emits a
 * fresh one. Internal constructors reject null members, while protected ones taking the extra int
 * skip that check.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public class SfAlterTable : SfAlterStatement
{
    /// <summary>
    /// Table comes right after Alter, matching its slot index 1 and its place in serialization.
    /// </summary>
    [After(nameof(Alter))]
    public readonly SqlKeyword Table;
    #region Node Services

    public const string NodeName = "AlterTable";
    [ExcludeFromCodeCoverage]
    protected override int AstType => SfConstants.AlterTable;

    /// <summary>
    /// The validation call sits inside the constructor initializer, so it throws before any base
    /// constructor runs; when it passes, alter is forwarded unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfAlterTable(
        SqlKeyword alter,
        SqlKeyword table,
        Option<SqlIfNotExists> ifExists,
        SqlName name,
        ISfAlterAction alterAction)
        : this(MemberValidation(alter, table, name, alterAction) ? alter : null, table, ifExists, name, alterAction, 0)
    {
    }

    /// <summary>
    /// Checks members in the order Alter, Table, Name, AlterAction and reports the first null one;
    /// for example, a non-null alter with a null table throws with parameter name Table. IfExists
    /// is not checked, and the method never returns false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(
        SqlKeyword alter, SqlKeyword table, SqlName name, ISfAlterAction alterAction)
    {
        var fieldName = alter is null ? nameof(Alter) :
                          table is null ? nameof(Table) :
                          name is null ? nameof(Name) :
                          alterAction is null ? nameof(AlterAction) : null;
        if (fieldName is not null)
            throw new System.ArgumentNullException(fieldName, "SfAlterTable must not contain null members.");
        return true;
    }

    /// <summary>
    /// Unchecked path: the int only separates this overload from the validating internal one with
    /// the same members, and the serializer calls it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfAlterTable(SqlKeyword alter,
        SqlKeyword table,
        Option<SqlIfNotExists> ifExists,
        SqlName name,
        ISfAlterAction alterAction, int __filler) : base(alter, ifExists, name, alterAction, 0)
    {
        this.Table = table;
    }

    /// <summary>
    /// Runs the same validation as the first internal constructor, then carries the location
    /// through to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfAlterTable(
        SqlKeyword alter,
        SqlKeyword table,
        Option<SqlIfNotExists> ifExists,
        SqlName name,
        ISfAlterAction alterAction,
        ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(alter, table, name, alterAction) ? alter : null, table, ifExists, name, alterAction)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfAlterTable(ref Zenletia.Common.AST.LocationInfo locationInfo,
        SqlKeyword alter,
        SqlKeyword table,
        Option<SqlIfNotExists> ifExists,
        SqlName name,
        ISfAlterAction alterAction) : base(ref locationInfo, alter, ifExists, name, alterAction)
    {
        this.Table = table;
    }

    [ExcludeFromCodeCoverage]
    protected SfAlterTable(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SfAlterTable(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
    {
    }
    /// <summary>
    /// Error node from a location, as the factory creates it; Table stays null, like the inherited
    /// members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfAlterTable(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfAlterTable(PlainAtom node) : base(node)
    {
    }

    /// <summary>
    /// Must match the cases GetSlot answers, which are indexes 0 through 4.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get => 5; }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Alter);
            case 1: return slot.Fill(Table);
            // IfExists is an option, so it fills the slot through its own Fill method instead of
            // slot.Fill.
            case 2: return IfExists.Fill(ref slot);
            case 3: return slot.Fill(Name);
            case 4: return slot.Fill(AlterAction);

            default: throw new System.ArgumentException("Index out of bounds");
        };
    }

    /// <summary>
    /// Created on the first read of Factory and reused on later reads.
    /// </summary>
    private static NodeFactory factory = null;

    [ExcludeFromCodeCoverage]
    public static Factory<SfAlterTable, Builder> Factory
    {
        get => factory ?? (factory = new NodeFactory());
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfAlterTable, Builder>
    {
        /// <summary>
        /// Both error-node overloads map to the matching error constructors, so error nodes made by
        /// the factory carry no members.
        /// </summary>
        protected override SfAlterTable CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            => new SfAlterTable(ref location);

        protected override SfAlterTable CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            => new SfAlterTable(text);

        public override Builder CreateBuilder(SfAlterTable node) => new Builder(node);
    }


    #endregion

    #region Serialization

    /// <summary>
    /// Returned as Key by the serializer below, which is exported as an ISerializerDelegate through
    /// MEF.
    /// </summary>
    private const long uniqueKey = 639276724022640507L;

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfAlterTable>
    {
        public override long Key { get => uniqueKey; }

        /// <summary>
        /// Writes the five children in slot order; CreateObject must read them back in exactly this
        /// order, since each ctx.Read call takes the next value.
        /// </summary>
        protected override void WriteChildren(SfAlterTable node, SerializerContext ctx)
        {
            ctx.Write(node.Alter);
            ctx.Write(node.Table);
            node.IfExists.Serialize(ctx);
            ctx.Write(node.Name);
            ctx.Write(node.AlterAction);
        }

        /// <summary>
        /// Reads in WriteChildren order and calls the unchecked constructor, so members are stored
        /// as read, without null checks.
        /// </summary>
        protected override SfAlterTable CreateObject(SerializerContext ctx)
            => new SfAlterTable((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), (SqlName)ctx.Read(), (ISfAlterAction)ctx.Read(), 0);
    }

    #endregion

    #region Node Properties
    #endregion

    #region Copying

    /// <summary>
    /// Lets code holding the base type get an SfAlterTable copy by forwarding to the typed Copy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override SfAlterStatement CopyAlterStatement(Option<SqlIfNotExists>? ifExists = null, SqlName? name = null, ISfAlterAction? alterAction = null, ICopyTrackerTokenSource trackerTokenSource = null)
        => Copy(ifExists, name, alterAction, trackerTokenSource);

    [ExcludeFromCodeCoverage]
    // ReSharper disable once MethodOverloadWithOptionalParameter
    public SfAlterTable Copy(
        Option<SqlIfNotExists>? ifExists = default,
        SqlName name = default,
        ISfAlterAction alterAction = default,
        ICopyTrackerTokenSource trackerTokenSource = default)
    {
        // Alter and Table are always kept, and a null argument keeps the current member, so
        // Copy(name: n) changes only Name. The result comes from SfEmit rather than a constructor
        // and is then passed to TrackCopy along with the token source.
        var newNode = SfEmit.Instance.CreateAlterTable(
            this.Alter,
            this.Table,
            ifExists != null ? ifExists.Value : this.IfExists,
            name ?? this.Name,
            alterAction ?? this.AlterAction);
        this.TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    #endregion

    #region Node Backend

    /// <summary>
    /// Unlike Copy, this passes every member, including both keywords, through ctx.Apply before
    /// emitting the new node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => SfEmit.Instance.CreateAlterTable(
            ctx.Apply(this.Alter),
            ctx.Apply(this.Table),
            ctx.Apply(this.IfExists),
            ctx.Apply(this.Name),
            ctx.Apply(this.AlterAction));
    #endregion

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfAlterTable>
    {
        /// <summary>
        /// Seeds the builder from an origin node; IfExists is copied only when the option has a
        /// value, and the keywords have no builder members at all.
        /// </summary>
        public Builder(SfAlterTable origin = null) : base(origin)
        {
            if (origin != null)
            {
                if (origin.IfExists.HasValue)
                {
                    this.ifExists.Value = origin.IfExists.Value;
                }
                this.name.Value = origin.Name;
                this.alterAction.Value = origin.AlterAction;
            }
        }

        public override int TypeId => SfConstants.AlterTable;
        BaseBuilder.Member<SqlIfNotExists> ifExists;

        /// <summary>
        /// Unlike the Name and AlterAction setters, this setter accepts null.
        /// </summary>
        public SqlIfNotExists IfExists { get => this.ifExists.Value; set => this.ifExists.SetValue(value, this); }
        public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => this.GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref this.ifExists);
        public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
            => this.ifExists.SetBuilder(builder);
        public MemberProxy<SqlIfNotExists> GetIfExistsSlot() => CreateMemberProxy<Builder, SqlIfNotExists>(this, b => ref b.ifExists);

        BaseBuilder.Member<SqlName> name;

        /// <summary>
        /// Throws ArgumentNullException on null, so a null name can't be stored through this
        /// property.
        /// </summary>
        public SqlName Name { get => this.name.Value; set => this.name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"Name value can't be null."), this); }
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            => this.name.SetBuilder(builder);
        public MemberProxy<SqlName> GetNameSlot() => CreateMemberProxy<Builder, SqlName>(this, b => ref b.name);

        BaseBuilder.Member<ISfAlterAction> alterAction;

        public ISfAlterAction AlterAction { get => this.alterAction.Value; set => this.alterAction.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"AlterAction value can't be null."), this); }
        public TBuilder GetAlterActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISfAlterAction where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => this.GetBuilder<ISfAlterAction, TNode, TBuilder>(factory, ref this.alterAction);
        public void SetAlterActionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISfAlterAction
            => this.alterAction.SetBuilder(builder);
        public MemberProxy<ISfAlterAction> GetAlterActionSlot() => CreateMemberProxy<Builder, ISfAlterAction>(this, b => ref b.alterAction);


        /// <summary>
        /// A child builder for IfExists takes precedence over a stored value, because its Build
        /// result is checked first and the value is only the fallback. With an origin, the result
        /// is a Copy that keeps the origin's keywords; without one, SfEmit.AlterTable builds it
        /// from the three members and Comments.
        /// </summary>
        protected override SfAlterTable BuildImpl()
        {
            if (this.Origin != null) return this.Origin.Copy(
                ifExists: Option.New(((IBuilder<SqlIfNotExists>)this.ifExists.Builder)?.Build() ?? this.ifExists.Value),
                name: this.name.GetValue(),
                alterAction: this.alterAction.GetValue(),
                trackerTokenSource: this.CopyTrackerToken);
            try
            {
                return SfEmit.Instance.AlterTable(
                    name: this.name.GetValue(),
                    alterAction: this.alterAction.GetValue(),
                    ifExists: ((IBuilder<SqlIfNotExists>)this.ifExists.Builder)?.Build() ?? this.ifExists.Value,
                    comments: this.Comments
                );
            }
            catch (System.ArgumentNullException e)
            {
                // An ArgumentNullException from AlterTable is rethrown as the builder's
                // missing-member exception.
                throw GetMissingMemberException(e);
            }
        }
    }

    #endregion
}
