/*
 * Represents an array literal as a syntax node with an optional array type, a left bracket,
 * comma-separated element expressions and a right bracket. Internal constructors check for null
 * members; the protected ones, used by deserialization and the Builder's emit path, assign fields
 * without checks. GetSlot, Replace, WriteChildren and CreateObject all handle the four children in
 * the same fixed order, so a child added or moved must change in all four together. Builder
 * gathers edits and then either copies an existing node through Copy or emits a new one through
 * BQEmit.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.BQ.Sql.Ast
{
	[GrammarElement("ARRAY LITERAL", true, false)]
	[Category("Functions & Expressions", true)]
	public class BQArrayLiteralExpr : SqlExpr
	{
		protected override Precedence Precedence { get { return Precedence.Atomic; } }
		/// <summary>
		/// An Option rather than a reference, so it is the one member MemberValidation skips; a
		/// literal with no type prefix holds an empty Option here.
		/// </summary>
		public readonly Option<SqlArrayType> ArrayDefinition;
		public readonly SqlPunctuator Lbracket;
		public readonly Sequence<SqlExpr, SqlComma> Expressions;
		public readonly SqlPunctuator Rbracket;

		public const string NodeName = "ArrayLiteralExpr";
		private static readonly Zenletia.Common.Nil InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key, which tags this node type in serialized output.
		/// </summary>
		private const long uniqueKey = 639276723730097130L;

		/// <summary>
		/// Reading BQLanguageServices.InitToken forces that type to be initialized before any
		/// instance of this node is created; each constructor touches InitToken to keep that
		/// ordering.
		/// </summary>
		static BQArrayLiteralExpr()
		{
			InitToken = BQLanguageServices.InitToken;
		}

		/// <summary>
		/// Reports only the first null member, checked in the order Lbracket, Expressions,
		/// Rbracket. If both brackets are null, the exception names "Lbracket".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator lbracket, Sequence<SqlExpr, SqlComma> expressions, SqlPunctuator rbracket)
		{
			string missing = lbracket is null ? "Lbracket"
				: expressions is null ? "Expressions"
				: rbracket is null ? "Rbracket"
				: null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "BQArrayLiteralExpr must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Validation runs inside the this(...) argument because a constructor initializer cannot
		/// be preceded by statements. The ternary always yields arrayDefinition, since
		/// MemberValidation either returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal BQArrayLiteralExpr(Option<SqlArrayType> arrayDefinition, SqlPunctuator lbracket, Sequence<SqlExpr, SqlComma> expressions, SqlPunctuator rbracket) : this(MemberValidation(lbracket, expressions, rbracket) ? arrayDefinition : default, lbracket, expressions, rbracket, 0) { }

		[ExcludeFromCodeCoverage]
		internal BQArrayLiteralExpr(Option<SqlArrayType> arrayDefinition, SqlPunctuator lbracket, Sequence<SqlExpr, SqlComma> expressions, SqlPunctuator rbracket, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lbracket, expressions, rbracket) ? arrayDefinition : default, lbracket, expressions, rbracket) { }

		/// <summary>
		/// __filler only separates this overload from the validating one above.
		/// Serializer.CreateObject passes 0 here, so deserialized nodes are not null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected BQArrayLiteralExpr(Option<SqlArrayType> arrayDefinition, SqlPunctuator lbracket, Sequence<SqlExpr, SqlComma> expressions, SqlPunctuator rbracket, int __filler) : base(0)
		{
			_ = InitToken;
			ArrayDefinition = arrayDefinition;
			Lbracket = lbracket;
			Expressions = expressions;
			Rbracket = rbracket;
		}

		[ExcludeFromCodeCoverage]
		protected BQArrayLiteralExpr(ref LocationInfo locationInfo, Option<SqlArrayType> arrayDefinition, SqlPunctuator lbracket, Sequence<SqlExpr, SqlComma> expressions, SqlPunctuator rbracket) : base(ref locationInfo, false)
		{
			_ = InitToken;
			ArrayDefinition = arrayDefinition;
			Lbracket = lbracket;
			Expressions = expressions;
			Rbracket = rbracket;
		}

		/// <summary>
		/// The error-node constructors assign no members, so on such nodes all four fields keep
		/// their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected BQArrayLiteralExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal BQArrayLiteralExpr(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal BQArrayLiteralExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected BQArrayLiteralExpr(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return BQConstants.ArrayLiteralExpr; } }

		/// <summary>
		/// Index 0 is the optional type, 1 and 3 the brackets, and 2 the element sequence. Any
		/// index outside 0 to 3, matching SlotCount, throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return ArrayDefinition.Fill(ref slot);
				case 1:
					return slot.Fill((Atom)Lbracket);
				case 2:
					return Expressions.Fill(ref slot);
				case 3:
					return slot.Fill((Atom)Rbracket);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		/// <summary>
		/// The factory is created on first access and then reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<BQArrayLiteralExpr, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Null or default arguments keep this node's values, so Copy(expressions: e) keeps the
		/// type and both brackets. The brackets cannot be replaced through Copy at all.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public BQArrayLiteralExpr Copy(Option<SqlArrayType>? arrayDefinition = default, Sequence<SqlExpr, SqlComma> expressions = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			BQArrayLiteralExpr copy = BQEmit.Instance.CreateArrayLiteralExpr(arrayDefinition ?? ArrayDefinition, Lbracket, expressions ?? Expressions, Rbracket);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds the node with ctx applied to every child, including both brackets.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return BQEmit.Instance.CreateArrayLiteralExpr(
				ctx.Apply<SqlArrayType>(ArrayDefinition),
				ctx.Apply<SqlPunctuator>(Lbracket),
				ctx.Apply<SqlExpr, SqlComma>(Expressions),
				ctx.Apply<SqlPunctuator>(Rbracket));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return BQLanguageServices.Instance; } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<BQArrayLiteralExpr, Builder>
		{
			protected override BQArrayLiteralExpr CreateErrorNode(ref LocationInfo location)
			{
				return new BQArrayLiteralExpr(ref location);
			}

			protected override BQArrayLiteralExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new BQArrayLiteralExpr(text);
			}

			public override Builder CreateBuilder(BQArrayLiteralExpr node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<BQArrayLiteralExpr>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Must write in the same order that CreateObject reads: option, bracket, sequence,
			/// bracket.
			/// </summary>
			protected override void WriteChildren(BQArrayLiteralExpr node, SerializerContext ctx)
			{
				node.ArrayDefinition.Serialize(ctx);
				ctx.Write<SqlPunctuator>(node.Lbracket);
				node.Expressions.Serialize(ctx);
				ctx.Write<SqlPunctuator>(node.Rbracket);
			}

			protected override BQArrayLiteralExpr CreateObject(SerializerContext ctx)
			{
				return new BQArrayLiteralExpr(
					Option<SqlArrayType>.Read(ctx),
					(SqlPunctuator)ctx.Read(),
					Sequence<SqlExpr, SqlComma>.Read(ctx),
					(SqlPunctuator)ctx.Read(),
					0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<BQArrayLiteralExpr>
		{
			private BaseBuilder.Member<SqlArrayType> arrayDefinition;
			private Sequence<SqlExpr, SqlComma> expressions;
			private SequenceBuilder<SqlExpr, SqlComma> expressionsBuilder;

			/// <summary>
			/// The origin's type is copied into the member only when the Option has a value, so an
			/// untyped origin leaves arrayDefinition unset.
			/// </summary>
			public Builder(BQArrayLiteralExpr origin = null) : base(origin)
			{
				if (origin is not null)
				{
					if (origin.ArrayDefinition.HasValue)
					{
						arrayDefinition.Value = origin.ArrayDefinition.Value;
					}
					expressions = origin.Expressions;
				}
			}

			public override int TypeId { get { return BQConstants.ArrayLiteralExpr; } }

			public SqlArrayType ArrayDefinition
			{
				get { return arrayDefinition.Value; }
				set { arrayDefinition.SetValue(value, this); }
			}

			public TBuilder GetArrayDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlArrayType
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlArrayType, TNode, TBuilder>(factory, ref arrayDefinition);
			}

			public void SetArrayDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlArrayType
			{
				arrayDefinition.SetBuilder((IAstBuilder<SqlArrayType>)builder, this);
			}

			public MemberProxy<SqlArrayType> GetArrayDefinitionSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlArrayType>(this, (Builder b) => ref b.arrayDefinition);
			}

			/// <summary>
			/// Created on first use from the current expressions, so later edits go to this builder
			/// rather than to the stored sequence.
			/// </summary>
			public SequenceBuilder<SqlExpr, SqlComma> ExpressionsBuilder
			{
				get { return expressionsBuilder ?? (expressionsBuilder = CreateSequenceBuilder<SqlExpr, SqlComma>(expressions)); }
			}

			public Sequence<SqlExpr, SqlComma> Expressions
			{
				get { return expressions; }
				// Setting a new sequence discards any existing ExpressionsBuilder, so edits made
				// through it and not yet built are lost.
				set
				{
					expressions = value;
					SetModified();
					expressionsBuilder = null;
				}
			}

			/// <summary>
			/// For each member, a pending builder's result takes precedence over the stored value.
			/// With an origin, the node is rebuilt through Copy, which reuses the origin's
			/// brackets. Without one, BQEmit creates the node and a null member surfaces as a
			/// missing-member exception.
			/// </summary>
			protected override BQArrayLiteralExpr BuildImpl()
			{
				SqlArrayType builtArrayDefinition = ((IBuilder<SqlArrayType>)arrayDefinition.Builder)?.Build() ?? arrayDefinition.Value;
				Sequence<SqlExpr, SqlComma> builtExpressions = ((BaseBuilder<Sequence<SqlExpr, SqlComma>>)expressionsBuilder)?.Build() ?? expressions;
				if (Origin is not null)
				{
					return Origin.Copy(Option.New<SqlArrayType>(builtArrayDefinition), builtExpressions, CopyTrackerToken);
				}
				try
				{
					return BQEmit.Instance.ArrayLiteralExpr(builtArrayDefinition, builtExpressions, Comments);
				}
				catch (ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}
		}
	}
}
