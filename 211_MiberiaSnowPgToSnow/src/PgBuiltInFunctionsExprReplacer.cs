/*
 * Maps built-in function names from the Pg, GP and Nz dialects to Snow function names using a
 * case-insensitive name table. Some entries rename the function (DEXP to EXP, TEXTLEN to LENGTH),
 * some keep the name, and some attach an issue name that marks different behavior or no support.
 * The inherited base delegate does the rewriting, and IsApplicable decides which call nodes reach
 * it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using PgSql = Miberia.Pg.Sql.Ast.PgEmit;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class PgBuiltInFunctionsExprReplacer
    : SqlBuiltInFunctionsMapperDelegate<PgToSnowContext>
    {
        /// <summary>
        /// The property is expression-bodied, so every read builds a new dictionary. Keys use
        /// OrdinalIgnoreCase, so textlen, TextLen and TEXTLEN all match the TEXTLEN entry. An entry
        /// such as ADD_MONTHS keeps its name but carries PgFunctionNotSupported, while
        /// CLOCK_TIMESTAMP both changes name and carries a behavior issue.
        /// </summary>
        protected override ImmutableDictionary<string, FunctionMapping> NewMappings
            => ImmutableDictionary.Create<string, FunctionMapping>(StringComparer.OrdinalIgnoreCase)
            .Add("ADD_MONTHS", new FunctionMapping("ADD_MONTHS", IssueName.PgFunctionNotSupported))
            .Add("AGE", new FunctionMapping("AGE", IssueName.PgAgeFunctionDifferentBehavior))
            .Add("ARRAY_CONCAT", new FunctionMapping("ARRAY_CAT"))
            .Add("ARRAY_FLATTEN", new FunctionMapping("ARRAY_FLATTEN", IssueName.PgFunctionNotSupported))
            .Add("BOOL_AND", new FunctionMapping("BOOLAND_AGG"))
            .Add("BOOL_OR", new FunctionMapping("BOOLOR_AGG"))
            .Add("CLOCK_TIMESTAMP", new FunctionMapping("CURRENT_TIMESTAMP", IssueName.PgClockTimestampDifferentBehavior))
            .Add("DATE_PART_YEAR", new FunctionMapping("YEAR", IssueName.PgFunctionNotSupported))
            .Add("DATE_TRUNC", new FunctionMapping("DATE_TRUNC"))
            .Add("DEXP", new FunctionMapping("EXP"))
            .Add("DLOG1", new FunctionMapping("LN"))
            .Add("GET_ARRAY_LENGTH", new FunctionMapping("ARRAY_SIZE"))
            .Add("IS_ARRAY", new FunctionMapping("IS_ARRAY", IssueName.PgFunctionNotSupported))
            .Add("IS_BOOLEAN", new FunctionMapping("IS_BOOLEAN", IssueName.PgFunctionNotSupported))
            .Add("LISTAGG", new FunctionMapping("LISTAGG", IssueName.PgFunctionNotSupported))
            .Add("MD5", new FunctionMapping("MD5"))
            .Add("NUMERIC", new FunctionMapping("TO_NUMERIC"))
            .Add("RATIO_TO_REPORT", new FunctionMapping("RATIO_TO_REPORT", IssueName.PgFunctionNotSupported))
            .Add("TEXTLEN", new FunctionMapping("LENGTH"))
            .Add("TO_CHAR", new FunctionMapping("TO_CHAR"))
            .Add("TIMEZONE", new FunctionMapping("CONVERT_TIMEZONE"));

        /// <summary>
        /// The name is read in NameFormat.Name form and passed through RemoveMultipleQuotes before
        /// lookup, so a quoted spelling can match the same key as an unquoted one. The lookup uses
        /// the inherited FunctionsMappings, not NewMappings directly.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, PgToSnowContext context)
            => FunctionsMappings.ContainsKey(LiteralEmitterUtils.RemoveMultipleQuotes(FunctionArgumentUtils.GetFunctionName(node, NameFormat.Name)));

    }
}
