/*
 * Models the SQL update/delete rule as an immutable syntax-tree node with three required children:
 * the ON keyword, the update/delete keyword and the referential action. Constructors validate all
 * three, and Copy and the builder rebuild nodes through SqlEmit. The builder keeps the
 * update/delete keyword as a plain keyword value, not as a node, and has no member for ON.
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
/// Represents the ANSI SQL 2011 <update/delete rule> grammar rule.
/// </summary>
public class SqlUpdateDeleteRule : SqlCompound
{
	/// <summary>
	/// Represents the on.
	/// </summary>
	public readonly SqlKeyword On;

	/// <summary>
	/// Represents the update/delete alias.
	/// </summary>
	public readonly SqlUpdateDeleteKeyword UpdateDeleteAlias;

	/// <summary>
	/// Represents the referential action.
	/// </summary>
	public readonly SqlReferentialAction ReferentialAction;

	/// <summary>
	/// The <c>UpdateDeleteRule</c> node name.
	/// </summary>
	public new const string NodeName = "UpdateDeleteRule";
	/// <summary>
	/// Created on the first read of Factory and reused afterwards.
	/// </summary>
	private static NodeFactory factory;

	// Generated fields
	private const long uniqueKey = 639276723486495060L;

	/// <summary>
	/// All three members are required. MemberValidation throws before any assignment, and the
	/// conditional always yields on.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SqlUpdateDeleteRule(SqlKeyword on, SqlUpdateDeleteKeyword updateDeleteAlias, SqlReferentialAction referentialAction): this(MemberValidation(on, updateDeleteAlias, referentialAction) == true ? on : null, updateDeleteAlias, referentialAction, 0)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword on, SqlUpdateDeleteKeyword updateDeleteAlias, SqlReferentialAction referentialAction)
	{
		string parameter = null;
		// Only the first null is reported, in the order On, UpdateDeleteAlias, ReferentialAction.
		// For example, with alias and action both null, the exception names UpdateDeleteAlias.
		if (on == null) parameter = "On";
		else if (updateDeleteAlias == null) parameter = "UpdateDeleteAlias";
		else if (referentialAction == null) parameter = "ReferentialAction";
		if (parameter != null) throw new ArgumentNullException(parameter, "SqlUpdateDeleteRule must not contain null members.");
		return true;
	}

	/// <summary>
	/// Does no validation; the serializer uses this overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlUpdateDeleteRule(SqlKeyword on, SqlUpdateDeleteKeyword updateDeleteAlias, SqlReferentialAction referentialAction, int __filler): base(0)
	{
		this.On = on;
		UpdateDeleteAlias = updateDeleteAlias;
		ReferentialAction = referentialAction;
	}

	[ExcludeFromCodeCoverage]
	internal SqlUpdateDeleteRule(SqlKeyword on, SqlUpdateDeleteKeyword updateDeleteAlias, SqlReferentialAction referentialAction, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(on, updateDeleteAlias, referentialAction) == true ? on : null, updateDeleteAlias, referentialAction)
	{
	}

	/// <summary>
	/// Records the location with the error flag false, after the internal overload has already
	/// validated.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlUpdateDeleteRule(ref LocationInfo locationInfo, SqlKeyword on, SqlUpdateDeleteKeyword updateDeleteAlias, SqlReferentialAction referentialAction): base(ref locationInfo, false)
	{
		this.On = on;
		UpdateDeleteAlias = updateDeleteAlias;
		ReferentialAction = referentialAction;
	}

	[ExcludeFromCodeCoverage]
	protected SqlUpdateDeleteRule(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal SqlUpdateDeleteRule(Sequence<PlainAtom> text): base(text)
	{
	}

	/// <summary>
	/// Always produces an error node whose three members remain null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal SqlUpdateDeleteRule(ref LocationInfo locationInfo): base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected SqlUpdateDeleteRule(PlainAtom node): base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => SqlConstants.UpdateDeleteRule;

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// The order On, alias, action must match SlotCount (3), Replace and the serializer.
		switch (index)
		{
		case 0: return slot.Fill(On);
		case 1: return slot.Fill(UpdateDeleteAlias);
		case 2: return slot.Fill(ReferentialAction);
		default: throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 3;

	[ExcludeFromCodeCoverage]
	public static Factory<SqlUpdateDeleteRule, Builder> Factory => factory ?? (factory = new NodeFactory());

	/// <summary>
	/// ON is always carried over unchanged. When an update/delete value is supplied, a fresh
	/// keyword node is created from it through SqlEmit; null arguments keep the existing children.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlUpdateDeleteRule Copy(UpdateDeleteKeyword? updateDeleteAlias = null, SqlReferentialAction referentialAction = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var result = SqlEmit.Instance.CreateUpdateDeleteRule(this.On, !updateDeleteAlias.HasValue ? this.UpdateDeleteAlias : SqlEmit.Instance.UpdateDeleteKeyword(updateDeleteAlias.Value), referentialAction ?? this.ReferentialAction);
		TrackCopy(result, trackerTokenSource);
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Rebuilds the node from each child after the replacer context has processed it, in slot
		// order.
		return SqlEmit.Instance.CreateUpdateDeleteRule(ctx.Apply(this.On), ctx.Apply(this.UpdateDeleteAlias), ctx.Apply(this.ReferentialAction));
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<SqlUpdateDeleteRule, Builder>
	{
		protected override SqlUpdateDeleteRule CreateErrorNode(ref LocationInfo location) => new SqlUpdateDeleteRule(ref location);
		protected override SqlUpdateDeleteRule CreateErrorNode(Sequence<PlainAtom> text) => new SqlUpdateDeleteRule(text);
		public override Builder CreateBuilder(SqlUpdateDeleteRule node) => new Builder(node);
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<SqlUpdateDeleteRule>
	{
		public override long Key { get { return SqlUpdateDeleteRule.uniqueKey; } }

		protected override void WriteChildren(SqlUpdateDeleteRule node, SerializerContext ctx)
		{
			// The read order in CreateObject depends on this write order.
			ctx.Write(node.On);
			ctx.Write(node.UpdateDeleteAlias);
			ctx.Write(node.ReferentialAction);
		}

		protected override SqlUpdateDeleteRule CreateObject(SerializerContext ctx)
		{
			// The casts assume the stream holds the three children in the written order.
			return new SqlUpdateDeleteRule((SqlKeyword)ctx.Read(), (SqlUpdateDeleteKeyword)ctx.Read(), (SqlReferentialAction)ctx.Read(), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public new class Builder: CompoundBuilder<SqlUpdateDeleteRule>
	{
		/// <summary>
		/// A value type, so without an origin it holds the type's default until it is set.
		/// </summary>
		private UpdateDeleteKeyword updateDeleteAlias;
		private Member<SqlReferentialAction> referentialAction;

		public Builder(SqlUpdateDeleteRule origin = null): base(origin)
		{
			if (origin != null)
			{
				// Converts the origin's keyword node back to its kind value, discarding the node
				// itself.
				this.updateDeleteAlias = (UpdateDeleteKeyword)origin.UpdateDeleteAlias.Kind;
				this.referentialAction.Value = origin.ReferentialAction;
			}
		}

		public override int TypeId { get { return SqlConstants.UpdateDeleteRule; } }

		public UpdateDeleteKeyword UpdateDeleteAlias
		{
			get { return this.updateDeleteAlias; }
			set
			{
				this.updateDeleteAlias = value;
				// Because this is a plain field rather than a Member, the modified flag has to be
				// raised by hand.
				SetModified();
			}
		}

		public SqlReferentialAction ReferentialAction
		{
			get { return this.referentialAction.Value; }
			set
			{
				this.referentialAction.SetValue(value ?? throw new ArgumentNullException("value", "ReferentialAction value can't be null."), this);
			}
		}

		public TBuilder GetReferentialActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode: SqlReferentialAction
			where TBuilder: BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref this.referentialAction);
		}

		public void SetReferentialActionBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode: SqlReferentialAction
		{
			this.referentialAction.SetBuilder(builder, this);
		}

		public MemberProxy<SqlReferentialAction> GetReferentialActionSlot() =>
			CreateMemberProxy<Builder, SqlReferentialAction>(this, new MemberAccessor<SqlReferentialAction, Builder>((Builder builder) => ref builder.referentialAction));

		/// <summary>
		/// With an origin, the alias is always passed as a value, so Copy always creates a new
		/// keyword node even when nothing changed. Comments are forwarded only on the path without
		/// an origin.
		/// </summary>
		protected override SqlUpdateDeleteRule BuildImpl()
		{
			if (Origin != null)
			{
				return Origin.Copy(this.updateDeleteAlias, this.referentialAction.GetValue(), this.CopyTrackerToken);
			}
			else
			{
				// A missing referential action surfaces as ArgumentNullException and is rethrown
				// as the builder's missing-member exception.
				try { return SqlEmit.Instance.UpdateDeleteRule(this.updateDeleteAlias, this.referentialAction.GetValue(), this.Comments); }
				catch (ArgumentNullException anex) { throw GetMissingMemberException(anex); }
			}
		}
	}
}

}
