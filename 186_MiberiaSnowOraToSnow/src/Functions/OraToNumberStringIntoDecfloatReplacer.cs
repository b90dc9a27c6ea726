/*
 * Rewrites a single-argument TO_NUMBER call over a numeric literal into TO_DECFLOAT, but only when
 * the call's value is assigned to exactly one variable whose type counts as a DECFLOAT number.
 * IsApplicable checks the argument shape and literal kind first. AssignsToDecfloat then walks up
 * to the nearest variable assignment and resolves the target's type through the symbol resolver.
 * If that fails, it reads a local declaration on the assignment itself or in the enclosing PL/SQL
 * block's declare section. NewNode records a Transformation status for assessment and copies the
 * call under the new name.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using ExceptionHandler = Zenletia.Common.Tools.ExceptionHandler;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.DataTypes;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof (IExtensibleAstDelegate))]
    public class OraToNumberStringIntoDecfloatReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        protected override object SelectionKey => "TO_NUMBER";

        protected override bool IsApplicable( SqlFunctionExpr node, OraToSnowContext context )
        {
            var arguments = node.ArgumentList?.Arguments;
            // A missing argument list, no arguments, or two or more arguments rule the rewrite
            // out, e.g. TO_NUMBER(12, '99') is left alone.
            if ( arguments is null || arguments.Count != 1 )
                return false;

            // An argument that is not a SqlArgument, or whose expression is anything but a literal
            // (a column, bind or compound expression), fails here.
            if ( arguments[ 0 ] is not SqlArgument argument || argument.Expr is not SqlLiteralExpr literalArgument )
                return false;

            // Numeric literal kinds fall through to the assignment check; string literals and
            // every other kind return false.
            switch ( literalArgument.Literal.Kind )
            {
                case LiteralKind.Number:
                case LiteralKind.NumericWithDecimal:
                case LiteralKind.Real: // with an exponent (a leading point is a Decimal)
                    break;
                default:
                    return false;
            }

            // The cheap literal checks run first, so the parent walk only happens for candidate
            // calls.
            return AssignsToDecfloat( context );
        }

        protected override SqlFunctionExpr NewNode( SqlFunctionExpr node, OraToSnowContext ctx )
        {
            // When OriginalNode is not a SqlFunctionExpr no assessment status is recorded, but the
            // rewrite still goes ahead.
            var originalNode = ctx.OriginalNode as SqlFunctionExpr;
            if ( originalNode is not null )
            {
                AssessmentDecorations.SetMigrationStatus( originalNode, ctx.ItemInstance, FunctionMigrationStatus.Transformation );
            }

            // Only the function name changes and the arguments are kept, e.g. TO_NUMBER(1.5)
            // becomes TO_DECFLOAT(1.5).
            return node.Copy( Sql.SingleNameExpr( (SqlIdent)"TO_DECFLOAT" ), null, ctx );
        }

        private static bool AssignsToDecfloat( OraToSnowContext ctx )
        {
            // The nearest enclosing ISqlVariableAssignment is used; a call outside any assignment,
            // such as one in a SELECT list, yields false.
            var assignment = ctx.GetParents().FirstOfType<ISqlVariableAssignment>( ctx );
            if ( assignment is null )
                return false;

            ISqlName target = null;
            // Exactly one assigned name is accepted: a second name returns false at once, and no
            // names leave target null and return false below.
            foreach ( var assignedName in assignment.GetAssignedVariableNames() )
            {
                if ( target is not null )
                    return false;

                target = assignedName;
            }

            if ( target is null )
                return false;

            // The symbol table is consulted first; when the target resolves, its type alone
            // decides the answer and declarations are not inspected.
            var targetSymbol = ctx.SymbolResolver.GetSymbol<ISqlTypeSymbol>( target, false );
            if ( targetSymbol is not null )
                return OraNumberTypeReplacer.IsDecfloatSymbolNumber( targetSymbol.Type );

            // With no resolved symbol, an assignment that is itself a local declaration is judged
            // by its own declared type.
            if ( assignment is SqlLocalVariableDeclare localDeclaration )
                return DeclaresDecfloat( localDeclaration );

            var declaration = FindBlockDeclaration( target, ctx );
            return declaration is not null && DeclaresDecfloat( declaration );
        }

        private static bool DeclaresDecfloat( SqlLocalVariableDeclare declaration )
        {
            // A declaration without a data type does not count as DECFLOAT.
            return declaration.DataType.HasValue && OraNumberTypeReplacer.IsDecfloatDeclaredType( declaration.DataType.Value );
        }

        private static SqlLocalVariableDeclare FindBlockDeclaration( ISqlName target, OraToSnowContext ctx )
        {
            // Only the nearest enclosing block is searched, so a variable declared in an outer
            // block is not found and yields null.
            var block = ctx.GetParents().FirstOfType<OraPlSqlBlock>( ctx );
            if ( block is null || block.DeclareSection.HasValue is false || block.DeclareSection.Value.Value.Value is not SqlDeclarationItemList declarations )
                return null;

            // Names are compared without quote characters and after OraIdentifierUtils
            // normalization on both sides.
            var targetName = target.GetName( NameFormat.WithoutQuoteChar );
            foreach ( var declaration in declarations.List )
            {
                // Declare-section items that are not variable declarations are skipped.
                if ( declaration.Item is not SqlLocalVariableDeclare localDeclaration )
                    continue;

                // The first declaration containing a matching name wins, even when it declares
                // several names.
                if ( localDeclaration.VariablesNames.Names.Any( name => OraIdentifierUtils.NormalizeIdentifier( name.GetName( NameFormat.WithoutQuoteChar ) ) == OraIdentifierUtils.NormalizeIdentifier( targetName ) ) )
                    return localDeclaration;
            }

            return null;
        }
    }
}
