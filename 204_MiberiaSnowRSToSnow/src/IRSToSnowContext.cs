// Written from its callers (the first commit uses IRSToSnowContext but holds no declaration): the context an
// RSEmbeddedTransformer reads when it makes the Redshift context for an embedded SQL fragment; RSToSnowContext implements it.
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

public interface IRSToSnowContext : ISqlToSnowContext
{
}
