/*
 * Declares the abstract notify-mode base, whose constructors only forward to TdsCompound, and one
 * concrete mode, the high-or-medium node. That node holds a keyword and either an exit or a
 * message. It follows the same pattern as the low mode: internal constructors validate, protected
 * ones assign, GetSlot exposes two children, and Copy and Replace rebuild through TdsEmit. It also
 * has a serializer that round-trips the children in slot order and a Builder. Unlike the low
 * mode's builder, this Builder can also replace the keyword.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// The single-argument location overload always passes true for isError, so it yields an error
	/// node.
	/// </summary>
	public abstract class TdsFLNotifyMode : TdsCompound, IFLoadAst, IAst, IVisitable<IAst>, ILocatable
	{
		public const string NodeName = "FLNotifyMode";

		[ExcludeFromCodeCoverage]
		protected TdsFLNotifyMode(int _) : base(0) {}

		[ExcludeFromCodeCoverage]
		protected TdsFLNotifyMode(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected TdsFLNotifyMode(Sequence<PlainAtom> text) : base(text) {}

		[ExcludeFromCodeCoverage]
		protected TdsFLNotifyMode(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected TdsFLNotifyMode(PlainAtom node) : base(node) {}
	}

	public class TdsFLNotifyHighOrMedium : TdsFLNotifyMode
	{
		public readonly TdsFLHighOrMediumKeyword HighOrMediumKeyword;
		public readonly Choice<TdsFLExit, TdsFLMsg> ExitOrMsg;
		public const string NodeName = "FLNotifyHighOrMedium";
		private const long uniqueKey = 639276723738945123L;

		[ExcludeFromCodeCoverage]
		internal TdsFLNotifyHighOrMedium(TdsFLHighOrMediumKeyword highOrMediumKeyword, Choice<TdsFLExit, TdsFLMsg> exitOrMsg)
			: this(MemberValidation(highOrMediumKeyword, exitOrMsg) ? highOrMediumKeyword : null, exitOrMsg, 0) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsFLHighOrMediumKeyword highOrMediumKeyword, Choice<TdsFLExit, TdsFLMsg> exitOrMsg)
		{
			// The keyword is checked first, so with both members null the exception names
			// "HighOrMediumKeyword".
			var errorMember = highOrMediumKeyword == null ? "HighOrMediumKeyword" : exitOrMsg.Value == null ? "ExitOrMsg" : null;
			if (errorMember != null)
			{
				throw new System.ArgumentNullException(errorMember, $"TdsFLNotifyHighOrMedium must not contain null members.");
			}
			return true;
        }

		/// <summary>
		/// Assigns without checks; the unused int parameter only separates this overload from the
		/// validating constructor that takes the same members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsFLNotifyHighOrMedium(TdsFLHighOrMediumKeyword highOrMediumKeyword, Choice<TdsFLExit, TdsFLMsg> exitOrMsg, int _)
			: base(0)
		{
			HighOrMediumKeyword = highOrMediumKeyword;
			ExitOrMsg = exitOrMsg;
		}

		[ExcludeFromCodeCoverage]
		internal TdsFLNotifyHighOrMedium(TdsFLHighOrMediumKeyword highOrMediumKeyword, Choice<TdsFLExit, TdsFLMsg> exitOrMsg, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(highOrMediumKeyword, exitOrMsg) ? highOrMediumKeyword : null, exitOrMsg) {}

		/// <summary>
		/// Passes false for isError, because the members have already been validated by the
		/// internal overload that chains here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsFLNotifyHighOrMedium(ref LocationInfo locationInfo, TdsFLHighOrMediumKeyword highOrMediumKeyword, Choice<TdsFLExit, TdsFLMsg> exitOrMsg)
			: base(ref locationInfo, false)
		{
			HighOrMediumKeyword = highOrMediumKeyword;
			ExitOrMsg = exitOrMsg;
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLNotifyHighOrMedium(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal TdsFLNotifyHighOrMedium(Sequence<PlainAtom> text) : base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal TdsFLNotifyHighOrMedium(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected TdsFLNotifyHighOrMedium(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.FLNotifyHighOrMedium;

		/// <summary>
		/// Index 0 is the keyword and index 1 the exit-or-message choice, matching SlotCount of 2;
		/// other indexes throw.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(HighOrMediumKeyword);
				case 1:
					return ExitOrMsg.Fill(ref slot);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TdsFLNotifyHighOrMedium, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Both members are optional: a null keyword or a choice whose Kind is None keeps the
		/// current value. For example, Copy(exitOrMsg: m) keeps HighOrMediumKeyword and uses m.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsFLNotifyHighOrMedium Copy(TdsFLHighOrMediumKeyword highOrMediumKeyword = null, Choice<TdsFLExit, TdsFLMsg> exitOrMsg = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = TdsEmit.Instance.CreateFLNotifyHighOrMedium(highOrMediumKeyword ?? HighOrMediumKeyword, exitOrMsg.Kind == ChoiceKind.None ? ExitOrMsg : exitOrMsg);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacer context is applied to each child separately before a new node is
			// emitted.
			return TdsEmit.Instance.CreateFLNotifyHighOrMedium(ctx.Apply(HighOrMediumKeyword), ctx.Apply(ExitOrMsg));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsFLNotifyHighOrMedium, Builder>
		{
			protected override TdsFLNotifyHighOrMedium CreateErrorNode(ref LocationInfo location)
			{
				return new TdsFLNotifyHighOrMedium(ref location);
			}

			protected override TdsFLNotifyHighOrMedium CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsFLNotifyHighOrMedium(text);
			}

			public override Builder CreateBuilder(TdsFLNotifyHighOrMedium node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// The key ties this serializer to its node type. Children are written keyword first, then
		/// choice, and CreateObject depends on reading them back in that order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsFLNotifyHighOrMedium>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsFLNotifyHighOrMedium node, SerializerContext ctx)
			{
				ctx.Write(node.HighOrMediumKeyword);
				node.ExitOrMsg.Serialize(ctx);
			}

			protected override TdsFLNotifyHighOrMedium CreateObject(SerializerContext ctx)
			{
				// This goes through the non-validating constructor, so null members read from the
				// stream are not rejected here.
				return new TdsFLNotifyHighOrMedium((TdsFLHighOrMediumKeyword)ctx.Read(), Choice<TdsFLExit, TdsFLMsg>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsFLNotifyHighOrMedium>
		{
			/// <summary>
			/// These fields start empty for a new builder, or as copies of the origin's members
			/// when editing an existing node.
			/// </summary>
			private TdsFLHighOrMediumKeyword highOrMediumKeyword;
			private Choice<TdsFLExit, TdsFLMsg> exitOrMsg;
			private ChoiceBuilder<TdsFLExit, TdsFLMsg> exitOrMsgBuilder;

			public Builder(TdsFLNotifyHighOrMedium origin = null) : base(origin)
			{
				if (origin != null)
				{
					highOrMediumKeyword = origin.HighOrMediumKeyword;
					exitOrMsg = origin.ExitOrMsg;
				}
			}

			public override int TypeId => TdsConstants.FLNotifyHighOrMedium;

			public TdsFLHighOrMediumKeyword HighOrMediumKeyword
			{
				get
				{
					return highOrMediumKeyword;
				}
				set
				{
					// With an origin, a null keyword is accepted: BuildImpl passes it to Copy,
					// whose ?? falls back to the origin's keyword, so the origin's keyword is
					// kept.
					if (Origin == null && value == null)
					{
						throw new System.ArgumentNullException(nameof(value), "HighOrMediumKeyword value can't be null.");
					}
					highOrMediumKeyword = value;
					SetModified();
				}
			}
			public ChoiceBuilder<TdsFLExit, TdsFLMsg> ExitOrMsgBuilder => exitOrMsgBuilder ?? (exitOrMsgBuilder = CreateChoiceBuilder(exitOrMsg));
			public Choice<TdsFLExit, TdsFLMsg> ExitOrMsg
			{
				get
				{
					return exitOrMsg;
				}
				set
				{
					if (Origin == null && value.Value == null)
					{
						throw new System.ArgumentNullException(nameof(value), "ExitOrMsg value can't be null.");
					}
					exitOrMsg = value;
					SetModified();
					// The cached choice builder is cleared so that BuildImpl uses the newly
					// assigned value.
					exitOrMsgBuilder = null;
				}
			}
			/// <summary>
			/// If the choice builder exists, its built result is also written back into exitOrMsg.
			/// Without an origin, the ArgumentNullException from TdsEmit for a missing member is
			/// rethrown through GetMissingMemberException.
			/// </summary>
			protected override TdsFLNotifyHighOrMedium BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(HighOrMediumKeyword, exitOrMsgBuilder != null ? exitOrMsg = exitOrMsgBuilder.Build() : exitOrMsg, CopyTrackerToken);
				}
				try
				{
					return TdsEmit.Instance.FLNotifyHighOrMedium(
						highOrMediumKeyword,
						exitOrMsgBuilder != null ? exitOrMsg = exitOrMsgBuilder.Build() : exitOrMsg);
				}
				catch(System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
