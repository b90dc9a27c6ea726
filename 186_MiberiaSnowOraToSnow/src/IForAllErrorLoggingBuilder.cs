/*
 * Declares a builder that turns a target table, collection name, exception handler and source DML
 * into a sequence of statements, with callbacks that transform handler statements and decorate a
 * reject loop.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    public interface IForAllErrorLoggingBuilder
    {
        IEnumerable<ISqlStatement> Build(
            string targetTable,
            string collectionName,
            SqlExceptionHandler handler,
            ForAllPattern pattern,
            ISqlDml sourceDml,
            IDecorable decorable,
            System.Func<ISqlStatement, ISqlStatement> transformHandlerStatement,
            System.Action<ICompound> decorateRejectLoop);
    }
}
