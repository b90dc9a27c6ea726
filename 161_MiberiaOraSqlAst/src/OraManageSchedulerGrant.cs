/*
 * Defines a syntax-tree node for a grant made of two keyword children, Manage and Scheduler, held
 * in readonly fields. The internal constructors throw on a null child before the node is built,
 * while the protected constructors store values unchecked or create childless error nodes from a
 * location or raw text. The slot accessors, copying, replacement, the builder and the serializer
 * all handle the children in the fixed order Manage, then Scheduler.
 */
using Zenletia.Common.AST;using Zenletia.Common.Serialization;using Zenletia.Common.Tools;using Miberia.AnsiSql.AST;using System.Collections.Generic;using System.Collections;using Miberia.AnsiSql.AST;using System.ComponentModel.Composition;
#pragma warning disable 0108 

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>Represents a ManageSchedulerGrant construct.</summary>
	public class OraManageSchedulerGrant : OraCompound, Miberia.AnsiSql.AST.ISqlGrant
	{
		/// <summary>Node name.</summary>
		public new const string NodeName = "ManageSchedulerGrant";
				
		/// <summary>Gets the Manage property.</summary>
		public readonly OraKeyword Manage;/// <summary>Gets the Scheduler property.</summary>
		public readonly OraKeyword Scheduler;		
		/// <summary>
		/// Holds the NodeFactory once the Factory property has created it; it stays null until that
		/// first read.
		/// </summary>
		private static NodeFactory factory;
		
		/// <summary>The unique key for this node type.</summary>
		/// <remarks>Each node type in this Ast must have and associate a unique key.</remarks>
		private const long uniqueKey = 639276723779631381L; 
		
		/// <summary>
		/// The null check runs in the constructor-chaining arguments, so it happens before the base
		/// constructor. It returns true whenever it does not throw, so the conditional always
		/// passes manage through. The 0 picks the storing constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraManageSchedulerGrant(OraKeyword manage, OraKeyword scheduler) : this(MemberValidation(manage, scheduler) ? manage : null, scheduler, 0)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword manage, OraKeyword scheduler)
		{
			// Checks Manage before Scheduler, so if both are null the exception names Manage only.
			string missingMemberName = (manage == null ? "Manage" : (scheduler == null ? "Scheduler" : null));
			// The name is placed in ParamName. Builder.BuildImpl turns an ArgumentNullException
			// from its build call into a missing-member exception.
			if (missingMemberName != null) throw new System.ArgumentNullException(missingMemberName, "OraManageSchedulerGrant must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Stores both children with no null check. The __filler argument exists only to separate
		/// this signature from the validating one. Serializer.CreateObject uses it, so deserialized
		/// children skip validation.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraManageSchedulerGrant(OraKeyword manage, OraKeyword scheduler, int __filler) : base(0)
		{
			this.Manage = manage;
			this.Scheduler = scheduler;
		}

		/// <summary>
		/// Validates like the first constructor, then forwards the location by ref to a base
		/// constructor with isError false.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraManageSchedulerGrant(OraKeyword manage, OraKeyword scheduler, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(manage, scheduler) ? manage : null, scheduler)
		{
		}		
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraManageSchedulerGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, OraKeyword manage, OraKeyword scheduler) : base(ref locationInfo, false)
		{
			this.Manage = manage;
			this.Scheduler = scheduler;
		}
		
		/// <summary>
		/// No children are set here; the isError flag goes unchanged to the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraManageSchedulerGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		/// <summary>
		/// NodeFactory builds a text-only error node through this constructor; Manage and Scheduler
		/// stay null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraManageSchedulerGrant(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// Used by NodeFactory for error nodes: the base gets isError true, and both children stay
		/// null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraManageSchedulerGrant(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraManageSchedulerGrant(Zenletia.Common.AST.PlainAtom node) : base(node)
		{
		}
		
		/// <summary>Returns the kind of this ast in the form of an integer.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected sealed override int AstType { get { return OraConstants.ManageSchedulerGrant; } }
		
		/// <summary>
		/// Index 0 yields Manage and index 1 yields Scheduler. This order has to agree with
		/// SlotCount and with the serializer's write and read order. The return value comes from
		/// slot.Fill.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected sealed override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
		  switch(index) {
        	case 0: return slot.Fill(this.Manage);
        	case 1: return slot.Fill(this.Scheduler);
		    // Indexes other than 0 and 1 throw ArgumentException.
		    default: throw new System.ArgumentException("Index out of bounds");
		  }
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected sealed override int SlotCount { get { return 2; } }
		
		/// <summary>
		/// Lazily creates the factory on the first call; later calls return the stored instance.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraManageSchedulerGrant, OraManageSchedulerGrant.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Creates a copy of the current Ast node but 
		/// if trackerTokenSource is provided, then the combination of Origin and the trackerTokenSource
		/// then the replication of Origin will be tracked and can be subsequently retrieved
		/// through the CopyTracker class.       
		/// </summary>      
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new OraManageSchedulerGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
		
		  // The emitter receives this node's existing child references; nothing here copies Manage
		  // or Scheduler themselves.
		  var node = OraEmit.Instance.CreateManageSchedulerGrant(this.Manage, this.Scheduler);
		  // The token source may be null, and TrackCopy is called either way.
		  TrackCopy(node, trackerTokenSource);
		  return node;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected sealed override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
		  // Both children pass through ctx.Apply first, so the new node holds whatever
		  // replacements the context returns.
		  return OraEmit.Instance.CreateManageSchedulerGrant(ctx.Apply(this.Manage), ctx.Apply(this.Scheduler));
		}

		#region NodeFactory Class
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Zenletia.Common.AST.Factory<OraManageSchedulerGrant,OraManageSchedulerGrant.Builder>
		{
		  
		  /// <summary>
		  /// The two CreateErrorNode overloads create childless nodes, one from a location and one
		  /// from raw text.
		  /// </summary>
		  protected sealed override OraManageSchedulerGrant CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) 
		  {
		    return new OraManageSchedulerGrant(ref location); 
		  }
		  
		  protected sealed override OraManageSchedulerGrant CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) 
		  {
		    return new OraManageSchedulerGrant(text); 
		  }		  

		  /// <summary>
		  /// The node given here becomes the builder's Origin, so building returns a copy of it.
		  /// </summary>
		  public sealed override OraManageSchedulerGrant.Builder CreateBuilder(OraManageSchedulerGrant node)
		  {
		    return new OraManageSchedulerGrant.Builder(node);
		  }
		}
		
		#endregion
		
		#region Serializer Class
		/// <summary>
		/// The MEF Export attribute makes this serializer discoverable as an ISerializerDelegate.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraManageSchedulerGrant>
		{
		  /// <summary>
		  /// Returns the node type's unique key so serialized data can be matched back to this
		  /// serializer.
		  /// </summary>
		  public sealed override long Key { get { return OraManageSchedulerGrant.uniqueKey; } }
		  
		  /// <summary>
		  /// Writes Manage before Scheduler; CreateObject relies on reading them in that same
		  /// order.
		  /// </summary>
		  protected sealed override void WriteChildren(OraManageSchedulerGrant node, Zenletia.Common.Serialization.SerializerContext ctx)
		  {
        	ctx.Write(node.Manage);
        	ctx.Write(node.Scheduler);
		  }

		  protected sealed override OraManageSchedulerGrant CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		  {
		    // Arguments are evaluated left to right, so the first Read returns Manage and the
		    // second returns Scheduler. The 0 selects the constructor without validation. Each
		    // cast fails if the data holds a different type at that position.
		    return new OraManageSchedulerGrant((OraKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
		  }
		}
		#endregion		

		#region Builder Class
		
		/// <summary>Serves as an aid to construct instances of OraManageSchedulerGrant.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<OraManageSchedulerGrant>
		{
		  public Builder(OraManageSchedulerGrant origin = null) : base (origin){}
		  
		  public override int TypeId { get { return OraConstants.ManageSchedulerGrant; } }
		  
		  protected sealed override OraManageSchedulerGrant BuildImpl()
		  {
		    // When an Origin exists, the builder returns a tracked copy of it and bypasses the
		    // emitter.
		    if (Origin != null) 
		      return Origin.Copy(CopyTrackerToken);
            try
		    { 
		      // Otherwise the emitter creates the node from the builder's Comments.
		      return OraEmit.Instance.ManageSchedulerGrant(Comments);
		    }
		    catch (System.ArgumentNullException x)
		    {
		      // A null member reported as ArgumentNullException is rethrown through
		      // GetMissingMemberException.
		      throw this.GetMissingMemberException(x);
		    }
	      }
		}
		#endregion
		
	} // Node ManageSchedulerGrant  
} // Namespace Miberia.Ora.Sql.Ast

#pragma warning restore 0108 
