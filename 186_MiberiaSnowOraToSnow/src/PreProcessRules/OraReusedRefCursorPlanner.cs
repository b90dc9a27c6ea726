using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

/// <summary>
/// Collapses one-use and branch-per-use reused REF CURSOR routines onto the source cursor.
/// </summary>
public static class OraReusedRefCursorPlanner
{
    /// <summary>
    /// Plans merged names and OPEN statements for a baselined REF CURSOR variable.
    /// </summary>
    /// <param name="routineBody">The procedure or function body.</param>
    /// <param name="routine">The parent routine node.</param>
    /// <param name="cursorName">The REF CURSOR variable name.</param>
    /// <param name="instance">The REF CURSOR declaration.</param>
    public static void TryPlan(OraPlProcedureDeclareSectionBody routineBody, ICompound routine, string cursorName, IDecorable instance)
    {
        if (!TryBuildSites(routineBody, cursorName, instance, out var sites, out var elements))
        {
            return;
        }

        // With no OPEN, or a single direct OPEN, there is nothing to split. A single branching
        // site still goes on, so its per-branch OPENs are merged onto one statement.
        if (sites.Count == 0 || (sites.Count == 1 && !sites[0].IsBranching))
        {
            return;
        }

        if (sites.Count > 1)
        {
            var handlerSection = routineBody.Body.ExceptionHandlerClause;

            // With several sites, a handler reference could belong to any of them, so no single
            // emitted name fits it.
            if (handlerSection.HasValue && CountNameUses(handlerSection.Value, cursorName) > 0)
            {
                return;
            }
        }

        // Names from the whole routine are gathered so that fresh names do not clash with any
        // identifier in it. The body stands in when no routine is given.
        var usedNames = CollectIdentifierNames(routine ?? routineBody);
        // Index i of siteNames is the emitted name of site i. Entry 0 is the original name.
        var siteNames = new List<string>([cursorName]);

        for (var siteIndex = 1; siteIndex < sites.Count; siteIndex++)
        {
            siteNames.Add(NextFreeName(cursorName, usedNames));
        }

        var renames = new List<(SqlSimpleName Reference, string Name)>();

        foreach (Element element in elements)
        {
            var governingSite = sites.FindLastIndex(site => site.Index < element.Index);

            // FindLastIndex returns -1 when no OPEN precedes the element. Elements before any
            // site, and those governed by site 0, keep the original name, so only sites from index
            // 1 onward cause renames.
            if (governingSite < FirstPlannedSiteIndex)
            {
                continue;
            }

            // Returning here drops the whole plan before Apply runs, so no statement is marked. A
            // use that cannot be renamed would still point at the original cursor after a later
            // OPEN was renamed.
            if (element.HasUncoveredUse)
            {
                return;
            }

            renames.AddRange(element.References
                .Select(reference => (Reference: reference, Name: siteNames[governingSite])));
        }

        Apply(sites, siteNames, renames, cursorName, instance);
    }

    private static bool TryBuildSites(
        OraPlProcedureDeclareSectionBody routineBody,
        string cursorName,
        IDecorable instance,
        out List<Site> sites,
        out List<Element> elements)
    {
        sites = [];
        elements = [];

        var declareSection = routineBody.DeclareSection;

        // The declaration itself is one use of the name. A second use in the declare section
        // blocks planning.
        if (declareSection.HasValue && CountNameUses(declareSection.Value, cursorName) > 1)
        {
            return false;
        }

        var handlerSection = routineBody.Body.ExceptionHandlerClause;

        // An OPEN inside a handler runs outside the top-level order that the site indexes rely on.
        if (handlerSection.HasValue && CountOpens(handlerSection.Value, cursorName) > 0)
        {
            return false;
        }

        var topLevelIndex = 0;

        foreach (ISqlStatement statement in routineBody.Body.Stats)
        {
            if (statement is not ICompound node)
            {
                // Non-compound statements still advance the index, so Site and Element indexes
                // follow statement order in Stats.
                topLevelIndex++;
                continue;
            }

            // A nested block that declares the same name hides this variable, so name matching
            // inside it would hit the wrong cursor.
            if (RedeclaresName(node, cursorName))
            {
                return false;
            }

            var openCount = CountOpens(node, cursorName);
            List<SqlSimpleName> cursorReferences = CollectCursorReferences(node, cursorName);
            // Each OPEN and each renamable reference covers one identifier use. Any use beyond
            // those is one the merge cannot rename.
            var hasUncoveredUse = CountNameUses(node, cursorName) > openCount + cursorReferences.Count;

            if (openCount == 0)
            {
                elements.Add(new Element(topLevelIndex, cursorReferences, hasUncoveredUse));
            }
            else
            {
                // A statement that both opens the cursor and uses it would need two names at once.
                // That case is not planned.
                if (cursorReferences.Count > 0 || hasUncoveredUse)
                {
                    return false;
                }

                if (statement is OraStat { Stat: OraPlOpenForStatement openFor } directStatement
                    && IsOpenOf(openFor, cursorName))
                {
                    sites.Add(new Site(topLevelIndex, directStatement, [openFor], IsBranching: false));
                }
                else if (statement is OraStat { Stat: ISqlBranchingStatement branching } branchingStatement
                    && OraDecorations.GetReusedRefCursorMergedOpen(branchingStatement, instance) is null
                    && TryGetBranchOpens(branching, cursorName, sites.Count == 0, out List<OraPlOpenForStatement> branchOpens)
                    && branchOpens.Count == openCount)
                {
                    sites.Add(new Site(topLevelIndex, branchingStatement, branchOpens, IsBranching: true));
                }
                else
                {
                    return false;
                }
            }

            topLevelIndex++;
        }

        return true;
    }

    private static void Apply(
        List<Site> sites,
        List<string> siteNames,
        List<(SqlSimpleName Reference, string Name)> renames,
        string cursorName,
        IDecorable instance)
    {
        for (var siteIndex = 0; siteIndex < sites.Count; siteIndex++)
        {
            Site site = sites[siteIndex];

            foreach (OraPlOpenForStatement openFor in site.Opens)
            {
                OraDecorations.MarkReusedRefCursorOpenPlanned(openFor, instance);

                if (site.IsBranching)
                {
                    OraDecorations.MarkReusedRefCursorBranchOpen(openFor, instance);
                }
            }

            // A direct site carries its emitted name on its OPEN. A branching site carries it on
            // the enclosing statement.
            ICompound merged = site.Opens[0];

            if (site.IsBranching)
            {
                OraDecorations.SetReusedRefCursorMergedOpen(site.Statement, instance, cursorName);
                merged = site.Statement;
            }

            // Site 0 keeps the original cursor name. Later sites get the fresh names from
            // siteNames.
            if (siteIndex > 0)
            {
                OraDecorations.SetReusedRefCursorEmitName(merged, instance, siteNames[siteIndex]);
            }
        }

        // Renames are applied only after every site is marked, and only when the whole plan has
        // held.
        foreach ((SqlSimpleName reference, string name) in renames)
        {
            OraDecorations.SetReusedRefCursorEmitName(reference, instance, name);
        }
    }

    private static bool TryGetBranchOpens(
        ISqlBranchingStatement branching,
        string cursorName,
        bool isFirstSite,
        out List<OraPlOpenForStatement> opens)
    {
        opens = [];

        // Searched CASE without ELSE is passed through only for the first site, as the caller
        // decides.
        if (!TryGetBranches(branching, isFirstSite, out List<IEnumerable<ISqlStatement>> branches))
        {
            return false;
        }

        foreach (IEnumerable<ISqlStatement> branch in branches)
        {
            List<OraPlOpenForStatement> branchOpens = branch
                .OfType<OraStat>()
                .Select(statement => statement.Stat)
                .OfType<OraPlOpenForStatement>()
                .Where(openFor => IsOpenOf(openFor, cursorName))
                .ToList();

            // Each branch must hold exactly one direct OPEN of the cursor, so that every path
            // opens it once.
            if (branchOpens.Count != 1)
            {
                return false;
            }

            opens.Add(branchOpens[0]);
        }

        // A CASE with no WHEN and no ELSE gives no branches and is rejected.
        return opens.Count > 0;
    }

    /// <summary>
    /// Lists the branch bodies of an IF with ELSE or of a searched CASE.
    /// </summary>
    /// <param name="branching">The branching statement.</param>
    /// <param name="allowCaseWithoutElse">Whether a searched CASE without ELSE is acceptable.</param>
    /// <param name="branches">The resulting branch bodies.</param>
    /// <returns><see langword="true"/> when the branch arrangement is supported.</returns>
    public static bool TryGetBranches(
        ISqlBranchingStatement branching,
        bool allowCaseWithoutElse,
        out List<IEnumerable<ISqlStatement>> branches)
    {
        branches = [];

        switch (branching)
        {
            // An IF without ELSE leaves a path that opens nothing, so it is not supported.
            case SqlBaseIf baseIf when baseIf.Else.HasValue:
                branches.Add(baseIf.Statements);
                branches.AddRange(baseIf.ElseIf.Select(elseIf => (IEnumerable<ISqlStatement>)elseIf.Statements));
                branches.Add(baseIf.Else.Value.Statements);

                return true;

            case SqlCaseStatement { WhenCases: var whenCases, ElseCase: var elseCase }
                when allowCaseWithoutElse || elseCase.HasValue:
                branches.AddRange(whenCases.Select(when => (IEnumerable<ISqlStatement>)when.Stats));

                if (elseCase.HasValue)
                {
                    branches.Add(elseCase.Value.Stats);
                }

                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// Determines whether an explicit-cursor OPEN names the same REF CURSOR variable.
    /// </summary>
    /// <param name="openFor">The OPEN FOR statement.</param>
    /// <param name="cursorName">The cursor variable name.</param>
    /// <returns><see langword="true"/> when the OPEN names the variable.</returns>
    public static bool IsOpenOf(OraPlOpenForStatement openFor, string cursorName)
    {
        if (openFor.CursorVariable.HasValue2 && openFor.CursorVariable.Value2 is SqlSimpleName name)
        {
            return NamesMatch(name.GetName(NameFormat.Reference), cursorName);
        }

        return false;
    }

    /// <summary>
    /// Counts OPEN statements over the cursor within a subtree.
    /// </summary>
    /// <param name="node">The subtree root.</param>
    /// <param name="cursorName">The cursor variable name.</param>
    /// <returns>The number of matching OPEN statements.</returns>
    public static int CountOpens(ICompound node, string cursorName)
    {
        return node
            .DescendentCompounds()
            .OfType<OraPlOpenForStatement>()
            .Count(openFor => IsOpenOf(openFor, cursorName));
    }

    /// <summary>
    /// Counts identifier uses of the cursor's name within a subtree.
    /// </summary>
    /// <param name="node">The subtree root.</param>
    /// <param name="cursorName">The cursor variable name.</param>
    /// <returns>The number of matching identifiers.</returns>
    public static int CountNameUses(ICompound node, string cursorName)
    {
        return node
            .DescendentAtoms()
            .OfType<SqlIdent>()
            .Count(ident => NamesMatch(ident.Text, cursorName));
    }

    /// <summary>
    /// Collects the cursor-name references whose Snow spelling the merge can rename.
    /// </summary>
    /// <param name="node">The element.</param>
    /// <param name="cursorName">The cursor variable name.</param>
    /// <returns>The FETCH, CLOSE and cursor attribute references to the cursor.</returns>
    public static List<SqlSimpleName> CollectCursorReferences(ICompound node, string cursorName)
    {
        var references = new List<SqlSimpleName>();

        foreach (Compound compound in node.DescendentCompounds())
        {
            SqlSimpleName? reference = compound switch
            {
                SqlFetchStatement { FetchTarget: SqlFetchName { Name: SqlSimpleName name } } => name,
                SqlCloseStatement { Value: SqlCloseStatementName { Name: SqlSimpleName name } } => name,
                OraPlNamedCursorPercentBoolean { NamedCursor: SqlSimpleName name } => name,
                OraPlNamedCursorPercentNumeric { NamedCursor: SqlSimpleName name } => name,
                _ => null,
            };

            if (reference != null
                && NamesMatch(reference.GetName(NameFormat.Reference), cursorName))
            {
                references.Add(reference);
            }
        }

        return references;
    }

    /// <summary>
    /// Determines whether a descendant DECLARE block reuses the cursor's name.
    /// </summary>
    /// <param name="node">The subtree root.</param>
    /// <param name="cursorName">The cursor variable name.</param>
    /// <returns><see langword="true"/> when a nested block declares the name.</returns>
    public static bool RedeclaresName(ICompound node, string cursorName)
    {
        return node
            .DescendentCompounds()
            .OfType<OraPlSqlBlock>()
            .Any(block => block.DeclareSection.HasValue
                && CountNameUses(block.DeclareSection.Value, cursorName) > 0);
    }

    private static HashSet<string> CollectIdentifierNames(ICompound node)
    {
        return node
            .DescendentAtoms()
            .OfType<SqlIdent>()
            .Select(ident => Unquote(ident.Text))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
    }

    private static string NextFreeName(string cursorName, HashSet<string> usedNames)
    {
        var suffix = 1;
        var baseName = Unquote(cursorName);

        // HashSet.Add both tests and reserves the name, so repeated calls never hand out the same
        // name twice. For example, with cur_1 already used, cursor cur gets cur_2 and the next
        // site gets cur_3.
        while (!usedNames.Add($"{baseName}_{suffix}"))
        {
            suffix++;
        }

        var freeName = $"{baseName}_{suffix}";

        // A delimited cursor name keeps its delimiters around the whole new name.
        return baseName.Length == cursorName.Length ? freeName : $"\"{freeName}\"";
    }

    /// <summary>
    /// Compares identifier spellings case-insensitively, after removing delimiters.
    /// </summary>
    /// <param name="name">The first spelling.</param>
    /// <param name="cursorName">The second spelling.</param>
    /// <returns><see langword="true"/> when the spellings name the same cursor.</returns>
    public static bool NamesMatch(string name, string cursorName)
    {
        return string.Equals(Unquote(name), Unquote(cursorName), StringComparison.OrdinalIgnoreCase);
    }

    private static string Unquote(string name)
    {
        // Trim removes every leading and trailing double quote, not just one matching pair.
        return name.Trim('"');
    }

    /// <summary>
    /// Sites from this index onward receive fresh names.
    /// </summary>
    private const int FirstPlannedSiteIndex = 1;

    private sealed record Site(int Index, OraStat Statement, List<OraPlOpenForStatement> Opens, bool IsBranching);

    private sealed record Element(int Index, List<SqlSimpleName> References, bool HasUncoveredUse);
}
