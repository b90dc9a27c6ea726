/*
 * Models the Oracle grant made of the keywords Drop, Any, Cube, Build and Process as a syntax-tree
 * node with five readonly children addressed by slot number. Validated nodes come from the
 * internal constructors, which reject any null child. Copy, Replace and the nested Builder create
 * nodes through OraEmit. The exported Serializer stores the five children and rebuilds nodes
 * through an unchecked overload. NodeFactory, created on first use, supplies error nodes. Slots,
 * serialization and constructor arguments all use the order Drop, Any, Cube, Build, Process, so a
 * change to one must be matched in the others.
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
    
    public class OraDropCubeBuildProcessGrant : OraCompound
                                              , ISqlGrant
    {
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Any;
        public readonly SqlKeyword Cube;
        public readonly SqlKeyword Build;
        public readonly OraKeyword Process;
        public const string NodeName = "DropCubeBuildProcessGrant";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Key by the nested Serializer to identify data written for this node type.
        /// </summary>
        private const long uniqueKey = 639276723779510549L;
        /// <summary>
        /// Calling MemberValidation in the initializer makes a null child throw before the base
        /// constructor runs. Because it returns true or throws, drop reaches the next constructor
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropCubeBuildProcessGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword cube, SqlKeyword build, OraKeyword process)
      : this(MemberValidation(drop, any, cube, build, process) ? drop : null, any, cube, build, process, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword any, SqlKeyword cube, SqlKeyword build, OraKeyword process)
        {
            // The chain stops at the first null in field order. For example, with drop, any and
            // cube set but build and process null, the exception names Build.
            string missingMember = drop == null ? "Drop" : any == null ? "Any" : cube == null ? "Cube" : build == null ? "Build" : process == null ? "Process" : null;
            if ((object)missingMember != null)
                throw new ArgumentNullException(missingMember, "OraDropCubeBuildProcessGrant must not contain null members.");
            return true;
        }
    	/// <summary>
    	/// Assigns all five children unchecked; the int only separates this overload and is what
    	/// the Serializer calls after reading values.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
        protected OraDropCubeBuildProcessGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword cube, SqlKeyword build, OraKeyword process, int __filler)
        : base(0)
        {
            Drop = drop;
            Any = any;
            Cube = cube;
            Build = build;
            Process = process;
        }
        /// <summary>
        /// Same null checks as the first constructor, plus the source location, with isError passed
        /// as false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropCubeBuildProcessGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword cube, SqlKeyword build, OraKeyword process, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(drop, any, cube, build, process) ? drop : null, any, cube, build, process)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraDropCubeBuildProcessGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword any, SqlKeyword cube, SqlKeyword build, OraKeyword process)
        : base(ref locationInfo, false)
        {
            Drop = drop;
            Any = any;
            Cube = cube;
            Build = build;
            Process = process;
        }
        [ExcludeFromCodeCoverage]
        protected OraDropCubeBuildProcessGrant(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal OraDropCubeBuildProcessGrant(Sequence<PlainAtom> text)
        : base(text)
        {
        }
        /// <summary>
        /// Error node with a location only: isError is true and no child is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDropCubeBuildProcessGrant(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraDropCubeBuildProcessGrant(PlainAtom node)
        : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.DropCubeBuildProcessGrant; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 4 map to Drop, Any, Cube, Build and Process. Any other index throws
            // ArgumentException, matching SlotCount of 5.
            switch (index)
            {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(Any);
                case 2: return slot.Fill(Cube);
                case 3: return slot.Fill(Build);
                case 4: return slot.Fill(Process);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }
        [ExcludeFromCodeCoverage]
        public static Factory<OraDropCubeBuildProcessGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        [ExcludeFromCodeCoverage]
        public OraDropCubeBuildProcessGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // OraEmit builds the copy from the same five child references, and TrackCopy then
            // records it against the optional token source.
            OraDropCubeBuildProcessGrant copy = OraEmit.Instance.CreateDropCubeBuildProcessGrant(Drop, Any, Cube, Build, Process);
            TrackCopy(copy, trackerTokenSource);
        
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the five children is passed through the context in slot order, and a new
            // node is built from the results.
            return OraEmit.Instance.CreateDropCubeBuildProcessGrant(ctx.Apply(Drop), ctx.Apply(Any), ctx.Apply(Cube), ctx.Apply(Build), ctx.Apply(Process));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory
      : Factory<OraDropCubeBuildProcessGrant, Builder>
        {
        	protected override OraDropCubeBuildProcessGrant CreateErrorNode(ref LocationInfo location)
        	{
        		return new OraDropCubeBuildProcessGrant(ref location);
        	}
        	protected override OraDropCubeBuildProcessGrant CreateErrorNode(Sequence<PlainAtom> text)
        	{
        		return new OraDropCubeBuildProcessGrant(text);
        	}
            public override Builder CreateBuilder(OraDropCubeBuildProcessGrant node) { return new Builder(node); }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
        : CompoundSerializer<OraDropCubeBuildProcessGrant>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(OraDropCubeBuildProcessGrant node, SerializerContext ctx)
            { 
                // Written in slot order; CreateObject below reads in exactly this order.
                ctx.Write(node.Drop);
                ctx.Write(node.Any);
                ctx.Write(node.Cube);
                ctx.Write(node.Build);
                ctx.Write(node.Process);
            }
            protected override OraDropCubeBuildProcessGrant CreateObject(SerializerContext ctx)
            {
                // Because C# evaluates arguments left to right, the five Read calls return the
                // children in the order written. Mismatched data fails at a cast, and the filler
                // overload applies no null check.
                return new OraDropCubeBuildProcessGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
            }
		}
        [ExcludeFromCodeCoverage]
        public class Builder
        : CompoundBuilder<OraDropCubeBuildProcessGrant>
        {
        	public Builder(OraDropCubeBuildProcessGrant origin = null) : base(origin) { }
        	public override int TypeId { get { return OraConstants.DropCubeBuildProcessGrant; } }
        	/// <summary>
        	/// An existing origin is copied with the builder's tracker token. Otherwise OraEmit
        	/// builds the node from Comments, and an ArgumentNullException for a missing child is
        	/// rethrown as the builder's missing-member exception.
        	/// </summary>
        	protected override OraDropCubeBuildProcessGrant BuildImpl()
        	{
        		if (Origin != null) 
        			return Origin.Copy(CopyTrackerToken);
        			
        	    try
                {
                    return OraEmit.Instance.DropCubeBuildProcessGrant(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
        	}
        }
    }
}
