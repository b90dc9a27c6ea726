/*
 * Maps keyword enum values to their upper-case text by position. The base keyword list is extended
 * with extra words, and ToText indexes the combined array with the keyword's integer value.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Linq;
using System;
namespace Miberia.Hv.Sql.Ast
{
    public static class HvKeywordExt
    {
        #region Keyword Values
        /// <summary>
        /// The 51 added words come after the base list. For the total of 700, the base list must
        /// hold 649 entries, and the keyword with value n gets the word at position n.
        /// </summary>
        public static readonly string[] Values = Miberia.AnsiSql.AST.EnumValues.keywordValues.Concat(new string[] { "ANTI", "BUCKETS", "CLUSTERED", "COLLECTION", "CONNECTOR", "CONSTANT", "DEFINED", "DELIMITED", "DIRECTORIES", "DISTRIBUTE", "DOUBLEX", "ESCAPED", "EXTENDED", "FIELDS", "FORMATTED", "INPATH", "INPUTFORMAT", "INVALIDATE", "ISOPEN", "ITEMS", "JSONFILE", "LINES", "LITERAL", "LOAD", "METADATA", "NOTFOUND", "NOVALIDATE", "OUTPUTFORMAT", "PARTITIONED", "PROC", "PROTECTION", "RCFILE", "RECORDREADER", "RECORDWRITER", "ROWTYPE", "SEMI", "SEQUENCEFILE", "SERDE", "SERDEPROPERTIES", "SKEWED", "SORT", "SORTED", "STATS", "STORED", "TBLPROPERTIES", "TERMINATED", "TEXTFILE", "UNIONTYPE", "UNSET", "VARCHAR2", "LAST"}).ToArray();
        #endregion
        
        /// <summary>
        /// A length other than 700 throws here. Because this is a static constructor, the failure
        /// reaches callers as a TypeInitializationException on first use of the class, and the
        /// class stays unusable after that.
        /// </summary>
        static HvKeywordExt()
        {
            if (Values.Length != 700)
                throw new InvalidOperationException("Keyword enumeration is out of sync.");
        }
		
		/// <summary>
		/// Values below 0 or above 699 throw IndexOutOfRangeException.
		/// </summary>
		public static string ToText(this Keyword keyword)
		{
			return Values[(int)keyword];
		}
    }
}
