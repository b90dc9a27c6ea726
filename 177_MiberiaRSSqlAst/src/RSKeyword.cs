/*
 * Defines the base syntax-tree node for keywords and the table that maps each keyword number to
 * its text. RSKeyword stores the keyword as a 16-bit number and gets its text from
 * RSKeywordExt.Values, and the typed keyword classes pass their own enum values through it. A
 * static constructor builds the table once from PgKeywordExt.Values followed by the words listed
 * here, so these words take the indexes right after the inherited ones.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.RS.Sql.Ast
{
    public class RSKeyword : SqlAtom
    {

        private static readonly Nil InitToken = RSLanguageServices.InitToken;

        protected RSKeyword() { }

        /// <summary>
        /// Derives the node text from the number, so the kind must index an entry of
        /// RSKeywordExt.Values or the lookup throws IndexOutOfRangeException.
        /// </summary>
        internal RSKeyword(Keyword kind, 
        	ref Zenletia.Common.AST.EmitMetadata md) 
			: base (RSKeywordExt.ToText(kind), (int)kind, ref md) { }
        internal RSKeyword(string text, Keyword kind, ref AtomMetadata md) 
			: base(text, (int)kind, ref md) { }
		
		public static explicit operator RSKeyword(Keyword keyword)
        {
        	return RSEmit.Instance.Keyword(keyword);   
        }
		
		
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.Keyword; } }
		
        [ExcludeFromCodeCoverage]
		public Keyword Kind { get {return (Keyword)kind;} }
        
        #region NodeIndex
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        #endregion

        /// <summary>
        /// Holds the keyword number, and SetKind truncates it to 16 bits, which covers the 964
        /// table entries.
        /// </summary>
        private ushort kind;
        [ExcludeFromCodeCoverage]
        protected override int IntKind { get { return kind; } }
        /// <summary>
        /// Stores the number and returns its text from the table only when getText is true,
        /// otherwise null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            return getText ? RSKeywordExt.ToText((Keyword)kind) : null;
        }

        /// <summary>
        /// Counts two nodes equal when the other is any RSKeyword, including subclasses, with the
        /// same number; text and metadata are not compared.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            var otherRS = other as RSKeyword;
            return otherRS != null && otherRS.kind == this.kind;
        }
		


        #region Serializer
        private const long uniqueKey = 639276723833044195L;

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<RSKeyword>, ISerializerDelegate
        {
            protected override RSKeyword CreateObject(SerializerContext ctx)
            {
                return new RSKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
        #endregion
    }

    public static class RSKeywordExt
    {
        /// <summary>
        /// Indexed by Keyword number; ToText returns a null entry unchanged, while
        /// RSEnumValuesUtils.GetText throws on it.
        /// </summary>
        public static readonly string[] Values;

        public static string ToText(this Keyword keyword)
        {
            return Values[(int)keyword];
        }

        static RSKeywordExt()
        {
            Values = (new List<string>())
				.Concat(Miberia.Pg.Sql.Ast.PgKeywordExt.Values)
				.Concat(new string[] 
				{
							"ACCOUNT", "ADDQUOTES", "ADX", "ALLOWOVERWRITE", "APPROXIMATE", "ARN", "ASSUMEROLE", "AUTO", "AZ64", "BINDING",
							"BYTEDICT", "BZIP2", "CANCEL", "CASE_INSENSITIVE", "CASE_SENSITIVE", "CLEANPATH",
							 "COMPOUND", "CONJUNCTION", "CONTINUE_HANDLER", "DATASHARE", "DATASHARES", "DEFLATE", "DELIMITED", "DELTA32K", "DISTKEY", 
							  "DISTSTYLE", "ENCODE", "EVEN", "EXIT_HANDLER", "EXPLAIN", "EXPLICIT", "EXTERNALID", 
							   "FIXEDWIDTH", "GB", "HLLSKETCH", "IAM_ROLE", "INCLUDENEW", "INPUTFORMAT", "INTERLEAVED", 
								"KB", "LAMBDA", "LINES", "LZO", "LZOP", "MANAGEDBY", "MASKING", "MAX_BATCH_ROWS", "MAX_BATCH_SIZE", "MAXFILESIZE", "MB", "MLFUNC", "MODEL", "MOSTLY8", "MOSTLY16", "MOSTLY32",
								 "NAMESPACE", "NONATOMIC", "OFFLINE", "OBJECT_TRANSFORM", "OUTPUTFORMAT", 
								  "PERMISSIONS", "PARTITIONED", "PREDICATE", "PROPERTIES", "PROVIDER", "PUBLICACCESIBLE",
								    "QUOTA", 
								    "RAW", "RCFILE", "REGION", "RETRY_TIMEOUT", "RLS", "ROWGROUPSIZE", "RUNLENGTH",
								     "SAGEMAKER", "SEQUENCEFILE", "SERDE", "SERDEPROPERTIES", "SNAPSHOT", "SORTKEY", "SUPER", "SYSDATE", "SYSLOG", 
								      "TB", "TERMINATED", "TEXT255", "TEXT32K", "TEXTFILE", "TIMEOUT", "TOP",
								       "UNLOAD", "UNRESTRICTED", 
								      "VIA", 
								      "WALLET",
								      "YES",
								      "ZSTD",
							"LAST" }
							
				)
				.ToArray();

                // The total must be exactly 964. If either list changes length, the constructor
                // throws, and the runtime reports this as a TypeInitializationException on every
                // later use of RSKeywordExt.
                if (Values.Length != 964)
                    throw new InvalidOperationException("Keyword enumeration is out of sync.");
        }
    }
}
