/*
 * Represents a TMSMMSG statement node: an optional leading point operator held by the base class,
 * the required Tmsmmsg keyword and an optional on/off keyword, both declared here as readonly
 * fields. The constructors check that the keyword is not null, and the nested Serializer writes
 * and reads the three children in slot order. The Builder keeps nullable flags for the two
 * optional parts and either copies an origin node or creates a new node through TdsEmit. Copy and
 * Replace build new nodes rather than altering this one.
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
	[GrammarElement("TMSMMSG", true, false)]
	public partial class TdsTmsmmsg : TdsStatWithPoint, IBteqAst
	{
		public readonly TdsKeyword Tmsmmsg;

		public readonly Option<TdsKeyword> OnOrOff;

		/// <summary>
		/// Returns true when tmsmmsg is present and throws ArgumentNullException naming NodeName
		/// otherwise. The internal constructors call it inside a conditional so the check runs
		/// before chaining; because a false result never occurs, point always passes through
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword tmsmmsg)
		{
			var param = tmsmmsg == null ? NodeName : null;
			return param == null ? true : throw new ArgumentNullException(param, "TdsTmsmmsg must not contain null members.");
		}

		[ExcludeFromCodeCoverage]
		internal TdsTmsmmsg(Option<TdsOperator> point, TdsKeyword tmsmmsg, Option<TdsKeyword> onOrOff) : this(MemberValidation(tmsmmsg) ? point : default, tmsmmsg, onOrOff, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsTmsmmsg(Option<TdsOperator> point, TdsKeyword tmsmmsg, Option<TdsKeyword> onOrOff, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tmsmmsg) ? point : default, tmsmmsg, onOrOff) { }

		/// <summary>
		/// The int parameter only separates this overload from the internal one. It skips the null
		/// check and is the form the serializer's CreateObject calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTmsmmsg(Option<TdsOperator> point, TdsKeyword tmsmmsg, Option<TdsKeyword> onOrOff, int __filler)
			: base(point, 0)
		{
			Tmsmmsg = tmsmmsg;
			OnOrOff = onOrOff;
		}

		[SuppressMessage("Ast Node Constructor", "AC0020:Ast Node Constructor must use Move pattern when have child initialization.", Justification = "Needed to specify location information.")]
		[ExcludeFromCodeCoverage]
		protected TdsTmsmmsg(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword tmsmmsg, Option<TdsKeyword> onOrOff)
			: base(ref locationInfo, point)
		{
			Tmsmmsg = tmsmmsg;
			OnOrOff = onOrOff;
		}

		/// <summary>
		/// Error-node constructors leave Tmsmmsg and OnOrOff unset. NodeFactory builds its error
		/// nodes from the location form, which always passes isError true, and from the text form.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTmsmmsg(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsTmsmmsg(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsTmsmmsg(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsTmsmmsg(PlainAtom node) : base(node)
		{
		}

		public const string NodeName = "Tmsmmsg";

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.Tmsmmsg; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the point operator, 1 the Tmsmmsg keyword and 2 the on/off keyword, which
			// matches SlotCount of 3. Any other index throws.
			switch (index)
			{
				case 0:
					return Point.Fill(ref slot);
				case 1:
					return slot.Fill(Tmsmmsg);
				case 2:
					return OnOrOff.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// Created on the first access to Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TdsTmsmmsg, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// The base-class copy hook only knows the point flag, so it passes null for on/off, which
		/// keeps that part unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource) => Copy(point, null, trackerTokenSource);
	}

	public partial class TdsTmsmmsg
	{
		/// <summary>
		/// A null flag keeps the current part, true puts in a fresh Point or OnOrOff token, and
		/// false empties it. The Tmsmmsg keyword is always kept. For example, Copy(point: true,
		/// onOrOff: false) gives a node with a new point operator and no on/off keyword, registered
		/// with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTmsmmsg Copy(bool? point = null, bool? onOrOff = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdsEmit.Instance.CreateTmsmmsg(
				point == null ? Point : point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : (Option<TdsOperator>)Option.Empty,
				Tmsmmsg,
				onOrOff == null ? OnOrOff : onOrOff.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.OnOrOff : (Option<TdsKeyword>)Option.Empty);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to each child and rebuilds the node in slot order.
			return TdsEmit.Instance.CreateTmsmmsg(ctx.Apply(Point), ctx.Apply(Tmsmmsg), ctx.Apply(OnOrOff));
		}
	}

	public partial class TdsTmsmmsg
	{
		/// <summary>
		/// Key this node type's serializer reports through its Key property.
		/// </summary>
		private const long uniqueKey = 639276723738817364L;

		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<TdsTmsmmsg>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order of point, keyword, then on/off must match the read order in
			/// CreateObject.
			/// </summary>
			protected override void WriteChildren(TdsTmsmmsg node, SerializerContext ctx)
			{
				node.Point.Serialize(ctx);
				ctx.Write(node.Tmsmmsg);
				node.OnOrOff.Serialize(ctx);
			}

			protected override TdsTmsmmsg CreateObject(SerializerContext ctx)
			{
				return new TdsTmsmmsg(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsKeyword>.Read(ctx), 0);
			}
		}
	}

	public partial class TdsTmsmmsg
	{
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTmsmmsg, Builder>
		{
			protected override TdsTmsmmsg CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTmsmmsg(ref location);
			}

			protected override TdsTmsmmsg CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTmsmmsg(text);
			}

			public override Builder CreateBuilder(TdsTmsmmsg node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTmsmmsg>
		{
			/// <summary>
			/// Flags are set to true only for parts that origin has; parts it lacks stay null and
			/// are therefore kept by Copy. An origin with only on/off present gives point null and
			/// onOrOff true.
			/// </summary>
			public Builder(TdsTmsmmsg origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.Point.HasValue)
					{
						point = origin.Point.HasValue;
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
				get { return TdsConstants.Tmsmmsg; }
			}

			public bool? Point
			{
				get { return point; }
				set { point = value; SetModified(); }
			}

			private bool? onOrOff;

			public bool? OnOrOff
			{
				get { return onOrOff; }
				set { onOrOff = value; SetModified(); }
			}

			/// <summary>
			/// With an origin, the stored flags go to Copy with the copy-tracker token. Otherwise
			/// TdsEmit creates the node from the flags and comments, and any ArgumentNullException
			/// is rethrown as the missing-member exception.
			/// </summary>
			protected override TdsTmsmmsg BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(point, onOrOff, CopyTrackerToken);
				}

				try
				{
					return TdsEmit.Instance.Tmsmmsg(point, onOrOff, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
