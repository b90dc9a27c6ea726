/*
 * Represents an ignore statement as an immutable syntax node that holds a keyword and one of two
 * thru forms. The internal constructors run MemberValidation inside their chaining argument, so a
 * null member throws before any field is set; the error constructors leave both members unset.
 * GetSlot exposes the two children in order, and the nested Serializer writes and reads them in
 * that same order. The nested Builder edits Thru and produces a node either by copying its origin
 * or through the shared TdsEmit instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsIgnore : TdsCompound, IAst
	{
		public readonly TdsKeyword Ignore;
		public readonly Choice<TdsThruWithCharposOne, TdsThru> Thru;
		
		public const string NodeName = "Ignore";

		/// <summary>
		/// Returned as the Serializer's Key to mark this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723739092024L;
		
		/// <summary>
		/// MemberValidation either returns true or throws, so the conditional always passes ignore
		/// on. Running it in the chaining argument rejects nulls before the protected constructor
		/// stores anything.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsIgnore(TdsKeyword ignore, Choice<TdsThruWithCharposOne, TdsThru> thru) : this (MemberValidation(ignore, thru) ? ignore : default, thru, 0) {}
	
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword ignore, Choice<TdsThruWithCharposOne, TdsThru> thru)
		{
			// A null keyword is reported under NodeName, which is "Ignore", and a Thru whose Value
			// is null is reported under "Thru". The keyword is checked first, so when both are
			// null only the keyword is named.
			string String=ignore == null
			 ? NodeName : thru.Value == null
			 ? "Thru" : null;

			if (String != null)
				throw new System.ArgumentNullException(String, "TdsIgnore must not contain null members.");

			return true;
		}
		
		/// <summary>
		/// The unused int only separates this overload from the validating one, which lets
		/// Serializer.CreateObject build a node without MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsIgnore(TdsKeyword ignore, Choice<TdsThruWithCharposOne, TdsThru> thru, int __filler) : base(0)
		{
			Ignore = ignore;
			Thru = thru;
		}
		
		[ExcludeFromCodeCoverage]
		internal TdsIgnore(TdsKeyword ignore, Choice<TdsThruWithCharposOne, TdsThru> thru, ref LocationInfo locationInfo) 
			: this(ref locationInfo, MemberValidation(ignore, thru) ? ignore : default, thru) {}
		
		[ExcludeFromCodeCoverage]
		protected TdsIgnore(ref LocationInfo locationInfo, TdsKeyword ignore, Choice<TdsThruWithCharposOne, TdsThru> thru) : base(ref locationInfo, false)
		{
			Ignore = ignore;
			Thru = thru;
		}

		/// <summary>
		/// This and the following constructors set neither Ignore nor Thru, leaving them at their
		/// defaults; the one taking only a location always passes true as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsIgnore(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TdsIgnore(Sequence<PlainAtom> text): base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TdsIgnore(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected TdsIgnore(PlainAtom node) : base(node) 
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.Ignore; } }

		/// <summary>
		/// Slot 0 is the keyword and slot 1 the thru choice, matching SlotCount of 2; any other
		/// index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(Ignore);
			if (index == 1)
				return Thru.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		
		private static NodeFactory factory;

		/// <summary>
		/// The factory is created on first access and reused afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdsIgnore, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Ignore is always carried over from this node. A thru with Kind 0, which the code treats
		/// as the default argument, keeps the current Thru. The new node comes from TdsEmit and is
		/// then registered through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsIgnore Copy(Choice<TdsThruWithCharposOne, TdsThru> thru = default(Choice<TdsThruWithCharposOne, TdsThru>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsIgnore node = TdsEmit.Instance.CreateIgnore(Ignore, thru.Kind == 0 ? Thru : thru);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		
		/// <summary>
		/// Rebuilds the node from the context's replacement of each child, keeping the
		/// keyword-then-thru order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateIgnore(ctx.Apply(Ignore), ctx.Apply(Thru));
		}

		#region Factory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsIgnore, Builder>
		{
			protected override TdsIgnore CreateErrorNode(ref LocationInfo location)
			{
				return new TdsIgnore(ref location);
			}

			protected override TdsIgnore CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsIgnore(text);
			}
			
			public override Builder CreateBuilder(TdsIgnore node)
			{
				return new Builder(node);
			}
		}
		#endregion
		#region Serialization
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsIgnore>
		{
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// Writes the keyword before the thru choice; CreateObject reads them back in that same
			/// order.
			/// </summary>
			protected override void WriteChildren(TdsIgnore node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Ignore);
				node.Thru.Serialize(ctx);
			}

			protected override TdsIgnore CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Uses the filler constructor, so deserialized members do not pass through
				// MemberValidation.
				return new TdsIgnore((TdsKeyword)ctx.Read(), Choice<TdsThruWithCharposOne, TdsThru>.Read(ctx), 0);
			}
		}
		#endregion
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsIgnore>
		{
			/// <summary>
			/// thru holds the current value. thruBuilder is created lazily from it and, once
			/// created, its Build result replaces thru at build time.
			/// </summary>
			private Choice<TdsThruWithCharposOne, TdsThru> thru;
			private ChoiceBuilder<TdsThruWithCharposOne, TdsThru> thruBuilder;
			public override int TypeId { get { return TdsConstants.Ignore; } }

            public Builder(TdsIgnore origin = null) : base(origin)
            {
				if (origin != null)
				{
					this.thru = origin.Thru;
				}
            }
			public ChoiceBuilder<TdsThruWithCharposOne, TdsThru> ThruBuilder {  get { return thruBuilder ?? (thruBuilder = CreateChoiceBuilder(thru)); } }
			public Choice<TdsThruWithCharposOne, TdsThru> Thru { 
				get
				{
					return thru;
				}
				set
				{
					// A null choice value is rejected only for a fresh builder; when there is an
					// origin it is accepted as given.
					if (Origin == null && value.Value == null)
						throw new ArgumentNullException("value", "Thru value can't be null.");
						
					thru = value;
					SetModified();
					// Dropping the lazily created builder keeps an earlier edit from overriding
					// the value just set.
					thruBuilder = null;
				}
			}
			
			/// <summary>
			/// With an origin, the result is a copy of it that keeps its keyword. Without one, the
			/// node is emitted from thru and Comments, and an ArgumentNullException is converted by
			/// GetMissingMemberException.
			/// </summary>
			protected override TdsIgnore BuildImpl()
			{
				if (Origin != null) 
				{
				    TdsIgnore node = Origin;
					if (thruBuilder != null)
						thru = thruBuilder.Build();
					return node.Copy(
						thru,
						CopyTrackerToken);
				}

				try
				{
					if (thruBuilder != null)
						thru = thruBuilder.Build();
				return TdsEmit.Instance.Ignore(
						thru,
						Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}
}
