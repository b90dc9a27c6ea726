/*
 * Defines an immutable syntax-tree node for a references specification: a keyword, a referenced
 * table with optional columns, and a sequence of column-definition options. Public constructors
 * reject null children before delegating to protected constructors that only assign fields, and
 * the factory and serializer use the unchecked ones. GetReferencedTarget reads the table name and
 * one column name out of the referenced child. The builder holds the referenced child and the
 * options. Options can be held either as a plain sequence or as a lazily created sequence builder,
 * and when building, a node is copied from its origin or created anew through SqlEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST;

public class SqlReferencesSpecification : SqlCompound
{
    public readonly SqlKeyword References;
    public readonly SqlReferencedTableAndColumns ReferencedTableAndColumns;
    /// <summary>
    /// Null is rejected by MemberValidation, but an empty sequence is accepted.
    /// </summary>
    public readonly Sequence<ISqlColumnDefinitionOption> Options;

    public const string NodeName = "ReferencesSpecification";

    private static NodeFactory factory;
    private const long uniqueKey = 639276723486490293L;

    /// <summary>
    /// Gets the <c>ReferencedTableAndColumns</c> target of the specification as a table
    /// name plus the referenced column at <paramref name="referencedColumnIndex"/>, both
    /// in their full-name representation (<c>SqlName.GetName(NameFormat.Fullname)</c>).
    /// Returns <c>null</c> when the references specification is absent; the column is
    /// <c>null</c> when the columns are unnamed or the index is out of range.
    /// </summary>
    public (string TableName, string ColumnName)? GetReferencedTarget(int referencedColumnIndex = 0)
    {
        // Example: with columns (a, b), index 1 gives ("t", "b"). Index 2 gives ("t", null),
        // because ElementAtOrDefault yields null past the end.
        var target = ReferencedTableAndColumns;
        if (target is null)
            return null;

        var tableName = target.TableName.GetName(NameFormat.Fullname);
        string? columnName = null;

        // When no column list is present, columnName stays null and only the table name is
        // reported.
        if (target.ReferencedColumnList.HasValue)
        {
            // Every name is projected to its full-name form, but only the element at the index is
            // taken. A negative index also gives null rather than throwing.
            columnName = target.ReferencedColumnList.Value.Names.Select(name => name.GetName(NameFormat.Fullname)).ElementAtOrDefault(referencedColumnIndex);
        }

        return (tableName, columnName);
    }

    [ExcludeFromCodeCoverage]
    public SqlReferencesSpecification Copy(SqlReferencedTableAndColumns referencedTableAndColumns = null, Sequence<ISqlColumnDefinitionOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Goes through a virtual method, so a derived node can change how copies are made while
        // callers keep this signature.
        return CopyReferencesSpecification(referencedTableAndColumns, options, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    protected virtual SqlReferencesSpecification CopyReferencesSpecification(SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options, ICopyTrackerTokenSource trackerTokenSource)
    {
        // A null argument keeps the current value, so an empty sequence, not null, is what
        // replaces Options with no options. References is always carried over.
        var copy = SqlEmit.Instance.CreateReferencesSpecification(References, referencedTableAndColumns ?? ReferencedTableAndColumns, options ?? Options);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    internal SqlReferencesSpecification(SqlKeyword references, SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options)
        : this(MemberValidation(references, referencedTableAndColumns, options) ? references : null, referencedTableAndColumns, options, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword references, SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options)
    {
        // Checked in declaration order, so only the first null member is named in the exception.
        string memberName = references is null ? "References"
            : referencedTableAndColumns is null ? "ReferencedTableAndColumns"
            : options is null ? "Options"
            : null;
        if (memberName != null)
            throw new ArgumentNullException(memberName, "SqlReferencesSpecification must not contain null members.");
        return true;
    }

    /// <summary>
    /// The unused int separates this unchecked overload from the checking one. The serializer's
    /// CreateObject relies on it to skip validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlReferencesSpecification(SqlKeyword references, SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options, int __filler) : base(0)
    {
        References = references;
        ReferencedTableAndColumns = referencedTableAndColumns;
        Options = options;
    }

    [ExcludeFromCodeCoverage]
    internal SqlReferencesSpecification(SqlKeyword references, SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(references, referencedTableAndColumns, options) ? references : null, referencedTableAndColumns, options)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlReferencesSpecification(ref LocationInfo locationInfo, SqlKeyword references, SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options)
        : base(ref locationInfo, false)
    {
        References = references;
        ReferencedTableAndColumns = referencedTableAndColumns;
        Options = options;
    }

    [ExcludeFromCodeCoverage]
    protected SqlReferencesSpecification(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlReferencesSpecification(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Passes isError true to the base and leaves all three fields unset. NodeFactory builds error
    /// nodes from this and the text constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlReferencesSpecification(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlReferencesSpecification(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.ReferencesSpecification;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill((Atom)References);
            case 1:
                return slot.Fill((ICompound)ReferencedTableAndColumns);
            case 2:
                // The options sequence fills its own slot, whereas the first two slots each take a
                // single child.
                return Options.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlReferencesSpecification, Builder> Factory => factory ??= new NodeFactory();

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // The context is applied to each child, including every element of Options, before the
        // node is rebuilt.
        return SqlEmit.Instance.CreateReferencesSpecification(ctx.Apply<SqlKeyword>(References), ctx.Apply<SqlReferencedTableAndColumns>(ReferencedTableAndColumns), ctx.Apply<ISqlColumnDefinitionOption>(Options));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlReferencesSpecification, Builder>
    {
        protected override SqlReferencesSpecification CreateErrorNode(ref LocationInfo location)
        {
            return new SqlReferencesSpecification(ref location);
        }

        protected override SqlReferencesSpecification CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlReferencesSpecification(text);
        }

        public override Builder CreateBuilder(SqlReferencesSpecification node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlReferencesSpecification>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(SqlReferencesSpecification node, SerializerContext ctx)
        {
            ctx.Write<SqlKeyword>(node.References);
            ctx.Write<SqlReferencedTableAndColumns>(node.ReferencedTableAndColumns);
            // The sequence is written last. CreateObject reads the keyword, the referenced child
            // and then the sequence, so this order must match.
            SequenceExt.Serialize<ISqlColumnDefinitionOption>(node.Options, ctx);
        }

        protected override SqlReferencesSpecification CreateObject(SerializerContext ctx)
        {
            return new SqlReferencesSpecification((SqlKeyword)ctx.Read(), (SqlReferencedTableAndColumns)ctx.Read(), Sequence<ISqlColumnDefinitionOption>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlReferencesSpecification>
    {
        private BaseBuilder.Member<SqlReferencedTableAndColumns> referencedTableAndColumns;
        /// <summary>
        /// Options has two forms. If optionsBuilder exists, its built result wins in BuildImpl;
        /// otherwise the plain sequence is used.
        /// </summary>
        private Sequence<ISqlColumnDefinitionOption> options;
        private SequenceBuilder<ISqlColumnDefinitionOption> optionsBuilder;

        public Builder(SqlReferencesSpecification origin = null) : base(origin)
        {
            if (origin is not null)
            {
                referencedTableAndColumns.Value = origin.ReferencedTableAndColumns;
                options = origin.Options;
            }
        }

        public override int TypeId => SqlConstants.ReferencesSpecification;

        public SqlReferencedTableAndColumns ReferencedTableAndColumns
        {
            get => referencedTableAndColumns.Value;
            set => referencedTableAndColumns.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ReferencedTableAndColumns value can't be null."), this);
        }

        public TBuilder GetReferencedTableAndColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlReferencedTableAndColumns
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlReferencedTableAndColumns, TNode, TBuilder>(factory, ref referencedTableAndColumns);
        }

        public void SetReferencedTableAndColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlReferencedTableAndColumns
        {
            referencedTableAndColumns.SetBuilder((IAstBuilder<SqlReferencedTableAndColumns>)builder, this);
        }

        public MemberProxy<SqlReferencedTableAndColumns> GetReferencedTableAndColumnsSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SqlReferencedTableAndColumns>(this,
                new BaseBuilder.MemberAccessor<SqlReferencedTableAndColumns, Builder>(builder => ref builder.referencedTableAndColumns));
        }

        public SequenceBuilder<ISqlColumnDefinitionOption> OptionsBuilder =>
            optionsBuilder ??= CreateSequenceBuilder<ISqlColumnDefinitionOption>(options);

        public Sequence<ISqlColumnDefinitionOption> Options
        {
            get => options;
            set
            {
                options = value;
                SetModified();
                // The existing sequence builder is dropped, so the assigned sequence is not
                // overridden by stale edits at build time.
                optionsBuilder = null;
            }
        }

        protected override SqlReferencesSpecification BuildImpl()
        {
            // With an origin, its References keyword is reused, and only the referenced child and
            // options come from the builder.
            if (Origin is not null)
                return Origin.Copy(referencedTableAndColumns.GetValue(), optionsBuilder?.Build() ?? options, CopyTrackerToken);
            try
            {
                return SqlEmit.Instance.ReferencesSpecification(referencedTableAndColumns.GetValue(), optionsBuilder?.Build() ?? options, Comments);
            }
            catch (ArgumentNullException ex)
            {
                // An ArgumentNullException raised while creating the node, for example when no
                // referenced child was assigned, is turned into a missing-member exception.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
