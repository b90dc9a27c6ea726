// Added: the first commit uses this node class (GPEmit.CreateExternalTableEncoding, GPConstants.ExternalTableEncoding, the delegate
// providers, the matchers and 132's parser) but does not hold it; written from its callers, in the
// form of the other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast
{
	/// <summary>
	/// ENCODING expression: the character encoding option of an external table.
	/// </summary>
	public class GPExternalTableEncoding : SqlCompound, ISqlCreateTableOption, IGPExternalTableOption, IGPCompound
	{
		/// <summary>
		/// The keyword token; the Builder has no member for it, so Copy always passes the current
		/// token through unchanged.
		/// </summary>
		public readonly GPKeyword Encoding;
		/// <summary>
		/// The only member that Copy and the Builder can change.
		/// </summary>
		public readonly SqlExpr Expression;

		public const string NodeName = "ExternalTableEncoding";

		/// <summary>
		/// Reading GPLanguageServices.InitToken makes GPLanguageServices initialize first, and the
		/// constructors read this field so that the same happens before any node is built.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = GPLanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key; GPExternalTableExecute uses the next value, so the two node
		/// types are told apart in a stream.
		/// </summary>
		private const long uniqueKey = 639276723828086990L;

		/// <summary>
		/// MemberValidation runs while the arguments are evaluated, before the chained constructor.
		/// It either throws or returns true, so the conditional always passes encoding on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPExternalTableEncoding(GPKeyword encoding, SqlExpr expression)
			: this(MemberValidation(encoding, expression) ? encoding : null, expression, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(GPKeyword encoding, SqlExpr expression)
		{
			// For example, a non-null encoding with a null expression yields "Expression". Both
			// being null yields "Encoding".
			string missing =
				encoding == null ? "Encoding" :
				expression == null ? "Expression" :
				null;
			if (missing != null)
			{
				// The parameter name is the member name, not the constructor parameter name.
				throw new ArgumentNullException(missing, "GPExternalTableEncoding must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// No validation is done here; the int only makes this signature distinct.
		/// Serializer.CreateObject uses it, so deserialized members are stored as read, even when
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPExternalTableEncoding(GPKeyword encoding, SqlExpr expression, int __filler)
			: base(0)
		{
			_ = InitToken;
			Encoding = encoding;
			Expression = expression;
		}

		/// <summary>
		/// Same validation as the first constructor, but the node keeps the given source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPExternalTableEncoding(GPKeyword encoding, SqlExpr expression, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(encoding, expression) ? encoding : null, expression)
		{
		}

		/// <summary>
		/// Passing false to base marks this as a regular node, not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPExternalTableEncoding(ref LocationInfo locationInfo, GPKeyword encoding, SqlExpr expression)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Encoding = encoding;
			Expression = expression;
		}

		[ExcludeFromCodeCoverage]
		protected GPExternalTableEncoding(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw tokens by NodeFactory; Encoding and Expression stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal GPExternalTableEncoding(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node that has only a location (base is told isError is true); both members stay
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal GPExternalTableEncoding(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected GPExternalTableEncoding(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => GPConstants.ExternalTableEncoding;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => GPLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 2.
			switch (index)
			{
				case 0:
					return slot.Fill(Encoding);
				case 1:
					return slot.Fill(Expression);
				default:
					// Any index other than 0 or 1 throws.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// The NodeFactory is created on the first read and reused afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<GPExternalTableEncoding, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public GPExternalTableEncoding Copy(SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Because of the ?? operator, a null argument keeps the current Expression, so Copy
			// can never clear it. For example, Copy() rebuilds the node with the same Encoding and
			// Expression.
			var copy = GPEmit.Instance.CreateExternalTableEncoding(Encoding, expression ?? Expression);
			// Links the copy to this node, using the given token source when there is one.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both members go through the replacer, so a replacement of the keyword token is
			// honoured here, unlike in Copy.
			return GPEmit.Instance.CreateExternalTableEncoding(ctx.Apply(Encoding), ctx.Apply(Expression));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<GPExternalTableEncoding, Builder>
		{
			protected override GPExternalTableEncoding CreateErrorNode(ref LocationInfo location)
			{
				return new GPExternalTableEncoding(ref location);
			}

			protected override GPExternalTableEncoding CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new GPExternalTableEncoding(text);
			}

			public override Builder CreateBuilder(GPExternalTableEncoding node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<GPExternalTableEncoding>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(GPExternalTableEncoding node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Encoding);
				ctx.Write(node.Expression);
			}

			/// <summary>
			/// The Encoding slot is read before the Expression slot. A stream written in another
			/// order fails at the casts.
			/// </summary>
			protected override GPExternalTableEncoding CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new GPExternalTableEncoding((GPKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<GPExternalTableEncoding>
		{
			/// <summary>
			/// Holds either a value or a child builder for Expression; Encoding has no counterpart
			/// here.
			/// </summary>
			private Member<SqlExpr> expression;

			/// <summary>
			/// Only Expression is taken from origin; Encoding comes back through Origin.Copy in
			/// BuildImpl.
			/// </summary>
			public Builder(GPExternalTableEncoding origin = null) : base(origin)
			{
				if (origin != null)
				{
					expression.Value = origin.Expression;
				}
			}

			public override int TypeId => GPConstants.ExternalTableEncoding;

			public SqlExpr Expression
			{
				get => expression.Value;
				// Null is rejected here, so clearing the member through this setter is impossible.
				set => expression.SetValue(value ?? throw new ArgumentNullException("value", "Expression value can't be null."), this);
			}

			public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref expression);
			}

			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				expression.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetExpressionSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.expression);
			}

			/// <summary>
			/// With an origin, the node is copied so the keyword token and copy tracking are kept.
			/// Without one, GPEmit builds a new node and the builder's Comments are attached.
			/// </summary>
			protected override GPExternalTableEncoding BuildImpl()
			{
				if (Origin != null)
				{
					// If GetValue yields null, Copy keeps the origin's Expression.
					return Origin.Copy(expression.GetValue(), CopyTrackerToken);
				}
				try
				{
					return GPEmit.Instance.ExternalTableEncoding(expression.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					// Only ArgumentNullException is converted to a missing-member error; other
					// exceptions propagate unchanged.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
