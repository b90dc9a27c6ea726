#nullable enable

using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// PREPROCESS pass that runs the T-SQL <c>@@CURSOR_ROWS</c> analyzer
    /// (see <see cref="TSqlCursorRowsAnalyzer"/>) over every
    /// <see cref="SqlCreateProcedure"/> whose body is a
    /// <see cref="TSqlRoutineBody"/>. The walk is performed only when
    /// <see cref="TSqlPreProcessContext.ProvesCursorRows"/> is <c>true</c>;
    /// otherwise the body is skipped.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlCursorRowsPreprocess : BaseSearchAstDelegate<SqlCreateProcedure, TSqlPreProcessContext>
    {
        protected override void Visit(SqlCreateProcedure node, TSqlPreProcessContext ctx)
        {
            // Procedures whose body is not a T-SQL routine body are skipped even when cursor-row
            // proof is enabled.
            if (ctx.ProvesCursorRows && node.RoutineBody is TSqlRoutineBody tSqlBody)
            {
                TSqlCursorRowsAnalyzer.Analyze(tSqlBody, ctx);
            }
        }
    }
}
