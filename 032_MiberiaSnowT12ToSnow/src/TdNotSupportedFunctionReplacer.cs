  /*
   * Marks calls to functions in a fixed name table as untranslatable. The table goes to the base
   * class as selection keys. Each selected call gets an issue decoration, and its original node
   * gets a pending migration status, while the call itself is returned untouched. A PRIOR or NEXT
   * call written flush against the preceding token gets its comment at a different position. A
   * NEXT call whose original operand type lookup succeeds but yields no type gets an
   * unhandled-syntax issue instead of the usual one that names the function.
   */
  using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Flags calls to functions that have no Snowflake equivalent and marks them as not migrated.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdNotSupportedFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    /// <summary>
    /// Upper-case names passed to the base class as selection keys; the base class decides how a
    /// call's name is matched against them.
    /// </summary>
    private static readonly object[] UnsupportedFunctions = new object[]
    {
        "ABORTLISTSESSIONS", "ABORTSESSIONS", "ARRAY_ADD", "ARRAY_AGG", "ARRAY_AVG", "ARRAY_COMPARE", "ARRAY_CONCAT", "ARRAY_COUNT_DISTINCT", "ARRAY_GET", "ARRAY_GT",
        "ARRAY_LT", "ARRAY_MAX", "ARRAY_MIN", "ARRAY_MUL", "ARRAY_SUB", "ARRAY_SUM", "ARRAY_UPDATE", "ARRAY_UPDATE_STRIDE", "CAMSET", "CAMSET_L",
        "CARDINALITY", "COMBINE", "COUNTSET", "CREATEXML", "CSV", "CSVLD", "DAYNUMBER_OF_CALENDAR", "DAYOCCURRENCE_OF_MONTH", "DEFAULT", "EMPTY_BLOB",
        "EMPTY_CLOB", "FORMAT", "FROM_BYTES", "GETQUERYBAND", "GETQUERYBANDPAIRS", "GETQUERYBANDSP", "GETQUERYBANDVALUESP", "HASHAMP", "HASHBAKAMP",
        "HASHBUCKET", "HASHROW", "IDENTIFYDATABASE", "IDENTIFYSESSION", "IDENTIFYTABLE", "IDENTIFYUSER", "LOCATE", "LZCOMP_L",
        "MDIFF", "MLINREG", "MONITORAMPLOAD", "MONITORAWTRESOURCE", "MONITORMYSESSIONS", "MONITORPHYSICALCONFIG", "MONITORPHYSICALRESOURCE", "MONITORPHYSICALSUMMARY", "MONITORQUERYBAND", "MONITORSESSION",
        "MONITORSESSIONRATE", "MONITORSQLCURRENTSTEP", "MONITORSQLSTEPS", "MONITORSQLTEXT", "MONITORSYSTEMPHYSICALCONFIG", "MONITORVIRTUALCONFIG", "MONITORVIRTUALRESOURCE", "MONITORVIRTUALSUMMARY", "MONITORWD", "MONITORWDRATE",
        "MONTHNUMBER_OF_CALENDAR", "MONTHNUMBER_OF_QUARTER", "NEXT", "NGRAM", "NUMTODSINTERVAL", "NUMTODSINTERVAL", "NUMTOYMINTERVAL", "NUMTOYMINTERVAL", "OCOUNT", "ODELETE",
        "OEXISTS", "OEXTEND", "OFIRST", "OLAST", "OLIMIT", "ONEXT", "OPRIOR", "OTRIM", "PRIOR", "QUANTILE",
        "QUARTERNUMBER_OF_CALENDAR", "REGEXP_SPLIT_TO_TABLE", "ROTATELEFT", "ROTATERIGHT", "SETBIT", "SETRESOURCERATE", "SETSESSIONACCOUNT", "SETSESSIONRATE", "SHIFTLEFT", "SHIFTRIGHT",
        "STRING_CS", "STUFF", "SUBBITSTR", "TD_FRIDAY", "TD_MONDAY", "TD_MONTH_END", "TD_MONTH_OF_QUARTER", "TD_NORMALIZE_MEET", "TD_NORMALIZE_OVERLAP", "TD_NORMALIZE_OVERLAP_MEET",
        "TD_QUARTER_BEGIN", "TD_QUARTER_END", "TD_QUARTER_OF_CALENDAR", "TD_SATURDAY", "TD_SEQUENCED_AVG", "TD_SEQUENCED_COUNT", "TD_SEQUENCED_SUM", "TD_SUM_NORMALIZE_MEET", "TD_SUM_NORMALIZE_OVERLAP", "TD_SUM_NORMALIZE_OVERLAP_MEET",
        "TD_THURSDAY", "TD_TUESDAY", "TD_WEDNESDAY", "TD_WEEKDAY_OF_MONTH", "TD_WEEK_OF_MONTH", "TITLE", "TO_BYTE", "TO_DSINTERVAL", "TO_YMINTERVAL", "TYPE",
        "UNNEST", "VARGRAPHIC", "WEEKNUMBER_OF_CALENDAR", "XMLCOMMENT", "XMLCONCAT", "XMLDOCUMENT", "XMLELEMENT", "XMLFOREST", "XMLPARSE",
        "XMLPI", "XMLSERIALIZE", "XMLSPLIT", "XMLTABLE", "XMLTEXT", "XMLVALIDATE"
    };

    protected override object[] GetSelectionKeys()
    {
        return UnsupportedFunctions;
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        SqlFunctionExpr sqlFunctionExpr = node;
        string functionName = FunctionArgumentUtils.GetFunctionName(node);
        // DEF applies to every listed function unless the PRIOR/NEXT flush case below changes it.
        CommentPos placement = CommentPos.DEF;
        // Both conditions must hold. For example, NEXT whose start has zero vertical spacing and
        // no recorded horizontal spacing switches to NOALLINES, while PRIOR starting on a new line
        // keeps DEF.
        if (IsPriorOrNext(functionName) && IsFlushAgainstPreviousToken(node, ctx))
        {
            placement = CommentPos.NOALLINES;
        }

        if (IsNextWithUnresolvedOperand(node, ctx))
        {
            // This issue takes no function-name argument, unlike the unsupported-transformation
            // one below.
            base.EwiProcessor.AddEwiDecoration(sqlFunctionExpr, ctx, IssueName.UnhandledSyntax, placement);
        }
        else
        {
            // The function name is passed as the message argument so the issue names the call it
            // refers to.
            base.EwiProcessor.AddEwiDecoration(sqlFunctionExpr, ctx, IssueName.UnsupportedTransformation, placement, functionName);
        }

        // The status is recorded on the original, pre-transformation node, not on the returned
        // one.
        AssessmentDecorations.SetMigrationStatus((ISqlNodeWithSignature)ctx.OriginalNode as SqlFunctionExpr, ctx.ItemInstance, FunctionMigrationStatus.Pending);
        return sqlFunctionExpr;
    }

    private static bool IsNextWithUnresolvedOperand(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        if (!FunctionArgumentUtils.GetFunctionName(node).Equals("NEXT", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // A failed lookup means no type information is available, so the call falls back to the
        // ordinary unsupported-transformation issue.
        if (!TdNextOperandTyping.TryGetOriginalOperandType(node, ctx, out SqlSymbolType sqlSymbolType))
        {
            return false;
        }

        // Only a lookup that succeeds and produces a null type counts as unresolved.
        return sqlSymbolType is null;
    }

    private static bool IsPriorOrNext(string functionName)
    {
        // Both comparisons ignore case, so "prior" and "Next" qualify.
        if (!functionName.Equals("PRIOR", StringComparison.OrdinalIgnoreCase))
        {
            return functionName.Equals("NEXT", StringComparison.OrdinalIgnoreCase);
        }

        return true;
    }

    private static bool IsFlushAgainstPreviousToken(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        Location item = default(Location);
        // If the location cannot be found or is invalid, the call is treated as not flush, which
        // keeps the default placement.
        if (!node.GetStart().GetLocation(ctx.CurrentFileLocator, ref item) || !item.IsValid)
        {
            return false;
        }

        // Any vertical spacing before the call's first token rules out the flush case.
        if (item.VSpacing != 0)
        {
            return false;
        }

        // No recorded horizontal spacing counts as flush.
        if (item.HSpacing is null)
        {
            return true;
        }

        // Otherwise the call is flush only when the measured horizontal spacing width is zero.
        return item.HSpacing.GetWidth(1, 1) == 0;
    }
}
