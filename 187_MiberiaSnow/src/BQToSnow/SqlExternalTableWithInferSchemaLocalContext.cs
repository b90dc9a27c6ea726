/*
 * A mutable value type holding one integer table file type.
 */
namespace Miberia.Snow.BQToSnow {
  public struct SqlExternalTableWithInferSchemaLocalContext {
    public int TableFileType { get; set; }
  }
}
