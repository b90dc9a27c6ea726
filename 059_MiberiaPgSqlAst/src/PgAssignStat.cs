/*
 * Models a top-level Pg assignment of one value to one variable, and reports its target and value
 * through the assignment interface as sequences of zero or one item.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast;

public partial class PgAssignStat
    : SqlStat
        , ISqlTopLevelStatement
        , ISqlVariableAssignment
{
    public readonly SqlExpr            Variable;
    public readonly SqlAssignOperator  Assign;
    public readonly ISqlVariableValue  Value;

    public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

    public IEnumerable<ISqlName> GetAssignedVariableNames()
    {
        // Yields nothing when the target expression is not a plain name, so callers can get an
        // empty sequence.
        if (this.Variable is ISqlName sqlName) 
			yield return sqlName;
    }
    
    public IEnumerable<SqlExpr> GetAssignedValues()
    {
        if (this.Value is SqlExpr sqlExpr)
            yield return sqlExpr;
    }
}
