// Added: the first commit uses this node class (HvEmit.CreateLocalVariableDeclareSingleLine, HvConstants.LocalVariableDeclareSingleLine, the delegate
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
	/// DECLARE names [AS] [type] [= expression] written on one line: the ANSI local variable declaration
	/// with the AS keyword.
	/// </summary>
	public class HvLocalVariableDeclareSingleLine : SqlLocalVariableDeclare, IHvAst
	{
		/// <summary>
		/// Holds the AAS keyword when present. It is the only member this class adds; the names,
		/// type and assignment are handed to the SqlLocalVariableDeclare constructors.
		/// </summary>
		public readonly Option<SqlKeyword> Aas;

		public new const string NodeName = "LocalVariableDeclareSingleLine";

		/// <summary>
		/// Copied from HvLanguageServices.InitToken, so initializing this class's static fields
		/// also initializes HvLanguageServices. The discard reads in the two member-setting
		/// constructors make sure that has happened before such a node exists.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = HvLanguageServices.InitToken;
		/// <summary>
		/// Created by the Factory property on first read and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		private const long uniqueKey = 639276723799000024L;

		/// <summary>
		/// Validating constructor: MemberValidation throws when variablesNames is null; otherwise
		/// the arguments go to the protected overload, whose trailing 0 only selects it.
		/// HvEmit.CreateLocalVariableDeclareSingleLine, Copy, Replace and the builder all build
		/// through this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvLocalVariableDeclareSingleLine(SqlNameList variablesNames, Option<SqlKeyword> aas, Option<SqlTypeAttribute> dataType, Option<SqlLocalVariableAssignExpression> assignExpression)
			: this(MemberValidation(variablesNames) ? variablesNames : null, aas, dataType, assignExpression, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlNameList variablesNames)
		{
			// Only VariablesNames is checked; Aas, DataType and AssignExpression may be empty.
			string missing =
				variablesNames == null ? "VariablesNames" :
				null;
			if (missing != null)
			{
				// Builder.BuildImpl catches this ArgumentNullException and rethrows it through
				// GetMissingMemberException.
				throw new ArgumentNullException(missing, "HvLocalVariableDeclareSingleLine must not contain null members.");
			}
			// Returning true lets the check sit in the constructor initializer's conditional, so
			// it runs before the chained constructor is entered.
			return true;
		}

		/// <summary>
		/// Member-setting constructor with no check. Its int parameter is unused, and base receives
		/// a literal 0. Serializer.CreateObject calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvLocalVariableDeclareSingleLine(SqlNameList variablesNames, Option<SqlKeyword> aas, Option<SqlTypeAttribute> dataType, Option<SqlLocalVariableAssignExpression> assignExpression, int __filler)
			: base(variablesNames, dataType, assignExpression, 0)
		{
			_ = InitToken;
			Aas = aas;
		}

		/// <summary>
		/// Validating constructor that also forwards a LocationInfo by reference; HvEmit passes a
		/// default one when the names have no start and every option is empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvLocalVariableDeclareSingleLine(SqlNameList variablesNames, Option<SqlKeyword> aas, Option<SqlTypeAttribute> dataType, Option<SqlLocalVariableAssignExpression> assignExpression, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(variablesNames) ? variablesNames : null, aas, dataType, assignExpression)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvLocalVariableDeclareSingleLine(ref LocationInfo locationInfo, SqlNameList variablesNames, Option<SqlKeyword> aas, Option<SqlTypeAttribute> dataType, Option<SqlLocalVariableAssignExpression> assignExpression)
			: base(ref locationInfo, variablesNames, dataType, assignExpression)
		{
			_ = InitToken;
			Aas = aas;
		}

		/// <summary>
		/// The error-node constructors here and below set no members, so Aas keeps its default
		/// value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvLocalVariableDeclareSingleLine(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvLocalVariableDeclareSingleLine(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Called by NodeFactory for a located error node; it passes true as the base constructor's
		/// error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal HvLocalVariableDeclareSingleLine(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvLocalVariableDeclareSingleLine(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// The same HvConstants value that Builder.TypeId returns, so the node and its builder
		/// agree on the type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.LocalVariableDeclareSingleLine;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => HvLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 4.
			switch (index)
			{
				case 0:
					return slot.Fill(VariablesNames);
				case 1:
					return Aas.Fill(ref slot);
				case 2:
					return DataType.Fill(ref slot);
				case 3:
					return AssignExpression.Fill(ref slot);
				default:
					// Indexes outside 0 to 3, the range SlotCount declares, throw
					// ArgumentException.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		/// <summary>
		/// Hides the base Factory so that error nodes and builders of this type come from
		/// NodeFactory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<HvLocalVariableDeclareSingleLine, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new HvLocalVariableDeclareSingleLine Copy(SqlNameList variablesNames = null, bool? aas = null, Option<SqlTypeAttribute>? dataType = null, Option<SqlLocalVariableAssignExpression>? assignExpression = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// aas is a nullable bool, not an Option: true builds a new AAS keyword through SqlEmit
			// without comments, false gives Option<SqlKeyword>.Empty, and null keeps the current
			// Aas. For example, Copy(aas: false) drops the keyword, while Copy() keeps all four
			// members. The copy goes through the validating constructor.
			var copy = new HvLocalVariableDeclareSingleLine(variablesNames ?? VariablesNames, aas.HasValue ? aas.Value ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas) : Option<SqlKeyword>.Empty : Aas, dataType.HasValue ? dataType.Value : DataType, assignExpression.HasValue ? assignExpression.Value : AssignExpression);
			// Hands the copy and the token source to TrackCopy; BuildImpl supplies its
			// CopyTrackerToken here.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each of the four members is passed through ctx.Apply in slot order, and the node is
			// rebuilt through the validating constructor.
			return new HvLocalVariableDeclareSingleLine(ctx.Apply(VariablesNames), ctx.Apply(Aas), ctx.Apply(DataType), ctx.Apply(AssignExpression));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvLocalVariableDeclareSingleLine, Builder>
		{
			protected override HvLocalVariableDeclareSingleLine CreateErrorNode(ref LocationInfo location)
			{
				return new HvLocalVariableDeclareSingleLine(ref location);
			}

			protected override HvLocalVariableDeclareSingleLine CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvLocalVariableDeclareSingleLine(text);
			}

			public override Builder CreateBuilder(HvLocalVariableDeclareSingleLine node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported for MEF as an ISerializerDelegate, so a composition container can find it; new
		/// hides the base class's Serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<HvLocalVariableDeclareSingleLine>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// CreateObject reads the same four values back in this order: the names through
			/// ctx.Read, and each Option through its own Read.
			/// </summary>
			protected override void WriteChildren(HvLocalVariableDeclareSingleLine node, SerializerContext ctx)
			{
				ctx.Write(node.VariablesNames);
				node.Aas.Serialize(ctx);
				node.DataType.Serialize(ctx);
				node.AssignExpression.Serialize(ctx);
			}

			/// <summary>
			/// The first value read is cast to SqlNameList, so stored data of another type throws
			/// InvalidCastException here.
			/// </summary>
			protected override HvLocalVariableDeclareSingleLine CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new HvLocalVariableDeclareSingleLine((SqlNameList)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlTypeAttribute>.Read(ctx), Option<SqlLocalVariableAssignExpression>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Keeps each member separately, as a value or a nested builder. BuildImpl turns them into
		/// a node, going through Copy when an Origin was given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<HvLocalVariableDeclareSingleLine>
		{
			private Member<SqlNameList> variablesNames;
			/// <summary>
			/// true asks for an AAS keyword. Without an Origin, false and null both leave it out;
			/// with one, null keeps the origin's token.
			/// </summary>
			private bool? aas;
			private Member<SqlTypeAttribute> dataType;
			private Member<SqlLocalVariableAssignExpression> assignExpression;

			/// <summary>
			/// For an origin, the names are copied, aas is set from whether Aas has a value, and
			/// the type and assignment are copied only when present.
			/// </summary>
			public Builder(HvLocalVariableDeclareSingleLine origin = null) : base(origin)
			{
				if (origin != null)
				{
					variablesNames.Value = origin.VariablesNames;
					aas = origin.Aas.HasValue;
					if (origin.DataType.HasValue)
					{
						dataType.Value = origin.DataType.Value;
					}
					if (origin.AssignExpression.HasValue)
					{
						assignExpression.Value = origin.AssignExpression.Value;
					}
				}
			}

			public override int TypeId => HvConstants.LocalVariableDeclareSingleLine;

			public SqlNameList VariablesNames
			{
				get => variablesNames.Value;
				// Null throws ArgumentNullException at once, matching the node's own check on
				// VariablesNames; DataType and AssignExpression accept null.
				set => variablesNames.SetValue(value ?? throw new ArgumentNullException("value", "VariablesNames value can't be null."), this);
			}

			public TBuilder GetVariablesNamesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlNameList
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref variablesNames);
			}

			public void SetVariablesNamesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameList
			{
				variablesNames.SetBuilder(builder, this);
			}

			public MemberProxy<SqlNameList> GetVariablesNamesSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.variablesNames);
			}

			public bool? Aas
			{
				get => aas;
				set
				{
					// Aas is a plain field, so SetModified is called here explicitly, while the
					// other members pass this builder to SetValue.
					aas = value;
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

			protected override HvLocalVariableDeclareSingleLine BuildImpl()
			{
				if (Origin != null)
				{
					// dataType and assignExpression are always passed as Options, so Copy takes
					// the builder's values for them; variablesNames and aas fall back to the
					// origin's only when null.
					return Origin.Copy(variablesNames.GetValue(), aas, Option.New(dataType.GetValue()), Option.New(assignExpression.GetValue()), CopyTrackerToken);
				}
				try
				{
					// The AAS keyword is created here without comments, and only when aas is true.
					return new HvLocalVariableDeclareSingleLine(variablesNames.GetValue(), aas == true ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas) : Option<SqlKeyword>.Empty, Option.New(dataType.GetValue()), Option.New(assignExpression.GetValue()));
				}
				catch (ArgumentNullException exception)
				{
					// A null VariablesNames reaches here from MemberValidation and is rethrown as
					// the exception that GetMissingMemberException returns.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
