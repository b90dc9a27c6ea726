/*
 * Turns one harvested artifact into a constraint-source state record and registers it with the
 * build context's accumulator, then adds one table per JSON source to that same accumulator. Build
 * walks the artifact's branches first, because each branch predicate is normalized and given
 * per-comparison boundaries using the column types of that same branch. It then maps every other
 * artifact section through small mapper methods. The mappers that hold expression text go through
 * the shared normalizer, so they are instance methods; the rest are static. Most absent sections
 * become empty lists. Input files, key usages, joint constraints, HTTP requests and script input
 * files stay null when absent, so consumers can tell "not harvested" apart from "harvested but
 * empty".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Builds the constraint-source section of an object: the branches whose predicates the
/// solver satisfies, with the joins, predicates, parameters, insert targets, derived
/// columns and input sources the artifact carries.
/// </summary>
/// <remarks>
/// The branch predicates are normalized to the shared <c>Expr</c> vocabulary here at
/// build time, with the boundaries of every comparison attached.
/// </remarks>
internal sealed class ConstraintSourceStateBuilder : IObjectStateBuilder
{
    /// <summary>
    /// Parses expression text into Expr or value-expression trees. It is used by the branch
    /// predicate builder and by the column-definition, insert-derivation, predicate, derived-column
    /// and column-binding mappers, which is why those mappers are not static.
    /// </summary>
    private readonly IExprNormalizer _normalizer;
    /// <summary>
    /// Consulted only in AttachBoundaries, once per non-connective node of a branch predicate.
    /// </summary>
    private readonly IBranchBoundaryCalculator _boundaryCalculator;

    /// <summary>
    /// Stores both dependencies as given, with no null checks. A null dependency only fails when
    /// the first predicate or value expression is mapped.
    /// </summary>
    public ConstraintSourceStateBuilder(
        IExprNormalizer normalizer,
        IBranchBoundaryCalculator boundaryCalculator)
    {
        _normalizer = normalizer;
        _boundaryCalculator = boundaryCalculator;
    }

    /// <summary>
    /// Reads the artifact, stem, object type, code-unit id, artifacts path and return kind from the
    /// context. It writes only through the context's accumulator: one constraint source per call,
    /// followed by any JSON source tables.
    /// </summary>
    public void Build(ObjectBuildContext context)
    {
        var artifact = context.Artifact;
        // The object name is resolved from the artifact with the context's stem, so two objects
        // built from one artifact under different stems get different names.
        var objectName = artifact.ResolvedName(context.Stem);

        // A missing branch list is treated as empty, which yields a constraint source with no
        // branches rather than a null list. The list capacity is preset to the branch count.
        var branches = artifact.Branches ?? Array.Empty<ArtifactBranch>();
        var branchStates = new List<ProcedureBranchState>(branches.Count);
        // An index loop is used instead of Select because the position is the fallback id. For
        // example, branches with ids null, 7, null get 0, 7 and 2. An explicit id that equals
        // another branch's index, such as 0 at position 1 after a null at position 0, gives two
        // branches the same id, and nothing here separates them.
        for (var index = 0; index < branches.Count; index++)
        {
            var branch = branches[index];
            branchStates.Add(new ProcedureBranchState
            {
                // The array index doubles as the identity when an artifact carries no
                // branch id.
                BranchId = branch.BranchId ?? index,
                ConstructKind = branch.ConstructKind,
                Line = branch.Line,
                PredicateText = branch.PredicateText,
                Columns = (branch.Columns ?? Array.Empty<ArtifactColumnRef>())
                    .Select(ToColumnRef)
                    .ToList(),
                Predicate = BuildBranchPredicate(branch)
            });
        }

        // The accumulator collects every state built for this code unit. The same instance is used
        // again for the JSON tables below.
        var accumulator = context.Accumulator;
        // The sections from Joins to DerivedColumnDefinitions fall back to empty lists via
        // Array.Empty. The five sections from InputFiles onward use ?. and stay null when the
        // artifact lacks them. Every list is copied with ToList, so later changes to the artifact
        // collections do not reach this state.
        var constraintSource = new TestbedConstraintSourceState
        {
            Object = objectName,
            ObjectType = context.ObjectType,
            Branches = branchStates,
            Joins = (artifact.Edges ?? Array.Empty<ArtifactEdge>()).Select(ToJoin).ToList(),
            SemiAntiJoins = (artifact.SemiAnti ?? Array.Empty<ArtifactSemiAntiJoin>()).Select(ToSemiAntiJoin).ToList(),
            Predicates = (artifact.Predicates ?? Array.Empty<ArtifactPredicate>()).Select(ToPredicate).ToList(),
            Assignments = (artifact.Assignments ?? Array.Empty<ArtifactAssignment>()).Select(ToAssignment).ToList(),
            CodeUnitId = context.CodeUnitId,
            ArtifactsPath = context.ArtifactsPath,
            ReturnKind = context.ReturnKind,
            Parameters = (artifact.Parameters ?? Array.Empty<ArtifactParameter>()).Select(ToParameter).ToList(),
            ParameterBindings = (artifact.ParameterBindings ?? Array.Empty<ArtifactParameterBinding>())
                .Select(ToParameterBinding).ToList(),
            DerivedColumns = (artifact.DerivedColumns ?? Array.Empty<string>()).ToList(),
            InsertTargets = (artifact.InsertTargets ?? Array.Empty<ArtifactInsertTarget>())
                .Select(ToInsertTarget).ToList(),
            DerivedColumnDefinitions = (artifact.DerivedColumnDefinitions ?? Array.Empty<ArtifactDerivedColumnDefinition>())
                .Select(ToDerivedColumnDefinition).ToList(),
            InputFiles = artifact.InputFiles?.Select(ToInputFile).ToList(),
            KeyUsages = artifact.KeyUsages?.Select(ToKeyUsage).ToList(),
            JointConstraints = artifact.JointConstraints?.Select(ToJointConstraint).ToList(),
            HttpRequests = artifact.HttpRequests?.Select(ToHttpRequest).ToList(),
            ScriptInputFiles = artifact.ScriptInputFiles?.Select(ToScriptInputFile).ToList()
        };
        // The constraint source is registered before the JSON source tables, so the accumulator
        // receives them in that order.
        accumulator.AddConstraintSource(constraintSource);

        // A new JsonSourceTableBuilder is created on every call. It receives the artifacts path so
        // it can locate the source files, and each table it yields is added to the same
        // accumulator. A missing JsonSources list yields no tables.
        foreach (var table in new JsonSourceTableBuilder().Build(
                     artifact.JsonSources ?? Array.Empty<ArtifactJsonSource>(), context.ArtifactsPath))
            context.Accumulator.AddTable(table);
    }

    /// <summary>
    /// Maps one HTTP request-template slot into its serialized state shape.
    /// </summary>
    private static HttpRequestState ToHttpRequest(ArtifactHttpRequest request) => new()
    {
        PackagePath = request.PackagePath,
        TaskRefId = request.Task,
        Method = request.Method,
        UrlTemplate = request.UrlTemplate,
        BaseUrlVariable = request.BaseUrlVariable,
        BaseUrlParameter = request.BaseUrlParameter,
        BaseUrl = request.BaseUrl,
        Parameters = ToHttpParameters(request.Parameters).ToArray(),
        AuthKind = request.Auth?.Kind,
        AuthUrl = request.Auth?.Url,
        AuthUrlVariable = request.Auth?.UrlVariable,
        AuthUrlParameter = request.Auth?.UrlParameter,
        ResponseFile = request.ResponseFile,
        CombinedInto = request.CombinedInto,
        Issues = (request.Issues ?? Array.Empty<string>()).ToArray(),
        Sink = ToSink(request.Sink)
    };

    /// <summary>
    /// Maps one harvested runtime-scripting source into its serialized state shape.
    /// </summary>
    private static ScriptInputFileState ToScriptInputFile(ArtifactScriptInputFile file) => new()
    {
        PackagePath = file.PackagePath,
        TaskRefId = file.Task,
        Format = file.Format,
        Folder = file.Folder,
        FolderVariable = file.FolderVariable,
        FilePattern = file.FilePattern,
        Sink = ToSink(file.Sink),
        Issues = (file.Issues ?? Array.Empty<string>()).ToArray(),
        FileNameSuffix = file.FileNameSuffix,
        FileNameRegex = file.FileNameRegex,
        ExcludedFileNameSuffixes = file.ExcludedFileNameSuffixes is { Count: > 0 } excluded
            ? excluded.ToArray()
            : null,
        JsonRootKind = file.JsonRoot?.Kind,
        JsonRootKey = file.JsonRoot?.Key,
        JsonMembers = file.JsonMembers is { Count: > 0 } members
            ? members.Select(member => member.Path is { } path
                ? new ScriptJsonMemberState { Path = path, ClrType = member.ClrType }
                : null)
                .OfType<ScriptJsonMemberState>()
                .ToList()
            : null,
        SubfoldersExcluded = file.Subfolders is { } subfolders
            ? (subfolders.Excluded ?? Array.Empty<string>()).ToArray()
            : null,
        Workbook = file.Workbook is { } workbook ? ToWorkbook(workbook) : null,
        Command = file.Command is { } command ? ToCommand(command) : null
    };

    /// <summary>
    /// Missing workbook settings default to no header row, zero leading and trailing rows skipped,
    /// start row 1 and first column "A". A label row that lacks either its label or its index is
    /// dropped. Stops is true only when Action equals "stop" ignoring case, so "STOP" gives true
    /// and a null or any other action gives false. A sheet without a name is dropped.
    /// </summary>
    private static ScriptWorkbookState ToWorkbook(ArtifactWorkbook workbook) => new()
    {
        HeaderRow = workbook.HeaderRow ?? false,
        SkipRows = workbook.SkipRows ?? 0,
        SkipLastRows = workbook.SkipLastRows ?? 0,
        LabelRows = (workbook.LabelRows ?? Array.Empty<ArtifactLabelRow>()).Select(row =>
            row is { Label: { } label, Index: { } index }
                ? new ScriptLabelRowState
                {
                    Label = label,
                    Index = index,
                    Stops = string.Equals(row.Action, "stop", StringComparison.OrdinalIgnoreCase)
                }
                : null).OfType<ScriptLabelRowState>().ToList(),
        Sheets = (workbook.Sheets ?? Array.Empty<ArtifactWorkbookSheet>()).Select(sheet =>
            sheet.Sheet is { } sheetName
                ? new ScriptWorkbookSheetState
                {
                    Sheet = sheetName,
                    StartRow = sheet.StartRow ?? 1,
                    FirstColumn = sheet.FirstColumn ?? "A",
                    LastColumn = sheet.LastColumn,
                    WhenSubject = sheet.When?.Subject,
                    WhenOperator = sheet.When?.Operator,
                    WhenValue = sheet.When?.Value
                }
                : null).OfType<ScriptWorkbookSheetState>().ToList()
    };

    /// <summary>
    /// A command parameter without a name is dropped. When a named parameter has no source, its
    /// SourceKind and SourceIndex are both null.
    /// </summary>
    private static ScriptCommandState ToCommand(ArtifactScriptCommand command) => new()
    {
        Kind = command.Kind,
        Target = command.Target,
        Parameters = (command.Parameters ?? Array.Empty<ArtifactCommandParameter>()).Select(parameter =>
            parameter.Parameter is { } name
                ? new ScriptCommandParameterState
                {
                    Parameter = name,
                    SourceKind = parameter.Source?.Kind,
                    SourceIndex = parameter.Source?.Index
                }
                : null).OfType<ScriptCommandParameterState>().ToList()
    };

    /// <summary>
    /// Keeps the harvested parameter slots that carry a variable name, with their low
    /// and high bounds and step.
    /// </summary>
    private static IEnumerable<HttpParameterState> ToHttpParameters(IReadOnlyList<ArtifactHttpParameter>? parameters)
    {
        // A null list yields nothing. This is a lazy iterator, so it runs only when ToHttpRequest
        // calls ToArray on it.
        foreach (var parameter in parameters ?? Array.Empty<ArtifactHttpParameter>())
        {
            // Slots whose variable is null, empty or whitespace are skipped. Each kept slot
            // therefore carries a usable variable name.
            if (parameter.Variable is not { } variable || string.IsNullOrWhiteSpace(variable))
                continue;

            // Low and High are mapped separately through ToBound. When the slot has no range, Low,
            // High and Step are all null.
            yield return new HttpParameterState
            {
                Variable = variable,
                Low = ToBound(parameter.Range?.Low),
                High = ToBound(parameter.Range?.High),
                Step = parameter.Range?.Step
            };
        }
    }

    /// <summary>
    /// A null sink maps to null. A field is kept only when both its field name and its column are
    /// non-blank; otherwise the Select yields null and OfType removes it. Issues becomes an empty
    /// array when absent, but ClrIssues becomes null when it is absent or empty, so an empty array
    /// never appears there.
    /// </summary>
    private static HttpSinkState? ToSink(ArtifactHttpSink? sink) => sink is null
        ? null
        : new HttpSinkState
        {
            Table = sink.Table,
            Fields = (sink.Fields ?? Array.Empty<ArtifactHttpSinkField>()).Select(field =>
                    field is { Field: { } from, Column: { } column }
                    && !string.IsNullOrWhiteSpace(from)
                    && !string.IsNullOrWhiteSpace(column)
                        ? new HttpSinkFieldState
                        {
                            Field = from,
                            Column = column,
                            ClrType = field.ClrType,
                            ClrIssue = field.ClrIssue
                        }
                        : null)
                .OfType<HttpSinkFieldState>().ToList(),
            Issues = (sink.Issues ?? Array.Empty<string>()).ToArray(),
            ClrClass = sink.ClrClass,
            ClrIssues = sink.ClrIssues is { Count: > 0 } clrIssues ? clrIssues.ToArray() : null
        };

    /// <summary>
    /// A null bound maps to null. A bound without an offset gets offset 0, and the other fields
    /// pass through unchanged, nulls included.
    /// </summary>
    private static HttpParameterBoundState? ToBound(ArtifactHttpParameterBound? bound) => bound is null
        ? null
        : new HttpParameterBoundState
            {
                Table = bound.Table,
                Column = bound.Column,
                FilterColumn = bound.FilterColumn,
                FilterValueKind = bound.FilterValueKind,
                Offset = bound.Offset ?? 0,
                Value = bound.Value
            };

    /// <summary>
    /// A missing table or kind becomes an empty string and missing columns become an empty list, so
    /// a key usage never carries nulls in these fields.
    /// </summary>
    private static KeyUsageState ToKeyUsage(ArtifactKeyUsage usage) => new()
    {
        Table = usage.Table ?? string.Empty,
        Columns = (usage.Columns ?? Array.Empty<string>()).ToList(),
        Kind = usage.Kind ?? string.Empty
    };

    /// <summary>
    /// Maps one harvested file input contract into its serialized state shape.
    /// </summary>
    private static InputFileState ToInputFile(ArtifactInputFile file) => new()
    {
        Kind = file.Kind,
        PackagePath = file.PackagePath,
        TaskRefId = file.TaskRefId,
        Operation = file.Operation,
        ConnectionManagerName = file.ConnectionManagerName,
        ConnectionManagerDtsId = file.ConnectionManagerDtsId,
        IsProjectLevel = file.IsProjectLevelConnection ?? false,
        FileUsageType = file.FileUsageType,
        DesignTimePath = file.DesignTimePath,
        SourcePath = file.SourcePath,
        FileSpec = file.FileSpec,
        Recurse = file.Recurse ?? false,
        FileName = file.FileName,
        StagePath = file.StagePath,
        Expression = file.Expression,
        ExpressionVariables = (file.ExpressionVariables ?? Array.Empty<ArtifactFlatFileVariable>())
            .Where(variable => !string.IsNullOrWhiteSpace(variable.Name))
            .Select(variable => new InputFileVariableState { Name = variable.Name, Value = variable.Value })
            .ToList(),
        FlatFileObject = file.FlatFileObject,
        Issues = (file.Issues ?? Array.Empty<string>()).ToArray(),
        FolderVariable = file.FolderVariable is { Name.Length: > 0 } folderVariable &&
                         file.FolderVariable.Value is { Length: > 0 } folderVariableValue
            ? new InputFileVariableState { Name = folderVariable.Name, Value = folderVariableValue }
            : null,
        ExcelTemplate = file.ExcelTemplate is { Sheet.Length: > 0 } excelTemplate
            ? new ExcelTemplateState
            {
                Sheet = excelTemplate.Sheet,
                Columns = (excelTemplate.Columns ?? Array.Empty<string>()).ToArray(),
                Format = excelTemplate.Format
            }
            : null
    };

    /// <summary>
    /// Normalizes a branch's predicate once, at build time, and attaches the boundary of
    /// every comparison sub-tree. Returns null for a branch without a predicate.
    /// </summary>
    private ExprState? BuildBranchPredicate(ArtifactBranch branch)
    {
        // A branch with no predicate gets a null Predicate. The column type map is not built in
        // that case.
        if (branch.Predicate is null)
            return null;

        // Column types let the calculator step an integer bound by one unit.
        var columnTypes = new Dictionary<string, BoundaryColumnType>(StringComparer.OrdinalIgnoreCase);
        // Keys take the form "Table.Column", and the dictionary is case-insensitive, so ORDERS.QTY
        // and orders.qty share one entry and the later column wins. A null table interpolates as
        // empty text, which gives a key like ".QTY".
        foreach (var columnRef in branch.Columns ?? Array.Empty<ArtifactColumnRef>())
        {
            // The constructor arguments are, in order: integer, number and date flags, scale with
            // a missing scale read as 0, and the datetime flag.
            columnTypes[$"{columnRef.Table}.{columnRef.Column}"] = new BoundaryColumnType(
                columnRef.IsInteger, columnRef.IsNumber, columnRef.IsDate, columnRef.Scale ?? 0,
                columnRef.IsDatetime);
        }

        // Normalization runs first, so boundaries are computed against the normalized tree rather
        // than the raw artifact predicate.
        return AttachBoundaries(_normalizer.ToExpr(branch.Predicate), columnTypes);
    }

    /// <summary>
    /// This returns copies made with `with` and never modifies the node it is given. The match on
    /// "and" and "or" is exact and case-sensitive. A connective node gets its operands rewritten,
    /// but no boundaries of its own, and a null Args list becomes an empty list. Every other node,
    /// including leaves under nested connectives, is treated as a comparison.
    /// </summary>
    private ExprState AttachBoundaries(ExprState node, IReadOnlyDictionary<string, BoundaryColumnType> columnTypes)
    {
        // A boundary applies to a comparison whose first column has a known type; the
        // connective nodes (and/or) recurse into their operands instead.
        if (node.Op is "and" or "or")
            return node with { Args = (node.Args ?? Array.Empty<ExprState>()).Select(child => AttachBoundaries(child, columnTypes)).ToList() };

        // The atom view exposes the operator, the compared values and the column keys of the node.
        // When the view is not plain, one null-default wrapper is peeled so the comparison inside
        // it is used. If unwrapping fails, the original view is kept.
        var atom = Snowflake.SnowConvert.Testbed.State.ExprAtoms.View(node);
        // Unwrap a null-default guard one level on a non-plain atom.
        if (!atom.IsPlain && NullDefaultAtom.TryUnwrap(node) is { } unwrapped)
            atom = unwrapped.View;
        // The boundary derives from the operator, the compared constants and the type of
        // the compared column, when known.
        BoundaryColumnType? columnType = atom.Columns.Count > 0 && columnTypes.TryGetValue(atom.Columns[0], out var type)
            ? type
            : null;
        // Only the first column is looked up. For example, an atom over T.A and T.B uses the type
        // of T.A. The type is null when the atom has no columns or its first column is not in the
        // map, and the calculator then works from the operator and values alone.
        return node with { Boundaries = _boundaryCalculator.Compute(atom.Operator, atom.Values, columnType) };
    }

    /// <summary>
    /// A missing table becomes an empty string. The column, type, variable and source pass through
    /// as given.
    /// </summary>
    private static BranchColumnRefState ToColumnRef(ArtifactColumnRef columnRef) =>
        new()
        {
            Table = columnRef.Table ?? string.Empty,
            Column = columnRef.Column,
            Type = columnRef.Type,
            ViaVariable = columnRef.ViaVariable,
            Source = columnRef.Source
        };

    /// <summary>
    /// Missing tables become empty strings and missing column lists become empty arrays. The two
    /// column-definition lists stay null when absent, so a join with definitions can be told apart
    /// from one without.
    /// </summary>
    private ProcedureJoinState ToJoin(ArtifactEdge edge) =>
        new()
        {
            LeftTable = edge.LeftTable ?? string.Empty,
            LeftColumns = edge.LeftColumns ?? Array.Empty<string>(),
            RightTable = edge.RightTable ?? string.Empty,
            RightColumns = edge.RightColumns ?? Array.Empty<string>(),
            JoinType = edge.JoinType,
            IsAnti = edge.IsAnti,
            LeftColumnDefinitions = edge.LeftColumnDefinitions?.Select(ToColumnDefinition).ToList(),
            RightColumnDefinitions = edge.RightColumnDefinitions?.Select(ToColumnDefinition).ToList()
        };

    /// <summary>
    /// Name, kind, expression and source columns are copied unchanged. Only the value expression
    /// goes through the normalizer.
    /// </summary>
    private ProcedureColumnDefinitionState ToColumnDefinition(ArtifactColumnDefinition definition) =>
        new()
        {
            Name = definition.Name,
            Kind = definition.Kind,
            Expression = definition.Expression,
            SourceColumns = definition.SourceColumns,
            // Parses the value-expression stub once here, at state-build time.
            ValueExpression = _normalizer.ToValueExprOrNull(definition.ValueExpression)
        };

    /// <summary>
    /// NullAware defaults to false. The child and parent table and column fields keep their nulls.
    /// </summary>
    private static ProcedureSemiAntiJoinState ToSemiAntiJoin(ArtifactSemiAntiJoin semiAnti) =>
        new()
        {
            Kind = semiAnti.Kind,
            Table = semiAnti.Table ?? string.Empty,
            Columns = semiAnti.Columns ?? Array.Empty<string>(),
            ChildTable = semiAnti.ChildTable,
            ChildColumns = semiAnti.ChildColumns,
            ParentTable = semiAnti.ParentTable,
            ParentColumns = semiAnti.ParentColumns,
            NullAware = semiAnti.NullAware ?? false
        };

    /// <summary>
    /// Columns is always a list, even when the artifact has none. Statement constants, group-by
    /// columns and derivations stay null when absent, and GroupByComplete is copied unchanged.
    /// </summary>
    private InsertTargetState ToInsertTarget(ArtifactInsertTarget insertTarget) =>
        new()
        {
            TargetTable = insertTarget.TargetTable ?? string.Empty,
            Columns = (insertTarget.Columns ?? Array.Empty<ArtifactInsertTargetColumn>()).Select(ToInsertTargetColumn).ToList(),
            StatementConstantColumns = insertTarget.StatementConstantColumns?.ToList(),
            GroupByColumns = insertTarget.GroupByColumns?.ToList(),
            GroupByComplete = insertTarget.GroupByComplete,
            Derivations = insertTarget.Derivations?.Select(ToInsertTargetDerivation).ToList()
        };

    /// <summary>
    /// Missing target or source columns become empty strings. The expression is parsed through the
    /// normalizer, and Unevaluable is carried over unchanged.
    /// </summary>
    private InsertTargetDerivationState ToInsertTargetDerivation(ArtifactInsertColumnDerivation derivation) =>
        new()
        {
            TargetColumn = derivation.TargetColumn ?? string.Empty,
            FromColumn = derivation.FromColumn ?? string.Empty,
            Expression = _normalizer.ToValueExprOrNull(derivation.Expression),
            Unevaluable = derivation.Unevaluable
        };

    /// <summary>
    /// Missing target, source table or source column values become empty strings. CarriesIdentity
    /// is copied unchanged.
    /// </summary>
    private static InsertTargetColumnState ToInsertTargetColumn(ArtifactInsertTargetColumn column) =>
        new()
        {
            TargetColumn = column.TargetColumn ?? string.Empty,
            SourceTable = column.SourceTable ?? string.Empty,
            SourceColumn = column.SourceColumn ?? string.Empty,
            CarriesIdentity = column.CarriesIdentity
        };

    /// <summary>
    /// Values becomes an empty array when absent. Both Value and LatestOf are parsed through the
    /// normalizer, LatestOf as a predicate-style Expr, while table, column, operator and DependsOn
    /// pass through.
    /// </summary>
    private ProcedurePredicateState ToPredicate(ArtifactPredicate predicate) =>
        new()
        {
            Table = predicate.Table,
            Column = predicate.Column,
            Operator = predicate.Operator,
            Values = predicate.Values ?? Array.Empty<string>(),
            ValueKind = predicate.ValueKind,
            Value = _normalizer.ToValueExprOrNull(predicate.Value),
            DependsOn = predicate.DependsOn,
            // Extract the literal string values of the operands that carry one.
            LiteralValues = ExtractLiteralValues(predicate.Operands),
            LatestOf = _normalizer.ToExprOrNull(predicate.LatestOf)
        };

    /// <summary>
    /// Returns the non-null literal strings of the operands, or null when there are no
    /// operands or none of them carries a literal.
    /// </summary>
    private static IReadOnlyList<string>? ExtractLiteralValues(IReadOnlyList<ArtifactValueExpression>? operands)
    {
        // Absent operands give null instead of an empty list.
        if (operands is null)
            return null;

        var literals = new List<string>();
        foreach (var operand in operands)
        {
            if (operand.Literal is not null)
                literals.Add(operand.Literal);
        }

        // For example, operands with literals "A" and "B" around a non-literal give ["A","B"].
        // Operands with no literal at all give null, the same result as having no operands.
        return literals.Count > 0 ? literals : null;
    }

    /// <summary>
    /// This is a straight copy with no defaults, so null fields stay null.
    /// </summary>
    private static ProcedureAssignmentState ToAssignment(ArtifactAssignment assignment) =>
        new()
        {
            Table = assignment.Table,
            Column = assignment.Column,
            Value = assignment.Value,
            ValueKind = assignment.ValueKind,
            SourceTable = assignment.SourceTable,
            SourceColumn = assignment.SourceColumn
        };

    /// <summary>
    /// Name and Type default to empty strings and TableShape is always a list. Observed values,
    /// forwards, observed arguments and range diagnostics stay null when absent. A
    /// null-substitution or observed-argument expression that is missing becomes an empty string.
    /// </summary>
    private static ProcedureParameterState ToParameter(ArtifactParameter parameter) =>
        new()
        {
            Name = parameter.Name ?? string.Empty,
            Type = parameter.Type ?? string.Empty,
            ParamKind = parameter.ParamKind,
            Default = parameter.Default,
            Precision = parameter.Precision,
            Scale = parameter.Scale,
            IntegerLow = parameter.IntegerLow,
            IntegerHigh = parameter.IntegerHigh,
            Direction = parameter.Direction,
            Readonly = parameter.Readonly,
            TableShape = (parameter.TableShape ?? Array.Empty<ArtifactParameterColumn>()).Select(ToParameterColumn).ToList(),
            // Pick the parameter's type family from the exporter's primitive flags,
            // not from the reference `Type`.
            TypeCategory = DeriveCategory(parameter),
            ObservedValues = parameter.ObservedValues?.ToList(),
            Referenced = parameter.Referenced,
            NotNull = parameter.NotNull,
            ForwardedTo = parameter.ForwardedTo?.Select(ToForward).ToList(),
            DefaultKind = parameter.DefaultKind,
            NullSubstitution = parameter.NullSubstitution is { } substitution
                ? new NullSubstitutionState
                {
                    Expression = substitution.Expression ?? string.Empty,
                    ValueKind = substitution.ValueKind
                }
                : null,
            ObservedArguments = parameter.ObservedArguments?.Select(argument => new ObservedArgumentState
            {
                Expression = argument.Expression ?? string.Empty,
                ValueKind = argument.ValueKind
            }).ToList(),
            Range = ToParameterRange(parameter.Range),
            RangeDiagnostics = parameter.RangeDiagnostics?.Select(diagnostic => new Testbed.State.PredicateDiagnosticState
            {
                Reason = diagnostic.Reason ?? string.Empty,
                Expression = diagnostic.Expression ?? string.Empty
            }).ToList()
        };

    /// <summary>
    /// A null range maps to null. A range without a kind gets an empty string, and the bounds and
    /// limit type pass through.
    /// </summary>
    private static ParameterRangeState? ToParameterRange(ArtifactParameterRange? range) => range is null
        ? null
        : new ParameterRangeState
        {
            Kind = range.Kind ?? string.Empty,
            Low = range.Low,
            High = range.High,
            DerivedFrom = range.DerivedFrom,
            LimitType = range.LimitType
        };

    /// <summary>
    /// A missing kind or limit becomes an empty string and missing parameters become an empty list.
    /// DerivedFrom, LimitType and Unit keep their nulls.
    /// </summary>
    private static JointConstraintState ToJointConstraint(ArtifactJointConstraint constraint) => new()
    {
        Kind = constraint.Kind ?? string.Empty,
        Parameters = (constraint.Parameters ?? Array.Empty<string>()).ToList(),
        Limit = constraint.Limit ?? string.Empty,
        DerivedFrom = constraint.DerivedFrom,
        LimitType = constraint.LimitType,
        Unit = constraint.Unit
    };

    /// <summary>
    /// A missing procedure name becomes an empty string, and a missing resolved flag is read as
    /// false.
    /// </summary>
    private static ProcedureParameterForwardState ToForward(ArtifactParameterForward forward) => new()
    {
        Procedure = forward.Procedure ?? string.Empty,
        Parameter = forward.Parameter,
        Resolved = forward.Resolved ?? false
    };

    /// <summary>
    /// The flags are tested in a fixed order and the first set flag wins. For example, a parameter
    /// flagged both integer and number gets "integer". A parameter with none of the six flags, or a
    /// null parameter, gets null.
    /// </summary>
    private static string? DeriveCategory(ArtifactParameter? parameter)
    {
        if (parameter is null)
            return null;
        if (parameter.IsBoolean) return "boolean";
        if (parameter.IsInteger) return "integer";
        if (parameter.IsNumber) return "number";
        if (parameter.IsDate) return "date";
        if (parameter.IsString) return "string";
        if (parameter.IsBinary) return "binary";
        return null;
    }

    /// <summary>
    /// A missing column or type becomes an empty string, and precision passes through.
    /// </summary>
    private static ProcedureParameterColumnState ToParameterColumn(ArtifactParameterColumn column) =>
        new()
        {
            Column = column.Column ?? string.Empty,
            Type = column.Type ?? string.Empty,
            Precision = column.Precision
        };

    /// <summary>
    /// Mode defaults to "add" when absent, and a missing name or expression becomes an empty
    /// string. Inputs is always a list, and the value expression is parsed through the normalizer.
    /// </summary>
    private DerivedColumnDefinitionState ToDerivedColumnDefinition(ArtifactDerivedColumnDefinition definition) =>
        new()
        {
            Name = definition.Name ?? string.Empty,
            Expression = definition.Expression ?? string.Empty,
            Mode = definition.Mode ?? "add",
            Table = definition.Table,
            Type = definition.Type,
            Precision = definition.Precision,
            Scale = definition.Scale,
            IsInteger = definition.IsInteger,
            IsNumber = definition.IsNumber,
            Inputs = (definition.Inputs ?? Array.Empty<ArtifactDerivedColumnInput>()).Select(ToDerivedColumnInput).ToList(),
            ValueExpression = _normalizer.ToValueExprOrNull(definition.ValueExpression)
        };

    /// <summary>
    /// Only the column name gets a default, an empty string. The table, numeric flags, precision
    /// and scale pass through.
    /// </summary>
    private static DerivedColumnInputState ToDerivedColumnInput(ArtifactDerivedColumnInput input) =>
        new()
        {
            Column = input.Column ?? string.Empty,
            Table = input.Table,
            IsInteger = input.IsInteger,
            IsNumber = input.IsNumber,
            Precision = input.Precision,
            Scale = input.Scale
        };

    /// <summary>
    /// A missing parameter name becomes an empty string and missing bindings become an empty list.
    /// BranchLinked is copied unchanged.
    /// </summary>
    private ProcedureParameterBindingState ToParameterBinding(ArtifactParameterBinding group) =>
        new()
        {
            Parameter = group.Parameter ?? string.Empty,
            Bindings = (group.Bindings ?? Array.Empty<ArtifactColumnBinding>()).Select(ToColumnBinding).ToList(),
            BranchLinked = group.BranchLinked
        };

    /// <summary>
    /// A missing column or operator becomes an empty string. The transform is parsed through the
    /// normalizer, and rank, pairing, variable and value kind pass through.
    /// </summary>
    private ProcedureColumnBindingState ToColumnBinding(ArtifactColumnBinding binding) =>
        new()
        {
            Table = binding.Table,
            Column = binding.Column ?? string.Empty,
            Operator = binding.Operator ?? string.Empty,
            Rank = binding.Rank,
            PairedWith = binding.PairedWith,
            ViaVariable = binding.ViaVariable,
            ValueKind = binding.ValueKind,
            Transform = _normalizer.ToValueExprOrNull(binding.Transform)
        };
}
