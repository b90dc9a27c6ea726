/*
 * Enumerations, each listing the keywords allowed at one choice point in the SQL syntax, such as
 * start or end, list or range, readable or writable. Every member carries an explicit integer
 * value, and the values are not sequential.
 */
namespace Miberia.GP.Sql.Ast;

public enum GPExecuteOptionKeywords
{
    Any = 15,
    Coordinator = 867,
    Initplan = 874,
    Master = 315,
}

public enum GPFormatOptionsKeywords
{
    Delimiter = 687,
    Null = 376,
    Escape = 190,
    Newline = 876,
    Quote = 794,
}

public enum GPGroupQueueKeywords
{
    Group = 237,
    Queue = 444,
}

public enum GPListOrRangeKeywords
{
    List = 738,
    Range = 447,
}

public enum GPLogOptionsKeywords
{
    Rows = 487,
    Percent = 423,
}

public enum GPPartitionOrSubpartitionKeywords
{
    Partition = 418,
    Subpartition = 887,
}

public enum GPRandomlyOrReplicatedKeywords
{
    Randomly = 879,
    Replicated = 882,
}

public enum GPReadableWritableKeywords
{
    Readable = 880,
    Writable = 890,
}

public enum GPStartOrEndKeywords
{
    Start = 529,
    End = 187,
}

/// <summary>
/// The values are fixed rather than taken from member positions. A new member therefore needs its
/// own value, and reordering members changes nothing.
/// </summary>
public enum GPExclusiveOrInclusiveKeywords {
    Exclusive = 697,
    Inclusive = 873,
}
