// --------------------------------------------------------------------------------------------------------------------
// <summary>
//   This source code has been automatically generated
// </summary>
// --------------------------------------------------------------------------------------------------------------------

namespace Miberia.Ora.Sql.Ast
{
    using System.Collections.Immutable;

    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;

    using Miberia.AnsiSql.AST;    
    
    using OraAst = Miberia.Ora.Sql.Ast;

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
        public OraLobfileDefinition CreateLobfileDefinition(OraAst.OraKeyword lobfile, SqlPunctuator lpar, Sequence<OraAst.OraFieldOrConstantDefinition, SqlComma> fieldOrConstantSequence, SqlPunctuator rpar, Sequence<OraAst.IOraLobfileAttr> lobfileAttrList)
        {
            // The static factory instance is created on first access, so this call also
            // initialises it for the whole process.
            return OraLobfileDefinition.Factory.Create(lobfile, lpar, fieldOrConstantSequence, rpar, lobfileAttrList);
        }

        /// <summary>
        /// Creates a OraPosSpecIncrement node
        /// </summary>
        /// <param name="pointer">The Pointer.</param>
        /// <param name="plus">The Plus.</param>
        /// <param name="minus">The Minus.</param>
        /// <param name="increment">The Increment.</param>
        /// <param name="incrementValue">The IncrementValue.</param>
        /// <returns>A new OraPosSpecIncrement instance</returns>
        public OraPosSpecIncrement CreatePosSpecIncrement(Option<SqlPunctuator> pointer, Option<SqlOperator> plus, Option<SqlOperator> minus, Option<SqlKeyword> increment, Option<SqlLiteral> incrementValue)
        {
            // Unlike PosSpecIncrement, this overload takes the options as they are, so callers can
            // supply tokens other than the fixed Asterisk, Plus, Minus and Increment ones.
            return OraPosSpecIncrement.Factory.Create(pointer, plus, minus, increment, incrementValue);
        }

    }
    
}
