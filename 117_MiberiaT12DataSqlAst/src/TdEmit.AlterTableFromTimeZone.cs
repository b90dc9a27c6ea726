/*
 * Builds the node for FROM TIME ZONE with an optional sign and a quoted string, followed by
 * optional trailing parts separated by optional commas. The public method resolves flags and
 * nullable nodes into tokens and options. The internal factory takes these in clause order and
 * constructs the node.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    //Partial AST grammar
    
    //AlterTableFromTimeZone::
    //    FROM TIME ZONE EQ? SIGN? QuoteString (COMMA TimeDateWZControl)? (COMMA? ( WithWithoutTimeZone - >= withTimeZone));
    public partial class TdEmit : Emit
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAlterTableFromTimeZone AlterTableFromTimeZone(SqlLiteralExpr quoteString, SqlSign sign = default, bool? comma = default, TdTimeDateWZControl timeDateWZ = default, bool? comma2 = default, SqlWithWithoutTimeZone withTimeZone = default, Comments comments = default)
        {
            // FROM, TIME, ZONE and the equals operator are always emitted, and there is no flag
            // for the equals. Each comma flag falls back to its own default field when null. For
            // example, comma: true with comma2: false gives one comma before the time-date control
            // and none before the with-time-zone part. The sign, control and with-time-zone nodes
            // are wrapped with Option.New.
            return CreateAlterTableFromTimeZone(
                 SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From,comments),
                 SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Time,comments),
                 SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Zone,comments),
                 SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Equal,comments),
                 Option.New(sign),
                 quoteString,
                (comma == null ? alterTableFromTimeZoneCommaDefaultValue : comma.Value)
                 ? SqlEmit.Instance.Punctuator(Punctuator.Comma,comments)
                 : Option<SqlPunctuator>.Empty,
                 Option.New(timeDateWZ),
                (comma2 == null ? alterTableFromTimeZoneComma2DefaultValue : comma2.Value)
                 ? SqlEmit.Instance.Punctuator(Punctuator.Comma,comments)
                 : Option<SqlPunctuator>.Empty,
                 Option.New(withTimeZone)
            );
        }
        /// <summary>
        /// The parameters follow the token order of the clause, and the constructor call keeps that
        /// same order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAlterTableFromTimeZone CreateAlterTableFromTimeZone(SqlKeyword from, SqlKeyword time, SqlKeyword zone, SqlOperator equal, Option<SqlSign> sign, SqlLiteralExpr quoteString, Option<SqlPunctuator> comma, Option<TdTimeDateWZControl> timeDateWZ, Option<SqlPunctuator> comma2, Option<SqlWithWithoutTimeZone> withTimeZone)
        {
            return new TdAlterTableFromTimeZone(from,time,zone,equal,sign,quoteString,comma,timeDateWZ,comma2,withTimeZone);
        }
    }
}
