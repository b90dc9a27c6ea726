namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// REMDUP: deduplicación por <see cref="DedupKeys"/>; orden para quedarse con un registro (<see cref="Ordering"/>).
/// </summary>
public class DsxRemoveDuplicatesTransformation : Models.Transformation
{
    /// <summary>Se conserva el último registro de cada grupo en lugar del primero.</summary>
    public bool KeepLast { get; set; }

    /// <summary>
    /// El orden explícito no bastaba para definir el registro conservado: se usa el orden de respaldo del generador.
    /// </summary>
    public bool OrderIsUnresolvedFallback { get; set; }

    /// <summary>Columnas de la clave de deduplicación.</summary>
    public System.Collections.Generic.IReadOnlyList<DsxRemDupKey> DedupKeys { get; set; } = System.Array.Empty<DsxRemDupKey>();

    /// <summary>Orden secundario que decide el registro conservado de cada grupo.</summary>
    public System.Collections.Generic.IReadOnlyList<DsxRemDupOrderKey> Ordering { get; set; } = System.Array.Empty<DsxRemDupOrderKey>();
}
