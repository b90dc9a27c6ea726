/*
 * Turns SQL content into an AstSource whose root is marked ephemeral, by one of two paths. Load
 * creates the item through the imported Repository and stores the rebuilt copy back. ParseQuery
 * parses directly with a script parser and touches no repository. Both pick a per-language loader
 * from the imported providers. Both give names the file definition rejects a ".sql" suffix while
 * processing, then restore the caller's name on the result. NonShared creation gives each importer
 * its own instance, so the language cache is per instance.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.Parser;
using System.Threading;
using System;
using System.Linq;

namespace Miberia.Snow.SnowConvert.API;

/// <summary>
/// Loads and parses SQL content into <see cref="AstSource"/> items marked as ephemeral
/// </summary>
[Export(typeof(ISqlLoader))]
[Export(typeof(ISqlQueryParser))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class SqlLoader : ISqlLoader, ISqlQueryParser
{
    /// <summary>
    /// Appended only to names the file definition rejects. For example, "orders" is processed as
    /// "orders.sql", and the returned source is renamed back to "orders".
    /// </summary>
    private const string SqlFileExtension = ".sql";
    private readonly IFileDefinition fileDefinition;
    private readonly ISqlParsingErrorMessageCustomizer errorMessageCustomizer;
    private readonly IEnumerable<ISqlLoaderProvider> loaders;
    /// <summary>
    /// Built lazily on the first GetParser call. ToDictionary throws if two providers report the
    /// same language.
    /// </summary>
    private Dictionary<SourceLanguage, ISqlLoaderProvider> languageParsers;

    /// <summary>
    /// Gets or sets the repository to use for loading
    /// </summary>
    [Import(AllowDefault = true, AllowRecomposition = true)]
    public Repository Repository { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlLoader"/> class.
    /// </summary>
    [ImportingConstructor]
    public SqlLoader(
        IAssessmentConfigurationProvider assessmentConfigurationProvider,
        [Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer errorMessageCustomizer,
        [ImportMany] IEnumerable<ISqlLoaderProvider> loaders)
    {
        // The null-conditional chain means a null provider, configuration or file definition all
        // end in an ArgumentNullException reported under the provider parameter's name.
        System.ArgumentNullException.ThrowIfNull(assessmentConfigurationProvider?.Configuration?.FileDefinition, nameof(assessmentConfigurationProvider));
        this.fileDefinition = assessmentConfigurationProvider.Configuration.FileDefinition;
        this.errorMessageCustomizer = errorMessageCustomizer;
        this.loaders = loaders;
    }

    /// <inheritdoc/>
    public AstSource Load(SourceLanguage language, string itemName, object content)
    {
        var isSupported = this.fileDefinition.IsFileSupported(itemName);
        var virtualName = (isSupported) ? itemName : itemName + SqlFileExtension;

        // Load needs Repository set; the loader returned here drives how CreateItem turns the
        // content into items.
        var loader = this.GetParser(language);
        var result = this.Repository.CreateItem(virtualName, content, loader);
        result.Get(out var items);

        // The first created item is taken as the source; its rebuilt ephemeral copy is stored.
        var source = items.FirstOrDefault() as AstSource;
        var lastItem = items.LastOrDefault();
        if (source is null)
        {
            return null;
        }

        // The source is changed through a builder round trip. If the root is null, the rebuilt
        // source carries no ephemeral marking.
        var builder = source.ToBuilder();
        var root = builder.Root;
        if (root is not null)
        {
            root.MarkAsEphemeral(builder);
        }

        source = builder.ToSource();
        // A found source means items is non-empty, so storing is skipped only when the last
        // element itself is null.
        if (lastItem is not null)
        {
            // The stored item is the rebuilt ephemeral source, not the one captured before
            // marking.
            this.Repository.Store(source);
        }

        // Renames back only when the suffix was added, so callers see their original item name.
        return isSupported ? source : source.SetItemName(itemName);

    }

    private IRepoLoader GetParser(SourceLanguage language)
    {
        this.languageParsers ??= this.loaders.ToDictionary(loaderProvider => loaderProvider.Language);

        // The indexer throws KeyNotFoundException when no provider was imported for the language.
        return this.languageParsers[language].GetLoader();
    }

    /// <inheritdoc/>
    public AstSource ParseQuery(SourceLanguage language, string itemName, string content)
    {
        var isSupported = this.fileDefinition.IsFileSupported(itemName);
        var virtualName = isSupported ? itemName : itemName + SqlFileExtension;

        var loader = this.GetParser(language);

        // Only loaders that also implement IScriptParser can parse here; any other loader yields
        // null rather than an exception.
        if (loader is not IScriptParser astLoader)
        {
            return null;
        }

        // CancellationToken.None means this parse cannot be cancelled by the caller.
        var source = astLoader.Parse(virtualName, content, CancellationToken.None);

        if (source is null)
        {
            return null;
        }

        var builder = source.ToBuilder();
        // Unlike Load, the rebuilt source is only returned, never stored.
        builder.Root.MarkAsEphemeral(builder);

        source = builder.ToSource();
       
        return isSupported ? source : source.SetItemName(itemName);
    }
}
