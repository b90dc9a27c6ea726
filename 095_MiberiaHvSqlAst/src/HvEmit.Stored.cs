/*
 * Builds a STORED clause from the dialect STORED keyword, an as-or-by keyword made by AsByKeyword,
 * and a stored option. Only STORED is created here, with the caller's comments. SkewedBy takes the
 * result as its optional storedAs, and CreateStored only calls the constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvStored Stored(HvAsByKeyword asOrBy, HvStoredOption storedOption, Comments comments = default)
        {
            return CreateStored
            (
                stored: Instance.Keyword(Ast.Keyword.Stored, comments),
                asOrBy: asOrBy,
                storedOption: storedOption
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvStored CreateStored(HvKeyword stored, HvAsByKeyword asOrBy, HvStoredOption storedOption)
        {
            return new HvStored
            (
                stored: stored,
                asOrBy: asOrBy,
                storedOption: storedOption
            );
        }
    }
}
