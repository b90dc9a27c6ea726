/*
 * Applies the base class's table-valued-parameter lowering to CREATE FUNCTION. It admits only
 * functions with a RETURNS clause whose declared return column list, if one exists, is projected
 * by the body as judged by TSqlDeclaredTableValuedBodyContract.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlFunctionTableValuedParameterLoweringPreprocess :
    TSqlTableValuedParameterLoweringPreprocessBase<SqlCreateFunction>
{
    protected override bool IsRoutineAdmissible(SqlCreateFunction node, TSqlPreProcessContext ctx)
    {
        return node.ReturnsClause.HasValue &&
               (!Utils.TSqlDeclaredTableValuedBodyContract.DeclaresReturnColumnList(node)
                || Utils.TSqlDeclaredTableValuedBodyContract.ProjectsDeclaredReturnColumnList(node, ctx));
    }
}
