using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Tree;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Recognizes a complete DBMS_SQL cursor pipeline in one scope and decorates each of its steps for
/// rewriting. Any step that cannot be fully accounted for leaves the scope unmarked.
/// </summary>
public static class OraDbmsSqlPipelineClassifier
{
  private const string DbmsSqlPackage = "DBMS_SQL";
  private const string OpenCursorMember = "OPEN_CURSOR";
  private const string ParseMember = "PARSE";
  private const string BindVariableMember = "BIND_VARIABLE";
  private const string ExecuteMember = "EXECUTE";
  private const string CloseCursorMember = "CLOSE_CURSOR";
  /// <summary>
  /// The expected argument counts. Any other count, including named or defaulted extras, makes the
  /// call unrecognized.
  /// </summary>
  private const int ParseArgumentCount = 3;
  private const int BindVariableArgumentCount = 3;
  private const int CloseCursorArgumentCount = 1;
  private const int ExecuteArgumentCount = 1;
  private const string PositionalPlaceholder = "?";

  // Names are compared case-insensitively, as Oracle identifiers are. A DBMS_SQL member name may be
  // quoted, in which case the quotes form part of the name node; identifiers built for this analysis
  // therefore strip them before comparing.
  private static readonly HashSet<string> LanguageFlagMembers = new(StringComparer.OrdinalIgnoreCase)
  {
    "NATIVE", "V6", "V7",
  };

  private static readonly HashSet<string> DdlLeadingKeywords = new(StringComparer.OrdinalIgnoreCase)
  {
    "CREATE", "ALTER", "DROP", "TRUNCATE", "GRANT", "REVOKE", "COMMENT", "RENAME", "ANALYZE", "AUDIT",
    "NOAUDIT", "PURGE", "FLASHBACK",
  };

  private static readonly HashSet<string> DmlLeadingKeywords = new(StringComparer.OrdinalIgnoreCase)
  {
    "INSERT", "UPDATE", "DELETE", "MERGE", "SELECT", "WITH", "CALL", "LOCK",
  };

  public static void Classify(ICompound scope, OraPreprocessContext ctx)
  {
    List<IAst> descendants = scope.Descendants(false).ToList();
    List<PipelineSite> sites = [];
    Dictionary<string, PipelineHandle> handles = new(StringComparer.OrdinalIgnoreCase);
    HashSet<IAst> consumedNodes = [];
    foreach (IAst descendant in descendants)
    {
      // Each descendant is offered to at most one recognizer by its shape: variable declarations,
      // procedure-call statements, then assignment statements. Anything else passes. A recognizer
      // that returns false means a DBMS_SQL use it cannot fully account for, so the whole scope is
      // left untouched and nothing is marked.
      if (!(descendant is OraPlVariableDeclaration declaration
          ? TryRecognizeDeclaration(declaration, sites, handles, consumedNodes)
          : descendant is OraStat { Stat: OraPlProcedureCall call } statement
            ? TryRecognizeCall(statement, call, scope, sites, handles, consumedNodes)
            : descendant is not OraStat { Stat: OraPlAssignmentStatement assignment } assignmentStatement
            || TryRecognizeAssignment(assignmentStatement, assignment, sites, handles, consumedNodes)))
      {
        // Bailing out here, before any decoration, keeps the rewrite all-or-nothing for the scope.
        return;
      }
    }

    if (sites.Count == 0)
    {
      return;
    }

    foreach (IAst descendant in descendants)
    {
      // Any DBMS_SQL member reference that no recognizer claimed blocks the rewrite. Examples are
      // a member other than the five handled ones, or a call nested inside a larger expression.
      // Removing the recognized steps would otherwise strand it.
      if (IsDbmsSqlMemberName(descendant, out _) && !consumedNodes.Contains(descendant))
      {
        return;
      }
    }

    // These checks run in this order because each one relies on the handles, sites and consumed
    // nodes that the recognition pass filled in.
    if (!IsEveryHandleReferenceConsumed(descendants, handles, consumedNodes))
    {
      return;
    }

    // Bind resolution also fills the execute sites' value names and the parse site's final
    // statement text. It therefore has to succeed before anything is marked.
    if (!TryResolveBinds(descendants, handles, GetEnclosingRoutineParameterNames(ctx)))
    {
      return;
    }

    // Extra declaration sites are added only after the scope is known to be eligible, so a
    // rejected scope never gains sites.
    AddMissingHandleDeclarationSites(descendants, sites, handles);

    // The scope is marked first, so every site decoration that follows belongs to a scope already
    // flagged as a rewritten pipeline.
    OraDecorations.MarkDbmsSqlPipelineScope(scope, ctx.ItemInstance);
    foreach (PipelineSite site in sites)
    {
      OraDecorations.SetDbmsSqlRewrite(
          site.Node,
          ctx.ItemInstance,
          new OraDbmsSqlRewrite { Kind = site.Kind, HandleName = site.HandleName, StatementText = site.StatementText, BindValueNames = site.BindValueNames });
      // The nested DBMS_SQL call carries only the kind and handle name. The statement text and
      // bind values stay with the enclosing statement.
      if (site.InnerNode is { } innerNode)
      {
        OraDecorations.SetDbmsSqlRewrite(
            innerNode,
            ctx.ItemInstance,
            new OraDbmsSqlRewrite { Kind = site.Kind, HandleName = site.HandleName });
      }
    }
  }

  // If a descendant still refers to one of the cursor handles after recognition, replacing the
  // pipeline would leave that reference pointing at a variable that no longer exists, so the scope
  // is not eligible. The declared names are consumed first because they are the handle's own
  // definition, not separate references.
  private static bool IsEveryHandleReferenceConsumed(
      List<IAst> descendants,
      Dictionary<string, PipelineHandle> handles,
      HashSet<IAst> consumedNodes)
  {
    foreach (OraPlVariableDeclaration declaration in descendants.OfType<OraPlVariableDeclaration>())
    {
      foreach (SqlName name in declaration.VariablesNames.Names)
      {
        if (IsHandleReference(name, handles))
        {
          ConsumeSubtree(consumedNodes, name);
        }
      }
    }

    return !descendants.Any(
        descendant => !consumedNodes.Contains(descendant) && IsHandleReference(descendant, handles));
  }

  private static bool IsHandleReference(IAst node, Dictionary<string, PipelineHandle> handles)
  {
    return TryGetSimpleName(node, out string name) && handles.ContainsKey(name);
  }

  // Consuming a node alone leaves its subtree unclaimed, which would read as an unconsumed handle
  // reference and block every rewrite in its scope, so its descendants are consumed as well.
  private static void ConsumeSubtree(HashSet<IAst> consumedNodes, IAst? node)
  {
    if (node is null)
    {
      return;
    }

    consumedNodes.Add(node);
    if (node is ICompound compound)
    {
      foreach (IAst descendant in compound.Descendants(false))
      {
        consumedNodes.Add(descendant);
      }
    }
  }

  // A handle with binds is replaceable only when it has a single DML parse site with a known
  // literal text, every placeholder in that text resolves to one of the handle's binds, and every
  // bind is referenced. A variable value becomes a ? placeholder and needs an execute site that
  // supplies it, while a literal value is substituted directly.
  private static bool TryResolveBinds(
      List<IAst> descendants,
      Dictionary<string, PipelineHandle> handles,
      HashSet<string> routineParameterNames)
  {
    foreach (PipelineHandle handle in handles.Values)
    {
      if (handle.Binds.Count == 0)
      {
        continue;
      }

      // IsDdl != false rejects both a DDL handle and one that was never parsed (null). Binds are
      // substituted only into one DML text that is known exactly.
      if (handle.ParseSites.Count != 1
          || handle.IsDdl != false
          || handle.ParseSites[0].StatementLiteralText is not { } statementLiteralText
          || !TrySubstituteBinds(statementLiteralText, handle.Binds, out string statementText, out List<string> valueNames))
      {
        return false;
      }

      // When every bind is a literal, no value names remain and no execute site is needed to
      // supply them.
      if (valueNames.Count > 0)
      {
        if (handle.ExecuteSites.Count == 0
            || !IsEveryBoundVariableReferenceOwned(descendants, handles, valueNames, routineParameterNames))
        {
          return false;
        }

        // Each execute site receives the value names in placeholder order.
        foreach (PipelineSite executeSite in handle.ExecuteSites)
        {
          executeSite.BindValueNames.AddRange(valueNames);
        }
      }

      // The parse site started out with the raw literal text. It is replaced only once
      // substitution has succeeded for this handle.
      handle.ParseSites[0].StatementText = statementText;
    }

    return true;
  }

  // Each bind value variable must be a name that is visibly declared at every bind and execute site
  // that references it, or a parameter of the enclosing routine. A declaration in an inner block
  // does not reach a site outside of that block. Any other reference to a value variable leaves the
  // scope ineligible.
  private static bool IsEveryBoundVariableReferenceOwned(
      List<IAst> descendants,
      Dictionary<string, PipelineHandle> handles,
      List<string> valueNames,
      HashSet<string> routineParameterNames)
  {
    HashSet<string> names = new(valueNames, StringComparer.OrdinalIgnoreCase);
    // This set is separate from the recognizer's consumed set, so claiming value variables here
    // cannot hide stray handle references.
    HashSet<IAst> ownedNodes = new();
    HashSet<string> declaredNames = new(StringComparer.OrdinalIgnoreCase);
    List<(string Name, IAst References)> nameSites = [];
    foreach (PipelineHandle handle in handles.Values)
    {
      foreach (PipelineBind bind in handle.Binds)
      {
        if (bind.ValueName is not null && names.Contains(bind.ValueName))
        {
          ConsumeSubtree(ownedNodes, bind.ValueNode);
          nameSites.Add((bind.ValueName, bind.ValueNode));
          foreach (PipelineSite executeSite in handle.ExecuteSites)
          {
            nameSites.Add((bind.ValueName, executeSite.Node));
          }
        }
      }
    }

    List<HashSet<IAst>> innerScopes = CollectInnerDeclarationScopes(descendants);
    foreach (OraPlVariableDeclaration declaration in descendants.OfType<OraPlVariableDeclaration>())
    {
      foreach (SqlName declaredName in declaration.VariablesNames.Names)
      {
        if (TryGetSimpleName(declaredName, out string declaredText) && names.Contains(declaredText))
        {
          // The declared name is claimed whether or not the declaration is proven visible, so it
          // is not counted as a stray reference below.
          ConsumeSubtree(ownedNodes, declaredName);
          if (IsDeclarationVisibleAtEveryNameSite(innerScopes, declaredName, declaredText, nameSites))
          {
            declaredNames.Add(declaredText);
          }
          else if (DoesRejectedDeclarationShadowANameSite(innerScopes, declaredName, declaredText, nameSites))
          {
            return false;
          }
        }
      }
    }

    if (!names.All(name => declaredNames.Contains(name) || routineParameterNames.Contains(name)))
    {
      return false;
    }

    // Any remaining simple-name use of a value variable outside the owned nodes makes the scope
    // ineligible, for example an assignment to it between bind and execute.
    return !descendants.Any(descendant =>
        !ownedNodes.Contains(descendant)
        && TryGetSimpleName(descendant, out string name)
        && names.Contains(name));
  }

  private static List<HashSet<IAst>> CollectInnerDeclarationScopes(List<IAst> descendants)
  {
    List<HashSet<IAst>> scopes = [];
    foreach (IAst descendant in descendants)
    {
      if (descendant is (OraPlSqlBlock or OraPlProcedureDeclareSectionBody)
          and ICompound innerScope)
      {
        scopes.Add(new(innerScope.Descendants(false)));
      }
    }

    return scopes;
  }

  // A declaration inside an inner block is visible only within it, so every site of that name must
  // lie inside each inner block that holds the declaration.
  private static bool IsDeclarationVisibleAtEveryNameSite(
      List<HashSet<IAst>> innerScopes,
      IAst declaredName,
      string name,
      List<(string Name, IAst References)> nameSites)
  {
    foreach (HashSet<IAst> scope in innerScopes)
    {
      if (scope.Contains(declaredName))
      {
        foreach ((string siteName, IAst references) in nameSites)
        {
          if (name.Equals(siteName, StringComparison.OrdinalIgnoreCase)
              && (references is null || !scope.Contains(references)))
          {
            return false;
          }
        }
      }
    }

    return true;
  }

  // A declaration that is not visible at every site still shadows the sites of its name inside its
  // nearest enclosing block, the smallest inner scope that holds it.
  private static bool DoesRejectedDeclarationShadowANameSite(
      List<HashSet<IAst>> innerScopes,
      IAst declaredName,
      string name,
      List<(string Name, IAst References)> nameSites)
  {
    HashSet<IAst>? nearest = null;
    foreach (HashSet<IAst> scope in innerScopes)
    {
      // The inner scope with the fewest descendants that still contains the declaration is its
      // nearest enclosing block.
      if (scope.Contains(declaredName) && (nearest is null || scope.Count < nearest.Count))
      {
        nearest = scope;
      }
    }

    if (nearest is null)
    {
      return false;
    }

    foreach ((string siteName, IAst references) in nameSites)
    {
      if (name.Equals(siteName, StringComparison.OrdinalIgnoreCase)
          && references is not null
          && nearest.Contains(references))
      {
        return true;
      }
    }

    return false;
  }

  private static HashSet<string> GetEnclosingRoutineParameterNames(OraPreprocessContext ctx)
  {
    foreach (Compound ancestor in ctx.GetParents())
    {
      if (ancestor is SqlCreateProcedure procedure)
      {
        return GetParameterNames(procedure.ParameterList);
      }

      if (ancestor is SqlCreateFunction function)
      {
        return GetParameterNames(function.ParameterList);
      }

      if (ancestor is OraPlRoutineElement { Heading: { } heading })
      {
        return GetParameterNames(heading.ParametersList);
      }
    }

    return new HashSet<string>(StringComparer.OrdinalIgnoreCase);
  }

  private static HashSet<string> GetParameterNames(Option<SqlParameterList> parameterList)
  {
    HashSet<string> names = new(StringComparer.OrdinalIgnoreCase);
    if (!parameterList.HasValue)
    {
      return names;
    }

    foreach (SqlParameterDeclaration parameter in parameterList.Value.ParametersDeclarionList)
    {
      if (parameter.Name is { HasValue: true } name && TryGetSimpleName(name.Value, out string text))
      {
        names.Add(text);
      }
    }

    return names;
  }

  // Substitution is positional: each recognized placeholder is paired, in order, with the bind
  // named at that position, so a statement that cannot be paired that way stays on the fallback
  // path. A pair of adjacent single quotes, the escaped form of one quote, makes the text
  // unreadable exactly and is rejected. The bind values returned are the variable names the
  // generated statement uses, in placeholder order, possibly repeated once per occurrence.
  private static bool TrySubstituteBinds(
      string statementText,
      List<PipelineBind> binds,
      out string result,
      out List<string> valueNames)
  {
    result = statementText;
    valueNames = [];
    // For example, 'it''s' inside the statement makes the whole statement fall back, wherever the
    // pair occurs.
    if (statementText.Contains("''", StringComparison.Ordinal))
    {
      return false;
    }

    Dictionary<string, PipelineBind> bindByName = new(StringComparer.OrdinalIgnoreCase);
    foreach (PipelineBind bind in binds)
    {
      // A bind name given twice for the handle, even with different case, cannot be paired
      // positionally, so it is rejected.
      if (!bindByName.TryAdd(bind.Name, bind))
      {
        return false;
      }
    }

    // A placeholder is a colon followed by an identifier-start letter or underscore, then
    // identifier characters. The name is matched case-insensitively and is left as written otherwise.
    List<(int Start, int Length, string PlaceholderName)> placeholders = CollectPlaceholderOccurrences(statementText);

    // Every textual placeholder must resolve to a recognized bind, and every recognized bind must
    // appear in the text.
    HashSet<string> placeholderNames = new(placeholders.Select(occurrence => occurrence.PlaceholderName), StringComparer.OrdinalIgnoreCase);
    // For example, text using :a and :b with binds for a and c fails here on both sides.
    if (!placeholderNames.SetEquals(bindByName.Keys))
    {
      return false;
    }

    StringBuilder builder = new(statementText.Length);
    int previousEnd = 0;
    // Worked example: "INSERT INTO t VALUES (:a, :b, :a)", with a bound to variable v and b to
    // literal 5, becomes "INSERT INTO t VALUES (?, 5, ?)" with value names [v, v].
    foreach ((int placeholderStart, int lengthInText, string placeholderName) in placeholders)
    {
      builder.Append(statementText, previousEnd, placeholderStart - previousEnd);
      PipelineBind bind = bindByName[placeholderName];
      if (bind.LiteralText is not null)
      {
        builder.Append(bind.LiteralText);
      }
      else if (bind.ValueName is not null)
      {
        builder.Append(PositionalPlaceholder);
        valueNames.Add(bind.ValueName);
      }
      else
      {
        return false;
      }

      previousEnd = placeholderStart + lengthInText;
    }

    builder.Append(statementText, previousEnd, statementText.Length - previousEnd);
    result = builder.ToString();
    return true;
  }

  // Placeholder occurrences as start offset, character length in the statement text, and name.
  private static List<(int Start, int Length, string PlaceholderName)> CollectPlaceholderOccurrences(string statementText)
  {
    List<(int Start, int Length, string PlaceholderName)> occurrences = [];
    // Every colon in the text is examined, including inside quoted strings. In ":=", the '=' is
    // not a placeholder character, so no placeholder is produced.
    for (int i = 0; i < statementText.Length; i++)
    {
      if (statementText[i] != ':')
      {
        continue;
      }

      int start = i + 1;
      int end = start;
      while (end < statementText.Length && IsPlaceholderChar(statementText[end], isFirst: end == start))
      {
        end++;
      }

      if (end > start)
      {
        // The length counts the colon. ":ab" at offset 10 gives (10, 3, "ab"). Setting i to end -
        // 1 lets the loop resume right after the name.
        occurrences.Add((i, end - i, statementText[start..end]));
        i = end - 1;
      }
    }

    return occurrences;
  }

  /// <summary>
  /// The first character must be a letter or underscore. Digits, '$' and '#' are accepted only
  /// after it, so ":1" is not a placeholder.
  /// </summary>
  private static bool IsPlaceholderChar(char character, bool isFirst)
  {
    return char.IsLetter(character)
        || character == '_'
        || (!isFirst && (char.IsDigit(character) || character == '$' || character == '#'));
  }

  // A handle declared without an OPEN_CURSOR initializer gets a declaration site here as well, at
  // most one per handle name; only declarations of a single name are considered.
  private static void AddMissingHandleDeclarationSites(
      List<IAst> descendants,
      List<PipelineSite> sites,
      Dictionary<string, PipelineHandle> handles)
  {
    HashSet<string> generatedHandleNames = new(
        sites.Where(site => site.Kind is OraDbmsSqlRewriteKind.HandleDeclaration).Select(site => site.HandleName),
        StringComparer.OrdinalIgnoreCase);
    foreach (OraPlVariableDeclaration declaration in descendants.OfType<OraPlVariableDeclaration>())
    {
      // Only a declaration of a single name can be tied to one handle. Multi-name declarations are
      // skipped here.
      Sequence<SqlName, SqlComma> names = declaration.VariablesNames.Names;
      if (names.Count != 1)
      {
        continue;
      }

      // This reaches declarations whose handle was opened by a later assignment, so the
      // declaration is rewritten as well.
      string name = NameManipulationUtils.RemoveDoubleQuotes(names[0].GetName(NameFormat.Qualified));
      if (string.IsNullOrEmpty(name)
          || !handles.ContainsKey(name)
          || !generatedHandleNames.Add(name))
      {
        continue;
      }

      sites.Add(new PipelineSite(declaration, null, OraDbmsSqlRewriteKind.HandleDeclaration, name));
    }
  }

  private static bool TryRecognizeDeclaration(
      OraPlVariableDeclaration declaration,
      List<PipelineSite> sites,
      Dictionary<string, PipelineHandle> handles,
      HashSet<IAst> consumedNodes)
  {
    if (!(declaration.AssignExpression is { HasValue: true, Value.Value: SqlExpr assignment }
        && IsDbmsSqlMemberName(assignment, out string member)
        && member.Equals(OpenCursorMember, StringComparison.OrdinalIgnoreCase)))
    {
      return true;
    }

    Sequence<SqlName, SqlComma> names = declaration.VariablesNames.Names;
    if (names.Count != 1)
    {
      return false;
    }

    string handleName = NameManipulationUtils.RemoveDoubleQuotes(names[0].GetName(NameFormat.Qualified));
    if (string.IsNullOrEmpty(handleName))
    {
      return false;
    }

    // Only the initializer is consumed here. The declared name is claimed later, when handle
    // references are checked.
    consumedNodes.Add(assignment);
    GetHandle(handles, handleName);
    sites.Add(new PipelineSite(declaration, null, OraDbmsSqlRewriteKind.HandleDeclaration, handleName));
    return true;
  }

  private static bool TryRecognizeCall(
      OraStat statement,
      OraPlProcedureCall call,
      ICompound scope,
      List<PipelineSite> sites,
      Dictionary<string, PipelineHandle> handles,
      HashSet<IAst> consumedNodes)
  {
    if (call.Name is not { } name
        || !IsDbmsSqlMemberName(name, out string member))
    {
      return true;
    }

    IList<SqlArgumentBase>? arguments = GetProcedureCallArguments(call);
    string handleName;
    // The member is upper-cased to match the constants. OPEN_CURSOR or EXECUTE written as a call
    // statement, and every other member, fall to default and abort the scope.
    switch (member.ToUpperInvariant())
    {
      case ParseMember:
        return TryRecognizeParse(statement, call, name, arguments, scope, sites, handles, consumedNodes);
      case BindVariableMember:
        return TryRecognizeBindVariable(statement, call, name, arguments, handles, sites, consumedNodes);
      case CloseCursorMember:
        if (!TryGetSingleHandleArgument(arguments, CloseCursorArgumentCount, consumedNodes, out handleName))
        {
          return false;
        }

        break;
      default:
        return false;
    }

    // Only CLOSE_CURSOR reaches here. Its call name is consumed and its handle recorded as a
    // removed call.
    consumedNodes.Add(name);
    GetHandle(handles, handleName);
    sites.Add(new PipelineSite(statement, call, OraDbmsSqlRewriteKind.RemovedCall, handleName));
    return true;
  }

  private static IList<SqlArgumentBase>? GetProcedureCallArguments(OraPlProcedureCall call)
  {
    return call.ParameterList is { HasValue: true } list ? list.Value.Arguments : null;
  }

  private static bool TryRecognizeParse(
      OraStat statement,
      OraPlProcedureCall call,
      ICompound callName,
      IList<SqlArgumentBase>? arguments,
      ICompound scope,
      List<PipelineSite> sites,
      Dictionary<string, PipelineHandle> handles,
      HashSet<IAst> consumedNodes)
  {
    if (arguments is null || arguments.Count != ParseArgumentCount)
    {
      return false;
    }

    // A dotted or computed cursor argument cannot identify the handle, so the parse is not
    // recognized.
    if (!TryGetSimpleName(arguments[0].GetExpr(), out string handleName))
    {
      return false;
    }

    // The language flag must itself be a DBMS_SQL member, NATIVE, V6 or V7, and is consumed so the
    // unclaimed-member check passes.
    SqlExpr language = arguments[2].GetExpr();
    if (!IsDbmsSqlMemberName(language, out string languageMember)
        || !LanguageFlagMembers.Contains(languageMember))
    {
      return false;
    }

    if (!TryClassifyStatementExpression(arguments[1].GetExpr(), scope, out bool isDdl, out string? literalText))
    {
      return false;
    }

    // A handle must be parsed with the same statement kind throughout.
    PipelineHandle handle = GetHandle(handles, handleName);
    // The first parse fixes the handle's kind. A later parse of the other kind aborts, so each
    // execute site maps to a single kind.
    if (handle.IsDdl is { } existingIsDdl)
    {
      if (existingIsDdl != isDdl)
      {
        return false;
      }
    }
    else
    {
      handle.IsDdl = isDdl;
    }

    consumedNodes.Add(callName);
    consumedNodes.Add(language);
    ConsumeSubtree(consumedNodes, arguments[0].GetExpr());
    OraDbmsSqlRewriteKind kind = isDdl ? OraDbmsSqlRewriteKind.ParseDdl : OraDbmsSqlRewriteKind.ParseDml;
    PipelineSite site = new(statement, call, kind, handleName)
    {
      StatementLiteralText = literalText,
      StatementText = literalText ?? string.Empty,
    };

    handle.ParseSites.Add(site);
    sites.Add(site);
    return true;
  }

  private static bool TryRecognizeBindVariable(
      OraStat statement,
      OraPlProcedureCall call,
      ICompound callName,
      IList<SqlArgumentBase>? arguments,
      Dictionary<string, PipelineHandle> handles,
      List<PipelineSite> sites,
      HashSet<IAst> consumedNodes)
  {
    if (arguments is null || arguments.Count != BindVariableArgumentCount)
    {
      return false;
    }

    SqlExpr value = arguments[2].GetExpr();
    // The handle must be a simple name and the bind name a literal. The value must be a literal or
    // a simple name, so an expression value aborts.
    if (!TryGetSimpleName(arguments[0].GetExpr(), out string handleName)
        || arguments[1].GetExpr() is not SqlLiteralExpr nameArgument
        || !(value is SqlLiteralExpr || TryGetSimpleName(value, out _)))
    {
      return false;
    }

    // A leading colon is optional, so ':x' and 'x' name the same bind.
    string bindName = nameArgument.GetLiteral(LiteralFormat.Unquoted).TrimStart(':');
    if (string.IsNullOrEmpty(bindName))
    {
      return false;
    }

    PipelineHandle handle = GetHandle(handles, handleName);
    if (value is SqlLiteralExpr valueLiteral)
    {
      // The escaped literal form is kept because it is spliced into the statement text as written.
      handle.Binds.Add(PipelineBind.Literal(bindName, valueLiteral.GetLiteral(LiteralFormat.Raw)));
    }
    else if (TryGetSimpleName(value, out string valueName))
    {
      handle.Binds.Add(PipelineBind.Variable(bindName, valueName, value));
    }
    else
    {
      return false;
    }

    consumedNodes.Add(callName);
    ConsumeSubtree(consumedNodes, arguments[0].GetExpr());
    sites.Add(new PipelineSite(statement, call, OraDbmsSqlRewriteKind.RemovedCall, handleName));
    return true;
  }

  private static bool TryRecognizeAssignment(
      OraStat statement,
      OraPlAssignmentStatement assignment,
      List<PipelineSite> sites,
      Dictionary<string, PipelineHandle> handles,
      HashSet<IAst> consumedNodes)
  {
    SqlExpr assignedExpression = assignment.Expression;
    if (assignedExpression is not null
        && IsDbmsSqlMemberName(assignedExpression, out string member)
        && member.Equals(OpenCursorMember, StringComparison.OrdinalIgnoreCase))
    {
      if (!TryGetHandleAssignmentTarget(assignment, consumedNodes, out string targetName))
      {
        return false;
      }

      consumedNodes.Add(assignedExpression);
      GetHandle(handles, targetName);
      // An OPEN_CURSOR assignment has no nested call node; the whole statement is removed.
      sites.Add(new PipelineSite(statement, null, OraDbmsSqlRewriteKind.RemovedCall, targetName));
      return true;
    }

    // Assignments from anything other than a DBMS_SQL function are unrelated and pass.
    if (assignment.Expression is not SqlFunctionExpr { Name: { } functionName } function
        || !IsDbmsSqlMemberName(functionName, out string functionMember))
    {
      return true;
    }

    if (!functionMember.Equals(ExecuteMember, StringComparison.OrdinalIgnoreCase))
    {
      // Any other DBMS_SQL function used in an assignment cannot be rewritten, so the scope
      // aborts.
      return false;
    }

    if (!TryGetSingleHandleArgument(
            function.ArgumentList.Arguments,
            ExecuteArgumentCount,
            consumedNodes,
            out string handleName)
        || !TryGetAssignmentTargetName(assignment, out string targetName2))
    {
      return false;
    }

    PipelineHandle handle = GetHandle(handles, handleName);
    // Descendants are visited in sequence. An EXECUTE met before any PARSE of its handle has no
    // kind yet and aborts.
    if (handle.IsDdl is null)
    {
      return false;
    }

    OraDbmsSqlRewriteKind kind = handle.IsDdl.Value ? OraDbmsSqlRewriteKind.ExecuteDdl : OraDbmsSqlRewriteKind.ExecuteDml;
    consumedNodes.Add(functionName);
    PipelineSite site = new(statement, null, kind, handleName);
    handle.ExecuteSites.Add(site);
    sites.Add(site);
    return true;
  }

  private static bool TryClassifyStatementExpression(SqlExpr expr, ICompound scope, out bool isDdl, out string? literalText)
  {
    isDdl = false;
    literalText = null;
    // The statement must show a leading keyword. Without one, the kind is unknown and the parse is
    // not recognized.
    string? leading = GetLeadingLiteral(expr, scope, 0);
    if (leading is null)
    {
      return false;
    }

    if (expr is SqlLiteralExpr literal)
    {
      literalText = literal.GetLiteral(LiteralFormat.Unquoted);
    }
    else if (expr is SqlDynamicSqlBlockExpr dynamicBlock
        && DynamicSqlLiteralSourceReader.TryGetLiteralSource(dynamicBlock, out string enumeratedText))
    {
      // Only the enumerated source text is ever carried; a partial leading literal plus a host bind
      // here stays a fallback candidate and never becomes a literal source.
      literalText = enumeratedText;
    }

    string keyword = GetLeadingKeyword(leading);
    if (DdlLeadingKeywords.Contains(keyword))
    {
      isDdl = true;
      return true;
    }

    // A leading word in neither set, including an empty one, is not recognized.
    return DmlLeadingKeywords.Contains(keyword);
  }

  // The leading literal of a statement expression: its own literal where it is one, the visible
  // leading literal of the body of a dynamic SQL block (a concatenation or another block led by
  // one), or the leading literal its single named local variable accumulated by assignment. A
  // host bind operand yields no leading literal any of these ways.
  private static string? GetLeadingLiteral(SqlExpr expr, ICompound scope, int depth)
  {
    // The depth cap bounds recursion through nested expressions and through variables assigned
    // from each other. Past four levels, no leading literal is given.
    if (expr is null || depth > 4)
    {
      return null;
    }

    switch (expr)
    {
      case SqlLiteralExpr literal:
        return literal.GetLiteral(LiteralFormat.Unquoted);
      case SqlDynamicSqlBlockExpr block:
        if (DynamicSqlLiteralSourceReader.TryGetLiteralSource(block, out string enumeratedText))
        {
          return enumeratedText;
        }

        if (DynamicSqlLiteralSourceReader.TryGetLeadingLiteralText(block, out string bodyLeading))
        {
          return bodyLeading;
        }

        return DynamicSqlLiteralSourceReader.TryGetSoleVariableName(block, out string blockVariable)
            ? GetLeadingLiteralFromAssignments(blockVariable, scope, depth)
            : null;
      case SqlParenthesizedExpr { Expr.Count: 1 } parenthesized:
        return GetLeadingLiteral(parenthesized.Expr[0], scope, depth + 1);
      case SqlConcatenation concatenation:
        return GetLeadingLiteral(concatenation.Left, scope, depth + 1);
      case SqlFunctionExpr { ArgumentList.Arguments.Count: 1 } function:
        return GetLeadingLiteral(function.ArgumentList.Arguments[0].GetExpr(), scope, depth + 1);
      case SqlTrimFunction trim:
        return GetLeadingLiteral(trim.Operands?.Source, scope, depth + 1);
      default:
        return TryGetSimpleName(expr, out string name) ? GetLeadingLiteralFromAssignments(name, scope, depth) : null;
    }
  }

  private static string? GetLeadingLiteralFromAssignments(string name, ICompound scope, int depth)
  {
    string? leading = null;
    // Every assignment to the name in the scope counts, whatever its position. One assignment with
    // no visible leading literal, or two whose leading keywords differ, leaves the kind unknown.
    foreach (OraPlAssignmentStatement assignment in scope.Descendants(false).OfType<OraPlAssignmentStatement>())
    {
      if (!TryGetAssignmentTargetName(assignment, out string targetName)
          || !targetName.Equals(name, StringComparison.OrdinalIgnoreCase))
      {
        continue;
      }

      string? assignedLeading = GetLeadingLiteral(assignment.Expression, scope, depth + 1);
      if (assignedLeading is null)
      {
        return null;
      }

      string assignedKeyword = GetLeadingKeyword(assignedLeading);
      if (leading is not null
          && !GetLeadingKeyword(leading).Equals(assignedKeyword, StringComparison.OrdinalIgnoreCase))
      {
        return null;
      }

      leading = assignedLeading;
    }

    return leading;
  }

  private static string GetLeadingKeyword(string text)
  {
    // Only the leading letters are taken. "  select * from t" gives "select", and "(SELECT" gives
    // an empty keyword.
    string trimmed = text.TrimStart();
    int end = 0;
    while (end < trimmed.Length && char.IsLetter(trimmed[end]))
    {
      end++;
    }

    return trimmed[..end];
  }

  private static bool TryGetSingleHandleArgument(
      IList<SqlArgumentBase>? arguments,
      int expectedCount,
      HashSet<IAst> consumedNodes,
      out string handleName)
  {
    handleName = string.Empty;
    if (arguments is null
        || arguments.Count != expectedCount
        || !TryGetSimpleName(arguments[0].GetExpr(), out handleName))
    {
      return false;
    }

    // The handle argument is consumed so it is not later counted as a stray handle reference.
    ConsumeSubtree(consumedNodes, arguments[0].GetExpr());
    return true;
  }

  private static bool TryGetHandleAssignmentTarget(
      OraPlAssignmentStatement assignment,
      HashSet<IAst> consumedNodes,
      out string name)
  {
    name = string.Empty;
    if (assignment.AssigmentTarget is not OraPlExpressionTarget { Expr: { } target }
        || !TryGetSimpleName(target, out name))
    {
      return false;
    }

    ConsumeSubtree(consumedNodes, target);
    return true;
  }

  private static bool TryGetAssignmentTargetName(OraPlAssignmentStatement assignment, out string name)
  {
    name = string.Empty;
    return assignment.AssigmentTarget is OraPlExpressionTarget { Expr: { } target }
        && TryGetSimpleName(target, out name);
  }

  private static bool TryGetSimpleName(IAst? expr, out string name)
  {
    name = string.Empty;
    if (expr is not ISqlName sqlName)
    {
      return false;
    }

    // A dotted reference such as PKG.C names something other than the handle variable declared in
    // this scope, so it cannot identify the handle and falls back rather than being trimmed away.
    string text = sqlName.GetName(NameFormat.Qualified);
    if (string.IsNullOrEmpty(text) || text.Contains('.', StringComparison.Ordinal))
    {
      return false;
    }

    name = NameManipulationUtils.RemoveDoubleQuotes(text);
    return !string.IsNullOrEmpty(name);
  }

  private static bool IsDbmsSqlMemberName(IAst? node, out string member)
  {
    member = string.Empty;
    // The node must be both a dotted or member-access shape and a name. A plain identifier never
    // counts as a DBMS_SQL member.
    if (node is not (SqlDotName or SqlMemberAccessExpr) || node is not ISqlName sqlName)
    {
      return false;
    }

    // A quoted member name such as "OPEN_CURSOR" still denotes the unquoted DBMS_SQL routine:
    // double-quote pairs are stripped before the member is taken from the dotted name, and the
    // package check is case-insensitive.
    string[] parts = NameManipulationUtils.RemoveDoubleQuotes(sqlName.GetName(NameFormat.Qualified)).Split('.');
    // Only the second-to-last part is checked, so an owner-qualified name such as
    // SYS.DBMS_SQL.PARSE also matches.
    if (parts.Length < 2 || !parts[^2].Equals(DbmsSqlPackage, StringComparison.OrdinalIgnoreCase))
    {
      return false;
    }

    member = parts[^1];
    return true;
  }

  private static PipelineHandle GetHandle(Dictionary<string, PipelineHandle> handles, string handleName)
  {
    if (!handles.TryGetValue(handleName, out PipelineHandle? handle))
    {
      handle = new PipelineHandle();
      handles.Add(handleName, handle);
    }

    return handle;
  }

  /// <summary>
  /// One rewrite location. The bind value names are filled only for execute sites, and only after
  /// bind resolution succeeds.
  /// </summary>
  private sealed class PipelineSite(ICompound node, ICompound? innerNode, OraDbmsSqlRewriteKind kind, string handleName)
  {
    // The statement text to emit, with any variable placeholder made positional.
    public string StatementText { get; set; } = string.Empty;
    public List<string> BindValueNames { get; } = [];

    public ICompound Node { get; } = node;
    // The DBMS_SQL call nested in the statement; declaration and assignment sites have none.
    public ICompound? InnerNode { get; } = innerNode;
    public OraDbmsSqlRewriteKind Kind { get; } = kind;
    public string HandleName { get; } = handleName;
    // The literal text of a constant statement: either the literal itself or the text an
    // enumerable dynamic SQL block denotes, whose bind references are matched case-insensitively
    // against the recognized BIND_VARIABLE calls.
    public string? StatementLiteralText { get; init; }
  }

  /// <summary>
  /// Per-handle state collected while scanning. IsDdl stays null until the first recognized parse.
  /// </summary>
  private sealed class PipelineHandle
  {
    public List<PipelineSite> ParseSites { get; } = [];
    public List<PipelineSite> ExecuteSites { get; } = [];
    public List<PipelineBind> Binds { get; } = [];
    public bool? IsDdl { get; set; }
  }

  /// <summary>
  /// Exactly one of LiteralText and ValueName is set, as the two factory methods enforce.
  /// </summary>
  private sealed class PipelineBind
  {
    // A literal bind is substituted directly; a variable bind is replaced with a positional
    // placeholder and keeps its value variable's name and node.
    private PipelineBind(string name, string? literalText, string? valueName, IAst? valueNode)
    {
      Name = name;
      LiteralText = literalText;
      ValueName = valueName;
      ValueNode = valueNode;
    }

    public string Name { get; }
    public string? LiteralText { get; }
    public string? ValueName { get; }
    public IAst? ValueNode { get; }

    public static PipelineBind Literal(string name, string literalText)
    {
      return new PipelineBind(name, literalText, null, null);
    }

    public static PipelineBind Variable(string name, string valueName, IAst valueNode)
    {
      return new PipelineBind(name, null, valueName, valueNode);
    }
  }
}
