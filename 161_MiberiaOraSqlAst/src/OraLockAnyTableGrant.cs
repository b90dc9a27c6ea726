/*
 * Defines a syntax-tree node for a grant made of three keyword children, held in the readonly
 * fields Lock, Any and Table. The internal constructors reject a null child before the node is
 * built, while the protected constructors only store values or create error nodes that carry a
 * location or raw text instead of children. The slot accessors expose the children in the fixed
 * order Lock, Any, Table. Copying, replacement, the nested builder and the nested serializer all
 * rebuild nodes from the children in that same order.
 */
using Zenletia.Common.AST;using Zenletia.Common.Serialization;using Zenletia.Common.Tools;using Miberia.AnsiSql.AST;using System.Collections.Generic;using System.Collections;using Miberia.AnsiSql.AST;using System.ComponentModel.Composition;
#pragma warning disable 0108 

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>Represents a LockAnyTableGrant construct.</summary>
	public class OraLockAnyTableGrant : OraCompound, Miberia.AnsiSql.AST.ISqlGrant
	{
		/// <summary>Node name.</summary>
		public new const string NodeName = "LockAnyTableGrant";
				
		/// <summary>Gets the Lock property.</summary>
		public readonly OraKeyword Lock;/// <summary>Gets the Any property.</summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword Any;/// <summary>Gets the Table property.</summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword Table;		
		/// <summary>
		/// Cached factory, created on the first read of the Factory property and returned on every
		/// later read.
		/// </summary>
		private static NodeFactory factory;
		
		/// <summary>The unique key for this node type.</summary>
		/// <remarks>Each node type in this Ast must have and associate a unique key.</remarks>
		private const long uniqueKey = 639276723779628819L; 
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraLockAnyTableGrant(OraKeyword @lock, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword table) : this(MemberValidation(@lock, any, table) ? @lock : null, any, table, 0)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword @lock, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword table)
		{
			// Only the first null child is reported, checked in slot order. For example, if Any
			// and Table are both null, the message names Any.
			string missingMemberName = (@lock == null ? "Lock" : (any == null ? "Any" : (table == null ? "Table" : null)));
			// The member name becomes the exception's ParamName. Builder.BuildImpl catches
			// ArgumentNullException from its build call and passes it to
			// GetMissingMemberException.
			if (missingMemberName != null) throw new System.ArgumentNullException(missingMemberName, "OraLockAnyTableGrant must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// This constructor stores the children without validation. The unused __filler parameter
		/// only gives it a signature distinct from the validating constructor.
		/// Serializer.CreateObject calls it directly, so deserialized children are not null-checked
		/// here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLockAnyTableGrant(OraKeyword @lock, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword table, int __filler) : base(0)
		{
			this.Lock = @lock;
			this.Any = any;
			this.Table = table;
		}

		/// <summary>
		/// Applies the same null check as the first constructor, then hands the location by ref to
		/// the base with isError false.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraLockAnyTableGrant(OraKeyword @lock, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword table, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@lock, any, table) ? @lock : null, any, table)
		{
		}		
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLockAnyTableGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, OraKeyword @lock, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword table) : base(ref locationInfo, false)
		{
			this.Lock = @lock;
			this.Any = any;
			this.Table = table;
		}
		
		/// <summary>
		/// Leaves all three children null and passes isError straight to the base constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLockAnyTableGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		/// <summary>
		/// NodeFactory uses this constructor to build an error node when only raw text is known;
		/// the children stay null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraLockAnyTableGrant(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// NodeFactory uses this constructor for an error node: it passes isError true to the base
		/// and leaves the children null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraLockAnyTableGrant(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLockAnyTableGrant(Zenletia.Common.AST.PlainAtom node) : base(node)
		{
		}
		
		/// <summary>Returns the kind of this ast in the form of an integer.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected sealed override int AstType { get { return OraConstants.LockAnyTableGrant; } }
		
		/// <summary>
		/// Maps an index to a child in the order Lock 0, Any 1, Table 2; for example, index 1 fills
		/// the slot with Any. This order must match SlotCount and the serializer's write and read
		/// order. The result is whatever slot.Fill returns.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected sealed override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
		  switch(index) {
        	case 0: return slot.Fill(this.Lock);
        	case 1: return slot.Fill(this.Any);
        	case 2: return slot.Fill(this.Table);
		    // Any index outside 0 to 2 throws ArgumentException.
		    default: throw new System.ArgumentException("Index out of bounds");
		  }
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected sealed override int SlotCount { get { return 3; } }
		
		/// <summary>
		/// Creates the NodeFactory on first access and then keeps returning the instance stored in
		/// the static field.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraLockAnyTableGrant, OraLockAnyTableGrant.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Creates a copy of the current Ast node but 
		/// if trackerTokenSource is provided, then the combination of Origin and the trackerTokenSource
		/// then the replication of Origin will be tracked and can be subsequently retrieved
		/// through the CopyTracker class.       
		/// </summary>      
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new OraLockAnyTableGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
		
		  // Passes this node's own child references to the emitter; the children themselves are
		  // not copied here.
		  var node = OraEmit.Instance.CreateLockAnyTableGrant(this.Lock, this.Any, this.Table);
		  // The token source is passed through even when it is null, so TrackCopy decides what
		  // happens in that case.
		  TrackCopy(node, trackerTokenSource);
		  return node;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected sealed override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
		  // Each child goes through ctx.Apply before a new node is built, so the result holds
		  // whatever the context substitutes for Lock, Any or Table.
		  return OraEmit.Instance.CreateLockAnyTableGrant(ctx.Apply(this.Lock), ctx.Apply(this.Any), ctx.Apply(this.Table));
		}

		#region NodeFactory Class
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Zenletia.Common.AST.Factory<OraLockAnyTableGrant,OraLockAnyTableGrant.Builder>
		{
		  
		  /// <summary>
		  /// Both CreateErrorNode overloads return nodes with no children: one carries a source
		  /// location and the other carries raw text.
		  /// </summary>
		  protected sealed override OraLockAnyTableGrant CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) 
		  {
		    return new OraLockAnyTableGrant(ref location); 
		  }
		  
		  protected sealed override OraLockAnyTableGrant CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) 
		  {
		    return new OraLockAnyTableGrant(text); 
		  }		  

		  /// <summary>
		  /// Makes the given node the builder's Origin, so a later build returns a copy of it.
		  /// </summary>
		  public sealed override OraLockAnyTableGrant.Builder CreateBuilder(OraLockAnyTableGrant node)
		  {
		    return new OraLockAnyTableGrant.Builder(node);
		  }
		}
		
		#endregion
		
		#region Serializer Class
		/// <summary>
		/// The Export attribute registers this serializer as an ISerializerDelegate with MEF
		/// composition, so it is found through export discovery.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraLockAnyTableGrant>
		{
		  /// <summary>
		  /// Returns the node type's unique key, which pairs serialized entries with this
		  /// serializer.
		  /// </summary>
		  public sealed override long Key { get { return OraLockAnyTableGrant.uniqueKey; } }
		  
		  /// <summary>
		  /// Writes the children in slot order Lock, Any, Table; CreateObject must read them back
		  /// in exactly this order.
		  /// </summary>
		  protected sealed override void WriteChildren(OraLockAnyTableGrant node, Zenletia.Common.Serialization.SerializerContext ctx)
		  {
        	ctx.Write(node.Lock);
        	ctx.Write(node.Any);
        	ctx.Write(node.Table);
		  }

		  protected sealed override OraLockAnyTableGrant CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		  {
		    // C# evaluates arguments left to right, so the three Read calls take Lock, Any and
		    // Table in the order they were written. A cast throws if the data holds another type
		    // at that position. The 0 selects the non-validating constructor.
		    return new OraLockAnyTableGrant((OraKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
		  }
		}
		#endregion		

		#region Builder Class
		
		/// <summary>Serves as an aid to construct instances of OraLockAnyTableGrant.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<OraLockAnyTableGrant>
		{
		  public Builder(OraLockAnyTableGrant origin = null) : base (origin){}
		  
		  public override int TypeId { get { return OraConstants.LockAnyTableGrant; } }
		  
		  protected sealed override OraLockAnyTableGrant BuildImpl()
		  {
		    // When Origin is set, the builder returns a copy tagged with CopyTrackerToken and
		    // never calls the emitter.
		    if (Origin != null) 
		      return Origin.Copy(CopyTrackerToken);
            try
		    { 
		      // When there is no Origin, the node comes from the emitter, which is passed the
		      // builder's Comments.
		      return OraEmit.Instance.LockAnyTableGrant(Comments);
		    }
		    catch (System.ArgumentNullException x)
		    {
		      // An ArgumentNullException is rethrown as the exception that
		      // GetMissingMemberException builds from it.
		      throw this.GetMissingMemberException(x);
		    }
	      }
		}
		#endregion
		
	} // Node LockAnyTableGrant  
} // Namespace Miberia.Ora.Sql.Ast

#pragma warning restore 0108 
