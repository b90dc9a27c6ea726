using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow.PreProcess
{
    /// <summary>
    /// Collects qualified name expressions that appear inside INSERT/UPDATE/DELETE statements
    /// not merely inside SELECT queries. These qualified names can reference columns of a
    /// FOR loop record and they may appear with different alias qualifiers as long as the
    /// underlying column is the same, for example:
    /// <code>INSERT INTO Foo (Key) VALUES (NameTyped.Key)</code>
    /// <code>INSERT INTO Bar (Key) VALUES (NameAuto.Key)</code>
    /// Both qualified names resolve to the same column <c>Key</c>.
    /// </summary>
 [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class BQDmlQualifiedNameCollectorPreProcess : BaseSearchAstDelegate<SqlQualifiedNameExpr, BQToSnowPreProcessContext>
{
    /// <summary>
    /// Only names inside DML statements are gathered, which keeps qualified names outside loops out
    /// of the later check.
    /// </summary>
    protected override bool IsApplicable(SqlQualifiedNameExpr node, BQToSnowPreProcessContext ctx)
        => ctx.InsideDmlStatement;

    /// <summary>
    /// The list is drained by the FOR-loop preprocess, which removes every entry it matches.
    /// </summary>
    protected override void EnterNodeLogic(SqlQualifiedNameExpr node, BQToSnowPreProcessContext ctx)
        => ctx.QualifiedNamesInsideDml.Add(node);
}
}
