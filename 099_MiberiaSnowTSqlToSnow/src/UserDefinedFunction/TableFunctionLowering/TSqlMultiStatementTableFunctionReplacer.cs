/*
 * Rebuilds a T-SQL CREATE FUNCTION as a Snowflake CREATE OR REPLACE FUNCTION, but only when it
 * returns a table type and its children have lowered the body into the context's
 * LoweredTableFunctionQuery. In that case the new function keeps the name, parameters, specs and
 * dispatch clause and takes the declared columns. Its body is that one query wrapped in a
 * double-dollar routine body. IsInsideFunction is set to true before the children are visited and
 * back to false after them.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.TableFunctionLowering;

/// <summary>
/// Exported through MEF as an extensible AST delegate for the TSql-&gt;Snow conversion.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlMultiStatementTableFunctionReplacer
    : TSqlTopLevelObjectReplaceAstDelegate<SqlCreateFunction, SqlDataDefinitionLanguage>
{
    private readonly TSqlToSnowNameTransformer nameTransformer;

    [ImportingConstructor]
    public TSqlMultiStatementTableFunctionReplacer(TSqlToSnowNameTransformer nameTransformer)
    {
        this.nameTransformer = nameTransformer;
    }

    /// <summary>
    /// Comments inside the replaced node are not carried into the new node.
    /// </summary>
    public override bool PreserveInnerComments => false;
    public override PriorityLevel SCPriority => PriorityLevel.HIGH;

    protected override void BeforeChildren(SqlCreateFunction node, TSqlToSnowContext ctx)
    {
        // The flag is set before the base call, so every child visit sees that it is inside a
        // function.
        ctx.IsInsideFunction = true;
        base.BeforeChildren(node, ctx);
    }

    protected override SqlDataDefinitionLanguage NewNode(SqlCreateFunction node, TSqlToSnowContext ctx)
    {
        // Only functions returning a table type whose body the children lowered to one query are
        // rebuilt; any other function is returned unchanged.
        if (node.ReturnsClause.Value.ReturnsType is not TSqlReturnsTableType table || ctx.LoweredTableFunctionQuery is null) return node;

        // Only the columns declared in the RETURNS table type become the result columns.
        var columns = TSqlTableFunctionBodyShape.DeclaredColumnsOnly(node.ReturnsClause.Value, table, ctx);
        var body = Sf.RoutineBody(Sf.DoubleDollarSignBody(
            Sequence.Create(new List<ISqlStatement> { ctx.LoweredTableFunctionQuery })));
        // The query is cleared once it is consumed, so a later function cannot pick up this
        // function's body.
        ctx.LoweredTableFunctionQuery = null;

        return Sf.CreateFunction(
            Sql.CreateFunctionStart(new SqlStartOption[] { SqlEmit.Instance.OrReplace() }, null),
            node.SchemaQualifiedRoutineName, node.ParameterList.GetValueOrDefault(), columns, node.Specs,
            ObjectTaggingProvider.GetObjectTagComment(ctx),
            null, node.DispathClause.GetValueOrDefault(), body);
    }

    protected override void AfterChildren(SqlCreateFunction node, TSqlToSnowContext ctx)
    {
        // The flag is reset after the children are visited, so nodes outside the function do not
        // see it as set.
        ctx.IsInsideFunction = false;
        base.AfterChildren(node, ctx);
    }
}
