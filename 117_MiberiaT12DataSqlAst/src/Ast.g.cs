using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public class TdColumnPartition : TdCompound
{
    public const string NodeName = "ColumnPartition";
    [ExcludeFromCodeCoverage]
    protected override int AstType { get => TdConstants.ColumnPartition; }

    public readonly Option<TdAllBut> AllBut;
    public readonly SqlPunctuator Lpar;
    public readonly Sequence<TdColumnPartitionDefinition, SqlComma> TColumnPartitionDefinitions;
    public readonly SqlPunctuator Rpar;

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlPunctuator lpar, Sequence<TdColumnPartitionDefinition, SqlComma> tColumnPartitionDefinitions, SqlPunctuator rpar)
    {
        var memberName =
             lpar == null ? "Lpar" :
             tColumnPartitionDefinitions == null ? "TColumnPartitionDefinitions" :
             rpar == null ? "Rpar" :
             null;
        if (memberName != null)
        {
            throw new ArgumentNullException(memberName, "TdColumnPartition must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]
    internal TdColumnPartition(Option<TdAllBut> allBut, SqlPunctuator lpar, Sequence<TdColumnPartitionDefinition, SqlComma> tColumnPartitionDefinitions, SqlPunctuator rpar) : this(MemberValidation(lpar, tColumnPartitionDefinitions, rpar) ? allBut : default, lpar, tColumnPartitionDefinitions, rpar, 0) { }

    [ExcludeFromCodeCoverage]
    internal TdColumnPartition(Option<TdAllBut> allBut, SqlPunctuator lpar, Sequence<TdColumnPartitionDefinition, SqlComma> tColumnPartitionDefinitions, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, tColumnPartitionDefinitions, rpar) ? allBut : default, lpar, tColumnPartitionDefinitions, rpar) { }

    [ExcludeFromCodeCoverage]
    protected TdColumnPartition(Option<TdAllBut> allBut, SqlPunctuator lpar, Sequence<TdColumnPartitionDefinition, SqlComma> tColumnPartitionDefinitions, SqlPunctuator rpar, int __filler)
        : base(0)
    {
        AllBut = allBut;
        Lpar = lpar;
        TColumnPartitionDefinitions = tColumnPartitionDefinitions;
        Rpar = rpar;
    }

    [ExcludeFromCodeCoverage]
    protected TdColumnPartition(ref LocationInfo locationInfo, Option<TdAllBut> allBut, SqlPunctuator lpar, Sequence<TdColumnPartitionDefinition, SqlComma> tColumnPartitionDefinitions, SqlPunctuator rpar)
    : base(ref locationInfo, false)
    {
        AllBut = allBut;
        Lpar = lpar;
        TColumnPartitionDefinitions = tColumnPartitionDefinitions;
        Rpar = rpar;
    }

    [ExcludeFromCodeCoverage]
    protected TdColumnPartition(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdColumnPartition(Sequence<PlainAtom> text)
    : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdColumnPartition(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdColumnPartition(PlainAtom node)
    : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
            return AllBut.Fill(ref slot);
            case 1:
            return slot.Fill(Lpar);
            case 2:
            return TColumnPartitionDefinitions.Fill(ref slot);
            case 3:
            return slot.Fill(Rpar);
            default:
            throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<TdColumnPartition, TdColumnPartition.Builder> Factory => factory ?? (factory = new NodeFactory());
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdColumnPartition, TdColumnPartition.Builder>
    {
        protected override TdColumnPartition CreateErrorNode(ref LocationInfo location)
        {
            return new TdColumnPartition(ref location);
        }

        protected override TdColumnPartition CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new TdColumnPartition(text);
        }
        public override TdColumnPartition.Builder CreateBuilder(TdColumnPartition node)
        {
            return new TdColumnPartition.Builder(node);
        }
    }

    const long uniqueKey = 639276723623978097L;

    [ExcludeFromCodeCoverage]
    public TdColumnPartition Copy(
            Option<TdAllBut>? allBut = null,
            Sequence<TdColumnPartitionDefinition, SqlComma> tColumnPartitionDefinitions = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = TdEmit.Instance.CreateColumnPartition(allBut.HasValue ? allBut.Value:AllBut, Lpar, tColumnPartitionDefinitions ?? TColumnPartitionDefinitions, Rpar);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdColumnPartition>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(TdColumnPartition node, SerializerContext ctx)
        {
            node.AllBut.Serialize(ctx);
            ctx.Write(node.Lpar);
            node.TColumnPartitionDefinitions.Serialize(ctx);
            ctx.Write(node.Rpar);
        }

        protected override TdColumnPartition CreateObject(SerializerContext ctx)
        {
            return new TdColumnPartition(
                    Option<TdAllBut>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    Sequence<TdColumnPartitionDefinition, SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    0);
        }
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
        TdEmit.Instance.CreateColumnPartition(
            ctx.Apply(AllBut),
            ctx.Apply(Lpar),
            ctx.Apply(TColumnPartitionDefinitions),
            ctx.Apply(Rpar));

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdColumnPartition>
    {
        private BaseBuilder.Member<TdAllBut> allBut;
        public TdAllBut AllBut
        {
            get => allBut.Value;
            set => allBut.SetValue(value, this);
        }
        public TBuilder GetAllButBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdAllBut
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref allBut);
        }
        public void SetAllButBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdAllBut
        {
            allBut.SetBuilder(builder, this);
        }
        public MemberProxy<TdAllBut> GetAllButSlot()
        {
            return CreateMemberProxy(this, builder => ref builder.allBut);
        }

        private Sequence<TdColumnPartitionDefinition, Miberia.AnsiSql.AST.SqlComma> tColumnPartitionDefinitions;
        private SequenceBuilder<TdColumnPartitionDefinition, Miberia.AnsiSql.AST.SqlComma> tColumnPartitionDefinitionsBuilder;
        public SequenceBuilder<TdColumnPartitionDefinition, Miberia.AnsiSql.AST.SqlComma> TColumnPartitionDefinitionsBuilder => tColumnPartitionDefinitionsBuilder ?? (tColumnPartitionDefinitionsBuilder = CreateSequenceBuilder(tColumnPartitionDefinitions));

        public Sequence<TdColumnPartitionDefinition, Miberia.AnsiSql.AST.SqlComma> TColumnPartitionDefinitions
        {
            get => tColumnPartitionDefinitions;
            set
            {
                tColumnPartitionDefinitions = value;
                SetModified();
                tColumnPartitionDefinitionsBuilder = null;
            }
        }

        public Builder(TdColumnPartition origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                if (origin.AllBut.HasValue)
                {
                    allBut.Value = origin.AllBut.Value;
                }
                tColumnPartitionDefinitions = origin.TColumnPartitionDefinitions;
            }
        }

        public override int TypeId => TdConstants.ColumnPartition;

        protected override TdColumnPartition BuildImpl()
        {
            if (Origin != null)
            {
                return Origin.Copy(Option.New<TdAllBut>(allBut.Builder?.Build() ?? allBut.Value), tColumnPartitionDefinitionsBuilder?.Build() ?? tColumnPartitionDefinitions, CopyTrackerToken);
            }

            try
            {
                return TdEmit.Instance.ColumnPartition(allBut.Builder?.Build() ?? allBut.Value, tColumnPartitionDefinitionsBuilder?.Build() ?? tColumnPartitionDefinitions, Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }

    }
}

public class TdColumnPartitionDefinition : TdCompound
{
    public const string NodeName = "ColumnPartitionDefinition";
    [ExcludeFromCodeCoverage]
    protected override int AstType { get => TdConstants.ColumnPartitionDefinition; }

    public readonly Option<TdColumnOrRowKeyword> ColumnOrRow;
    public readonly TdColumnsPartitioning MultipleColumns;
    public readonly Option<TdAutoCompress> AutoCompress;

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(TdColumnsPartitioning multipleColumns)
    {
        var memberName =
             multipleColumns == null ? "MultipleColumns" :
             null;
        if (memberName != null)
        {
            throw new ArgumentNullException(memberName, "TdColumnPartitionDefinition must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]
    internal TdColumnPartitionDefinition(Option<TdColumnOrRowKeyword> columnOrRow, TdColumnsPartitioning multipleColumns, Option<TdAutoCompress> autoCompress) : this(MemberValidation(multipleColumns) ? columnOrRow : default, multipleColumns, autoCompress, 0) { }

    [ExcludeFromCodeCoverage]
    internal TdColumnPartitionDefinition(Option<TdColumnOrRowKeyword> columnOrRow, TdColumnsPartitioning multipleColumns, Option<TdAutoCompress> autoCompress, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(multipleColumns) ? columnOrRow : default, multipleColumns, autoCompress) { }

    [ExcludeFromCodeCoverage]
    protected TdColumnPartitionDefinition(Option<TdColumnOrRowKeyword> columnOrRow, TdColumnsPartitioning multipleColumns, Option<TdAutoCompress> autoCompress, int __filler)
        : base(0)
    {
        ColumnOrRow = columnOrRow;
        MultipleColumns = multipleColumns;
        AutoCompress = autoCompress;
    }

    [ExcludeFromCodeCoverage]
    protected TdColumnPartitionDefinition(ref LocationInfo locationInfo, Option<TdColumnOrRowKeyword> columnOrRow, TdColumnsPartitioning multipleColumns, Option<TdAutoCompress> autoCompress)
    : base(ref locationInfo, false)
    {
        ColumnOrRow = columnOrRow;
        MultipleColumns = multipleColumns;
        AutoCompress = autoCompress;
    }

    [ExcludeFromCodeCoverage]
    protected TdColumnPartitionDefinition(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdColumnPartitionDefinition(Sequence<PlainAtom> text)
    : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdColumnPartitionDefinition(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdColumnPartitionDefinition(PlainAtom node)
    : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
            return ColumnOrRow.Fill(ref slot);
            case 1:
            return slot.Fill(MultipleColumns);
            case 2:
            return AutoCompress.Fill(ref slot);
            default:
            throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<TdColumnPartitionDefinition, TdColumnPartitionDefinition.Builder> Factory => factory ?? (factory = new NodeFactory());
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdColumnPartitionDefinition, TdColumnPartitionDefinition.Builder>
    {
        protected override TdColumnPartitionDefinition CreateErrorNode(ref LocationInfo location)
        {
            return new TdColumnPartitionDefinition(ref location);
        }

        protected override TdColumnPartitionDefinition CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new TdColumnPartitionDefinition(text);
        }
        public override TdColumnPartitionDefinition.Builder CreateBuilder(TdColumnPartitionDefinition node)
        {
            return new TdColumnPartitionDefinition.Builder(node);
        }
    }

    const long uniqueKey = 639276723623979275L;

    [ExcludeFromCodeCoverage]
    public TdColumnPartitionDefinition Copy(
            Option<TdColumnOrRowKeyword>? columnOrRow = null,
            TdColumnsPartitioning multipleColumns = null,
            Option<TdAutoCompress>? autoCompress = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = TdEmit.Instance.CreateColumnPartitionDefinition(columnOrRow.HasValue ? columnOrRow.Value:ColumnOrRow, multipleColumns ?? MultipleColumns, autoCompress.HasValue ? autoCompress.Value:AutoCompress);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdColumnPartitionDefinition>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(TdColumnPartitionDefinition node, SerializerContext ctx)
        {
            node.ColumnOrRow.Serialize(ctx);
            ctx.Write(node.MultipleColumns);
            node.AutoCompress.Serialize(ctx);
        }

        protected override TdColumnPartitionDefinition CreateObject(SerializerContext ctx)
        {
            return new TdColumnPartitionDefinition(
                    Option<TdColumnOrRowKeyword>.Read(ctx),
                    (TdColumnsPartitioning)ctx.Read(),
                    Option<TdAutoCompress>.Read(ctx),
                    0);
        }
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
        TdEmit.Instance.CreateColumnPartitionDefinition(
            ctx.Apply(ColumnOrRow),
            ctx.Apply(MultipleColumns),
            ctx.Apply(AutoCompress));

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdColumnPartitionDefinition>
    {
        private BaseBuilder.Member<TdColumnOrRowKeyword> columnOrRow;
        public TdColumnOrRowKeyword ColumnOrRow
        {
            get => columnOrRow.Value;
            set => columnOrRow.SetValue(value, this);
        }
        public TBuilder GetColumnOrRowBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdColumnOrRowKeyword
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref columnOrRow);
        }
        public void SetColumnOrRowBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdColumnOrRowKeyword
        {
            columnOrRow.SetBuilder(builder, this);
        }
        public MemberProxy<TdColumnOrRowKeyword> GetColumnOrRowSlot()
        {
            return CreateMemberProxy(this, builder => ref builder.columnOrRow);
        }

        private BaseBuilder.Member<TdColumnsPartitioning> multipleColumns;
        public TdColumnsPartitioning MultipleColumns
        {
            get => multipleColumns.Value;
            set => multipleColumns.SetValue(value ?? throw new ArgumentNullException(nameof(value), "MultipleColumns value can't be null."), this);
        }
        public TBuilder GetMultipleColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdColumnsPartitioning
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref multipleColumns);
        }
        public void SetMultipleColumnsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdColumnsPartitioning
        {
            multipleColumns.SetBuilder(builder, this);
        }
        public MemberProxy<TdColumnsPartitioning> GetMultipleColumnsSlot()
        {
            return CreateMemberProxy(this, builder => ref builder.multipleColumns);
        }

        private BaseBuilder.Member<TdAutoCompress> autoCompress;
        public TdAutoCompress AutoCompress
        {
            get => autoCompress.Value;
            set => autoCompress.SetValue(value, this);
        }
        public TBuilder GetAutoCompressBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdAutoCompress
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref autoCompress);
        }
        public void SetAutoCompressBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdAutoCompress
        {
            autoCompress.SetBuilder(builder, this);
        }
        public MemberProxy<TdAutoCompress> GetAutoCompressSlot()
        {
            return CreateMemberProxy(this, builder => ref builder.autoCompress);
        }

        public Builder(TdColumnPartitionDefinition origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                if (origin.ColumnOrRow.HasValue)
                {
                    columnOrRow.Value = origin.ColumnOrRow.Value;
                }
                multipleColumns.Value = origin.MultipleColumns;
                if (origin.AutoCompress.HasValue)
                {
                    autoCompress.Value = origin.AutoCompress.Value;
                }
            }
        }

        public override int TypeId => TdConstants.ColumnPartitionDefinition;

        protected override TdColumnPartitionDefinition BuildImpl()
        {
            if (Origin != null)
            {
                return Origin.Copy(Option.New<TdColumnOrRowKeyword>(columnOrRow.Builder?.Build() ?? columnOrRow.Value), multipleColumns.GetValue(), Option.New<TdAutoCompress>(autoCompress.Builder?.Build() ?? autoCompress.Value), CopyTrackerToken);
            }

            try
            {
                return TdEmit.Instance.ColumnPartitionDefinition(multipleColumns.GetValue(), columnOrRow.Builder?.Build() ?? columnOrRow.Value, autoCompress.Builder?.Build() ?? autoCompress.Value);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }

    }
}
