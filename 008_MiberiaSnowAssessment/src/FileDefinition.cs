namespace Miberia.Snow.Assessment;

/// <summary>
/// File definitions.
/// </summary>
public class FileDefinition : IFileDefinition
{
    /// <summary>
    /// Keys are matched exactly as Path.GetExtension returns them, including the leading dot and
    /// case, so ".SQL" is unsupported with the default map.
    /// </summary>
    private readonly Dictionary<string, FileExtensions> fileKinds;

    /// <summary>
    /// Initializes a new instance of the <see cref="FileDefinition"/> class.
    /// </summary>
    public FileDefinition() : this(new Dictionary<string, FileExtensions>
    {
        { ".sql", FileExtensions.Sql },
    })
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="FileDefinition"/> class.
    /// </summary>
    public FileDefinition(Dictionary<string, FileExtensions> fileKinds)
    {
        this.fileKinds = fileKinds;
    }

    /// <summary>
    /// Gets the supported file languages.
    /// </summary>
    public virtual IEnumerable<IFileLanguage> FileLanguages
    {
        get
        {
            // Only SQL is offered here; subclasses override to add languages.
            yield return new SqlFileLanguage();
        }
    }

    /// <summary>
    /// Gets the supported file kinds.
    /// </summary>
    public virtual IEnumerable<FileKind> SupportedFileKinds
    {
        get
        {
            yield return FileKind.Sql;
        }
    }
    /// <summary>
    /// Gets the file extension name.
    /// </summary>
    public string GetFileExtensionName(IAstSource source)
    {
        return GetFileExtension(source).GetName();
    }

    /// <summary>
    /// Gets the file extension of the source.
    /// </summary>
    public FileExtensions GetFileExtension(IAstSource source) => GetFileExtension(source.GetItemName());

    /// <summary>
    /// Determines if the file is supported.
    /// </summary>
    public bool IsFileSupported(string inputPath)
    {
        return GetFileExtension(inputPath) != FileExtensions.None;
    }

    /// <summary>
    /// Gets the file extension.
    /// </summary>
    public virtual FileExtensions GetFileExtension(string path)
    {
        // A path with no extension yields an empty string, which is not mapped and gives None.
        if (!fileKinds.TryGetValue(Path.GetExtension(path), out var kind))
        {
            return FileExtensions.None;
        }
        return kind;
    }

    /// <summary>
    /// Determines if the file is supported.
    /// </summary>
    public bool IsFileSupported(IAstSource source)
    {
        return GetFileExtension(source) != FileExtensions.None;
    }
}
