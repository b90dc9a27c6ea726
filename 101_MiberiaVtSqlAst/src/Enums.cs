
/*
 * Defines narrow enums that each admit only a few SQL keywords or operators, so a syntax node can
 * hold just the choices valid at its position. Most members copy their value from Keyword or
 * Operator, so a value can be cast through int back to the shared token enum without a lookup
 * table. A few members use literal numbers instead.
 */
namespace Miberia.Vt.Sql.Ast
{
public enum SetDropKeyword // VT-CS
    {
        Set = Keyword.Set,
        Drop = Keyword.Drop,
    }

public enum AllFirstKeyword // VT-CS
    {
        /// <summary>
        /// These are literal numbers rather than references to Keyword members, and neither 9 nor
        /// 211 is declared in Keyword, so a cast to Keyword gives an unnamed value.
        /// </summary>
        All = 9,
        First = 211,
    }

public enum InheritedViewPrivilegesKeyword // VT-CS
    {
        Include = (int)Keyword.Include,
        Exclude = (int)Keyword.Exclude,
    }    

public enum IncludeExcludeMaterializeKeyword // VT-CS
    {
        Include = (int)Keyword.Include,
        Exclude = (int)Keyword.Exclude,
        Materialize = (int)Keyword.Materialize,
    }    

public enum VtType // VT-CS
    {
        Money = (int)Keyword.Money,
        Number = (int)Keyword.Number,
        Raw = (int)Keyword.Raw,
        Uuid = (int)Keyword.Uuid,
        Bytea = (int)Keyword.Bytea,
        Smalldatetime = (int)Keyword.Smalldatetime,
    }

public enum VtTypeAlias // VT-CS
    {
        /// <summary>
        /// FIRST takes its value through VtLocalGlobal.Global, so it equals 232 and matches no
        /// VtType member; Smalldatetime from VtType has no counterpart here.
        /// </summary>
        FIRST = (int)VtLocalGlobal.Global,
        Money = (int)VtType.Money,
        Number = (int)VtType.Number,
        Raw = (int)VtType.Raw,
        Uuid = (int)VtType.Uuid,
        Bytea = (int)VtType.Bytea,
    }

public enum VtEventEventsKeywords // VT-CS
    {
        Event = (int)Keyword.Event,
        Events = (int)Keyword.Events,
    }
public enum VtEncodingKeywords // VT-CS
    {
        Rle = (int)Keyword.Rle,
        Auto = (int)Keyword.Auto,
        Block_Dict = (int)Keyword.Block_Dict,
        BlockDict_Comp = (int)Keyword.BlockDict_Comp,
        Bzip_Comp = (int)Keyword.Bzip_Comp,
        Commondelta_Comp = (int)Keyword.Commondelta_Comp,
        Gcddelta = (int)Keyword.Gcddelta,
        Gzip_Comp = (int)Keyword.Gzip_Comp,
        Deltaval = (int)Keyword.Deltaval,
        Deltarange_Comp = (int)Keyword.Deltarange_Comp,
        Zstd_Comp = (int)Keyword.Zstd_Comp,
        Zstd_Fast_Comp = (int)Keyword.Zstd_Fast_Comp,
        Zstd_High_Comp = (int)Keyword.Zstd_High_Comp
    }

public enum VtDeletePreserve // VT-CS
    {
        /// <summary>
        /// Neither 155 nor 433 is declared in Keyword, so casting these to Keyword yields unnamed
        /// values.
        /// </summary>
        Delete = 155,
        Preserve = 433,
    } 
public enum VtFlexibleKeywords // VT.CS
    {
        Flex = (int)Keyword.Flex,
        Flexible = (int)Keyword.Flexible,
    }  

public enum VtLanguageNameKeywords // VT-CS
    {
        Plpgsql = (int)Keyword.Plpgsql,
        Plvsql = (int)Keyword.Plvsql,
    }

public enum VtLikeOperators // VT-CS
    {
        /// <summary>
        /// Each member equals the Operator member of the same name, so casting through int maps
        /// one-to-one onto Operator.
        /// </summary>
        LIKEB = (int)Operator.LIKEB,
        ILIKEB = (int)Operator.ILIKEB,
        LIKEOP = (int)Operator.LIKEOP,
        LIKEBOP = (int)Operator.LIKEBOP,
        ILIKEOP = (int)Operator.ILIKEOP,
        ILIKEBOP = (int)Operator.ILIKEBOP,
        NOTLIKEOP = (int)Operator.NOTLIKEOP,
        NOTLIKEBOP = (int)Operator.NOTLIKEBOP,
        NOTILIKEOP = (int)Operator.NOTILIKEOP,
        NOTILIKEBOP = (int)Operator.NOTILIKEBOP,
    }    

public enum VtLocalGlobal // VT-CS
    {
        Local = 302,
        Global = 232,
    }
}
