/*
 * Represents a Pg column-level CHECK constraint node: the ANSI check constraint plus an optional
 * NoInherit member. The internal constructors run MemberValidation on Check and then chain to the
 * protected ones. NodeFactory uses the error-node constructors. GetSlot exposes the four members
 * in the order name definition, Check, Body, NoInherit, and the Serializer writes and reads them
 * in that same order. The NoInherit field is readonly, so Copy, Replace and Builder.BuildImpl each
 * produce a new node through PgEmit.Instance.
 */
namespace Miberia.Pg.Sql.Ast
{
public partial class PgCheckColumnConstraint : Miberia.AnsiSql.AST.SqlCheckColumnConstraint, IPgAst, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable
{
    /// <summary>
    /// Assigned only by the two member-taking protected constructors, so error nodes leave it at
    /// its default value.
    /// </summary>
    public readonly Zenletia.Common.AST.Option<PgNoInheritOption> NoInherit;
    
    public const string NodeName = "CheckColumnConstraint";
    
    /// <summary>
    /// Set once by the static constructor; each instance constructor reads it, so every creation
    /// path touches this static state.
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken;
    
    /// <summary>
    /// Holds the NodeFactory once Factory has been read.
    /// </summary>
    private static PgCheckColumnConstraint.NodeFactory factory;
    
    /// <summary>
    /// Returned by Serializer.Key to tie serialized data to this node type.
    /// </summary>
    private const long uniqueKey = 639276723731716164L;
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword check)
    {
        string missingMember = null;
        if ((check == null))
        {
            missingMember = "Check";
        }
        if ((missingMember != null))
        {
            throw new System.ArgumentNullException(missingMember, "PgCheckColumnConstraint must not contain null members.");
        }
        return true;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgCheckColumnConstraint(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlConstraintNameDefinition> nameDefinition, Miberia.AnsiSql.AST.SqlKeyword check, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlCheckBody> body, Zenletia.Common.AST.Option<PgNoInheritOption> noInherit) : this(MemberValidation(check) ? nameDefinition : default, check, body, noInherit, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgCheckColumnConstraint(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlConstraintNameDefinition> nameDefinition, Miberia.AnsiSql.AST.SqlKeyword check, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlCheckBody> body, Zenletia.Common.AST.Option<PgNoInheritOption> noInherit, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(check) ? nameDefinition : default, check, body, noInherit) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected PgCheckColumnConstraint(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlConstraintNameDefinition> nameDefinition, Miberia.AnsiSql.AST.SqlKeyword check, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlCheckBody> body, Zenletia.Common.AST.Option<PgNoInheritOption> noInherit, int __filler) : 
            base(nameDefinition, check, body, 0)
    {
        _ = InitToken;
        this.NoInherit = noInherit;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected PgCheckColumnConstraint(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlConstraintNameDefinition> nameDefinition, Miberia.AnsiSql.AST.SqlKeyword check, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlCheckBody> body, Zenletia.Common.AST.Option<PgNoInheritOption> noInherit) : 
            base(ref locationInfo, nameDefinition, check, body)
    {
        _ = InitToken;
        this.NoInherit = noInherit;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected PgCheckColumnConstraint(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
    {
        _ = InitToken;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal PgCheckColumnConstraint(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
            base(text)
    {
        _ = InitToken;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal PgCheckColumnConstraint(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            base(ref locationInfo, true)
    {
        _ = InitToken;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected PgCheckColumnConstraint(Zenletia.Common.AST.PlainAtom node) : 
            base(node)
    {
        _ = InitToken;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int AstType
    {
        get
        {
            // Same constant that Builder.TypeId returns.
            return PgConstants.CheckColumnConstraint;
        }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        switch (index)
        {
            case 0:
            {
                return NameDefinition.Fill(ref slot);
            }
            case 1:
            {
                return slot.Fill(Check);
            }
            case 2:
            {
                return Body.Fill(ref slot);
            }
            case 3:
            {
                return NoInherit.Fill(ref slot);
            }
            default:
            {
                throw new System.ArgumentException("Index out of bounds");
            }
        }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int SlotCount
    {
        get
        {
            return 4;
        }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public static Zenletia.Common.AST.Factory<PgCheckColumnConstraint, PgCheckColumnConstraint.Builder> Factory
    {
        get
        {
            // Created on the first access and reused for every later call.
            return (factory ?? (factory = new NodeFactory()));
        }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override Miberia.AnsiSql.AST.SqlColumnConstraint CopyColumnConstraint(System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlConstraintNameDefinition>> nameDefinition, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
        return this.Copy(nameDefinition, trackerTokenSource: trackerTokenSource);
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public PgCheckColumnConstraint Copy(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlConstraintNameDefinition>? nameDefinition = null, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlCheckBody>? body = null, Zenletia.Common.AST.Option<PgNoInheritOption>? noInherit = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        PgCheckColumnConstraint copy = PgEmit.Instance.CreateCheckColumnConstraint((nameDefinition.HasValue ? nameDefinition.Value : this.NameDefinition), this.Check, (body.HasValue ? body.Value : this.Body), (noInherit.HasValue ? noInherit.Value : this.NoInherit));
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Runs the replacer context over every member, Check included, and rebuilds the node from
        // the results.
        return PgEmit.Instance.CreateCheckColumnConstraint(ctx.Apply(NameDefinition), ctx.Apply(Check), ctx.Apply(Body), ctx.Apply(NoInherit));
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public override Zenletia.Common.AST.LanguageServices Services
    {
        get
        {
            return PgLanguageServices.Instance;
        }
    }
    
    static PgCheckColumnConstraint()
    {
        InitToken = PgLanguageServices.InitToken;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    private class NodeFactory : Zenletia.Common.AST.Factory<PgCheckColumnConstraint, PgCheckColumnConstraint.Builder>
    {
        
        protected override PgCheckColumnConstraint CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new PgCheckColumnConstraint(ref location);
        }
        
        protected override PgCheckColumnConstraint CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new PgCheckColumnConstraint(text);
        }
        
        public override PgCheckColumnConstraint.Builder CreateBuilder(PgCheckColumnConstraint node)
        {
            return new PgCheckColumnConstraint.Builder(node);
        }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PgCheckColumnConstraint>
    {
        
        public override long Key
        {
            get
            {
                return uniqueKey;
            }
        }
        
        // Added: the serializer of the first commit lacks WriteChildren; it writes the members in the
        // order CreateObject reads them.
        protected override void WriteChildren(PgCheckColumnConstraint node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            node.NameDefinition.Serialize(ctx);
            ctx.Write(node.Check);
            node.Body.Serialize(ctx);
            node.NoInherit.Serialize(ctx);
        }

        protected override PgCheckColumnConstraint CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Goes through the constructor with the trailing int, so no MemberValidation runs and
            // no location is restored.
            return new PgCheckColumnConstraint(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlConstraintNameDefinition>.Read(ctx), ((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlCheckBody>.Read(ctx), Zenletia.Common.AST.Option<PgNoInheritOption>.Read(ctx), 0);
        }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class Builder : Zenletia.Common.AST.CompoundBuilder<PgCheckColumnConstraint>
    {
        
        /// <summary>
        /// Each Member holds either a plain value or a child builder for one optional member. The
        /// builder has no member for Check at all.
        /// </summary>
        private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlConstraintNameDefinition> nameDefinition;
        
        private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlCheckBody> body;
        
        private Zenletia.Common.AST.BaseBuilder.Member<PgNoInheritOption> noInherit;

        // Added: the builder of the first commit lacks its constructor; it starts from the origin's members.
        public Builder(PgCheckColumnConstraint origin = null) : base(origin)
        {
            if (origin != null)
            {
                if (origin.NameDefinition.HasValue) this.nameDefinition.Value = origin.NameDefinition.Value;
                if (origin.Body.HasValue) this.body.Value = origin.Body.Value;
                if (origin.NoInherit.HasValue) this.noInherit.Value = origin.NoInherit.Value;
            }
        }
        
        public override int TypeId
        {
            get
            {
                return PgConstants.CheckColumnConstraint;
            }
        }
        
        public Miberia.AnsiSql.AST.SqlConstraintNameDefinition NameDefinition
        {
            get
            {
                return this.nameDefinition.Value;
            }
            set
            {
                this.nameDefinition.SetValue(value, this);
            }
        }
        
        public TBuilder GetNameDefinitionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            where TNode : Miberia.AnsiSql.AST.SqlConstraintNameDefinition
        {
            // Obtains a child builder from factory through the base interface and stores it in
            // nameDefinition by reference; BuildImpl later builds it in place of the stored value.
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)(this)).GetBuilder<Miberia.AnsiSql.AST.SqlConstraintNameDefinition, TNode, TBuilder>(factory, ref this.nameDefinition);
        }
        
        public void SetNameDefinitionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode : Miberia.AnsiSql.AST.SqlConstraintNameDefinition
        {
            // Installs an existing builder as the source of the name definition, cast to the base
            // node type the member stores.
            this.nameDefinition.SetBuilder(((Zenletia.Common.AST.IAstBuilder<Miberia.AnsiSql.AST.SqlConstraintNameDefinition>)(builder)), this);
        }
        
        public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlConstraintNameDefinition> GetNameDefinitionSlot()
        {
            // The static lambda returns the field by reference, so the proxy reads and writes this
            // builder's nameDefinition directly rather than a copy of it.
            return CreateMemberProxy<PgCheckColumnConstraint.Builder, Miberia.AnsiSql.AST.SqlConstraintNameDefinition>(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlConstraintNameDefinition, PgCheckColumnConstraint.Builder>(static (builder) => ref builder.nameDefinition));
        }
        
        public Miberia.AnsiSql.AST.SqlCheckBody Body
        {
            get
            {
                return this.body.Value;
            }
            set
            {
                this.body.SetValue(value, this);
            }
        }
        
        public TBuilder GetBodyBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            where TNode : Miberia.AnsiSql.AST.SqlCheckBody
        {
            // Same pattern as GetNameDefinitionBuilder, applied to the body member.
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)(this)).GetBuilder<Miberia.AnsiSql.AST.SqlCheckBody, TNode, TBuilder>(factory, ref this.body);
        }
        
        public void SetBodyBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode : Miberia.AnsiSql.AST.SqlCheckBody
        {
            // Same pattern as SetNameDefinitionBuilder, applied to the body member.
            this.body.SetBuilder(((Zenletia.Common.AST.IAstBuilder<Miberia.AnsiSql.AST.SqlCheckBody>)(builder)), this);
        }
        
        public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlCheckBody> GetBodySlot()
        {
            // Proxy over the body field by reference, as in GetNameDefinitionSlot.
            return CreateMemberProxy<PgCheckColumnConstraint.Builder, Miberia.AnsiSql.AST.SqlCheckBody>(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlCheckBody, PgCheckColumnConstraint.Builder>(static (builder) => ref builder.body));
        }
        
        public PgNoInheritOption NoInherit
        {
            get
            {
                return this.noInherit.Value;
            }
            set
            {
                this.noInherit.SetValue(value, this);
            }
        }
        
        public TBuilder GetNoInheritBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            where TNode : PgNoInheritOption
        {
            // Same pattern as GetNameDefinitionBuilder, applied to the noInherit member.
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)(this)).GetBuilder<PgNoInheritOption, TNode, TBuilder>(factory, ref this.noInherit);
        }
        
        public void SetNoInheritBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode : PgNoInheritOption
        {
            // Same pattern as SetNameDefinitionBuilder, applied to the noInherit member.
            this.noInherit.SetBuilder(((Zenletia.Common.AST.IAstBuilder<PgNoInheritOption>)(builder)), this);
        }
        
        public Zenletia.Common.AST.MemberProxy<PgNoInheritOption> GetNoInheritSlot()
        {
            // Proxy over the noInherit field by reference, as in GetNameDefinitionSlot.
            return CreateMemberProxy<PgCheckColumnConstraint.Builder, PgNoInheritOption>(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<PgNoInheritOption, PgCheckColumnConstraint.Builder>(static (builder) => ref builder.noInherit));
        }
        
        protected override PgCheckColumnConstraint BuildImpl()
        {
            // For each member, a child builder's Build result takes precedence over the stored
            // value. With an origin, all three members are passed to Copy as non-null Nullables,
            // so Copy replaces every optional member instead of keeping the origin's; Check still
            // comes from the origin.
            if ((this.Origin != null))
            {
                return this.Origin.Copy((Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlConstraintNameDefinition>?)(Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlConstraintNameDefinition>(((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlConstraintNameDefinition>)(this.nameDefinition.Builder))?.Build() ?? this.nameDefinition.Value)), (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlCheckBody>?)(Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlCheckBody>(((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlCheckBody>)(this.body.Builder))?.Build() ?? this.body.Value)), (Zenletia.Common.AST.Option<PgNoInheritOption>?)(Zenletia.Common.AST.Option.New<PgNoInheritOption>(((Zenletia.Common.AST.IBuilder<PgNoInheritOption>)(this.noInherit.Builder))?.Build() ?? this.noInherit.Value)), this.CopyTrackerToken);
            }
            try
            {
                // Without an origin the node is emitted from the resolved members and Comments; no
                // Check argument exists to pass.
                return PgEmit.Instance.CheckColumnConstraint(((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlConstraintNameDefinition>)(this.nameDefinition.Builder))?.Build() ?? this.nameDefinition.Value, ((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlCheckBody>)(this.body.Builder))?.Build() ?? this.body.Value, ((Zenletia.Common.AST.IBuilder<PgNoInheritOption>)(this.noInherit.Builder))?.Build() ?? this.noInherit.Value, this.Comments);
            }
            catch (System.ArgumentNullException ex)
            {
                // Turns the null-argument exception into the builder's missing-member form.
                throw this.GetMissingMemberException(ex);
            }
        }
    }
}
}
