// Added: the first commit uses this node class (GPEmit.CreateExternalTableExecute, GPConstants.ExternalTableExecute, the delegate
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
	/// EXECUTE expression: the command an external web table runs.
	/// </summary>
	public class GPExternalTableExecute : SqlCompound, ISqlCreateTableOption, IGPExternalTableOption, IGPCompound
	{
		/// <summary>
		/// The keyword token; the Builder has no member for it, so Copy always passes the current
		/// token through unchanged.
		/// </summary>
		public readonly SqlKeyword Execute;
		/// <summary>
		/// The only member that Copy and the Builder can change.
		/// </summary>
		public readonly SqlExpr Expression;

		public const string NodeName = "ExternalTableExecute";

		/// <summary>
		/// Reading GPLanguageServices.InitToken makes GPLanguageServices initialize first, and the
		/// constructors read this field so that the same happens before any node is built.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = GPLanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key; it is one above the key of GPExternalTableEncoding, so the
		/// two node types stay distinct.
		/// </summary>
		private const long uniqueKey = 639276723828086991L;

		/// <summary>
		/// MemberValidation runs while the arguments are evaluated. It throws on the first null
		/// member or returns true, so execute is always passed on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPExternalTableExecute(SqlKeyword execute, SqlExpr expression)
			: this(MemberValidation(execute, expression) ? execute : null, expression, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword execute, SqlExpr expression)
		{
			// For example, a null execute with any expression yields "Execute", because it is
			// checked first.
			string missing =
				execute == null ? "Execute" :
				expression == null ? "Expression" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "GPExternalTableExecute must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// No validation is done here; the int only makes this signature distinct.
		/// Serializer.CreateObject uses it and stores what it reads as is.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPExternalTableExecute(SqlKeyword execute, SqlExpr expression, int __filler)
			: base(0)
		{
			_ = InitToken;
			Execute = execute;
			Expression = expression;
		}

		/// <summary>
		/// Same validation as the first constructor, plus the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPExternalTableExecute(SqlKeyword execute, SqlExpr expression, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(execute, expression) ? execute : null, expression)
		{
		}

		/// <summary>
		/// Passing false to base marks this as a regular, non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPExternalTableExecute(ref LocationInfo locationInfo, SqlKeyword execute, SqlExpr expression)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Execute = execute;
			Expression = expression;
		}

		[ExcludeFromCodeCoverage]
		protected GPExternalTableExecute(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw tokens by NodeFactory; Execute and Expression stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal GPExternalTableExecute(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node with only a location; both members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal GPExternalTableExecute(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected GPExternalTableExecute(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => GPConstants.ExternalTableExecute;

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
					return slot.Fill(Execute);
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
		public static Factory<GPExternalTableExecute, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public GPExternalTableExecute Copy(SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current Expression, so Copy cannot clear it, while Execute
			// is always reused.
			var copy = GPEmit.Instance.CreateExternalTableExecute(Execute, expression ?? Expression);
			// Links the copy to this node, with the given token source when there is one.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both members go through the replacer, so the keyword token can be replaced here,
			// unlike in Copy.
			return GPEmit.Instance.CreateExternalTableExecute(ctx.Apply(Execute), ctx.Apply(Expression));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<GPExternalTableExecute, Builder>
		{
			protected override GPExternalTableExecute CreateErrorNode(ref LocationInfo location)
			{
				return new GPExternalTableExecute(ref location);
			}

			protected override GPExternalTableExecute CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new GPExternalTableExecute(text);
			}

			public override Builder CreateBuilder(GPExternalTableExecute node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<GPExternalTableExecute>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(GPExternalTableExecute node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Execute);
				ctx.Write(node.Expression);
			}

			/// <summary>
			/// Execute is read before Expression, matching WriteChildren; any other order fails at
			/// the casts.
			/// </summary>
			protected override GPExternalTableExecute CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new GPExternalTableExecute((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<GPExternalTableExecute>
		{
			/// <summary>
			/// Holds either a value or a child builder for Expression.
			/// </summary>
			private Member<SqlExpr> expression;

			/// <summary>
			/// Only Expression is taken from origin; the keyword token returns through Origin.Copy
			/// in BuildImpl.
			/// </summary>
			public Builder(GPExternalTableExecute origin = null) : base(origin)
			{
				if (origin != null)
				{
					expression.Value = origin.Expression;
				}
			}

			public override int TypeId => GPConstants.ExternalTableExecute;

			public SqlExpr Expression
			{
				get => expression.Value;
				// Null is rejected, so this setter cannot clear the member.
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
			/// With an origin, the node is copied so the keyword token and tracking are kept.
			/// Otherwise GPEmit builds a new node with the builder's Comments.
			/// </summary>
			protected override GPExternalTableExecute BuildImpl()
			{
				if (Origin != null)
				{
					// If GetValue yields null, Copy keeps the origin's Expression.
					return Origin.Copy(expression.GetValue(), CopyTrackerToken);
				}
				try
				{
					return GPEmit.Instance.ExternalTableExecute(expression.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					// Only ArgumentNullException becomes a missing-member error; other exceptions
					// propagate unchanged.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
