using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast;

public class HvDescribeTable : HvDescribe
{
    public readonly Option<HvExtendedFormattedKeyword> Specified;

    public readonly SqlName TableName;

    public readonly Option<HvPartitionClause> PartitionClause;

    public readonly Option<SqlName> ColumnName;

    public const string NodeName = "DescribeTable";

    private static NodeFactory factory;

    private const long uniqueKey = 639276723729481643L;

    [ExcludeFromCodeCoverage]
    internal HvDescribeTable(SqlKeyword describe, Option<HvExtendedFormattedKeyword> specified, SqlName tableName, Option<HvPartitionClause> partitionClause, Option<SqlName> columnName)
        : this(MemberValidation(describe, tableName) ? describe : null, specified, tableName, partitionClause, columnName, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword describe, SqlName tableName)
    {
        string representation = ((object)describe == null) ? HvDescribe.NodeName : (((object)tableName == null) ? "TableName" : null);
        if (representation != null)
        {
            throw new ArgumentNullException(representation, "HvDescribeTable must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected HvDescribeTable(SqlKeyword describe, Option<HvExtendedFormattedKeyword> specified, SqlName tableName, Option<HvPartitionClause> partitionClause, Option<SqlName> columnName, int __filler)
        : base(describe, 0)
    {
        Specified = specified;
        TableName = tableName;
        PartitionClause = partitionClause;
        ColumnName = columnName;
    }

    [ExcludeFromCodeCoverage]
    internal HvDescribeTable(SqlKeyword describe, Option<HvExtendedFormattedKeyword> specified, SqlName tableName, Option<HvPartitionClause> partitionClause, Option<SqlName> columnName, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(describe, tableName) ? describe : null, specified, tableName, partitionClause, columnName)
    {
    }

    [ExcludeFromCodeCoverage]
    protected HvDescribeTable(ref LocationInfo locationInfo, SqlKeyword describe, Option<HvExtendedFormattedKeyword> specified, SqlName tableName, Option<HvPartitionClause> partitionClause, Option<SqlName> columnName)
        : base(ref locationInfo, describe)
    {
        Specified = specified;
        TableName = tableName;
        PartitionClause = partitionClause;
        ColumnName = columnName;
    }

    [ExcludeFromCodeCoverage]
    protected HvDescribeTable(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal HvDescribeTable(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal HvDescribeTable(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected HvDescribeTable(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => HvConstants.DescribeTable;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        return index switch
        {
            0 => slot.Fill(Describe),
            1 => Specified.Fill(ref slot),
            2 => slot.Fill(TableName),
            3 => PartitionClause.Fill(ref slot),
            4 => ColumnName.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds"),
        };
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;

    [ExcludeFromCodeCoverage]
    public static Factory<HvDescribeTable, HvDescribeTable.Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    protected override HvDescribe CopyDescribe(ICopyTrackerTokenSource trackerTokenSource)
    {
        return Copy(null, null, null, null, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public HvDescribeTable Copy(Option<HvExtendedFormattedKeyword>? specified = null, SqlName tableName = null, Option<HvPartitionClause>? partitionClause = null, Option<SqlName>? columnName = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var compound = HvEmit.Instance.CreateDescribeTable(Describe, specified ?? Specified, tableName ?? TableName, partitionClause ?? PartitionClause, columnName ?? ColumnName);
        TrackCopy(compound, trackerTokenSource);
        return compound;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return HvEmit.Instance.CreateDescribeTable(ctx.Apply(Describe), ctx.Apply(Specified), ctx.Apply(TableName), ctx.Apply(PartitionClause), ctx.Apply(ColumnName));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<HvDescribeTable, Builder>
    {
        protected override HvDescribeTable CreateErrorNode(ref LocationInfo location)
        {
            return new HvDescribeTable(ref location);
        }

        protected override HvDescribeTable CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new HvDescribeTable(text);
        }

        public override Builder CreateBuilder(HvDescribeTable node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<HvDescribeTable>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(HvDescribeTable node, SerializerContext ctx)
        {
            ctx.Write(node.Describe);
            node.Specified.Serialize(ctx);
            ctx.Write(node.TableName);
            node.PartitionClause.Serialize(ctx);
            node.ColumnName.Serialize(ctx);
        }

        protected override HvDescribeTable CreateObject(SerializerContext ctx)
        {
            return new HvDescribeTable((SqlKeyword)(object)ctx.Read(), Option<HvExtendedFormattedKeyword>.Read(ctx), (SqlName)(object)ctx.Read(), Option<HvPartitionClause>.Read(ctx), Option<SqlName>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<HvDescribeTable>
    {
        private HvExtendedFormattedKeyword specified;

        private Member<SqlName> tableName;

        private Member<HvPartitionClause> partitionClause;

        private Member<SqlName> columnName;

        public override int TypeId => HvConstants.DescribeTable;

        public HvExtendedFormattedKeyword Specified
        {
            get
            {
                return specified;
            }
            set
            {
                specified = value;
                SetModified();
            }
        }

        public SqlName TableName
        {
            get
            {
                return tableName.Value;
            }
            set
            {
                tableName.SetValue(value ?? throw new ArgumentNullException("value", "TableName value can't be null."), this);
            }
        }

        public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref tableName);
        }

        public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        {
            tableName.SetBuilder(builder, this);
        }

        public MemberProxy<SqlName> GetTableNameSlot()
        {
            return CreateMemberProxy(this, (Builder builder) => ref builder.tableName);
        }

        public HvPartitionClause PartitionClause
        {
            get
            {
                return partitionClause.Value;
            }
            set
            {
                partitionClause.SetValue(value, this);
            }
        }

        public TBuilder GetPartitionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvPartitionClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref partitionClause);
        }

        public HvPartitionClause.Builder GetPartitionClauseBuilder()
        {
            return GetPartitionClauseBuilder(HvPartitionClause.Factory);
        }

        public void SetPartitionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvPartitionClause
        {
            partitionClause.SetBuilder(builder, this);
        }

        public MemberProxy<HvPartitionClause> GetPartitionClauseSlot()
        {
            return CreateMemberProxy(this, (Builder builder) => ref builder.partitionClause);
        }

        public SqlName ColumnName
        {
            get
            {
                return columnName.Value;
            }
            set
            {
                columnName.SetValue(value, this);
            }
        }

        public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref columnName);
        }

        public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        {
            columnName.SetBuilder(builder, this);
        }

        public MemberProxy<SqlName> GetColumnNameSlot()
        {
            return CreateMemberProxy(this, (Builder builder) => ref builder.columnName);
        }

        public Builder(HvDescribeTable origin = null)
            : base(origin)
        {
            if ((object)origin != null)
            {
                if (origin.Specified.HasValue)
                {
                    specified = origin.Specified.Value;
                }
                tableName.Value = origin.TableName;
                if (origin.PartitionClause.HasValue)
                {
                    partitionClause.Value = origin.PartitionClause.Value;
                }
                if (origin.ColumnName.HasValue)
                {
                    columnName.Value = origin.ColumnName.Value;
                }
            }
        }

        protected override HvDescribeTable BuildImpl()
        {
            if (base.Origin != null)
            {
                return base.Origin.Copy(specified, tableName.GetValue(), ((IBuilder<HvPartitionClause>)partitionClause.Builder)?.Build() ?? partitionClause.Value, ((IBuilder<SqlName>)columnName.Builder)?.Build() ?? columnName.Value, base.CopyTrackerToken);
            }
            try
            {
                return HvEmit.Instance.DescribeTable(tableName.GetValue(), specified, ((IBuilder<HvPartitionClause>)partitionClause.Builder)?.Build() ?? partitionClause.Value, ((IBuilder<SqlName>)columnName.Builder)?.Build() ?? columnName.Value, base.Comments);
            }
            catch (ArgumentNullException inner)
            {
                throw GetMissingMemberException(inner);
            }
        }
    }
}
