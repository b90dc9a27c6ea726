/*
 * Represents a limit clause as an immutable tree node made of a comma, a limit keyword, an equals
 * operator, a required literal maximum and an optional second literal. The internal constructors
 * check the four required parts for null before storing them. The protected constructors store
 * members unchecked for the serializer, or build error nodes. Slot access, copying, replacement
 * and serialization all walk the members in the same order: comma, keyword, operator, maximum,
 * then the optional literal. The nested builder edits only the two literals, and either copies an
 * origin node, keeping its punctuation, or asks the emitter for a new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsLimit : TdsCompound, IBteqAst
	{
		public readonly TdsPunctuator Comma;
		public readonly TdsKeyword Limit;
		public readonly TdsOperator Equals;
		public readonly TdsLiteralExpr MaxLimit;

		/// <summary>
		/// Places the optional literal after MaxLimit, which matches its slot index 4 and its last
		/// position in the serialized stream.
		/// </summary>
		[After("MaxLimit")]
		public readonly Option<TdsLiteralExpr> MaxLimitOpc;
		public const string NodeName = "Limit";

		private static NodeFactory factory = null;

		const long uniqueKey = 639276723738641281L;

		[ExcludeFromCodeCoverage]
		internal TdsLimit(TdsPunctuator comma, TdsKeyword limit, TdsOperator equals, TdsLiteralExpr maxLimit, Option<TdsLiteralExpr> maxLimitOpc)
			: this(MemberValidation(comma, limit, equals, maxLimit) ? comma : null, limit, equals, maxLimit, maxLimitOpc, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsPunctuator comma, TdsKeyword limit, TdsOperator equals, TdsLiteralExpr maxLimit)
		{
			// Checks members in declaration order and reports only the first null one; for
			// example, with both limit and maxLimit null the exception names "Limit". MaxLimitOpc
			// is not checked here.
			string text = ((comma == null) ? "Comma" : ((limit == null) ? "Limit" : ((equals == null) ? "Equals" : ((maxLimit == null) ? "MaxLimit" : null))));
			if (text != null)
			{
				throw new ArgumentNullException(text, "TdsLimit must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int parameter only gives this unchecked overload a signature distinct from
		/// the validating internal one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsLimit(TdsPunctuator comma, TdsKeyword limit, TdsOperator equals, TdsLiteralExpr maxLimit, Option<TdsLiteralExpr> maxLimitOpc, int __filler)
			: base(0)
		{
			Comma = comma;
			Limit = limit;
			Equals = equals;
			MaxLimit = maxLimit;
			MaxLimitOpc = maxLimitOpc;
		}

		[ExcludeFromCodeCoverage]
		internal TdsLimit(TdsPunctuator comma, TdsKeyword limit, TdsOperator equals, TdsLiteralExpr maxLimit, Option<TdsLiteralExpr> maxLimitOpc, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(comma, limit, equals, maxLimit) ? comma : null, limit, equals, maxLimit, maxLimitOpc)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsLimit(ref LocationInfo locationInfo, TdsPunctuator comma, TdsKeyword limit, TdsOperator equals, TdsLiteralExpr maxLimit, Option<TdsLiteralExpr> maxLimitOpc)
			: base(ref locationInfo, false)
		{
			Comma = comma;
			Limit = limit;
			Equals = equals;
			MaxLimit = maxLimit;
			MaxLimitOpc = maxLimitOpc;
		}

		[ExcludeFromCodeCoverage]
		protected TdsLimit(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsLimit(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Creates an error node from a location only, as NodeFactory does; none of the member
		/// fields are assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsLimit(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsLimit(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.Limit;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes follow member order, and the optional literal fills its slot through
			// Option.Fill; any index outside 0 to 4 throws.
			return index switch
			{
				0 => slot.Fill(Comma), 
				1 => slot.Fill(Limit), 
				2 => slot.Fill(Equals), 
				3 => slot.Fill(MaxLimit), 
				4 => MaxLimitOpc.Fill(ref slot), 
				_ => throw new ArgumentException("Index out of bounds"), 
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		/// <summary>
		/// Represents the factory of current type. 
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdsLimit, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public TdsLimit Copy(TdsLiteralExpr maxLimit = null, Option<TdsLiteralExpr>? maxLimitOpc = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current value, so Copy() with no arguments reproduces this
			// node's members; comma, keyword and operator are always reused from this node, and
			// the new node is then tracked against the token source.
			TdsLimit tdsLimit = TdsEmit.Instance.CreateLimit(Comma, Limit, Equals, maxLimit ?? MaxLimit, maxLimitOpc ?? MaxLimitOpc);
			TrackCopy(tdsLimit, trackerTokenSource);
			return tdsLimit;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every member, including the optional one, passes through the replacer context, and
			// the result is rebuilt through the emitter rather than by changing this node.
			return TdsEmit.Instance.CreateLimit(ctx.Apply(Comma), ctx.Apply(Limit), ctx.Apply(Equals), ctx.Apply(MaxLimit), ctx.Apply(MaxLimitOpc));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsLimit, Builder>
		{
			protected override TdsLimit CreateErrorNode(ref LocationInfo location)
			{
				return new TdsLimit(ref location);
			}

			protected override TdsLimit CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsLimit(text);
			}

			public override Builder CreateBuilder(TdsLimit node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Represents the serialization/deserialization delegate of the current type. 
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsLimit>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsLimit node, SerializerContext ctx)
			{
				// Children are written in the exact order CreateObject reads them back; reordering
				// either side breaks round-tripping of stored trees.
				ctx.Write(node.Comma);
				ctx.Write(node.Limit);
				ctx.Write(node.Equals);
				ctx.Write(node.MaxLimit);
				node.MaxLimitOpc.Serialize(ctx);
			}

			protected override TdsLimit CreateObject(SerializerContext ctx)
			{
				// Reading goes through the unchecked constructor, so a stream holding null members
				// yields a node without raising ArgumentNullException.
				return new TdsLimit((TdsPunctuator)ctx.Read(), (TdsKeyword)ctx.Read(), (TdsOperator)ctx.Read(), (TdsLiteralExpr)ctx.Read(), Option<TdsLiteralExpr>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Represents the AST builder of current type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdsLimit>
		{
			/// <summary>
			/// Only the two literals are held here; punctuation comes from the origin or from the
			/// emitter at build time.
			/// </summary>
			Member<TdsLiteralExpr> maxLimit;
			Member<TdsLiteralExpr> maxLimitOpc;

			public Builder(TdsLimit origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					maxLimit.Value = origin.MaxLimit;
					// An empty optional on the origin leaves maxLimitOpc unset.
					if (origin.MaxLimitOpc.HasValue)
					{
						maxLimitOpc.Value = origin.MaxLimitOpc.Value;
					}
				}
			}

			public override int TypeId => TdsConstants.Limit;

			public TdsLiteralExpr MaxLimit
			{
				get
				{
					return maxLimit.Value;
				}
				set
				{
					// Null is rejected for the required literal, whereas the MaxLimitOpc setter
					// accepts null.
					maxLimit.SetValue(value ?? throw new ArgumentNullException("value", "MaxLimit value can't be null."), this);
				}
			}

			public TBuilder GetMaxLimitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref maxLimit);
			}

			public void SetMaxLimitBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsLiteralExpr
			{
				maxLimit.SetBuilder(builder, this);
			}

			public MemberProxy<TdsLiteralExpr> GetMaxLimitSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.maxLimit);
			}

			public TdsLiteralExpr MaxLimitOpc
			{
				get
				{
					return maxLimitOpc.Value;
				}
				set
				{
					maxLimitOpc.SetValue(value, this);
				}
			}

			public TBuilder GetMaxLimitOpcBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref maxLimitOpc);
			}

			public void SetMaxLimitOpcBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsLiteralExpr
			{
				maxLimitOpc.SetBuilder(builder, this);
			}

			public MemberProxy<TdsLiteralExpr> GetMaxLimitOpcSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.maxLimitOpc);
			}

			protected override TdsLimit BuildImpl()
			{
				if (base.Origin != null)
				{
					// With an origin, a nested builder's result takes precedence over the stored
					// optional value, and the wrapped Option is always passed, so it replaces the
					// origin's optional literal instead of falling back to it.
					return base.Origin.Copy(maxLimit.GetValue(), Option.New(((IBuilder<TdsLiteralExpr>)maxLimitOpc.Builder)?.Build() ?? maxLimitOpc.Value), CopyTrackerToken);
				}
				try
				{
					// Without an origin, the emitter supplies the punctuation and receives the
					// builder's comments; an ArgumentNullException raised here is rewrapped as a
					// missing-member error.
					return TdsEmit.Instance.Limit(maxLimit.GetValue(), ((IBuilder<TdsLiteralExpr>)maxLimitOpc.Builder)?.Build() ?? maxLimitOpc.Value, Comments);
				}
				catch (ArgumentNullException innerException)
				{
					throw GetMissingMemberException(innerException);
				}
			}
		}
	}
}
