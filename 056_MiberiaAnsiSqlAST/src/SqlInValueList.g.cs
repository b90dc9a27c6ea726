namespace Miberia.AnsiSql.AST
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    /// <summary>
    /// <see cref="SqlInValueList"/> represents an l-par associated with a list of in predicate elements followed by r-par.
    /// </summary>
    public partial class SqlInValueList : SqlInPredicateValue
    {
        /// <summary>A left parenthesis.</summary>
        public readonly SqlPunctuator Lpar;

        /// <summary>A valueList sequence containing <see cref="SqlRowValueExpression"/>.</summary>
        public readonly Sequence<SqlRowValueExpression, SqlComma> ValueList;

        /// <summary>A right parenthesis.</summary>
        public readonly SqlPunctuator Rpar;

        /// <summary>The serialization key.</summary>
        private const long uniqueKey = 639276723486298319L;

        #region Creators

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlInValueList"/>  class.
        /// </summary>
        /// <param name="lpar">The lpar.</param>
        /// <param name="valueList">The value list.</param>
        /// <param name="rpar">The rpar.</param>
        [ExcludeFromCodeCoverage]
        internal SqlInValueList(SqlPunctuator lpar, Sequence<SqlRowValueExpression, SqlComma> valueList, SqlPunctuator rpar)
          : this(MemberValidation(lpar, valueList, rpar) ? lpar : default(SqlPunctuator), valueList, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlPunctuator lpar, Sequence<SqlRowValueExpression, SqlComma> valueList, SqlPunctuator rpar)
        {
            string member = null;
            if (lpar == null) member = "Lpar";
            else if (valueList == null) member = "ValueList";
            else if (rpar == null) member = "Rpar";

            if (member != null)
            {
                throw new ArgumentNullException(member, "SqlInValueList must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlInValueList"/>  class.
        /// </summary>
        /// <param name="lpar">The lpar.</param>
        /// <param name="valueList">The value list.</param>
        /// <param name="rpar">The rpar.</param>
        /// <param name="__filler">Used internally for serialization.</param>
        [ExcludeFromCodeCoverage]
        protected SqlInValueList(SqlPunctuator lpar, Sequence<SqlRowValueExpression, SqlComma> valueList, SqlPunctuator rpar, int __filler)
          : base(0)
        {
            Lpar = lpar;
            ValueList = valueList;
            Rpar = rpar;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlInValueList"/> class.
        /// </summary>
        /// <param name="lpar">The lpar.</param>
        /// <param name="valueList">The value list.</param>
        /// <param name="rpar">The rpar.</param>
        /// <param name="locationInfo">The location info.</param>
        [ExcludeFromCodeCoverage]
        internal SqlInValueList(SqlPunctuator lpar, Sequence<SqlRowValueExpression, SqlComma> valueList, SqlPunctuator rpar, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(lpar, valueList, rpar) ? lpar : default(SqlPunctuator), valueList, rpar)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlInValueList"/> class.
        /// </summary>
        /// <param name="locationInfo">The location info.</param>
        /// <param name="lpar">The lpar.</param>
        /// <param name="valueList">The value list.</param>
        /// <param name="rpar">The rpar.</param>
        [ExcludeFromCodeCoverage]
        protected SqlInValueList(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SqlRowValueExpression, SqlComma> valueList, SqlPunctuator rpar)
          : base(ref locationInfo, false)
        {
            Lpar = lpar;
            ValueList = valueList;
            Rpar = rpar;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlInValueList"/> class for error nodes.
        /// </summary>
        /// <param name="locationInfo">An informational instance of <see cref="LocationInfo"/>.</param>
        /// <param name="isError">Designates an error.</param>
        [ExcludeFromCodeCoverage]
        protected SqlInValueList(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlInValueList" /> class. Intended for error nodes.
        /// </summary>
        /// <param name="text">The text sequence comprising the node.</param>
        [ExcludeFromCodeCoverage]
        protected internal SqlInValueList(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlInValueList"/> class.
        /// </summary>
        /// <param name="locationInfo">The location info.</param>
        [ExcludeFromCodeCoverage]
        protected internal SqlInValueList(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlInValueList" /> class.
        /// </summary>
        /// <param name="node">The node.</param>
        [ExcludeFromCodeCoverage]
        protected SqlInValueList(PlainAtom node)
          : base(node)
        {
        }

        #endregion Creators

        /// <summary>Gets the node's severable ast type id.</summary>
        /// <value>The node's severable ast type id.</value>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.InValueList; }
        }

        /// <summary>Gets the slot at the specified index.</summary>
        /// <param name="index">The index.</param>
        /// <param name="slot">The slot data.</param>
        /// <returns>The next index.</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lpar);
                case 1: return ValueList.Fill(ref slot);
                case 2: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>Gets the number of slots.</summary>
        /// <value>The slot count.</value>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// Returns a copy of this node with the designated substitutions..
        /// </summary>
        /// <param name="valueList">A valueList sequence containing <see cref="SqlRowValueExpression"/>.</param>
        /// <param name="trackerTokenSource">The copy tracker token source.</param>
        [ExcludeFromCodeCoverage]
        public SqlInValueList Copy(Sequence<SqlRowValueExpression, SqlComma> valueList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SqlEmit.Instance.CreateInValueList(Lpar, (valueList ?? ValueList), Rpar);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Returns a copy of this node with each child replaced via the provided context.
        /// </summary>
        /// <param name="ctx">The context.</param>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateInValueList(ctx.Apply(Lpar), ctx.Apply(ValueList), ctx.Apply(Rpar));
        }

        #region Builder

        /// <summary>
        /// <see cref="SqlInValueList.Builder"/> represents an l-par associated with a list of in predicate elements followed by r-par.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlInValueList>
        {
            #region ----- Constructors -----

            /// <summary>Initializes a new instance of the <see cref="Builder" /> class.</summary>
            /// <param name="origin">The origin.</param>
            public Builder(SqlInValueList origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    valueList = origin.ValueList;
                }
            }

            #endregion ----- Constructors -----

            /// <summary>Gets the node's ast type id.</summary>
            /// <value>The node's ast type id.</value>
            public override int TypeId
            {
                get { return SqlConstants.InValueList; }
            }

            #region ----- valueList -----

            /// <summary>Gets the valueList-builder sequence.</summary>
            /// <value>The valueList builder.</value>
            public SequenceBuilder<SqlRowValueExpression, SqlComma> ValueListBuilder
            {
                get { return valueListBuilder ?? (valueListBuilder = CreateSequenceBuilder(valueList)); }
            }

            /// <summary>Gets or sets the valueList sequence.</summary>
            /// <value>A valueList sequence containing <see cref="SqlRowValueExpression"/>.</value>
            public Sequence<SqlRowValueExpression, SqlComma> ValueList
            {
                get { return valueList; }
                set
                {
                    valueList = value;
                    SetModified();
                    valueListBuilder = null;
                }
            }
            private Sequence<SqlRowValueExpression, SqlComma> valueList;
            private SequenceBuilder<SqlRowValueExpression, SqlComma> valueListBuilder;

            #endregion ----- valueList -----

            #region ----- Build -----

            /// <summary>
            /// Builds this instance; checks for missing members and creates the <see cref="SqlInValueList"/> instance.
            /// </summary>
            /// <returns>
            /// The built SqlInValueList.
            /// </returns>
            protected override SqlInValueList BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(((BaseBuilder<Sequence<SqlRowValueExpression, SqlComma>>)valueListBuilder)?.Build() ?? valueList, CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.InValueList(((BaseBuilder<Sequence<SqlRowValueExpression, SqlComma>>)valueListBuilder)?.Build() ?? valueList, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            #endregion ----- Build -----
        }

        #endregion Builder

        #region Serializer

        /// <summary>
        /// <see cref="SqlInValueList.Serializer"/> represents an l-par associated with a list of in predicate elements followed by r-par.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlInValueList>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlInValueList node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.ValueList.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override SqlInValueList CreateObject(SerializerContext ctx)
            {
                return new SqlInValueList(
                  (SqlPunctuator)ctx.Read(), // Lpar,
                  Sequence<SqlRowValueExpression, SqlComma>.Read(ctx), // ValueList,
                  (SqlPunctuator)ctx.Read(), // Rpar
                  0);
            }
        }

        #endregion Serializer
    }
}
