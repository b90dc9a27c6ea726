using Microsoft.SqlServer.TransactSql.ScriptDom;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.Arrange
{
    /// <summary>
    /// Treats a type as equal to its subclasses so that one arranger can handle a whole family of
    /// node types.
    /// </summary>
    public class TSqlObjectTypeComparer : IEqualityComparer<Type>
    {
        public static readonly TSqlObjectTypeComparer Instance = new TSqlObjectTypeComparer();

        private TSqlObjectTypeComparer() { }

        public bool Equals(Type x, Type y) =>
            x == y ||
            /*
             * If there is inheritance defining types,
             * treat these two types as being equivalent.
             */
            (y.IsSubclassOf(x) &&
                /*
                 * Unless x is the superclass of all syntax nodes.
                 */
                y != typeof(TSqlStatement) && x != typeof(TSqlStatement));

        /// <summary>
        /// Every type gets the same hash so that subclass-equal types land in one bucket; otherwise
        /// lookups would skip the Equals check altogether.
        /// </summary>
        public int GetHashCode(Type obj) => EqualityComparer<TSqlStatement>.Default.GetHashCode();
    }
}
