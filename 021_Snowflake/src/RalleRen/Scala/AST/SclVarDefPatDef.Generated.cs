/*
 * Represents a syntax-tree node that wraps a single SclPatDef child and forwards GetNames,
 * GetTypeName and GetExpression to it. The internal constructors throw when the child is null,
 * while the deserializing constructor stores it unchecked. Copy sends its optional changes to
 * PatDef.Copy and wraps the result, and Replace rebuilds the node from the replaced child. The
 * nested Serializer writes and reads that one child. The Builder holds the child as a value or as
 * a nested builder and always asks the emitter for a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclVarDefPatDef : SclVarDef
    {
        /// <summary>
        /// Set once by a constructor. The error-node constructors leave it null, and then the three
        /// forwarding methods throw NullReferenceException.
        /// </summary>
        public readonly SclPatDef PatDef;
        public const string NodeName = "VarDefPatDef";
        private static Factory84 factory;
        private const long uniqueKey = 637661752677474473L;
        
        public override string[] GetNames()
        {
            return PatDef.GetNames();
        }
        
        public override string GetTypeName()
        {
            return PatDef.GetTypeName();
        }
        
        public override SclExpr GetExpression()
        {
            return PatDef.GetExpression();
        }
        
        /// <summary>
        /// MemberValidation returns true or throws, so patDef always passes through, and the check
        /// runs before the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclVarDefPatDef(SclPatDef patDef)
            : this(MemberValidation(patDef) ? patDef : null, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclPatDef patDef)
        {
            var missingMember = patDef == null ? "PatDef" : null;
            if (missingMember != null)
            {
                throw new System.ArgumentNullException(missingMember, "SclVarDefPatDef must not contain null members.");
            }

            return true;
        }
        
        /// <summary>
        /// Stores the child without the null check. The Serializer's CreateObject uses this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclVarDefPatDef(SclPatDef patDef, int __filler)
            : base(0)
        {
            PatDef = patDef;
        }
        
        /// <summary>
        /// Validates like the first internal constructor, keeps the given location and passes false
        /// as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclVarDefPatDef(SclPatDef patDef, ref LocationInfo locationInfo)
            :this(ref locationInfo, 
                MemberValidation(patDef) ? patDef : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclVarDefPatDef(ref LocationInfo locationInfo, SclPatDef patDef)
            : base(ref locationInfo, false)
        {
            PatDef = patDef;
        }
        [ExcludeFromCodeCoverage]
        protected SclVarDefPatDef(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclVarDefPatDef(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true as the error flag. Factory84 uses this overload and the text overload to
        /// create error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclVarDefPatDef(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SclVarDefPatDef(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SclConstants.VarDefPatDef;
            }
        } 
        
        /// <summary>
        /// The only slot, index 0, is PatDef, matching SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(PatDef);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<SclVarDefPatDef, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory84());
            }
        }
        
        /// <summary>
        /// All changes go to the inner PatDef through its own Copy. The same token source is passed
        /// both to that inner Copy and to TrackCopy for the new wrapper node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclVarDefPatDef Copy(Sequence<SclPattern2, SclComma> pattern2 = null, Option<SclColonType>? colonType = null, SclExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SclEmit.Instance.CreateVarDefPatDef(PatDef.Copy(pattern2:pattern2, colonType:colonType, expr:expr, trackerTokenSource: trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to the single child and wraps the result through the emitter.
            return SclEmit.Instance.CreateVarDefPatDef(ctx.Apply(PatDef));
        }
        
        [ExcludeFromCodeCoverage]
        private class Factory84 : Factory<SclVarDefPatDef, Builder>
        {
            protected override SclVarDefPatDef CreateErrorNode(ref LocationInfo location)
            {
                return new SclVarDefPatDef(ref location);
            }
            protected override SclVarDefPatDef CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclVarDefPatDef(text);
            }
            public override Builder CreateBuilder(SclVarDefPatDef node = null)
            {
                return new Builder(node);
            }
        } 
        
        /// <summary>
        /// The Export attribute lets a MEF composition container discover this serializer as an
        /// ISerializerDelegate; its Key is uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclVarDefPatDef>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes the one child, which CreateObject reads back in the same position.
            /// </summary>
            protected override void WriteChildren(SclVarDefPatDef node, SerializerContext ctx)
            {
                ctx.Write<SclPatDef>(node.PatDef);
            }
            
            protected override SclVarDefPatDef CreateObject(SerializerContext ctx)
            {
                return new SclVarDefPatDef((SclPatDef)ctx.Read(), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclVarDefPatDef>
        {
            /// <summary>
            /// Holds the child either as a finished SclPatDef or as a nested builder obtained
            /// through GetPatDefBuilder.
            /// </summary>
            private Member<SclPatDef> patDef;
            
            /// <summary>
            /// With an origin, the member starts from the origin's PatDef, so a build with no
            /// changes emits a node around that same child.
            /// </summary>
            public Builder(SclVarDefPatDef origin = null) : base(origin)
            {
                if (origin != null)
                {
                    patDef.Value = origin.PatDef;
                    
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return SclConstants.VarDefPatDef;
                }
            }
            
            public SclPatDef PatDef
            {
                get
                {
                    return patDef.Value;
                }
                set
                {
                    // A null value throws at once instead of failing later in BuildImpl.
                    patDef.SetValue(value ?? throw new ArgumentNullException("value", "PatDef value can't be null."), this);
                }
            }
            public TBuilder GetPatDefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclPatDef
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref patDef);
            }
            public SclPatDef.Builder GetPatDefBuilder()
            {
                return GetPatDefBuilder(SclPatDef.Factory);
            }
            
            public void SetPatDefBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclPatDef
            {
                patDef.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The static lambda returns a reference to the patDef field, so the proxy works on the
            /// builder's own member.
            /// </summary>
            public MemberProxy<SclPatDef> GetPatDefSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.patDef);
            }
            
            /// <summary>
            /// Unlike the SclVarDefIdsType builder, there is no Origin branch and no Comments
            /// argument, so the node is always emitted from patDef.GetValue().
            /// </summary>
            protected override SclVarDefPatDef BuildImpl()
            {                
                try
                {
                    return SclEmit.Instance.VarDefPatDef(patDef.GetValue()); 
                }
                catch (ArgumentNullException e)
                {
                     // A missing PatDef reaches the caller as the builder's missing-member
                     // exception rather than as the raw ArgumentNullException.
                     throw GetMissingMemberException(e);
                }
            }
        }
    }
}
