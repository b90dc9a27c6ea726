/*
 * Models a TRUNCATE statement as a TRUNCATE keyword, an optional TABLE keyword, comma-separated
 * table names and a sequence of options. Besides these members, it reports fixed classification
 * values (category, relation kind, element kind, coverage) and exposes its first name as the table
 * it writes. The public constructors check that truncate, names and options are non-null before
 * assigning them. Copy and Replace produce new nodes through SqlEmit.Instance. The nested Builder
 * tracks whether TABLE is present as a nullable bool and holds names and options either directly
 * or through lazily created sequence builders, and the Serializer writes and reads the four
 * members in slot order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST;

#pragma warning disable SA1009 // Closing parenthesis should not be followed by a space.
/// <summary>
/// Marks the class with the DML category and the TRUNCATE TABLE grammar text.
/// </summary>
[Category("DML", true)]
[GrammarElement(@"TRUNCATE TABLE", true)]
public class SqlTruncateTableStatement :
    SqlDataManipulationLanguage,
    ISqlCodeUnit,
    ISqlReferencingElement,
    ISqlTcl,
    ISqlCoverableElement,
    ISqlWriteTarget
{
    /// <summary>
    /// The name of the 'TruncateTableStatement' node.
    /// </summary>
    public const string NodeName = "TruncateTableStatement";

    /// <summary>
    /// The 'Truncate' attribute.
    /// </summary>
    public readonly SqlKeyword Truncate;

    /// <summary>
    /// The '[TABLE]' attribute.
    /// </summary>
    public readonly Option<SqlKeyword> Table;

    /// <summary>
    /// The 'Names' attribute.
    /// </summary>
    public readonly Sequence<SqlName, SqlComma> Names;

    /// <summary>
    /// The 'Options' attribute.
    /// </summary>
    public readonly Sequence<ISqlTruncateTableOption> Options;
#pragma warning restore SA1009 // Closing parenthesis should not be followed by a space.

    /// <summary>
    /// Set lazily by the Factory property and reused afterwards.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Serializer key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723486425305L;

    /// <summary>
    /// These members return constants, so every instance reports the same category, relation kind,
    /// element kind and coverage regardless of its names or options.
    /// </summary>
    public string CodeUnitCategory => "DML";
    public SnowFlake.Common.Script.Ast.RelationKind RelationKind => SnowFlake.Common.Script.Ast.RelationKind.Truncate;
    public ElementKind GetElementKind() => ElementKind.TruncateTable;
    public CoverageKind? CoverageKind => Miberia.AnsiSql.AST.CoverageKind.DDL_TRUNCATE;
    public CoverageTraits CoverageTraits => Miberia.AnsiSql.AST.CoverageTraits.WritesTable;
    
    /// <summary>
    /// Returns the first entry of Names, or null when the sequence yields none; for TRUNCATE TABLE
    /// a, b it returns a, so later names are not reported.
    /// </summary>
    public ISqlName GetWriteTarget()
    {
        foreach (var name in this.Names)
        {
            return name;
        }
        return null;
    }

    /// <summary>
    /// MemberValidation runs inside the chained call, so a null truncate, names or options throws
    /// before any field is set; table is not checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlTruncateTableStatement(
        SqlKeyword truncate,
        Option<SqlKeyword> table,
        Sequence<SqlName, SqlComma> names,
        Sequence<ISqlTruncateTableOption> options)
        : this(
              MemberValidation(
                    truncate,
                    names,
                    options)
                    ? truncate : null,
              table,
              names,
              options,
              0)
    {
    }

    /// <summary>
    /// Checks truncate, names and options in that order and names the first null one in the
    /// ArgumentNullException; otherwise it returns true, so the caller's ternary passes truncate
    /// through.
    /// </summary>
    [ExcludeFromCodeCoverage]
#pragma warning disable SA1009 // Closing parenthesis should not be followed by a space.
    private static bool MemberValidation(
        SqlKeyword truncate,
        Sequence<SqlName, SqlComma> names,
        Sequence<ISqlTruncateTableOption> options)
#pragma warning restore SA1009 // Closing parenthesis should not be followed by a space.
    {
        var memberName =
            truncate == null ? nameof(Truncate) :
            names == null ? nameof(Names) :
            options == null ? nameof(Options) :
            null;

        if (memberName != null)
        {
            throw new ArgumentNullException(memberName, $"{nameof(SqlTruncateTableStatement)} must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Assigns all four members without validation; the int only distinguishes this overload, and
    /// deserialization uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlTruncateTableStatement(
        SqlKeyword truncate,
        Option<SqlKeyword> table,
        Sequence<SqlName, SqlComma> names,
        Sequence<ISqlTruncateTableOption> options,
        int __filler)
        : base(0)
    {
        this.Truncate = truncate;
        this.Table = table;
        this.Names = names;
        this.Options = options;
    }

    /// <summary>
    /// Validates like the other internal constructor, then records the source location on a node
    /// that is not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlTruncateTableStatement(
        SqlKeyword truncate,
        Option<SqlKeyword> table,
        Sequence<SqlName, SqlComma> names,
        Sequence<ISqlTruncateTableOption> options,
        ref LocationInfo locationInfo)
        : this(
              ref locationInfo,
              MemberValidation(
                    truncate,
                    names,
                    options)
                    ? truncate : null,
              table,
              names,
              options)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlTruncateTableStatement(
        ref LocationInfo locationInfo,
        SqlKeyword truncate,
        Option<SqlKeyword> table,
        Sequence<SqlName, SqlComma> names,
        Sequence<ISqlTruncateTableOption> options)
        : base(ref locationInfo, isError: false)
    {
        this.Truncate = truncate;
        this.Table = table;
        this.Names = names;
        this.Options = options;
    }

    /// <summary>
    /// Lets derived types pick the error flag; the members stay unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlTruncateTableStatement(
        ref LocationInfo locationInfo,
        bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Raw-text node with no members, created by NodeFactory for text-based error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlTruncateTableStatement(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Error node at a location, created by NodeFactory's location-based CreateErrorNode.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlTruncateTableStatement(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlTruncateTableStatement(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.TruncateTableStatement;

    /// <summary>
    /// Slots follow declaration order: 0 Truncate, 1 Table, 2 Names, 3 Options. SlotCount must stay
    /// 4 to match, and any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) =>
        index switch
        {
            0 => slot.Fill(this.Truncate),
            1 => this.Table.Fill(ref slot),
            2 => this.Names.Fill(ref slot),
            3 => this.Options.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds"),
        };

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;
    /// <summary>
    /// Gets the factory for <see cref="SqlTruncateTableStatement"/> elements.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlTruncateTableStatement, Builder> Factory =>
        factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Each null argument keeps the current member. For table, null keeps this.Table, true puts in
    /// a TABLE keyword built from Keyword.Table, and false yields an empty option. Truncate is
    /// always reused, and the new node goes to TrackCopy with the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlTruncateTableStatement Copy(
        bool? table = null,
        Sequence<SqlName, SqlComma> names = null,
        Sequence<ISqlTruncateTableOption> options = null,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = SqlEmit.Instance.CreateTruncateTableStatement(
            this.Truncate,
            table == null ? this.Table :
            table.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Table : (Option<SqlKeyword>)Option.Empty,
            names ?? this.Names,
            options ?? this.Options);
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Applies the context to all four members in slot order and builds a new node from the
    /// results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        return SqlEmit.Instance.CreateTruncateTableStatement(
            ctx.Apply(this.Truncate),
            ctx.Apply(this.Table),
            ctx.Apply(this.Names),
            ctx.Apply(this.Options));
    }

    /// <summary>
    /// Creates a new specific instance of <see cref="SqlTruncateTableStatement"/> nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlTruncateTableStatement, Builder>
    {
        protected override SqlTruncateTableStatement CreateErrorNode(ref LocationInfo location)
        {
            return new SqlTruncateTableStatement(ref location);
        }

        protected override SqlTruncateTableStatement CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlTruncateTableStatement(text);
        }

        public override Builder CreateBuilder(SqlTruncateTableStatement node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Used for serialize and deserialize <see cref="SqlTruncateTableStatement"/> nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlTruncateTableStatement>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// Writes Truncate, Table, Names and Options; CreateObject must read them in exactly this
        /// order.
        /// </summary>
        protected override void WriteChildren(SqlTruncateTableStatement node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.Truncate);
            node.Table.Serialize(ctx);
            node.Names.Serialize(ctx);
            node.Options.Serialize(ctx);
        }

        /// <summary>
        /// Goes through the filler constructor, so deserialized members are not checked by
        /// MemberValidation.
        /// </summary>
        protected override SqlTruncateTableStatement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            return new SqlTruncateTableStatement(
                (SqlKeyword)ctx.Read(),
                Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx),
                Zenletia.Common.AST.Sequence<SqlName, SqlComma>.Read(ctx),
                Zenletia.Common.AST.Sequence<ISqlTruncateTableOption>.Read(ctx),
                0);
        }
    }

    /// <summary>
    /// Provides the means for building and rebuilding <see cref="SqlTruncateTableStatement"/> nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder :
        Zenletia.Common.AST.CompoundBuilder<SqlTruncateTableStatement>
    {
        /// <summary>
        /// True when TABLE is wanted; null means unspecified, which Copy treats as keeping the
        /// origin's current option.
        /// </summary>
        private bool? table;

        private Sequence<SqlName, SqlComma> names;

        private SequenceBuilder<SqlName, SqlComma> namesBuilder;

        private Sequence<ISqlTruncateTableOption> options;

        private SequenceBuilder<ISqlTruncateTableOption> optionsBuilder;

        public Builder(SqlTruncateTableStatement origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                // Yields true when the origin has TABLE and null otherwise, never false, so
                // rebuilding an unchanged origin keeps its Table as it is.
                this.table = origin.Table.HasValue ? (bool?)origin.Table.HasValue : null;
                this.names = origin.Names;
                this.options = origin.Options;
            }
        }

        public override int TypeId => SqlConstants.TruncateTableStatement;

        public bool? Table
        {
            get => this.table;
            set
            {
                this.table = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// Created on first access from the current names; once it exists, its built sequence is
        /// used in BuildImpl unless Build returns null.
        /// </summary>
        public SequenceBuilder<SqlName, SqlComma> NamesBuilder =>
            this.namesBuilder ?? (this.namesBuilder = this.CreateSequenceBuilder(this.names));

        public Sequence<SqlName, SqlComma> Names
        {
            get => this.names;
            set
            {
                this.names = value;
                this.SetModified();
                // Drops the sequence builder so the assigned names are not overridden by a
                // sequence built from the earlier value.
                this.namesBuilder = null;
            }
        }

        /// <summary>
        /// Same lazy pattern as NamesBuilder, applied to options.
        /// </summary>
        public SequenceBuilder<ISqlTruncateTableOption> OptionsBuilder =>
            this.optionsBuilder ?? (this.optionsBuilder = this.CreateSequenceBuilder(this.options));

        public Sequence<ISqlTruncateTableOption> Options
        {
            get => this.options;
            set
            {
                this.options = value;
                this.SetModified();
                this.optionsBuilder = null;
            }
        }

        /// <summary>
        /// With an origin, Copy keeps every member the builder passes as null, including table when
        /// it is unset, and Truncate always comes from the origin. Unlike the connection-target
        /// builder, built sequences are not stored back into the fields.
        /// </summary>
        protected override SqlTruncateTableStatement BuildImpl()
        {
            if (this.Origin != null)
            {
                var result = this.Origin;
                return result.Copy(
                    this.table,
                    (this.namesBuilder != null ? this.namesBuilder.Build() : null) ?? this.names,
                    (this.optionsBuilder != null ? this.optionsBuilder.Build() : null) ?? this.options,
                    trackerTokenSource: this.CopyTrackerToken);
            }

            // Without an origin, table, names, options and comments go to SqlEmit, and no truncate
            // keyword is passed. An ArgumentNullException from the factory is exchanged for the
            // exception GetMissingMemberException returns.
            try
            {
                var factory = SqlEmit.Instance;
                return factory.TruncateTableStatement(
                    this.table,
                    (this.namesBuilder != null ? this.namesBuilder.Build() : null) ?? this.names,
                    (this.optionsBuilder != null ? this.optionsBuilder.Build() : null) ?? this.options,
                    this.Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw this.GetMissingMemberException(ex);
            }
        }
    }
}
