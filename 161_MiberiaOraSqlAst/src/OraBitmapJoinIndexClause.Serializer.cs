/*
 * Exported serializer delegate that writes the nine children in slot order and reads them back in
 * the same order to rebuild the node.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
    using Miberia.AnsiSql.AST;

    public partial class OraBitmapJoinIndexClause
    {
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraBitmapJoinIndexClause>
        {
            /// <summary>
            /// Links this serializer to the node type through the class-wide uniqueKey.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Sequences and the option serialize themselves; single nodes go through ctx.Write.
            /// </summary>
            protected override void WriteChildren(OraBitmapJoinIndexClause node, SerializerContext ctx) {
                ctx.Write(node.TableName);
                ctx.Write(node.Lpar);
                node.BitmapJoinIndexClauseSeq.Serialize(ctx);
                ctx.Write(node.Rpar);
                ctx.Write(node.From);
                node.NameWithAliaSequence.Serialize(ctx);
                ctx.Write(node.WhereCondition);
                node.LocalPartitionedIndex.Serialize(ctx);
                node.IndexAttributes.Serialize(ctx);
            }

            /// <summary>
            /// Uses the filler constructor, so MemberValidation is skipped and nulls read from the
            /// stream are not rejected. The reads must stay in exactly the order that WriteChildren
            /// writes them.
            /// </summary>
            protected override OraBitmapJoinIndexClause CreateObject(SerializerContext ctx) {
                var ret = new OraBitmapJoinIndexClause(
                    (SqlName) ctx.Read(),
                    (SqlPunctuator) ctx.Read(),
                    Sequence<OraNameOrAliasWithIndexExpr, SqlComma>.Read(ctx),
                    (SqlPunctuator) ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Sequence<OraNameWithAlias, SqlComma>.Read(ctx),
                    (SqlWhereClause)ctx.Read(),
                    Option<OraLocalPartitionedIndex>.Read(ctx),
                    Sequence<SqlClause>.Read(ctx),
                    0
                );
                return ret;
            }
        }
    }
}
