#nullable enable

using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// PREPROCESS pass that records the source script's default schema on its
    /// per-script ItemInstance (<see cref="TSqlDecorations.RecordScriptDefaultSchema"/>)
    /// each time a <c>SET DEFAULT_SCHEMA</c> statement is visited.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlDefaultSchemaPreprocess : BaseSearchAstDelegate<TSqlDefaultSchemaName, TSqlPreProcessContext>
    {
        protected override void Visit(TSqlDefaultSchemaName node, TSqlPreProcessContext context)
        {
            // Without an origin root there is no place to record the schema.
            var root = context.ItemInstance?.Origin?.Root;
            if (root is null)
            {
                return;
            }

            // Delimiters are stripped so bracketed and plain names record the same schema; an
            // empty result is not recorded.
            var schema = CommonUtils.StripIdentifierDelimiters(node.SchemaName.GetName(NameFormat.Source));
            if (!string.IsNullOrEmpty(schema))
            {
                TSqlDecorations.RecordScriptDefaultSchema(root, context.ItemInstance!, schema);
            }
        }
    }
}
