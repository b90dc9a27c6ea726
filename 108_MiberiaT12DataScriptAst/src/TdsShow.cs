/*
 * Holds the SHOW statement node: an optional point operator, kept by the TdsStatWithPoint base,
 * followed by the SHOW keyword. Its language category comes from the elements context, not from
 * its children. Nodes are emitted through TdsEmit by Copy, Replace and the nested Builder, and
 * that Builder can only change whether the point is present. The nested Serializer writes Point
 * and then Show, and reads them back in that order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Node with the definition of the Beteq grammar element SHOW.
	/// </summary>
	[GrammarElement("SHOW", true, false)]
	public class TdsShow : TdsStatWithPoint, IBteqAst, IDynamicCategory
	{
		/// <summary>
		/// Public child: show. Check the definition of <see cref="TdsShow"/> for details.
		/// </summary>
		public readonly TdsKeyword Show;

		/// <summary>
		/// Name of this element on text.
		/// </summary>
		public const string NodeName = "Show";

		/// <summary>
		/// Created on the first read of Factory and cached here.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned as the Serializer's Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723738774606;

		public string GetCategory(IElementsContext elementsContext)
		{
			return ScriptLanguageCategoryResolver.GetLanguageCategory(elementsContext);
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword show)
		{
			// NodeName is the parameter name reported for a null keyword.
			string errorMsg = (show == null) ? NodeName : null;
			if (errorMsg != null)
			{
				throw new ArgumentNullException(errorMsg, "TdsShow must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		internal TdsShow(Option<TdsOperator> point, TdsKeyword show) : this(MemberValidation(show) ? point : default, show, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsShow(Option<TdsOperator> point, TdsKeyword show, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(show) ? point : default, show) { }

		[ExcludeFromCodeCoverage]
		protected TdsShow(Option<TdsOperator> point, TdsKeyword show, int __filler)
			: base(point, 0)
		{
			Show = show;
		}

		[ExcludeFromCodeCoverage]
		protected TdsShow(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword show)
			: base(ref locationInfo, point)
		{
			Show = show;
		}

		[ExcludeFromCodeCoverage]
		protected TdsShow(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsShow(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsShow(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsShow(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.Show;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is Point and slot 1 is Show, matching SlotCount 2 and the Serializer's write
			// order.
			if (index == 0)
			{
				return Point.Fill(ref slot);
			}
			if (index == 1)
			{
				return slot.Fill(Show);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<TdsShow, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(point, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public TdsShow Copy(bool? point = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null point keeps the current Point, true sets a new point operator, and false
			// clears it with Option.Empty. The Show keyword is always reused.
			TdsShow result = TdsEmit.Instance.CreateShow(point.HasValue ? (point.Value ? ((Option<TdsOperator>)(TdsOperator)Operator.Point) : Option.Empty) : Point, Show);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both children go through the replacer, and the result is a new node.
			return TdsEmit.Instance.CreateShow(ctx.Apply<TdsOperator>(Point), ctx.Apply<TdsKeyword>(Show));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsShow, Builder>
		{
			protected override TdsShow CreateErrorNode(ref LocationInfo location)
			{
				return new TdsShow(ref location);
			}

			protected override TdsShow CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsShow(text);
			}

			public override Builder CreateBuilder(TdsShow node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsShow>
		{
			public override long Key => TdsShow.uniqueKey;

			protected override void WriteChildren(TdsShow node, SerializerContext ctx)
			{
				node.Point.Serialize(ctx);
				ctx.Write(node.Show);
			}

			protected override TdsShow CreateObject(SerializerContext ctx)
			{
				// Reads Point and then Show, matching the write order above.
				return new TdsShow(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsShow>
		{
			/// <summary>
			/// Three states: null keeps the origin's point, true adds a point and false removes it.
			/// </summary>
			private bool? point;

			public Builder(TdsShow origin = null)
				: base(origin)
			{
				// Only a present Point is carried over, as true. An origin without Point leaves
				// point null, which Copy reads as "keep". Example: the origin has a point and
				// nothing is edited, so point is true and the copy gets a new point operator.
				if (origin != null && origin.Point.HasValue)
				{
					point = origin.Point.HasValue;
				}
			}

			public override int TypeId => TdsConstants.Show;

			public bool? Point
			{
				get
				{
					return point;
				}
				set
				{
					point = value;
					SetModified();
				}
			}

			protected override TdsShow BuildImpl()
			{
				if (base.Origin != null)
				{
					// With an origin, the point state is the only edit passed on. Show comes from
					// the origin.
					return base.Origin.Copy(point, base.CopyTrackerToken);
				}
				try
				{
					// Without an origin, point and the builder's Comments are the only inputs
					// given to TdsEmit.Show.
					return TdsEmit.Instance.Show(point, base.Comments);
				}
				catch (ArgumentNullException innerException)
				{
					throw GetMissingMemberException(innerException);
				}
			}
		}
	}
}
