/*
 * Internal contract that emits a conversion mapping from a single emit request.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Mapping;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Common.Interfaces;

internal interface IConversionMappingEmitter
{
    void Emit(MappingEmitRequest request);
}
