// Added: the first commit uses this node class (SsisExprEmit.CreateLiteralExpr, SsisExprConstants.LiteralExpr, the
// delegate provider, the matchers, the parser (195) and the SSIS translator of 023) but does not hold it;
// written from its callers, in the form of the other generated node classes (the twin InfExprLiteralExpr of 097).
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.SsisExpr.AST
{
	/// <summary>
	/// A literal value used as an expression.
	/// </summary>
	public class SsisExprLiteralExpr : SsisExprExpression, ILiteralOperand
	{
		public readonly SsisExprLiteralValue Value;

		public const string NodeName = "LiteralExpr";

		private static NodeFactory factory;
		private const long uniqueKey = 639276725215000021L;

		[ExcludeFromCodeCoverage]
		internal SsisExprLiteralExpr(SsisExprLiteralValue value)
			: this(MemberValidation(value) ? value : null, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SsisExprLiteralValue value)
		{
			string missing =
				value == null ? "Value" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "SsisExprLiteralExpr must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SsisExprLiteralExpr(SsisExprLiteralValue value, int __filler)
			: base(0)
		{
			Value = value;
		}

		[ExcludeFromCodeCoverage]
		internal SsisExprLiteralExpr(SsisExprLiteralValue value, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(value) ? value : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SsisExprLiteralExpr(ref LocationInfo locationInfo, SsisExprLiteralValue value)
			: base(ref locationInfo, false)
		{
			Value = value;
		}

		[ExcludeFromCodeCoverage]
		protected SsisExprLiteralExpr(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SsisExprLiteralExpr(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SsisExprLiteralExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SsisExprLiteralExpr(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SsisExprConstants.LiteralExpr;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 1.
			switch (index)
			{
				case 0:
					return slot.Fill(Value);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<SsisExprLiteralExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SsisExprLiteralExpr Copy(SsisExprLiteralValue value = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = SsisExprEmit.Instance.CreateLiteralExpr(value ?? Value);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SsisExprEmit.Instance.CreateLiteralExpr(ctx.Apply(Value));
		}

		/// <summary>The value without its quotes: a string literal loses its first and last character.</summary>
		public string GetUnquotedLiteral()
		{
			string raw = GetRawLiteral();
			if (Value != null && Value.Kind == LiteralKind.String && raw.Length >= 2)
			{
				return raw.Substring(1, raw.Length - 2);
			}
			return raw;
		}

		/// <summary>Error nodes built without a Value yield an empty string here rather than null.</summary>
		public string GetRawLiteral()
		{
			return Value != null ? Value.Text : string.Empty;
		}

		/// <summary>The raw text is passed with its quotes; the flag tells the visitor whether it is a string.</summary>
		public override ValueNode Accept(IValueExpressionVisitor visitor)
		{
			return visitor.Literal(Value?.Text, Value?.Kind == LiteralKind.String);
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SsisExprLiteralExpr, Builder>
		{
			protected override SsisExprLiteralExpr CreateErrorNode(ref LocationInfo location)
			{
				return new SsisExprLiteralExpr(ref location);
			}

			protected override SsisExprLiteralExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SsisExprLiteralExpr(text);
			}

			public override Builder CreateBuilder(SsisExprLiteralExpr node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SsisExprLiteralExpr>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SsisExprLiteralExpr node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Value);
			}

			protected override SsisExprLiteralExpr CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new SsisExprLiteralExpr((SsisExprLiteralValue)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SsisExprLiteralExpr>
		{
			private Member<SsisExprLiteralValue> value;

			public Builder(SsisExprLiteralExpr origin = null) : base(origin)
			{
				if (origin != null)
				{
					value.Value = origin.Value;
				}
			}

			public override int TypeId => SsisExprConstants.LiteralExpr;

			public SsisExprLiteralValue Value
			{
				get => value.Value;
				set => this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
			}

			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SsisExprLiteralValue
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref value);
			}

			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SsisExprLiteralValue
			{
				value.SetBuilder(builder, this);
			}

			public MemberProxy<SsisExprLiteralValue> GetValueSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.value);
			}

			protected override SsisExprLiteralExpr BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(value.GetValue(), CopyTrackerToken);
				}
				try
				{
					return SsisExprEmit.Instance.LiteralExpr(value.GetValue());
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
