/*
 * Builds INPUTFORMAT with an input class name, followed by OUTPUTFORMAT with an output class name.
 * Both keywords are dialect keywords from Instance.Keyword and get the same comments. The class
 * names are literals supplied by the caller, and CreateInputFormat passes the four parts to the
 * constructor in that order.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvInputFormat InputFormat(SqlLiteral inputClassName, SqlLiteral outputClassName, Comments comments = default)
        {
            return CreateInputFormat
            (
                inputformat: Instance.Keyword(Ast.Keyword.Inputformat, comments),
                inputClassName: inputClassName,
                outputformat: Instance.Keyword(Ast.Keyword.Outputformat, comments),
                outputClassName: outputClassName
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvInputFormat CreateInputFormat(HvKeyword inputformat, SqlLiteral inputClassName, HvKeyword outputformat, SqlLiteral outputClassName)
        {
            return new HvInputFormat
            (
                inputformat: inputformat,
                inputClassName: inputClassName,
                outputformat: outputformat,
                outputClassName: outputClassName
            );
        }
    }
}
