using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.TopLevelObjects;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Implements the Restricted Operations Report and Assessment Report Setup Language Specific methods for a generic source language
/// </summary>
public abstract class LanguageAssessmentSetup : ILanguageAssessmentSetup
{
    /// <summary>
    /// Set once by the constructor and never reassigned; ObjectCriteria, RequiredObjectDetails and
    /// both definition properties read them.
    /// </summary>
    private readonly IObjectDefinition _objectDefinition;
    private readonly IFileDefinition _fileDefinition;

    /// <summary>
    /// The source language to be used when generating the report
    /// </summary>
    public abstract string SourceLanguage { get; }

    /// <summary>
    /// Property that provides the set of supported transformation contracts
    /// </summary>
    public List<string> TransformationContracts { get; } =
    [
        "BQ->Snow", 
        "Db2->Snow", 
        "Dbx->Snow", 
        "Dr->Snow", 
        "GP->Snow", 
        "Hv->Snow", 
        "Nz->Snow", 
        "Ora->Js", 
        "Ora->Snow",
        "Pg->Snow", 
        "RS->Snow", 
        "Spark->Snow", 
        "Sy->Snow", 
        "Script->Snow", 
        "T12->Javascript",
        "Script->Python", 
        "T12->SqlSnow", 
        "TSql->Javascript", 
        "TSql->Snow", 
        "Vt->Snow"
    ];

    /// <summary>
    /// Property to check if the category of Embedded Languages would be added or not (by default all languages are enabled)
    /// </summary>
    public virtual bool EnableEmbeddedCategory => true;

    /// <summary>
    /// Abstract property that describes the custom visitors of the GrammarElements for a Language
    /// </summary>
    protected abstract IList<(string Prefix, Type ConstantType)> CustomLanguages { get; }

    /// <summary>
    /// Provides the method to match the file object key with the object summary key
    /// </summary>
    public Func<IDetailedConversionEntry, object> ObjectCriteria => c =>
        ObjectSummaryKeyFactory.CreateKey(_objectDefinition.GetObjectSummaryKey(c), _fileDefinition.GetFileExtension(c.FileName), c.IsEmbedded);

    /// <summary>
    /// A set object definition to fetch element related to objects
    /// </summary>
    public HashSet<string> RequiredObjectDetails => _objectDefinition.TopLevelTypeNames;

    /// <summary>
    /// Object definition to distinguish how objects are processed and detected
    /// </summary>
    public IObjectDefinition ObjectDefinition => _objectDefinition;

    /// <summary>
    /// File definition to distinguish how scripts are processed and detected
    /// </summary>
    public IFileDefinition FileDefinition => _fileDefinition;

    /// <summary>
    /// Determines if converted lines must exclude comments
    /// </summary>
    public bool IgnoreCommentsAsConvertedLines => false;

    /// <summary>
    /// Method to determine how the different elements entries are related to lines of the script
    /// </summary>
    public virtual ElementsEntryKeyParts ElementsEntriesKeyParts => ElementsEntryKeyParts.FileId | ElementsEntryKeyParts.GrammarElement;

    /// <summary>
    /// Creates a new instance of the language configuration to build the node name filters
    /// </summary>
    protected LanguageAssessmentSetup(
        IObjectDefinition objectDefinition) : this(objectDefinition, new FileDefinition())
    {
    }

    /// <summary>
    /// Neither argument is checked for null; a null here only fails later, when ObjectCriteria or
    /// RequiredObjectDetails is used.
    /// </summary>
    protected LanguageAssessmentSetup(IObjectDefinition objectDefinition, IFileDefinition fileDefinition)
    {
        _objectDefinition = objectDefinition;
        _fileDefinition = fileDefinition;
    }

    /// <summary>
    /// The list of languages configured to generate node name summaries to filter and detect the source language
    /// </summary>
    protected IEnumerable<(string Prefix, Type ConstantType)> Languages => CustomLanguages.Concat([(SqlLanguageServices.Instance.Prefix, typeof(SqlConstants))]);

    /// <summary>
    /// Retrives the universe of possible node names
    /// </summary>
    public HashSet<string> GetRelevantTypeNames(ElementsCategorizerTypes categorizerType)
        => categorizerType switch
        {
            ElementsCategorizerTypes.Attributes => GetAstsWithAttributeUniverse(),
            _ => GetFilteredNodeNameUniverse()
        };

    /// <summary>
    /// Checks if the Type is a valid one
    /// </summary>
    private static bool IsValidAst<TAttribute>(Type type, string interfaceName) where TAttribute : Attribute
        => Attribute.GetCustomAttribute(type, typeof(TAttribute)) as TAttribute != null
           || type.GetInterface(interfaceName) != null;

    /// <summary>
    /// Scans every type of each language's constants assembly, so languages sharing one assembly
    /// add the same names once. A type counts when it carries GrammarElementAttribute or implements
    /// an interface with that plain name. Type.Name has no namespace, so types with the same name
    /// in different namespaces become one entry.
    /// </summary>
    private HashSet<string> GetAstsWithAttributeUniverse()
        => Languages
            .Select(x => x.ConstantType.Assembly)
            .SelectMany(assembly => assembly.GetTypes())
            .Where(type => IsValidAst<GrammarElementAttribute>(type, "IDynamicGrammarElement"))
            .Select(type => type.Name)
            .ToHashSet();

    /// <summary>
    /// Builds names from the public fields of each constants type with the language prefix in
    /// front. For example, prefix "Sql" and a field "Select" give "SqlSelect". The generic SQL
    /// entry is always last in Languages. Names that two languages produce the same way are kept
    /// only once.
    /// </summary>
    private HashSet<string> GetFilteredNodeNameUniverse()
    {
        var uniqueNodeNames = new HashSet<string>();
        foreach (var childClass in Languages.SelectMany(x => x.ConstantType.GetFields().Select(field => x.Prefix + field.Name)))
        {
            uniqueNodeNames.Add(childClass);
        }

        return uniqueNodeNames;
    }
}
