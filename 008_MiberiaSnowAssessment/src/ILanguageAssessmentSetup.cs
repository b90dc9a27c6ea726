/*
 * Holds the per-language assessment settings: transformation contract names, required object
 * details, the object and file definitions, and whether comments count as converted lines. It also
 * defines how conversion entries are grouped, through the ObjectCriteria delegate and the entry
 * key parts, and which type names each categorizer type considers relevant.
 */
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;

public interface ILanguageAssessmentSetup
{
    string SourceLanguage { get; }
    List<string> TransformationContracts { get; }
    HashSet<string> RequiredObjectDetails { get; }
    bool EnableEmbeddedCategory { get; }
    IObjectDefinition ObjectDefinition { get; }
    IFileDefinition FileDefinition { get; }
    bool IgnoreCommentsAsConvertedLines { get; }
    Func<IDetailedConversionEntry, object> ObjectCriteria { get; }
    ElementsEntryKeyParts ElementsEntriesKeyParts { get; }
    HashSet<string> GetRelevantTypeNames(ElementsCategorizerTypes categorizerType);
}
