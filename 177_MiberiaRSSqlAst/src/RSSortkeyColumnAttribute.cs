/*
 * Defines an immutable syntax-tree node with a single keyword child, usable as a column definition
 * option and an order-sensitive option, and tagged with the assessment category "DDL Content" and
 * grammar element "SORTKEY". The internal constructors null-check the keyword before storing it.
 * The protected overloads used by the serializer and the error factory store the value as given or
 * leave it null. GetSlot, the serializer and Replace each handle the one child at position 0.
 * Nodes come from RSEmit, through Copy, or through the nested Builder, which has no settable
 * member of its own.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.RS.Sql.Ast
{   
    [Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("DDL Content")]
    [Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("SORTKEY")]
    public class RSSortkeyColumnAttribute
        : RSCompound
        , ISqlColumnDefinitionOption
        , ISqlOrderSensitiveOption
    {
        
        /// <summary>
        /// This stays null on nodes made by the isError, text or PlainAtom constructors, because
        /// none of them assigns it.
        /// </summary>
        public readonly RSKeyword Sortkey;
        
        //-----------------------------------------------------
        // Initialization
        //-----------------------------------------------------
        
        [ExcludeFromCodeCoverage]
        internal RSSortkeyColumnAttribute(RSKeyword sortkey) : this(MemberValidation(sortkey) ? sortkey : null, 0)
        {
        }
        
        /// <summary>
        /// It runs inside the chaining argument of each internal constructor, so a null keyword
        /// throws before anything is stored. When it does return, the result is always true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(RSKeyword sortkey)
        {
            var @null = sortkey == null ? "Sortkey" : null;
            if(@null != null)
            {
                throw new ArgumentNullException(@null, "RSSortkeyColumnAttribute must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// There is no null check here. The int only distinguishes this overload from the internal
        /// one-argument constructor, which a one-argument call resolves to, so the serializer
        /// passes an explicit 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSSortkeyColumnAttribute(RSKeyword sortkey, int __filler = 0) : base(0)
        {
            this.Sortkey = sortkey;
        }
        
        /// <summary>
        /// It validates first, then forwards to the protected location overload with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSSortkeyColumnAttribute(RSKeyword sortkey, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(sortkey) ? sortkey : null)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected RSSortkeyColumnAttribute(ref LocationInfo locationInfo, RSKeyword sortkey) : base(ref locationInfo, false)
        {
            this.Sortkey = sortkey;
        }
        
        [ExcludeFromCodeCoverage]
        protected RSSortkeyColumnAttribute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal RSSortkeyColumnAttribute(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// NodeFactory's location-based error node; it passes isError true and leaves Sortkey null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSSortkeyColumnAttribute(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected RSSortkeyColumnAttribute(PlainAtom node) : base(node)
        {
        }
        
        //-----------------------------------------------------
        // Implementation
        //-----------------------------------------------------
        
        public const string NodeName = "SortkeyColumnAttribute";
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return RSConstants.SortkeyColumnAttribute;
            }
        }
        
        /// <summary>
        /// The only valid index is 0. Any other value, including a negative one, throws
        /// ArgumentException, which matches SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                {
                    return slot.Fill(this.Sortkey);
                }
                default:
                {
                    throw new ArgumentException("Index out of bounds");
                }
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        
        private static NodeFactory factory = null;
        
        [ExcludeFromCodeCoverage]
        public static Factory<RSSortkeyColumnAttribute, RSSortkeyColumnAttribute.Builder> Factory
        {
            get
            {
                // The factory is created on first access and reused for every later read.
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// The node is rebuilt through RSEmit from the current Sortkey, so the copy has the same
        /// child. The result and the token source then go to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSSortkeyColumnAttribute Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = RSEmit.Instance.CreateSortkeyColumnAttribute(
                Sortkey);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSSortkeyColumnAttribute, RSSortkeyColumnAttribute.Builder>
        {
            protected override RSSortkeyColumnAttribute CreateErrorNode(ref LocationInfo location)
            {
                return new RSSortkeyColumnAttribute(ref location);
            }
            
            protected override RSSortkeyColumnAttribute CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSSortkeyColumnAttribute(text);
            }
            
            public override RSSortkeyColumnAttribute.Builder CreateBuilder(RSSortkeyColumnAttribute node)
            {
                return new RSSortkeyColumnAttribute.Builder(node);
            }
        }
        
        private const long uniqueKey = 639276723832814562L;
        
        /// <summary>
        /// The Export attribute lets this serializer be discovered as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSSortkeyColumnAttribute>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(RSSortkeyColumnAttribute node, SerializerContext ctx)
            {
                ctx.Write(node.Sortkey);
            }
            
            protected override RSSortkeyColumnAttribute CreateObject(SerializerContext ctx)
            {
                // The single child is read back in the place WriteChildren wrote it. The explicit
                // 0 selects the non-validating constructor, so a null read is stored as is.
                return new RSSortkeyColumnAttribute((RSKeyword)ctx.Read(), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context is applied to the one child, and the result goes to RSEmit to
            // build the node.
            return RSEmit.Instance.CreateSortkeyColumnAttribute(ctx.Apply(Sortkey));
        }
        
        /// <summary>
        /// The builder tracks no members of its own, so it differs from the origin only in its
        /// token and comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSSortkeyColumnAttribute>
        {
            public Builder(RSSortkeyColumnAttribute origin = null) : base(origin)
            {
            }
            
            public override int TypeId
            {
                get
                {
                    return RSConstants.SortkeyColumnAttribute;
                }
            }
            
            /// <summary>
            /// With an origin, Copy recreates the node from the origin's keyword and passes
            /// CopyTrackerToken. Without an origin, only Comments are passed to
            /// RSEmit.SortkeyColumnAttribute.
            /// </summary>
            protected override RSSortkeyColumnAttribute BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return RSEmit.Instance.SortkeyColumnAttribute(Comments);
                }
                catch(ArgumentNullException ex)
                {
                    // Any ArgumentNullException raised while building is rethrown as the exception
                    // from GetMissingMemberException.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
