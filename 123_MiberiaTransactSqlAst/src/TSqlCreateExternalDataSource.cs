/*
 * Represents a parsed CREATE EXTERNAL DATA SOURCE statement as a syntax node with nine children:
 * eight single tokens or names plus a comma-separated option list. The internal constructors run
 * MemberValidation first, so a null member throws before any field is set. The protected
 * constructors either assign fields directly or create error nodes with no members. GetSlot,
 * Replace and the Serializer all walk the children in the same source order, indices 0 to 8.
 * Builder holds an editable name and option list, and BuildImpl either copies an origin node or
 * emits a new one through TSqlEmit.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

/// <summary>
/// The <c>CREATE EXTERNAL DATA SOURCE</c> statement.
///
/// Syntax (https://learn.microsoft.com/en-us/sql/t-sql/statements/create-external-data-source-transact-sql):
///
/// <code>
/// CREATE EXTERNAL DATA SOURCE &lt;data_source_name&gt;
/// WITH ( &lt;option&gt; [ , ...n ] );
/// </code>
///
/// The <c>(key = value)</c> parameters live in the <see cref="Options"/> sequence.
/// </summary>
public class TSqlCreateExternalDataSource : SqlDataDefinitionLanguage, ITSqlAst
{
    /// <summary>
    /// Each token of the statement is kept as its own member in source order. GetSlot, Replace,
    /// WriteChildren and CreateObject all depend on this same order of nine entries.
    /// </summary>
    public readonly SqlKeyword Create;
    public readonly SqlKeyword External;
    public readonly SqlKeyword Data;
    public readonly SqlKeyword Source;
    public readonly SqlName Name;
    public readonly SqlKeyword With;
    public readonly SqlPunctuator Lpar;
    /// <summary>
    /// The options between Lpar and Rpar. As a sequence, it takes the single slot 7 and is written
    /// and read through its own Serialize and Read rather than ctx.Write and ctx.Read.
    /// </summary>
    public readonly Sequence<ITSqlExternalDataSourceOption, SqlComma> Options;
    public readonly SqlPunctuator Rpar;

#pragma warning disable 1591
    public const string NodeName = "CreateExternalDataSource";
#pragma warning restore 1591

    /// <summary>
    /// Assigned once in the static constructor from TSqlLanguageServices.InitToken. The discarded
    /// reads in every instance constructor reference it, so creating any node first runs that
    /// static initialization.
    /// </summary>
    private static readonly Nil InitToken;

    /// <summary>
    /// Created lazily on the first access to Factory. The ??= is not synchronized, so simultaneous
    /// first calls can each construct a NodeFactory, and the last assignment is the one kept.
    /// </summary>
    private static NodeFactory? factory;

    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723842120636L;

    /// <summary>
    /// Validates all nine members and then forwards to the field-assigning protected constructor.
    /// MemberValidation either throws or returns true, so the ternary always passes create
    /// unchanged, and the trailing 0 only selects that overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlCreateExternalDataSource(
        SqlKeyword create,
        SqlKeyword external,
        SqlKeyword data,
        SqlKeyword source,
        SqlName name,
        SqlKeyword with,
        SqlPunctuator lpar,
        Sequence<ITSqlExternalDataSourceOption, SqlComma> options,
        SqlPunctuator rpar)
        : this(MemberValidation(create, external, data, source, name, with, lpar, options, rpar) ? create : null,
            external, data, source, name, with, lpar, options, rpar, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword create, SqlKeyword external, SqlKeyword data, SqlKeyword source,
        SqlName name, SqlKeyword with, SqlPunctuator lpar,
        Sequence<ITSqlExternalDataSourceOption, SqlComma> options, SqlPunctuator rpar)
    {
        // Checks members in declaration order and reports only the first null one. For example, if
        // both name and rpar are null, the exception names Name.
        string? memberName = create is null ? nameof(Create)
            : external is null ? nameof(External)
            : data is null ? nameof(Data)
            : source is null ? nameof(Source)
            : name is null ? nameof(Name)
            : with is null ? nameof(With)
            : lpar is null ? nameof(Lpar)
            : options is null ? nameof(Options)
            : rpar is null ? nameof(Rpar)
            : null;
        if (memberName != null)
        {
            throw new System.ArgumentNullException(memberName, $"{nameof(TSqlCreateExternalDataSource)} must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Assigns fields without any null check. The __filler argument only gives this overload a
    /// signature distinct from the internal nine-argument constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlCreateExternalDataSource(
        SqlKeyword create, SqlKeyword external, SqlKeyword data, SqlKeyword source, SqlName name,
        SqlKeyword with, SqlPunctuator lpar, Sequence<ITSqlExternalDataSourceOption, SqlComma> options,
        SqlPunctuator rpar, int __filler)
        : base(0)
    {
        _ = InitToken;
        Create = create;
        External = external;
        Data = data;
        Source = source;
        Name = name;
        With = with;
        Lpar = lpar;
        Options = options;
        Rpar = rpar;
    }

    /// <summary>
    /// Performs the same validation as the other internal constructor, but hands the source
    /// location to the base with isError set to false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlCreateExternalDataSource(
        SqlKeyword create, SqlKeyword external, SqlKeyword data, SqlKeyword source, SqlName name,
        SqlKeyword with, SqlPunctuator lpar, Sequence<ITSqlExternalDataSourceOption, SqlComma> options,
        SqlPunctuator rpar, ref LocationInfo locationInfo)
        : this(ref locationInfo,
              MemberValidation(create, external, data, source, name, with, lpar, options, rpar) ? create : null,
              external, data, source, name, with, lpar, options, rpar)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlCreateExternalDataSource(ref LocationInfo locationInfo,
        SqlKeyword create, SqlKeyword external, SqlKeyword data, SqlKeyword source, SqlName name,
        SqlKeyword with, SqlPunctuator lpar, Sequence<ITSqlExternalDataSourceOption, SqlComma> options,
        SqlPunctuator rpar)
        : base(ref locationInfo, isError: false)
    {
        _ = InitToken;
        Create = create;
        External = external;
        Data = data;
        Source = source;
        Name = name;
        With = with;
        Lpar = lpar;
        Options = options;
        Rpar = rpar;
    }

    /// <summary>
    /// Sets only location and the error flag. Every member field stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlCreateExternalDataSource(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { _ = InitToken; }

    /// <summary>
    /// Used by NodeFactory to build an error node from raw text. No member fields are set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlCreateExternalDataSource(Sequence<PlainAtom> text)
        : base(text) { _ = InitToken; }

    /// <summary>
    /// Always passes true as the error flag. NodeFactory uses it to build error nodes from a
    /// location alone.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlCreateExternalDataSource(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) { _ = InitToken; }

    [ExcludeFromCodeCoverage]
    protected TSqlCreateExternalDataSource(PlainAtom node)
        : base(node) { _ = InitToken; }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TSqlConstants.CreateExternalDataSource;

    /// <summary>
    /// Maps indices 0 to 8 to the members in source order. Any other index throws
    /// ArgumentException, so callers must stay below SlotCount. Index 7 lets Options fill the slot
    /// itself because it is a sequence, not a single child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
        => index switch {
            0 => slot.Fill(Create),
            1 => slot.Fill(External),
            2 => slot.Fill(Data),
            3 => slot.Fill(Source),
            4 => slot.Fill(Name),
            5 => slot.Fill(With),
            6 => slot.Fill(Lpar),
            7 => Options.Fill(ref slot),
            8 => slot.Fill(Rpar),
            _ => throw new System.ArgumentException("Index out of bounds"),
        };

    /// <summary>
    /// Must equal the number of valid cases in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 9;

    [ExcludeFromCodeCoverage]
    public static Factory<TSqlCreateExternalDataSource, Builder> Factory
        => factory ??= new NodeFactory();

    /// <summary>
    /// Supplies the two error-node constructors and a Builder seeded from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlCreateExternalDataSource, Builder>
    {
        protected override TSqlCreateExternalDataSource CreateErrorNode(ref LocationInfo location)
            => new(ref location);

        protected override TSqlCreateExternalDataSource CreateErrorNode(Sequence<PlainAtom> text)
            => new(text);

        public override Builder CreateBuilder(TSqlCreateExternalDataSource node)
            => new Builder(node);
    }

    /// <summary>
    /// Copies the node, replacing the given members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlCreateExternalDataSource Copy(
        SqlName? name = null,
        Sequence<ITSqlExternalDataSourceOption, SqlComma>? options = null,
        Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        // Reuses this node's keyword and punctuator tokens, since only name and options can be
        // replaced. A null argument keeps the current value, so Copy() with no arguments produces
        // a node with the same members.
        var result = TSqlEmit.Instance.CreateCreateExternalDataSource(
            Create, External, Data, Source,
            name ?? Name, With, Lpar, options ?? Options, Rpar);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Produces a new node by running ctx.Apply on every child in slot order. The result still goes
    /// through TSqlEmit, not a direct constructor call.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        => TSqlEmit.Instance.CreateCreateExternalDataSource(
            ctx.Apply(Create),
            ctx.Apply(External),
            ctx.Apply(Data),
            ctx.Apply(Source),
            ctx.Apply(Name),
            ctx.Apply(With),
            ctx.Apply(Lpar),
            ctx.Apply(Options),
            ctx.Apply(Rpar));

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TSqlLanguageServices.Instance;

    /// <summary>
    /// Declaring an explicit static constructor makes InitToken's assignment run before the first
    /// instance or static member of this type is used.
    /// </summary>
    static TSqlCreateExternalDataSource()
    {
        InitToken = TSqlLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TSqlCreateExternalDataSource>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order must match the read order in CreateObject exactly. Options is written by
        /// its own Serialize between Lpar and Rpar.
        /// </summary>
        protected override void WriteChildren(TSqlCreateExternalDataSource node,
            Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.Create);
            ctx.Write(node.External);
            ctx.Write(node.Data);
            ctx.Write(node.Source);
            ctx.Write(node.Name);
            ctx.Write(node.With);
            ctx.Write(node.Lpar);
            node.Options.Serialize(ctx);
            ctx.Write(node.Rpar);
        }

        /// <summary>
        /// C# evaluates arguments left to right, so the reads happen in the order written. A stream
        /// out of order fails on the casts with InvalidCastException. The trailing 0 selects the
        /// unvalidated constructor, so deserialized members are not null-checked.
        /// </summary>
        protected override TSqlCreateExternalDataSource CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            => new(
                (SqlKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                (SqlName)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                (SqlPunctuator)ctx.Read(),
                Sequence<ITSqlExternalDataSourceOption, SqlComma>.Read(ctx),
                (SqlPunctuator)ctx.Read(),
                0);
    }

    // Create builder.
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlCreateExternalDataSource>
    {
        /// <summary>
        /// Seeds only Name and Options from the origin, because those are the only members Copy can
        /// replace. The origin's tokens are reused later in BuildImpl.
        /// </summary>
        public Builder(TSqlCreateExternalDataSource? origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                this.name.Value = origin.Name;
                this.options = origin.Options;
            }
        }

        public override int TypeId => TSqlConstants.CreateExternalDataSource;

        private Member<SqlName> name;

        public SqlName Name
        {
            get => this.name.Value;
            // Rejects null as soon as it is assigned, rather than waiting until Build.
            set => this.name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this);
        }

        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            where TNode : SqlName => ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);

        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName => this.name.SetBuilder(builder, this);

        /// <summary>
        /// Exposes the name member through a ref-returning accessor, so the proxy reads and writes
        /// the builder's own field instead of a copy.
        /// </summary>
        public MemberProxy<SqlName> GetNameSlot()
            => CreateMemberProxy<Builder, SqlName>(this, b => ref b.name);

        private Sequence<ITSqlExternalDataSourceOption, SqlComma> options;
        /// <summary>
        /// Created on the first access to OptionsBuilder from the current options. While it exists,
        /// BuildImpl builds from it and ignores the options field.
        /// </summary>
        private SequenceBuilder<ITSqlExternalDataSourceOption, SqlComma>? optionsBuilder;

        public SequenceBuilder<ITSqlExternalDataSourceOption, SqlComma> OptionsBuilder
            => optionsBuilder ??= CreateSequenceBuilder(options);

        public Sequence<ITSqlExternalDataSourceOption, SqlComma> Options
        {
            get => options;
            set
            {
                options = value;
                SetModified();
                // Discarding the sequence builder drops any pending edits made through
                // OptionsBuilder. The next access then starts again from the newly assigned value.
                optionsBuilder = null;
            }
        }

        /// <summary>
        /// With an origin, the result comes from Origin.Copy, so the origin's keywords and
        /// punctuators are kept. Without one, a new statement is emitted from name, options and
        /// Comments.
        /// </summary>
        protected override TSqlCreateExternalDataSource BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(
                    name.GetValue(),
                    (optionsBuilder?.Build()) ?? options,
                    CopyTrackerToken);
            }
            // A missing name or options shows up as an ArgumentNullException during emission. It
            // is rethrown as the missing-member exception from GetMissingMemberException.
            try
            {
                return TSqlEmit.Instance.CreateExternalDataSource(
                    name.GetValue(),
                    (optionsBuilder?.Build()) ?? options,
                    Comments);
            }
            catch (System.ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
