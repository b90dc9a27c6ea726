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
	/// WITH clause for execution options: a required With keyword followed by a comma-separated
	/// sequence of execute options, exposed as two slots, serialized in that order and editable
	/// through a builder that can hold either a whole sequence or a sequence builder.
	/// </summary>
	public class TSqlWithExecuteClause: TSqlCompound, ITSqlAst
	{
		public const string NodeName = "WithExecuteClause";

/// <summary>
/// Required keyword in slot 0; Copy always carries it over unchanged.
/// </summary>
public readonly SqlKeyword With;
/// <summary>
/// Comma-separated options in slot 1; the internal constructors reject a null sequence, but the
/// shown checks do not test for emptiness.
/// </summary>
public readonly Sequence<TSqlExecuteWithOption, SqlComma> ExecuteOption;
// Class Factory
static NodeFactory factory;
/// <summary>
/// Serializer.Key returns this value so stored data can be mapped to this node type.
/// </summary>
private const long uniqueKey = 639276723842306629L;

// Mark the object with special validation code
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal TSqlWithExecuteClause(SqlKeyword with, Sequence<TSqlExecuteWithOption, SqlComma> executeOption)
	: this(MemberValidation(with, executeOption) ? with : null, executeOption, 0)
	{
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	static bool MemberValidation(SqlKeyword with, Sequence<TSqlExecuteWithOption, SqlComma> executeOption) {
		// With is checked before ExecuteOption, so when both are null the exception names "With".
		string nullMember = with == null ? "With" : executeOption == null ? "ExecuteOption" : null;
		if (nullMember != null)
		{
			throw new ArgumentNullException(nullMember, "TSqlWithExecuteClause must not contain null members.");
		}
		// The true result keeps the initializer conditional on its first branch; a null member
		// throws before any field is set.
		return true;
	}
	/// <summary>
	/// Unvalidated overload chosen by the int; Serializer.CreateObject uses it.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TSqlWithExecuteClause(SqlKeyword with, Sequence<TSqlExecuteWithOption, SqlComma> executeOption, int __filler)
		: base(0)
	{
		With = with;
		ExecuteOption = executeOption;
	}

// Create from parameters with location
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal TSqlWithExecuteClause(SqlKeyword with, Sequence<TSqlExecuteWithOption, SqlComma> executeOption, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(with, executeOption) ? with : null, executeOption)
	{
	}

	/// <summary>
	/// Passes false as the error flag, so nodes built here with a location are not error nodes.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TSqlWithExecuteClause(ref LocationInfo locationInfo, SqlKeyword with, Sequence<TSqlExecuteWithOption, SqlComma> executeOption)
		: base(ref locationInfo, false)
	{
		With = with;
		ExecuteOption = executeOption;
	}
	
// Create an error node
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TSqlWithExecuteClause (ref LocationInfo locationInfo, bool isError)
	: base(ref locationInfo, isError)
	{
	}
	
// Create an error node from text
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal protected TSqlWithExecuteClause (Sequence<PlainAtom> text)
	: base(text)
	{
	}

// Create an incomplete node
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal protected TSqlWithExecuteClause (ref LocationInfo locationInfo)
	: base(ref locationInfo, true)
	{
	}

// Create a copy of a node
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TSqlWithExecuteClause (PlainAtom node)
		: base(node)
	{
	}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return TSqlConstants.WithExecuteClause; }
		}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Slot 0 is the With keyword and slot 1 is the whole option sequence, filled by the
			// sequence itself.
			if (index == 0) return slot.Fill(With);
			if (index == 1) return ExecuteOption.Fill(ref slot);
			// Indexes other than 0 and 1 throw.
			throw new ArgumentException("Index out of bounds");
		}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 2; }
		}
	
	// Class Factory
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TSqlWithExecuteClause, TSqlWithExecuteClause.Builder> Factory
		{
			// Lazily created on first access and kept in the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlWithExecuteClause Copy(Sequence<TSqlExecuteWithOption, SqlComma> executeOption = default(Sequence<TSqlExecuteWithOption, SqlComma>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null executeOption argument, the default, keeps the current options; With can
			// never be replaced through Copy.
			TSqlWithExecuteClause __copyResult__ = TSqlEmit.Instance.CreateWithExecuteClause(With, executeOption ?? ExecuteOption);
			// Links the result to the tracker token source when one is supplied.
			TrackCopy(__copyResult__, trackerTokenSource);
			return __copyResult__;
		}

	
  	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			// Applies the replacer context to the keyword and to the option sequence, then
			// rebuilds through TSqlEmit.
			return TSqlEmit.Instance.CreateWithExecuteClause(ctx.Apply<SqlKeyword>(With), ctx.Apply<TSqlExecuteWithOption, SqlComma>(ExecuteOption));
		}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private sealed class NodeFactory : Factory<TSqlWithExecuteClause, TSqlWithExecuteClause.Builder> {
		protected override TSqlWithExecuteClause CreateErrorNode(ref LocationInfo location)
		{
			return new TSqlWithExecuteClause(ref location);
		}
		
		protected override TSqlWithExecuteClause CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TSqlWithExecuteClause(text);
		}

		public override TSqlWithExecuteClause.Builder CreateBuilder(TSqlWithExecuteClause node)
		{
			return new TSqlWithExecuteClause.Builder(node);
		}
	}

	/// <summary>
	/// Exported for composition as an ISerializerDelegate.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<TSqlWithExecuteClause>
	{
		public override long Key {
			get { return uniqueKey; }
		}

		protected override void WriteChildren (TSqlWithExecuteClause node, SerializerContext ctx)
		{
			ctx.Write<SqlKeyword>(node.With);
			// The option sequence is written after With, matching the read order in CreateObject.
			SequenceExt.Serialize<TSqlExecuteWithOption, SqlComma>(node.ExecuteOption, ctx);
		}

		protected override TSqlWithExecuteClause CreateObject(SerializerContext ctx)
		{
			// Reads With first and then the sequence, using the unvalidated constructor.
			return new TSqlWithExecuteClause ((SqlKeyword)ctx.Read(), Sequence<TSqlExecuteWithOption, SqlComma>.Read(ctx), 0);
		}

	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TSqlWithExecuteClause>
	{
		/// <summary>
		/// Whole-sequence value, taken from the origin when there is one.
		/// </summary>
		Sequence<TSqlExecuteWithOption, SqlComma> executeOption;
		/// <summary>
		/// Lazily made editor for the sequence; when present, BuildImpl uses its result instead of
		/// executeOption.
		/// </summary>
		SequenceBuilder<TSqlExecuteWithOption, SqlComma> executeOptionBuilder;
		public Builder(TSqlWithExecuteClause origin = null) : base(origin)
		{
			if (origin is object)
			{
				this.executeOption = origin.ExecuteOption;
			}
		}

		public override int TypeId {
			get { return TSqlConstants.WithExecuteClause; }
		}

		public SequenceBuilder<TSqlExecuteWithOption, SqlComma> ExecuteOptionBuilder {
			// Seeds the sequence builder from the current executeOption the first time it is read;
			// later reads return the same builder.
			get { return executeOptionBuilder ?? (executeOptionBuilder = CreateSequenceBuilder<TSqlExecuteWithOption, SqlComma>(this.executeOption)); }
		}
		public new Sequence<TSqlExecuteWithOption, SqlComma> ExecuteOption { 
			get {  return this.executeOption;  }
			// Assigning a new sequence discards any sequence builder, so earlier builder edits do
			// not override the value just set.
			set { this.executeOption = value; SetModified(); this.executeOptionBuilder = null; }
		}

		protected override TSqlWithExecuteClause BuildImpl()
		{
			// The sequence builder's output wins when one exists; otherwise the stored sequence is
			// used, and if that is null Copy keeps the origin's options.
			if (Origin is object)
				return Origin.Copy(executeOptionBuilder?.Build() ?? executeOption, CopyTrackerToken);
			try
			{
				// Without an origin, the node comes from TSqlEmit with the chosen sequence and the
				// builder's comments.
				return TSqlEmit.Instance.WithExecuteClause(executeOptionBuilder?.Build() ?? executeOption, Comments);
			}
			catch (ArgumentNullException ex)
			{
				// Turns a null-member failure from creation into a missing-member exception.
				throw GetMissingMemberException(ex);
			}
		}
	}
	
}
}
