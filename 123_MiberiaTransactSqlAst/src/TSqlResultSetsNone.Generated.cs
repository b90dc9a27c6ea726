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
	/// Result-sets item made of an optional Aas keyword, held by the base class, and a required
	/// None keyword; every construction path, copy, replacement, serialization and builder here
	/// keeps those two children in that order.
	/// </summary>
	public class TSqlResultSetsNone: TSqlResultSetsDefinitionItem
	{
		public const string NodeName = "ResultSetsNone";

/// <summary>
/// Required keyword that occupies slot 1; the internal constructors reject null here through
/// MemberValidation.
/// </summary>
public readonly SqlKeyword None;
// Class Factory
static NodeFactory factory;
/// <summary>
/// Returned by Serializer.Key so that serialized entries can be matched back to this node type.
/// </summary>
private const long uniqueKey = 639276723842304459L;

// Mark the object with special validation code
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	static bool MemberValidation(SqlKeyword none) {
		// Yields the name of the null member, or null when None is present; that name becomes the
		// exception's parameter name, which Builder.BuildImpl turns into a missing-member error.
		string nullMember = none == null ? "None" : null;
		if (nullMember != null)
		{
			throw new ArgumentNullException(nullMember, "TSqlResultSetsNone must not contain null members.");
		}
		// Returning true lets the check sit inside the constructor-initializer conditional, so
		// validation runs before the chained constructor; a null None throws rather than reaching
		// the default branch.
		return true;
	}

// Create from parameters
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal TSqlResultSetsNone(Option<SqlKeyword> aas, SqlKeyword none) : this(MemberValidation(none) ? aas : default, none, 0) { }

	/// <summary>
	/// Same validation as the overload above, but forwards to the constructor that records source
	/// location.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal TSqlResultSetsNone(Option<SqlKeyword> aas, SqlKeyword none, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(none) ? aas : default, none) { }

	/// <summary>
	/// The unused int only separates this unvalidated overload from the internal one;
	/// Serializer.CreateObject calls it, so deserialized nodes skip MemberValidation.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TSqlResultSetsNone(Option<SqlKeyword> aas, SqlKeyword none, int __filler)
		: base(aas, 0)
	{
		None = none;
	}

// Create from parameters with location
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TSqlResultSetsNone(ref LocationInfo locationInfo, Option<SqlKeyword> aas, SqlKeyword none)
		: base(ref locationInfo, aas)
	{
		None = none;
	}
	
// Create an error node
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TSqlResultSetsNone (ref LocationInfo locationInfo, bool isError)
	: base(ref locationInfo, isError)
	{
	}
	
// Create an error node from text
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal protected TSqlResultSetsNone (Sequence<PlainAtom> text)
	: base(text)
	{
	}

// Create an incomplete node
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal protected TSqlResultSetsNone (ref LocationInfo locationInfo)
	: base(ref locationInfo, true)
	{
	}

// Create a copy of a node
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TSqlResultSetsNone (PlainAtom node)
		: base(node)
	{
	}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return TSqlConstants.ResultSetsNone; }
		}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Slot 0 is Aas and slot 1 is None, the same order the Serializer writes; an empty Aas
			// still takes index 0, which is why SlotCount stays 2.
			if (index == 0) return Aas.Fill(ref slot);
			if (index == 1) return slot.Fill(None);
			throw new ArgumentException("Index out of bounds");
		}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 2; }
		}
	
	// Class Factory
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TSqlResultSetsNone, TSqlResultSetsNone.Builder> Factory
		{
			// Created on first access and then reused from the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}
	
		/// <summary>
		/// Lets callers that only hold the base item type reach the typed Copy with the same Aas
		/// override.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override TSqlResultSetsDefinitionItem CopyResultSetsDefinitionItem(bool? aas, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => this.Copy(aas, trackerTokenSource);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlResultSetsNone Copy(bool? aas = default(bool?), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// aas is three-way: null keeps the current Aas, true inserts a new Aas keyword, false
			// drops it; for example, Copy(true) on a node without Aas yields one with it, while
			// None always carries over.
			TSqlResultSetsNone __copyResult__ = TSqlEmit.Instance.CreateResultSetsNone((aas.HasValue) ? ((aas.Value) ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Aas : Option<SqlKeyword>.Empty) : Aas, None);
			// Records the copy against the optional tracker token source before returning it.
			TrackCopy(__copyResult__, trackerTokenSource);
			return __copyResult__;
		}

	
  	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			// Passes each child through the replacer context and rebuilds the node from the
			// results.
			return TSqlEmit.Instance.CreateResultSetsNone(ctx.Apply<SqlKeyword>(Aas), ctx.Apply<SqlKeyword>(None));
		}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private sealed class NodeFactory : Factory<TSqlResultSetsNone, TSqlResultSetsNone.Builder> {
		protected override TSqlResultSetsNone CreateErrorNode(ref LocationInfo location)
		{
			return new TSqlResultSetsNone(ref location);
		}
		
		protected override TSqlResultSetsNone CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TSqlResultSetsNone(text);
		}

		public override TSqlResultSetsNone.Builder CreateBuilder(TSqlResultSetsNone node)
		{
			return new TSqlResultSetsNone.Builder(node);
		}
	}

	/// <summary>
	/// Exported as an ISerializerDelegate so the serialization framework can discover it by
	/// composition; Key links stream entries to this class.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<TSqlResultSetsNone>
	{
		public override long Key {
			get { return uniqueKey; }
		}

		protected override void WriteChildren (TSqlResultSetsNone node, SerializerContext ctx)
		{
			node.Aas.Serialize(ctx);
			ctx.Write<SqlKeyword>(node.None);
		}

		protected override TSqlResultSetsNone CreateObject(SerializerContext ctx)
		{
			// Reads Aas and then None, mirroring WriteChildren; reordering one side without the
			// other would misread the stream.
			return new TSqlResultSetsNone (Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
		}

	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TSqlResultSetsNone>
	{
		/// <summary>
		/// Three-way Aas override handed to Copy or to TSqlEmit; null means no change was asked
		/// for.
		/// </summary>
		bool? aas;
		public Builder(TSqlResultSetsNone origin = null) : base(origin)
		{
			if (origin is object)
			{
				// Only set when the origin has Aas, so a builder from a node without Aas leaves
				// aas null and Copy keeps it empty.
				if (origin.Aas.HasValue)
				{
					this.aas = origin.Aas.HasValue;
				}
			}
		}

		public override int TypeId {
			get { return TSqlConstants.ResultSetsNone; }
		}

		public new bool? Aas { 
			get {  return this.aas;  }
			set { this.aas = value; SetModified(); }
		}

		protected override TSqlResultSetsNone BuildImpl()
		{
			// A builder with an origin copies it and applies the aas override; without one, a
			// fresh node is made through TSqlEmit with the collected comments.
			if (Origin is object)
				return Origin.Copy(aas, CopyTrackerToken);
			try
			{
				return TSqlEmit.Instance.ResultSetsNone(aas, Comments);
			}
			catch (ArgumentNullException ex)
			{
				// A null member found during creation is reported as a missing-member error
				// instead of a bare ArgumentNullException.
				throw GetMissingMemberException(ex);
			}
		}
	}
	
}
}
