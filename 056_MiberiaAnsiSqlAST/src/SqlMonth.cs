using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// <para>AST node representing the terminal <c>the <c>MONTH</c> keyword</c>.</para>
    /// <para>This node inherits from <see cref="SqlNonSecondPrimaryDatetimeFieldKeyword"/></para>
    /// <para>This <c>SqlMonth</c> node has the following associated children:</para>
    /// <list type="bullet">
    /// <item>
    /// <term>Keyword</term>
    /// <description>Of type <see cref="Miberia.AnsiSql.AST.SqlKeyword"/>.</description>
    /// </item>
    /// <list type="bullet">
    /// </summary>
    public class SqlMonth : SqlNonSecondPrimaryDatetimeFieldKeyword
    {
        /// <summary>
        /// Hides the inherited NodeName, so lookups through SqlMonth see "Month".
        /// </summary>
        public new const string NodeName = "Month";

        /// <summary>
        /// <para>Child accessor corresponding to <see cref="SqlMonth"/>.</para> 
        /// <para>A property that gets the <c>Month</c> associated with this instance.</para>
        /// </summary>
        public SqlKeyword Month { get { return this.Keyword; } }

        #region Public constructors
        /// <summary>
        /// <para>Constructor with non null members.</para>
        /// <para>Use this constructor if you need to provide explicit scope for the new node.</para>
        /// </summary>
        /// <param name="keyword"><see cref="Miberia.AnsiSql.AST.SqlKeyword" /></param>
        /// <returns></returns>
        [ExcludeFromCodeCoverage]
        internal SqlMonth(SqlKeyword keyword)
            : this(MemberValidation(keyword)? keyword: null, 0)
        { }

        /// <summary>
        /// <para>Constructor with a validation predicate.</para>
        /// <para>Use this constructor if you need to use a method to validate the arguments.</para>
        /// </summary>
        /// <param name="keyword"></param>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword keyword)
        {
            // Validation runs inside the chained this(...) call, before any base constructor
            // executes. A null keyword therefore never reaches the base.
            string errorParamName = 
                keyword == null ? "Keyword" : null;

        
            // A null keyword throws ArgumentNullException with parameter name "Keyword".
            // Builder.BuildImpl catches this exception type.
            if (errorParamName != null)
            {
                throw new ArgumentNullException(errorParamName, "SqlMonth must not contain null members.");
            }
            // Always true when it returns, so the calling ternary always forwards the keyword.
            return true;
        }
        #endregion
        #region Private constructors

        /// <summary>
        /// Unvalidated path used by deserialization and by the validating constructor after its
        /// check. A null keyword is accepted here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMonth(SqlKeyword keyword, int __filler)
            : base(keyword, 0)
        {}
        #endregion

        #region Ref Location constructors
        /// <summary>
        /// Validates the keyword before forwarding to the location overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlMonth(SqlKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword)? keyword: null)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlMonth(ref LocationInfo locationInfo, SqlKeyword keyword)
            : base(ref locationInfo, keyword)
        {
        }

        /// <summary>
        /// Allows a located node to be built with an explicit error flag, without a keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMonth(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// This constructor takes a token as an argument to mark this object as a terminal
        /// </summary>
        /// <param name="node">An atom that represents the terminal symbol of this object</param>
        [ExcludeFromCodeCoverage]
        protected SqlMonth(PlainAtom node)
            : base(node)
        {
        }

        #region Support Error nodes

        /// <summary>
        /// Composes a node from an array of tokens, to be attached as trivia to another
        /// node. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlMonth(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Creates an error node from a location information. This method is called
        /// from the frontend parsers (ANTLR).
        /// </summary>
        /// <param name="locationInfo"></param>
        [ExcludeFromCodeCoverage]
        protected internal SqlMonth(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        #endregion
        #endregion

        #region Copy methods and CopyNode*Type*
        /// <summary>
        /// Must equal Builder.TypeId. Both read SqlConstants.Month.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.Month; } }
        #endregion
        #region Children access
        /// <summary>
        /// Exactly one child slot, holding the keyword. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Keyword);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the slots that GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount 
        { 
            get 
            {
                return 1;
            } 
        }

        #endregion
        #region Factory

        /// <summary>
        /// Factory property for instances of the <see cref="SqlMonth"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlMonth, Builder> Factory
        {
            // The factory is created on first access and reused afterward.
            get { return factory ?? (factory = new Factory38()); }
        }

        /// <summary>
        /// The parser uses this factory for error nodes and builders of SqlMonth.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory38 : Factory<SqlMonth, Builder>
        {
            protected override SqlMonth CreateErrorNode(ref LocationInfo location)
            {
                return new SqlMonth(ref location);
            }
            protected override SqlMonth CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlMonth(text);
            }

            public override Builder CreateBuilder(SqlMonth node)
            {
                return new Builder(node);
            }
        }

        private static Factory38 factory;

        #endregion

        #region Serialization
        /// <summary>
        /// Identifies SqlMonth records in serialized data. It must stay unique and unchanged, or
        /// stored data will not map back to this type.
        /// </summary>
        private const long uniqueKey = 636939570660044230L;

        /// <summary>
        /// MEF export, so serializer discovery picks this class up automatically.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlMonth>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes one child. CreateObject reads it back in the same order.
            /// </summary>
            protected override void WriteChildren(SqlMonth node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }
            protected override SqlMonth CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so a null keyword read from the stream does
                // not throw here.
                return new SqlMonth((SqlKeyword)ctx.Read(), 0);
            }
        }
        #endregion

        #region Copying
        /// <summary>
        /// Performs a copy of this node and all its children.
        /// </summary>
        /// <param name="trackerTokenSource">A copy tracker, used to copy breakpoint and code coverage attributes. If no tracker is passed, copy is not tracked. </param>
        [ExcludeFromCodeCoverage]
        protected override SqlNonSecondPrimaryDatetimeFieldKeyword CopyNonSecondPrimaryDatetimeFieldKeyword(ICopyTrackerTokenSource trackerTokenSource)
        {
            // Each inherited copy hook routes to the typed Copy, so tracking is applied on every
            // copy path.
            return Copy(trackerTokenSource);
        }
        
        /// <summary>
        /// Performs a copy of this node and all its children.
        /// </summary>
        /// <param name="trackerTokenSource">A copy tracker, used to copy breakpoint and code coverage attributes. If no tracker is passed, copy is not tracked. </param>
        [ExcludeFromCodeCoverage]
        protected override SqlPrimaryDatetimeFieldKeyword CopyPrimaryDatetimeFieldKeyword(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource);
        }
        
        /// <summary>
        /// Performs a copy of this node and all its children.
        /// </summary>
        /// <param name="trackerTokenSource">A copy tracker, used to copy breakpoint and code coverage attributes. If no tracker is passed, copy is not tracked. </param>
        [ExcludeFromCodeCoverage]
        protected override SqlExtractFieldKeyword CopyExtractFieldKeyword(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource);
        }
        
        /// <summary>
        /// Performs a copy of this node and all its children.
        /// </summary>
        /// <param name="trackerTokenSource">A copy tracker, used to copy breakpoint and code coverage attributes. If no tracker is passed, copy is not tracked. </param>
        [ExcludeFromCodeCoverage]
        public new SqlMonth Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Built through SqlEmit with the same Keyword reference.
            var result = SqlEmit.Instance.CreateMonth(this.Keyword);
            // With a null tracker the copy is not tracked.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Replacement
        /// <summary>
        /// This method was initially inherited from <see cref="SqlMonth"/> and is used to create a copy of this
        /// node by using the replacement context to replace certain nodes. See <see cref="AST.ReplacerContext"/>
        /// and <see cref="AST.IReplacer"/> for more information.
        /// </summary>
        /// <param name="ctx">The context used in a previous replacement for ensuring consistent replacement.</param>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // ctx.Apply runs on the keyword first, so replacements registered for it are applied
            // in the new node.
            return SqlEmit.Instance.CreateMonth(ctx.Apply(this.Keyword));
        }
        #endregion

        /// <summary>
        /// Hides the parent's Builder. SqlMonth.Factory produces this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlMonth>
        {
            public Builder(SqlMonth origin = null)
                : base(origin)
            {

            }

            /// <summary>
            /// Must equal AstType, which is SqlConstants.Month.
            /// </summary>
            public override int TypeId
            {
                get { return SqlConstants.Month; }
            }
            protected override SqlMonth BuildImpl()
            {
                // An origin node takes priority. Its tracked copy is returned and the builder's
                // comments are ignored.
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.Month(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Converts an ArgumentNullException into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
