/*
 * Models a column name definition in the Vt SQL syntax tree as a name node with four optional
 * children: a name, an encoding clause, an accessrank clause and a grouped clause. The child
 * slots, the serializer and the rebuild paths all handle the four members in the same fixed order.
 * Nodes are built from plain values through constructors or the serializer, or through the nested
 * Builder. The Builder goes through Copy when it starts from an existing node, or through VtEmit
 * when it starts from scratch. Error nodes carry location or source text with all four members
 * left at their defaults.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Vt.Sql.Ast;

public class VtColumnNameDefinition : SqlName
{
    public readonly Option<SqlName> Name;
    public readonly Option<VtEncodingClause> EncodingClause;
    public readonly Option<VtAccessrankClause> AccessrankClause;
    public readonly Option<VtGroupedClause> GroupedClause;
    /// <summary>
    /// Set once by the static constructor from VtLanguageServices.InitToken; every instance
    /// constructor reads it and discards the value.
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken;
    /// <summary>
    /// Yields exactly one entry: the simple form of the inner name, or an empty string when no name
    /// is present.
    /// </summary>
    public override IEnumerable<string> Names { get
        {
            yield return Name.HasValue ? Name.Value.GetName(NameFormat.Simple) : string.Empty;
        }
    }
    /// <summary>
    /// Returns an empty string unless the Simple flag is set in format and a name is present. For
    /// example, a format that includes Simple on a node whose Name holds a value returns that
    /// name's simple form; a format without the Simple bit returns "" even when a name exists.
    /// </summary>
    public override string GetName(NameFormat format)
    {
        if ((format & NameFormat.Simple) == 0 || !Name.HasValue)
            return string.Empty;
        return Name.Value.GetName(NameFormat.Simple);
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation() {
        string memberName = null;
        if(memberName != null)
            throw new System.ArgumentNullException(memberName, "VtColumnNameDefinition must not contain null members.");        return true;
    }    [ExcludeFromCodeCoverage]
    internal VtColumnNameDefinition(Option<SqlName> name, Option<VtEncodingClause> encodingClause, Option<VtAccessrankClause> accessrankClause, Option<VtGroupedClause> groupedClause) : this(MemberValidation() ? name : default, encodingClause, accessrankClause, groupedClause, 0) { }

    [ExcludeFromCodeCoverage]
    internal VtColumnNameDefinition(Option<SqlName> name, Option<VtEncodingClause> encodingClause, Option<VtAccessrankClause> accessrankClause, Option<VtGroupedClause> groupedClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? name : default, encodingClause, accessrankClause, groupedClause) { }

    /// <summary>
    /// Used by the serializer and by the first internal constructor; passes 0 to the base and takes
    /// no location info. The unused int parameter only gives this overload a distinct signature.
    /// </summary>
    protected VtColumnNameDefinition(Option<SqlName> name, Option<VtEncodingClause> encodingClause, Option<VtAccessrankClause> accessrankClause, Option<VtGroupedClause> groupedClause, int __filler) : base(0) {
        _ = InitToken;
        Name = name;
        EncodingClause = encodingClause;
        AccessrankClause = accessrankClause;
        GroupedClause = groupedClause;
    }

    /// <summary>
    /// Passes false as the base error flag, so a node built here is a normal node that carries a
    /// source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected VtColumnNameDefinition(ref LocationInfo locationInfo, Option<SqlName> name, Option<VtEncodingClause> encodingClause, Option<VtAccessrankClause> accessrankClause, Option<VtGroupedClause> groupedClause) : base(ref locationInfo, false)
    {
        _ = InitToken;
        Name = name;
        EncodingClause = encodingClause;
        AccessrankClause = accessrankClause;
        GroupedClause = groupedClause;
    }

    [ExcludeFromCodeCoverage]
    protected VtColumnNameDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal VtColumnNameDefinition(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal VtColumnNameDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected VtColumnNameDefinition(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    static VtColumnNameDefinition()
    {
        InitToken = VtLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return VtConstants.ColumnNameDefinition; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch(index)
        {
            case 0:
                return Name.Fill(ref slot);
            case 1:
                return EncodingClause.Fill(ref slot);
            case 2:
                return AccessrankClause.Fill(ref slot);
            case 3:
                return GroupedClause.Fill(ref slot);
            default:
                throw new System.ArgumentException("Index out of bounds");
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 4; } }

    public const string NodeName = "ColumnNameDefinition";

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<VtColumnNameDefinition, VtColumnNameDefinition.Builder>
    {
        protected override VtColumnNameDefinition CreateErrorNode(ref LocationInfo location)
        {
            return new VtColumnNameDefinition(ref location);
        }
        protected override VtColumnNameDefinition CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new VtColumnNameDefinition(text);
        }
        public override VtColumnNameDefinition.Builder CreateBuilder(VtColumnNameDefinition node)
        {
            return new VtColumnNameDefinition.Builder(node);
        }

    }
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<VtColumnNameDefinition, VtColumnNameDefinition.Builder> Factory
        { get
            {
                // The factory is created on first access and then reused from the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<VtColumnNameDefinition>
    {
        private const long uniqueKey = 639276723730620320L;
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(VtColumnNameDefinition node, SerializerContext ctx)
        {
            // Children are written in slot order, and CreateObject reads them back in the same
            // order; reordering either side would hand a value to the wrong member on read.
            node.Name.Serialize(ctx);
            node.EncodingClause.Serialize(ctx);
            node.AccessrankClause.Serialize(ctx);
            node.GroupedClause.Serialize(ctx);
        }
        protected override VtColumnNameDefinition CreateObject(SerializerContext ctx)
        {
            // Rebuilds through the filler constructor, so a deserialized node has no location
            // info.
            return new VtColumnNameDefinition(
                Option<SqlName>.Read(ctx),
                Option<VtEncodingClause>.Read(ctx),
                Option<VtAccessrankClause>.Read(ctx),
                Option<VtGroupedClause>.Read(ctx), 0);
        }
    }
    [ExcludeFromCodeCoverage]
    public VtColumnNameDefinition Copy(Option<SqlName>? name = null, Option<VtEncodingClause>? encodingClause = null, Option<VtAccessrankClause>? accessrankClause = null, Option<VtGroupedClause>? groupedClause = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var res = VtEmit.Instance.CreateColumnNameDefinition(name.HasValue ? name.Value : this.Name, encodingClause.HasValue ? encodingClause.Value : this.EncodingClause, accessrankClause.HasValue ? accessrankClause.Value : this.AccessrankClause, groupedClause.HasValue ? groupedClause.Value : this.GroupedClause);
        this.TrackCopy(res, trackerTokenSource);
        return res;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Applies the replacer to each child in slot order and builds a fresh node from the
        // results through VtEmit.
        return VtEmit.Instance.CreateColumnNameDefinition(ctx.Apply(Name), ctx.Apply(EncodingClause), ctx.Apply(AccessrankClause), ctx.Apply(GroupedClause));
    }
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get { return VtLanguageServices.Instance; }
    }

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<VtColumnNameDefinition>
    {
        private BaseBuilder.Member<SqlName> name;
        private BaseBuilder.Member<VtEncodingClause> encodingClause;
        private BaseBuilder.Member<VtAccessrankClause> accessrankClause;
        private BaseBuilder.Member<VtGroupedClause> groupedClause;

        /// <summary>
        /// Copies only the members that hold a value from origin; absent members stay unset in the
        /// builder.
        /// </summary>
        public Builder(VtColumnNameDefinition origin = null) : base(origin)
        {
            if(origin != null)
            {
                if(origin.Name.HasValue)
                    name.Value = origin.Name.Value;
                if(origin.EncodingClause.HasValue)
                    encodingClause.Value = origin.EncodingClause.Value;
                if(origin.AccessrankClause.HasValue)
                    accessrankClause.Value = origin.AccessrankClause.Value;
                if(origin.GroupedClause.HasValue)
                    groupedClause.Value = origin.GroupedClause.Value;
            }

        }
        public override int TypeId { get { return VtConstants.ColumnNameDefinition; } }
        public SqlName Name
            {
                get { return name.Value; }
                // SetValue receives this builder so that the member can attach the value to it.
                set { name.SetValue(value, this); }
            }

        /// <summary>
        /// Gets or creates a child builder for the name through the given factory and keeps it in
        /// the name member, so BuildImpl builds from it instead of from the plain value.
        /// </summary>
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
        }
        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        {
            name.SetBuilder((IAstBuilder<SqlName>)builder, this);
        }

        public MemberProxy<SqlName> GetNameSlot()
        {
            // The accessor delegate is cached in a static field and shared by all builders; it
            // returns a reference to this builder's name member, so the proxy reads and writes the
            // live field.
            return CreateMemberProxy(this, MemberAccessors.name ?? (MemberAccessors.name = (builder =>
                ref builder.name)));
        }

        public VtEncodingClause EncodingClause
            {
                get { return encodingClause.Value; }
                set { encodingClause.SetValue(value, this); }
            }

        public TBuilder GetEncodingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : VtEncodingClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<VtEncodingClause, TNode, TBuilder>(factory, ref encodingClause);
        }
        public void SetEncodingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : VtEncodingClause
        {
            encodingClause.SetBuilder((IAstBuilder<VtEncodingClause>)builder, this);
        }

        public MemberProxy<VtEncodingClause> GetEncodingClauseSlot()
        {
            return CreateMemberProxy(this, MemberAccessors.encodingClause ?? (MemberAccessors.encodingClause = (builder =>
                ref builder.encodingClause)));
        }

        public VtAccessrankClause AccessrankClause
            {
                get { return accessrankClause.Value; }
                set { accessrankClause.SetValue(value, this); }
            }

        public TBuilder GetAccessrankClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : VtAccessrankClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<VtAccessrankClause, TNode, TBuilder>(factory, ref accessrankClause);
        }
        public void SetAccessrankClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : VtAccessrankClause
        {
            accessrankClause.SetBuilder((IAstBuilder<VtAccessrankClause>)builder, this);
        }

        public MemberProxy<VtAccessrankClause> GetAccessrankClauseSlot()
        {
            return CreateMemberProxy(this, MemberAccessors.accessrankClause ?? (MemberAccessors.accessrankClause = (builder =>
                ref builder.accessrankClause)));
        }

        public VtGroupedClause GroupedClause
            {
                get { return groupedClause.Value; }
                set { groupedClause.SetValue(value, this); }
            }

        /// <summary>
        /// Convenience overload that uses VtGroupedClause.Factory; among the four members, only the
        /// grouped clause has this parameterless form.
        /// </summary>
        public VtGroupedClause.Builder GetGroupedClauseBuilder()
        {
            return this.GetGroupedClauseBuilder<VtGroupedClause, VtGroupedClause.Builder>(VtGroupedClause.Factory);
        }
        public TBuilder GetGroupedClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : VtGroupedClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<VtGroupedClause, TNode, TBuilder>(factory, ref groupedClause);
        }
        public void SetGroupedClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : VtGroupedClause
        {
            groupedClause.SetBuilder((IAstBuilder<VtGroupedClause>)builder, this);
        }

        public MemberProxy<VtGroupedClause> GetGroupedClauseSlot()
        {
            return CreateMemberProxy(this, MemberAccessors.groupedClause ?? (MemberAccessors.groupedClause = (builder =>
                ref builder.groupedClause)));
        }

        /// <summary>
        /// For each member, a child builder takes priority over the stored value: its Build result
        /// is used, and the stored value is used only when no builder is set.
        /// </summary>
        protected override VtColumnNameDefinition BuildImpl()
        {
            if(Origin != null)
            {
                // When starting from an origin, all four members are wrapped with Option.New and
                // passed to Copy, so every member replaces the origin's value; the builder's
                // CopyTrackerToken links the copy to the origin.
                return Origin.Copy(Option.New(
                    ((IBuilder<SqlName>)name.Builder)?.Build() ?? name.Value),
                    Option.New(
                    ((IBuilder<VtEncodingClause>)encodingClause.Builder)?.Build() ?? encodingClause.Value),
                    Option.New(
                    ((IBuilder<VtAccessrankClause>)accessrankClause.Builder)?.Build() ?? accessrankClause.Value),
                    Option.New(
                    ((IBuilder<VtGroupedClause>)groupedClause.Builder)?.Build() ?? groupedClause.Value), this.CopyTrackerToken);
            }
            // Without an origin the node is created through VtEmit; an ArgumentNullException from
            // that call is rethrown as the builder's missing-member exception.
            try
            {
                return VtEmit.Instance.ColumnNameDefinition(((IBuilder<SqlName>)name.Builder)?.Build() ?? name.Value, ((IBuilder<VtEncodingClause>)encodingClause.Builder)?.Build() ?? encodingClause.Value, ((IBuilder<VtAccessrankClause>)accessrankClause.Builder)?.Build() ?? accessrankClause.Value, ((IBuilder<VtGroupedClause>)groupedClause.Builder)?.Build() ?? groupedClause.Value);
            }
            catch(System.ArgumentNullException e)
            {
                throw this.GetMissingMemberException(e);
            }
        }

        /// <summary>
        /// Holds one lazily assigned ref accessor per member, created on first use by the matching
        /// Get…Slot method.
        /// </summary>
        private static class MemberAccessors
        {
            public static BaseBuilder.MemberAccessor<SqlName, Builder> name;
            public static BaseBuilder.MemberAccessor<VtEncodingClause, Builder> encodingClause;
            public static BaseBuilder.MemberAccessor<VtAccessrankClause, Builder> accessrankClause;
            public static BaseBuilder.MemberAccessor<VtGroupedClause, Builder> groupedClause;
        }

    }

}
