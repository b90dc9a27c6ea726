/*
 * Defines the AST node for a low notify mode, which holds a keyword and exactly one of three
 * alternatives: an exit, a message or a queue. The internal constructors first validate that
 * neither member is null, then hand off to protected constructors that only assign the fields.
 * Other code reaches the two children in a fixed order through GetSlot, and the serializer writes
 * and reads them in that same order. Copy and Replace rebuild the node through TdsEmit. The nested
 * Builder collects a replacement choice and either copies its origin node or emits a fresh node.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsFLNotifyLow : TdsFLNotifyMode
	{
		public readonly TdsKeyword Low;
		public readonly Choice<TdsFLExit, TdsFLMsg, TdsFLQueue> ExitOrMsgOrQueque;
		public const string NodeName = "FLNotifyLow";
		private const long uniqueKey = 639276723738946253L;

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null member throws before
		/// any base construction happens. The ternary always yields low, because validation either
		/// returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsFLNotifyLow(TdsKeyword low, Choice<TdsFLExit, TdsFLMsg, TdsFLQueue> exitOrMsgOrQueque)
			: this(MemberValidation(low, exitOrMsgOrQueque) ? low : null, exitOrMsgOrQueque, 0) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword low, Choice<TdsFLExit, TdsFLMsg, TdsFLQueue> exitOrMsgOrQueque)
		{
			// Low is checked before the choice, so when both are null the exception names "Low".
			var errorMember = low == null ? "Low" : exitOrMsgOrQueque.Value == null ? "ExitOrMsgOrQueque" : null;
			if (errorMember != null)
			{
				throw new System.ArgumentNullException(errorMember, $"TdsFLNotifyLow must not contain null members.");
			}
			return true;
        }

		/// <summary>
		/// This constructor assigns the fields without validating them. The unused int parameter
		/// only separates this overload from the validating one, which takes the same two member
		/// parameters.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsFLNotifyLow(TdsKeyword low, Choice<TdsFLExit, TdsFLMsg, TdsFLQueue> exitOrMsgOrQueque, int _)
			: base(0)
		{
			Low = low;
			ExitOrMsgOrQueque = exitOrMsgOrQueque;
		}

		[ExcludeFromCodeCoverage]
		internal TdsFLNotifyLow(TdsKeyword low, Choice<TdsFLExit, TdsFLMsg, TdsFLQueue> exitOrMsgOrQueque, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(low, exitOrMsgOrQueque) ? low : null, exitOrMsgOrQueque) {}

		/// <summary>
		/// This is the location-carrying counterpart of the plain assigning constructor, and it
		/// marks the node as not an error by passing false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsFLNotifyLow(ref LocationInfo locationInfo, TdsKeyword low, Choice<TdsFLExit, TdsFLMsg, TdsFLQueue> exitOrMsgOrQueque)
			: base(ref locationInfo, false)
		{
			Low = low;
			ExitOrMsgOrQueque = exitOrMsgOrQueque;
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLNotifyLow(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal TdsFLNotifyLow(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Unlike the overload above, this one always passes true for isError, and NodeFactory uses
		/// it to build location-based error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsFLNotifyLow(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected TdsFLNotifyLow(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.FLNotifyLow;

		/// <summary>
		/// Index 0 maps to Low and index 1 to the choice, matching SlotCount of 2; any other index
		/// throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(Low);
				case 1:
					return ExitOrMsgOrQueque.Fill(ref slot);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// The factory is created on the first read of Factory and the same instance is returned
		/// afterwards.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TdsFLNotifyLow, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Low is always carried over, since Copy has no parameter for it. A default choice has
		/// Kind None, which means "keep the current ExitOrMsgOrQueque". The new node and the token
		/// source are then passed to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsFLNotifyLow Copy(Choice<TdsFLExit, TdsFLMsg, TdsFLQueue> exitOrMsgOrQueque = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = TdsEmit.Instance.CreateFLNotifyLow(Low, exitOrMsgOrQueque.Kind == ChoiceKind.None ? ExitOrMsgOrQueque : exitOrMsgOrQueque);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateFLNotifyLow(ctx.Apply(Low), ctx.Apply(ExitOrMsgOrQueque));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsFLNotifyLow, Builder>
		{
			protected override TdsFLNotifyLow CreateErrorNode(ref LocationInfo location)
			{
				return new TdsFLNotifyLow(ref location);
			}

			protected override TdsFLNotifyLow CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsFLNotifyLow(text);
			}

			public override Builder CreateBuilder(TdsFLNotifyLow node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// WriteChildren writes Low and then the choice, and CreateObject reads them back in that
		/// same order, so the two methods must change together. CreateObject uses the
		/// non-validating constructor, so it does not check for null members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsFLNotifyLow>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsFLNotifyLow node, SerializerContext ctx)
			{
				ctx.Write(node.Low);
				node.ExitOrMsgOrQueque.Serialize(ctx);
			}

			protected override TdsFLNotifyLow CreateObject(SerializerContext ctx)
			{
				return new TdsFLNotifyLow((TdsKeyword)ctx.Read(), Choice<TdsFLExit, TdsFLMsg, TdsFLQueue>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsFLNotifyLow>
		{
			/// <summary>
			/// The choice is kept as a plain value, while the ChoiceBuilder is created only on
			/// demand; when both exist, BuildImpl prefers the builder's result.
			/// </summary>
			private Choice<TdsFLExit, TdsFLMsg, TdsFLQueue> exitOrMsgOrQueque;
			private ChoiceBuilder<TdsFLExit, TdsFLMsg, TdsFLQueue> exitOrMsgOrQuequeBuilder;

			public Builder(TdsFLNotifyLow origin = null) : base(origin)
			{
				if (origin != null)
				{
					exitOrMsgOrQueque = origin.ExitOrMsgOrQueque;
				}
			}

			public override int TypeId => TdsConstants.FLNotifyLow;

			/// <summary>
			/// The choice builder is seeded from whatever choice value is current on first access.
			/// </summary>
			public ChoiceBuilder<TdsFLExit, TdsFLMsg, TdsFLQueue> ExitOrMsgOrQuequeBuilder => exitOrMsgOrQuequeBuilder ?? (exitOrMsgOrQuequeBuilder = CreateChoiceBuilder(exitOrMsgOrQueque));
			public Choice<TdsFLExit, TdsFLMsg, TdsFLQueue> ExitOrMsgOrQueque
			{
				get
				{
					return exitOrMsgOrQueque;
				}
				set
				{
					// A null choice is rejected only when there is no origin node.
					if (Origin == null && value.Value == null)
					{
						throw new System.ArgumentNullException(nameof(value), "ExitOrMsgOrQueque value can't be null.");
					}
					exitOrMsgOrQueque = value;
					SetModified();
					// The cached builder is dropped so that a later BuildImpl uses the value just
					// assigned rather than a stale builder.
					exitOrMsgOrQuequeBuilder = null;
				}
			}
			/// <summary>
			/// If a choice builder exists, its result is built and also stored back into the field
			/// before use. With an origin the result comes from Origin.Copy, which passes
			/// CopyTrackerToken through. Without an origin it comes from TdsEmit.FLNotifyLow with
			/// the choice and Comments. In that case any ArgumentNullException is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override TdsFLNotifyLow BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(exitOrMsgOrQuequeBuilder != null ? exitOrMsgOrQueque = exitOrMsgOrQuequeBuilder.Build() : exitOrMsgOrQueque, CopyTrackerToken);
				}
				try
				{
					return TdsEmit.Instance.FLNotifyLow(
						exitOrMsgOrQuequeBuilder != null ? exitOrMsgOrQueque = exitOrMsgOrQuequeBuilder.Build() : exitOrMsgOrQueque, Comments);
				}
				catch(System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
