/*
 * Converts an Oracle sequence definition into a Snowflake CREATE OR REPLACE SEQUENCE with the same
 * name and options, tagged with the object tag comment taken from the context.
 */
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSequenceGeneratorDefinitionReplacer : OraTopLevelObjectReplaceAstDelegate<SqlSequenceGeneratorDefinition, Miberia.SnowFlake.Sql.Ast.SfCreateSequence>
    {
        protected override bool ReplaceTopLevel(SqlSequenceGeneratorDefinition node, OraToSnowContext ctx, out Miberia.SnowFlake.Sql.Ast.SfCreateSequence result)
        {
            // Fetched from the context on each conversion and attached to the created sequence.
            var objectTagComment = ObjectTaggingProvider.GetObjectTagComment(ctx);
            result = Sf.CreateSequence(node.SequenceGeneratorName, Sql.OrReplace(), null, null, node.Options, objectTagComment);
            return true;
        }
    }
}
