/*
 * Exposes one read-write CastTransformationObject property, which ITdToSnowContext inherits.
 */
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public interface ICastTransformationContext
    {
        CastTransformationObject CastTransformationObject { get; set; }
    }
}
