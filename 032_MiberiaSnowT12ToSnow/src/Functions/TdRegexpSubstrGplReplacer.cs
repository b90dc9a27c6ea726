/*
 * Specializes the regular-expression substring replacer base for capture groups above zero,
 * wrapping the generated call so that an empty match comes back as NULL. It also defines a small
 * struct that carries the source call.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Functions
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdRegexpSubstrGplCaptureGroupReplacer : TdRegexpSubstrGplReplacerBase
    {
        /// <summary>
        /// Groups 0 and below are not handled by this class.
        /// </summary>
        protected override bool HandlesGroup(int group) => group > 0;

        protected override SqlExpr WrapEmptyResult(
            SqlFunctionExpr regexpSubstr,
            SqlFunctionExpr node,
            T12ToSnowReplacerContext ctx)
        {
            // NULLIF(call, '') yields NULL when the extracted group is the empty string, and the
            // extracted text otherwise.
            List<SqlArgumentBase> args = [
                Sql.Argument(regexpSubstr),
                Sql.Argument(Sql.LiteralExpr(string.Empty)),
            ];
            return Sql.FunctionExpr(Sql.SingleNameExpr("NULLIF"), Sql.ArgumentList(args));
        }
    }

    /// <summary>
    /// Readonly struct holding the original function expression, set once through the primary
    /// constructor.
    /// </summary>
    public readonly struct TdRegexpSubstrGplLocalContext(SqlFunctionExpr source)
    {
        public SqlFunctionExpr Source { get; } = source;
    }
}
