/*
 * Maps numeric ids from a JSON symbol dump back to symbol objects while they are rebuilt. Each id
 * slot holds one symbol and can be filled only once. Top-level symbols are attached to the given
 * root scope.
 */
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public class JsonDeserializationContext(
    Origin? origin,
    Snowflake.Common.SymbolTable.Interfaces.IScope rootScope,
    Zenletia.Common.Store.Repository repository)
{
    /// <summary>
    /// The list is indexed by id; slots that have not been filled yet hold null.
    /// </summary>
    private readonly List<ISymbol> symbolIndex = new(InitialCapacity);

    public Origin? Origin { get; } = origin;
    public Zenletia.Common.Store.Repository Repository { get; } = repository;
    private const int InitialCapacity = 12000;

    /// <summary>
    /// Grows the list with null slots up to position, so adding position 5 to an empty list creates
    /// slots 0 to 5. Filling an occupied slot throws. Position must be non-negative.
    /// </summary>
    public void AddObjectToIndex(int position, Snowflake.Common.SymbolTable.Interfaces.ISymbol obj)
    {
        if (position >= symbolIndex.Count)
        {
            symbolIndex.EnsureCapacity(position + 1);
            for (int i = symbolIndex.Count; i < position + 1; i++)
            {
                symbolIndex.Add(null);
            }
        }

        if (symbolIndex[position] == null)
        {
            symbolIndex[position] = obj;
        }
        else
        {
            throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// Out-of-range or unfilled ids return null, unless exceptionIfNotFound hands them to
    /// ThrowForIdNotFound first.
    /// </summary>
    public ISymbol GetObjectFromIndex(int position, bool exceptionIfNotFound = false)
    {
        if (exceptionIfNotFound)
        {
            if (position >= symbolIndex.Count || symbolIndex[position] == null)
            {
                ScalaSymbolJsonHelper.ThrowForIdNotFound(position);
            }
        }

        if (position < symbolIndex.Count)
        {
            return symbolIndex[position];
        }
        else
        {
            return null;
        }
    }

    public void RegisterTopLevelObject(Snowflake.Common.SymbolTable.Interfaces.ISymbol topLevelObject)
    {
        rootScope.AddSymbol(topLevelObject);
    }
}
