/*
 * Represents the TRAILING option of an SQL trim specification as a syntax-tree node whose one
 * child is the keyword. The base class holds the keyword, and this class exposes it as Trailing.
 * Instances come from the internal constructors that reject a null keyword, from a Builder that
 * either copies an origin or asks SqlEmit.Instance for a new node, or as error nodes through the
 * lazily created NodeFactory. The Serializer, GetSlot, Copy and Replace all walk the same single
 * child, so they must change together.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public class SqlTrailingTrimSpecification : SqlTrimSpecification
    {
        public const string NodeName = "TrailingTrimSpecification";

        #region Fields

        /// <summary>
        /// Holds the NodeFactory once the Factory property has created it; it is null before that.
        /// </summary>
        private static SqlTrailingTrimSpecification.NodeFactory factory;

        #endregion

        #region Serialization

        /// <summary>
        /// Key returned by Serializer.Key; it differs from the keys of the both and leading trim
        /// specification serializers.
        /// </summary>
        private const long uniqueKey = 639276723485799887L;

        #endregion

        #region Properties

        /// <summary>
        /// Alias for the inherited Keyword.
        /// </summary>
        public SqlKeyword Trailing { get { return this.Keyword; } }

        #endregion

        #region Constructors

        /// <summary>
        /// Validation has to sit in the initializer because a chained constructor allows no
        /// statements before the call. MemberValidation throws on null and otherwise yields true,
        /// so the keyword reaches the next constructor unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTrailingTrimSpecification(SqlKeyword keyword)
        	: this(MemberValidation(keyword) ? keyword : null, __filler: 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException with parameter name Keyword for a null keyword; any other
        /// keyword returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword keyword) 
        {
            var stringReplaceMeWithExceptionParamName = (keyword == null) ? "Keyword" : null;
            if (stringReplaceMeWithExceptionParamName != null) 
            {
                throw new ArgumentNullException(stringReplaceMeWithExceptionParamName, "SqlTrailingTrimSpecification must not contain null members.");
            }
            return true; 
        }

        /// <summary>
        /// Path without a null check at this level, used when the Serializer rebuilds a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTrailingTrimSpecification(SqlKeyword keyword, int __filler)
            : base(keyword, __filler: 0)
        {
        }


        /// <summary>
        /// Checked constructor that also takes the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTrailingTrimSpecification(SqlKeyword keyword, ref LocationInfo locationInfo)
        	: this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTrailingTrimSpecification(ref LocationInfo locationInfo, SqlKeyword keyword)

            : base(ref locationInfo, keyword)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTrailingTrimSpecification(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlTrailingTrimSpecification(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        /// <summary>
        /// Error-node constructor that sets isError true; NodeFactory.CreateErrorNode uses it
        /// together with the text overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlTrailingTrimSpecification(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlTrailingTrimSpecification(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Overriden methods

        /// <summary>
        /// A unique id to identify the node during the serialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.TrailingTrimSpecification; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Index 0 returns the keyword slot. Any other index, for example 1, throws
                // ArgumentException, which matches SlotCount of 1.
                case 0: return slot.Fill(this.Keyword);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlTrailingTrimSpecification, Builder> Factory
        {
            // The factory is built on first use and the cached instance is returned afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlTrailingTrimSpecification, Builder>
        {
            protected override SqlTrailingTrimSpecification CreateErrorNode(ref LocationInfo location) { return new SqlTrailingTrimSpecification(ref location); }
            protected override SqlTrailingTrimSpecification CreateErrorNode(Sequence<PlainAtom> text) { return new SqlTrailingTrimSpecification(text); }
            public override Builder CreateBuilder(SqlTrailingTrimSpecification node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlTrailingTrimSpecification>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlTrailingTrimSpecification node, SerializerContext ctx)
            {
                // Writes the keyword as the only child. CreateObject reads one object back, so
                // both must keep the same layout.
                ctx.Write(node.Keyword);
            }

            protected override SqlTrailingTrimSpecification CreateObject(SerializerContext ctx)
            {
                // If the object read here is not a SqlKeyword, the cast throws
                // InvalidCastException.
                var keyword = (SqlKeyword)ctx.Read();
                return new SqlTrailingTrimSpecification(keyword, 0);
            }
        }

        [ExcludeFromCodeCoverage]
        protected override SqlTrimSpecification CopyTrimSpecification(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage]
        public SqlTrailingTrimSpecification Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The new node receives this node's Keyword reference through SqlEmit.Instance, and
            // TrackCopy then gets the new node and the token source, which may be null.
            var node = SqlEmit.Instance.CreateTrailingTrimSpecification(this.Keyword);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

		[ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
        	// The replacement is a new node built from the result of ctx.Apply on the keyword.
        	return SqlEmit.Instance.CreateTrailingTrimSpecification(
                ctx.Apply(Keyword)
            );
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlTrailingTrimSpecification>
        {
            public Builder(SqlTrailingTrimSpecification origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return SqlConstants.TrailingTrimSpecification; }
            }

            protected override SqlTrailingTrimSpecification BuildImpl()
            {
                // When an origin is set, the result is a copy of it tagged with CopyTrackerToken,
                // and Comments are ignored.
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.TrailingTrimSpecification(this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A missing member shows up as an ArgumentNullException, which is replaced
                    // with the exception built by GetMissingMemberException.
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion
    }
}
