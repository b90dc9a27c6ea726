/*
 * Defines the Scala syntax-tree nodes for the optional tail of a class definition: an abstract
 * base and two concrete variants. One variant pairs a required "extends" keyword with a class
 * template; the other pairs an optional "extends" keyword with a template body. Each concrete node
 * exposes its children as two numbered slots, keyword first. Its serializer writes and reads
 * children in that same order. New instances are produced through SclEmit by Copy, Replace or a
 * mutable Builder. Validating constructors throw ArgumentNullException naming the missing member,
 * and the builder turns that into a missing-member error.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST;

/// <summary>
/// Common base for both variants; its constructors only forward to SclCompound.
/// </summary>
public abstract class SclClassTemplateOpt : SclCompound
{
    /// <summary>
    /// The native node name as defined in the grammar.
    /// </summary>
    public new const string NodeName = "ClassTemplateOpt";

    [ExcludeFromCodeCoverage]
    protected SclClassTemplateOpt(int __filler) : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclClassTemplateOpt(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclClassTemplateOpt(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Passes isError true, so a node built from a location alone is an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclClassTemplateOpt(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclClassTemplateOpt(PlainAtom node) : base(node)
    {
    }
}

public class SclClassTemplateOptClassTemplate : SclClassTemplateOpt, ISclTemplateOpt
{
    /// <summary>
    /// Required for this variant; the validating constructors reject null.
    /// </summary>
    public readonly SclKeyword Extends;
    public readonly SclClassTemplate ClassTemplate;

    /// <summary>
    /// The native node name as defined in the grammar.
    /// </summary>
    public new const string NodeName = "ClassTemplateOptClassTemplate";

    /// <summary>
    /// Created on the first read of Factory and then reused by every later call.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned as the serializer's Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 637638578085329713L;

    /// <inheritdoc/>
    public override string GetName() => ClassTemplate.GetName();
    /// <inheritdoc/>
    public string[] GetNames() => ClassTemplate.GetNames();

    /// <summary>
    /// MemberValidation either returns true or throws, so the conditional always forwards extends
    /// once it returns.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclClassTemplateOptClassTemplate(SclKeyword extends, SclClassTemplate classTemplate)
        : this(MemberValidation(extends, classTemplate) ? extends : null, classTemplate, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclKeyword extends, SclClassTemplate classTemplate)
    {
        // Extends is checked first, so when both members are null the exception names "Extends".
        string missingMember = extends is null ? "Extends" : classTemplate is null ? "ClassTemplate" : null;
        if (missingMember != null)
        {
            throw new ArgumentNullException(missingMember, "SclClassTemplateOptClassTemplate must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The unused int only tells this overload apart; it skips validation and is what the
    /// serializer uses when reading.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclClassTemplateOptClassTemplate(SclKeyword extends, SclClassTemplate classTemplate, int __filler) : base(0)
    {
        Extends = extends;
        ClassTemplate = classTemplate;
    }

    /// <summary>
    /// Validates, then uses the located constructor, which marks the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclClassTemplateOptClassTemplate(SclKeyword extends, SclClassTemplate classTemplate, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(extends, classTemplate) ? extends : null, classTemplate)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclClassTemplateOptClassTemplate(ref LocationInfo locationInfo, SclKeyword extends, SclClassTemplate classTemplate) : base(ref locationInfo, false)
    {
        Extends = extends;
        ClassTemplate = classTemplate;
    }

    /// <summary>
    /// The error constructors from here on leave Extends and ClassTemplate null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclClassTemplateOptClassTemplate(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SclClassTemplateOptClassTemplate(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SclClassTemplateOptClassTemplate(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclClassTemplateOptClassTemplate(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.ClassTemplateOptClassTemplate;

    /// <summary>
    /// Slot 0 is the keyword as an atom and slot 1 is the class template as a compound; any other
    /// index throws, which keeps this in step with SlotCount of 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0)
        {
            return slot.Fill((Atom)Extends);
        }
        if (index == 1)
        {
            return slot.Fill((ICompound)ClassTemplate);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<SclClassTemplateOptClassTemplate, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// Always keeps the current Extends keyword; only the class template can be swapped, and
    /// passing null keeps the existing one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclClassTemplateOptClassTemplate Copy(SclClassTemplate classTemplate = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        SclClassTemplateOptClassTemplate copy = SclEmit.Instance.CreateClassTemplateOptClassTemplate(Extends, classTemplate ?? ClassTemplate);
        // Records the copy against the optional tracker token source.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Runs both children through the replacer context and rebuilds the node through SclEmit
    /// instead of mutating this one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SclEmit.Instance.CreateClassTemplateOptClassTemplate(ctx.Apply<SclKeyword>(Extends), ctx.Apply<SclClassTemplate>(ClassTemplate));
    }

    /// <summary>
    /// Builds error nodes from a location or from raw text, and builders seeded from an existing
    /// node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SclClassTemplateOptClassTemplate, Builder>
    {
        protected override SclClassTemplateOptClassTemplate CreateErrorNode(ref LocationInfo location)
        {
            return new SclClassTemplateOptClassTemplate(ref location);
        }

        protected override SclClassTemplateOptClassTemplate CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SclClassTemplateOptClassTemplate(text);
        }

        public override Builder CreateBuilder(SclClassTemplateOptClassTemplate node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate; the write order here must match the read
    /// order in CreateObject.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SclClassTemplateOptClassTemplate>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(SclClassTemplateOptClassTemplate node, SerializerContext ctx)
        {
            ctx.Write<SclKeyword>(node.Extends);
            ctx.Write<SclClassTemplate>(node.ClassTemplate);
        }

        protected override SclClassTemplateOptClassTemplate CreateObject(SerializerContext ctx)
        {
            // Reads the keyword, then the template, and uses the non-validating constructor.
            return new SclClassTemplateOptClassTemplate((SclKeyword)ctx.Read(), (SclClassTemplate)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// Holds only the class template; the keyword is not editable here and comes from Origin or
    /// SclEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclClassTemplateOptClassTemplate>
    {
        /// <summary>
        /// Can hold either a finished node or a nested builder for the same slot.
        /// </summary>
        private BaseBuilder.Member<SclClassTemplate> classTemplate;

        public Builder(SclClassTemplateOptClassTemplate origin = null) : base(origin)
        {
            if (origin is not null)
            {
                classTemplate.Value = origin.ClassTemplate;
            }
        }

        public override int TypeId => SclConstants.ClassTemplateOptClassTemplate;

        public SclClassTemplate ClassTemplate
        {
            get => classTemplate.Value;
            // Null is rejected here rather than at build time.
            set => classTemplate.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ClassTemplate value can't be null."), this);
        }

        public TBuilder GetClassTemplateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclClassTemplate
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Gets or creates a nested builder for the class template slot through the given
            // factory and stores it in classTemplate.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclClassTemplate, TNode, TBuilder>(factory, ref classTemplate);
        }

        public SclClassTemplate.Builder GetClassTemplateBuilder()
        {
            return GetClassTemplateBuilder<SclClassTemplate, SclClassTemplate.Builder>(SclClassTemplate.Factory);
        }

        public void SetClassTemplateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclClassTemplate
        {
            classTemplate.SetBuilder((IAstBuilder<SclClassTemplate>)builder, this);
        }

        public MemberProxy<SclClassTemplate> GetClassTemplateSlot()
        {
            // The proxy reads and writes the classTemplate field by reference on this builder.
            return BaseBuilder.CreateMemberProxy<Builder, SclClassTemplate>(this, builder => ref builder.classTemplate);
        }

        protected override SclClassTemplateOptClassTemplate BuildImpl()
        {
            // When editing an existing node, copying keeps its Extends keyword and only replaces
            // the class template.
            if (Origin is not null)
            {
                return Origin.Copy(classTemplate.GetValue(), CopyTrackerToken);
            }
            try
            {
                return SclEmit.Instance.ClassTemplateOptClassTemplate(classTemplate.GetValue(), Comments);
            }
            catch (ArgumentNullException ex)
            {
                // Converts the ArgumentNullException from validation into the builder's
                // missing-member exception.
                throw GetMissingMemberException(ex);
            }
        }
    }
}

/// <summary>
/// Variant where the extends keyword may be absent and a template body is required.
/// </summary>
public class SclClassTemplateOptTemplateBody : SclClassTemplateOpt
{
    /// <summary>
    /// Empty when the source has no extends keyword.
    /// </summary>
    public readonly Option<SclKeyword> Extends;
    public readonly SclTemplateBody TemplateBody;

    /// <summary>
    /// The native node name as defined in the grammar.
    /// </summary>
    public new const string NodeName = "ClassTemplateOptTemplateBody";

    private static NodeFactory factory;
    /// <summary>
    /// Returned as this variant's serializer Key.
    /// </summary>
    private const long uniqueKey = 637641222470294058L;

    /// <inheritdoc/>
    public override string GetName() => TemplateBody.GetName();

    /// <summary>
    /// Only TemplateBody is validated; an empty Extends option is allowed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclTemplateBody templateBody)
    {
        string missingMember = templateBody is null ? "TemplateBody" : null;
        if (missingMember != null)
        {
            throw new ArgumentNullException(missingMember, "SclClassTemplateOptTemplateBody must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected SclClassTemplateOptTemplateBody(Option<SclKeyword> extends, SclTemplateBody templateBody, int __filler) : base(0)
    {
        Extends = extends;
        TemplateBody = templateBody;
    }

    /// <summary>
    /// The default branch is never reached, because MemberValidation throws first on a null
    /// template body.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclClassTemplateOptTemplateBody(Option<SclKeyword> extends, SclTemplateBody templateBody)
        : this(extends, MemberValidation(templateBody) ? templateBody : default, 0)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclClassTemplateOptTemplateBody(Option<SclKeyword> extends, SclTemplateBody templateBody, ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, extends, MemberValidation(templateBody) ? templateBody : default)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclClassTemplateOptTemplateBody(ref LocationInfo locationInfo, Option<SclKeyword> extends, SclTemplateBody templateBody) : base(ref locationInfo, false)
    {
        Extends = extends;
        TemplateBody = templateBody;
    }

    [ExcludeFromCodeCoverage]
    protected SclClassTemplateOptTemplateBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SclClassTemplateOptTemplateBody(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SclClassTemplateOptTemplateBody(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclClassTemplateOptTemplateBody(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.ClassTemplateOptTemplateBody;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0)
        {
            // The option fills the slot itself, so an absent keyword still occupies index 0.
            return Extends.Fill(ref slot);
        }
        if (index == 1)
        {
            return slot.Fill((ICompound)TemplateBody);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<SclClassTemplateOptTemplateBody, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// The tri-state extends picks the keyword: null keeps the current option, true puts in a new
    /// Extends keyword, and false empties it. For example, Copy(false) on a node with the keyword
    /// yields one without it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclClassTemplateOptTemplateBody Copy(bool? extends = null, SclTemplateBody templateBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        Option<SclKeyword> extendsOption = extends.HasValue
            ? extends.Value ? (Option<SclKeyword>)(SclKeyword)Keyword.Extends : (Option<SclKeyword>)Option.Empty
            : Extends;
        // A null templateBody keeps the existing body.
        SclClassTemplateOptTemplateBody copy = SclEmit.Instance.CreateClassTemplateOptTemplateBody(extendsOption, templateBody ?? TemplateBody);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Both children pass through the replacer context; the keyword goes through as an option.
        return SclEmit.Instance.CreateClassTemplateOptTemplateBody(ctx.Apply<SclKeyword>(Extends), ctx.Apply<SclTemplateBody>(TemplateBody));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SclClassTemplateOptTemplateBody, Builder>
    {
        protected override SclClassTemplateOptTemplateBody CreateErrorNode(ref LocationInfo location)
        {
            return new SclClassTemplateOptTemplateBody(ref location);
        }

        protected override SclClassTemplateOptTemplateBody CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SclClassTemplateOptTemplateBody(text);
        }

        public override Builder CreateBuilder(SclClassTemplateOptTemplateBody node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SclClassTemplateOptTemplateBody>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(SclClassTemplateOptTemplateBody node, SerializerContext ctx)
        {
            // The option writes itself, and CreateObject reads it back with
            // Option<SclKeyword>.Read in the same position.
            node.Extends.Serialize(ctx);
            ctx.Write<SclTemplateBody>(node.TemplateBody);
        }

        protected override SclClassTemplateOptTemplateBody CreateObject(SerializerContext ctx)
        {
            // Reads in write order and skips validation through the filler overload.
            return new SclClassTemplateOptTemplateBody(Option<SclKeyword>.Read(ctx), (SclTemplateBody)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclClassTemplateOptTemplateBody>
    {
        /// <summary>
        /// Null means "not set": it keeps the origin's keyword on copy, and it is passed as-is to
        /// SclEmit when there is no origin.
        /// </summary>
        private bool? extends;
        private BaseBuilder.Member<SclTemplateBody> templateBody;

        public Builder(SclClassTemplateOptTemplateBody origin = null) : base(origin)
        {
            if (origin is not null)
            {
                // Set to true only when the origin has the keyword; otherwise it stays null, and
                // the copy keeps the origin's empty option.
                if (origin.Extends.HasValue)
                {
                    extends = origin.Extends.HasValue;
                }
                templateBody.Value = origin.TemplateBody;
            }
        }

        public override int TypeId => SclConstants.ClassTemplateOptTemplateBody;

        public bool? Extends
        {
            get => extends;
            set
            {
                extends = value;
                // Marks the builder as changed after any assignment, including setting null.
                SetModified();
            }
        }

        public SclTemplateBody TemplateBody
        {
            get => templateBody.Value;
            // Null is rejected here rather than at build time.
            set => templateBody.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TemplateBody value can't be null."), this);
        }

        public TBuilder GetTemplateBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclTemplateBody
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Gets or creates a nested builder for the template body slot and stores it in
            // templateBody.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclTemplateBody, TNode, TBuilder>(factory, ref templateBody);
        }

        public SclTemplateBody.Builder GetTemplateBodyBuilder()
        {
            return GetTemplateBodyBuilder<SclTemplateBody, SclTemplateBody.Builder>(SclTemplateBody.Factory);
        }

        public void SetTemplateBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclTemplateBody
        {
            templateBody.SetBuilder((IAstBuilder<SclTemplateBody>)builder, this);
        }

        public MemberProxy<SclTemplateBody> GetTemplateBodySlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SclTemplateBody>(this, builder => ref builder.templateBody);
        }

        protected override SclClassTemplateOptTemplateBody BuildImpl()
        {
            if (Origin is not null)
            {
                // A nested builder, when present, is built first and wins over the stored value;
                // otherwise the stored TemplateBody is used.
                return Origin.Copy(extends, ((IBuilder<SclTemplateBody>)templateBody.Builder)?.Build() ?? templateBody.Value, CopyTrackerToken);
            }
            try
            {
                return SclEmit.Instance.ClassTemplateOptTemplateBody(extends, ((IBuilder<SclTemplateBody>)templateBody.Builder)?.Build() ?? templateBody.Value, Comments);
            }
            catch (ArgumentNullException ex)
            {
                // Turns the null-member exception into the builder's missing-member error.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
