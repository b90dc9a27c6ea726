using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Pg.Sql.Ast;
using Miberia.RS.Sql.Ast;
using Miberia.RS.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Tree;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.RSToSnow.Copy;

/// <summary>
/// Finds whole-statement RS dynamic SQL blocks whose COPY INTO destination varies with a
/// variable a neighbouring static IF/ELSE assigns, marks their static locations, and moves the
/// execution holders those blocks leave behind into the IF/ELSE arms.
/// </summary>
public static class RSStaticBranchCopyLocation
{
    /// <summary>
    /// Marks every reducible shape of the statements -- a whole-statement RS dynamic SQL block
    /// with more than one branch, each copying from a marked location of the same variable, whose
    /// holder is preceded by a static IF/ELSE assigning those locations. Returns the reducible
    /// blocks, together with their holder ids.
    /// </summary>
    public static List<SqlDynamicSqlBlockExpr> MarkRecognizedShapes(
        IList<ISqlStatement> statements, IDecorable instance, out List<int> holderIds)
    {
        List<SqlDynamicSqlBlockExpr> blocks = [];
        holderIds = [];
        // Starts at 2 because a block needs a holder and an IF/ELSE before it, both at lower
        // indexes.
        for (int i = 2; i < statements.Count; i++)
        {
            if (statements[i] is not RSStat { Stat: ISqlDynamicSqlExecution execution }
                || execution.GetDynamicSqlExpression() is not SqlDynamicSqlBlockExpr block
                || block.Branches is not { Count: > 1 } branches
                || !TryReadBranchLocations(block, out int holderId, out string variableName, out HashSet<int> locationIds))
            {
                continue;
            }
            int holderIndex = FindHolder(statements, holderId, instance);
            // The holder must come before the block's execution and sit right after the IF/ELSE,
            // so the arms' assignments are the last writes to the variable before it runs.
            if (holderIndex <= 0 || holderIndex >= i || statements[holderIndex - 1] is not RSStat { Stat: SqlBaseIf ifStatement }
                || !TryMatchArms(ifStatement, variableName, locationIds, instance))
            {
                continue;
            }
            foreach (int locationId in locationIds)
            {
                // Only literals that can still be found are marked; a location id with no node is
                // skipped silently.
                if (instance.TryGetBackPropNode(locationId, out ICompound? literal) && literal is not null)
                {
                    literal.SetStaticBranchCopyLocation(instance);
                }
            }
            blocks.Add(block);
            holderIds.Add(holderId);
        }
        return blocks;
    }

    /// <summary>
    /// Moves the execution holder into the arms of the IF/ELSE before it (each arm must end with
    /// the assignment of one of the locations), removing the holder, and records the holder as
    /// moved so an IF/ELSE that holds several blocks' holders is not rebuilt twice.
    /// </summary>
    public static bool TryMoveHolderIntoArms(
        List<ISqlStatement> statements, int holderId, Dictionary<int, string> texts,
        ISet<int> movedHolderIds, RSToSnowContext ctx)
    {
        // Id 0 means no holder was recorded for the block.
        if (holderId == 0)
        {
            return false;
        }
        //a holder merged by another block: the IF/ELSE it was taken into is already rebuilt
        if (movedHolderIds.Contains(holderId))
        {
            // Counts as moved, so a second block sharing the holder raises no issue.
            return true;
        }
        int holderIndex = FindHolder(statements, holderId, ctx.ItemInstance);
        // ELSE is required, because without it one path would run no COPY at all.
        if (holderIndex <= 0 || statements[holderIndex] is not PgStat { Stat: PgAssignStat holder }
            || statements[holderIndex - 1] is not RSStat { Stat: SqlIfStatement ifStatement }
            || !TryAppendToArm(ifStatement.Statements, holder, texts, ctx, out Sequence<ISqlStatement> thenArm)
            || !ifStatement.Else.HasValue
            || !TryAppendToArm(ifStatement.Else.Value.Statements, holder, texts, ctx, out Sequence<ISqlStatement> elseStatements))
        {
            return false;
        }
        // Any failing ELSEIF returns before the statements list changes, so a partial move never
        // happens.
        List<SqlElseIf> newElseIf = [];
        foreach (SqlElseIf elseIf in ifStatement.ElseIf)
        {
            //a derived ELSEIF type is not copyable here
            if (elseIf.GetType() != typeof(SqlElseIf)
                || !TryAppendToArm(elseIf.Statements, holder, texts, ctx, out Sequence<ISqlStatement> elseIfArm))
            {
                return false;
            }
            newElseIf.Add(elseIf.Copy(statements: elseIfArm, trackerTokenSource: ctx));
        }
        SqlIfStatement newIf = ifStatement.Copy(statements: thenArm, elseIf: Sequence.Create<SqlElseIf>(newElseIf),
            @else: (Option<SqlElse>)ifStatement.Else.Value.Copy(elseStatements, ctx), trackerTokenSource: ctx);
        // The IF/ELSE is replaced before the holder is removed; removing first would shift
        // holderIndex - 1 onto another statement.
        statements[holderIndex - 1] = ((RSStat)statements[holderIndex - 1]).Copy(stat: newIf, trackerTokenSource: ctx);
        statements.RemoveAt(holderIndex);
        movedHolderIds.Add(holderId);
        return true;
    }

    /// <summary>
    /// Reads the static location a marked, unquoted location stands for, when that location was
    /// marked as a static branch copy location.
    /// </summary>
    public static bool TryGetStaticLocation(string unquotedLocation, IDecorable instance, out string location)
    {
        location = string.Empty;
        // The id must point back at a node that was marked, so an unmarked marker with the same
        // shape is refused.
        if (!TryParseLocationMarker(unquotedLocation, out int id, out _, out string value)
            || !Decorations.TryGetBackPropNode(instance, id, out ICompound? node)
            || node is null
            || !RSDecorations.IsStaticBranchCopyLocation(node, instance))
        {
            return false;
        }
        location = value;
        return true;
    }

    /// <summary>
    /// Builds, for each branch's location id, the text of the COPY INTO the branch translates
    /// to. Fails when a branch is not a single translatable COPY from a marked static location.
    /// </summary>
    public static bool TryBuildArmTexts(SqlDynamicSqlBlockExpr block, RSToSnowContext ctx, out Dictionary<int, string> texts)
    {
        texts = [];
        foreach (ICompound branch in block.Branches)
        {
            // Every branch must be a lone COPY from a marked literal; one failure drops the whole
            // block.
            if (!TryGetOnlyCopy(branch, out RSCopyFromLocation? copy)
                || copy.Location is not { HasValue1: true, Value1: { } literal }
                || !TryParseLocationMarker(RSCopyIntoMapper.Unquote(literal.Text), out int id, out _, out _))
            {
                return false;
            }
            RSCopyIntoPlan plan = RSCopyIntoMapper.BuildPlan(copy, ctx);
            // A runtime location cannot be fixed into one arm's text.
            if (!plan.IsTranslatable || plan.RuntimeLocation is not null)
            {
                return false;
            }
            //the COPY INTO text is built here from the plan, the way the copy replacer builds it
            SfCopyInto into = RSCopyFromLocationReplacer.BuildCopyInto(copy, plan, ctx.ItemInstance);
            // Keyed by location id, the id TryAppendToArm reads back from each arm's last
            // assignment.
            texts[id] = into.PrettyPrint().Trim();
        }
        return true;
    }

    /// <summary>
    /// Reads the branch locations: each branch is one COPY from a literal location carrying the
    /// marker of the same variable with a distinct id, and all branches share one outer wrap id,
    /// which is the holder's.
    /// </summary>
    private static bool TryReadBranchLocations(SqlDynamicSqlBlockExpr block, out int holderId,
        out string variableName, out HashSet<int> locationIds)
    {
        holderId = 0;
        variableName = string.Empty;
        locationIds = [];
        foreach (ICompound branch in block.Branches)
        {
            if (!TryGetOnlyCopy(branch, out RSCopyFromLocation? copy)
                || copy.Location is not { HasValue1: true, Value1: { } literal }
                || !TryParseLocationMarker(RSCopyIntoMapper.Unquote(literal.Text), out int id, out string name, out _)
                || !locationIds.Add(id)
                || (variableName.Length > 0 && !string.Equals(variableName, name, StringComparison.OrdinalIgnoreCase)))
            {
                return false;
            }
            variableName = name;
            //the execution holding the branch is found through the wrapper around the branch text
            int? wrapId = DynamicSqlBlockAssembler
                .From(branch.PrettyPrint(), null, null).GetOuterWrapId();
            // All branches must sit in the same wrapper, or there is no single holder to move.
            if (wrapId is null or 0 || (holderId != 0 && holderId != wrapId))
            {
                return false;
            }
            holderId = wrapId.Value;
        }
        // A single location gives nothing to split across arms.
        return locationIds.Count > 1;
    }

    /// <summary>
    /// The branch, once unwrapped, is a single COPY from a location.
    /// </summary>
    private static bool TryGetOnlyCopy(ICompound branch, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out RSCopyFromLocation? copy)
    {
        copy = null;
        if (RSDynamicSqlBranchUnwrapper.UnwrapBoundedStatement(branch) is not RSCopyFromLocation candidate)
        {
            return false;
        }
        copy = candidate;
        return true;
    }

    /// <summary>
    /// The static arm conventions: an ELSE is present, there is one arm per location, and each
    /// arm ends with the assignment of a string literal, only to the variable the block's
    /// locations read, that is one of those locations and is assigned by no other arm.
    /// </summary>
    private static bool TryMatchArms(SqlBaseIf ifStatement, string variableName,
        HashSet<int> locationIds, IDecorable instance)
    {
        if (!ifStatement.Else.HasValue)
        {
            return false;
        }
        List<Sequence<ISqlStatement>> arms =
        [
            ifStatement.Statements,
            ..ifStatement.ElseIf.Select(elseIf => elseIf.Statements),
            ifStatement.Else.Value.Statements
        ];
        // Arms must match locations one to one, for example IF, one ELSEIF and ELSE for three
        // locations.
        if (arms.Count != locationIds.Count)
        {
            return false;
        }
        HashSet<int> seen = [];
        foreach (Sequence<ISqlStatement> arm in arms)
        {
            // The last statement decides, because an earlier assignment in the arm would be
            // overwritten before the holder runs.
            if (arm.LastOrDefault() is not PgStat { Stat: PgAssignStat assignment }
                || assignment.Value is not SqlLiteralExpr value
                || value.Literal.Kind is not (Miberia.AnsiSql.AST.LiteralKind.String or Miberia.AnsiSql.AST.LiteralKind.NLiteral)
                || !AssignsOnly(assignment, variableName)
                || !locationIds.Contains(value.GetBackPropId(instance))
                || !seen.Add(value.GetBackPropId(instance)))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The holder execution's index, or -1 when the holder is not in the statements.
    /// </summary>
    private static int FindHolder(IList<ISqlStatement> statements, int holderId, IDecorable instance)
    {
        for (int i = 0; i < statements.Count; i++)
        {
            if (statements[i] is PgStat { Stat: PgAssignStat { Value: SqlExpr value } }
                && value.GetBackPropId(instance) == holderId)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Appends to the arm a copy of the holder that assigns, as a string literal, the COPY INTO
    /// text recorded for the location the arm's last statement assigns. Fails when the arm does
    /// not end with the assignment of such a location.
    /// </summary>
    private static bool TryAppendToArm(Sequence<ISqlStatement> arm, PgAssignStat holder,
        Dictionary<int, string> texts, RSToSnowContext ctx, out Sequence<ISqlStatement> appended)
    {
        appended = arm;
        // The arm's last assignment picks the text; an arm assigning a location with no built text
        // fails.
        if (arm.LastOrDefault() is not PgStat { Stat: PgAssignStat { Value: SqlExpr value } }
            || !texts.TryGetValue(value.GetBackPropId(ctx.ItemInstance), out string? text))
        {
            return false;
        }
        // Single quotes are doubled so the COPY text stays one string literal, e.g. 'a' becomes
        // ''a''.
        SqlExpr location = SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.NlString(text.Replace("'", "''")));
        PgStat copy = PgEmit.Instance.Stat(holder.Copy(value: location, trackerTokenSource: ctx), semicolon: true);
        List<ISqlStatement> statements = [.. arm, copy];
        appended = Sequence.Create<ISqlStatement>(statements);
        return true;
    }

    private static bool AssignsOnly(PgAssignStat assignment, string variableName)
    {
        // Taking two is enough to tell one assigned name from several.
        List<ISqlName> assigned = assignment.GetAssignedVariableNames().Take(2).ToList();
        return assigned is [{ } only] && string.Equals(only.GetName(NameFormat.SimpleQualified), variableName, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Parses the text scan's leftover identifier marker (/*&lt;&lt;name#id&gt;&gt;*/ before the literal,
    /// /*&gt;&gt;name*/ after, optionally tagged with a reason after '~') back into its id, name,
    /// and the literal between the two.
    /// </summary>
    private static bool TryParseLocationMarker(string text, out int id, out string name, out string value)
    {
        id = 0;
        name = string.Empty;
        value = string.Empty;
        if (!text.StartsWith("/*<<", StringComparison.Ordinal))
        {
            return false;
        }
        int openEnd = "/*<<".Length;
        int markerEnd = text.IndexOf("*/", openEnd, StringComparison.Ordinal);
        if (markerEnd < 0)
        {
            return false;
        }
        string opening = text[openEnd..markerEnd];
        int separator = opening.IndexOf('#');
        // Zero means an empty name, which is refused like a missing '#'.
        if (separator <= 0)
        {
            return false;
        }
        name = opening[..separator];
        // These prefixes mark locations that are not tied to one static variable assignment.
        if (name.StartsWith("BARE:", StringComparison.Ordinal)
            || name.StartsWith("BRANCH:", StringComparison.Ordinal)
            || name.StartsWith("UNRESOLVED:", StringComparison.Ordinal))
        {
            return false;
        }
        string idText = opening[(separator + 1)..];
        int reasonAt = idText.IndexOf('~');
        if (reasonAt >= 0)
        {
            // The reason tag is dropped, so "name#7~why" still parses to id 7.
            idText = idText[..reasonAt];
        }
        string closing = "/*>>" + name + "*/";
        int valueStart = markerEnd + "*/".Length;
        // A name that is a suffix of the opening could overlap the value; the length check refuses
        // that overlap.
        if (!int.TryParse(idText, out id) || id == 0
            || !text.EndsWith(closing, StringComparison.Ordinal)
            || text.Length - closing.Length < valueStart)
        {
            return false;
        }
        value = text[valueStart..^closing.Length];
        // Nested markers are refused, so the value holds one location only.
        return !value.Contains("/*<<", StringComparison.Ordinal) && !value.Contains("/*>>", StringComparison.Ordinal);
    }
}
