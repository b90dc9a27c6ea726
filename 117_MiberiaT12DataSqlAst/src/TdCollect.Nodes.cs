/*
 * Defines how a TdCollect node is constructed, validated, exposed as nine ordered child slots,
 * copied and rebuilt. The internal constructors run MemberValidation before delegating, while the
 * protected constructors assign members without checks. GetSlot, Replace and the serializer all
 * walk the members in one order: Collect, Summary, Statistics, CollectUsing, CollectStat, On,
 * CollectOnTemporary, CollectStat2, FromOption. Copy and Replace both create new nodes through
 * TdEmit.Instance.CreateCollect, and NodeFactory supplies builders and error nodes.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Sql.Ast
{
	public partial class TdCollect : SqlStat, IT12DataAst, ISqlStatisticsStat
	{
		/// <summary>
		/// Validation sits in the constructor initializer as a conditional, so it throws before any
		/// member is assigned; the trailing 0 selects the unchecked protected overload.
		/// </summary>
		internal TdCollect(
			SqlKeyword collect,
			Option<TdKeyword> summary,
			TdStatisticsStat statistics,
			Option<TdCollectUsing> collectUsing,
			Sequence<TdCollectExpr, SqlComma> collectStat,
			SqlKeyword on,
			TdTemporary collectOnTemporary,
			Sequence<TdCollectExpr, SqlComma> collectStat2,
			Option<TdCollectFromOption> fromOption)
			: this(
				MemberValidation(collect, statistics, collectStat, on, collectOnTemporary, collectStat2) ? collect : default,
				summary,
				statistics,
				collectUsing,
				collectStat,
				on,
				collectOnTemporary,
				collectStat2,
				fromOption, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword collect,
			TdStatisticsStat statistics,
			Sequence<TdCollectExpr, SqlComma> collectStat,
			SqlKeyword on,
			TdTemporary collectOnTemporary,
			Sequence<TdCollectExpr, SqlComma> collectStat2)
		{
			// Checks run in member order and report only the first null, e.g. with both statistics
			// and on null the exception names Statistics. Summary, CollectUsing and FromOption are
			// Options and are not checked, and a missing Collect keyword is reported under
			// NodeName.
			string argumentName = null;
			if (collect is null)
				argumentName = NodeName;
			else if (statistics is null)
				argumentName = nameof(Statistics);
			else if (collectStat is null)
				argumentName = nameof(CollectStat);
			else if (on is null)
				argumentName = nameof(On);
			else if (collectOnTemporary is null)
				argumentName = nameof(CollectOnTemporary);
			else if (collectStat2 is null)
				argumentName = nameof(CollectStat2);
			if (argumentName != null)
				throw new ArgumentNullException(argumentName, "TdCollect must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Assigns members without validation; __filler only gives this overload a signature
		/// distinct from the validating internal one, and TdCollect.Serializer calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdCollect(
			SqlKeyword collect,
			Option<TdKeyword> summary,
			TdStatisticsStat statistics,
			Option<TdCollectUsing> collectUsing,
			Sequence<TdCollectExpr, SqlComma> collectStat,
			SqlKeyword on,
			TdTemporary collectOnTemporary,
			Sequence<TdCollectExpr, SqlComma> collectStat2,
			Option<TdCollectFromOption> fromOption, int __filler)
			: base(0)
		{
			// Reads InitToken, which the static constructor copies from
			// TdLanguageServices.InitToken.
			_ = InitToken;
			Collect = collect;
			Summary = summary;
			Statistics = statistics;
			CollectUsing = collectUsing;
			CollectStat = collectStat;
			On = on;
			CollectOnTemporary = collectOnTemporary;
			CollectStat2 = collectStat2;
			FromOption = fromOption;
		}
		
		/// <summary>
		/// Runs the same null checks as the first constructor, for nodes that carry a source
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdCollect(
			SqlKeyword collect,
			Option<TdKeyword> summary,
			TdStatisticsStat statistics,
			Option<TdCollectUsing> collectUsing,
			Sequence<TdCollectExpr, SqlComma> collectStat,
			SqlKeyword on,
			TdTemporary collectOnTemporary,
			Sequence<TdCollectExpr, SqlComma> collectStat2,
			Option<TdCollectFromOption> fromOption,
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(collect, statistics, collectStat, on, collectOnTemporary, collectStat2) ? collect : default,
				summary,
				statistics,
				collectUsing,
				collectStat,
				on,
				collectOnTemporary,
				collectStat2,
				fromOption)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected TdCollect(
			ref LocationInfo locationInfo,
			SqlKeyword collect,
			Option<TdKeyword> summary,
			TdStatisticsStat statistics,
			Option<TdCollectUsing> collectUsing,
			Sequence<TdCollectExpr, SqlComma> collectStat,
			SqlKeyword on,
			TdTemporary collectOnTemporary,
			Sequence<TdCollectExpr, SqlComma> collectStat2,
			Option<TdCollectFromOption> fromOption)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Collect = collect;
			Summary = summary;
			Statistics = statistics;
			CollectUsing = collectUsing;
			CollectStat = collectStat;
			On = on;
			CollectOnTemporary = collectOnTemporary;
			CollectStat2 = collectStat2;
			FromOption = fromOption;
		}
		
		/// <summary>
		/// Member-less node whose error flag is passed straight to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdCollect(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TdCollect(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		
		/// <summary>
		/// Always passes true as the error flag; NodeFactory.CreateErrorNode uses this overload and
		/// the text overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdCollect(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected TdCollect(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.Collect;
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices 0 to 8 follow member order, matching Replace and the serializer. Scalar
			// children fill the slot directly, while Option and Sequence members fill it
			// themselves, and any other index throws.
			switch (index)
			{
				case 0:
					return slot.Fill(Collect);
				case 1:
					return Summary.Fill(ref slot);
				case 2:
					return slot.Fill(Statistics);
				case 3:
					return CollectUsing.Fill(ref slot);
				case 4:
					return CollectStat.Fill(ref slot);
				case 5:
					return slot.Fill(On);
				case 6:
					return slot.Fill(CollectOnTemporary);
				case 7:
					return CollectStat2.Fill(ref slot);
				case 8:
					return FromOption.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 9;
		
		[ExcludeFromCodeCoverage]
		public static Factory<TdCollect, Builder> Factory => factory ?? (factory = new NodeFactory());
		
		/// <summary>
		/// Arguments left at default keep this node's values, and Collect and On are always reused.
		/// The nullable Option parameters let a caller pass an empty Option to drop CollectUsing or
		/// FromOption, which a plain default could not express.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdCollect Copy(
			bool? summary = default,
			TdStatisticsStat statistics = default,
			Option<TdCollectUsing>? collectUsing = default,
			Sequence<TdCollectExpr, SqlComma> collectStat = default,
			TdTemporary collectOnTemporary = default,
			Sequence<TdCollectExpr, SqlComma> collectStat2 = default,
			Option<TdCollectFromOption>? fromOption = default,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = TdEmit.Instance.CreateCollect(
				Collect,
				summary.HasValue ? summary.Value ? (Option<TdKeyword>)Keyword.Summary : Option.Empty : Summary,
				statistics ?? Statistics,
				collectUsing.HasValue ? collectUsing.Value : CollectUsing,
				collectStat ?? CollectStat,
				On,
				collectOnTemporary ?? CollectOnTemporary,
				collectStat2 ?? CollectStat2,
				fromOption.HasValue ? fromOption.Value : FromOption);
			// Registers the new node with trackerTokenSource before it is returned.
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every member, including Collect and On, goes through ctx.Apply in slot order.
			return TdEmit.Instance.CreateCollect(
				ctx.Apply(Collect),
				ctx.Apply(Summary),
				ctx.Apply(Statistics),
				ctx.Apply(CollectUsing),
				ctx.Apply(CollectStat),
				ctx.Apply(On),
				ctx.Apply(CollectOnTemporary),
				ctx.Apply(CollectStat2),
				ctx.Apply(FromOption));
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;
		
		static TdCollect()
		{
			InitToken = TdLanguageServices.InitToken;
		}
		
		/// <summary>
		/// Error nodes come from the member-less constructors; CreateBuilder seeds a Builder from
		/// the given node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdCollect, Builder>
		{
			protected override TdCollect CreateErrorNode(ref LocationInfo location)
			{
				return new TdCollect(ref location);
			}
			
			protected override TdCollect CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdCollect(text);
			}
			
			public override Builder CreateBuilder(TdCollect node)
			{
				return new Builder(node);
			}
		}
	}
}
