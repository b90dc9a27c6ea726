using Zenletia.Common.AST;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Assessment;

/// <summary>
/// It defines a common interface to accomplish elements recognition in the assessment, occurrences collection and Dependencies collection independently from the direction of the dependencies.
/// This is a mechanism to achieve the goal of a centralized recognition for top level code units
/// </summary>
public interface ISqlCodeUnitValidator 
{
    /// <summary>
    /// It provides the resolver of the code unit information
    /// </summary>
    ICodeUnitInformationResolver CodeUnitInformationResolver { get; }

    /// <summary>
    /// It identifies if the object is a registered procedural object type
    /// </summary>
    bool IsCurrentObjectProcedure(TopLevelType type);

    /// <summary>
    /// It identifies if the object is a registered function object type
    /// </summary>
    bool IsCurrentObjectFunction(TopLevelType type);

    /// <summary>
    /// It identifies if the object is a supported by a procedural runnable logic
    /// </summary>
    bool IsProceduralObjectType(TopLevelType topLevelType);

    /// <summary>
    /// Identifies if the current node should count as a Top Level object
    /// It uses the <see cref="ISqlCodeUnitInformationBuilderRepository"/> to identify the object as part of its inventory of supported object types extracted from the provider
    /// </summary>
    bool ShouldCountAsTopLevel(ICompound node, ISnowReportContext ctx);

    /// <summary>
    /// Identifies if the current node should count as a Embedded code unit like a block or inner procedural block within a procedure declaration
    /// </summary>
    bool ShouldCountAsEmbedded(ICompound node, ISnowReportContext ctx) => false;


    /// <summary>
    /// It extracts all information related to the Top Level Code Unit and how to represented it.
    /// </summary>
    CodeUnitIdentity CreateCodeUnitIdentity(ICompound node, TopLevelCategory category, Miberia.Snow.Assessment.ISnowReportContext ctx);
}
