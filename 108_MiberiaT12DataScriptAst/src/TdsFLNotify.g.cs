using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// <para>Description: Notify statement made of the notify keyword and its mode.
	/// </para>
	/// </summary>
	public class TdsFLNotify : TdsStat, IFLoadAst, ITdsScriptTopLevelStatement
	{
		public readonly TdsKeyword Notify;
		public readonly Choice<TdsKeyword, TdsFLNotifyMode> Mode;

		public const string NodeName = "FLNotify";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723738943665L;

		[ExcludeFromCodeCoverage]
		internal TdsFLNotify(TdsKeyword notify, Choice<TdsKeyword, TdsFLNotifyMode> mode)
			: this(MemberValidation(notify, mode) ? notify : null, mode, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword notify, Choice<TdsKeyword, TdsFLNotifyMode> mode)
		{
			string missing = notify is null ? "Notify" : mode.Value is null ? "Mode" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "TdsFLNotify must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLNotify(TdsKeyword notify, Choice<TdsKeyword, TdsFLNotifyMode> mode, int __filler)
			: base(0)
		{
			Notify = notify;
			Mode = mode;
		}

		[ExcludeFromCodeCoverage]
		internal TdsFLNotify(TdsKeyword notify, Choice<TdsKeyword, TdsFLNotifyMode> mode, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(notify, mode) ? notify : null, mode)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLNotify(ref LocationInfo locationInfo, TdsKeyword notify, Choice<TdsKeyword, TdsFLNotifyMode> mode)
			: base(ref locationInfo, false)
		{
			Notify = notify;
			Mode = mode;
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLNotify(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsFLNotify(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsFLNotify(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLNotify(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.FLNotify; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(Notify);
			}
			if (index == 1)
			{
				return Mode.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdsFLNotify, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public TdsFLNotify Copy(Choice<TdsKeyword, TdsFLNotifyMode> mode = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsFLNotify copy = TdsEmit.Instance.CreateFLNotify(Notify, mode.Kind == 0 ? Mode : mode);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateFLNotify(ctx.Apply<TdsKeyword>(Notify), ctx.Apply<TdsKeyword, TdsFLNotifyMode>(Mode));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsFLNotify, Builder>
		{
			protected override TdsFLNotify CreateErrorNode(ref LocationInfo location)
			{
				return new TdsFLNotify(ref location);
			}

			protected override TdsFLNotify CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsFLNotify(text);
			}

			public override Builder CreateBuilder(TdsFLNotify node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsFLNotify>
		{
			public override long Key
			{
				get { return TdsFLNotify.uniqueKey; }
			}

			protected override void WriteChildren(TdsFLNotify node, SerializerContext ctx)
			{
				ctx.Write<TdsKeyword>(node.Notify);
				node.Mode.Serialize(ctx);
			}

			protected override TdsFLNotify CreateObject(SerializerContext ctx)
			{
				return new TdsFLNotify((TdsKeyword)ctx.Read(), Choice<TdsKeyword, TdsFLNotifyMode>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsFLNotify>
		{
			private Choice<TdsKeyword, TdsFLNotifyMode> mode;
			private ChoiceBuilder<TdsKeyword, TdsFLNotifyMode> modeBuilder;

			public Builder(TdsFLNotify origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					mode = origin.Mode;
				}
			}

			public override int TypeId
			{
				get { return TdsConstants.FLNotify; }
			}

			public ChoiceBuilder<TdsKeyword, TdsFLNotifyMode> ModeBuilder
			{
				get { return modeBuilder ?? (modeBuilder = CreateChoiceBuilder<TdsKeyword, TdsFLNotifyMode>(mode)); }
			}

			public Choice<TdsKeyword, TdsFLNotifyMode> Mode
			{
				get { return mode; }
				set
				{
					if (Origin is null && value.Value is null)
					{
						throw new ArgumentNullException("value", "Mode value can't be null.");
					}
					mode = value;
					SetModified();
					modeBuilder = null;
				}
			}

			protected override TdsFLNotify BuildImpl()
			{
				if (Origin is not null)
				{
					TdsFLNotify origin = Origin;
					Choice<TdsKeyword, TdsFLNotifyMode> builtMode;
					if (modeBuilder is not null)
					{
						builtMode = mode = modeBuilder.Build();
					}
					else
					{
						builtMode = mode;
					}
					return origin.Copy(builtMode, CopyTrackerToken);
				}
				try
				{
					TdsEmit emit = TdsEmit.Instance;
					Choice<TdsKeyword, TdsFLNotifyMode> builtMode;
					if (modeBuilder is not null)
					{
						builtMode = mode = modeBuilder.Build();
					}
					else
					{
						builtMode = mode;
					}
					return emit.FLNotify(builtMode, Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
