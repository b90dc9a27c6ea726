/*
 * During preprocessing, reads a STORED clause. Its stored type is recorded on the parent table
 * when that parent is a SqlCreateTable. The file-type keyword is looked up in ctx.FileTypeMappings
 * to set ctx.ExternalTableFileType.
 */
using System.ComponentModel.Composition;
using Miberia.Hv.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment.Decorations;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.HvToSnow.PreProcess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class HvStoredAsPreprocess : BaseSearchAstDelegate<HvStored, HvToSnowPreProcessContext>
{
    protected override void Visit(HvStored node, HvToSnowPreProcessContext ctx)
    {
        var storedOption = node.StoredOption;
        string storedAs = string.Empty;

        // Only the file-type form supplies a keyword; any other stored option leaves storedAs
        // empty.
        if (storedOption is HvStoredAsFileType fileTypeOption)
            storedAs = fileTypeOption.StoredAsKeyword.Text;

        if (ctx.Parent is SqlCreateTable table)
        {
            var storedType = node.StoredOption.StoredType;
            AssessmentDecorations.SetCreateTableStoredAsValue(table, storedType, ctx.ItemInstance);
        }

        // Runs whatever the parent is; a keyword missing from the map sets -1, otherwise the
        // mapped value cast to int.
        ctx.ExternalTableFileType = ctx.FileTypeMappings.TryGetValue(storedAs, out var mappedType) ? (int)mappedType : -1;
        base.Visit(node, ctx);
    }
}
