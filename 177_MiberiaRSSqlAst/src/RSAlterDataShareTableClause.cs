/*
 * Models an alter-data-share table clause as an immutable syntax node with five children in a
 * fixed order: an optional ALL, a TABLE or TABLES keyword, an optional IN, an optional SCHEMA and
 * an optional name list. Slot access, serialization and Replace all use that same order, so a
 * change to the children must be made in all three. Nodes come from the internal constructors,
 * which reject a null table, or from the Serializer. They also come from Builder, which turns the
 * optional keywords into nullable flags and either copies an origin node or emits a new one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.RS.Sql.Ast;

public class RSAlterDataShareTableClause : RSCompound, IRSDataShareClause
{
    /// <summary>
    /// Each Option child is empty when its keyword or list is absent, and Table is the only child
    /// that has no Option wrapper.
    /// </summary>
    public readonly Option<SqlKeyword> All;
    public readonly RSTableOrTablesKeyword Table;
    public readonly Option<SqlKeyword> In;
    public readonly Option<SqlKeyword> Schema;
    public readonly Option<SqlNameList> Names;

    /// <summary>
    /// Returns true or throws, so constructors can call it inside a ternary in their this(...)
    /// initializer; the false branch is never reached. A null table raises ArgumentNullException
    /// naming Table.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(RSTableOrTablesKeyword table)
    {
        var paramMissing =
            table is null ? nameof(Table) :
            null;

        if (paramMissing != null)
        {
            throw new ArgumentNullException(paramMissing, "RSAlterDataShareTableClause must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Checks the table and then chains to the protected overload without location info; the
    /// trailing 0 only selects that overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSAlterDataShareTableClause(Option<SqlKeyword> all, RSTableOrTablesKeyword table, Option<SqlKeyword> @in, Option<SqlKeyword> schema, Option<SqlNameList> names) : this(MemberValidation(table) ? all : default, table, @in, schema, names, 0) { }

    /// <summary>
    /// Makes the same table check, but keeps source location by chaining to the location overload,
    /// which passes isError false to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSAlterDataShareTableClause(Option<SqlKeyword> all, RSTableOrTablesKeyword table, Option<SqlKeyword> @in, Option<SqlKeyword> schema, Option<SqlNameList> names, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(table) ? all : default, table, @in, schema, names) { }

    /// <summary>
    /// Assigns the children without any check, and Serializer.CreateObject uses this overload to
    /// rebuild nodes from a stream.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSAlterDataShareTableClause(
            Option<SqlKeyword> all,
            RSTableOrTablesKeyword table,
            Option<SqlKeyword> @in,
            Option<SqlKeyword> schema,
            Option<SqlNameList> names,
            int __filler)
            : base(0)
    {
        All = all;
        Table = table;
        In = @in;
        Schema = schema;
        Names = names;
    }

    [ExcludeFromCodeCoverage]
    protected RSAlterDataShareTableClause(
            ref LocationInfo locationInfo,
            Option<SqlKeyword> all,
            RSTableOrTablesKeyword table,
            Option<SqlKeyword> @in,
            Option<SqlKeyword> schema,
            Option<SqlNameList> names)
            : base(ref locationInfo, false)
    {
        All = all;
        Table = table;
        In = @in;
        Schema = schema;
        Names = names;
    }

    /// <summary>
    /// The error-node constructors below assign no children, so every child field keeps its default
    /// value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSAlterDataShareTableClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal RSAlterDataShareTableClause(Sequence<PlainAtom> text)
            : base(text)
    {
    }

    /// <summary>
    /// Used by NodeFactory.CreateErrorNode and always marks the node as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal RSAlterDataShareTableClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected RSAlterDataShareTableClause(PlainAtom node)
            : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return RSConstants.AlterDataShareTableClause; }
    }

    /// <summary>
    /// Maps indexes 0 to 4 to the children in declaration order, which matches SlotCount. Option
    /// children fill the slot themselves and Table is passed to the slot directly. Any other index
    /// throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return All.Fill(ref slot);
            case 1: return slot.Fill(Table);
            case 2: return In.Fill(ref slot);
            case 3: return Schema.Fill(ref slot);
            case 4: return Names.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 5; }
    }

    public const string NodeName = "AlterDataShareTableClause";

    /// <summary>
    /// Created on the first access to Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<RSAlterDataShareTableClause, Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Returned as the serializer Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723832687705L;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<RSAlterDataShareTableClause, Builder>
    {
        protected override RSAlterDataShareTableClause CreateErrorNode(ref LocationInfo location)
        {
            return new RSAlterDataShareTableClause(ref location);
        }

        protected override RSAlterDataShareTableClause CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new RSAlterDataShareTableClause(text);
        }

        public override Builder CreateBuilder(RSAlterDataShareTableClause node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<RSAlterDataShareTableClause>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        /// <summary>
        /// Writes the children in slot order, and CreateObject reads them back in exactly this
        /// order.
        /// </summary>
        protected override void WriteChildren(RSAlterDataShareTableClause node, SerializerContext ctx)
        {
            node.All.Serialize(ctx);
            ctx.Write(node.Table);
            node.In.Serialize(ctx);
            node.Schema.Serialize(ctx);
            node.Names.Serialize(ctx);
        }

        /// <summary>
        /// Reads the children in write order and builds a node without location info.
        /// </summary>
        protected override RSAlterDataShareTableClause CreateObject(SerializerContext ctx)
        {
            return new RSAlterDataShareTableClause(
                    Option<SqlKeyword>.Read(ctx),
                    (RSTableOrTablesKeyword)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx),
                    Option<SqlNameList>.Read(ctx),
                    0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<RSAlterDataShareTableClause>
    {
        /// <summary>
        /// Copies the origin into builder state. A keyword present in the origin becomes true,
        /// while an absent one stays null rather than false. For example, an origin with ALL but no
        /// IN gives all true and in null, and a null flag later makes Copy keep the origin's value.
        /// </summary>
        public Builder(RSAlterDataShareTableClause origin = null) : base(origin)
        {
            if (origin is not null)
            {
                if (origin.All.HasValue)
                {
                    this.all = origin.All.HasValue;
                }
                this.table = origin.Table;
                if (origin.In.HasValue)
                {
                    this.@in = origin.In.HasValue;
                }
                if (origin.Schema.HasValue)
                {
                    this.schema = origin.Schema.HasValue;
                }
                if (origin.Names.HasValue)
                {
                    this.names.Value = origin.Names.Value;
                }
            }
        }

        public override int TypeId
        {
            get { return RSConstants.AlterDataShareTableClause; }
        }

        /// <summary>
        /// A null value keeps the origin's keyword, true produces the ALL keyword and false leaves
        /// it empty; In and Schema follow the same rule.
        /// </summary>
        private bool? all;

        public bool? All
        {
            get { return this.all; }
            set
            {
                this.all = value;
                SetModified();
            }
        }

        private RSTableOrTablesKeyword table;

        public RSTableOrTablesKeyword Table
        {
            get { return this.table; }
            set
            {
                // Null is rejected only for a builder without an origin; with an origin, a null
                // table makes Copy keep the origin's Table.
                if (Origin is null && value is null)
                    throw new ArgumentNullException(nameof(value), "Table value can't be null.");

                this.table = value;
                SetModified();
            }
        }

        private bool? @in;

        public bool? In
        {
            get { return this.@in; }
            set
            {
                this.@in = value;
                SetModified();
            }
        }

        private bool? schema;

        public bool? Schema
        {
            get { return this.schema; }
            set
            {
                this.schema = value;
                SetModified();
            }
        }

        /// <summary>
        /// Holds either a finished SqlNameList or a nested builder, and BuildImpl uses the
        /// builder's result whenever a builder is set.
        /// </summary>
        private Member<SqlNameList> names;

        public SqlNameList Names
        {
            get { return this.names.Value; }
            set
            {
                this.names.SetValue(value, this);
            }
        }

        private static MemberAccessor<SqlNameList, Builder> namesAccessor;

        public TBuilder GetNamesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlNameList
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<SqlNameList, TNode, TBuilder>(factory, ref this.names);
        }

        public Miberia.AnsiSql.AST.SqlNameList.Builder GetNamesBuilder()
        {
            return GetNamesBuilder(Miberia.AnsiSql.AST.SqlNameList.Factory);
        }

        public void SetNamesBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlNameList
        {
            this.names.SetBuilder(builder, this);
        }

        public MemberProxy<Miberia.AnsiSql.AST.SqlNameList> GetNamesSlot()
        {
            // The accessor is cached in a static field and gives ref access to the names field for
            // the proxy.
            return CreateMemberProxy(this, namesAccessor ?? (namesAccessor = new MemberAccessor<SqlNameList, Builder>((Builder builder) => ref builder.names)));
        }

        /// <summary>
        /// With an origin, the edits are applied through Copy, so unset flags and a null table keep
        /// the origin's values. The name list is always passed wrapped in Option.New, so it is used
        /// instead of the origin's Names. Without an origin, the node is emitted fresh with the
        /// builder's Comments. An ArgumentNullException is rethrown as the exception from
        /// GetMissingMemberException.
        /// </summary>
        protected override RSAlterDataShareTableClause BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(this.all, this.table, this.@in, this.schema, Option.New(names.Builder?.Build() ?? names.Value), CopyTrackerToken);
            }

            try
            {
                return RSEmit.Instance.AlterDataShareTableClause(
                        this.table,
                        this.all,
                        this.@in,
                        this.schema,
                        names.Builder?.Build() ?? names.Value,
                        Comments);
            }
            catch (System.ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }

    /// <summary>
    /// Each nullable flag works the same way: null keeps the current keyword, true inserts the
    /// keyword and false leaves it empty. For example, Copy(all: false) on a node with ALL returns
    /// a node without ALL that keeps the same table, IN, SCHEMA and names. A null table or a names
    /// argument without a value keeps the current child. The new node is then passed to TrackCopy
    /// with the token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new RSAlterDataShareTableClause Copy(
            bool? all = default,
            RSTableOrTablesKeyword table = default,
            bool? @in = default,
            bool? schema = default,
            Option<SqlNameList>? names = default,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = RSEmit.Instance.CreateAlterDataShareTableClause(
                all.HasValue ? all.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.All : Option.Empty : All,
                table ?? Table,
                @in.HasValue ? @in.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.In : Option.Empty : In,
                schema.HasValue ? schema.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Schema : Option.Empty : Schema,
                names.HasValue ? names.Value : Names);

        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        return RSEmit.Instance.CreateAlterDataShareTableClause(
                ctx.Apply(this.All),
                ctx.Apply(this.Table),
                ctx.Apply(this.In),
                ctx.Apply(this.Schema),
                ctx.Apply(this.Names));
    }
}
