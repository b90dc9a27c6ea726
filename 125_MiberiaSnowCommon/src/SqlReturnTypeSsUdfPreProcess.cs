using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// This preprocess checks the return data type of a function to see if it contains 
    /// any of the unsupported return values and decorates it with the reason if any.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public partial class SqlReturnTypeSsUdfPreProcess<TContext>
        : BaseSearchAstDelegate<SqlReturnsClause, TContext> where TContext : PreProcessContext
    {
        protected override bool IsApplicable(SqlReturnsClause node, TContext ctx)
        {
            return ctx.IsInsideFunction;
        }

        protected override void Visit(SqlReturnsClause node, TContext ctx)
        {
            if (!HasUnsupportedReturnDataType(node))
            {
                return;
            }

            ctx.ToSnowScriptUdf = false;
            ctx.ToSqlExpressionUdf = false;
            ctx.UnsupportedSsUdfElements.Add("UNSUPPORTED RETURN TYPE");
        }

        protected virtual bool HasUnsupportedReturnDataType(SqlReturnsClause node)
        {
            // Only an explicit data type is checked; other return forms are never treated as
            // unsupported.
            return node.ReturnsType is SqlReturnsDataType { DataType: var dataType }
                   && UnsupportedAliases.Contains(dataType.Value);
        }
    }
}
