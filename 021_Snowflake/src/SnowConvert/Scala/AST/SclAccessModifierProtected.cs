/*
 * Models a Scala `protected` access modifier as an immutable syntax node made of the keyword and
 * an optional access qualifier. Its internal constructors reject a null keyword before delegating
 * to protected constructors that assign it. Separate error constructors create nodes that carry no
 * keyword. Slots, copies, replacements and serialization treat the keyword as the first child and
 * the qualifier as the second. The nested Builder collects a qualifier and yields a node either by
 * copying an origin or through SclEmit.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
    using Zenletia.Common.AST;
    using System;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    
    public class SclAccessModifierProtected : SclAccessModifier
    {
        /// <summary>
        /// Left null by the error constructors, and not checked when a node is read back by the
        /// serializer.
        /// </summary>
        public readonly SclKeyword Protected;
        public const string NodeName = "AccessModifierProtected";
        public override SclKeyword GetAccessModifier()
        {
            return Protected;
        }
        
        /// <summary>
        /// MemberValidation is called inside the conditional so that the check happens before
        /// chaining. The conditional itself never picks null, because validation throws instead of
        /// returning false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclAccessModifierProtected(SclKeyword @protected, Option<SclAccessQualifier> accessQualifier) : this(MemberValidation(@protected) ? @protected : null, accessQualifier, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclKeyword @protected)
        {
             // Uses "Protected" as the parameter name so that the exception points at the missing
             // field.
             string argName = @protected == null ? "Protected" : null;
             if (argName != null) throw new ArgumentNullException(argName, "SclAccessModifierProtected must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The int argument carries no value and only distinguishes this overload from the
        /// validating internal one. Callers of this overload, such as the serializer, bypass the
        /// null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclAccessModifierProtected(SclKeyword @protected, Option<SclAccessQualifier> accessQualifier, int __filler) : base(accessQualifier, 0)
        {
            this.Protected = @protected;
        }
        
        /// <summary>
        /// Validates the keyword like the location-free constructor and also records the source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclAccessModifierProtected(SclKeyword @protected, Option<SclAccessQualifier> accessQualifier, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@protected) ? @protected : null, accessQualifier)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SclAccessModifierProtected(ref LocationInfo locationInfo, SclKeyword @protected, Option<SclAccessQualifier> accessQualifier) : base(ref locationInfo, accessQualifier)
        {
            this.Protected = @protected;
        }
        
        /// <summary>
        /// Builds an error node whose keyword stays null, while the base records the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclAccessModifierProtected(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SclAccessModifierProtected(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SclAccessModifierProtected(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SclAccessModifierProtected(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SclConstants.AccessModifierProtected;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 returns the keyword and index 1 the qualifier. Any other index throws,
            // matching a SlotCount of 2.
            if (index == 0) return slot.Fill(this.Protected);
            if (index == 1) return this.AccessQualifier.Fill(ref slot);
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
        /// Lazily filled by the Factory getter; later reads return the same instance.
        /// </summary>
        private static Factory<SclAccessModifierProtected, Builder> factory;
        
        [ExcludeFromCodeCoverage]
        public static Factory<SclAccessModifierProtected, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory1());
            }
        }
        
        [ExcludeFromCodeCoverage]
        private class Factory1 : Factory<SclAccessModifierProtected, Builder>
        {
            protected override SclAccessModifierProtected CreateErrorNode(ref LocationInfo location)
            {
                return new SclAccessModifierProtected(ref location);
            }
            
            protected override SclAccessModifierProtected CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclAccessModifierProtected(text);
            }
            
            public override Builder CreateBuilder(SclAccessModifierProtected node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Bridges the base type's copy hook to the typed Copy below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SclAccessModifier CopyAccessModifier(Option<SclAccessQualifier>? accessQualifier, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(accessQualifier: accessQualifier, trackerTokenSource: trackerTokenSource);
        }
        
        /// <summary>
        /// Passing no accessQualifier (null) keeps the current one, and passing any Option,
        /// including an empty one, overrides it. For example, Copy(accessQualifier: otherOption)
        /// produces a node with the same keyword and otherOption as its qualifier.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclAccessModifierProtected Copy(Option<SclAccessQualifier>? accessQualifier = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = SclEmit.Instance.CreateAccessModifierProtected(this.Protected, accessQualifier.HasValue ? accessQualifier.Value : this.AccessQualifier);
            // Links the new node to this one through the tracker token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from the replacer's results for both children, so changes inside
            // the qualifier propagate into a new modifier.
            return SclEmit.Instance.CreateAccessModifierProtected(ctx.Apply(this.Protected), ctx.Apply(this.AccessQualifier));
        }
        
        /// <summary>
        /// Returned by the serializer as its Key, tying stored data to this node type.
        /// </summary>
        private const long uniqueKey = 637660082647492570;
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that composition can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclAccessModifierProtected>
        {
            public override long Key
            {
                get
                {
                    return SclAccessModifierProtected.uniqueKey;
                }
            }
            
            protected override void WriteChildren(SclAccessModifierProtected node, SerializerContext ctx)
            {
                // The write order here, keyword then qualifier, must match the read order in
                // CreateObject.
                ctx.Write(node.Protected);
                node.AccessQualifier.Serialize(ctx);
            }
            
            protected override SclAccessModifierProtected CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so a stored null keyword is accepted as is.
                return new SclAccessModifierProtected((SclKeyword)ctx.Read(), Option<SclAccessQualifier>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclAccessModifierProtected>
        {
            
            /// <summary>
            /// Stores a qualifier value or a nested builder for it. There is no member for the
            /// keyword, which comes from the origin or from SclEmit.
            /// </summary>
            private BaseBuilder.Member<SclAccessQualifier> accessQualifier;
            public Builder(SclAccessModifierProtected origin = default) : base(origin)
            {
                if (origin != null)
                {
                    // Copies the origin's qualifier only when present, so an empty Option leaves
                    // the member unset.
                    if (origin.AccessQualifier.HasValue)
                    {
                        this.accessQualifier.Value = origin.AccessQualifier.Value;
                    }
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return SclConstants.AccessModifierProtected;
                }
            }
            
            public SclAccessQualifier AccessQualifier
            {
                get
                {
                    return this.accessQualifier.Value;
                }
                set
                {
                    this.accessQualifier.SetValue(value, this);
                }
            }
            
            public TBuilder GetAccessQualifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclAccessQualifier where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SclAccessQualifier, TNode, TBuilder>(factory, ref this.accessQualifier);
            }
            
            public void SetAccessQualifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclAccessQualifier
            {
                this.accessQualifier.SetBuilder(builder, this);
            }
            
            public MemberProxy<SclAccessQualifier> GetAccessQualifierSlot()
            {
                // Returns a reference to the field itself, so edits through the proxy affect this
                // builder directly.
                return CreateMemberProxy<Builder, SclAccessQualifier>(this, (Builder builder) => ref builder.accessQualifier);
            }
            
            protected override SclAccessModifierProtected BuildImpl()
            {
                if (this.Origin != null)
                {
                    // When built from an existing node, the node is copied with the nested
                    // builder's output if one exists, otherwise with the stored value, so the
                    // original keyword is kept.
                    return this.Origin.Copy(accessQualifier: (Option<SclAccessQualifier>)(this.accessQualifier.Builder?.Build() ?? this.accessQualifier.Value), trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // With no origin, SclEmit creates the node from the qualifier and the attached
                    // comments.
                    return SclEmit.Instance.AccessModifierProtected((this.accessQualifier.Builder?.Build() ?? this.accessQualifier.Value), this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Converts a null-member failure into the builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
