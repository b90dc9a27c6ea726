/*
 * Builds an argument list node for an execute body from a comma-separated sequence of arguments;
 * it has no tokens of its own and no comments parameter.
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
        public HvExecuteBodyArgumentList ExecuteBodyArgumentList(Sequence<SqlArgumentBase, SqlComma>? argumentList = null)
        {
            return CreateExecuteBodyArgumentList
            (
                argumentList: argumentList is null ? Sequence<SqlArgumentBase, SqlComma>.Empty : argumentList
            );
        }

        [ExcludeFromCodeCoverage]
        internal HvExecuteBodyArgumentList CreateExecuteBodyArgumentList(Sequence<SqlArgumentBase, SqlComma> argumentList)
        {
            // An empty list, including the one made from a null argument, takes the constructor
            // with a LocationInfo, here a default value. A list with any argument takes the plain
            // constructor.
            if (argumentList.IsEmpty && argumentList.IsEmpty)
            {
                LocationInfo location = default;
                return new HvExecuteBodyArgumentList
                (
                    argumentList,
                    ref location
                );
            }
            return new HvExecuteBodyArgumentList
            (
                argumentList: argumentList
            );
        }
    }
}
