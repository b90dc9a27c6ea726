/*
 * Assigns numeric type ids: compound kinds 0 to 1, leaf kinds 2 to 6, then the generic Atom at 7
 * and Compound at 8. Each id has an internal const, with a leading underscore, for use where a
 * constant is required, and a public static readonly copy. DbxTaggedConstants ORs each id with
 * ExtentMask, so DeltaTableReference's tagged id is 0x30001. AstType and TypeId in the node
 * classes return the untagged values.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Databricks.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class DbxConstants
    {
        #region CompoundNodes

        // untagged kind values
        internal const int           _Stat = (0);
        public static readonly int      Stat = (0);
        internal const int _DeltaTableReference = (1);
        public static readonly int    DeltaTableReference = (1);
        /// <summary>
        /// Compound kinds end here, and leaf kinds start right after it, at 2.
        /// </summary>
        internal const int LastCompoundValue = (1);

        #endregion

        #region LeafNodes
        internal const int           _Operator = (2);
        internal const int           _Punctuator = (3);
        internal const int           _TypeAliasKeyword = (4);
        internal const int           _VersionOrTimestampKeyword = (5);
        internal const int           _Keyword = (6);
        /// <summary>
        /// Leaf kinds end at 6. _LastValue at 8 also covers the generic Atom and Compound ids.
        /// </summary>
        internal const int           _LastLeafValue = (6);
        internal const int           _Atom = (7);
        internal const int           _Compound = (8);
        internal const int           _LastValue = (8);
        public static readonly int      Operator = (2);
        public static readonly int      Punctuator = (3);
        public static readonly int      TypeAliasKeyword = (4);
        public static readonly int      VersionOrTimestampKeyword = (5);
        public static readonly int      Keyword = (6);
        public static readonly int      Atom = (7);
        public static readonly int      Compound = (8);
        #endregion
    }
    [ExcludeFromCodeCoverage]
    public class DbxTaggedConstants
    {
        #region CompoundNodes
        /// <summary>
        /// ExtentMask is a const, so using it here is fine even though it is declared further down.
        /// </summary>
        public static readonly int      Stat = ExtentMask | DbxConstants.Stat;
        public static readonly int    DeltaTableReference = ExtentMask | DbxConstants.DeltaTableReference;
        #endregion

        #region LeafNodes
        public static readonly int      Operator = ExtentMask | DbxConstants.Operator;
        public static readonly int      Punctuator = ExtentMask | DbxConstants.Punctuator;
        public static readonly int      TypeAliasKeyword = ExtentMask | DbxConstants.TypeAliasKeyword;
        public static readonly int      VersionOrTimestampKeyword = ExtentMask | DbxConstants.VersionOrTimestampKeyword;
        public static readonly int      Keyword = ExtentMask | DbxConstants.Keyword;
        public static readonly int      Atom = ExtentMask | DbxConstants.Atom;
        public static readonly int      Compound = ExtentMask | DbxConstants.Compound;
        #endregion

        /// <summary>
        /// Sets the extent bits that separate this language's tagged ids from bare kind values;
        /// kinds up to 0xFFFF stay clear of it.
        /// </summary>
        private const int ExtentMask = 0x30000;
    }
}
