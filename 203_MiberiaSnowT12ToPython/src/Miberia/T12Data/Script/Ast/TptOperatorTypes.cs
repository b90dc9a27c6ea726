/*
 * Lists the operator kinds as an enum, each bound to an explicit integer value.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Collections.Immutable;

namespace Miberia.T12Data.Script.Ast
{
    using Miberia.Snow.T12ToSnow;

    public enum TptOperatorTypes
    {
        DataConnectorProducer = 0, DataConnectorConsumer = 1,
        Ddl = 2, Export = 3, Update = 4,
    }
}
