/*
 * Represents one immutable syntax-tree node, a cache option for identity columns, that holds two
 * keyword children, No and Cache. Internal constructors first check that neither child is null and
 * then pass them to protected constructors that store them. Other protected constructors build
 * error nodes from a location or from raw text. Tree walkers reach the children through GetSlot
 * and SlotCount. Copy and Replace rebuild the node through SqlEmit.Instance, and the nested
 * Serializer writes and reads the children in one fixed order. The nested Builder either copies an
 * origin node or asks SqlEmit for a new one.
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
    /// SqlNoCache:
    /// 	I'm a construction: <code> [IDENTITY] [NOORDER]? [NOKEEP] [NOCYCLE] [NOCACHE] </code>
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1009:Closing parenthesis must be spaced correctly", Justification = "Generated.")]
    public class SqlNoCache : SqlCacheIdentityOption
    {
        /// <summary>
        /// Names this node kind as text; the numeric kind is AstType.
        /// </summary>
        public const string NodeName = "NoCache";
        
        /// <summary>
        /// Set on the first read of Factory and returned unchanged on every later read.
        /// </summary>
        private static NodeFactory factory;
		/// <summary>
		/// Key reported by the nested Serializer; each of the four node classes here uses a
		/// different value.
		/// </summary>
		private const long uniqueKey = 639276723485226737L;
		/// <summary>
		/// First child keyword; both children are readonly, so changes go through Replace or a
		/// Builder rather than by mutation.
		/// </summary>
		public readonly SqlKeyword No;
        public readonly SqlKeyword Cache;
        /// <summary>
        /// The conditional always yields no, because MemberValidation either returns true or
        /// throws. The check sits in the constructor initializer because C# runs the initializer
        /// before any constructor body.
        /// </summary>
        [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
		[SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1009:Closing parenthesis must be spaced correctly", Justification = "Generated.")]
		[ExcludeFromCodeCoverage]
		internal SqlNoCache(SqlKeyword no, SqlKeyword cache) : this(MemberValidation(no, cache)
            ? no
            : null
            , cache, 0)
        { }

		[SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword no, SqlKeyword cache)
		{
            // Reports the first null argument, testing No before Cache, so with both null the
            // exception names "No"; a null result means both are present.
            string argumentName = null == no
                ? "No"
                :
                null == cache
                ? "Cache"
                :
                null;
            if (argumentName != null)
            {
                // A null child stops construction here, before either field is assigned.
                throw new ArgumentNullException(argumentName, "SqlNoCache must not contain null members.");
            }
			// The constant true only lets the call sit inside the initializer's conditional.
			return true;
		}

		/// <summary>
		/// Stores the children without any null check. The unused int only separates this overload
		/// from the validating constructor, which takes the same two keywords.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlNoCache (SqlKeyword no, SqlKeyword cache, int __filler) : base(0)
        {
            this.No = no;
            this.Cache = cache;
        }
		
        /// <summary>
        /// Runs the same null check as the two-argument constructor but keeps the source location,
        /// which is handed by ref to the next constructor.
        /// </summary>
        [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
		[SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1009:Closing parenthesis must be spaced correctly", Justification = "Generated.")]
		[ExcludeFromCodeCoverage]
        internal SqlNoCache(SqlKeyword no, SqlKeyword cache, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(no, cache)
            ? no
            : null
            , cache)
        { }

        /// <summary>
        /// Does no validation, so callers must already have checked that both keywords are
        /// non-null.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected SqlNoCache (ref LocationInfo locationInfo, SqlKeyword no, SqlKeyword cache) : base(ref locationInfo)
        {
            this.No = no;
            this.Cache = cache;
        }
		
        /// <summary>
        /// Lets a subclass decide whether a located node is flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNoCache(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from raw text; No and Cache stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNoCache(Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Error node at a location: isError is always true, and both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNoCache(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }
        
        [ExcludeFromCodeCoverage]
        protected SqlNoCache(PlainAtom node) : base(node)
        { }
        
        [ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.NoCache;

        /// <summary>
        /// Maps slot indices to children in source order: 0 gives No and 1 gives Cache. Any other
        /// index, negative ones included, throws, so this must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.No);
                case 1:
                    return slot.Fill(this.Cache);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Two slots, so only indices 0 and 1 are valid in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        
        /// <summary>
        /// The null-coalescing assignment creates the NodeFactory once and reuses it afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlNoCache, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Builds a new node from the same No and Cache references, then TrackCopy links it to this
        /// node, using the token source when one is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlNoCache Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = SqlEmit.Instance.CreateNoCache(
                this.No,
                this.Cache
            );
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// Builds a new node from each child passed through ctx.Apply, in GetSlot order; this node
        /// is left as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateNoCache(
                ctx.Apply(this.No),
                ctx.Apply(this.Cache)
            );
        }

        /// <summary>
        /// Lets the shared Factory API create error nodes and builders for this node kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlNoCache, Builder>
        {
            /// <summary>
            /// Uses the location constructor, so the node is flagged as an error and has no
            /// children.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.LayoutRules", "SA1500:Braces for multi-line statements must not share line", Justification = "Generated.")]
            protected override SqlNoCache CreateErrorNode(ref LocationInfo location)
			{ return new SqlNoCache(ref location); }
            protected override SqlNoCache CreateErrorNode(Sequence<PlainAtom> text)
			{ return new SqlNoCache(text); }
			
            /// <summary>
            /// Seeds the builder with node as its origin, so building it returns a tracked copy of
            /// node.
            /// </summary>
            public override Builder CreateBuilder(SqlNoCache node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// The MEF Export lets a composition container discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlNoCache>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes No and then Cache. CreateObject reads them back in that order, so the two
            /// methods must change together.
            /// </summary>
            protected override void WriteChildren (SqlNoCache node, SerializerContext ctx)
            {
                ctx.Write(node.No);
                ctx.Write(node.Cache);
            }
            /// <summary>
            /// Casts each value read to SqlKeyword and uses the filler constructor, so
            /// MemberValidation does not run on deserialized nodes.
            /// </summary>
            protected override SqlNoCache CreateObject(SerializerContext ctx)
            {
                return new SqlNoCache(
                    (SqlKeyword) ctx.Read(),
                    (SqlKeyword) ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlNoCache>
        {
            public Builder(SqlNoCache origin = null) : base(origin)
            {
            }
            public override int TypeId => SqlConstants.NoCache;

            [SuppressMessage("StyleCop.CSharp.LayoutRules", "SA1508:Closing brace must be followed by blank line", Justification = "Generated.")]
            protected override SqlNoCache BuildImpl()
            {
                // With an origin, the build returns a copy of it and ignores other builder state.
                bool hasOrigin = Origin != null;
                if (hasOrigin)
                {
                    return Origin.Copy(this.CopyTrackerToken);
                }
                // Without an origin, SqlEmit builds from the builder's Comments. An
                // ArgumentNullException from that call is rethrown as the exception that
                // GetMissingMemberException makes from it.
                try {
                    return SqlEmit.Instance.NoCache(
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
