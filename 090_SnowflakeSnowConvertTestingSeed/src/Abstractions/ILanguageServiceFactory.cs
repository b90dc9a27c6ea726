using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Models;
using Snowflake.SnowConvert.Testing.Seed.Registry;

namespace Snowflake.SnowConvert.Testing.Seed.Abstractions;

/// <summary>
/// Internal factory for source-language-specific service construction.
/// Created by SourceDialect V2 subclasses.
/// </summary>
internal interface ILanguageServiceFactory
{
    /// <summary>Which source dialect this factory serves. Mirrors the SourceDialect subclass that creates it.</summary>
    SourceDialect Dialect { get; }

    /// <summary>Create a parser for this dialect.</summary>
    SqlParser GetParser();

    /// <summary>
    /// The nullable result leaves room for a third answer besides true and false.
    /// </summary>
    bool? IsTableValuedReturns(SqlReturnsType returnsType);

    SqlSymbolKeyFactory GetSymbolKeyFactory();

    ILanguageMappings GetTypeMappings();

    bool SupportsDialect(SourceDialect dialect);

    bool AppearsInCall(ParameterModeKind mode);

    bool NeedsTestCaseSlot(ParameterModeKind mode);

    bool ShouldValidateRunStep(CodeUnitWithSignatureTest codeUnit);

    int CountArrayResultSets(string convertedDdl);

    IReadOnlySet<ObjectType> ArrayResultSetObjectTypes { get; }

    bool EmitsDatabaseTokens { get; }

    bool BindsProcedureArgumentsByName { get; }

    SqlType GetTypeFromString(string typeString);

    string ResolveCallSchema(IReadOnlyList<string> nameParts);

    /// <summary>Render the EXEC template for a code unit.</summary>
    string GetExecTemplate(CodeUnitWithSignatureTest codeUnit);

    /// <summary>
    /// Macros render through the ordinary EXEC template unless a dialect overrides this.
    /// </summary>
    string GetMacroExecTemplate(CodeUnitWithSignatureTest codeUnit) => GetExecTemplate(codeUnit);

    string GetFunctionExecTemplate(CodeUnitWithSignatureTest codeUnit);

    string GetPreExecuteTemplate(CodeUnitWithSignatureTest codeUnit);

    /// <summary>
    /// By default no declaration is emitted for a parameter.
    /// </summary>
    string GetDeclaration(CodeUnitWithSignatureTest codeUnit, ProcedureParameter param) => null;

    /// <summary>Platform-native reference to the variable a callee's UNSPECIFIED parameter resolved to.</summary>
    string RenderCursorReference(CodeUnitWithSignatureTest codeUnit, ProcedureParameter param);

    object NormalizeTestCaseValue(ProcedureParameter param, object value);

    IQueryLogReadStrategy GetQueryLogReadStrategy(
        IScaiLogger logger,
        CsvQueryConfiguration csvConfig = null,
        IReadOnlySet<string> knownFunctionNames = null,
        IReadOnlySet<string> knownProcedureNames = null);

    string PrepareLoggedStatement(string statement);

    ISqlNodeWithSignatureCall FindLoggedCall(ICompound root, IReadOnlySet<string> procedureCallNames);

    IEnumerable<string> GetCallNames(CodeUnitWithSignatureTest codeUnit);
}
