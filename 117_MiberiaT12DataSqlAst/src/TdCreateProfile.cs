/*
 * Models a CREATE PROFILE statement with an optional AS options clause as an immutable DDL
 * syntax-tree node. Create, Profile and Name are required and null-checked by the internal
 * constructors. CreateProfileAs is an Option and is not validated. Every constructor reads the
 * static InitToken, tying each construction path to the static constructor that copies
 * TdLanguageServices.InitToken. The children are exposed in slot order 0–3 and serialized in the
 * same order, and new nodes come from Copy, Replace or the nested Builder through TdEmit.
 */
#nullable enable

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast
{
/// <summary>
/// TdCreateProfile definition.
/// </summary>
[Category("DDL")]
[GrammarElement("CREATE PROFILE")]
public class TdCreateProfile : SqlDataDefinitionLanguage, IT12DataAst
{
    /// <summary>Name of the Create token.</summary>
    public readonly SqlKeyword Create;

    /// <summary>Name of the Profile token.</summary>
    public readonly SqlKeyword Profile;

    /// <summary>Profile name.</summary>
    public readonly SqlName Name;

    /// <summary>Profile options.</summary>
    public readonly Option<TdAsProfileOptions> CreateProfileAs;
    
    /// <summary>AST node name.</summary>
    public const string NodeName = "CreateProfile";

    /// <summary>
    /// Assigned once in the static constructor from TdLanguageServices.InitToken. The constructors
    /// read it and discard the value.
    /// </summary>
    private static readonly Nil InitToken;

    /// <summary>Node factory</summary>
    private static NodeFactory? factory;

    /// <summary>Serialization key.</summary>
    private const long uniqueKey = 639276723624400395L;


    /// <summary>
    /// Creates a new TdCreateProfile instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCreateProfile(
        SqlKeyword create, 
        SqlKeyword profile, 
        SqlName name, 
        Option<TdAsProfileOptions> createProfileAs
        ) 
        : this(
            MemberValidation(create, profile, name) ? create : null, 
            profile, 
            name, 
            createProfileAs, 
            0
        )
    {}
    
    /// <summary>
    /// Validates constructor's arguments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        SqlKeyword create, 
        SqlKeyword profile, 
        SqlName name
        )
    {
        string? nullMemberName = null;

        // Only the first null in declaration order is reported. For example, with profile and name
        // both null, the exception names "Profile". createProfileAs is not part of this check.
        nullMemberName =
            create is null ? "Create" :
            profile is null ? "Profile" :
            name is null ? "Name" :
            nullMemberName;

        if (nullMemberName != null)
        {
            throw new ArgumentNullException(
                nullMemberName, 
                $"{nameof(TdCreateProfile)} must not contain null members."
            );
        }
        // Always true when reached, so the calling constructor passes create through unchanged.
        return true;
    }


    /// <summary>
    /// Protected TdCreateProfile constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdCreateProfile(
        SqlKeyword create, 
        SqlKeyword profile, 
        SqlName name, 
        Option<TdAsProfileOptions> createProfileAs, 
        int __filler
        ) 
        : base(0)
    {
        // The discard reads the static field, so this construction path cannot run without the
        // static initializer having set InitToken.
        _ = InitToken;
        // Unchecked assignment. The serializer's CreateObject reaches this overload directly,
        // bypassing MemberValidation.
        this.Create = create;
        this.Profile = profile;
        this.Name = name;
        this.CreateProfileAs = createProfileAs;

    }


    /// <summary>
    /// Creates a new TdCreateProfile instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCreateProfile(
        SqlKeyword create, 
        SqlKeyword profile, 
        SqlName name, 
        Option<TdAsProfileOptions> createProfileAs, 
        ref LocationInfo locationInfo
        ) 
        : this(
            ref locationInfo, 
            MemberValidation(create, profile, name) ? create : null, 
            profile, 
            name, 
            createProfileAs
        )
    {}

    /// <summary>
    /// Protected TdCreateProfile constructor that receives a LocationInfo reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdCreateProfile(
        ref LocationInfo locationInfo, 
        SqlKeyword create, 
        SqlKeyword profile, 
        SqlName name, 
        Option<TdAsProfileOptions> createProfileAs
        ) 
        : base(ref locationInfo)
    {
        // Same pattern as the filler overload: touch InitToken, then assign without checks, with
        // the location passed to the base class.
        _ = InitToken;
        this.Create = create;
        this.Profile = profile;
        this.Name = name;
        this.CreateProfileAs = createProfileAs;
    }

    /// <summary>
    /// Protected TdCreateProfile constructor that receives a LocationInfo reference and an error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdCreateProfile(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        // Error nodes also touch InitToken, even though they get no children.
        _ = InitToken;
    }

    /// <summary>
    /// Initializes an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdCreateProfile(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Initializes a token node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdCreateProfile(ref LocationInfo locationInfo) : base(ref locationInfo, isError:true)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Initializes a node from a token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdCreateProfile(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Gets the ast node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdConstants.CreateProfile; } }

    /// <summary>
    /// Gets the slot at the specified index.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Create);
            case 1: return slot.Fill(Profile);
            case 2: return slot.Fill(Name);
            // Slot 3 is filled by the Option itself rather than by slot.Fill, so Option.Fill
            // decides what an absent options clause puts in the slot and what it returns.
            case 3: return CreateProfileAs.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Gets the number of slots.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 4; } }

    /// <summary>
    /// Creates the NodeFactory on first access and reuses it afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdCreateProfile, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    [ExcludeFromCodeCoverage]
    public TdCreateProfile Copy(SqlName? name = default, Option<TdAsProfileOptions>? createProfileAs = default, ICopyTrackerTokenSource? trackerTokenSource  = default)
    {
        // Null arguments keep the current Name and CreateProfileAs. Passing an Option, even one
        // holding no value, replaces the options clause. The Create and Profile tokens are always
        // kept.
        var newObject = TdEmit.Instance.CreateCreateProfile(this.Create, this.Profile, name ?? this.Name, createProfileAs ?? this.CreateProfileAs);

        this.TrackCopy(newObject, trackerTokenSource);
        return newObject;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Runs the replacer over all four children in slot order, including the optional clause,
        // and builds a fresh node through TdEmit.
        return
            TdEmit.Instance.CreateCreateProfile(
                ctx.Apply(this.Create),
                ctx.Apply(this.Profile),
                ctx.Apply(this.Name),
                ctx.Apply(this.CreateProfileAs));
    }

    /// <summary>
    /// Ties this node to the T12Data language services singleton rather than a generic one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

    static TdCreateProfile()
    {
        // The static constructor runs once, before the first instance or static member use, so
        // every constructor sees InitToken already set.
        InitToken = TdLanguageServices.InitToken;
    }


    /// <summary>
    /// Node factory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdCreateProfile, Builder>
    {
        /// <summary>
        /// Both error paths map to constructors that mark the node as an error: the location
        /// overload through isError:true, the text overload through the base text constructor.
        /// </summary>
        protected override TdCreateProfile CreateErrorNode(ref LocationInfo location)
        {
            return new TdCreateProfile(ref location);
        }

        protected override TdCreateProfile CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdCreateProfile(text);
        }

        public override Builder CreateBuilder(TdCreateProfile node)
        {
            return new Builder(node);
        }
    }


    /// <summary>
    /// Node serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdCreateProfile>
    {
        /// <summary>
        /// Both sides of serialization match this node type by this key, so it must not change.
        /// </summary>
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(TdCreateProfile node, SerializerContext ctx)
        {
            ctx.Write(node.Create);
            ctx.Write(node.Profile);
            ctx.Write(node.Name);
            // The Option writes itself. Option<TdAsProfileOptions>.Read in CreateObject must
            // consume exactly what this writes.
            node.CreateProfileAs.Serialize(ctx);
        }

        protected override TdCreateProfile CreateObject(SerializerContext ctx)
        {
            // Arguments are evaluated left to right, matching the order in WriteChildren. The
            // filler constructor skips the null checks.
            return new TdCreateProfile((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<TdAsProfileOptions>.Read(ctx), 0);
        }
    }


    /// <summary>
    /// Node builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdCreateProfile>
    {
        /// <summary>
        /// Only Name and the options clause are builder members. The Create and Profile keywords
        /// come from the origin when copying, or from TdEmit when building from scratch.
        /// </summary>
        BaseBuilder.Member<SqlName> name;
        BaseBuilder.Member<TdAsProfileOptions> createProfileAs;

        public Builder(TdCreateProfile? origin = null) : base(origin)
        {
            if (origin != null)
            {
                this.name.Value = origin.Name;
                // Options are copied only when the origin actually has a clause, so the member
                // stays unset for an origin without AS.
                if (origin.CreateProfileAs.HasValue)
                {
                    this.createProfileAs.Value = origin.CreateProfileAs.Value;
                }
            }
        }

        public override int TypeId { get { return TdConstants.CreateProfile; } }

        public SqlName Name
        {
            get { return this.name.Value; }
            // Name rejects null, while the CreateProfileAs setter below accepts null for the
            // optional clause.
            set { this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Name)} value can't be null."), this); }        }

        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.name);
        }

        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
        {
            this.name.SetBuilder(builder, this);
        }

        public MemberProxy<SqlName> GetNameSlot()
        {
            return CreateMemberProxy(this, static b => ref b.name);
        }

        public TdAsProfileOptions? CreateProfileAs
        {
            get { return this.createProfileAs.Value; }
            set { this.createProfileAs.SetValue(value, this); }        }

        public TBuilder GetCreateProfileAsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdAsProfileOptions
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.createProfileAs);
        }

        /// <summary>
        /// A shortcut that uses TdAsProfileOptions.Factory to get a builder for the options clause.
        /// </summary>
        public TdAsProfileOptions.Builder GetCreateProfileAsBuilder()
        {
            return GetCreateProfileAsBuilder(TdAsProfileOptions.Factory);
        }

        public void SetCreateProfileAsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdAsProfileOptions
        {
            this.createProfileAs.SetBuilder(builder, this);
        }

        public MemberProxy<TdAsProfileOptions> GetCreateProfileAsSlot()
        {
            return CreateMemberProxy(this, static b => ref b.createProfileAs);
        }

        protected override TdCreateProfile BuildImpl()
        {
            if (this.Origin != null)
            {
                // A pending child builder wins over a stored value: its Build result is used,
                // otherwise the stored options. The result is wrapped by Option.New and passed to
                // Copy, so the builder's state decides the clause instead of Copy falling back to
                // the origin's.
                return this.Origin.Copy(this.name.GetValue(), Option.New(this.createProfileAs.Builder?.Build() ?? this.createProfileAs.Value), this.CopyTrackerToken);
            }

            try
            {
                // With no origin, the options (possibly null) go to TdEmit unwrapped, together
                // with the required name and the collected Comments.
                return TdEmit.Instance.CreateProfile(this.name.GetValue(), this.createProfileAs.Builder?.Build() ?? this.createProfileAs.Value, this.Comments);
            } catch (ArgumentNullException e)
            {
                // A null required member surfaces as ArgumentNullException during creation and is
                // turned into the builder's missing-member exception.
                throw GetMissingMemberException(e);
            }
        }
    }
}
}
