/*
 * Builds the node for the fixed clause DROP NORMALIZE by creating both keywords and passing them
 * to the internal factory.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.T12Data.Sql.Ast
{
    //Partial AST grammar
    
    //AlterTableDropNormalize::
    //    DROP NORMALIZE;

    public partial class TdEmit : Emit
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAlterTableDropNormalize AlterTableDropNormalize(Comments comments = default)
        {
            // Both keywords come from the AnsiSql set through SqlEmit and share the same comments
            // object; nothing here is optional.
            return CreateAlterTableDropNormalize(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop,comments),SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Normalize,comments));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAlterTableDropNormalize CreateAlterTableDropNormalize(SqlKeyword drop, SqlKeyword normalize)
        {
            return new TdAlterTableDropNormalize(drop,normalize);
        }
    }
}
