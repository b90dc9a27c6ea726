/*
 * Collects the extra parts of a SELECT TOP: a percentage literal, an ORDER BY and a with-ties
 * flag. Clean returns the collector to its empty state so it can be reused. The nested serializer
 * is exported through MEF as an ISerializerDelegate, identified by its fixed Key. It writes the
 * three values in one fixed order and reads them back in that same order into a fresh instance.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    public class SelectTopCollector: IQueryCollector
    {
        public SqlLiteral Percentage { get; set; }
        public SqlOrderBy OrderBy { get; set; }
        public bool HasTies { get; set; }

        #region Implementation of IQueryCollector

        /// <summary>
        /// Sets both references to null and the flag to false, which is the same state a newly
        /// created collector has.
        /// </summary>
        public void Clean()
        {
            Percentage = null;
            OrderBy = null;
            HasTies = false;
        }

        #endregion

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class SelectTopModelSerializer : SerializerDelegate<SelectTopCollector>
        {
            #region Overrides of SerializerDelegate<SelectTopCollector>

            public override long Key { get { return 637989557985808051L; } }

            protected override SelectTopCollector CreateObject(SerializerContext ctx)
            {
                return new SelectTopCollector();
            }

            protected override void Deserialize(SelectTopCollector node, SerializerContext ctx)
            {
                // The reads must follow the write order in Serialize (Percentage, HasTies,
                // OrderBy); any other order would cast a value to the wrong type.
                node.Percentage = (SqlLiteral)ctx.Read();
                node.HasTies = (bool)ctx.Read();
                node.OrderBy = (SqlOrderBy)ctx.Read();
            }

            protected override void Serialize(SelectTopCollector node, SerializerContext ctx)
            {
                // This order is the one Deserialize expects, so the two methods have to change
                // together.
                ctx.Write(node.Percentage);
                ctx.Write(node.HasTies);
                ctx.Write(node.OrderBy);
            }
            #endregion
        }
    }
}
