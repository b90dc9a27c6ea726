/*
 * Two independent type flags for a variable declaration; both default to false.
 */
namespace Miberia.Snow.PgToSnow
{
    public struct LocalVariableDeclarationContext
    {
        public bool IsRefcursorType { get; set; }
        public bool IsRecordType { get; set; }
    }
}
