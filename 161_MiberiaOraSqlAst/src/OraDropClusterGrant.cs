/*
 * Models the Oracle grant made of the keywords Drop, Any and Cluster as a three-slot syntax-tree
 * node. Validated nodes come from the internal constructors. Copies, replacements and builder
 * output are produced by OraEmit. The exported Serializer writes the children and reads them back
 * through an overload that skips validation. The lazily created NodeFactory supplies error nodes
 * from a location or from raw text. Slot indexes, serializer order and constructor arguments share
 * the order Drop, Any, Cluster.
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
    
    public class OraDropClusterGrant : OraCompound
                                              , ISqlGrant
    {
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Any;
        public readonly SqlKeyword Cluster;
        public const string NodeName = "DropClusterGrant";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Key by the nested Serializer to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723779507513L;
        /// <summary>
        /// Validation sits in the initializer so a null child throws before the base constructor
        /// runs. It returns only true, so drop is always passed on as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropClusterGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword cluster)
      : this(MemberValidation(drop, any, cluster) ? drop : null, any, cluster, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword any, SqlKeyword cluster)
        {
            // Only the first null in the order Drop, Any, Cluster is reported. For example, if
            // both any and cluster are null, the exception names Any.
            string missingMember = drop == null ? "Drop" : any == null ? "Any" : cluster == null ? "Cluster" : null;
            if ((object)missingMember != null)
                throw new ArgumentNullException(missingMember, "OraDropClusterGrant must not contain null members.");
            return true;
        }
    	/// <summary>
    	/// Skips validation; the int parameter exists only to pick this overload, which the
    	/// Serializer calls with values read from a stream.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
        protected OraDropClusterGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword cluster, int __filler)
        : base(0)
        {
            Drop = drop;
            Any = any;
            Cluster = cluster;
        }
        /// <summary>
        /// Validates like the first constructor but records the source location, passing false so
        /// the node is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropClusterGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword cluster, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(drop, any, cluster) ? drop : null, any, cluster)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraDropClusterGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword any, SqlKeyword cluster)
        : base(ref locationInfo, false)
        {
            Drop = drop;
            Any = any;
            Cluster = cluster;
        }
        [ExcludeFromCodeCoverage]
        protected OraDropClusterGrant(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal OraDropClusterGrant(Sequence<PlainAtom> text)
        : base(text)
        {
        }
        /// <summary>
        /// Produces an error node with a location and no children, since isError is true here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDropClusterGrant(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraDropClusterGrant(PlainAtom node)
        : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.DropClusterGrant; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Drop, 1 is Any and 2 is Cluster. Any other index throws ArgumentException,
            // which is why SlotCount is 3.
            switch (index)
            {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(Any);
                case 2: return slot.Fill(Cluster);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        [ExcludeFromCodeCoverage]
        public static Factory<OraDropClusterGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        [ExcludeFromCodeCoverage]
        public OraDropClusterGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The new node shares the current child references; TrackCopy then links it to this
            // node using the optional token source.
            OraDropClusterGrant copy = OraEmit.Instance.CreateDropClusterGrant(Drop, Any, Cluster);
            TrackCopy(copy, trackerTokenSource);
        
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the context in slot order before OraEmit builds the
            // replacement node.
            return OraEmit.Instance.CreateDropClusterGrant(ctx.Apply(Drop), ctx.Apply(Any), ctx.Apply(Cluster));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory
      : Factory<OraDropClusterGrant, Builder>
        {
        	protected override OraDropClusterGrant CreateErrorNode(ref LocationInfo location)
        	{
        		return new OraDropClusterGrant(ref location);
        	}
        	protected override OraDropClusterGrant CreateErrorNode(Sequence<PlainAtom> text)
        	{
        		return new OraDropClusterGrant(text);
        	}
            public override Builder CreateBuilder(OraDropClusterGrant node) { return new Builder(node); }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
        : CompoundSerializer<OraDropClusterGrant>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(OraDropClusterGrant node, SerializerContext ctx)
            { 
                // This order must match the Read calls in CreateObject below.
                ctx.Write(node.Drop);
                ctx.Write(node.Any);
                ctx.Write(node.Cluster);
            }
            protected override OraDropClusterGrant CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation makes the three Read calls return Drop, Any
                // and Cluster in the order written. A stream out of step fails at a cast.
                return new OraDropClusterGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
		}
        [ExcludeFromCodeCoverage]
        public class Builder
        : CompoundBuilder<OraDropClusterGrant>
        {
        	public Builder(OraDropClusterGrant origin = null) : base(origin) { }
        	public override int TypeId { get { return OraConstants.DropClusterGrant; } }
        	protected override OraDropClusterGrant BuildImpl()
        	{
        		// With an origin, the builder returns a tracked copy of it. Without one, OraEmit
        		// builds from Comments, and a null child surfaces as the builder's missing-member
        		// exception instead of ArgumentNullException.
        		if (Origin != null) 
        			return Origin.Copy(CopyTrackerToken);
        			
        	    try
                {
                    return OraEmit.Instance.DropClusterGrant(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
        	}
        }
    }
}
