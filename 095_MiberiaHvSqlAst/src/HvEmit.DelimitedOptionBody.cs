/*
 * Holds the shared body of the delimited options: a defined-or-terminated keyword, an as-or-by
 * keyword and a character literal. It creates no tokens and takes no comments, since both keywords
 * arrive already built by DefinedTerminatedKeyword and AsByKeyword. The result goes into
 * DelimitedCollection, DelimitedFields, DelimitedLines, DelimitedMapKeys and DelimitedNull.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvDelimitedOptionBody DelimitedOptionBody(HvDefinedTerminatedKeyword definedTerminated, HvAsByKeyword asOrBy, SqlLiteralExpr @char)
        {
            return CreateDelimitedOptionBody
            (
                definedTerminated: definedTerminated,
                asOrBy: asOrBy,
                @char: @char
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvDelimitedOptionBody CreateDelimitedOptionBody(HvDefinedTerminatedKeyword definedTerminated, HvAsByKeyword asOrBy, SqlLiteralExpr @char)
        {
            return new HvDelimitedOptionBody
            (
                definedTerminated: definedTerminated,
                asOrBy: asOrBy,
                @char: @char
            );
        }
    }
}
