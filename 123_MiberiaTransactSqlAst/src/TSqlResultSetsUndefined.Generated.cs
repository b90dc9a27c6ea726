/*------------------------------------------------------------------------------
 This is auto-generated code by AutoGen tool.
 Changes to this file may cause incorrect behavior and will be lost if
 the code is regenerated.
------------------------------------------------------------------------------*/
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{

	/// <summary>
	/// Result-sets item holding an optional Aas keyword, stored by the base class, and a required
	/// Undefined keyword of the T-SQL keyword type; constructors, copy, replace, serializer and
	/// builder all treat the children in that order.
	/// </summary>
	public class TSqlResultSetsUndefined: TSqlResultSetsDefinitionItem
	{
		public const string NodeName = "ResultSetsUndefined";

/// <summary>
/// Required T-SQL keyword placed in slot 1; MemberValidation throws if it is null when the internal
/// constructors are used.
/// </summary>
public readonly TSqlKeyword Undefined;
// Class Factory
static NodeFactory factory;
/// <summary>
/// Serializer.Key exposes this value to tie stored entries to this node type.
/// </summary>
private const long uniqueKey = 639276723842305557L;

// Mark the object with special validation code
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	static bool MemberValidation(TSqlKeyword undefined) {
		// Chooses "Undefined" as the parameter name when the keyword is missing, else null meaning
		// nothing is missing.
		string nullMember = undefined == null ? "Undefined" : null;
		if (nullMember != null)
		{
			throw new ArgumentNullException(nullMember, "TSqlResultSetsUndefined must not contain null members.");
		}
		// The true result lets validation run inside the initializer expression before the chained
		// constructor; failures throw instead of falling to default.
		return true;
	}

// Create from parameters
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal TSqlResultSetsUndefined(Option<SqlKeyword> aas, TSqlKeyword undefined) : this(MemberValidation(undefined) ? aas : default, undefined, 0) { }

	/// <summary>
	/// Validating overload that also records a source location.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal TSqlResultSetsUndefined(Option<SqlKeyword> aas, TSqlKeyword undefined, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(undefined) ? aas : default, undefined) { }

	/// <summary>
	/// The int parameter only distinguishes this overload; deserialization uses it, so no null
	/// check happens on that path.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TSqlResultSetsUndefined(Option<SqlKeyword> aas, TSqlKeyword undefined, int __filler)
		: base(aas, 0)
	{
		Undefined = undefined;
	}

// Create from parameters with location
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TSqlResultSetsUndefined(ref LocationInfo locationInfo, Option<SqlKeyword> aas, TSqlKeyword undefined)
		: base(ref locationInfo, aas)
	{
		Undefined = undefined;
	}
	
// Create an error node
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TSqlResultSetsUndefined (ref LocationInfo locationInfo, bool isError)
	: base(ref locationInfo, isError)
	{
	}
	
// Create an error node from text
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal protected TSqlResultSetsUndefined (Sequence<PlainAtom> text)
	: base(text)
	{
	}

// Create an incomplete node
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal protected TSqlResultSetsUndefined (ref LocationInfo locationInfo)
	: base(ref locationInfo, true)
	{
	}

// Create a copy of a node
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TSqlResultSetsUndefined (PlainAtom node)
		: base(node)
	{
	}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return TSqlConstants.ResultSetsUndefined; }
		}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Index 0 is the optional Aas, filled even when empty; index 1 is Undefined, matching
			// SlotCount 2 and the serializer's write order.
			if (index == 0) return Aas.Fill(ref slot);
			if (index == 1) return slot.Fill(Undefined);
			// Any index outside 0 and 1 is rejected.
			throw new ArgumentException("Index out of bounds");
		}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 2; }
		}
	
	// Class Factory
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TSqlResultSetsUndefined, TSqlResultSetsUndefined.Builder> Factory
		{
			// The factory instance is built lazily on the first read and cached in the static
			// field.
			get { return factory ?? (factory = new NodeFactory()); }
		}
	
		/// <summary>
		/// Forwards the base-type copy request to the typed Copy below.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override TSqlResultSetsDefinitionItem CopyResultSetsDefinitionItem(bool? aas, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => this.Copy(aas, trackerTokenSource);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlResultSetsUndefined Copy(bool? aas = default(bool?), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// With aas null the current Aas is kept; true gives a fresh Aas keyword and false
			// gives none, so Copy(false) on a node with Aas drops it, and Undefined is reused as
			// is.
			TSqlResultSetsUndefined __copyResult__ = TSqlEmit.Instance.CreateResultSetsUndefined((aas.HasValue) ? ((aas.Value) ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Aas : Option<SqlKeyword>.Empty) : Aas, Undefined);
			// Registers the new node with the tracker token source, if one was given.
			TrackCopy(__copyResult__, trackerTokenSource);
			return __copyResult__;
		}

	
  	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			// Runs both children through the replacer context; Undefined is applied as a
			// TSqlKeyword, not the base keyword type.
			return TSqlEmit.Instance.CreateResultSetsUndefined(ctx.Apply<SqlKeyword>(Aas), ctx.Apply<TSqlKeyword>(Undefined));
		}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private sealed class NodeFactory : Factory<TSqlResultSetsUndefined, TSqlResultSetsUndefined.Builder> {
		protected override TSqlResultSetsUndefined CreateErrorNode(ref LocationInfo location)
		{
			return new TSqlResultSetsUndefined(ref location);
		}
		
		protected override TSqlResultSetsUndefined CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TSqlResultSetsUndefined(text);
		}

		public override TSqlResultSetsUndefined.Builder CreateBuilder(TSqlResultSetsUndefined node)
		{
			return new TSqlResultSetsUndefined.Builder(node);
		}
	}

	/// <summary>
	/// Composition export makes this serializer discoverable as an ISerializerDelegate.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<TSqlResultSetsUndefined>
	{
		public override long Key {
			get { return uniqueKey; }
		}

		protected override void WriteChildren (TSqlResultSetsUndefined node, SerializerContext ctx)
		{
			node.Aas.Serialize(ctx);
			// Writes Aas first, then Undefined; CreateObject must read them back in this order.
			ctx.Write<TSqlKeyword>(node.Undefined);
		}

		protected override TSqlResultSetsUndefined CreateObject(SerializerContext ctx)
		{
			// Deserializes through the unvalidated constructor, so a null Undefined in the stream
			// is not rejected here.
			return new TSqlResultSetsUndefined (Option<SqlKeyword>.Read(ctx), (TSqlKeyword)ctx.Read(), 0);
		}

	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TSqlResultSetsUndefined>
	{
		/// <summary>
		/// Null means leave Aas as the origin or TSqlEmit has it; true or false forces it present
		/// or absent.
		/// </summary>
		bool? aas;
		public Builder(TSqlResultSetsUndefined origin = null) : base(origin)
		{
			if (origin is object)
			{
				// When the origin lacks Aas, aas stays null rather than false, and the copy still
				// comes out without Aas.
				if (origin.Aas.HasValue)
				{
					this.aas = origin.Aas.HasValue;
				}
			}
		}

		public override int TypeId {
			get { return TSqlConstants.ResultSetsUndefined; }
		}

		public new bool? Aas { 
			get {  return this.aas;  }
			// Every assignment marks the builder modified, even if the value is unchanged.
			set { this.aas = value; SetModified(); }
		}

		protected override TSqlResultSetsUndefined BuildImpl()
		{
			// Existing nodes are rebuilt by Copy with the aas override; otherwise TSqlEmit creates
			// one with the pending comments.
			if (Origin is object)
				return Origin.Copy(aas, CopyTrackerToken);
			try
			{
				return TSqlEmit.Instance.ResultSetsUndefined(aas, Comments);
			}
			catch (ArgumentNullException ex)
			{
				// Converts the missing-member ArgumentNullException into the builder's own
				// exception.
				throw GetMissingMemberException(ex);
			}
		}
	}
	
}
}
