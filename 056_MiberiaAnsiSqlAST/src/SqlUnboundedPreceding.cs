/*
 * Models the opposite window frame bound, a SqlWindowFrameStart node holding an Unbounded keyword
 * and a Preceding keyword that are fixed once constructed. Validating internal constructors reject
 * null children, while the serializer and the error-node paths of the nested NodeFactory build
 * nodes without that check. Copy, Replace and the Builder all obtain new nodes from SqlEmit
 * instead of changing an existing one. Slot order, serialization order and constructor argument
 * order all place Unbounded first and Preceding second.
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
	public class SqlUnboundedPreceding: SqlWindowFrameStart
	{
		
		
		/// <summary>
		/// Both fields stay null on nodes built by the error or text constructors, since those
		/// constructors never assign them.
		/// </summary>
		public readonly SqlKeyword Unbounded;
		public readonly SqlKeyword Preceding;
		
		public const string NodeName = "UnboundedPreceding";
		
		#region AST factory
		/// <summary>
		/// Lazily filled by the Factory getter and cached afterwards.
		/// </summary>
		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlUnboundedPreceding, SqlUnboundedPreceding.Builder>
		{
			protected override SqlUnboundedPreceding CreateErrorNode(ref LocationInfo location)
			{
				return new SqlUnboundedPreceding (ref location);
			}
			protected override SqlUnboundedPreceding CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlUnboundedPreceding (text);
			}
			
			public override SqlUnboundedPreceding.Builder CreateBuilder(SqlUnboundedPreceding node)
			{
				return new SqlUnboundedPreceding.Builder(node);
			}
		}
		#endregion
		
        
		#region Constructors
		/// <summary>
		/// The validation call sits inside the chained-constructor argument because an initializer
		/// allows only expressions; it returns true or throws, so unbounded is never swapped for
		/// null here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlUnboundedPreceding (SqlKeyword unbounded, SqlKeyword preceding) 
			: this(SqlUnboundedPreceding.MemberValidation(unbounded, preceding) ? unbounded : null, preceding, 0)
        {
        }		
		
		/// <summary>
		/// Only the first null member is named: null Unbounded wins over null Preceding when both
		/// are missing.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword unbounded, SqlKeyword preceding)
		{ 
			var __other = unbounded == null ? "Unbounded" :
						  preceding == null ? "Preceding" :
			 			 null; 
			if (__other != null)
				throw new System.ArgumentNullException(__other,"SqlUnboundedPreceding must not contain null members."); 
			return true;
		}
		/// <summary>
		/// The unused int only makes this signature distinct; this overload skips validation and is
		/// the one deserialization uses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlUnboundedPreceding (SqlKeyword unbounded, SqlKeyword preceding, int __filler)
			: base( 0)
        {			
			Unbounded = unbounded;
			Preceding = preceding;
        }

		/// <summary>
		/// Runs the same null check, then forwards to the location constructor, which sets isError
		/// to false.
		/// </summary>
		[ExcludeFromCodeCoverage]
        internal SqlUnboundedPreceding (SqlKeyword unbounded, SqlKeyword preceding, ref LocationInfo locationInfo) : this(ref locationInfo,MemberValidation(unbounded, preceding) ? unbounded : null, preceding)
        {
        }

		[ExcludeFromCodeCoverage]
		protected SqlUnboundedPreceding (ref LocationInfo locationInfo, SqlKeyword unbounded, SqlKeyword preceding) 
			: base(ref locationInfo,  false)
        {			
			Unbounded = unbounded;
			Preceding = preceding;
        }

		[ExcludeFromCodeCoverage]
		protected SqlUnboundedPreceding (ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
        { }

		[ExcludeFromCodeCoverage]
		protected internal SqlUnboundedPreceding(Sequence<PlainAtom> text)
			: base(text)
		{ }
		
		/// <summary>
		/// Error node at a source location: isError is true and both children are left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlUnboundedPreceding(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }
		
		[ExcludeFromCodeCoverage]
		protected SqlUnboundedPreceding (PlainAtom node)
            : base( node )
        {}
		
		#endregion
		
		#region Nodes properties
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SqlConstants.UnboundedPreceding; }
		}
        
		/// <summary>
		/// Index 0 gives Unbounded and index 1 gives Preceding; anything else throws
		/// ArgumentException, which is why SlotCount reports 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{ 
			if (index == 0) return slot.Fill(Unbounded);
			if (index == 1) return slot.Fill(Preceding);
			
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
		public static Zenletia.Common.AST.Factory<SqlUnboundedPreceding, SqlUnboundedPreceding.Builder> Factory
        {
			get { return factory ?? (factory = new SqlUnboundedPreceding.NodeFactory ()); }
        }
        
		/// <summary>
		/// The copy reuses the current keyword references; TrackCopy then links the result to this
		/// node through the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlUnboundedPreceding Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SqlEmit.Instance.CreateUnboundedPreceding (Unbounded, Preceding);
			TrackCopy(result, trackerTokenSource);
			
            return result;
		}
        
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through ctx.Apply, Unbounded first, and a fresh node is built
			// from the two results.
			return SqlEmit.Instance.CreateUnboundedPreceding(ctx.Apply (this.Unbounded), ctx.Apply (this.Preceding));
		}
		#endregion
		
		#region Serialization
		[Export(typeof (ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<SqlUnboundedPreceding>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(SqlUnboundedPreceding node, SerializerContext ctx)
			{				
				ctx.Write <SqlKeyword> (node.Unbounded);
				ctx.Write <SqlKeyword> (node.Preceding);
			}				
			protected override SqlUnboundedPreceding CreateObject(SerializerContext ctx)
			{
				// The two Read calls run left to right, so they must follow the order
				// WriteChildren used: Unbounded, then Preceding.
				return new SqlUnboundedPreceding (ctx.Read <SqlKeyword> (), ctx.Read <SqlKeyword> (), 0);
			}
		}
		private const long uniqueKey = 639276723486427787L;
		#endregion
		
		#region Builder class
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlUnboundedPreceding> 
		{
			public Builder(SqlUnboundedPreceding origin = null)
				: base (origin)
			{ }

			public override int TypeId { get { return SqlConstants.UnboundedPreceding; } }
			
			/// <summary>
			/// An origin turns the build into Origin.Copy with the tracker token; without one,
			/// SqlEmit receives only Comments, and any ArgumentNullException is rethrown as the
			/// missing-member exception.
			/// </summary>
			protected override SqlUnboundedPreceding BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(this.CopyTrackerToken);
				try
				{
					return SqlEmit.Instance.UnboundedPreceding(Comments);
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
