/*
 * Defines the Snowflake SQL syntax-tree node for a name, an optional equals operator and an
 * optional value expression, usable as a COPY INTO option. Nodes are created through constructors,
 * the lazily made Factory, the Builder, Copy or the MEF-exported Serializer, and each path ends up
 * passing the same three members to a constructor or to SfEmit. GetSlot and SlotCount expose those
 * members by index in the fixed order Name, Equal, Value, and the Serializer writes and reads them
 * in that same order.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Tools = Zenletia.Common.Tools;

namespace Miberia.SnowFlake.Sql.Ast;

public class SfNameExprValue : SqlNameExprValue, ISfCopyIntoOption
{
	public new const String NodeName = "NameExprValue";
	
	/// <summary>
	/// Holds SfLanguageServices.InitToken; reading it from the static constructor forces
	/// SfLanguageServices to finish its static initialization before any node of this type exists.
	/// </summary>
	private static readonly Nil InitToken;

	private const long uniqueKey = 639276724022873398L;
	
	static SfNameExprValue()
	{
		InitToken = SfLanguageServices.InitToken;
	}
	/// <summary>
	/// Calls MemberValidation inside the initializer so a null name throws before the base
	/// constructor runs; the ternary only exists to turn the check into an expression.
	/// </summary>
	[ExcludeFromCodeCoverage] internal SfNameExprValue(SqlName name, Option<SqlOperator> equal, Option<SqlExpr> value)
		: this(MemberValidation(name) ? name : default, equal, value, 0)
	{
	}

	[ExcludeFromCodeCoverage] private static bool MemberValidation(SqlName name)
	{
		if (name is null) throw new ArgumentNullException("Name", "SfNameExprValue must not contain null members.");
		return true;
	}

	/// <summary>
	/// Constructor used by deserializer.
	/// </summary>
	[ExcludeFromCodeCoverage] protected SfNameExprValue(SqlName name, Option<SqlOperator> equal, Option<SqlExpr> value, int __filler)
		: base(name, equal, value, 0)
	{
		_ = SfNameExprValue.InitToken;
	}

	[ExcludeFromCodeCoverage] internal SfNameExprValue(SqlName name, Option<SqlOperator> equal, Option<SqlExpr> value, ref LocationInfo locationInfo) 
		: this(ref locationInfo, MemberValidation(name) ? name : default, equal, value)
	{
	}

	[ExcludeFromCodeCoverage] protected SfNameExprValue(ref LocationInfo locationInfo, SqlName name, Option<SqlOperator> equal, Option<SqlExpr> value) 
		: base(ref locationInfo, name, equal, value)
	{
		_ = SfNameExprValue.InitToken;
	}

	/// <summary>
	/// Builds an error node that carries only a location and the error flag, without members.
	/// </summary>
	[ExcludeFromCodeCoverage] protected SfNameExprValue(ref LocationInfo locationInfo, bool isError) 
		: base(ref locationInfo, isError)
	{
		_ = SfNameExprValue.InitToken;
	}
	
	[ExcludeFromCodeCoverage] protected internal SfNameExprValue(Sequence<PlainAtom> text) 
		: base(text)
	{
		_ = SfNameExprValue.InitToken;
	}

	/// <summary>
	/// Error-node constructor used by NodeFactory; it always passes true as the error flag.
	/// </summary>
	[ExcludeFromCodeCoverage] protected internal SfNameExprValue(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
		_ = SfNameExprValue.InitToken;
	}

	[ExcludeFromCodeCoverage] protected SfNameExprValue(PlainAtom node)
		: base(node)
	{
		_ = SfNameExprValue.InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return SfConstants.NameExprValue; } }

	/// <summary>
	/// Slot indexes map 0 to Name, 1 to Equal and 2 to Value, matching SlotCount of 3; any other
	/// index throws ArgumentException.
	/// </summary>
	[ExcludeFromCodeCoverage] protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			case 0:
				return slot.Fill(Name);
			case 1:
				return Equal.Fill(ref slot);
			case 2:
				return Value.Fill(ref slot);
			default:
				throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage] protected override Int32 SlotCount { get { return 3; } }

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<SfNameExprValue, SfNameExprValue.Builder>
	{
		protected override SfNameExprValue CreateErrorNode(ref LocationInfo location)
		{
			return new SfNameExprValue(ref location);
		}

		protected override SfNameExprValue CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new SfNameExprValue(text);
		}

		public override Builder CreateBuilder(SfNameExprValue node)
		{
			return new Builder(node);
		}
	}
	private static Factory<SfNameExprValue, SfNameExprValue.Builder> factory = null;

	/// <summary>
	/// Factory instance that allows the creation of SfNameExprValue nodes or SfNameExprValue builders.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public new static Factory<SfNameExprValue, SfNameExprValue.Builder> Factory 
	{
		// Creates the NodeFactory on first access and returns the same instance afterwards.
		get { return factory ?? (factory = new SfNameExprValue.NodeFactory()); }
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<SfNameExprValue>
	{
		/// <summary>
		/// Stable key that identifies this node type in serialized data.
		/// </summary>
		public override long Key { get { return SfNameExprValue.uniqueKey; } }

		/// <summary>
		/// The write order here must match the read order in CreateObject; swapping two lines would
		/// deserialize members into the wrong positions.
		/// </summary>
		protected override void WriteChildren(SfNameExprValue node, SerializerContext ctx)
		{
			ctx.Write(node.Name);
			node.Equal.Serialize(ctx);
			node.Value.Serialize(ctx);
		}

		protected override SfNameExprValue CreateObject(SerializerContext ctx)
		{
			return new SfNameExprValue((SqlName)ctx.Read(), Option<SqlOperator>.Read(ctx), Option<SqlExpr>.Read(ctx), 0);
		}
	}

	/// <summary>
	/// Used to create or modify SfNameExprValue instances.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public new class Builder : CompoundBuilder<SfNameExprValue>
	{
		/// <summary>
		/// Create a new builder instance.
		/// </summary>
		public Builder(SfNameExprValue origin = null)
			: base(origin)
		{
			// Copies the origin's members into the builder; equal becomes true when the origin has
			// an Equal operator and otherwise stays null, which later means keep whatever the
			// origin had.
			if (origin is not null) {
				name.Value = origin.Name;
				if (origin.Equal.HasValue) equal = origin.Equal.HasValue;
				if (origin.Value.HasValue) value.Value = origin.Value.Value;
			}
		}

		/// <summary>
		/// Returns the unique type id for the builder instance.
		/// </summary>
		public override Int32 TypeId { get { return SfConstants.NameExprValue; } }

		private Member<SqlName> name;

		/// <summary>
		/// The node's Name member.
		/// </summary>
		public SqlName Name
		{
			get
			{
				return name.Value;
			}
			set
			{
				// Name is required, so null is rejected here; Value's setter accepts null because
				// that member is optional.
				if (value is null) throw new ArgumentNullException("value", "Name value can't be null.");
				name.SetValue(value, this);
			}
		}

		[ExcludeFromCodeCoverage]
		public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref name);
		}

		[ExcludeFromCodeCoverage]
		public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
		{
			name.SetBuilder(builder, this);
		}

		[ExcludeFromCodeCoverage]
		public MemberProxy<SqlName> GetNameSlot()
		{
			return CreateMemberProxy(this, static builder => ref builder.name);
		}

		private bool? equal;

		/// <summary>
		/// The node's Equal member.
		/// </summary>
		public bool? Equal
		{
			get
			{
				return equal;
			}
			set
			{
				equal = value;
				// Marks the builder as changed so a later build reflects the new flag.
				SetModified();
			}
		}

		private Member<SqlExpr> value;

		/// <summary>
		/// The node's Value member.
		/// </summary>
		public SqlExpr Value
		{
			get
			{
				return value.Value;
			}
			set
			{
				this.value.SetValue(value, this);
			}
		}

		[ExcludeFromCodeCoverage]
		public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref value);
		}

		[ExcludeFromCodeCoverage]
		public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
		{
			value.SetBuilder(builder, this);
		}

		[ExcludeFromCodeCoverage]
		public MemberProxy<SqlExpr> GetValueSlot()
		{
			return CreateMemberProxy(this, static builder => ref builder.value);
		}

		[ExcludeFromCodeCoverage]
		protected override SfNameExprValue BuildImpl()
		{
			// With an origin, builds through Copy so the result keeps the origin's tracking via
			// CopyTrackerToken; a pending child builder takes precedence over a stored value.
			if (Origin is not null) return Origin.Copy(name.GetValue(), equal, Option.New(value.Builder?.Build()??value.Value), CopyTrackerToken);
			try
			{
				// Without an origin, a fresh node is emitted together with the builder's Comments,
				// and any ArgumentNullException from emitting is rethrown as the builder's
				// missing-member exception.
				return SfEmit.Instance.NameExprValue(name.GetValue(), equal, value.Builder?.Build()??value.Value, Comments);
			} catch (ArgumentNullException exception) {
				throw GetMissingMemberException(exception);
			}
		}
	}

	/// <summary>
	/// Creates a new instance of this class replacing the supplied members values.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public new SfNameExprValue Copy(SqlName name = null, bool? equal = null, Option<SqlExpr>? value = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// A null argument keeps the current member; for equal, true inserts the Equal operator and
		// false removes it, so Copy(equal: false) on "x = 5" yields a node with the same name and
		// value but no operator.
		var result = SfEmit.Instance.CreateNameExprValue(
			name ?? Name, equal.HasValue ? equal.Value ? (Option<SqlOperator>)(SqlOperator)global::Miberia.AnsiSql.AST.Operator.Equal : Option.Empty : Equal, value ?? Value);
		TrackCopy(result, trackerTokenSource);
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		// Rebuilds the node from the replacer's result for each of the three members, in slot
		// order.
		return SfEmit.Instance.CreateNameExprValue(ctx.Apply(Name), ctx.Apply(Equal), ctx.Apply(Value));
	}

	[ExcludeFromCodeCoverage]
	public override LanguageServices Services { get { return SfLanguageServices.Instance; } } 
}
