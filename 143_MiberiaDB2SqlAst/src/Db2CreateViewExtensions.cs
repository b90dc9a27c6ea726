/*
 * Adds lookups that pick DB2-specific clauses out of a generic CREATE VIEW node.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using System.Linq;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast;

public static class Db2CreateViewExtensions
{
    /// <summary>
    /// Returns the first matching clause in list order, or null when none is present; any later
    /// matches are ignored.
    /// </summary>
    public static Db2OfTypeViewDefinition? OfTypeViewDefinitionClause(
        this SqlCreateView CreateView)
    {
        return CreateView.ViewSpecification
            .FirstOrDefault(clause => clause is Db2OfTypeViewDefinition) as Db2OfTypeViewDefinition;
    }

    public static Db2WithRowMovement? WithRowMovementClause(
        this SqlCreateView CreateView)
    {
        return CreateView.ViewOptions
            .FirstOrDefault(clause => clause is Db2WithRowMovement) as Db2WithRowMovement;
    }
}
