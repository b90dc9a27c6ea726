using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// <para>AST node representing the terminal <c>the <c>DAY</c> keyword</c>.</para>
    /// <para>This node inherits from <see cref="SqlNonSecondPrimaryDatetimeFieldKeyword"/></para>
    /// <para>This <c>SqlDay</c> node has the following associated children:</para>
    /// <list type="bullet">
    /// <item>
    /// <term>Keyword</term>
    /// <description>Of type <see cref="Miberia.AnsiSql.AST.SqlKeyword"/>.</description>
    /// </item>
    /// <list type="bullet">
    /// </summary>
    public class SqlDay : SqlNonSecondPrimaryDatetimeFieldKeyword
    {
        /// <summary>
        /// Hides the inherited NodeName, so lookups through SqlDay see "Day".
        /// </summary>
        public new const string NodeName = "Day";

        /// <summary>
        /// <para>Child accessor corresponding to <see cref="SqlDay"/>.</para> 
        /// <para>A property that gets the <c>Day</c> associated with this instance.</para>
        /// </summary>
        public SqlKeyword Day { get { return this.Keyword; } }

        #region Public constructors
        /// <summary>
        /// <para>Constructor with non null members.</para>
        /// <para>Use this constructor if you need to provide explicit scope for the new node.</para>
        /// </summary>
        /// <param name="keyword"><see cref="Miberia.AnsiSql.AST.SqlKeyword" /></param>
        /// <returns></returns>
        [ExcludeFromCodeCoverage]
        internal SqlDay(SqlKeyword keyword)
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
            // Validation and construction are split so the chained this(...) call can run the
            // check before any base constructor executes. A null keyword therefore never reaches
            // the base.
            string errorParamName = 
                keyword == null ? "Keyword" : null;

        
            // A null keyword throws ArgumentNullException with parameter name "Keyword".
            // Builder.BuildImpl catches exactly this exception type.
            if (errorParamName != null)
            {
                throw new ArgumentNullException(errorParamName, "SqlDay must not contain null members.");
            }
            // Always true when it returns, so the ternary in the calling constructor always
            // forwards the keyword unchanged.
            return true;
        }
        #endregion
        #region Private constructors

        /// <summary>
        /// Unvalidated path used by deserialization and by the validating constructor after its
        /// check. A null keyword is accepted here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDay(SqlKeyword keyword, int __filler)
            : base(keyword, 0)
        {}
        #endregion

        #region Ref Location constructors
        /// <summary>
        /// Validates the keyword first, then forwards to the location overload. A null keyword
        /// throws before the location is used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDay(SqlKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword)? keyword: null)
        { }

        /// <summary>
        /// Unvalidated location constructor, reached only after MemberValidation or from
        /// subclasses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDay(ref LocationInfo locationInfo, SqlKeyword keyword)
            : base(ref locationInfo, keyword)
        {
        }

        /// <summary>
        /// Allows a located node to be built with an explicit error flag, without a keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDay(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// This constructor takes a token as an argument to mark this object as a terminal
        /// </summary>
        /// <param name="node">An atom that represents the terminal symbol of this object</param>
        [ExcludeFromCodeCoverage]
        protected SqlDay(PlainAtom node)
            : base(node)
        {
        }

        #region Support Error nodes

        /// <summary>
        /// Composes a node from an array of tokens, to be attached as trivia to another
        /// node. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDay(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Creates an error node from a location information. This method is called
        /// from the frontend parsers (ANTLR).
        /// </summary>
        /// <param name="locationInfo"></param>
        [ExcludeFromCodeCoverage]
        protected internal SqlDay(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        #endregion
        #endregion

        #region Copy methods and CopyNode*Type*
        /// <summary>
        /// The type id returned here must equal Builder.TypeId. Both read SqlConstants.Day.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.Day; } }
        #endregion
        #region Children access
        /// <summary>
        /// The node has exactly one child slot, holding the keyword. Any index other than 0 throws
        /// ArgumentException.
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
        /// Must stay in step with GetSlot. A count above 1 would make slot enumeration hit the
        /// exception branch.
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
        /// Factory property for instances of the <see cref="SqlDay"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlDay, Builder> Factory
        {
            // The factory instance is created lazily on first access and then reused for later
            // calls.
            get { return factory ?? (factory = new Factory37()); }
        }

        /// <summary>
        /// The parser uses this factory to build error nodes, either from a location or from a
        /// token sequence, and to create builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory37 : Factory<SqlDay, Builder>
        {
            /// <summary>
            /// Uses the location-only constructor, which marks the node as an error by passing true
            /// to the base.
            /// </summary>
            protected override SqlDay CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDay(ref location);
            }
            protected override SqlDay CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDay(text);
            }

            /// <summary>
            /// A builder created with an origin node makes BuildImpl return a copy of that node.
            /// </summary>
            public override Builder CreateBuilder(SqlDay node)
            {
                return new Builder(node);
            }
        }

        private static Factory37 factory;

        #endregion

        #region Serialization
        /// <summary>
        /// Identifies SqlDay records in the serialized stream. It must be unique among serializers
        /// and stay unchanged, or previously written data will not map back to this type.
        /// </summary>
        private const long uniqueKey = 636939570660034235L;

        /// <summary>
        /// Exported through MEF as ISerializerDelegate, so serializer discovery finds this class
        /// without explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDay>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes exactly one child. CreateObject must read back the same count in the same
            /// order.
            /// </summary>
            protected override void WriteChildren(SqlDay node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }
            protected override SqlDay CreateObject(SerializerContext ctx)
            {
                // Goes through the unvalidated constructor, so a null keyword read from the stream
                // is accepted here without an exception.
                return new SqlDay((SqlKeyword)ctx.Read(), 0);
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
            // All three inherited copy hooks route to the typed Copy, so every copy path goes
            // through TrackCopy.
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
        public new SqlDay Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy is built through SqlEmit, not a constructor, and reuses the same Keyword
            // reference.
            var result = SqlEmit.Instance.CreateDay(this.Keyword);
            // Copies tracking attributes onto the new node. With a null tracker the copy is not
            // tracked.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Replacement
        /// <summary>
        /// This method was initially inherited from <see cref="SqlDay"/> and is used to create a copy of this
        /// node by using the replacement context to replace certain nodes. See <see cref="AST.ReplacerContext"/>
        /// and <see cref="AST.IReplacer"/> for more information.
        /// </summary>
        /// <param name="ctx">The context used in a previous replacement for ensuring consistent replacement.</param>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword is passed through ctx.Apply first, so any replacement registered for it
            // appears in the new node.
            return SqlEmit.Instance.CreateDay(ctx.Apply(this.Keyword));
        }
        #endregion

        /// <summary>
        /// The new modifier hides the parent's Builder. SqlDay.Factory hands out this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlDay>
        {
            public Builder(SqlDay origin = null)
                : base(origin)
            {

            }

            /// <summary>
            /// Must equal AstType, which is SqlConstants.Day.
            /// </summary>
            public override int TypeId
            {
                get { return SqlConstants.Day; }
            }
            protected override SqlDay BuildImpl()
            {
                // When an origin node exists, BuildImpl returns a tracked copy of it and ignores
                // the comments set on the builder.
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // Builds a fresh node with only the collected comments attached.
                    return SqlEmit.Instance.Day(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Converts an ArgumentNullException from emission into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
