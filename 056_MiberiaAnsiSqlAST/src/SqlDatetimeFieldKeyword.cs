/*
 * Compound SQL node with a single child slot holding a SqlDateTimeKeyword. The validating internal
 * constructors reject a null keyword with ArgumentNullException, while the protected constructors
 * they chain to, and the error constructors, assign the field without checks. Nodes come from
 * SqlEmit, from the cached Factory, or from Builder, which either copies an origin node through
 * Copy or emits a fresh one. Keyword is readonly, so Copy and Replace return new nodes built
 * through SqlEmit instead of changing this one. The Serializer writes the one child and reads it
 * back in the same order.
 */
namespace Miberia.AnsiSql.AST
{
    public class SqlDatetimeFieldKeyword : SqlExtractKeywordBase
    {
        /// <summary>
        ///   This field stores the Keyword related to this instance
        /// </summary>
        public readonly SqlDateTimeKeyword Keyword;
        /// <summary>
        ///   Node Name
        /// </summary>
        public const string NodeName = "DatetimeFieldKeyword";

        /// <summary>
        /// Null until the Factory property is first read; after that it holds the NodeFactory that
        /// every later read returns.
        /// </summary>
        private static SqlDatetimeFieldKeyword.NodeFactory factory = null;
        private const long uniqueKey = 639276723485147239L;

        #region ctor(member)

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDatetimeFieldKeyword(SqlDateTimeKeyword keyword)
            : this(MemberValidation(keyword) ? keyword : null, 0)
        { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlDateTimeKeyword keyword)
        {
            // Holds the name of the failing member: "Keyword" when the argument is null, otherwise
            // null, which skips the throw.
            string invalidProperties = (keyword == null ? "Keyword" : null);

            if(invalidProperties != null)
            {
                throw new System.ArgumentNullException(invalidProperties, "SqlDatetimeFieldKeyword must not contain null members.");
            }
            return true;
        }
        #endregion
        #region ctor(super, member)

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDatetimeFieldKeyword(SqlDateTimeKeyword keyword, int __filler)  : base(0)
        {
            #region Check Parameters
            
            #endregion
            #region Set Properties
            
            this.Keyword = keyword;
            
            
            #endregion
        }
        #endregion
        #region ctor(locationInfo)

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDatetimeFieldKeyword(SqlDateTimeKeyword keyword, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDatetimeFieldKeyword(ref global::Zenletia.Common.AST.LocationInfo locationInfo, SqlDateTimeKeyword keyword)
            : base(ref locationInfo, false)
        {
            #region Check Parameters
            
            
            #endregion
            #region Set Properties
            
            this.Keyword = keyword;
            
            #endregion
        }
        #endregion
        #region ctor(error)

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDatetimeFieldKeyword(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        #endregion
        #region ctor(text)

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlDatetimeFieldKeyword(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }
        #endregion
        #region ctor(locationInfo)

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlDatetimeFieldKeyword(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        #endregion
        #region ctor(Text)

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDatetimeFieldKeyword(global::Zenletia.Common.AST.PlainAtom node)
            : base(node)
        { }
        #endregion



        #region AstType

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return global::Miberia.AnsiSql.AST.SqlConstants.DatetimeFieldKeyword; }
        }
        #endregion
        #region GetSlot
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            // SlotCount is 1, so index 0 is the only valid slot. For example, GetSlot(1, ref slot)
            // throws ArgumentException.
            switch(index)
            {
                case 0: return slot.Fill(this.Keyword);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        #endregion
        #region SlotCount

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }
        #endregion

        #region Factory

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<SqlDatetimeFieldKeyword, Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on first access and stores it in the static field, so
                // later reads return that same instance.
                return SqlDatetimeFieldKeyword.factory
                    ?? (SqlDatetimeFieldKeyword.factory = new SqlDatetimeFieldKeyword.NodeFactory());
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<SqlDatetimeFieldKeyword, SqlDatetimeFieldKeyword.Builder>
        {
            /// <summary>
            /// Builds the error node through the constructor that passes isError true.
            /// </summary>
            protected override SqlDatetimeFieldKeyword CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlDatetimeFieldKeyword(ref location);
            }

            protected override SqlDatetimeFieldKeyword CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlDatetimeFieldKeyword(text);
            }

            /// <summary>
            /// The Builder starts from the node's Keyword and keeps the node as its Origin, so
            /// building it yields a copy.
            /// </summary>
            public override SqlDatetimeFieldKeyword.Builder CreateBuilder(SqlDatetimeFieldKeyword node)
            {
                return new SqlDatetimeFieldKeyword.Builder(node);
            }
        }
        #endregion


        #region Serializer

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SqlDatetimeFieldKeyword>
        {
            public override long Key { get { return SqlDatetimeFieldKeyword.uniqueKey; } }

            /// <summary>
            /// Writes the single child. CreateObject must read back the same number of values in
            /// the same order.
            /// </summary>
            protected override void WriteChildren(
                SqlDatetimeFieldKeyword node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SqlDateTimeKeyword>(node.Keyword);
            }

            protected override SqlDatetimeFieldKeyword CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads the one value WriteChildren wrote. The cast throws InvalidCastException if
                // the object is not a SqlDateTimeKeyword; a null passes through to the unchecked
                // constructor.
                return new SqlDatetimeFieldKeyword((SqlDateTimeKeyword)ctx.Read(), 0);
            }
        }
        #endregion


        #region Copy

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlDatetimeFieldKeyword Copy(
            SqlDateTimeKeyword keyword = null,
        
            global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            SqlDatetimeFieldKeyword copy = global::Miberia.AnsiSql.AST.SqlEmit.Instance
                .CreateDatetimeFieldKeyword(keyword ?? this.Keyword);
            
            
            // Links the copy to this node through the token source, which may be null.
            TrackCopy(copy, trackerTokenSource);
            
            return copy;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Builds a new node from the keyword after the replacer context has been applied to
            // it. This node is left unchanged.
            return global::Miberia.AnsiSql.AST.SqlEmit.Instance
                .CreateDatetimeFieldKeyword(ctx.Apply<SqlDateTimeKeyword>(this.Keyword));
        }
        #endregion


        #region Builder

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : global::Zenletia.Common.AST.CompoundBuilder<SqlDatetimeFieldKeyword>
        {
            /// <summary>
            /// Pending value. It is copied from the origin when one is given; otherwise it stays
            /// null until Keyword is set.
            /// </summary>
            SqlDateTimeKeyword keyword;


            public Builder(SqlDatetimeFieldKeyword origin = null)
                : base(origin)
            { 
                if(origin != null)
                {
                    keyword = origin.Keyword;
                }
            }


            /// <summary>
            /// Returns the same constant as the node's AstType.
            /// </summary>
            public override int TypeId { get { return global::Miberia.AnsiSql.AST.SqlConstants.DatetimeFieldKeyword; } }

            public SqlDateTimeKeyword Keyword
            {
                get { return keyword; }
                set
                {
                    // Null is refused only when building from scratch. With an Origin a null is
                    // kept, and BuildImpl then passes it to Copy, which falls back to the origin's
                    // keyword.
                    if(this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    keyword = value;
                    // Marks the builder as changed on every assignment, even one that stores the
                    // value it already held.
                    this.SetModified();
                }
            }


            protected override SqlDatetimeFieldKeyword BuildImpl()
            {
                #region Copy
                
                // With an origin the result is a copy. For example, leaving Keyword untouched
                // yields a node with the origin's keyword, while assigning a new one replaces only
                // that child.
                if(this.Origin != null)
                {
                    return this.Origin.Copy(
                        keyword: keyword,
                        trackerTokenSource: this.CopyTrackerToken
                    );
                }
                #endregion
                #region Build
                
                try
                {
                    // Without an origin, keyword is still null here if the setter was never
                    // called.
                    return global::Miberia.AnsiSql.AST.SqlEmit.Instance
                        .DatetimeFieldKeyword(keyword);
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException from the emit call is handed to
                    // GetMissingMemberException, and the exception it returns is thrown instead.
                    throw this.GetMissingMemberException(e);
                }
                #endregion
            }
        }
        #endregion
    }
}
