using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Models;
using Snowflake.SnowConvert.Testing.Seed.Registry;
using Snowflake.SnowConvert.Testing.Seed.Utils;

namespace Snowflake.SnowConvert.Testing.Seed.Services;

/// <summary>
/// Visitor implementation that builds composite validation configuration from a CodeUnitWithSignatureTest.
/// </summary>
internal sealed class StepConfigVisitor : ICodeUnitTestVisitor<StepBasedTestConfiguration>
{
    private readonly ILanguageServiceFactory _sourceFactoryPeer;
    private readonly ITargetLanguageServiceFactory _targetFactoryPeer;
    private readonly int _maxCases;
    private readonly IReadOnlyDictionary<string, ParsedValue> _shellBindingValues;
    private readonly BteqSeedCollector _bteqCollector;
    private readonly IUntestableProcedureClassifier _untestableClassifier;
    private readonly string _projectRoot;
    private readonly ExecLogCoverageIndex _coverage;

    /// <summary>
    /// The seed case-coverage report from the last <see cref="Visit"/>, or <see langword="null"/>
    /// when the unit was untestable or yielded no test cases.
    /// </summary>
    public SeedCaseReport? SeedReport { get; private set; }

    private sealed class SeededRow
    {
        private readonly HashSet<SeedArmRef> _reaches;

        public SeededRow(List<object> row, CoveredCall? covered)
        {
            _reaches = new HashSet<SeedArmRef>();
            foreach (var reach in covered?.Reaches ?? Array.Empty<SeedArmRef>())
            {
                _reaches.Add(reach);
            }
            Row = row;
            Covered = covered;
        }

        public List<object> Row { get; }
        public CoveredCall? Covered { get; }

        /// <summary>
        /// Duplicate calls share one row but each may trace different arms, so their reaches are
        /// merged into the set; the set drops arms already seen.
        /// </summary>
        public void AddReaches(CoveredCall duplicate) => _reaches.UnionWith(duplicate.Reaches);

        public SeededCase ToSeededCase()
        {
            // A row with no coverage entry is reported as a plain logged call.
            var kind = Covered?.Kind ?? SeedCallKind.Logged;
            return new SeededCase(
                Row,
                kind,
                SeedCallKindText.CategoryOf(kind),
                SeedCallKindText.ToleratesSourceError(kind),
                _reaches.ToArray());
        }
    }

    public StepConfigVisitor(
        ILanguageServiceFactory sourceFactory,
        ITargetLanguageServiceFactory targetFactory,
        int maxCases,
        IReadOnlyDictionary<string, ParsedValue> shellBindingValues,
        BteqSeedCollector collector,
        IUntestableProcedureClassifier untestableClassifier,
        string projectRoot,
        ExecLogCoverageIndex coverage)
    {
        _sourceFactoryPeer = sourceFactory;
        _targetFactoryPeer = targetFactory;
        _maxCases = maxCases;
        _shellBindingValues = shellBindingValues;
        _bteqCollector = collector;
        _untestableClassifier = untestableClassifier;
        _projectRoot = projectRoot;
        _coverage = coverage;
    }

    public StepBasedTestConfiguration Visit(CodeUnitWithSignatureTest unit)
    {
        var untestable = _untestableClassifier.Classify(unit, _projectRoot) ?? UntestableClassification.Testable;
        if (untestable.IsUntestable)
        {
            // The report is cleared so a stale report from the previous unit is never read after
            // an untestable one.
            SeedReport = null;
            return new StepBasedTestConfiguration
            {
                Validation = new StepBasedValidationConfig
                {
                    NotTestable = new NotTestableConfig
                    {
                        Reason = untestable.ReasonCode!,
                        Detail = untestable.Detail
                    }
                }
            };
        }

        // Create target unit once
        var targetUnit = unit.AsTarget();
        var steps = new List<IStepEntry>();
        // The string type set decides below whether a temporary table parameter is compared as a
        // value or as a table.
        var stringTypes = _sourceFactoryPeer.GetTypeMappings().StringTypes;

        // Step 1..n: declares — source and target are independently nullable;
        // a procedure can be source-only (no target equivalent) or target-only.
        foreach (var param in unit.OrderedParameters.Where(p => p.IsOutput))
        {
            var sourceDeclare = _sourceFactoryPeer.GetDeclaration(unit, param);
            var targetDeclare = _targetFactoryPeer.GetDeclaration(targetUnit, param);

            // A declare is emitted when either side has one; only parameters with no declaration
            // on both sides are dropped.
            if (sourceDeclare is null && targetDeclare is null)
            {
                continue;
            }

            steps.Add(new StepDefinition
            {
                SourceDeclare = sourceDeclare,
                TargetDeclare = targetDeclare,
                // Declares exist only to build OUT-parameter arguments, so the
                // declared value itself is never validated.
                Validate = ValidateSpec.Skip()
            });
        }

        // Run call: single step with separate source and target templates.
        // For procedures with array result sets, also validate the number of
        // result sets the target produces.
        var sourceQuery = unit.GetRunTemplate(_sourceFactoryPeer);
        var targetQuery = targetUnit.GetRunTemplate(_targetFactoryPeer);
        // A null validation leaves the run step with the default comparison; Skip is chosen when
        // the source factory says the run step should not be validated, which takes precedence
        // over the array result set check.
        var runValidation = !_sourceFactoryPeer.ShouldValidateRunStep(unit)
            ? ValidateSpec.Skip()
            : unit.ArrayResultSetCount > 0
                ? ValidateSpec.ForArrayResultSets(unit.ArrayResultSetCount)
                : null;

        var run = new StepDefinition
        {
            SourceQuery = sourceQuery,
            TargetQuery = targetQuery,
            Arguments = OmittableArguments(unit, targetUnit),
            Validate = runValidation
        };

        steps.Add(run);

        var outputs = unit.OrderedParameters.Where(p => p.IsOutput);

        // Scalar OUT parameters are compared by name on each side.
        var outParams = outputs
            .Where(p => !p.IsCursor && (!p.HasTempTableName || !stringTypes.Contains(p.Type.Value)))
            .ToList();
        if (outParams.Count > 0)
        {
            steps.Add(new StepDefinition
            {
                SourceParams = outParams.Select(p => p.Name),
                TargetParams = outParams.Select(p => p.ResolvedTargetName)
            });
        }

        // Parameters naming a temporary table compare the table named by the test case value.
        foreach (var param in unit.OrderedParameters.Where(p =>
                     p.HasTempTableName && stringTypes.Contains(p.Type.Value) && p.NeedsTestCaseValue))
        {
            // The doubled braces produce a literal placeholder such as "{2}" for test case slot 2,
            // so each case compares the table its own value names.
            var table = $"{{{unit.GetTestCaseIndex(param)}}}";
            steps.Add(new StepDefinition { SourceTable = table, TargetTable = table });
        }

        // Cursor OUT parameters are fetched after the run.
        foreach (var param in outputs.Where(p => p.IsCursor))
        {
            steps.Add(new StepDefinition
            {
                SourceCursor = _sourceFactoryPeer.RenderCursorReference(unit, param),
                TargetCursor = _targetFactoryPeer.RenderCursorReference(targetUnit, param)
            });
        }

        // Build test case cells, ordered by call sequence
        var executions = unit.Executions;
        var seeded = BuildTestCases(unit, _sourceFactoryPeer, executions, _maxCases, _coverage);

        var testCases = seeded
            .Select(row => row.Row)
            .ToList();

        // The report is built only when at least one case was seeded, matching the null promised
        // for units with no test cases.
        SeedReport = testCases.Count > 0 ? BuildSeedReport(unit, seeded) : null;

        return new StepBasedTestConfiguration
        {
            Validation = new StepBasedValidationConfig
            {
                Steps = steps,
                TestCases = testCases.Count > 0 ? testCases : null
            }
        };
    }

    /// <summary>
    /// The named arguments for the run statement: only produced when both peers bind
    /// procedure arguments by name and both units are procedures. Each non-output test
    /// case parameter maps its test case slot to its source and resolved target names.
    /// Returns <see langword="null"/> otherwise, or when there is no such parameter,
    /// so the factory's defaults stand.
    /// </summary>
    private IReadOnlyList<CallArgumentEntry>? OmittableArguments(
        CodeUnitWithSignatureTest unit,
        CodeUnitWithSignatureTest targetUnit)
    {
        // Named arguments are only usable when both sides bind by name and both are procedures;
        // any other combination falls back to the factories' default argument rendering.
        if (!_sourceFactoryPeer.BindsProcedureArgumentsByName
                || !_targetFactoryPeer.BindsProcedureArgumentsByName
                || unit.CallShape.ObjectType != ObjectType.Procedure
                || targetUnit.CallShape.ObjectType != ObjectType.Procedure)
        {
            return null;
        }

        var arguments = unit.TestCaseParameters
            .Where(p => !p.IsOutput)
            .Select(p => new CallArgumentEntry
            {
                Slot = unit.GetTestCaseIndex(p),
                Source = p.Name,
                Target = p.ResolvedTargetName
            })
            .ToList();
        // An empty list is returned as null so the factory defaults apply instead of a call with
        // no arguments.
        return arguments.Count > 0 ? arguments : null;
    }

    public StepBasedTestConfiguration Visit(BteqScriptTest unit)
    {
        _bteqCollector.Record(unit);

        // Emit binding values from all wrapper statements
        var bindings = unit.ScriptBindings
            .Where(b => !string.IsNullOrEmpty(b.Name))
            .GroupBy(b => b.Name!, StringComparer.Ordinal) // dictionary key — byte compare is correct
            .ToDictionary(
                g => g.Key,
                g => BindingSeeder.Seed(g.Last().Kind, _shellBindingValues.GetValueOrDefault(g.Key))
            );

        // Wrapper-only discovered placeholders are never rendered, but the shell still resolves
        // them; leaving them unseeded trips its missing-value gate even though nothing reads the value.
        foreach (var name in _bteqCollector.DiscoverWrapperBindingNames(unit))
        {
            if (!bindings.ContainsKey(name))
            {
                // Discovered names carry no kind of their own, so the enum default is used; a name
                // the shell values cannot fill is recorded as unresolved for the collector.
                var seededBinding = BindingSeeder.Seed(kind: default(ScriptBindingsKind), _shellBindingValues.GetValueOrDefault(name));
                bindings[name] = seededBinding;
                if (!seededBinding.IsUserFilled())
                {
                    _bteqCollector.RecordUnresolved(name);
                }
            }
        }
        var bindingsDict = bindings.Count > 0 ? bindings : null;

        var steps = new List<IStepEntry>
        {
            new ScriptStepDefinition
            {
                Script = new ScriptStepBody
                {
                    Bindings = bindingsDict,
                    Files = BuildFilesBlock(unit)
                }
            }
        };

        return new StepBasedTestConfiguration
        {
            Validation = new StepBasedValidationConfig { Steps = steps }
        };
    }

    private static ScriptFilesBlock? BuildFilesBlock(BteqScriptTest unit)
    {
        if (unit.ScriptIo.Count == 0)
        {
            return null;
        }

        var reads = new List<FileReadEntry>();
        var writes = new List<FileWriteEntry>();

        // Entries without an ordinal sort as zero, ahead of or alongside the first numbered entry.
        foreach (var entry in unit.ScriptIo.OrderBy(e => e.Ordinal ?? 0))
        {
            // Only input entries that are not output-format produce fixtures; nothing is added to
            // writes here, so the block holds reads only or is null.
            if (entry.Format == ScriptIoFormat.Output ||
                entry.Direction != ScriptIoDirection.In)
            {
                continue;
            }

            var seedBinding = entry.Path?.Kind == ScriptIoPathKind.Binding
                ? entry.Path?.Name
                : null;
            var literal = entry.Path?.Kind == ScriptIoPathKind.Literal
                ? entry.Path?.Source
                : null;

            reads.Add(new FileReadEntry { Fixture = SeedFixturePath(seedBinding, literal) });
        }

        if (reads.Count == 0 && writes.Count == 0)
        {
            return null;
        }

        return new ScriptFilesBlock
        {
            Reads = reads.Count > 0 ? reads : null,
            Writes = writes.Count > 0 ? writes : null
        };
    }

    internal static string SeedFixturePath(string? binding, string? literal)
    {
        // A literal path keeps its file name; a binding-bound path is named after the binding.
        // Either way the fixture lands under the relative fixtures/ folder.
        var fileName = !string.IsNullOrEmpty(literal) ? Path.GetFileName(literal) : binding + ".dat";
        return "fixtures/" + fileName;
    }

    private static List<SeededRow> BuildTestCases(
        CodeUnitWithSignatureTest unit,
        ILanguageServiceFactory languageFactory,
        IEnumerable<ProcedureCallInfo> executions,
        int maxCases,
        ExecLogCoverageIndex coverage)
    {
        var result = new List<SeededRow>();
        var rowByKey = new Dictionary<string, SeededRow>(StringComparer.Ordinal);
        var testCaseParams = unit.TestCaseParameters.ToList();

        // Executions are taken in log order so the first logged occurrence of each tuple supplies
        // the row and the case order follows call sequence.
        foreach (var exec in executions.OrderBy(e => e.LogOrdinal))
        {
            // The limit counts distinct rows only, so duplicates skipped below never use up a
            // slot; a maxCases of zero or less yields no cases.
            if (result.Count >= maxCases)
            {
                break;
            }

            var values = testCaseParams.Select((procParam, i) =>
                ResolveCallParameter(exec, procParam, i)).ToList();

            // A call whose argument for any test case parameter has neither a value nor a raw
            // value cannot fill the row, so the whole execution is skipped rather than seeded with
            // a gap; it does not count toward the case limit.
            if (values.Any(p => p is { Value: null, RawValue: null }))
            {
                continue;
            }

            var row = values
                .Zip(testCaseParams, (p, procParam) => languageFactory.NormalizeTestCaseValue(procParam, p?.Value))
                .ToList();

            var covered = coverage.Find(exec.Statement);
            // Rows are deduplicated on their normalized values, so two calls that differ only in
            // spelling before normalization collapse into one case.
            var key = TestCaseKey.For(row);
            if (rowByKey.TryGetValue(key, out var existing))
            {
                // Same rendered tuple: one generated test case either way. The first
                // log occurrence supplies the row; every occurrence supplies its
                // traced arms, since those differ exactly where the calls do.
                if (covered is not null)
                {
                    existing.AddReaches(covered);
                }

                continue;
            }

            var entry = new SeededRow(row, covered);
            rowByKey[key] = entry;
            result.Add(entry);
        }

        return result;
    }

    private SeedCaseReport BuildSeedReport(
        CodeUnitWithSignatureTest unit,
        List<SeededRow> seeded)
    {
        var seededCases = seeded.Select(row => row.ToSeededCase()).ToList();

        // One procedure per unit; every traced call shares it. Without a traced
        // procedure the report carries no arm map.
        var procedure = seeded.Select(row => row.Covered?.Procedure).FirstOrDefault(p => p is not null);

        return SeedCaseReport.Build(
            unit.ScopeName,
            seededCases,
            procedure is null ? null : _coverage.ArmsOf(procedure));
    }

    /// <summary>
    /// Resolves one call's argument for a procedure parameter.
    /// </summary>
    /// <remarks>
    /// A named argument is looked up by name, so an execution that omitted a
    /// default — or spelled its arguments out of signature order — still binds
    /// the right value to the right parameter.
    /// Only a positional argument uses the index the test case layout assigns,
    /// and a name that disagrees with the parameter there is a registry error
    /// worth failing on.
    /// </remarks>
    private static ParameterValue? ResolveCallParameter(
        ProcedureCallInfo exec, ProcedureParameter procParam, int index)
    {
        // A name match wins over position, and the comparison ignores case, so a named argument
        // bound out of signature order still reaches the right parameter.
        var named = exec.Parameters.FirstOrDefault(p =>
            p.Name.Equals(procParam.Name, StringComparison.OrdinalIgnoreCase));
        if (named is not null)
        {
            return named;
        }

        // A positional lookup past the end of the call's arguments means the log and the signature
        // disagree on arity; throwing here stops the whole unit instead of seeding a shifted row.
        if (index >= exec.Parameters.Count)
        {
            throw new InvalidOperationException(
                $"Execution has {exec.Parameters.Count} argument(s) but procedure parameter " +
                $"'{procParam.Name}' is at index {index}. " +
                "Registry skew: the execution log and the stored signature disagree on arity.");
        }

        var positional = exec.Parameters[index];
        // An unnamed argument, or one with an empty name, is accepted at its index; only a named
        // argument with a different name is rejected.
        if (positional.IsNamed &&
            !string.IsNullOrEmpty(positional.Name) &&
            !positional.Name.Equals(procParam.Name, StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidOperationException(
                $"Execution argument {index} named '{positional.Name}' does not match " +
                $"procedure parameter '{procParam.Name}'");
        }

        return positional;
    }
}
