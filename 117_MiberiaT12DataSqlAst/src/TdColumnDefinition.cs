/*
 * Represents a column definition node for the T12Data SQL dialect, extending the ANSI column
 * definition with a second option sequence, PosColumnOptions. Public constructors first validate
 * that no member is null, then chain to protected constructors that store the members without
 * checking. GetSlot, the Serializer and Replace all visit the four children in the same order:
 * name, PosColumnOptions, type, then trailing options. Copy and the nested Builder produce new
 * nodes through TdEmit rather than by editing an existing node.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast;

public class TdColumnDefinition : SqlColumnDefinition, IT12DataAst
{
    /// <summary>
    /// Option list tagged as coming after ColumnName, which matches its slot 1 position directly
    /// after the name in GetSlot and in serialization.
    /// </summary>
    [AfterAttribute(nameof(ColumnName))]
    public readonly Sequence<ISqlColumnDefinitionOption> PosColumnOptions;
    public const string NodeName = "ColumnDefinition";

    /// <summary>
    /// MemberValidation runs inside the constructor initializer, before the base constructor runs,
    /// and it always returns true, so columnName is passed on unchanged. The trailing 0 picks the
    /// protected overload, which does not validate again.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdColumnDefinition(SqlName columnName, Sequence<ISqlColumnDefinitionOption> posColumnOptions, 
        Option<SqlDataType> columnType, Sequence<ISqlColumnDefinitionOption> columnOptions) : this(MemberValidation(columnName, posColumnOptions, columnOptions) ? columnName : null, posColumnOptions, columnType, columnOptions, 0)
    { 
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlName columnName, Sequence<ISqlColumnDefinitionOption> posColumnOptions, Sequence<ISqlColumnDefinitionOption> columnOptions)
    {
        string paramName = null;

        // Only the first null member in this order is reported: if both option sequences are null,
        // the exception names PosColumnOptions. ColumnType is not checked because it is an Option.
        if (columnName == null)
            paramName = nameof(ColumnName);
        else if (posColumnOptions == null) 
            paramName = nameof(PosColumnOptions);
        else if (columnOptions == null) 
            paramName = nameof(ColumnOptions);

        if (paramName != null) 
            throw new System.ArgumentNullException(paramName, "TdColumnDefinition must not contain null members.");
        return true;
    }

    /// <summary>
    /// The unused __filler parameter only makes this signature differ from the validating internal
    /// constructor. The Serializer uses it to rebuild nodes without re-running MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdColumnDefinition(SqlName columnName, Sequence<ISqlColumnDefinitionOption> posColumnOptions,
        Option<SqlDataType> columnType, Sequence<ISqlColumnDefinitionOption> columnOptions, int __filler) : base(columnName, columnType, columnOptions, 0)
    {
        // Touches the static InitToken, which the static constructor fills from
        // TdLanguageServices.InitToken.
        _ = InitToken;
        this.PosColumnOptions = posColumnOptions;
    }

    /// <summary>
    /// Validating overload that also records source location, chaining to the protected location
    /// constructor below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdColumnDefinition(SqlName columnName, Sequence<ISqlColumnDefinitionOption> posColumnOptions,
        Option<SqlDataType> columnType, Sequence<ISqlColumnDefinitionOption> columnOptions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnName, posColumnOptions, columnOptions) ? columnName : null, posColumnOptions, columnType, columnOptions)
    { 
    }

    [ExcludeFromCodeCoverage]
    protected TdColumnDefinition(ref LocationInfo locationInfo, SqlName columnName, Sequence<ISqlColumnDefinitionOption> posColumnOptions,
        Option<SqlDataType> columnType, Sequence<ISqlColumnDefinitionOption> columnOptions) : base(ref locationInfo, columnName, columnType, columnOptions)
    {
        _ = InitToken;
        this.PosColumnOptions = posColumnOptions;
    }

    /// <summary>
    /// Error-node constructors carry only a location, text or a single atom and set no members, so
    /// PosColumnOptions stays null on them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdColumnDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdColumnDefinition(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Location-only overload that always marks the node as an error; NodeFactory.CreateErrorNode
    /// uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdColumnDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdColumnDefinition(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.ColumnDefinition;

    /// <summary>
    /// Slot indexes 0 to 3 must stay in step with SlotCount and with the Serializer's write and
    /// read order. Any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) => index switch
    {
        0 => slot.Fill(this.ColumnName),
        1 => this.PosColumnOptions.Fill(ref slot),

        2 => ((Option<SqlDataType>)this.ColumnType).Fill(ref slot),

        3 => this.ColumnOptions.Fill(ref slot),
        _ => throw new ArgumentException("Index out of bounds"),
    };

    /// <summary>
    /// Must equal the number of cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    /// <summary>
    /// Supplies error nodes and builders for this node type to the shared Factory machinery.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdColumnDefinition, TdColumnDefinition.Builder>
    {
        protected override TdColumnDefinition CreateErrorNode(ref LocationInfo location)
        {
            return new TdColumnDefinition(ref location);
        }
        protected override TdColumnDefinition CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdColumnDefinition(text);
        }
        public override Builder CreateBuilder(TdColumnDefinition node)
        {
            return new Builder(node);
        }
    }

    private static NodeFactory factory;

    /// <summary>
    /// The factory is created on first access and reused after that.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdColumnDefinition, Builder> Factory => (factory ??= new NodeFactory());
    /// <summary>
    /// Returned as the Serializer's Key to tie serialized data to this node type.
    /// </summary>
    private const long uniqueKey = 639276723623443791L;

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate so it can be discovered at runtime.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdColumnDefinition>
    {
        public override long Key => TdColumnDefinition.uniqueKey;
        protected override void WriteChildren(TdColumnDefinition node, SerializerContext ctx)
        {
            ctx.Write(node.ColumnName);
            node.PosColumnOptions.Serialize<ISqlColumnDefinitionOption>(ctx);

            node.ColumnType.Serialize(ctx);

            node.ColumnOptions.Serialize<ISqlColumnDefinitionOption>(ctx);
        }
        /// <summary>
        /// Reads the members in exactly the order WriteChildren wrote them, then passes 0 to select
        /// the non-validating constructor.
        /// </summary>
        protected override TdColumnDefinition CreateObject(SerializerContext ctx)
        {
            return new TdColumnDefinition((SqlName) ctx.Read(), 
                Sequence<ISqlColumnDefinitionOption>.Read(ctx), 
                Option<SqlDataType>.Read(ctx), 
                Sequence<ISqlColumnDefinitionOption>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public override Zenletia.Common.AST.LanguageServices Services => TdLanguageServices.Instance;
    private static readonly Nil InitToken;

    /// <summary>
    /// A null argument keeps the current member. columnType is a nullable Option, so passing an
    /// explicit empty Option clears the type, while leaving it null keeps this.ColumnType. For
    /// example, Copy(columnOptions: x) changes only the trailing options. TrackCopy then links the
    /// result to this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdColumnDefinition Copy(SqlName columnName = null, Sequence<ISqlColumnDefinitionOption> posColumnOptions = null, Option<SqlDataType>? columnType = null, Sequence<ISqlColumnDefinitionOption> columnOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var ret = TdEmit.Instance.CreateColumnDefinition(columnName ?? this.ColumnName, posColumnOptions ?? this.PosColumnOptions, columnType.HasValue ? columnType.Value : this.ColumnType, columnOptions ?? this.ColumnOptions);
        TrackCopy(ret, trackerTokenSource);
        return ret;
    }

    /// <summary>
    /// Rebuilds the node with ctx applied to each of the four members in slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateColumnDefinition(ctx.Apply(ColumnName), ctx.Apply(PosColumnOptions), ctx.Apply(ColumnType), ctx.Apply(ColumnOptions));

    /// <summary>
    /// Sets the shared InitToken once, before any instance is created.
    /// </summary>
    static TdColumnDefinition()
    {
        TdColumnDefinition.InitToken = TdLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TdColumnDefinition>
    {
        /// <summary>
        /// When an origin is given, its members seed the builder, and BuildImpl later copies from
        /// that origin.
        /// </summary>
        public Builder(TdColumnDefinition origin = null) : base(origin)
        {
            if (origin != null)
            {
                this.columnName.Value = origin.ColumnName;
                this.posColumnOptions = origin.PosColumnOptions;
                // The type is copied only if present; otherwise the columnType member keeps its
                // default.
                if (origin.ColumnType.HasValue)
                    this.columnType.Value = origin.ColumnType.Value;
                this.columnOptions = origin.ColumnOptions;
            }
        }

        public override int TypeId { get => TdConstants.ColumnDefinition; }

        private BaseBuilder.Member<SqlName> columnName;
        /// <summary>
        /// Unlike the ColumnType setter below, this setter rejects null at assignment time.
        /// </summary>
        public SqlName ColumnName { get => this.columnName.Value; set => this.columnName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColumnName value can't be null."), this); }
        public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return base.GetBuilder(factory, ref this.columnName);
        }
        public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        {
            this.columnName.SetBuilder(builder, this);
        }
        public MemberProxy<SqlName> GetColumnNameSlot()
        {
            return BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.columnName);
        }

        private SequenceBuilder<ISqlColumnDefinitionOption> posColumnOptionsBuilder;
        /// <summary>
        /// Created lazily from the current posColumnOptions value. Assigning PosColumnOptions
        /// discards it, so later edits start from the new sequence.
        /// </summary>
        public SequenceBuilder<ISqlColumnDefinitionOption> PosColumnOptionsBuilder => this.posColumnOptionsBuilder ??= (CreateSequenceBuilder(this.posColumnOptions));

        private Sequence<ISqlColumnDefinitionOption> posColumnOptions;
        public Sequence<ISqlColumnDefinitionOption> PosColumnOptions
        {
            get => this.posColumnOptions;
            set
            {
                this.posColumnOptions = value;
                // Marks the builder as changed, then drops any stale sequence builder.
                base.SetModified();
                this.posColumnOptionsBuilder = null;
            }
        }

        private BaseBuilder.Member<SqlDataType> columnType;
        public SqlDataType ColumnType { get => this.columnType.Value; set => this.columnType.SetValue(value, this); }
        public TBuilder GetColumnTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return base.GetBuilder(factory, ref this.columnType);
        }
        public void SetColumnTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
        {
            this.columnType.SetBuilder(builder, this);
        }
        public MemberProxy<SqlDataType> GetColumnTypeSlot()
        {
            return BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.columnType);
        }

        private SequenceBuilder<ISqlColumnDefinitionOption> columnOptionsBuilder;
        public SequenceBuilder<ISqlColumnDefinitionOption> ColumnOptionsBuilder => this.columnOptionsBuilder ??= (CreateSequenceBuilder(this.columnOptions));

        private Sequence<ISqlColumnDefinitionOption> columnOptions;
        public Sequence<ISqlColumnDefinitionOption> ColumnOptions
        {
            get => this.columnOptions;
            set
            {
                this.columnOptions = value;
                // Same pattern as PosColumnOptions: mark as modified and invalidate the cached
                // sequence builder.
                base.SetModified();
                this.columnOptionsBuilder = null;
            }
        }

        /// <summary>
        /// For each member, a nested builder's output takes precedence over the plain stored value.
        /// With an Origin, the node is produced through Copy so copy tracking applies; otherwise
        /// TdEmit.ColumnDefinition builds a new node.
        /// </summary>
        protected override TdColumnDefinition BuildImpl()
        {
            if (base.Origin != null)
            {
                return base.Origin.Copy(columnName.GetValue(), this.posColumnOptionsBuilder?.Build() ?? posColumnOptions, Option.New(this.columnType.Builder?.Build() ?? this.columnType.Value), this.columnOptionsBuilder?.Build() ?? columnOptions, base.CopyTrackerToken);
            }
            try
            {
                return TdEmit.Instance.ColumnDefinition(columnName.GetValue(), this.posColumnOptionsBuilder?.Build() ?? posColumnOptions, this.columnType.Builder?.Build() ?? this.columnType.Value, this.columnOptionsBuilder?.Build() ?? columnOptions);
            }
            catch (ArgumentNullException e)
            {
                // A null member reported by TdEmit is turned into the builder's missing-member
                // exception.
                throw base.GetMissingMemberException(e);
            }
        }
    }

}
