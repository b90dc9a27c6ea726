/*
 * Defines three Scala syntax-tree node types that share one pattern: a refinement statement
 * holding a keyword and a type definition, a simple type with a sequence of annotations, and a
 * colon followed by a type. Each node keeps its children in readonly fields, checks them for null
 * in its internal constructors, and exposes them by index through GetSlot. A nested factory makes
 * error nodes and builders. A nested serializer writes the children and reads them back in the
 * same order. A nested Builder collects the replaceable children and then either copies its origin
 * node or asks SclEmit.Instance for a fresh one, and Copy and Replace also create their results
 * through SclEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Scala.AST;
using dotnet_cs_merged_ast = Zenletia.Common;

namespace Snowflake.SnowConvert.Scala.AST
{
/// <summary>
/// Refinement-statement node with the keyword in slot 0 and the type definition in slot 1. Copy
/// always keeps the keyword of the node it is called on, and the Builder has no keyword member, so
/// only the type definition can be swapped through either of them.
/// </summary>
public class SclRefineStatType : SclRefineStat
{
    /// <summary>
    /// Both fields stay null on nodes made by the error-node constructors, because those
    /// constructors never assign them.
    /// </summary>
    public readonly SclKeyword Type;
    public readonly SclTypeDef TypeDef;

    public const string NodeName = "RefineStatType";
    /// <summary>
    /// Cached factory instance, created on the first read of the Factory property and returned on
    /// every later read.
    /// </summary>
    private static Factory207 factory;
    /// <summary>
    /// Serialization key returned by the nested Serializer. Each node type in this file has its own
    /// value.
    /// </summary>
    private const long uniqueKey = 637666242823860884L;

    /// <summary>
    /// Creates a new instance, representing an expression of type <see cref="SclRefineStatType"
    /// />.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclRefineStatType(SclKeyword type, SclTypeDef typeDef)
        : this(
            MemberValidation(type, typeDef) ? type : null,
            typeDef,
            0
        )
    {
    }
    
    /// <summary>
    /// Called inside constructor initializers, where statements are not allowed, so it is wrapped
    /// in a ternary that always yields the original argument. It never returns false; a null member
    /// surfaces as an ArgumentNullException whose parameter name is the member's name.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclKeyword type, SclTypeDef typeDef)
    {
        string arg = null;
        if (type == null) arg = "Type";
        else if (typeDef == null) arg = "TypeDef";
        if (arg != null) throw new System.ArgumentNullException(arg, "SclRefineStatType must not contain null members.");
        return true;
    }

    
    /// <summary>
    /// Assigns members without validation. The int only separates this signature from the
    /// validating two-argument one, and CreateObject in the serializer calls it with 0, so
    /// deserialized nodes skip the null check.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclRefineStatType(SclKeyword type, SclTypeDef typeDef, int __filler) : base (__filler)
    {
        Type = type;
        TypeDef = typeDef;
    }
    
    /// <summary>
    /// Location-aware variant: it validates the same way, then passes the location to the base
    /// constructor with the error flag set to false.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclRefineStatType(
        SclKeyword type,
        SclTypeDef typeDef,
        ref LocationInfo locationInfo) : this(
        ref locationInfo,
        MemberValidation(type, typeDef) ? type : null, typeDef
        )
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclRefineStatType(ref LocationInfo locationInfo, SclKeyword type, SclTypeDef typeDef)
        : base(ref locationInfo, false)
    {
        Type = type;
        TypeDef = typeDef;
    }
    
    /// <summary>
    /// This constructor and the ones below it, taking a location, a run of text atoms or a single
    /// atom, leave Type and TypeDef unassigned. The location-only one passes true as the error
    /// flag.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclRefineStatType(
        ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclRefineStatType(Sequence<PlainAtom> text) : base(text)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclRefineStatType(
        ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclRefineStatType(PlainAtom node) : base(node)
    {
    }

    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.RefineStatType ;
    /// <summary>
    /// Index 0 returns the keyword and 1 the type definition, and any other index throws. SlotCount
    /// must stay 2 to match the indices handled here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0 ) return slot.Fill(Type);
        if (index == 1 ) return slot.Fill(TypeDef);
        throw new System.ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    
    /// <summary>
    /// The factory is created lazily on first access; later reads reuse the cached instance.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SclRefineStatType, Builder> Factory => factory ?? (factory = new Factory207());
    /// <summary>
    /// Supplies error nodes, either for a source location or for a text run, and builders seeded
    /// from an existing node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory207 : Factory<SclRefineStatType, Builder>
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SclRefineStatType CreateErrorNode(ref LocationInfo location)
        {
            return new SclRefineStatType(ref location);
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SclRefineStatType CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SclRefineStatType(text);
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Builder CreateBuilder(SclRefineStatType node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// A null typeDef means "keep the current one", so Copy cannot clear a member, and the keyword
    /// is always reused as is. TrackCopy then links the new node to this one, using the optional
    /// token source.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SclRefineStatType Copy(SclTypeDef typeDef = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = SclEmit.Instance.CreateRefineStatType(
            Type, typeDef ?? TypeDef
        );
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Rebuilds the node from the result of applying the replacer context to each child in slot
    /// order. Unlike Copy, the keyword also passes through the context here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(dotnet_cs_merged_ast.Tools.ReplacerContext ctx)
    {
        return SclEmit.Instance.CreateRefineStatType
        (
            ctx.Apply(Type),
            ctx.Apply(TypeDef)
        );
    }

    
    /// <summary>
    /// Exported through MEF as an ISerializerDelegate, so it is picked up by composition rather
    /// than referenced directly.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(dotnet_cs_merged_ast.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SclRefineStatType>
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override long Key => uniqueKey;
        
        /// <summary>
        /// Children must be written in the same order that CreateObject reads them: the keyword
        /// first, then the type definition.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override void WriteChildren(SclRefineStatType node, dotnet_cs_merged_ast.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.Type);
            ctx.Write(node.TypeDef);
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SclRefineStatType CreateObject(dotnet_cs_merged_ast.Serialization.SerializerContext ctx)
        {
            return new SclRefineStatType((SclKeyword)ctx.Read(), (SclTypeDef)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// Holds only the type definition as an editable member. When it starts from an existing node,
    /// it seeds that member from the origin.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclRefineStatType>
    {
        /// <summary>
        /// Set either through the TypeDef property or through SetTypeDefBuilder, and read with
        /// GetValue when the node is built.
        /// </summary>
        private Member<SclTypeDef> typeDef;

        public Builder(SclRefineStatType origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                typeDef.Value = origin.TypeDef;
            }
        }

        public override int TypeId => SclConstants.RefineStatType;

        public SclTypeDef TypeDef
        {
            get => typeDef.Value;
            set
            {
                // Null is rejected at assignment time, so a missing type definition at build time
                // can only mean the member was never set.
                typeDef.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "TypeDef value can't be null."), this);
            }
        }
        /// <summary>
        /// Returns a nested builder of the requested concrete type for the type-definition member.
        /// The member is passed by reference, so the base builder updates this builder's own field.
        /// </summary>
        public TBuilder GetTypeDefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclTypeDef
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<SclTypeDef, TNode, TBuilder>(factory, ref typeDef);
        }
        public void SetTypeDefBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclTypeDef
        {
            typeDef.SetBuilder(builder, this);
        }
        /// <summary>
        /// The static ref-returning lambda binds the proxy to this builder's typeDef field itself,
        /// so reads and writes through the proxy reach the field rather than a copy.
        /// </summary>
        public MemberProxy<SclTypeDef> GetTypeDefSlot()
        {
            return CreateMemberProxy(this, static (Builder builder) => ref builder.typeDef);
        }

        /// <summary>
        /// Builds an instance of type <see cref="SclRefineStatType" />.
        /// </summary>
        protected override SclRefineStatType BuildImpl()
        {
            // With an origin node, building is a copy: it keeps the origin's keyword, puts in the
            // current type definition, and tags the copy with this builder's tracker token.
            if (Origin != null)
            {
                return Origin.Copy(
                    typeDef.GetValue(), CopyTrackerToken
                );
            }
            // Without an origin, the node is created fresh from the type definition and the
            // builder's comments. An ArgumentNullException from a member that was never set
            // becomes the builder's missing-member exception.
            try 
            {
                return SclEmit.Instance.RefineStatType(
                    typeDef.GetValue(), base.Comments
                );
            }
            catch (System.ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}

/// <summary>
/// Node for a simple type followed by a sequence of annotations. Both children can be replaced
/// through Copy and through the Builder.
/// </summary>
public class SclAnnotType : SclCompound
{
    public readonly SclSimpleType SympleType;
    /// <summary>
    /// Because this member is a Sequence, it fills its own slot in GetSlot and is serialized with
    /// the sequence helpers rather than ctx.Write.
    /// </summary>
    public readonly Sequence<SclAnnotation> Annotation;

    public const string NodeName = "AnnotType";
    private static Factory208 factory;
    private const long uniqueKey = 637638328553125059L;

    /// <summary>
    /// The name comes from the simple type alone, so annotations never change it.
    /// </summary>
    public override string GetName() => SympleType.GetName();

    /// <summary>
    /// Creates a new instance, representing an expression of type <see cref="SclAnnotType"
    /// />.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclAnnotType(SclSimpleType sympleType, Sequence<SclAnnotation> annotation)
        : this(
            MemberValidation(sympleType, annotation) ? sympleType : null,
            annotation,
            0
        )
    {
    }
    
    /// <summary>
    /// SympleType is tested first, then the sequence. A sequence that is present but empty passes
    /// the check.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclSimpleType sympleType, Sequence<SclAnnotation> annotation)
    {
        string arg = null;
        if (sympleType == null) arg = "SympleType";
        else if (annotation == null) arg = "Annotation";
        if (arg != null) throw new System.ArgumentNullException(arg, "SclAnnotType must not contain null members.");
        return true;
    }

    
    /// <summary>
    /// Unvalidated overload, used by the serializer's CreateObject with a filler of 0.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclAnnotType(SclSimpleType sympleType, Sequence<SclAnnotation> annotation, int __filler) : base (__filler)
    {
        SympleType = sympleType;
        Annotation = annotation;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclAnnotType(
        SclSimpleType sympleType,
        Sequence<SclAnnotation> annotation,
        ref LocationInfo locationInfo) : this(
        ref locationInfo,
        MemberValidation(sympleType, annotation) ? sympleType : null, annotation
        )
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclAnnotType(ref LocationInfo locationInfo, SclSimpleType sympleType, Sequence<SclAnnotation> annotation)
        : base(ref locationInfo, false)
    {
        SympleType = sympleType;
        Annotation = annotation;
    }
    
    /// <summary>
    /// This constructor and the error-node ones below leave SympleType and Annotation null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclAnnotType(
        ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclAnnotType(Sequence<PlainAtom> text) : base(text)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclAnnotType(
        ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclAnnotType(PlainAtom node) : base(node)
    {
    }

    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.AnnotType ;
    /// <summary>
    /// Slot 0 is the simple type. Slot 1 delegates to Annotation.Fill, so the sequence fills the
    /// slot itself.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0 ) return slot.Fill(SympleType);
        if (index == 1 ) return Annotation.Fill(ref slot);
        throw new System.ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    
    /// <summary>
    /// Created on first access and reused afterwards.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SclAnnotType, Builder> Factory => factory ?? (factory = new Factory208());
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory208 : Factory<SclAnnotType, Builder>
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SclAnnotType CreateErrorNode(ref LocationInfo location)
        {
            return new SclAnnotType(ref location);
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SclAnnotType CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SclAnnotType(text);
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Builder CreateBuilder(SclAnnotType node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Either argument left null keeps the current child. For example, Copy(annotation: newSeq)
    /// keeps SympleType and puts in newSeq.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SclAnnotType Copy(SclSimpleType sympleType = null, Sequence<SclAnnotation> annotation = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = SclEmit.Instance.CreateAnnotType(
            sympleType ?? SympleType, annotation ?? Annotation
        );
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Both children pass through the replacer context, and the results form a new node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(dotnet_cs_merged_ast.Tools.ReplacerContext ctx)
    {
        return SclEmit.Instance.CreateAnnotType
        (
            ctx.Apply(SympleType),
            ctx.Apply(Annotation)
        );
    }

    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(dotnet_cs_merged_ast.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SclAnnotType>
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override long Key => uniqueKey;
        
        /// <summary>
        /// Writes the simple type, then the sequence with SequenceExt.Serialize. CreateObject reads
        /// them in the same order, using Sequence&lt;SclAnnotation&gt;.Read for the second.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override void WriteChildren(SclAnnotType node, dotnet_cs_merged_ast.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.SympleType);
            SequenceExt.Serialize(node.Annotation, ctx);
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SclAnnotType CreateObject(dotnet_cs_merged_ast.Serialization.SerializerContext ctx)
        {
            return new SclAnnotType((SclSimpleType)ctx.Read(), Sequence<SclAnnotation>.Read(ctx), 0);
        }
    }

    /// <summary>
    /// Seeds the simple type and the annotation sequence from the origin. The annotations can be
    /// edited by assigning a whole sequence or through AnnotationBuilder.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclAnnotType>
    {
        private Member<SclSimpleType> sympleType;

        public Builder(SclAnnotType origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                sympleType.Value = origin.SympleType;
                annotation = origin.Annotation;
            }
        }

        public override int TypeId => SclConstants.AnnotType;

        public SclSimpleType SympleType
        {
            get => sympleType.Value;
            set
            {
                // Null is rejected here, as in the other builders.
                sympleType.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "SympleType value can't be null."), this);
            }
        }
        public TBuilder GetSympleTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclSimpleType
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<SclSimpleType, TNode, TBuilder>(factory, ref sympleType);
        }
        public void SetSympleTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclSimpleType
        {
            sympleType.SetBuilder(builder, this);
        }
        public MemberProxy<SclSimpleType> GetSympleTypeSlot()
        {
            return CreateMemberProxy(this, static (Builder builder) => ref builder.sympleType);
        }
        /// <summary>
        /// Stays null until AnnotationBuilder is first read, and is reset whenever Annotation is
        /// assigned.
        /// </summary>
        private SequenceBuilder<SclAnnotation> annotationBuilder;
        /// <summary>
        /// Created from the sequence stored at the moment of first access. Edits made through it
        /// are what BuildImpl uses instead of the stored sequence.
        /// </summary>
        public SequenceBuilder<SclAnnotation> AnnotationBuilder => annotationBuilder ?? (annotationBuilder = CreateSequenceBuilder(annotation));

        public Sequence<SclAnnotation> Annotation
        {
            get => annotation;
            // Assigning a whole sequence marks the builder modified and drops any existing
            // sequence builder, so edits made through the old builder are lost. The next
            // AnnotationBuilder read starts again from the new value. Unlike SympleType, null is
            // not rejected here.
            set { annotation = value;base.SetModified();annotationBuilder = null; }
        }
        private Sequence<SclAnnotation> annotation;

        /// <summary>
        /// Builds an instance of type <see cref="SclAnnotType" />.
        /// </summary>
        protected override SclAnnotType BuildImpl()
        {
            // The annotations passed on are the sequence builder's result when one exists and is a
            // BaseBuilder<Sequence<SclAnnotation>>, and the stored sequence otherwise. For
            // example, if AnnotationBuilder was never read, the origin's own sequence is reused.
            if (Origin != null)
            {
                return Origin.Copy(
                    sympleType.GetValue(), (annotationBuilder as BaseBuilder<Sequence<SclAnnotation>>)?.Build() ?? annotation, CopyTrackerToken
                );
            }
            // Fresh creation makes the same choice of annotations. No comments are passed here,
            // and a missing member becomes the builder's missing-member exception.
            try 
            {
                return SclEmit.Instance.AnnotType(
                    sympleType.GetValue(), (annotationBuilder as BaseBuilder<Sequence<SclAnnotation>>)?.Build() ?? annotation
                );
            }
            catch (System.ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}

/// <summary>
/// Node for a colon punctuator followed by a type. Copy always reuses the colon of the current
/// node, and the Builder edits only the type.
/// </summary>
public class SclColonType : SclCompound
{
    public readonly SclPunctuator Colon;
    public readonly SclType Type;

    public const string NodeName = "ColonType";
    private static Factory209 factory;
    private const long uniqueKey = 637648181591539241L;
    /// <summary>
    /// Alias of GetName. Both return the inner type's name, so the colon plays no part.
    /// </summary>
    public string GetTypeName() => GetName();
    public override string GetName() => Type.GetName();

    /// <summary>
    /// Creates a new instance, representing an expression of type <see cref="SclColonType" />.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclColonType(SclPunctuator colon, SclType type)
        : this(
            MemberValidation(colon, type) ? colon : null,
            type,
            0
        )
    {
    }
    
    /// <summary>
    /// Colon is tested before Type, so when both are null only "Colon" is named in the exception.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclPunctuator colon, SclType type)
    {
        string arg = null;
        if (colon == null) arg = "Colon";
        else if (type == null) arg = "Type";
        if (arg != null) throw new System.ArgumentNullException(arg, "SclColonType must not contain null members.");
        return true;
    }

    
    /// <summary>
    /// Unvalidated overload, used by CreateObject in the serializer.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclColonType(SclPunctuator colon, SclType type, int __filler) : base (__filler)
    {
        Colon = colon;
        Type = type;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclColonType(
        SclPunctuator colon,
        SclType type,
        ref LocationInfo locationInfo) : this(
        ref locationInfo,
        MemberValidation(colon, type) ? colon : null, type
        )
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclColonType(ref LocationInfo locationInfo, SclPunctuator colon, SclType type)
        : base(ref locationInfo, false)
    {
        Colon = colon;
        Type = type;
    }
    
    /// <summary>
    /// This constructor and the error-node ones below leave Colon and Type null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclColonType(
        ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclColonType(Sequence<PlainAtom> text) : base(text)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclColonType(
        ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclColonType(PlainAtom node) : base(node)
    {
    }

    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.ColonType ;
    /// <summary>
    /// Index 0 is the colon and 1 the type. Any other index throws, matching SlotCount of 2.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0 ) return slot.Fill(Colon);
        if (index == 1 ) return slot.Fill(Type);
        throw new System.ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    
    /// <summary>
    /// Created on first access and reused afterwards.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SclColonType, Builder> Factory => factory ?? (factory = new Factory209());
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory209 : Factory<SclColonType, Builder>
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SclColonType CreateErrorNode(ref LocationInfo location)
        {
            return new SclColonType(ref location);
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SclColonType CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SclColonType(text);
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Builder CreateBuilder(SclColonType node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// A null type keeps the current one, and the colon is always carried over unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SclColonType Copy(SclType type = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = SclEmit.Instance.CreateColonType(
            Colon, type ?? Type
        );
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Unlike Copy, the colon also passes through the replacer context.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(dotnet_cs_merged_ast.Tools.ReplacerContext ctx)
    {
        return SclEmit.Instance.CreateColonType
        (
            ctx.Apply(Colon),
            ctx.Apply(Type)
        );
    }

    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(dotnet_cs_merged_ast.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SclColonType>
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override long Key => uniqueKey;
        
        /// <summary>
        /// The colon is written first and then the type, which is the order that CreateObject casts
        /// them back in.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override void WriteChildren(SclColonType node, dotnet_cs_merged_ast.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.Colon);
            ctx.Write(node.Type);
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SclColonType CreateObject(dotnet_cs_merged_ast.Serialization.SerializerContext ctx)
        {
            return new SclColonType((SclPunctuator)ctx.Read(), (SclType)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// Holds only the type as an editable member, seeded from the origin when one is given.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclColonType>
    {
        private Member<SclType> type;

        public Builder(SclColonType origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                type.Value = origin.Type;
            }
        }

        public override int TypeId => SclConstants.ColonType;

        public SclType Type
        {
            get => type.Value;
            set
            {
                // Null is rejected, so an unset type can only show up at build time.
                type.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Type value can't be null."), this);
            }
        }
        public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclType
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<SclType, TNode, TBuilder>(factory, ref type);
        }
        public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclType
        {
            type.SetBuilder(builder, this);
        }
        public MemberProxy<SclType> GetTypeSlot()
        {
            // The proxy is bound by reference to this builder's type field.
            return CreateMemberProxy(this, static (Builder builder) => ref builder.type);
        }

        /// <summary>
        /// Builds an instance of type <see cref="SclColonType" />.
        /// </summary>
        protected override SclColonType BuildImpl()
        {
            // With an origin, building copies it, keeping the origin's colon and the builder's
            // copy-tracker token.
            if (Origin != null)
            {
                return Origin.Copy(
                    type.GetValue(), CopyTrackerToken
                );
            }
            // Without an origin, the node is created from the type and the builder's comments. A
            // missing type becomes the builder's missing-member exception.
            try 
            {
                return SclEmit.Instance.ColonType(
                    type.GetValue(), base.Comments
                );
            }
            catch (System.ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
}
