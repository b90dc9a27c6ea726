// Brought over from 062_MiberiaSparkSqlAst/src/SparkLocalVariableSetParen.cs: 220's SparkEmit and delegate providers use this node, which 220 does
// not hold; the same class in 220's namespace on 220's bases (SparkSetItem, SparkCompound ...).
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	/// <summary>
	/// A SET item of the form (names) = (expressions), in which each of the four parentheses may be
	/// absent. Its seven members are read-only and appear in the same order in GetSlot, the
	/// serializer, Copy and Replace. To change a node, use Copy or the Builder, which both produce
	/// a new node.
	/// </summary>
	public class SparkLocalVariableSetParen : SparkSetItem, ISparkAst, IVisitable<IAst>
	{
		/// <summary>
		/// Creates error nodes, either from a location or from raw atoms, and creates builders
		/// seeded from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkLocalVariableSetParen, Builder>
		{
			protected override SparkLocalVariableSetParen CreateErrorNode(ref LocationInfo location)
			{
				return new SparkLocalVariableSetParen(ref location);
			}

			protected override SparkLocalVariableSetParen CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkLocalVariableSetParen(text);
			}

			public override Builder CreateBuilder(SparkLocalVariableSetParen node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate; the Key below links this node type to its records in
		/// a serialized stream.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<SparkLocalVariableSetParen>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes the seven members in slot order, and CreateObject reads them back in that
			/// same order. Adding, removing or reordering a member means changing both methods
			/// together. VariablesNames and Equal go through ctx.Write and come back through
			/// ctx.Read with a cast; the options and the sequence serialize and read themselves.
			/// </summary>
			protected override void WriteChildren(SparkLocalVariableSetParen node, SerializerContext ctx)
			{
				node.Lpar.Serialize(ctx);
				ctx.Write<SqlNameList>(node.VariablesNames);
				node.Rpar.Serialize(ctx);
				ctx.Write<SqlOperator>(node.Equal);
				node.Lpar2.Serialize(ctx);
				node.VariablesExpre.Serialize(ctx);
				node.Rpar2.Serialize(ctx);
			}

			/// <summary>
			/// The trailing 0 picks the protected filler constructor, so a read node stores its
			/// members exactly as read, with no null check.
			/// </summary>
			protected override SparkLocalVariableSetParen CreateObject(SerializerContext ctx)
			{
				return new SparkLocalVariableSetParen(Option<SqlPunctuator>.Read(ctx), (SqlNameList)ctx.Read(), Option<SqlPunctuator>.Read(ctx), (SqlOperator)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Sequence<SqlExpr, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Mutable counterpart of the node. Each parenthesis is a bool? flag: null means unset,
		/// true means present and false means absent. There is no Equal member, so a build from an
		/// origin always keeps the origin's operator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SparkLocalVariableSetParen>
		{
			private bool? lpar;

			private Member<SqlNameList> variablesNames;

			private bool? rpar;

			private bool? lpar2;

			/// <summary>
			/// Holds the plain sequence. Once variablesExpreBuilder exists, BuildImpl builds from
			/// it and ignores this field.
			/// </summary>
			private Sequence<SqlExpr, SqlComma> variablesExpre;

			private SequenceBuilder<SqlExpr, SqlComma> variablesExpreBuilder;

			private bool? rpar2;

			public override int TypeId => SparkConstants.LocalVariableSetParen;

			public bool? Lpar
			{
				get
				{
					return lpar;
				}
				set
				{
					lpar = value;
					SetModified();
				}
			}

			public SqlNameList VariablesNames
			{
				get
				{
					return variablesNames.Value;
				}
				set
				{
					variablesNames.SetValue(value ?? throw new ArgumentNullException("value", "VariablesNames value can't be null."), this);
				}
			}

			public bool? Rpar
			{
				get
				{
					return rpar;
				}
				set
				{
					rpar = value;
					SetModified();
				}
			}

			public bool? Lpar2
			{
				get
				{
					return lpar2;
				}
				set
				{
					lpar2 = value;
					SetModified();
				}
			}

			/// <summary>
			/// The first read creates a sequence builder seeded from the current variablesExpre;
			/// later reads return that same builder, and BuildImpl uses whatever was edited through
			/// it.
			/// </summary>
			public SequenceBuilder<SqlExpr, SqlComma> VariablesExpreBuilder => variablesExpreBuilder ?? (variablesExpreBuilder = CreateSequenceBuilder<SqlExpr, SqlComma>(variablesExpre));

			public Sequence<SqlExpr, SqlComma> VariablesExpre
			{
				get
				{
					return variablesExpre;
				}
				set
				{
					variablesExpre = value;
					SetModified();
					// Dropping the sequence builder lets the new sequence take effect; without
					// this, BuildImpl would still build from the old builder's contents.
					variablesExpreBuilder = null;
				}
			}

			public bool? Rpar2
			{
				get
				{
					return rpar2;
				}
				set
				{
					rpar2 = value;
					SetModified();
				}
			}

			/// <summary>
			/// The flags are set to true only for the parentheses the origin holds; absent ones
			/// stay null rather than false. For example, with an origin "(a, b) = 1, 2", lpar and
			/// rpar become true while lpar2 and rpar2 stay null, so Copy keeps the origin's empty
			/// Lpar2/Rpar2.
			/// </summary>
			public Builder(SparkLocalVariableSetParen origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.Lpar.HasValue)
					{
						lpar = origin.Lpar.HasValue;
					}
					variablesNames.Value = origin.VariablesNames;
					if (origin.Rpar.HasValue)
					{
						rpar = origin.Rpar.HasValue;
					}
					if (origin.Lpar2.HasValue)
					{
						lpar2 = origin.Lpar2.HasValue;
					}
					variablesExpre = origin.VariablesExpre;
					if (origin.Rpar2.HasValue)
					{
						rpar2 = origin.Rpar2.HasValue;
					}
				}
			}

			/// <summary>
			/// Gets a child builder for VariablesNames through the base GetBuilder and keeps it in
			/// the variablesNames slot; BuildImpl then builds it in place of the stored value. The
			/// overload below supplies SqlNameList.Factory.
			/// </summary>
			public TBuilder GetVariablesNamesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNameList where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlNameList, TNode, TBuilder>(factory, ref variablesNames);
			}

			public SqlNameList.Builder GetVariablesNamesBuilder()
			{
				return GetVariablesNamesBuilder<SqlNameList, SqlNameList.Builder>(SqlNameList.Factory);
			}

			public void SetVariablesNamesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameList
			{
				variablesNames.SetBuilder(builder, this);
			}

			public MemberProxy<SqlNameList> GetVariablesNamesSlot()
			{
				// The proxy reaches variablesNames by ref, so reads and writes through it act on
				// this builder's own field.
				return CreateMemberProxy<Builder, SqlNameList>(this, ref Member<SqlNameList> (Builder builder) => ref builder.variablesNames);
			}

			/// <summary>
			/// With an origin, the build goes through Origin.Copy, so null flags and null members
			/// keep the origin's values and the copy is tracked with CopyTrackerToken. Without an
			/// origin, it goes through SparkEmit with the collected Comments, and an
			/// ArgumentNullException from a missing member is rethrown as the exception
			/// GetMissingMemberException returns.
			/// </summary>
			protected override SparkLocalVariableSetParen BuildImpl()
			{
				if (base.Origin != null)
				{
					return base.Origin.Copy(lpar, variablesNames.Builder?.Build() ?? variablesNames.Value, rpar, lpar2, variablesExpreBuilder?.Build() ?? variablesExpre, rpar2, base.CopyTrackerToken);
				}
				try
				{
					return SparkEmit.Instance.LocalVariableSetParen(lpar, variablesNames.Builder?.Build() ?? variablesNames.Value, rpar, lpar2, variablesExpreBuilder?.Build() ?? variablesExpre, rpar2, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

		/// <summary>
		/// Lpar and Rpar enclose the names, and Lpar2 and Rpar2 enclose the expressions; each one
		/// is an independent option.
		/// </summary>
		public readonly Option<SqlPunctuator> Lpar;

		public readonly SqlNameList VariablesNames;

		public readonly Option<SqlPunctuator> Rpar;

		public readonly SqlOperator Equal;

		public readonly Option<SqlPunctuator> Lpar2;

		public readonly Sequence<SqlExpr, SqlComma> VariablesExpre;

		public readonly Option<SqlPunctuator> Rpar2;

		public const string NodeName = "LocalVariableSetParen";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723765283297L;

		/// <summary>
		/// Throws ArgumentNullException naming the first null member, checked in the order
		/// VariablesNames, Equal, VariablesExpre. Otherwise it returns true, so it can be used
		/// inside an expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlNameList variablesNames, SqlOperator equal, Sequence<SqlExpr, SqlComma> variablesExpre)
		{
			string text = ((variablesNames == null) ? "VariablesNames" : ((equal == null) ? "Equal" : ((variablesExpre == null) ? "VariablesExpre" : null)));
			if (text != null)
			{
				throw new ArgumentNullException(text, "SparkLocalVariableSetParen must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Forwards to the filler constructor; the extra 0 only tells this overload apart from the
		/// location overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkLocalVariableSetParen(Option<SqlPunctuator> lpar, SqlNameList variablesNames, Option<SqlPunctuator> rpar, SqlOperator equal, Option<SqlPunctuator> lpar2, Sequence<SqlExpr, SqlComma> variablesExpre, Option<SqlPunctuator> rpar2) : this(lpar, variablesNames, rpar, equal, lpar2, variablesExpre, rpar2, 0) { }

		[ExcludeFromCodeCoverage]
		internal SparkLocalVariableSetParen(Option<SqlPunctuator> lpar, SqlNameList variablesNames, Option<SqlPunctuator> rpar, SqlOperator equal, Option<SqlPunctuator> lpar2, Sequence<SqlExpr, SqlComma> variablesExpre, Option<SqlPunctuator> rpar2, ref LocationInfo locationInfo) : this(ref locationInfo, lpar, variablesNames, rpar, equal, lpar2, variablesExpre, rpar2) { }

		[ExcludeFromCodeCoverage]
		protected SparkLocalVariableSetParen(Option<SqlPunctuator> lpar, SqlNameList variablesNames, Option<SqlPunctuator> rpar, SqlOperator equal, Option<SqlPunctuator> lpar2, Sequence<SqlExpr, SqlComma> variablesExpre, Option<SqlPunctuator> rpar2, int __filler)
			: base(0)
		{
			Lpar = lpar;
			VariablesNames = variablesNames;
			Rpar = rpar;
			Equal = equal;
			Lpar2 = lpar2;
			VariablesExpre = variablesExpre;
			Rpar2 = rpar2;
		}

		[ExcludeFromCodeCoverage]
		protected SparkLocalVariableSetParen(ref LocationInfo locationInfo, Option<SqlPunctuator> lpar, SqlNameList variablesNames, Option<SqlPunctuator> rpar, SqlOperator equal, Option<SqlPunctuator> lpar2, Sequence<SqlExpr, SqlComma> variablesExpre, Option<SqlPunctuator> rpar2)
			: base(ref locationInfo, isError: false)
		{
			Lpar = lpar;
			VariablesNames = variablesNames;
			Rpar = rpar;
			Equal = equal;
			Lpar2 = lpar2;
			VariablesExpre = variablesExpre;
			Rpar2 = rpar2;
		}

		[ExcludeFromCodeCoverage]
		protected SparkLocalVariableSetParen(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkLocalVariableSetParen(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node at a location (isError true); NodeFactory uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkLocalVariableSetParen(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkLocalVariableSetParen(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SparkConstants.LocalVariableSetParen;

		/// <summary>
		/// Maps an index to a member in the serializer's order. Any index outside 0..6 throws
		/// ArgumentException, and SlotCount must stay equal to the number of cases.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0:
				return Lpar.Fill(ref slot);
			case 1:
				return slot.Fill(VariablesNames);
			case 2:
				return Rpar.Fill(ref slot);
			case 3:
				return slot.Fill(Equal);
			case 4:
				return Lpar2.Fill(ref slot);
			case 5:
				return VariablesExpre.Fill(ref slot);
			case 6:
				return Rpar2.Fill(ref slot);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 7;

		/// <summary>
		/// Created on first read and then cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SparkLocalVariableSetParen, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// For each bool? parenthesis argument, null keeps this node's parenthesis, true puts in a
		/// new Lpar or Rpar punctuator, and false leaves it empty. For example, Copy(lpar2: false,
		/// rpar2: false) drops the parentheses around the expressions and keeps everything else.
		/// Null names or expressions keep the current ones, and Equal is always carried over.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkLocalVariableSetParen Copy(bool? lpar = null, SqlNameList variablesNames = null, bool? rpar = null, bool? lpar2 = null, Sequence<SqlExpr, SqlComma> variablesExpre = null, bool? rpar2 = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SparkLocalVariableSetParen sparkLocalVariableSetParen = SparkEmit.Instance.CreateLocalVariableSetParen(lpar.HasValue ? (lpar.Value ? (SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : Option<SqlPunctuator>.Empty) : Lpar, variablesNames ?? VariablesNames, rpar.HasValue ? (rpar.Value ? (SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : Option<SqlPunctuator>.Empty) : Rpar, Equal, lpar2.HasValue ? (lpar2.Value ? (SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : Option<SqlPunctuator>.Empty) : Lpar2, variablesExpre ?? VariablesExpre, rpar2.HasValue ? (rpar2.Value ? (SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : Option<SqlPunctuator>.Empty) : Rpar2);
			TrackCopy(sparkLocalVariableSetParen, trackerTokenSource);
			return sparkLocalVariableSetParen;
		}

		/// <summary>
		/// Applies ctx to each member in slot order and builds a fresh node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SparkEmit.Instance.CreateLocalVariableSetParen(ctx.Apply(Lpar), ctx.Apply(VariablesNames), ctx.Apply(Rpar), ctx.Apply(Equal), ctx.Apply(Lpar2), ctx.Apply(VariablesExpre), ctx.Apply(Rpar2));
		}
	}
}
