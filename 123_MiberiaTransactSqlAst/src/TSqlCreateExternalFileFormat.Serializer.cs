/*
 * Writes and reads the CREATE EXTERNAL FILE FORMAT node in serialized form. The serializer is
 * exported for composition as a serializer delegate and is identified by a fixed key.
 * WriteChildren emits the nine children in source order, and CreateObject reads them back in that
 * same order. Any change to one method must be mirrored in the other.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlCreateExternalFileFormat {
        private const long uniqueKey = 639276723842122279L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlCreateExternalFileFormat> {
            /// <summary>
            /// The key marks this node type in serialized data, so changing it would stop existing
            /// data from being read back as this node.
            /// </summary>
            public override long Key { get { return TSqlCreateExternalFileFormat.uniqueKey; } }

            protected override void WriteChildren(TSqlCreateExternalFileFormat node, SerializerContext ctx) {
                ctx.Write(node.Create);
                ctx.Write(node.External);
                ctx.Write(node.File);
                ctx.Write(node.Format);
                ctx.Write(node.Name);
                ctx.Write(node.With);
                ctx.Write(node.Lpar);
                // The options sequence uses its own serializer and is not written as a single
                // child.
                SequenceExt.Serialize(node.Options, ctx);
                ctx.Write(node.Rpar);
            }

            protected override TSqlCreateExternalFileFormat CreateObject(SerializerContext ctx) {
                // Each value is cast to the type expected at its position. The trailing 0 selects
                // the protected constructor, which assigns fields without null validation.
                return new TSqlCreateExternalFileFormat(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Sequence<ISqlCreateTableOption,SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read()
                    ,  0 );
            }

        }
    }
}
