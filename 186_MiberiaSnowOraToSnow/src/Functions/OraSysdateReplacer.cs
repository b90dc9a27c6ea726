/*
 * Replaces Oracle SYSDATE with a CURRENT_TIMESTAMP call that has an empty argument list. When the
 * conversion service is present and its DisableDateAsTimestamp flag is set, CURRENT_DATE is used
 * instead. The service is imported with AllowDefault, so it may be null; the null-conditional
 * comparison then falls back to CURRENT_TIMESTAMP.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSysdateReplacer : OraSingleReplaceAstDelegate<OraSysdateFunction, SqlExpr, OraToSnowContext>
    {
        private const string CurrentDate = "CURRENT_DATE";
        private const string CurrentTimestamp = "CURRENT_TIMESTAMP";

        private readonly OraConversionService ConversionFlagsService;

        [ImportingConstructor]
        public OraSysdateReplacer(
            [Import(AllowDefault = true)] OraConversionService conversionFlagsService)
        {
            ConversionFlagsService = conversionFlagsService;
        }

        protected override SqlExpr NewNode(OraSysdateFunction node, OraToSnowContext ctx)
        {
            var currentFunctionName = ConversionFlagsService?.DisableDateAsTimestamp == true ? CurrentDate : CurrentTimestamp;

            var argumentList = Sql.ArgumentList(null);
            return Sql.FunctionExpr(Sql.SingleNameExpr(currentFunctionName), argumentList);
        }
    }
}
