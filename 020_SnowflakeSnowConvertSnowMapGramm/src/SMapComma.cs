/*
 * Comma punctuator node: an SMapPunctuator whose kind is always Punctuator.Comma. It has its own
 * AST type id, node index and serializer key, so a comma can be told apart from other punctuators
 * and restored as the same type.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;


namespace Snowflake.SnowConvert.SnowMapGrammar.AST
{
    /// <summary>
    /// Represents a SMapPunctuator node of the AST.
    /// </summary>
    public class SMapComma : SMapPunctuator
    {
        static readonly int nodeIndex = Atom.GetNodeIndex();

        // Provides a unique identification number for the members of the node.
    	const long uniqueKey = 638272758323130710L;

        /// <summary>
        /// Only Serializer.CreateObject calls this private constructor.
        /// </summary>
        SMapComma() { }

        internal SMapComma(ref EmitMetadata md) : base(Punctuator.Comma, ref md)  { }
        internal SMapComma(ref AtomMetadata md) : base(Punctuator.Comma, ref md)  { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SMapConstants.Comma; } }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        #region Serializer

        /// <summary>
        /// Exported to MEF as a serializer delegate, it hides SMapPunctuator.Serializer, so data
        /// stored under this Key is read back as an SMapComma instead of a plain punctuator.
        /// </summary>
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        new class Serializer : SMapPunctuator.Serializer
        {
            protected override SMapPunctuator CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SMapComma();
            }

            public override long Key { [ExcludeFromCodeCoverage] get { return uniqueKey; } }
        }

        #endregion
    }
}
