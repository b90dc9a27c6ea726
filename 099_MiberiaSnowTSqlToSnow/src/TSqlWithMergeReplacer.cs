using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Transact.Script.Ast;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Transforms a MERGE snippet inside the with clause to a SnowCte, 
    /// after, TSqlWithCteReplacer removes the CTE statement
    /// </summary>
    /// <example>
    /// <code>
    /// WITH tableA AS
    /// (
    ///     SELECT 9 AS a, 9 AS b UNION SELECT 10, 10
    /// ),
    /// tableB AS
    /// (
    ///     SELECT 9 AS a
    /// )
    ///
    /// MERGE tableB tB
    /// USING tableA tA ON tA.a = tB.a
    /// WHEN MATCHED THEN
    ///     UPDATE SET tB.a = 2
    /// WHEN NOT MATCHED THEN
    ///     INSERT (must_work)
    ///     VALUES (1);
    /// </code>
    /// <para>
    /// Converts to:
    /// <code>
    /// TableA AS
    /// (
    /// SELECT 9 AS a, 9 AS b UNION SELECT 10, 10
    /// ),
    /// tableBrenamedAs_tB AS 
    /// (
    /// SELECT 9 AS a
    /// )
    /// MERGE INTO tableBrenamedAs_tB tB
    /// USING tableA tA ON tA.a = tB.a
    /// WHEN MATCHED THEN
    ///     UPDATE SET tB.a = 2
    /// WHEN NOT MATCHED THEN
    ///     INSERT (must_work)
    ///     VALUES (1);
    /// </code>
    ///</para>
    /// </example>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlWithMergeReplacer : TopLevelUnitReplaceAstDelegate<SqlWithCte, SqlMergeStatement, TSqlToSnowContext>
    {
        private readonly WithMergeReplacer withMergeReplacer;

        public override PriorityLevel SCPriority => PriorityLevel.Highest - 90;

        [System.ComponentModel.Composition.ImportingConstructor]
        public TSqlWithMergeReplacer(WithMergeReplacer withMergeReplacer)
        {
            this.withMergeReplacer = withMergeReplacer;
        }

        protected override bool IsApplicable(SqlWithCte node, TSqlToSnowContext context)
        {
            return withMergeReplacer.IsApplicable(node, context);
        }

        protected override SqlMergeStatement NewNode(SqlWithCte node, TSqlToSnowContext ctx)
        {
            return withMergeReplacer.CreateNewMergeStatement(node, ctx);
        }
    }
}
