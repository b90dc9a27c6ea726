/*
 * Turns tokens and subtrees matched by the grammar into PostgreSQL-specific AST nodes for
 * TRUNCATE, DROP INDEX, ALTER TABLE and ALTER VIEW clauses, COMMENT ON targets and a few
 * procedural statements. Most factories wrap each token with ToAtom and the keyword or punctuator
 * it must stand for, then pass the atoms and child nodes to a node constructor. Keyword-class
 * tokens go through small helpers that ask the shared mapper for the enum value and return null
 * when the token is absent. TRUNCATE and DROP INDEX fall back to the base SqlParser factories when
 * no PostgreSQL-only token was matched, so plain syntax still yields the base node types.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.KeywordMapping;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Pg.Sql.Parser
{
    public partial class PgParser : SqlParser
    {
        /// <summary>
        /// Chooses the node type from the ONLY token alone. The parenthesis tokens are passed only
        /// to the Pg node; the base factory receives neither them nor ONLY.
        /// </summary>
        protected virtual SqlTruncateTableStatement CreateTruncateTableStatement(Token truncate, Token table, Token only, Token tklpar, IList<SqlName> names, IList<Token> commas, Token tkrpar, IList<ISqlTruncateTableOption> options)
        {
            // Without ONLY the statement is plain ANSI TRUNCATE, so the base node is built even if
            // parenthesis tokens were supplied.
            if (only == null)
            {
                return base.CreateTruncateTableStatement(truncate, table, names, commas, options);
            }

            return new PgTruncateTableStatement(
                ToAtom(truncate, Keyword.Truncate),
                ToAtom(table, Keyword.Table),
                ToAtom(only, Keyword.Only),
                ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToCommaSeq(names, commas),
                ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar),
                options.ToSeq()
                );
        }

        /// <summary>
        /// When there is no trailing star, the result is just the referenced name. Otherwise that
        /// name is wrapped together with the star, which is stored as a Multiply operator atom
        /// because it is the same token.
        /// </summary>
        protected virtual SqlName CreateNameWithAsterisk(SqlName name, Token asterisk)
        {
            if (asterisk == null)
            {
                return ToReferencedName(name);
            }

            return new PgNameWithAsterisk(ToReferencedName(name), ToAtom(asterisk, Miberia.AnsiSql.AST.Operator.Multiply));
        }

        /// <summary>
        /// The node keeps its single constraint name in a comma sequence, matching the shape other
        /// nodes use for name lists.
        /// </summary>
        protected virtual SqlDropTableConstraintDefinition CreateDropTableConstraintDefinition(
            Token constraint,
            SqlIfNotExists ifExists,
            SqlName name,
            SqlDropBehavior dropBehavior)
        {
            return new PgDropTableConstraintDefinition(
                ToAtom(constraint, Keyword.Constraint),
                ifExists,
                ToCommaSeq(new List<SqlName>() { name }, null),
                dropBehavior);
        }

        /// <summary>
        /// Same pattern as the other keyword helpers below: a null token gives null, so optional
        /// grammar parts pass straight through; otherwise the node keeps the raw token text, the
        /// enum value the mapper resolves for it, and the token's atom metadata.
        /// </summary>
        protected PgAllUserKeyword CreateAllUserKeyword(Token tk)
        {
            const string keywordName = nameof(AllUserKeyword);

            if (tk == null)
                return null;
            // keywordName is the type name, handed to the mapper alongside the token.
            return new PgAllUserKeyword(tk.val, mapper.GetKeyword<AllUserKeyword>(tk, keywordName), ref CreateAtomMetadata(tk));
        }

        protected PgReplicaAlwaysKeyword CreateReplicaAlwaysKeyword(Token tk)
        {
            const string keywordName = nameof(ReplicaAlwaysKeyword);

            if (tk == null)
                return null;
            return new PgReplicaAlwaysKeyword(tk.val, mapper.GetKeyword<ReplicaAlwaysKeyword>(tk, keywordName), ref CreateAtomMetadata(tk));
        }

        /// <summary>
        /// tk2 is the optional middle keyword; its helper returns null when it is absent, so the
        /// node may carry a null there.
        /// </summary>
        protected virtual PgAlterTableEnableDisableTrigger CreateAlterTableEnableDisableTrigger(
            Token tk,
            Token tk2,
            Token tktrigger,
            PgAlterTableEnableDisableTriggerValue value)
        {
            return new PgAlterTableEnableDisableTrigger(CreateEnableDisableKeyword(tk), CreateReplicaAlwaysKeyword(tk2), ToAtom(tktrigger, Keyword.Trigger), value);
        }

        /// <summary>
        /// The trigger target is either a named trigger or the keyword alternative held in the
        /// Choice.
        /// </summary>
        protected virtual PgAlterTableEnableDisableTriggerValue CreateAlterTableEnableDisableTriggerValue(Choice<SqlName, PgAllUserKeyword> value)
        {
             return new PgAlterTableEnableDisableTriggerValue(value); 
        }

        /// <summary>
        /// Same layout as the trigger variant above, with RULE and a rule name in place of TRIGGER
        /// and its target.
        /// </summary>
        protected virtual PgAlterTableEnableDisableRule CreateAlterTableEnableDisableRule(
            Token tk,
            Token tk2,
            Token tkrule,
            SqlName ruleName)
        {
            return new PgAlterTableEnableDisableRule(CreateEnableDisableKeyword(tk), CreateReplicaAlwaysKeyword(tk2), ToAtom(tkrule, Pg.Sql.Ast.Keyword.Rule), ruleName);
        }

        /// <summary>
        /// Pairs the enable or disable keyword with an already built ROW LEVEL SECURITY node from
        /// CreateRowLevelSecurity.
        /// </summary>
        protected virtual PgAlterTableEnableDisableRowLevel CreateAlterTableEnableDisableRowLevel(
            Token tk,
            PgRowLevelSecurity rowLevel)
        {
            return new PgAlterTableEnableDisableRowLevel(CreateEnableDisableKeyword(tk), rowLevel);
        }

        /// <summary>
        /// Keeps the three keywords as separate atoms so each one retains its own token metadata.
        /// </summary>
        protected virtual PgRowLevelSecurity CreateRowLevelSecurity(
            Token tkrow,
            Token tklevel,
            Token tksecurity)
        {
            return new PgRowLevelSecurity(ToAtom(tkrow, Keyword.Row), ToAtom(tklevel, Keyword.Level), ToAtom(tksecurity, Keyword.Security));
        }

        /// <summary>
        /// Any one PostgreSQL-only part forces the Pg node; with none of them the base node is
        /// built.
        /// </summary>
        protected virtual SqlDropIndex CreateDropIndex(
            Token drop,
            Token indexToken,
            Token concurrently,
            SqlIfNotExists ifExists,
            IList<SqlIndexOnObject> indexNames,
            IList<Token> commas,
            Token cascadeOrRestrict)
        {
            // For example, `DROP INDEX CONCURRENTLY ix` has a concurrently token and yields
            // PgDropIndex, while `DROP INDEX a, b` has none of the three and goes to the base
            // factory.
            if (concurrently != null || ifExists != null || cascadeOrRestrict != null)
            {
                return new PgDropIndex(
                    ToAtom(drop, Keyword.Drop),
                    ToAtom(indexToken, Keyword.Index),
                    ToAtom(concurrently, Pg.Sql.Ast.Keyword.Concurrently),
                    ifExists,
                    ToCommaSeq(indexNames, commas),
                    ToCascadeRestrictKeyword(cascadeOrRestrict)
                    );
            }

            // The base factory receives only the DROP and INDEX tokens, the names and the commas,
            // because in this branch the other three inputs are all null.
            return base.CreateDropIndex(
                drop,
                indexToken,
                indexNames,
                commas
                );
        }

        /// <summary>
        /// tkno holds the optional NO token that comes before FORCE; the node stores it next to the
        /// shared row-level-security node.
        /// </summary>
        protected virtual PgAlterTableForceRowLevel CreateAlterTableForceRowLevel(
            Token tkno,
            Token tkforce,
            PgRowLevelSecurity rowLevel)
        {
            return new PgAlterTableForceRowLevel(
                ToAtom(tkno, Keyword.No),
                ToAtom(tkforce, Keyword.Force),
                rowLevel);
        }

        /// <summary>
        /// The index name is stored as parsed, without ToReferencedName.
        /// </summary>
        protected virtual PgAlterTableClusterOnIndex CreateAlterTableClusterOnIndex(
            Token tkcluster,
            Token tkon,
            SqlName indexName
            )
        {
            return new PgAlterTableClusterOnIndex(
                ToAtom(tkcluster, Keyword.Cluster),
                ToAtom(tkon, Keyword.On),
                indexName);
        }

        /// <summary>
        /// Resolves the single keyword that follows SET WITHOUT; a null token yields null.
        /// </summary>
        protected PgClusterOidsKeyword CreateClusterOidsKeyword(Token tk)
        {
            const string keywordName = nameof(ClusterOidsKeyword);

            if (tk == null)
                return null;
            return new PgClusterOidsKeyword(tk.val, mapper.GetKeyword<ClusterOidsKeyword>(tk, keywordName), ref CreateAtomMetadata(tk));
        }

        /// <summary>
        /// The third token is mapped through CreateClusterOidsKeyword rather than ToAtom, because
        /// it can be any member of that keyword class.
        /// </summary>
        protected virtual PgAlterTableSetWithout CreateAlterTableSetWithout(
            Token tkset,
            Token tkwithout,
            Token tk)
        {
            return new PgAlterTableSetWithout(
                ToAtom(tkset, Keyword.Set),
                ToAtom(tkwithout, Keyword.Without),
                CreateClusterOidsKeyword(tk)
                );
        }

        /// <summary>
        /// Resolves the LOGGED or UNLOGGED class keyword; a null token yields null.
        /// </summary>
        protected PgLoggedUnloggedKeyword CreateLoggedUnloggedKeyword(Token tk)
        {
            const string keywordName = nameof(LoggedUnloggedKeyword);

            if (tk == null)
                return null;
            return new PgLoggedUnloggedKeyword(tk.val, mapper.GetKeyword<LoggedUnloggedKeyword>(tk, keywordName), ref CreateAtomMetadata(tk));
        }

        /// <summary>
        /// The keyword after SET is resolved by CreateLoggedUnloggedKeyword, so the node records
        /// which keyword of that class was matched.
        /// </summary>
        protected virtual PgAlterTableSetLogged CreateAlterTableSetLogged(
            Token tkset,
            Token tk)
        {
            return new PgAlterTableSetLogged(
                ToAtom(tkset, Keyword.Set),
                CreateLoggedUnloggedKeyword(tk)
                );
        }

        /// <summary>
        /// The SET or RESET token is resolved by CreateSetResetKeywordAST and paired with the
        /// parenthesized expression that follows it.
        /// </summary>
        protected virtual PgSetResetExpression CreateSetResetExpression(Token tk, SqlParenthesizedExpr pe)
        {
            return new PgSetResetExpression(CreateSetResetKeywordAST(tk), pe);
        }

        /// <summary>
        /// Stores the SLICE keyword with the literal that follows it; the node is later passed to
        /// CreateForeachLoop.
        /// </summary>
        protected virtual PgSliceClause CreateSliceClause(Token tkSlice, SqlLiteralExpr number) => new(ToAtom(tkSlice, Pg.Sql.Ast.Keyword.Slice), number);

        /// <summary>
        /// The label, target, slice clause, array expression and loop body arrive already built;
        /// only the FOREACH, IN and ARRAY tokens are wrapped as atoms here.
        /// </summary>
        protected virtual PgForeach CreateForeachLoop(SqlName label, Token tkForeach, SqlName target, PgSliceClause sliceClause, Token tkIn, Token tkArray, SqlExpr expr, SqlLoop loop)
        {
            return new PgForeach(label, ToAtom(tkForeach, Pg.Sql.Ast.Keyword.Foreach), target, sliceClause, ToAtom(tkIn, Keyword.In), ToAtom(tkArray, Keyword.Array), expr, loop);
        }

        /// <summary>
        /// Wraps an expression built by CreateSetResetExpression as an ALTER TABLE action.
        /// </summary>
        protected virtual PgAlterTableSetResetStorageParameter CreateAlterTableSetResetStorageParameter(PgSetResetExpression nodeValue) => new(nodeValue);

        /// <summary>
        /// tkno holds the optional NO before INHERIT, so one node type covers both forms.
        /// </summary>
        protected virtual PgAlterTableInheritTable CreateAlterTableInheritTable(
            Token tkno,
            Token tkinherit,
            SqlName parentTable)
        {
            return new PgAlterTableInheritTable(
                ToAtom(tkno, Keyword.No),
                ToAtom(tkinherit, Pg.Sql.Ast.Keyword.Inherit),
                parentTable
                );
        }

        /// <summary>
        /// Stores the OF keyword with the type name that follows it.
        /// </summary>
        protected virtual PgAlterTableOfTypeName CreateAlterTableOfTypeName(
            Token tkof,
            SqlName typeName
            )
        {
            return new PgAlterTableOfTypeName(
                ToAtom(tkof, Keyword.Of),
                typeName);
        }

        /// <summary>
        /// Two-keyword action with no operand.
        /// </summary>
        protected virtual PgAlterTableNotOf CreateAlterTableNotOf(
            Token tknot,
            Token tkof)
        {
            return new PgAlterTableNotOf(
                ToAtom(tknot, Keyword.Not),
                ToAtom(tkof, Keyword.Of)
                );
        }

        /// <summary>
        /// Resolves the keyword form of the OWNER TO target; a null token yields null.
        /// </summary>
        protected virtual PgOwnerToKeyword CreateOwnerToKeyword(Token tk)
        {
            const string keywordName = nameof(OwnerToKeyword);

            if (tk == null)
                return null;
            return new PgOwnerToKeyword(tk.val, mapper.GetKeyword<OwnerToKeyword>(tk, keywordName), ref CreateAtomMetadata(tk));
        }

        /// <summary>
        /// The new owner is either a name or a keyword built by CreateOwnerToKeyword; this node is
        /// shared by the table and view wrappers below.
        /// </summary>
        protected virtual PgOwnerTo CreateOwnerTo(
            Token tkowner,
            Token tkto,
            Choice<SqlName, PgOwnerToKeyword> value
            )
        {
            return new PgOwnerTo(
                ToAtom(tkowner, Keyword.Owner),
                ToAtom(tkto, Keyword.To),
                value
                );
        }

        /// <summary>
        /// Only wraps an owner node built by CreateOwnerTo, so table and view actions keep
        /// identical contents under distinct types.
        /// </summary>
        protected virtual PgAlterTableOwnerTo CreateTableOwnerTo(PgOwnerTo owner)
        {
            return new PgAlterTableOwnerTo(owner);
        }

        protected virtual PgAlterViewOwnerTo CreateViewOwnerTo(PgOwnerTo owner)
        {
            return new PgAlterViewOwnerTo(owner);
        }

        /// <summary>
        /// Reuses the base rename node unchanged, under a view-specific type.
        /// </summary>
        protected virtual PgAlterViewRename CreateViewRename(SqlAlterRename alterRename)
        {
            return new PgAlterViewRename(alterRename);
        }

        /// <summary>
        /// Resolves the keyword form of the REPLICA IDENTITY setting; a null token yields null.
        /// </summary>
        protected virtual PgDefaultFullNothingKeyword CreateDefaultFullNothingKeyword(Token tk)
        {
            const string keywordName = nameof(DefaultFullNothingKeyword);

            if (tk == null)
                return null;
            return new PgDefaultFullNothingKeyword(tk.val, mapper.GetKeyword<DefaultFullNothingKeyword>(tk, keywordName), ref CreateAtomMetadata(tk));
        }

        /// <summary>
        /// The setting is either a USING INDEX node or a keyword from
        /// CreateDefaultFullNothingKeyword.
        /// </summary>
        protected virtual PgAlterTableReplicaIdentity CreateAlterTableReplicaIdentity(
            Token tkreplica,
            Token tkidentity,
            Choice<PgUsingIndex, PgDefaultFullNothingKeyword> value)
        {
            return new PgAlterTableReplicaIdentity(ToAtom(tkreplica, Pg.Sql.Ast.Keyword.Replica), ToAtom(tkidentity, Keyword.Identity), value);
        }

        /// <summary>
        /// Range loop header: an optional REVERSE token, the lower and upper expressions around the
        /// double-dot atom, and an optional BY step node.
        /// </summary>
        protected virtual PgForRangeBody CreateForRangeBody(
            Token tkReverse,
            SqlExpr leftExpr,
            Token tkDoubleDot,
            SqlExpr rightExpr,
            SqlByExpr byExpr)
        {
            return new PgForRangeBody(
                ToAtom(tkReverse, Keyword.Reverse),
                leftExpr,
                ToAtom(tkDoubleDot, Miberia.AnsiSql.AST.Punctuator.DoubleDot),
                rightExpr,
                byExpr);
        }

        /// <summary>
        /// Stores DO and NOTHING as atoms; REPLICA, NOTHING and several other words are taken from
        /// the Pg keyword set, the rest from the ANSI set.
        /// </summary>
        protected virtual PgMergeDoNothingSpecification CreateMergeDoNothingSpecification(
            Token tkDo,
            Token tkNothing)
        {
            return new PgMergeDoNothingSpecification(
                ToAtom(tkDo, Keyword.Do),
                ToAtom(tkNothing, Pg.Sql.Ast.Keyword.Nothing));
        }

        /// <summary>
        /// The operator token is converted by CreateAssignOperatorAST, which decides which
        /// assignment spelling it represents.
        /// </summary>
        protected virtual PgAssignStat CreateAssignStat(
            SqlExpr variableName,
            Token assignOperator,
            ISqlVariableValue value)
        {
            return new PgAssignStat(variableName, CreateAssignOperatorAST(assignOperator), value);
        }

        /// <summary>
        /// COMMENT ON target made of two keywords and an object name.
        /// </summary>
        protected virtual PgCommentOnAccess CreateCommentOnAccess(
            Token tkaccess,
            Token tkmethod,
            SqlName objectName)
        {
            return new PgCommentOnAccess(
                ToAtom(tkaccess, Keyword.Access),
                ToAtom(tkmethod, Keyword.Method),
                objectName
                );
        }

        /// <summary>
        /// The star argument list is stored as a name built from the single star token with no
        /// separators, not as an operator.
        /// </summary>
        protected virtual PgAggregateSignatureAll CreateAggregateSignatureAll(Token tktimes)
        {
            return new PgAggregateSignatureAll(CreateName(
                new List<Token>() { tktimes }, null));
        }

        /// <summary>
        /// Picks the signature shape from whether ORDER was matched and whether the first list is
        /// empty; the tkby token is used only in the ORDER BY shape.
        /// </summary>
        protected virtual PgAggregateSignature CreateAggregateSignatureWithArgType(
            Sequence<SqlParameterDeclarationValue, SqlComma> param1,
            Token tkorder,
            Token tkby,
            Sequence<SqlParameterDeclarationValue, SqlComma> param2
            )
        {
            // For example, `(int, text)` has no ORDER and two parameters, so it becomes a plain
            // argument-type signature.
            if (tkorder == null && !param1.IsEmpty)
            {
                return new PgAggregateSignatureArgType(param1);
            }
            // ORDER wins even when param1 is empty, for example `(ORDER BY int)`; param1 and
            // param2 are both kept.
            if (tkorder != null)
            {
                return new PgAggregateSignatureOrderBy(param1,
                    ToAtom(tkorder, Keyword.Order),
                    ToAtom(tkby, Keyword.By),
                    param2);
            }

            // Reached only with no ORDER and an empty first list, for example `()`, so callers
            // such as CreateCommentOnAggregate may receive a null signature.
            return null;
        }

        protected virtual PgCommentOnAggregate CreateCommentOnAggregate(
            Token tkaggregate,
            SqlName aggregateName,
            Token tklpar,
            PgAggregateSignature aggregateSignature,
            Token tkrpar
            )
        {
            return new PgCommentOnAggregate(
                ToAtom(tkaggregate, Pg.Sql.Ast.Keyword.Aggregate),
                aggregateName,
                ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                aggregateSignature,
                ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// Reuses the parsed cast specification as the comment target.
        /// </summary>
        protected virtual PgCommentOnCast CreateCommentOnCast(SqlCastSpecification castNode)
        {
            return new PgCommentOnCast(castNode);
        }

        /// <summary>
        /// The DOMAIN token sits between ON and the target name.
        /// </summary>
        protected virtual PgCommentOnConstraint CreateCommentOnConstraint(
            Token tkconstraint,
            SqlName constraintName,
            Token tkon,
            Token tkdomain,
            SqlName targetName
            )
        {
            return new PgCommentOnConstraint(
                ToAtom(tkconstraint, Keyword.Constraint),
                constraintName,
                ToAtom(tkon, Keyword.On),
                ToAtom(tkdomain, Keyword.Domain),
                targetName
                );
        }

        /// <summary>
        /// Unlike the other keyword helpers, the enum here is the set of object kinds that take the
        /// generic COMMENT ON form.
        /// </summary>
        protected virtual PgCommentOnObjectKeyword CreateCommentOnObjectKeywordAST(Token tk)
        {
            const string keywordName = nameof(PgCommentOnObjectKeywords);
            
            if (tk == null)
                return null;
            return new PgCommentOnObjectKeyword(tk.val, mapper.GetKeyword<PgCommentOnObjectKeywords>(tk, keywordName), ref CreateAtomMetadata(tk));
        }

        /// <summary>
        /// Covers the object kinds that need only one keyword and a name; the keyword is resolved
        /// through the mapper, not fixed by ToAtom.
        /// </summary>
        protected virtual PgCommentOnObject CreateCommentOnObject(
            Token tkkeyword,
            SqlName objectName)
        {
            return new PgCommentOnObject(
                CreateCommentOnObjectKeywordAST(tkkeyword),
                objectName
                );
        }

        /// <summary>
        /// EVENT TRIGGER takes two keywords, so it gets its own node rather than the generic object
        /// form above.
        /// </summary>
        protected virtual PgCommentOnEvent CreateCommentOnEvent(
            Token tkevent,
            Token tktrigger,
            SqlName objectName)
        {
            return new PgCommentOnEvent(
                ToAtom(tkevent, Pg.Sql.Ast.Keyword.Event),
                ToAtom(tktrigger, Keyword.Trigger),
                objectName
                );
        }
    }
}
