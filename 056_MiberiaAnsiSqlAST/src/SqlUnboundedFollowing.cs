/*
 * Models a window frame bound made of two keyword children, Unbounded and Following, as a
 * SqlWindowFrameStart node whose children cannot change after construction. Nodes come from the
 * validating internal constructors, from the serializer, from SqlEmit calls made by Copy, Replace
 * and the Builder, or as childless error nodes from the nested NodeFactory. Generic tree code
 * reaches the children through GetSlot and SlotCount in the order Unbounded then Following, and
 * the serializer writes and reads them in that same order.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using AssessmentMode=Miberia.Assessment.AssessmentMode;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Using")]
	public class SqlUnboundedFollowing: SqlWindowFrameStart
	{
		
		
		/// <summary>
		/// Set only in constructors; the error-node constructors leave both fields null, so code
		/// reading them on an error node can get null.
		/// </summary>
		public readonly SqlKeyword Unbounded;
		public readonly SqlKeyword Following;
		
		public const string NodeName = "UnboundedFollowing";
		
		#region AST factory
		/// <summary>
		/// Created on the first read of the Factory property and reused by every later read.
		/// </summary>
		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlUnboundedFollowing, SqlUnboundedFollowing.Builder>
		{
			protected override SqlUnboundedFollowing CreateErrorNode(ref LocationInfo location)
			{
				return new SqlUnboundedFollowing (ref location);
			}
			protected override SqlUnboundedFollowing CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlUnboundedFollowing (text);
			}
			
			public override SqlUnboundedFollowing.Builder CreateBuilder(SqlUnboundedFollowing node)
			{
				return new SqlUnboundedFollowing.Builder(node);
			}
		}
		#endregion
		
        
		#region Constructors
		/// <summary>
		/// Constructor initializers cannot run statements, so validation runs inside the argument
		/// expression: MemberValidation either throws or returns true, which means the conditional
		/// always passes unbounded through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlUnboundedFollowing (SqlKeyword unbounded, SqlKeyword following) 
			: this(SqlUnboundedFollowing.MemberValidation(unbounded, following) ? unbounded : null, following, 0)
        {
        }		
		
		/// <summary>
		/// Checks the members in declaration order and reports only the first null one; with both
		/// null, the ArgumentNullException names Unbounded.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword unbounded, SqlKeyword following)
		{ 
			var __other = unbounded == null ? "Unbounded" :
						  following == null ? "Following" :
			 			 null; 
			if (__other != null)
				throw new System.ArgumentNullException(__other,"SqlUnboundedFollowing must not contain null members."); 
			return true;
		}
		/// <summary>
		/// Assigns the children with no null check; the int parameter only separates this overload
		/// from the validating one, and Serializer.CreateObject calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlUnboundedFollowing (SqlKeyword unbounded, SqlKeyword following, int __filler)
			: base( 0)
        {			
			Unbounded = unbounded;
			Following = following;
        }

		/// <summary>
		/// Validates like the two-argument constructor, but also records a source location and
		/// marks the node as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
        internal SqlUnboundedFollowing (SqlKeyword unbounded, SqlKeyword following, ref LocationInfo locationInfo) : this(ref locationInfo,MemberValidation(unbounded, following) ? unbounded : null, following)
        {
        }

		[ExcludeFromCodeCoverage]
		protected SqlUnboundedFollowing (ref LocationInfo locationInfo, SqlKeyword unbounded, SqlKeyword following) 
			: base(ref locationInfo,  false)
        {			
			Unbounded = unbounded;
			Following = following;
        }

		[ExcludeFromCodeCoverage]
		protected SqlUnboundedFollowing (ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
        { }

		[ExcludeFromCodeCoverage]
		protected internal SqlUnboundedFollowing(Sequence<PlainAtom> text)
			: base(text)
		{ }
		
		/// <summary>
		/// Produces a childless error node at a location; NodeFactory.CreateErrorNode calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlUnboundedFollowing(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }
		
		[ExcludeFromCodeCoverage]
		protected SqlUnboundedFollowing (PlainAtom node)
            : base( node )
        {}
		
		#endregion
		
		#region Nodes properties
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SqlConstants.UnboundedFollowing; }
		}
        
		/// <summary>
		/// Slot 0 is Unbounded and slot 1 is Following; any other index throws, so SlotCount has to
		/// equal the number of indexes handled here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{ 
			if (index == 0) return slot.Fill(Unbounded);
			if (index == 1) return slot.Fill(Following);
			
			throw new System.ArgumentException("Index out of bounds");
		}

		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
            get { return 2; }
		}
		#endregion
		
		#region Copies/Replaces

		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public static Zenletia.Common.AST.Factory<SqlUnboundedFollowing, SqlUnboundedFollowing.Builder> Factory
        {
			get { return factory ?? (factory = new SqlUnboundedFollowing.NodeFactory ()); }
        }
        
		/// <summary>
		/// Builds a new node from the same two keyword references through SqlEmit, then registers
		/// it with TrackCopy using the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlUnboundedFollowing Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SqlEmit.Instance.CreateUnboundedFollowing (Unbounded, Following);
			TrackCopy(result, trackerTokenSource);
			
            return result;
		}
        
		/// <summary>
		/// Runs each child through the replacer context in slot order and builds a new node from
		/// the results rather than changing this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateUnboundedFollowing(ctx.Apply (this.Unbounded), ctx.Apply (this.Following));
		}
		#endregion
		
		#region Serialization
		[Export(typeof (ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<SqlUnboundedFollowing>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(SqlUnboundedFollowing node, SerializerContext ctx)
			{				
				ctx.Write <SqlKeyword> (node.Unbounded);
				ctx.Write <SqlKeyword> (node.Following);
			}				
			/// <summary>
			/// Arguments are evaluated left to right, so the first Read yields Unbounded and the
			/// second Following, matching WriteChildren; because the filler constructor is used,
			/// deserialized nodes are not null-checked.
			/// </summary>
			protected override SqlUnboundedFollowing CreateObject(SerializerContext ctx)
			{
				return new SqlUnboundedFollowing (ctx.Read <SqlKeyword> (), ctx.Read <SqlKeyword> (), 0);
			}
		}
		private const long uniqueKey = 639276723486426683L;
		#endregion
		
		#region Builder class
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlUnboundedFollowing> 
		{
			public Builder(SqlUnboundedFollowing origin = null)
				: base (origin)
			{ }

			public override int TypeId { get { return SqlConstants.UnboundedFollowing; } }
			
			/// <summary>
			/// With an origin, building is just a copy that carries the builder's tracker token;
			/// otherwise only Comments go to SqlEmit, and an ArgumentNullException from it is
			/// replaced by the exception GetMissingMemberException returns.
			/// </summary>
			protected override SqlUnboundedFollowing BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(this.CopyTrackerToken);
				try
				{
					return SqlEmit.Instance.UnboundedFollowing(Comments);
				}
				catch (System.ArgumentNullException __ex)
				{
					throw GetMissingMemberException(__ex);
				}
			}
		}
		#endregion
	}
}
