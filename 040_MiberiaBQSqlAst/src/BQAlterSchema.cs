/*
 * Represents a parsed ALTER SCHEMA statement as an immutable syntax-tree node with two keywords,
 * an optional IfExists clause, the schema name and an action node. The internal constructors check
 * the required members through MemberValidation and then pass to protected constructors that only
 * assign fields, while the error constructors build nodes with no members. GetSlot, Replace and
 * the nested Serializer all walk the five children in the same fixed order. Changes are made
 * either through Copy, which rebuilds the node through BQEmit and keeps the original keywords, or
 * through the nested Builder, which copies an existing node or creates a new one.
 */
namespace Miberia.BQ.Sql.Ast;

[Miberia.Assessment.AssessmentMode.Attributes.Category("DDL", true, false)]
[Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("ALTER SCHEMA", true, false)]
public class BQAlterSchema : Miberia.AnsiSql.AST.SqlAlterStatement, IBQAst
{
    public readonly Miberia.AnsiSql.AST.SqlKeyword Alter;
    public readonly Miberia.AnsiSql.AST.SqlKeyword Schema;
    /// <summary>
    /// Optional member: it may be empty, and MemberValidation does not check it.
    /// </summary>
    public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> IfExists;
    public readonly Miberia.AnsiSql.AST.SqlName SchemaName;
    public readonly IBQAlterSchemaAction Action;
    public override Miberia.AnsiSql.AST.ElementKind GetElementKind() => Miberia.AnsiSql.AST.ElementKind.AlterSchema;

    public const string NodeName = "AlterSchema";
    /// <summary>
    /// Each constructor reads this field and discards the value, so the class's static
    /// initialization, including the read of BQLanguageServices.InitToken, happens no later than
    /// the first constructor body.
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken = BQLanguageServices.InitToken;

    /// <summary>
    /// MemberValidation runs inside the this(...) argument list, so a null member throws before any
    /// field is assigned. The ternary always yields alter, because validation either returns true
    /// or throws. The trailing 0 selects the protected overload that assigns the fields.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal BQAlterSchema(Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword schema, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists, Miberia.AnsiSql.AST.SqlName schemaName, IBQAlterSchemaAction action) : this(MemberValidation(alter, schema, schemaName, action) ? alter : null, schema, ifExists, schemaName, action, 0)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword schema, Miberia.AnsiSql.AST.SqlName schemaName, IBQAlterSchemaAction action)
    {
        // Checks run in the order Alter, Schema, SchemaName, Action, and only the first null is
        // reported. For example, if both schema and action are null, the exception names "Schema".
        var memberName = alter is null ? "Alter" : schema is null ? "Schema" : schemaName is null ? "SchemaName" : action is null ? "Action" : null;
        if (memberName is not null)
        {
            throw new System.ArgumentNullException(memberName, "BQAlterSchema must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The unused int only makes this signature differ from the internal one. The serializer's
    /// CreateObject calls this overload, so deserialized nodes skip MemberValidation.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected BQAlterSchema(Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword schema, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists, Miberia.AnsiSql.AST.SqlName schemaName, IBQAlterSchemaAction action, int __filler) : base(0)
    {
        _ = InitToken;
        Alter = alter;
        Schema = schema;
        IfExists = ifExists;
        SchemaName = schemaName;
        Action = action;
    }

    /// <summary>
    /// Same validation as the other internal constructor, but the source location is passed by
    /// reference to the base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal BQAlterSchema(Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword schema, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists, Miberia.AnsiSql.AST.SqlName schemaName, IBQAlterSchemaAction action, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(alter, schema, schemaName, action) ? alter : null, schema, ifExists, schemaName, action)
    {
    }

    /// <summary>
    /// Passes false as the base's isError flag, so this builds a normal node with location data.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected BQAlterSchema(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword schema, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists, Miberia.AnsiSql.AST.SqlName schemaName, IBQAlterSchemaAction action) : base(ref locationInfo, false)
    {
        _ = InitToken;
        Alter = alter;
        Schema = schema;
        IfExists = ifExists;
        SchemaName = schemaName;
        Action = action;
    }

    /// <summary>
    /// Builds a node that has only a location and error flag, and leaves every member unassigned.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected BQAlterSchema(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }
    /// <summary>
    /// Used by NodeFactory to build an error node from raw text, and leaves every member
    /// unassigned.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal BQAlterSchema(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Passes true as isError. NodeFactory uses this to create an error node at a location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal BQAlterSchema(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected BQAlterSchema(Zenletia.Common.AST.PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => BQConstants.AlterSchema;

    /// <summary>
    /// Slot indexes 0 to 4 match SlotCount and the order used by Replace and the serializer.
    /// IfExists fills its own slot so that an empty option is handled by Option, and index 5 or
    /// higher throws.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Alter);
            case 1: return slot.Fill(Schema);
            case 2: return IfExists.Fill(ref slot);
            case 3: return slot.Fill(SchemaName);
            case 4: return slot.Fill(Action);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;

    /// <summary>
    /// Gives the shared Factory the error-node constructors and builder creation for this node
    /// type.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<BQAlterSchema, Builder>
    {
        protected override BQAlterSchema CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new(ref location);
        protected override BQAlterSchema CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new(text);
        public override Builder CreateBuilder(BQAlterSchema node) => new(node);
    }

    private static NodeFactory factory;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<BQAlterSchema, Builder> Factory => factory ??= new NodeFactory();
    /// <summary>
    /// A null argument keeps the current member, so SchemaName and Action cannot be cleared here.
    /// Because ifExists is a nullable Option, passing an empty Option removes the clause, while
    /// omitting the argument keeps it. The Alter and Schema keywords are always carried over.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public BQAlterSchema Copy(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists>? ifExists = null, Miberia.AnsiSql.AST.SqlName schemaName = null, IBQAlterSchemaAction action = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = BQEmit.Instance.CreateAlterSchema(
            Alter,
            Schema,
            ifExists.HasValue ? ifExists.Value : IfExists,
            schemaName ?? SchemaName,
            action ?? Action);
        // Records the copy against the given tracker token source before returning it.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Applies the replacer to every child in slot order and rebuilds the node from the results
    /// through BQEmit.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => BQEmit.Instance.CreateAlterSchema(
        ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Alter),
        ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Schema),
        ctx.Apply<Miberia.AnsiSql.AST.SqlIfNotExists>(IfExists),
        ctx.Apply<Miberia.AnsiSql.AST.SqlName>(SchemaName),
        ctx.Apply<IBQAlterSchemaAction>(Action));

    /// <summary>
    /// Exported through MEF as a serializer delegate, and identified by the uniqueKey constant.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<BQAlterSchema>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(BQAlterSchema node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // The write order here must match the read order in CreateObject, or children would be
            // cast to the wrong types.
            ctx.Write(node.Alter);
            ctx.Write(node.Schema);
            node.IfExists.Serialize(ctx);
            ctx.Write(node.SchemaName);
            ctx.Write(node.Action);
        }

        /// <summary>
        /// Reads the children in the order WriteChildren wrote them and builds the node through the
        /// unvalidated filler constructor.
        /// </summary>
        protected override BQAlterSchema CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) => new((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists>.Read(ctx), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), (IBQAlterSchemaAction)ctx.Read(), 0);
    }

    private const long uniqueKey = 639276723729898726L;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override Zenletia.Common.AST.LanguageServices Services => BQLanguageServices.Instance;

    /// <summary>
    /// Only IfExists, SchemaName and Action can be edited. The Alter and Schema keywords come from
    /// Origin when a node is copied.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<BQAlterSchema>
    {
        public override int TypeId => BQConstants.AlterSchema;

        /// <summary>
        /// Unlike the other two members, the setter below accepts null, which means the clause is
        /// absent.
        /// </summary>
        private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists;
        public Miberia.AnsiSql.AST.SqlIfNotExists IfExists
        {
            get => ifExists.Value;
            set => ifExists.SetValue(value, this);
        }
        /// <summary>
        /// Returns a nested builder for the member. In BuildImpl that builder's result takes
        /// priority over the plain value.
        /// </summary>
        public TBuilder GetIfExistsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlIfNotExists where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => GetBuilder(factory, ref ifExists);
        public void SetIfExistsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlIfNotExists => ifExists.SetBuilder(builder, this);
        /// <summary>
        /// The static lambda returns the field by reference, so the proxy reads and writes this
        /// builder's own member.
        /// </summary>
        public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlIfNotExists> GetIfExistsSlot() => Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, static builder => ref builder.ifExists);

        private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> schemaName;
        public Miberia.AnsiSql.AST.SqlName SchemaName
        {
            get => schemaName.Value;
            // A null schema name is rejected when it is assigned, not later at build time.
            set => schemaName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "SchemaName value can't be null."), this);
        }
        public TBuilder GetSchemaNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => GetBuilder(factory, ref schemaName);
        public void SetSchemaNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName => schemaName.SetBuilder(builder, this);
        public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetSchemaNameSlot() => Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, static builder => ref builder.schemaName);

        private Zenletia.Common.AST.BaseBuilder.Member<IBQAlterSchemaAction> action;
        public IBQAlterSchemaAction Action
        {
            get => action.Value;
            set => action.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Action value can't be null."), this);
        }
        public TBuilder GetActionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : class, IBQAlterSchemaAction where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => GetBuilder(factory, ref action);
        public void SetActionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : class, IBQAlterSchemaAction => action.SetBuilder(builder, this);
        public Zenletia.Common.AST.MemberProxy<IBQAlterSchemaAction> GetActionSlot() => Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, static builder => ref builder.action);

        /// <summary>
        /// IfExists is copied only when the origin has one, otherwise the member stays at its
        /// default.
        /// </summary>
        public Builder(BQAlterSchema origin = null) : base(origin)
        {
            if (origin is not null)
            {
                if (origin.IfExists.HasValue) { ifExists.Value = origin.IfExists.Value; }
                schemaName.Value = origin.SchemaName;
                action.Value = origin.Action;
            }
        }

        /// <summary>
        /// With an Origin, the node is rebuilt through Copy so the origin's keywords and copy
        /// tracking are kept. Without one, a new node is made through BQEmit.AlterSchema.
        /// </summary>
        protected override BQAlterSchema BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(
                    ifExists: Zenletia.Common.AST.Option.New(ifExists.Builder?.Build() ?? ifExists.Value),
                    schemaName: schemaName.GetValue(),
                    action: action.GetValue(),
                    trackerTokenSource: CopyTrackerToken);
            }
            // A required member that was never set surfaces as an ArgumentNullException from
            // BQEmit. It is rethrown as the builder's missing-member exception, for example when
            // SchemaName was never assigned.
            try
            {
                return BQEmit.Instance.AlterSchema(
                    schemaName: schemaName.GetValue(),
                    action: action.GetValue(),
                    ifExists: ifExists.Builder?.Build() ?? ifExists.Value,
                    comments: Comments);
            }
            catch (System.ArgumentNullException e)
            { throw GetMissingMemberException(e); }
        }
    }
}
