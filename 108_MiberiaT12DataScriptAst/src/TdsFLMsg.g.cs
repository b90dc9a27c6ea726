using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// <para>Description: Message statement made of a message keyword and a literal value.
	/// </para>
	/// </summary>
	public class TdsFLMsg : TdsCompound, IFLoadAst
	{
		public readonly TdsFLMsgKeyword ExitKeyword;
		public readonly TdsLiteral Value;

		public const string NodeName = "FLMsg";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723738942550L;

		[ExcludeFromCodeCoverage]
		internal TdsFLMsg(TdsFLMsgKeyword exitKeyword, TdsLiteral value)
			: this(MemberValidation(exitKeyword, value) ? exitKeyword : null, value, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsFLMsgKeyword exitKeyword, TdsLiteral value)
		{
			string missing = exitKeyword is null ? "ExitKeyword" : value is null ? "Value" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "TdsFLMsg must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLMsg(TdsFLMsgKeyword exitKeyword, TdsLiteral value, int __filler)
			: base(0)
		{
			ExitKeyword = exitKeyword;
			Value = value;
		}

		[ExcludeFromCodeCoverage]
		internal TdsFLMsg(TdsFLMsgKeyword exitKeyword, TdsLiteral value, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(exitKeyword, value) ? exitKeyword : null, value)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLMsg(ref LocationInfo locationInfo, TdsFLMsgKeyword exitKeyword, TdsLiteral value)
			: base(ref locationInfo, false)
		{
			ExitKeyword = exitKeyword;
			Value = value;
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLMsg(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsFLMsg(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsFLMsg(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLMsg(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.FLMsg; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(ExitKeyword);
			}
			if (index == 1)
			{
				return slot.Fill(Value);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdsFLMsg, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public TdsFLMsg Copy(TdsFLMsgKeyword exitKeyword = null, TdsLiteral value = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsFLMsg copy = TdsEmit.Instance.CreateFLMsg(exitKeyword is null ? ExitKeyword : exitKeyword, value is null ? Value : value);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateFLMsg(ctx.Apply<TdsFLMsgKeyword>(ExitKeyword), ctx.Apply<TdsLiteral>(Value));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsFLMsg, Builder>
		{
			protected override TdsFLMsg CreateErrorNode(ref LocationInfo location)
			{
				return new TdsFLMsg(ref location);
			}

			protected override TdsFLMsg CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsFLMsg(text);
			}

			public override Builder CreateBuilder(TdsFLMsg node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsFLMsg>
		{
			public override long Key
			{
				get { return TdsFLMsg.uniqueKey; }
			}

			protected override void WriteChildren(TdsFLMsg node, SerializerContext ctx)
			{
				ctx.Write<TdsFLMsgKeyword>(node.ExitKeyword);
				ctx.Write<TdsLiteral>(node.Value);
			}

			protected override TdsFLMsg CreateObject(SerializerContext ctx)
			{
				return new TdsFLMsg((TdsFLMsgKeyword)ctx.Read(), (TdsLiteral)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsFLMsg>
		{
			private TdsFLMsgKeyword exitKeyword;
			private TdsLiteral value;

			public Builder(TdsFLMsg origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					exitKeyword = origin.ExitKeyword;
					value = origin.Value;
				}
			}

			public override int TypeId
			{
				get { return TdsConstants.FLMsg; }
			}

			public TdsFLMsgKeyword ExitKeyword
			{
				get { return exitKeyword; }
				set
				{
					if (Origin is null && value is null)
					{
						throw new ArgumentNullException("value", "ExitKeyword value can't be null.");
					}
					exitKeyword = value;
					SetModified();
				}
			}

			public TdsLiteral Value
			{
				get { return value; }
				set
				{
					if (Origin is null && value is null)
					{
						throw new ArgumentNullException("value", "Value value can't be null.");
					}
					this.value = value;
					SetModified();
				}
			}

			protected override TdsFLMsg BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(exitKeyword, value, CopyTrackerToken);
				}
				try
				{
					return TdsEmit.Instance.FLMsg(exitKeyword, value);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
