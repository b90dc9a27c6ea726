/*
 * Defines an immutable syntax-tree node that holds an identifier, a sequence of annotations and
 * four optional child parts. It also provides what is needed to create, copy, rewrite, serialize
 * and incrementally build the node. The public construction paths reject a null identifier or a
 * null annotation sequence before any field is assigned; the other four parts are wrapped in
 * Option, so their absence is explicit. Tree walkers reach the children through GetSlot in a fixed
 * order 0 to 5, and the serializer writes and reads them in that same order. The nested Builder
 * collects values or nested builders and then produces either a tracked copy of its origin node or
 * a brand-new node.
 */
#nullable disable
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
public class SclClassDef : SclCompound
{
    /// <summary>
    /// Required child; the validating constructors throw ArgumentNullException when it is null.
    /// </summary>
    public readonly SclIdent Id;
    public readonly Option<SclTypeParamClause> TypeParamClause;
    /// <summary>
    /// Required but may be empty; a null sequence is rejected by the validating constructors.
    /// </summary>
    public readonly Sequence<SclConstrAnnotation> ConstrAnnotations;
    public readonly Option<SclAccessModifier> AccessModifier;
    public readonly Option<SclClassParamClauses> ClassParamClauses;
    public readonly Option<SclClassTemplateOpt> ClassTemplateOpt;

    public const string NodeName = "ClassDef";

    /// <summary>
    /// Created on the first read of Factory and reused on every later read.
    /// </summary>
    private static Factory46 factory;
    /// <summary>
    /// Identifies this node type to the serializer through Serializer.Key.
    /// </summary>
    private const long uniqueKey = 637648796108078655L;

    /// <summary>
    /// If there is no type parameter clause, Value? yields null and the concatenation adds nothing,
    /// so only the identifier's name is returned. With an identifier named Foo and a clause named
    /// Bar, the result is FooBar.
    /// </summary>
    public override string GetName() =>
        Id.GetName() + TypeParamClause.Value?.GetName();
    public string[] GetNames() =>
        new string[]{GetName()};
    /// <summary>
    /// Returns null when no class template part is present.
    /// </summary>
    public string GetTypeName() =>
        ClassTemplateOpt.Value?.GetName();

    /// <summary>
    /// Returns an empty array instead of null when the parameter clauses are absent, so callers can
    /// iterate without a null check.
    /// </summary>
    public string[] GetParamTypes()
    {
        if(!ClassParamClauses.HasValue)
        {
            return Array.Empty<string>();
        }
        return ClassParamClauses.Value.GetParamTypes();
    }
    /// <summary>
    /// Same empty-array rule as GetParamTypes, applied to the type parameter clause.
    /// </summary>
    public string[] GetTypeParamNames()
    {
        if(!TypeParamClause.HasValue)
        {
            return Array.Empty<string>();
        }
        return TypeParamClause.Value.GeTypeParameterNames();
    }
    /// <summary>
    /// MemberValidation runs as an argument expression, so it throws before the protected
    /// constructor stores anything. The trailing filler int only selects the non-validating
    /// overload that has the same first six parameters.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclClassDef(
        SclIdent id, 
        Option<SclTypeParamClause> typeParamClause, 
        Sequence<SclConstrAnnotation> constrAnnotations, 
        Option<SclAccessModifier> accessModifier, 
        Option<SclClassParamClauses> classParamClauses, 
        Option<SclClassTemplateOpt> classTemplateOpt
    ) : this(
        MemberValidation(id, constrAnnotations) ? id : default, 
        typeParamClause, 
        constrAnnotations, 
        accessModifier, 
        classParamClauses, 
        classTemplateOpt, 
        default // Filler
    ) { }


    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclIdent id, Sequence<SclConstrAnnotation> constrAnnotations)
    {
        // The identifier is checked first, so when both members are null the exception names Id.
        string memberName = id == null ? "Id" : constrAnnotations == null ? "ConstrAnnotations" : null;
        if(memberName != null)
        {
            throw new ArgumentNullException(memberName, "SclClassDef must not contain null members.");
        }
        return true;
    }
    /// <summary>
    /// Stores the members without any null checks. It is reached after validation or directly by
    /// the serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclClassDef(
        SclIdent id, 
        Option<SclTypeParamClause> typeParamClause, 
        Sequence<SclConstrAnnotation> constrAnnotations, 
        Option<SclAccessModifier> accessModifier, 
        Option<SclClassParamClauses> classParamClauses, 
        Option<SclClassTemplateOpt> classTemplateOpt, 
        int __filler
    ) : base(0) 
    {
        this.Id = id;
        this.TypeParamClause = typeParamClause;
        this.ConstrAnnotations = constrAnnotations;
        this.AccessModifier = accessModifier;
        this.ClassParamClauses = classParamClauses;
        this.ClassTemplateOpt = classTemplateOpt;
    }

    /// <summary>
    /// Validating path for nodes that carry source location information; it forwards to the
    /// location-aware protected constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclClassDef(
        SclIdent id, 
        Option<SclTypeParamClause> typeParamClause, 
        Sequence<SclConstrAnnotation> constrAnnotations, 
        Option<SclAccessModifier> accessModifier, 
        Option<SclClassParamClauses> classParamClauses, 
        Option<SclClassTemplateOpt> classTemplateOpt, 
        ref LocationInfo locationInfo) : this(
        ref locationInfo, 
        MemberValidation(id, constrAnnotations) ? id : default, 
        typeParamClause, 
        constrAnnotations, 
        accessModifier, 
        classParamClauses, 
        classTemplateOpt 
        ) { }
    
    /// <summary>
    /// The false argument marks the node as a normal node rather than an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclClassDef(
        ref LocationInfo locationInfo, 
        SclIdent id, 
        Option<SclTypeParamClause> typeParamClause, 
        Sequence<SclConstrAnnotation> constrAnnotations, 
        Option<SclAccessModifier> accessModifier, 
        Option<SclClassParamClauses> classParamClauses, 
        Option<SclClassTemplateOpt> classTemplateOpt
    ) : base(ref locationInfo, false)
    {
        this.Id = id;
        this.TypeParamClause = typeParamClause;
        this.ConstrAnnotations = constrAnnotations;
        this.AccessModifier = accessModifier;
        this.ClassParamClauses = classParamClauses;
        this.ClassTemplateOpt = classTemplateOpt;
    }
    /// <summary>
    /// Leaves every member field unset, so members of such a node are null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclClassDef(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    /// <summary>
    /// Builds an error node from raw text with no members set; Factory46 uses it for error
    /// recovery.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclClassDef(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Marks the node as an error, unlike the member-filling constructor that passes false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclClassDef(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected SclClassDef(PlainAtom node) : base(node) { }
    
    /// <summary>
    /// The same constant is exposed as Builder.TypeId, so a node and its builder report one type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.ClassDef;

    /// <summary>
    /// Index 0 fills the identifier directly, while the Option and Sequence members fill the slot
    /// themselves. Any index outside 0 to 5 throws ArgumentException, and SlotCount must stay equal
    /// to the number of cases.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch(index)
        {
            case 0: return slot.Fill(Id);
            case 1: return TypeParamClause.Fill(ref slot);
            case 2: return ConstrAnnotations.Fill(ref slot);
            case 3: return AccessModifier.Fill(ref slot);
            case 4: return ClassParamClauses.Fill(ref slot);
            case 5: return ClassTemplateOpt.Fill(ref slot);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 6;
    /// <summary>
    /// Lazy initialization of the shared factory instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SclClassDef, Builder> Factory => factory ?? (factory = new Factory46());

    /// <summary>
    /// An argument left at its default keeps this node's current member; for example, Copy(id:
    /// other) changes only the identifier. The new node is made through SclEmit, and TrackCopy then
    /// links it to this node through the optional tracker token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclClassDef Copy(
        SclIdent id = default,
        Option<SclTypeParamClause>? typeParamClause = default,
        Sequence<SclConstrAnnotation> constrAnnotations = default,
        Option<SclAccessModifier>? accessModifier = default,
        Option<SclClassParamClauses>? classParamClauses = default,
        Option<SclClassTemplateOpt>? classTemplateOpt = default,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = SclEmit.Instance.CreateClassDef(
            id == null ? Id : id,
            typeParamClause.HasValue ? typeParamClause.Value : TypeParamClause,
            constrAnnotations ?? ConstrAnnotations,
            accessModifier.HasValue ? accessModifier.Value : AccessModifier,
            classParamClauses.HasValue ? classParamClauses.Value : ClassParamClauses,
            classTemplateOpt.HasValue ? classTemplateOpt.Value : ClassTemplateOpt
        );
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    /// <summary>
    /// Passes each child through the replacer context in slot order and builds a new node from the
    /// results, leaving this node unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
        SclEmit.Instance.CreateClassDef(
            ctx.Apply(Id),
            ctx.Apply(TypeParamClause),
            ctx.Apply(ConstrAnnotations),
            ctx.Apply(AccessModifier),
            ctx.Apply(ClassParamClauses),
            ctx.Apply(ClassTemplateOpt)
		);

    /// <summary>
    /// Supplies error nodes created from a location or from raw text, and builders seeded from an
    /// existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class Factory46 : Factory<SclClassDef, Builder>
    {
        protected override SclClassDef CreateErrorNode(ref LocationInfo location) => new(ref location);
        protected override SclClassDef CreateErrorNode(Sequence<PlainAtom> text) => new(text);

        public override SclClassDef.Builder CreateBuilder(SclClassDef node) => new Builder(node);
    }

    /// <summary>
    /// The Export attribute registers this serializer as an ISerializerDelegate; Key ties the
    /// serialized form to uniqueKey.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: Compound.CompoundSerializer<SclClassDef>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order must stay identical to the read order in CreateObject, or members would
        /// be read into the wrong fields.
        /// </summary>
        protected override void WriteChildren(SclClassDef node, SerializerContext ctx)
        {
            ctx.Write(node.Id);
            node.TypeParamClause.Serialize(ctx);
            node.ConstrAnnotations.Serialize(ctx);
            node.AccessModifier.Serialize(ctx);
            node.ClassParamClauses.Serialize(ctx);
            node.ClassTemplateOpt.Serialize(ctx);
        }
        
        protected override SclClassDef CreateObject(SerializerContext ctx)
        {
            // Uses the non-validating constructor through the filler argument, so deserialized
            // members are stored as read without null checks.
            return new SclClassDef(
                (SclIdent)ctx.Read(), 
                Option<SclTypeParamClause>.Read(ctx), 
                Sequence<SclConstrAnnotation>.Read(ctx), 
                Option<SclAccessModifier>.Read(ctx), 
                Option<SclClassParamClauses>.Read(ctx), 
                Option<SclClassTemplateOpt>.Read(ctx), 
                default // Filler
            );
        }
    }
    
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclClassDef>
    {

        /// <summary>
        /// Each Member field holds either a plain value or a nested builder for that child;
        /// BuildImpl prefers the builder's output when a builder is set.
        /// </summary>
        private SclIdent id;
        private BaseBuilder.Member<SclTypeParamClause> typeParamClause;
        private Sequence<SclConstrAnnotation> constrAnnotations;
        /// <summary>
        /// Created lazily from constrAnnotations. When present, its built result replaces
        /// constrAnnotations at build time.
        /// </summary>
        private SequenceBuilder<SclConstrAnnotation> constrAnnotationsBuilder;
        private BaseBuilder.Member<SclAccessModifier> accessModifier;
        private BaseBuilder.Member<SclClassParamClauses> classParamClauses;
        private BaseBuilder.Member<SclClassTemplateOpt> classTemplateOpt;

        /// <summary>
        /// Options are copied only when they hold a value, so the builder's matching members stay
        /// unset for absent parts.
        /// </summary>
        public Builder(SclClassDef origin = null) : base(origin)
        {
            if(origin != null)
            {
                this.id = origin.Id;
                if(origin.TypeParamClause.HasValue) { this.typeParamClause.Value = origin.TypeParamClause.Value; }
                this.constrAnnotations = origin.ConstrAnnotations;
                if(origin.AccessModifier.HasValue) { this.accessModifier.Value = origin.AccessModifier.Value; }
                if(origin.ClassParamClauses.HasValue) { this.classParamClauses.Value = origin.ClassParamClauses.Value; }
                if(origin.ClassTemplateOpt.HasValue) { this.classTemplateOpt.Value = origin.ClassTemplateOpt.Value; }
                
            }
        }
        
        public override int TypeId => SclConstants.ClassDef;
        public SclIdent Id
        {
            get { return id; }
            set 
            {
                // Null is allowed only when an origin exists. In that case BuildImpl passes null
                // to Copy, which keeps the origin's identifier.
                if(Origin == null && value == null) 
                { throw new ArgumentNullException(nameof(value), "Id value can't be null."); }
                id = value;
                SetModified();
            }
        }
        public SclTypeParamClause TypeParamClause
        {
            get { return typeParamClause.Value; }
            set { typeParamClause.SetValue(value, this); }
        }
        /// <summary>
        /// Creates the nested builder for the type parameter clause through the given factory and
        /// stores it in the member, so later reads go through it.
        /// </summary>
        public TBuilder GetTypeParamClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclTypeParamClause
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => this.GetBuilder(factory, ref typeParamClause);

        public SclTypeParamClause.Builder GetTypeParamClauseBuilder()
            => this.GetTypeParamClauseBuilder(SclTypeParamClause.Factory);

        public void SetTypeParamClauseBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SclTypeParamClause
            => typeParamClause.SetBuilder(builder, this);

        /// <summary>
        /// The static ref lambda lets the proxy read and write the builder's own field instead of a
        /// copy of it.
        /// </summary>
        public MemberProxy<SclTypeParamClause> GetTypeParamClauseSlot()
            => CreateMemberProxy(this, static builder => ref builder.typeParamClause);
        /// <summary>
        /// Seeded from the current sequence on first access.
        /// </summary>
        public SequenceBuilder<SclConstrAnnotation> ConstrAnnotationsBuilder 
            => constrAnnotationsBuilder ?? (constrAnnotationsBuilder = CreateSequenceBuilder<SclConstrAnnotation>(constrAnnotations));
        public Sequence<SclConstrAnnotation> ConstrAnnotations
        {
            get { return constrAnnotations; }
            set 
            { 
                constrAnnotations = value; 
                SetModified();
                // Drops any existing sequence builder, so the sequence just assigned is not
                // overridden by stale builder output at build time.
                constrAnnotationsBuilder = null;
            }
        }
        public SclAccessModifier AccessModifier
        {
            get { return accessModifier.Value; }
            set { accessModifier.SetValue(value, this); }
        }
        public TBuilder GetAccessModifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclAccessModifier
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => this.GetBuilder(factory, ref accessModifier);


        public void SetAccessModifierBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SclAccessModifier
            => accessModifier.SetBuilder(builder, this);

        public MemberProxy<SclAccessModifier> GetAccessModifierSlot()
            => CreateMemberProxy(this, static builder => ref builder.accessModifier);
        public SclClassParamClauses ClassParamClauses
        {
            get { return classParamClauses.Value; }
            set { classParamClauses.SetValue(value, this); }
        }
        public TBuilder GetClassParamClausesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclClassParamClauses
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => this.GetBuilder(factory, ref classParamClauses);

        public SclClassParamClauses.Builder GetClassParamClausesBuilder()
            => this.GetClassParamClausesBuilder(SclClassParamClauses.Factory);

        public void SetClassParamClausesBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SclClassParamClauses
            => classParamClauses.SetBuilder(builder, this);

        public MemberProxy<SclClassParamClauses> GetClassParamClausesSlot()
            => CreateMemberProxy(this, static builder => ref builder.classParamClauses);
        public SclClassTemplateOpt ClassTemplateOpt
        {
            get { return classTemplateOpt.Value; }
            set { classTemplateOpt.SetValue(value, this); }
        }
        public TBuilder GetClassTemplateOptBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclClassTemplateOpt
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => this.GetBuilder(factory, ref classTemplateOpt);


        public void SetClassTemplateOptBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SclClassTemplateOpt
            => classTemplateOpt.SetBuilder(builder, this);

        public MemberProxy<SclClassTemplateOpt> GetClassTemplateOptSlot()
            => CreateMemberProxy(this, static builder => ref builder.classTemplateOpt);

        /// <summary>
        /// With an origin, the result is a tracked copy carrying CopyTrackerToken. Without one, the
        /// node is created fresh through SclEmit.ClassDef. In both cases a nested builder's output
        /// is used ahead of the stored value for each member.
        /// </summary>
        protected override SclClassDef BuildImpl()
        {
            if(Origin != null)
            {
                return Origin.Copy(
                    id,
                    typeParamClause.Builder?.Build() ?? typeParamClause.Value,
                    constrAnnotationsBuilder?.Build() ?? constrAnnotations,
                    accessModifier.Builder?.Build() ?? accessModifier.Value,
                    classParamClauses.Builder?.Build() ?? classParamClauses.Value,
                    classTemplateOpt.Builder?.Build() ?? classTemplateOpt.Value,
                    CopyTrackerToken
                );
            }
            // Only a fresh build is wrapped: there the validation's ArgumentNullException for a
            // missing identifier or annotation sequence is turned into the builder's
            // missing-member exception.
            try
            {
                return SclEmit.Instance.ClassDef(
                    id,
                    typeParamClause.Builder?.Build() ?? typeParamClause.Value,
                    constrAnnotationsBuilder?.Build() ?? constrAnnotations,
                    accessModifier.Builder?.Build() ?? accessModifier.Value,
                    classParamClauses.Builder?.Build() ?? classParamClauses.Value,
                    classTemplateOpt.Builder?.Build() ?? classTemplateOpt.Value                );
            }
            catch(ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}

}
