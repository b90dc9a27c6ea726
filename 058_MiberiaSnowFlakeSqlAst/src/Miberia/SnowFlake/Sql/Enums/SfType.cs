/*
 * Names data types by fixed numbers; Timestamp_Ltz, Timestamp_Ntz and Variant equal the values of
 * the like-named Keyword members.
 */
namespace Miberia.SnowFlake.Sql.Enums
{
    public enum SfType
    {
        Array = 20,
        Character = 70,
        Datetime = 139,
        Double = 172,
        Int = 269,
        Numeric = 380,
        Object = 382,
        Text = 556,
        Timestamp_Ltz = 563,
        Timestamp_Ntz = 564,
        Timestamp_Tz = 562,
        Variant = 618
    }
}
