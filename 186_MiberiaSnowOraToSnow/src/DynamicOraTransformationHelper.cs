namespace Miberia.Snow.OraToSnow;

using Miberia.Snow.Common;
using Miberia.Ora.Sql.Ast;

/// <summary>
/// Dynamic SQL transformation helper for the Oracle collection context.
/// </summary>
public class DynamicOraTransformationHelper : DynamicSqlTransformationHelper<CollectDynamicOraInfoContext>
{
}
