/*
 * Defines the generator-clause node made of a required SclGuard and an optional SclSemi, with its
 * factory, serializer and builder. The internal constructors run MemberValidation, which checks
 * only Guard because Semi is an Option and may be empty. Slots, serialization and Replace all
 * handle Semi before Guard. The builder keeps the semicolon as a nullable Semi value rather than
 * as a node. It converts between the two forms when it reads an origin and when Copy builds the
 * new node.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    
    public class SclGeneratorGuard : SclGeneratorClause
    {
        
        /// <summary>
        /// Optional; HasValue tells whether the clause has a semicolon.
        /// </summary>
        public readonly Option<SclSemi> Semi;
        
        /// <summary>
        /// Required; validation rejects null for nodes built through the internal constructors.
        /// </summary>
        public readonly SclGuard Guard;
        
        public new const string NodeName = "GeneratorGuard";
        
        private static Factory127 factory;
        
        private const long uniqueKey = 637649889598197822L;
        
        [ExcludeFromCodeCoverage] // This is generated code
        private static bool MemberValidation(SclGuard guard)
        {
            string memberName;
            // Only Guard is checked, so an empty Semi is valid.
            if ((guard == null))
            {
                memberName = "Guard";
            }
            else
            {
                // all valid
                return true;
            }
            throw new ArgumentNullException(memberName, "SclGeneratorGuard must not contain null members.");
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected SclGeneratorGuard(Option<SclSemi> semi, SclGuard guard, int __filler) : 
                base(0)
        {
            // The filler form sets the fields without validation; the serializer uses it.
            Semi = semi;
            Guard = guard;
        }

        /// <summary>
        /// Checks Guard inside the initializer. On success the guard passes through unchanged;
        /// otherwise an ArgumentNullException names Guard.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclGeneratorGuard(Option<SclSemi> semi, SclGuard guard)
            : this(semi, MemberValidation(guard) ? guard : default, 0)
        {
        }

        /// <summary>
        /// The same check, for the form that also records a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclGeneratorGuard(Option<SclSemi> semi, SclGuard guard, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, semi, MemberValidation(guard) ? guard : default)
        {
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected SclGeneratorGuard(ref LocationInfo locationInfo, Option<SclSemi> semi, SclGuard guard) : 
                base(ref locationInfo, false)
        {
            // Tells the base that this is not an error node.
            Semi = semi;
            Guard = guard;
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected SclGeneratorGuard(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected internal SclGeneratorGuard(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Error-node form that takes only a location; Factory127 calls it.
        /// </summary>
        [ExcludeFromCodeCoverage] // This is generated code
        protected internal SclGeneratorGuard(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected SclGeneratorGuard(PlainAtom node) : 
                base(node)
        {
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected override int AstType
        {
            get
            {
                return SclConstants.GeneratorGuard;
            }
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected override int GetSlot(int index, ref Slot slot)
        {
            // 0 is Semi and 1 is Guard, and any other index throws; SlotCount must stay 2 to
            // match.
            if ((index == 0))
            {
                return this.Semi.Fill(ref slot);
            }
            if ((index == 1))
            {
                return slot.Fill(Guard);
            }
            // Unreachable
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        public static global::Zenletia.Common.AST.Factory<SclGeneratorGuard, SclGeneratorGuard.Builder> Factory
        {
            get
            {
                // Created lazily on first access; later calls reuse it.
                if ((SclGeneratorGuard.factory == null))
                {
                    factory = new Factory127();
                }
                return factory;
            }
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        public SclGeneratorGuard Copy(Semi? semi = default(Semi?), SclGuard guard = default(SclGuard), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A Semi? with a value is converted to an SclSemi node and wrapped in an Option. Null
            // keeps this node's Semi, and a null guard keeps Guard. For example, Copy(guard: g)
            // keeps the current Semi and swaps in g.
            SclGeneratorGuard result = SclEmit.Instance.CreateGeneratorGuard((semi.HasValue ? ((Option<SclSemi>)((SclSemi)(semi.Value))) : this.Semi), (guard ?? Guard));
            // Links the result to this node through TrackCopy, passing the optional tracker
            // source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the context to the optional Semi and to Guard, then builds a new node from
            // the results.
            return SclEmit.Instance.CreateGeneratorGuard(ctx.Apply(this.Semi), ctx.Apply(Guard));
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        private class Factory127 : Factory<SclGeneratorGuard, Builder>
        {
            /// <summary>
            /// Both error-node factories leave Semi and Guard unset.
            /// </summary>
            protected override SclGeneratorGuard CreateErrorNode(ref LocationInfo location)
            {
                return new SclGeneratorGuard(ref location);
            }
            
            protected override SclGeneratorGuard CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclGeneratorGuard(text);
            }

            public override SclGeneratorGuard.Builder CreateBuilder(SclGeneratorGuard node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// The MEF Export makes this serializer discoverable as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclGeneratorGuard>
        {
            public override long Key
            {
                get
                {
                    return SclGeneratorGuard.uniqueKey;
                }
            }
            
            protected override void WriteChildren(SclGeneratorGuard node, SerializerContext ctx)
            {
                // This order must match CreateObject: the Option first, then Guard.
                node.Semi.Serialize(ctx);
                ctx.Write(node.Guard);
            }

            protected override SclGeneratorGuard CreateObject(SerializerContext ctx)
            {
                // Reads in the same order and uses the filler constructor, so MemberValidation
                // does not run.
                return new SclGeneratorGuard(Option<SclSemi>.Read(ctx), ((SclGuard)(ctx.Read())), 0);
            }
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<SclGeneratorGuard>
        {
            
            /// <summary>
            /// Stored as the semicolon's kind rather than as a node; null means no semicolon is
            /// set.
            /// </summary>
            private Semi? semi;
            
            private BaseBuilder.Member<SclGuard> guard;
            
            public Builder(SclGeneratorGuard origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    if (origin.Semi.HasValue)
                    {
                        // Only the origin's Kind is kept, converted to Semi; an origin without a
                        // semicolon leaves semi null.
                        semi = ((Semi)(origin.Semi.Value.Kind));
                    }
                    guard.Value = origin.Guard;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SclConstants.GeneratorGuard;
                }
            }
            
            public Semi? Semi
            {
                get
                {
                    return semi;
                }
                set
                {
                    semi = value;
                    // Only marks the builder as modified; any conversion to a node happens at
                    // build time.
                    SetModified();
                }
            }
            
            public SclGuard Guard
            {
                get
                {
                    return guard.Value;
                }
                set
                {
                    // Null is rejected at once rather than at build time.
                    guard.SetValue((value ?? throw new ArgumentNullException("value", "Guard value can't be null.")), this);
                }
            }
            
            public TBuilder GetGuardBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SclGuard
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets or creates a child builder for Guard, using the base-builder logic on the
                // guard field by reference.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclGuard, TNode, TBuilder>(factory, ref guard);
            }
            
            public void SetGuardBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SclGuard
            {
                guard.SetBuilder(builder, this);
            }
            
            public MemberProxy<SclGuard> GetGuardSlot()
            {
                // The accessor is cached in GuardAccessorCache on the first call and reused
                // afterwards.
                return BaseBuilder.CreateMemberProxy(this, SclGeneratorGuard.Builder.GuardAccessorCache.Accessor ?? (SclGeneratorGuard.Builder.GuardAccessorCache.Accessor = new BaseBuilder.MemberAccessor<global::Snowflake.SnowConvert.Scala.AST.SclGuard, SclGeneratorGuard.Builder>(SclGeneratorGuard.Builder.GuardAccessorCache.Instance.GetGuard)));
            }

            protected override SclGeneratorGuard BuildImpl()
            {
                if ((Origin != null))
                {
                    // Builds through Copy, so a null semi here keeps the origin's Semi instead of
                    // removing it.
                    return Origin.Copy(semi, guard.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Guard comes first here, and the builder's Comments are passed to the new
                    // node.
                    return SclEmit.Instance.GeneratorGuard(guard.GetValue(), semi, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns a null-member failure into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
            
            [Serializable]
            internal sealed class GuardAccessorCache
            {
                
                public static BaseBuilder.MemberAccessor<Snowflake.SnowConvert.Scala.AST.SclGuard, SclGeneratorGuard.Builder> Accessor;
                public static readonly SclGeneratorGuard.Builder.GuardAccessorCache Instance = new SclGeneratorGuard.Builder.GuardAccessorCache();

                internal ref Member<Snowflake.SnowConvert.Scala.AST.SclGuard> GetGuard(SclGeneratorGuard.Builder builder)
                {
                    // Returning the field by reference lets the proxy change it in place.
                    return ref builder.guard;
                }
            }
        }
    }
}
