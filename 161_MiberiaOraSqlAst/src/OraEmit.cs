using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using OraAst = Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Provides methods for emiting AST nodes for the OraSql language.
    /// </summary>
    public partial class OraEmit : SqlEmit
    {
        /// <summary>
        /// Creates a OraLobfileDefinition node
        /// </summary>
        /// <param name="lobfile">The Lobfile.</param>
        /// <param name="lpar">The Lpar.</param>
        /// <param name="fieldOrConstantSequence">The FieldOrConstantSequence.</param>
        /// <param name="rpar">The Rpar.</param>
        /// <param name="lobfileAttrList">The LobfileAttrList.</param>
        /// <returns>A new OraLobfileDefinition instance</returns>
        public OraAst.OraLobfileDefinition LobfileDefinition(
                    OraAst.OraKeyword lobfile,
                    SqlPunctuator lpar,
                    Sequence<OraAst.OraFieldOrConstantDefinition, SqlComma> fieldOrConstantSequence,
                    SqlPunctuator rpar,
                    Sequence<OraAst.IOraLobfileAttr> lobfileAttrList,
                    ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Every required member is passed straight through; a null one makes the node
            // constructor throw ArgumentNullException before any copy is tracked.
            var node = this.CreateLobfileDefinition(lobfile, lpar, fieldOrConstantSequence, rpar, lobfileAttrList);
            // Tracking runs after construction so that a failed build never registers a copy with
            // the tracker source; a null source is passed on unchanged.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Creates a OraPosSpecIncrement node
        /// </summary>
        /// <param name="pointer">Infers the Punctuator.Asterisk value for the OraPosSpecIncrement.Pointer field</param>
        /// <param name="plus">Infers the Operator.Plus value for the OraPosSpecIncrement.Plus field</param>
        /// <param name="minus">Infers the Operator.Minus value for the OraPosSpecIncrement.Minus field</param>
        /// <param name="increment">Infers the Keyword.Increment value for the OraPosSpecIncrement.Increment field</param>
        /// <param name="incrementValue">The IncrementValue.</param>
        /// <returns>A new OraPosSpecIncrement instance</returns>
        public OraAst.OraPosSpecIncrement PosSpecIncrement(
                    bool? pointer,
                    bool? plus,
                    bool? minus,
                    bool? increment,
                    Option<SqlLiteral> incrementValue,
                    ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each bool? maps three ways: null and false both give an empty option, and only true
            // gives the fixed token. For example pointer = true yields an Asterisk punctuator,
            // while pointer = false or null leaves Pointer empty.
            var node = this.CreatePosSpecIncrement(pointer == null ? Option.Empty : pointer.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Asterisk : Option.Empty, plus == null ? Option.Empty : plus.Value ? (Option<SqlOperator>)(SqlOperator)Operator.Plus : Option.Empty, minus == null ? Option.Empty : minus.Value ? (Option<SqlOperator>)(SqlOperator)Operator.Minus : Option.Empty, increment == null ? Option.Empty : increment.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Increment : Option.Empty, incrementValue);
            // The tracker is handed the finished node, so a copy is recorded only once all five
            // options have been resolved.
            TrackCopy(node, trackerTokenSource);
            return node;
        }
    }
}
