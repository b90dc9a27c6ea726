/*
 * Represents the BOTH option of an SQL trim specification as a syntax-tree node with one child,
 * the keyword. The base class holds the keyword, and this class exposes it as Both. Nodes come
 * from the validated internal constructors, from a Builder that either copies an origin node or
 * asks SqlEmit.Instance for a fresh one, or as error nodes made by the lazily created NodeFactory.
 * The nested Serializer writes and reads that single keyword, and GetSlot, Copy and Replace each
 * handle the same single child, so a change to the children must be made in all of them together.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public class SqlBothTrimSpecification : SqlTrimSpecification
    {
        public const string NodeName = "BothTrimSpecification";

        #region Fields

        /// <summary>
        /// Cache for the factory; it stays null until the Factory property is first read.
        /// </summary>
        private static SqlBothTrimSpecification.NodeFactory factory;

        #endregion

        #region Serialization

        /// <summary>
        /// Serialization key returned by Serializer.Key; it differs from the keys used by the
        /// leading and trailing trim specification serializers.
        /// </summary>
        private const long uniqueKey = 639276723485800871L;

        #endregion

        #region Properties

        /// <summary>
        /// Alias for the inherited Keyword, named after the option this node stands for.
        /// </summary>
        public SqlKeyword Both { get { return this.Keyword; } }

        #endregion

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the initializer because a chained constructor allows no
        /// statements before the call. It either returns true or throws, so the keyword passes
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlBothTrimSpecification(SqlKeyword keyword)
        	: this(MemberValidation(keyword) ? keyword : null, __filler: 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException with parameter name Keyword when keyword is null; otherwise
        /// returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword keyword) 
        {
            var stringReplaceMeWithExceptionParamName = (keyword == null) ? "Keyword" : null;
            if (stringReplaceMeWithExceptionParamName != null) 
            {
                throw new ArgumentNullException(stringReplaceMeWithExceptionParamName, "SqlBothTrimSpecification must not contain null members.");
            }
            return true; 
        }

        /// <summary>
        /// Reaches the base constructor with no null test at this level; the deserializer uses this
        /// path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBothTrimSpecification(SqlKeyword keyword, int __filler)
            : base(keyword, __filler: 0)
        {
        }


        /// <summary>
        /// Applies the same null check as the keyword-only constructor and also carries the source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlBothTrimSpecification(SqlKeyword keyword, ref LocationInfo locationInfo)
        	: this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlBothTrimSpecification(ref LocationInfo locationInfo, SqlKeyword keyword)

            : base(ref locationInfo, keyword)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlBothTrimSpecification(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlBothTrimSpecification(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        /// <summary>
        /// Error-node constructor that passes isError true along with the location;
        /// NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlBothTrimSpecification(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlBothTrimSpecification(PlainAtom node)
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
            get { return SqlConstants.BothTrimSpecification; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Slot 0 is the keyword, the only child. Index 1 or any other value throws.
                case 0: return slot.Fill(this.Keyword);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlBothTrimSpecification, Builder> Factory
        {
            // Created on the first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlBothTrimSpecification, Builder>
        {
            protected override SqlBothTrimSpecification CreateErrorNode(ref LocationInfo location) { return new SqlBothTrimSpecification(ref location); }
            protected override SqlBothTrimSpecification CreateErrorNode(Sequence<PlainAtom> text) { return new SqlBothTrimSpecification(text); }
            public override Builder CreateBuilder(SqlBothTrimSpecification node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlBothTrimSpecification>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlBothTrimSpecification node, SerializerContext ctx)
            {
                // Writes the single child; CreateObject must read children back in this same
                // order.
                ctx.Write(node.Keyword);
            }

            protected override SqlBothTrimSpecification CreateObject(SerializerContext ctx)
            {
                // The cast throws InvalidCastException if the object at this position in the
                // stream is not a SqlKeyword.
                var keyword = (SqlKeyword)ctx.Read();
                return new SqlBothTrimSpecification(keyword, 0);
            }
        }

        [ExcludeFromCodeCoverage]
        protected override SqlTrimSpecification CopyTrimSpecification(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage]
        public SqlBothTrimSpecification Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passes the existing Keyword reference to SqlEmit.Instance, then hands the new node
            // and the optional token source to TrackCopy.
            var node = SqlEmit.Instance.CreateBothTrimSpecification(this.Keyword);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

		[ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
        	// Builds a new node from whatever ctx.Apply returns for the keyword.
        	return SqlEmit.Instance.CreateBothTrimSpecification(
                ctx.Apply(Keyword)
            );
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlBothTrimSpecification>
        {
            public Builder(SqlBothTrimSpecification origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return SqlConstants.BothTrimSpecification; }
            }

            protected override SqlBothTrimSpecification BuildImpl()
            {
                // With an origin, the builder only copies it, so Comments set on the builder are
                // not used in that case.
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.BothTrimSpecification(this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A missing member shows up as an ArgumentNullException from SqlEmit, which is
                    // rethrown as the exception that GetMissingMemberException returns.
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion
    }
}
