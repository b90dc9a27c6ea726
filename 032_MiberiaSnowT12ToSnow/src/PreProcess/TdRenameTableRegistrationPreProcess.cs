using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Records the old and new names of tables that Teradata RENAME TABLE changes in the altered-table index.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdRenameTableRegistrationPreProcess : BaseSearchAstDelegate<TdRenameTable, T12PreProcessContext>
{
    private readonly ITdAlteredTableIndex alteredTables;

    [ImportingConstructor]
    public TdRenameTableRegistrationPreProcess(ITdAlteredTableIndex alteredTables)
    {
        this.alteredTables = alteredTables;
    }

    protected override void Visit(TdRenameTable node, T12PreProcessContext ctx)
    {
        // Both names are registered, so later rewrites see the table as altered whichever name a
        // statement uses.
        alteredTables.RegisterAlteredTable(node.OldName);
        alteredTables.RegisterAlteredTable(node.NewName);
    }
}
