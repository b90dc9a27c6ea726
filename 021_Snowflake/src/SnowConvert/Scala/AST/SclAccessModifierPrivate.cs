/*
 * Models a Scala `private` access modifier as an immutable syntax node that holds the keyword and
 * an optional access qualifier. The internal constructors used for well-formed nodes check the
 * keyword for null and then chain to protected constructors that store it. The error constructors
 * build placeholder nodes without a keyword. Slot access, copying, replacement and serialization
 * all visit the same two children in the same order: keyword first, then qualifier. The nested
 * Builder gathers a qualifier and produces a node, either by copying an origin node or by asking
 * SclEmit to create a new one.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
    using Zenletia.Common.AST;
    using System;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    
    public class SclAccessModifierPrivate : SclAccessModifier
    {
        /// <summary>
        /// Null only on nodes made by the error constructors or by deserialization, because the
        /// validating constructors reject null.
        /// </summary>
        public readonly SclKeyword Private;
        public const string NodeName = "AccessModifierPrivate";
        public override SclKeyword GetAccessModifier()
        {
            return Private;
        }
        
        [ExcludeFromCodeCoverage]
        internal SclAccessModifierPrivate(SclKeyword @private, Option<SclAccessQualifier> accessQualifier) : this(MemberValidation(@private) ? @private : null, accessQualifier, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclKeyword @private)
        {
             // The argument name matches the field name so that the exception identifies the
             // missing member, which the Builder later turns into a missing-member error.
             string argName = @private == null ? "Private" : null;
             if (argName != null) throw new ArgumentNullException(argName, "SclAccessModifierPrivate must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The unused int parameter only separates this non-validating overload from the internal
        /// one with the same first two parameters. The serializer uses it, so deserialized nodes
        /// skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclAccessModifierPrivate(SclKeyword @private, Option<SclAccessQualifier> accessQualifier, int __filler) : base(accessQualifier, 0)
        {
            this.Private = @private;
        }
        
        /// <summary>
        /// Applies the same null check as the first internal constructor, but the node also keeps
        /// the given source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclAccessModifierPrivate(SclKeyword @private, Option<SclAccessQualifier> accessQualifier, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@private) ? @private : null, accessQualifier)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SclAccessModifierPrivate(ref LocationInfo locationInfo, SclKeyword @private, Option<SclAccessQualifier> accessQualifier) : base(ref locationInfo, accessQualifier)
        {
            this.Private = @private;
        }
        
        /// <summary>
        /// Error-node constructors leave Private unset, so code that handles error nodes must not
        /// assume a keyword is present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclAccessModifierPrivate(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SclAccessModifierPrivate(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SclAccessModifierPrivate(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SclAccessModifierPrivate(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SclConstants.AccessModifierPrivate;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword and slot 1 is the qualifier. This order must agree with
            // SlotCount and with the serializer's write order.
            if (index == 0) return slot.Fill(this.Private);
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
        /// Created on the first read of Factory and cached for later reads.
        /// </summary>
        private static Factory<SclAccessModifierPrivate, Builder> factory;
        
        [ExcludeFromCodeCoverage]
        public static Factory<SclAccessModifierPrivate, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory0());
            }
        }
        
        [ExcludeFromCodeCoverage]
        private class Factory0 : Factory<SclAccessModifierPrivate, Builder>
        {
            protected override SclAccessModifierPrivate CreateErrorNode(ref LocationInfo location)
            {
                return new SclAccessModifierPrivate(ref location);
            }
            
            protected override SclAccessModifierPrivate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclAccessModifierPrivate(text);
            }
            
            public override Builder CreateBuilder(SclAccessModifierPrivate node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Lets code that holds only the base access-modifier type copy this node while keeping its
        /// concrete type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SclAccessModifier CopyAccessModifier(Option<SclAccessQualifier>? accessQualifier, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(accessQualifier: accessQualifier, trackerTokenSource: trackerTokenSource);
        }
        
        /// <summary>
        /// A null accessQualifier argument keeps the current qualifier, while a supplied Option,
        /// even an empty one, replaces it. For example, Copy() keeps the qualifier and
        /// Copy(accessQualifier: someOption) swaps in someOption. The keyword is always carried
        /// over unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclAccessModifierPrivate Copy(Option<SclAccessQualifier>? accessQualifier = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = SclEmit.Instance.CreateAccessModifierPrivate(this.Private, accessQualifier.HasValue ? accessQualifier.Value : this.AccessQualifier);
            // Records the copy against the token source so that the new node can be traced back to
            // this one.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer before the node is rebuilt, so a replacement
            // anywhere inside the qualifier yields a new modifier node.
            return SclEmit.Instance.CreateAccessModifierPrivate(ctx.Apply(this.Private), ctx.Apply(this.AccessQualifier));
        }
        
        /// <summary>
        /// Identifies this node type in serialized data and is returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 637660082647336162;
        
        /// <summary>
        /// The MEF Export attribute makes this serializer discoverable through composition as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclAccessModifierPrivate>
        {
            public override long Key
            {
                get
                {
                    return SclAccessModifierPrivate.uniqueKey;
                }
            }
            
            protected override void WriteChildren(SclAccessModifierPrivate node, SerializerContext ctx)
            {
                ctx.Write(node.Private);
                node.AccessQualifier.Serialize(ctx);
            }
            
            protected override SclAccessModifierPrivate CreateObject(SerializerContext ctx)
            {
                // Reads the keyword and then the qualifier, mirroring WriteChildren. Changing only
                // one of the two orders would misread stored data.
                return new SclAccessModifierPrivate((SclKeyword)ctx.Read(), Option<SclAccessQualifier>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclAccessModifierPrivate>
        {
            
            /// <summary>
            /// Holds either a finished qualifier value or a nested builder. The keyword has no
            /// builder member and comes from the origin node or from SclEmit.
            /// </summary>
            private BaseBuilder.Member<SclAccessQualifier> accessQualifier;
            public Builder(SclAccessModifierPrivate origin = default) : base(origin)
            {
                if (origin != null)
                {
                    // An empty qualifier on the origin leaves the member unset.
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
                    return SclConstants.AccessModifierPrivate;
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
                // The lambda returns a reference to the builder's own field, so the proxy reads
                // and writes that field in place rather than a copy.
                return CreateMemberProxy<Builder, SclAccessQualifier>(this, (Builder builder) => ref builder.accessQualifier);
            }
            
            protected override SclAccessModifierPrivate BuildImpl()
            {
                if (this.Origin != null)
                {
                    // A pending nested builder takes precedence over a stored value. The result is
                    // wrapped as an Option and passed to Copy, so the origin's keyword is reused
                    // and only the qualifier is replaced.
                    return this.Origin.Copy(accessQualifier: (Option<SclAccessQualifier>)(this.accessQualifier.Builder?.Build() ?? this.accessQualifier.Value), trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node is created from the qualifier and the builder's
                    // comments.
                    return SclEmit.Instance.AccessModifierPrivate((this.accessQualifier.Builder?.Build() ?? this.accessQualifier.Value), this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null member reported during construction is rethrown as the builder's
                    // missing-member exception, which names the member that was not supplied.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
