using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{	
	/// <summary>
	/// A node that represents a Begin.
	/// </summary>
	public class SfBegin : SfBaseTransaction
	{
        /// <summary>
        /// The shortcut for the slot 'Keyword'.
        /// </summary>
        public SqlKeyword Begin
        {
            // Alias for Keyword, so Begin and Keyword always return the same object.
            get { return Keyword; }
        }
		
		/// <summary>
		/// The AST name.
		/// </summary>
		public const string NodeName = "Begin";

        /// <summary>
        /// The node factory instance.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The serialization key.
        /// </summary>
        private const long uniqueKey = 639276724022968089L;

        /// <summary>
        /// Valid constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfBegin(SqlKeyword keyword)
            : this(MemberValidation(keyword) ? keyword : null, 0)
        {
        }

        /// <summary>
        /// Member validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword keyword)
        {
            string errorMember = null;

            // The keyword is required; a null keyword throws before the base constructor runs.
            if (keyword == null)
            {
                errorMember = "Keyword";
            }

            if (errorMember != null)
            {
                // Builder.BuildImpl catches this exception type and converts it to a
                // missing-member error.
                throw new ArgumentNullException(errorMember, "SfBegin must not contain null members.");
            }

            return true;
        }
        
        /// <summary>
        /// This constructor only exists to avoid ambiguity when the first parameter is null. If validation was performed a null would be assigned callForward.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfBegin(SqlKeyword keyword, int __filler)
            : base(keyword, 0)
        {
        }

        /// <summary>
        /// Valid constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfBegin(SqlKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        {
        }
        
        /// <summary>
        /// This constructor only exists to avoid ambiguity when the first parameter is null. If validation was performed a null would be assigned callForward.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfBegin(ref LocationInfo locationInfo, SqlKeyword keyword)
            : base(ref locationInfo, keyword)
        {
        }
        
        /// <summary>
        /// Base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfBegin(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        #region Factory
        
        /// <summary>
        /// Error-valid constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502: Avoid excessive complexity.", Justification = "Too many members.")]
        [ExcludeFromCodeCoverage]
        protected internal SfBegin(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        /// <summary>
        /// Error constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfBegin(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        /// <summary>
        /// Assignment constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfBegin(PlainAtom node)
            : base(node)
        {
        }
        
        /// <summary>
        /// Gets the type identifier for this node's AST type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SfConstants.Begin; }
        }
        
        /// <summary>
        /// Gets the slot at the specified index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                // Keyword is the only child; it is slot 0 of 1.
                return slot.Fill(Keyword);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        /// <summary>
        /// The number of slots.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }
        
        /// <summary>
        /// Gets the node factory instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1000: Do not declare static members on generic types.", Justification = "Token required to prevent uninitialization.")]
        [ExcludeFromCodeCoverage]
        public static Factory<SfBegin, Builder> Factory
        {
            // Lazy creation without a lock; a race may briefly create two factories, which is
            // harmless only while NodeFactory holds no state.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// Strongly typed copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SfBaseTransaction CopyBaseTransaction(ICopyTrackerTokenSource trackerTokenSource)
        {
            // Overrides the abstract hook by forwarding to the strongly typed Copy, which hides
            // the base Copy through new.
            return Copy(trackerTokenSource);
        }
        
        /// <summary>
        /// Strongly typed copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new SfBegin Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy reuses the same Keyword instance; nothing in the node is changed.
            var newNode = SfEmit.Instance.CreateBegin(Keyword);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfBegin, Builder>
        {
            protected override SfBegin CreateErrorNode(ref LocationInfo location)
            {
                return new SfBegin(ref location);
            }

            protected override SfBegin CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfBegin(text);
            }

            /// <summary>
            /// Creates an AST builder.
            /// </summary>
            public override Builder CreateBuilder(SfBegin node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region Copy and replace        

        /// <summary>
        /// Copy and replace method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node with the replacer applied to the keyword.
            return SfEmit.Instance.CreateBegin(ctx.Apply(Keyword));
        }
        #endregion

        /// <summary>
        /// Serializer delegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SfBegin>
        {
            public override long Key
            {
                // Persisted type key; it must stay stable for stored data to deserialize.
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SfBegin node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }

            protected override SfBegin CreateObject(SerializerContext ctx)
            {
                // Non-validating constructor: a null keyword from the stream is accepted.
                return new SfBegin((SqlKeyword)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Build-capable class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfBegin>
        {
            /// <summary>
            /// Default constructor.
            /// </summary>
            public Builder(SfBegin origin = null)
                : base(origin)
            {
            }
            public override int TypeId
            {
                get { return SfConstants.Begin; }
            }             

            /// <summary>
            /// If the provided node is compound, creates a copy of it using the specified members. Otherwise a normal creation is performed using the specified members.
            /// </summary>
            protected override SfBegin BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the builder can only reproduce it, since it has no settable
                    // members.
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the keyword is produced by SfEmit; only the builder's
                    // Comments are passed.
                    return SfEmit.Instance.Begin(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
             }
         }
    }    
}
