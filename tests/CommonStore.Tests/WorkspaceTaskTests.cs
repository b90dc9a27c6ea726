/*
 * Tests a workspace task end to end. A minimal text source type with its builder, serializer and
 * .txt loader is composed through MEF with the repository and workspace assemblies. An EFProcess
 * loads a workspace over a folder and runs the task, which rewrites each source, and a fresh
 * repository then reads the stored results back. UpperCaseTask and FailingOnBadTextTask differ
 * only in the failure on the text "bad", and each test adds just one of them to its catalog.
 * Session data gives the process the input workspace name, the item metadata, a lazily created
 * repository and its folder.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Miberia.Common.Tasks;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Parser;

namespace CommonStore.Tests;

/// <summary>A text file loaded as a source.</summary>
public sealed class TextSource : RepositoryItem, IAstSource
{
    public TextSource(string name, string text)
        : base(name)
    {
        Text = text;
    }

    public string Text { get; }

    /// <summary>
    /// Plain text has no syntax tree and no parse errors, so Root is null and Errors is empty.
    /// </summary>
    public Compound Root => null;

    public IReadOnlyList<ParseError> Errors => [];

    public string Language => "Text";

    public LanguageServices Services => null;

    /// <summary>
    /// The locator token is built from the item name alone.
    /// </summary>
    public AstLocatorToken GetLocatorToken() => new(Name);

    protected override RepositoryItemBuilder CreateBuilder() => new Builder(this);

    /// <summary>Edits the text of a source.</summary>
    public sealed class Builder : RepositoryItemBuilder
    {
        public Builder(TextSource origin)
            : base(origin)
        {
            Text = origin.Text;
        }

        public string Text { get; set; }

        /// <summary>
        /// Only a change of text counts as a modification, so a builder whose text was never
        /// changed reports no edit.
        /// </summary>
        protected override bool IsModified() => Text != ((TextSource)Origin).Text;

        /// <summary>
        /// The new item keeps the builder's name and current text.
        /// </summary>
        protected override RepositoryItem CreateNewItem() => new TextSource(Name, Text);
    }

    [Export(typeof(ISerializerDelegate))]
    public sealed class Serializer : SerializerDelegate<TextSource>
    {
        public override long Key => 638700000000000002L;

        protected override void Serialize(TextSource value, SerializerContext ctx)
        {
            // Name is written before Text, and CreateObject reads the two strings back in that
            // same order, so the two methods must stay matched.
            ctx.Writer.Write(value.Name);
            ctx.Writer.Write(value.Text);
        }

        protected override TextSource CreateObject(SerializerContext ctx) => new(ctx.Reader.ReadString(), ctx.Reader.ReadString());
    }

    /// <summary>Loads ".txt" files.</summary>
    [Export(typeof(LoaderProvider))]
    public sealed class Provider : LoaderProvider, IRepoLoader
    {
        protected override IEnumerable<string> SupportedExtensions => [".txt"];

        /// <summary>
        /// The provider itself is returned as the loader for every item, because Load uses nothing
        /// but the item name.
        /// </summary>
        protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host) => this;

        public bool Load(string itemName, in LoadContext context, out LoaderResult result)
        {
            // The item name is used as the file path. Load always reports success, and a missing
            // file throws from File.ReadAllText instead.
            result = new LoaderResult(new TextSource(itemName, File.ReadAllText(itemName)));
            return true;
        }

        public Task<LoaderResult> LoadAsync(string itemName, in LoadContext context)
            => Task.FromResult(new LoaderResult(new TextSource(itemName, File.ReadAllText(itemName))));
    }
}

/// <summary>Upper-cases the text of every source of the workspace.</summary>
[Export(typeof(EFTask)), PartCreationPolicy(CreationPolicy.NonShared)]
public sealed class UpperCaseTask : WorkspaceTask
{
    protected override Task<RepositoryItemBuilder> UpdateItemAsync(Row itemRow, IAstSource item)
    {
        // ToBuilder starts from the current text, and the edited builder is what UpdateItemAsync
        // hands back to WorkspaceTask.
        var builder = (TextSource.Builder)((TextSource)item).ToBuilder();
        builder.Text = builder.Text.ToUpperInvariant();
        return Task.FromResult<RepositoryItemBuilder>(builder);
    }
}

/// <summary>Upper-cases the text of every source, and fails on a source that reads "bad".</summary>
[Export(typeof(EFTask)), PartCreationPolicy(CreationPolicy.NonShared)]
public sealed class FailingOnBadTextTask : WorkspaceTask
{
    protected override Task<RepositoryItemBuilder> UpdateItemAsync(Row itemRow, IAstSource item)
    {
        // Throws before any builder is made for this source.
        if (((TextSource)item).Text == "bad")
            throw new InvalidOperationException("bad source");
        var builder = (TextSource.Builder)((TextSource)item).ToBuilder();
        builder.Text = builder.Text.ToUpperInvariant();
        return Task.FromResult<RepositoryItemBuilder>(builder);
    }
}

public class WorkspaceTaskTests
{
    /// <summary>
    /// The one workspace relation, named Texts and covering .txt items, that both tests put in
    /// their workspace metadata.
    /// </summary>
    private static readonly WorkspaceRelation Texts = ("Texts", ".txt");

    /// <summary>
    /// Runs a workspace task over a folder's files: each file is loaded, updated and stored, and the
    /// new workspace, stored in the repository, refers to the updated sources.
    /// </summary>
    [Fact]
    public async Task WorkspaceTask_UpdatesEverySourceAndStoresTheNewWorkspace()
    {
        using var inputs = new TempFolder();
        using var repoFolder = new TempFolder();
        // Two .txt files, one of them in a subfolder, plus a .md file. The final assertion expects
        // only the two texts, so the .md file must be left out.
        File.WriteAllText(Path.Combine(inputs.Path, "a.txt"), "select 1");
        Directory.CreateDirectory(Path.Combine(inputs.Path, "sub"));
        File.WriteAllText(Path.Combine(inputs.Path, "sub", "b.txt"), "select 2");
        File.WriteAllText(Path.Combine(inputs.Path, "ignored.md"), "not a source");
        // The workspace name is a path inside the input folder, and the stored workspace is later
        // retrieved under this same name.
        var workspaceName = Path.Combine(inputs.Path, "input.wsp");

        // The catalog joins the library assemblies with only this test's own serializer, loader
        // and task types.
        using var catalog = new AggregateCatalog(
            new AssemblyCatalog(typeof(Repository).Assembly),
            new AssemblyCatalog(typeof(Workspace).Assembly),
            new TypeCatalog(typeof(TextSource.Serializer), typeof(TextSource.Provider), typeof(UpperCaseTask)));
        using var container = new CompositionContainer(catalog);
        ItemMetadata metadata = new ItemMetadata.Builder { new Workspace.Setup(Texts) };
        // Lazy, so the repository is made only when first asked for. Disposing Value after the run
        // creates it if it was never used, and then a second repository is opened over the same
        // folder.
        var repository = new Lazy<Repository>(() => new Repository(container, null, repoFolder.Path, null));

        using (var process = new EFProcess
        {
            Container = container,
            SessionData = new Dictionary<string, object>
            {
                ["InputContainers"] = new[] { workspaceName },
                ["ItemMetadata"] = metadata,
                ["Repository"] = repository,
                ["RepositoryDirectory"] = repoFolder.Path,
            },
        })
        {
            process.Run();
            // GetTask looks the task up by its class name.
            Assert.Equal(EFTaskStatus.Completed, process.GetTask(nameof(UpperCaseTask))!.Status);
        }
        repository.Value.Dispose();

        using var repo = new Repository(container, null, repoFolder.Path, null);
        var workspace = Assert.IsType<Workspace>(repo.Retrieve(workspaceName));
        // Two versions of a.txt are expected, the loaded text and the updated one.
        Assert.Equal(2, repo.GetVersionCount(Path.Combine(inputs.Path, "a.txt")));
        using var host = new LoaderHost(metadata, null);
        var texts = new List<(string, string)>();
        // Walks the items the stored workspace references through its child relations and loads
        // each one as a TextSource. They must come in the order a.txt, then sub/b.txt, to match
        // the final assertion.
        await foreach (var itemRef in workspace.GetRelatedItemsAsync(RefState.Referenced, workspace.ChildItemRelations, null, host, null, default))
        {
            var source = await itemRef.GetItemAsync<TextSource>(null, default);
            // Item names are full paths, so they are made relative to the input folder before the
            // comparison.
            texts.Add((Path.GetRelativePath(inputs.Path, source.Name), source.Text));
        }
        Assert.Equal([("a.txt", "SELECT 1"), (Path.Combine("sub", "b.txt"), "SELECT 2")], texts);
    }

    /// <summary>
    /// A source whose update throws does not end the walk or vanish: the other sources are still
    /// updated, and the task reports the failure (015's ContainerTask swallowed it and reported Completed).
    /// </summary>
    [Fact]
    public void WorkspaceTask_ReportsAFailingSourceAndUpdatesTheOthers()
    {
        using var inputs = new TempFolder();
        using var repoFolder = new TempFolder();
        File.WriteAllText(Path.Combine(inputs.Path, "a.txt"), "select 1");
        File.WriteAllText(Path.Combine(inputs.Path, "b.txt"), "bad");
        var workspaceName = Path.Combine(inputs.Path, "input.wsp");

        using var catalog = new AggregateCatalog(
            new AssemblyCatalog(typeof(Repository).Assembly),
            new AssemblyCatalog(typeof(Workspace).Assembly),
            new TypeCatalog(typeof(TextSource.Serializer), typeof(TextSource.Provider), typeof(FailingOnBadTextTask)));
        using var container = new CompositionContainer(catalog);
        ItemMetadata metadata = new ItemMetadata.Builder { new Workspace.Setup(Texts) };
        var repository = new Lazy<Repository>(() => new Repository(container, null, repoFolder.Path, null));

        using (var process = new EFProcess
        {
            Container = container,
            SessionData = new Dictionary<string, object>
            {
                ["InputContainers"] = new[] { workspaceName },
                ["ItemMetadata"] = metadata,
                ["Repository"] = repository,
                ["RepositoryDirectory"] = repoFolder.Path,
            },
        })
        {
            process.Run();
            // Faulted, not Completed: a single source that throws is enough to make the task
            // report failure.
            Assert.Equal(EFTaskStatus.Faulted, process.GetTask(nameof(FailingOnBadTextTask))!.Status);
        }
        repository.Value.Dispose();

        using var repo = new Repository(container, null, repoFolder.Path, null);
        // a.txt still gets its second, updated version even though the update of b.txt threw.
        Assert.Equal(2, repo.GetVersionCount(Path.Combine(inputs.Path, "a.txt")));
    }
}
