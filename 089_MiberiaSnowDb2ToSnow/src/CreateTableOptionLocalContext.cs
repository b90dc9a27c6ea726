/*
 * Struct bundling a message string with one boolean flag.
 */
namespace Miberia.Snow.Db2ToSnow
{
    public struct CreateTableOptionLocalContext
    {
        public string Message { get; set; }

        public bool ShouldLowerConversionRate { get; set; }
    }
}
