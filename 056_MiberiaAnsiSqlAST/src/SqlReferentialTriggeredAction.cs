/*
 * Models the SQL referential triggered action as an immutable syntax-tree node: a required
 * update/delete rule followed by an optional second rule. Public constructors validate before
 * chaining to protected ones that only assign fields. The serializer and the builder reach the
 * node through those constructors or through SqlEmit. GetSlot, SlotCount, Replace and the
 * serializer all walk the two children in the same order: required rule, then optional rule.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.AnsiSql.AST
{
/// <summary>
/// Represents the ANSI SQL 2011 <referential triggered action> grammar
/// rule.
/// </summary>
public class SqlReferentialTriggeredAction : SqlCompound
	, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption
{
	/// <summary>
	/// Represents the action rule.
	/// </summary>
	public readonly SqlUpdateDeleteRule ActionRule;

	/// <summary>
	/// Represents the optional action rule.
	/// </summary>
	public readonly Option<SqlUpdateDeleteRule> OptionalActionRule;

	/// <summary>
	/// The <c>ReferentialTriggeredAction</c> node name.
	/// </summary>
	public new const string NodeName = "ReferentialTriggeredAction";
	private static NodeFactory factory;

	// Generated fields
	private const long uniqueKey = 639276723486493759L;

	/// <summary>
	/// Nothing is checked until MemberValidation runs, which either throws or returns true, so the
	/// conditional always passes actionRule through. The trailing 0 selects the non-validating
	/// overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SqlReferentialTriggeredAction(SqlUpdateDeleteRule actionRule, Option<SqlUpdateDeleteRule> optionalActionRule): this(MemberValidation(actionRule) == true ? actionRule : null, optionalActionRule, 0)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlUpdateDeleteRule actionRule)
	{
		// Only ActionRule is checked; OptionalActionRule is a struct Option and may be empty.
		string parameter = null;
		if (actionRule == null) parameter = "ActionRule";
		if (parameter != null) throw new ArgumentNullException(parameter, "SqlReferentialTriggeredAction must not contain null members.");
		return true;
	}

	/// <summary>
	/// Does no validation, so the serializer's CreateObject can rebuild nodes without the null
	/// check.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlReferentialTriggeredAction(SqlUpdateDeleteRule actionRule, Option<SqlUpdateDeleteRule> optionalActionRule, int __filler): base(0)
	{
		ActionRule = actionRule;
		OptionalActionRule = optionalActionRule;
	}

	/// <summary>
	/// Validates the same way as the plain constructor, then chains to the overload that records
	/// the location with the error flag false.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SqlReferentialTriggeredAction(SqlUpdateDeleteRule actionRule, Option<SqlUpdateDeleteRule> optionalActionRule, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(actionRule) == true ? actionRule : null, optionalActionRule)
	{
	}

	[ExcludeFromCodeCoverage]
	protected SqlReferentialTriggeredAction(ref LocationInfo locationInfo, SqlUpdateDeleteRule actionRule, Option<SqlUpdateDeleteRule> optionalActionRule): base(ref locationInfo, false)
	{
		ActionRule = actionRule;
		OptionalActionRule = optionalActionRule;
	}

	/// <summary>
	/// The members stay null here; such nodes exist only to carry an error flag and location.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlReferentialTriggeredAction(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
	{
	}

	/// <summary>
	/// NodeFactory uses this overload for error nodes built from raw text, leaving both members
	/// unset.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal SqlReferentialTriggeredAction(Sequence<PlainAtom> text): base(text)
	{
	}

	/// <summary>
	/// Always marks the node as an error; NodeFactory uses it for location-based error nodes.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal SqlReferentialTriggeredAction(ref LocationInfo locationInfo): base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected SqlReferentialTriggeredAction(PlainAtom node): base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => SqlConstants.ReferentialTriggeredAction;

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// The indexes here must agree with SlotCount (2); any other index throws
		// ArgumentException.
		switch (index)
		{
		case 0: return slot.Fill(ActionRule);
		// The Option fills the slot itself, so an empty optional rule is handled there.
		case 1: return OptionalActionRule.Fill(ref slot);
		default: throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 2;

	[ExcludeFromCodeCoverage]
	public static Factory<SqlReferentialTriggeredAction, Builder> Factory => factory ?? (factory = new NodeFactory());

	/// <summary>
	/// A null argument keeps the current value, so Copy cannot clear ActionRule. Passing an empty
	/// Option, which differs from passing null, does clear the optional rule.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlReferentialTriggeredAction Copy(SqlUpdateDeleteRule actionRule = null, Option<SqlUpdateDeleteRule>? optionalActionRule = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var result = SqlEmit.Instance.CreateReferentialTriggeredAction(actionRule ?? this.ActionRule, optionalActionRule.HasValue ? optionalActionRule.Value : this.OptionalActionRule);
		// Registers the new node with the tracker token source, linking it to this node.
		TrackCopy(result, trackerTokenSource);
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Each child goes through the replacer context in slot order, and a new node is built from
		// the results.
		return SqlEmit.Instance.CreateReferentialTriggeredAction(ctx.Apply(this.ActionRule), ctx.Apply(this.OptionalActionRule));
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<SqlReferentialTriggeredAction, Builder>
	{
		protected override SqlReferentialTriggeredAction CreateErrorNode(ref LocationInfo location) => new SqlReferentialTriggeredAction(ref location);
		protected override SqlReferentialTriggeredAction CreateErrorNode(Sequence<PlainAtom> text) => new SqlReferentialTriggeredAction(text);
		public override Builder CreateBuilder(SqlReferentialTriggeredAction node) => new Builder(node);
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<SqlReferentialTriggeredAction>
	{
		public override long Key { get { return SqlReferentialTriggeredAction.uniqueKey; } }

		/// <summary>
		/// Writes must stay in the same order that CreateObject reads them back.
		/// </summary>
		protected override void WriteChildren(SqlReferentialTriggeredAction node, SerializerContext ctx)
		{
			ctx.Write(node.ActionRule);
			node.OptionalActionRule.Serialize(ctx);
		}

		protected override SqlReferentialTriggeredAction CreateObject(SerializerContext ctx)
		{
			return new SqlReferentialTriggeredAction((SqlUpdateDeleteRule)ctx.Read(), Option<SqlUpdateDeleteRule>.Read(ctx), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public new class Builder: CompoundBuilder<SqlReferentialTriggeredAction>
	{
		/// <summary>
		/// Each member can hold either a finished node or a nested builder.
		/// </summary>
		private Member<SqlUpdateDeleteRule> actionRule;
		private Member<SqlUpdateDeleteRule> optionalActionRule;

		public Builder(SqlReferentialTriggeredAction origin = null): base(origin)
		{
			if (origin != null)
			{
				this.actionRule.Value = origin.ActionRule;
				// The optional member is filled only when the origin actually has a value;
				// otherwise it stays unset.
				if (origin.OptionalActionRule.HasValue == true)
				{
					this.optionalActionRule.Value = origin.OptionalActionRule.Value;
				}
			}
		}

		public override int TypeId { get { return SqlConstants.ReferentialTriggeredAction; } }

		public SqlUpdateDeleteRule ActionRule
		{
			get { return this.actionRule.Value; }
			set
			{
				// The setter rejects null because the built node requires this rule; the optional
				// setter below accepts null.
				this.actionRule.SetValue(value ?? throw new ArgumentNullException("value", "ActionRule value can't be null."), this);
			}
		}

		public TBuilder GetActionRuleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode: SqlUpdateDeleteRule
			where TBuilder: BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref this.actionRule);
		}

		public void SetActionRuleBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode: SqlUpdateDeleteRule
		{
			this.actionRule.SetBuilder(builder, this);
		}

		/// <summary>
		/// The proxy reaches the private field by ref, so writes through it change this builder's
		/// member directly.
		/// </summary>
		public MemberProxy<SqlUpdateDeleteRule> GetActionRuleSlot() =>
			CreateMemberProxy<Builder, SqlUpdateDeleteRule>(this, new MemberAccessor<SqlUpdateDeleteRule, Builder>((Builder builder) => ref builder.actionRule));

		public SqlUpdateDeleteRule OptionalActionRule
		{
			get { return this.optionalActionRule.Value; }
			set
			{
				this.optionalActionRule.SetValue(value, this);
			}
		}

		public TBuilder GetOptionalActionRuleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode: SqlUpdateDeleteRule
			where TBuilder: BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref this.optionalActionRule);
		}

		public void SetOptionalActionRuleBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode: SqlUpdateDeleteRule
		{
			this.optionalActionRule.SetBuilder(builder, this);
		}

		public MemberProxy<SqlUpdateDeleteRule> GetOptionalActionRuleSlot() =>
			CreateMemberProxy<Builder, SqlUpdateDeleteRule>(this, new MemberAccessor<SqlUpdateDeleteRule, Builder>((Builder builder) => ref builder.optionalActionRule));

		protected override SqlReferentialTriggeredAction BuildImpl()
		{
			if (Origin != null)
			{
				// The builder's optional value always overrides the origin's, even when it is
				// null, because wrapping it makes the nullable Option non-null. A null ActionRule
				// falls back to the origin's in Copy.
				return Origin.Copy(this.actionRule.GetValue(), Option.New(this.optionalActionRule.Builder?.Build() ?? this.optionalActionRule.Value), this.CopyTrackerToken);
			}
			else
			{
				// Without an origin, a missing required member surfaces as ArgumentNullException
				// from SqlEmit and is turned into the builder's missing-member exception.
				try { return SqlEmit.Instance.ReferentialTriggeredAction(this.actionRule.GetValue(), this.optionalActionRule.Builder?.Build() ?? this.optionalActionRule.Value); }
				catch (ArgumentNullException anex) { throw GetMissingMemberException(anex); }
			}
		}
	}
}

}
