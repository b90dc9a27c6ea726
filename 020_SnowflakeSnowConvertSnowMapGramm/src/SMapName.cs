/*
 * Identifier leaf node whose value is its own text. GetName returns that text, equality compares
 * the text alone, and a string converts implicitly to a node through SMapEmit.Name.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.SnowMapGrammar.AST
{
    /// <summary>
    /// Represents a SMapName node of the AST.
    /// </summary>
    public class SMapName : SMapAtom, IUnfixedAtom, Zenletia.Common.AST.Interfaces.IIdentifier
    {
        static readonly int nodeIndex = Atom.GetNodeIndex();

        // Provides a unique identification number for the members of the node.
    	const long uniqueKey = 638651888972463890L;

// implicit conversions
		public static implicit operator SMapName(string name) { return global::Snowflake.SnowConvert.SnowMapGrammar.AST.SMapEmit.Instance.Name(name); }

        /// <summary>
        /// Private, so only the serializer below creates empty instances.
        /// </summary>
        SMapName() { }
        
		internal SMapName(string value, ref AtomMetadata md) : base(value, ref md) {}
		internal SMapName(string value, ref EmitMetadata md) : base(value, ref md) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SMapConstants.Name; } }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        //public props

        public string GetName() { return Text; }
        
        /// <summary>
        /// Uses string ==, an ordinal and case-sensitive comparison, so "a" and "A" are different
        /// names; a null or non-name argument gives false.
        /// </summary>
        public override bool SEquals(IAst other)
        {
            var node = other as SMapName;
            return node is not null && node.Text == Text;
        }
    
        #region Serializer

        /// <summary>
        /// MEF-exported serializer delegate; its Key maps stored data back to SMapName, and
        /// CreateObject returns an empty instance.
        /// </summary>
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        new class Serializer : Atom.Serializer<SMapName>
        {
            protected override SMapName CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SMapName();
            }

            public override long Key { [ExcludeFromCodeCoverage] get { return uniqueKey; } }
        }

        #endregion
    }
}
