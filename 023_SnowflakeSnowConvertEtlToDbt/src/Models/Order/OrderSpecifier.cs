/*
 * Holds one immutable sort key: a column name, an optional direction that stays null when omitted,
 * and two flags that default to false.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Models.Order;

public class OrderSpecifier
{
    public string ColumnName { get; }

    public OrderDirection? Direction { get; }

    public bool NullTreatedLow { get; }

    public bool CaseInsensitive { get; }

    public OrderSpecifier(string columnName, OrderDirection? direction = null, bool nullTreatedLow = false, bool caseInsensitive = false)
    {
        ColumnName = columnName;
        Direction = direction;
        NullTreatedLow = nullTreatedLow;
        CaseInsensitive = caseInsensitive;
    }
}
