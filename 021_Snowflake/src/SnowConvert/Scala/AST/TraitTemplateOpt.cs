/*
 * Defines the syntax-tree nodes for the optional part after a Scala trait name, plus their
 * abstract base. One form holds an optional extends keyword and a required template body. The
 * other holds a required extends keyword and a trait template, and forwards name queries to that
 * template. Each node checks required children in its internal constructors, exposes children to
 * generic tree walking through numbered slots, and rebuilds itself through SclEmit for copies and
 * replacements. Each has a MEF-exported serializer with a fixed child order, and a Builder that,
 * when started from an existing node, produces its result by copying that node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;


namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Scala AstNode representing a Trait Template option with a Template Body.
    /// </summary>
    public class SclTraitTemplateOptTemplateBody : SclTraitTemplateOpt
    {
        /// <summary>
        /// An empty Option means the source had no extends keyword; a present value holds the
        /// keyword itself.
        /// </summary>
        public readonly Option<SclKeyword> Extends;
        /// <summary>
        /// Required: the internal constructors and the builder setter both reject null here, but
        /// the serializer path does not run that check.
        /// </summary>
        public readonly SclTemplateBody TemplateBody;

        /// <summary>
        /// Node Type name for Scala Trait Declaration Template Body: <c>TraitTemplateOptTemplateBody</c>
        /// </summary>
        public const string NodeName = "TraitTemplateOptTemplateBody";

        /// <summary>
        /// Created by the Factory property on first access and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Reported as the Key of the nested Serializer.
        /// </summary>
        private const long uniqueKey = 637648909140216035L;

        /// <summary>
        /// Throws ArgumentNullException naming the missing member, or returns true. It returns a
        /// bool so it can run inside a constructor initializer, before the chained constructor.
        /// Extends is not checked because absence is a valid Option value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclTemplateBody templateBody)
        {
            string missingMember = templateBody == null ? "TemplateBody" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SclTraitTemplateOptTemplateBody must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns the children without any check. The serializer's CreateObject uses this path,
        /// and the __filler argument only keeps the signature distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTraitTemplateOptTemplateBody(Option<SclKeyword> extends, SclTemplateBody templateBody, int __filler) : base(0)
        {
            Extends = extends;
            TemplateBody = templateBody;
        }

        /// <summary>
        /// Validates first, then chains to the unchecked constructor. Because MemberValidation
        /// either throws or returns true, the conditional always passes templateBody itself and
        /// never the default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTraitTemplateOptTemplateBody(Option<SclKeyword> extends, SclTemplateBody templateBody)
            : this(extends, MemberValidation(templateBody) ? templateBody : default, 0)
        {
        }

        /// <summary>
        /// Runs the same check, then chains to the location-carrying constructor, which records the
        /// node as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTraitTemplateOptTemplateBody(Option<SclKeyword> extends, SclTemplateBody templateBody, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, extends, MemberValidation(templateBody) ? templateBody : default)
        {
        }

        /// <summary>
        /// Passes isError false to the base, unlike the single-argument location constructor, which
        /// passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTraitTemplateOptTemplateBody(ref LocationInfo locationInfo, Option<SclKeyword> extends, SclTemplateBody templateBody) : base(ref locationInfo, false)
        {
            Extends = extends;
            TemplateBody = templateBody;
        }

        [ExcludeFromCodeCoverage]
        protected SclTraitTemplateOptTemplateBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// NodeFactory uses this to make an error node from raw text. No children are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclTraitTemplateOptTemplateBody(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes isError true. NodeFactory uses it for error nodes at a source location, and no
        /// children are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclTraitTemplateOptTemplateBody(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclTraitTemplateOptTemplateBody(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Uses the same constant that the Builder reports as its TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SclConstants.TraitTemplateOptTemplateBody;
            }
        }

        /// <summary>
        /// Slot 0 is the optional keyword, which fills the slot itself through Option.Fill; slot 1
        /// is the template body. Any other index, including a negative one, throws. This method and
        /// SlotCount must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return Extends.Fill(ref slot);
            }
            if (index == 1)
            {
                return slot.Fill((ICompound)TemplateBody);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Lazily supplies the shared NodeFactory that creates error nodes and builders for this
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SclTraitTemplateOptTemplateBody, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// extends has three states: null keeps the current Extends, true sets a fresh Extends
        /// keyword, and false clears it. For example, Copy(false) on a node with the keyword yields
        /// Option.Empty with the same body. A null templateBody keeps the current body. The new
        /// node and token source are then handed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclTraitTemplateOptTemplateBody Copy(bool? extends = null, SclTemplateBody templateBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Option<SclKeyword> newExtends = extends.HasValue
                ? (extends.Value ? (Option<SclKeyword>)(SclKeyword)Keyword.Extends : Option.Empty)
                : Extends;
            SclTraitTemplateOptTemplateBody copy = SclEmit.Instance.CreateTraitTemplateOptTemplateBody(newExtends, templateBody ?? TemplateBody);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child is passed through ctx.Apply, and the node is rebuilt from the results through
        /// SclEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateTraitTemplateOptTemplateBody(ctx.Apply<SclKeyword>(Extends), ctx.Apply<SclTemplateBody>(TemplateBody));
        }

        /// <summary>
        /// Both error-node overloads use constructors that assign no children. CreateBuilder seeds
        /// a Builder with the given node as its origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SclTraitTemplateOptTemplateBody, Builder>
        {
            protected override SclTraitTemplateOptTemplateBody CreateErrorNode(ref LocationInfo location)
            {
                return new SclTraitTemplateOptTemplateBody(ref location);
            }

            protected override SclTraitTemplateOptTemplateBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclTraitTemplateOptTemplateBody(text);
            }

            public override Builder CreateBuilder(SclTraitTemplateOptTemplateBody node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF composition discover this class as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclTraitTemplateOptTemplateBody>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes Extends and then TemplateBody. CreateObject reads in the same order, so the
            /// two methods must change together.
            /// </summary>
            protected override void WriteChildren(SclTraitTemplateOptTemplateBody node, SerializerContext ctx)
            {
                node.Extends.Serialize(ctx);
                ctx.Write(node.TemplateBody);
            }

            protected override SclTraitTemplateOptTemplateBody CreateObject(SerializerContext ctx)
            {
                // Rebuilds through the __filler constructor, which skips MemberValidation.
                return new SclTraitTemplateOptTemplateBody(Option<SclKeyword>.Read(ctx), (SclTemplateBody)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclTraitTemplateOptTemplateBody>
        {
            /// <summary>
            /// Null means "not set". From an origin, it becomes true only when the origin has the
            /// keyword. An origin without the keyword leaves it null, so Copy in BuildImpl keeps
            /// the keyword absent.
            /// </summary>
            private bool? extends;
            private BaseBuilder.Member<SclTemplateBody> templateBody;

            public Builder(SclTraitTemplateOptTemplateBody origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Extends.HasValue)
                    {
                        extends = origin.Extends.HasValue;
                    }
                    // Stored as a plain value. A nested builder attached later takes precedence
                    // over it in BuildImpl.
                    templateBody.Value = origin.TemplateBody;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SclConstants.TraitTemplateOptTemplateBody;
                }
            }

            public bool? Extends
            {
                get
                {
                    return extends;
                }
                // Null is accepted here. When the builder has an origin, null makes Copy keep the
                // origin's keyword.
                set
                {
                    extends = value;
                    SetModified();
                }
            }

            public SclTemplateBody TemplateBody
            {
                get
                {
                    return templateBody.Value;
                }
                set
                {
                    // Rejects null when assigned, so a missing body is reported at this point
                    // rather than only at build time.
                    templateBody.SetValue(value ?? throw new ArgumentNullException("value", "TemplateBody value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a nested builder for the body from the given factory, held in the templateBody
            /// member so that BuildImpl builds it.
            /// </summary>
            public TBuilder GetTemplateBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclTemplateBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclTemplateBody, TNode, TBuilder>(factory, ref templateBody);
            }

            public SclTemplateBody.Builder GetTemplateBodyBuilder()
            {
                // Uses SclTemplateBody's own factory for the common case.
                return GetTemplateBodyBuilder<SclTemplateBody, SclTemplateBody.Builder>(SclTemplateBody.Factory);
            }

            public void SetTemplateBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclTemplateBody
            {
                // Attaches an existing builder as the body's source. BuildImpl then builds it in
                // place of any stored value.
                templateBody.SetBuilder((IAstBuilder<SclTemplateBody>)builder, this);
            }

            public MemberProxy<SclTemplateBody> GetTemplateBodySlot()
            {
                // Wraps a by-reference accessor to the templateBody member in a MemberProxy.
                return BaseBuilder.CreateMemberProxy<Builder, SclTemplateBody>(this, builder => ref builder.templateBody);
            }

            /// <summary>
            /// With an origin, the result is a Copy of that origin with the current extends state
            /// and body. A nested builder's result wins over the stored value, and Comments are not
            /// passed on this path. Without an origin, the node is built fresh through SclEmit with
            /// the collected Comments. An ArgumentNullException for a missing member is rethrown as
            /// the builder's missing-member exception.
            /// </summary>
            protected override SclTraitTemplateOptTemplateBody BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(extends, ((IBuilder<SclTemplateBody>)templateBody.Builder)?.Build() ?? templateBody.Value, CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.TraitTemplateOptTemplateBody(extends, ((IBuilder<SclTemplateBody>)templateBody.Builder)?.Build() ?? templateBody.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Scala AstNode representing a Trait Template option with a Trait Template.
    /// </summary>
    public class SclTraitTemplateOptTraitTemplate : SclTraitTemplateOpt, ISclTemplateOpt
    {
        /// <summary>
        /// Required in this form, unlike the optional keyword of the template-body form. It is
        /// validated together with TraitTemplate.
        /// </summary>
        public readonly SclKeyword Extends;
        public readonly SclTraitTemplate TraitTemplate;

        /// <summary>
        /// Node Type name for Scala Trait Declaration Template: <c>TraitTemplateOptTraitTemplate</c>
        /// </summary>
        public const string NodeName = "TraitTemplateOptTraitTemplate";

        private static NodeFactory factory;
        /// <summary>
        /// Reported as the Key of this class's Serializer.
        /// </summary>
        private const long uniqueKey = 637648909140226029L;

        /// <inheritdoc/>
        public override string GetName()
        {
            // Delegates to the trait template, so this node answers with that template's name.
            return TraitTemplate.GetName();
        }

        /// <summary>
        /// Both name queries dereference TraitTemplate. The internal constructors guarantee it is
        /// not null.
        /// </summary>
        public string[] GetNames()
        {
            return TraitTemplate.GetNames();
        }

        /// <summary>
        /// Validates both members, then chains to the unchecked constructor. The conditional always
        /// yields extends because MemberValidation throws instead of returning false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclTraitTemplateOptTraitTemplate(SclKeyword extends, SclTraitTemplate traitTemplate)
            : this(MemberValidation(extends, traitTemplate) ? extends : null, traitTemplate, 0)
        {
        }

        /// <summary>
        /// Extends is checked before TraitTemplate, so when both are null the exception names
        /// Extends.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclKeyword extends, SclTraitTemplate traitTemplate)
        {
            string missingMember = extends == null ? "Extends" : traitTemplate == null ? "TraitTemplate" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SclTraitTemplateOptTraitTemplate must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked path, used by the serializer's CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTraitTemplateOptTraitTemplate(SclKeyword extends, SclTraitTemplate traitTemplate, int __filler) : base(0)
        {
            Extends = extends;
            TraitTemplate = traitTemplate;
        }

        /// <summary>
        /// Runs the same check, then chains to the location constructor that records the node as
        /// not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclTraitTemplateOptTraitTemplate(SclKeyword extends, SclTraitTemplate traitTemplate, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(extends, traitTemplate) ? extends : null, traitTemplate)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclTraitTemplateOptTraitTemplate(ref LocationInfo locationInfo, SclKeyword extends, SclTraitTemplate traitTemplate) : base(ref locationInfo, false)
        {
            Extends = extends;
            TraitTemplate = traitTemplate;
        }

        [ExcludeFromCodeCoverage]
        protected SclTraitTemplateOptTraitTemplate(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclTraitTemplateOptTraitTemplate(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes isError true for error nodes made by NodeFactory. The text overload above also
        /// assigns no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclTraitTemplateOptTraitTemplate(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclTraitTemplateOptTraitTemplate(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SclConstants.TraitTemplateOptTraitTemplate;
            }
        }

        /// <summary>
        /// Slot 0 is filled directly with the keyword as an Atom, not through Option as in the
        /// other form. Slot 1 is the trait template, and any other index throws.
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
                return slot.Fill((ICompound)TraitTemplate);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SclTraitTemplateOptTraitTemplate, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Only the trait template can be replaced, and a null argument keeps the current one.
        /// Extends is always carried over unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclTraitTemplateOptTraitTemplate Copy(SclTraitTemplate traitTemplate = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclTraitTemplateOptTraitTemplate copy = SclEmit.Instance.CreateTraitTemplateOptTraitTemplate(Extends, traitTemplate ?? TraitTemplate);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through ctx.Apply, so a replacer can substitute the keyword as
            // well as the template.
            return SclEmit.Instance.CreateTraitTemplateOptTraitTemplate(ctx.Apply<SclKeyword>(Extends), ctx.Apply<SclTraitTemplate>(TraitTemplate));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SclTraitTemplateOptTraitTemplate, Builder>
        {
            /// <summary>
            /// Error nodes from a location or from raw text both leave Extends and TraitTemplate
            /// unassigned.
            /// </summary>
            protected override SclTraitTemplateOptTraitTemplate CreateErrorNode(ref LocationInfo location)
            {
                return new SclTraitTemplateOptTraitTemplate(ref location);
            }

            protected override SclTraitTemplateOptTraitTemplate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclTraitTemplateOptTraitTemplate(text);
            }

            public override Builder CreateBuilder(SclTraitTemplateOptTraitTemplate node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclTraitTemplateOptTraitTemplate>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes Extends and then TraitTemplate. CreateObject reads them back in the same
            /// order through the unchecked constructor.
            /// </summary>
            protected override void WriteChildren(SclTraitTemplateOptTraitTemplate node, SerializerContext ctx)
            {
                ctx.Write(node.Extends);
                ctx.Write(node.TraitTemplate);
            }

            protected override SclTraitTemplateOptTraitTemplate CreateObject(SerializerContext ctx)
            {
                return new SclTraitTemplateOptTraitTemplate((SclKeyword)ctx.Read(), (SclTraitTemplate)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclTraitTemplateOptTraitTemplate>
        {
            /// <summary>
            /// There is no member for the keyword. From an origin, Copy carries the origin's
            /// Extends over.
            /// </summary>
            private BaseBuilder.Member<SclTraitTemplate> traitTemplate;

            public Builder(SclTraitTemplateOptTraitTemplate origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the builder with the origin's template as a plain value.
                    traitTemplate.Value = origin.TraitTemplate;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SclConstants.TraitTemplateOptTraitTemplate;
                }
            }

            public SclTraitTemplate TraitTemplate
            {
                get
                {
                    return traitTemplate.Value;
                }
                set
                {
                    // Rejects null when assigned, matching the check in MemberValidation.
                    traitTemplate.SetValue(value ?? throw new ArgumentNullException("value", "TraitTemplate value can't be null."), this);
                }
            }

            public TBuilder GetTraitTemplateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclTraitTemplate
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested template builder held in traitTemplate. Its built result takes
                // precedence over the stored value in BuildImpl.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclTraitTemplate, TNode, TBuilder>(factory, ref traitTemplate);
            }

            public SclTraitTemplate.Builder GetTraitTemplateBuilder()
            {
                return GetTraitTemplateBuilder<SclTraitTemplate, SclTraitTemplate.Builder>(SclTraitTemplate.Factory);
            }

            public void SetTraitTemplateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclTraitTemplate
            {
                // Attaches an existing builder as the template's source for BuildImpl.
                traitTemplate.SetBuilder((IAstBuilder<SclTraitTemplate>)builder, this);
            }

            public MemberProxy<SclTraitTemplate> GetTraitTemplateSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SclTraitTemplate>(this, builder => ref builder.traitTemplate);
            }

            /// <summary>
            /// With an origin, only the template is changed through Copy. Without one, only the
            /// template and Comments are passed to SclEmit; no keyword is passed. A missing-member
            /// ArgumentNullException is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override SclTraitTemplateOptTraitTemplate BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(((IBuilder<SclTraitTemplate>)traitTemplate.Builder)?.Build() ?? traitTemplate.Value, CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.TraitTemplateOptTraitTemplate(((IBuilder<SclTraitTemplate>)traitTemplate.Builder)?.Build() ?? traitTemplate.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Abstract base shared by both trait template option forms. It adds only the NodeName constant
    /// to SclCompound.
    /// </summary>
    public abstract class SclTraitTemplateOpt : SclCompound
    {
        /// <summary>
        /// Node Type name for Scala Template Option Trait: <c>TraitTemplateOpt</c>
        /// </summary>
        public const string NodeName = "TraitTemplateOpt";

        /// <summary>
        /// Each constructor forwards to the matching SclCompound constructor. The single-location
        /// overload passes isError true, marking the node as an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTraitTemplateOpt(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclTraitTemplateOpt(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclTraitTemplateOpt(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclTraitTemplateOpt(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclTraitTemplateOpt(PlainAtom node) : base(node)
        {
        }
    }
}
