/*
 * Finds an OPEN, FETCH INTO, CLOSE sequence on one cursor inside a procedural block and tags the
 * FETCH with the cursor name. Only runs when migrating to script.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using AnsiAst = Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdSingleFetchCursorPreProcess : BaseSearchAstDelegate<AnsiAst.ISqlStatement, T12PreProcessContext>
    {
        /// <summary>
        /// Cursor names are compared with the identifier rules of the symbol key factory, not with
        /// plain string equality.
        /// </summary>
        private static readonly IdentifierNameComparer NameComparer =
            new IdentifierNameComparer(SqlSymbolKeyFactory.Instance);

        protected override void Visit(AnsiAst.ISqlStatement node, T12PreProcessContext ctx)
        {
            // Only block statements, loops, IF and CASE are examined, since these hold direct
            // statement lists.
            if (!ctx.ShouldMigrateToSnowScript ||
                (node is not AnsiAst.SqlCompoundStat and not AnsiAst.SqlWhile and not AnsiAst.SqlLoop
                and not AnsiAst.SqlRepeat and not AnsiAst.SqlForStatement and not AnsiAst.SqlBaseIf
                and not AnsiAst.SqlCaseStatement))
            {
                return;
            }

            foreach (var statements in TdCompoundLeaveSupport.GetDirectStatementLists(node))
            {
                // Slides a three-statement window, with index as the middle statement. A list of
                // fewer than three statements is never checked. For example, [OPEN c, FETCH c INTO
                // x, CLOSE c] is checked once, at index 1.
                for (var index = 1; index + 1 < statements.Count; index++)
                {
                    if (TdCompoundLeaveSupport.Unwrap(statements[index - 1]) is not AnsiAst.SqlOpenStatement
                        {
                            // OPEN without USING, FETCH without an orientation and with an INTO
                            // action, and CLOSE by name. All three must be plain simple names.
                            Using.HasValue: false,
                            CursorName: AnsiAst.SqlReferencedName { Name: AnsiAst.SqlSimpleName openName }
                        } ||
                        TdCompoundLeaveSupport.Unwrap(statements[index]) is not AnsiAst.SqlFetchStatement
                        {
                            OrientationFrom.HasValue: false,
                            FetchTarget: AnsiAst.SqlFetchName { Name: AnsiAst.SqlSimpleName fetchName },
                            Action:
                            {
                                HasValue: true,
                                Value: AnsiAst.SqlFetchStatementInto
                            }
                        } fetch ||
                        TdCompoundLeaveSupport.Unwrap(statements[index + 1]) is not AnsiAst.SqlCloseStatement
                        {
                            Value: AnsiAst.SqlCloseStatementName { Name: AnsiAst.SqlSimpleName closeName }
                        } ||
                        !NameComparer.Equals(openName.Name.Text, fetchName.Name.Text) ||
                        !NameComparer.Equals(openName.Name.Text, closeName.Name.Text))
                    {
                        continue;
                    }

                    // The decoration goes on the FETCH node only. The name is taken from the OPEN
                    // statement, in non-top-level object form.
                    TdDecorations.SetSingleFetchCursorName(
                        fetch,
                        ctx.ItemInstance,
                        NamingUtils.GetNonTopLevelObjectName(openName));
                }
            }
        }
    }
}
