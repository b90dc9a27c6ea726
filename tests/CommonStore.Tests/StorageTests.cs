/*
 * Runs one shared store-and-read scenario against the file-system, SQLite and Postgres storage
 * backends, each picked by the type name string given to Repository. Each test makes a fresh
 * temporary folder and NoteItem container and hands StoreRetrieveVersion a factory, so the
 * scenario can open two repositories in turn over the same place. The Postgres test also passes
 * the shared server's connection string and disposes a cleanup object that stops that server.
 */
using Zenletia.Common.Store;

namespace CommonStore.Tests;

/// <summary>Each storage backend stores an item, gives it back by name and id, and keeps its versions.</summary>
public class StorageTests
{
    /// <summary>
    /// Stores two versions of a note and an unnamed note through one repository, then reads them back
    /// through a second repository over the same place: the latest and the first version by name, a
    /// version by id, and the unnamed note by id.
    /// </summary>
    internal static void StoreRetrieveVersion(Func<Repository> open)
    {
        UniqueId firstId, secondId, unnamedId;
        // The first repository is disposed before the second is opened, so every read below goes
        // through a separate instance and sees only what the backend kept.
        using (var repo = open())
        {
            firstId = repo.Store(new NoteItem("notes/a.txt", "first"));
            secondId = repo.Store(new NoteItem("notes/a.txt", "second"));
            // A null name gives an item reachable only by id, and the count of 2 below shows it is
            // not a version of notes/a.txt.
            unnamedId = repo.Store(new NoteItem(null, "no name"));
            Assert.NotEqual(firstId, secondId);
        }

        using (var repo = open())
        {
            Assert.Equal(2, repo.GetVersionCount("notes/a.txt"));
            var latest = Assert.IsType<NoteItem>(repo.Retrieve("notes/a.txt"));
            Assert.Equal("second", latest.Text);
            Assert.Equal("notes/a.txt", latest.Name);
            Assert.Equal(secondId, latest.Id);
            // Version index 0 is the oldest, so it returns the first of the two stores.
            Assert.Equal("first", Assert.IsType<NoteItem>(repo.Retrieve("notes/a.txt", 0)).Text);
            Assert.Equal("first", Assert.IsType<NoteItem>(repo.Retrieve(firstId)).Text);
            Assert.Equal("no name", Assert.IsType<NoteItem>(repo.Retrieve(unnamedId)).Text);
            Assert.Null(repo.Retrieve("notes/missing.txt"));

            // Discarding the first version by id must leave the second version, which has the same
            // name, in place.
            repo.Discard(firstId);
            Assert.False(repo.Exists(firstId));
            Assert.Null(repo.Retrieve(firstId));
            Assert.True(repo.Exists(secondId));
        }
    }

    [Fact]
    public void FileSystemStorage_StoresRetrievesAndVersions()
    {
        using var folder = new TempFolder();
        using var container = NoteItem.CreateContainer();
        StoreRetrieveVersion(() => new Repository(container, null, folder.Path, "Miberia.Common.Store.FileSystemStorage"));
    }

    [Fact]
    public void FileSystemStorage_ResetDropsTheStoredItems()
    {
        using var folder = new TempFolder();
        using var container = NoteItem.CreateContainer();
        using (var repo = new Repository(container, null, folder.Path, "Miberia.Common.Store.FileSystemStorage"))
            repo.Store(new NoteItem("notes/a.txt", "first"));

        // Reset runs on a storage object built directly over the same folder, outside any
        // repository, and the repository opened afterwards must find nothing under the name.
        new Miberia.Common.Store.FileSystemStorage(container, folder.Path).Reset();

        using (var repo = new Repository(container, null, folder.Path, "Miberia.Common.Store.FileSystemStorage"))
            Assert.Null(repo.Retrieve("notes/a.txt"));
    }

    [Fact]
    public void SqliteStorage_StoresRetrievesAndVersions()
    {
        using var folder = new TempFolder();
        using var container = NoteItem.CreateContainer();
        StoreRetrieveVersion(() => new Repository(container, null, folder.Path, "Miberia.Common.Store.SqliteStorage"));
    }

    [PostgresFact]
    public void PostgresStorage_StoresRetrievesAndVersions()
    {
        // Declared first, so it is disposed last and stops the shared server only after the folder
        // and container are disposed.
        using var cleanup = new PostgresServerCleanup();
        using var folder = new TempFolder();
        using var container = NoteItem.CreateContainer();
        // The Postgres backend gets its server through the Connection argument.
        var args = new Dictionary<string, string> { ["Connection"] = PostgresServer.Shared.ConnectionString };
        StoreRetrieveVersion(() => new Repository(container, null, folder.Path, "Miberia.Common.Store.PostgresStorage", args));
    }
}
