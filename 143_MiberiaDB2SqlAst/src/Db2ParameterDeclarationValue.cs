// Added: the first commit uses this node class (Db2Emit.CreateParameterDeclarationValue, Db2Constants.ParameterDeclarationValue, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// [mode] [name] type [DEFAULT ...]: a routine parameter with its default clause.
	/// </summary>
	public class Db2ParameterDeclarationValue : SqlParameterDeclarationValue, IDb2Ast
	{
		/// <summary>
		/// Holds the optional DEFAULT clause. It is the only member this class adds to the base
		/// parameter members, and an Option without a value means the parameter has no default.
		/// </summary>
		public readonly Option<SqlDefaultClause> DefaultClause;

		/// <summary>
		/// Hides the base NodeName, so this node is registered under its own name and not under the
		/// ANSI parent's.
		/// </summary>
		public new const string NodeName = "ParameterDeclarationValue";

		/// <summary>
		/// Constructors that read this field make sure the class's static initializer has run,
		/// which ties in Db2LanguageServices before a node is created.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = Db2LanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Serialization key returned by the Serializer. It must stay unique among the exported
		/// serializers and must not change, or stored trees cannot be read back.
		/// </summary>
		private const long uniqueKey = 639276723799143030L;

		/// <summary>
		/// Validation runs inside the chained argument list, so a null columnType throws before any
		/// base constructor runs. Mode, name and default are Options and may be empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2ParameterDeclarationValue(Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType, Option<SqlDefaultClause> defaultClause)
			: this(MemberValidation(columnType) ? parameterMode : default, name, columnType, defaultClause, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlDataType columnType)
		{
			// ColumnType is the only required member, because the other three are Options.
			string missing =
				columnType == null ? "ColumnType" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "Db2ParameterDeclarationValue must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Skips validation, so deserialization can rebuild a node with whatever the stream holds.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ParameterDeclarationValue(Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType, Option<SqlDefaultClause> defaultClause, int __filler)
			: base(parameterMode, name, columnType, 0)
		{
			_ = InitToken;
			DefaultClause = defaultClause;
		}

		/// <summary>
		/// Same check as the plain internal constructor, but the node also keeps the given source
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2ParameterDeclarationValue(Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType, Option<SqlDefaultClause> defaultClause, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(columnType) ? parameterMode : default, name, columnType, defaultClause)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2ParameterDeclarationValue(ref LocationInfo locationInfo, Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType, Option<SqlDefaultClause> defaultClause)
			: base(ref locationInfo, parameterMode, name, columnType)
		{
			_ = InitToken;
			DefaultClause = defaultClause;
		}

		/// <summary>
		/// Builds a node flagged by isError. No member is set, so DefaultClause keeps the default
		/// value of its Option type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ParameterDeclarationValue(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2ParameterDeclarationValue(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node for a known location. The NodeFactory uses it when parsing fails.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2ParameterDeclarationValue(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2ParameterDeclarationValue(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// Returns the DB2 type id rather than the base ANSI id, so the factory and serializer
		/// treat it as a separate node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.ParameterDeclarationValue;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		/// <summary>
		/// Slots 0 to 3 are ParameterMode, Name, ColumnType and DefaultClause. Any other index
		/// throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 4.
			switch (index)
			{
				case 0:
					// The Option fills the slot itself, which covers the case where the parameter
					// has no mode.
					return ParameterMode.Fill(ref slot);
				case 1:
					return Name.Fill(ref slot);
				case 2:
					// ColumnType is never absent, so it fills the slot directly without going
					// through Option.
					return slot.Fill(ColumnType);
				case 3:
					return DefaultClause.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		/// <summary>
		/// Created lazily without locking. Two threads may each create a factory, and either
		/// instance behaves the same.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<Db2ParameterDeclarationValue, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new Db2ParameterDeclarationValue Copy(Option<SqlBaseParameterMode>? parameterMode = null, Option<SqlName>? name = null, SqlDataType columnType = null, Option<SqlDefaultClause>? defaultClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null Nullable keeps the current member, but an Option without a value clears it.
			// For example, giving defaultClause an empty Option drops an existing DEFAULT clause.
			// ColumnType uses ??, so it can be replaced but never cleared.
			var copy = Db2Emit.Instance.CreateParameterDeclarationValue(parameterMode.HasValue ? parameterMode.Value : ParameterMode, name.HasValue ? name.Value : Name, columnType ?? ColumnType, defaultClause.HasValue ? defaultClause.Value : DefaultClause);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every member, including the Options, goes through the replacer, and the result is
			// built again through CreateParameterDeclarationValue.
			return Db2Emit.Instance.CreateParameterDeclarationValue(ctx.Apply(ParameterMode), ctx.Apply(Name), ctx.Apply(ColumnType), ctx.Apply(DefaultClause));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2ParameterDeclarationValue, Builder>
		{
			protected override Db2ParameterDeclarationValue CreateErrorNode(ref LocationInfo location)
			{
				return new Db2ParameterDeclarationValue(ref location);
			}

			protected override Db2ParameterDeclarationValue CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2ParameterDeclarationValue(text);
			}

			public override Builder CreateBuilder(Db2ParameterDeclarationValue node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<Db2ParameterDeclarationValue>
		{
			/// <summary>
			/// Ties this serializer to the node type through the fixed key.
			/// </summary>
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2ParameterDeclarationValue node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				node.ParameterMode.Serialize(ctx);
				// Options serialize themselves, so an empty name still takes its place in the
				// stream and the positions that follow stay aligned.
				node.Name.Serialize(ctx);
				ctx.Write(node.ColumnType);
				node.DefaultClause.Serialize(ctx);
			}

			protected override Db2ParameterDeclarationValue CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new Db2ParameterDeclarationValue(Option<SqlBaseParameterMode>.Read(ctx), Option<SqlName>.Read(ctx), (SqlDataType)ctx.Read(), Option<SqlDefaultClause>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<Db2ParameterDeclarationValue>
		{
			/// <summary>
			/// Each member can hold either a finished node or a nested builder. Only its value is
			/// read when building.
			/// </summary>
			private Member<SqlBaseParameterMode> parameterMode;
			private Member<SqlName> name;
			private Member<SqlDataType> columnType;
			private Member<SqlDefaultClause> defaultClause;

			public Builder(Db2ParameterDeclarationValue origin = null) : base(origin)
			{
				// Only Options that have a value are copied into the builder, so empty members of
				// the origin stay unset here.
				if (origin != null)
				{
					if (origin.ParameterMode.HasValue)
					{
						parameterMode.Value = origin.ParameterMode.Value;
					}
					if (origin.Name.HasValue)
					{
						name.Value = origin.Name.Value;
					}
					// Copied without a check, because a validated origin always has a column type.
					columnType.Value = origin.ColumnType;
					if (origin.DefaultClause.HasValue)
					{
						defaultClause.Value = origin.DefaultClause.Value;
					}
				}
			}

			public override int TypeId => Db2Constants.ParameterDeclarationValue;

			public SqlBaseParameterMode ParameterMode
			{
				get => parameterMode.Value;
				// Null is accepted here, because the mode is optional, unlike ColumnType.
				set => parameterMode.SetValue(value, this);
			}

			public TBuilder GetParameterModeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlBaseParameterMode
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref parameterMode);
			}

			public void SetParameterModeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlBaseParameterMode
			{
				parameterMode.SetBuilder(builder, this);
			}

			public MemberProxy<SqlBaseParameterMode> GetParameterModeSlot()
			{
				// The proxy reads and writes the builder's own field by reference, so changes made
				// through it show up in BuildImpl.
				return CreateMemberProxy(this, builder => ref builder.parameterMode);
			}

			public SqlName Name
			{
				get => name.Value;
				set => name.SetValue(value, this);
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				name.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.name);
			}

			public SqlDataType ColumnType
			{
				get => columnType.Value;
				// A required member, so null is rejected when it is assigned rather than later at
				// build time.
				set => columnType.SetValue(value ?? throw new ArgumentNullException("value", "ColumnType value can't be null."), this);
			}

			public TBuilder GetColumnTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlDataType
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref columnType);
			}

			public void SetColumnTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
			{
				columnType.SetBuilder(builder, this);
			}

			public MemberProxy<SqlDataType> GetColumnTypeSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.columnType);
			}

			public SqlDefaultClause DefaultClause
			{
				get => defaultClause.Value;
				set => defaultClause.SetValue(value, this);
			}

			public TBuilder GetDefaultClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlDefaultClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref defaultClause);
			}

			public void SetDefaultClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDefaultClause
			{
				defaultClause.SetBuilder(builder, this);
			}

			public MemberProxy<SqlDefaultClause> GetDefaultClauseSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.defaultClause);
			}

			protected override Db2ParameterDeclarationValue BuildImpl()
			{
				if (Origin != null)
				{
					// Each value is wrapped with Option.New, so every Nullable passed to Copy has
					// a value and Copy takes all four members from the builder. Members the caller
					// never set still match the origin, because the constructor seeded them from
					// it.
					return Origin.Copy(Option.New(parameterMode.GetValue()), Option.New(name.GetValue()), columnType.GetValue(), Option.New(defaultClause.GetValue()), CopyTrackerToken);
				}
				try
				{
					// Builds from scratch. Column type comes first here. A missing required member
					// raises ArgumentNullException, which GetMissingMemberException turns into the
					// builder's missing-member error.
					return Db2Emit.Instance.ParameterDeclarationValue(columnType.GetValue(), parameterMode.GetValue(), name.GetValue(), defaultClause.GetValue());
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
