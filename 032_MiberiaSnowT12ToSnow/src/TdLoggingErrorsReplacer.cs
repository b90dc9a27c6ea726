/*
 * Removes TdLoggingErrors nodes through the base remove-node replacer, and offers a helper that
 * finds the table targeted by the enclosing DML statement.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.Collections;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdLoggingErrorsReplacer : BaseRemoveNodeReplacer<TdLoggingErrors, T12ToSnowReplacerContext>
{
}

internal static class TdLoggingErrorsHelper
{
    /// <summary>
    /// A MERGE parent yields its target table. Otherwise the ancestors are scanned in index order,
    /// and the first INSERT body with a named insertion target wins. Returns null when neither case
    /// matches.
    /// </summary>
    public static string? GetDmlTargetTableName(ICompound parent, ArrayList<Compound>.Array parents)
    {
        if (parent is TdMergeStatement merge)
        {
            return merge.GetTargetTable()?.GetName();
        }

        for (int i = 0; i < parents.Count; i++)
        {
            if (parents[i] is SqlInsertIntoBody { InsertionTarget: SqlInsertionTargetName ins })
            {
                return ins.InsertionTarget.GetName();
            }
        }

        return null;
    }
}
