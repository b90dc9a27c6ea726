/*
 * Dependency extractor context that adds nothing to its base; the parameterless constructor passes
 * null where the other constructor passes the given exception handler.
 */
using System.Collections.Concurrent;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.Snow.AnsiToSnow;

namespace Miberia.Snow.OraToSnow
{
    public class OraDependenciesExtractorContext : DependenciesExtractorContext
    {   
        public OraDependenciesExtractorContext() : base(null)
        {

        }
        public OraDependenciesExtractorContext(ExceptionHandler e) : base(e)
        {

        }
    }
}
