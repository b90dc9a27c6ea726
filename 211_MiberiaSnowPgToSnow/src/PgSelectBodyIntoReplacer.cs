using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Some SELECT INTO code is basically 'shared functions code' and thus may be located not
/// on the last part of the SelectBody (after a WHERE clause, for example), so before converting
/// the code we need to move it to the correct location.
/// </summary>
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgSelectBodyIntoReplacer : SingleReplaceAstDelegate<SqlSelectBody, SqlSelectBody, PgToSnowContext>
{
    /// <summary>
    /// Applies when an INTO sits either in the dedicated IntoClause slot or among the start
    /// options, where it can land when written right after SELECT.
    /// </summary>
    protected override bool IsApplicable(SqlSelectBody node, PgToSnowContext context) =>
        node.IntoClause is not null 
        || node.StartOptions.Any(x=> x is SqlInto);

    /// <summary>
    /// Start options lose every INTO; each INTO from the start options is appended in order, and
    /// each INTO already among the body clauses is inserted at the front. The other clauses keep
    /// their relative order.
    /// </summary>
    protected override SqlSelectBody NewNode(SqlSelectBody node, PgToSnowContext ctx)
    {
        List<ISqlSelectBodyStartOption> empty = new List<ISqlSelectBodyStartOption>();
        List<SqlSelectBodyClause> selectBodyClauses = new List<SqlSelectBodyClause>();
        
        foreach (var startOption in node.StartOptions)
        {
            if (startOption is SqlInto sqlInto)
            {
                selectBodyClauses.Add(sqlInto);
                continue;
            }
            
            empty.Add(startOption);
        }
        
        foreach (SqlSelectBodyClause clause in node.SelectBodyClauses)
        {
            if (clause is SqlInto sqlInto)
            {
                // Inserting at index 0 keeps an INTO that was placed after WHERE ahead of
                // FROM/WHERE in the rebuilt body.
                selectBodyClauses.Insert(0, sqlInto);
                continue;
            }
            
            selectBodyClauses.Add(clause);
        }
        
        return Sql.SelectBody(empty, node.Columns, selectBodyClauses);
    }
}
