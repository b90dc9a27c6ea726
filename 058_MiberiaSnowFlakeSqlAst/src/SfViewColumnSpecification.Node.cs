/*
 * Serializes the view column specification node through a serializer exported for composition and
 * identified by a fixed key. WriteChildren and CreateObject handle the seven children in the same
 * order, so both lists have to change together.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfViewColumnSpecification
    {
        /// <summary>
        /// Links serialized data to this node type, so the value has to stay the same and stay
        /// distinct from other node types.
        /// </summary>
        private const long uniqueKey = 639276724022853821L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<SfViewColumnSpecification>
        {
            public override long Key
            {
                get
                {
                    return SfViewColumnSpecification.uniqueKey;
                }
            }

            protected override void WriteChildren(SfViewColumnSpecification node, SerializerContext ctx)
            {
                ctx.Write(node.ColumnName);
                node.ProjectionPolicy.Serialize(ctx);
                node.MaskingPolicy.Serialize(ctx);
                node.TagClause.Serialize(ctx);
                node.PrivacyDomain.Serialize(ctx);
                node.CommentClause.Serialize(ctx);
                node.InlineConstraints.Serialize(ctx);
            }

            protected override SfViewColumnSpecification CreateObject(SerializerContext ctx)
            {
                // Reads the children back in the order they were written. The trailing 0 selects
                // the constructor that skips the null check on column name and constraints.
                return new SfViewColumnSpecification((SqlName)ctx.Read(), Option<SfColumnWithProjectionPolicy>.Read(ctx), Option<SfColumnWithMaskingPolicy>.Read(ctx), Option<SfWithTagOption>.Read(ctx), Option<SfWithPrivacyDomain>.Read(ctx), Option<SfCommentClause>.Read(ctx), Sequence<SfInlineViewConstraint>.Read(ctx), 0);
            }
        }
    }
}
