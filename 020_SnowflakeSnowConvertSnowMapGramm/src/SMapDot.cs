/*
 * Dot punctuator node: an SMapPunctuator fixed to Punctuator.Dot. It carries its own AST type id,
 * node index and serializer key, so a dot survives a save and load as SMapDot rather than as a
 * generic punctuator.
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
    public class SMapDot : SMapPunctuator
    {
        static readonly int nodeIndex = Atom.GetNodeIndex();

        // Provides a unique identification number for the members of the node.
    	const long uniqueKey = 638272758323131390L;

        /// <summary>
        /// Only Serializer.CreateObject calls this private constructor.
        /// </summary>
        SMapDot() { }

        internal SMapDot(ref EmitMetadata md) : base(Punctuator.Dot, ref md)  { }
        internal SMapDot(ref AtomMetadata md) : base(Punctuator.Dot, ref md)  { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SMapConstants.Dot; } }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        #region Serializer

        /// <summary>
        /// MEF-exported serializer delegate that hides the base punctuator serializer; its Key
        /// selects this class when reading, and CreateObject returns an empty SMapDot.
        /// </summary>
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        new class Serializer : SMapPunctuator.Serializer
        {
            protected override SMapPunctuator CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SMapDot();
            }

            public override long Key { [ExcludeFromCodeCoverage] get { return uniqueKey; } }
        }

        #endregion
    }
}
