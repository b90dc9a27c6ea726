using System.Collections.Concurrent;
using System.Linq;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Models;

namespace Snowflake.SnowConvert.Testing.Seed.Registry;

/// <summary>
/// Code unit model serving all object types.
/// The role is shaped by <see cref="CallShape"/>:
/// a procedure is called with parameters, a function is invoked, a view is queried.
/// Procedure-specific accessors (output parameters, parameter ordering, ...) are meaningful
/// regardless of <see cref="CallShape"/>: procedures must check it to decide what to expect,
/// e.g. an output-parameter block applies only when the shape is procedure-like.
/// </summary>
/// <remarks>
/// Code units without parameters or return value
/// could be derived from <see cref="NamedSqlSymbol"/> or even <see cref="SqlSymbol"/>
/// since DB object names can vary in letter cases
/// comparisons are not case sensitive
/// </remarks>
internal sealed class CodeUnitWithSignatureTest
    : SignatureSymbol, ICodeUnitTest
{
    /// <summary>
    /// This is a concurrent bag, so executions may be recorded from parallel test runs without
    /// locking.
    /// </summary>
    public ConcurrentBag<ProcedureCallInfo> Executions { get; } = [];

    internal CodeUnitWithSignatureTest(CodeUnit codeUnit, ISymbolKey key, ObjectType objectType, bool isTableValued = false, int arrayResultSetCount = 0, bool emitsDatabaseTokens = false)
        : base(key, codeUnit.Source?.Name ?? string.Empty, codeUnit.Source?.Schema ?? string.Empty, false,
            emitsDatabaseTokens ? BindingToken.ToToken(codeUnit.Source?.Database) : codeUnit.Source?.Database)
    {
        CallShape = CallFactory.For(objectType);
        // A missing Id becomes an empty string, so Id is never null.
        Id = codeUnit.Id ?? string.Empty;
        SourceMetadata = codeUnit.Source;
        TargetName = codeUnit.Target?.Name;
        TargetSchema = codeUnit.Target?.Schema;
        TargetDatabase = emitsDatabaseTokens ? TargetDatabaseToken(codeUnit) : codeUnit.Target?.Database;
        // In token mode the physical deploy target is left null, so AsTarget falls back to the
        // tokenised TargetDatabase instead of a concrete deployed name.
        PhysicalTargetDatabase = emitsDatabaseTokens ? null : ResolvePhysicalTargetDatabase(codeUnit);
        TargetObjectType = codeUnit.Target?.ObjectType;
        ArtifactsPath = codeUnit.Files?.Artifacts?.Path;
        IsTableValued = isTableValued;
        ArrayResultSetCount = arrayResultSetCount;
        SourceFilePath = codeUnit.Files?.Source?.Path;
        ConvertedFilePath = codeUnit.Files?.Converted?.Path;
    }

    internal CodeUnitWithSignatureTest(string id, ISymbolKey key, ObjectType objectType, string name,
        string schemaName, string? databaseName = null, string? artifactsPath = null,
        string? targetName = null, string? targetSchema = null, string? targetDatabase = null,
        ObjectType? targetObjectType = null, bool isTableValued = false, string? physicalTargetDatabase = null,
        int arrayResultSetCount = 0, string? sourceFilePath = null, string? convertedFilePath = null)
        : base(key, name, schemaName, false, databaseName)
    {
        CallShape = CallFactory.For(objectType);
        Id = id;
        ArtifactsPath = artifactsPath;
        TargetName = targetName;
        TargetSchema = targetSchema;
        TargetDatabase = targetDatabase;
        PhysicalTargetDatabase = physicalTargetDatabase;
        TargetObjectType = targetObjectType;
        IsTableValued = isTableValued;
        ArrayResultSetCount = arrayResultSetCount;
        SourceFilePath = sourceFilePath;
        ConvertedFilePath = convertedFilePath;
    }

    public ICallShape CallShape { get; }
    public bool IsTableValued { get; }
    public int ArrayResultSetCount { get; }
    public string Id { get; }
    public string? ArtifactsPath { get; }
    public Source? SourceMetadata { get; }
    public string? SourceFilePath { get; }
    public string? ConvertedFilePath { get; }

    public string? TargetName { get; }
    public string? TargetSchema { get; }
    public string? TargetDatabase { get; }
    public string? PhysicalTargetDatabase { get; }
    public ObjectType? TargetObjectType { get; }

    /// <summary>
    /// Returns new instance based on input CodeUnit
    /// </summary>
    /// <param name="objectType">Defines what type object is exercised by code unit (procedure, function, view, etc)</param>
    /// <param name="codeUnit">Defines metadata for code unit name, parameters, etc</param>
    /// <param name="key">Defines key for procedure used to lookup procedure in symbol table</param>
    /// <param name="isTableValued">Whether this is a table-valued function (affects test case output)</param>
    /// <param name="arrayResultSetCount">Number of result sets for Snowpark array functions (0 if not applicable)</param>
    /// <param name="emitsDatabaseTokens">
    /// When true, the unit's database (source, target and physical deploy target) is
    /// authored as a database placeholder token rather than the unit's own database
    /// name. Callers set it for
    /// batch runs a fixture-declared unit whose SQL references databases resolved at run
    /// time. When false (the default, the generation lane), the unit's own database
    /// name is authored directly, since SQL generated from this unit's source resolves databases
    /// by those names.
    /// </param>
    public static CodeUnitWithSignatureTest Create(ObjectType objectType, CodeUnit codeUnit, ISymbolKey key, bool isTableValued = false, int arrayResultSetCount = 0, bool emitsDatabaseTokens = false)
        => new(codeUnit, key, objectType, isTableValued, arrayResultSetCount, emitsDatabaseTokens);

    private static string? TargetDatabaseToken(CodeUnit codeUnit)
    {
        var declared = codeUnit.Target?.Database;
        // A target database already authored as a token is returned as it stands, so it is never
        // wrapped a second time.
        if (BindingToken.IsToken(declared))
        {
            return declared;
        }

        var source = codeUnit.Source?.Database;
        // A source database that names a real database is preferred as the token basis; otherwise
        // the declared target database is tokenised.
        return BindingToken.ToToken(BindingToken.NamesDatabase(source) ? source : declared);
    }

    private static string? ResolvePhysicalTargetDatabase(CodeUnit codeUnit)
    {
        var status = codeUnit.CloudStatus?.Deployment;
        // Only a successful deployment with a non-blank destination counts; a failed, pending or
        // blank-target deployment leaves the physical database null so callers fall back to
        // TargetDatabase.
        if (status is { Status: OperationStatus.Success } deployment && !string.IsNullOrWhiteSpace(deployment.DeployedTo))
        {
            return deployment.DeployedTo;
        }

        return null;
    }

    /// <summary>
    /// Original key from symbol table (procedure name)
    /// may differ to actual key returned by procedure's AST
    /// </summary>
    private ISymbolKey OriginalKey => Key;

    /// <summary>
    /// All SQL parameters declared, in declaration order.
    /// A parameter carries a call value only via <see cref="ProcedureParameter.NeedsTestCaseValue"/>.
    /// </summary>
    /// <remarks>
    /// It is important to pass parameters in the right order,
    /// paramters key might be case insensitive
    /// or they might lack SqlModel.Key at all,
    /// so always sort by <see cref="ProcedureParameter.Position"/>
    /// </remarks>
    public IEnumerable<ProcedureParameter> OrderedParameters
        => Parameters
            .Cast<ProcedureParameter>()
            .OrderBy(p => p.Position);

    /// <summary>
    /// Parameter names in invocation order (declared SQL order)
    /// </summary>
    public IEnumerable<string> ParameterNames
        => OrderedParameters.Select(p => p.Name);

    /// <summary>
    /// Parameters receiving a call value, in invocation order
    /// </summary>
    public IEnumerable<ProcedureParameter> TestCaseParameters
        => OrderedParameters.Where(p => p.NeedsTestCaseValue);

    /// <summary>
    /// Names of parameters receiving a call value, in invocation order
    /// </summary>
    public IEnumerable<string> InputParameterNames
        => TestCaseParameters.Select(p => p.Name);

    /// <summary>
    /// Names of all OUT and INOUT parameters, in SQL order.
    /// Includes both value-call-slot (InOut) and result-only (Out) modes,
    /// so the emitted output-capture varbinding count matches the template unconditionally.
    /// </summary>
    public IEnumerable<string> OutputParameterNames
        => OrderedParameters
            .Where(p => p.IsOutput)
            .Select(p => p.Name);

    /// <summary>
    /// This checks every parameter without ordering, because only existence matters here.
    /// </summary>
    public bool HasOutputParameters
        => Parameters.Cast<ProcedureParameter>().Any(p => p.IsOutput);

    /// <summary>
    /// Checks whether a parameter receives a call value,
    /// and in which order among the test case values
    /// </summary>
    /// <param name="param"></param>
    /// <returns>Passed parameter's index or -1 otherwise</returns>
    public int GetTestCaseIndex(ProcedureParameter param)
    {
        if (!param.NeedsTestCaseValue)
            return -1;

        // The count of test-case parameters ahead of this one is its index, matched by Position
        // rather than reference. For example, if positions 0 and 2 take values and position 1 is
        // pure OUT, the parameter at position 2 gets index 1.
        return TestCaseParameters.TakeWhile(p => p.Position != param.Position).Count();
    }

    /// <summary>
    /// Finds a parameter by its name WITH the @ prefix (e.g., "@param1")
    /// </summary>
    /// <param name="name">Parameter name including @ prefix</param>
    /// <param name="keyFactory">Factory used to create symbol lookup key</param>
    /// <returns>The parameter if found, null otherwise</returns>
    public ProcedureParameter? FindParameter(string name, SqlSymbolKeyFactory keyFactory)
    {
        var key = keyFactory.CreateKey(name);
        // A symbol under this key that is not a ProcedureParameter is reported as null, the same
        // as a missing one.
        return GetSymbol(key) as ProcedureParameter;
    }

    /// <summary>
    /// Determines if a parameter is an output parameter (ParameterModeKind.Out or InOut)
    /// Parameter names must include the @ prefix
    /// </summary>
    /// <param name="name">Parameter name including @ prefix</param>
    /// <param name="keyFactory">Factory used to create symbol lookup key</param>
    /// <returns>True if parameter exists and is OUT/INOUT, false otherwise</returns>
    public bool IsOutputParameter(string name, SqlSymbolKeyFactory keyFactory)
    {
        var param = FindParameter(name, keyFactory);
        // An unknown name yields false rather than an error.
        return param is not null && param.IsOutput;
    }

    public string GetRunTemplate(ILanguageServiceFactory factory) => CallShape.GetRunTemplate(factory, this);

    public string GetPreExecuteTemplate(ILanguageServiceFactory factory) => CallShape.GetPreExecuteTemplate(factory, this);

    /// <summary>
    /// Retargets the procedure reference and values at the CodeUnit's target, preserving the
    /// declared parameters. Used for the upgrade test: the generated SQL calls procedures under
    /// their converted name/database/object type while the batch must invoke them under the
    /// deployed name with the original argument values.
    /// </summary>
    public CodeUnitWithSignatureTest AsTarget()
    {
        // Only procedure, function and view shapes are honoured from the target; any other or
        // missing target type falls back to the shape's default target object type.
        var objectType = TargetObjectType is ObjectType.Procedure or ObjectType.Function or ObjectType.View
            ? TargetObjectType.Value
            : CallShape.DefaultTargetObjectType;

        var target = new CodeUnitWithSignatureTest(
            Id,
            OriginalKey,
            objectType,
            name: TargetName ?? ScopeName,
            schemaName: TargetSchema ?? SchemaName,
            databaseName: PhysicalTargetDatabase ?? TargetDatabase ?? DatabaseName,
            isTableValued: IsTableValued);

        var builder = target.ToBuilder(false);
        // Parameters are re-added in position order onto the new unit's builder, so the retargeted
        // call keeps the source argument order and values. ArrayResultSetCount and file paths are
        // not carried over.
        foreach (var parameter in OrderedParameters)
        {
            builder.AddSymbol(parameter);
        }

        return target;
    }

    /// <summary>
    /// The interface member is implemented explicitly so callers on the concrete type get the
    /// concrete return type.
    /// </summary>
    ICodeUnitTest ICodeUnitTest.AsTarget() => AsTarget();

    public override string SymbolTypeName => CallShape.SymbolTypeName;
    /// <summary>
    /// This unit holds no storage of its own.
    /// </summary>
    protected override bool NeedsStorage => false;

    public T Accept<T>(ICodeUnitTestVisitor<T> visitor)
        => visitor.Visit(this);

    public IEnumerable<string> GetTestCaseSlotNames()
        => TestCaseParameters.Select(p => p.Name);
}
