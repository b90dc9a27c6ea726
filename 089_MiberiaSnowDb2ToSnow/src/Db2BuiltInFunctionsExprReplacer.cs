/*
 * Supplies a case-insensitive table of DB2 function names and their Snow names, and limits the
 * mapper to calls whose name appears in that table.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class DB2BuiltInFunctionsExprReplacer : SqlBuiltInFunctionsMapperDelegate<Db2ToSnowContext>
    {

        /// <summary>
        /// Keys compare with OrdinalIgnoreCase, so julian_day and JULIAN_DAY both map to
        /// DATE_TO_JULIAN_DAYS_UDF; the other four entries keep their own name.
        /// </summary>
        protected override ImmutableDictionary<string, FunctionMapping> NewMappings
            => ImmutableDictionary.Create<string, FunctionMapping>(StringComparer.OrdinalIgnoreCase)
                .Add("EXTRACT", new FunctionMapping("EXTRACT"))
                .Add("INSERT", new FunctionMapping("INSERT"))
                .Add("JULIAN_DAY", new FunctionMapping("DATE_TO_JULIAN_DAYS_UDF"))
                .Add("MONTH", new FunctionMapping("MONTH"))
                .Add("YEAR", new FunctionMapping("YEAR"));

        protected override bool IsApplicable(SqlFunctionExpr node, Db2ToSnowContext context)
        {
            // The formatted multipart name has repeated quotes stripped before the lookup in
            // FunctionsMappings.
            return FunctionsMappings.ContainsKey(LiteralEmitterUtils.RemoveMultipleQuotes(
                FunctionArgumentUtils.GetFunctionName(node, NameFormat.FormattedMultipart)));
        }
    }
}
