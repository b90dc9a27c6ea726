using Zenletia.Common.AST;
using Zenletia.Common.Tools.Collections;
using Zenletia.Common.GraphTraversal;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Expressions;
using Miberia.AnsiSql.AST.Expressions.JsonQueryExpressions;
using Miberia.AnsiSql.AST.Literals;
using Miberia.AnsiSql.AST.Statements.ExecuteScript;
using Miberia.AnsiSql.AST.Statements.Loops;
using Miberia.AnsiSql.AST.Statements.Queries;
using Miberia.AnsiSql.AST.Statements.Transactions;
using Miberia.AnsiSql.SymbolTable.Enums;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable.Symbols;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Storage;
using Miberia.Assessment.AssessmentMode.Visitors.Base;
using Miberia.Common.SymbolTable.Symbols;
using Miberia.Customizations.Common.Extensions;
using Miberia.Snow.Assessment;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.AnsiToSnow.Expressions.JsonQueryExpressions;
using Miberia.Snow.AnsiToSnow.Patterns.Declarations;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Symbols;
using Miberia.Snow.Common.Definitions;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.Orchestrator.Visitors;
using Miberia.Sybase.Sql.Ast;
using Miberia.Sybase.Sql.Ast.Expressions;
using Miberia.Sybase.Sql.Ast.Statements.CreateIndex;
using Miberia.Sybase.Sql.Ast.Statements.CreateTrigger;
using Miberia.Sybase.Sql.Ast.Statements.Scripts;
using Miberia.Sybase.SymbolTable.Symbols.Definitions;
using Miberia.Transact.Ast.Expressions.Functions;
using Miberia.Transact.Ast.Statements;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow;

namespace Miberia.Snow.SyToSnow
{
    /// <summary>
    /// Adds nothing to the T-SQL pre-conversion context. It only forwards the builder, the resolver
    /// and the optional exception handler.
    /// </summary>
    public class SyPreConversionAssessmentContext : TSqlPreConversionAssessmentContext
    {
        /// <summary>
        /// exceptionHandler defaults to null, and that null reaches the base as is.
        /// </summary>
        public SyPreConversionAssessmentContext(
            AstSourceBuilder sourceBuilder,
            IAnsiSymbolResolver symbolResolver,
            Zenletia.Common.Tools.ExceptionHandler exceptionHandler = null
        ) : base(sourceBuilder, symbolResolver, exceptionHandler)
        {
        }
    }
}
