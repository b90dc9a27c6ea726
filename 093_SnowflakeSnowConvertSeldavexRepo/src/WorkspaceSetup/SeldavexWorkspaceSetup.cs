using Miberia.Common.Tasks;
using static Miberia.Common.Tasks.Workspace;

namespace Snowflake.SnowConvert.SeldavexRepointing.WorkspaceSetup;

public static class SeldavexWorkspaceSetup
{
    public static readonly WorkspaceRelation
        SeldavexXmlFiles = ("SeldavexXmlFiles", SeldavexExtensions);

    /// <summary>
    /// Each letter case is listed on its own because extensions are matched against these literal
    /// forms; ".tDs", for example, is not included.
    /// </summary>
    private const string SeldavexExtensions =
        ".tds;.TDS;.Tds;" +
        ".twb;.TWB;.Twb";

    /// <summary>
    /// seldavexInput is not used; the setup depends only on the fixed workspace extension and the
    /// file relation.
    /// </summary>
    public static Setup CreateSeldavexWorkspaceSetup(string seldavexInput)
        => new Setup(
            ".tblwsp",
            SeldavexXmlFiles);
}
