/*
 * Declares the immutable members of a TdCollect statement node, each set once by its constructors,
 * together with the node's constants.
 */
using System.CodeDom.Compiler;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public partial class TdCollect : SqlStat, IT12DataAst, ISqlStatisticsStat, ISqlTopLevelStatement
	{
		public readonly SqlKeyword Collect;
		public readonly Option<TdKeyword> Summary;
		public readonly TdStatisticsStat Statistics;
		public readonly Option<TdCollectUsing> CollectUsing;
		public readonly Sequence<TdCollectExpr, SqlComma> CollectStat;
		public readonly SqlKeyword On;
		public readonly TdTemporary CollectOnTemporary;
		public readonly Sequence<TdCollectExpr, SqlComma> CollectStat2;
		public readonly Option<TdCollectFromOption> FromOption;
		/// <summary>
		/// Used as the exception's argument name when the Collect keyword is missing.
		/// </summary>
		public const string NodeName = "Collect";
		private static readonly Nil InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723623950467L;
		
		/// <summary>
		/// Fixed operation name for this statistics statement, independent of the node's members.
		/// </summary>
		public string StatisticsOperation => "COLLECT";
	}
}
