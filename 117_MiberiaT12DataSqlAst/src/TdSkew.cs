/*
 * An immutable syntax-tree node that holds a skew keyword, an equals operator, an expression and
 * an optional percent keyword. The public constructors reject a null keyword, operator or
 * expression, while the int-marked constructor used by deserialization stores them unchecked. The
 * four children are exposed through ordered slots, and the serializer, Replace and Copy all reuse
 * that order. The nested Builder keeps the expression in a Member wrapper that can hold either a
 * node or a nested builder, plus a tri-state percent flag. It builds either by copying its origin
 * or by emitting a new node through TdEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdSkew : TdCompound
	{
		public readonly TdKeyword Skew;
		public readonly SqlOperator Equal;
		public readonly SqlExpr Expression;
		/// <summary>
		/// An empty Option when no percent keyword is present. It is filled and serialized through
		/// its own Fill and Serialize calls rather than the slot and context writers.
		/// </summary>
		public readonly Zenletia.Common.AST.Option<SqlKeyword> Percent;
		public const string NodeName = "Skew";


		/// <summary>
		/// MemberValidation runs inside the conditional because an initializer cannot hold
		/// statements. It throws on the first null member or returns true, so skew passes through
		/// unchanged.
		/// </summary>
		[SuppressMessage ("Microsoft.Performance", "CA1801", Justification = "Ignoring unused 'validate' parameter; we can't check for null alone because this is a class.")]
		[ExcludeFromCodeCoverage ()]
		internal TdSkew (
			TdKeyword skew,
			SqlOperator equal,
			SqlExpr expression,
			Zenletia.Common.AST.Option<SqlKeyword> percent)
			: this (MemberValidation (skew, equal, expression) ? skew : null, equal, expression, percent, 0)
		{
		}
		/// <summary>
		/// Checks skew, equal and expression in that order and reports the first null one. A null
		/// skew is reported under NodeName, which is "Skew". Percent is optional and not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation (
			TdKeyword skew,
			SqlOperator equal,
			SqlExpr expression)
		{
			var argumentName =
				skew == null ? NodeName :
				equal == null ? "Equal" :
				expression == null ? "Expression" :
				 null;
			if (argumentName != null)
				throw new ArgumentNullException (argumentName, "TdSkew must not contain null members.");
			return true;
		}
		/// <summary>
		/// Stores the members unchecked. The int only separates this signature from the validating
		/// overload, and the deserializer passes 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage ("Microsoft.Usage", "CA1801", Justification = "Ignoring __filler parameter (only used to prevent infinite recursion'")]
		protected TdSkew (
			TdKeyword skew,
			SqlOperator equal,
			SqlExpr expression,
			Zenletia.Common.AST.Option<SqlKeyword> percent,
			int __filler)
			: base (0)
		{
			this.Skew = skew;;
			this.Equal = equal;;
			this.Expression = expression;;
			this.Percent = percent;;
		}

		/// <summary>
		/// Validates like the plain constructor and also records the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdSkew (
			TdKeyword skew,
			SqlOperator equal,
			SqlExpr expression,
			Zenletia.Common.AST.Option<SqlKeyword> percent,
			ref LocationInfo locationInfo)
			: this (ref locationInfo, MemberValidation (skew, equal, expression) ? skew : null, equal, expression, percent)
		{
		}
		[ExcludeFromCodeCoverage]
		protected TdSkew (ref LocationInfo locationInfo,
			TdKeyword skew,
			SqlOperator equal,
			SqlExpr expression,
			Zenletia.Common.AST.Option<SqlKeyword> percent)
			: base (ref locationInfo, false)
		{
			this.Skew = skew;;
			this.Equal = equal;;
			this.Expression = expression;;
			this.Percent = percent;;
		}

		/// <summary>
		/// These error-node constructors leave all four members at their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSkew (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal TdSkew (Sequence<PlainAtom> text) : base (text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal TdSkew (ref LocationInfo locationInfo) : base (ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdSkew (PlainAtom node) : base (node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.Skew; }
		}

		/// <summary>
		/// Slot order is 0 skew keyword, 1 equals operator, 2 expression and 3 the optional percent
		/// keyword. It must agree with SlotCount 4, and any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot (int index, ref Slot slot)
		{
			switch (index) {
				case 0: return slot.Fill (Skew); 
				case 1: return slot.Fill (Equal); 
				case 2: return slot.Fill (Expression); 
				case 3: return Percent.Fill (ref slot); 
				default: throw new ArgumentException ("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		/// <summary>
		/// Created lazily by the Factory getter and reused afterwards.
		/// </summary>
		static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		public static Factory<TdSkew, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory ()); }
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdSkew, Builder>
		{
			protected override TdSkew CreateErrorNode (ref LocationInfo location)
			{
				return new TdSkew (ref location);
			}
			protected override TdSkew CreateErrorNode (Sequence<PlainAtom> text)
			{
				return new TdSkew (text);
			}
			public override Builder CreateBuilder (TdSkew node)
			{
				return new Builder (node);
			}
		}

		/// <summary>
		/// A null expression keeps the current one, so Copy cannot clear it. Percent is tri-state:
		/// null keeps it, true inserts the PERCENT keyword and false removes it. For example,
		/// Copy(percent: true) on a node without percent returns one with the keyword and the same
		/// expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdSkew Copy (
			SqlExpr expression = null,
			bool? percent = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = TdEmit.Instance.CreateSkew (
				Skew,
				Equal,
				expression ?? Expression,
				percent.HasValue ? (percent.Value ? (Zenletia.Common.AST.Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Percent : Zenletia.Common.AST.Option.Empty) : Percent);
			TrackCopy (newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Passes each child through the replacer context and emits a new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace (ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateSkew (
				ctx.Apply (Skew),
				ctx.Apply (Equal),
				ctx.Apply (Expression),
				ctx.Apply (Percent));
		}

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<TdSkew>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject below.
			/// </summary>
			protected override void WriteChildren (TdSkew node, SerializerContext ctx)
			{
				ctx.Write (node.Skew);
				ctx.Write (node.Equal);
				ctx.Write (node.Expression);
				node.Percent.Serialize (ctx);
			}

			/// <summary>
			/// The trailing 0 selects the non-validating constructor for the deserialized members.
			/// </summary>
			protected override TdSkew CreateObject (SerializerContext ctx)
			{
				return new TdSkew (
					(TdKeyword)ctx.Read (),
					(SqlOperator)ctx.Read (),
					(SqlExpr)ctx.Read (),
					Zenletia.Common.AST.Option<SqlKeyword>.Read (ctx), 0);
			}

		}
		const long uniqueKey = 639276723623537066L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdSkew>
		{
			/// <summary>
			/// Seeded from the origin's expression so BuildImpl can hand it to Copy. It can also
			/// hold a nested builder that produces the expression.
			/// </summary>
			Member<SqlExpr> expression;

			/// <summary>
			/// The percent flag becomes true only when the origin has the keyword. Otherwise it
			/// stays null, which Copy treats as keeping the origin's option.
			/// </summary>
			public Builder (TdSkew origin = null) : base (origin)
			{
				if (origin != null) {
					expression.Value = origin.Expression;;
					if (origin.Percent.HasValue) {
						this.percent = origin.Percent.HasValue;
					}
				}
			}

			public override int TypeId { get { return TdConstants.Skew; } }

			public SqlExpr Expression {
				get { return expression.Value; }

				// Rejects null before storing the value through the Member wrapper.
				set { expression.SetValue(value ?? throw new ArgumentNullException("value", "Expression value can't be null."), this); }
			}

			/// <summary>
			/// Passes the expression member by reference to the shared GetBuilder helper, which
			/// uses the factory's node and builder types.
			/// </summary>
			public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.expression);

			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
				=> expression.SetBuilder(builder, this);

			/// <summary>
			/// The lambda returns the field by reference, so the proxy works on the builder's own
			/// expression member.
			/// </summary>
			public MemberProxy<SqlExpr> GetExpressionSlot()
				=> CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.expression);
			bool? percent = null;
			public bool? Percent {
				get {
					return percent;
				}
				set {
					percent = value;
					SetModified ();
				}
			}

			/// <summary>
			/// expression.GetValue resolves the member to a node. With an origin, Copy receives it
			/// along with the percent flag and the tracker token, and a null expression falls back
			/// to the origin's. Without an origin, TdEmit.Skew receives it directly, and an
			/// ArgumentNullException from it is rethrown as a missing-member error.
			/// </summary>
			protected override TdSkew BuildImpl ()
			{
				if (Origin != null) {
					return Origin.Copy (
						expression.GetValue (), 
						percent,
						CopyTrackerToken);
				}
				try {
					return TdEmit.Instance.Skew (
						expression.GetValue (), 
						percent,
						Comments);
				} catch (ArgumentNullException e) {
					throw GetMissingMemberException (e);
				}
			}
		}
	}
}
