/*
 * Defines an immutable syntax-tree node made of two children, a keyword held in For and a name
 * held in ColumnName. The validating constructors null-check both children before storing them,
 * while the protected ones build error nodes or skip the check for deserialization. Children are
 * exposed by position through GetSlot, and Copy and Replace produce new nodes through BQEmit
 * instead of changing this one. A cached NodeFactory makes error nodes and builders, the exported
 * Serializer writes and reads the two children in order, and the nested Builder edits only
 * ColumnName before building a node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast;

public class BQPivotingFor : BQCompound
{
    public readonly SqlKeyword For;

    public readonly SqlName ColumnName;

    public const string NodeName = "PivotingFor";

    private static NodeFactory factory;

    /// <summary>
    /// Read only through Serializer.Key below.
    /// </summary>
    private const long uniqueKey = 639276723730163766L;

    [ExcludeFromCodeCoverage]
    internal BQPivotingFor(global::Miberia.AnsiSql.AST.SqlKeyword @for, global::Miberia.AnsiSql.AST.SqlName columnName)
        : this(MemberValidation(@for, columnName) ? @for : null, columnName, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword @for, global::Miberia.AnsiSql.AST.SqlName columnName)
    {
        // For is tested first, so when both children are null the exception names For; the method
        // returns true only so it can sit inside a constructor-initializer ternary.
        string text = ((@for == null) ? "For" : ((columnName == null) ? "ColumnName" : null));
        if (text != null)
        {
            throw new ArgumentNullException(text, "BQPivotingFor must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// The unused int only gives this overload a signature distinct from the validating one;
    /// Serializer.CreateObject calls it, so deserialized children are not null-checked here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected BQPivotingFor(global::Miberia.AnsiSql.AST.SqlKeyword @for, global::Miberia.AnsiSql.AST.SqlName columnName, int __filler)
        : base(0)
    {
        For = @for;
        ColumnName = columnName;
    }

    /// <summary>
    /// Same null check as the two-argument constructor, but it also records the source location and
    /// marks the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal BQPivotingFor(global::Miberia.AnsiSql.AST.SqlKeyword @for, global::Miberia.AnsiSql.AST.SqlName columnName, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(@for, columnName) ? @for : null, columnName)
    {
    }

    [ExcludeFromCodeCoverage]
    protected BQPivotingFor(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlKeyword @for, global::Miberia.AnsiSql.AST.SqlName columnName)
        : base(ref locationInfo, isError: false)
    {
        For = @for;
        ColumnName = columnName;
    }

    [ExcludeFromCodeCoverage]
    protected BQPivotingFor(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal BQPivotingFor(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Error node: For and ColumnName keep their default null and isError is fixed to true;
    /// NodeFactory uses this and the text-based form.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal BQPivotingFor(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected BQPivotingFor(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => BQConstants.PivotingFor;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Position 0 is For and 1 is ColumnName; any other index throws, so this must stay in step
        // with SlotCount.
        if (index == 0)
        {
            return slot.Fill(For);
        }

        if (index == 1)
        {
            return slot.Fill(ColumnName);
        }

        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    /// <summary>
    /// NodeFactory is created on first read and kept in the static field for later reads.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<BQPivotingFor, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    public BQPivotingFor Copy(global::Miberia.AnsiSql.AST.SqlName columnName = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null columnName keeps the current one, and For is always reused; TrackCopy then links
        // the copy to the optional tracker token source.
        BQPivotingFor bQPivotingFor = BQEmit.Instance.CreatePivotingFor(For, columnName ?? ColumnName);
        TrackCopy(bQPivotingFor, trackerTokenSource);
        return bQPivotingFor;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Unlike Copy, the keyword here also passes through the replacer context.
        return BQEmit.Instance.CreatePivotingFor(ctx.Apply(For), ctx.Apply(ColumnName));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<BQPivotingFor, Builder>
    {
        protected override BQPivotingFor CreateErrorNode(ref LocationInfo location)
        {
            return new BQPivotingFor(ref location);
        }

        protected override BQPivotingFor CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new BQPivotingFor(text);
        }

        public override Builder CreateBuilder(BQPivotingFor node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<BQPivotingFor>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(BQPivotingFor node, SerializerContext ctx)
        {
            // CreateObject reads the children back in this order, For then ColumnName, so the two
            // methods must change together.
            ctx.Write(node.For);
            ctx.Write(node.ColumnName);
        }

        protected override BQPivotingFor CreateObject(SerializerContext ctx)
        {
            return new BQPivotingFor((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<BQPivotingFor>
    {
        /// <summary>
        /// The builder tracks only the column name; For is not held here.
        /// </summary>
        private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlName> columnName;

        public override int TypeId => BQConstants.PivotingFor;

        public global::Miberia.AnsiSql.AST.SqlName ColumnName
        {
            get
            {
                return columnName.Value;
            }
            set
            {
                columnName.SetValue(value ?? throw new ArgumentNullException("value", "ColumnName value can't be null."), this);
            }
        }

        public Builder(BQPivotingFor origin = null)
            : base(origin)
        {
            // Seeds the column name from the origin; BuildImpl later copies that origin instead of
            // making a fresh node.
            if (origin != null)
            {
                columnName.Value = origin.ColumnName;
            }
        }

        public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref columnName);
        }

        public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlName
        {
            columnName.SetBuilder(builder, this);
        }

        public MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetColumnNameSlot()
        {
            return CreateMemberProxy(this, (Builder b) => ref b.columnName);
        }

        protected override BQPivotingFor BuildImpl()
        {
            // With an origin, the result is a copy of it carrying the builder's column name and
            // copy tracker token.
            if (base.Origin != null)
            {
                return base.Origin.Copy(columnName.GetValue(), base.CopyTrackerToken);
            }

            try
            {
                // Without an origin, BQEmit creates the node from the column name and the
                // builder's comments; an ArgumentNullException from that path is rethrown as the
                // builder's missing-member exception.
                return BQEmit.Instance.PivotingFor(columnName.GetValue(), base.Comments);
            }
            catch (ArgumentNullException x)
            {
                throw GetMissingMemberException(x);
            }
        }
    }
}
