/*
 * Carries the descendant-attribute XML path for one exist() check.
 */
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow;

public struct TSqlXmlDescendantAttributeExistLocalContext
{
    public TSqlXmlDescendantAttributePath Path;
}
