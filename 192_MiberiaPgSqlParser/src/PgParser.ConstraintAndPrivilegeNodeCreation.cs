/*
 * Builds PostgreSQL-specific syntax tree nodes from tokens and child nodes the parser has already
 * built. It covers PARTITION BY, view WITH options, DROP FUNCTION and DROP PROCEDURE, column and
 * table constraints, index parameters, privileges, roles, EXCLUDE constraints and array types. Raw
 * tokens are wrapped by ToAtom, which tags each one with the keyword or punctuator it must be.
 * Element lists are paired with their separator tokens by ToCommaSeq. Several builders fall back
 * to the ANSI node when the PostgreSQL-only part is null, and every method is protected virtual so
 * a subclass can replace any single node kind.
 */
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Ast.Enum;
using System;
using System.Collections.Generic;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Pg.Sql.Parser
{
    public partial class PgParser : SqlParser
    {
        /// <summary>
        /// Combines PARTITION BY, the already built RANGE, LIST or HASH choice and a parenthesised
        /// element list; the elements and commas lists are merged by ToCommaSeq, so for (a, b) two
        /// elements are paired with one comma.
        /// </summary>
        protected virtual PgPartitionBy CreatePartitionBy(Token partitionToken,Token byToken, PgRangeOrListOrHashKeyword rangeOrlistOrhash, Token lparToken, IList<ISqlPartitionByElement> elements, IList<Token> commas, Token rparToken)
        {
            return new PgPartitionBy(ToAtom(partitionToken, Keyword.Partition),
                ToAtom(byToken, Keyword.By),
                rangeOrlistOrhash,
                ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToCommaSeq(elements, commas),
                ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// Each element carries an expression plus an optional collation and name, passed through
        /// unchanged.
        /// </summary>
        protected virtual PgPartitionByElement CreatePartitionByElement(SqlExpr expr, SqlCollate collate, SqlName name)
        {
            return new PgPartitionByElement(expr, collate, name);
        }

        protected virtual PgWithViewParameters CreateViewWithParameters(Token with, SqlArgumentList args)
        {
            return new PgWithViewParameters(ToAtom(with, Keyword.With), args);
        }

        /// <summary>
        /// Returns the interface type, so the caller can hold this PostgreSQL DROP commit action
        /// where a generic commit action is expected.
        /// </summary>
        protected virtual ISqlCommitAction CreateDropCommitAction(Token dropToken)
        {
            return new PgDropCommitAction(ToAtom(dropToken, Keyword.Drop));
        }

        /// <summary>
        /// DROP FUNCTION takes one name, but the node stores a comma sequence of names. The name
        /// therefore goes into a one-element list with an empty separator list. For DROP FUNCTION
        /// f(a, b) this gives a name sequence of one and a parameter sequence of two with one
        /// comma.
        /// </summary>
        protected virtual SqlDropFunction CreateDropFunction(Token drop, Token functionToken, SqlIfNotExists ifNotExists, SqlName functionName, Token lpar, IList<SqlParameterDeclarationValue> arguments, IList<Token> commas2, Token rpar, SqlDropBehavior db)
        {
            // ToReferencedName converts the parsed name before it is stored, so it is treated as a
            // reference to an existing function.
            var names = new List<SqlName>() { ToReferencedName(functionName) };
            var tokens = new List<Token>();
            return new PgDropFunction(ToAtom(drop, Keyword.Drop),
                ToAtom(functionToken,Keyword.Function),
                ifNotExists,
                ToCommaSeq(names, tokens),
                ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
               ToCommaSeq(arguments, commas2),
                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar),
                db);
        }

        /// <summary>
        /// Same shape as CreateDropFunction, but the leading DROP PROCEDURE pair is built by the
        /// overridable CreateDropProcedureStart instead of two separate atoms.
        /// </summary>
        protected virtual SqlDropProcedure CreateDropProcedure(Token drop,Token procedure, SqlIfNotExists ifNotExists, SqlName procedureName, Token lparToken, IList<SqlParameterDeclarationValue> arguments, IList<Token> commas2, Token rparToken, SqlDropBehavior dropBehavior)
        {
            var start = CreateDropProcedureStart(drop, procedure);
            // The single procedure name is wrapped as a one-element sequence with no commas,
            // matching the node's list-of-names field.
            var names = new List<SqlName>() { ToReferencedName(procedureName) };
            var tokens = new List<Token>();
            var nameseq = ToCommaSeq(names, tokens);
            var lpar = ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar);
            var parameters = ToCommaSeq(arguments, commas2);
            var rpar = ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar);
            return new PgDropProcedure(start, ifNotExists, nameseq, lpar, parameters, rpar, dropBehavior);
        }

        /// <summary>
        /// A CHECK without NO INHERIT calls the base class's three-argument builder directly and
        /// yields the plain ANSI node. Only when NO INHERIT is present does it create the
        /// PostgreSQL node.
        /// </summary>
        protected virtual SqlCheckColumnConstraint CreateCheckColumnConstraint(SqlConstraintNameDefinition ndef, Token checkToken, SqlCheckBody body, PgNoInheritOption noInherit)
        {
            if (noInherit == null)
                return base.CreateCheckColumnConstraint(ndef, checkToken, body);
            return new PgCheckColumnConstraint(ndef, ToAtom(checkToken, Keyword.Check), body, noInherit);
        }
        protected virtual PgNoInheritOption CreateNoInheritOption(Token noToken, Token inheritToken)
        {
            // INHERIT is matched against the PostgreSQL keyword set (Ast.Keyword) rather than the
            // ANSI Keyword alias, unlike NO.
            return new PgNoInheritOption(ToAtom(noToken, Keyword.No), ToAtom(inheritToken, Ast.Keyword.Inherit, false));
        }
        protected virtual PgColumnConstraintGenerated CreateGeneratedColumnConstraint(SqlConstraintNameDefinition ndef, SqlGeneratedClause generatedClause)
        {
            return new PgColumnConstraintGenerated(ndef, generatedClause);
        }
        protected virtual PgGeneratedAsStored CreateGeneratedAsStored(Token tkas, SqlParenthesizedExpr expr, Token tkstored)
        {
            // STORED also comes from the PostgreSQL keyword set; the parenthesised expression
            // between AS and STORED is kept as parsed.
            return new PgGeneratedAsStored(ToAtom(tkas, Keyword.Aas), expr, ToAtom(tkstored, Ast.Keyword.Stored, false));
        }

        protected virtual PgColumnConstraintDeferrable CreateDeferrableColumnConstraint(Token notToken, Token deferrableToken)
        {
            // Pairs NOT with DEFERRABLE as two separate atoms.
            return new PgColumnConstraintDeferrable(ToAtom(notToken, Keyword.Not), ToAtom(deferrableToken, Keyword.Deferrable));
        }
        protected virtual PgColumnConstraintInitially CreateInitiallyColumnConstraint(Token initially, Token deferredOrImmediate)
        {
            // The second token is converted by ToDeferredOrImmediateKeyword, so it must be one of
            // the two keywords that helper accepts.
            return new PgColumnConstraintInitially(ToAtom(initially, Keyword.Initially), ToDeferredOrImmediateKeyword(deferredOrImmediate));
        }
        /// <summary>
        /// Without index parameters this falls back to the virtual CreateUniqueColumnConstraint, so
        /// plain UNIQUE stays an ANSI node.
        /// </summary>
        protected virtual SqlUniqueColumnConstraint CreateUniqueColumnConstraintIndexParameters(SqlConstraintNameDefinition cndef, SqlUniqueSpecification unique, PgIndexParameters indexParameter)
        {
            if (indexParameter == null)
                return CreateUniqueColumnConstraint(cndef, unique);
            return new PgUniqueColumnConstraint(cndef, unique, indexParameter);
        }
        protected virtual PgIncludeParameter CreateIncludeParameter(Token includeToken, Token lparToken, IList<SqlName> columns, IList<Token> commas, Token rparToken)
        {
            // INCLUDE comes from the PostgreSQL keyword set, and the listed column names are
            // paired with their commas.
            return new PgIncludeParameter(ToAtom(includeToken, Ast.Keyword.Include, false), ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar),ToCommaSeq(columns, commas), ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual PgWithParameter CreateWithParameter(PgWithClause w)
        {
            return new PgWithParameter(w);
        }

        protected virtual PgUsingParameter CreateUsingParameter(Token usingToken, Token indexToken, PgTableSpace tablespace)
        {
            // Builds USING INDEX followed by the already parsed tablespace node.
            return new PgUsingParameter(ToAtom(usingToken, Keyword.Using), ToAtom(indexToken, Keyword.Index), tablespace);
        }
        protected virtual PgAllPrivileges CreateAllPrivileges(Token tkall, Token tkprivileges, SqlParenthesizedNameList nameList)
        {
            return new PgAllPrivileges(ToAtom(tkall, Keyword.All), ToAtom(tkprivileges, Keyword.Privileges), nameList);
        }
        protected virtual PgActionValue CreateActionValue(Token actionKeyword, SqlParenthesizedNameList nameList)
        {
            // The action token is mapped by ToActionPrivilegeKeyword, and the optional
            // parenthesised column list is kept as parsed.
            return new PgActionValue(ToActionPrivilegeKeyword(actionKeyword), nameList);
        }
        protected virtual PgAlterSystemPrivilege CreateAlterSystemPrivilege(Token alter, Token system)
        {
            return new PgAlterSystemPrivilege(ToAtom(alter, Keyword.Alter), ToAtom(system, Keyword.System));
        }
        protected virtual PgAllSchemaPrivilegesObject CreateAllPrivilegesSchemaObject(Token objectName)
        {
            // The single token names the kind of object and is converted by
            // ToAllSchemaObjectKeyword.
            return new PgAllSchemaPrivilegesObject(ToAllSchemaObjectKeyword(objectName));
        }
        protected virtual PgForeignDataWrapperPrivileges CreateForeignDataWrapperPrivileges(Token tkforeign, Token tkdata, Token tkwrapper)
        {
            return new PgForeignDataWrapperPrivileges(ToAtom(tkforeign, Keyword.Foreign), ToAtom(tkdata, Keyword.Data), ToAtom(tkwrapper, Keyword.Wrapper));
        }
        protected virtual PgLargeObjectPrivileges CreateLargeObjectPrivileges(Token tklarge, Token tkobject)
        {
            return new PgLargeObjectPrivileges(ToAtom(tklarge, Keyword.Large), ToAtom(tkobject, Keyword.Object));
        }
        protected virtual PgForeignServerPrivileges CreateForeignServerPrivileges(Token tkforeign, Token tkserver)
        {
            // SERVER is taken from the PostgreSQL keyword set, while FOREIGN uses the ANSI one.
            return new PgForeignServerPrivileges(ToAtom(tkforeign, Keyword.Foreign), ToAtom(tkserver, Ast.Keyword.Server, false));
        }
        protected virtual PgGroupRoleName CreateGroupRoleName(Token group, SqlName name)
        {
            return new PgGroupRoleName(ToAtom(group, Keyword.Group), name);
        }
        protected virtual PgRoleSpecification CreateRoleSpecification(Token role)
        {
            // A single role token is converted by ToRoleSpecificationKeyword, so only the keywords
            // that helper accepts reach this node.
            return new PgRoleSpecification(ToRoleSpecificationKeyword(role));
        }
        protected virtual PgGrantedByBody CreateGrantedByBody(ISqlDataControlRole grantedBody)
        {
            return new PgGrantedByBody(grantedBody);
        }
        protected virtual PgWithAdminOption CreateWithAdminOption(Token tkwith, Token tkadmin, Token tkoption)
        {
            return new PgWithAdminOption(ToAtom(tkwith, Keyword.With), ToAtom(tkadmin, Keyword.Admin), ToAtom(tkoption, Keyword.Option_));
        }
        protected virtual PgTableSpace CreateTableSpace(Token tableSpace, SqlName tableSpaceName)
        {
            return new PgTableSpace(ToAtom(tableSpace, Keyword.Tablespace), tableSpaceName);
        }
        /// <summary>
        /// The element is either a plain name or an expression, held as a Choice. The optional
        /// name, sort direction and NULLS clause follow it.
        /// </summary>
        protected virtual PgExcludeElement CreateExcludeElement(Choice<SqlName, SqlExpr> element, SqlName name, SqlDirection ascOrDesc, PgNullsClause nulls)
        {
            return new PgExcludeElement(element, name, ascOrDesc, nulls);
        }
        protected virtual PgNullsClause CreateNullsClaue (Token nulls,Token firstOrLast)
        {
            // NULLS is followed by a token converted by ToFirstOrLastKeyword.
            return new PgNullsClause(ToAtom(nulls, Keyword.Nulls), ToFirstOrLastKeyword(firstOrLast));
        }
        /// <summary>
        /// The PostgreSQL node is built only when both the opening parenthesis and the index
        /// parameters are present. If either is null, the ANSI CreateUniqueConstraintDefinition
        /// handles the whole clause and the index parameters are dropped.
        /// </summary>
        protected virtual SqlUniqueConstraintDefinition CreateUniqueConstraintDefinitionIndexParameter(SqlUniqueSpecification u, Token lpar, IList<SqlColumnNameElement> ele, IList<Token> commas, SqlWithoutOverlapSpecification wos, Token rpar, PgIndexParameters ip)
        {
            if (lpar==null||ip==null)
                return CreateUniqueConstraintDefinition(u, lpar, ele, commas, wos, rpar);
            return new PgUniqueConstraintDefinition(u, ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(ele, commas), wos, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), ip);
        }
        protected virtual PgExcludeConstraintDefinition CreateExcludeConstraintDefinition(Token excludeToken, PgUsingIndexMethod usingIndexMethod, Token lparToken, IList<PgExcludeBody> exclude, IList<Token> commas, Token rparToken, PgIndexParameters indexParameters, SqlWhereClause whereClause)
        {
            // Builds EXCLUDE, an optional USING method, the parenthesised bodies with their
            // commas, then the index parameters and an optional WHERE clause.
            return new PgExcludeConstraintDefinition(ToAtom(excludeToken, Keyword.Exclude), usingIndexMethod, ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(exclude, commas), ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar), indexParameters, whereClause);
        }
        protected virtual PgUsingIndexMethod CreateUsingIndexMethod(Token usingToken, SqlName indexMethod)
        {
            return new PgUsingIndexMethod(ToAtom(usingToken, Keyword.Using), indexMethod);
        }
        protected virtual PgExcludeBody CreateExcludeBody(PgExcludeElement excludeElement, Token withToken, PgExcludeOperatorProcessor op)
        {
            // Each exclude body joins an element to its operator with WITH.
            return new PgExcludeBody(excludeElement, ToAtom(withToken, Keyword.With), op);
        }
        /// <summary>
        /// Maps the operator token's kind to an ExcludeOperator value. The seven recognised kinds
        /// are =, &gt;, &gt;=, &lt;, &lt;=, the difference operator and the overlap operator. Any
        /// other kind throws an InvalidOperationException that quotes the token text.
        /// </summary>
        protected virtual PgExcludeOperatorProcessor CreateExcludeOperator(Token op)
        {
            ExcludeOperator x;
            if (op.kind == Tokens._EQ)
            {
                x = ExcludeOperator.Equal;
            }
            else if (op.kind == Tokens._GT)
            {
                x = ExcludeOperator.GreaterThan;
            }
            else if (op.kind == Tokens._GTEQ)
            {
                x = ExcludeOperator.GtEquals;
            }
            else if (op.kind == Tokens._LT)
            {
                x = ExcludeOperator.LessThan;
            }
            else if (op.kind == Tokens._LTEQ)
            {
                x = ExcludeOperator.LtEquals;
            }
            else if (op.kind == Tokens._DIF)
            {
                x = ExcludeOperator.Different;
            }
            else if (op.kind == Tokens._OVERLAP)
            {
                x = ExcludeOperator.Overlap;
            }
            
            else
                throw new InvalidOperationException("Unknown For Argument Option: " + op.val);

            // The token's original text is kept next to the enum value, and its position metadata
            // is passed by reference.
            return new PgExcludeOperatorProcessor(op.val, x, ref CreateAtomMetadata(op));
        }
        /// <summary>
        /// With no NO INHERIT this calls the four-argument overload and yields an ANSI table CHECK.
        /// Otherwise it builds PgCheckTableConstraint with the same pieces plus the option.
        /// </summary>
        protected virtual SqlCheckConstraintDefinition CreateCheckConstraintDefinition(Token chk, Token lpar, SqlSearchCondition sc, Token rpar, PgNoInheritOption noInherit)
        {
            if (noInherit == null)
                return CreateCheckConstraintDefinition(chk, lpar, sc, rpar);
            return new PgCheckTableConstraint(ToAtom(chk, Keyword.Check), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), sc, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), noInherit);
        }



        /// <summary>
        /// A null size list returns the data type unchanged. Any non-null list, even an empty one,
        /// wraps it in a PgArrayType holding the list as a sequence.
        /// </summary>
        protected virtual SqlDataType CreateType(SqlDataType dataType, IList<PgArraySizeType> expr)
        {
            if (expr != null)
                return new PgArrayType(dataType, expr.ToSeq());
            return dataType;
        }
    }
}
