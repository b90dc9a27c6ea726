/*
 * Represents the LEFT SEMI join type as an immutable syntax node with two keyword children, Left
 * and Semi. The internal constructors check both members before chaining to the protected ones,
 * and the serializer uses the filler-argument constructor instead. GetSlot and SlotCount expose
 * the children in a fixed order for generic traversal. Copy, Replace and the nested Builder create
 * new instances through HvEmit, and a lazily created factory supplies error nodes and builders.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Hv.Sql.Ast
{
	public class HvLeftSemiJoin : SqlJoinType
	{
		public const string NodeName = "LeftSemiJoin";

		public override string GetPartialGrammarElement(IElementsContext context)
		{
			// The fragment is fixed text and depends neither on the context nor on the stored
			// keyword nodes.
			return @"LEFT SEMI";
		}

		#region Constructors

		/// <summary>
		/// The unused int parameter gives this overload a signature distinct from the two-argument
		/// internal one, so it assigns members without validation; the serializer calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvLeftSemiJoin(
			SqlKeyword left,
			HvKeyword semi, int __filler)
			: base(0)
		{
			_ = InitToken;
			Left = left;
			Semi = semi;
		}

		/// <summary>
		/// MemberValidation runs inside the chained call, before the base constructor; it either
		/// throws or returns true, so the conditional always forwards left unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvLeftSemiJoin(
			SqlKeyword left,
			HvKeyword semi) : this(MemberValidation(left, semi) ? left : null, semi, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword left, HvKeyword semi)
		{
			// Left is tested first, so when both are null the exception names Left.
			var aux = left == null ? "Left" : semi == null ? "Semi" : null;
			if(aux != null)
				throw new ArgumentNullException(aux, "HvLeftSemiJoin must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected HvLeftSemiJoin(
			ref LocationInfo locationInfo,
			SqlKeyword left,
			HvKeyword semi) : base(ref locationInfo, false)
		{
			_ = InitToken;
			Left = left;
			Semi = semi;
		}

		[ExcludeFromCodeCoverage]
		internal HvLeftSemiJoin(
			SqlKeyword left,
			HvKeyword semi,
			ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(left, semi) ? left : null, semi)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvLeftSemiJoin(
			ref LocationInfo locationInfo,
			bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		#endregion

		#region Error Constructors

		[ExcludeFromCodeCoverage]
		protected internal HvLeftSemiJoin(
			Sequence<PlainAtom> text) :
			base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal HvLeftSemiJoin(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		#endregion

		[ExcludeFromCodeCoverage]
		protected HvLeftSemiJoin(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return HvConstants.LeftSemiJoin; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is Left and slot 1 is Semi, which matches SlotCount of 2; any other index
			// throws.
			if(index == 0)
				return slot.Fill(Left);
			if(index == 1)
				return slot.Fill(Semi);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		public static Factory<HvLeftSemiJoin, HvLeftSemiJoin.Builder> Factory
		{
			// The factory is created on first access and cached in the static field for later
			// calls.
			get { return factory ?? (factory = new Factory891()); }
		}

		#region Copy

		[ExcludeFromCodeCoverage]
		public HvLeftSemiJoin Copy(
			ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// No member can be overridden here, so the copy reuses the same Left and Semi, and
			// TrackCopy then links it to the optional tracker source.
			var result = HvEmit.Instance.CreateLeftSemiJoin(
				Left, 
				Semi);

			TrackCopy(result, trackerTokenSource);
			
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child passes through the replacer context and a new node is emitted; this node
			// stays unchanged.
			return HvEmit.Instance.CreateLeftSemiJoin(ctx.Apply(Left), ctx.Apply(Semi));
		}

		#endregion

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return HvLanguageServices.Instance; } }

		static HvLeftSemiJoin()
		{
			InitToken = HvLanguageServices.InitToken;
		}

		public readonly SqlKeyword Left;
		public readonly HvKeyword Semi;
		private static readonly Nil InitToken;

		private static Factory891 factory;
		private const long uniqueKey = 637868223291335728L;

		[ExcludeFromCodeCoverage]
		private class Factory891 : Factory<HvLeftSemiJoin, HvLeftSemiJoin.Builder>
		{
			protected override HvLeftSemiJoin CreateErrorNode(ref LocationInfo location)
			{
				return new HvLeftSemiJoin(ref location);
			}

			protected override HvLeftSemiJoin CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvLeftSemiJoin(text);
			}

			public override HvLeftSemiJoin.Builder CreateBuilder(HvLeftSemiJoin node)
			{
				return new HvLeftSemiJoin.Builder(node);
			}
		}

		#region Serializer

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<HvLeftSemiJoin>
		{
			public override long Key { get { return HvLeftSemiJoin.uniqueKey; } }

			protected override void WriteChildren(HvLeftSemiJoin node, SerializerContext ctx)
			{
				// Children are written in slot order, and CreateObject reads them back in that
				// same order, so the two must change together.
				ctx.Write<SqlKeyword>(node.Left);
				ctx.Write<HvKeyword>(node.Semi);
			}

			protected override HvLeftSemiJoin CreateObject(SerializerContext ctx)
			{
				return new HvLeftSemiJoin(
					(SqlKeyword)ctx.Read(),
					(HvKeyword)ctx.Read(), 0);
			}

		}

		#endregion

		#region Builder

		[ExcludeFromCodeCoverage]
		new public class Builder : CompoundBuilder<HvLeftSemiJoin>
		{
			public Builder(HvLeftSemiJoin origin = default) : base(origin)
			{
			}

			public override int TypeId { get { return HvConstants.LeftSemiJoin; } }

			protected override HvLeftSemiJoin BuildImpl()
			{
				// With an origin the builder only copies it; otherwise an ArgumentNullException
				// from HvEmit is rethrown through GetMissingMemberException.
				if(Origin != null)
					return Origin.Copy(trackerTokenSource: CopyTrackerToken);
				try 
				{
					return HvEmit.Instance.LeftSemiJoin(
comments: Comments);
				}
				catch(ArgumentNullException e) 
				{
					throw GetMissingMemberException(e);
				}
			}
		}

		#endregion
	}
}
