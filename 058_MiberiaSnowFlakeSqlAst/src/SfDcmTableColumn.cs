using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.SnowFlake.Sql.Ast;
/// <summary>
/// SfDcmTableColumn : SfCompound
/// </summary>
public class SfDcmTableColumn : SfCompound
{
    public readonly SqlName Name;
    public readonly SqlDataType DataType;
    public readonly Option<SqlDefaultClause> DefaultClause;
    public readonly Option<SfCommentClause> Comment;

    [ExcludeFromCodeCoverage]
    internal SfDcmTableColumn(SqlName name, SqlDataType dataType, Option<SqlDefaultClause> defaultClause, Option<SfCommentClause> comment)
    : this(MemberValidation(name, dataType) ? name : null, dataType, defaultClause, comment, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlName name, SqlDataType dataType)
    {
        // Name is checked before DataType, so when both are null the exception names "Name".
        // DefaultClause and Comment are Options and are not checked.
        var memberName = name == null ? "Name" : dataType == null ? "DataType" : null;
        if (memberName != null)
        {
            throw new ArgumentNullException(memberName, "SfDcmTableColumn must not contain null members.");
        }

        return true;
    }

    [ExcludeFromCodeCoverage]
    protected SfDcmTableColumn(SqlName name, SqlDataType dataType, Option<SqlDefaultClause> defaultClause, Option<SfCommentClause> comment, int __filler)
        : base(0)
    {
        Name = name;
        DataType = dataType;
        DefaultClause = defaultClause;
        Comment = comment;
    }

    [ExcludeFromCodeCoverage]
    internal SfDcmTableColumn(SqlName name, SqlDataType dataType, Option<SqlDefaultClause> defaultClause, Option<SfCommentClause> comment, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(name, dataType) ? name : null, dataType, defaultClause, comment)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfDcmTableColumn(ref LocationInfo locationInfo, SqlName name, SqlDataType dataType, Option<SqlDefaultClause> defaultClause, Option<SfCommentClause> comment)
        : base(ref locationInfo, false)
    {
        Name = name;
        DataType = dataType;
        DefaultClause = defaultClause;
        Comment = comment;
    }

    [ExcludeFromCodeCoverage]
    protected SfDcmTableColumn(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SfDcmTableColumn(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SfDcmTableColumn(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError : true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfDcmTableColumn(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return SfConstants.DcmTableColumn;
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot indices follow the declaration order Name, DataType, DefaultClause, Comment. They
        // must stay in step with SlotCount (4), and any index outside 0..3 throws.
        switch (index)
        {
            case 0:
                return slot.Fill(Name);
            case 1:
                return slot.Fill(DataType);
            case 2:
                return DefaultClause.Fill(ref slot);
            case 3:
                return Comment.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 4;
        }
    }

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<SfDcmTableColumn, SfDcmTableColumn.Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    public const string NodeName = "DcmTableColumn";

    /// <summary>
    /// Creates a new instance of SfDcmTableColumn from the given members, ignoring the source.
    /// </summary>
    /// <returns>The new instance or a reused (if possible) node.</returns>
    [ExcludeFromCodeCoverage]
    public SfDcmTableColumn Copy(SqlName name = default(SqlName), SqlDataType dataType = default(SqlDataType), Option<SqlDefaultClause>? defaultClause = default(Option<SqlDefaultClause>?), Option<SfCommentClause>? comment = default(Option<SfCommentClause>?), ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = SfEmit.Instance.CreateDcmTableColumn(name ?? Name, dataType ?? DataType, defaultClause.HasValue ? defaultClause.Value : DefaultClause, comment.HasValue ? comment.Value : Comment);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SfEmit.Instance.CreateDcmTableColumn(ctx.Apply(Name), ctx.Apply(DataType), ctx.Apply(DefaultClause), ctx.Apply(Comment));
    }

    /// <summary>
    /// Returned as the serializer Key below, which ties this node type to its serialized form.
    /// </summary>
    private const long uniqueKey = 639300328274239989;

    [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SfDcmTableColumn>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(SfDcmTableColumn node, SerializerContext ctx)
        {
            // Children are written in the same order that CreateObject reads them: Name, DataType,
            // DefaultClause, Comment. Reordering either side alone breaks round trips.
            ctx.Write(node.Name);
            ctx.Write(node.DataType);
            node.DefaultClause.Serialize(ctx);
            node.Comment.Serialize(ctx);
        }

        protected override SfDcmTableColumn CreateObject(SerializerContext ctx)
        {
            // Uses the unvalidated constructor, so a stream holding null Name or DataType yields a
            // node without throwing.
            return new SfDcmTableColumn((SqlName)ctx.Read(), (SqlDataType)ctx.Read(), Option<SqlDefaultClause>.Read(ctx), Option<SfCommentClause>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfDcmTableColumn, Builder>
    {
        protected override SfDcmTableColumn CreateErrorNode(ref LocationInfo location)
        {
            return new SfDcmTableColumn(ref location);
        }

        protected override SfDcmTableColumn CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfDcmTableColumn(text);
        }

        public override Builder CreateBuilder(SfDcmTableColumn node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Builder of SfDcmTableColumn
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfDcmTableColumn>
    {

        /// <summary>
        /// Creates a new instance of SfDcmTableColumn.Builder
        /// </summary>
        /// <param name="origin">Node instance used as origin. If null then a new node will be emitted.</param>
        public Builder(SfDcmTableColumn origin = null)
            : base(origin)
        {
            // Optional members are copied only when present, so an empty Option in the origin
            // leaves the builder member unset.
            if (origin != null)
            {
                name.Value = origin.Name;
                dataType.Value = origin.DataType;
                if (origin.DefaultClause.HasValue)
                {
                    defaultClause.Value = origin.DefaultClause.Value;
                }
                if (origin.Comment.HasValue)
                {
                    comment.Value = origin.Comment.Value;
                }
            }
        }

        public override int TypeId
        {
            get
            {
                return SfConstants.DcmTableColumn;
            }
        }

        private Member<SqlName> name;

        /// <summary>
        /// Gets or sets the value for element <code>Name</code>.
        /// </summary>
        public SqlName Name
        {
            get
            {
                return name.Value;
            }
            set
            {
                // Required member: null is rejected here rather than at build time.
                name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
            }
        }

        /// <summary>
        /// Gets the builder for element <code>Name</code>.
        /// </summary>
        /// <param name="factory">The factory to use of type TBuilder to set as the builder.</param>
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref name);
        }

        /// <summary>
        /// Sets a new builder for element <code>Name</code>.
        /// </summary>
        /// <param name="builder">The builder to set.</param>
        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
        {
            name.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets a proxy for element <code>Name</code>.
        /// With this object you can subsequently apply operations and define
        /// what to do when the node is built.
        /// </summary>
        public MemberProxy<SqlName> GetNameSlot()
        {
            return CreateMemberProxy(this, static x => ref x.name);
        }

        private Member<SqlDataType> dataType;

        /// <summary>
        /// Gets or sets the value for element <code>DataType</code>.
        /// </summary>
        public SqlDataType DataType
        {
            get
            {
                return dataType.Value;
            }
            set
            {
                dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this);
            }
        }

        /// <summary>
        /// Gets the builder for element <code>DataType</code>.
        /// </summary>
        /// <param name="factory">The factory to use of type TBuilder to set as the builder.</param>
        public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlDataType
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref dataType);
        }

        /// <summary>
        /// Sets a new builder for element <code>DataType</code>.
        /// </summary>
        /// <param name="builder">The builder to set.</param>
        public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlDataType
        {
            dataType.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets a proxy for element <code>DataType</code>.
        /// With this object you can subsequently apply operations and define
        /// what to do when the node is built.
        /// </summary>
        public MemberProxy<SqlDataType> GetDataTypeSlot()
        {
            return CreateMemberProxy(this, static x => ref x.dataType);
        }

        private Member<SqlDefaultClause> defaultClause;

        /// <summary>
        /// Gets or sets the value for element <code>DefaultClause</code>.
        /// </summary>
        public SqlDefaultClause DefaultClause
        {
            get
            {
                return defaultClause.Value;
            }
            set
            {
                // Optional member: null is accepted and means no default clause.
                defaultClause.SetValue(value, this);
            }
        }

        /// <summary>
        /// Gets the builder for element <code>DefaultClause</code>.
        /// </summary>
        /// <param name="factory">The factory to use of type TBuilder to set as the builder.</param>
        public TBuilder GetDefaultClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlDefaultClause
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref defaultClause);
        }

        /// <summary>
        /// Sets a new builder for element <code>DefaultClause</code>.
        /// </summary>
        /// <param name="builder">The builder to set.</param>
        public void SetDefaultClauseBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlDefaultClause
        {
            defaultClause.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets a proxy for element <code>DefaultClause</code>.
        /// With this object you can subsequently apply operations and define
        /// what to do when the node is built.
        /// </summary>
        public MemberProxy<SqlDefaultClause> GetDefaultClauseSlot()
        {
            return CreateMemberProxy(this, static x => ref x.defaultClause);
        }

        private Member<SfCommentClause> comment;

        /// <summary>
        /// Gets or sets the value for element <code>Comment</code>.
        /// </summary>
        public SfCommentClause Comment
        {
            get
            {
                return comment.Value;
            }
            set
            {
                // Optional member: null is accepted and means no comment.
                comment.SetValue(value, this);
            }
        }

        /// <summary>
        /// Gets the builder for element <code>Comment</code>.
        /// </summary>
        /// <param name="factory">The factory to use of type TBuilder to set as the builder.</param>
        public TBuilder GetCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SfCommentClause
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref comment);
        }

        /// <summary>
        /// Sets a new builder for element <code>Comment</code>.
        /// </summary>
        /// <param name="builder">The builder to set.</param>
        public void SetCommentBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SfCommentClause
        {
            comment.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets a proxy for element <code>Comment</code>.
        /// With this object you can subsequently apply operations and define
        /// what to do when the node is built.
        /// </summary>
        public MemberProxy<SfCommentClause> GetCommentSlot()
        {
            return CreateMemberProxy(this, static x => ref x.comment);
        }

        protected override SfDcmTableColumn BuildImpl()
        {
            // With an origin, Copy reuses the source and tracks it. A child builder, when set,
            // takes precedence over a stored value.
            if (Origin != null)
            {
                return Origin.Copy(name.GetValue(),
                    dataType.GetValue(),
                    Option.New<SqlDefaultClause>(defaultClause.Builder?.Build() ?? defaultClause.Value),
                    Option.New<SfCommentClause>(comment.Builder?.Build() ?? comment.Value),
                    CopyTrackerToken);
            }
            else
            {
                try
                {
                    // Without an origin, a missing required member shows up as an
                    // ArgumentNullException from the emitter. It is rethrown as a missing-member
                    // error.
                    return SfEmit.Instance.DcmTableColumn(name.GetValue(),
                        dataType.GetValue(),
                        defaultClause.Builder?.Build() ?? defaultClause.Value,
                        comment.Builder?.Build() ?? comment.Value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
