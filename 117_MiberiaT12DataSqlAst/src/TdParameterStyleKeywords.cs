/*
 * Defines an immutable syntax-tree node with a single child, Keyword, of type
 * TdParameterStyleKeyword. The validating constructors reject a null child, while the error
 * constructors used by NodeFactory leave it null. GetSlot, SlotCount and the Serializer each deal
 * with that one slot. Copy, Replace and Builder create new nodes through TdEmit. The Builder keeps
 * only the ParameterStyleKeyword enum kind and asks TdEmit to turn it back into a node when
 * building.
 */
using Miberia.AnsiSql.AST;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdParameterStyleKeywords : SqlStyleKeyword, IT12DataAst
    {
        /// <summary>
        /// Readonly, set only in constructors, and null only on error nodes.
        /// </summary>
        public readonly TdParameterStyleKeyword Keyword;
        public const string NodeName = "ParameterStyleKeywords";
        static readonly Nil InitToken;
        static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value to identify this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723623464794L;
        
        /// <summary>
        /// MemberValidation runs inside the initializer argument and either returns true or throws,
        /// so the chained constructor always receives a non-null keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdParameterStyleKeywords(TdParameterStyleKeyword keyword) : 
                this((MemberValidation(keyword) ? keyword : null), 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(TdParameterStyleKeyword keyword)
        {
            // With a single child there is one check: a null keyword throws with parameter name
            // "Keyword".
            string invalidMemberName = (null == keyword ? "Keyword" : null);
            if(null != invalidMemberName)
            {  throw new System.ArgumentNullException(invalidMemberName, "TdParameterStyleKeywords must not contain null members.");  }
            return true;
        }

        /// <summary>
        /// The unused int parameter sets this unchecked overload apart from the validating one;
        /// Serializer.CreateObject relies on it to skip validation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdParameterStyleKeywords(
                TdParameterStyleKeyword keyword, int __filler)
                : base(0)
        {
            _ = InitToken;
            
            this.Keyword = keyword;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdParameterStyleKeywords(
                TdParameterStyleKeyword keyword, ref LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(keyword) ? keyword : null))
        {
        }

        /// <summary>
        /// Location-aware constructor for a well-formed node: it passes isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdParameterStyleKeywords(ref LocationInfo locationInfo, 
                TdParameterStyleKeyword keyword)
                : base(ref locationInfo, false)
        {
            _ = InitToken;

            this.Keyword = keyword;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdParameterStyleKeywords(ref LocationInfo locationInfo, bool isError) :
                base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdParameterStyleKeywords(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location: it passes isError true and leaves Keyword null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdParameterStyleKeywords(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdParameterStyleKeywords(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.ParameterStyleKeywords; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid; 1 or any other value throws ArgumentException, matching a
            // SlotCount of 1.
            switch (index)
            {
                case 0: return slot.Fill(Keyword);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// The NodeFactory is built on first access and then cached in the static field.
        /// </summary>
        public static Factory<TdParameterStyleKeywords, Builder> Factory
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null keyword reuses the existing Keyword node; a value asks TdEmit for a new keyword
        /// node of that kind with default comments. For example, Copy() gives a new node sharing
        /// the same Keyword child.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdParameterStyleKeywords Copy(
                ParameterStyleKeyword? keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateParameterStyleKeywords(
                    (keyword == null ? Keyword : TdEmit.Instance.ParameterStyleKeyword((ParameterStyleKeyword) keyword, default(Zenletia.Common.AST.Comments))));
            // Links the copy to this node through the optional token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies ctx to the single child and wraps the result in a new node, without copy
            // tracking.
            return TdEmit.Instance.CreateParameterStyleKeywords(
                    ctx.Apply<TdParameterStyleKeyword>(Keyword));
        }

        public override LanguageServices Services
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get { return TdLanguageServices.Instance; }
        }

        static TdParameterStyleKeywords()
        {
            // Reading TdLanguageServices.InitToken makes TdLanguageServices initialize before the
            // first node of this type is constructed.
            InitToken = TdLanguageServices.InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdParameterStyleKeywords, Builder>
        {
            protected override TdParameterStyleKeywords CreateErrorNode(ref LocationInfo location)
            {
                return new TdParameterStyleKeywords(ref location);
            }

            protected override TdParameterStyleKeywords CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdParameterStyleKeywords(text);
            }

            public override Builder CreateBuilder(TdParameterStyleKeywords node) 
            { 
                return new Builder(node); 
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdParameterStyleKeywords>
        {
            public override long Key 
            { 
                get { return uniqueKey; } 
            }
            
            protected override void WriteChildren(TdParameterStyleKeywords node, SerializerContext ctx)
            {
                // Writes the single child; CreateObject reads exactly one value back in the same
                // position.
                ctx.Write<TdParameterStyleKeyword>(node.Keyword);
            }
            
            protected override TdParameterStyleKeywords CreateObject(SerializerContext ctx) 
            {
                return new TdParameterStyleKeywords(
                        (TdParameterStyleKeyword) ctx.Read(), 0);
            }
       }

        /// <summary>
        /// Holds the enum kind instead of a keyword node. Without an origin, the kind starts at the
        /// enum's default zero value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdParameterStyleKeywords>
        {
            private ParameterStyleKeyword keyword;

            public Builder(TdParameterStyleKeywords origin = null) : base(origin)
            {
                if(null != origin)
                {
                    // Converts the origin's keyword node to its enum kind by casting Kind.
                    keyword = (ParameterStyleKeyword) origin.Keyword.Kind; 
                }
            }

            public override int TypeId
            {
                get { return TdConstants.ParameterStyleKeywords; } 
            }

            public ParameterStyleKeyword Keyword
            {
                get { return keyword; }
                set
                {
                    // Being an enum, the value cannot be null, so the setter needs no null check.
                    TdParameterStyleKeywords unused = this.Origin;
                    keyword = value;
                    SetModified();
                }
            }

            override protected TdParameterStyleKeywords BuildImpl()
            {
                // With an origin, the non-null kind reaches Copy, so the result always gets a
                // newly built keyword node, even when the kind is unchanged.
                if (false == (Origin == null))
                {
                    return Origin.Copy(keyword, CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.ParameterStyleKeywords(keyword, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // Turns an ArgumentNullException from TdEmit into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
