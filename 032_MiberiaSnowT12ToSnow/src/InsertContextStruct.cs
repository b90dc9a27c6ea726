/*
 * Value-type carrier of a single table reference name; copied on assignment.
 */
namespace Miberia.Snow.T12ToSnow
{
    public struct InsertContextStruct
    {
        public string TableReferenceName { get; set; }
    }
}
