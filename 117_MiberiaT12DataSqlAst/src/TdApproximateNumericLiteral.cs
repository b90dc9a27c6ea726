namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.Linq;
	public class TdApproximateNumericLiteral : SqlLiteralExpr, IT12DataAst
	{
		
		[Zenletia.Common.AST.Compound.First]
		public readonly Option<SqlSign> Sign;
		
		[Zenletia.Common.AST.Compound.After("Literal")]
		public readonly TdKeyword E;
		
		public readonly SqlLiteralExpr Exponent;
		
		static readonly Zenletia.Common.Nil InitToken;
		
		private static NodeFactory factory;
		
		/// <summary>
		/// Identifies this node type in serialized data; it must stay unique among serializer keys
		/// and unchanged.
		/// </summary>
		private const long uniqueKey = 639276723623729794L;
		
		static TdApproximateNumericLiteral()
		{
			// Taking the token from TdLanguageServices forces that type to initialize first.
			InitToken = TdLanguageServices.InitToken;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlLiteral literal, TdKeyword e, SqlLiteralExpr exponent)
		{
			// Sign is optional; Literal, E and Exponent must all be present.
			if(literal==null) throw new System.ArgumentNullException("Literal", "TdApproximateNumericLiteral must not contain null members.");
			if(e==null) throw new System.ArgumentNullException("E", "TdApproximateNumericLiteral must not contain null members.");
			if(exponent==null) throw new System.ArgumentNullException("Exponent", "TdApproximateNumericLiteral must not contain null members.");
			return true;
		}
		
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdApproximateNumericLiteral(Option<SqlSign> sign, SqlLiteral literal, TdKeyword e, SqlLiteralExpr exponent) : this(MemberValidation(literal, e, exponent) ? sign : default, literal, e, exponent, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdApproximateNumericLiteral(Option<SqlSign> sign, SqlLiteral literal, TdKeyword e, SqlLiteralExpr exponent, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literal, e, exponent) ? sign : default, literal, e, exponent) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdApproximateNumericLiteral(Option<SqlSign> sign, SqlLiteral literal, TdKeyword e, SqlLiteralExpr exponent, int __filler)
		:base(literal,0)
		{
			// Touching InitToken makes sure the static constructor has run, so language services
			// are set up before any instance exists.
			var _ = InitToken;
			Sign = sign;
			E = e;
			Exponent = exponent;
		}
		
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdApproximateNumericLiteral(ref LocationInfo locationInfo, Option<SqlSign> sign, SqlLiteral literal, TdKeyword e, SqlLiteralExpr exponent)
		:base(ref locationInfo, literal)
		{
			var _ = InitToken;
			Sign = sign;
			E = e;
			Exponent = exponent;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdApproximateNumericLiteral(ref LocationInfo locationInfo,  bool isError)
		:base(ref locationInfo, isError)
		{
			var _ = InitToken;
		}

		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdApproximateNumericLiteral(Sequence<PlainAtom> text)
		:base(text)
		{
			var _ = InitToken;
		}

		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdApproximateNumericLiteral(ref LocationInfo locationInfo) 
		:base(ref locationInfo, true)
		{
			var _ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdApproximateNumericLiteral(PlainAtom node)
		:base(node)
		{
			var _ = InitToken;
		}

		
		public const string NodeName = "ApproximateNumericLiteral";
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.ApproximateNumericLiteral; } }
		
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				// Slot order is Sign, Literal, E, Exponent, matching the First and After placement
				// on the fields and the serialization order.
				case 0: return Sign.Fill(ref slot);
				case 1: return slot.Fill(Literal);
				case 2: return slot.Fill(E);
				case 3: return slot.Fill(Exponent);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }
		
		/// <summary>
		/// This type's AST factory.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TdApproximateNumericLiteral, TdApproximateNumericLiteral.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override SqlLiteralExpr CopyLiteralExpr(SqlLiteral literal, ICopyTrackerTokenSource trackerTokenSource)
		{
			// Passing default for sign gives a null Option?, so Copy keeps this node's sign and
			// only the literal changes.
			return this.Copy(sign: default, literal: literal, trackerTokenSource: trackerTokenSource);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdApproximateNumericLiteral Copy(Option<SqlSign>? sign = null, SqlLiteral literal = null, SqlLiteralExpr exponent = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = TdEmit.Instance.CreateApproximateNumericLiteral(
				sign: sign.HasValue? sign.Value : Sign
				, literal: literal ?? Literal
				, e: E
				, exponent: exponent ?? Exponent
				);

			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateApproximateNumericLiteral(
				sign: ctx.Apply(Sign)
				, literal: ctx.Apply(Literal)
				, e: ctx.Apply(E)
				, exponent: ctx.Apply(Exponent)
				);
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
		
		// --------------------------------- NODE FACTORY --------------------------
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdApproximateNumericLiteral, TdApproximateNumericLiteral.Builder>
		{
			protected override TdApproximateNumericLiteral CreateErrorNode(ref LocationInfo location)
			{
				return new TdApproximateNumericLiteral(ref location);
			}
			
			protected override TdApproximateNumericLiteral CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new TdApproximateNumericLiteral(text);
			}

			public override TdApproximateNumericLiteral.Builder CreateBuilder(TdApproximateNumericLiteral node)
			{
				return new Builder(node);
			}
		}
		
		// -------------------------------- SERIALIZER -----------------------------
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdApproximateNumericLiteral>
		{ 
			public override long Key { get { return uniqueKey; } }
		
			protected override void WriteChildren(TdApproximateNumericLiteral node, SerializerContext ctx)
			{
				// Write order is the wire format and must match CreateObject.
				node.Sign.Serialize(ctx);
				ctx.Write(node.Literal);
				ctx.Write(node.E);
				ctx.Write(node.Exponent);
			}
		
			protected override TdApproximateNumericLiteral CreateObject(SerializerContext ctx)
			{
				// Reads must mirror WriteChildren: Sign, Literal, E, then Exponent.
				return new TdApproximateNumericLiteral(Option<SqlSign>.Read(ctx), (SqlLiteral)ctx.Read(), (TdKeyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), __filler: 0);
			}
		}
		
		// -------------------------------- NODE BUILDER ---------------------------
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdApproximateNumericLiteral>
		{
			
			private BaseBuilder.Member<SqlSign> sign;
			
			private SqlLiteral literal;
			
			private BaseBuilder.Member<SqlLiteralExpr> exponent;
			
			public Builder(TdApproximateNumericLiteral origin = null)
			:base(origin)
			{
				if(origin!=null)
				{
					// An empty Sign leaves the member unset, so a rebuild without an origin
					// supplies no sign.
					if(origin.Sign.HasValue) this.sign.Value = origin.Sign.Value;
					this.literal = origin.Literal;
					this.exponent.Value = origin.Exponent;
				}
			}
			
			public override int TypeId { get { return TdConstants.ApproximateNumericLiteral; } }
			public SqlSign Sign 
			{ 
				get { return sign.Value; }
				set { sign.SetValue(value, this); }
			}
			
			/// <summary>
			/// Gets the builder currently attached to the slot representing the Sign.
			/// The parent node must have a non-null Option value in this slot.
			/// </summary>
			/// <typeparam name="TNode">Type of the AST node represented by the desired slot.</typeparam>
			/// <typeparam name="TBuilder">Type of the builder currently attached to the desired slot. Must be assignable from IAstBuilder<<TNode>>.</typeparam>
			/// <param name="factory">Factory to be used to create a builder if none is attached at the moment.</param>
			public TBuilder GetSignBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSign where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlSign, TNode, TBuilder>(factory, ref sign);

			/// <summary>
			/// Attaches a builder to the slot that represents the Sign.
			/// The attached builder is used to build the Sign. It can be recovered by calling GetSignBuilder.
			/// </summary>
			/// <param name="builder">The builder to be attached.</param>
			public void SetSignBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSign => sign.SetBuilder((IAstBuilder<SqlSign>)builder, this);

			/// <summary>
			/// Gets a member proxy representing the Sign.
			/// </summary>
			public MemberProxy<SqlSign> GetSignSlot()
			{
				return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<SqlSign, TdApproximateNumericLiteral.Builder>(static (TdApproximateNumericLiteral.Builder builder) => ref builder.sign));
			}

			
			public SqlLiteral Literal 
			{ 
				get { return literal; }
				set 
				{ 
					// With an origin a null Literal is allowed, because Copy then falls back to
					// the origin's literal.
					if(Origin==null && value==null) throw new System.ArgumentNullException(nameof(value), "Literal value can't be null.");
					literal = value; 
					base.SetModified(); 
				} 
			}
			public SqlLiteralExpr Exponent 
			{ 
				get { return exponent.Value; }
				// Exponent is required, so null is refused even when an origin exists.
				set { exponent.SetValue(value ?? throw new System.ArgumentNullException("value", "Exponent value can't be null."), this); }
			}
			
			/// <summary>
			/// Gets the builder currently attached to the slot representing the Exponent.
			/// The parent node must have a non-null Option value in this slot.
			/// </summary>
			/// <typeparam name="TNode">Type of the AST node represented by the desired slot.</typeparam>
			/// <typeparam name="TBuilder">Type of the builder currently attached to the desired slot. Must be assignable from IAstBuilder<<TNode>>.</typeparam>
			/// <param name="factory">Factory to be used to create a builder if none is attached at the moment.</param>
			public TBuilder GetExponentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref exponent);

			/// <summary>
			/// Attaches a builder to the slot that represents the Exponent.
			/// The attached builder is used to build the Exponent. It can be recovered by calling GetExponentBuilder.
			/// </summary>
			/// <param name="builder">The builder to be attached.</param>
			public void SetExponentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr => exponent.SetBuilder((IAstBuilder<SqlLiteralExpr>)builder, this);

			/// <summary>
			/// Gets a member proxy representing the Exponent.
			/// </summary>
			public MemberProxy<SqlLiteralExpr> GetExponentSlot()
			{
				return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<SqlLiteralExpr, TdApproximateNumericLiteral.Builder>(static (TdApproximateNumericLiteral.Builder builder) => ref builder.exponent));
			}

			protected override TdApproximateNumericLiteral BuildImpl()
			{
				// Builders attached to the Sign slot win over a plain Sign value; the result is
				// always wrapped in an Option, so Copy replaces the sign rather than keeping the
				// origin's.
				if(Origin!=null) return Origin.Copy(sign: Option.New(((IBuilder<SqlSign>)sign.Builder)?.Build() ?? sign.Value), literal: literal, exponent: exponent.GetValue(), trackerTokenSource: CopyTrackerToken);
				try
				{
					// Argument order here differs from Copy: literal, exponent, then sign.
					return TdEmit.Instance.ApproximateNumericLiteral(literal, exponent.GetValue(), ((IBuilder<SqlSign>)sign.Builder)?.Build() ?? sign.Value, Comments);
				}
				catch(System.ArgumentNullException e)
				{
					// Turns the emitter's null-argument failure into an error naming the member
					// the builder lacks.
					throw this.GetMissingMemberException(e);
				}
			}
		}

	}
}
