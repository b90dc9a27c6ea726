/*
 * Finds interval day-to-second variables in a created procedure whose every use fits a few
 * recognized shapes, and decorates them and those uses through OraDecorations. EnterNodeLogic
 * first collects candidate declarations. It then walks all descendant compounds once:
 * RecordAccumulation, RecordToChar and the null-predicate case mark identifier nodes as recognized
 * and queue deferred decorations on each Candidate. A final pass gathers every identifier spelled
 * like a candidate. Only candidates with no unrecognized spelling get their declaration marked and
 * their queued decorations applied, so a partly matched variable leaves the tree untouched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    /// <summary>
    /// Exported under the "PreProcessContract" contract as an IExtensibleAstDelegate, and visited
    /// once per SqlCreateProcedure node.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraIntervalDayToSecondVariablePreProcess
        : BaseSearchAstDelegate<SqlCreateProcedure, OraPreprocessContext>
    {
        protected override bool IsApplicable(
            SqlCreateProcedure node,
            OraPreprocessContext ctx)
        {
            // The rule runs only when the context says the procedure is being migrated to Snow
            // script; otherwise EnterNodeLogic is never reached.
            return ctx.ShouldMigrateToSnowScript;
        }

        protected override void EnterNodeLogic(
            SqlCreateProcedure node,
            OraPreprocessContext ctx)
        {
            // The descendants are materialized once because they are walked several times: for
            // candidates, the parent map, timestamp variables and the pattern pass.
            List<Compound> compounds = node.DescendentCompounds().ToList();
            Dictionary<string, Candidate> candidates = CollectCandidates(compounds);

            // Even when candidates exist, the whole procedure is skipped if any descendant is an
            // OraPlRoutineElement or OraPlSqlDeclaration.
            if (candidates.Count == 0 ||
                compounds.Any(compound =>
                    compound is OraPlRoutineElement ||
                    compound is OraPlSqlDeclaration))
            {
                return;
            }

            // Built only after the early return, since only RecordToChar needs parents to classify
            // where a TO_CHAR call sits.
            Dictionary<Compound, Compound> parents = BuildParentMap(node, compounds);
            HashSet<string> timestampVariables =
                CollectTimestampVariables(compounds);

            foreach (Compound compound in compounds)
            {
                switch (compound)
                {
                    // An assignment is recognized only in the accumulation shape target := target
                    // + timestamp - timestamp; any other assignment to a candidate leaves its
                    // identifiers unrecognized.
                    case OraPlAssignmentStatement assignment:
                        RecordAccumulation(assignment, candidates, timestampVariables);
                        break;

                    case SqlFunctionExpr call:
                        RecordToChar(call, candidates, parents);
                        break;

                    // A bare `v IS NULL` style test on a candidate counts as a recognized use and
                    // queues no decoration.
                    case SqlNullPredicate { RowValuePredicand: SqlSingleNameExpr reference }:
                        Candidate referencedCandidate =
                            FindCandidate(candidates, reference);
                        if (referencedCandidate is not null)
                        {
                            referencedCandidate.Recognized.Add(reference.Name);
                        }
                        break;
                }
            }

            // Every identifier whose unquoted text matches a candidate name is collected,
            // including ones in contexts the pass above did not recognize; these are what the
            // subset test checks.
            foreach (SqlIdent ident in node.Descendants().OfType<SqlIdent>())
            {
                if (candidates.TryGetValue(
                    OraIdentifierUtils.Unquote(ident.Text),
                    out Candidate? candidate))
                {
                    candidate.Spellings.Add(ident);
                }
            }

            // A candidate qualifies only when each collected identifier node was also recorded as
            // recognized, compared by reference, so one unrecognized use anywhere disqualifies it.
            foreach (Candidate candidate in candidates.Values.Where(candidate =>
                candidate.Spellings.IsSubsetOf(candidate.Recognized)))
            {
                OraDecorations.MarkIntervalSecondsVariable(
                    candidate.Declaration,
                    ctx.ItemInstance);
                // Deferred decorations run in the order they were recorded, after the declaration
                // itself is marked.
                foreach (var decoration in candidate.Decorations)
                {
                    decoration(ctx.ItemInstance);
                }
            }
        }

        private static Dictionary<string, Candidate> CollectCandidates(
            List<Compound> compounds)
        {
            // Keys are the declared names, compared case-insensitively, matching the lookups in
            // FindCandidate and the identifier pass.
            Dictionary<string, Candidate> candidates = new(StringComparer.OrdinalIgnoreCase);

            foreach (OraPlVariableDeclaration declaration in compounds.OfType<OraPlVariableDeclaration>())
            {
                // A declaration is kept only if it declares one unquoted simple name, has no NOT
                // NULL, and the reader can get both precisions and an initial seconds value; any
                // failing check skips it.
                if (declaration.VariablesNames.Names.Count != 1 ||
                    declaration.VariablesNames.Names.First is not SqlSimpleName { Name: { } name } ||
                    name.Text.Contains('"') ||
                    declaration.NotNull.HasValue ||
                    !OraIntervalDayToSecondDeclarationReader.TryGetPrecisions(
                        declaration,
                        out int leadingPrecision,
                        out int fractionalPrecision) ||
                    !OraIntervalDayToSecondDeclarationReader.TryGetInitialSeconds(
                        declaration,
                        leadingPrecision,
                        fractionalPrecision,
                        out _))
                {
                    continue;
                }

                Candidate candidate = new(declaration, leadingPrecision, fractionalPrecision);
                // The declaration's own name identifier is recognized up front so it does not
                // block the subset test.
                candidate.Recognized.Add(name);
                // TryAdd keeps the first declaration of a repeated name; later ones are ignored as
                // candidates.
                candidates.TryAdd(name.Text, candidate);
            }

            return candidates;
        }

        private static Dictionary<Compound, Compound> BuildParentMap(
            SqlCreateProcedure procedure,
            List<Compound> compounds)
        {
            // Reference equality keeps structurally equal nodes at different places distinct; the
            // procedure is prepended so its direct children map to it, and a child met twice keeps
            // its last owner.
            Dictionary<Compound, Compound> parents = new(
                ReferenceEqualityComparer.Instance);
            foreach (Compound owner in compounds.Prepend(procedure))
            {
                foreach (Compound child in owner.Children())
                {
                    parents[child] = owner;
                }
            }

            return parents;
        }

        private static HashSet<string> CollectTimestampVariables(
            List<Compound> compounds)
        {
            // Counts, case-insensitively after unquoting, how often each name is declared as a
            // local variable or a named parameter.
            Dictionary<string, int> declarationCounts = compounds
                .OfType<SqlLocalVariableDeclare>()
                .SelectMany(declaration => declaration.VariablesNames.Names)
                .Select(name => OraIdentifierUtils.Unquote(name.GetName()))
                .Concat(compounds.OfType<SqlParameterDeclaration>()
                    .Where(parameter => parameter.Name.HasValue)
                    .Select(parameter => OraIdentifierUtils.Unquote(parameter.Name.Value.GetName())))
                .GroupBy(name => name, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(
                    group => group.Key,
                    group => group.Count(),
                    StringComparer.OrdinalIgnoreCase);
            HashSet<string> timestampVariables = new(StringComparer.OrdinalIgnoreCase);

            foreach (OraPlVariableDeclaration declaration in compounds.OfType<OraPlVariableDeclaration>())
            {
                // Only single-name declarations whose type is an attribute reference resolving to
                // TIMESTAMP are considered.
                if (declaration.VariablesNames.Names.Count != 1 ||
                    declaration.DataType.Value is not OraPlDataTypeAttributeRef { DataType.Value: SqlType.Timestamp })
                {
                    continue;
                }

                string name = OraIdentifierUtils.Unquote(
                    declaration.VariablesNames.Names.First.GetName());
                // A name counts as a timestamp variable only when it is declared exactly once, so
                // a reused or shadowed name is excluded.
                if (declarationCounts.TryGetValue(name, out int count) && count == 1)
                {
                    timestampVariables.Add(name);
                }
            }

            return timestampVariables;
        }

        private static void RecordAccumulation(
            OraPlAssignmentStatement assignment,
            Dictionary<string, Candidate> candidates,
            HashSet<string> timestampVariables)
        {
            // Matches `v := v + a - b`: the minus's left side must be a plus whose left operand
            // names the same variable as the target, and both a and b must be timestamp operands;
            // any mismatch returns with nothing recorded.
            if (assignment.AssigmentTarget is not OraPlExpressionTarget { Expr: SqlSingleNameExpr target } ||
                FindCandidate(candidates, target) is not Candidate candidate ||
                assignment.Expression is not SqlMinus
                {
                    Left: SqlPlus { Left: SqlSingleNameExpr source } addition,
                    Right: var subtractedTimestamp
                } subtraction ||
                !source.GetName().Equals(target.GetName(), StringComparison.OrdinalIgnoreCase) ||
                !IsTimestampOperand(addition.Right, timestampVariables, candidates) ||
                !IsTimestampOperand(subtractedTimestamp, timestampVariables, candidates))
            {
                return;
            }

            // Both the target and the source identifier of the expression are recognized, since
            // each is a separate node the identifier pass will collect.
            candidate.Recognized.Add(target.Name);
            candidate.Recognized.Add(source.Name);
            candidate.Decorations.Add(instance =>
                OraDecorations.MarkIntervalSecondsTimestampAddition(addition, instance));
            // The subtraction receives the candidate's declared precisions, captured now and
            // applied only if the candidate qualifies.
            candidate.Decorations.Add(instance =>
                OraDecorations.SetIntervalSecondsPrecision(
                    subtraction,
                    instance,
                    candidate.LeadingPrecision,
                    candidate.FractionalPrecision));
        }

        /// <summary>
        /// Three alternatives, since &amp;&amp; binds tighter than ||: a zone-free timestamp
        /// literal, a uniquely declared timestamp variable, or LOCALTIMESTAMP when no candidate
        /// variable shadows that name.
        /// </summary>
        private static bool IsTimestampOperand(
            SqlExpr operand,
            HashSet<string> timestampVariables,
            Dictionary<string, Candidate> candidates) =>
            operand is SqlTimestampLiteral { Literal.Text: var text } &&
                TimestampWithoutZoneLiteral.IsMatch(text) ||
            operand is SqlSingleNameExpr name && timestampVariables.Contains(name.GetName()) ||
            operand is SqlSingleNameExpr timestamp &&
                timestamp.GetName().Equals("LOCALTIMESTAMP", StringComparison.OrdinalIgnoreCase) &&
                FindCandidate(candidates, timestamp) is null;

        /// <summary>
        /// The quotes are part of the matched text: four-digit year, two-digit date and time
        /// fields, and an optional one to nine fractional digits, with nothing after them such as a
        /// zone.
        /// </summary>
        private static readonly Regex TimestampWithoutZoneLiteral = new(
            @"^'\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}(\.\d{1,9})?'$",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        private static void RecordToChar(
            SqlFunctionExpr call,
            Dictionary<string, Candidate> candidates,
            Dictionary<Compound, Compound> parents)
        {
            // Only TO_CHAR called with exactly one regular argument that names a candidate is
            // considered, and only where GetToCharContext can classify the call.
            if (call.Name is not SqlSingleNameExpr functionName ||
                !functionName.GetName().Equals("TO_CHAR", StringComparison.OrdinalIgnoreCase) ||
                call.ArgumentList.Arguments.Count != 1 ||
                call.ArgumentList.Arguments.First.ToRegularArgument()?.Expr is not SqlSingleNameExpr reference ||
                FindCandidate(candidates, reference) is not Candidate candidate ||
                GetToCharContext(call, parents, out SqlInsertValuesConstructor? insertValues) is not { } context)
            {
                return;
            }

            (int dayDigits, int fractionDigits) =
                context == ToCharContext.SqlStatement
                    ? (9, 9)
                    : (candidate.LeadingPrecision, candidate.FractionalPrecision);
            candidate.Recognized.Add(reference.Name);
            candidate.Decorations.Add(instance =>
                OraDecorations.SetIntervalSecondsPrecision(
                    call,
                    instance,
                    dayDigits,
                    fractionDigits));
            // When the call sits in a qualifying VALUES row of an INSERT, that row is decorated as
            // well.
            if (insertValues is not null)
            {
                candidate.Decorations.Add(instance =>
                    OraDecorations.MarkIntervalSecondsTextInValues(
                        insertValues,
                        instance));
            }
        }

        private enum ToCharContext
        {
            PlSqlExpression,
            SqlStatement
        }

        /// <summary>
        /// Walks ancestors upward from the call. Before a context is chosen it remembers the first
        /// SELECT body and a qualifying VALUES row, and rejects unsupported statements. After a
        /// context is chosen it only checks that no FORALL or DML lies further up. Returns null
        /// when nothing decides it.
        /// </summary>
        private static ToCharContext? GetToCharContext(
            SqlFunctionExpr call,
            Dictionary<Compound, Compound> parents,
            out SqlInsertValuesConstructor? insertValues)
        {
            insertValues = null;
            SqlSelectBody? selectedBody = null;
            ToCharContext? context = null;
            for (Compound? current = parents.GetValueOrDefault(call);
                current is not null;
                current = parents.GetValueOrDefault(current))
            {
                // Once classified, any enclosing FORALL or DML rejects the call; other ancestors
                // are skipped up to the root.
                if (context is not null)
                {
                    if (current is OraPlForAllStatement or ISqlDml)
                    {
                        return null;
                    }

                    continue;
                }

                switch (current)
                {
                    case SqlSelectBody selectBody:
                        // ??= keeps the innermost SELECT body, which is the one the INTO check
                        // below inspects.
                        selectedBody ??= selectBody;
                        break;
                    // A VALUES row qualifies only with no RETURNING, USING or override clause and
                    // no DEFAULT item; one that fails falls through to the next case and rejects
                    // the call.
                    case OraInsertValuesConstructor
                    {
                        ReturningClause.HasValue: false,
                        UsingClause.HasValue: false,
                        OverrideClause.HasValue: false
                    } insertValuesCandidate when IsSelectListRow(insertValuesCandidate):
                        insertValues = insertValuesCandidate;
                        break;
                    case SqlInsertValuesConstructor:
                        return null;
                    // An INSERT counts as SQL context only if a qualifying VALUES row was seen
                    // below it; otherwise the later INSERT case returns null.
                    case SqlInsertStatement when insertValues is not null:
                        context = ToCharContext.SqlStatement;
                        break;
                    // A SELECT counts only when its innermost body has an INTO, e.g. `SELECT
                    // TO_CHAR(v) INTO x FROM dual`.
                    case SqlSelect when
                        selectedBody is not null &&
                        HasIntoClause(selectedBody):
                        context = ToCharContext.SqlStatement;
                        break;
                    case SqlInsertStatement or SqlSelect:
                        return null;
                    // If an assignment or procedure call is the first deciding ancestor, the call
                    // is classified as a PL/SQL expression and uses the declared precisions.
                    case OraPlAssignmentStatement or OraPlProcedureCall:
                        context = ToCharContext.PlSqlExpression;
                        break;
                    // Any other DML or statement reached before a context is chosen makes the call
                    // unsupported.
                    case ISqlDml or SqlStat:
                        return null;
                }
            }

            return context;
        }

        private static bool IsSelectListRow(SqlInsertValuesConstructor values) =>
            values.TableValueConstructor.All(item => item is not SqlDefaultKeywordExpr);

        private static bool HasIntoClause(SqlSelectBody body) =>
            body.SelectBodyClauses.OfType<SqlInto>().Any() ||
            body.StartOptions.OfType<SqlInto>().Any();

        private static Candidate? FindCandidate(
            Dictionary<string, Candidate> candidates,
            SqlSingleNameExpr reference) =>
            candidates.GetValueOrDefault(
                OraIdentifierUtils.Unquote(reference.GetName()));

        /// <summary>
        /// Per-variable state: Spellings holds every identifier node using the name, Recognized
        /// those found in accepted shapes, and Decorations the actions applied only if Spellings is
        /// a subset of Recognized.
        /// </summary>
        private sealed class Candidate
        {
            public HashSet<SqlIdent> Spellings { get; } =
                new(ReferenceEqualityComparer.Instance);
            public HashSet<SqlIdent> Recognized { get; } =
                new(ReferenceEqualityComparer.Instance);
            public List<Action<IDecorable>> Decorations { get; } = [];

            public Candidate(
                OraPlVariableDeclaration declaration,
                int leadingPrecision,
                int fractionalPrecision)
            {
                Declaration = declaration;
                LeadingPrecision = leadingPrecision;
                FractionalPrecision = fractionalPrecision;
            }

            public OraPlVariableDeclaration Declaration { get; }

            public int LeadingPrecision { get; }

            public int FractionalPrecision { get; }
        }
    }
}
