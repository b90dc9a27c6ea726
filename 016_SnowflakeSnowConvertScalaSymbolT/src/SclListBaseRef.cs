/*
 * Presents a list of SclSymbolRef wrappers as an IList of ISclSymbol. Every write wraps the symbol
 * in a new SclSymbolRef, and every read unwraps it through Item. GetRefs exposes the backing list
 * itself, and Copy builds a new list over the same wrapper entries with the same Repository.
 * Contains, IndexOf and IsReadOnly throw NotImplementedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common.Store;
using System.Linq;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public class SclListBaseRef : IList<ISclSymbol>
{
    /// <summary>
    /// The initializer serves the public constructor; the private constructor replaces it with the
    /// list it is given.
    /// </summary>
    private readonly List<SclSymbolRef> list = new List<SclSymbolRef>();

    private SclListBaseRef(List<SclSymbolRef> list)
    {
        // Copy passes its own copy of the backing list and sets the Repository itself.
        this.list = list;
    }

    public SclListBaseRef(Repository repository)
    {
        Repository = repository;
    }

    /// <summary>
    /// Returns the live backing list, so changes made through it show in this list.
    /// </summary>
    public IList<SclSymbolRef> GetRefs() => this.list;

    public int Count => this.list.Count;

    public bool IsReadOnly => throw new NotImplementedException();

    internal Repository Repository { get; set; }

    public ISclSymbol this[int index]
    {
        get => this.list[index].Item;
        set { this.list[index] = new SclSymbolRef(value); }
    }

    public void Add(ISclSymbol item) => this.list.Add(new SclSymbolRef(item));

    public void Clear() => this.list.Clear();

    public bool Contains(ISclSymbol item) => throw new NotImplementedException();

    /// <summary>
    /// The new list holds the same SclSymbolRef entries, not copies of them. Adding to or removing
    /// from one list leaves the other as it was.
    /// </summary>
    public SclListBaseRef Copy() => new SclListBaseRef(new List<SclSymbolRef>(this.list)) { Repository = this.Repository };

    public IEnumerator<ISclSymbol> GetEnumerator()
    {
        return this.list.Select(x => x.Item).GetEnumerator();
    }

    public int IndexOf(ISclSymbol item) => throw new NotImplementedException();

    public void Insert(int index, ISclSymbol item) => this.list.Insert(index, new SclSymbolRef(item));

    /// <summary>
    /// A fresh wrapper is passed, so a match depends on how SclSymbolRef defines equality.
    /// </summary>
    public bool Remove(ISclSymbol item) => this.list.Remove(new SclSymbolRef(item));

    public void RemoveAt(int index) => this.list.RemoveAt(index);

    /// <summary>
    /// The non-generic enumerator yields the same symbols the generic enumerator gives.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();

    public void AddRange(IEnumerable<ISclSymbol> collection)
    {
        this.list.AddRange(collection.Select(x => new SclSymbolRef(x)));
    }

    internal void AddSymbolRefs(IEnumerable<SclSymbolRef> refs)
    {
        // A null sequence adds nothing instead of failing.
        this.list.AddRange(refs ?? new SclSymbolRef[0]);
    }

    public void CopyTo(ISclSymbol[] array, int arrayIndex)
    {
        // Writing starts at arrayIndex, so the array needs room for Count entries from there or
        // the indexer throws.
        for (var i = 0; i < this.list.Count; i++)
        {
            array[arrayIndex + i] = this.list[i].Item;
        }
    }
}
