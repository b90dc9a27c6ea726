/*
 * Builds the node for SET or RESET followed by DOWN.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    //Partial AST grammar
    
    //AlterTableSetResetDown::
    //    SetOrReset DOWN#;

    public partial class TdEmit : Emit
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAlterTableSetResetDown AlterTableSetResetDown(SetOrResetKeyword keyword, Comments comments = default)
        {
            // This class's Instance turns the SetOrResetKeyword enum value into a
            // TdSetOrResetKeyword token, and DOWN is a T12Data keyword. Both receive the same
            // comments object.
            return CreateAlterTableSetResetDown(
                Instance.SetOrResetKeyword(keyword,comments),
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Down,comments)
            );
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAlterTableSetResetDown CreateAlterTableSetResetDown(TdSetOrResetKeyword keyword, TdKeyword down)
        {
            return new TdAlterTableSetResetDown(keyword,down);
        }
    }
}
