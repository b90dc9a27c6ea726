/*
 * An immutable syntax-tree node holding a keyword and an on/off keyword named OnOrOff, wired into
 * the tree framework's slots, copying, replacement, serialization and building. The two public
 * constructors null-check both children first, then chain to protected constructors that store
 * them. Deserialization builds through the filler constructor without that check. The Builder
 * tracks only the on/off enum, so the keyword always comes from an origin node or from TdsEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsTPumpSerialize : TdsCompound, ITPump
	{
		public readonly TdsKeyword Serialize;
		public readonly TdsOnOffKeywords OnOrOff;
		const long uniqueKey = 639276723739502975L;
		/// <summary>
		/// The conditional cannot pick null: MemberValidation returns true or throws
		/// ArgumentNullException naming the first null member.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTPumpSerialize(TdsKeyword serialize, TdsOnOffKeywords onOrOff)
			:this(MemberValidation(serialize, onOrOff) ? serialize : null, onOrOff, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsKeyword serialize, TdsOnOffKeywords onOrOff)
		{
			// Serialize is tested before OnOrOff, so when both are null the exception names
			// "Serialize".
			string emptyMemberName = null;
			if (serialize is null) emptyMemberName = "Serialize"; else
			if (onOrOff is null) emptyMemberName = "OnOrOff"; else
			return true;
			throw new System.ArgumentNullException(emptyMemberName, "TdsTPumpSerialize must not contain null members.");
		}

		/// <summary>
		/// The int filler only separates this unchecked overload from the public one; the
		/// Serializer's CreateObject passes 0 to reach it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTPumpSerialize(TdsKeyword serialize, TdsOnOffKeywords onOrOff, int __filler)
			: base(0)
		{
			this.Serialize = serialize;
			this.OnOrOff = onOrOff;
		}
		[ExcludeFromCodeCoverage]
		internal TdsTPumpSerialize(TdsKeyword serialize, TdsOnOffKeywords onOrOff, ref LocationInfo locationInfo)
			:this(ref locationInfo,
                MemberValidation(serialize, onOrOff) ? serialize : null,
                onOrOff
            )
		{
		}
		/// <summary>
		/// The false passed to the base marks a normal node; the error constructors below pass true
		/// or hand over raw text instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTPumpSerialize(ref LocationInfo locationInfo, TdsKeyword serialize, TdsOnOffKeywords onOrOff)
			: base(ref locationInfo, false)
		{
			this.Serialize = serialize;
			this.OnOrOff = onOrOff;
		}
		[ExcludeFromCodeCoverage]
		protected TdsTPumpSerialize(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal TdsTPumpSerialize(Sequence<PlainAtom> text) : base(text) { }
		[ExcludeFromCodeCoverage]
		protected internal TdsTPumpSerialize(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected TdsTPumpSerialize(PlainAtom node) : base(node) { }
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.TPumpSerialize; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 gives the keyword and index 1 the on/off keyword, the two slots SlotCount
			// declares; other indices throw.
			switch (index)
			{
				case 0: return slot.Fill(this.Serialize);
				case 1: return slot.Fill(this.OnOrOff);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		public const string NodeName = "TPumpSerialize";
		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TdsTPumpSerialize, TdsTPumpSerialize.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		/// <summary>
		/// Leaving onOrOff null reuses the current OnOrOff node; giving a value replaces it with a
		/// node made by TdsEmit.Instance.OnOffKeywords. The copy is then recorded against this node
		/// with the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTPumpSerialize Copy(OnOffKeywords? onOrOff = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdsEmit.Instance.CreateTPumpSerialize(Serialize, !onOrOff.HasValue ? OnOrOff : TdsEmit.Instance.OnOffKeywords(onOrOff.Value));
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer context before a new node is built, so a
			// replaced child shows up only in the returned node.
			return TdsEmit.Instance.CreateTPumpSerialize(ctx.Apply(Serialize), ctx.Apply(OnOrOff));
		}
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdsTPumpSerialize, TdsTPumpSerialize.Builder>
		{
			protected override TdsTPumpSerialize CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTPumpSerialize(ref location);
			}

			protected override TdsTPumpSerialize CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTPumpSerialize(text);
			}

			public override TdsTPumpSerialize.Builder CreateBuilder(TdsTPumpSerialize node)
			{
				return new TdsTPumpSerialize.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTPumpSerialize>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// Write order is keyword then on/off, the same order CreateObject reads them, and
			/// uniqueKey ties this serializer to the node type.
			/// </summary>
			protected override void WriteChildren(TdsTPumpSerialize node, SerializerContext ctx)
			{
				ctx.Write(node.Serialize);
				ctx.Write(node.OnOrOff);
			}
			protected override TdsTPumpSerialize CreateObject(SerializerContext ctx) =>
				new TdsTPumpSerialize((TdsKeyword)ctx.Read(), (TdsOnOffKeywords)ctx.Read(), 0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTPumpSerialize>
		{
			/// <summary>
			/// Holds the enum, not a node, cast from the origin's OnOrOff.Kind when an origin
			/// exists.
			/// </summary>
			OnOffKeywords onOrOff;
			public Builder(TdsTPumpSerialize origin = null) : base(origin)
			{
				if (!(origin is null))
				{
					this.onOrOff = (OnOffKeywords)origin.OnOrOff.Kind;
				}
			}
			public override int TypeId { get { return TdsConstants.TPumpSerialize; } }

			public OnOffKeywords OnOrOff
			{
				 get{ return this.onOrOff;}
				 set
				{ var origin = Origin;
					this.onOrOff= value;
					// Flags the builder as changed after the new value is stored.
					SetModified();
				}
			}

			/// <summary>
			/// An origin means Copy is used with the stored enum, which always has a value, so
			/// OnOrOff is always rebuilt. Otherwise TdsEmit makes the node from the enum and
			/// comments, and a null-argument failure becomes the builder's missing-member
			/// exception.
			/// </summary>
			protected override TdsTPumpSerialize BuildImpl()
			{
				if (!(this.Origin is null))
				{
					return this.Origin.Copy(
						this.onOrOff,
						this.CopyTrackerToken);
				}
				try
				{
					return TdsEmit.Instance.TPumpSerialize(this.onOrOff, this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
