/*
 * Models a Sybase `CREATE VARIABLE` statement as an immutable syntax-tree node with six ordered
 * children: the two keywords, the variable name, the data type, an optional equals operator and an
 * optional default expression. Public constructors check that the four required children are
 * present. Protected ones assign fields directly or build error nodes. The same child order is
 * used for slot access, `Replace`, serialization and deserialization. Edits go through `Copy` or
 * the nested `Builder`, which produce fresh nodes via `SyEmit` rather than mutating this one. The
 * node also reports the variable it assigns and its optional default value as a variable
 * assignment.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Sybase.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Sybase.Sql.Ast
{

	/// <summary>
	/// Grammar Category: Statement
	/// </summary>
	[Category("Statement")]
	[GrammarElement("CREATE VARIABLE")]
	public class SyCreateVariable : global::Miberia.AnsiSql.AST.SqlStat, ISyAst, ISqlTopLevelStatement, IScriptTopLevelElement, ISqlVariableAssignment
	{
		/// <summary>
		/// Children in slot order 0–5. The first four are required by the validating constructors,
		/// and the last two may be empty.
		/// </summary>
		public readonly SqlKeyword Create;
		public readonly SyKeyword Variable;
		public readonly SqlName VariableName;
		public readonly SqlDataType DataType;
		public readonly Option<SqlOperator> Equals;
		public readonly Option<SqlExpr> DefaultValue;

		public const string NodeName = "CreateVariable";

		/// <summary>
		/// Copied from `SyLanguageServices` in the static constructor, which makes that type
		/// initialize before any node of this class exists. Each constructor then reads the field
		/// into a discard.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;
		/// <summary>
		/// Created on first access to `Factory` and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Identifies this node type to the serializer through `Serializer.Key`.
		/// </summary>
		private const long uniqueKey = 639276723919654467L;

		static SyCreateVariable()
		{
			InitToken = SyLanguageServices.InitToken;
		}

		/// <summary>
		/// Always yields exactly one name, the declared variable.
		/// </summary>
		public IEnumerable<ISqlName> GetAssignedVariableNames()
		{
			yield return VariableName;
		}

		/// <summary>
		/// Yields zero or one expression: nothing for `CREATE VARIABLE v INT`, and `5` for `CREATE
		/// VARIABLE v INT = 5`.
		/// </summary>
		public IEnumerable<SqlExpr> GetAssignedValues()
		{
			if (DefaultValue.HasValue)
			{
				yield return DefaultValue.Value;
			}
		}

		/// <summary>
		/// Runs `MemberValidation` inside the chained-constructor argument, so it throws before any
		/// field is set. The trailing `0` selects the non-validating overload that assigns the
		/// fields.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyCreateVariable(SqlKeyword create, SyKeyword variable, SqlName variableName, SqlDataType dataType, Option<SqlOperator> equals, Option<SqlExpr> defaultValue)
			: this(MemberValidation(create, variable, variableName, dataType) ? create : null, variable, variableName, dataType, equals, defaultValue, 0)
		{
		}

		/// <summary>
		/// Checks required members in a fixed order and throws for the first null one. If both
		/// `variable` and `dataType` are null, the exception names "Variable". Returns true only so
		/// it can sit inside a constructor-argument expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword create, SyKeyword variable, SqlName variableName, SqlDataType dataType)
		{
			string missingMember = create == null ? "Create"
				: variable == null ? "Variable"
				: variableName == null ? "VariableName"
				: dataType == null ? "DataType"
				: null;
			if (missingMember != null)
			{
				throw new System.ArgumentNullException(missingMember, "SyCreateVariable must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns fields without checks. The unused `__filler` parameter only gives this overload
		/// its own signature, and the deserializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SyCreateVariable(SqlKeyword create, SyKeyword variable, SqlName variableName, SqlDataType dataType, Option<SqlOperator> equals, Option<SqlExpr> defaultValue, int __filler)
			: base(0)
		{
			_ = InitToken;
			Create = create;
			Variable = variable;
			VariableName = variableName;
			DataType = dataType;
			Equals = equals;
			DefaultValue = defaultValue;
		}

		/// <summary>
		/// Same validation as the other internal constructor, but the node also records source
		/// location through the base constructor, with the error flag false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyCreateVariable(SqlKeyword create, SyKeyword variable, SqlName variableName, SqlDataType dataType, Option<SqlOperator> equals, Option<SqlExpr> defaultValue, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(create, variable, variableName, dataType) ? create : null, variable, variableName, dataType, equals, defaultValue)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SyCreateVariable(ref LocationInfo locationInfo, SqlKeyword create, SyKeyword variable, SqlName variableName, SqlDataType dataType, Option<SqlOperator> equals, Option<SqlExpr> defaultValue)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Create = create;
			Variable = variable;
			VariableName = variableName;
			DataType = dataType;
			Equals = equals;
			DefaultValue = defaultValue;
		}

		/// <summary>
		/// Builds a node whose base is flagged by `isError`. All child fields keep their defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SyCreateVariable(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Used by `NodeFactory` to make an error node from raw text. The child fields stay at
		/// their defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SyCreateVariable(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error-node constructor: passes `true` as the error flag and leaves the children unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SyCreateVariable(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SyCreateVariable(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SyConstants.CreateVariable; }
		}

		/// <summary>
		/// Maps slot indexes 0–5 to children in declaration order. The optional children fill the
		/// slot through their own `Fill`. Any index from 6 up, or a negative one, throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill((Atom)Create);
				case 1:
					return slot.Fill((Atom)Variable);
				case 2:
					return slot.Fill((ICompound)VariableName);
				case 3:
					return slot.Fill((ICompound)DataType);
				case 4:
					return Equals.Fill(ref slot);
				case 5:
					return DefaultValue.Fill(ref slot);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 6; }
		}

		/// <summary>
		/// Built lazily. Concurrent first calls may each create a factory, but the one kept is the
		/// last one assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SyCreateVariable, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Null arguments keep the current value. For `equals`, null keeps the current operator,
		/// true sets `Operator.Equal`, and false clears it. A non-null `defaultValue` wrapper
		/// replaces the default even when it holds no value, so it can remove the default. The
		/// `Create` and `Variable` keywords are always reused from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyCreateVariable Copy(SqlName variableName = null, SqlDataType dataType = null, bool? equals = null, Option<SqlExpr>? defaultValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Option<SqlOperator> equalsOperator;
			if (equals.HasValue)
			{
				equalsOperator = equals.Value ? (Option<SqlOperator>)(SqlOperator)Miberia.AnsiSql.AST.Operator.Equal : (Option<SqlOperator>)Option.Empty;
			}
			else
			{
				equalsOperator = Equals;
			}
			SyCreateVariable copy = SyEmit.Instance.CreateCreateVariable(
				Create,
				Variable,
				variableName ?? VariableName,
				dataType ?? DataType,
				equalsOperator,
				defaultValue.HasValue ? defaultValue.Value : DefaultValue);
			// Links the new node to this one through the tracker token source before it is
			// returned.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the replacer to every child in slot order, optional ones included, and emits a
		/// new node. This node is left unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SyEmit.Instance.CreateCreateVariable(
				ctx.Apply<SqlKeyword>(Create),
				ctx.Apply<SyKeyword>(Variable),
				ctx.Apply<SqlName>(VariableName),
				ctx.Apply<SqlDataType>(DataType),
				ctx.Apply<SqlOperator>(Equals),
				ctx.Apply<SqlExpr>(DefaultValue));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return SyLanguageServices.Instance; }
		}

		/// <summary>
		/// Supplies error nodes for a location or raw text, and builders seeded from an existing
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SyCreateVariable, Builder>
		{
			protected override SyCreateVariable CreateErrorNode(ref LocationInfo location)
			{
				return new SyCreateVariable(ref location);
			}

			protected override SyCreateVariable CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SyCreateVariable(text);
			}

			public override Builder CreateBuilder(SyCreateVariable node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SyCreateVariable>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes children in slot order. `CreateObject` must read them back in the same order,
			/// so the two methods change together.
			/// </summary>
			protected override void WriteChildren(SyCreateVariable node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Create);
				ctx.Write<SyKeyword>(node.Variable);
				ctx.Write<SqlName>(node.VariableName);
				ctx.Write<SqlDataType>(node.DataType);
				node.Equals.Serialize(ctx);
				node.DefaultValue.Serialize(ctx);
			}

			/// <summary>
			/// Uses the non-validating constructor, so null required children read from the stream
			/// are accepted as they are.
			/// </summary>
			protected override SyCreateVariable CreateObject(SerializerContext ctx)
			{
				return new SyCreateVariable(
					(SqlKeyword)ctx.Read(),
					(SyKeyword)ctx.Read(),
					(SqlName)ctx.Read(),
					(SqlDataType)ctx.Read(),
					Option<SqlOperator>.Read(ctx),
					Option<SqlExpr>.Read(ctx),
					0);
			}
		}

		/// <summary>
		/// Exposes only the name, type, equals flag and default value for editing. The keywords
		/// come from the origin node on `Copy`, or are supplied by `SyEmit.CreateVariable` for a
		/// new node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SyCreateVariable>
		{
			private BaseBuilder.Member<SqlName> variableName;
			private BaseBuilder.Member<SqlDataType> dataType;
			private bool? equals;
			private BaseBuilder.Member<SqlExpr> defaultValue;

			public Builder(SyCreateVariable origin = null)
				: base(origin)
			{
				// Seeds the members from the origin. `equals` stays null when the origin has no
				// operator. Otherwise it becomes true, which `Copy` turns back into
				// `Operator.Equal`.
				if (origin != null)
				{
					variableName.Value = origin.VariableName;
					dataType.Value = origin.DataType;
					if (origin.Equals.HasValue)
					{
						equals = origin.Equals.HasValue;
					}
					if (origin.DefaultValue.HasValue)
					{
						defaultValue.Value = origin.DefaultValue.Value;
					}
				}
			}

			public override int TypeId
			{
				get { return SyConstants.CreateVariable; }
			}

			public SqlName VariableName
			{
				get { return variableName.Value; }
				// Rejects null because the variable name is a required child. `DefaultValue` below
				// has no such check.
				set { variableName.SetValue(value ?? throw new System.ArgumentNullException("value", "VariableName value can't be null."), this); }
			}

			public TBuilder GetVariableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref variableName);
			}

			public void SetVariableNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				variableName.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}

			public MemberProxy<SqlName> GetVariableNameSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this,
					MemberAccessors.VariableNameAccessor ?? (MemberAccessors.VariableNameAccessor = new BaseBuilder.MemberAccessor<SqlName, Builder>(MemberAccessors.Instance.GetVariableName)));
			}

			public SqlDataType DataType
			{
				get { return dataType.Value; }
				set { dataType.SetValue(value ?? throw new System.ArgumentNullException("value", "DataType value can't be null."), this); }
			}

			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlDataType
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref dataType);
			}

			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlDataType
			{
				dataType.SetBuilder((IAstBuilder<SqlDataType>)builder, this);
			}

			public MemberProxy<SqlDataType> GetDataTypeSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlDataType>(this,
					MemberAccessors.DataTypeAccessor ?? (MemberAccessors.DataTypeAccessor = new BaseBuilder.MemberAccessor<SqlDataType, Builder>(MemberAccessors.Instance.GetDataType)));
			}

			/// <summary>
			/// Tri-state: null means unset. Setting any value, including null, marks the builder
			/// modified.
			/// </summary>
			public bool? Equals
			{
				get { return equals; }
				set
				{
					equals = value;
					SetModified();
				}
			}

			public SqlExpr DefaultValue
			{
				get { return defaultValue.Value; }
				set { defaultValue.SetValue(value, this); }
			}

			public TBuilder GetDefaultValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref defaultValue);
			}

			public void SetDefaultValueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				defaultValue.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
			}

			public MemberProxy<SqlExpr> GetDefaultValueSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this,
					MemberAccessors.DefaultValueAccessor ?? (MemberAccessors.DefaultValueAccessor = new BaseBuilder.MemberAccessor<SqlExpr, Builder>(MemberAccessors.Instance.GetDefaultValue)));
			}

			/// <summary>
			/// A nested default-value builder, when present and returning non-null, takes
			/// precedence over the plain value. With an origin the result comes from `Copy`, so the
			/// keywords and tracking are kept. Without one, `SyEmit` creates a new node with the
			/// builder's comments.
			/// </summary>
			protected override SyCreateVariable BuildImpl()
			{
				SqlExpr builtDefaultValue = ((IBuilder<SqlExpr>)defaultValue.Builder)?.Build() ?? defaultValue.Value;
				if (Origin != null)
				{
					// Always passes a non-null `Option` wrapper, so `Copy` takes the built default
					// value rather than keeping the origin's.
					return Origin.Copy(variableName.GetValue(), dataType.GetValue(), equals, Option.New<SqlExpr>(builtDefaultValue), CopyTrackerToken);
				}
				try
				{
					return SyEmit.Instance.CreateVariable(variableName.GetValue(), dataType.GetValue(), equals, builtDefaultValue, Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					// Converts a null-argument failure from `SyEmit` into the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}

			/// <summary>
			/// Shares one set of accessors across all builders. Each accessor is created lazily by
			/// the matching `Get…Slot` method.
			/// </summary>
			[System.Serializable]
			internal sealed class MemberAccessors
			{
				public static BaseBuilder.MemberAccessor<SqlName, Builder> VariableNameAccessor;
				public static BaseBuilder.MemberAccessor<SqlDataType, Builder> DataTypeAccessor;
				public static BaseBuilder.MemberAccessor<SqlExpr, Builder> DefaultValueAccessor;
				public static readonly MemberAccessors Instance = new MemberAccessors();

				/// <summary>
				/// Returns the builder's field by reference, so a member proxy reads and writes it
				/// in place instead of a copy.
				/// </summary>
				internal ref BaseBuilder.Member<SqlName> GetVariableName(Builder builder)
				{
					return ref builder.variableName;
				}

				internal ref BaseBuilder.Member<SqlDataType> GetDataType(Builder builder)
				{
					return ref builder.dataType;
				}

				internal ref BaseBuilder.Member<SqlExpr> GetDefaultValue(Builder builder)
				{
					return ref builder.defaultValue;
				}
			}
		}
	}

}
