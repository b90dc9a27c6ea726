/*
 * Defines an immutable syntax-tree node with five children, held in a fixed order: a `From`
 * keyword, an `Arn` keyword, a `Name` literal, a `CatalogSchema` attribute and an optional
 * `IamRole` clause. Tree walkers read the children by slot index, and the serializer writes and
 * reads them in that same order. `Copy`, `Replace` and the nested `Builder` all make new nodes
 * through `RSEmit`. The internal constructors reject null required members, while the protected
 * ones store their arguments unchecked and also serve error nodes.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast
{
  /// <summary>
  /// Implements several DDL option and attribute interfaces, so one node type can appear in each of
  /// those positions of a tree.
  /// </summary>
  public class RSFromARNAttribute : RSCompound, IPgDatabaseAttribute, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption
  {
    /// <summary>
    /// The field order `From`, `Arn`, `Name`, `CatalogSchema`, `IamRole` is the slot order in
    /// `GetSlot` and the order used by `WriteChildren` and `CreateObject`; these three must stay in
    /// step.
    /// </summary>
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Node structure rule.", Scope = "namespaceanddescendants", Target = "Miberia.RS.Sql.Ast")]
    public readonly SqlKeyword From;

    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Node structure rule.", Scope = "namespaceanddescendants", Target = "Miberia.RS.Sql.Ast")]
    public readonly RSKeyword Arn;

    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Node structure rule.", Scope = "namespaceanddescendants", Target = "Miberia.RS.Sql.Ast")]
    public readonly SqlLiteral Name;

    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Node structure rule.", Scope = "namespaceanddescendants", Target = "Miberia.RS.Sql.Ast")]
    public readonly RSCatalogSchemaAttribute CatalogSchema;

    /// <summary>
    /// The only child wrapped in `Option`, and the only one `MemberValidation` does not check, so a
    /// node may have no IAM role.
    /// </summary>
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Node structure rule.", Scope = "namespaceanddescendants", Target = "Miberia.RS.Sql.Ast")]
    public readonly Option<RSIamRoleClause> IamRole;

    /// <summary>
    /// `MemberValidation` either throws or returns true, so the `default!` branch is never taken;
    /// the ternary only makes validation run before chaining. The trailing 0 picks the unchecked
    /// protected overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal RSFromARNAttribute(SqlKeyword from, RSKeyword arn, SqlLiteral name, RSCatalogSchemaAttribute catalogSchema, Option<RSIamRoleClause> iamRole)
        : this((MemberValidation(from, arn, name, catalogSchema)) ? from : default!, arn, name, catalogSchema, iamRole, 0)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword from, RSKeyword arn, SqlLiteral name, RSCatalogSchemaAttribute catalogSchema)
    {
        (var name_, _) = from is null ? ("From", 0) :
arn is null ? ("Arn", 0) :
 name is null ? ("Name", 0) :
 catalogSchema is null ? ("CatalogSchema", 0) :
 default;

        if (name_ is not null)
        {
            throw new ArgumentNullException(name_, $"{nameof(RSFromARNAttribute)} must not contain null members.");
        }

        return true;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected RSFromARNAttribute(SqlKeyword from, RSKeyword arn, SqlLiteral name, RSCatalogSchemaAttribute catalogSchema, Option<RSIamRoleClause> iamRole, int __filler)
        : base(0)
    {
        this.From = from;
        this.Arn = arn;
        this.Name = name;
        this.CatalogSchema = catalogSchema;
        this.IamRole = iamRole;
    }

    /// <summary>
    /// Same validation-then-chain pattern as the first constructor, but it also carries source
    /// location into the base node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal RSFromARNAttribute(SqlKeyword from, RSKeyword arn, SqlLiteral name, RSCatalogSchemaAttribute catalogSchema, Option<RSIamRoleClause> iamRole, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(from, arn, name, catalogSchema) ? from : default!, arn, name, catalogSchema, iamRole)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected RSFromARNAttribute(ref LocationInfo locationInfo, SqlKeyword from, RSKeyword arn, SqlLiteral name, RSCatalogSchemaAttribute catalogSchema, Option<RSIamRoleClause> iamRole)
        : base(ref locationInfo, isError: false)
    {
        this.From = from;
        this.Arn = arn;
        this.Name = name;
        this.CatalogSchema = catalogSchema;
        this.IamRole = iamRole;
    }

    /// <summary>
    /// Leaves every child field null, so callers passing `isError` false get a node whose members
    /// are unset.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected RSFromARNAttribute(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error-node form built from raw text.
    /// `NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;)` uses it; the child fields stay
    /// null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal RSFromARNAttribute(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Error node at a location, always flagged `isError` true. `NodeFactory.CreateErrorNode(ref
    /// LocationInfo)` uses it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal RSFromARNAttribute(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected RSFromARNAttribute(PlainAtom node)
        : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
            return RSConstants.FromARNAttribute;
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Indexes 0 to 4 follow the field order. Any other index throws, so callers must stay
        // below `SlotCount`.
        switch (index)
        {
            case 0:
                return slot.Fill(From);
            case 1:
                return slot.Fill(Arn);
            case 2:
                return slot.Fill(Name);
            case 3:
                return slot.Fill(CatalogSchema);
            case 4:
                // The optional child fills the slot through its `Option`, so an absent role is
                // handled there rather than by `slot.Fill`.
                return IamRole.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            // Must equal the number of cases in `GetSlot`.
            return 5;
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<RSFromARNAttribute, Builder>
    {
        protected override RSFromARNAttribute CreateErrorNode(ref LocationInfo location)
        {
            return new RSFromARNAttribute(ref location);
        }

        protected override RSFromARNAttribute CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new RSFromARNAttribute(text);
        }

        public override Builder CreateBuilder(RSFromARNAttribute node)
        {
            return new Builder(node);
        }

    }

    /// <summary>
    /// Created on first access to `Factory` and reused afterwards.
    /// </summary>
    private static NodeFactory? factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<RSFromARNAttribute, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public RSFromARNAttribute Copy(SqlLiteral? name = null, RSCatalogSchemaAttribute? catalogSchema = null, Option<RSIamRoleClause>? iamRole = default, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        // `From` and `Arn` are always taken from this node. A null `name` or `catalogSchema` keeps
        // the current child. `iamRole` is a nullable `Option`, so omitting it keeps `IamRole`,
        // while passing an `Option` replaces it. For example, `Copy(name: n)` changes only `Name`.
        var copy = RSEmit.Instance.CreateFromARNAttribute(From, Arn, name is null ? Name : name, catalogSchema ?? CatalogSchema, iamRole.HasValue ? iamRole.Value : IamRole);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Runs the replacer over every child, including the optional role, and rebuilds through
        // `RSEmit`, so replaced children go through the same creation path as new nodes.
        return RSEmit.Instance.CreateFromARNAttribute(ctx.Apply<SqlKeyword>(From), ctx.Apply<RSKeyword>(Arn), ctx.Apply<SqlLiteral>(Name), ctx.Apply<RSCatalogSchemaAttribute>(CatalogSchema), ctx.Apply<RSIamRoleClause>(IamRole));
    }

    public const string NodeName = "FromARNAttribute";

    [Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class Serializer : Compound.CompoundSerializer<RSFromARNAttribute>
    {
      public override long Key
      {
        get
        {
            return uniqueKey;
        }
      }

      protected override void WriteChildren(RSFromARNAttribute node, SerializerContext ctx)
      {
        // Write order must match the `ctx.Read()` order in `CreateObject`.
        ctx.Write(node.From);
        ctx.Write(node.Arn);
        ctx.Write(node.Name);
        ctx.Write(node.CatalogSchema);
        node.IamRole.Serialize(ctx);
      }

      protected override RSFromARNAttribute CreateObject(SerializerContext ctx)
      {

        // Reads children in the order `WriteChildren` wrote them and uses the unchecked
        // constructor, so no null validation runs on deserialization.
        return new RSFromARNAttribute((SqlKeyword)ctx.Read(), (RSKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), (RSCatalogSchemaAttribute)ctx.Read(), Option<RSIamRoleClause>.Read(ctx), 0);
      }
    }

    /// <summary>
    /// Value reported by `Serializer.Key`.
    /// </summary>
    private const long uniqueKey = 639276723832744746L;

    /// <summary>
    /// Builder for FromARNAttribute.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<RSFromARNAttribute>
    {
        /// <summary>
        /// A plain field, while the two compound children use `Member`, which can hold either a
        /// finished value or a child builder.
        /// </summary>
        private SqlLiteral? name;

        private BaseBuilder.Member<RSCatalogSchemaAttribute> catalogSchema;

        private BaseBuilder.Member<RSIamRoleClause> iamRole;

        /// <summary>
        /// Initializes a new Builder of FromARNAttribute nodes.
        /// </summary>
        public Builder(RSFromARNAttribute? origin = default!)
            : base(origin)
        {
            // Seeds the builder from an existing node. `IamRole` is only copied when the origin
            // has one, so an absent role stays unset.
            if (origin != null)
            {
                name = origin.Name;
                catalogSchema.Value = origin.CatalogSchema;

                if (origin.IamRole.HasValue)
                {
                    iamRole.Value = origin.IamRole.Value;
                }

            }

        }

        public override int TypeId
        {
            get
            {
                return RSConstants.FromARNAttribute;
            }
        }

        /// <summary>
        /// Gets or sets the Name child Atom.
        /// </summary>
        public SqlLiteral Name
        {
            get { return name!; }
            set
            {
                // Null is accepted only when there is an origin. `BuildImpl` then passes null to
                // `Copy`, which keeps the origin's `Name`.
                if ((object?)Origin is null && value is null)
                {
                    throw new ArgumentNullException(nameof(value), "Name value can't be null.");
                }

                name = value;
                SetModified();
            }
        }

        /// <summary>
        /// Gets or sets the CatalogSchema child Compound.
        /// </summary>
        public RSCatalogSchemaAttribute CatalogSchema
        {
            get
            {
                return catalogSchema.Value!;
            }

            set
            {
                // Rejects null even when there is an origin, unlike `Name`.
                catalogSchema.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CatalogSchema value can't be null."), this);
            }

        }

        /// <summary>
        /// Gets a builder for the CatalogSchema child Compound.
        /// </summary>
        public TBuilder GetCatalogSchemaBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : RSCatalogSchemaAttribute
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Passes the member by reference so the returned child builder is stored in
            // `catalogSchema` and used by `BuildImpl`.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<RSCatalogSchemaAttribute, TNode, TBuilder>(factory, ref catalogSchema);
        }

        /// <summary>
        /// Sets the current builder for the CatalogSchema child Compound.
        /// </summary>
        /// <typeparam name="TNode">Type of node.</typeparam>
        /// <param name="builder">Builder for the current child.</param>
        public void SetCatalogSchemaBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : RSCatalogSchemaAttribute
        {
            catalogSchema.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets a proxy for specifying the value or builder of the CatalogSchema child member.
        /// </summary>
        public MemberProxy<RSCatalogSchemaAttribute> GetCatalogSchemaSlot()
        {
            // The static lambda returns a reference to the field, so the proxy writes straight
            // into this builder's member.
            return CreateMemberProxy<Builder, RSCatalogSchemaAttribute>(this, static builder => ref builder.catalogSchema);
        }
        /// <summary>
        /// Gets or sets the IamRole child Compound.
        /// </summary>
        public RSIamRoleClause IamRole
        {
            get
            {
                return iamRole.Value!;
            }

            set
            {
                // No null check here, unlike `CatalogSchema`, since the role is optional.
                iamRole.SetValue(value, this);
            }

        }

        /// <summary>
        /// Gets a builder for the IamRole child Compound.
        /// </summary>
        public TBuilder GetIamRoleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : RSIamRoleClause
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<RSIamRoleClause, TNode, TBuilder>(factory, ref iamRole);
        }

        /// <summary>
        /// Sets the current builder for the IamRole child Compound.
        /// </summary>
        /// <typeparam name="TNode">Type of node.</typeparam>
        /// <param name="builder">Builder for the current child.</param>
        public void SetIamRoleBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : RSIamRoleClause
        {
            iamRole.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets a proxy for specifying the value or builder of the IamRole child member.
        /// </summary>
        public MemberProxy<RSIamRoleClause> GetIamRoleSlot()
        {
            return CreateMemberProxy<Builder, RSIamRoleClause>(this, static builder => ref builder.iamRole);
        }
        protected override RSFromARNAttribute BuildImpl()
        {
            // In both branches, a child builder takes priority: its `Build()` result is used, and
            // the stored value only when no builder is set.
            if (Origin is not null)
            {
                // The role is wrapped in an `Option`, so `Copy` sees it as supplied and uses it
                // instead of the origin's `IamRole`. `From` and `Arn` come from the origin inside
                // `Copy`.
                return Origin.Copy(
                    name: name!,
                    catalogSchema: catalogSchema.Builder?.Build() ?? catalogSchema.Value!,
                    iamRole: Option.New<RSIamRoleClause>(iamRole.Builder?.Build() ?? iamRole.Value!),
                    trackerTokenSource: CopyTrackerToken);
            }
            else
            {
                try
                {
                    // Without an origin, only `Name`, `CatalogSchema`, `IamRole` and `Comments`
                    // are passed. `From` and `Arn` are not supplied by the builder.
                    return RSEmit.Instance.FromARNAttribute(name: name!, catalogSchema: catalogSchema.Builder?.Build() ?? catalogSchema.Value!, iamRole: iamRole.Builder?.Build() ?? iamRole.Value!, comments: Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null required member surfaces as an `ArgumentNullException` from the
                    // emitter and is turned into the base builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }

    }

  }
}
