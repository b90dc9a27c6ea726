/*
 * Models an SQL INTERVAL type with an optional start field and an optional end field. With start
 * and end fields named YEAR and MONTH, it renders "Interval YEAR TO MONTH". Equality compares only
 * the start and end fields. The nested serializer stores the type code, the name, the start and
 * the end in that order.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.SymbolTable
{
    /// <summary>
    /// SqlIntervalSymbolType
    /// </summary>
    public class SqlIntervalSymbolType : SqlSymbolType
    {
        #region Private Fields

        /// <summary>
        /// Interval
        /// </summary>
        private const string Interval = "Interval";

        /// <summary>
        /// From To
        /// </summary>
        private const string ToFormat = "{0} TO {1}";
        #endregion

        #region Constructor
        /// <summary>
        /// SqlIntervalSymbolType constructor
        /// </summary>
        public SqlIntervalSymbolType(
            SqlSymbolType start,
            SqlSymbolType end = null)
            : base(SqlType.Interval, SqlType.Interval.ToString())
        {
            Start = start;
            End = end;
        }

        /// <summary>
        /// Only the serializer creates instances this way. Start and End stay null until
        /// Deserialize sets them.
        /// </summary>
        private SqlIntervalSymbolType()
        {

        }
        #endregion

        #region Properties
        public SqlSymbolType Start { get; private set; }

        public SqlSymbolType End { get; private set; }

        /// <summary>
        /// There are three cases. If End is set, the result is "start TO end", using both names. If
        /// only Start is set, the result is its name. If neither is set, the result is an empty
        /// string.
        /// </summary>
        public string StartToEnd => End != null ? string.Format(ToFormat, Start.Name, End.Name)
                                    : Start != null ? Start.Name
                                    : string.Empty;
        #endregion

        #region Overrides

        public override string ToString()
        {
            // An empty StartToEnd falls back to the bare word "Interval". A start named MONTH with
            // no end gives "Interval MONTH".
            return !string.IsNullOrEmpty(StartToEnd) ? $"{Interval} {StartToEnd}" : Interval;
        }

        /// <summary>
        /// Equals
        /// </summary>
        public override bool Equals(object obj)
        {
            // Base members such as Value and Name play no part here. Two intervals are equal when
            // Start matches and End matches. For each one, either this side is non-null and Equals
            // the other side, or both sides are null.
            if (obj is SqlIntervalSymbolType sqlIntervalSymbolType)
            {
                return (Start != null && Start.Equals(sqlIntervalSymbolType.Start) ||
                    Start == null && sqlIntervalSymbolType.Start == null) &&
                    (End != null && End.Equals(sqlIntervalSymbolType.End) ||
                    End == null && sqlIntervalSymbolType.End == null);
            }

            return false;
        }
        #endregion

        #region Serializer
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class SqlDateTimeSymbolTypeSerializer : SerializerDelegate<SqlIntervalSymbolType>
        {
            public override long Key => 637516543062325830;

            protected override SqlIntervalSymbolType CreateObject(SerializerContext ctx)
            {
                return new SqlIntervalSymbolType();
            }

            protected override void Deserialize(SqlIntervalSymbolType node, SerializerContext ctx)
            {
                // After the base call, the fields are read as Value, Name, Start and End, which is
                // the order Serialize writes them.
                base.Deserialize(node, ctx);
                node.Value = (SqlType)ctx.ReadPacked();
                node.Name = (string)ctx.Read();
                node.Start = (SqlSymbolType)ctx.Read();
                node.End = (SqlSymbolType)ctx.Read();
            }

            protected override void Serialize(SqlIntervalSymbolType node, SerializerContext ctx)
            {
                // The type code is written packed as an unsigned integer. Deserialize casts it
                // back to SqlType.
                ctx.WritePacked((uint)node.Value);
                ctx.Write(node.Name);
                ctx.Write(node.Start);
                ctx.Write(node.End);
            }
        }
        #endregion
    }
}
