/*
 * Lists the SQL keywords as one enum whose int values the narrower keyword enums in the namespace
 * copy, so those enums convert to Keyword by a cast through int.
 */
using System.Text;

namespace Miberia.Vt.Sql.Ast
{
public enum Keyword // VT-CS
    {
        /// <summary>
        /// Members from Accessrank to Zstd_High_Comp take consecutive values 649 to 699.
        /// </summary>
        Accessrank = 649,
        ActivePartitionCount = 650,
        Auto = 651,
        Auto_Increment = 652,
        Block_Dict = 653,
        BlockDict_Comp = 654,
        Bytea = 655,
        Bzip_Comp = 656,
        CanonicalFloatVarchar = 657,
        Commondelta_Comp = 658,
        Define = 659,
        Deltarange_Comp = 660,
        Deltaval = 661,
        Encoded = 662,
        Encoding = 663,
        Epoch = 664,
        Event = 665,
        Events = 666,
        Flex = 667,
        Flexible = 668,
        Force = 669,
        Gcddelta = 670,
        Grouped = 671,
        Gzip_Comp = 672,
        Ksafe = 673,
        Materialize = 674,
        Managed = 675,
        Mergeout = 676,
        Money = 677,
        Nodes = 678,
        NullsEqual = 679,
        Partitioning = 680,
        Pattern = 681,
        Plpgsql = 682,
        Plvsql = 683,
        Projection = 684,
        Projections = 685,
        Raw = 686,
        Refcursor = 687,
        Remove = 688,
        Reorganize = 689,
        Rle = 690,
        Segmented = 691,
        Smalldatetime = 692,
        Timeseries = 693,
        Timezone = 694,
        Unsegmented = 695,
        Uuid = 696,
        Zstd_Comp = 697,
        Zstd_Fast_Comp = 698,
        Zstd_High_Comp = 699,
        /// <summary>
        /// LAST is 700, above the consecutive block and above every other member, so every declared
        /// value is below LAST, although values below it can still be undeclared.
        /// </summary>
        LAST = 700,
        /// <summary>
        /// These members sit below the consecutive block with gaps between them; SetDropKeyword,
        /// InheritedViewPrivilegesKeyword and VtType copy some of them.
        /// </summary>
        Drop = 174,
        Exclude = 195,
        Fetch = 206,
        For = 217,
        Include = 254,
        Number = 379,
        Set = 509,
        With = 631,
        Without = 633,
    }
}
