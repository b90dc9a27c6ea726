/*
 * Models a DROP MASK column action in the Spark SQL syntax tree as an immutable node with two
 * required keyword children, Drop and Mask. The internal constructors check both for null and
 * chain to protected constructors that only assign fields, while the serializer and error-node
 * factory call the unvalidated constructors directly. GetSlot and the Serializer visit Drop and
 * then Mask. The nested Builder has no editable members: it either copies the origin node or asks
 * the Spark emitter for a new node carrying only the builder's comments.
 */
namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    #region namespaces
    
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;
    
    #endregion
    [Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("DDL Content", true, false)][Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("DROP MASK", true, false)]
    public class SparkMaskDrop : SqlAlterColumnAction
    {
        /// <summary>
        /// The two children, in slot and serialization order; the validating constructors require
        /// both to be non-null.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly SparkKeyword Mask;
        
        #region constants
        
        /// <summary>String used in the XML in order to identify a reference to a node of 
        /// type SparkMaskDrop.</summary>
        public const string NodeName = @"MaskDrop";
        
        #endregion
        /// <summary>
        /// Each constructor reads this into a local, so every construction touches this static
        /// field, which is initialised from SparkLanguageServices.InitToken.
        /// </summary>
        static readonly Nil InitToken = SparkLanguageServices.InitToken;
        
        /// <summary>
        /// MemberValidation runs while the chained constructor's arguments are evaluated, so a null
        /// keyword throws before any field is set; the conditional always yields drop.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkMaskDrop(SqlKeyword drop, SparkKeyword mask) : this(MemberValidation(drop, mask)?drop:null, mask, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SparkKeyword mask)
        {
            {
                // Reports Drop before Mask; with both null, the exception names "Drop".
                var arg = (drop==null?"Drop":null)??(mask==null?"Mask":null);
                if (arg!=null)
                    throw new ArgumentNullException(arg, "SparkMaskDrop must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The int parameter only separates this unvalidated constructor's signature;
        /// Serializer.CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkMaskDrop(SqlKeyword drop, SparkKeyword mask, int __filler) : base(0)
        {
            Nil initToken = InitToken;
            Drop = drop;
            Mask = mask;
        }
        
        [ExcludeFromCodeCoverage]
        internal SparkMaskDrop(SqlKeyword drop, SparkKeyword mask, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop, mask)?drop:null, mask)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SparkMaskDrop(ref LocationInfo locationInfo, SqlKeyword drop, SparkKeyword mask) : base(ref locationInfo, false)
        {
            Nil initToken = InitToken;
            Drop = drop;
            Mask = mask;
        }
        
        /// <summary>
        /// Location-only constructors leave Drop and Mask null; the one without an isError argument
        /// always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkMaskDrop(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            Nil initToken = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SparkMaskDrop(Sequence<PlainAtom> text) : base(text)
        {
            Nil initToken = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SparkMaskDrop(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            Nil initToken = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected SparkMaskDrop(PlainAtom node) : base(node)
        {
            Nil initToken = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SparkConstants.MaskDrop;
            }
        }
        
        /// <summary>
        /// Index 0 is Drop and index 1 is Mask; any other index throws, so the range must stay
        /// equal to SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Drop);
                case 1:
                    return slot.Fill(Mask);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        private static Factory1092 factory;
        
        [ExcludeFromCodeCoverage]
        public static Factory<SparkMaskDrop, SparkMaskDrop.Builder> Factory
        {
            get
            {
                // Created on first access and reused afterwards.
                return factory??(factory = new Factory1092());
            }
        }
        
        /// <summary>
        /// Returned as the Serializer's Key; it must stay stable, as it ties serialized data to
        /// this node type.
        /// </summary>
        private const long uniqueKey = 638400516593398770L;
        
        [ExcludeFromCodeCoverage]
        public SparkMaskDrop Copy(ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // Takes no child overrides, so the copy always reuses this node's Drop and Mask, then
            // is registered against the optional tracker token source.
            var result = SparkEmit.Instance.CreateMaskDrop(Drop, Mask);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to both keywords and builds a new node from the results.
            return SparkEmit.Instance.CreateMaskDrop(ctx.Apply(Drop), ctx.Apply(Mask));
        }
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return SparkLanguageServices.Instance;
            }
        }
        
        [ExcludeFromCodeCoverage]
        private class Factory1092 : Factory<SparkMaskDrop, SparkMaskDrop.Builder>
        {
            protected override SparkMaskDrop CreateErrorNode(ref LocationInfo location)
            {
                return new SparkMaskDrop(ref location);
            }
            
            protected override SparkMaskDrop CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkMaskDrop(text);
            }
            
            public override SparkMaskDrop.Builder CreateBuilder(SparkMaskDrop node)
            {
                return new SparkMaskDrop.Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SparkMaskDrop>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes Drop then Mask; CreateObject reads them in the same order and casts each, so
            /// the two orders must match.
            /// </summary>
            protected override void WriteChildren(SparkMaskDrop node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Mask);
            }
            
            protected override SparkMaskDrop CreateObject(SerializerContext ctx)
            {
                return new SparkMaskDrop((SqlKeyword)ctx.Read(), (SparkKeyword)ctx.Read(), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkMaskDrop>
        {
            /// <summary>
            /// No member state is copied because the builder exposes no editable children.
            /// </summary>
            public Builder(SparkMaskDrop origin = default(SparkMaskDrop)) : base(origin)
            {
            }
            
            public override int TypeId
            {
                get
                {
                    return SparkConstants.MaskDrop;
                }
            }
            
            protected override SparkMaskDrop BuildImpl()
            {
                // With an origin, building simply copies it, linked with the builder's tracker
                // token.
                if (Origin!=null)
                    return Origin.Copy(CopyTrackerToken); 
                try
                {
                    // Without an origin, only the builder's comments are passed; a null-argument
                    // failure is rethrown as the builder's missing-member exception.
                    return SparkEmit.Instance.MaskDrop(Comments);
                }
                catch (ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}
