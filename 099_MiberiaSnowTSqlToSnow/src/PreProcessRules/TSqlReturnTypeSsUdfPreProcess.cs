/*
 * Supplies the base UDF return-type rule with its test for a RETURNS clause whose type counts as
 * unsupported.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Scalar-functions-only: rejects UDFs whose RETURNS clause declares an unsupported base data type.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public sealed class TSqlReturnTypeSsUdfPreProcess : SqlReturnTypeSsUdfPreProcess<TSqlPreProcessContext>
{
    /// <summary>
    /// A table-typed RETURNS is always unsupported, a data-type RETURNS only when its type name is
    /// in UnsupportedAliases, and any other kind passes.
    /// </summary>
    protected override bool HasUnsupportedReturnDataType(SqlReturnsClause node) => node.ReturnsType switch
    {
        TSqlReturnsTableType => true,
        SqlReturnsDataType t => UnsupportedAliases.Contains(t.DataType.Value),
        _ => false,
    };
}
