/*
 * Represents an immutable syntax-tree node, a cache option for identity columns, that holds one
 * keyword child, NoCache. An internal constructor refuses a null child and then passes it to a
 * protected constructor that stores it. Other protected constructors build error nodes that have
 * no child. GetSlot and SlotCount expose the child to tree walkers, and Copy and Replace make new
 * nodes through SqlEmit.Instance. The nested Serializer writes and reads the single child, and the
 * nested Builder either copies an origin node or asks SqlEmit for a new one.
 */
using Zenletia.Common.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// SqlNoCacheNoSpaces:
    /// 	I'm a construction: <code> NOCACHE </code>
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1009:Closing parenthesis must be spaced correctly", Justification = "Generated.")]
    public class SqlNoCacheNoSpaces : SqlCacheIdentityOption
    {
        public const string NodeName = "NoCacheNoSpaces";
        
        /// <summary>
        /// Null until Factory is first read, then holds the one NodeFactory for this class.
        /// </summary>
        private static NodeFactory factory;
		/// <summary>
		/// Key returned by this class's Serializer; it differs from the keys of the other node
		/// classes here.
		/// </summary>
		private const long uniqueKey = 639276723485228149L;
		/// <summary>
		/// The only child; readonly, so a changed node is made through Replace or a Builder.
		/// </summary>
		public readonly SqlKeyword NoCache;
        /// <summary>
        /// MemberValidation returns true or throws, so the conditional always passes noCache on.
        /// Putting the check in the initializer makes it run before the delegated constructor
        /// stores anything.
        /// </summary>
        [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
		[SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1009:Closing parenthesis must be spaced correctly", Justification = "Generated.")]
		[ExcludeFromCodeCoverage]
		internal SqlNoCacheNoSpaces(SqlKeyword noCache) : this(MemberValidation(noCache)
            ? noCache
            : null
            , 0)
        { }

		[SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword noCache)
		{
            // The only possible missing member is NoCache; null here means the argument is
            // present.
            string argumentName = null == noCache
                ? "NoCache"
                :
                null;
            if (argumentName != null)
            {
                // Throws before the field is assigned, so no node is made with a null child.
                throw new ArgumentNullException(argumentName, "SqlNoCacheNoSpaces must not contain null members.");
            }
			// True only so the call can sit in the constructor initializer's conditional.
			return true;
		}

		/// <summary>
		/// Stores the child without a check; the int is unused and only gives this overload a
		/// different signature from the validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlNoCacheNoSpaces (SqlKeyword noCache, int __filler) : base(0)
        {
            this.NoCache = noCache;
        }
		
        /// <summary>
        /// Same null check as the one-argument constructor, but the source location is kept and
        /// handed by ref to the next constructor.
        /// </summary>
        [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
		[SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1009:Closing parenthesis must be spaced correctly", Justification = "Generated.")]
		[ExcludeFromCodeCoverage]
        internal SqlNoCacheNoSpaces(SqlKeyword noCache, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(noCache)
            ? noCache
            : null
            )
        { }

        /// <summary>
        /// No null check here; callers must pass a non-null keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected SqlNoCacheNoSpaces (ref LocationInfo locationInfo, SqlKeyword noCache) : base(ref locationInfo)
        {
            this.NoCache = noCache;
        }
		
        /// <summary>
        /// Lets a subclass choose the error flag for a located node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNoCacheNoSpaces(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node from raw text, used by NodeFactory; NoCache stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNoCacheNoSpaces(Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Located error node: isError is fixed at true, and NoCache is not set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNoCacheNoSpaces(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }
        
        [ExcludeFromCodeCoverage]
        protected SqlNoCacheNoSpaces(PlainAtom node) : base(node)
        { }
        
        [ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.NoCacheNoSpaces;

        /// <summary>
        /// Index 0 returns NoCache; every other index, such as 1 or -1, throws ArgumentException,
        /// which matches the count of 1 below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.NoCache);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// One slot, so 0 is the only valid GetSlot index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        
        /// <summary>
        /// Creates the NodeFactory on the first read and returns the same instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlNoCacheNoSpaces, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Builds a new node from the same NoCache reference through SqlEmit, and TrackCopy records
        /// the copy using the optional token source, which may be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlNoCacheNoSpaces Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = SqlEmit.Instance.CreateNoCacheNoSpaces(
                this.NoCache
            );
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// Applies ctx to the child and builds a new node from the result; this instance does not
        /// change.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateNoCacheNoSpaces(
                ctx.Apply(this.NoCache)
            );
        }

        /// <summary>
        /// Backs the Factory property with error-node creation and builder creation for this node
        /// kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlNoCacheNoSpaces, Builder>
        {
            /// <summary>
            /// Located error nodes come from the ref-location constructor, so they are flagged as
            /// errors and have no child.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.LayoutRules", "SA1500:Braces for multi-line statements must not share line", Justification = "Generated.")]
            protected override SqlNoCacheNoSpaces CreateErrorNode(ref LocationInfo location)
			{ return new SqlNoCacheNoSpaces(ref location); }
            protected override SqlNoCacheNoSpaces CreateErrorNode(Sequence<PlainAtom> text)
			{ return new SqlNoCacheNoSpaces(text); }
			
            /// <summary>
            /// The builder keeps node as its origin, so building returns a copy of node.
            /// </summary>
            public override Builder CreateBuilder(SqlNoCacheNoSpaces node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that a composition container can find
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlNoCacheNoSpaces>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes the single child; CreateObject reads exactly one value back.
            /// </summary>
            protected override void WriteChildren (SqlNoCacheNoSpaces node, SerializerContext ctx)
            {
                ctx.Write(node.NoCache);
            }
            /// <summary>
            /// Casts the value read to SqlKeyword and uses the filler constructor, which does not
            /// run MemberValidation.
            /// </summary>
            protected override SqlNoCacheNoSpaces CreateObject(SerializerContext ctx)
            {
                return new SqlNoCacheNoSpaces(
                    (SqlKeyword) ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlNoCacheNoSpaces>
        {
            public Builder(SqlNoCacheNoSpaces origin = null) : base(origin)
            {
            }
            public override int TypeId => SqlConstants.NoCacheNoSpaces;

            [SuppressMessage("StyleCop.CSharp.LayoutRules", "SA1508:Closing brace must be followed by blank line", Justification = "Generated.")]
            protected override SqlNoCacheNoSpaces BuildImpl()
            {
                // An origin short-circuits the build into a tracked copy of that origin.
                bool hasOrigin = Origin != null;
                if (hasOrigin)
                {
                    return Origin.Copy(this.CopyTrackerToken);
                }
                // Otherwise SqlEmit builds the node from the builder's Comments. If that call
                // throws ArgumentNullException, the builder throws the exception that
                // GetMissingMemberException makes from it instead.
                try {
                    return SqlEmit.Instance.NoCacheNoSpaces(
                    	this.Comments
                    );
                } catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
