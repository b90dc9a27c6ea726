/*
 * Decides how a single RECORD-typed local variable in a procedure or function can be lowered. The
 * possible outcomes are: drop it, turn it into a resultset, rewrite its dynamic FOR loop, capture
 * one field for an exception handler, or decline. Classify first finds the query FOR loops that
 * bind the record's name. It then checks, in order, for nested binding loops, the handler-capture
 * shape, whether every reference stays in the declaration and loop bodies, and what kind of query
 * feeds each loop. Names match by their first dot-separated part with double quotes removed,
 * compared case-insensitively. "Is this occurrence allowed" is answered by membership in hash sets
 * of AST nodes collected through DescendentCompounds.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.PgToSnow;

public static class PgRecordUsageClassifier
{
    /// <summary>
    /// Does not analyse anything itself; it returns the kind already stored on the node for this
    /// item instance, or Unclassified when the feature is off.
    /// </summary>
    public static PgRecordUsageKind ClassificationOf(ICompound node, PgToSnowContext ctx)
    {
        if (!IsEnabledFor(ctx))
        {
            return PgRecordUsageKind.Unclassified;
        }

        return PgDecorations.GetRecordUsageKind(node, ctx.ItemInstance);
    }

    /// <summary>
    /// Both conditions must hold; the source language comparison ignores case, so "redshift" also
    /// enables classification.
    /// </summary>
    public static bool IsEnabledFor(PgToSnowContext ctx)
    {
        return ctx.ShouldMigrateToSnowScript
               && string.Equals(ctx.SourceLanguage, "RedShift", System.StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Outputs are reset first so early Decline returns hand back empty strings and lists. The
    /// order matters: an unused record is Elide before any loop analysis, and the handler-capture
    /// shape is tried before the stricter confinement check, which would reject its handler
    /// references.
    /// </summary>
    public static PgRecordUsageKind Classify(SqlLocalVariableDeclare declaration, ICompound routine, out List<SqlForStatement> bindingLoops, out string field, out string captureName, out List<SqlQualifiedNameExpr> qualifiedReferences)
    {
        bindingLoops = new List<SqlForStatement>();
        field = string.Empty;
        captureName = string.Empty;
        qualifiedReferences = new List<SqlQualifiedNameExpr>();

        var declaredNames = declaration.VariablesNames.Names.ToList();
        // A declaration naming several variables at once is not lowered.
        if (declaredNames.Count != 1)
        {
            return PgRecordUsageKind.Decline;
        }

        var recordName = SimpleNameOf(declaredNames[0]);
        if (string.IsNullOrEmpty(recordName))
        {
            return PgRecordUsageKind.Decline;
        }

        // Loops anywhere in the routine count, but only query FOR loops whose single loop variable
        // is this record name.
        bindingLoops = routine.DescendentCompounds(false)
            .OfType<SqlForStatement>()
            .Where(loop => BindsName(loop, recordName))
            .ToList();

        // With no binding loop, a record named only in its declaration is unused and can be
        // dropped. Otherwise it becomes a resultset only when every other occurrence is a
        // whole-record write.
        if (bindingLoops.Count == 0)
        {
            if (!HasReferenceOutsideDeclaration(declaration, routine, recordName))
            {
                return PgRecordUsageKind.Elide;
            }

            return IsStandaloneResultsetPopulate(declaration, routine, recordName)
                ? PgRecordUsageKind.AsResultset
                : PgRecordUsageKind.Decline;
        }

        // A binding loop inside another binding loop reuses the same record, so declining avoids
        // lowering the two loops independently.
        if (HasNestedBindingPair(bindingLoops))
        {
            return PgRecordUsageKind.Decline;
        }

        // Try the handler-capture shape before running the generic read-only loop analysis.
        if (TryGetHandlerCapture(declaration, routine, bindingLoops, recordName, out field, out captureName, out qualifiedReferences))
        {
            return PgRecordUsageKind.CaptureHandlerField;
        }

        // TryGetHandlerCapture fills this list even when it fails, so it is cleared before the
        // generic path.
        qualifiedReferences = new List<SqlQualifiedNameExpr>();

        // The declared record must be confined: its name occurs only in the declaration,
        // the binding loops and their bodies, and never as a write target.
        var bodyNodes = CollectBodyNodes(bindingLoops);
        if (!AllReferencesAreConfinedReads(declaration, routine, bindingLoops, bodyNodes, recordName))
        {
            return PgRecordUsageKind.Decline;
        }

        // Each loop clears one flag. Example: one SELECT loop and one EXECUTE loop clear both
        // flags and end in Decline; all SELECT loops give Elide, and all EXECUTE loops give
        // DynamicFor.
        var allSelectLoops = true;
        var allExecuteLoops = true;
        foreach (var loop in bindingLoops)
        {
            var rowSource = RowSourceOf(loop);
            if (rowSource is ISqlSetQuery && rowSource is not SqlExecute)
            {
                allExecuteLoops = false;
            }
            else if (rowSource is SqlExecute)
            {
                allSelectLoops = false;
            }
            else
            {
                // A row source that is neither a set query nor an EXECUTE, including null, makes
                // the whole record undecidable.
                return PgRecordUsageKind.Decline;
            }
        }

        if (allSelectLoops)
        {
            return PgRecordUsageKind.Elide;
        }

        if (allExecuteLoops)
        {
            return PgRecordUsageKind.DynamicFor;
        }

        return PgRecordUsageKind.Decline;
    }

    public static bool TryGetHandlerCapture(SqlLocalVariableDeclare declaration, ICompound routine, List<SqlForStatement> bindingLoops, string recordName, out string field, out string captureName, out List<SqlQualifiedNameExpr> qualifiedReferences)
    {
        field = string.Empty;
        captureName = string.Empty;
        qualifiedReferences = new List<SqlQualifiedNameExpr>();
        // The pattern parses as (not ISqlSetQuery) or SqlExecute, so capture needs exactly one
        // loop fed by a non-EXECUTE set query.
        if (bindingLoops.Count != 1 || RowSourceOf(bindingLoops[0]) is not ISqlSetQuery or SqlExecute)
        {
            return false;
        }

        var bodyNodes = CollectBodyNodes(bindingLoops);
        if (HasWriteTo(bodyNodes, recordName))
        {
            return false;
        }

        // The name list node itself is added because the name occurrence scan can yield it as well
        // as its descendants.
        var declarationNames = new HashSet<ICompound>(declaration.VariablesNames.DescendentCompounds(false));
        var bindingNames = new HashSet<ICompound>(bindingLoops[0].NameList.DescendentCompounds(false)) { bindingLoops[0].NameList };
        var handlerNodes = HandlerNodesIn(routine);
        var recordReferences = routine.DescendentCompounds(false)
            .OfType<SqlQualifiedNameExpr>()
            .Where(qualified => NamesMatch(SimpleNameOf(qualified), recordName))
            .ToList();
        // The list is exposed before validation, so a failed attempt still leaves it populated.
        qualifiedReferences = recordReferences;
        // Parts of a qualified reference, such as the rec in rec.id, are excluded from the later
        // bare-name scan.
        var qualifiedParts = new HashSet<ICompound>(recordReferences.SelectMany(qualified => qualified.DescendentCompounds(false)));
        // Every qualified reference outside the declaration and loop must sit in an exception
        // handler and use one unquoted field. Example: rec.id in two handlers yields field "id";
        // rec.id with rec.code fails.
        foreach (var occurrence in recordReferences)
        {
            if (declarationNames.Contains(occurrence) || bindingNames.Contains(occurrence) || bodyNodes.Contains(occurrence))
            {
                continue;
            }

            if (!handlerNodes.Contains(occurrence))
            {
                return false;
            }

            var fullName = occurrence.Right.GetName(NameFormat.FullyQualified) ?? string.Empty;
            var fieldName = occurrence.Right.GetName(NameFormat.Simple) ?? string.Empty;
            if (string.IsNullOrEmpty(fieldName) || fullName.Contains('"'))
            {
                return false;
            }

            if (string.IsNullOrEmpty(field))
            {
                field = fieldName;
            }
            else if (!NamesMatch(field, fieldName))
            {
                return false;
            }
        }

        // Any remaining bare use, such as passing rec whole inside a handler, cannot be replaced
        // by a single scalar.
        if (NameOccurrencesIn(routine).Any(occurrence =>
                NamesMatch(SimpleNameOf(occurrence), recordName)
                && !declarationNames.Contains(occurrence)
                && !bindingNames.Contains(occurrence)
                && !bodyNodes.Contains(occurrence)
                && !recordReferences.Contains(occurrence)
                && !qualifiedParts.Contains(occurrence)))
        {
            return false;
        }

        // No handler reference means there is nothing to capture, so this is not the capture
        // shape.
        if (string.IsNullOrEmpty(field))
        {
            return false;
        }

        captureName = CaptureNameFor(field, routine);
        return true;
    }

    /// <summary>
    /// Returns baseName if free; otherwise it tries baseName_2 upward. Example: taken
    /// {"id_value","id_value_2"} gives ceiling 3 and returns id_value_3.
    /// </summary>
    public static string UniqueScalarName(string baseName, IReadOnlySet<string> sourceOwnedNames)
    {
        if (!sourceOwnedNames.Contains(baseName))
        {
            return baseName;
        }

        // The loop checks Count candidates, while at most Count minus one suffixed names can
        // already be taken, so the search finds a free one.
        var ceiling = sourceOwnedNames.Count + 1;
        for (var suffix = 2; suffix <= ceiling; suffix++)
        {
            var candidate = $"{baseName}_{suffix}";
            if (!sourceOwnedNames.Contains(candidate))
            {
                return candidate;
            }
        }

        return $"{baseName}_{ceiling + 1}";
    }

    private static string CaptureNameFor(string field, ICompound routine)
    {
        // Example: field "id" becomes "id_value", suffixed if a parameter or local already uses
        // it.
        var baseName = field + "_value";
        return UniqueScalarName(baseName, SourceOwnedNamesIn(routine));
    }

    public static HashSet<string> SourceOwnedNamesIn(ICompound routine)
    {
        // Case-insensitive, matching how record and field names are compared elsewhere in this
        // class.
        var names = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
        foreach (var parameter in ParametersOf(routine))
        {
            var name = NameManipulationUtils.RemoveDoubleQuotes(parameter.GetParameterName());
            if (!string.IsNullOrEmpty(name))
            {
                names.Add(name);
            }
        }

        // Locals come from every declaration in the routine, including nested blocks, reduced to
        // their simple names.
        foreach (var declaration in routine.DescendentCompounds(false).OfType<SqlLocalVariableDeclare>())
        {
            foreach (var name in declaration.VariablesNames.Names)
            {
                names.Add(SimpleNameOf(name));
            }
        }

        return names;
    }

    /// <summary>
    /// Only procedures and functions with a parameter list contribute; any other routine yields no
    /// parameters.
    /// </summary>
    private static IEnumerable<SqlParameterDeclaration> ParametersOf(ICompound routine) => routine switch
    {
        SqlCreateProcedure procedure when procedure.ParameterList.HasValue => procedure.ParameterList.Value.ParametersDeclarionList,
        SqlCreateFunction function when function.ParameterList.HasValue => function.ParameterList.Value.ParametersDeclarionList,
        _ => System.Array.Empty<SqlParameterDeclaration>()
    };

    /// <summary>
    /// Only an explicit data type attribute named RECORD, in any letter case, qualifies.
    /// </summary>
    public static bool IsRecordDeclaration(SqlLocalVariableDeclare declaration)
    {
        if (!declaration.DataType.HasValue || declaration.DataType.Value is not SqlDataTypeAttribute dataType)
        {
            return false;
        }

        return string.Equals(dataType.GetTypeName(), "RECORD", System.StringComparison.OrdinalIgnoreCase);
    }

    public static bool IsLoweringCandidate(SqlLocalVariableDeclare declaration)
    {
        if (!IsRecordDeclaration(declaration))
        {
            return false;
        }

        var names = declaration.VariablesNames.Names.ToList();
        // Multi-name declarations pass here and are declined later by Classify; a single quoted
        // name is excluded.
        if (names.Count != 1)
        {
            return true;
        }

        return !(names[0].GetName(NameFormat.FullyQualified) ?? string.Empty).Contains('"');
    }

    /// <summary>
    /// Integer-range and other non-query FOR forms never bind a record, and a loop with several
    /// targets does not count.
    /// </summary>
    public static bool BindsName(SqlForStatement loop, string recordName)
    {
        if (loop.ForBody is not SqlForQueryBody)
        {
            return false;
        }

        var names = loop.NameList.Names.ToList();
        return names.Count == 1 && NamesMatch(SimpleNameOf(names[0]), recordName);
    }

    public static ISqlQuery? RowSourceOf(SqlForStatement loop) => loop.ForBody is SqlForQueryBody queryBody
        ? queryBody.CursorSpecification
        : null;

    public static string ResultsetNameFor()
    {
        return "sc_rec";
    }

    /// <summary>
    /// Handler sections themselves are included along with every node inside them, so callers can
    /// test any occurrence with one lookup.
    /// </summary>
    public static HashSet<ICompound> HandlerNodesIn(ICompound routine)
    {
        return routine.DescendentCompounds(false)
            .OfType<SqlExceptionHandlerSection>()
            .SelectMany(handler => handler.DescendentCompounds(false).Cast<ICompound>().Prepend(handler))
            .ToHashSet();
    }

    /// <summary>
    /// Takes the part before the first dot and strips quotes. Example: rec.id gives rec, so field
    /// accesses count as uses of the record.
    /// </summary>
    public static string SimpleNameOf(ISqlName name)
    {
        var full = name.GetName(NameFormat.FullyQualified) ?? string.Empty;
        var separator = full.IndexOf('.');
        if (separator >= 0)
        {
            full = full.Substring(0, separator);
        }

        return NameManipulationUtils.RemoveDoubleQuotes(full);
    }

    public static bool NamesMatch(string left, string right) => string.Equals(left, right, System.StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// True only for a function call named JSON_PARSE, in any letter case.
    /// </summary>
    public static bool IsJsonParseCall(SqlExpr? expression) => expression is SqlFunctionExpr function
                                                               && FunctionArgumentUtils.CompareFunctionName(function, "JSON_PARSE", System.StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Requires at least one whole-record write, and every non-declaration occurrence must be one
    /// of those write targets. This means the record is populated but never read.
    /// </summary>
    private static bool IsStandaloneResultsetPopulate(SqlLocalVariableDeclare declaration, ICompound routine, string recordName)
    {
        var declarationNames = new HashSet<ICompound>(declaration.VariablesNames.DescendentCompounds(false));
        var writeTargets = CollectWholeRecordWriteTargets(routine, recordName);
        if (writeTargets.Count == 0)
        {
            return false;
        }

        foreach (var occurrence in NameOccurrencesIn(routine))
        {
            if (!NamesMatch(SimpleNameOf(occurrence), recordName))
            {
                continue;
            }

            if (declarationNames.Contains(occurrence) || writeTargets.Contains(occurrence))
            {
                continue;
            }

            return false;
        }

        return true;
    }

    private static bool HasReferenceOutsideDeclaration(SqlLocalVariableDeclare declaration, ICompound routine, string recordName)
    {
        var declarationNames = new HashSet<ICompound>(declaration.VariablesNames.DescendentCompounds(false));
        return NameOccurrencesIn(routine).Any(occurrence =>
            NamesMatch(SimpleNameOf(occurrence), recordName) && !declarationNames.Contains(occurrence));
    }

    private static HashSet<ICompound> CollectWholeRecordWriteTargets(ICompound routine, string recordName)
    {
        var writeTargets = new HashSet<ICompound>();
        // Three write forms are collected: plain assignment to the bare name, other variable
        // assignments whose target is the whole record, and INTO arguments.
        foreach (var node in routine.DescendentCompounds(false))
        {
            IEnumerable<ISqlName> names = node switch
            {
                PgAssignStat assignment when IsBareName(assignment.Variable, recordName) => NameOccurrencesIn(assignment.Variable),
                ISqlVariableAssignment assignment => assignment.GetAssignedVariableNames().Where(name =>
                    NamesMatch(SimpleNameOf(name), recordName) && IsWholeRecordAssignmentTarget(assignment, name, recordName)),
                SqlInto into => into.Arguments.SelectMany(NameOccurrencesIn).Where(name => NamesMatch(SimpleNameOf(name), recordName)),
                _ => System.Linq.Enumerable.Empty<ISqlName>()
            };
            foreach (var name in names)
            {
                writeTargets.Add(name);
                // Descendants are added so the inner name nodes of a target also pass the
                // occurrence scan.
                if (name is ICompound targetCompound)
                {
                    foreach (var descendant in targetCompound.DescendentCompounds(false))
                    {
                        writeTargets.Add(descendant);
                    }
                }
            }
        }

        return writeTargets;
    }

    /// <summary>
    /// Example: rec is bare, rec.id is not because it contains a dot.
    /// </summary>
    private static bool IsBareName(SqlExpr expression, string recordName)
    {
        if (expression is not ISqlName name)
        {
            return false;
        }

        return !(name.GetName(NameFormat.FullyQualified) ?? string.Empty).Contains('.', System.StringComparison.Ordinal)
               && NamesMatch(SimpleNameOf(name), recordName);
    }

    /// <summary>
    /// Assignment forms other than PgAssignStat are accepted as whole-record writes once their name
    /// matches.
    /// </summary>
    private static bool IsWholeRecordAssignmentTarget(ISqlVariableAssignment assignment, ISqlName name, string recordName)
    {
        if (assignment is PgAssignStat pgAssignment)
        {
            return pgAssignment.Variable is ISqlName plainTarget
                   && ReferenceEquals(plainTarget, name)
                   && IsBareName(pgAssignment.Variable, recordName);
        }

        return true;
    }

    private static bool HasNestedBindingPair(List<SqlForStatement> bindingLoops)
    {
        foreach (var outer in bindingLoops)
        {
            // The outer loop is skipped explicitly because DescendentCompounds may or may not
            // include the node itself.
            if (outer.DescendentCompounds(false)
                    .OfType<SqlForStatement>()
                    .Any(candidate => !ReferenceEquals(candidate, outer) && bindingLoops.Contains(candidate)))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Only loop bodies are collected, not the loop's name list or row source query. References in
    /// the query therefore still count as outside uses.
    /// </summary>
    private static HashSet<ICompound> CollectBodyNodes(List<SqlForStatement> bindingLoops)
    {
        var bodyNodes = new HashSet<ICompound>();
        foreach (var loop in bindingLoops)
        {
            bodyNodes.Add(loop.LoopBody);
            foreach (var node in loop.LoopBody.DescendentCompounds(false))
            {
                bodyNodes.Add(node);
            }
        }

        return bodyNodes;
    }

    private static bool AllReferencesAreConfinedReads(
        SqlLocalVariableDeclare declaration,
        ICompound routine,
        List<SqlForStatement> bindingLoops,
        HashSet<ICompound> bodyNodes,
        string recordName)
    {
        var declarationNames = new HashSet<ICompound>(declaration.VariablesNames.DescendentCompounds(false));
        var bindingNames = new HashSet<ICompound>();
        foreach (var loop in bindingLoops)
        {
            foreach (var node in loop.NameList.DescendentCompounds(false))
            {
                bindingNames.Add(node);
            }

            bindingNames.Add(loop.NameList);
        }

        // Any occurrence outside the declaration, loop variables and loop bodies means the record
        // escapes the loops and cannot be elided or rewritten.
        foreach (var occurrence in NameOccurrencesIn(routine))
        {
            if (!NamesMatch(SimpleNameOf(occurrence), recordName))
            {
                continue;
            }

            if (declarationNames.Contains(occurrence) || bindingNames.Contains(occurrence) || bodyNodes.Contains(occurrence))
            {
                continue;
            }

            return false;
        }

        return !HasWriteTo(bodyNodes, recordName);
    }

    /// <summary>
    /// Field writes such as rec.id := 1 also count, because SimpleNameOf reduces the target to its
    /// first part.
    /// </summary>
    private static bool HasWriteTo(HashSet<ICompound> bodyNodes, string recordName)
    {
        foreach (var node in bodyNodes)
        {
            IEnumerable<ISqlName> targets = node switch
            {
                PgAssignStat assignment => NameOccurrencesIn(assignment.Variable),
                ISqlVariableAssignment assignment => assignment.GetAssignedVariableNames(),
                SqlInto into => into.Arguments.SelectMany(NameOccurrencesIn),
                _ => System.Linq.Enumerable.Empty<ISqlName>()
            };
            if (targets.Any(name => NamesMatch(SimpleNameOf(name), recordName)))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Yields the node itself first when it is a name, then every descendant name, lazily on each
    /// enumeration.
    /// </summary>
    public static IEnumerable<ISqlName> NameOccurrencesIn(ICompound node)
    {
        if (node is ISqlName self)
        {
            yield return self;
        }

        foreach (var descendant in node.DescendentCompounds(false).OfType<ISqlName>())
        {
            yield return descendant;
        }
    }
}
