/*
 * Builds a table factor option sequence from any number of options, dropping null entries; when
 * none remain it returns the shared empty sequence.
 */
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common
{
    public static class TableFactorOptionEmitter
    {
        public static Sequence<ISqlTableFactorOption> CreateSequence(params ISqlTableFactorOption[] options)
        {
            IEnumerable<ISqlTableFactorOption> nonNullOptions = options.Where(node => node is not null);
            if(nonNullOptions.Any())
            {
                return Sequence.Create<ISqlTableFactorOption>(nonNullOptions.ToArray());
            }
            return Sequence<ISqlTableFactorOption>.Empty;
        }
    }
}
