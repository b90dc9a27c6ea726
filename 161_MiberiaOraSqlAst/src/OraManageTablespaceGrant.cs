/*
 * Defines a syntax-tree node for a grant built from two keywords: Manage, typed as OraKeyword, and
 * Tablespace, typed as the ANSI SqlKeyword. Internal constructors throw on a null child before
 * construction completes, while protected ones store children unchecked or make childless error
 * nodes. Every traversal and rebuild path keeps the order Manage, then Tablespace: slot access,
 * Copy, Replace, the builder and the serializer.
 */
using Zenletia.Common.AST;using Zenletia.Common.Serialization;using Zenletia.Common.Tools;using Miberia.AnsiSql.AST;using System.Collections.Generic;using System.Collections;using Miberia.AnsiSql.AST;using System.ComponentModel.Composition;
#pragma warning disable 0108 

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>Represents a ManageTablespaceGrant construct.</summary>
	public class OraManageTablespaceGrant : OraCompound, Miberia.AnsiSql.AST.ISqlGrant
	{
		/// <summary>Node name.</summary>
		public new const string NodeName = "ManageTablespaceGrant";
				
		/// <summary>Gets the Manage property.</summary>
		public readonly OraKeyword Manage;/// <summary>Gets the Tablespace property.</summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword Tablespace;		
		/// <summary>
		/// Static holder for the NodeFactory; it is null until the Factory property is first read.
		/// </summary>
		private static NodeFactory factory;
		
		/// <summary>The unique key for this node type.</summary>
		/// <remarks>Each node type in this Ast must have and associate a unique key.</remarks>
		private const long uniqueKey = 639276723779633969L; 
		
		/// <summary>
		/// MemberValidation runs as part of the this(...) arguments, so a null child throws before
		/// the base constructor is reached. It returns true when it does not throw, so manage is
		/// always forwarded. The trailing 0 routes to the storing constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraManageTablespaceGrant(OraKeyword manage, Miberia.AnsiSql.AST.SqlKeyword tablespace) : this(MemberValidation(manage, tablespace) ? manage : null, tablespace, 0)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword manage, Miberia.AnsiSql.AST.SqlKeyword tablespace)
		{
			// Manage is tested first, so when both children are null the reported name is Manage.
			string missingMemberName = (manage == null ? "Manage" : (tablespace == null ? "Tablespace" : null));
			// The name is carried in ParamName. Builder.BuildImpl converts an
			// ArgumentNullException from its build call via GetMissingMemberException.
			if (missingMemberName != null) throw new System.ArgumentNullException(missingMemberName, "OraManageTablespaceGrant must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Assigns the children without checking for null. __filler is never read and only
		/// distinguishes this overload. Serializer.CreateObject constructs nodes through it, so
		/// deserialized nodes are not validated here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraManageTablespaceGrant(OraKeyword manage, Miberia.AnsiSql.AST.SqlKeyword tablespace, int __filler) : base(0)
		{
			this.Manage = manage;
			this.Tablespace = tablespace;
		}

		/// <summary>
		/// Performs the same null check as the first constructor, then forwards the location by ref
		/// with isError false.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraManageTablespaceGrant(OraKeyword manage, Miberia.AnsiSql.AST.SqlKeyword tablespace, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(manage, tablespace) ? manage : null, tablespace)
		{
		}		
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraManageTablespaceGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, OraKeyword manage, Miberia.AnsiSql.AST.SqlKeyword tablespace) : base(ref locationInfo, false)
		{
			this.Manage = manage;
			this.Tablespace = tablespace;
		}
		
		/// <summary>
		/// Sets no children and passes isError to the base unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraManageTablespaceGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		/// <summary>
		/// NodeFactory creates a raw-text error node with this constructor; both children remain
		/// null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraManageTablespaceGrant(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// This constructor produces the location-only error node for NodeFactory, with isError
		/// true and no children.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraManageTablespaceGrant(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraManageTablespaceGrant(Zenletia.Common.AST.PlainAtom node) : base(node)
		{
		}
		
		/// <summary>Returns the kind of this ast in the form of an integer.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected sealed override int AstType { get { return OraConstants.ManageTablespaceGrant; } }
		
		/// <summary>
		/// Slot 0 is Manage and slot 1 is Tablespace. SlotCount and the serializer's order rely on
		/// this mapping. The result comes from slot.Fill.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected sealed override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
		  switch(index) {
        	case 0: return slot.Fill(this.Manage);
        	case 1: return slot.Fill(this.Tablespace);
		    // Any index other than 0 or 1 throws ArgumentException.
		    default: throw new System.ArgumentException("Index out of bounds");
		  }
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected sealed override int SlotCount { get { return 2; } }
		
		/// <summary>
		/// Creates the factory the first time it is read and returns the cached instance
		/// afterwards.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraManageTablespaceGrant, OraManageTablespaceGrant.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Creates a copy of the current Ast node but 
		/// if trackerTokenSource is provided, then the combination of Origin and the trackerTokenSource
		/// then the replication of Origin will be tracked and can be subsequently retrieved
		/// through the CopyTracker class.       
		/// </summary>      
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new OraManageTablespaceGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
		
		  // The emitter builds the copy from this node's existing child references, without
		  // copying the children here.
		  var node = OraEmit.Instance.CreateManageTablespaceGrant(this.Manage, this.Tablespace);
		  // TrackCopy is called whether or not a token source was supplied.
		  TrackCopy(node, trackerTokenSource);
		  return node;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected sealed override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
		  // Each child passes through ctx.Apply before the node is rebuilt, so replacements made
		  // by the context end up in the new node.
		  return OraEmit.Instance.CreateManageTablespaceGrant(ctx.Apply(this.Manage), ctx.Apply(this.Tablespace));
		}

		#region NodeFactory Class
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Zenletia.Common.AST.Factory<OraManageTablespaceGrant,OraManageTablespaceGrant.Builder>
		{
		  
		  /// <summary>
		  /// Both CreateErrorNode overloads produce nodes without children, one from a location and
		  /// one from text.
		  /// </summary>
		  protected sealed override OraManageTablespaceGrant CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) 
		  {
		    return new OraManageTablespaceGrant(ref location); 
		  }
		  
		  protected sealed override OraManageTablespaceGrant CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) 
		  {
		    return new OraManageTablespaceGrant(text); 
		  }		  

		  /// <summary>
		  /// The given node becomes Origin, so building yields a copy of it.
		  /// </summary>
		  public sealed override OraManageTablespaceGrant.Builder CreateBuilder(OraManageTablespaceGrant node)
		  {
		    return new OraManageTablespaceGrant.Builder(node);
		  }
		}
		
		#endregion
		
		#region Serializer Class
		/// <summary>
		/// The Export attribute lets MEF composition find this serializer as an
		/// ISerializerDelegate.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraManageTablespaceGrant>
		{
		  /// <summary>
		  /// Returns this node type's unique key, which matches serialized entries to this
		  /// serializer.
		  /// </summary>
		  public sealed override long Key { get { return OraManageTablespaceGrant.uniqueKey; } }
		  
		  /// <summary>
		  /// Writes Manage and then Tablespace; any change to this order must be mirrored in
		  /// CreateObject.
		  /// </summary>
		  protected sealed override void WriteChildren(OraManageTablespaceGrant node, Zenletia.Common.Serialization.SerializerContext ctx)
		  {
        	ctx.Write(node.Manage);
        	ctx.Write(node.Tablespace);
		  }

		  protected sealed override OraManageTablespaceGrant CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		  {
		    // Left-to-right argument evaluation makes the first Read supply Manage, cast to
		    // OraKeyword, and the second supply Tablespace, cast to SqlKeyword. A mismatched type
		    // makes its cast throw. The 0 selects the non-validating constructor.
		    return new OraManageTablespaceGrant((OraKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
		  }
		}
		#endregion		

		#region Builder Class
		
		/// <summary>Serves as an aid to construct instances of OraManageTablespaceGrant.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<OraManageTablespaceGrant>
		{
		  public Builder(OraManageTablespaceGrant origin = null) : base (origin){}
		  
		  public override int TypeId { get { return OraConstants.ManageTablespaceGrant; } }
		  
		  protected sealed override OraManageTablespaceGrant BuildImpl()
		  {
		    // If Origin is set, the builder returns a tracked copy and does not call the emitter.
		    if (Origin != null) 
		      return Origin.Copy(CopyTrackerToken);
            try
		    { 
		      // With no Origin, the emitter creates the node from the builder's Comments.
		      return OraEmit.Instance.ManageTablespaceGrant(Comments);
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
		
	} // Node ManageTablespaceGrant  
} // Namespace Miberia.Ora.Sql.Ast

#pragma warning restore 0108 
