/*
 * Extension methods that attach per-node facts for the Redshift-to-Snow translation and read them
 * back, with each setter and getter pair keyed by one private long constant. Setters store a value
 * on a node through a decoration got from the IDecorable instance, mostly via
 * DecorationUtils.SetDecoration. Every getter goes through the private GetDecoration helper, which
 * returns a per-method default when nothing was stored. A setter must run on the same node object
 * and the same IDecorable instance before the matching getter can see its value.
 */
using System;
using System.Collections.Generic;

namespace Miberia.Snow.RSToSnow
{
  using Zenletia.Common.AST;
  using Miberia.AnsiSql.AST;
  using Miberia.Pg.Sql.Ast;
  using Miberia.Snow.Common.Utils;

  public static class RSDecorations
  {
    /// <summary>
    /// Each key names one decoration slot, and a setter and its getter must use the same key. Both
    /// SetColumnWithSortkey overloads and both GetColumnWithSortkey overloads use this key, so
    /// tables and materialized views keep their column lists in one slot, told apart only by node.
    /// </summary>
    private const long HasColumnWithDistkey = 638289253708255150;

    private const long TransformWithClause = 638736967574576350;

    private const long RecursiveCte = 638739496284519290;

    private const long RefCursorRename = 638739496439829290;

    private const long CaseWithoutElseKey = 638689518945789241;

    private const long DynamicCopyRuntimeLocationKey = 639575990018585001;

    private const long TruncateInDynamicSqlBranchKey = 639575990018585002;

    private const long DynamicCopyRuntimeTargetKey = 639575990018585003;

    private const long StaticBranchCopyBlocksKey = 639576420018585001;

    private const long StaticBranchCopyLocationKey = 639576420018585004;

    private const long StaticBranchCopyHolderIdsKey = 639576420018585005;

    private const long RegexpReplacementOutcomeKey = 639308059651292544;

    private const long RegexpReplacementLiteralKey = 639308059651371537;

    // What: whether a comparison's arguments read from no nested query.
    // How: store the fact on the comparison expression.
    private const long ComparisonReadsNoNestedQueryKey = 639999110000000001;

    private const long RefCursorOutArgDeclare = 638739496539829290;

    private const long ConvertibleOuterJoinPredicate = 639262764000000001;

    private const long ConvertibleOuterJoinExpression = 639262764000000002;

    private const long PartiqlUnpivotRewrite = 639112078101234560;

    private const long PartiqlElementReference = 639112078101234565;

    private const long PartiqlIndexReference = 639112078101234566;

    private const long ParenthesizedCtasProcedure = 639263670000000001;

    private const long ParenthesizedCtasInProcedure = 639263670000000002;

    // What: durable Redshift-to-Snow transformation marker.
    // How: store one Boolean on the exact SqlCreateProcedure container.
    private const long HasExceptionHandlerKey = 639850419350900001;

    // What: Redshift-only procedure transformation requirement marker.
    // How: decorate the exact SqlCreateProcedure container.
    private const long RequiresExceptionHandlerEmptyTableReturnKey = 639850419350900002;

    private const long ContainsTransactionStart = 639000736100000001;

    // What: a bare RAISE statement.
    // How: decorate the node with Boolean true.
    private const long HasBareRaiseKey = 639512873041856220;

    // What: transaction-start ownership for direct PostgreSQL CALL translation.
    // How: decorate the node with Boolean true.
    private const long ConsumeTransactionStart = 639000736100000002;

    // What: Scalar local names assigned through a dynamic SQL INTO target.
    // How: store the distinct assigned names on the dynamic-SQL
    //   statement node.
    private const long ExecuteIntoScalarDeclarationNames = 638917455500417455;

    /// <summary>
    /// Stores the given table name. The getter returns string.Empty when nothing was stored, so an
    /// empty stored name reads the same as an unmarked predicate.
    /// </summary>
    public static void SetConvertibleOuterJoinPredicate(this SqlEql node, IDecorable instance, string optionalTable)
    {
      DecorationUtils.SetDecoration(node, instance, ConvertibleOuterJoinPredicate, optionalTable);
    }

    public static string GetConvertibleOuterJoinPredicate(this SqlEql node, IDecorable instance)
    {
      return GetDecoration(node, instance, ConvertibleOuterJoinPredicate, string.Empty);
    }

    /// <summary>
    /// Flag-only setters like this one store true, and their getters return false for unmarked
    /// nodes, so a node can't be recorded as explicitly false.
    /// </summary>
    public static void SetConvertibleOuterJoinExpression(this SqlExprOuterJoin node, IDecorable instance)
    {
      DecorationUtils.SetDecoration(node, instance, ConvertibleOuterJoinExpression, true);
    }

    public static bool IsConvertibleOuterJoinExpression(this SqlExprOuterJoin node, IDecorable instance)
    {
      return GetDecoration(node, instance, ConvertibleOuterJoinExpression, false);
    }

    public static void SetParenthesizedCtasProcedure(this SqlCreateProcedure node, IDecorable instance)
    {
      DecorationUtils.SetDecoration(node, instance, ParenthesizedCtasProcedure, true);
    }

    public static bool IsParenthesizedCtasProcedure(this SqlCreateProcedure node, IDecorable instance)
    {
      return GetDecoration(node, instance, ParenthesizedCtasProcedure, false);
    }

    public static void SetParenthesizedCtasInProcedure(this SqlCreateTable node, IDecorable instance)
    {
      DecorationUtils.SetDecoration(node, instance, ParenthesizedCtasInProcedure, true);
    }

    public static bool IsParenthesizedCtasInProcedure(this SqlCreateTable node, IDecorable instance)
    {
      return GetDecoration(node, instance, ParenthesizedCtasInProcedure, false);
    }

    public static void MarkHasBareRaise(this ICompound node, IDecorable instance)
    {
      DecorationUtils.SetDecoration(node, instance, HasBareRaiseKey, true);
    }

    public static bool HasBareRaise(this ICompound node, IDecorable instance)
    {
      return GetDecoration(node, instance, HasBareRaiseKey, false);
    }

    public static void SetContainsTransactionStart(this ICompound node, IDecorable instance)
    {
      DecorationUtils.SetDecoration(node, instance, ContainsTransactionStart, true);
    }

    public static bool HasTransactionStart(this ICompound node, IDecorable instance)
    {
      return GetDecoration(node, instance, ContainsTransactionStart, false);
    }

    public static void SetConsumeTransactionStart(this ICompound node, IDecorable instance)
    {
      DecorationUtils.SetDecoration(node, instance, ConsumeTransactionStart, true);
    }

    public static bool ShouldConsumeTransactionStart(this ICompound node, IDecorable instance)
    {
      return GetDecoration(node, instance, ConsumeTransactionStart, false);
    }

    /// <summary>
    /// Saves through the decoration got for the key instead of DecorationUtils. The getter below
    /// still returns false when nothing is stored.
    /// </summary>
    public static void SetProcedureHasCaseWithoutElseClause(this ICompound node, IDecorable instance)
    {
      instance.GetDecoration<bool>(CaseWithoutElseKey).Save(node, true);
    }

    public static bool IsProcedureHasCaseWithoutElseClause(this ICompound node, IDecorable instance)
    {
      return GetDecoration(node, instance, CaseWithoutElseKey, false);
    }

    public static void SetDynamicCopyRuntimeLocation(this ICompound node, IDecorable instance, SqlExpr location)
    {
      DecorationUtils.SetDecoration(node, instance, DynamicCopyRuntimeLocationKey, location);
    }

    /// <summary>
    /// Returns null when no location was stored, so a null result means the node was never given a
    /// location.
    /// </summary>
    public static SqlExpr GetDynamicCopyRuntimeLocation(this ICompound node, IDecorable instance)
    {
      return GetDecoration(node, instance, DynamicCopyRuntimeLocationKey, default(SqlExpr));
    }

    public static void SetDynamicCopyRuntimeTarget(this ICompound node, IDecorable instance, SqlExpr target)
    {
      DecorationUtils.SetDecoration(node, instance, DynamicCopyRuntimeTargetKey, target);
    }

    /// <summary>
    /// Like the location getter, this returns null for a node with no stored target.
    /// </summary>
    public static SqlExpr GetDynamicCopyRuntimeTarget(this ICompound node, IDecorable instance)
    {
      return GetDecoration(node, instance, DynamicCopyRuntimeTargetKey, default(SqlExpr));
    }

    // Stores the bound textual blocks on the procedure-body SqlCompoundStat.
    public static void SetStaticBranchCopyBlocks(
      this SqlCompoundStat node,
      IDecorable instance,
      List<SqlDynamicSqlBlockExpr> blocks)
    {
      DecorationUtils.SetDecoration(node, instance, StaticBranchCopyBlocksKey, blocks);
    }

    public static List<SqlDynamicSqlBlockExpr> GetStaticBranchCopyBlocks(
      this SqlCompoundStat node,
      IDecorable instance)
    {
      // Returns null rather than an empty list when no blocks were stored for this compound
      // statement.
      return GetDecoration(node, instance, StaticBranchCopyBlocksKey, default(List<SqlDynamicSqlBlockExpr>));
    }

    public static void SetStaticBranchCopyHolderIds(this SqlCompoundStat node, IDecorable instance, List<int> holderIds)
    {
      DecorationUtils.SetDecoration(node, instance, StaticBranchCopyHolderIdsKey, holderIds);
    }

    /// <summary>
    /// Returns null rather than an empty list when no holder ids were stored.
    /// </summary>
    public static List<int> GetStaticBranchCopyHolderIds(this SqlCompoundStat node, IDecorable instance)
    {
      return GetDecoration(node, instance, StaticBranchCopyHolderIdsKey, default(List<int>));
    }

    public static void SetStaticBranchCopyLocation(this ICompound node, IDecorable instance)
    {
      DecorationUtils.SetDecoration(node, instance, StaticBranchCopyLocationKey, true);
    }

    public static bool IsStaticBranchCopyLocation(this ICompound node, IDecorable instance)
    {
      return GetDecoration(node, instance, StaticBranchCopyLocationKey, false);
    }

    /// <summary>
    /// Adds to the list rather than replacing it. The list the helper finds for the node, or a new
    /// empty list when there is none, gets the new names appended and is saved back. When an
    /// earlier list is found, calls with [a] and then [b] leave [a, b], and duplicates are kept.
    /// </summary>
    public static void SetColumnWithSortkey(SqlCreateTable node, IDecorable instance, IList<SqlName> columnNames)
    {
      var decoration = instance.GetDecoration<IList<SqlName>>(HasColumnWithDistkey);
      var decValue = GetDecoration(
                       node,
                       instance,
                       HasColumnWithDistkey,
                         new List<SqlName>());
      decValue.AddRange(columnNames);
      decoration.Save(node, decValue);
    }

    /// <summary>
    /// Adds to the list in the same way as the table overload, in the shared slot.
    /// </summary>
    public static void SetColumnWithSortkey(SqlCreateMaterializedView node, IDecorable instance, IList<SqlName> columnNames)
    {
      var decoration = instance.GetDecoration<IList<SqlName>>(HasColumnWithDistkey);
      var decValue = GetDecoration(
                       node,
                       instance,
                       HasColumnWithDistkey,
                        new List<SqlName>());
      decValue.AddRange(columnNames);
      decoration.Save(node, decValue);
    }

    /// <summary>
    /// When nothing is stored, a fresh empty list is returned, so adding to that list records
    /// nothing on the node. Use SetColumnWithSortkey to record names.
    /// </summary>
    public static IList<SqlName> GetColumnWithSortkey(SqlCreateTable node, IDecorable instance)
    {
      return GetDecoration(node, instance, HasColumnWithDistkey, new List<SqlName>());
    }

    public static IList<SqlName> GetColumnWithSortkey(SqlCreateMaterializedView node, IDecorable instance)
    {
      return GetDecoration(node, instance, HasColumnWithDistkey, new List<SqlName>());
    }

    public static void SetShouldTransformWithClause(this ICompound node, IDecorable instance)
    {
      var decoration = instance.GetDecoration<Boolean>(TransformWithClause);
      decoration.Save(node, true);
    }

    public static Boolean ShouldTransformWithClause(this ICompound node, IDecorable instance)
    {
      return GetDecoration(node, instance, TransformWithClause, false);
    }

    public static void SetRecursiveCte(this SqlWithCte node, IDecorable instance)
    {
      var decoration = instance.GetDecoration<Boolean>(RecursiveCte);
      decoration.Save(node, true);
    }

    public static Boolean IsRecursiveCte(this SqlWithCte node, IDecorable instance)
    {
      return GetDecoration(node, instance, RecursiveCte, false);
    }

    /// <summary>
    /// The getter returns string.Empty for a name with no stored rename, so an empty result means
    /// no rename.
    /// </summary>
    public static void SetDecorationRenameRefCursor(this SqlName node, IDecorable instance, string rename)
    {
      var decoration = instance.GetDecoration<String>(RefCursorRename);
      decoration.Save(node, rename);
    }

    public static String GetDecorationRenameRefCursor(this SqlName node, IDecorable instance)
    {
      return GetDecoration(node, instance, RefCursorRename, string.Empty);
    }

    public static void SetRefcursorOutArgDeclare(this PgLocalVariableDeclare node, IDecorable instance)
    {
      var decoration = instance.GetDecoration<Boolean>(RefCursorOutArgDeclare);
      decoration.Save(node, true);
    }

    public static Boolean IsRefcursorOutArgDeclare(this PgLocalVariableDeclare node, IDecorable instance)
    {
      return GetDecoration(node, instance, RefCursorOutArgDeclare, false);
    }

    public static void SetPartiqlUnpivotRewrite(this ICompound node, IDecorable instance)
    {
      DecorationUtils.SetDecoration(node, instance, PartiqlUnpivotRewrite, true);
    }

    public static bool HasPartiqlUnpivotRewrite(this ICompound node, IDecorable instance)
    {
      return GetDecoration(node, instance, PartiqlUnpivotRewrite, false);
    }

    public static void SetPartiqlElementReference(this ICompound node, IDecorable instance)
    {
      DecorationUtils.SetDecoration(node, instance, PartiqlElementReference, true);
    }

    public static bool IsPartiqlElementReference(this ICompound node, IDecorable instance)
    {
      return GetDecoration(node, instance, PartiqlElementReference, false);
    }

    /// <summary>
    /// The alias also works as the flag: an empty string from the getter means the node was never
    /// marked.
    /// </summary>
    public static void SetPartiqlIndexReference(this ICompound node, IDecorable instance, string elementAlias)
    {
      DecorationUtils.SetDecoration(node, instance, PartiqlIndexReference, elementAlias);
    }

    public static string GetPartiqlIndexReference(this ICompound node, IDecorable instance)
    {
      return GetDecoration(node, instance, PartiqlIndexReference, string.Empty);
    }

    public static void SetExecuteIntoScalarDeclarationNames(
      this ICompound node,
      IDecorable instance,
      System.Collections.Generic.HashSet<string> names)
    {
      DecorationUtils.SetDecoration(node, instance, ExecuteIntoScalarDeclarationNames, names);
    }

    public static System.Collections.Generic.HashSet<string> GetExecuteIntoScalarDeclarationNames(
      this ICompound node,
      IDecorable instance)
    {
      // Falls back to the shared static empty set. Callers must not add to the result, because an
      // addition to that shared set would appear for every node that has no stored names.
      return GetDecoration(
        node,
        instance,
        ExecuteIntoScalarDeclarationNames,
        EmptyScalarDeclarationNames);
    }

    /// <summary>
    /// Each of these procedure flags is stored on the exact SqlCreateProcedure node, so a copy or
    /// replacement node reads false.
    /// </summary>
    public static void SetHasExceptionHandler(this SqlCreateProcedure node, IDecorable instance)
    {
      DecorationUtils.SetDecoration(node, instance, HasExceptionHandlerKey, true);
    }

    public static bool HasExceptionHandler(this SqlCreateProcedure node, IDecorable instance)
    {
      return GetDecoration(node, instance, HasExceptionHandlerKey, false);
    }

    public static void SetRequiresExceptionHandlerEmptyTableReturn(this SqlCreateProcedure node, IDecorable instance)
    {
      DecorationUtils.SetDecoration(node, instance, RequiresExceptionHandlerEmptyTableReturnKey, true);
    }

    public static bool RequiresExceptionHandlerEmptyTableReturn(this SqlCreateProcedure node, IDecorable instance)
    {
      return GetDecoration(node, instance, RequiresExceptionHandlerEmptyTableReturnKey, false);
    }

    public static void SetTruncateInDynamicSqlBranch(this SqlTruncateTableStatement node, IDecorable instance)
    {
      DecorationUtils.SetDecoration(node, instance, TruncateInDynamicSqlBranchKey, true);
    }

    public static bool IsTruncateInDynamicSqlBranch(this SqlTruncateTableStatement node, IDecorable instance)
    {
      return GetDecoration(node, instance, TruncateInDynamicSqlBranchKey, false);
    }

    /// <summary>
    /// Splits the value into two slots: the outcome enum as an int, and the literal text.
    /// </summary>
    public static void SetRegexpReplacement(this SqlFunctionExpr node, IDecorable instance, RSRegexpReplacement replacement)
    {
      DecorationUtils.SetDecoration(node, instance, RegexpReplacementOutcomeKey, (int)replacement.Outcome);
      DecorationUtils.SetDecoration(node, instance, RegexpReplacementLiteralKey, replacement.LiteralText);
    }

    public static RSRegexpReplacement GetRegexpReplacement(this SqlFunctionExpr node, IDecorable instance)
    {
      // Each slot falls back on its own: a missing outcome becomes Unchanged and a missing literal
      // becomes string.Empty. An unmarked function therefore reads as an Unchanged replacement
      // with no literal.
      int outcome = GetDecoration(node, instance, RegexpReplacementOutcomeKey, (int)RSRegexpReplacementOutcome.Unchanged);
      string literal = GetDecoration(node, instance, RegexpReplacementLiteralKey, string.Empty);
      return new RSRegexpReplacement((RSRegexpReplacementOutcome)outcome, literal);
    }

    /// <summary>
    /// Unlike the flag setters, this stores the Boolean it is given, so false can be recorded. The
    /// getter still returns false for unmarked expressions, so false and unset read the same.
    /// </summary>
    public static void SetComparisonReadsNoNestedQuery(this SqlExpr node, IDecorable instance, bool readsNoNestedQuery)
    {
      DecorationUtils.SetDecoration(node, instance, ComparisonReadsNoNestedQueryKey, readsNoNestedQuery);
    }
 
    public static bool IsComparisonReadingNoNestedQuery(this SqlExpr node, IDecorable instance)
    {
      return GetDecoration(node, instance, ComparisonReadsNoNestedQueryKey, false);
    }

    // Helper method for internal use
    private static T GetDecoration<T>(ICompound node, IDecorable instance, long decorationKey, T defaultValue)
    {
      // T is inferred from the default argument at each call, and the decoration is looked up with
      // that type. For example, the sortkey getters pass new List<SqlName>(), which makes T
      // List<SqlName>.
      var decoration = instance.GetDecoration<T>(decorationKey);
      // A null decoration and a node with no stored value both lead to defaultValue.
      if (decoration != null && decoration.TryGetValue(node, out var result))
      {
        return result;
      }
      return defaultValue;
    }

    /// <summary>
    /// Built with OrdinalIgnoreCase, so lookups on it ignore case, and shared by every call that
    /// finds no stored names.
    /// </summary>
    private static readonly System.Collections.Generic.HashSet<string> EmptyScalarDeclarationNames =
      new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
  }
}
