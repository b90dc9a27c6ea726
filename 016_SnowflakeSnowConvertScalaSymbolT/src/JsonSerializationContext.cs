/*
 * Tracks state while symbols are written to JSON. Objects receive sequential numeric ids. A stack
 * holds dependency symbols still waiting to be written, and sets record ids already written and
 * top-level ids. Back-patch links are grouped by action and owner id.
 */
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public class JsonSerializationContext
{
    readonly Stack<ISymbol> dependencySymbols = new();
    readonly HashSet<int> serializedIds = new();

    public bool HasPendingDependencySymbols()
    {
        return this.dependencySymbols.Count > 0;
    }

    public bool IsAlreadySerialized(int id)
    {
        return this.serializedIds.Contains(id);
    }

    public void RegisterAsSerialized(int id)
    {
        serializedIds.Add(id);
    }


    /// <summary>
    /// Stack.Pop throws on an empty stack, so check HasPendingDependencySymbols first. Symbols come
    /// back in last-in, first-out order.
    /// </summary>
    public ISymbol GetAndRemoveCurrentDependencySymbol()
    {
        return this.dependencySymbols.Pop();
    }

    public void AddDependencySymbol(ISymbol symbol)
    {
        this.dependencySymbols.Push(symbol);
    }

    readonly Dictionary<object, int> idsLookup = new();

    private int keyCounter = 0;

    /// <summary>
    /// Ids start at 0 and follow first-seen order. A repeated object, matched by the dictionary's
    /// default equality, keeps its id, so objects A, B, A get 0, 1, 0.
    /// </summary>
    public int GetObjectId(object obj)
    {
        if (!this.idsLookup.TryGetValue(obj, out var id))
        {
            id = this.keyCounter++;
            this.idsLookup.Add(obj, id);
        }

        return id;
    }

    public bool IsTopLevelId(int id)
    {
        return this.topLevelIds.Contains(id);
    }

    readonly Dictionary<string, ISclSymbol> symbols = new();

    readonly Dictionary<BackPatchActionNames, Dictionary<int, HashSet<int>>>
        backPatchingActions = new Dictionary<BackPatchActionNames, Dictionary<int, HashSet<int>>>();

    private HashSet<int> topLevelIds = new();

    public void RegisterTopLevelSymbols(IEnumerable<int> ids)
    {
        foreach (var id in ids)
        {
            this.topLevelIds.Add(id);
        }
    }

    /// <summary>
    /// Nested maps go from action to owner id to nested ids. Both levels are created on first use,
    /// and a repeated nested id is stored only once.
    /// </summary>
    public void RegisterBackPatch(BackPatchActionNames backPatchAction, int id, int nestedSymbolId)
    {
        //get actions
        if (!this.backPatchingActions.TryGetValue(backPatchAction, out var symbols))
        {
            symbols = new Dictionary<int, HashSet<int>>();
            this.backPatchingActions.Add(backPatchAction, symbols);
        }

        //get ids for given action
        if (!symbols.TryGetValue(id, out var setToIncludeNested))
        {
            setToIncludeNested = new HashSet<int>();
            symbols.Add(id, setToIncludeNested);
        }

        setToIncludeNested.Add(nestedSymbolId);
    }


    public IEnumerable<KeyValuePair<BackPatchActionNames , Dictionary<int, HashSet<int>>>> GetBackpatchinActions()
    {
        return this.backPatchingActions;
    }
}
