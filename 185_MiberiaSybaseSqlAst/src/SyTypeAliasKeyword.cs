/*
 * Represents a Sybase type-alias keyword built on the shared type-alias keyword base, casting each
 * SyTypeAlias value to the AnsiSql Keyword type before passing it on. Instances come from SyEmit,
 * including through the implicit conversion, or as blank nodes from the nested serializer under
 * this type's key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Sybase.Sql.Ast
{
    public class SyTypeAliasKeyword : global::Miberia.AnsiSql.AST.SqlTypeAliasKeywordBase
    {
        private const long uniqueKey = 639276723919746677L;

        protected SyTypeAliasKeyword()
            : base()
        { }

        /// <summary>
        /// Parsing constructor: keeps the parsed text next to the kind, which is cast to Keyword.
        /// </summary>
        internal SyTypeAliasKeyword(
                 string text,
                 global::Miberia.Sybase.Sql.Ast.SyTypeAlias kind,
            ref AtomMetadata md)
            : base(text, (global::Miberia.AnsiSql.AST.Keyword)kind,  ref md)
        { }

        /// <summary>
        /// Emitting constructor: passes only the cast kind, leaving the text to the base.
        /// </summary>
        internal SyTypeAliasKeyword(
                 global::Miberia.Sybase.Sql.Ast.SyTypeAlias kind,
            ref EmitMetadata md)
            : base((global::Miberia.AnsiSql.AST.Keyword)kind,  ref md)
        { }

        /// <summary>
        /// Lets a SyTypeAlias be used where this keyword is expected, creating the node through
        /// SyEmit.
        /// </summary>
        public static implicit operator SyTypeAliasKeyword(SyTypeAlias kind)
        {
            return SyEmit.Instance.TypeAliasKeyword(kind);
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return global::Miberia.Sybase.Sql.Ast.SyConstants.TypeAliasKeyword; } }

        /// <summary>
        /// Assigned once per class at type initialization and shared by all instances.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return SyTypeAliasKeyword.nodeIndex; } }


        #region Serializer
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<SyTypeAliasKeyword>
        {
            protected override SyTypeAliasKeyword CreateObject(SerializerContext ctx)
            {
                // Returns a blank keyword for the serializer to create.
                return new SyTypeAliasKeyword();
            }//CreateObject

            public override long Key
            {
                get { return SyTypeAliasKeyword.uniqueKey; }
            }
        }//Serializer
        #endregion

    }//SyTypeAliasKeyword
}//namespace
