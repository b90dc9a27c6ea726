// Added: the first commit uses this node class (HvEmit.CreateLocalVariableDeclare, HvConstants.LocalVariableDeclare, the delegate
// provider, the matchers and the parser take it; the emitter has no factory of it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
	/// <summary>
	/// DECLARE names [CONSTANT] [type] [NOT NULL] [:= expression]: the ANSI local variable declaration with
	/// the CONSTANT keyword and the NOT NULL clause.
	/// </summary>
	public class HvLocalVariableDeclare : SqlLocalVariableDeclare, IHvAst
	{
		public readonly Option<SqlKeyword> Constant;
		public readonly Option<SqlNotNullClause> NotNull;

		public new const string NodeName = "LocalVariableDeclare";

		private static readonly Zenletia.Common.Nil InitToken = HvLanguageServices.InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723799000023L;

		/// <summary>
		/// Runs MemberValidation inside the argument list so a null name list throws before any
		/// base constructor runs; the check returns true, so the conditional always passes
		/// variablesNames on. The four Option members are value types (Copy wraps them in
		/// Nullable), so the name list is the only member that can be null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvLocalVariableDeclare(SqlNameList variablesNames, Option<SqlKeyword> constant, Option<SqlTypeAttribute> dataType, Option<SqlNotNullClause> notNull, Option<SqlLocalVariableAssignExpression> assignExpression)
			: this(MemberValidation(variablesNames) ? variablesNames : null, constant, dataType, notNull, assignExpression, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlNameList variablesNames)
		{
			// With one required member, missing is either "VariablesNames" or null.
			string missing =
				variablesNames == null ? "VariablesNames" :
				null;
			if (missing != null)
			{
				// The member name goes in as the parameter name; Builder.BuildImpl catches this
				// exception and turns it into its own missing-member exception.
				throw new ArgumentNullException(missing, "HvLocalVariableDeclare must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only tells this overload apart from the validating one. It skips
		/// validation and passes no location, and both the validating overload and
		/// Serializer.CreateObject end here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvLocalVariableDeclare(SqlNameList variablesNames, Option<SqlKeyword> constant, Option<SqlTypeAttribute> dataType, Option<SqlNotNullClause> notNull, Option<SqlLocalVariableAssignExpression> assignExpression, int __filler)
			: base(variablesNames, dataType, assignExpression, 0)
		{
			// Reading the static field makes sure this class's static initializer, and with it the
			// read of HvLocalVariableDeclare's InitToken source HvLanguageServices.InitToken, has
			// run before an instance is built.
			_ = InitToken;
			Constant = constant;
			NotNull = notNull;
		}

		[ExcludeFromCodeCoverage]
		internal HvLocalVariableDeclare(SqlNameList variablesNames, Option<SqlKeyword> constant, Option<SqlTypeAttribute> dataType, Option<SqlNotNullClause> notNull, Option<SqlLocalVariableAssignExpression> assignExpression, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(variablesNames) ? variablesNames : null, constant, dataType, notNull, assignExpression)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvLocalVariableDeclare(ref LocationInfo locationInfo, SqlNameList variablesNames, Option<SqlKeyword> constant, Option<SqlTypeAttribute> dataType, Option<SqlNotNullClause> notNull, Option<SqlLocalVariableAssignExpression> assignExpression)
			: base(ref locationInfo, variablesNames, dataType, assignExpression)
		{
			_ = InitToken;
			Constant = constant;
			NotNull = notNull;
		}

		/// <summary>
		/// Error-node overload: Constant and NotNull are left at their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvLocalVariableDeclare(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Used by NodeFactory.CreateErrorNode for a node built from raw text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal HvLocalVariableDeclare(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Always passes true as isError; NodeFactory.CreateErrorNode uses it for a node known only
		/// by its location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal HvLocalVariableDeclare(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvLocalVariableDeclare(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// The same id that Builder.TypeId returns.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.LocalVariableDeclare;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => HvLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 5.
			switch (index)
			{
				case 0:
					// Slot 0 always holds a node, since the name list is required.
					return slot.Fill(VariablesNames);
				case 1:
					// Slots 1 to 4 are optional and go through Option.Fill; their order follows
					// the order of the parts in the statement text.
					return Constant.Fill(ref slot);
				case 2:
					return DataType.Fill(ref slot);
				case 3:
					return NotNull.Fill(ref slot);
				case 4:
					return AssignExpression.Fill(ref slot);
				default:
					// Thrown for any index outside 0 to 4.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		/// <summary>
		/// Hides the base class Factory; the NodeFactory is created on the first read and reused
		/// after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<HvLocalVariableDeclare, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new HvLocalVariableDeclare Copy(SqlNameList variablesNames = null, bool? constant = null, Option<SqlTypeAttribute>? dataType = null, Option<SqlNotNullClause>? notNull = null, Option<SqlLocalVariableAssignExpression>? assignExpression = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// For each Option member, null keeps the current value and an empty Option clears it.
			// The constant flag works differently: true emits a new CONSTANT keyword from SqlEmit,
			// false clears it, and null keeps the stored Option. For example, Copy(constant:
			// false) on a CONSTANT declaration gives the same node without the keyword. The copy
			// goes through the validating constructor and is given no location.
			var copy = new HvLocalVariableDeclare(variablesNames ?? VariablesNames, constant.HasValue ? constant.Value ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Constant) : Option<SqlKeyword>.Empty : Constant, dataType.HasValue ? dataType.Value : DataType, notNull.HasValue ? notNull.Value : NotNull, assignExpression.HasValue ? assignExpression.Value : AssignExpression);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every member, including the two Hv-only options, is passed through the context. If
			// the context yields a null name list, the validating constructor throws.
			return new HvLocalVariableDeclare(ctx.Apply(VariablesNames), ctx.Apply(Constant), ctx.Apply(DataType), ctx.Apply(NotNull), ctx.Apply(AssignExpression));
		}

		/// <summary>
		/// Hands the base Factory the error-node constructors and the Builder for this node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvLocalVariableDeclare, Builder>
		{
			protected override HvLocalVariableDeclare CreateErrorNode(ref LocationInfo location)
			{
				return new HvLocalVariableDeclare(ref location);
			}

			protected override HvLocalVariableDeclare CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvLocalVariableDeclare(text);
			}

			public override Builder CreateBuilder(HvLocalVariableDeclare node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The MEF export makes this class available to any composition that imports
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<HvLocalVariableDeclare>
		{
			/// <summary>
			/// Serializer.Key returns the constant declared on the node class.
			/// </summary>
			public override long Key => uniqueKey;

			protected override void WriteChildren(HvLocalVariableDeclare node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.VariablesNames);
				// The optional members serialize themselves through Option.Serialize, in slot
				// order.
				node.Constant.Serialize(ctx);
				node.DataType.Serialize(ctx);
				node.NotNull.Serialize(ctx);
				node.AssignExpression.Serialize(ctx);
			}

			protected override HvLocalVariableDeclare CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new HvLocalVariableDeclare((SqlNameList)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlTypeAttribute>.Read(ctx), Option<SqlNotNullClause>.Read(ctx), Option<SqlLocalVariableAssignExpression>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Mutable counterpart of the node. The optional members are Member fields, and the
		/// CONSTANT keyword is kept only as a flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<HvLocalVariableDeclare>
		{
			private Member<SqlNameList> variablesNames;
			/// <summary>
			/// A null flag means "not set". Without an origin, BuildImpl treats null like false;
			/// with an origin, null keeps the origin's keyword.
			/// </summary>
			private bool? constant;
			private Member<SqlTypeAttribute> dataType;
			private Member<SqlNotNullClause> notNull;
			private Member<SqlLocalVariableAssignExpression> assignExpression;

			public Builder(HvLocalVariableDeclare origin = null) : base(origin)
			{
				if (origin != null)
				{
					variablesNames.Value = origin.VariablesNames;
					// Only the presence of the keyword is copied, so after this line the flag is
					// true or false, never null.
					constant = origin.Constant.HasValue;
					// Absent optional members are not copied, so their Member fields keep their
					// default state.
					if (origin.DataType.HasValue)
					{
						dataType.Value = origin.DataType.Value;
					}
					if (origin.NotNull.HasValue)
					{
						notNull.Value = origin.NotNull.Value;
					}
					if (origin.AssignExpression.HasValue)
					{
						assignExpression.Value = origin.AssignExpression.Value;
					}
				}
			}

			public override int TypeId => HvConstants.LocalVariableDeclare;

			public SqlNameList VariablesNames
			{
				get => variablesNames.Value;
				// Only the name list setter rejects null; the optional setters take any value.
				set => variablesNames.SetValue(value ?? throw new ArgumentNullException("value", "VariablesNames value can't be null."), this);
			}

			public TBuilder GetVariablesNamesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlNameList
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The base GetBuilder works on the field by reference, so the child builder it
				// returns is tied to this member.
				return GetBuilder(factory, ref variablesNames);
			}

			public void SetVariablesNamesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameList
			{
				variablesNames.SetBuilder(builder, this);
			}

			public MemberProxy<SqlNameList> GetVariablesNamesSlot()
			{
				// The ref-returning lambda lets the proxy read and write the field in place.
				return CreateMemberProxy(this, builder => ref builder.variablesNames);
			}

			public bool? Constant
			{
				get => constant;
				set
				{
					constant = value;
					// A plain bool? is not a Member, so nothing else marks the builder modified
					// and this call is needed.
					SetModified();
				}
			}

			public SqlTypeAttribute DataType
			{
				get => dataType.Value;
				set => dataType.SetValue(value, this);
			}

			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlTypeAttribute
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref dataType);
			}

			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTypeAttribute
			{
				dataType.SetBuilder(builder, this);
			}

			public MemberProxy<SqlTypeAttribute> GetDataTypeSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.dataType);
			}

			public SqlNotNullClause NotNull
			{
				get => notNull.Value;
				set => notNull.SetValue(value, this);
			}

			public TBuilder GetNotNullBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlNotNullClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref notNull);
			}

			public void SetNotNullBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNotNullClause
			{
				notNull.SetBuilder(builder, this);
			}

			public MemberProxy<SqlNotNullClause> GetNotNullSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.notNull);
			}

			public SqlLocalVariableAssignExpression AssignExpression
			{
				get => assignExpression.Value;
				set => assignExpression.SetValue(value, this);
			}

			public TBuilder GetAssignExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlLocalVariableAssignExpression
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref assignExpression);
			}

			public void SetAssignExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLocalVariableAssignExpression
			{
				assignExpression.SetBuilder(builder, this);
			}

			public MemberProxy<SqlLocalVariableAssignExpression> GetAssignExpressionSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.assignExpression);
			}

			protected override HvLocalVariableDeclare BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, every optional member is wrapped in Option.New and passed as
					// a non-null Nullable, so the builder's values replace the origin's. The flag,
					// set from the origin in the constructor, re-emits or drops the keyword. A
					// null name list falls back to the origin's list through Copy, so this path
					// does not throw.
					return Origin.Copy(variablesNames.GetValue(), constant, Option.New(dataType.GetValue()), Option.New(notNull.GetValue()), Option.New(assignExpression.GetValue()), CopyTrackerToken);
				}
				try
				{
					// `constant == true` treats null and false alike, so an unset flag builds a
					// declaration without CONSTANT.
					return new HvLocalVariableDeclare(variablesNames.GetValue(), constant == true ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Constant) : Option<SqlKeyword>.Empty, Option.New(dataType.GetValue()), Option.New(notNull.GetValue()), Option.New(assignExpression.GetValue()));
				}
				catch (ArgumentNullException exception)
				{
					// Only the path without an origin can reach this, because Copy never passes a
					// null name list on.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
