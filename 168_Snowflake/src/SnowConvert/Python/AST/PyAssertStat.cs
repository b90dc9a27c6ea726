/*
 * Defines the syntax-tree node for a Python assert statement. It holds the assert keyword, the
 * tested expression and an optional comma-led expression, and exposes them as three ordered slots
 * for generic traversal. Checked constructors reject null members, while error constructors build
 * placeholder nodes from a location or raw text. Copy, Replace and Builder.BuildImpl make new
 * nodes through PyEmit.Instance; Copy and BuildImpl both keep the original assert keyword. A
 * MEF-exported serializer writes the children in slot order and reads them back in that same
 * order.
 */
using System;
using System.CodeDom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Serializer = Zenletia.Common.Serialization.Serializer;
using SerializerContext = Zenletia.Common.Serialization.SerializerContext;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Python.AST
{
	/// <summary>
	/// Represents assert_stat Python node
	/// </summary>
	public class PyAssertStat : PySmallStat
	{
		/// <summary>
		/// The keyword token. The Builder has no member for it, so any node built from an origin
		/// reuses the origin's token.
		/// </summary>
		public readonly PyKeyword @Assert;
		public readonly PyExpr @Expr;
		/// <summary>
		/// Optional: an assert with no trailing comma part holds an Option without a value, and the
		/// node itself is not left null.
		/// </summary>
		public readonly Option<PyCommaExpr> @CommaExpr;
		/// <summary>
		/// The node name of PyAssertStat
		/// </summary>
		public const string NodeName = "AssertStat";

		[SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1008:OpeningParenthesisMustBeSpacedCorrectly", Justification = "goes against StyleCop.CSharp.ReadabilityRules reason")]
		private static new Factory501 factory;
		/// <summary>
		/// Returned as the serializer's Key to tag this node type in serialized data. It must stay
		/// unique among node serializers.
		/// </summary>
		private const long uniqueKey = 638309936253373070L;
		public override string GetName()
		{
			// Takes the name from the asserted expression; an error node has none and gets null.
			return this.Expr?.GetName();
		}

		#region Constructors

		/// <summary>
		/// C# allows only expressions in a constructor initializer. MemberValidation is therefore
		/// called inside the ternary so that the null checks run before chaining. Its false branch
		/// is never reached, because the method either returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyAssertStat(PyKeyword assert, PyExpr expr, Option<PyCommaExpr> commaExpr)
			: this(
				  MemberValidation(assert, expr) ? assert : null,
				  expr,
				  commaExpr,
				  0
			)
		{
        }

        /// <summary>
        /// Checks only the two required members. commaExpr is optional and is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword assert, PyExpr expr)
        {
			if (assert == null) { throw new System.ArgumentNullException(nameof(Assert), "PyAssertStat must not contain null members."); }
			if (expr == null) { throw new System.ArgumentNullException(nameof(Expr), "PyAssertStat must not contain null members."); }

            return true;
        }

        /// <summary>
        /// The unused int parameter gives this unchecked overload a different signature from the
        /// checked internal one. The serializer uses it to skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected PyAssertStat(PyKeyword assert, PyExpr expr, Option<PyCommaExpr> commaExpr, int __filler)
			: base(0)
		{
			this.Assert = assert;
			this.Expr = expr;
			this.CommaExpr = commaExpr;
		}

		/// <summary>
		/// Same validation-then-chain pattern as above, but the node also records its source
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyAssertStat(PyKeyword assert, PyExpr expr, Option<PyCommaExpr> commaExpr, 
			ref LocationInfo locationInfo)
			: this(
				  ref locationInfo,
				  MemberValidation(assert, expr) ? assert : null, 
				  expr, 
				  commaExpr
			)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyAssertStat(
			ref LocationInfo locationInfo,
			PyKeyword assert, PyExpr expr, Option<PyCommaExpr> commaExpr
		)
			: base(ref locationInfo, false)
		{
			this.Assert = assert;
			this.Expr = expr;
			this.CommaExpr = commaExpr;
		}

		/// <summary>
		/// Error and placeholder constructors assign no members, so Assert and Expr stay null on
		/// such nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyAssertStat(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			return;
		}

		[ExcludeFromCodeCoverage]
		protected internal PyAssertStat(Sequence<PlainAtom> text)
			: base(text)
		{
			return;
		}

		[ExcludeFromCodeCoverage]
		protected internal PyAssertStat(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			return;
		}

		[ExcludeFromCodeCoverage]
		protected PyAssertStat(PlainAtom node)
			: base(node)
		{
			return;
		}
		#endregion Constructors


		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PyConstants.AssertStat; }
		}

		/// <summary>
		/// Index order 0, 1, 2 must match SlotCount and the order of WriteChildren. Any other index
		/// throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Assert);
				case 1: return slot.Fill(this.Expr);
				case 2: return this.CommaExpr.Fill(ref slot);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}


		/// <summary>
		/// Created on first access and cached in the static field afterward.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Zenletia.Common.AST.Factory<PyAssertStat, Builder> Factory
		{
			get { return factory ?? (factory = new Factory501()); }
		}

		/// <summary>
		/// A null expr or commaExpr keeps the current member, and a non-null one replaces it. The
		/// assert keyword is always carried over. TrackCopy links the new node to this one through
		/// the optional tracker source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyAssertStat Copy(
			PyExpr expr = null,
			Option<PyCommaExpr>? commaExpr = null,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			PyAssertStat copy = PyEmit.Instance.CreateAssertStat(
				this.Assert,
				expr ?? this.Expr,
				commaExpr != null ? commaExpr.Value : this.CommaExpr
			);
			base.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Unlike Copy, this passes every child, including the keyword, through the replacer
		/// context.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateAssertStat(
				ctx.Apply(this.Assert),
				ctx.Apply(this.Expr),
				ctx.Apply(this.CommaExpr)
			);
		}

		[ExcludeFromCodeCoverage]
		private class Factory501 : Zenletia.Common.AST.Factory<PyAssertStat, Builder>
		{
			protected override PyAssertStat CreateErrorNode(ref LocationInfo location)
			{
				return new PyAssertStat(ref location);
			}

			protected override PyAssertStat CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyAssertStat(text);
			}

			public override Builder CreateBuilder(PyAssertStat node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// MEF exports this as an ISerializerDelegate so that composition can discover it without
		/// explicit registration.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<PyAssertStat>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(PyAssertStat node, SerializerContext ctx)
			{
				ctx.Write(node.Assert);
				ctx.Write(node.Expr);
				node.CommaExpr.Serialize(ctx);
			}

			/// <summary>
			/// Reads must follow the write order: keyword, expression, then the option.
			/// </summary>
			protected override PyAssertStat CreateObject(SerializerContext ctx)
			{
				return new PyAssertStat(
					(PyKeyword)ctx.Read(),
					(PyExpr)ctx.Read(),
					Option<PyCommaExpr>.Read(ctx),
					0
				);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<PyAssertStat>
		{
			/// <summary>
			/// Seeds the editable members from origin. The comma part is copied only when it is
			/// present.
			/// </summary>
			public Builder(PyAssertStat origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.expr.Value = origin.Expr;
					if(origin.CommaExpr.HasValue)
						this.commaExpr.Value = origin.CommaExpr.Value;
				}
			}

			public override int TypeId
			{
				get { return PyConstants.AssertStat; }
			}

			#region Expr
			private Member<PyExpr> expr;

			public PyExpr Expr
			{
				get
				{
					return this.expr.Value;
				}

				set
				{
					// Expr is required, so null is rejected here with ArgumentNullException
					// instead of failing later at build time.
					this.expr.SetValue(value ?? throw new ArgumentNullException(
						nameof(value),"Expr value can't be null."), this);
				}
			}

			/// <summary>
			/// Gets the Builder of the Expr slot.
			/// </summary>
			/// <typeparam name="TNode">The type of the expected node.</typeparam>
			/// <typeparam name="TBuilder">The type of the expected builder.</typeparam>
			/// <param name="factory">The factory used to create the Builder.</param>
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.expr);
			}

			/// <summary>
			/// Sets the Builder of the Expr slot.
			/// </summary>
			/// <typeparam name="TNode">The type of the node held by the builder.</typeparam>
			/// <param name="builder">The builder of the Expr slot.</param>
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)  where TNode : PyExpr
			{
				this.expr.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets the MemberProxy that exposes the Expr builder.
			/// </summary>
			public MemberProxy<PyExpr> GetExprSlot()
			{
				return CreateMemberProxy<Builder, PyExpr>(this, b => ref b.expr);
			}
			#endregion

			#region CommaExpr
			private Member<PyCommaExpr> commaExpr;

			public PyCommaExpr CommaExpr
			{
				get
				{
					return this.commaExpr.Value;
				}

				set
				{
					// Unlike Expr, null is accepted, since the comma part is optional.
					this.commaExpr.SetValue(value, this);
				}
			}

			/// <summary>
			/// Gets the Builder of the CommaExpr slot.
			/// </summary>
			/// <typeparam name="TNode">The type of the expected node.</typeparam>
			/// <typeparam name="TBuilder">The type of the expected builder.</typeparam>
			/// <param name="factory">The factory used to create the Builder.</param>
			public TBuilder GetCommaExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyCommaExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.commaExpr);
			}

			/// <summary>
			/// Sets the Builder of the CommaExpr slot.
			/// </summary>
			/// <typeparam name="TNode">The type of the node held by the builder.</typeparam>
			/// <param name="builder">The builder of the CommaExpr slot.</param>
			public void SetCommaExprBuilder<TNode>(IAstBuilder<TNode> builder)  where TNode : PyCommaExpr
			{
				this.commaExpr.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets the MemberProxy that exposes the CommaExpr builder.
			/// </summary>
			public MemberProxy<PyCommaExpr> GetCommaExprSlot()
			{
				return CreateMemberProxy<Builder, PyCommaExpr>(this, b => ref b.commaExpr);
			}
			#endregion


			/// <summary>
			/// With an origin, the result is a copy that keeps the origin's keyword. For each
			/// member, a pending child builder's output takes precedence over the stored value.
			/// </summary>
			protected override PyAssertStat BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						this.expr.GetValue(),
						this.commaExpr.Builder?.Build() ?? this.commaExpr.Value,
						this.CopyTrackerToken
					);
				}

				// An ArgumentNullException thrown while emitting a fresh node is rethrown as the
				// exception that GetMissingMemberException returns.
				try
				{
					return PyEmit.Instance.AssertStat(
						this.expr.GetValue(),
						this.commaExpr.Builder?.Build() ?? this.commaExpr.Value,
						this.Comments
					);
				}
				catch (System.ArgumentNullException argumentNullException)
				{
					throw GetMissingMemberException(argumentNullException);
				}
			}
		}

	}
}
