/*
 * Represents a DB2 importing option node that wraps a single null-value keyword. The checked
 * constructors reject a null keyword before storing it, while the error constructors and the
 * filler constructor used on read store it without checks. GetSlot exposes the keyword as the only
 * child, and Copy, Replace and the Builder create new nodes through Db2Emit. The Builder keeps a
 * plain keyword field. When it edits an existing node, null stands for "keep the origin's
 * keyword".
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.BaseBuilder;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// AstNode
    /// </summary>
    public partial class Db2NullValueOption : Db2ImportingOption
    {
        /// <summary>
        /// Keyword Node
        /// </summary>
        public readonly Db2NullValueKeyword @Keyword;
        
        /// <summary>
        /// Name of the node.
        /// </summary>
        public const string NodeName = "NullValueOption";
        
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="keyword">Member keyword</param>
        [ExcludeFromCodeCoverage]
        internal @Db2NullValueOption(Db2NullValueKeyword @keyword)
            : this(MemberValidation(@keyword) ? @keyword : null, 0) { }
        /// <summary>
        /// Throws an ArgumentNullException naming Keyword when it is null. Otherwise it returns
        /// true, so the ternary in the constructor initializer passes the argument through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2NullValueKeyword @keyword)
        {
            string __memberName =
                @keyword == null ? "Keyword" :
                null;
            
            if (__memberName != null)
            {
                throw new ArgumentNullException(__memberName, "Db2NullValueOption must not contain null members.");
            }
            return true;
        }
        
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="keyword">Member keyword</param>
        /// <param name="__filler">Makes constructor unique</param>
        [ExcludeFromCodeCoverage]
        protected @Db2NullValueOption(Db2NullValueKeyword @keyword, int __filler)
            : base(0)
        {
            this.@Keyword = @keyword;
        }
        
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="keyword">Member keyword</param>
        /// <param name="locationInfo">LocationInfo</param>
        [ExcludeFromCodeCoverage]
        internal @Db2NullValueOption(Db2NullValueKeyword @keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@keyword) ? @keyword : null) { }
        /// <summary>
        /// Reached from the location-aware internal constructor after validation. Passing false
        /// marks the node as not an error, whereas the protected internal error constructor passes
        /// true and leaves Keyword null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected @Db2NullValueOption(ref LocationInfo locationInfo, Db2NullValueKeyword @keyword)
            : base(ref locationInfo, false)
        {
            this.@Keyword = @keyword;
        }
        
        
        /// <summary>
        /// Constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected @Db2NullValueOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        
        
        /// <summary>
        /// Constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal @Db2NullValueOption(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal @Db2NullValueOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        
        
        /// <summary>
        /// Constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected @Db2NullValueOption(PlainAtom node)
            : base(node) { }


        /// <summary>
        /// AST type
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.NullValueOption; } }

        /// <summary>
        /// The keyword is the only child, at index 0. Any other index throws, which matches the
        /// SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(@Keyword);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Built on the first read of Factory and reused afterwards.
        /// </summary>
        private static Db2NullValueOption.NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        public static Factory<Db2NullValueOption, Db2NullValueOption.Builder> Factory
        {
            get { return factory ?? (factory = new Db2NullValueOption.NodeFactory()); }
        }
        
        /// <summary>
        /// A null argument keeps the current keyword, so Copy cannot remove it. The result is
        /// recorded against this node through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2NullValueOption Copy(Db2NullValueKeyword @keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __result__ = Db2Emit.Instance.CreateNullValueOption(
                @keyword == null ? @Keyword : @keyword);
            TrackCopy(__result__, trackerTokenSource);
            return __result__;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context may substitute the keyword. The node is rebuilt through Db2Emit
            // even when nothing changes.
            return Db2Emit.Instance.CreateNullValueOption(
                ctx.Apply(@Keyword));
        }
    
        /// <summary>
        /// Error nodes come from the unchecked constructors, so their Keyword stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2NullValueOption, Db2NullValueOption.Builder>
        {
            protected override Db2NullValueOption CreateErrorNode(ref LocationInfo location)
            {
                return new Db2NullValueOption(ref location);
            }
            
            protected override Db2NullValueOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2NullValueOption(text);
            }
            
            public override Db2NullValueOption.Builder CreateBuilder(Db2NullValueOption node)
            {
                return new Db2NullValueOption.Builder(node);
            }
        }
    
        /// <summary>
        /// Writes and reads exactly one child, and the cast on read expects a Db2NullValueKeyword
        /// in that position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2NullValueOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(Db2NullValueOption node, SerializerContext ctx)
            {
                ctx.Write(node.@Keyword);
            }
            
            protected override Db2NullValueOption CreateObject(SerializerContext ctx)
            {
                // The filler constructor skips MemberValidation, so a null keyword read back is
                // stored as it is.
                return new Db2NullValueOption((Db2NullValueKeyword)ctx.Read(), 0);
            }
        }
        private const long uniqueKey = 639276723740438651L;


        /// <summary>
        /// Builder class for Db2NullValueOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2NullValueOption>
        {
            /// <summary>
            /// A plain field rather than a Member wrapper, so the keyword has no nested builder or
            /// slot proxy.
            /// </summary>
            private Db2NullValueKeyword keyword;
            public Builder(Db2NullValueOption origin = null)
                : base(origin)
            {
                if (origin == null) return;
                this.keyword = @origin.Keyword;
            }

            public override int TypeId
            {
                get { return Db2Constants.NullValueOption; }
            }


            /// <summary>
            /// Keyword Member
            /// </summary>
            public Db2NullValueKeyword Keyword
            {
                get { return this.keyword; }
                // Null is allowed only when editing an origin, because BuildImpl then passes null
                // to Copy, which keeps the origin's keyword. Example: a builder made from an
                // existing option with Keyword set to null builds a copy that has the original
                // keyword.
                set { if (this.Origin == null && value == null) throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
                this.keyword = value; this.SetModified(); }
            }

            protected override Db2NullValueOption BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Copy attaches the builder's CopyTrackerToken to the new node.
                    return this.Origin.Copy(this.keyword, this.CopyTrackerToken);
                }
                try
                {
                    // No Comments are passed here. If Db2Emit throws an ArgumentNullException for
                    // a missing keyword, it is rethrown as the framework's missing-member
                    // exception.
                    return Db2Emit.Instance.NullValueOption(this.keyword);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
