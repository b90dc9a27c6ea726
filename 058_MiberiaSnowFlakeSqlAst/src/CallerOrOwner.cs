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
    /// A node that represents a CallerOrOwner.
    /// </summary>
    public abstract class SfCallerOrOwner : SqlCompound
    {        
        /// <summary>
        /// The keyword kept in <see cref="Keyword"/> Slot.
        /// </summary>
        public readonly SfKeyword Keyword;
        
        /// <summary>
        /// The AST name.
        /// </summary>
        public const string NodeName = "CallerOrOwner";

        /// <summary>
        ///  A dumb member whose purpose is to ensure that the static constructor of <see cref="SfLanguageServices"/> runs before any instance of <see cref="SfCallerOrOwner"/> is created.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Initializes the static members.
        /// </summary>
        static SfCallerOrOwner()
        {
            // Forces SfLanguageServices to initialize before any Caller or Owner node is built.
            InitToken = SfLanguageServices.InitToken;
        }

        /// <summary>
        /// Strongly typed copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract SfCallerOrOwner CopyCallerOrOwner(ICopyTrackerTokenSource trackerTokenSource);
        
        /// <summary>
        /// Strongly typed copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCallerOrOwner Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Virtual dispatch keeps the concrete node type in the copy.
            return CopyCallerOrOwner(trackerTokenSource);
        }

        /// <summary>
        /// Base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCallerOrOwner(SfKeyword keyword, int __filler)
            : base(0)
        {
            _ = InitToken;
            // No null check here; the subclasses validate before chaining to this constructor.
            Keyword = keyword;
        }
        
        /// <summary>
        /// Base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCallerOrOwner(ref LocationInfo locationInfo, SfKeyword keyword)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Keyword = keyword;
        }
        
        /// <summary>
        /// Base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCallerOrOwner(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // Error nodes have no Keyword.
            _ = InitToken;
        }

        #region Factory
        
        /// <summary>
        /// Error-valid constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCallerOrOwner(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Error constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCallerOrOwner(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Assignment constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCallerOrOwner(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion
        #region ILanguageServices
        
        /// <summary>
        /// Gets the associated service provider.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                // All nodes in this hierarchy report the same language services instance.
                return SfLanguageServices.Instance;
            }
        }
        #endregion
    }

    /// <summary>
    /// A node that represents a Caller.
    /// </summary>
    public class SfCaller : SfCallerOrOwner
    {
        /// <summary>
        /// The shortcut for the slot 'Keyword'.
        /// </summary>
        public SfKeyword Caller
        {
            // Alias for Keyword, so Caller and Keyword always return the same object.
            get { return Keyword; }
        }
		
		/// <summary>
		/// The AST name.
		/// </summary>
		public const string NodeName = "Caller";

        /// <summary>
        /// The node factory instance.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The serialization key.
        /// </summary>
        private const long uniqueKey = 639276724022969719L;

        /// <summary>
        /// Valid constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCaller(SfKeyword keyword)
            : this(MemberValidation(keyword) ? keyword : null, 0)
        {
        }

        /// <summary>
        /// Member validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SfKeyword keyword)
        {
            string errorMember = null;

            // The keyword is required; a null keyword throws before construction continues.
            if (keyword == null)
            {
                errorMember = "Keyword";
            }

            if (errorMember != null)
            {
                // The member name becomes the parameter name of the exception; Builder.BuildImpl
                // rewraps this exception.
                throw new ArgumentNullException(errorMember, "SfCaller must not contain null members.");
            }

            return true;
        }
        
        /// <summary>
        /// This constructor only exists to avoid ambiguity when the first parameter is null. If validation was performed a null would be assigned callForward.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCaller(SfKeyword keyword, int __filler)
            : base(keyword, 0)
        {
        }

        /// <summary>
        /// Valid constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCaller(SfKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        {
        }
        
        /// <summary>
        /// This constructor only exists to avoid ambiguity when the first parameter is null. If validation was performed a null would be assigned callForward.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCaller(ref LocationInfo locationInfo, SfKeyword keyword)
            : base(ref locationInfo, keyword)
        {
        }
        
        /// <summary>
        /// Base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCaller(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        #region Factory
        
        /// <summary>
        /// Error-valid constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502: Avoid excessive complexity.", Justification = "Too many members.")]
        [ExcludeFromCodeCoverage]
        protected internal SfCaller(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        /// <summary>
        /// Error constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfCaller(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        /// <summary>
        /// Assignment constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCaller(PlainAtom node)
            : base(node)
        {
        }
        
        /// <summary>
        /// Gets the type identifier for this node's AST type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SfConstants.Caller; }
        }
        
        /// <summary>
        /// Gets the slot at the specified index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                // The single slot holds Keyword; this matches SlotCount of 1.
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
        public static Factory<SfCaller, Builder> Factory
        {
            // Lazy initialization without locking; concurrent first access may create a second
            // factory.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// Strongly typed copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SfCallerOrOwner CopyCallerOrOwner(ICopyTrackerTokenSource trackerTokenSource)
        {
            // Satisfies the abstract base hook by forwarding to the typed Copy below.
            return Copy(trackerTokenSource);
        }
        
        /// <summary>
        /// Strongly typed copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new SfCaller Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Built through SfEmit with the same Keyword instance, then linked to this node for
            // tracking.
            var newNode = SfEmit.Instance.CreateCaller(Keyword);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfCaller, Builder>
        {
            protected override SfCaller CreateErrorNode(ref LocationInfo location)
            {
                return new SfCaller(ref location);
            }

            protected override SfCaller CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfCaller(text);
            }

            /// <summary>
            /// Creates an AST builder.
            /// </summary>
            public override Builder CreateBuilder(SfCaller node)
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
            // Applies the replacer to the only child and builds a fresh SfCaller.
            return SfEmit.Instance.CreateCaller(ctx.Apply(Keyword));
        }
        #endregion

        /// <summary>
        /// Serializer delegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SfCaller>
        {
            public override long Key
            {
                // Stable serialization key for SfCaller; it must differ from every other node's
                // key.
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SfCaller node, SerializerContext ctx)
            {
                // One child is written, and CreateObject reads exactly one back.
                ctx.Write(node.Keyword);
            }

            protected override SfCaller CreateObject(SerializerContext ctx)
            {
                // Bypasses validation, so a null keyword read from the stream is not rejected.
                return new SfCaller((SfKeyword)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Build-capable class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfCaller>
        {
            /// <summary>
            /// Default constructor.
            /// </summary>
            public Builder(SfCaller origin = null)
                : base(origin)
            {
            }
            public override int TypeId
            {
                get { return SfConstants.Caller; }
            }             

            /// <summary>
            /// If the provided node is compound, creates a copy of it using the specified members. Otherwise a normal creation is performed using the specified members.
            /// </summary>
            protected override SfCaller BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the build is a tracked copy of it; this builder has no
                    // members to change.
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // Without an origin, SfEmit supplies the keyword and only the builder's
                    // Comments are passed in.
                    return SfEmit.Instance.Caller(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
             }
         }
    }    
}
