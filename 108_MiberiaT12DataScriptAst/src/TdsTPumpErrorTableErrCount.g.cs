using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// AST TPumpErrorTableErrCount.
	/// </summary>
	public class TdsTPumpErrorTableErrCount : TdsStat, ITPump
	{

		/// <summary>
		///  AST children element ErrorTable.
		/// </summary>
		public readonly TdsKeyword ErrorTable;
		/// <summary>
		///  AST children element ErrCount.
		/// </summary>
		public readonly TdsLiteral ErrCount;
		/// <summary>
		///  AST children element Empercent.
		/// </summary>
		public readonly Option<TdsLiteral> Empercent;

		public const string NodeName = "TPumpErrorTableErrCount";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723739464959L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTPumpErrorTableErrCount(TdsKeyword errorTable, TdsLiteral errCount, Option<TdsLiteral> empercent) : this(MemberValidation(errorTable, errCount) ? errorTable : null, errCount, empercent, 0)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsKeyword errorTable, TdsLiteral errCount)
		{
			string nullMemberName = errorTable is null ? "ErrorTable" : errCount is null ? "ErrCount" : null;

			if (nullMemberName != null)
			{
				throw new ArgumentNullException(nullMemberName, "TdsTPumpErrorTableErrCount must not contain null members.");
			}

			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTPumpErrorTableErrCount(TdsKeyword errorTable, TdsLiteral errCount, Option<TdsLiteral> empercent, int __filler) : base(0)
		{
			this.ErrorTable = errorTable;
			this.ErrCount = errCount;
			this.Empercent = empercent;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTPumpErrorTableErrCount(TdsKeyword errorTable, TdsLiteral errCount, Option<TdsLiteral> empercent, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(errorTable, errCount) ? errorTable : null, errCount, empercent)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTPumpErrorTableErrCount(ref LocationInfo locationInfo, TdsKeyword errorTable, TdsLiteral errCount, Option<TdsLiteral> empercent) : base(ref locationInfo, false)
		{
			this.ErrorTable = errorTable;
			this.ErrCount = errCount;
			this.Empercent = empercent;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTPumpErrorTableErrCount(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsTPumpErrorTableErrCount(Sequence<PlainAtom> text) : base(text)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsTPumpErrorTableErrCount(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTPumpErrorTableErrCount(PlainAtom node) : base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.TPumpErrorTableErrCount;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.ErrorTable);
				case 1: return slot.Fill(this.ErrCount);
				case 2: return this.Empercent.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TdsTPumpErrorTableErrCount, TdsTPumpErrorTableErrCount.Builder> Factory => factory ?? (factory = new NodeFactory());

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsTPumpErrorTableErrCount Copy(TdsLiteral errCount = null, Option<TdsLiteral>? empercent = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TdsEmit.Instance.CreateTPumpErrorTableErrCount(this.ErrorTable, errCount ?? this.ErrCount, empercent ?? this.Empercent);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTPumpErrorTableErrCount(ctx.Apply(this.ErrorTable), ctx.Apply(this.ErrCount), ctx.Apply(this.Empercent));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		sealed class NodeFactory : Factory<TdsTPumpErrorTableErrCount, TdsTPumpErrorTableErrCount.Builder>
		{
			protected override TdsTPumpErrorTableErrCount CreateErrorNode(ref LocationInfo location) => new TdsTPumpErrorTableErrCount(ref location);
			protected override TdsTPumpErrorTableErrCount CreateErrorNode(Sequence<PlainAtom> text) => new TdsTPumpErrorTableErrCount(text);

			public override TdsTPumpErrorTableErrCount.Builder CreateBuilder(TdsTPumpErrorTableErrCount node) => new TdsTPumpErrorTableErrCount.Builder(node);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal sealed class Serializer : CompoundSerializer<TdsTPumpErrorTableErrCount>
		{
			public override long Key => TdsTPumpErrorTableErrCount.uniqueKey;

			protected override void WriteChildren(TdsTPumpErrorTableErrCount node, SerializerContext ctx)
			{
				ctx.Write(node.ErrorTable);
				ctx.Write(node.ErrCount);
				node.Empercent.Serialize(ctx);
			}

			protected override TdsTPumpErrorTableErrCount CreateObject(SerializerContext ctx) => new TdsTPumpErrorTableErrCount((TdsKeyword)ctx.Read(), (TdsLiteral)ctx.Read(), Option<TdsLiteral>.Read(ctx), 0);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : Zenletia.Common.AST.CompoundBuilder<TdsTPumpErrorTableErrCount>
		{
			TdsLiteral errCount;
			TdsLiteral empercent;

			public Builder(TdsTPumpErrorTableErrCount origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.errCount = origin.ErrCount;
					if (origin.Empercent.HasValue)
					{
						this.empercent = origin.Empercent.Value;
					}
				}
			}

			public override int TypeId => TdsConstants.TPumpErrorTableErrCount;
			public TdsLiteral ErrCount { get { return this.errCount; } set { if (base.Origin == null) { if (value == null) { throw new ArgumentNullException(nameof(value), "ErrCount value can't be null."); } } this.errCount = value; this.SetModified(); } }
			public TdsLiteral Empercent { get { return this.empercent; } set { this.empercent = value; this.SetModified(); } }

			protected override TdsTPumpErrorTableErrCount BuildImpl()
			{
				if (base.Origin != null)
				{
					return base.Origin.Copy(this.errCount, this.empercent, base.CopyTrackerToken);
				}

				try
				{
					return TdsEmit.Instance.TPumpErrorTableErrCount(this.errCount, this.empercent, this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw base.GetMissingMemberException(e);
				}
			}
		}
	}

}
