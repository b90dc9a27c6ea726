/*
 * For each branch of a dynamic SQL block, reads the branch's source text and collects every
 * qualifier written directly before an unresolved-name marker. Only when the branch also holds an
 * error node are its table factors whose unquoted name is in that set marked ignored for the
 * current item.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using SelveDor.Lineage;
using Miberia.Transact.SymbolTable;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlRuntimeNameQualifierLineagePreprocess
    : BaseSearchAstDelegate<SqlDynamicSqlBlockExpr, TSqlPreProcessContext>
{
    /// <summary>
    /// The qualifier set compares names through this comparer instead of plain string equality.
    /// </summary>
    private static readonly IdentifierNameComparer TransactNames =
        new(TSqlSymbolKeyFactory.Instance);

    // A database/schema qualifier directly followed by an unresolved-name marker in the
    // dynamic SQL source. Such a qualifier is not a table of its own, so table factors
    // carrying that name are hidden from lineage.
    private static readonly Regex RuntimeNameQualifierPattern = new(
        "(?<![A-Za-z0-9_$#@.\\]\"])(?<qualifier>(?:\\[[^\\]]+\\]|\"[^\"]+\"|[A-Za-z_][A-Za-z0-9_$#@]*)" +
        "(?:\\.(?:\\[[^\\]]+\\]|\"[^\"]+\"|[A-Za-z_][A-Za-z0-9_$#@]*))*)\\.(?:/\\*<<[^*]*\\*/)*" +
        @"/\*<<UNRESOLVED:",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    protected override void Visit(SqlDynamicSqlBlockExpr node, TSqlPreProcessContext ctx)
    {
        foreach (ICompound branch in node.Branches)
        {
            HashSet<string> qualifiers = ReadRuntimeNameQualifiers(branch, ctx);
            if (qualifiers.Count == 0) continue;
            var descendants = branch.DescendentCompounds().ToList();
            // A branch that parsed without any error node is left as is, even when qualifiers were
            // found.
            if (!descendants.Any(descendant => descendant.IsError)) continue;
            foreach (var factor in descendants.OfType<SqlTableOrQueryFactor>())
            {
                if (qualifiers.Contains(factor.TableOrQuery.GetName(NameFormat.WithoutQuotes)))
                    factor.Ignore(ctx.ItemInstance);
            }
        }
    }

    private static HashSet<string> ReadRuntimeNameQualifiers(
        ICompound branch, TSqlPreProcessContext ctx)
    {
        var result = new HashSet<string>(TransactNames);
        // An unreadable branch yields an empty set, which makes Visit skip it.
        if (!TSqlDynamicSqlBranchSource.TryRead(
                branch, ctx.CurrentFileLocator, out string source))
        {
            return result;
        }
        // Repeated qualifiers collapse into one set entry.
        foreach (Match match in RuntimeNameQualifierPattern.Matches(source))
            result.Add(match.Groups["qualifier"].Value);
        return result;
    }
}
