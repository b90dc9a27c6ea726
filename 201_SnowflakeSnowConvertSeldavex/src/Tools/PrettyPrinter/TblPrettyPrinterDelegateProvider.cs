/*
 * Binds TblDelegateProvider to PrettyPrinterContext for the Tbl pretty printer and adds no members
 * of its own.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Seldavex.AST;

namespace Snowflake.SnowConvert.Seldavex.Tools.PrettyPrinter
{
    public class TblPrettyPrinterDelegateProvider : TblDelegateProvider<PrettyPrinterContext>
    {
        [ExcludeFromCodeCoverage]
        public TblPrettyPrinterDelegateProvider()
        {
        }
    }
}
