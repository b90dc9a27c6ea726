using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// Handles SnowScript anonymous block compound operations for TSql to SnowFlake conversions.
    /// </summary>
    [Export(typeof(TSqltoSSCompoundHandler))]
    public class TSqltoSSCompoundHandler
    {
        private readonly IEwiProcessor ewiProcessor;

        [ImportingConstructor]
        public TSqltoSSCompoundHandler(IEwiProcessor ewiProcessor)
        {
            this.ewiProcessor = ewiProcessor;
        }

        private static SqlEmit Sql => SqlEmit.Instance;
        private static SfEmit Sf => SfEmit.Instance;

        /// <summary>
        /// Adds default return to the SnowScript and returns the resulting union in a list
        /// </summary>
        public List<ISqlStatement> AddDefaultReturn(Zenletia.Common.AST.Sequence<ISqlStatement> statements)
        {
            // The default return yields an empty string literal and is emitted on its own line.
            var defaultReturn = Sf.Stat(Sql.ReturnStatement(Sql.LiteralExpr(string.Empty)), semicolon: true);
            // A block that is empty or holds a single empty statement gets only the default
            // return, so the placeholder statement is dropped.
            if (statements.IsEmpty ||
                (statements is not null && statements.Count == 1 && statements.First is TSqlEmptyStat))
            {
                return new List<ISqlStatement>() { defaultReturn };
            }
            var resultList = statements.ToList();
            resultList.Add(defaultReturn);
            return resultList;
        }

        /// <summary>
        /// Adds the return resultset for select statements and returns the resulting union in a list
        /// </summary>
        public List<ISqlStatement> AddReturnResultSet(
            Zenletia.Common.AST.Sequence<ISqlStatement> statements,
            int resultsetCount,
            TSqlToSnowContext ctx,
            string resultSetName)
        {
            var resultList = statements.ToList();

            var returnStat = TSqlToSSReturnResultsetsEmitter.EmitReturnStat(resultsetCount, resultSetName);

            // A block can return only one result set, so more than one is flagged on the return
            // statement.
            if (resultsetCount > 1)
            {
                ewiProcessor?.AddEwiDecoration(returnStat, ctx, Snow.Issues.IssueName.SelectMultipleResultsets);
            }

            resultList.Add(returnStat);
            return resultList;
        }

        /// <summary>
        /// Decides whether the SnowScript tail should receive DEFAULT_RETURN_TYPE.
        /// </summary>
        public bool ShouldAddDefaultReturn(Zenletia.Common.AST.Sequence<ISqlStatement> statements, TSqlToSnowContext context)
        {
            // The default return is needed only when no statement in the block would execute.
            return !TSqlEmptyBlockGuard.HasExecutableStatement(statements, context.ItemInstance);
        }
    }
}
