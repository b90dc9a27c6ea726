/*
 * Defines a signed numeric literal node that adds a TSqlKeyword member E after the inherited
 * optional Sign and required Literal. Validating constructors reject a null Literal or E; Sign may
 * be an empty Option. Copy, Replace and Builder.BuildImpl all create new nodes through
 * TSqlEmit.Instance. The nested Serializer stores Sign, Literal and E in a fixed order that
 * CreateObject reads back. The static constructor reads TSqlLanguageServices.InitToken, and every
 * instance constructor touches InitToken.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common;

namespace Miberia.Transact.Sql.Ast
{
	public partial class TSqlSignedNumericELiteral : SqlSignedNumericLiteral
	{
		[AfterAttribute("Literal")]
		public readonly TSqlKeyword E;
		
		public const string NodeName = "SignedNumericELiteral";
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlLiteral literal, TSqlKeyword e)
		{
			// Only Literal and E are checked; Literal is tested first, so it is the one named when
			// both are null.
			var definedVar = literal is null ? nameof(Literal) : e is null ? nameof(E) : null;
			if (!(definedVar is null))
			{
				throw new ArgumentNullException(definedVar, "TSqlSignedNumericELiteral must not contain null members.");
			}
			return true;
		}
		
		[ExcludeFromCodeCoverage]
		internal TSqlSignedNumericELiteral(Option<SqlSign> sign, SqlLiteral literal, TSqlKeyword e) : this(MemberValidation(literal, e) ? sign : default, literal, e, 0) { }

		[ExcludeFromCodeCoverage]
		internal TSqlSignedNumericELiteral(Option<SqlSign> sign, SqlLiteral literal, TSqlKeyword e, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literal, e) ? sign : default, literal, e) { }

		[ExcludeFromCodeCoverage]
		protected TSqlSignedNumericELiteral(Option<SqlSign> sign, SqlLiteral literal, TSqlKeyword e, int __filler): base(sign, literal, 0)
		{
			// This discarded read of InitToken occurs in every instance constructor; the static
			// constructor assigns it from TSqlLanguageServices.InitToken before any instance can
			// be built.
			_ = InitToken;
			E = e;
		}
		
		[ExcludeFromCodeCoverage]
		protected TSqlSignedNumericELiteral(ref LocationInfo locationInfo, Option<SqlSign> sign, SqlLiteral literal, TSqlKeyword e) : base(ref locationInfo, sign, literal)
		{
			_ = InitToken;
			E = e;
		}
		[ExcludeFromCodeCoverage]
		protected TSqlSignedNumericELiteral(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TSqlSignedNumericELiteral(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TSqlSignedNumericELiteral(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected TSqlSignedNumericELiteral(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TSqlConstants.SignedNumericELiteral;
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					// Slot 0 is filled by the Option itself, which handles an absent sign; slots 1
					// and 2 hold Literal and E, matching SlotCount 3.
					return Sign.Fill(ref slot);
				case 1:
					return slot.Fill(Literal);
				case 2:
					return slot.Fill(E);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public new static Factory<TSqlSignedNumericELiteral, Builder> Factory => factory ?? (factory = new NodeFactory());
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlSignedNumericELiteral, Builder>
		{
			protected override TSqlSignedNumericELiteral CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlSignedNumericELiteral(ref location);
			}
			protected override TSqlSignedNumericELiteral CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlSignedNumericELiteral(text);
			}
			public override Builder CreateBuilder(TSqlSignedNumericELiteral node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		protected override SqlLiteralExpr CopyLiteralExpr(SqlLiteral literal, ICopyTrackerTokenSource trackerTokenSource)
		{
			var _literal = literal;
			var _trackerTokenSource = trackerTokenSource;
			// A null Option<SqlSign>? tells Copy to keep this node's Sign, so only the literal can
			// change here.
			return Copy(default(Option<SqlSign>?), _literal, _trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public TSqlSignedNumericELiteral Copy(Option<SqlSign>? sign= default, SqlLiteral literal= null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The nullable Option separates keeping the sign (null) from passing an explicit
			// Option. For example, Copy(literal: x) keeps Sign and E and swaps in x; E always
			// comes from this node.
			var result = TSqlEmit.Instance.CreateSignedNumericELiteral(sign ?? Sign, literal ?? Literal, E);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// All three children, including Sign and E, go through the replacer context.
			return TSqlEmit.Instance.CreateSignedNumericELiteral(ctx.Apply(Sign), ctx.Apply(Literal), ctx.Apply(E));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal partial class Serializer : CompoundSerializer<TSqlSignedNumericELiteral>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
			// Added: the other half of this serializer (its WriteChildren) is not in the first
			// commit; it writes sign, literal, E, the order CreateObject reads them back.
			protected override void WriteChildren(TSqlSignedNumericELiteral node, SerializerContext ctx)
			{
				// Sign is written through the Option's own Serialize, and Literal and E as child
				// nodes.
				node.Sign.Serialize(ctx);
				ctx.Write(node.Literal);
				ctx.Write(node.E);
			}
			protected override TSqlSignedNumericELiteral CreateObject(SerializerContext ctx)
			{
				// CreateObject uses the constructor with the filler argument, so deserialized
				// nodes skip MemberValidation.
				return new TSqlSignedNumericELiteral(global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlSign>.Read(ctx), (SqlLiteral)ctx.Read(), (TSqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return TSqlLanguageServices.Instance; }
		}

		private static readonly Nil InitToken;
		static TSqlSignedNumericELiteral()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}

		private const long uniqueKey = 639276723842592814L;

		[ExcludeFromCodeCoverage]
		public new partial class Builder : CompoundBuilder<TSqlSignedNumericELiteral>
		{
			Member<SqlSign> sign;
			
			/// <summary>
			/// literal is a plain field, not a Member, so it has no sub-builder, and its setter
			/// marks the builder modified by hand.
			/// </summary>
			SqlLiteral literal;

			public override int TypeId => TSqlConstants.SignedNumericELiteral;

			// Added: the other half of this builder (its constructor) is not in the first commit;
			// it takes the sign and literal of the node it edits.
			public Builder(TSqlSignedNumericELiteral origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.Sign.HasValue) sign.Value = origin.Sign.Value;
					literal = origin.Literal;
				}
			}

			public SqlSign Sign
			{
				get
				{
					return sign.Value;
				}
				set
				{
					sign.SetValue(value, this);
				}
			}
			public TBuilder GetSignBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSign where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref sign);
			}
			public void SetSignBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSign
			{
				sign.SetBuilder(builder, this);
			}
			public MemberProxy<SqlSign> GetSignSlot() => CreateMemberProxy(this, static (Builder builder) => ref builder.sign);
			public SqlLiteral Literal
			{
				get
				{
					return literal;
				}
				set
				{
					// Null is rejected only when building from scratch; with an Origin, a null
					// literal makes Copy keep the origin's Literal.
					if (Origin is null && value is null)
					{
						throw new ArgumentNullException(nameof(value), "Literal value can't be null.");
					}
					literal = value;
					SetModified();
				}
			}
			protected override TSqlSignedNumericELiteral BuildImpl()
			{
				if (Origin is not null)
				{
					// A sign sub-builder, if present, wins over a directly stored sign; its result
					// is wrapped in an Option for Copy.
					return Origin.Copy(Option.New(sign.Builder?.Build() ?? sign.Value), literal, CopyTrackerToken);
				}
				try
				{
					// Without an origin, the literal, sign and comments go to TSqlEmit; an
					// ArgumentNullException from a missing member becomes the builder's
					// missing-member exception.
					return TSqlEmit.Instance.SignedNumericELiteral(literal, sign.Builder?.Build() ?? sign.Value, Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
