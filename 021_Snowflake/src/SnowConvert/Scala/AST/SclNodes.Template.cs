/*
 * SclTraitTemplate is an immutable syntax-tree node with three children: optional early
 * definitions, required trait parents, and an optional template body. The internal constructors
 * check that the trait parents are not null and then chain to protected constructors that set the
 * fields, while other constructors make error nodes from a location or from raw text. GetSlot, the
 * serializer and the builder all handle the children in the same order (early definitions, trait
 * parents, template body). The Builder starts from an existing node or from empty, lets each child
 * be replaced or built by its own builder, and BuildImpl either copies the origin node or emits a
 * new one.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST;
public class SclTraitTemplate : SclCompound
{
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclTraitParents traitParents)
    {
        // message holds the parameter name and is passed as the first ArgumentNullException
        // argument, so the exception names TraitParents as the missing member. Only this member is
        // checked because the other two are Options that may legitimately be empty.
        string message = null;
        if (traitParents == null) { message = "TraitParents"; }
        if (message != null)
        {
            throw new System.ArgumentNullException(message, "SclTraitTemplate must not contain null members.");
        }
        // The method returns true or throws, so the ternary in the constructor initializers that
        // calls it always passes traitParents through unchanged.
        return true;
    }

    /// <summary>
    /// The unused int parameter only gives this constructor a different signature from the internal
    /// one with the same first three parameters. It does not run MemberValidation, so it is the
    /// unchecked path that the serializer's CreateObject uses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclTraitTemplate(Zenletia.Common.AST.Option<SclEarlyDefs> earlyDefs, SclTraitParents traitParents, Zenletia.Common.AST.Option<SclTemplateBody> templateBody, int __filler) : 
            base(0)
    {
        this.EarlyDefs = earlyDefs;
        this.TraitParents = traitParents;
        this.TemplateBody = templateBody;
    }

    /// <summary>
    /// Validation runs inside the constructor initializer, so a null traitParents throws before any
    /// base constructor or field assignment executes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclTraitTemplate(Zenletia.Common.AST.Option<SclEarlyDefs> earlyDefs, SclTraitParents traitParents, Zenletia.Common.AST.Option<SclTemplateBody> templateBody)
        : this(earlyDefs, MemberValidation(traitParents) ? traitParents : default, templateBody, 0)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclTraitTemplate(Zenletia.Common.AST.Option<SclEarlyDefs> earlyDefs, SclTraitParents traitParents, Zenletia.Common.AST.Option<SclTemplateBody> templateBody, ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, earlyDefs, MemberValidation(traitParents) ? traitParents : default, templateBody)
    {
    }

    /// <summary>
    /// isError is passed as false here, so a node built with a location and real children is a
    /// normal node and not an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclTraitTemplate(ref LocationInfo locationInfo, Zenletia.Common.AST.Option<SclEarlyDefs> earlyDefs, SclTraitParents traitParents, Zenletia.Common.AST.Option<SclTemplateBody> templateBody) : 
            base(ref locationInfo, false)
    {
        this.EarlyDefs = earlyDefs;
        this.TraitParents = traitParents;
        this.TemplateBody = templateBody;
    }

    /// <summary>
    /// No fields are assigned, so TraitParents stays null and both Options stay at their default
    /// values, whatever isError is.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclTraitTemplate(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
    {
        return;
    }

    [ExcludeFromCodeCoverage]
    protected internal SclTraitTemplate(Sequence<PlainAtom> text) : 
            base(text)
    {
        return;
    }

    /// <summary>
    /// Used by Factory65.CreateErrorNode to build an error node at a location, with isError fixed
    /// to true and every child left unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclTraitTemplate(ref LocationInfo locationInfo) : 
            base(ref locationInfo, isError: true)
    {
        return;
    }

    [ExcludeFromCodeCoverage]
    protected SclTraitTemplate(PlainAtom node) : base(node)
    {
        return;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return SclConstants.TraitTemplate; }
    }

    /// <summary>
    /// Slot indexes map 0 to EarlyDefs, 1 to TraitParents and 2 to TemplateBody, matching SlotCount
    /// of 3. The optional children fill the slot through Option.Fill, while TraitParents is cast to
    /// ICompound and filled directly. Any other index, for example 3 or -1, throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return this.EarlyDefs.Fill(ref slot);
            case 1:
                return slot.Fill((ICompound)this.TraitParents);
            case 2:
                return this.TemplateBody.Fill(ref slot);
            default:
                throw new System.ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 3; }
    }

    /// <summary>
    /// Optional child; it may hold no value.
    /// </summary>
    public readonly Zenletia.Common.AST.Option<SclEarlyDefs> EarlyDefs;
    /// <summary>
    /// Required child; the validating constructors and the Builder setter reject null for it,
    /// although error nodes leave it null.
    /// </summary>
    public readonly SclTraitParents TraitParents;
    public readonly Zenletia.Common.AST.Option<SclTemplateBody> TemplateBody;
    public const string NodeName = "TraitTemplate";
    /// <summary>
    /// Gives the generic factory the way to make error nodes, from a location or from text, and to
    /// create a Builder seeded from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class Factory65 : Factory<SclTraitTemplate, SclTraitTemplate.Builder>
    {
        protected override SclTraitTemplate CreateErrorNode(ref LocationInfo location)
        {
            return new SclTraitTemplate(ref location);
        }

        protected override SclTraitTemplate CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SclTraitTemplate(text);
        }

        public override SclTraitTemplate.Builder CreateBuilder(SclTraitTemplate node)
        {
            return new SclTraitTemplate.Builder(node);
        }

        public Factory65() : 
                base()
        {
            return;
        }
    }

    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<SclTraitTemplate, SclTraitTemplate.Builder> Factory
    {
        get
        {
            // The factory is created on first access and cached in the static field for later
            // calls.
            return factory ?? (factory = new SclTraitTemplate.Factory65());
        }
    }

    /// <summary>
    /// Returns a string array with the SclTraitParent.Name of the trait parents 
    /// </summary>
    /// <returns>An array of strings</returns>
    public string[] GetNames()
    {
        // Delegates entirely to TraitParents, so on an error node where TraitParents is null this
        // dereferences null.
        return TraitParents.GetNames();
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclTraitTemplate>
    {
        /// <summary>
        /// The key returned here is the constant uniqueKey declared on the node class.
        /// </summary>
        public override long Key
        {
            get
            {
                return uniqueKey;
            }
        }

        /// <summary>
        /// The write order here must match the read order in CreateObject; swapping two lines would
        /// make the deserialized node read the wrong child into each position.
        /// </summary>
        protected override void WriteChildren(SclTraitTemplate node, SerializerContext ctx)
        {
            node.EarlyDefs.Serialize(ctx);
            ctx.Write<SclTraitParents>(node.TraitParents);
            node.TemplateBody.Serialize(ctx);
        }

        protected override SclTraitTemplate CreateObject(SerializerContext ctx)
        {
            // The trailing 0 selects the protected constructor that skips MemberValidation, so a
            // deserialized node is rebuilt exactly as read.
            return new SclTraitTemplate(
                Zenletia.Common.AST.Option<SclEarlyDefs>.Read(ctx),
                (SclTraitParents)ctx.Read(),
                Zenletia.Common.AST.Option<SclTemplateBody>.Read(ctx),
                0);
        }

    }

    private const long uniqueKey = 637661123617458565;
    /// <summary>
    /// Each parameter left at its default keeps the current child. The Option parameters are
    /// wrapped in Nullable so that passing an Option without a value differs from passing nothing:
    /// Copy(templateBody: an empty Option) gives a copy with no body, while Copy() keeps this
    /// node's body. For traitParents, null means keep this node's value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclTraitTemplate Copy(System.Nullable<Zenletia.Common.AST.Option<SclEarlyDefs>> earlyDefs = default, SclTraitParents traitParents = null, System.Nullable<Zenletia.Common.AST.Option<SclTemplateBody>> templateBody = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        SclTraitTemplate node = SclEmit.Instance.CreateTraitTemplate(earlyDefs.HasValue ? earlyDefs.Value : this.EarlyDefs, traitParents != null ? traitParents : this.TraitParents, templateBody.HasValue ? templateBody.Value : this.TemplateBody);
        // Records the link between this node and the new copy through the optional tracker token
        // source.
        this.TrackCopy(node, trackerTokenSource);
        return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Each child is passed through the replacer context, and a new node is emitted from the
        // results, so a replacement anywhere below is reflected in a fresh parent.
        return SclEmit.Instance.CreateTraitTemplate(ctx.Apply<SclEarlyDefs>(this.EarlyDefs), ctx.Apply<SclTraitParents>(this.TraitParents), ctx.Apply<SclTemplateBody>(this.TemplateBody));
    }

    private static SclTraitTemplate.Factory65 factory;
    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<SclTraitTemplate>
    {
        /// <summary>
        /// A null origin gives an empty builder. Otherwise the builder copies only the Options that
        /// hold a value, so absent children stay unset.
        /// </summary>
        public Builder(SclTraitTemplate origin = null) : 
                base(origin)
        {
            if (origin != null)
            {
                if (origin.EarlyDefs.HasValue)
                {
                    this.earlyDefs.Value = origin.EarlyDefs.Value;
                }
                // Copied without a check because a node built through the validating constructors
                // has non-null trait parents.
                this.traitParents.Value = origin.TraitParents;
                if (origin.TemplateBody.HasValue)
                {
                    this.templateBody.Value = origin.TemplateBody.Value;
                }
            }
        }

        public override int TypeId
        {
            get
            {
                return SclConstants.TraitTemplate;
            }
        }

        public SclEarlyDefs EarlyDefs
        {
            get
            {
                return this.earlyDefs.Value;
            }

            set
            {
                this.earlyDefs.SetValue(value, this);
            }
        }

        /// <summary>
        /// Returns a child builder for this member from the given factory through BaseBuilder,
        /// keyed by a ref to the member field. The builder's result is then used by BuildImpl in
        /// place of the stored value.
        /// </summary>
        public TBuilder GetEarlyDefsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclEarlyDefs where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclEarlyDefs, TNode, TBuilder>(factory, ref this.earlyDefs);
        }

        public SclEarlyDefs.Builder GetEarlyDefsBuilder()
        {
            return this.GetEarlyDefsBuilder<SclEarlyDefs, SclEarlyDefs.Builder>(SclEarlyDefs.Factory);
        }

        public void SetEarlyDefsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclEarlyDefs
        {
            this.earlyDefs.SetBuilder(builder, this);
        }

        /// <summary>
        /// The proxy reaches the member field through a ref-returning lambda, so changes made
        /// through it act on this builder's own storage.
        /// </summary>
        public Zenletia.Common.AST.MemberProxy<SclEarlyDefs> GetEarlyDefsSlot()
        {
            return BaseBuilder.CreateMemberProxy<SclTraitTemplate.Builder, SclEarlyDefs>(this, (SclTraitTemplate.Builder builder) => ref builder.earlyDefs);
        }

        public SclTraitParents TraitParents
        {
            get
            {
                return this.traitParents.Value;
            }

            set
            {
                // Unlike the optional members, a null assignment is rejected here at once instead
                // of failing later at build time.
                this.traitParents.SetValue(value != null ? value : throw new System.ArgumentNullException("value", "TraitParents value can't be null."), this);
            }
        }

        public TBuilder GetTraitParentsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclTraitParents where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclTraitParents, TNode, TBuilder>(factory, ref this.traitParents);
        }

        public SclTraitParents.Builder GetTraitParentsBuilder()
        {
            return this.GetTraitParentsBuilder<SclTraitParents, SclTraitParents.Builder>(SclTraitParents.Factory);
        }

        public void SetTraitParentsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclTraitParents
        {
            this.traitParents.SetBuilder(builder, this);
        }

        public Zenletia.Common.AST.MemberProxy<SclTraitParents> GetTraitParentsSlot()
        {
            return BaseBuilder.CreateMemberProxy<SclTraitTemplate.Builder, SclTraitParents>(this, (SclTraitTemplate.Builder builder) => ref builder.traitParents);
        }

        public SclTemplateBody TemplateBody
        {
            get
            {
                return this.templateBody.Value;
            }

            set
            {
                this.templateBody.SetValue(value, this);
            }
        }

        public TBuilder GetTemplateBodyBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclTemplateBody where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclTemplateBody, TNode, TBuilder>(factory, ref this.templateBody);
        }

        public SclTemplateBody.Builder GetTemplateBodyBuilder()
        {
            return this.GetTemplateBodyBuilder<SclTemplateBody, SclTemplateBody.Builder>(SclTemplateBody.Factory);
        }

        public void SetTemplateBodyBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclTemplateBody
        {
            this.templateBody.SetBuilder(builder, this);
        }

        public Zenletia.Common.AST.MemberProxy<SclTemplateBody> GetTemplateBodySlot()
        {
            return BaseBuilder.CreateMemberProxy<SclTraitTemplate.Builder, SclTemplateBody>(this, (SclTraitTemplate.Builder builder) => ref builder.templateBody);
        }

        /// <summary>
        /// For each member, the result of a pending child builder wins, and the stored value is
        /// used only when no builder is set. With an origin the node is rebuilt through Copy, so an
        /// unset traitParents falls back to the origin's value.
        /// </summary>
        protected override SclTraitTemplate BuildImpl()
        {
            if (this.Origin != null)
            {
                return this.Origin.Copy(earlyDefs: (this.earlyDefs.Builder ?. Build()) ?? this.earlyDefs.Value, traitParents: (this.traitParents.Builder ?. Build()) ?? this.traitParents.Value, templateBody: (this.templateBody.Builder ?. Build()) ?? this.templateBody.Value, trackerTokenSource: this.CopyTrackerToken);
            }
            else
            {
                // Without an origin there is no fallback, so an ArgumentNullException from the
                // emit call is converted into the builder's missing-member exception.
                try
                {
                    return SclEmit.Instance.TraitTemplate(earlyDefs: (this.earlyDefs.Builder ?. Build()) ?? this.earlyDefs.Value, traitParents: (this.traitParents.Builder ?. Build()) ?? this.traitParents.Value, templateBody: (this.templateBody.Builder ?. Build()) ?? this.templateBody.Value);
                }
                catch (System.ArgumentNullException err)
                {
                    throw this.GetMissingMemberException(err);
                }
            }
        }

        /// <summary>
        /// Each Member holds either a direct value or a child builder for one child of the node
        /// being built.
        /// </summary>
        private BaseBuilder.Member<SclEarlyDefs> earlyDefs;
        private BaseBuilder.Member<SclTraitParents> traitParents;
        private BaseBuilder.Member<SclTemplateBody> templateBody;
    }
}
