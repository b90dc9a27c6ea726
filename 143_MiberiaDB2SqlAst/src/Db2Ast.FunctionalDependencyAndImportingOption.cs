/*
 * Defines immutable DB2 SQL syntax-tree nodes for a functional dependency, for an IGNORE
 * zero/trim/nulls importing option, and the abstract base class for importing options. Each
 * concrete node keeps its children in readonly fields and exposes them as numbered slots for
 * generic traversal. A node is rebuilt through Copy, Replace or a mutable Builder, and all three
 * create the new node through Db2Emit. The nested Serializer writes the children in slot order and
 * reads them back in that same order through the unvalidated filler constructor, identified by the
 * type's uniqueKey. The nested factory makes error nodes from a location or from raw text, and
 * their child fields stay at their defaults.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
namespace Miberia.DB2.Sql.Ast
{
/// <!--
///   <syntax kind="node">
///     <rule>::= <functional dependency></rule>
///     <rule>::= <name or column name list> DETERMINED BY <name or column name list></rule>
///   </syntax>
/// -->
[ExcludeFromCodeCoverage]
public
class Db2FunctionalDependency :Db2Compound
{

	/// <summary>
	/// Holds either a single name or a column name list; the null check looks at the Choice's
	/// Value, not at the Choice itself.
	/// </summary>
	public readonly Choice<SqlName,SqlColumnNameList> FirstValue;
	public readonly Db2Keyword DETERMINED;
	public readonly SqlKeyword By;
	public readonly Choice<SqlName,SqlColumnNameList> SecondValue;

	public const string NodeName = "FunctionalDependency";
	static NodeFactory factory;
	const long uniqueKey = 639276723740387979L;

	[ExcludeFromCodeCoverage]
	static bool
	MemberValidation(
		Choice<SqlName,SqlColumnNameList> firstValue,
		Db2Keyword dETERMINED,
		SqlKeyword by,
		Choice<SqlName,SqlColumnNameList> secondValue
	)
	{
		// The checks run in field order, so only the first null member is reported; for example,
		// an empty firstValue together with a null by reports "FirstValue".
		var name =
			 firstValue.Value == null ? "FirstValue"
			:dETERMINED == null ? "DETERMINED"
			:by == null ? "By"
			:secondValue.Value == null ? "SecondValue"
			: null;
		if (name != null) {
			throw new System.ArgumentNullException(name, "Db2FunctionalDependency must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// The trailing 0 only selects the filler overload below; its value is never read.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal Db2FunctionalDependency(Choice<SqlName,SqlColumnNameList> firstValue, Db2Keyword dETERMINED, SqlKeyword by, Choice<SqlName,SqlColumnNameList> secondValue) : this(firstValue, dETERMINED, by, secondValue, 0) { }

	/// <summary>
	/// Passes false to the base as isError, so a node built with a location is a regular node, not
	/// an error node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal Db2FunctionalDependency(Choice<SqlName,SqlColumnNameList> firstValue, Db2Keyword dETERMINED, SqlKeyword by, Choice<SqlName,SqlColumnNameList> secondValue, ref LocationInfo locationInfo) : this(ref locationInfo, firstValue, dETERMINED, by, secondValue) { }

	/// <summary>
	/// Assigns the members without any null check; the serializer's CreateObject also calls this
	/// overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected
	Db2FunctionalDependency(
		Choice<SqlName,SqlColumnNameList> firstValue,
		Db2Keyword dETERMINED,
		SqlKeyword by,
		Choice<SqlName,SqlColumnNameList> secondValue,
		int __filler
	)
	:base(0)
	{

		FirstValue = firstValue;
		DETERMINED = dETERMINED;
		By = by;
		SecondValue = secondValue;

	}

	[ExcludeFromCodeCoverage]
	protected
	Db2FunctionalDependency(
		ref LocationInfo locationInfo,
		Choice<SqlName,SqlColumnNameList> firstValue,
		Db2Keyword dETERMINED,
		SqlKeyword by,
		Choice<SqlName,SqlColumnNameList> secondValue
	)
	:base(ref locationInfo, false)
	{

		FirstValue = firstValue;
		DETERMINED = dETERMINED;
		By = by;
		SecondValue = secondValue;

	}

	/// <summary>
	/// Error and text-based constructors assign no members, so every child field stays null or
	/// default.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected
	Db2FunctionalDependency(ref LocationInfo locationInfo, bool isError)
	:base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal
	Db2FunctionalDependency(Sequence<PlainAtom> text)
	:base(text)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal
	Db2FunctionalDependency(ref LocationInfo locationInfo)
	:base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected
	Db2FunctionalDependency(PlainAtom node)
	:base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override
	int AstType{get{
		return Db2Constants.FunctionalDependency;
	}}

	[ExcludeFromCodeCoverage]
	protected override
	int GetSlot(int index, ref Slot slot)
	{
		// The slot order matches the grammar's token order and the serializer's write order.
		// Choice members fill the slot through their own Fill, so the slot receives whichever
		// alternative is held. Any index outside 0 to 3 throws.
		switch (index)
		{
			case 0:
				return FirstValue.Fill(ref slot);
			case 1:
				return slot.Fill(DETERMINED);
			case 2:
				return slot.Fill(By);
			case 3:
				return SecondValue.Fill(ref slot);
		}
		throw new System.ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override
	int SlotCount{get{
		
		// Must equal the number of cases handled in GetSlot.
		return 4;

	}}

	[ExcludeFromCodeCoverage]
	public static
	Factory<Db2FunctionalDependency, Builder> Factory
	{get{
		// The factory is created on first access and reused after that.
		return factory
			?? (factory = new NodeFactory());
	}}

	/// <summary>Creates a shallow copy of the node with the selected members replaced.</summary>
	/// <param name="trackerTokenSource">
	///   <para>
	///     The source of the CopyTrackerToken that the created
	///     node will use.
	///   </para>
	///   <para>
	///     If a source is not provided the CopyTrackerToken of the
	///     this node is reused. This means that any BuildComment
	///     messages will be relayed to the same recipient nodes.
	///   </para>
	///   <para>
	///     If null is passed true value for the trackerTokenSource
	///     then the CopyTrackerToken of the returned
	///     node will be null, effectively silencing build comments.
	///   </para>
	/// </param>
	///
	[ExcludeFromCodeCoverage]
	public
	new
	Db2FunctionalDependency Copy(
		Choice<SqlName,SqlColumnNameList> firstValue = default(Choice<SqlName,SqlColumnNameList>),
		Choice<SqlName,SqlColumnNameList> secondValue = default(Choice<SqlName,SqlColumnNameList>),
		ICopyTrackerTokenSource trackerTokenSource = null
	)
	{
		// A default Choice has Kind 0 and means "not supplied", so the existing member is kept.
		// DETERMINED and By have no parameters and always carry over. For example,
		// Copy(secondValue: x) keeps FirstValue and replaces only SecondValue.
		var result = Db2Emit.Instance.CreateFunctionalDependency(((firstValue).Kind == (0))?FirstValue:firstValue, DETERMINED, By, ((secondValue).Kind == (0))?SecondValue:secondValue);
		TrackCopy(result, trackerTokenSource);
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override
	Compound Replace(ReplacerContext ctx)
	{
		// Applies the replacer to every child, keywords included, and builds a fresh node from the
		// results.
		return Db2Emit.Instance.CreateFunctionalDependency(ctx.Apply(FirstValue), ctx.Apply(DETERMINED), ctx.Apply(By), ctx.Apply(SecondValue));
	}

	[ExcludeFromCodeCoverage]
	class
	NodeFactory
	:Factory<Db2FunctionalDependency, Builder>
	{

		protected override
		Db2FunctionalDependency CreateErrorNode(ref LocationInfo location) {
			return new Db2FunctionalDependency(ref location);
		}

		protected override
		Db2FunctionalDependency CreateErrorNode(Sequence<PlainAtom> text) {
			return new Db2FunctionalDependency(text);
		}

		public override
		Db2FunctionalDependency.Builder CreateBuilder(Db2FunctionalDependency node) {
			return new Db2FunctionalDependency.Builder(node);
		}

	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	new
	internal
	class Serializer
	:CompoundSerializer<Db2FunctionalDependency>
	{
		public override long Key{get{
			return uniqueKey;
		}}

		protected override
		void WriteChildren(Db2FunctionalDependency node, SerializerContext ctx) {

			// The write order must stay identical to the read order in CreateObject, or members
			// would be read into the wrong positions.
			node.FirstValue.Serialize(ctx);
			ctx.Write<Db2Keyword>(node.DETERMINED);
			ctx.Write<SqlKeyword>(node.By);
			node.SecondValue.Serialize(ctx);

		}

		protected override
		Db2FunctionalDependency CreateObject(SerializerContext ctx) {
			// Uses the filler constructor, so deserialized members are not validated for null.
			return new
			Db2FunctionalDependency(

				Choice<SqlName,SqlColumnNameList>.Read(ctx), // constructor argument 0
				(Db2Keyword)ctx.Read(), // constructor argument 1
				(SqlKeyword)ctx.Read(), // constructor argument 2
				Choice<SqlName,SqlColumnNameList>.Read(ctx), // constructor argument 3
				0
			);
		}
	}

	[ExcludeFromCodeCoverage]
	new
	public
	class Builder
	:CompoundBuilder<Db2FunctionalDependency>
	{

		/// <summary>
		/// Each operand has a plain value and an optional nested builder. When the nested builder
		/// exists, BuildImpl uses its result instead of the plain value.
		/// </summary>
		Choice<SqlName,SqlColumnNameList> firstValue;
		ChoiceBuilder<SqlName,SqlColumnNameList> firstValueBuilder;
		Choice<SqlName,SqlColumnNameList> secondValue;
		ChoiceBuilder<SqlName,SqlColumnNameList> secondValueBuilder;

		public
		Builder(Db2FunctionalDependency origin = null)
		:base(origin)
		{
			// Seeding from the origin lets members that are never touched carry over unchanged.
			if (origin != null) {

				firstValue = origin.FirstValue;
				secondValue = origin.SecondValue;

			}
		}

		public override
		int TypeId{get{
			return Db2Constants.FunctionalDependency;
		}}

		public
		ChoiceBuilder<SqlName,SqlColumnNameList> FirstValueBuilder
		{get{
			// Built from the current value on first access. Later edits made through it are picked
			// up by BuildImpl.
			return firstValueBuilder
				?? (firstValueBuilder = CreateChoiceBuilder(firstValue));
		}}

		public
		Choice<SqlName,SqlColumnNameList> FirstValue
		{
			get{
				return firstValue;
			}
			set{
				// A value-less choice is rejected only when building from scratch. With an Origin
				// it is accepted and passed to Copy, which keeps the origin's member when the Kind
				// is 0.
				if (Origin == null && value.Value == null) {
					throw new ArgumentNullException("value", "FirstValue value can't be null.");
				}
				firstValue = value;
				SetModified();
				// Drops any nested builder so that a stale builder cannot overwrite the newly
				// assigned value at build time.
				firstValueBuilder = null;
			}
		}

		public
		ChoiceBuilder<SqlName,SqlColumnNameList> SecondValueBuilder
		{get{
			return secondValueBuilder
				?? (secondValueBuilder = CreateChoiceBuilder(secondValue));
		}}

		public
		Choice<SqlName,SqlColumnNameList> SecondValue
		{
			get{
				return secondValue;
			}
			set{
				if (Origin == null && value.Value == null) {
					throw new ArgumentNullException("value", "SecondValue value can't be null.");
				}
				secondValue = value;
				SetModified();
				secondValueBuilder = null;
			}
		}

		protected override
		Db2FunctionalDependency BuildImpl()
		{
			if (Origin != null) {
				var result = Origin;
				// The built value is written back into the field, so a second build sees the same
				// operand.
				var _firstValue_2 = firstValueBuilder != null
					? (firstValue = firstValueBuilder.Build())
					: firstValue;
				var _secondValue_4 = secondValueBuilder != null
					? (secondValue = secondValueBuilder.Build())
					: secondValue;
				// Only the operands are passed; Copy keeps the origin's DETERMINED and By, and
				// CopyTrackerToken keeps build-comment tracking linked.
				return result.Copy(
					_firstValue_2,
					_secondValue_4,
					CopyTrackerToken
				);
			}
			try {
				var emit = Db2Emit.Instance;
				var _firstValue_2 = firstValueBuilder != null
					? (firstValue = firstValueBuilder.Build())
					: firstValue;
				var _secondValue_4 = secondValueBuilder != null
					? (secondValue = secondValueBuilder.Build())
					: secondValue;
				// The builder keeps no keyword members, so only the two operands and the collected
				// Comments go to the emit method.
				return emit.FunctionalDependency(_firstValue_2, _secondValue_4, Comments);
			}
			catch (System.ArgumentNullException exception) {
				// A null operand surfaces as ArgumentNullException and is turned into the
				// builder's missing-member exception.
				throw GetMissingMemberException(exception);
			}
		}
	}

};
/// <!--
///   <syntax kind="node">
///     <rule>::= <ignore zero trim nulls option></rule>
///     <rule>::= IGNORE ... <ignore zero trim nulls keyword> <on off true false keep keyword>
///   </syntax>
/// -->
[ExcludeFromCodeCoverage]
public
class Db2IgnoreZeroTrimNullsOption :Db2ImportingOption
{

	/// <summary>
	/// Which of the zero, trim or nulls keywords follows IGNORE.
	/// </summary>
	public readonly Db2IgnoreZeroTrimNullsKeyword Keyword;
	/// <summary>
	/// The on/off/true/false/keep setting applied to that keyword.
	/// </summary>
	public readonly Db2OnOffTrueFalseKeepKeyword Mode;

	public const string NodeName = "IgnoreZeroTrimNullsOption";
	static NodeFactory factory;
	const long uniqueKey = 639276723740390057L;

	/// <summary>
	/// MemberValidation runs inside the constructor-initializer arguments, so nulls are rejected
	/// before any base constructor runs. It returns true, so keyword passes through unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal
	Db2IgnoreZeroTrimNullsOption(
		Db2IgnoreZeroTrimNullsKeyword keyword,
		Db2OnOffTrueFalseKeepKeyword mode
	)
	:this(
		MemberValidation(keyword, mode) ? keyword : null,
		mode,
		0
	)
	{
	}

	[ExcludeFromCodeCoverage]
	static bool
	MemberValidation(
		Db2IgnoreZeroTrimNullsKeyword keyword,
		Db2OnOffTrueFalseKeepKeyword mode
	)
	{
		// Keyword is checked before Mode; if both are null, only "Keyword" is reported.
		var name =
			 keyword == null ? "Keyword"
			:mode == null ? "Mode"
			: null;
		if (name != null) {
			throw new System.ArgumentNullException(name, "Db2IgnoreZeroTrimNullsOption must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// Skips validation; the serializer creates nodes through this overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected
	Db2IgnoreZeroTrimNullsOption(
		Db2IgnoreZeroTrimNullsKeyword keyword,
		Db2OnOffTrueFalseKeepKeyword mode,
		int __filler
	)
	:base(0)
	{

		this.Keyword = keyword;
		Mode = mode;

	}

	/// <summary>
	/// Validates the members the same way before chaining to the location constructor, which marks
	/// the node as not an error.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal
	Db2IgnoreZeroTrimNullsOption(
		Db2IgnoreZeroTrimNullsKeyword keyword,
		Db2OnOffTrueFalseKeepKeyword mode,
		ref LocationInfo locationInfo
	)
	:this(
		ref locationInfo,
		MemberValidation(keyword, mode) ? keyword : null,
		mode
	)
	{
	}

	[ExcludeFromCodeCoverage]
	protected
	Db2IgnoreZeroTrimNullsOption(
		ref LocationInfo locationInfo,
		Db2IgnoreZeroTrimNullsKeyword keyword,
		Db2OnOffTrueFalseKeepKeyword mode
	)
	:base(ref locationInfo, false)
	{

		this.Keyword = keyword;
		Mode = mode;

	}

	[ExcludeFromCodeCoverage]
	protected
	Db2IgnoreZeroTrimNullsOption(ref LocationInfo locationInfo, bool isError)
	:base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal
	Db2IgnoreZeroTrimNullsOption(Sequence<PlainAtom> text)
	:base(text)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal
	Db2IgnoreZeroTrimNullsOption(ref LocationInfo locationInfo)
	:base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected
	Db2IgnoreZeroTrimNullsOption(PlainAtom node)
	:base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override
	int AstType{get{
		return Db2Constants.IgnoreZeroTrimNullsOption;
	}}

	[ExcludeFromCodeCoverage]
	protected override
	int GetSlot(int index, ref Slot slot)
	{
		// Slot 0 is the keyword and slot 1 is the mode, the same order the serializer writes them.
		switch (index)
		{
			case 0:
				return slot.Fill(Keyword);
			case 1:
				return slot.Fill(Mode);
		}
		throw new System.ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override
	int SlotCount{get{
		
		return 2;

	}}

	[ExcludeFromCodeCoverage]
	public static
	Factory<Db2IgnoreZeroTrimNullsOption, Builder> Factory
	{get{
		return factory
			?? (factory = new NodeFactory());
	}}

	/// <summary>Creates a shallow copy of the node with the selected members replaced.</summary>
	/// <param name="trackerTokenSource">
	///   <para>
	///     The source of the CopyTrackerToken that the created
	///     node will use.
	///   </para>
	///   <para>
	///     If a source is not provided the CopyTrackerToken of the
	///     this node is reused. This means that any BuildComment
	///     messages will be relayed to the same recipient nodes.
	///   </para>
	///   <para>
	///     If null is passed true value for the trackerTokenSource
	///     then the CopyTrackerToken of the returned
	///     node will be null, effectively silencing build comments.
	///   </para>
	/// </param>
	///
	[ExcludeFromCodeCoverage]
	public
	new
	Db2IgnoreZeroTrimNullsOption Copy(
		Db2IgnoreZeroTrimNullsKeyword keyword = null,
		Db2OnOffTrueFalseKeepKeyword mode = null,
		ICopyTrackerTokenSource trackerTokenSource = null
	)
	{
		// A null argument means "keep the current member", so Copy can never set a member to null.
		var result = Db2Emit.Instance.CreateIgnoreZeroTrimNullsOption(((keyword == null))?Keyword:keyword, ((mode == null))?Mode:mode);
		TrackCopy(result, trackerTokenSource);
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override
	Compound Replace(ReplacerContext ctx)
	{
		// Both children go through the replacer context before a new node is emitted.
		return Db2Emit.Instance.CreateIgnoreZeroTrimNullsOption(ctx.Apply(Keyword), ctx.Apply(Mode));
	}

	[ExcludeFromCodeCoverage]
	class
	NodeFactory
	:Factory<Db2IgnoreZeroTrimNullsOption, Builder>
	{

		protected override
		Db2IgnoreZeroTrimNullsOption CreateErrorNode(ref LocationInfo location) {
			return new Db2IgnoreZeroTrimNullsOption(ref location);
		}

		protected override
		Db2IgnoreZeroTrimNullsOption CreateErrorNode(Sequence<PlainAtom> text) {
			return new Db2IgnoreZeroTrimNullsOption(text);
		}

		public override
		Db2IgnoreZeroTrimNullsOption.Builder CreateBuilder(Db2IgnoreZeroTrimNullsOption node) {
			return new Db2IgnoreZeroTrimNullsOption.Builder(node);
		}

	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	new
	internal
	class Serializer
	:CompoundSerializer<Db2IgnoreZeroTrimNullsOption>
	{
		public override long Key{get{
			return uniqueKey;
		}}

		protected override
		void WriteChildren(Db2IgnoreZeroTrimNullsOption node, SerializerContext ctx) {

			// Must mirror the read order in CreateObject.
			ctx.Write<Db2IgnoreZeroTrimNullsKeyword>(node.Keyword);
			ctx.Write<Db2OnOffTrueFalseKeepKeyword>(node.Mode);

		}

		protected override
		Db2IgnoreZeroTrimNullsOption CreateObject(SerializerContext ctx) {
			return new
			Db2IgnoreZeroTrimNullsOption(

				(Db2IgnoreZeroTrimNullsKeyword)ctx.Read(), // constructor argument 0
				(Db2OnOffTrueFalseKeepKeyword)ctx.Read(), // constructor argument 1
				0
			);
		}
	}

	[ExcludeFromCodeCoverage]
	new
	public
	class Builder
	:CompoundBuilder<Db2IgnoreZeroTrimNullsOption>
	{

		/// <summary>
		/// With an origin, the builder starts from the origin's members; without one, both stay
		/// null until set.
		/// </summary>
		Db2IgnoreZeroTrimNullsKeyword keyword;
		Db2OnOffTrueFalseKeepKeyword mode;

		public
		Builder(Db2IgnoreZeroTrimNullsOption origin = null)
		:base(origin)
		{
			if (origin != null) {

				keyword = origin.Keyword;
				mode = origin.Mode;

			}
		}

		public override
		int TypeId{get{
			return Db2Constants.IgnoreZeroTrimNullsOption;
		}}

		public
		Db2IgnoreZeroTrimNullsKeyword Keyword
		{
			get{
				return keyword;
			}
			set{
				// Null is accepted only when an Origin exists; Copy then falls back to the
				// origin's member.
				if (Origin == null && value == null) {
					throw new ArgumentNullException("value", "Keyword value can't be null.");
				}
				keyword = value;
				
				SetModified();
			}
		}

		public
		Db2OnOffTrueFalseKeepKeyword Mode
		{
			get{
				return mode;
			}
			set{
				if (Origin == null && value == null) {
					throw new ArgumentNullException("value", "Mode value can't be null.");
				}
				mode = value;
				
				SetModified();
			}
		}

		protected override
		Db2IgnoreZeroTrimNullsOption BuildImpl()
		{
			if (Origin != null) {
				// Any member still null here is replaced by the origin's value inside Copy.
				return Origin.Copy(
					keyword,
					mode,
					CopyTrackerToken
				);
			}
			try {
				// If a member was never set, the emit call's null check fails and the exception
				// below reports the missing member.
				return Db2Emit.Instance.IgnoreZeroTrimNullsOption(keyword, mode);
			}
			catch (System.ArgumentNullException exception) {
				throw GetMissingMemberException(exception);
			}
		}
	}

}; // class Db2IgnoreZeroTrimNullsOption
/// <!--
///   <syntax kind="choice">
///     <rule>::= <importing option></rule>
///     <rule>::= <modified by option></rule>
///     <rule>::= <skip first record option></rule>
///     <rule>::= <ignore zero trim nulls option></rule>
///   </syntax>
/// -->
[ExcludeFromCodeCoverage]
public abstract
class Db2ImportingOption :Db2Compound
{

	/// <summary>
	/// Declares no members of its own. The concrete options supply slots, serialization and
	/// builders, and these constructors only forward to Db2Compound.
	/// </summary>
	public const string NodeName = "ImportingOption";

	/// <summary>
	/// The __filler value is ignored; 0 is always passed to the base.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected
	Db2ImportingOption(int __filler)
	:base(0)
	{
	}

	[ExcludeFromCodeCoverage]
	protected
	Db2ImportingOption(ref LocationInfo locationInfo, bool isError)
	:base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected
	Db2ImportingOption(Sequence<PlainAtom> text)
	:base(text)
	{
	}

	/// <summary>
	/// Passes true as isError, marking the node as an error node with no children.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected
	Db2ImportingOption(ref LocationInfo locationInfo)
	:base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected
	Db2ImportingOption(PlainAtom node)
	:base(node)
	{
	}

}; // class Db2ImportingOption
}
