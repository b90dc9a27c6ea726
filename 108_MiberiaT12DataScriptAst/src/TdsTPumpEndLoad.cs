/*
 * Defines a statement node made of an optional point operator followed by two keywords. The
 * internal constructors require both keywords but accept an empty point, while the protected
 * constructors and the serializer assign fields directly. The point is held by the
 * TdsStatWithPoint base: GetSlot exposes it first, and Copy, CopyStatWithPoint and the Builder
 * express it as a nullable bool rather than as an operator. The nested Serializer writes the point
 * and then both keywords, and reads them back in that order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast {
	using Miberia.Assessment.AssessmentMode.Attributes;

	[Category("TPUMP", true, false)]
	[GrammarElement("END LOADING", true, false)]
	public class TdsTPumpEndLoad : TdsStatWithPoint, ITPump {
		public readonly TdsKeyword End_;
		public readonly TdsKeyword Load;

		public new const string NodeName = "TPumpEndLoad";
		private static NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key to identify this node type's serializer.
		/// </summary>
		private const long uniqueKey = 639276723739460474L;

		
		/// <summary>
		/// Only the keywords are checked. The point is an Option and may be empty.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		private static bool MemberValidation(TdsKeyword end_, TdsKeyword load)
		{
			var nullMember = 
				end_ == null ? "End_" :
				load == null ? "Load" :
                 null;
			if (null != nullMember)
				throw new ArgumentNullException(nullMember, "TdsTPumpEndLoad must not contain null members.");
			return true;
		}
		[ExcludeFromCodeCoverage]
		internal TdsTPumpEndLoad(Option<TdsOperator> point, TdsKeyword end_, TdsKeyword load) : this(MemberValidation(end_, load) ? point : default, end_, load, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsTPumpEndLoad(Option<TdsOperator> point, TdsKeyword end_, TdsKeyword load, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(end_, load) ? point : default, end_, load) { }

		/// <summary>
		/// Unvalidated path used by the serializer. The int parameter only distinguishes this
		/// signature from the validating constructor.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected TdsTPumpEndLoad(Option<TdsOperator> point, TdsKeyword end_, TdsKeyword load, int __filler) // filler ignored
			: base(point, 0)
		{
			this.End_ = end_;
			this.Load = load;
		}
		[ExcludeFromCodeCoverage()]
		protected TdsTPumpEndLoad(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword end_, TdsKeyword load)
			: base(ref locationInfo, point)
		{
			this.End_ = end_;
			this.Load = load;
		}

		// Error constructors
		[ExcludeFromCodeCoverage()]
		protected TdsTPumpEndLoad(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
		[ExcludeFromCodeCoverage()]
		protected internal TdsTPumpEndLoad(Sequence<PlainAtom> text) : base(text) {}
		/// <summary>
		/// Passes true as the error flag, and NodeFactory uses it for error nodes that carry a
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected internal TdsTPumpEndLoad(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
		// Copy constructor
		[ExcludeFromCodeCoverage()]
		protected TdsTPumpEndLoad(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage()]
		protected override int AstType { get { return TdsConstants.TPumpEndLoad; } }
		[ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the optional point, filled through the Option's own Fill. The keywords
			// follow in source order, matching SlotCount 3.
			switch (index)
			{
				case 0: return this.Point.Fill(ref slot);
				case 1: return slot.Fill(this.End_);
				case 2: return slot.Fill(this.Load);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage()]
		protected override int SlotCount { get { return 3; } }

		[ExcludeFromCodeCoverage()]
		public static new Factory<TdsTPumpEndLoad, TdsTPumpEndLoad.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		/// <summary>
		/// Lets code working through the TdsStatWithPoint base request a copy with a point choice
		/// without knowing the concrete type.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource) { return Copy(point, trackerTokenSource); }
		[ExcludeFromCodeCoverage()]
		public TdsTPumpEndLoad Copy(bool? point = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null point keeps this.Point, true sets Operator.Point, and false sets
			// Option.Empty. For example, Copy(false) on a node that has a point yields one without
			// it, while Copy() keeps it.
			var n = TdsEmit.Instance.CreateTPumpEndLoad(
				point.HasValue ? point.Value ? (TdsOperator)Operator.Point : Option.Empty : this.Point,
				this.End_,
				this.Load);
			TrackCopy(n, trackerTokenSource);
			return n;
		}

		[ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTPumpEndLoad(
				ctx.Apply<TdsOperator>(this.Point),
				ctx.Apply<TdsKeyword>(this.End_),
				ctx.Apply<TdsKeyword>(this.Load));
		}




		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		class NodeFactory : Factory<TdsTPumpEndLoad, TdsTPumpEndLoad.Builder> {
			protected override TdsTPumpEndLoad CreateErrorNode(ref LocationInfo location) { return new TdsTPumpEndLoad(ref location); }
			protected override TdsTPumpEndLoad CreateErrorNode(Sequence<PlainAtom> text) { return new TdsTPumpEndLoad(text); }
			public override TdsTPumpEndLoad.Builder CreateBuilder(TdsTPumpEndLoad node) { return new TdsTPumpEndLoad.Builder(node); }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTPumpEndLoad> {
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(TdsTPumpEndLoad node, SerializerContext ctx)
			{
				// This order must match the reads in CreateObject: point option, then both
				// keywords.
				node.Point.Serialize(ctx);
				ctx.Write(node.End_);
				ctx.Write(node.Load);
			}
			protected override TdsTPumpEndLoad CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so deserialized nodes skip keyword validation.
				return new TdsTPumpEndLoad(
					Option<TdsOperator>.Read(ctx),
					(TdsKeyword) ctx.Read(),
					(TdsKeyword) ctx.Read(),
					0);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public class Builder : CompoundBuilder<TdsTPumpEndLoad> {
			/// <summary>
			/// With an origin, null means keeping the origin's point. Without an origin, the value
			/// is handed as is to the emitter.
			/// </summary>
			bool? point;

			public Builder(TdsTPumpEndLoad origin = null)
				: base(origin)
			{
				if(null != origin)
				{
					// Only a present point is recorded, as true. An origin without a point leaves
					// null, which Copy treats as keeping its empty point, so an unmodified builder
					// reproduces the origin's point either way.
					if(origin.Point.HasValue)
						this.point = origin.Point.HasValue;
				}
			}

			public override int TypeId { get { return TdsConstants.TPumpEndLoad; } }
			public bool? Point
			{
				get { return this.point; }
				set { this.point = value; SetModified(); }
			}

			protected override TdsTPumpEndLoad BuildImpl()
			{
				if (null != base.Origin)
				{
					// With an origin, only the point can change, and both keywords are reused by
					// Copy.
					return base.Origin.Copy(
						this.point,
						this.CopyTrackerToken);
				}
				try
				{
					// Without an origin, only the point and comments are passed. Any
					// ArgumentNullException from the emitter is rethrown as the builder's
					// missing-member exception.
					return TdsEmit.Instance.TPumpEndLoad(
						this.point,
						Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}

}
