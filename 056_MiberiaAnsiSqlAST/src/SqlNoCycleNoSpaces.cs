/*
 * Represents an immutable syntax-tree node, a cycle option for sequence generators, that holds one
 * keyword child, NoCycle. The internal constructors reject a null child before passing it to
 * protected constructors that store it. Other protected constructors make childless error nodes
 * from a location or from raw text. GetSlot and SlotCount expose the child, and Copy and Replace
 * produce new nodes through SqlEmit.Instance. The nested Serializer round-trips the child, and the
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
    /// SqlNoCycleNoSpaces:
    /// 	I'm a construction: <code> NOCYCLE </code>
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1009:Closing parenthesis must be spaced correctly", Justification = "Generated.")]
    public class SqlNoCycleNoSpaces : SqlSequenceGeneratorCycleOption
    {
        public const string NodeName = "NoCycleNoSpaces";
        
        /// <summary>
        /// Filled the first time Factory is read and reused on every later read.
        /// </summary>
        private static NodeFactory factory;
		/// <summary>
		/// The Serializer reports this as its Key; no other class here uses the same value.
		/// </summary>
		private const long uniqueKey = 639276723485229612L;
		/// <summary>
		/// The node's only child, fixed at construction because the field is readonly.
		/// </summary>
		public readonly SqlKeyword NoCycle;
        /// <summary>
        /// The conditional always passes noCycle on, since MemberValidation either returns true or
        /// throws. Keeping the call in the initializer runs the check before the delegated
        /// constructor.
        /// </summary>
        [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
		[SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1009:Closing parenthesis must be spaced correctly", Justification = "Generated.")]
		[ExcludeFromCodeCoverage]
		internal SqlNoCycleNoSpaces(SqlKeyword noCycle) : this(MemberValidation(noCycle)
            ? noCycle
            : null
            , 0)
        { }

		[SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword noCycle)
		{
            // NoCycle is the only member checked; null means nothing is missing.
            string argumentName = null == noCycle
                ? "NoCycle"
                :
                null;
            if (argumentName != null)
            {
                // Fails before the field is set, so no node is built around a null child.
                throw new ArgumentNullException(argumentName, "SqlNoCycleNoSpaces must not contain null members.");
            }
			// The return value exists only to feed the initializer's conditional.
			return true;
		}

		/// <summary>
		/// Assigns the child with no null check; the unused int gives this overload its own
		/// signature, apart from the validating constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlNoCycleNoSpaces (SqlKeyword noCycle, int __filler) : base(0)
        {
            this.NoCycle = noCycle;
        }
		
        /// <summary>
        /// Validates like the one-argument constructor, but also keeps the source location, which
        /// is passed by ref to the next constructor.
        /// </summary>
        [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
		[SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1009:Closing parenthesis must be spaced correctly", Justification = "Generated.")]
		[ExcludeFromCodeCoverage]
        internal SqlNoCycleNoSpaces(SqlKeyword noCycle, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(noCycle)
            ? noCycle
            : null
            )
        { }

        /// <summary>
        /// Does not validate, so callers must pass a non-null keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected SqlNoCycleNoSpaces (ref LocationInfo locationInfo, SqlKeyword noCycle) : base(ref locationInfo)
        {
            this.NoCycle = noCycle;
        }
		
        /// <summary>
        /// Lets a subclass set the error flag for a node at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNoCycleNoSpaces(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node made from raw text, as NodeFactory does; NoCycle stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNoCycleNoSpaces(Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Error node at a location; isError is always true, and NoCycle is not assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNoCycleNoSpaces(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }
        
        [ExcludeFromCodeCoverage]
        protected SqlNoCycleNoSpaces(PlainAtom node) : base(node)
        { }
        
        [ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.NoCycleNoSpaces;

        /// <summary>
        /// Only index 0 is valid and returns NoCycle; any other index, such as 1, throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.NoCycle);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// One slot, which matches the single case in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        
        /// <summary>
        /// The null-coalescing assignment builds the NodeFactory once and then keeps returning it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlNoCycleNoSpaces, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Builds a new node from the same NoCycle reference through SqlEmit, then TrackCopy links
        /// it to this node using the token source, when one is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlNoCycleNoSpaces Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = SqlEmit.Instance.CreateNoCycleNoSpaces(
                this.NoCycle
            );
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// Builds a new node from ctx.Apply of the child and leaves this node unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateNoCycleNoSpaces(
                ctx.Apply(this.NoCycle)
            );
        }

        /// <summary>
        /// Gives the Factory property its error nodes and builders for this node kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlNoCycleNoSpaces, Builder>
        {
            /// <summary>
            /// Builds located error nodes with the ref-location constructor, so they are flagged as
            /// errors and have no child.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.LayoutRules", "SA1500:Braces for multi-line statements must not share line", Justification = "Generated.")]
            protected override SqlNoCycleNoSpaces CreateErrorNode(ref LocationInfo location)
			{ return new SqlNoCycleNoSpaces(ref location); }
            protected override SqlNoCycleNoSpaces CreateErrorNode(Sequence<PlainAtom> text)
			{ return new SqlNoCycleNoSpaces(text); }
			
            /// <summary>
            /// Passes node as the origin, so the builder produces a tracked copy of it.
            /// </summary>
            public override Builder CreateBuilder(SqlNoCycleNoSpaces node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// The MEF Export makes this serializer discoverable by a composition container as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlNoCycleNoSpaces>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// One child is written, and CreateObject reads back exactly one.
            /// </summary>
            protected override void WriteChildren (SqlNoCycleNoSpaces node, SerializerContext ctx)
            {
                ctx.Write(node.NoCycle);
            }
            /// <summary>
            /// The value read is cast to SqlKeyword and passed to the filler constructor, which
            /// skips MemberValidation.
            /// </summary>
            protected override SqlNoCycleNoSpaces CreateObject(SerializerContext ctx)
            {
                return new SqlNoCycleNoSpaces(
                    (SqlKeyword) ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlNoCycleNoSpaces>
        {
            public Builder(SqlNoCycleNoSpaces origin = null) : base(origin)
            {
            }
            public override int TypeId => SqlConstants.NoCycleNoSpaces;

            [SuppressMessage("StyleCop.CSharp.LayoutRules", "SA1508:Closing brace must be followed by blank line", Justification = "Generated.")]
            protected override SqlNoCycleNoSpaces BuildImpl()
            {
                // With an origin set, the build returns a copy of the origin and nothing else.
                bool hasOrigin = Origin != null;
                if (hasOrigin)
                {
                    return Origin.Copy(this.CopyTrackerToken);
                }
                // With no origin, SqlEmit builds the node from the builder's Comments. An
                // ArgumentNullException from that call is replaced by the exception that
                // GetMissingMemberException gives for it.
                try {
                    return SqlEmit.Instance.NoCycleNoSpaces(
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
