using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Rewrites a <c>SET CONTEXT_INFO</c> statement whose value is a <c>@</c> variable of a
    /// <c>BINARY</c> / <c>VARBINARY</c> type into a Snowflake <c>IF ... THEN ... ELSE</c> that
    /// raises the deferred <see cref="InvalidValueException"/> when the bound value is <c>NULL</c>
    /// or longer than 128 bytes, and otherwise writes the value's hex text to the context-info
    /// carrier.
    ///
    /// <para>
    /// Any other value (an identifier, a string literal, an arithmetic expression …) and any
    /// variable that was not declared as <c>BINARY</c> / <c>VARBINARY</c> is not converted here
    /// and is left to <see cref="TSqlSetContextInfoReplacerBase"/>.
    /// </para>
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSetContextInfoVariableReplacer : TSqlSetContextInfoReplacerBase
    {
        /// <summary>
        /// The Snowflake exception raised when a <c>SET CONTEXT_INFO</c> value is <c>NULL</c> or
        /// exceeds 128 bytes.
        /// </summary>
        private const string InvalidValueException = "CONTEXT_INFO_INVALID";

        /// <summary>
        /// The exception number of the deferred exception.
        /// </summary>
        private const int InvalidValueErrorCode = -20001;

        /// <summary>
        /// The message of the deferred exception.
        /// </summary>
        private const string InvalidValueMessage =
            "SET CONTEXT_INFO option requires varbinary (128) NOT NULL parameter.";

        /// <summary>
        /// Supplied through MEF import; the same provider is used both to test binding in
        /// IsConvertibleValue and to bind in NewNode, so the two stay in agreement.
        /// </summary>
        private readonly ITSqlProcedureVariableTransformationProvider variableProvider;

        [ImportingConstructor]
        public TSqlSetContextInfoVariableReplacer(ITSqlProcedureVariableTransformationProvider variableProvider)
        {
            this.variableProvider = variableProvider;
        }

        /// <summary>
        /// A convertible value is any <c>@</c> name reference that is not a session global, whose
        /// declared type is a <c>BINARY</c>/<c>VARBINARY</c> one and that can be bound. Non-binary
        /// variables are intentionally not converted; they are left to the EWI marker.
        /// </summary>
        protected override bool IsConvertibleValue(SqlExpr argument, TSqlToSnowContext context)
        {
            var variable = argument as TSqlAtNameExpr;

            // Session globals such as @@ names are never treated as user variables here, so they
            // fall through to the base replacer.
            if (variable == null || TSqlSystemVariableUtils.IsSessionGlobal(variable, context))
            {
                return false;
            }

            // Resolves the declared type through the symbol table; a variable with no resolvable
            // type yields null and is rejected below.
            var symbolType = context.TypeSolver.GetType(
                variable,
                key => context.SymbolResolver.GetSymbol(key),
                null,
                true);

            // Only BINARY / VARBINARY variables qualify; any other declared type returns false and
            // is left to the EWI path of the base class.
            if (symbolType == null || !TSqlBinaryTypeUtils.IsBinaryOrVarbinary(symbolType.Value))
            {
                return false;
            }

            SqlExpr bound;

            // The bound result is discarded; this call only checks that binding succeeds, so
            // NewNode can cast and bind without a fallback.
            return TSqlScriptingVariableBinder.TryBind(variable, context, variableProvider, out bound);
        }

        /// <summary>
        /// Builds an <c>IF</c> that raises the deferred exception when the bound value is
        /// <c>NULL</c> or longer than 128 bytes, and otherwise writes its hex text to the
        /// context-info carrier.
        /// </summary>
        protected override SqlStat NewNode(TSqlSimpleSetStatement node, TSqlToSnowContext ctx)
        {
            // The cast holds because IsConvertibleValue accepted only a TSqlAtNameExpr argument.
            var argument =
                TSqlScriptingVariableBinder.Bind((TSqlAtNameExpr)node.Argument, ctx, variableProvider);

            // Must run before the IF is returned, because the RAISE below refers to an exception
            // name that has to exist in the enclosing declarations.
            DeclareInvalidValueException(ctx);

            // Invalid means NULL or LENGTH above 128; for example, a 129-byte value raises, while
            // a 128-byte value is written.
            var isInvalid = Sql.Or(
                Sql.NullPredicate(argument, Sql.NullPredicateIsNotNull(null)),
                Sql.Gt(
                    TSqlFunctionCallBuilder.Call("LENGTH", argument),
                    Sql.SignedNumericLiteral((SqlLiteral)128, null),
                    null));

            var raise = Sf.Stat(Sf.Raise(Sql.SimpleName(InvalidValueException)), true);

            var write = Sf.Stat(
                TSqlContextRenmeVik.BuildWrite(TSqlContextRenmeVik.BuildHexText(argument)),
                true);

            return Sf.IfStatement(
                isInvalid,
                Sequence.Create<ISqlStatement>(raise),
                null,
                Sql.Else(Sequence.Create<ISqlStatement>(write)));
        }

        /// <summary>
        /// Declares <c>CONTEXT_INFO_INVALID EXCEPTION (-20001, 'SET CONTEXT_INFO option requires
        /// varbinary (128) NOT NULL parameter.')</c> into the anonymous block declarations when
        /// migrating the batch to one, otherwise into the Snow Script procedure declarations. The
        /// exception is declared only once.
        /// </summary>
        private static void DeclareInvalidValueException(TSqlToSnowContext ctx)
        {
            // The target list is created lazily on the context; the choice of list follows whether
            // the batch becomes an anonymous block.
            var declarations = ctx.BatchToAnonymousBlock
                ? ctx.AnonymousBlockDeclarations ?? (ctx.AnonymousBlockDeclarations = new List<SqlDeclarationItemWithSemiColon>())
                : ctx.SnowScriptProcedureDeclarations ?? (ctx.SnowScriptProcedureDeclarations = new List<SqlDeclarationItemWithSemiColon>());

            // Several SET CONTEXT_INFO statements in one block share a single declaration; a
            // second declaration of the same name would duplicate it.
            if (declarations.Any(IsInvalidValueExceptionDeclaration))
            {
                return;
            }

            var declaration = Sf.ExceptionDeclaration(
                Sql.SimpleName(InvalidValueException),
                Sf.ExceptionData((SqlLiteral)InvalidValueErrorCode, Sql.Literal(InvalidValueMessage)));

            declarations.Add(Sql.DeclarationItemWithSemiColon(declaration));
        }

        private static bool IsInvalidValueExceptionDeclaration(SqlDeclarationItemWithSemiColon item)
        {
            var declaration = item.Item as SfExceptionDeclaration;

            // The match is by name and ignores case, so any exception already declared with this
            // name, whatever its data, suppresses the new declaration.
            return declaration != null
                && string.Equals(
                    declaration.Name.GetName(),
                    InvalidValueException,
                    StringComparison.OrdinalIgnoreCase);
        }
    }
}
