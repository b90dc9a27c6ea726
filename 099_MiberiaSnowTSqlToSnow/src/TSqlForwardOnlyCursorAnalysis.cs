/*
 * Finds T-SQL cursors that can be treated as read-only forward-only, and FETCH FIRST statements
 * that can only read the next row. Both are recorded through TSqlDecorations on the preprocessing
 * context. Analyze first gathers unit-wide facts from every statement and nested node, then walks
 * each segment in order. The walk tracks which cursors are known to be freshly opened, so a FETCH
 * FIRST reached directly after OPEN counts as a fetch from the start. Branches, loops and
 * TRY/CATCH merge that state conservatively, and any statement that may move a cursor in a way the
 * walk does not follow clears it.
 */
using System.Text;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow;

public static class TSqlForwardOnlyCursorAnalysis
{
    private const char VariablePrefix = '@';
    
    /// <summary>
    /// Runs in a fixed order. Facts must be complete before the walk, and the walk must finish
    /// before the scroll check, because a FETCH FIRST counts as non-scrolling only when the walk
    /// placed it in fetchesFromStart.
    /// </summary>
    public static void Analyze(
        IReadOnlyList<IReadOnlyList<ICompound>> segments,
        TSqlPreProcessContext ctx)
    {
        var facts = CollectFacts(segments);
        // Reference equality keeps each fetch node distinct even if two nodes compare equal by
        // value.
        var fetchesFromStart = new HashSet<TSqlFetchStatement>(ReferenceEqualityComparer.Instance);

        foreach (var segment in segments)
        {
            // Each segment starts with no cursor known open, so open state never carries from one
            // segment to the next.
            WalkStatements(segment, new HashSet<CursorKey>(), new CursorTouches(), facts, fetchesFromStart);
        }

        foreach (var fetch in fetchesFromStart)
        {
            TSqlDecorations.MarkFetchFirstReadsNextRow(fetch, ctx.ItemInstance);
        }

        var fetchedNames = new HashSet<CursorKey>();
        // fetchedNames is filled by this call as an output alongside the returned scrolled names.
        var scrolledNames = GetScrolledCursorNames(facts, fetchesFromStart, fetchedNames, out var hasUnnamedFetch);

        foreach (var declaration in facts.Declarations)
        {
            // A declaration is marked only when four things hold: every fetch in the unit names
            // its target, the name is unambiguous and fetched at least once, every fetch of it
            // reads forward from the start, and CannotBeFetchedElsewhere holds.
            if (!hasUnnamedFetch
                && facts.HasOneFetchableName(declaration.Name)
                && fetchedNames.Contains(declaration.Name)
                && !scrolledNames.Contains(declaration.Name)
                && CannotBeFetchedElsewhere(declaration, facts))
            {
                TSqlDecorations.MarkCursorReadOnlyForward(declaration.Properties, ctx.ItemInstance);
            }
        }
    }

    private static UnitFacts CollectFacts(IReadOnlyList<IReadOnlyList<ICompound>> segments)
    {
        var facts = new UnitFacts();

        // Flattens every statement and all nested compound nodes, so the facts also cover the
        // bodies of loops, branches and blocks.
        foreach (var statement in segments.SelectMany(segment => segment).SelectMany(SelfAndDescendants))
        {
            switch (statement)
            {
                case TSqlFetchStatement fetchStatement:
                {
                    facts.Fetches.Add(fetchStatement);
                    if (fetchStatement.FetchTarget is SqlFetchName fetchName)
                    {
                        AddSpelling(fetchName.Name, facts);
                    }
                    break;
                }
                case SqlCursorDeclare declaration:
                    CollectDeclaration(declaration, facts);
                    break;
                // Cursor-typed local variables are recorded as declared cursor variables, one per
                // name in the declaration.
                case TSqlLocalVariableDeclare variable when TSqlUnreferencedCursorVariableScan.IsCursorType(variable):
                {
                    foreach (var name in variable.VariablesNames.Names)
                    {
                        facts.DeclaredCursorVariables.Add(AddSpelling(name, facts));
                    }

                    break;
                }
                case TSqlSetCursor {CursorName: var name, CursorProperties: var properties}:
                {
                    // A SET of a cursor with properties counts as a declaration that defines the
                    // cursor.
                    facts.Declarations.Add(new CursorDeclaration(AddSpelling(name, facts), properties, true));
                    break;
                }
                case TSqlOpen open:
                    AddSpelling(open.CursorName, facts);
                    break;
                case TSqlClose {Value: SqlCloseStatementName closeStatement}:
                    AddSpelling(closeStatement.Name, facts);
                    break;
                case TSqlDeallocate deallocate:
                    AddSpelling(deallocate.CursorName, facts);
                    break;
                // An @name used as an expression puts the variable in VariablesUsedAsExpressions.
                // This makes CannotBeFetchedElsewhere reject it and makes OPEN drop it from the
                // open set.
                case TSqlAtNameExpr atName:
                {
                    facts.VariablesUsedAsExpressions.Add(GetKey(atName));
                    facts.HasAliasableSpelling |= MayNameAnother(atName.GetName());
                    break;
                }
                // An EXECUTE anywhere in the unit blocks marking any non-variable cursor, since
                // CannotBeFetchedElsewhere requires RunsOtherCode to be false.
                case SqlExecuteBody:
                {
                    facts.RunsOtherCode = true;
                    break;
                }
            }
        }

        return facts;
    }

    /// <summary>
    /// A DECLARE without a query on a variable name declares a cursor variable. A declaration with
    /// properties is recorded, and it defines the cursor only when it has a query.
    /// </summary>
    private static void CollectDeclaration(SqlCursorDeclare declaration, UnitFacts facts)
    {
        var name = AddSpelling(declaration.CursorName, facts);
        if (declaration.SetQueryOrName is not {HasValue: true} && name.IsVariable)
        {
            facts.DeclaredCursorVariables.Add(name);
        }

        if (declaration.CursorProperties is {HasValue: true} properties)
        {
            facts.Declarations.Add(new CursorDeclaration(name, properties.Value, declaration.SetQueryOrName is {HasValue: true}));
        }
    }
    
    /// <summary>
    /// Fills fetchedNames with every named fetch target. It returns the names fetched at least once
    /// by something other than NEXT that the walk did not prove starts at the first row.
    /// hasUnnamedFetch reports any fetch whose target is not a plain name.
    /// </summary>
    private static HashSet<CursorKey> GetScrolledCursorNames(
        UnitFacts facts,
        HashSet<TSqlFetchStatement> fetchesFromStart,
        HashSet<CursorKey> fetchedNames,
        out bool hasUnnamedFetch)
    {
        hasUnnamedFetch = false;
        var scrolledNames = new HashSet<CursorKey>();

        foreach (var fetch in facts.Fetches)
        {
            if (fetch.FetchTarget is not SqlFetchName {Name: var name})
            {
                hasUnnamedFetch = true;
            }
            else
            {
                fetchedNames.Add(GetKey(name));
                if (!fetch.IsFetchNext() && !fetchesFromStart.Contains(fetch))
                {
                    scrolledNames.Add(GetKey(name));
                }
            }
        }

        return scrolledNames;
    }
    
    /// <summary>
    /// Variable cursors qualify only when they are declared as cursor variables here and never used
    /// as an expression. Named cursors qualify only when the unit has no EXECUTE and the
    /// declaration lacks GLOBAL.
    /// </summary>
    private static bool CannotBeFetchedElsewhere(CursorDeclaration declaration, UnitFacts facts)
    {
        return declaration.Name.IsVariable
            ? facts.DeclaredCursorVariables.Contains(declaration.Name)
              && !facts.VariablesUsedAsExpressions.Contains(declaration.Name)
            : !facts.RunsOtherCode && !IsDeclaredGlobal(declaration.Properties);
    }
    /// <summary>
    /// FORWARD_ONLY or FAST_FORWARD wins over everything, so SCROLL plus FORWARD_ONLY returns
    /// false. Otherwise SCROLL, STATIC, KEYSET, DYNAMIC or a scrollability value returns true. With
    /// none of these the result is false.
    /// </summary>
    public static bool DeclarationAdmitsFetchFirst(SqlCursorProperties properties)
    {
        // Properties that are not T-SQL options can only be judged by their scrollability value.
        if (properties is not TSqlCursorProperties tSqlProperties)
        {
            return properties.Scrollability is {HasValue: true};
        }

        var hasScrollableOption = false;
        var isReadOnlyForward = false;
        var mayBeScrollable = false;

        foreach (var option in tSqlProperties.CursorOptions)
        {
            switch (option)
            {
                case TSqlCursorForwardScroll {Scroll: var scroll, Forward_Only: var forwardOnly}:
                {
                    hasScrollableOption |= scroll is {HasValue: true};
                    isReadOnlyForward |= forwardOnly is {HasValue: true};
                    break;
                }
                case TSqlCursorDynamism {Fast_Forward: var fastForward, Static: var staticOption, Keyset: var keyset, Dynamic: var dynamic}:
                {
                    isReadOnlyForward |= fastForward is {HasValue: true};
                    mayBeScrollable |= staticOption is {HasValue: true} || keyset is {HasValue: true} || dynamic is {HasValue: true};
                    break;
                }
            }
        }

        if (isReadOnlyForward)
        {
            return false;
        }

        return hasScrollableOption 
               || mayBeScrollable
               || properties.Scrollability is {HasValue: true};
    }

    private static bool IsDeclaredGlobal(SqlCursorProperties properties)
    {
        return properties is TSqlCursorProperties options
               && options.CursorOptions.Any(option => option is TSqlCursorGlobal);
    }

    private static void WalkStatements(
        IEnumerable<ICompound> statements,
        HashSet<CursorKey> opened,
        CursorTouches touches,
        UnitFacts facts,
        HashSet<TSqlFetchStatement> fetchesFromStart)
    {
        foreach (var statement in statements)
        {
            WalkStatement(statement.Unwrap(), opened, touches, facts, fetchesFromStart);
        }
    }

    /// <summary>
    /// Updates opened, the set of cursors known to be open and not yet moved. It also records in
    /// touches every name the statement opens, fetches, closes or redeclares.
    /// </summary>
    private static void WalkStatement(
        ICompound statement,
        HashSet<CursorKey> opened,
        CursorTouches touches,
        UnitFacts facts,
        HashSet<TSqlFetchStatement> fetchesFromStart)
    {
        switch (statement)
        {
            case TSqlOpen open:
            {
                var key = GetKey(open.CursorName);
                touches.Names.Add(key);
                // A GLOBAL open, or a variable also used as an expression, may refer to a
                // different cursor, so the name is dropped rather than added.
                if (open.Global is {HasValue: true} || facts.VariablesUsedAsExpressions.Contains(key))
                {
                    opened.Remove(key);
                }
                else
                {
                    opened.Add(key);
                }

                break;
            }
            case TSqlFetchStatement {FetchTarget: SqlFetchName {Name: var name}} fetch:
            {
                var key = GetKey(name);
                touches.Names.Add(key);
                // A FETCH FIRST counts as reading the next row only when the cursor is known to be
                // freshly opened, the name is unambiguous and every defining declaration permits
                // FETCH FIRST.
                if (fetch.IsFetchFirst()
                    && fetch.Global is not {HasValue: true}
                    && facts.HasOneFetchableName(key)
                    && opened.Contains(key)
                    && facts.AdmitsFetchFirst(key))
                {
                    fetchesFromStart.Add(fetch);
                }

                // After any fetch the cursor is no longer at its start, so a later FETCH FIRST
                // does not qualify.
                opened.Remove(key);
                break;
            }
            case TSqlClose {Value: SqlCloseStatementName closeStatement}:
            {
                ForgetCursor(GetKey(closeStatement.Name), opened, touches);
                break;
            }
            case TSqlDeallocate deallocate:
            {
                ForgetCursor(GetKey(deallocate.CursorName), opened, touches);
                break;
            }
            case SqlCursorDeclare declaration:
            {
                ForgetCursor(GetKey(declaration.CursorName), opened, touches);
                break;
            }
            case TSqlSetCursor {CursorName: var name, Expr: {HasValue1: true}}:
            {
                ForgetCursor(GetKey(name), opened, touches);
                break;
            }
            // A block without an exception handler runs straight through and shares the current
            // state. A block with a handler falls to the default case.
            case SqlCompoundStat {Exception: not {HasValue: true}} compound:
            {
                WalkStatements(compound.Statements, opened, touches, facts, fetchesFromStart);
                break;
            }
            case SqlBaseIf ifStatement:
            {
                WalkIf(ifStatement, opened, touches, facts, fetchesFromStart);
                break;
            }
            // The body is walked from an empty set because on a later iteration a cursor opened
            // before the loop may already have moved. Example: with opened {c}, a body that
            // fetches c leaves opened empty after the loop.
            case SqlWhile {Body: not null} loop:
            {
                var bodyTouches = new CursorTouches();
                WalkStatements(loop.Body.Statements, new HashSet<CursorKey>(), bodyTouches, facts, fetchesFromStart);

                touches.Add(bodyTouches);
                opened.ExceptWith(bodyTouches.Names);
                if (bodyTouches.All)
                {
                    opened.Clear();
                }

                break;
            }
            case TSqlTryCatchStatement tryCatch:
            {
                // The try block starts from the current state, while the catch block starts from
                // nothing because the error point is unknown.
                var afterTry = new HashSet<CursorKey>(opened);
                WalkStatements(tryCatch.TryStatement, afterTry, touches, facts, fetchesFromStart);

                var atCatchEntry = new HashSet<CursorKey>();
                WalkStatements(tryCatch.CatchStatement, atCatchEntry, touches, facts, fetchesFromStart);

                // if the error happens after a cursor is declared or moved, the cursor might have been moved.
                afterTry.IntersectWith(atCatchEntry);
                
                // Only cursors open both after the try block and after the catch block stay open.
                opened.Clear();
                opened.UnionWith(afterTry);
                break;
            }
            // Any other statement that contains a cursor operation, EXECUTE or labeled statement
            // anywhere inside it is not followed. All state is dropped, and touches.All tells an
            // enclosing loop to drop its state too.
            default:
            {
                if (MayMoveACursor(statement))
                {
                    opened.Clear();
                    touches.All = true;
                }

                break;
            }
        }
    }

    /// <summary>
    /// Each branch is walked from a copy of the current state and the results are intersected.
    /// Without ELSE, the unchanged state counts as one more path. Example: opened {c} and an IF
    /// without ELSE whose branch fetches c gives {c} ∩ {} = {}.
    /// </summary>
    private static void WalkIf(
        SqlBaseIf ifStatement,
        HashSet<CursorKey> opened,
        CursorTouches touches,
        UnitFacts facts,
        HashSet<TSqlFetchStatement> fetchesFromStart)
    {
        var blocks = new List<Sequence<ISqlStatement>> {ifStatement.Statements};
        blocks.AddRange(ifStatement.ElseIf.Select(elseIf => elseIf.Statements));
        if (ifStatement.Else is {HasValue: true} elseBranch)
        {
            blocks.Add(elseBranch.Value.Statements);
        }

        HashSet<CursorKey> afterIf = null;
        if (ifStatement.Else is not {HasValue: true})
        {
            afterIf = new HashSet<CursorKey>(opened);
        }

        foreach (var block in blocks)
        {
            var afterBlock = new HashSet<CursorKey>(opened);
            WalkStatements(block, afterBlock, touches, facts, fetchesFromStart);
            if (afterIf is null)
            {
                afterIf = afterBlock;
            }
            else
            {
                afterIf.IntersectWith(afterBlock);
            }
        }

        opened.Clear();
        opened.UnionWith(afterIf ?? []);
    }

    /// <summary>
    /// Marks the name as touched and no longer known to be at its start.
    /// </summary>
    private static void ForgetCursor(CursorKey name, HashSet<CursorKey> opened, CursorTouches touches)
    {
        touches.Names.Add(name);
        opened.Remove(name);
    }

    /// <summary>
    /// Searches the statement and all of its nested nodes, so a cursor operation buried inside a
    /// block counts.
    /// </summary>
    private static bool MayMoveACursor(ICompound statement)
    {
        return SelfAndDescendants(statement).Any(node => node is
            SqlFetchStatement or SqlOpenStatement or SqlCloseStatement or
            TSqlDeallocate or SqlCursorDeclare or TSqlSetCursor or
            SqlExecuteBody or SqlBaseLabeledStat);
    }

    private static IEnumerable<ICompound> SelfAndDescendants(ICompound statement)
    {
        yield return statement;
        foreach (var node in statement.Descendants().OfType<ICompound>())
        {
            yield return node;
        }
    }
    
    /// <summary>
    /// Peels TSqlsStat and TSqlStat wrappers repeatedly. A wrapper whose inner statement is null is
    /// returned as it is.
    /// </summary>
    private static ICompound Unwrap(this ICompound statement)
    {
        while (true)
        {
            switch (statement)
            {
                case TSqlsStat {Statement: {} inner}:
                {
                    statement = inner;
                    break;
                }
                case TSqlStat {Stat: {} inner}:
                {
                    statement = inner;
                    break;
                }
                default:
                {
                    return statement;
                }
            }
        }
    }

    /// <summary>
    /// Builds the comparison key. A name starting with @ and longer than one character is a
    /// variable, bracket or double-quote delimiters are removed along with their doubled escapes,
    /// and the text is lower-cased only when it is all ASCII. Example: [My]]Cur] becomes My]Cur,
    /// then my]cur. A null name gives an empty key.
    /// </summary>
    private static CursorKey GetKey(ISqlName name)
    {
        var text = name?.GetName() ?? string.Empty;
        // The variable flag is read from the raw text, so a delimited [@x] is not a variable.
        var isVariable = text.Length > 1 && text[0] == VariablePrefix;
        var unquoted = RemoveDelimiters(text);
        if (Ascii.IsValid(unquoted.AsSpan()))
        {
            unquoted = unquoted.ToLowerInvariant();
        }

        return new CursorKey(unquoted, isVariable);
    }

    private static string RemoveDelimiters(string text)
    {
        if (text.Length >= 2 && text[0] == '[' && text[^1] == ']')
        {
            return text[1..^1].Replace("]]", "]", StringComparison.Ordinal);
        }

        if (text.Length >= 2 && text[0] == '"' && text[^1] == '"')
        {
            return text[1..^1].Replace("\"\"", "\"", StringComparison.Ordinal);
        }

        return text;
    }
    
    /// <summary>
    /// Records the first spelling seen for each key. The key is marked as respelled when a later
    /// spelling differs and either spelling is not a plain ASCII identifier. Example: MyCur then
    /// mycur is accepted, but [My Cur] then [my cur] marks the key.
    /// </summary>
    private static CursorKey AddSpelling(ISqlName name, UnitFacts facts)
    {
        var key = GetKey(name);
        var spelling = name?.GetName() ?? string.Empty;
        facts.HasAliasableSpelling |= MayNameAnother(spelling);
        if (!facts.FirstSpellings.TryAdd(key, spelling)
            && !string.Equals(facts.FirstSpellings[key], spelling, StringComparison.Ordinal)
            && (!IsRegularAsciiName(facts.FirstSpellings[key]) || !IsRegularAsciiName(spelling)))
        {
            facts.RespelledNames.Add(key);
        }

        return key;
    }

    /// <summary>
    /// True for spellings that are empty after delimiter removal, start or end with a space, or
    /// hold any character outside printable ASCII. One such spelling anywhere disables
    /// HasOneFetchableName for every cursor.
    /// </summary>
    private static bool MayNameAnother(string spelling)
    {
        var unquoted = RemoveDelimiters(spelling);
        return unquoted.Length == 0
               || unquoted[0] == ' '
               || unquoted[^1] == ' '
               || !unquoted.All(character => character is >= ' ' and <= '~');
    }

    /// <summary>
    /// Accepts an optional bracket pair or @ prefix, then requires a letter or underscore followed
    /// only by letters, digits or underscores. Double-quoted spellings never qualify.
    /// </summary>
    private static bool IsRegularAsciiName(string spelling)
    {
        var name = spelling;
        if (name.Length >= 2 && name[0] == '[' && name[^1] == ']')
        {
            name = name[1..^1];
        }
        else if (name.Length > 1 && name[0] == VariablePrefix)
        {
            name = name[1..];
        }

        return name.Length > 0
               && (Char.IsAsciiLetter(name[0]) || name[0] == '_')
               && name.All(character => Char.IsAsciiLetterOrDigit(character) || character == '_');
    }

    private readonly record struct CursorKey(string Name, bool IsVariable);

    /// <summary>
    /// DefinesCursor is false for a declaration that gives properties without a query, and
    /// AdmitsFetchFirst skips those.
    /// </summary>
    private sealed record CursorDeclaration(
        CursorKey Name,
        SqlCursorProperties Properties,
        bool DefinesCursor);

    /// <summary>
    /// Collects the names touched inside a region. All records that some statement moved cursors
    /// the walk could not follow.
    /// </summary>
    private sealed class CursorTouches
    {
        public bool All { get; set; }
        public HashSet<CursorKey> Names { get; } = new();

        public void Add(CursorTouches other)
        {
            Names.UnionWith(other.Names);
            All |= other.All;
        }
    }

    private sealed class UnitFacts
    {
        public bool RunsOtherCode { get; set; }
        public bool HasAliasableSpelling { get; set; }

        /// <summary>
        /// A name counts as one fetchable cursor only when no spelling in the unit may alias
        /// another, its key is ASCII and it was never respelled.
        /// </summary>
        public bool HasOneFetchableName(CursorKey name)
        {
            return !HasAliasableSpelling
                   && Ascii.IsValid(name.Name.AsSpan())
                   && !RespelledNames.Contains(name);
        }

        /// <summary>
        /// Every defining declaration for the key must permit FETCH FIRST, and at least one must
        /// exist; otherwise the result is false.
        /// </summary>
        public bool AdmitsFetchFirst(CursorKey name)
        {
            var isDeclared = false;
            foreach (var declaration in Declarations)
            {
                if (declaration.Name != name || !declaration.DefinesCursor)
                {
                    continue;
                }

                isDeclared = true;
                if (!DeclarationAdmitsFetchFirst(declaration.Properties))
                {
                    return false;
                }
            }

            return isDeclared;
        }

        public List<TSqlFetchStatement> Fetches { get; } = [];
        public List<CursorDeclaration> Declarations { get; } = [];
        public HashSet<CursorKey> DeclaredCursorVariables { get; } = [];
        public HashSet<CursorKey> VariablesUsedAsExpressions { get; } = [];
        public Dictionary<CursorKey, string> FirstSpellings { get; } = new();
        public HashSet<CursorKey> RespelledNames { get; } = [];
    }
}
