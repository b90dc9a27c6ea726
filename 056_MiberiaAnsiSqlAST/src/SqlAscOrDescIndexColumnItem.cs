/*
 * Defines a syntax-tree node for one index column, made of a required column name and an optional
 * ASC/DESC direction, together with its factory, serializer and mutable builder. The internal
 * constructors reject a null column name, then hand off to protected constructors that only store
 * the fields. Error nodes skip that check and carry a location or raw text instead. Children are
 * exposed by position through GetSlot and written and read by the serializer in the same order.
 * Copy, Replace and the builder never change a node in place; they produce new nodes through
 * SqlEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST;

/// <summary>
/// An index column item: <c>column_name [ ASC | DESC ]</c>
/// </summary>
public class SqlAscOrDescIndexColumnItem : SqlColumnNameElement
{
    /// <summary>
    /// An empty Option stands for a bare column name with neither ASC nor DESC written.
    /// </summary>
    public readonly Option<SqlDirectionKeyword> Direction;

    public const string NodeName = "AscOrDescIndexColumnItem";

    /// <summary>
    /// Created lazily by the Factory property on first access.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Returned as the serializer's Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723485208778L;

    [ExcludeFromCodeCoverage]
    internal SqlAscOrDescIndexColumnItem(SqlName columnName, Option<SqlDirectionKeyword> direction)
        : this(MemberValidation(columnName) ? columnName : null, direction, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlName columnName)
    {
        // Only the column name is checked; an empty Direction is a valid state.
        if (columnName is null)
        {
            throw new ArgumentNullException("ColumnName", "SqlAscOrDescIndexColumnItem must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected SqlAscOrDescIndexColumnItem(SqlName columnName, Option<SqlDirectionKeyword> direction, int __filler)
        : base(columnName, 0)
    {
        Direction = direction;
    }

    [ExcludeFromCodeCoverage]
    internal SqlAscOrDescIndexColumnItem(SqlName columnName, Option<SqlDirectionKeyword> direction, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(columnName) ? columnName : null, direction)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlAscOrDescIndexColumnItem(ref LocationInfo locationInfo, SqlName columnName, Option<SqlDirectionKeyword> direction)
        : base(ref locationInfo, columnName)
    {
        Direction = direction;
    }

    [ExcludeFromCodeCoverage]
    protected SqlAscOrDescIndexColumnItem(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlAscOrDescIndexColumnItem(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlAscOrDescIndexColumnItem(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlAscOrDescIndexColumnItem(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.AscOrDescIndexColumnItem;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is the column name and index 1 the direction, where Option.Fill handles the
        // empty case. SlotCount must stay 2 to match these cases.
        switch (index)
        {
            case 0:
                return slot.Fill((ICompound)ColumnName);
            case 1:
                return Direction.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlAscOrDescIndexColumnItem, Builder> Factory => factory ??= new NodeFactory();

    [ExcludeFromCodeCoverage]
    protected override SqlColumnNameElement CopyColumnNameElement(SqlName columnName, ICopyTrackerTokenSource trackerTokenSource)
    {
        return Copy(columnName, trackerTokenSource: trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public SqlAscOrDescIndexColumnItem Copy(SqlName columnName = null, Option<SqlDirectionKeyword>? direction = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Passing null arguments keeps the current values. The nullable Option separates "not
        // passed" from "passed empty", so Copy() keeps the direction while passing an empty Option
        // clears it.
        var copy = SqlEmit.Instance.CreateAscOrDescIndexColumnItem(columnName ?? ColumnName, direction ?? Direction);
        // Records the original-to-copy link using the given token source.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Rebuilds the node from the context's replacements for both children, through the same
        // emit path as Copy.
        return SqlEmit.Instance.CreateAscOrDescIndexColumnItem(ctx.Apply<SqlName>(ColumnName), ctx.Apply<SqlDirectionKeyword>(Direction));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlAscOrDescIndexColumnItem, Builder>
    {
        protected override SqlAscOrDescIndexColumnItem CreateErrorNode(ref LocationInfo location)
        {
            return new SqlAscOrDescIndexColumnItem(ref location);
        }

        protected override SqlAscOrDescIndexColumnItem CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlAscOrDescIndexColumnItem(text);
        }

        public override Builder CreateBuilder(SqlAscOrDescIndexColumnItem node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlAscOrDescIndexColumnItem>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(SqlAscOrDescIndexColumnItem node, SerializerContext ctx)
        {
            // The write order must match the read order in CreateObject: column name first, then
            // direction.
            ctx.Write<SqlName>(node.ColumnName);
            node.Direction.Serialize(ctx);
        }

        protected override SqlAscOrDescIndexColumnItem CreateObject(SerializerContext ctx)
        {
            // Uses the filler constructor, so deserialized nodes bypass the null-name check.
            return new SqlAscOrDescIndexColumnItem((SqlName)ctx.Read(), Option<SqlDirectionKeyword>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlAscOrDescIndexColumnItem>
    {
        private BaseBuilder.Member<SqlName> columnName;

        /// <summary>
        /// Held as a plain reference rather than an Option, so null means no direction has been
        /// set.
        /// </summary>
        private SqlDirectionKeyword direction;

        public Builder(SqlAscOrDescIndexColumnItem origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                // Seeds the builder from origin, so an unchanged builder rebuilds an equivalent
                // node.
                columnName.Value = origin.ColumnName;
                if (origin.Direction.HasValue)
                {
                    direction = origin.Direction.Value;
                }
            }
        }

        public override int TypeId => SqlConstants.AscOrDescIndexColumnItem;

        public SqlName ColumnName
        {
            get => columnName.Value;
            // Null is rejected here rather than only at build time.
            set => columnName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColumnName value can't be null."), this);
        }

        public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref columnName);
        }

        public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
        {
            columnName.SetBuilder((IAstBuilder<SqlName>)builder, this);
        }

        public MemberProxy<SqlName> GetColumnNameSlot()
        {
            // The static lambda returns the field by reference, so the proxy reads and writes the
            // builder's own slot.
            return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.columnName);
        }

        public SqlDirectionKeyword Direction
        {
            get => direction;
            set
            {
                direction = value;
                // Flags the builder as changed after a direct assignment.
                SetModified();
            }
        }

        protected override SqlAscOrDescIndexColumnItem BuildImpl()
        {
            if (Origin is not null)
            {
                // A null name falls back to Origin's name inside Copy. The direction, cast to a
                // non-null Option?, always overrides Origin's value; it was seeded from Origin, so
                // it matches unless it was reassigned.
                return Origin.Copy(columnName.GetValue(), (Option<SqlDirectionKeyword>)direction, CopyTrackerToken);
            }
            try
            {
                return SqlEmit.Instance.AscOrDescIndexColumnItem(columnName.GetValue(), direction);
            }
            catch (ArgumentNullException ex)
            {
                // A missing required member surfaces from SqlEmit as ArgumentNullException and is
                // rethrown in the builder's own missing-member form.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
