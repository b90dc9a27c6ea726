using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Procedure;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Common.Delegates.DynamicSqlAnalysis;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.DynamicSql
{
    /// <summary>
    /// T-SQL's dynamic SQL execute replacer: an EXEC whose string the dynamic SQL analysis resolved becomes
    /// EXECUTE IMMEDIATE of that body (TSqlToSSExecuteReplacer stands down for it).
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlDynamicSqlExecuteReplacer : DynamicSqlExecuteReplacer
    {
        [ImportingConstructor]
        public TSqlDynamicSqlExecuteReplacer([Import(AllowDefault = true)] IEwiInformationService ewiInformation = null)
            : base(ewiInformation, null)
        {
        }

        /// <summary>
        /// An sp_executesql whose statement text and parameter list are known and whose
        /// parameters are all inputs passed as variables becomes EXECUTE IMMEDIATE of that text,
        /// each parameter reference bound in order through USING, e.g.
        /// EXECUTE IMMEDIATE 'SELECT a FROM t WHERE id = ?' USING (ID). OUTPUT parameters need
        /// their values copied back, which the one statement cannot do, so they refuse it.
        /// </summary>
        public static bool TryCreateNativeBindingExecute(
            SqlExecute execute,
            TSqlExecuteSpExecSqlBody body,
            TSqlToSnowContext ctx,
            out SqlExecute nativeExecute)
        {
            nativeExecute = null;
            if (body.Parameters.Count < 3
                || body.Parameters[0] is not TSqlExecuteProcedureArg statement
                || body.Parameters[1] is not TSqlExecuteProcedureArg definition
                || !TSqlSpExecuteSqlNativeLowering.TryReadString(statement.Value, ctx, out var sql)
                || !TSqlSpExecuteSqlNativeLowering.TryReadString(definition.Value, ctx, out var definitionText))
            {
                return false;
            }

            var declarations = TSqlSpExecuteSqlNativeLowering.ParseDeclarations(definitionText);
            if (declarations.Count == 0
                || declarations.Any(declaration => declaration.IsOutput)
                || !TSqlSpExecuteSqlNativeLowering.TryAssociateActuals(body, declarations, out var actuals)
                || actuals.Values.Any(actual => actual.Value is not ISqlName)
                || !TSqlSpExecuteSqlNativeLowering.TryRewriteSql(
                    sql.Trim().TrimEnd(';'), declarations, out var rewritten, out var occurrences))
            {
                return false;
            }

            var options = new List<SqlExecuteBodyOption>();
            if (occurrences.Count > 0)
            {
                options.Add(Sql.ExecuteBodyUsing(Sql.Using(true, occurrences
                    .Select(index => Sql.UsingItem(Sql.SingleNameExpr((SqlIdent)((ISqlName)actuals[index].Value)
                        .GetName(NameFormat.DefaultFormat).TrimStart('@', ':'))))
                    .ToArray())));
            }

            nativeExecute = execute.Copy(
                Sql.ExecuteImmediate(),
                Sql.ExecuteBodyExpr(Sql.LiteralExpr(Sql.NlString(rewritten.Replace("'", "''"))), options),
                ctx);
            return true;
        }

        private static SqlEmit Sql => SqlEmit.Instance;
    }
}
