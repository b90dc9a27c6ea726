/*
 * An immutable syntax-tree node with two child slots: a keyword and an on/off keyword. Public
 * constructors check both children for null before a protected constructor stores them. The
 * deserializer and the error constructors skip that check. The nested Builder keeps only the
 * on/off choice as an enum. With an origin node it builds through Copy, which reuses the origin's
 * keyword; without one it asks TdsEmit for a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsTPumpRobust : TdsCompound, ITPump
	{
		public readonly TdsKeyword Robust;
		public readonly TdsOnOffKeywords OnOff;
		const long uniqueKey = 639276723739501003L;
		/// <summary>
		/// MemberValidation either returns true or throws, so the conditional always passes robust
		/// through unchanged. It is there so the null check runs before the chained constructor
		/// stores anything.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTPumpRobust(TdsKeyword robust, TdsOnOffKeywords onOff)
			:this(MemberValidation(robust, onOff) ? robust : null, onOff, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsKeyword robust, TdsOnOffKeywords onOff)
		{
			// When both arguments are null, "Robust" is the name reported, because it is tested
			// first.
			string emptyMemberName = null;
			if (robust is null) emptyMemberName = "Robust"; else
			if (onOff is null) emptyMemberName = "OnOff"; else
			return true;
			throw new System.ArgumentNullException(emptyMemberName, "TdsTPumpRobust must not contain null members.");
		}

		/// <summary>
		/// Nothing is checked here; the unused int only tells this overload apart from the public
		/// two-argument one, and the Serializer reaches it through that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTPumpRobust(TdsKeyword robust, TdsOnOffKeywords onOff, int __filler)
			: base(0)
		{
			this.Robust = robust;
			this.OnOff = onOff;
		}
		[ExcludeFromCodeCoverage]
		internal TdsTPumpRobust(TdsKeyword robust, TdsOnOffKeywords onOff, ref LocationInfo locationInfo)
			:this(ref locationInfo,
                MemberValidation(robust, onOff) ? robust : null,
                onOff
            )
		{
		}
		[ExcludeFromCodeCoverage]
		protected TdsTPumpRobust(ref LocationInfo locationInfo, TdsKeyword robust, TdsOnOffKeywords onOff)
			: base(ref locationInfo, false)
		{
			this.Robust = robust;
			this.OnOff = onOff;
		}
		[ExcludeFromCodeCoverage]
		protected TdsTPumpRobust(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal TdsTPumpRobust(Sequence<PlainAtom> text) : base(text) { }
		/// <summary>
		/// Builds an error node at the given location; NodeFactory.CreateErrorNode uses this and
		/// the text overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsTPumpRobust(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected TdsTPumpRobust(PlainAtom node) : base(node) { }
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.TPumpRobust; } }
		/// <summary>
		/// Slot 0 is the keyword and slot 1 the on/off keyword, matching SlotCount of 2; any other
		/// index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Robust);
				case 1: return slot.Fill(this.OnOff);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		public const string NodeName = "TPumpRobust";
		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TdsTPumpRobust, TdsTPumpRobust.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		/// <summary>
		/// A null onOff keeps the existing OnOff child, while a value gets a new on/off node built
		/// by TdsEmit. The keyword child is reused either way, and TrackCopy links the copy to this
		/// node through the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTPumpRobust Copy(OnOffKeywords? onOff = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdsEmit.Instance.CreateTPumpRobust(Robust, !onOff.HasValue ? OnOff : TdsEmit.Instance.OnOffKeywords(onOff.Value));
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTPumpRobust(ctx.Apply(Robust), ctx.Apply(OnOff));
		}
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdsTPumpRobust, TdsTPumpRobust.Builder>
		{
			protected override TdsTPumpRobust CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTPumpRobust(ref location);
			}

			protected override TdsTPumpRobust CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTPumpRobust(text);
			}

			public override TdsTPumpRobust.Builder CreateBuilder(TdsTPumpRobust node)
			{
				return new TdsTPumpRobust.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTPumpRobust>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// Children go out in slot order, and CreateObject reads them back in the same order,
			/// keyword first and then on/off, so the two must change together.
			/// </summary>
			protected override void WriteChildren(TdsTPumpRobust node, SerializerContext ctx)
			{
				ctx.Write(node.Robust);
				ctx.Write(node.OnOff);
			}
			protected override TdsTPumpRobust CreateObject(SerializerContext ctx) =>
				new TdsTPumpRobust((TdsKeyword)ctx.Read(), (TdsOnOffKeywords)ctx.Read(), 0);
		}

		/// <summary>
		/// Has no field for the keyword; only the on/off enum is kept, taken from the origin's
		/// OnOff.Kind when an origin is given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTPumpRobust>
		{
			OnOffKeywords onOff;
			public Builder(TdsTPumpRobust origin = null) : base(origin)
			{
				if (!(origin is null))
				{
					this.onOff = (OnOffKeywords)origin.OnOff.Kind;
				}
			}
			public override int TypeId { get { return TdsConstants.TPumpRobust; } }

			public OnOffKeywords OnOff
			{
				 get{ return this.onOff;}
				 set
				{ var origin = Origin;
					this.onOff= value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, Copy always receives a value here, so the built node always gets an
			/// on/off child rebuilt from the enum. Without one, TdsEmit builds from the enum and
			/// the comments, and an ArgumentNullException is turned into the builder's
			/// missing-member error.
			/// </summary>
			protected override TdsTPumpRobust BuildImpl()
			{
				if (!(this.Origin is null))
				{
					return this.Origin.Copy(
						this.onOff,
						this.CopyTrackerToken);
				}
				try
				{
					return TdsEmit.Instance.TPumpRobust(this.onOff, this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
