/*
 * Contract for recording a relationship for a node that references SQL.
 */
using Miberia.AnsiSql.AST;

namespace SelveDor.Lineage;

public interface ICodeUnitRelationHandler
{
    void AddRelationship(ISqlReferencingElement node, ILineageContext ctx);
}
