/*
 * Represents an APPROXIMATE PERCENTILE_DISC expression as a syntax-tree node with two readonly
 * children, a keyword and a composite function call, exposed to generic traversal through two
 * ordered slots. The validating constructors reject null children and chain to protected ones that
 * assign the fields, while the error constructors build placeholder nodes from a location or raw
 * text. Copy, Replace and the nested Builder all produce new nodes through RSEmit instead of
 * changing this one. The Builder tracks only the function child, so the keyword is carried over
 * from an origin node, and the nested Serializer writes and reads both children in slot order.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
	// APPROXIMATE PERCENTILE_DISC(1 /* @pickups */) WITHIN GROUP (ORDER BY taxi.T.fare_amount + taxi.T.tip_amount)
	// APPROXIMATE PERCENTILE_DISC(@p) WITHIN GROUP (ORDER BY cost)
	[Category("Functions & Expressions", true, false)]
	public class RSApproximatePercentileDiscFunction : SqlExpr, IRSAst
	{
		/// <summary>
		/// Slot 0 and slot 1 respectively; both are set by the validating constructors, but error
		/// nodes leave them null.
		/// </summary>
		public readonly RSKeyword Approximate;
		public readonly Miberia.AnsiSql.AST.SqlCompositeFunction PercentileDisc;

		public const string NodeName = "ApproximatePercentileDiscFunction";
		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so null children are rejected
		/// before base construction; the ternary always yields approximate because validation
		/// either returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSApproximatePercentileDiscFunction(RSKeyword approximate, Miberia.AnsiSql.AST.SqlCompositeFunction percentileDisc) : this(MemberValidation(approximate, percentileDisc) ? approximate : null, percentileDisc, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(RSKeyword approximate, Miberia.AnsiSql.AST.SqlCompositeFunction percentileDisc)
		{
			// Approximate is checked first, so when both are null the exception names Approximate;
			// only when Approximate is set and PercentileDisc is null does it name PercentileDisc.
			string param = approximate == null ? "Approximate" : percentileDisc == null ? "PercentileDisc" : null;
			if (param != null)
			{
				throw new ArgumentNullException(param, "RSApproximatePercentileDiscFunction must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The int parameter only tells this non-validating overload apart from the internal one
		/// with the same two member types; the serializer rebuilds nodes through it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSApproximatePercentileDiscFunction(RSKeyword approximate, Miberia.AnsiSql.AST.SqlCompositeFunction percentileDisc, int __filler) : base(0)
		{
			// Reading the static field makes sure RSLanguageServices.InitToken has been evaluated
			// before a node of this type exists; the value itself is discarded.
			_ = InitToken;
			this.Approximate = approximate;
			this.PercentileDisc = percentileDisc;
		}
		[ExcludeFromCodeCoverage]
		internal RSApproximatePercentileDiscFunction(RSKeyword approximate, Miberia.AnsiSql.AST.SqlCompositeFunction percentileDisc, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(approximate, percentileDisc) ? approximate : null, percentileDisc)
		{
		}

		/// <summary>
		/// Keeps the source location and passes isError as false, so this is a normal node with
		/// position information.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSApproximatePercentileDiscFunction(ref LocationInfo locationInfo, RSKeyword approximate, Miberia.AnsiSql.AST.SqlCompositeFunction percentileDisc) : base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Approximate = approximate;
			this.PercentileDisc = percentileDisc;
		}
		[ExcludeFromCodeCoverage]
		protected RSApproximatePercentileDiscFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal RSApproximatePercentileDiscFunction(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node for a location, used by NodeFactory; both children stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal RSApproximatePercentileDiscFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected RSApproximatePercentileDiscFunction(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return RSConstants.ApproximatePercentileDiscFunction;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order must agree with SlotCount and with the serializer's write order: 0 is the
			// keyword, 1 the function.
			switch (index)
			{
				case 0: return slot.Fill(this.Approximate);
				case 1: return slot.Fill(this.PercentileDisc);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		protected override Precedence Precedence => Precedence.Primary; 

		[ExcludeFromCodeCoverage]
		public static Factory<RSApproximatePercentileDiscFunction, Builder> Factory
		{
			get
			{
				// Created on first access and then cached in the static factory field below.
				return factory ?? (factory = new RSApproximatePercentileDiscFunction.NodeFactory());
			}
		}

		/// <summary>
		/// A null percentileDisc keeps the current child, so Copy() with no arguments yields a new
		/// node with the same children; the keyword is always reused, and TrackCopy links the
		/// result to this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSApproximatePercentileDiscFunction Copy(Miberia.AnsiSql.AST.SqlCompositeFunction percentileDisc  = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			RSApproximatePercentileDiscFunction result = RSEmit.Instance.CreateApproximatePercentileDiscFunction(Approximate, percentileDisc  ?? PercentileDisc);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer before the node is rebuilt, so a replaced child
			// produces a fresh parent rather than an in-place change.
			return RSEmit.Instance.CreateApproximatePercentileDiscFunction(ctx.Apply(this.Approximate), ctx.Apply(this.PercentileDisc));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return RSLanguageServices.Instance;
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<RSApproximatePercentileDiscFunction>
		{
			/// <summary>
			/// Ties serialized records to this node type through the uniqueKey constant.
			/// </summary>
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(RSApproximatePercentileDiscFunction node, SerializerContext ctx)
			{
				ctx.Write(node.Approximate);
				ctx.Write(node.PercentileDisc);
			}

			protected override RSApproximatePercentileDiscFunction CreateObject(SerializerContext ctx)
			{
				// Reads happen in the order WriteChildren wrote them and go through the
				// constructor that skips null validation.
				return new RSApproximatePercentileDiscFunction((RSKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlCompositeFunction)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<RSApproximatePercentileDiscFunction, Builder>
		{
			protected override RSApproximatePercentileDiscFunction CreateErrorNode(ref LocationInfo location)
			{
				return new RSApproximatePercentileDiscFunction(ref location);
			}
			protected override RSApproximatePercentileDiscFunction CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSApproximatePercentileDiscFunction(text);
			}
			public override Builder CreateBuilder(RSApproximatePercentileDiscFunction node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<RSApproximatePercentileDiscFunction>
		{
			/// <summary>
			/// Only the function child is held here; the keyword comes from the origin on the copy
			/// path of BuildImpl.
			/// </summary>
			private Member<Miberia.AnsiSql.AST.SqlCompositeFunction> percentileDisc;

			public Builder(RSApproximatePercentileDiscFunction origin = null): base(origin)
			{
				if (origin != null)
				{
					this.percentileDisc.Value = origin.PercentileDisc;
				}
			}

			public override int TypeId { get { return RSConstants.ApproximatePercentileDiscFunction; } }
			/// <summary>
			/// The setter rejects null at assignment time rather than waiting for BuildImpl.
			/// </summary>
			public Miberia.AnsiSql.AST.SqlCompositeFunction PercentileDisc { get { return this.percentileDisc.Value; } set { this.percentileDisc.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PercentileDisc value can't be null."), this); } }
			public TBuilder GetPercentileDiscBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlCompositeFunction where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder<Miberia.AnsiSql.AST.SqlCompositeFunction, TNode, TBuilder>(factory, ref this.percentileDisc); }
			public Miberia.AnsiSql.AST.SqlCompositeFunction.Builder GetPercentileDiscBuilder() { return this.GetPercentileDiscBuilder(Miberia.AnsiSql.AST.SqlCompositeFunction.Factory); }
			public void SetPercentileDiscBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlCompositeFunction { this.percentileDisc.SetBuilder(builder, this); }
			public MemberProxy<Miberia.AnsiSql.AST.SqlCompositeFunction> GetPercentileDiscSlot() { return CreateMemberProxy<RSApproximatePercentileDiscFunction.Builder, Miberia.AnsiSql.AST.SqlCompositeFunction>(this, (RSApproximatePercentileDiscFunction.Builder b) => ref b.percentileDisc); }
			protected override RSApproximatePercentileDiscFunction BuildImpl()
			{
				// With an origin, Copy keeps the origin's keyword and records the copy under this
				// builder's tracker token.
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.percentileDisc.GetValue(), this.CopyTrackerToken);
				}

				// Without an origin, an ArgumentNullException from RSEmit is rewrapped as the
				// builder's missing-member exception.
				try
				{
					return RSEmit.Instance.ApproximatePercentileDiscFunction(this.percentileDisc.GetValue(), this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
		/// <summary>
		/// Hides the inherited factory field so this type caches its own NodeFactory.
		/// </summary>
		new private static NodeFactory factory;

		private const long uniqueKey = 639307997440519210;
		private static readonly Nil InitToken = RSLanguageServices.InitToken;
	}
}
