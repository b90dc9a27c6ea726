/*
 * Represents a syntax-tree node with five readonly children: identifiers, a colon, a type, an
 * assignment operator and an underscore. The internal constructors run MemberValidation inside the
 * constructor chain, so a null child throws before the base constructor runs; the deserializing
 * constructor stores children without that check. GetSlot, SlotCount and the nested Serializer all
 * use one child order. Replace and Copy rebuild the node through SclEmit.Instance. The Builder
 * edits only the identifiers and the type, and either copies its origin or asks the emitter for a
 * new node.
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
    /// <summary>
    /// GetNames and GetTypeName dereference Ids and Type, so on an error node whose children were
    /// never set they throw NullReferenceException.
    /// </summary>
    public class SclVarDefIdsType : SclVarDef
    {
        /// <summary>
        /// Each child field is set once by a constructor, and the error-node constructors leave all
        /// five null.
        /// </summary>
        public readonly SclIds Ids;
        public readonly SclPunctuator Colon;
        public readonly SclType Type;
        public readonly SclOperator Assign;
        public readonly SclPunctuator Underscore;
        public const string NodeName = "VarDefIdsType";
        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        private static Factory83 factory;
        private const long uniqueKey = 637661752677465185L;
        
        public override string[] GetNames()
        {
            return Ids.GetNames();
        }
        
        public override string GetTypeName()
        {
            return Type.GetName();
        }
        
        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes ids
        /// through. Calling it in the argument list makes the null check run before the base
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclVarDefIdsType(SclIds ids, SclPunctuator colon, SclType type, SclOperator assign, SclPunctuator underscore)
            : this(MemberValidation(ids, colon, type, assign, underscore) ? ids : null, colon, type, assign, underscore, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclIds ids, SclPunctuator colon, SclType type, SclOperator assign, SclPunctuator underscore)
        {
            // Members are checked in declaration order and only the first null one is named. For
            // example, if both colon and type are null, the exception names Colon.
            var missingMember = ids == null ? "Ids" : colon == null ? "Colon" : type == null ? "Type" : assign == null ? "Assign" : underscore == null ? "Underscore" : null;
            if (missingMember != null)
            {
                throw new System.ArgumentNullException(missingMember, "SclVarDefIdsType must not contain null members.");
            }

            return true;
        }
        
        /// <summary>
        /// Stores the children without any null check. The int parameter only selects this
        /// overload, and the Serializer's CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclVarDefIdsType(SclIds ids, SclPunctuator colon, SclType type, SclOperator assign, SclPunctuator underscore, int __filler)
            : base(0)
        {
            Ids = ids;
            Colon = colon;
            Type = type;
            Assign = assign;
            Underscore = underscore;
        }
        
        /// <summary>
        /// Validates the children like the first internal constructor, keeps the given location and
        /// passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclVarDefIdsType(SclIds ids, SclPunctuator colon, SclType type, SclOperator assign, SclPunctuator underscore, ref LocationInfo locationInfo)
            :this(ref locationInfo, 
                MemberValidation(ids, colon, type, assign, underscore) ? ids : null,
                colon, type, assign, underscore)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclVarDefIdsType(ref LocationInfo locationInfo, SclIds ids, SclPunctuator colon, SclType type, SclOperator assign, SclPunctuator underscore)
            : base(ref locationInfo, false)
        {
            Ids = ids;
            Colon = colon;
            Type = type;
            Assign = assign;
            Underscore = underscore;
        }
        [ExcludeFromCodeCoverage]
        protected SclVarDefIdsType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclVarDefIdsType(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclVarDefIdsType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SclVarDefIdsType(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SclConstants.VarDefIdsType;
            }
        } 
        
        /// <summary>
        /// Indexes 0 to 4 map to Ids, Colon, Type, Assign and Underscore in that order, matching
        /// SlotCount of 5; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Ids);
                case 1:
                    return slot.Fill(Colon);
                case 2:
                    return slot.Fill(Type);
                case 3:
                    return slot.Fill(Assign);
                case 4:
                    return slot.Fill(Underscore);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<SclVarDefIdsType, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory83());
            }
        }
        
        /// <summary>
        /// Only the identifiers and the type can be replaced. A null argument keeps the current
        /// child, so Copy can never set either one to null. Colon, Assign and Underscore always
        /// come from this node, and the result is registered through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclVarDefIdsType Copy(SclIds ids = null, SclType type = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SclEmit.Instance.CreateVarDefIdsType(ids ?? Ids, Colon, type ?? Type, Assign, Underscore);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the context to every child in slot order and emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateVarDefIdsType(ctx.Apply(Ids),ctx.Apply(Colon),ctx.Apply(Type),ctx.Apply(Assign),ctx.Apply(Underscore));
        }
        
        [ExcludeFromCodeCoverage]
        private class Factory83 : Factory<SclVarDefIdsType, Builder>
        {
            protected override SclVarDefIdsType CreateErrorNode(ref LocationInfo location)
            {
                return new SclVarDefIdsType(ref location);
            }
            protected override SclVarDefIdsType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclVarDefIdsType(text);
            }
            public override Builder CreateBuilder(SclVarDefIdsType node = null)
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
        internal class Serializer : CompoundSerializer<SclVarDefIdsType>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes the five children in slot order. CreateObject reads them back in exactly this
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SclVarDefIdsType node, SerializerContext ctx)
            {
                ctx.Write<SclIds>(node.Ids);
                ctx.Write<SclPunctuator>(node.Colon);
                ctx.Write<SclType>(node.Type);
                ctx.Write<SclOperator>(node.Assign);
                ctx.Write<SclPunctuator>(node.Underscore);
            }
            
            protected override SclVarDefIdsType CreateObject(SerializerContext ctx)
            {
                // Casts each value read to its child type, in write order, and builds through the
                // constructor that skips MemberValidation.
                return new SclVarDefIdsType((SclIds)ctx.Read(), (SclPunctuator)ctx.Read(), (SclType)ctx.Read(), (SclOperator)ctx.Read(), (SclPunctuator)ctx.Read(), 0);
            }
        }
        
        /// <summary>
        /// Only the Ids and Type members can be edited here, and each can hold either a finished
        /// node or a nested builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclVarDefIdsType>
        {
            private Member<SclIds> ids;
            private Member<SclType> type;
            
            /// <summary>
            /// With an origin, both members start from the origin's children, so a build with no
            /// changes reproduces them through Copy.
            /// </summary>
            public Builder(SclVarDefIdsType origin = null) : base(origin)
            {
                if (origin != null)
                {
                    ids.Value = origin.Ids;
                    type.Value = origin.Type;
                    
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return SclConstants.VarDefIdsType;
                }
            }
            
            public SclIds Ids
            {
                get
                {
                    return ids.Value;
                }
                set
                {
                    // A null value throws at once rather than at build time.
                    ids.SetValue(value ?? throw new ArgumentNullException("value", "Ids value can't be null."), this);
                }
            }
            public TBuilder GetIdsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclIds
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref ids);
            }
            public SclIds.Builder GetIdsBuilder()
            {
                return GetIdsBuilder(SclIds.Factory);
            }
            
            public void SetIdsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclIds
            {
                ids.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The static lambda returns a reference to the ids field, so the proxy reads and
            /// writes the builder's own member.
            /// </summary>
            public MemberProxy<SclIds> GetIdsSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.ids);
            }
            
            public SclType Type
            {
                get
                {
                    return type.Value;
                }
                set
                {
                    type.SetValue(value ?? throw new ArgumentNullException("value", "Type value can't be null."), this);
                }
            }
            public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref type);
            }
            
            public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclType
            {
                type.SetBuilder(builder, this);
            }
            
            public MemberProxy<SclType> GetTypeSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.type);
            }
            
            /// <summary>
            /// There are two paths. With an origin the node is copied; otherwise a new node is
            /// emitted from the type, the identifiers and the builder's Comments.
            /// </summary>
            protected override SclVarDefIdsType BuildImpl()
            {
                if (Origin != null) /*Copy*/
                {
                    // A nested Ids builder takes precedence over a stored value. Type comes from
                    // type.GetValue(), and the copy is tracked with CopyTrackerToken.
                    return Origin.Copy(ids.Builder?.Build() ?? ids.Value, type.GetValue(), CopyTrackerToken);
                }
                
                try
                {
                    // Only the type and the identifiers are passed here, so Colon, Assign and
                    // Underscore are left to the emitter call.
                    return SclEmit.Instance.VarDefIdsType(type.GetValue(), ids.Builder?.Build() ?? ids.Value, Comments); 
                }
                catch (ArgumentNullException e)
                {
                     // A missing member reported by the emitter as ArgumentNullException is
                     // rethrown as the builder's missing-member exception.
                     throw GetMissingMemberException(e);
                }
            }
        }
    }
}
