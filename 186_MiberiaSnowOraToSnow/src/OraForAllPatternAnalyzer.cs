/*
 * Finds Oracle FORALL statements in a procedure body and decides, for each one, whether a known
 * arrangement of statements around it can be rewritten, and returns the result as a
 * ForAllPatternSummary. Analyze clears the instance's catalogs and counters and then runs two
 * phases. The first phase collects cursors that select rowid and the variables they fill. It also
 * catalogs the FORALL statements it reaches at top level, in loops and in nested blocks, and
 * counts each one as supported or unsupported. The second phase reads the cursor declarations and
 * tries six statement shapes against the body, plus three more inside loop bodies. Every scan uses
 * one matcher idiom: a cursor walks a list, and on a match the list without the matched part, or
 * only what follows it, goes to a recursive call. If the matched patterns do not cover the
 * cataloged FORALL statements by count, a default summary is returned instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using static Zenletia.Matchine.Runtime.Matcher.AllocOps;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Analyzes the specified node to identify constructs that can be converted in a ForAll statement.
/// </summary>
public class OraForAllPatternAnalyzer : IOraForAllPatternAnalyzer
{
    /// <summary>
    /// Receives a package name, a collection name and a column list whenever a FORALL bound reads a
    /// collection declared in a package. The entry is added during the bounds check in shape one of
    /// AnalyzeBodyStats, before the rest of that shape is confirmed, so it stays even if the shape
    /// is later rejected.
    /// </summary>
    private readonly IPackageForAllCollectionReferences packageForAllCollectionReferences;

    /// <summary>
    /// One entry per FORALL statement node reached by HasForAll, keyed by the node itself. The
    /// matching phase only reads from this dictionary. A FORALL that was never cataloged therefore
    /// cannot form a pattern, and Analyze compares this count with the number of identified
    /// patterns.
    /// </summary>
    private Dictionary<OraPlForAllStatement, ForAllInfo> forAllInfoCatalog;
    /// <summary>
    /// Cursor declarations by name, filled by AnalyzeDeclarationItems and read by TryGetCursorInfo.
    /// Analyze rebuilds it with a case-insensitive comparer, so an OPEN of C_EMP finds a cursor
    /// declared as c_emp. When a name is declared twice, the first declaration is kept.
    /// </summary>
    private Dictionary<string, CursorInfo> cursorInfoCatalog;
    /// <summary>
    /// Names of the variables that bound the upper end of each validated FORALL. For 1 ..
    /// l_ids.count the name l_ids is added. The set is handed to the default pattern, so the limits
    /// are available even when no shape matched.
    /// </summary>
    private ISet<string> ForAllLimits;
    /// <summary>
    /// Incremented once per FORALL that passes through ValidateForAll or TryAddForallInfo. A FORALL
    /// is unsupported when its collection was filled from a rowid query or a rowid cursor. Both
    /// counters are reset by Analyze and written into whichever summary is returned.
    /// </summary>
    private int supportedForallCount;
    private int unsupportedForallCount;

    /// <summary>
    /// Constructs a OraForAllPatternAnalyzer.
    /// </summary>
    /// <param name="packageForAllCollectionReferences"></param>
    public OraForAllPatternAnalyzer(IPackageForAllCollectionReferences packageForAllCollectionReferences)
    {
        // These assignments only give the object a usable starting state; Analyze replaces every
        // catalog and both counters before each run.
        this.packageForAllCollectionReferences = packageForAllCollectionReferences;
        forAllInfoCatalog = new Dictionary<OraPlForAllStatement, ForAllInfo>();
        cursorInfoCatalog = new Dictionary<string, CursorInfo>();
        ForAllLimits = new HashSet<string>();
    }

    /// <summary>
    /// Analyzes the supplied node and returns configuration information on how to transform any ForAll constructs found within.
    /// </summary>
    /// <param name="node">Procedure declaration section node to transform.</param>
    /// <param name="resolver">Resolver for the database symbols.</param>
    /// <param name="decorable">Node to decorate details about the forall analysis.</param>
    /// <returns></returns>
    public ForAllPatternSummary Analyze(OraPlProcedureDeclareSectionBody node, IAnsiSymbolResolver resolver, IDecorable decorable)
    {
        // Starting values for the private overload. cursorInfo and forallInfo are passed by ref
        // through the whole analysis, and patternSummary gathers the patterns that
        // AnalyzeBodyStats matches.
        var cursorInfo = default(CursorInfo);
        var forallInfo = new ForAllInfo();
        var patternSummary = new ForAllPatternSummary();

        // State is kept per call. The catalogs, the limit set and the counters are rebuilt here so
        // nothing from an earlier body affects this one, and the cursor catalog's comparer makes
        // name lookups ignore case.
        forAllInfoCatalog = new Dictionary<OraPlForAllStatement, ForAllInfo>();
        cursorInfoCatalog = new Dictionary<string, CursorInfo>(StringComparer.OrdinalIgnoreCase/*Oracle related*/);
        ForAllLimits = new HashSet<string>();
        supportedForallCount = 0;
        unsupportedForallCount = 0;

        // Result can be null when no FORALL was cataloged. It is the matched summary when the
        // number of identified patterns equals the number of cataloged FORALL statements, and the
        // default summary otherwise.
        return Analyze(node, resolver, decorable, ref forallInfo, ref cursorInfo, ref patternSummary);
    }

    /// <summary>
    /// Checks if the node is a member access expression to a collection type in a package.
    /// </summary>
    /// <param name="node"></param>
    /// <param name="resolver"></param>
    /// <returns></returns>
    private bool IsUsingPackageCollection(SqlMemberAccessExpr node, IAnsiSymbolResolver resolver)
    {
        // Only an access whose owner is a plain name can qualify. That owner must resolve to a
        // package symbol before the access is checked as a collection. The && order means an owner
        // that is not a package never reaches IsCollection, which is the step that registers the
        // package reference.
        if (node.Owner is not ISqlName ownerName)
            return false;

        // The owner's case-ignoring name is used for the package lookup and, inside IsCollection,
        // as the qualifier when the collection's type name is resolved.
        var packageName = ownerName.GetName(NameFormat.IgnoreCase);
        return resolver.IsSymbolOfType<IOraPackageSymbol>(packageName)
            && IsCollection(packageName, node, resolver);
    }

    /// <summary>
    /// Check if the node is of a collection type in the package.
    /// </summary>
    /// <param name="packageName"></param>
    /// <param name="node"></param>
    /// <param name="resolver"></param>
    /// <returns></returns>
    private bool IsCollection(string packageName, ISqlName node, IAnsiSymbolResolver resolver)
    {
        // The reference is registered only after the type check succeeds. The registered
        // collection name uses the default name format, while the symbol lookup inside the check
        // uses the case-ignoring format.
        if (!IsCollection(packageName, node, resolver, out var columns))
            return false;

        // The registered name and the column list together describe the collection to
        // packageForAllCollectionReferences, one Add per successful check.
        var collectionName = node.GetName(NameFormat.Default);
        this.packageForAllCollectionReferences.Add(packageName, collectionName, columns);

        return true;
    }

    /// <summary>
    /// Check if the node is of a collection type in the package.
    /// </summary>
    /// <param name="packageName"></param>
    /// <param name="node"></param>
    /// <param name="resolver"></param>
    /// <param name="columns"></param>
    /// <returns></returns>
    private bool IsCollection(string packageName, ISqlName node, IAnsiSymbolResolver resolver, out IEnumerable<IColumnSymbol> columns)
    {
        // Columns start out empty. A collection whose element type does not resolve to a table
        // symbol still counts as a collection, but it contributes no columns.
        columns = Enumerable.Empty<IColumnSymbol>();

        var collectionName = node.GetName(NameFormat.IgnoreCase);
        // What gets tested is the variable's declared type, not the variable. A missing symbol or
        // a missing type gives string.Empty here rather than null.
        var typeName = resolver.GetSymbol<ISqlTypeSymbol>(collectionName)?.Type?.Name ?? string.Empty;

        if (!IsCollection(packageName, typeName, resolver, out var collectionType))
            return false;

        // The collection's content type names its element type. When that name resolves to a table
        // symbol, the table's column symbols become the columns; otherwise the empty default is
        // kept.
        columns = resolver.GetSymbol<ITableSymbol>(collectionType?.ContentType?.Name ?? string.Empty) is ITableSymbol tableType
            ? tableType.Symbols.OfType<IColumnSymbol>()
            : columns;

        return true;
    }


    /// <summary>
    /// Check if the type is a collection type in the package.
    /// </summary>
    /// <param name="packageName"></param>
    /// <param name="typeName"></param>
    /// <param name="resolver"></param>
    /// <param name="collectionType"></param>
    /// <returns></returns>
    private bool IsCollection(string packageName, string typeName, IAnsiSymbolResolver resolver, out ISqlCollectionCustomSymbolType collectionType)
    {
        // Tries the package-qualified name first and the bare name second. For package pkg and
        // type t_ids the lookups are "pkg.t_ids" and then "t_ids", so a type declared in the
        // package wins over one of the same name outside it.
        collectionType = null;

        bool found;
        ISqlSymbolType typeSymbol;
        found = OraSymbolExtensions.IsTypeOf<ISqlCollectionCustomSymbolType>(resolver, $"{packageName}.{typeName}", out typeSymbol);

        if (!found)
            found = OraSymbolExtensions.IsTypeOf<ISqlCollectionCustomSymbolType>(resolver, $"{typeName}", out typeSymbol);

        // collectionType stays null when neither lookup found a collection type; the cast is
        // reached only after IsTypeOf reported a match.
        if (found)
            collectionType = (ISqlCollectionCustomSymbolType)typeSymbol;

        return found;
    }

    /// <summary>
    /// Stores the name of the cursor with rowid in the collection.
    /// </summary>
    /// <param name="node"></param>
    /// <param name="cursorsWithRowId"></param>
    /// <returns></returns>
    private bool UpdateCursorsWithRowId(OraPlCursorDefinition node, HashSet<string> cursorsWithRowId)
    {
        // Always returns true so it can sit inside the matcher's success test. The cursor name is
        // stored in its case-ignoring form, and the set passed in by Analyze compares without
        // case.
        var cursorName = node.CursorNameParameters.CursorName.GetName(NameFormat.IgnoreCase);
        cursorsWithRowId.Add(cursorName);

        return true;
    }

    /// <summary>
    /// Check if the arguments is a bulk collection item and store the name of the variable in the collection.
    /// </summary>
    /// <param name="arguments"></param>
    /// <param name="invalidVariables"></param>
    /// <returns></returns>
    private bool UpdateInvalidVariableNames(IEnumerable<SqlArgumentBase> arguments, HashSet<string> invalidVariables)
    {
        // Only BULK COLLECT items whose value is a plain name are recorded, and other argument
        // kinds are skipped. The method always returns true, so the caller's condition depends
        // only on the shape match.
        foreach (var argument in arguments)
        {
            if (argument is OraPlBulkCollectionItem item
                && item.Item.Value is ISqlName variable)
            {
                // The name is stored in its case-ignoring form, and the set from Analyze also
                // ignores case, so l_rows and L_ROWS count as one variable.
                var name = variable.GetName(NameFormat.IgnoreCase);
                invalidVariables.Add(name);
            }
        }

        return true;
    }

    /// <summary>
    /// Checks if rowid is one of the cursor definition columns.
    /// </summary>
    /// <param name="columns"></param>
    /// <returns></returns>
    private bool HasRowId(IEnumerable<SqlExpr> columns)
    {
        // True as soon as any select-list column is rowid, bare or under an alias. For select
        // rowid rid, name from t, the aliased first column matches and Any stops there.
        return columns.Any(column => HasRowId(column));
    }

    /// <summary>
    /// Checks if rowid is the column name or alias.
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    private bool HasRowId(SqlExpr node)
    {
        // An alias is unwrapped and its inner expression is tested again, so nested aliases are
        // unwrapped too. An expression that is neither a name nor an alias counts as false.
        var hasRowId = node switch
        {
            ISqlName name => HasRowId(name),
            SqlExprAlias alias => HasRowId(alias.Expr),
            _ => false
        };

        return hasRowId;
    }

    /// <summary>
    /// Checks if the column name is rowid.
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    private bool HasRowId(ISqlName node)
    {
        // The name in its default format is compared ignoring case, so ROWID, RowId and rowid all
        // match.
        return node.GetName(NameFormat.Default).Equals("rowid", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Checks if the name is a dual system table.
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    private bool IsDualTable(ISqlName node)
    {
        // Same comparison as for rowid: DUAL, Dual and dual all match.
        return node.GetName(NameFormat.Default).Equals("dual", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Creates a default pattern summary with the default transformation pattern.
    /// </summary>
    /// <returns></returns>
    private ForAllPatternSummary CreateDefaultPatternSummary()
    {
        // The fallback result is one pattern marked ForAllTransformation.Default that carries the
        // collected limit names, together with both FORALL counts. The declaration list given to
        // Set is null.
        var pattern = new ForAllPattern
        {
            ForAllTransformation = ForAllTransformation.Default,
            ForAllLimits = ForAllLimits
        };

        var summary = new ForAllPatternSummary();
        summary.Set(null, supportedForallCount, unsupportedForallCount);
        summary.IdentifiedPatterns.Add(pattern);

        return summary;
    }

    /// <summary>
    /// Validates a ForAll node with two indexes and stores information.
    /// </summary>
    /// <param name="forall"></param>
    /// <param name="variable"></param>
    /// <param name="decorable"></param>
    /// <param name="limit"></param>
    /// <param name="invalidVariables"></param>
    /// <returns></returns>
    private bool ValidateForAll(OraPlForAllStatement forall, ISqlName variable, IDecorable decorable, ISqlName limit, HashSet<string> invalidVariables)
    {
        // Used when the bounds name both a collection and a limit variable. Only the collection
        // decides support. For l_a.first .. l_b.last, l_a is checked against the invalid set and
        // l_b is only added to ForAllLimits.
        var forAllInfo = new ForAllInfo();
        forAllInfo.CollectionName = variable.GetName(NameFormat.IgnoreCase); 
        forAllInfo.IndexName = forall.Index.GetName(NameFormat.IgnoreCase);

        SetSaveExceptionsInfo(forall, ref forAllInfo);

        // The limit is recorded whether or not the FORALL turns out to be unsupported.
        ForAllLimits.Add(limit.GetName(NameFormat.IgnoreCase));

        // A collection filled by BULK COLLECT from a rowid query or a rowid cursor makes the
        // FORALL unsupported. It is counted and the node is decorated as invalid, but it is still
        // cataloged below, so the matching phase can still look it up.
        if (invalidVariables.Contains(forAllInfo.CollectionName))
        {
            unsupportedForallCount++;
            OraDecorations.MarkForAllAsInvalid(forall, decorable);
        }
        else
        {
            supportedForallCount++;
        }

        // TryAdd keeps the first entry for a statement node and returns false for a repeat of the
        // same node.
        return forAllInfoCatalog.TryAdd(forall, forAllInfo);
    }

    /// <summary>
    /// Validates a ForAll node with two indexes and stores information.
    /// </summary>
    /// <param name="forall"></param>
    /// <param name="decorable"></param>
    /// <param name="limit"></param>
    /// <param name="invalidVariables"></param>
    /// <returns></returns>
    private bool ValidateForAll(OraPlForAllStatement forall, IDecorable decorable, ISqlName limit, HashSet<string> invalidVariables)
    {
        // Used when the lower bound is a literal. The upper bound's owner plays both roles, so for
        // 1 .. l_ids.count the name l_ids is checked against the invalid set and also recorded as
        // the limit.
        var forAllInfo = new ForAllInfo();
        forAllInfo.CollectionName = limit.GetName(NameFormat.IgnoreCase);
        forAllInfo.IndexName = forall.Index.GetName(NameFormat.IgnoreCase);

        SetSaveExceptionsInfo(forall, ref forAllInfo);

        ForAllLimits.Add(limit.GetName(NameFormat.IgnoreCase));

        if (invalidVariables.Contains(forAllInfo.CollectionName))
        {
            unsupportedForallCount++;
            OraDecorations.MarkForAllAsInvalid(forall, decorable);
        }
        else
        {
            supportedForallCount++;
        }

        return forAllInfoCatalog.TryAdd(forall, forAllInfo);
    }

    /// <summary>
    /// Attempt to add (without validation) the ForAll information to the catalog.
    /// </summary>
    /// <param name="forall"></param>
    /// <returns></returns>
    private bool TryAddForallInfo(OraPlForAllStatement forall)
    {
        // Bounds with no collection, such as 1 .. 10, are always counted as supported. The entry
        // has an index name but no collection name, and no limit is recorded.
        var forAllInfo = new ForAllInfo();
        forAllInfo.IndexName = forall.Index.GetName(NameFormat.IgnoreCase);

        SetSaveExceptionsInfo(forall, ref forAllInfo);

        supportedForallCount++;
        return forAllInfoCatalog.TryAdd(forall, forAllInfo);
    }

    /// <summary>
    /// Sets the save exceptions information.
    /// </summary>
    /// <param name="forall"></param>
    /// <param name="forAllInfo"></param>
    private static void SetSaveExceptionsInfo(OraPlForAllStatement forall, ref ForAllInfo forAllInfo)
    {
        // HasSaveExceptions is true exactly when the statement's Save part has a value. Every path
        // that catalogs a FORALL goes through this method, so the flag is always filled in.
        forAllInfo.HasSaveExceptions = forall.Save.HasValue;
    }

    /// <summary>
    /// Attempt to add (without validation) the cursor information to the catalog.
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    private bool TryAddCursorInfo(OraPlCursorDefinition node)
    {
        // The entry is built from the declaration and stored under the cursor's case-ignoring
        // name. In the case-insensitive catalog, a second declaration of the same name in any
        // letter case is not stored, and TryAdd returns false.
        var cursorInfo = default(CursorInfo);
        cursorInfo.Set(node);

        var cursorName = node.CursorNameParameters.CursorName.GetName(NameFormat.IgnoreCase);
        return cursorInfoCatalog.TryAdd(cursorName, cursorInfo);
    }

    /// <summary>
    /// Attempts to get the cursor information for the associated ICompound node.
    /// </summary>
    /// <param name="node"></param>
    /// <param name="cursorInfo"></param>
    /// <returns></returns>
    private bool TryGetCursorInfo(ICompound node, out CursorInfo cursorInfo)
    {
        // Always returns true, so it never stops a pattern by itself. An unknown name yields a
        // default entry, which means a cursor that was never declared still gets an entry to fill.
        var cursorName = GetOpenName(node);
        if (!cursorInfoCatalog.TryGetValue(cursorName, out cursorInfo))
        {
            cursorInfo = default(CursorInfo);
        }

        // CursorName is set on the entry from the name found on the node, whether or not the
        // catalog had an entry. It can be empty when GetOpenName does not recognize the node kind.
        cursorInfo.CursorName = cursorName;
        return true;
    }

    /// <summary>
    /// Gets the cursor name either by just the name or composition by iterating within the compound objects.
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    private string GetOpenName(ICompound node)
    {
        // Unwraps a node to a plain name. A host parameter goes to its identifier, OPEN to its
        // cursor name and OPEN FOR to its cursor variable, each resolved again by the same method.
        // The host-parameter arm is tested before the ISqlName arm. A null value, such as an OPEN
        // FOR whose cursor variable has no value, falls to the last arm and gives an empty string.
        return node switch
        {
            SqlHostParameterName param => GetOpenName(param.Identifier),
            ISqlName name => name.GetName(NameFormat.IgnoreCase),
            OraPlOpenStatement open => GetOpenName(open.CursorName),
            OraPlOpenForStatement openFor => GetOpenName((ICompound)openFor.CursorVariable.Value),
            _ => string.Empty
        };
    }

    /// <summary>
    /// Analyzes the supplied node and returns configuration information on how to transform any ForAll constructs found within.
    /// </summary>
    /// <param name="node">Procedure declaration section node to transform.</param>
    /// <param name="resolver">Resolver for the database symbols.</param>
    /// <param name="decorable">Node to decorate details about the forall analysis.</param>
    /// <param name="forallInfo">Forall information catalog</param>
    /// <param name="cursorInfo">Cursor information cache.</param>
    /// <param name="patternSummary">Identified pattern information collector.</param>
    /// <returns></returns>
    private ForAllPatternSummary Analyze(
        OraPlProcedureDeclareSectionBody node, 
        IAnsiSymbolResolver resolver, 
        IDecorable decorable,
        ref ForAllInfo forallInfo,
        ref CursorInfo cursorInfo,
        ref ForAllPatternSummary patternSummary)
    {
        // Phase one, in this order: cursors whose query selects rowid, then the variables those
        // cursors and queries fill, then the catalog of FORALL statements. Each step runs only
        // when the previous result passes MλIsFail. Null is returned only when all three steps ran
        // and HasForAll reported no FORALL.
        var declarationItems = GetDeclarationItems(node);
        if (!MλIsFail(declarationItems))
        {
            var items = declarationItems;
            // The set compares cursor names without case, so a cursor declared as C1 and fetched
            // as c1 are treated as the same cursor.
            var cursorsWithRowId = GetCursorsWithRowId(items, new HashSet<string>(StringComparer.OrdinalIgnoreCase/*oracle related*/));
            if (!MλIsFail(cursorsWithRowId))
            {
                var rowIds = cursorsWithRowId;
                // Body! asserts that the body is present. The invalid-variable set built here
                // decides which FORALL statements HasForAll counts as unsupported and decorates.
                var variablesWithInvalidCursors = GetVariablesWithInvalidCursors(node.Body!.Stats, rowIds, new HashSet<string>(StringComparer.OrdinalIgnoreCase/*oracle related*/));
                if (!MλIsFail(variablesWithInvalidCursors))
                {
                    var invalidVariables = variablesWithInvalidCursors;
                    if (!HasForAll(node.Body!.Stats, decorable, invalidVariables, ref forallInfo))
                    {
                        // No FORALL means there is nothing to transform, and the caller receives
                        // null rather than a default summary.
                        return null;
                    }
                }
            }
        }

        // Phase two reads the declarations again, fills the cursor catalog and matches shapes in
        // the body. Any step that does not pass MλIsFail falls through to the default summary.
        var sectionItems = GetDeclarationItems(node);
        if (!MλIsFail(sectionItems))
        {
            var declareItems = sectionItems;
            IList<SqlDeclarationItemWithSemiColon> analyzedItems;
            // analyzedItems holds the declarations left after AnalyzeDeclarationItems removed the
            // cursor definitions, record and collection type definitions, and the variables typed
            // by an attribute reference to a user-defined type. Only these remaining declarations
            // go into the summary.
            if (!MλIsFail(AnalyzeDeclarationItems(declareItems, ref cursorInfo, out analyzedItems))
                && !MλIsFail(analyzedItems))
            {
                // Shapes are matched against the top-level body statements. The summary returned
                // is the patternSummary that was passed in by ref, with any new patterns added.
                var analysis = AnalyzeBodyStats(node.Body!.Stats, declareItems, decorable, resolver, ref cursorInfo, ref forallInfo, ref patternSummary);
                if (!MλIsFail(analysis))
                {
                    var summary = analysis;
                    // The result is accepted only when the counts agree. With three FORALL
                    // statements cataloged and two patterns identified, the counts differ and the
                    // default summary is returned.
                    if (forAllInfoCatalog.Count() == summary.IdentifiedPatterns.Count())
                    {
                        // The summary receives the remaining declarations and both FORALL counts
                        // from phase one.
                        summary.Set(
                            analyzedItems.ToList(),
                            supportedForallCount,
                            unsupportedForallCount);
                        return summary;
                    }
                }
            }
        }

        return CreateDefaultPatternSummary();
    }

    /// <summary>
    /// Recursively check if there are ForAll statements inside loops and validates.
    /// </summary>
    /// <param name="statements"></param>
    /// <param name="decorable"></param>
    /// <param name="invalidVariables"></param>
    /// <param name="forallInfo"></param>
    /// <returns></returns>
    private bool HasForAll(IEnumerable<ISqlStatement> statements, IDecorable decorable, HashSet<string> invalidVariables, ref ForAllInfo forallInfo)
    {
        // HasForAll runs three passes over the same list. In the first pass, a loop with a body
        // has its own statements searched recursively, and then the search restarts on the list
        // without that loop. Once no such loop remains, the pass ends and the block and FORALL
        // passes below run.
        var rootHead = default(CursorForEnum<ISqlStatement>);
        // MλAlloc opens a cursor over the list. Save marks a position and Rollback returns to it.
        // After a failed candidate the cursor steps one item on, marks that spot and rebuilds
        // beforeLoop from start, so beforeLoop always holds the items ahead of the current
        // candidate.
        if (MλAlloc(statements, ref rootHead))
        {
            var parent = rootHead.c.RootIndex;
            rootHead.c.Save();

            // start is the index of the first item, and parent is where Reset puts the cursor back
            // when no candidate matched.
            var start = rootHead.c.RootIndex + 1;
            var beforeLoop = default(Slice<ISqlStatement>);
            rootHead.c.CreateSlice(start, ref beforeLoop);
            var afterLoop = default(Slice<ISqlStatement>);

            // Check for while with also forall inside
            while (true)
            {
                if (rootHead.c.MoveNext()
                    && rootHead.c.Value is OraStat { Stat: SqlLoop { Body: not null } loop }
                    && !MλIsFail(loop.Body.Statements))
                {
                    var pass = loop.Body.Statements;

                    // The recursive result is not used. The call is made for its effect of
                    // cataloging the FORALL statements inside the loop body.
                    HasForAll(pass, decorable, invalidVariables, ref forallInfo);

                    // end is the index just past the loop. MoveEnd exhausts the cursor, so the
                    // slice from end holds every item after the loop, and the MoveNext that
                    // follows fails, which confirms the end was reached.
                    var end = rootHead.c.RootIndex + 1;
                    rootHead.c.MoveEnd();
                    rootHead.c.CreateSlice(end, ref afterLoop);

                    if (!rootHead.c.MoveNext())
                    {
                        rootHead.c.SyncParent();
                        // The search goes on over the list without the loop, so each loop is
                        // entered once and the recursion ends when no loop is left.
                        return HasForAll(beforeLoop.Concat(afterLoop), decorable, invalidVariables, ref forallInfo);
                    }
                }

                rootHead.c.Rollback();
                if (rootHead.c.MoveNext())
                {
                    rootHead.c.Save();
                    rootHead.c.CreateSlice(start, ref beforeLoop);
                    continue;
                }

                // No loop matched. The cursor goes back to its starting point and the same list is
                // handed unchanged to the next pass.
                rootHead.c.Reset(parent);
                break;
            }
        }

        // the procedure declare section body has to be inlined to consider everything

        var head = default(CursorForEnum<ISqlStatement>);
        // Second pass: nested PL/SQL blocks with a body are searched recursively and removed in
        // the same way, so a FORALL inside a nested begin ... end block is also cataloged.
        if (MλAlloc(statements, ref head))
        {
            var parent = head.c.RootIndex;
            head.c.Save();

            var start = head.c.RootIndex + 1;
            var beforeProcedure = default(Slice<ISqlStatement>);
            head.c.CreateSlice(start, ref beforeProcedure);
            var afterProcedure = default(Slice<ISqlStatement>);

            while (true)
            {
                if (head.c.MoveNext()
                    && head.c.Value is OraStat { Stat: OraPlSqlBlock oraPlSql }
                    && !MλIsFail(oraPlSql.Body)
                    && !MλIsFail(oraPlSql.Body.Stats))
                {
                    var pass = oraPlSql.Body.Stats;

                    // As with loops, only the cataloging effect of this call matters. The block's
                    // own result is not used.
                    HasForAll(pass, decorable, invalidVariables, ref forallInfo);

                    var end = head.c.RootIndex + 1;
                    head.c.MoveEnd();
                    head.c.CreateSlice(end, ref afterProcedure);

                    if (!head.c.MoveNext())
                    {
                        head.c.SyncParent();
                        return HasForAll(beforeProcedure.Concat(afterProcedure), decorable, invalidVariables, ref forallInfo);
                    }
                }

                head.c.Rollback();
                if (head.c.MoveNext())
                {
                    head.c.Save();
                    head.c.CreateSlice(start, ref beforeProcedure);
                    continue;
                }

                head.c.Reset(parent);
                break;
            }
        }

        // Third pass: each top-level FORALL is validated and cataloged, and the scan continues on
        // the list without it. Loops and blocks matched by the passes above have already been
        // removed from any list that reaches this point.
        var stats = default(CursorForEnum<ISqlStatement>);
        if (MλAlloc(statements, ref stats))
        {
            var parent = stats.c.RootIndex;
            stats.c.Save();

            var start = stats.c.RootIndex + 1;
            var beforeForAll = default(Slice<ISqlStatement>);
            stats.c.CreateSlice(start, ref beforeForAll);
            var afterForAll = default(Slice<ISqlStatement>);

            while (true)
            {
                if (stats.c.MoveNext()
                    && stats.c.Value is OraStat { Stat: OraPlForAllStatement forall })
                {
                    var end = stats.c.RootIndex + 1;
                    stats.c.MoveEnd();
                    stats.c.CreateSlice(end, ref afterForAll);

                    if (!stats.c.MoveNext())
                    {
                        stats.c.SyncParent();
                        // The validation result is not used here. What this call leaves behind is
                        // the catalog entry, the limit name, the counters and, for an unsupported
                        // FORALL, the invalid decoration.
                        ValidateForAll(forall, decorable, invalidVariables, ref forallInfo);
                        return HasForAll(beforeForAll.Concat(afterForAll), decorable, invalidVariables, ref forallInfo);
                    }
                }

                stats.c.Rollback();
                if (stats.c.MoveNext())
                {
                    stats.c.Save();
                    stats.c.CreateSlice(start, ref beforeForAll);
                    continue;
                }

                stats.c.Reset(parent);
                break;
            }
        }

        // True when any FORALL has been cataloged, including those cataloged by earlier or
        // enclosing recursive calls, because the catalog is an instance field shared by all of
        // them.
        return forAllInfoCatalog.Any();
    }

    /// <summary>
    /// Validates and populates the forall for all information from an OraPlForAllStatement node.
    /// </summary>
    /// <param name="node"></param>
    /// <param name="decorable"></param>
    /// <param name="invalidVariables"></param>
    /// <param name="forallInfo"></param>
    /// <returns></returns>
    private bool ValidateForAll(OraPlForAllStatement node, IDecorable decorable, HashSet<string> invalidVariables, ref ForAllInfo forallInfo)
    {
        // The bounds clause decides which names are checked. For an indices clause with a
        // collection, the limit comes from GetForAllUpperBound, which falls back to the collection
        // itself.
        var boundsClause = node.BoundsClause;
        if (boundsClause is OraPlBoundsClauseIndices { Collection : not null } clause)
        {
            var forAllCollection = clause.Collection;
            // For indices of l_coll between 1 and l_lim.count the limit is l_lim. Without a
            // between part, l_coll serves as both the collection and the limit.
            ISqlName limit = GetForAllUpperBound(clause);
            if (limit != null/*forall (position in 1 .. variable_with_limit.count) update ...*/)
            {
                return ValidateForAll(node, forAllCollection, decorable, limit/*variable_with_limit*/, invalidVariables);
            }
        }

        // Both bounds are member accesses on names, as in l_a.first .. l_b.last. The lower owner
        // is checked as the collection and the upper owner is recorded as the limit.
        if (boundsClause is OraPlBoundsClauseLowerUpper
           {
               LowerBound: SqlMemberAccessExpr { Owner: ISqlName lower },
               UpperBound: SqlMemberAccessExpr { Owner: ISqlName upper }
           })
        {/*forall i in (collection_lower.first .. collection_upper.last)...*/
            return ValidateForAll(node, lower, decorable, upper, invalidVariables);
        }

        // A literal lower bound with a member-access upper bound, as in 1 .. l_ids.count, uses the
        // upper owner for both roles.
        if (boundsClause is OraPlBoundsClauseLowerUpper
            {
                LowerBound: SqlLiteralExpr,
                UpperBound: SqlMemberAccessExpr { Owner: ISqlName collection }
            })
        {
            return ValidateForAll(node, decorable, collection, invalidVariables);
        }

        // Any other bounds are cataloged without a validity check, and the method reports true.
        TryAddForallInfo(node);/*forall i in 1 .. 10 */
        return true;
    }

    /// <summary>
    /// Gets the variables filled from cursors with rowid.
    /// </summary>
    /// <param name="statements"></param>
    /// <param name="cursorsWithRowId"></param>
    /// <param name="invalidVariables"></param>
    /// <returns></returns>
    private HashSet<string> GetVariablesWithInvalidCursors(IEnumerable<ISqlStatement> statements, HashSet<string> cursorsWithRowId, HashSet<string> invalidVariables)
    {
        // First pass: a top-level SELECT whose select list includes rowid marks the variables in
        // its BULK COLLECT INTO clause as invalid, and the scan restarts on the list without that
        // SELECT. A SELECT with rowid but no such clause is passed over and stays in the list.
        var stats = default(CursorForEnum<ISqlStatement>);
        if (MλAlloc(statements, ref stats))
        {
            var parent = stats.c.RootIndex;
            stats.c.Save();

            var start = stats.c.RootIndex + 1;
            var beforeBulkCollectInto = default(Slice<ISqlStatement>);
            stats.c.CreateSlice(start, ref beforeBulkCollectInto);
            var afterBulkCollectInto = default(Slice<ISqlStatement>);

            while (true)
            {
                if (stats.c.MoveNext()
                    && stats.c.Value is OraStat { Stat: SqlSelect select }
                    && !MλIsFail(select.SelectBody)
                    && !MλIsFail(select.SelectBody.Columns)
                    && HasRowId(select.SelectBody.Columns))
                {
                    // The clause cursor accepts only a BULK COLLECT INTO clause. MoveEnd and the
                    // failing MoveNext close the clause search, and then the statement cursor is
                    // exhausted the same way to build the slice after the SELECT.
                    var clauses = default(CursorForEnum<SqlSelectBodyClause>);
                    if (MλAlloc(select.SelectBody.SelectBodyClauses, ref clauses))
                    {
                        clauses.c.Save();

                        while (true)
                        {
                            if (clauses.c.MoveNext()
                                && clauses.c.Value is OraPlBulkCollectIntoClause bulkCollectIntoClause)
                            {
                                clauses.c.MoveEnd();
                                if (!clauses.c.MoveNext())
                                {
                                    var end = stats.c.RootIndex + 1;
                                    stats.c.MoveEnd();
                                    stats.c.CreateSlice(end, ref afterBulkCollectInto);
                                    if (!stats.c.MoveNext())
                                    {
                                        stats.c.SyncParent();
                                        if (!MλIsFail(UpdateInvalidVariableNames(bulkCollectIntoClause.Arguments, invalidVariables)))
                                        {
                                            // invalidVariables is the same set object at every
                                            // level. The recursion only shortens the statement
                                            // list.
                                            return GetVariablesWithInvalidCursors(beforeBulkCollectInto.Concat(afterBulkCollectInto), cursorsWithRowId, invalidVariables);
                                        }
                                    }
                                }
                            }

                            clauses.c.Rollback();
                            if (clauses.c.MoveNext())
                            {
                                clauses.c.Save();
                                continue;
                            }

                            break;
                        }
                    }
                }

                stats.c.Rollback();
                if (stats.c.MoveNext())
                {
                    stats.c.Save();
                    stats.c.CreateSlice(start, ref beforeBulkCollectInto);
                    continue;
                }

                stats.c.Reset(parent);
                break;
            }
        }

        // Second pass: each loop body is scanned with the same cursor names and set, and then the
        // scan continues on the list without the loop. The set returned by the body scan is the
        // one passed on.
        var head = default(CursorForEnum<ISqlStatement>);
        if (MλAlloc(statements, ref head))
        {
            var parent = head.c.RootIndex;
            head.c.Save();

            var start = head.c.RootIndex + 1;
            var beforeLoop = default(Slice<ISqlStatement>);
            head.c.CreateSlice(start, ref beforeLoop);
            var afterLoop = default(Slice<ISqlStatement>);

            while (true)
            {
                if (head.c.MoveNext()
                    && head.c.Value is OraStat { Stat: SqlLoop { Body: not null } loop }
                    && !MλIsFail(loop.Body.Statements))
                {
                    var pass = loop.Body.Statements;

                    // Inside a loop all three passes apply again, so rowid SELECTs and FETCH
                    // statements nested at any loop depth are found.
                    var variablesWithInvalidCursors = GetVariablesWithInvalidCursors(pass, cursorsWithRowId, invalidVariables);
                    if (!MλIsFail(variablesWithInvalidCursors))
                    {
                        var newInvalidVariables = variablesWithInvalidCursors;
                        var end = head.c.RootIndex + 1;
                        head.c.MoveEnd();
                        head.c.CreateSlice(end, ref afterLoop);

                        if (!head.c.MoveNext())
                        {
                            head.c.SyncParent();
                            return GetVariablesWithInvalidCursors(beforeLoop.Concat(afterLoop), cursorsWithRowId, newInvalidVariables);
                        }
                    }
                }

                head.c.Rollback();
                if (head.c.MoveNext())
                {
                    head.c.Save();
                    head.c.CreateSlice(start, ref beforeLoop);
                    continue;
                }

                head.c.Reset(parent);
                break;
            }
        }

        // Third pass: a FETCH from a cursor in cursorsWithRowId marks the targets of its BULK
        // COLLECT as invalid. For cursor c is select rowid, name from t with fetch c bulk collect
        // into l_rows, l_rows is added, and a FORALL over l_rows is later counted as unsupported.
        var bulkCollect = default(CursorForEnum<ISqlStatement>);
        if (MλAlloc(statements, ref bulkCollect))
        {
            var parent = bulkCollect.c.RootIndex;
            bulkCollect.c.Save();

            var start = bulkCollect.c.RootIndex + 1;
            var beforeFetch = default(Slice<ISqlStatement>);
            bulkCollect.c.CreateSlice(start, ref beforeFetch);
            var afterFetch = default(Slice<ISqlStatement>);

            while (true)
            {
                if (bulkCollect.c.MoveNext()
                    && bulkCollect.c.Value is OraStat { Stat: SqlFetchStatement { FetchTarget: SqlFetchName { Name: { } node } } fetchStatement }
                    && cursorsWithRowId.Contains(node.GetName(NameFormat.IgnoreCase)))
                {
                    var end = bulkCollect.c.RootIndex + 1;
                    bulkCollect.c.MoveEnd();
                    bulkCollect.c.CreateSlice(end, ref afterFetch);

                    if (!bulkCollect.c.MoveNext())
                    {
                        bulkCollect.c.SyncParent();

                        // A FETCH without BULK COLLECT still matches the shape but adds nothing.
                        // The cursor then rolls back and the scan moves past it without removing
                        // it.
                        if (fetchStatement.Action.Value is OraFetchBulkCollect fetchBulkCollect
                            && !MλIsFail(fetchBulkCollect.BulkCollect)
                            && !MλIsFail(UpdateInvalidVariableNames(fetchBulkCollect.BulkCollect.Arguments, invalidVariables)))
                        {
                            return GetVariablesWithInvalidCursors(beforeFetch.Concat(afterFetch), cursorsWithRowId, invalidVariables);
                        }
                    }
                }

                bulkCollect.c.Rollback();
                if (bulkCollect.c.MoveNext())
                {
                    bulkCollect.c.Save();
                    bulkCollect.c.CreateSlice(start, ref beforeFetch);
                    continue;
                }

                bulkCollect.c.Reset(parent);
                break;
            }
        }

        // Holds everything collected by the three passes, at this level and in the recursive
        // calls.
        return invalidVariables;
    }

    /// <summary>
    /// Gets cursors with rowid.
    /// </summary>
    /// <param name="items"></param>
    /// <param name="cursorsWithRowId"></param>
    /// <returns></returns>
    private HashSet<string> GetCursorsWithRowId(IEnumerable<SqlDeclarationItemWithSemiColon> items, HashSet<string> cursorsWithRowId)
    {
        // Scans declarations for cursor definitions whose query is a SELECT with rowid among its
        // columns. Each matching cursor name is added and the scan restarts without that
        // declaration. A SELECT with a null body fails the ?. test and is skipped.
        var cursor = default(CursorForEnum<SqlDeclarationItemWithSemiColon>);
        if (MλAlloc(items, ref cursor))
        {
            var parent = cursor.c.RootIndex;
            cursor.c.Save();

            var start = cursor.c.RootIndex + 1;
            var beforeCursor = default(Slice<SqlDeclarationItemWithSemiColon>);
            cursor.c.CreateSlice(start, ref beforeCursor);
            var afterCursor = default(Slice<SqlDeclarationItemWithSemiColon>);

            while (true)
            {
                if (cursor.c.MoveNext()
                    && cursor.c.Value is
                    {
                        Item: OraPlCursorDefinition
                        {
                            SelectQuery.QueryExpression: SqlSelect select
                        } cursorDefinition
                    }
                    && select.SelectBody?.Columns is IEnumerable<SqlExpr> columns
                    && HasRowId(columns))
                {
                    var end = cursor.c.RootIndex + 1;
                    cursor.c.MoveEnd();
                    cursor.c.CreateSlice(end, ref afterCursor);

                    if (!cursor.c.MoveNext())
                    {
                        cursor.c.SyncParent();

                        // UpdateCursorsWithRowId always reports true, so a matched cursor always
                        // leads to the recursive call below.
                        if (!MλIsFail(UpdateCursorsWithRowId(cursorDefinition, cursorsWithRowId)))
                        {
                            // Removing the matched declaration is what ends the recursion: each
                            // call has one fewer cursor with rowid to find.
                            return GetCursorsWithRowId(beforeCursor.Concat(afterCursor), cursorsWithRowId);
                        }
                    }
                }

                cursor.c.Rollback();
                if (cursor.c.MoveNext())
                {
                    cursor.c.Save();
                    cursor.c.CreateSlice(start, ref beforeCursor);
                    continue;
                }

                cursor.c.Reset(parent);
                break;
            }
        }

        // The set passed in by Analyze, now holding every cursor name that matched.
        return cursorsWithRowId;
    }

    /// <summary>
    /// Analyzes the cursors.
    /// </summary>
    /// <param name="items"></param>
    /// <param name="cursorInfo"></param>
    /// <param name="declarationItems"></param>
    /// <returns></returns>
    private bool AnalyzeDeclarationItems(IEnumerable<SqlDeclarationItemWithSemiColon> items, ref CursorInfo cursorInfo, out IList<SqlDeclarationItemWithSemiColon> declarationItems)
    {
        // Removes four kinds of declaration in turn, recursing on the list without the matched
        // item each time. The kinds are cursor definitions, which also fill the cursor catalog,
        // variables typed by an attribute reference to a user-defined type, record type
        // definitions and collection type definitions. What remains comes back through
        // declarationItems.
        declarationItems = null;

        var cursors = default(CursorForEnum<SqlDeclarationItemWithSemiColon>);
        if (MλAlloc(items, ref cursors))
        {
            var parent = cursors.c.RootIndex;
            cursors.c.Save();

            var start = cursors.c.RootIndex + 1;
            var beforeCursors = default(Slice<SqlDeclarationItemWithSemiColon>);
            cursors.c.CreateSlice(start, ref beforeCursors);
            var afterCursors = default(Slice<SqlDeclarationItemWithSemiColon>);

            while (true)
            {
                if (cursors.c.MoveNext()
                    && cursors.c.Value is { Item: OraPlCursorDefinition cursorDefinition })
                {
                    var end = cursors.c.RootIndex + 1;
                    cursors.c.MoveEnd();
                    cursors.c.CreateSlice(end, ref afterCursors);

                    if (!cursors.c.MoveNext())
                    {
                        cursors.c.SyncParent();

                        // cursorInfo is overwritten by each cursor found. After the recursion it
                        // reflects the last cursor declared, while the catalog keeps one entry per
                        // name.
                        cursorInfo.Set(cursorDefinition);
                        TryAddCursorInfo(cursorDefinition);

                        // This branch returns before the later passes run, so every cursor is
                        // removed before any other kind of declaration is looked at.
                        return AnalyzeDeclarationItems(beforeCursors.Concat(afterCursors), ref cursorInfo, out declarationItems);
                    }
                }

                cursors.c.Rollback();
                if (cursors.c.MoveNext())
                {
                    cursors.c.Save();
                    cursors.c.CreateSlice(start, ref beforeCursors);
                    continue;
                }

                cursors.c.Reset(parent);
                break;
            }
        }

        // The remaining passes only remove items and change no state. The declarations that
        // survive are exactly those of other kinds.
        var collection = default(CursorForEnum<SqlDeclarationItemWithSemiColon>);
        if (MλAlloc(items, ref collection))
        {
            var parent = collection.c.RootIndex;
            collection.c.Save();

            var start = collection.c.RootIndex + 1;
            var beforeCollection = default(Slice<SqlDeclarationItemWithSemiColon>);
            collection.c.CreateSlice(start, ref beforeCollection);
            var afterCollection = default(Slice<SqlDeclarationItemWithSemiColon>);

            while (true)
            {
                if (collection.c.MoveNext()
                    && collection.c.Value is
                    {
                        Item: SqlLocalVariableDeclare
                        {
                            DataType.Value: OraPlDataTypeAttributeRef
                            {
                                DataType: SqlUserDefinedType
                            }
                        }
                    })
                {
                    var end = collection.c.RootIndex + 1;
                    collection.c.MoveEnd();
                    collection.c.CreateSlice(end, ref afterCollection);

                    if (!collection.c.MoveNext())
                    {
                        collection.c.SyncParent();
                        return AnalyzeDeclarationItems(beforeCollection.Concat(afterCollection), ref cursorInfo, out declarationItems);
                    }
                }

                collection.c.Rollback();
                if (collection.c.MoveNext())
                {
                    collection.c.Save();
                    collection.c.CreateSlice(start, ref beforeCollection);
                    continue;
                }

                collection.c.Reset(parent);
                break;
            }
        }

        // Record type definitions are removed here in the same way as the variables above.
        var record = default(CursorForEnum<SqlDeclarationItemWithSemiColon>);
        if (MλAlloc(items, ref record))
        {
            var parent = record.c.RootIndex;
            record.c.Save();

            var start = record.c.RootIndex + 1;
            var beforeRecord = default(Slice<SqlDeclarationItemWithSemiColon>);
            record.c.CreateSlice(start, ref beforeRecord);
            var afterRecord = default(Slice<SqlDeclarationItemWithSemiColon>);

            while (true)
            {
                if (record.c.MoveNext()
                    && record.c.Value is { Item: OraPlRecordTypeDefinition })
                {
                    var end = record.c.RootIndex + 1;
                    record.c.MoveEnd();
                    record.c.CreateSlice(end, ref afterRecord);

                    if (!record.c.MoveNext())
                    {
                        record.c.SyncParent();
                        return AnalyzeDeclarationItems(beforeRecord.Concat(afterRecord), ref cursorInfo, out declarationItems);
                    }
                }

                record.c.Rollback();
                if (record.c.MoveNext())
                {
                    record.c.Save();
                    record.c.CreateSlice(start, ref beforeRecord);
                    continue;
                }

                record.c.Reset(parent);
                break;
            }
        }

        // Collection type definitions are the last kind removed before the remaining items are
        // returned.
        var collectionType = default(CursorForEnum<SqlDeclarationItemWithSemiColon>);
        if (MλAlloc(items, ref collectionType))
        {
            var parent = collectionType.c.RootIndex;
            collectionType.c.Save();

            var start = collectionType.c.RootIndex + 1;
            var beforeCollectionType = default(Slice<SqlDeclarationItemWithSemiColon>);
            collectionType.c.CreateSlice(start, ref beforeCollectionType);
            var afterCollectionType = default(Slice<SqlDeclarationItemWithSemiColon>);

            while (true)
            {
                if (collectionType.c.MoveNext()
                    && collectionType.c.Value is { Item: OraPlCollectionTypeDefinition })
                {
                    var end = collectionType.c.RootIndex + 1;
                    collectionType.c.MoveEnd();
                    collectionType.c.CreateSlice(end, ref afterCollectionType);

                    if (!collectionType.c.MoveNext())
                    {
                        collectionType.c.SyncParent();
                        return AnalyzeDeclarationItems(beforeCollectionType.Concat(afterCollectionType), ref cursorInfo, out declarationItems);
                    }
                }

                collectionType.c.Rollback();
                if (collectionType.c.MoveNext())
                {
                    collectionType.c.Save();
                    collectionType.c.CreateSlice(start, ref beforeCollectionType);
                    continue;
                }

                collectionType.c.Reset(parent);
                break;
            }
        }

        // Reached only when none of the four kinds is left. The remaining declarations are
        // materialized into a list.
        declarationItems = items.ToList();
        return true;
    }

    /// <summary>
    /// Analyzes the cursors.
    /// </summary>
    /// <param name="items"></param>
    /// <param name="declarationItems"></param>
    /// <param name="decorable"></param>
    /// <param name="resolver"></param>
    /// <param name="cursorInfo"></param>
    /// <param name="forallInfo"></param>
    /// <param name="patternSummary"></param>
    /// <returns></returns>
    private ForAllPatternSummary AnalyzeBodyStats(
        IEnumerable<ISqlStatement> items, 
        IEnumerable<SqlDeclarationItemWithSemiColon> declarationItems,
        IDecorable decorable, 
        IAnsiSymbolResolver resolver, 
        ref CursorInfo cursorInfo,
        ref ForAllInfo forallInfo,
        ref ForAllPatternSummary patternSummary)
    {
        // Tries six statement shapes in order. The first shape that matches records a pattern, and
        // the method then recurses on the statements after the match. Earlier statements are
        // represented by that pattern's before slice and are not scanned again. If no shape
        // matches, patternSummary is returned as it stands.
        var forall = default(CursorForEnum<ISqlStatement>);
        if (MλAlloc(items, ref forall))
        {
            var parent = forall.c.RootIndex;
            forall.c.Save();

            var start = forall.c.RootIndex + 1;
            var beforeForAll = default(Slice<ISqlStatement>);
            forall.c.CreateSlice(start, ref beforeForAll);
            var afterForAll = default(Slice<ISqlStatement>);

            while (true)
            {
                // Shape one: a FORALL with DML whose lower bound is a member access on another
                // member access, where the inner owner resolves to a package and the inner access
                // is a package collection.
                if (forall.c.MoveNext() && forall.c.Value is OraStat
                    { 
                        Stat: OraPlForAllStatement 
                        {
                            DmlStatement: ISqlDml dml
                        } forAll
                    } 
                    && forAll.BoundsClause is OraPlBoundsClauseLowerUpper 
                    {
                        LowerBound: SqlMemberAccessExpr
                        {
                            Owner: SqlMemberAccessExpr member
                        }
                    }
                    && IsUsingPackageCollection(member, resolver))
                {
                    var end = forall.c.RootIndex + 1;
                    forall.c.MoveEnd();
                    forall.c.CreateSlice(end, ref afterForAll);

                    if (!forall.c.MoveNext())
                    {
                        forall.c.SyncParent();

                        // cursorInfo takes the collection access as its source. It is updated
                        // before the catalog lookup, so it changes even when a condition below
                        // fails.
                        cursorInfo.Set(member);

                        // All four must hold, in order: the FORALL was cataloged, its before and
                        // after statements were recorded, its DML was recorded, and the DML passed
                        // ValidateForAllDml. If any of them fails, the cursor rolls back and the
                        // search continues past this FORALL.
                        if (forAllInfoCatalog.TryGetValue(forAll, out var forAllInfo) 
                            && forAllInfo.Set(beforeForAll, afterForAll)
                            && forAllInfo.Set(dml)
                            && ValidateForAllDml(ref forAllInfo, decorable))
                        {
                            patternSummary.AddPattern(ForAllTransformation.Pattern, ref forAllInfo, ref cursorInfo, decorable);
                            // Only the statements after the FORALL are scanned next. The ones
                            // before it stay in this pattern's before slice.
                            return AnalyzeBodyStats(afterForAll, declarationItems, decorable, resolver, ref cursorInfo, ref forallInfo, ref patternSummary);
                        }
                    }
                }

                forall.c.Rollback();
                if (forall.c.MoveNext())
                {     
                    forall.c.Save();
                    forall.c.CreateSlice(start, ref beforeForAll);
                    continue;
                }

                forall.c.Reset(parent);
                break;
            }
        }

        // Shape two: OPEN c, then a loop with a body somewhere after it, then a CLOSE somewhere
        // after that. Statements between these three are skipped by the nested scans and belong to
        // neither slice. beforeOpen holds what precedes the OPEN and is handed to AnalyzeLoopStats
        // as the context above the loop.
        var loop = default(CursorForEnum<ISqlStatement>);
        if (MλAlloc(items, ref loop))
        {
            var parent = loop.c.RootIndex;
            loop.c.Save();

            var start = loop.c.RootIndex + 1;
            var beforeOpen = default(Slice<ISqlStatement>);
            loop.c.CreateSlice(start, ref beforeOpen);
            var afterClose = default(Slice<ISqlStatement>);

            while (true)
            {
                if (loop.c.MoveNext() && loop.c.Value is OraStat
                    {
                        Stat: OraPlOpenStatement open
                    })
                {
                    // This Save anchors the search for the loop after the OPEN. Each nested level
                    // saves its own position, so a failed inner search rolls back only to the item
                    // after the enclosing match.
                    loop.c.Save();
                    while (true)
                    {
                        // The loop is accepted only when AnalyzeLoopStats passes MλIsFail. Before
                        // the body is analyzed, the entry for the opened cursor is taken from the
                        // catalog, or created as a default, and filled from the OPEN.
                        if (loop.c.MoveNext()
                            && loop.c.Value is OraStat
                            {
                                Stat: SqlLoop
                                {
                                    Body: not null
                                } statements
                            }
                            && !MλIsFail(statements.Body.Statements)
                            && TryGetCursorInfo(open, out var openCursorInfo)
                            && openCursorInfo.Set(open, resolver)
                            && !MλIsFail(AnalyzeLoopStats(statements.Body.Statements, beforeOpen, decorable, resolver, null, ref openCursorInfo, ref patternSummary)))
                        {
                            // The CLOSE search starts after the loop and may skip any number of
                            // statements before it finds one.
                            loop.c.Save();
                            while (true)
                            {
                                if (loop.c.MoveNext() && loop.c.Value is OraStat
                                    {
                                        Stat: SqlCloseStatement
                                    })
                                {
                                    var end = loop.c.RootIndex + 1;
                                    loop.c.MoveEnd();
                                    loop.c.CreateSlice(end, ref afterClose);

                                    if (!loop.c.MoveNext())
                                    {
                                        loop.c.SyncParent();
                                        // Only this shape records the statements after the CLOSE
                                        // on the summary, as StatementsBelow.
                                        patternSummary.StatementsBelow = afterClose.ToList();
                                        return AnalyzeBodyStats(afterClose, declarationItems, decorable, resolver, ref cursorInfo, ref forallInfo, ref patternSummary);
                                    }
                                }

                                loop.c.Rollback();
                                if (loop.c.MoveNext())
                                {
                                    loop.c.Save();
                                    continue;
                                }

                                break;
                            }
                        }

                        // No loop worked after this OPEN. The scan steps forward and tries the
                        // next statement as the loop, still anchored to the same OPEN.
                        loop.c.Rollback();
                        if (loop.c.MoveNext())
                        {
                            loop.c.Save();
                            continue;
                        }

                        break;
                    }
                }

                loop.c.Rollback();
                if (loop.c.MoveNext())
                {
                    loop.c.Save();
                    loop.c.CreateSlice(start, ref beforeOpen);
                    continue;
                }

                loop.c.Reset(parent);
                break;
            }
        }

        // Shape three: the same as shape two but opened with OPEN ... FOR on a cursor variable.
        // The cursor entry is filled from the OPEN FOR together with the decorable rather than the
        // resolver, and StatementsBelow is left unchanged.
        var loopLimit = default(CursorForEnum<ISqlStatement>);
        if (MλAlloc(items, ref loopLimit))
        {
            var parent = loopLimit.c.RootIndex;
            loopLimit.c.Save();

            var start = loopLimit.c.RootIndex + 1;
            var beforeOpenFor = default(Slice<ISqlStatement>);
            loopLimit.c.CreateSlice(start, ref beforeOpenFor);
            var afterClose = default(Slice<ISqlStatement>);

            while (true)
            {
                if (loopLimit.c.MoveNext() && loopLimit.c.Value is OraStat
                    {
                        Stat: OraPlOpenForStatement openFor
                    })
                {
                    loopLimit.c.Save();
                    while (true)
                    {
                        if (loopLimit.c.MoveNext()
                            && loopLimit.c.Value is OraStat
                            {
                                Stat: SqlLoop
                                {
                                    Body: not null
                                } statements
                            }
                            && !MλIsFail(statements.Body.Statements)
                            && TryGetCursorInfo(openFor, out var openForCursorInfo)
                            && openForCursorInfo.Set(openFor, decorable)
                            && !MλIsFail(AnalyzeLoopStats(statements.Body.Statements, beforeOpenFor, decorable, resolver, null, ref openForCursorInfo, ref patternSummary)))
                        {
                            loopLimit.c.Save();
                            while (true)
                            {
                                if (loopLimit.c.MoveNext() && loopLimit.c.Value is OraStat
                                    {
                                        Stat: SqlCloseStatement
                                    })
                                {
                                    var end = loopLimit.c.RootIndex + 1;
                                    loopLimit.c.MoveEnd();
                                    loopLimit.c.CreateSlice(end, ref afterClose);

                                    if (!loopLimit.c.MoveNext())
                                    {
                                        loopLimit.c.SyncParent();
                                        return AnalyzeBodyStats(afterClose, declarationItems, decorable, resolver, ref cursorInfo, ref forallInfo, ref patternSummary);
                                    }
                                }

                                loopLimit.c.Rollback();
                                if (loopLimit.c.MoveNext())
                                {
                                    loopLimit.c.Save();
                                    continue;
                                }

                                break;
                            }
                        }

                        loopLimit.c.Rollback();
                        if (loopLimit.c.MoveNext())
                        {
                            loopLimit.c.Save();
                            continue;
                        }

                        break;
                    }
                }

                loopLimit.c.Rollback();
                if (loopLimit.c.MoveNext())
                {
                    loopLimit.c.Save();
                    loopLimit.c.CreateSlice(start, ref beforeOpenFor);
                    continue;
                }

                loopLimit.c.Reset(parent);
                break;
            }
        }

        // Shape four: a SELECT with a BULK COLLECT INTO clause, followed directly by a PL/SQL
        // block whose body contains a FORALL with DML. The cursor entry is built from the SELECT
        // and its other clauses. The FORALL's slices are the statements before the SELECT and the
        // statements after the block.
        var collection = default(CursorForEnum<ISqlStatement>);
        if (MλAlloc(items, ref collection))
        {
            var parent = collection.c.RootIndex;
            collection.c.Save();

            var start = collection.c.RootIndex + 1;
            var beforeSelect = default(Slice<ISqlStatement>);
            collection.c.CreateSlice(start, ref beforeSelect);
            var beforeClause = default(Slice<SqlSelectBodyClause>);
            var afterClause = default(Slice<SqlSelectBodyClause>);
            var afterCollection = default(Slice<ISqlStatement>);

            while (true)
            {
                if (collection.c.MoveNext() && collection.c.Value is OraStat
                    {
                        Stat: SqlSelect select
                    })
                {
                    var clause = default(CursorForEnum<SqlSelectBodyClause>);
                    if (MλAlloc(select.SelectBody.SelectBodyClauses, ref clause))
                    {
                        clause.c.Save();
                        // beforeClause tracks the select's clauses ahead of the current candidate
                        // clause, in the same way the statement slices do.
                        var clauseStart = clause.c.RootIndex + 1;
                        clause.c.CreateSlice(clauseStart, ref beforeClause);

                        while (true)
                        {
                            if (clause.c.MoveNext() && clause.c.Value is OraPlBulkCollectIntoClause bulkCollectIntoClause)
                            {
                                var clauseEnd = clause.c.RootIndex + 1;
                                clause.c.MoveEnd();
                                clause.c.CreateSlice(clauseEnd, ref afterClause);

                                // The statement cursor is advanced here, so only the statement
                                // directly after the SELECT can be the block; anything in between
                                // fails the shape.
                                if (!clause.c.MoveNext() && collection.c.MoveNext() && collection.c.Value is OraStat
                                    {
                                        Stat: OraPlSqlBlock oraPlSqlBlock
                                    } && !MλIsFail(oraPlSqlBlock.Body))
                                {
                                    // Inside the block the FORALL may be at any position; the
                                    // block's other statements are not inspected.
                                    var head = default(CursorForEnum<ISqlStatement>);
                                    if (MλAlloc(oraPlSqlBlock.Body.Stats, ref head))
                                    {
                                        head.c.Save();
                                        while (true)
                                        {
                                            if (head.c.MoveNext() && head.c.Value is OraStat
                                                {
                                                    Stat: OraPlForAllStatement
                                                    {
                                                        DmlStatement: ISqlDml dml
                                                    } forAll
                                                })
                                            {
                                                head.c.MoveEnd();
                                                if (!head.c.MoveNext())
                                                {
                                                    var end = collection.c.RootIndex + 1;
                                                    collection.c.MoveEnd();
                                                    collection.c.CreateSlice(end, ref afterCollection);

                                                    if (!collection.c.MoveNext())
                                                    {
                                                        collection.c.SyncParent();

                                                        // TryGetCursorInfo receives the BULK COLLECT clause,
                                                        // so the entry comes from whatever name GetOpenName
                                                        // finds for it, or a default entry.
                                                        // beforeClause.Concat(afterClause) is the select's
                                                        // clause list without the BULK COLLECT INTO clause.
                                                        if (TryGetCursorInfo(bulkCollectIntoClause, out var cursorInfoCollection)
                                                            && cursorInfoCollection.Set(select, beforeClause.Concat(afterClause).ToList())
                                                            && forAllInfoCatalog.TryGetValue(forAll, out var forAllInfo)
                                                            && forAllInfo.Set(beforeSelect, afterCollection, bulkCollectIntoClause, resolver)
                                                            && forAllInfo.Set(dml)
                                                            && ValidateForAllDml(ref forAllInfo, decorable))
                                                        {
                                                            patternSummary.AddPattern(ForAllTransformation.Pattern, ref forAllInfo, ref cursorInfoCollection, decorable);
                                                            // From here on the recursion carries this match's
                                                            // own cursor and FORALL entries by ref instead of
                                                            // the caller's parameters, so later updates such as
                                                            // shape one's cursorInfo.Set go to these entries.
                                                            return AnalyzeBodyStats(afterCollection, declarationItems, decorable, resolver, ref cursorInfoCollection, ref forAllInfo, ref patternSummary);
                                                        }
                                                    }
                                                }
                                            }

                                            head.c.Rollback();
                                            if (head.c.MoveNext())
                                            {
                                                head.c.Save();
                                                continue;
                                            }

                                            break;
                                        }
                                    }
                                }
                            }

                            clause.c.Rollback();
                            if (clause.c.MoveNext())
                            {
                                clause.c.Save();
                                clause.c.CreateSlice(clauseStart, ref beforeClause);
                                continue;
                            }

                            break;
                        }
                    }
                }

                collection.c.Rollback();
                if (collection.c.MoveNext())
                {
                    collection.c.Save();
                    collection.c.CreateSlice(start, ref beforeSelect);
                    continue;
                }

                collection.c.Reset(parent);
                break;
            }
        }

        // Shape five: a SELECT with BULK COLLECT INTO, followed directly by a FORALL with DML, and
        // later a collection method statement whose keyword is DELETE, such as l_ids.delete. The
        // after slice starts past the DELETE, so statements between the FORALL and the DELETE
        // belong to neither slice.
        var nestedTableDelete = default(CursorForEnum<ISqlStatement>);
        if (MλAlloc(items, ref nestedTableDelete))
        {
            var parent = nestedTableDelete.c.RootIndex;
            nestedTableDelete.c.Save();

            var start = nestedTableDelete.c.RootIndex + 1;
            var beforeSelect = default(Slice<ISqlStatement>);
            nestedTableDelete.c.CreateSlice(start, ref beforeSelect);
            var beforeClause = default(Slice<SqlSelectBodyClause>);
            var afterClause = default(Slice<SqlSelectBodyClause>);
            var afterDelete = default(Slice<ISqlStatement>);

            // Nested Table delete
            while (true)
            {
                if (nestedTableDelete.c.MoveNext() && nestedTableDelete.c.Value is OraStat
                    {
                        Stat: SqlSelect select
                    })
                {
                    var clause = default(CursorForEnum<SqlSelectBodyClause>);
                    if (MλAlloc(select.SelectBody.SelectBodyClauses, ref clause))
                    {
                        clause.c.Save();
                        var clauseStart = clause.c.RootIndex + 1;
                        clause.c.CreateSlice(clauseStart, ref beforeClause);

                        while (true)
                        {
                            if (clause.c.MoveNext() && clause.c.Value is OraPlBulkCollectIntoClause bulkCollectIntoClause)
                            {
                                var clauseEnd = clause.c.RootIndex + 1;
                                clause.c.MoveEnd();
                                clause.c.CreateSlice(clauseEnd, ref afterClause);

                                // As in shape four, the statement cursor is advanced here, so the
                                // FORALL must be the very next statement after the SELECT.
                                if (!clause.c.MoveNext() && nestedTableDelete.c.MoveNext() && nestedTableDelete.c.Value is OraStat
                                    {
                                        Stat: OraPlForAllStatement
                                        {
                                            DmlStatement: ISqlDml dml
                                        } forAll
                                    })
                                {
                                    // Saving after the FORALL lets the DELETE search skip any
                                    // number of statements and roll back to this point when none
                                    // of them qualifies.
                                    nestedTableDelete.c.Save();
                                    while (true)
                                    {
                                        if (nestedTableDelete.c.MoveNext() && nestedTableDelete.c.Value is OraStat
                                            {
                                                Stat: OraPlCollectionMethodOptionalParam collectionMethod
                                            }
                                            && !MλIsFail(collectionMethod.Keyword)
                                            && collectionMethod.Keyword.Text.Equals("DELETE", StringComparison.OrdinalIgnoreCase))
                                        {
                                            var end = nestedTableDelete.c.RootIndex + 1;
                                            nestedTableDelete.c.MoveEnd();
                                            nestedTableDelete.c.CreateSlice(end, ref afterDelete);

                                            if (!nestedTableDelete.c.MoveNext())
                                            {
                                                nestedTableDelete.c.SyncParent();

                                                // The keyword test ignores case, so DELETE, Delete
                                                // and delete all qualify. The FORALL entry records
                                                // the SELECT's BULK COLLECT clause as its data
                                                // source.
                                                if (TryGetCursorInfo(bulkCollectIntoClause, out var cursorInfoNestedTable)
                                                    && cursorInfoNestedTable.Set(select, beforeClause.Concat(afterClause).ToList())
                                                    && forAllInfoCatalog.TryGetValue(forAll, out var forAllInfo)
                                                    && forAllInfo.Set(beforeSelect, afterDelete, bulkCollectIntoClause, resolver)
                                                    && forAllInfo.Set(dml)
                                                    && ValidateForAllDml(ref forAllInfo, decorable))
                                                {
                                                    patternSummary.AddPattern(ForAllTransformation.Pattern, ref forAllInfo, ref cursorInfoNestedTable, decorable);
                                                    // Scanning resumes after the DELETE with this
                                                    // match's entries, as in shape four.
                                                    return AnalyzeBodyStats(afterDelete, declarationItems, decorable, resolver, ref cursorInfoNestedTable, ref forAllInfo, ref patternSummary);
                                                }
                                            }
                                        }

                                        nestedTableDelete.c.Rollback();
                                        if (nestedTableDelete.c.MoveNext())
                                        {
                                            nestedTableDelete.c.Save();
                                            continue;
                                        }

                                        break;
                                    }
                                }
                            }

                            clause.c.Rollback();
                            if (clause.c.MoveNext())
                            {
                                clause.c.Save();
                                clause.c.CreateSlice(clauseStart, ref beforeClause);
                                continue;
                            }

                            break;
                        }
                    }
                }

                nestedTableDelete.c.Rollback();
                if (nestedTableDelete.c.MoveNext())
                {
                    nestedTableDelete.c.Save();
                    nestedTableDelete.c.CreateSlice(start, ref beforeSelect);
                    continue;
                }

                nestedTableDelete.c.Reset(parent);
                break;
            }
        }

        // Shape six: OPEN c, FETCH, a FORALL with DML and CLOSE at the same level, in that order,
        // with any statements between them. The FORALL's slices are everything before the OPEN and
        // everything after the CLOSE, and the FETCH is recorded with them.
        var fetch = default(CursorForEnum<ISqlStatement>);
        if (MλAlloc(items, ref fetch))
        {
            var parent = fetch.c.RootIndex;
            fetch.c.Save();

            var start = fetch.c.RootIndex + 1;
            var beforeOpen = default(Slice<ISqlStatement>);
            fetch.c.CreateSlice(start, ref beforeOpen);
            var afterClose = default(Slice<ISqlStatement>);

            // open ... fetch ... forall ... close
            while (true)
            {
                if (fetch.c.MoveNext() && fetch.c.Value is OraStat
                    {
                        Stat: OraPlOpenStatement open
                    })
                {
                    // Each of the three nested searches saves its own start, so a failed FETCH,
                    // FORALL or CLOSE search rolls back only one level and tries the next
                    // candidate at that level.
                    fetch.c.Save();
                    while (true)
                    {
                        if (fetch.c.MoveNext() && fetch.c.Value is OraStat
                            {
                                Stat: SqlFetchStatement fetchStatement
                            })
                        {
                            fetch.c.Save();
                            while (true)
                            {
                                if (fetch.c.MoveNext() && fetch.c.Value is OraStat
                                    {
                                        Stat: OraPlForAllStatement
                                        {
                                            DmlStatement: ISqlDml dml
                                        } forAll
                                    })
                                {
                                    fetch.c.Save();
                                    while (true)
                                    {
                                        if (fetch.c.MoveNext() && fetch.c.Value is OraStat
                                            {
                                                Stat: SqlCloseStatement
                                            })
                                        {
                                            var end = fetch.c.RootIndex + 1;
                                            fetch.c.MoveEnd();
                                            fetch.c.CreateSlice(end, ref afterClose);

                                            if (!fetch.c.MoveNext())
                                            {
                                                fetch.c.SyncParent();
                                                // The forall is taken from the catalog and checked
                                                // in the same way as the other patterns.
                                                if (TryGetCursorInfo(open, out var fetchCursorInfo)
                                                    && fetchCursorInfo.Set(open, resolver)
                                                    && forAllInfoCatalog.TryGetValue(forAll, out var forAllInfo)
                                                    && forAllInfo.Set(beforeOpen, afterClose, fetchStatement, resolver)
                                                    && forAllInfo.Set(dml)
                                                    && ValidateForAllDml(ref forAllInfo, decorable))
                                                {
                                                    // The pattern is built from the OPEN's cursor entry
                                                    // and this FORALL's entry, and both are then carried
                                                    // into the scan of the statements after the CLOSE.
                                                    patternSummary.AddPattern(ForAllTransformation.Pattern, ref forAllInfo, ref fetchCursorInfo, decorable);
                                                    return AnalyzeBodyStats(afterClose, declarationItems, decorable, resolver, ref fetchCursorInfo, ref forAllInfo, ref patternSummary);
                                                }
                                            }
                                        }

                                        fetch.c.Rollback();
                                        if (fetch.c.MoveNext())
                                        {
                                            fetch.c.Save();
                                            continue;
                                        }

                                        break;
                                    }
                                }

                                fetch.c.Rollback();
                                if (fetch.c.MoveNext())
                                {
                                    fetch.c.Save();
                                    continue;
                                }

                                break;
                            }
                        }

                        fetch.c.Rollback();
                        if (fetch.c.MoveNext())
                        {
                            fetch.c.Save();
                            continue;
                        }

                        break;
                    }
                }

                fetch.c.Rollback();
                if (fetch.c.MoveNext())
                {
                    fetch.c.Save();
                    fetch.c.CreateSlice(start, ref beforeOpen);
                    continue;
                }

                fetch.c.Reset(parent);
                break;
            }
        }

        // No further shape matched in this list. patternSummary holds what was added here and by
        // the calls above in the recursion.
        return patternSummary;
    }

    /// <summary>
    /// Analyzes the loops.
    /// </summary>
    /// <param name="items"></param>
    /// <param name="aboveItems"></param>
    /// <param name="decorable"></param>
    /// <param name="resolver"></param>
    /// <param name="fetch"></param>
    /// <param name="cursorInfo"></param>
    /// <param name="patternSummary"></param>
    /// <returns></returns>
    private bool AnalyzeLoopStats(
        IEnumerable<ISqlStatement> items, 
        IEnumerable<ISqlStatement> aboveItems,
        IDecorable decorable, 
        IAnsiSymbolResolver resolver, 
        SqlFetchStatement fetch,
        ref CursorInfo cursorInfo,
        ref ForAllPatternSummary patternSummary)
    {
        // Works on a loop body. Shape one is a FETCH followed, possibly after other statements, by
        // a FORALL with DML. The FORALL's before context is aboveItems plus the statements ahead
        // of the FETCH, and its after slice starts after the FORALL, so the FETCH and anything
        // between the two belong to neither slice.
        var fetchStat = default(CursorForEnum<ISqlStatement>);
        if (MλAlloc(items, ref fetchStat))
        {
            var parent = fetchStat.c.RootIndex;
            fetchStat.c.Save();

            var start = fetchStat.c.RootIndex + 1;
            var beforeForAll = default(Slice<ISqlStatement>);
            fetchStat.c.CreateSlice(start, ref beforeForAll);
            var afterForAll = default(Slice<ISqlStatement>);

            while (true)
            {
                if (fetchStat.c.MoveNext() && fetchStat.c.Value is OraStat
                    {
                        Stat: SqlFetchStatement fetchStatement
                    })
                {
                    // Saving after the FETCH lets the FORALL search skip statements and return
                    // here when none of them qualifies.
                    fetchStat.c.Save();
                    while (true)
                    {
                        if (fetchStat.c.MoveNext() && fetchStat.c.Value is OraStat
                            {
                                Stat: OraPlForAllStatement
                                {
                                    DmlStatement: ISqlDml dml
                                }
                                forAll
                            })
                        {
                            var end = fetchStat.c.RootIndex + 1;
                            fetchStat.c.MoveEnd();
                            fetchStat.c.CreateSlice(end, ref afterForAll);

                            if (!fetchStat.c.MoveNext())
                            {
                                fetchStat.c.SyncParent();
                                // The assessment flag is set from the FETCH as soon as the shape
                                // is found, before the checks below decide whether a pattern is
                                // added.
                                cursorInfo.SetAssessmentFlag(fetchStatement);

                                // Same four checks as the top-level shapes. The FETCH found here
                                // is recorded as the FORALL's data source.
                                if (forAllInfoCatalog.TryGetValue(forAll, out var forAllInfo)
                                    && forAllInfo.Set(aboveItems.Concat(beforeForAll), afterForAll, fetchStatement, resolver)
                                    && forAllInfo.Set(dml)
                                    && ValidateForAllDml(ref forAllInfo, decorable))
                                {
                                    // The trailing true is passed only for a FORALL that follows a
                                    // FETCH in the same list.
                                    patternSummary.AddPattern(ForAllTransformation.Pattern, ref forAllInfo, ref cursorInfo, decorable, true);
                                    // The rest of the body is scanned with an empty above context
                                    // and with this FETCH, so a later FORALL in the body is paired
                                    // with the same FETCH through the second shape.
                                    return AnalyzeLoopStats(afterForAll, new List<SqlStat>(), decorable, resolver, fetchStatement, ref cursorInfo, ref patternSummary);
                                }
                            }
                        }

                        fetchStat.c.Rollback();
                        if (fetchStat.c.MoveNext())
                        {
                            fetchStat.c.Save();
                            continue;
                        }

                        break;
                    }
                }

                fetchStat.c.Rollback();
                if (fetchStat.c.MoveNext())
                {
                    fetchStat.c.Save();
                    fetchStat.c.CreateSlice(start, ref beforeForAll);
                    continue;
                }

                fetchStat.c.Reset(parent);
                break;
            }
        }

        // Shape two: a FORALL with DML that the first shape did not consume is paired with the
        // fetch parameter, which is null on the calls from AnalyzeBodyStats. aboveItems is not
        // included in its before slice.
        var forallStat = default(CursorForEnum<ISqlStatement>);
        if (MλAlloc(items, ref forallStat))
        {
            var parent = forallStat.c.RootIndex;
            forallStat.c.Save();

            var start = forallStat.c.RootIndex + 1;
            var beforeForAll = default(Slice<ISqlStatement>);
            forallStat.c.CreateSlice(start, ref beforeForAll);
            var afterForAll = default(Slice<ISqlStatement>);

            while (true)
            {
                if (forallStat.c.MoveNext() && forallStat.c.Value is OraStat
                    {
                        Stat: OraPlForAllStatement
                        {
                            DmlStatement: ISqlDml dml
                        } forAll
                    })
                {
                    var end = forallStat.c.RootIndex + 1;
                    forallStat.c.MoveEnd();
                    forallStat.c.CreateSlice(end, ref afterForAll);

                    if (!forallStat.c.MoveNext())
                    {
                        forallStat.c.SyncParent();
                    
                        // The before slice is only the statements ahead of this FORALL in the
                        // current list.
                        if (forAllInfoCatalog.TryGetValue(forAll, out var forAllInfo)
                            && forAllInfo.Set(beforeForAll, afterForAll, fetch, resolver)
                            && forAllInfo.Set(dml)
                            && ValidateForAllDml(ref forAllInfo, decorable))
                        {
                            patternSummary.AddPattern(ForAllTransformation.Pattern, ref forAllInfo, ref cursorInfo, decorable);
                            return AnalyzeLoopStats(afterForAll, new List<SqlStat>(), decorable, resolver, fetch, ref cursorInfo, ref patternSummary);
                        }
                    }
                }

                forallStat.c.Rollback();
                if (forallStat.c.MoveNext())
                {
                    forallStat.c.Save();
                    forallStat.c.CreateSlice(start, ref beforeForAll);
                    continue;
                }

                forallStat.c.Reset(parent);
                break;
            }
        }

        // Shape three: the first nested PL/SQL block with a body is descended into with the same
        // context and FETCH. The statements after that block are not scanned by this call.
        var statements = default(CursorForEnum<ISqlStatement>);
        if (MλAlloc(items, ref statements))
        {
            var parent = statements.c.RootIndex;
            statements.c.Save();

            while (true)
            {
                if (statements.c.MoveNext() && statements.c.Value is OraStat
                    {
                        Stat: OraPlSqlBlock oraPlSql
                    }
                    && !MλIsFail(oraPlSql.Body)
                    && !MλIsFail(oraPlSql.Body.Stats))
                {
                    var pass = oraPlSql.Body.Stats;
                    statements.c.MoveEnd();
                    if (!statements.c.MoveNext())
                    {
                        statements.c.SyncParent();
                        // The descent keeps aboveItems, so a FETCH and FORALL inside the block
                        // still see the statements that precede the enclosing OPEN.
                        return AnalyzeLoopStats(pass, aboveItems, decorable, resolver, fetch, ref cursorInfo, ref patternSummary);
                    }
                }

                statements.c.Rollback();
                if (statements.c.MoveNext())
                {
                    statements.c.Save();
                    continue;
                }

                statements.c.Reset(parent);
                break;
            }
        }

        // Reports whether the summary holds any pattern at all, including patterns added before
        // this call.
        return patternSummary.IdentifiedPatterns.Any();
    }

    /// <summary>
    /// Check if the forall, if any, is valid supported.
    /// </summary>
    /// <param name="forallInfo"></param>
    /// <param name="decorable"></param>
    /// <returns></returns>
    private bool ValidateForAllDml(ref ForAllInfo forallInfo, IDecorable decorable)
    {
        // A MERGE is accepted in only one form: its USING source is a lateral subquery whose
        // SELECT has a FROM clause that includes dual. In that case the dual table factor is
        // decorated as replaceable, and the SELECT's columns become the DML columns.
        if (forallInfo.Dml is SqlMergeStatement
            {
                MergeUsing: SqlMergeUsingTableReference
                {
                    TableReference: OraLateralSubquery
                    {
                        DerivedTable: SqlSubQuery
                        {
                            QueryExpression: SqlSelect
                            {
                                SelectBody: not null
                            } select
                        }
                    }
                }
            })
        {
            var clause = default(CursorForEnum<SqlSelectBodyClause>);
            if (MλAlloc(select.SelectBody.SelectBodyClauses, ref clause))
            {
                clause.c.Save();

                while (true)
                {
                    // Any clause of the SELECT may be the FROM clause, and any table listed in it
                    // may be dual. The first dual found is the one decorated.
                    if (clause.c.MoveNext() && clause.c.Value is SqlFromClause fromClause)
                    {
                        var table = default(CursorForEnum<SqlFromElement>);
                        if (MλAlloc(fromClause.Tables, ref table))
                        {
                            table.c.Save();
                            while (true)
                            {
                                if (table.c.MoveNext()
                                    && table.c.Value is SqlTableFactor tableFactor
                                    && ValidateTableFactor(tableFactor))
                                {
                                    table.c.MoveEnd();
                                    if (!table.c.MoveNext())
                                    {
                                        clause.c.MoveEnd();
                                        if (!clause.c.MoveNext())
                                        {
                                            // The decoration happens only after both cursors are
                                            // exhausted, right before the columns are taken.
                                            OraDecorations.MarkAsMergeReplaceableTableFactor(tableFactor, decorable);
                                            return GetDmlColumnNames(select, ref forallInfo);
                                        }
                                    }
                                }

                                table.c.Rollback();
                                if (table.c.MoveNext())
                                {
                                    table.c.Save();
                                    continue;
                                }

                                break;
                            }
                        }
                    }

                    clause.c.Rollback();
                    if (clause.c.MoveNext())
                    {
                        clause.c.Save();
                        continue;
                    }

                    break;
                }
            }
        }

        // Every other MERGE, including one with a different USING source, is rejected. DML that is
        // not a MERGE goes to GetDmlColumnNames.
        return forallInfo.Dml is not SqlMergeStatement
            && GetDmlColumnNames(forallInfo.Dml, ref forallInfo);
    }

    /// <summary>
    /// Checks the P11 Columns which have to match the P1 Sources of forall merge statements (no columns/targets validation).
    /// </summary>
    /// <param name="node"></param>
    /// <param name="forallInfo"></param>
    /// <returns></returns>
    private bool GetDmlColumnNames(ISqlDml node, ref ForAllInfo forallInfo)
    {
        //R.2
        //insert into [Table] ([col], [click]) values (p1, p2);
        if (node is SqlInsertStatement { Body: OraInsertIntoBody
            {
                InsertBody.Value: OraInsertValuesConstructor
                {
                    TableValueConstructor: var p11
                }
            }
        })
        {
            // For INSERT ... VALUES, the table value constructor is handed to the entry, and the
            // result of Set is what the caller returns.
            return forallInfo.Set(p11);
        }

        //R.4
        //forall i in [addresses].first .. [addresses].last merge into [Table] t using([table] where[col] = p1(i)) on (1 != 1)
        if (node is SqlSelect { SelectBody: { } select })
        {
            // A SELECT reaches this branch from the MERGE case of ValidateForAllDml, so its
            // select-list columns stand for the DML columns.
            return forallInfo.Set(select.Columns);
        }

        // Other DML, such as UPDATE, DELETE or an INSERT in another form, calls TrySetDmlColumns
        // and is accepted whatever that call reports.
        forallInfo.TrySetDmlColumns();
        return true;
    }

    /// <summary>
    /// Check if the table or query factor name is dual.
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    private bool ValidateTableFactor(SqlTableFactor node)
    {
        // Only a named object reference or a table-or-query factor is tested for dual; any other
        // kind of factor fails the check.
        if (node is OraNameObjectReference { Name: { } name })
        {
            return IsDualTable(name);
        }

        if (node is SqlTableOrQueryFactor { TableOrQuery: { } tableOrQuery })
        {
            return IsDualTable(tableOrQuery);
        }

        return false;
    }

    /// <summary>
    /// Gets the declaration items for the procedure declare section body.
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    private IEnumerable<SqlDeclarationItemWithSemiColon> GetDeclarationItems(OraPlProcedureDeclareSectionBody node)
    {
        // Returns the declare section's item list when present and a new empty list otherwise, so
        // callers can always enumerate the result.
        if (node.DeclareSection.Value is SqlDeclareStatement
            {
                Value.Value: SqlDeclarationItemList declarationItemList
            })
        {
            return declarationItemList.List;
        }

        return new List<SqlDeclarationItemWithSemiColon>();
    }

    /// <summary>
    /// Obtain the items which dictates the upper limit of a forall.
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    private ISqlName GetForAllUpperBound(OraPlBoundsClauseIndices node)
    {
        // The between part is optional. When it is missing, or when its upper bound is not a
        // member access on a name, the collection itself is returned as the limit.
        var upperBound = node.BetweenNode.Value?.UpperBound;
        if (upperBound is SqlMemberAccessExpr { Owner: ISqlName { } owner })
        {
            return owner;
        }

        return node.Collection; // use the collection as the upper bound generic name
    }
}

/// <summary>The cursor moves of the analyzer that the matcher runtime's cursor does not have.</summary>
internal static class OraForAllPatternCursorExtensions
{
    /// <summary>Moves the cursor to the last item of its fragment (a MoveNext then fails).</summary>
    internal static void MoveEnd<T>(ref this Cursor<T> cursor)
    {
        // Each successful MoveNext moves one item on, and the loop stops at the first failure.
        // Callers build an after slice from this position and then confirm the end with one more
        // failing MoveNext.
        while (cursor.MoveNext())
        {
        }
    }
}
