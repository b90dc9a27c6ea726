/*
 * Defines the syntax-tree node for a binary data type. The node has a single keyword child and
 * reports itself as SqlType.BinaryLargeObject. The internal constructors reject a null keyword
 * through MemberValidation and then chain to protected constructors that store it. The remaining
 * constructors produce error nodes for the nested NodeFactory. Tree walkers reach the keyword
 * through GetSlot and SlotCount, while Copy, Replace and the Builder all create nodes through
 * SfEmit.Instance. The nested Serializer writes the keyword and reads it back through the
 * constructor that skips the null check.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfBinaryType : SfDataType
    {
        public const string NodeName = "BinaryType";
        public readonly SfKeyword Binary;
        private static NodeFactory factory;
        
        /// <summary>
        /// The value is the same for every instance, whatever the keyword's text.
        /// </summary>
        public override SqlType Value { get { return SqlType.BinaryLargeObject; } }
        
        /// <summary>
        /// Yields exactly one entry, the empty string, not the keyword text that GetName returns.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<string> Names {
            get {
                yield return string.Empty;
            }
        }

        /// <summary>
        /// The format argument is ignored, so every format gives the same result: the text of the
        /// keyword's Kind.
        /// </summary>
        public override string GetName(NameFormat format)
        {
            return Binary.Kind.ToText();
        }
        /// <summary>
        /// MemberValidation runs inside the conditional, so a null keyword throws before the
        /// chained constructor runs; on success the keyword is passed through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal SfBinaryType(SfKeyword binary) : 
                this(MemberValidation(binary) ? binary : default(SfKeyword), 0) {
        }
        
        /// <summary>
        /// Returns true or throws ArgumentNullException naming the Binary member, which lets the
        /// check sit inside a constructor-chaining expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(Miberia.SnowFlake.Sql.Ast.SfKeyword binary)
        {
            string paramName = binary == null ? "Binary" : null;
            if ((paramName != null)) {
                throw new System.ArgumentNullException(paramName, "SfBinaryType must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores the keyword without the null check and passes 0 to the base; the int argument is
        /// not read. The serializer's CreateObject builds nodes through this overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SfBinaryType(Miberia.SnowFlake.Sql.Ast.SfKeyword binary, int __filler) : 
                base(0) {
            this.Binary = binary;
        }
        
        /// <summary>
        /// Validates like the other internal constructor, then keeps the source location and passes
        /// false as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal SfBinaryType(SfKeyword binary, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(binary) ? binary : default(SfKeyword)) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SfBinaryType(ref LocationInfo locationInfo, SfKeyword binary) : 
                base(ref locationInfo, false) {
            this.Binary = binary;
        }
        
        /// <summary>
        /// This constructor and the next three never assign Binary, so it is null on nodes built
        /// through them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SfBinaryType(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal SfBinaryType(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        /// <summary>
        /// Passes true to the base, marking the node as an error; NodeFactory uses this overload
        /// for location-based error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal SfBinaryType(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SfBinaryType(PlainAtom node) : 
                base(node) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType {
            get {
                return SfConstants.BinaryType;
            }
        }
        
        /// <summary>
        /// Slot 0 is the keyword. Any other index throws ArgumentException, which matches a
        /// SlotCount of 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0)) {
                return slot.Fill(this.Binary);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount {
            get {
                return 1;
            }
        }
        
        /// <summary>
        /// The NodeFactory is created on first access and reused afterwards.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<SfBinaryType, SfBinaryType.Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Builds the copy through SfEmit.Instance.CreateBinaryType with the same keyword, then
        /// records it through TrackCopy with the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public SfBinaryType Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = SfEmit.Instance.CreateBinaryType(Binary);
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        
        /// <summary>
        /// Applies the replacer context to the keyword and builds a new node from the result; the
        /// readonly fields of this node are not touched.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateBinaryType(
                        ctx.Apply(this.Binary));
        }
        
        /// <summary>
        /// Supplies error nodes, built from a location or from raw text, and builders seeded with
        /// an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Zenletia.Common.AST.Factory<SfBinaryType, SfBinaryType.Builder>
        {
            protected override SfBinaryType CreateErrorNode(ref LocationInfo location)
            {
                return new SfBinaryType(ref location);
            }
            
            protected override SfBinaryType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfBinaryType(text);
            }
            
            public override SfBinaryType.Builder CreateBuilder(SfBinaryType node)
            {
                return new SfBinaryType.Builder(node);
            }
        }
        
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal class Serializer : CompoundSerializer<SfBinaryType> 
        {
            /// <summary>
            /// Key returns this constant; each serializer in these files uses a different value.
            /// </summary>
            const long uniqueKey = 639276724022689224L;
            
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes only the keyword. CreateObject must read it back in this same order.
            /// </summary>
            protected override void WriteChildren(SfBinaryType node, SerializerContext ctx)
            {
                ctx.Write(node.Binary);
            }
            
            /// <summary>
            /// Casts the next read value to SfKeyword and builds through the constructor that does
            /// not check for null.
            /// </summary>
            protected override SfBinaryType CreateObject(SerializerContext ctx)
            {
                return new SfBinaryType(((SfKeyword)ctx.Read()), 0);
            }
        }
        
        /// <summary>
        /// Has no settable member for the keyword. The node comes either from copying Origin or
        /// from SfEmit.Instance.BinaryType with the collected comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<SfBinaryType> 
        {
            
            public Builder(SfBinaryType origin = null) : 
                    base(origin) {
            }
            
            public override int TypeId {
                get {
                    return SfConstants.BinaryType;
                }
            }
            
            protected override SfBinaryType BuildImpl()
            {
                // An origin node takes precedence, and its copy carries the builder's tracker
                // token.
                if ((this.Origin != default(SfBinaryType))) {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try {
                    return SfEmit.Instance.BinaryType(this.Comments);
                }
                catch (System.ArgumentNullException ax) {
                    throw this.GetMissingMemberException(ax);
                }
            }
        }
    }
}
