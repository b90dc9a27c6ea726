/*
 * Keyword leaf node whose value is a Keyword enum member, stored as a ushort kind. The text for a
 * kind comes from KeywordExt's table, nodes compare equal by kind alone, and an explicit cast from
 * Keyword builds a node through SMapEmit.
 */
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.SnowMapGrammar.AST
{
    public static class KeywordExt
    {
    	/// <summary>
    	/// Indexed by the enum's integer value, so the order must follow the Keyword declaration:
    	/// an enum value of 1 gives "Function", and a value outside 0 to 3 throws
    	/// IndexOutOfRangeException.
    	/// </summary>
    	static readonly string[] Values = { "Field", "Function", "Package", "Type" };

        public static string ToText(this Keyword kw)
        {
            return Values[(int)kw];
        }
    }

    /// <summary>
    /// Represents a SMapKeyword node of the AST.
    /// </summary>
    public class SMapKeyword : SMapAtom, IAtomWithKind<Keyword>
    {
        static readonly int nodeIndex = Atom.GetNodeIndex();

        // Provides a unique identification number for the members of the node.
    	const long uniqueKey = 638271899745287160L;

// explicit casting
		public static explicit operator SMapKeyword(Keyword keyword) { return global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapEmit.Instance.Keyword(keyword); }

        /// <summary>
        /// Holds the kind narrowed to 16 bits; SetKind writes it, and Kind and IntKind read it
        /// back.
        /// </summary>
        ushort kind;
        protected SMapKeyword() { }
        
		internal SMapKeyword(Keyword kind, ref EmitMetadata md) : base((int)kind, ref md) {}
		protected SMapKeyword(int kind, ref AtomMetadata md) : base(kind, ref md) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SMapConstants.Keyword; } }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        //public props
        
        [ExcludeFromCodeCoverage]
        public Keyword Kind { get { return (Keyword)kind; } }
        
        //protexted props

        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;
        
        //protected methods

		[ExcludeFromCodeCoverage]
		protected override string SetKind(int value, bool getText) { kind = (ushort)value; return !getText ? null : KeywordExt.ToText((Keyword)kind); }

        /// <summary>
        /// Only the kind is compared, so two keyword nodes with the same keyword are equal wherever
        /// they sit, and a null or non-keyword argument gives false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            var node = other as SMapKeyword;
            return node is not null && node.kind == kind;
        }

        #region Serializer

        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SMapKeyword>
        {
            /// <summary>
            /// Returns a keyword whose kind is still 0; the serializer's Key ties stored data to
            /// this class.
            /// </summary>
            protected override SMapKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SMapKeyword();
            }

            public override long Key { [ExcludeFromCodeCoverage] get { return uniqueKey; } }
        }

        #endregion
    }
}
