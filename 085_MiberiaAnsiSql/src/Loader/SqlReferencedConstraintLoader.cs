/*
 * Applies the FromTableLoader base to the table and columns named in a referential constraint,
 * only during partial semantic analysis, with a priority of 0.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.Loader;

[Export("PartialSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlReferencedConstraintLoader : FromTableLoader<SqlReferencedTableAndColumns, SqlSymbolLoaderContext>
{
    #region Properties
    public override int Priority => 0;
    #endregion
}
