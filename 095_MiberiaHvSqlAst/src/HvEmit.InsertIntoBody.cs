/*
 * Builds the body of an INSERT: an overwrite-or-into keyword, optional TABLE and INTO keywords,
 * the insertion target, an optional partition clause and optional values. Only TABLE and INTO are
 * created here, from SqlEmit. The other parts come from the caller or from OverwriteIntoKeyword
 * and PartitionClause.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvInsertIntoBody InsertIntoBody(HvOverwriteIntoKeyword keywordWriteInto, SqlInsertionTarget insertionTarget, bool? table = null, bool? into = null, HvPartitionClause? partitionClause = null, SqlInsertIntoValues? insertBody = null, Comments comments = default)
        {
            // A null table falls back to insertIntoBodyTableDefaultValue and a null into to
            // insertIntoBodyIntoDefaultValue. With both fields false, InsertIntoBody(k, t) has
            // neither keyword, while InsertIntoBody(k, t, table: true) adds TABLE alone, because
            // the two flags are independent.
            return CreateInsertIntoBody
            (
                keywordWriteInto: keywordWriteInto,
                table: (table ?? this.insertIntoBodyTableDefaultValue)
                    ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Table, comments)
                    : Option<SqlKeyword>.Empty,
                into: (into ?? this.insertIntoBodyIntoDefaultValue)
                    ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Into, comments)
                    : Option<SqlKeyword>.Empty,
                insertionTarget: insertionTarget,
                partitionClause: Option.New(partitionClause),
                insertBody: Option.New(insertBody)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvInsertIntoBody CreateInsertIntoBody(
            HvOverwriteIntoKeyword keywordWriteInto, Option<SqlKeyword> table,
            Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<HvPartitionClause> partitionClause,
            Option<SqlInsertIntoValues> insertBody)
        {
            return new HvInsertIntoBody
            (
                keywordWriteInto: keywordWriteInto,
                table: table,
                into: into,
                insertionTarget: insertionTarget,
                partitionClause: partitionClause,
                insertBody: insertBody
            );
        }
    }
}
