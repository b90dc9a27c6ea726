/*
 * Feeds table constraint definitions to the IndexLoader base during partial semantic analysis. It
 * supplies the constraint's declared name, a fallback name of "pk", and the column names of unique
 * constraints.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.AnsiSql.Loader;

[Export("PartialSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlIndexLoader : IndexLoader<SqlTableConstraintDefinition, SqlSymbolLoaderContext>
{
    #region Properties
    public override int Priority => 0;
    /// <summary>
    /// Fallback name supplied through the DefaultConstraintName hook.
    /// </summary>
    protected override string DefaultConstraintName => "pk";
    #endregion

    #region Methods
    /// <inheritdoc />
    protected override ISqlName GetIndexName(SqlTableConstraintDefinition node)
    {
        // Yields null when the constraint has no name definition, because of the null-conditional
        // access.
        return node.ConstraintNameDefinition.Value?.Name;
    }
    /// <inheritdoc />
    protected override IEnumerable<ISqlName> GetReferentialConstraints(SqlTableConstraintDefinition node)
    {
        // Any constraint other than a unique constraint ends the sequence at once and yields no
        // columns.
        if (node.TableConstraint is not SqlUniqueConstraintDefinition uniqueConstraint)
            yield break;

        foreach (var columnNameElement in uniqueConstraint.ColumnList)
        {
            // Column names are yielded lazily in the order they appear in the column list.
            yield return columnNameElement.ColumnName;
        }
    }
    #endregion
}
