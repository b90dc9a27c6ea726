/*
 * Defines an immutable syntax-tree node for a main model clause with five children in a fixed
 * order: an optional keyword, an optional name, required column clauses, optional cell reference
 * options and a required rules clause. The internal constructors check the two required children
 * and then hand off to protected constructors that store the fields; other constructors build
 * error nodes for `NodeFactory`. `GetSlot`, `Replace`, `Copy` and the nested `Serializer` all walk
 * the children in that same order, so a new child has to be added consistently in every one of
 * them. The mutable `Builder` collects values or nested builders, and `BuildImpl` either copies an
 * origin node through `Copy` or creates a fresh node through `OraEmit`.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast;

public class OraMainModel : OraCompound
{
    /// <summary>
    /// Holds the keyword as an `Option`, but `Copy` and `Builder` treat it as a flag: true means
    /// the keyword is present and false means it is absent.
    /// </summary>
    public readonly Option<OraKeyword> Main;

    /// <summary>
    /// Label: Name -- Type: SqlName -- Absence: EmptyOption&lt;SqlName&gt; -- Repetition: One
    /// </summary>
    public readonly Option<SqlName> Name;

    /// <summary>
    /// Required child. The internal constructors reject null through `MemberValidation`, and the
    /// builder setter rejects null as well.
    /// </summary>
    public readonly OraModelColumnClauses ModelColumnClauses;

    public readonly Option<OraCellReferenceOptions> CellReferenceOptions;

    public readonly OraModelRulesClause ModelRulesClause;

    public const string NodeName = "MainModel";

    // static factory used when creating builders
    private static NodeFactory? factory;

    // unique key for serialization
    private const long uniqueKey = 639276723780661471;

    /// <summary>
    /// Checks the column clauses first and then the rules clause, so only the first missing member
    /// is reported: if both are null, the exception names `ModelColumnClauses`. It returns true so
    /// it can run inside a constructor initializer expression, before the chained constructor call.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        OraModelColumnClauses modelColumnClauses,
        OraModelRulesClause modelRulesClause)
    {
        var memberName =
            modelColumnClauses is null
                ? nameof(ModelColumnClauses)
                : modelRulesClause is null
                    ? nameof(ModelRulesClause)
                    : null;

        if (memberName is not null)
        {
            throw new ArgumentNullException(
                memberName,
                "OraMainModel must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// `MemberValidation` either returns true or throws, so the conditional always passes `main`
    /// through unchanged. Its only job is to run the null checks before delegation. The trailing 0
    /// selects the protected constructor that takes no location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraMainModel(Option<OraKeyword> main, Option<SqlName> name, OraModelColumnClauses modelColumnClauses, Option<OraCellReferenceOptions> cellReferenceOptions, OraModelRulesClause modelRulesClause) : this(MemberValidation(modelColumnClauses, modelRulesClause) ? main : default, name, modelColumnClauses, cellReferenceOptions, modelRulesClause, 0) { }

    /// <summary>
    /// Same validation trick as the overload above, but it forwards the location to the protected
    /// constructor, which marks the node as not being an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraMainModel(Option<OraKeyword> main, Option<SqlName> name, OraModelColumnClauses modelColumnClauses, Option<OraCellReferenceOptions> cellReferenceOptions, OraModelRulesClause modelRulesClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(modelColumnClauses, modelRulesClause) ? main : default, name, modelColumnClauses, cellReferenceOptions, modelRulesClause) { }

    /// <summary>
    /// The int parameter only keeps this signature apart from the internal overload with the same
    /// five members. It does no null checks; the serializer calls it directly with 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraMainModel(
        Option<OraKeyword> main,
        Option<SqlName> name,
        OraModelColumnClauses modelColumnClauses,
        Option<OraCellReferenceOptions> cellReferenceOptions,
        OraModelRulesClause modelRulesClause,
        int __filler) : base(0)
    {
        this.Main = main;
        this.Name = name;
        this.ModelColumnClauses = modelColumnClauses;
        this.CellReferenceOptions = cellReferenceOptions;
        this.ModelRulesClause = modelRulesClause;
    }

    [ExcludeFromCodeCoverage]
    protected OraMainModel(
        ref LocationInfo locationInfo,
        Option<OraKeyword> main,
        Option<SqlName> name,
        OraModelColumnClauses modelColumnClauses,
        Option<OraCellReferenceOptions> cellReferenceOptions,
        OraModelRulesClause modelRulesClause)
        : base(ref locationInfo, false)
    {
        this.Main = main;
        this.Name = name;
        this.ModelColumnClauses = modelColumnClauses;
        this.CellReferenceOptions = cellReferenceOptions;
        this.ModelRulesClause = modelRulesClause;
    }

    /// <summary>
    /// Lets derived types choose the error flag themselves for a node that has only a location and
    /// no children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraMainModel(
        ref LocationInfo locationInfo,
        bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Builds an error node from raw text; `NodeFactory.CreateErrorNode` uses it when a parse
    /// yields only atoms.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraMainModel(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Builds an error node from a location only, passing true as the error flag; `NodeFactory`
    /// uses this overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraMainModel(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraMainModel(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return OraConstants.MainModel; }
    }

    /// <summary>
    /// Maps child indexes 0 to 4 onto the fields in declaration order. Optional children fill the
    /// slot through their `Option`, and required ones through `slot.Fill`. Any other index,
    /// including a negative one, throws `ArgumentException`.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(
        int index,
        ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return this.Main.Fill(ref slot);
            case 1:
                return this.Name.Fill(ref slot);
            case 2:
                return slot.Fill(this.ModelColumnClauses);
            case 3:
                return this.CellReferenceOptions.Fill(ref slot);
            case 4:
                return slot.Fill(this.ModelRulesClause);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must stay equal to the number of cases handled by `GetSlot`.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 5; }
    }

    /// <summary>
    /// Creates the factory on first access and returns the same instance afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OraMainModel, Builder> Factory
    {
        get
        {
            if(factory is null)
            {
                factory = new NodeFactory();
            }

            return factory;
        }
    }

    /// <summary>
    /// A null argument keeps the current child. For `main`, true sets `Keyword.Main` and false
    /// clears the keyword. For example, `Copy(main: false)` returns a node with an empty `Main` and
    /// the same other four children. Clearing `Name` or `CellReferenceOptions` needs an empty
    /// `Option`, not null. The new node is created through `OraEmit` and then registered with
    /// `TrackCopy` using the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraMainModel Copy(
        bool? main = null,
        Option<SqlName>? name = null,
        OraModelColumnClauses? modelColumnClauses = null,
        Option<OraCellReferenceOptions>? cellReferenceOptions = null,
        OraModelRulesClause? modelRulesClause = null,
        ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        var newNode = OraEmit.Instance.CreateMainModel(
            main is not null ? (main.Value ? (Option<OraKeyword>)(OraKeyword)Keyword.Main : (Option<OraKeyword>)Option.Empty) : this.Main,
            name ?? this.Name,
            modelColumnClauses ?? this.ModelColumnClauses,
            cellReferenceOptions ?? this.CellReferenceOptions,
            modelRulesClause ?? this.ModelRulesClause);

        TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    /// <summary>
    /// Rebuilds the node with the context applied to each child in slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return OraEmit.Instance.CreateMainModel(
            ctx.Apply(this.Main),
            ctx.Apply(this.Name),
            ctx.Apply(this.ModelColumnClauses),
            ctx.Apply(this.CellReferenceOptions),
            ctx.Apply(this.ModelRulesClause));
    }

    /// <summary>
    /// Supplies error nodes for both failure shapes and wraps existing nodes in a `Builder`.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraMainModel, Builder>
    {
        protected override OraMainModel CreateErrorNode(ref LocationInfo location)
        {
            return new OraMainModel(ref location);
        }

        protected override OraMainModel CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraMainModel(text);
        }

        public override Builder CreateBuilder(OraMainModel node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Exported as an `ISerializerDelegate`, and identified in serialized data by `uniqueKey`.
    /// `WriteChildren` and `CreateObject` must use the same member order, or reading will assign
    /// values to the wrong children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraMainModel>
    {
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(OraMainModel node, SerializerContext ctx)
        {
            node.Main.Serialize(ctx);
            node.Name.Serialize(ctx);
            ctx.Write(node.ModelColumnClauses);
            node.CellReferenceOptions.Serialize(ctx);
            ctx.Write(node.ModelRulesClause);
        }

        protected override OraMainModel CreateObject(SerializerContext ctx)
        {
            // Reads the members in the order they were written and uses the filler constructor, so
            // deserialized nodes get no location and skip `MemberValidation`.
            return new OraMainModel(
                Option<OraKeyword>.Read(ctx),
                Option<SqlName>.Read(ctx),
                (OraModelColumnClauses)ctx.Read(),
                Option<OraCellReferenceOptions>.Read(ctx),
                (OraModelRulesClause)ctx.Read(),
                0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraMainModel>
    {
        /// <summary>
        /// Copies the origin's members into builder state. When the origin has no keyword, `main`
        /// stays null rather than false, and `BuildImpl` then keeps the origin's empty `Main`. With
        /// no origin, both required members start as null.
        /// </summary>
        public Builder(OraMainModel origin = null)
            : base(origin)
        {
            if (origin?.Main.HasValue ?? false)
            {

                // Inside this branch `HasValue` is true, so this always stores true.
                this.main = origin.Main.HasValue;

            }

            if (origin?.Name.HasValue ?? false)
            {

                                this.name.Value = origin.Name!.Value;

            }

            // Assigned even without an origin, which leaves the member null until a value or
            // builder is supplied.
            this.modelColumnClauses.Value = origin?.ModelColumnClauses;

            if (origin?.CellReferenceOptions.HasValue ?? false)
            {

                                this.cellReferenceOptions.Value = origin.CellReferenceOptions!.Value;

            }

            this.modelRulesClause.Value = origin?.ModelRulesClause;

        }

        public override int TypeId => OraConstants.MainModel;

        /// <summary>
        /// Three states: null leaves the keyword as the origin had it, true adds it and false
        /// removes it. Setting the value marks the builder modified.
        /// </summary>
        private bool? main;
        public bool? Main
        {
            get => main;
            set { this.main = value; this.SetModified(); }
        }

        /// <summary>
        /// Label: Name -- Type: SqlName -- Absence: EmptyOption&lt;SqlName&gt; -- Repetition: One
        /// </summary>
        private Member<SqlName> name;

        /// <summary>
        /// Label: Name -- Type: SqlName -- Absence: EmptyOption&lt;SqlName&gt; -- Repetition: One
        /// </summary>
        public SqlName Name
        {
            get
            {
                // The `!` only silences the nullable warning; the getter returns whatever the
                // member holds, with no check.
                return name.Value!;
            }
            set
            {
                name.SetValue(value, this);
            }
        }

        /// <summary>
        /// Label: Name -- Type: SqlName -- Absence: EmptyOption&lt;SqlName&gt; -- Repetition: One
        /// </summary>
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
        }

        /// <summary>
        /// Label: Name -- Type: SqlName -- Absence: EmptyOption&lt;SqlName&gt; -- Repetition: One
        /// </summary>
        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
        {
            name.SetBuilder(builder, this);
        }

        /// <summary>
        /// Label: Name -- Type: SqlName -- Absence: EmptyOption&lt;SqlName&gt; -- Repetition: One
        /// </summary>
        public MemberProxy<SqlName> GetNameSlot()
        {
            // The static lambda returns the field by reference, so the proxy reads and writes this
            // builder's own `name` member without capturing any state.
            return CreateMemberProxy(this, static (OraMainModel.Builder builder) => ref builder.name);
        }

        private Member<OraModelColumnClauses> modelColumnClauses;

        public OraModelColumnClauses ModelColumnClauses
        {
            get
            {
                return modelColumnClauses.Value;
            }
            set
            {
                // Unlike `Name` and `CellReferenceOptions`, this required member throws on null at
                // assignment.
                modelColumnClauses.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ModelColumnClauses value can't be null."), this);
            }
        }

        public TBuilder GetModelColumnClausesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraModelColumnClauses
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraModelColumnClauses, TNode, TBuilder>(factory, ref this.modelColumnClauses);
        }

        public void SetModelColumnClausesBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : OraModelColumnClauses
        {
            modelColumnClauses.SetBuilder(builder, this);
        }

        public MemberProxy<OraModelColumnClauses> GetModelColumnClausesSlot()
        {
            return CreateMemberProxy(this, static (OraMainModel.Builder builder) => ref builder.modelColumnClauses);
        }

        private Member<OraCellReferenceOptions> cellReferenceOptions;

        public OraCellReferenceOptions CellReferenceOptions
        {
            get
            {
                return cellReferenceOptions.Value;
            }
            set
            {
                cellReferenceOptions.SetValue(value, this);
            }
        }

        public TBuilder GetCellReferenceOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraCellReferenceOptions
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraCellReferenceOptions, TNode, TBuilder>(factory, ref this.cellReferenceOptions);
        }

        public void SetCellReferenceOptionsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : OraCellReferenceOptions
        {
            cellReferenceOptions.SetBuilder(builder, this);
        }

        public MemberProxy<OraCellReferenceOptions> GetCellReferenceOptionsSlot()
        {
            return CreateMemberProxy(this, static (OraMainModel.Builder builder) => ref builder.cellReferenceOptions);
        }

        private Member<OraModelRulesClause> modelRulesClause;

        public OraModelRulesClause ModelRulesClause
        {
            get
            {
                return modelRulesClause.Value;
            }
            set
            {
                // Required member, so null is refused here, just as for `ModelColumnClauses`.
                modelRulesClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ModelRulesClause value can't be null."), this);
            }
        }

        public TBuilder GetModelRulesClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraModelRulesClause
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraModelRulesClause, TNode, TBuilder>(factory, ref this.modelRulesClause);
        }

        /// <summary>
        /// Shortcut that uses the node type's own factory to get or create the nested rules clause
        /// builder.
        /// </summary>
        public OraModelRulesClause.Builder GetModelRulesClauseBuilder()
        {
            return GetModelRulesClauseBuilder<OraModelRulesClause, OraModelRulesClause.Builder>(OraModelRulesClause.Factory);
        }

        public void SetModelRulesClauseBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : OraModelRulesClause
        {
            modelRulesClause.SetBuilder(builder, this);
        }

        public MemberProxy<OraModelRulesClause> GetModelRulesClauseSlot()
        {
            return CreateMemberProxy(this, static (OraMainModel.Builder builder) => ref builder.modelRulesClause);
        }

        /// <summary>
        /// Builds by one of two paths. With an origin, it delegates to `Copy`, passing for each
        /// member a nested builder's result when there is one and the stored value otherwise.
        /// Without an origin, it creates the node through `OraEmit.MainModel` and attaches the
        /// builder's comments.
        /// </summary>
        protected override OraMainModel BuildImpl()
        {
            if (this.Origin is not null)
            {
                // `this.main` is passed as a nullable flag, so null keeps the origin's keyword as
                // it is.
                return this.Origin.Copy(
                    this.main,
                    Option.New(this.name.Builder?.Build() ?? this.name.Value),
                    this.modelColumnClauses.GetValue(),
                    Option.New(this.cellReferenceOptions.Builder?.Build() ?? this.cellReferenceOptions.Value),
                    this.modelRulesClause.Builder?.Build() ?? this.modelRulesClause.Value,
                    this.CopyTrackerToken);
            }

            // A missing required member surfaces as `ArgumentNullException` from node creation and
            // is rethrown in the builder's own missing-member form.
            try
            {
                return OraEmit.Instance.MainModel(
                    this.modelColumnClauses.GetValue(),
                    main, this.name.Builder?.Build() ?? this.name.Value, this.cellReferenceOptions.Builder?.Build() ?? this.cellReferenceOptions.Value, this.modelRulesClause.Builder?.Build() ?? this.modelRulesClause.Value,
                    this.Comments);
            } catch (ArgumentNullException e)
            {
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
