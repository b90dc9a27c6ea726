/*
 * Marks a RETURNS clause as unsupported for a Snowflake Scripting UDF when the shared check
 * rejects it, and also when its data type is the Oracle URI type.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;

using Miberia.Ora.Sql.Ast;

using Miberia.Snow.Common;
using Miberia.Snow.Common.PreProcess;
namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public sealed class OraReturnTypeSsUdfPreProcess : SqlReturnTypeSsUdfPreProcess<OraPreprocessContext>
{
    protected override bool HasUnsupportedReturnDataType(SqlReturnsClause node)
    {
        return base.HasUnsupportedReturnDataType(node)
            || node.ReturnsType is SqlReturnsDataType { DataType: OraUriType };
    }
}
