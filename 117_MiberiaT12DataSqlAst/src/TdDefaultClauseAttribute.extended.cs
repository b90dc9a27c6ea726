/*
 * Convenience accessors for the default clause. GetDefaultValueExpression returns the value
 * expression only when the clause has an option and that option is an expression option; otherwise
 * it returns null. GetDefaultClause returns the clause itself.
 */
namespace Miberia.T12Data.Sql.Ast;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

public partial class TdDefaultClauseAttribute
{
    public SqlExpr GetDefaultValueExpression() =>
        this.DefaultClause.DefaultOption
            .HasValue
            ? (this.DefaultClause.DefaultOption.Value as SqlDefaultOptionExpression)?.ValueExpression
            : null;

    public SqlDefaultClause GetDefaultClause() => this.DefaultClause;
}
