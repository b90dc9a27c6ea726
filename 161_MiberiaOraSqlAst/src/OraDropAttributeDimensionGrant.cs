/*
 * Models the Oracle grant made of the keywords Drop, Any, Attribute and Dimension as a syntax-tree
 * node that holds four readonly children and exposes them as numbered slots. Validated nodes come
 * from the internal constructors. OraEmit builds new nodes for Copy, Replace and the nested
 * Builder. The exported Serializer rebuilds nodes through an unchecked overload. Error nodes that
 * carry only a location or raw text come from the lazily created NodeFactory. Slot numbers,
 * serializer order and argument order all follow Drop, Any, Attribute, Dimension.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.Linq;
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.Diagnostics.CodeAnalysis;
    
    public class OraDropAttributeDimensionGrant : OraCompound
                                              , ISqlGrant
    {
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Any;
        public readonly SqlKeyword Attribute;
        public readonly OraKeyword Dimension;
        public const string NodeName = "DropAttributeDimensionGrant";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Key by the nested Serializer to mark data written for this node type.
        /// </summary>
        private const long uniqueKey = 639276723779504807L;
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// any base constructor runs. Validation either returns true or throws, so the conditional
        /// always passes drop through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropAttributeDimensionGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword attribute, OraKeyword dimension)
      : this(MemberValidation(drop, any, attribute, dimension) ? drop : null, any, attribute, dimension, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword any, SqlKeyword attribute, OraKeyword dimension)
        {
            // Checks run in field order and only the first null is named. For example, with drop
            // set and both any and dimension null, the exception names Any.
            string missingMember = drop == null ? "Drop" : any == null ? "Any" : attribute == null ? "Attribute" : dimension == null ? "Dimension" : null;
            if ((object)missingMember != null)
                throw new ArgumentNullException(missingMember, "OraDropAttributeDimensionGrant must not contain null members.");
            return true;
        }
    	/// <summary>
    	/// Assigns the children without any null check. The trailing int only tells this overload
    	/// apart, and the Serializer uses it to rebuild nodes from values it has read.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
        protected OraDropAttributeDimensionGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword attribute, OraKeyword dimension, int __filler)
        : base(0)
        {
            Drop = drop;
            Any = any;
            Attribute = attribute;
            Dimension = dimension;
        }
        /// <summary>
        /// Applies the same validation as the first constructor, but also keeps the source location
        /// and marks the node as not being an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropAttributeDimensionGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword attribute, OraKeyword dimension, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(drop, any, attribute, dimension) ? drop : null, any, attribute, dimension)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraDropAttributeDimensionGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword any, SqlKeyword attribute, OraKeyword dimension)
        : base(ref locationInfo, false)
        {
            Drop = drop;
            Any = any;
            Attribute = attribute;
            Dimension = dimension;
        }
        [ExcludeFromCodeCoverage]
        protected OraDropAttributeDimensionGrant(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal OraDropAttributeDimensionGrant(Sequence<PlainAtom> text)
        : base(text)
        {
        }
        /// <summary>
        /// Builds an error node that holds only a location: isError is passed as true and all four
        /// children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDropAttributeDimensionGrant(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraDropAttributeDimensionGrant(PlainAtom node)
        : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.DropAttributeDimensionGrant; } }
        /// <summary>
        /// Maps slots 0 to 3 onto Drop, Any, Attribute and Dimension. Any other index throws
        /// ArgumentException, so SlotCount must stay at 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(Any);
                case 2: return slot.Fill(Attribute);
                case 3: return slot.Fill(Dimension);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }
        [ExcludeFromCodeCoverage]
        public static Factory<OraDropAttributeDimensionGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        /// <summary>
        /// Creates a new node through OraEmit from the same four child references, then registers
        /// it with TrackCopy using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDropAttributeDimensionGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraDropAttributeDimensionGrant copy = OraEmit.Instance.CreateDropAttributeDimensionGrant(Drop, Any, Attribute, Dimension);
            TrackCopy(copy, trackerTokenSource);
        
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to each child in slot order and builds a fresh node from the
            // results.
            return OraEmit.Instance.CreateDropAttributeDimensionGrant(ctx.Apply(Drop), ctx.Apply(Any), ctx.Apply(Attribute), ctx.Apply(Dimension));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory
      : Factory<OraDropAttributeDimensionGrant, Builder>
        {
        	protected override OraDropAttributeDimensionGrant CreateErrorNode(ref LocationInfo location)
        	{
        		return new OraDropAttributeDimensionGrant(ref location);
        	}
        	protected override OraDropAttributeDimensionGrant CreateErrorNode(Sequence<PlainAtom> text)
        	{
        		return new OraDropAttributeDimensionGrant(text);
        	}
            public override Builder CreateBuilder(OraDropAttributeDimensionGrant node) { return new Builder(node); }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
        : CompoundSerializer<OraDropAttributeDimensionGrant>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// CreateObject reads the children back in this same order, so the two methods must
            /// change together.
            /// </summary>
            protected override void WriteChildren(OraDropAttributeDimensionGrant node, SerializerContext ctx)
            { 
                ctx.Write(node.Drop);
                ctx.Write(node.Any);
                ctx.Write(node.Attribute);
                ctx.Write(node.Dimension);
            }
            protected override OraDropAttributeDimensionGrant CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the four Read calls yield Drop, Any,
                // Attribute and Dimension in the order they were written. If the data is out of
                // step, one of the casts fails.
                return new OraDropAttributeDimensionGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
            }
		}
        [ExcludeFromCodeCoverage]
        public class Builder
        : CompoundBuilder<OraDropAttributeDimensionGrant>
        {
        	public Builder(OraDropAttributeDimensionGrant origin = null) : base(origin) { }
        	public override int TypeId { get { return OraConstants.DropAttributeDimensionGrant; } }
        	/// <summary>
        	/// An origin node is copied with the builder's tracker token. Otherwise OraEmit builds
        	/// the node from Comments, and a missing child's ArgumentNullException is turned into
        	/// the builder's missing-member exception.
        	/// </summary>
        	protected override OraDropAttributeDimensionGrant BuildImpl()
        	{
        		if (Origin != null) 
        			return Origin.Copy(CopyTrackerToken);
        			
        	    try
                {
                    return OraEmit.Instance.DropAttributeDimensionGrant(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
        	}
        }
    }
}
