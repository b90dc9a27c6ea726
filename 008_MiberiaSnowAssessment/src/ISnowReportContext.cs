/*
 * Exposes the reporter's state while it walks a syntax tree: file identity and language, nesting
 * and procedural flags, the code unit hierarchy, and top-level code unit builders. Only the
 * hierarchy, IsInsidePromotedScriptUnit and NestingLevel can be set through this interface.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Interface to provide the Snow Reporter's specific context information.
/// </summary>
public interface ISnowReportContext : ISearchState
{
    Dictionary<string, string> UseDatabasesMappings { get; }

    int EmbeddedCodeStartLine { get; }

    CodeUnitInformationHierarchy CodeUnitInformationHierarchy { get; set; }

    bool IsInsideProceduralObject { get; }

    bool IsEmbeddedInProceduralBlock { get; }

    bool IsInsidePromotedScriptUnit { get; set; }

    IAst OriginalNode { get; }

    string CurrentFileName { get; }

    string SourceLanguage { get; }

    string CurrentFileType { get; }

    string PartitionKey { get; }

    string InputPath { get; }

    int NestingLevel { get; set; }

    AstLocatorToken CurrentFileLocator { get; }

    Compound Parent { get; }

    IDecorable ItemInstance { get; }
    
    /// <summary>
    /// Keys are long values, the same type as ISqlCodeUnitInformation.Key, and each value is a
    /// builder that can take EWIs and UDFs.
    /// </summary>
    Dictionary<long, ISqlCodeUnitInformationBuilder> TopLevelsInformation { get; }

    /// <summary>
    /// Takes the same procedural-object flag as GenerateAdditionalDetails below.
    /// </summary>
    void SetupTopLevelInformation(CodeUnitInformation codeUnitInformation, bool isProceduralObjectType);

    void GenerateAdditionalDetails(bool isProceduralObjectType);

    string GetImplicitHierarchyName();
}
