/*
 * Defines a syntax tree node made of a required Description keyword followed by a required literal
 * expression. Both members are checked for null in the internal constructors and exposed to
 * traversal as two slots. Copy, Replace and the Builder make new nodes through TdsEmit.Instance,
 * and only the literal can be changed through Copy or the Builder; the keyword is carried over
 * from the source node. A nested Serializer writes and reads the keyword and the literal in that
 * order, under its own type key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using SysUrnId = System.String;

namespace Miberia.T12Data.Script.Ast
{
	[ExcludeFromCodeCoverage]
	public class TdsTptDescription: TdsCompound, ITptAst
	{
		public readonly TdsKeyword Description;
		public readonly TdsLiteralExpr LiteralDescription;

		public const string NodeName = "TptDescription";
		static NodeFactory factory;
		private const long uniqueKey = 639276723739172958;

		/// <summary>
		/// Validation runs as the arguments for the chained constructor are evaluated; the trailing
		/// 0 selects the overload that sets fields without checking.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptDescription(TdsKeyword description, TdsLiteralExpr literalDescription)
		: this(
			description: MemberValidation(description, literalDescription)?description: default,
			literalDescription: literalDescription, 0) {}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsKeyword description, TdsLiteralExpr literalDescription)
		{
			// The keyword is checked first, so when both members are null the exception names
			// Description.
			var error = description == null? "Description":
				         literalDescription == null? "LiteralDescription":
				default;
			if (error != default)
				throw new ArgumentNullException(error, "TdsTptDescription must not contain null members.");

			return true;
		}

		
		/// <summary>
		/// The unused int only gives this overload its own signature; the serializer uses it to
		/// skip validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptDescription(TdsKeyword description, TdsLiteralExpr literalDescription, int __filler)
		: base(0)
		{
			Description = description;
			LiteralDescription = literalDescription;
		}
		[ExcludeFromCodeCoverage]
		internal TdsTptDescription(TdsKeyword description, TdsLiteralExpr literalDescription, ref LocationInfo locationInfo)
		: this(
			ref locationInfo,
			MemberValidation(description, literalDescription)?description: default,
			literalDescription) {}

		[ExcludeFromCodeCoverage]
		protected TdsTptDescription(ref LocationInfo locationInfo, TdsKeyword description, TdsLiteralExpr literalDescription)
		: base(ref locationInfo, false)
		{
			Description = description;
			LiteralDescription = literalDescription;
		}

		/// <summary>
		/// The constructors from here to the end of the group build error or raw-text nodes with
		/// both members unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptDescription(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal TdsTptDescription(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal TdsTptDescription(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

		[ExcludeFromCodeCoverage]
		protected TdsTptDescription(PlainAtom node)
		: base(node) { }

		/* IAst Members */

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdsConstants.TptDescription;
			}
		}

		/// <summary>
		/// Slot 0 is the keyword and slot 1 the literal; SlotCount must match the indices handled
		/// here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(Description);
			else if (index == 1)
				return slot.Fill(LiteralDescription);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/* INode members */

		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptDescription, Builder> Factory => factory
			?? (factory = new NodeFactory());

		/// <summary>
		/// Has no parameter for the keyword, so the copy always reuses Description; a null
		/// literalDescription keeps the current literal.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTptDescription Copy(TdsLiteralExpr literalDescription = null, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var node = TdsEmit.Instance.CreateTptDescription(
				description: Description,
				literalDescription:
					literalDescription ?? LiteralDescription);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTptDescription(
				description: ctx.Apply(Description),
				literalDescription: ctx.Apply(LiteralDescription));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptDescription, Builder>
		{
			protected override TdsTptDescription CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptDescription(ref location);
			}

			protected override TdsTptDescription CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTptDescription(text);
			}

			public override Builder CreateBuilder(TdsTptDescription node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTptDescription>
		{			
			public override long Key => uniqueKey;

			/// <summary>
			/// The keyword is written before the literal, and CreateObject reads them back in the
			/// same left-to-right order.
			/// </summary>
			protected override void WriteChildren(TdsTptDescription node, SerializerContext ctx)
			{
				ctx.Write(node.Description);
				ctx.Write(node.LiteralDescription);
			}

			protected override TdsTptDescription CreateObject(SerializerContext ctx)
			{
				return new TdsTptDescription(
					description: (TdsKeyword)ctx.Read(),
					literalDescription: (TdsLiteralExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TdsTptDescription>
		{
			/// <summary>
			/// The builder tracks only the literal, since the keyword cannot be changed through it.
			/// </summary>
			Member<TdsLiteralExpr> literalDescription;

			public Builder(TdsTptDescription origin = null): base(origin)
			{
				if (origin != null)
				{
					literalDescription.Value = origin.LiteralDescription;
				}
			}

			public override int TypeId => TdsConstants.TptDescription;

			public TdsLiteralExpr LiteralDescription 
			{ 
				get 
				{ return literalDescription.Value; }
				// Null is rejected, so only a literal that was never set can be missing at build
				// time.
				set
				{ literalDescription.SetValue(value ?? throw new ArgumentNullException(nameof(value), "LiteralDescription value can't be null."), this); }
			}

			/// <summary>
			/// Returns a child builder for the literal made by the given factory, and links it to
			/// this builder's member.
			/// </summary>
			public TBuilder GetLiteralDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ return ((IBaseBuilder)this).GetBuilder(factory, ref literalDescription); }
			public void SetLiteralDescriptionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsLiteralExpr
			{ literalDescription.SetBuilder(builder, this); }

			public MemberProxy<TdsLiteralExpr> GetLiteralDescriptionSlot() { 
				return CreateMemberProxy<Builder, TdsLiteralExpr>(this, m => ref m.literalDescription); }

			/// <summary>
			/// With an origin, Copy keeps its Description keyword; without one, the node is emitted
			/// from the literal and this builder's comments alone.
			/// </summary>
			protected override TdsTptDescription BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						literalDescription: literalDescription.GetValue(),
						trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try { return TdsEmit.Instance.TptDescription(
						literalDescription: literalDescription.GetValue(),
						comments: Comments); }
					catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
				}
			}
		}
	}
}
