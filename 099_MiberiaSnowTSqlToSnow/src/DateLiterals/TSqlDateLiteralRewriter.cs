/*
 * Decides, for each string literal bound to a date-typed operand, whether to rewrite it as ISO
 * text, wrap it in TO_DATE, flag it, or leave it, given the SET DATEFORMAT state recorded on the
 * node. A caller gets the operand's date category from ResolveOperand and the session from
 * ReadSession, and passes both with the literal to Decide. It then uses Apply to build the
 * replacement expression and Mark to attach issue decorations for one or more decisions. Decide
 * parses the literal through TSqlDateLiteralFormat and branches to one rule set per session kind.
 * Reformat records whether the baked text relied on a two-digit-year cutoff or on the date order,
 * and Mark turns those flags into front-positioned warnings.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Assessment;
using Miberia.Transact.SymbolTable;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Zenletia.Common.Tools;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System.Text.RegularExpressions;

namespace Miberia.Snow.TSqlToSnow.DateLiterals;

internal static class TSqlDateLiteralRewriter
{
    /// <summary>
    /// The mask Apply passes to TO_DATE together with the reading's date text in the ReformatAsDate
    /// branch.
    /// </summary>
    private const string IsoDateMask = "YYYY-MM-DD";

    private static SqlEmit Sql
    {
        get { return SqlEmit.Instance; }
    }

    /// <summary>
    /// Returns true only for a plain or Unicode string literal. When it returns false, literal may
    /// still hold a non-string literal, or null when the bound is not a literal at all.
    /// </summary>
    internal static bool IsCandidateBound(SqlExpr bound, [NotNullWhen(true)] out SqlLiteralExpr? literal)
    {
        literal = bound as SqlLiteralExpr;
        return literal?.Literal.Kind == LiteralKind.String || literal?.Literal.Kind == LiteralKind.UnicodeString;
    }

    internal static TSqlDateOperand ResolveOperand(SqlExpr operand, TSqlToSnowContext ctx)
    {
        // Typing runs on the expression returned by CommonUtils.GetSingleInnerExpr, the same
        // unwrapping IsMaxOverUnresolvedArgument applies at each step.
        var resolved = CommonUtils.GetSingleInnerExpr(operand);
        var type = TSqlTypeSolver.Instance.GetType(resolved, key => ctx.SymbolResolver.GetSymbol(key), null);
        // Unresolved makes Decide return NoAction, so an untyped operand or a MAX over an
        // untypeable argument never triggers a rewrite or a flag.
        if (type is null || IsMaxOverUnresolvedArgument(resolved, key => ctx.SymbolResolver.GetSymbol(key)))
        {
            return TSqlDateOperand.Unresolved;
        }

        // DateTimeOffset and Timestamp count as NotDate even when the configured datetime set
        // lists them.
        if (!ctx.Mappings.DatetimeTypes.Contains(type.Value)
            || type.Value is SqlType.DateTimeOffset or SqlType.Timestamp)
        {
            return TSqlDateOperand.NotDate;
        }

        // Datetime and SmallDateTime form the legacy group, which later tells the reader to keep
        // order for leading-year text; DateTime2 and Time are grouped as ISO.
        return type.Value switch
        {
            SqlType.Date => TSqlDateOperand.Date,
            SqlType.Datetime or SqlType.SmallDateTime => TSqlDateOperand.LegacyDatetime,
            SqlType.DateTime2 or SqlType.Time => TSqlDateOperand.IsoDatetime,
            _ => TSqlDateOperand.OtherDatetime,
        };
    }

    /// <summary>
    /// The session kind comes from a decoration on the node, looked up through the context's item
    /// instance.
    /// </summary>
    internal static TSqlDateformatSession ReadSession(SqlExpr node, TSqlToSnowContext ctx) =>
        TSqlDecorations.GetDateformatSession(node, ctx.ItemInstance);

    // Walks through `MAX(...)` calls and the lazy column definitions their arguments reference;
    // a `MAX` whose innermost argument has no resolvable type leaves the operand unresolved.
    private static bool IsMaxOverUnresolvedArgument(SqlExpr expr, Func<ISymbolKey, ISymbol?> getSymbol)
    {
        // Records each definition already entered, so a definition that leads back to itself ends
        // the walk instead of looping forever.
        var crossed = new HashSet<ILazyColumnExpressionSymbol>();
        var current = expr;
        var crossedMaxDefinition = false;
        while (true)
        {
            if (current is SqlFunctionExpr { Name: SqlExprName { } functionName } call
                && functionName.GetName(NameFormat.Name).Equals("MAX", StringComparison.OrdinalIgnoreCase))
            {
                // A MAX with no argument is not treated as unresolved.
                var argument = call.ArgumentList.Arguments.FirstOrDefault()?.GetExpr();
                if (argument is null)
                {
                    return false;
                }

                crossedMaxDefinition = true;
                current = CommonUtils.GetSingleInnerExpr(argument);
                continue;
            }

            if (current is not ISqlName name)
            {
                break;
            }

            var symbol = getSymbol(TSqlTypeSolver.Instance.KeyFactory.CreateKey(name.GetName(NameFormat.Name)));
            if (symbol is ILazyColumnNameSymbol alias)
            {
                symbol = alias.GetReferencedColumn();
            }

            if (symbol is not ILazyColumnExpressionSymbol lazyColumn
                || lazyColumn.NodeReference is not SqlExpr definition
                || lazyColumn.Parent is not { } scope)
            {
                break;
            }
            if (!crossed.Add(lazyColumn))
            {
                // On a repeated definition the walk stops without typing and reports only whether
                // a MAX was passed.
                return crossedMaxDefinition;
            }

            current = CommonUtils.GetSingleInnerExpr(definition);
            // After stepping into a definition, later names and the final type check resolve in
            // that definition's scope.
            getSymbol = key => scope.GetSymbol(key);
        }

        // Example: for MAX(c), where c aliases a column whose definition has no type,
        // crossedMaxDefinition is true and GetType is null, so the result is true. An untyped name
        // with no MAX on the path gives false.
        return crossedMaxDefinition
            && TSqlTypeSolver.Instance.GetType(current, getSymbol, null) is null;
    }

    internal static TSqlDateLiteralDecision Decide(SqlExpr bound, TSqlDateOperand operand, TSqlDateformatSession session)
    {
        // Only string literals against a resolved operand go further; sessions other than Default,
        // Unknown and NarrowedUnknown fall to the set-order rules.
        if (operand == TSqlDateOperand.Unresolved || !IsCandidateBound(bound, out var literal))
        {
            return TSqlDateLiteralDecision.NoAction;
        }

        var text = literal.GetLiteral();
        // keepsOrderForLeadingYear is passed as true only for Datetime and SmallDateTime operands.
        var reading = TSqlDateLiteralFormat.Read(text, session, keepsOrderForLeadingYear: operand == TSqlDateOperand.LegacyDatetime);
        return session switch
        {
            TSqlDateformatSession.Default => DecideUnderDefaultOrder(reading, operand, text),
            TSqlDateformatSession.Unknown => DecideUnderUnknownOrder(reading, operand, text),
            TSqlDateformatSession.NarrowedUnknown => DecideUnderNarrowedUnknownOrder(reading, operand, text),
            _ => DecideUnderSetOrder(reading, operand, text),
        };
    }

    // Under dateformat mdy a slash date is month-first and nothing in the source text can say
    // otherwise, so every slash reading's meaning needs the order write-out bakes in.
    private static TSqlDateLiteralDecision DecideUnderDefaultOrder(
        TSqlDateLiteralInterpretation reading, TSqlDateOperand operand, string text)
    {
        var convertible = operand != TSqlDateOperand.Unresolved;
        switch (reading.Kind)
        {
            case TSqlDateLiteralKind.Reformattable when convertible:
                // A reformattable reading is rewritten only when the automatic reading differs and
                // ISO text exists; otherwise nothing changes.
                return reading.AutoReadsItAlike || reading.IsoText is null
                    ? TSqlDateLiteralDecision.NoAction
                    : Reformat(TSqlDateLiteralAction.Reformat, reading.IsoText, reading, text);
            case TSqlDateLiteralKind.Reformattable:
                return reading.AutoReadsItAlike
                    ? TSqlDateLiteralDecision.NoAction
                    : new(TSqlDateLiteralAction.Mark, text);
            case TSqlDateLiteralKind.Ambiguous when convertible:
                return new(TSqlDateLiteralAction.Mark, text);
            case TSqlDateLiteralKind.Unaffected when convertible:
                // Month-name text such as 'March 5, 2024' is flagged as breaking; other unaffected
                // text is left alone.
                return MonthNameDate.IsMatch(text)
                    ? new(TSqlDateLiteralAction.Mark, text, Breaks: true)
                    : TSqlDateLiteralDecision.NoAction;
            default:
                return TSqlDateLiteralDecision.NoAction;
        }
    }

    // Every reading's meaning turns on SET DATEFORMAT here.
    private static TSqlDateLiteralDecision DecideUnderSetOrder(
        TSqlDateLiteralInterpretation reading, TSqlDateOperand operand, string text)
    {
        switch (operand)
        {
            case TSqlDateOperand.Date:
                // A time-of-day makes the literal worthless as a DATE; say that, and leave the
                // text alone.
                var dateOnly = reading.Kind == TSqlDateLiteralKind.Reformattable && reading.TimeText.Length == 0;
                // Example: a date-only reformattable reading becomes TO_DATE('<date text>',
                // 'YYYY-MM-DD'); a reading with a time part, or one that is not reformattable, is
                // only flagged as breaking.
                return dateOnly && reading.DateText is { } isoDate
                    ? Reformat(TSqlDateLiteralAction.ReformatAsDate, isoDate, reading, text)
                    : new(TSqlDateLiteralAction.Mark, text, Breaks: true);
            case TSqlDateOperand.LegacyDatetime:
            case TSqlDateOperand.IsoDatetime:
                return reading.Kind switch
                {
                    TSqlDateLiteralKind.Reformattable when reading.IsoText is { } isoText =>
                        Reformat(TSqlDateLiteralAction.Reformat, isoText, reading, text),
                    TSqlDateLiteralKind.Ambiguous => new(TSqlDateLiteralAction.Mark, text),
                    _ => TSqlDateLiteralDecision.NoAction,
                };
            default:
                // For NotDate, OtherDatetime or any other operand, reformattable text is only
                // flagged, never rewritten.
                return reading.Kind == TSqlDateLiteralKind.Reformattable
                    ? new(TSqlDateLiteralAction.Mark, text)
                    : TSqlDateLiteralDecision.NoAction;
        }
    }

    // Whatever an unknown statement does with the literal is that statement's problem; what
    // matters is that the literal means what it meant in SQL Server.
    private static TSqlDateLiteralDecision DecideUnderUnknownOrder(
        TSqlDateLiteralInterpretation reading, TSqlDateOperand operand, string text)
    {
        // Year-first, year-last and two-digit-year shapes depend on the unknown order, so they are
        // flagged even when not reformattable; this path never rewrites.
        var dateOrder = reading.Shape is TSqlDateLiteralShape.YearFirst or TSqlDateLiteralShape.YearLast or TSqlDateLiteralShape.TwoDigitYear;
        if (dateOrder || reading.Kind == TSqlDateLiteralKind.Reformattable)
        {
            return new(TSqlDateLiteralAction.Mark, text);
        }

        // Ambiguous readings are flagged for Date, legacy, ISO and NotDate operands, but not for
        // OtherDatetime.
        return reading.Kind == TSqlDateLiteralKind.Ambiguous
            && operand is not (TSqlDateOperand.Unresolved or TSqlDateOperand.OtherDatetime)
            ? new(TSqlDateLiteralAction.Mark, text)
            : TSqlDateLiteralDecision.NoAction;
    }

    // A DATE operand whose literal is not slash-separated is marked as breaking; everything else
    // is decided as under an unknown order.
    private static TSqlDateLiteralDecision DecideUnderNarrowedUnknownOrder(
        TSqlDateLiteralInterpretation reading, TSqlDateOperand operand, string text) =>
        operand == TSqlDateOperand.Date && reading.Separator != '/'
            ? new(TSqlDateLiteralAction.Mark, text, Breaks: true)
            : DecideUnderUnknownOrder(reading, operand, text);

    private static TSqlDateLiteralDecision Reformat(
        TSqlDateLiteralAction action, string text, TSqlDateLiteralInterpretation reading, string source) =>
        new(action, text, UsesTwoDigitYearCutoff: reading.Shape is TSqlDateLiteralShape.SixDigitPacked or TSqlDateLiteralShape.TwoDigitYear,
            DependsOnDateOrder: ReadingDependsOnDateOrder(reading, source));

    // The rewritten text has no slash for an enclosing statement to misread later, so the baked
    // reading is the only trace write-out-time dateformat assumptions leave behind.
    private static bool ReadingDependsOnDateOrder(TSqlDateLiteralInterpretation reading, string source)
    {
        // Year-last and two-digit-year readings always count as order-dependent.
        if (reading.Shape is TSqlDateLiteralShape.YearLast or TSqlDateLiteralShape.TwoDigitYear)
        {
            return true;
        }

        // Only a separated year-first reading with full ISO date text of at least ten characters
        // gets the field comparison below.
        if (reading.Shape != TSqlDateLiteralShape.YearFirst || reading.Separator == '\0'
            || reading.DateText is not { Length: >= 10 } isoDate)
        {
            return false;
        }

        var numeric = source.Split(reading.Separator);
        if (numeric.Length < 3)
        {
            return false;
        }

        // The third field keeps only the text before the first space, dropping any time.
        // NumberStyles.None rejects signs and whitespace, so an unparsable field yields false.
        var tail = numeric[2].Split(' ')[0];
        if (!int.TryParse(numeric[1], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out var second)
            || !int.TryParse(tail, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out var third))
        {
            return false;
        }

        // Example: source '2024/03/05' read as '2024-05-03' compares "05" with "03" and returns
        // true; read as '2024-03-05' both fields match and it returns false.
        return isoDate.Substring(5, 2) != second.ToString("00", System.Globalization.CultureInfo.InvariantCulture)
            || isoDate.Substring(8, 2) != third.ToString("00", System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Mark and NoAction return the bound unchanged; Text must be set for both reformat actions.
    /// </summary>
    internal static SqlExpr Apply(SqlExpr bound, TSqlDateLiteralDecision decision) =>
        decision.Action switch
        {
            TSqlDateLiteralAction.Reformat => Sql.LiteralExpr(decision.Text!),
            TSqlDateLiteralAction.ReformatAsDate => Sql.FunctionExpr(
                Sql.SingleNameExpr("TO_DATE"),
                Sql.ArgumentList(
                    Sql.Argument(Sql.LiteralExpr(decision.Text!)),
                    Sql.Argument(Sql.LiteralExpr(IsoDateMask)))),
            _ => bound,
        };

    internal static void Mark(
        IEwiProcessor ewiProcessor,
        ICompound converted,
        TSqlToSnowContext ctx,
        params TSqlDateLiteralDecision[] decisions)
    {
        // The cutoff warning is added at most once for the whole set, however many decisions carry
        // the flag.
        var usesTwoDigitYearCutoff = false;
        foreach (var decision in decisions)
        {
            usesTwoDigitYearCutoff |= decision.UsesTwoDigitYearCutoff;
            if (decision.Action == TSqlDateLiteralAction.Mark)
            {
                var message = decision.Breaks ? IssueName.DateFormattingDependsOnSessionBreaking : IssueName.DateFormattingDependsOnSession;
                // Each Mark decision gets its own back-positioned comment carrying the literal
                // text; Breaks selects the breaking variant.
                ewiProcessor.AddEwiDecoration(converted, ctx, message, CommentPos.Back, [decision.Text!]);
            }
        }
        if (usesTwoDigitYearCutoff)
        {
            ewiProcessor.AddEwiDecoration(converted, ctx, IssueName.DateLiteralCutoffAssumesSqlServer, CommentPos.Front);
        }
        if (BakesCreationDateformat(ctx, decisions))
        {
            ewiProcessor.AddEwiDecoration(converted, ctx, IssueName.DateliteralAssumesCreationDateformat, CommentPos.Front);
        }
    }

    // The enclosing persisted item's batch can carry a `SET DATEFORMAT` that Snowflake never
    // applies, so a baked reading that depends on the date order is flagged when it sits inside
    // a view, function or procedure, a check constraint, or a computed column.
    private static bool BakesCreationDateformat(TSqlToSnowContext ctx, TSqlDateLiteralDecision[] decisions)
    {
        var bakesATranslatedOrder = false;
        foreach (var decision in decisions)
        {
            // Only reformatting decisions that depend on date order count here, since Mark
            // decisions already carry their own issue.
            if (decision.DependsOnDateOrder && decision.Action is TSqlDateLiteralAction.Reformat or TSqlDateLiteralAction.ReformatAsDate)
            {
                bakesATranslatedOrder = true;
                break;
            }
        }
        if (!bakesATranslatedOrder)
        {
            return false;
        }

        // Any enclosing parent of the listed kinds is enough to raise the warning.
        foreach (var scope in ctx.GetParents())
        {
            if (scope is SqlCreateView or SqlCreateFunction or SqlCreateProcedure
                or SqlCheckConstraintDefinition or SqlCheckColumnConstraint or TSqlAsExpressionColumnOption)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Matches the whole text case-insensitively, e.g. 'Sept. 5, 2024' or 'march 05 2024'; a
    /// four-digit year is required, so 'Mar 5 24' does not match.
    /// </summary>
    private static readonly Regex MonthNameDate = new(
        @"^(?:Jan|Feb|Mar|Apr|May|Jun|Jul|Aug|Sep|Sept|Oct|Nov|Dec)[a-z]*\.?\s+\d{1,2},?\s+\d{4}$",
        RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
}
