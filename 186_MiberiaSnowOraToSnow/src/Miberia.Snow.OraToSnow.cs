/*
 * Answers questions about PL/SQL built-in packages during conversion and gathers facts about BULK
 * COLLECT targets for later steps. OraBuiltInPackageUtils checks package and type names against
 * the symbol resolver and fixed lookup tables, and attaches warning decorations for supported
 * package members through the injected EWI processor. OraBulkCollectLoopUtils looks at FOR loops
 * to see whether a bound reads COUNT of a registered target and whether the body contains an exit.
 * OraBulkCollectTargetRegistryBuilder walks statements and fills an IBulkCollectIntoTargets
 * registry, which the loop helpers take as input. The registry is created only when the first
 * target is found.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

#nullable disable
namespace Miberia.Snow.OraToSnow
{
  /// <summary>
  /// Exported through MEF as IOraBuiltInPackageUtils. Its only instance state is the EWI processor
  /// passed to the importing constructor, and every lookup table is static and read-only.
  /// </summary>
  [Export(typeof (IOraBuiltInPackageUtils))]
  public class OraBuiltInPackageUtils : IOraBuiltInPackageUtils
  {
    private const string SysSchema = "SYS.";
    private const string DbmsSqlPackage = "DBMS_SQL";
    private readonly IEwiProcessor ewiProcessor;
    /// <summary>
    /// These DBMS_SQL type names count as collections without any symbol lookup. They are matched
    /// without regard to case against the unqualified name part in IsBuiltInPackageCollection.
    /// </summary>
    private static readonly HashSet<string> DbmsSqlCollectionTypeNames = new HashSet<string>((IEnumerable<string>) new List<string>()
   {
     "VARCHAR2_TABLE",
     "VARCHAR2A",
     "VARCHAR2S",
     "NUMBER_TABLE",
     "DATE_TABLE",
     "BLOB_TABLE",
     "CLOB_TABLE",
     "BFILE_TABLE",
     "BINARY_DOUBLE_TABLE",
     "BINARY_FLOAT_TABLE",
     "UROWID_TABLE",
     "TIME_TABLE",
     "TIME_WITH_TIME_ZONE_TABLE",
     "TIMESTAMP_TABLE",
     "TIMESTAMP_WITH_TIME_ZONE_TABLE",
     "TIMESTAMP_WITH_LTZ_TABLE",
     "INTERVAL_DAY_TO_SECOND_TABLE",
     "INTERVAL_YEAR_TO_MONTH_TABLE",
     "DESC_TAB",
     "DESC_TAB2",
     "DESC_TAB3",
     "DESC_TAB4",
     "JSON_TABLE"
   }, StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Maps PACKAGE.MEMBER names to the warnings AddWarnings attaches, and an empty list means the
    /// member is supported with no warning. The dictionary uses the default comparer, so lookups
    /// are case-sensitive and keys must arrive upper-case, as FormatBuiltInPackageName produces
    /// them.
    /// </summary>
    private static readonly Dictionary<string, List<IssueName>> SupportedBuiltInPackages = new Dictionary<string, List<IssueName>>()
    {
      {
        "DBMS_RANDOM.VALUE",
        new List<IssueName>() { IssueName.EwiJayaDbmsRandomValue }
      },
      {
        "DBMS_OUTPUT.PUT_LINE",
        new List<IssueName>() { IssueName.EwiJayaPackageWrapperUsage }
      },
      {
        "DBMS_OUTPUT.PUT",
        new List<IssueName>() { IssueName.EwiJayaPackageWrapperUsage }
      },
      {
        "DBMS_OUTPUT.NEW_LINE",
        new List<IssueName>() { IssueName.EwiJayaPackageWrapperUsage }
      },
      {
        "UTL_FILE.FOPEN",
        new List<IssueName>() { IssueName.EwiJayaUtilFileFopenFunctionUsage }
      },
      {
        "UTL_FILE.PUT",
        new List<IssueName>()
      },
      {
        "UTL_FILE.NEW_LINE",
        new List<IssueName>()
      },
      {
        "UTL_FILE.PUT_LINE",
        new List<IssueName>()
      },
      {
        "UTL_FILE.FCLOSE",
        new List<IssueName>()
      },
      {
        "UTL_FILE.FCLOSE_ALL",
        new List<IssueName>()
      },
      {
        "UTL_FILE.FFLUSH",
        new List<IssueName>()
      },
      {
        "UTL_FILE.FREMOVE",
        new List<IssueName>()
      },
      {
        "UTL_FILE.FRENAME",
        new List<IssueName>()
      },
      {
        "UTL_FILE.IS_OPEN",
        new List<IssueName>()
      },
      {
        "HTP.P",
        new List<IssueName>()
      },
      {
        "HTP.PRINT",
        new List<IssueName>()
      },
      {
        "HTP.BR",
        new List<IssueName>()
      },
      {
        "HTP.TITLE",
        new List<IssueName>()
      },
      {
        "HTP.TABLEDATA",
        new List<IssueName>()
      },
      {
        "HTP.TABLEROWOPEN",
        new List<IssueName>()
      },
      {
        "HTP.TABLEROWCLOSE",
        new List<IssueName>()
      },
      {
        "HTP.TABLECLOSE",
        new List<IssueName>()
      },
      {
        "HTP.FORMHIDDEN",
        new List<IssueName>()
      },
      {
        "OWA_UTIL.GET_OWA_SERVICE_PATH",
        new List<IssueName>()
      }
    };
    /// <summary>
    /// These three members all appear in the supported table above and are called as functions.
    /// They are compared without regard to case.
    /// </summary>
    internal static readonly HashSet<string> FunctionReturnBuiltInPackages = new HashSet<string>((IEnumerable<string>) new List<string>()
   {
     "DBMS_RANDOM.VALUE",
     "OWA_UTIL.GET_OWA_SERVICE_PATH",
     "UTL_FILE.IS_OPEN"
   }, StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Members whose calls count as no-ops, compared without regard to case and queried through
    /// IsNoOpBuiltInPackage and IsNoOpBuiltInPackageProcedureCall.
    /// </summary>
    private static readonly HashSet<string> NoOpBuiltInPackages = new HashSet<string>((IEnumerable<string>) new List<string>()
   {
     "DBMS_XMLPARSER.SETVALIDATIONMODE",
     "DBMS_XMLPARSER.FREEPARSER",
     "DBMS_XMLDOM.FREEDOCUMENT",
     "DBMS_LOB.FREETEMPORARY",
     "DBMS_XMLSTORE.CLOSECONTEXT",
     "DBMS_XMLSTORE.CLEARUPDATECOLUMNLIST",
     "DBMS_OUTPUT.ENABLE",
     "DBMS_SESSION.FREE_UNUSED_USER_MEMORY",
     "DBMS_SESSION.SWITCH_CURRENT_CONSUMER_GROUP",
     "DBMS_SESSION.CLOSE_DATABASE_LINK"
   }, StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Only the three DBMS_SESSION no-op members carry a removal warning. Every other no-op member
    /// makes TryGetRemovedNoOpBuiltInPackageIssue return false.
    /// </summary>
    private static readonly Dictionary<string, IssueName> RemovedNoOpBuiltInPackageIssues = new Dictionary<string, IssueName>((IEqualityComparer<string>) StringComparer.OrdinalIgnoreCase)
    {
      {
        "DBMS_SESSION.FREE_UNUSED_USER_MEMORY",
        IssueName.EwiJayaRemovedDbmsSessionFreeUnusedUserMemoryCallNoOp
      },
      {
        "DBMS_SESSION.SWITCH_CURRENT_CONSUMER_GROUP",
        IssueName.EwiJayaRemovedResourceManagerCallNoOp
      },
      {
        "DBMS_SESSION.CLOSE_DATABASE_LINK",
        IssueName.EwiJayaRemovedDatabaseLinkCallNoOp
      }
    };
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    [ImportingConstructor]
    public OraBuiltInPackageUtils(IEwiProcessor ewiProcessor) => this.ewiProcessor = ewiProcessor;

    /// <summary>
    /// Returns true only when two things hold: the schema part of the name resolves to a built-in
    /// package symbol, and the whole name with SYS. removed resolves to a custom type symbol.
    /// </summary>
    public static bool IsBuiltInPackageCustomType(
      string customTypeName,
      IAnsiSymbolResolver symbolResolver)
    {
      bool flag1 = false;
      // An empty name leaves flag1 false, so the result is false whatever the type lookup gives.
      if (customTypeName != string.Empty)
      {
        string schemaName;
        string name;
        NameManipulationUtils.GetNameParts(customTypeName, out schemaName, out name);
        // Replace removes SYS. anywhere in the string, ignoring case. A schema part of
        // sys.dbms_sql becomes dbms_sql before the package lookup, and an empty remainder skips
        // the lookup.
        string schemaName1 = schemaName.Replace("SYS.", string.Empty, StringComparison.OrdinalIgnoreCase);
        IOraPackageSymbol packageSymbol = !string.IsNullOrEmpty(schemaName1) ? symbolResolver.GetSymbol<IOraPackageSymbol>(schemaName1) : null;
        bool flag2 = packageSymbol != null && packageSymbol.IsBuiltInElement;
        flag1 = flag2;
        customTypeName = customTypeName.Replace("SYS.", string.Empty, StringComparison.OrdinalIgnoreCase);
      }
      // The type lookup uses the stripped name, because the name was reassigned above without the
      // SYS. prefix.
      bool flag = customTypeName != string.Empty && symbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(customTypeName)) is ISqlCustomTypeSymbol;
      return flag1 && flag;
    }

    public static bool IsBuiltInPackageCollection(
      string customTypeName,
      IAnsiSymbolResolver symbolResolver)
    {
      // Null or empty names are never collections.
      if (string.IsNullOrEmpty(customTypeName))
        return false;
      string schemaName;
      string name;
      NameManipulationUtils.GetNameParts(customTypeName, out schemaName, out name);
      string str1 = schemaName.Replace("SYS.", string.Empty, StringComparison.OrdinalIgnoreCase);
      // This is a fast path for DBMS_SQL that needs no symbol. A schema part of SYS.DBMS_SQL with
      // the name NUMBER_TABLE reduces to DBMS_SQL, which matches the set, and both comparisons
      // ignore case.
      if (str1.Equals("DBMS_SQL", StringComparison.OrdinalIgnoreCase) && OraBuiltInPackageUtils.DbmsSqlCollectionTypeNames.Contains(name))
        return true;
      string sqlName = customTypeName.Replace("SYS.", string.Empty, StringComparison.OrdinalIgnoreCase);
      // Tries the stripped full name first and then the bare name. The symbol lookup below falls
      // back in the same order.
      if (!OraCollectionHelper.IsCollection(symbolResolver, sqlName) && !OraCollectionHelper.IsCollection(symbolResolver, name))
        return false;
      Miberia.Common.SymbolTable.Interfaces.ISymbol symbol = symbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(sqlName));
      if (symbol == null)
        symbol = symbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(name));
      // A built-in collection type still fails when its symbol records a schema that differs from
      // the qualifier written in the name.
      return OraBuiltInPackageUtils.IsReachableThroughSchema(symbol, str1) && symbol is ISqlCustomTypeSymbol customTypeSymbol && customTypeSymbol.IsBuiltInElement;
    }

    /// <summary>
    /// Only built-in DDL symbols with a non-empty schema name can fail, and only when a qualifier
    /// is given. In that case both names are normalized and compared ordinally. A null symbol or
    /// any other symbol returns true.
    /// </summary>
    public static bool IsReachableThroughSchema(
      Miberia.Common.SymbolTable.Interfaces.ISymbol symbol,
      string qualifier)
    {
      if (symbol is IDdlSymbol ddlSymbol && ddlSymbol.IsBuiltInElement)
      {
        string schemaName = ddlSymbol.SchemaName;
        if (schemaName != null && schemaName.Length > 0 && !string.IsNullOrEmpty(qualifier))
          return string.Equals(OraIdentifierUtils.NormalizeIdentifier(qualifier), OraIdentifierUtils.NormalizeIdentifier(schemaName), StringComparison.Ordinal);
      }
      return true;
    }

    /// <summary>
    /// Unlike IsBuiltInPackageCustomType, there is no schema check and no SYS. stripping, so the
    /// name must resolve exactly as given.
    /// </summary>
    public static bool IsBuiltInType(string typeName, IAnsiSymbolResolver symbolResolver)
    {
      return symbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(typeName)) is ISqlCustomTypeSymbol customTypeSymbol && customTypeSymbol.IsBuiltInElement;
    }

    /// <summary>
    /// The lookup is case-sensitive because the supported table has no comparer.
    /// </summary>
    public bool IsSupportedBuiltInPackage(string builtInPackageName)
    {
      return OraBuiltInPackageUtils.SupportedBuiltInPackages.ContainsKey(builtInPackageName);
    }

    public bool IsNoOpBuiltInPackage(string builtInPackageName)
    {
      return OraBuiltInPackageUtils.NoOpBuiltInPackages.Contains(builtInPackageName);
    }

    public bool TryGetRemovedNoOpBuiltInPackageIssue(
      string builtInPackageName,
      out IssueName issue)
    {
      return OraBuiltInPackageUtils.RemovedNoOpBuiltInPackageIssues.TryGetValue(builtInPackageName, out issue);
    }

    /// <summary>
    /// The left side of a dotted call name must resolve to a built-in package, and the last two
    /// name parts, upper-cased, must be in the no-op set. A call name without a dot yields an empty
    /// package name, so IsBuiltInPkg returns false.
    /// </summary>
    public bool IsNoOpBuiltInPackageProcedureCall(
      OraPlProcedureCall node,
      ISymbolResolverContext ctx)
    {
      string packageName = this.GetPackageName(node.GetName());
      return this.IsBuiltInPkg(packageName, ctx) && this.IsNoOpBuiltInPackage(this.FormatBuiltInPackageName(node.Name.GetName(NameFormat.FullName)));
    }

    /// <summary>
    /// Splits on dots and colons, keeps only the last two parts, removes double quotes and
    /// upper-cases the result. For example, SYS.DBMS_OUTPUT."put_line" becomes
    /// DBMS_OUTPUT.PUT_LINE. The name must contain at least one separator, because a single part
    /// would index position -1 and throw.
    /// </summary>
    public string FormatBuiltInPackageName(string builtInPackageName)
    {
      char[] chArray = new char[2]{ '.', ':' };
      string[] strArray = builtInPackageName.Split(chArray);
      builtInPackageName = $"{strArray[strArray.Count<string>() - 2]}.{strArray[strArray.Count<string>() - 1]}";
      return NameManipulationUtils.RemoveDoubleQuotes(builtInPackageName).ToUpper();
    }

    /// <summary>
    /// The last dotted part of the expression name is what gets checked against package symbols.
    /// For a name with no dot, that is the whole name.
    /// </summary>
    public bool IsFunctionFromBuiltInPkg(SqlFunctionExpr function, ISymbolResolverContext ctx)
    {
      string exprName = CommonUtils.GetExprName(function.Name, false);
      string builtInPackageName = this.GetBuiltInPackageName(exprName);
      return this.IsBuiltInPkg(builtInPackageName, ctx);
    }

    /// <summary>
    /// Null becomes empty, so the split yields one empty part and the method returns an empty
    /// string instead of throwing. A.B.C returns C.
    /// </summary>
    public string GetBuiltInPackageName(string functionName)
    {
      if (functionName == null)
        functionName = string.Empty;
      string[] strArray = functionName.Split('.');
      return strArray[strArray.Count<string>() - 1];
    }

    /// <summary>
    /// An empty name or a context without a symbol resolver gives false, through the
    /// null-conditional call.
    /// </summary>
    public bool IsBuiltInPkg(string pkgName, ISymbolResolverContext ctx)
    {
      if (string.IsNullOrEmpty(pkgName))
        return false;
      IOraPackageSymbol oraPackageSymbol = ctx.SymbolResolver?.GetSymbol<IOraPackageSymbol>(pkgName);
      return oraPackageSymbol != null && oraPackageSymbol.IsBuiltInElement;
    }

    /// <summary>
    /// Scans every select body in ctx.CurrentSelect, then each FROM element, then its direct table
    /// factors. It returns true at the first factor whose alias or base table name matches
    /// ownerName. A missing owner or no current select gives false.
    /// </summary>
    public bool OwnerIsFromRangeVariable(string ownerName, OraToSnowContext ctx)
    {
      if (string.IsNullOrEmpty(ownerName) || ctx?.CurrentSelect == null)
        return false;
      foreach (OraSelectBody oraSelectBody in ctx.CurrentSelect)
      {
        SqlFromClause fromClause = ((SqlSelectBody) oraSelectBody)?.FromClause;
        if (fromClause?.Tables != null)
        {
          foreach (SqlFromElement sqlFromElement in fromClause.Tables)
          {
            foreach (SqlTableFactor sqlTableFactor in OraFromClauseUtils.DirectFactors(sqlFromElement))
            {
              if (OraBuiltInPackageUtils.FactorMatchesName(sqlTableFactor, ownerName))
                return true;
            }
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Checks the correlation alias first and falls back to the base table name. A factor without
    /// an AS correlation option goes straight to the table name check.
    /// </summary>
    private static bool FactorMatchesName(SqlTableFactor factor, string ownerName)
    {
      string first1;
      if (!(factor.GetOption<SqlAsCorrelationName>() is SqlAsCorrelationName option))
      {
        first1 = null;
      }
      else
      {
        Option<SqlName> correlationName = option.CorrelationName;
        first1 = correlationName.Value?.GetName(NameFormat.IdentifierOnly);
      }
      if (OraBuiltInPackageUtils.NamesEqual(first1, ownerName))
        return true;
      return factor is ISqlSingleTableReference singleTableReference && OraBuiltInPackageUtils.NamesEqual(singleTableReference.GetBaseTableName()?.GetName(NameFormat.IdentifierOnly), ownerName);
    }

    /// <summary>
    /// Both names must be non-empty, and they are compared without quotes and without regard to
    /// case, so "Emp" equals EMP.
    /// </summary>
    private static bool NamesEqual(string first, string second)
    {
      return !string.IsNullOrEmpty(first) && !string.IsNullOrEmpty(second) && NameManipulationUtils.RemoveDoubleQuotes(first).Equals(NameManipulationUtils.RemoveDoubleQuotes(second), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Adds one decoration above the converted node for each issue listed for the member. Members
    /// missing from the table, or listed with an empty list, add nothing.
    /// </summary>
    public void AddWarnings(
      string builtInPackageName,
      IEwiProcessorContext ctx,
      IAst originalNode,
      ICompound convertedNode)
    {
      // Only UTL_FILE.FOPEN carries a parameter for its warning; every other member passes its
      // own name.
      string parameters = this.GetParameters(builtInPackageName);
      List<IssueName> issueNameList;
      if (!OraBuiltInPackageUtils.SupportedBuiltInPackages.TryGetValue(builtInPackageName, out issueNameList))
        return;
      foreach (IssueName issueName in issueNameList)
      {
        string str = parameters;
        // This comparison is ordinal and case-sensitive, matching the keys of the supported table.
        if (!builtInPackageName.Equals("UTL_FILE.FOPEN"))
          str = OraBuiltInPackageTransformationUtils.AddUdfFormatToBuiltInPackage(builtInPackageName);
        this.ewiProcessor.AddEwiDecoration(convertedNode, originalNode, ctx, issueName, CommentPos.Above, new string[1]
        {
          str
        });
      }
    }

    /// <summary>
    /// Only dotted names give a package. For pkg.proc the left side gives pkg, and any other name
    /// kind gives an empty string.
    /// </summary>
    public string GetPackageName(ISqlName node)
    {
      return node is SqlDotName sqlDotName ? sqlDotName.Left.GetName(NameFormat.FullName) : string.Empty;
    }

    private string GetParameters(string builtInPackageName)
    {
      return !(builtInPackageName == "UTL_FILE.FOPEN") ? string.Empty : "MAX_LINESIZE";
    }
  }

  public static class OraBulkCollectLoopUtils
  {
    private const string Count = "COUNT";
    /// <summary>
    /// HasEarlyExit compares this value against the kind of each flow interruption's action.
    /// </summary>
    private const int ExitKeywordKind = 201;

    /// <summary>
    /// Returns the first parent, in the order GetParents yields them, that is a procedure declare
    /// section body or a PL/SQL block.
    /// </summary>
    public static ICompound GetProceduralScope<TContext>(TContext context) where TContext : class, ISearchState
    {
      return context.SearchState.GetParents().FirstOrDefault<TContext>(context, (_, parent) => parent is OraPlProcedureDeclareSectionBody || parent is OraPlSqlBlock);
    }

    /// <summary>
    /// Only the first iteration control is examined, and it must be stepped. Either bound reading
    /// COUNT is enough: FOR i IN 1 .. t.COUNT qualifies when t is registered as an aggregate or
    /// marker-free object array target.
    /// </summary>
    public static bool IsAggregateTargetLoop(
      OraPlForLoopStatement loop,
      IBulkCollectIntoTargets targets)
    {
      if (!(loop.Iterator.IterationCtlSeq.First.IterationControl is OraPlSteppedControl iterationControl))
        return false;
      return OraBulkCollectLoopUtils.IsAggregateTargetCount(iterationControl.LowerBound, targets) || OraBulkCollectLoopUtils.IsAggregateTargetCount(iterationControl.UpperBound, targets);
    }

    /// <summary>
    /// True if any flow interruption found by Descendants in the loop body has the exit kind.
    /// </summary>
    public static bool HasEarlyExit(OraPlForLoopStatement loop)
    {
      return loop.BasicLoop.Descendants(false).OfType<SqlFlowInterruptionStatement>().Any<SqlFlowInterruptionStatement>(flow => (int)flow.Action.Kind == ExitKeywordKind);
    }

    /// <summary>
    /// Accepts two shapes: a member access whose member is COUNT, or a dotted name whose last part
    /// is COUNT. For pkg.t.COUNT in the second shape, the owner checked is pkg.t, and a name with
    /// fewer than two parts gives false.
    /// </summary>
    private static bool IsAggregateTargetCount(
      SqlExpr expression,
      IBulkCollectIntoTargets targets)
    {
      if (expression is SqlMemberAccessExpr memberAccessExpr && memberAccessExpr.Owner is ISqlName owner && "COUNT".Equals(memberAccessExpr.Member.GetName(NameFormat.FullName), StringComparison.OrdinalIgnoreCase))
      {
        string name = owner.GetName(NameFormat.FullName);
        return targets.IsAggregateTarget(name) || targets.IsMarkerFreeObjectArrayTarget(name);
      }
      if (!(expression is SqlExprName sqlExprName))
        return false;
      List<string> list = sqlExprName.Names.ToList<string>();
      if (list.Count < 2 || !"COUNT".Equals(list[list.Count - 1], StringComparison.OrdinalIgnoreCase))
        return false;
      string name1 = string.Join(".", list.Take<string>(list.Count - 1));
      return targets.IsAggregateTarget(name1) || targets.IsMarkerFreeObjectArrayTarget(name1);
    }
  }

  public static class OraBulkCollectTargetRegistryBuilder
  {
    /// <summary>
    /// Only OraStat statements are considered, and WITH statements and plain SELECTs go to
    /// different registration paths. The registry is passed by reference, so one created inside a
    /// helper is returned, and the result stays null when nothing was registered and none was
    /// passed in.
    /// </summary>
    public static IBulkCollectIntoTargets Collect(
      IEnumerable<ISqlStatement> statements,
      OraPreConversionAssessmentContext context,
      IPackageForAllCollectionReferences packageForAllCollectionReferences,
      IBulkCollectIntoTargets targets = null)
    {
      foreach (ISqlStatement statement1 in statements)
      {
        if (statement1 is OraStat statement)
        {
          if (statement.Stat is SqlWithCte withCte)
            OraBulkCollectTargetRegistryBuilder.RegisterResultsetTargets(withCte, context, packageForAllCollectionReferences, ref targets);
          else if (statement.Stat is SqlSelect select)
            OraBulkCollectTargetRegistryBuilder.RegisterMarkerFreeRecordObjectTarget(select, context, packageForAllCollectionReferences, ref targets);
        }
      }
      return targets;
    }

    /// <summary>
    /// The name of the first INTO argument becomes the result set name for every target. Each bulk
    /// collection item is paired with the select column at the same position.
    /// </summary>
    private static void RegisterResultsetTargets(
      SqlWithCte withCte,
      OraPreConversionAssessmentContext context,
      IPackageForAllCollectionReferences packageForAllCollectionReferences,
      ref IBulkCollectIntoTargets targets)
    {
      if (!OraBulkCollectHelper.TryGetBulkCollectInfo(withCte, packageForAllCollectionReferences, out SqlSelect select, out OraPlBulkCollectIntoClause intoClause))
        return;
      // An empty first name means no usable target, so nothing is registered and the registry is
      // not created.
      string name1 = OraBulkCollectTargetRegistryBuilder.ExtractName(intoClause.Arguments.First);
      if (string.IsNullOrEmpty(name1))
        return;
      if (targets == null)
        targets = new BulkCollectIntoTargets();
      // Counts only OraPlBulkCollectionItem arguments, so other argument kinds do not shift the
      // column pairing. Items without a name still advance the index.
      int num = 0;
      foreach (OraPlBulkCollectionItem bulkCollectionItem in intoClause.Arguments.OfType<OraPlBulkCollectionItem>())
      {
        string name2 = OraBulkCollectTargetRegistryBuilder.ExtractName(bulkCollectionItem);
        if (string.IsNullOrEmpty(name2))
        {
          ++num;
        }
        else
        {
          string resultProperty = string.Empty;
          // Items beyond the column count get an empty result property. For INTO a, b from SELECT
          // x, y, the calls are TryAdd(a, a, property of x) and TryAdd(b, a, property of y).
          if (num < select.SelectBody.Columns.Count)
            resultProperty = OraBulkCollectHelper.GetColumnName(select.SelectBody.Columns[num]);
          targets.TryAdd(name2, name1, resultProperty);
          OraBulkCollectTargetRegistryBuilder.RegisterBackingType(bulkCollectionItem, context, targets);
          ++num;
        }
      }
    }

    /// <summary>
    /// Registers a single target only when every check below passes, and any failed check leaves
    /// the registry unchanged. The target must be the only BULK COLLECT item, must be a plain name,
    /// and must not be flagged by packageForAllCollectionReferences.
    /// </summary>
    private static void RegisterMarkerFreeRecordObjectTarget(
      SqlSelect select,
      OraPreConversionAssessmentContext context,
      IPackageForAllCollectionReferences packageForAllCollectionReferences,
      ref IBulkCollectIntoTargets targets)
    {
      if (!(select.SelectBody?.IntoClause is OraPlBulkCollectIntoClause intoClause) || intoClause.Arguments.Count != 1 || !(intoClause.Arguments.First is OraPlBulkCollectionItem bulkCollectionItem) || !(bulkCollectionItem.Item.Value is ISqlName itemName) || packageForAllCollectionReferences != null && packageForAllCollectionReferences.IsCollection(intoClause, out string _))
        return;
      string name = itemName.GetName(NameFormat.FullName);
      // The target must be a dense table-row-type record collection whose field count equals the
      // select column count. The select must have no asterisk column and only supported clauses,
      // with no ORDER BY, offset or fetch-first clause.
      if (!OraCollectionHelper.IsDenseCollection(context.SymbolResolver, name) || !OraCollectionHelper.IsTableRowTypeCollection(context.SymbolResolver, name) || !OraCollectionHelper.TryGetRecordCollectionFieldNames(context.SymbolResolver, name, out IReadOnlyList<string> fieldNames) || fieldNames.Count != select.SelectBody.Columns.Count || select.SelectBody.Columns.Any<SqlExpr>(column => column is ISqlSelectAllColumns selectAllColumns && selectAllColumns.HasAsterisk) || !select.SelectBody.SelectBodyClauses.All<SqlSelectBodyClause>(new Func<SqlSelectBodyClause, bool>(OraCollectionHelper.IsSupportedDenseBulkCollectClause)) || select.OrderBy.HasValue || select.ResultOffset.HasValue || select.FetchFirstClause.HasValue)
        return;
      if (targets == null)
        targets = new BulkCollectIntoTargets();
      targets.AddMarkerFreeObjectArrayTarget(name);
      OraBulkCollectTargetRegistryBuilder.RegisterBackingType(bulkCollectionItem, context, targets);
    }

    /// <summary>
    /// Returns empty for non-item arguments or items that are not names, and callers treat empty as
    /// nothing to register.
    /// </summary>
    private static string ExtractName(SqlArgumentBase argument)
    {
      return argument is OraPlBulkCollectionItem plBulkCollectionItem && plBulkCollectionItem.Item.Value is ISqlName itemName ? itemName.GetName(NameFormat.FullName) : string.Empty;
    }

    /// <summary>
    /// Records the type name of the target's type symbol. Unresolved symbols and empty type names
    /// add nothing.
    /// </summary>
    private static void RegisterBackingType(
      OraPlBulkCollectionItem item,
      OraPreConversionAssessmentContext context,
      IBulkCollectIntoTargets targets)
    {
      if (!(item.Item.Value is ISqlName itemName))
        return;
      string name = itemName.GetName(NameFormat.FullName);
      string str = context.SymbolResolver.GetSymbol<ISqlTypeSymbol>(name)?.Type.Name ?? string.Empty;
      if (string.IsNullOrEmpty(str))
        return;
      targets.AddBackingType(str);
    }
  }
}
