/*
 * Punctuator leaf node: the kind is a Punctuator enum value stored as a ushort, PunctuatorExt
 * turns it into its symbol, and nodes compare equal by kind. SMapComma and SMapDot derive from it
 * with a fixed kind, and the nested serializer is protected so they can extend it.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.SnowMapGrammar.AST
{
    public static class PunctuatorExt
    {
		/// <summary>
		/// Indexed by the Punctuator integer value, so the order must follow the enum: index 0
		/// gives "=&gt;" and index 2 gives ".", and a value past the last entry throws
		/// IndexOutOfRangeException.
		/// </summary>
		internal static readonly string[] Values = { "=>", ",", ".", "[", "{", "]", "}", ";", "_" };

        public static string ToText(this Punctuator kw)
        {
            return Values[(int)kw];
        }
    }

    /// <summary>
    /// Represents a SMapPunctuator node of the AST.
    /// </summary>
    public class SMapPunctuator : SMapAtom, IAtomWithKind<Punctuator>
    {
        static readonly int nodeIndex = Atom.GetNodeIndex();

        // Provides a unique identification number for the members of the node.
    	const long uniqueKey = 638271925409128170L;

//implicit conversions
		public static implicit operator SMapPunctuator(Punctuator value) { return global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapEmit.Instance.Punctuator(value); }

        /// <summary>
        /// Holds the kind narrowed to 16 bits; SetKind writes it, and Kind and IntKind read it.
        /// </summary>
        ushort kind;
        protected SMapPunctuator() { }
        
        internal SMapPunctuator(Punctuator kind, ref EmitMetadata md) : base((int)kind, ref md) { }
        internal SMapPunctuator(Punctuator kind, ref AtomMetadata md) : base((int)kind, ref md) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SMapConstants.Punctuator; } }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        //public props
        
        [ExcludeFromCodeCoverage]
        public Punctuator Kind { get { return (Punctuator)kind; } }
        
        //protexted props

        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;
        
        //protected methods

		[ExcludeFromCodeCoverage]
		protected override string SetKind(int value, bool getText) { kind = (ushort)value; return !getText ? null : PunctuatorExt.ToText((Punctuator)kind); }

        /// <summary>
        /// The cast accepts subclasses and only the kind is compared, so an SMapComma equals a
        /// plain SMapPunctuator whose kind is Comma.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            var node = other as SMapPunctuator;
            return node is not null && node.kind == kind;
        }

        #region Serializer

        /// <summary>
        /// Protected so derived punctuator nodes can subclass it; CreateObject returns a node whose
        /// kind is still 0.
        /// </summary>
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SMapPunctuator>
        {
            protected override SMapPunctuator CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SMapPunctuator();
            }

            public override long Key { [ExcludeFromCodeCoverage] get { return uniqueKey; } }
        }

        #endregion
    }
}
