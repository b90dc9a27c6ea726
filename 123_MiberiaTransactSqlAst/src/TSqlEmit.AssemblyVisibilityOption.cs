/*
 * Builds the visibility option of an assembly from the Visibility keyword, the Equal operator and
 * an on/off token made from the caller's enum value. All three are created here with the same
 * comments, and the internal method hands them unchanged to the constructor.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlEmit : Emit
    {
        [ExcludeFromCodeCoverage]
        public TSqlAssemblyVisibilityOption AssemblyVisibilityOption(OnOffKeyword onOff, Comments comments = default(Comments))
        {
            return this.CreateAssemblyVisibilityOption(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Visibility, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), SqlEmit.Instance.OnOffKeyword(onOff, comments));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlAssemblyVisibilityOption CreateAssemblyVisibilityOption(TSqlKeyword visibility, SqlOperator equal, SqlOnOffKeyword onOff)
            => new TSqlAssemblyVisibilityOption(visibility, equal, onOff);
    }
}
