/*
 * Models a keyword atom whose kind is a Keyword value held in a 16-bit field. KeywordExt maps each
 * Keyword to its upper-case text through a fixed table. The emit constructor derives the text from
 * that table, while the AtomMetadata constructor keeps the text it is given; both pass the kind on
 * as an int. IntKind and SetKind expose the field as an int to the base class, and equality rests
 * on the kind alone.
 */
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Script.Ast
{
    public class OrasKeyword : OrasAtom
    {
        private const long uniqueKey = 639276724018062891;

        /// <summary>
        /// kind.ToText() is evaluated before the base constructor runs, so a Keyword outside the
        /// table throws at this point.
        /// </summary>
        internal OrasKeyword(Keyword kind, ref EmitMetadata md)
            : base(kind.ToText(), (int)kind, ref md)
        { }

        /// <summary>
        /// The caller's text is stored as given and is not checked against the table entry for
        /// kind.
        /// </summary>
        internal OrasKeyword(string text, Keyword kind, ref AtomMetadata md)
            : base(text, (int)kind, ref md)
        { }

        protected OrasKeyword()
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OrasConstants.Keyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        public Keyword Kind
        {
            get { return (Keyword)kind; }
        }

        [ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return kind; }
        }

        /// <summary>
        /// The value is stored in 16 bits; in an unchecked context 65536 would become 0. With
        /// getText false the method returns null and skips the lookup; otherwise it returns the
        /// text for the new kind, so 2 gives ACCEPT.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            if (!getText)
                return null;
            return ((Keyword)kind).ToText();
        }

        /// <summary>
        /// Written only by SetKind in this class; the constructors pass kind to the base rather
        /// than setting this field.
        /// </summary>
        ushort kind;

        /// <summary>
        /// Builds through OrasEmit with default comments instead of calling a constructor directly.
        /// </summary>
        public static implicit operator OrasKeyword(Keyword keyword)
        {
            return OrasEmit.Instance.Keyword(keyword, default(Comments));
        }

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<OrasKeyword>, IWellKnownDelegate
        {
            protected override OrasKeyword CreateObject(SerializerContext ctx)
            {
                return new OrasKeyword();
            }
            public override long Key
            {
                get { return uniqueKey; }
            }
        }

        /// <summary>
        /// Accepts any OrasKeyword, subclasses included, and compares only kind, so nodes with
        /// different text or different subclasses but the same kind are equal; null or a
        /// non-keyword gives false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            OrasKeyword otherPointer = other as OrasKeyword;
            return otherPointer != null
                && otherPointer.kind == this.kind;
        }
    }

    /// <summary>
    /// Turns a Keyword into text by using its numeric value as an index into Values.
    /// </summary>
    public static class KeywordExt
    {
        /// <summary>
        /// Order is significant: position n is the text for (Keyword)n, so inserting or removing an
        /// entry shifts every later keyword and must be matched in the Keyword enum and in the
        /// count check.
        /// </summary>
        private static readonly string[] Values =
        {
        "A",
        "ACC",
        "ACCEPT",
        "ALI",
        "ALIAS",
        "ALL",
        "ANALYTIC",
        "APP",
        "APPEND",
        "ARCHIVE",
        "ATTR",
        "ATTRIBUTE",
        "AVG",
        "BINARY_DOUBLE",
        "BINARY_FLOAT",
        "BODY",
        "BOLD",
        "BTI",
        "BTITLE",
        "BRE",
        "BREAK",
        "BREAKS",
        "BUFF",
        "BUFFER",
        "C",
        "CE",
        "CENTER",
        "CENTRE",
        "CHAR",
        "CHANGE",
        "CL",
        "CLASS",
        "CLE",
        "CLEAR",
        "COL",
        "COLUMN",
        "COLUMNS",
        "COMMIT",
        "COMP",
        "COMPUTE",
        "COMPUTES",
        "CON_ID",
        "CON_NAME",
        "CONTINUE",
        "COU",
        "COUNT",
        "CRE",
        "CREATE",
        "DATE",
        "DEF",
        "DEFAULT",
        "DEFINE",
        "DIMENSION",
        "DUP",
        "DUPLICATES",
        "EDITION",
        "ENTMAP",
        "ERR",
        "ERRORS",
        "EXIT",
        "FAILURE",
        "FOLD_AFTER",
        "FOLD_BEFORE",
        "FOR",
        "FORMAT",
        "FUNCTION",
        "HEADING",
        "HIDE",
        "HIERARCHY",
        "HISTORY",
        "HO",
        "HOST",
        "JAVA",
        "JUSTIFY",
        "L",
        "LAB",
        "LABEL",
        "LE",
        "LEFT",
        "LIKE",
        "LIST",
        "LNO",
        "LOBPREF",
        "LOBPREFETCH",
        "LOG",
        "MAX",
        "MAXIMUM",
        "MIN",
        "MINIMUM",
        "NEWLINE",
        "NEW_VALUE",
        "NODUP",
        "NODUPLICATES",
        "NOPR",
        "NOPRI",
        "NOPRINT",
        "NOPROMPT",
        "NONE",
        "NULL",
        "NUM",
        "NUMBER",
        "OF",
        "OFF",
        "OLD_VALUE",
        "ON",
        "OSERROR",
        "OUT",
        "PACKAGE",
        "PAGE",
        "PARAMETER",
        "PARAMETERS",
        "PDBS",
        "PNO",
        "PRI",
        "PRINT",
        "PRO",
        "PROCEDURE",
        "PROMPT",
        "QUIT",
        "R",
        "RECYC",
        "RECYCLEBIN",
        "REL",
        "RELEASE",
        "REM",
        "REMARK",
        "REP",
        "REPF",
        "REPFOOTER",
        "REPH",
        "REPHEADER",
        "REPLACE",
        "REPORT",
        "RIGHT",
        "ROLLBACK",
        "ROW",
        "ROWREF",
        "ROWREFETCH",
        "S",
        "SCR",
        "SCREEN",
        "SET",
        "SGA",
        "SHO",
        "SHOW",
        "SKI",
        "SKIP",
        "SPO",
        "SPOO",
        "SPOOL",
        "SPPARAMETER",
        "SPPARAMETERS",
        "SQL",
        "SQLCODE",
        "SQLERROR",
        "START",
        "STATEMENTC",
        "STATEMENTCACHE",
        "STD",
        "SUCCESS",
        "SUM",
        "TAB",
        "TIMI",
        "TIMING",
        "TRIGGER",
        "TRU",
        "TRUNCATED",
        "TTI",
        "TTITLE",
        "TYPE",
        "USER",
        "VAR",
        "VARIANCE",
        "VIEW",
        "WARNING",
        "WHENEVER",
        "WRA",
        "WRAPPED",
        "WOR",
        "WORD_WRAPPED",
        "XQUERY"
    };

        /// <summary>
        /// Runs once, before first use; a length other than 181 throws here, and every use of
        /// KeywordExt then fails with TypeInitializationException.
        /// </summary>
        static KeywordExt()
        {
            if (Values.Length != 181) throw new System.InvalidOperationException("Keyword enumeration is out of sync.");
        }

        /// <summary>
        /// Only the array bounds check applies: (Keyword)0 yields A and (Keyword)2 yields ACCEPT,
        /// while a negative value or one past the end throws IndexOutOfRangeException.
        /// </summary>
        public static string ToText(this Keyword keyword)
        {
            return Values[(int)keyword];
        }
    }
}
