/*
 * Represents a TITLES statement node in the script syntax tree. It holds an optional leading point
 * operator, an optional SET keyword, the required Titles keyword and an optional on/off keyword;
 * all but Titles are passed to and read from the base class. Nodes come from three places: the
 * constructors, which check that Titles is not null; the nested Serializer, which reads children
 * back in the order it wrote them; and the Builder, which keeps nullable flags for the optional
 * parts. The Builder either copies an origin node or asks TdsEmit for a new one. Changes go
 * through Copy or Replace, which return new nodes because every child field is readonly.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
	[Category("BTEQ", true, false)]
	[GrammarElement("TITLES", true, false)]
	public partial class TdsTitles : TdsStatWithOnOrOFF, ITdsScriptTopLevelStatement
	{
		/// <summary>
		/// Returns true when titles is present and throws ArgumentNullException naming NodeName
		/// otherwise. When it returns at all it returns true, so the constructors call it inside a
		/// conditional to run the check before chaining, and the conditional always passes point
		/// through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword titles)
		{
			var param = titles == null ? NodeName : null;
			return param == null ? true : throw new ArgumentNullException(param, "TdsTitles must not contain null members.");
		}

		[ExcludeFromCodeCoverage]
		internal TdsTitles(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword titles, Option<TdsKeyword> onOrOff) : this(MemberValidation(titles) ? point : default, set, titles, onOrOff, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsTitles(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword titles, Option<TdsKeyword> onOrOff, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(titles) ? point : default, set, titles, onOrOff) { }

		/// <summary>
		/// The int parameter only separates this overload from the internal one with the same
		/// leading parameters. This overload does no null check, and the serializer's CreateObject
		/// calls it directly, so a node read from a stream is not validated again.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTitles(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword titles, Option<TdsKeyword> onOrOff, int __filler)
			: base(point, set, onOrOff, 0)
		{
			Titles = titles;
		}

		[SuppressMessage("Ast Node Constructor", "AC0020:Ast Node Constructor must use Move pattern when have child initialization.", Justification = "Needed to specify location information.")]
		[ExcludeFromCodeCoverage]
		protected TdsTitles(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword titles, Option<TdsKeyword> onOrOff)
			: base(ref locationInfo, point, set, onOrOff)
		{
			Titles = titles;
		}

		/// <summary>
		/// Error-node constructors leave every child unset. NodeFactory's CreateErrorNode overloads
		/// use the location and text forms, and the location form always passes isError true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTitles(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsTitles(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsTitles(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsTitles(PlainAtom node) : base(node)
		{
		}

		public const string NodeName = "Titles";

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.Titles; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes follow source order: 0 point, 1 set, 2 titles, 3 on/off, which matches
			// SlotCount of 4. Optional children fill their slot through Option.Fill, and any other
			// index throws.
			switch (index)
			{
				case 0:
					return Point.Fill(ref slot);
				case 1:
					return Set.Fill(ref slot);
				case 2:
					return slot.Fill(Titles);
				case 3:
					return OnOrOff.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		[After("Set")]
		public readonly TdsKeyword Titles;

		/// <summary>
		/// Created on the first access to Factory and reused by every later access.
		/// </summary>
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TdsTitles, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// The base-class copy hooks forward to Copy and pass null for the parts their level does
		/// not know about, so those parts stay as they are in this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(bool? point, bool? set, bool? onOrOff, ICopyTrackerTokenSource trackerTokenSource) => Copy(point, set, onOrOff, trackerTokenSource);

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource) => Copy(point, set, null, trackerTokenSource);

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource) => Copy(point, null, null, trackerTokenSource);
	}

	public partial class TdsTitles
	{
		/// <summary>
		/// Each flag controls one part: null keeps this node's value, true puts in a fresh Point,
		/// Set or OnOrOff token, and false empties it. Titles is always carried over. For example,
		/// Copy(set: false) on a node with SET gives a node with the same point and on/off but no
		/// SET. The new node is registered through TrackCopy with the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTitles Copy(bool? point = null, bool? set = null, bool? onOrOff = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdsEmit.Instance.CreateTitles(
				point == null ? Point : point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : (Option<TdsOperator>)Option.Empty,
				set == null ? Set : set.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : (Option<TdsKeyword>)Option.Empty,
				Titles,
				onOrOff == null ? OnOrOff : onOrOff.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.OnOrOff : (Option<TdsKeyword>)Option.Empty);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTitles(ctx.Apply(Point), ctx.Apply(Set), ctx.Apply(Titles), ctx.Apply(OnOrOff));
		}
	}

	public partial class TdsTitles
	{
		/// <summary>
		/// Key this node type's serializer reports through its Key property.
		/// </summary>
		private const long uniqueKey = 639276723738815941L;

		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<TdsTitles>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Children are written in slot order. CreateObject reads them back in exactly this
			/// order, so changing one without the other would misread the stream.
			/// </summary>
			protected override void WriteChildren(TdsTitles node, SerializerContext ctx)
			{
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write(node.Titles);
				node.OnOrOff.Serialize(ctx);
			}

			protected override TdsTitles CreateObject(SerializerContext ctx)
			{
				return new TdsTitles(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsKeyword>.Read(ctx), 0);
			}
		}
	}

	public partial class TdsTitles
	{
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTitles, Builder>
		{
			protected override TdsTitles CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTitles(ref location);
			}

			protected override TdsTitles CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTitles(text);
			}

			public override Builder CreateBuilder(TdsTitles node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTitles>
		{
			/// <summary>
			/// Only parts that are present in origin set their flag, to true. Absent parts leave
			/// the flag null, which Copy treats as keep, so an untouched builder rebuilds the
			/// origin's shape. For example, an origin with point present and SET absent gives point
			/// true and set null.
			/// </summary>
			public Builder(TdsTitles origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.Point.HasValue)
					{
						point = origin.Point.HasValue;
					}
					if (origin.Set.HasValue)
					{
						set = origin.Set.HasValue;
					}
					if (origin.OnOrOff.HasValue)
					{
						onOrOff = origin.OnOrOff.HasValue;
					}
				}
			}

			private bool? point;

			public override int TypeId
			{
				get { return TdsConstants.Titles; }
			}

			public bool? Point
			{
				get { return point; }
				set { point = value; SetModified(); }
			}

			private bool? set;

			public bool? Set
			{
				get { return set; }
				set { set = value; SetModified(); }
			}

			private bool? onOrOff;

			public bool? OnOrOff
			{
				get { return onOrOff; }
				set { onOrOff = value; SetModified(); }
			}

			/// <summary>
			/// With an origin, the builder copies it using the stored flags and the copy-tracker
			/// token. Without one, it asks TdsEmit for a new node from the flags and the collected
			/// comments, and turns an ArgumentNullException into the base class's missing-member
			/// exception.
			/// </summary>
			protected override TdsTitles BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(point, set, onOrOff, CopyTrackerToken);
				}

				try
				{
					return TdsEmit.Instance.Titles(point, set, onOrOff, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
