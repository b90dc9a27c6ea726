using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Common.Contracts.Fingerprint;

namespace Miberia.Common.Contracts.AssessmentModel;

/// <summary>
/// Kept separate from ICodeModelWriter, which is IDisposable. This part is meant to stay usable
/// after that writer is disposed, so custom properties computed by a later post-processing step can
/// still be appended.
/// </summary>
public interface IPostDisposeCodeModelWriter
{
    /// <summary>
    /// Adds a list of custom properties to the output model after code processor execution is finished.
    /// Please use this method if you are using any postcode processor.
    /// </summary>
    /// <param name="customProperties">List of properties to be added to the model.</param>
    void AddCustomProperties(IEnumerable<KeyValuePair<string, string>> customProperties);
}

/// <summary>
/// Write side of one code processor's model. Records are tied together by identifiers. The fileId
/// passed to AddInventoryEntry, AddWordCounts, AddLineCounts and AddFileInProjectEntry should name
/// a file added with AddFile, and the projectId should name a project added with AddProject. Call
/// AddInventory before adding entries under the same name. additionalFieldsValues pair with
/// additionalFieldsNames by position: fields ("Kind", "Scope") with values ("Form", "Public") give
/// Kind=Form and Scope=Public. Sizes and counts are int, so AddFile cannot record a file larger
/// than int.MaxValue bytes (about 2 GiB). Call SetAdditionalOutputPaths before
/// CopyFingerprintOnAdditionalOutputPaths, since the copy goes to those paths.
/// </summary>
public interface ICodeModelWriter : IDisposable
{
    /// <summary>
    /// Give this to any processing that runs after this writer has been disposed.
    /// </summary>
    IPostDisposeCodeModelWriter PostDisposeCodeModelWriter { get; }
    /// <summary>
    /// Location of this code model's output.
    /// </summary>
    string Path { get; }

    /// <summary>
    /// Adds a file to the output model.
    /// </summary>
    /// <param name="filePath">The path to the file to be added to the model output.</param>
    /// <param name="technology">The technology of the file to be added to the model output.</param>
    /// <param name="fileKind">Identifies if it is a source code file, a project file, a resource file or an other type.</param>
    /// <param name="binaryKind">Specifies if the file is a binary or non binary.</param>
    /// <param name="bytes">The size of the file to be added to the model output.</param>
    /// <param name="supportedStatus">Indicates if the file is supported.</param>
    /// <param name="processed">Identifies if the file was successfully parsed and/or converted.</param>
    void AddFile(string filePath, string technology, FileKind fileKind, FileBinaryKind binaryKind, int bytes, SupportedStatus supportedStatus = SupportedStatus.DoesNotApply, ProcessedStatus processed = ProcessedStatus.DoesNotApply);

    /// <summary>
    /// Adds a project to the output model.
    /// </summary>
    /// <param name="path">The path to the project to be added to the model output.</param>
    /// <param name="name">The name to the project to be added to the model output.</param>
    /// <param name="projectKind">The kind of the project to be added to the model output.</param>
    /// <param name="supported">Indicates if the project is supported.</param>
    /// <param name="processed">Indicates if the project was processed.</param>
    void AddProject(string path, string name, ProjectKind projectKind, SupportedStatus supported, ProcessedStatus processed);

    /// <summary>
    /// Adds a project fingerprint to the output model.
    /// Include this information in case you are going to process this project again in the future.
    /// 20.3+
    /// </summary>
    void AddFingerprint(IFingerprint fingerprint);

    /// <summary>
    /// Adds a project reference to the output model, relating the source and target IDs.
    /// </summary>
    /// <param name="sourceId">The file identifier that contains the reference.</param>
    /// <param name="targetId">The file identifier that the reference is pointing to.</param>
    void AddProjectReference(string sourceId, string targetId);

    /// <summary>
    /// Adds an inventory to the output model.
    /// </summary>
    /// <param name="inventoryName">The inventory name to be added to the output model.</param>
    /// <param name="additionalFieldsNames">The names used to identify the value entries added in the method <see cref="AddInventoryEntry(string, string, string, string, int, string[])"/>.</param>
    void AddInventory(string inventoryName, params string[] additionalFieldsNames);

    /// <summary>
    /// Adds an inventory element entry to the output model.
    /// </summary>
    /// <param name="inventoryName">The inventory name.</param>
    /// <param name="element">The inventory element being added to the output model.</param>
    /// <param name="projectId">The project identifier.</param>
    /// <param name="fileId">The file identifier that contains the element, it should correspond to a file added with <see cref="AddFile(string, string, FileKind, FileBinaryKind, int, SupportedStatus, ProcessedStatus)"/></param>
    /// <param name="count">The number of times inventory element got to be processed.</param>
    /// <param name="additionalFieldsValues">The values that will be added to the output model.</param>
    void AddInventoryEntry(string inventoryName, string element, string projectId, string fileId, int count, params string[] additionalFieldsValues);

    /// <summary>
    /// Adds a notification to the output model, use this method when a diagnostic code is available.
    /// </summary>
    /// <param name="code">The diagnostic code associated to the message.</param>
    /// <param name="args">The inserts that will be added on the final notification message.</param>
    /// <param name="projectId">The project identifier that is generating the issue.</param>
    /// <param name="fileId">The file identifier that is generating the issue.</param>
    /// <param name="line">The line number associated to the notification.</param>
    /// <param name="column">The column index associated to the notification.</param>
    void AddNotification(string code, string[] args, string? projectId = null, string? fileId = null, int? line = null, int? column = null);

    /// <summary>
    /// Adds a notification to the output model, use this method when a diagnostic code is not available.
    /// </summary>
    /// <param name="code">The diagnostic code associated to the message.</param>
    /// <param name="projectId">The project identifier that is generating the issue.</param>
    /// <param name="fileId">The file identifier that is generating the issue.</param>
    /// <param name="line">The line number associated to the notification.</param>
    /// <param name="column">The column index associated to the notification.</param>
    void AddNotification(string code, string? projectId = null, string? fileId = null, int? line = null, int? column = null);

    /// <summary>
    /// Adds a library element.
    /// </summary>
    /// <param name="libraryId">The library identifier associated to the element.</param>
    /// <param name="declaringTypeId">The declaring type identifier associated to the element.</param>
    /// <param name="elementSignature">The signature that uniquely identifies the element.</param>
    /// <param name="entityKind">The element's entity kind.</param>
    /// <param name="supportByThen">Identifies if there is a direct, partial, none or not applicable.</param>
    /// <param name="count">The number of elements to be added.</param>
    /// <param name="signatureAttribute">Represents specific signature attribute, e.g. for method helps to identify overriden methods.</param>
    /// <param name="referenceTypeId">The reference type identifier associated to the element.</param>
    /// <param name="domain">The domain name of the library element.</param>
    void AddLibraryElement(
        string libraryId,
        string declaringTypeId,
        string elementSignature,
        EntityKind entityKind,
        SupportByThen supportByThen,
        int count,
        string? signatureAttribute = null,
        string? referenceTypeId = null,
        string? domain = null);

    /// <summary>
    /// Adds a custom dataset metadata to be included on the output model, the sourceFile specified on this method parameters will be used afterwards to be incorporated on the output folder.
    /// </summary>
    /// <param name="name">The name of the dataset being included on the output model.</param>
    /// <param name="sourceFile">The path of the source dataset file.</param>
    void AddCustomDataset(string name, string sourceFile);

    /// <summary>
    /// Adds a parse error information to the output model.
    /// </summary>
    /// <param name="errorMessage">The parse error message.</param>
    /// <param name="file">The file path.</param>
    /// <param name="line">The line number in the source file.</param>
    /// <param name="column">The column index on the line.</param>
    /// <param name="charCount">The number of characters that could not be parsed.</param>
    /// <param name="nodeType">The syntax node type associated to the error, if available.</param>
    void AddParseErrorEntry(string errorMessage, string file, int line, int column, int charCount, string? nodeType = null);

    /// <summary>
    /// Adds a syntax node and conversion info to the model output.
    /// </summary>
    /// <param name="nodeType">The node type being added.</param>
    /// <param name="conversionResult">The conversion result.</param>
    /// <param name="charCount">The number characters associated with the syntax node.</param>
    /// <param name="occurrences">The number of times the syntax node is being processed.</param>
    /// <param name="accumulatedResult">The accumulated conversion result to be used at the moment of running the post-processor.</param>
    /// <param name="accumulatedCharCount">The accumulated number of characters associated to the syntax node.</param>
    void AddConversionRateEntry(string nodeType, ConversionResult conversionResult, int charCount, int occurrences = 1, ConversionResult? accumulatedResult = null, int? accumulatedCharCount = null);

    /// <summary>
    /// Adds an element into the model.
    /// </summary>
    /// <param name="id">The element identifier.</param>
    /// <param name="kind">The Entity kind.</param>
    /// <param name="fileId">The file identifier that contains the element.</param>
    /// <param name="projectId">The project identifier that contains the file.</param>
    /// <param name="elementProperties">The element properties.</param>
    void AddElement(string id, EntityKind kind, string? fileId, string? projectId, params KeyValuePair<string, string>[] elementProperties);

    /// <summary>
    /// Adds an element property.
    /// </summary>
    /// <param name="elementId">The element identifier.</param>
    /// <param name="name">The name of the property.</param>
    /// <param name="value">The value associated to the property.</param>
    void AddElementProperty(string elementId, string name, string value);

    /// <summary>
    /// Adds a relationship between two elements.
    /// </summary>
    /// <param name="elementId1">The element identifier that contains the element reference.</param>
    /// <param name="elementId2">The target element identifier.</param>
    /// <param name="relKind">The relationship kind.</param>
    /// <param name="relationshipProperties">The relationship properties.</param>
    void AddRelationship(string elementId1, string elementId2, RelationshipKind relKind, params KeyValuePair<string, string>[] relationshipProperties);

    /// <summary>
    /// Adds a relationship property.
    /// </summary>
    /// <param name="relationshipId">The relationship identifier.</param>
    /// <param name="name">The name of the property.</param>
    /// <param name="value">The value associated to the property.</param>
    void AddRelationshipProperty(int relationshipId, string name, string value);

    /// <summary>
    /// Adds word counts for a specific file.
    /// </summary>
    /// <param name="fileId">The file identifier.</param>
    /// <param name="keyword">The keyword being counted.</param>
    /// <param name="count">The amount of times a keyword appears.</param>
    void AddWordCounts(string fileId, string keyword, int count);

    /// <summary>
    /// Adds line counts for a specific file.
    /// </summary>
    /// <param name="fileId">The file identifier.</param>
    /// <param name="lineKind">The kind associated to the line count.</param>
    /// <param name="count">The amount of lines that are associated to the line kind.</param>
    void AddLineCounts(string fileId, LineKind lineKind, int count);

    /// <summary>
    /// Adds a relationship between project and file.
    /// </summary>
    /// <param name="fileId">The file identifier to be related to the project.</param>
    /// <param name="projectId">The project identifier that will contains the file.</param>
    void AddFileInProjectEntry(string fileId, string projectId);

    /// <summary>
    /// Adds an external library.
    /// </summary>
    /// <param name="libraryId">The library identifier.</param>
    /// <param name="version">The library version.</param>
    /// <param name="friendlyName">The library friendly name.</param>
    /// <param name="binaryName">The library binary name.</param>
    /// <param name="kind">Identifies if the binary is a DLL or an executable.</param>
    void AddExternalLibrary(string libraryId, string version, string friendlyName, string binaryName, LibraryKind kind);

    /// <summary>
    /// Adds an external library reference to a project.
    /// </summary>
    /// <param name="projectId">The project identifier that contains the reference.</param>
    /// <param name="externalLibraryId">The library identifier that is being referenced.</param>
    void AddExternalLibraryReferences(string projectId, string externalLibraryId);

    /// <summary>
    /// Adds a custom property to the output model.
    /// </summary>
    /// <param name="name">The name of the custom property.</param>
    /// <param name="value">The value of the custom property.</param>
    void AddCustomProperty(string name, string value);

    /// <summary>
    /// Sets the paths where the fingerprint of the output tool resource model file will be replicated.
    /// 20.3+
    /// </summary>
    void SetAdditionalOutputPaths(List<string> paths);

    /// <summary>
    /// Replicates the fingerprint of the output tool resource model file in the specified paths.
    /// 20.3+
    /// </summary>
    void CopyFingerprintOnAdditionalOutputPaths();
}
