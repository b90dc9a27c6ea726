/*
 * Represents the Second datetime field keyword as a compound node with one child slot holding its
 * SqlKeyword. Nodes come from several sources: internal constructors that validate the keyword, a
 * lazily created factory that builds error nodes and builders, a MEF-exported serializer that
 * writes and reads that one child, and copy and replace operations that rebuild the node through
 * SqlEmit. The copy hooks of both base classes are overridden to call the single public Copy, so
 * copying through any base reference yields a SqlSecond.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Definition of the node SqlSecond.
    /// </summary>
    /// <heirarchy>
    /// SqlAtom
    ///  |SqlKeyword
    ///   |SqlExtractFieldKeyword
    ///    |SqlPrimaryDatetimeFieldKeyword
    ///     |SqlSecond
    /// </heirarchy>
    public class SqlSecond : SqlPrimaryDatetimeFieldKeyword
    {
        /// <summary>
        /// Gets the SqlKeyword.
        /// </summary>
        public SqlKeyword Second { get { return Keyword;} }
        /// <summary>
        /// The node name of the SqlSecond.
        /// </summary>
        public new const string NodeName = "Second";

        /// <summary>
        /// Validation runs inside the constructor initializer because it must happen before
        /// delegation. MemberValidation either returns true or throws, so the null branch of the
        /// conditional is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSecond(SqlKeyword  keyword) :
                this (MemberValidation(keyword) ? keyword : null, 0)
        {
        }


        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword  keyword)
        {
            string __memberName = null;
            // When keyword is null, the assignment inside the condition sets the parameter name to
            // "Keyword" and the comparison yields true, so the ArgumentNullException names that
            // member. A non-null keyword skips the assignment and falls through to return true.
            if ((keyword == null) ? (__memberName = "Keyword") != null : false)
                throw new System.ArgumentNullException(__memberName, "SqlSecond must not contain null members.");
            return true;
        }

        /// <summary>
        /// Skips validation, and the serializer uses this overload directly with whatever keyword
        /// it reads. The int only separates this signature from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSecond(SqlKeyword  keyword, int __filler) :
                base (keyword, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        internal SqlSecond(SqlKeyword  keyword, ref LocationInfo locationInfo) :
                this (ref locationInfo, MemberValidation(keyword) ? keyword : null)
        {
        }


        [ExcludeFromCodeCoverage]
        protected SqlSecond(ref LocationInfo locationInfo, SqlKeyword  keyword) :
                base (ref locationInfo, keyword)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlSecond(ref LocationInfo locationInfo, bool isError) :
                base (ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlSecond(Sequence<PlainAtom> text) :
                base (text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlSecond(ref LocationInfo locationInfo) :
                base (ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlSecond(PlainAtom node) :
                base (node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.Second; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the only child, matching a SlotCount of 1. Any other index, including
            // negatives, throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Keyword);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

    
    
        [ExcludeFromCodeCoverage]
        private class Factory44 : Factory<SqlSecond, Builder >
        {
            protected override SqlSecond CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSecond(ref location);
            }

            protected override SqlSecond CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSecond(text);
            }

            public override Builder CreateBuilder(SqlSecond  node)
            {
                return new Builder((SqlSecond)node);
            }
        }

        private static Factory44 factory;
        /// <summary>
        /// Gets the Factory for SqlSecond.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlSecond, Builder > Factory
        {
            // The factory is created on first access and cached in the static field for later
            // calls.
            get { return factory ??  (factory = new Factory44()); }
        }

    
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSecond >
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlSecond  node,SerializerContext ctx)
            {
                // Writes exactly one child. CreateObject reads back that single object, and its
                // cast throws InvalidCastException if the stream holds something other than a
                // SqlKeyword.
                ctx.Write(node.Keyword);
            }

            protected override SqlSecond CreateObject(SerializerContext ctx)
            {
                return new SqlSecond((SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        protected override SqlPrimaryDatetimeFieldKeyword CopyPrimaryDatetimeFieldKeyword(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        protected override SqlExtractFieldKeyword CopyExtractFieldKeyword(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        public new SqlSecond Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passes this node's own Keyword instance to SqlEmit rather than a copy made here,
            // then records the new node against the optional token source through TrackCopy.
            SqlSecond copy = SqlEmit.Instance.CreateSecond(this.Keyword);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from the keyword as transformed by the replacer context, so
            // replacement always yields a new node from SqlEmit.
            return SqlEmit.Instance.CreateSecond(ctx.Apply(this.Keyword));
        }

        /// <summary>
        /// Defines a builder for SqlSecond.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder  : CompoundBuilder<SqlSecond >
        {

            public Builder(SqlSecond  origin = null) : base(origin)
            {
            }

            public override int TypeId { get { return SqlConstants.Second; } }

            protected override SqlSecond BuildImpl()
            {
                // A builder created from an existing node just copies that node with its tracker
                // token. Only a builder without an origin asks SqlEmit for a fresh node, passing
                // nothing but its Comments.
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.Second(Comments);
                }
                catch(System.ArgumentNullException exc)
                {
                    // An ArgumentNullException from node creation is rethrown as the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(exc);
                }
            }
        }

        private static readonly long uniqueKey = 636948150379366014;
    }
}
