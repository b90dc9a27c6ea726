using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
        /// <summary>
        /// Abstract base shared by the DAY, MONTH and YEAR field nodes. Each subclass must
        /// implement CopyNonSecondPrimaryDatetimeFieldKeyword so that Copy on this base type
        /// returns the concrete node type.
        /// </summary>
        public abstract class SqlNonSecondPrimaryDatetimeFieldKeyword : SqlPrimaryDatetimeFieldKeyword
        {
            /// <summary>
            /// The new modifier hides the parent's NodeName. Code that reads the constant through
            /// this type gets this value, not the inherited one.
            /// </summary>
            public new const string NodeName = "NonSecondPrimaryDatetimeFieldKeyword";

            /// <summary>
            /// The int parameter only separates this overload from the public keyword constructors,
            /// so callers can reach it without running null validation. The value passed down is
            /// always 0.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected SqlNonSecondPrimaryDatetimeFieldKeyword(SqlKeyword keyword, int __filler)
                : base(keyword, 0)
            { }

            #region Copy methods and CopyNode*Type*
            /// <summary>
            /// Subclasses implement this by calling their own typed Copy. That keeps the tracker
            /// token flowing into TrackCopy.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected abstract SqlNonSecondPrimaryDatetimeFieldKeyword CopyNonSecondPrimaryDatetimeFieldKeyword(ICopyTrackerTokenSource trackerTokenSource);
            #endregion
            #region Support Error nodes

            /// <summary>
            /// Composes a node from an array of tokens, to be attached as trivia to another
            /// node. 
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected SqlNonSecondPrimaryDatetimeFieldKeyword(Sequence<PlainAtom> text)
                : base(text)
            { }

            /// <summary>
            /// Creates an error node from a location information. This method is called
            /// from the frontend parsers (ANTLR).
            /// </summary>
            /// <param name="locationInfo"></param>
            [ExcludeFromCodeCoverage]
            protected SqlNonSecondPrimaryDatetimeFieldKeyword(ref LocationInfo locationInfo)
                : base(ref locationInfo, true)
            { }
            #endregion

            /// <summary>
            /// Passes the source location and keyword through for nodes built with position
            /// information. This overload does no null check.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected SqlNonSecondPrimaryDatetimeFieldKeyword(ref LocationInfo locationInfo, SqlKeyword keyword)
                : base(ref locationInfo, keyword)
            {
            }

            /// <summary>
            /// Lets subclasses choose the error flag explicitly. The location-only constructor
            /// above always passes true.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected SqlNonSecondPrimaryDatetimeFieldKeyword(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
            {
            }

            /// <summary>
            /// This constructor takes a token as an argument to mark this object as a terminal
            /// </summary>
            /// <param name="node">An atom that represents the terminal symbol of this object</param>
            [ExcludeFromCodeCoverage]
            protected SqlNonSecondPrimaryDatetimeFieldKeyword(PlainAtom node)
                : base(node)
            {
            }

            #region Copying
            /// <summary>
            /// Performs a copy of this node and all its children.
            /// </summary>
            /// <param name="trackerTokenSource">A copy tracker, used to copy breakpoint and code coverage attributes. If no tracker is passed, copy is not tracked. </param>
            [ExcludeFromCodeCoverage]
            public new SqlNonSecondPrimaryDatetimeFieldKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null)
            {
                // Dispatches to the subclass override, so the result has the runtime type of this
                // node even though the declared type is the base.
                return CopyNonSecondPrimaryDatetimeFieldKeyword(trackerTokenSource);
            }
            #endregion
      }
}
