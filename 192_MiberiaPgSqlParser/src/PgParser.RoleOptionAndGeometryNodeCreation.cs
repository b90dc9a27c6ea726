/*
 * Turns scanner tokens into PostgreSQL-specific syntax-tree nodes for the partial PgParser and
 * sets up the token sets used for error recovery. Each factory wraps its tokens as atoms tagged
 * with a keyword, operator or punctuator through ToAtom, then passes them with already-built child
 * nodes to a node constructor. Role options are built one by one as IPgRoleOption values, gathered
 * into a list for CreateWithRoleOption, and that wrapper is then passed to CreateCreateUser or
 * CreateCreateGroup. The lower half defines start and follow sets: most Pg sets are joined to the
 * base parser's sets with +, while the role-option and create-database sets replace them.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.KeywordMapping;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.Pg.Sql.Parser
{
    public partial class PgParser : SqlParser
    {

        /// <summary>
        /// Handles the OWNER option with or without an equals sign: a null equal token becomes a
        /// null atom, so both OWNER name and OWNER = name produce the same node type.
        /// </summary>
        protected virtual PgOwnerAttribute CreateDatabaseOwnerOption(Token ownerToken, Token equal, SqlName literal)
        {
            return new PgOwnerAttribute(
                ToAtom(ownerToken, Keyword.Owner),
                equal == null ? null : ToAtom(equal, Ast.Operator.Equal),
                literal);
        }

        protected virtual PgCreateUser CreateCreateUser(Token tkCreate, Token tkUser, SqlName name, PgWithRoleOption option)
        {
            return new PgCreateUser(
                ToAtom(tkCreate, Keyword.Create),
                ToAtom(tkUser, Keyword.User),
                name,
                option);
        }

        /// <summary>
        /// The role options arrive in parse order and are turned into a sequence with ToSeq, so the
        /// node keeps the order the user wrote them in.
        /// </summary>
        protected virtual PgWithRoleOption CreateWithRoleOption(Token tkWith, IList<IPgRoleOption> userOptions)
        {
            return new PgWithRoleOption(
                ToAtom(tkWith, Keyword.With),
                userOptions.ToSeq());
        }

        protected virtual IPgRoleOption CreateAdminRoleOption(Token tkAdmin, SqlNameList nameList)
        {
            return new PgAdminRoleOption(ToAtom(tkAdmin, Keyword.Admin), nameList);
        }

        /// <summary>
        /// The limit is either a signed number or a keyword, held as a Choice. It is passed on
        /// without being split, unlike CreateRefreshMaterializedView, which unpacks its Choice.
        /// </summary>
        protected virtual IPgRoleOption CreateConnectionLimitOption(Token tkConnection, Token tkLimit, Choice<SqlSignedNumericLiteral, PgKeyword> exprOrUnlimited)
        {
            return new PgConnectionLimitOption(
                ToAtom(tkConnection, Keyword.Connection),
                ToAtom(tkLimit, Keyword.Limit),
                exprOrUnlimited);
        }

        protected virtual IPgRoleOption CreateInGroupRoleOption(Token tkIn, Token tkGroup, SqlNameList nameList)
        {
            return new PgInGroupRoleOption(
                ToAtom(tkIn, Keyword.In),
                ToAtom(tkGroup, Keyword.Group),
                nameList);
        }

        protected virtual IPgRoleOption CreateInRoleRoleOption(Token tkIn, Token tkRole, SqlNameList nameList)
        {
            return new PgInRoleRoleOption(
                ToAtom(tkIn, Keyword.In),
                ToAtom(tkRole, Keyword.Role),
                nameList);
        }

        /// <summary>
        /// Covers the bare flag options such as SUPERUSER or NOLOGIN, which are single tokens with
        /// no argument; the token text is mapped to a keyword by ToCreateUserKeyword.
        /// </summary>
        protected virtual IPgRoleOption CreateKeywordRoleOption(Token token)
        {
            return new PgKeywordRoleOption(
                ToCreateUserKeyword(token));
        }

        /// <summary>
        /// Returns null for a null token, so a missing flag yields a keyword option with a null
        /// keyword instead of a failure here.
        /// </summary>
        protected PgCreateUserKeyword ToCreateUserKeyword(Token token)
        {
            if (token == null)
            {
                return null;
            }

            // The category passed to the mapper is the enum type's own name, PgCreateUserKeywords,
            // so it stays correct if the enum is renamed.
            string category = typeof(PgCreateUserKeywords).Name;

            // Keeps the raw token text next to the mapped enum value, together with position
            // metadata from CreateAtomMetadata, which is passed by ref.
            return new PgCreateUserKeyword(
                token.val,
                mapper.GetKeyword<PgCreateUserKeywords>(token, category),
                ref CreateAtomMetadata(token));
        }

        /// <summary>
        /// ENCRYPTED and PASSWORD use the Ast.Keyword values with a third argument of false, unlike
        /// the aliased ANSI Keyword calls. The value is either a keyword or a literal, held as a
        /// Choice.
        /// </summary>
        protected virtual IPgRoleOption CreatePasswordRoleOption(Token tkEncrypted, Token tkPassword, Choice<SqlKeyword, SqlLiteralExpr> nullOrLiteral)
        {
            return new PgPasswordRoleOption(
                ToAtom(tkEncrypted, Ast.Keyword.Encrypted, false),
                ToAtom(tkPassword, Ast.Keyword.Password, false),
                nullOrLiteral);
        }

        /// <summary>
        /// SYSID takes a general expression rather than a name list, and its keyword atom is built
        /// with the false argument.
        /// </summary>
        protected virtual IPgRoleOption CreateSysidRoleOption(Token tkSysid, SqlExpr name)
        {
            return new PgSysidRoleOption(ToAtom(tkSysid, Ast.Keyword.Sysid, false), name);
        }

        protected virtual IPgRoleOption CreateUserNameRoleOption(Token tkUser, SqlNameList nameList)
        {
            return new PgUserNameRoleOption(
                ToAtom(tkUser, Keyword.User),
                nameList);
        }

        /// <summary>
        /// VALID comes from Ast.Keyword with false, while UNTIL uses the aliased ANSI Keyword. The
        /// expiry is a single literal expression.
        /// </summary>
        protected virtual IPgRoleOption CreateValidUntilRoleOption(Token tkValid, Token tkUntil, SqlLiteralExpr literalExpr)
        {
            return new PgValidUntilRoleOption(
                ToAtom(tkValid, Ast.Keyword.Valid, false),
                ToAtom(tkUntil, Keyword.Until),
                literalExpr);
        }

        protected virtual PgCreateGroup CreateCreateGroup(Token tkCreate, Token tkGroup, SqlName name, PgWithRoleOption option)
        {
            return new PgCreateGroup(
                ToAtom(tkCreate, Keyword.Create),
                ToAtom(tkGroup, Keyword.Group),
                name,
                option);
        }

        /// <summary>
        /// The trailing clause is either WITH [NO] DATA or CASCADE/RESTRICT. Exactly one of the two
        /// locals gets the value and the other stays null. If the Choice holds neither, both are
        /// passed as null.
        /// </summary>
        protected virtual PgRefreshMaterializedView CreateRefreshMaterializedView(Token refresh, Token materialized, Token view, Token concurrently, SqlName name, Choice<SqlWithOrWithoutData, SqlCascadeRestrictKeyword> trailingOption)
        {
            SqlWithOrWithoutData withOrWithoutData = null;
            SqlCascadeRestrictKeyword cascadeRestrict = null;

            // Value1 is checked first, so if the Choice reports both values, only the
            // with/without-data part is kept.
            if (trailingOption.HasValue1)
            {
                withOrWithoutData = trailingOption.Value1;
            }
            else if (trailingOption.HasValue2)
            {
                cascadeRestrict = trailingOption.Value2;
            }

            return new PgRefreshMaterializedView(
                ToAtom(refresh, Keyword.Refresh),
                ToAtom(materialized, Keyword.Materialized),
                ToAtom(view, Keyword.View),
                ToAtom(concurrently, Ast.Keyword.Concurrently, false),
                name,
                withOrWithoutData,
                cascadeRestrict);
        }

        /// <summary>
        /// Handles brackets with nothing between them by calling the base builder with fresh empty
        /// element and separator lists, so the result is an array node with no items rather than a
        /// special case.
        /// </summary>
        protected virtual SqlExpr CreateArrayExpression(Token tk, SqlLbOrLbT tkleft, SqlRbOrRbT tkright)
        {
            return base.CreateArrayExpression(tk, tkleft, new List<SqlExpr>(), new List<Token>(), tkright);
        }

        protected virtual SqlDataType CreateGeometryType(Token tkpublic, Token dot, Token tkgeometry, PgGeometryTypeParameters parameters)
        {
            return new PgGeometryType(
                ToAtom(tkpublic, Keyword.Public),
                ToDot(dot),
                ToAtom(tkgeometry, Keyword.Geometry),
                parameters);
        }

        /// <summary>
        /// Unlike ToCreateUserKeyword, this dereferences tkgeometryType without a null check, so
        /// callers must always supply the geometry-type token. Its text is mapped through the
        /// category named after PgGeometryTypeKeywords.
        /// </summary>
        protected virtual PgGeometryTypeParameters CreateGeometryTypeParameters(Token lpar, Token tkgeometryType, Token comma, SqlSignedNumericLiteral srid, Token rpar)
        {
            string category = typeof(PgGeometryTypeKeywords).Name;

            return new PgGeometryTypeParameters(
                ToAtom(lpar, Punctuator.Lpar),
                new PgGeometryTypeKeyword(
                    tkgeometryType.val,
                    mapper.GetKeyword<PgGeometryTypeKeywords>(tkgeometryType, category),
                    ref CreateAtomMetadata(tkgeometryType)),
                ToAtom(comma, Punctuator.Comma),
                srid,
                ToAtom(rpar, Punctuator.Rpar));
        }

        protected virtual PgTriggerExecuteFunction CreateTriggerExecuteFunction(Token execute, Token function, SqlExpr expr)
        {
            return new PgTriggerExecuteFunction(ToAtom(execute, Keyword.Execute),
                ToAtom(function, Keyword.Function),
                expr);
        }

        /// <summary>
        /// Every access to these expression-bodied properties builds a new set. Views may begin or
        /// end at WITH, USING or TABLESPACE, and these tokens are added to the base view sets.
        /// </summary>
        protected static StartSet PgViewSpecificationStart => new StartSet.Builder { Tokens._WITH, Tokens._USING, Tokens._TABLESPACE };
        protected static FollowSet PgViewSpecificationFollows => new FollowSet.Builder { Tokens._WITH, Tokens._USING, Tokens._TABLESPACE };
        protected override StartSet ViewSpecificationStart => PgViewSpecificationStart + base.ViewSpecificationStart;
        protected override FollowSet ViewSpecificationFollows => PgViewSpecificationFollows + base.ViewSpecificationFollows;

        /// <summary>
        /// Routine characteristics can start with any of these Pg-only words, and the same list
        /// serves as the follow set, so recovery can resume at the next characteristic.
        /// </summary>
        protected static StartSet PgRoutineCharacteristicsStart => new StartSet.Builder {
            Tokens._COST,
            Tokens._EXTERNAL,
            Tokens._LEAKPROOF,
            Tokens._PARALLEL,
            Tokens._ROWS,
            Tokens._SECURITY, Tokens._SET,
            Tokens._STABLE,
            Tokens._SUPPORT,
            Tokens._TRANSFORM,
            Tokens._WINDOW
        };

        protected static FollowSet PgRoutineCharacteristicsFollows => new FollowSet.Builder {
            Tokens._COST,
            Tokens._EXTERNAL,
            Tokens._LEAKPROOF,
            Tokens._PARALLEL,
            Tokens._ROWS,
            Tokens._SECURITY, Tokens._SET,
            Tokens._STABLE,
            Tokens._SUPPORT,
            Tokens._TRANSFORM,
            Tokens._WINDOW
        };

        protected override StartSet RoutineCharacteristicsStart => PgRoutineCharacteristicsStart + base.RoutineCharacteristicsStart;
        protected override FollowSet RoutineCharacteristicsFollows => PgRoutineCharacteristicsFollows + base.RoutineCharacteristicsFollows;

        /// <summary>
        /// Table options after the column list. WITH and WITHOUT both appear so that either form of
        /// the WITH-style clause is recognised as an option start.
        /// </summary>
        protected static StartSet PgTableOptionsStart => new StartSet.Builder {
            Tokens._INHERITS,
            Tokens._ON,
            Tokens._PARTITION,
            Tokens._TABLESPACE,
            Tokens._USING,
            Tokens._WITH, Tokens._WITHOUT,
        };
        protected static FollowSet PgTableOptionsFollows => new FollowSet.Builder {
            Tokens._INHERITS,
            Tokens._ON,
            Tokens._PARTITION,
            Tokens._TABLESPACE,
            Tokens._USING,
            Tokens._WITH, Tokens._WITHOUT,
        };

        /// <summary>
        /// Tokens that can start a Pg statement. Adding them to OptionalsLastRecovery lets recovery
        /// from a broken optional clause stop at the next statement keyword.
        /// </summary>
        protected static FollowSet PgInitializerTokens => new FollowSet.Builder {
            Tokens._ANALYSE,
            Tokens._ANALYZE,
            Tokens._COMMENT,
            Tokens._COPY_,
            Tokens._DO,
            Tokens._GET,
            Tokens._GRANT,
            Tokens._HOLD,
            Tokens._INCLUDE,
            Tokens._LOCK,
            Tokens._RETURN,
            Tokens._SAVEPOINT,
            Tokens._RESET,
            Tokens._SET
        };

        protected override FollowSet OptionalsLastRecovery => PgInitializerTokens + base.OptionalsLastRecovery;

        protected override StartSet TableOptionsStart => PgTableOptionsStart + base.TableOptionsStart;
        protected override FollowSet TableOptionsFollows => PgTableOptionsFollows + base.TableOptionsFollows;

        /// <summary>
        /// Extra clauses that can start or follow parts of a select body, such as OFFSET, FETCH and
        /// FOR.
        /// </summary>
        protected static StartSet PgSelectBodyStart => new StartSet.Builder {
            Tokens._START, Tokens._CONNECT,
            Tokens._OFFSET,
            Tokens._FETCH,
            Tokens._FOR
        };
        protected static FollowSet PgSelectBodyFollows => new FollowSet.Builder {
            Tokens._START, Tokens._CONNECT,
            Tokens._OFFSET,
            Tokens._FETCH,
            Tokens._FOR
        };

        /// <summary>
        /// Declared virtual here, not override, yet the body still adds the base parser's
        /// SelectBodyStart.
        /// </summary>
        protected virtual StartSet SelectBodyStart => PgSelectBodyStart + base.SelectBodyStart;
        protected virtual FollowSet SelectBodyFollows => PgSelectBodyFollows + base.SelectBodyFollows;

        /// <summary>
        /// Start set for a single role option: the keyword options plus every flag and its NO form,
        /// matching the factories above.
        /// </summary>
        protected static StartSet PgRoleOptionStart => new StartSet.Builder {
            Tokens._CONNECTION,
            Tokens._IN,
            Tokens._ROLE,
            Tokens._ENCRYPTED,
            Tokens._PASSWORD,
            Tokens._SYSID,
            Tokens._USER,
            Tokens._VALID,
            Tokens._SUPERUSER,
            Tokens._NOSUPERUSER,
            Tokens._CREATEDB,
            Tokens._NOCREATEDB,
            Tokens._CREATEROLE,
            Tokens._NOCREATEROLE,
            Tokens._INHERIT,
            Tokens._NOINHERIT,
            Tokens._LOGIN,
            Tokens._NOLOGIN,
            Tokens._REPLICATION,
            Tokens._NOREPLICATION,
            Tokens._BYPASSRLS,
            Tokens._NOBYPASSRLS
        };
        /// <summary>
        /// Same list as the start set with the semicolon follow added, so recovery inside a role
        /// option list stops at the next option or at the end of the statement.
        /// </summary>
        protected static FollowSet PgRoleOptionFollows => new FollowSet.Builder {
            Tokens._CONNECTION,
            Tokens._IN,
            Tokens._ROLE,
            Tokens._ENCRYPTED,
            Tokens._PASSWORD,
            Tokens._SYSID,
            Tokens._USER,
            Tokens._VALID,
            Tokens._SUPERUSER,
            Tokens._NOSUPERUSER,
            Tokens._CREATEDB,
            Tokens._NOCREATEDB,
            Tokens._CREATEROLE,
            Tokens._NOCREATEROLE,
            Tokens._INHERIT,
            Tokens._NOINHERIT,
            Tokens._LOGIN,
            Tokens._NOLOGIN,
            Tokens._REPLICATION,
            Tokens._NOREPLICATION,
            Tokens._BYPASSRLS,
            Tokens._NOBYPASSRLS
        } + SemicolonFollow;

        /// <summary>
        /// Unlike the other overrides, this returns only the Pg set and does not add a base set.
        /// </summary>
        protected virtual StartSet RoleOptionStart => PgRoleOptionStart;
        protected virtual FollowSet RoleOptionFollows => PgRoleOptionFollows;

        /// <summary>
        /// Recovery setup for a role option with id 85 and the label used in messages, using the
        /// role-option start and follow sets and standard nesting.
        /// </summary>
        protected RecoverySetup RoleOptionRecovery => new RecoverySetup(85, "Role Option", RoleOptionStart,
            RoleOptionFollows,
            StandardNesting, false);

        /// <summary>
        /// No start set is given, and only the semicolon set follows, so after an error inside
        /// CREATE USER the parser resumes at the end of the statement.
        /// </summary>
        protected RecoverySetup CreateUserRecovery => new RecoverySetup(76, "Create User",
            default(StartSet),
            SemicolonSet,
            StandardNesting, false);

        /// <summary>
        /// WITH is in the start set but not in the follow set, because WITH can only begin the
        /// option list and does not come between options; follows also include the semicolon.
        /// </summary>
        protected static StartSet PgCreateDatabaseStart => new StartSet.Builder {
            Tokens._WITH, Tokens._CONNECTION,
            Tokens._OWNER,
            Tokens._ENCODING
        };
        protected static FollowSet PgCreateDatabaseFollows => new FollowSet.Builder {
            Tokens._CONNECTION,
            Tokens._OWNER,
            Tokens._ENCODING
        } + SemicolonFollow;

        protected virtual StartSet CreateDatabaseStart => PgCreateDatabaseStart;
        protected virtual FollowSet CreateDatabaseFollows => PgCreateDatabaseFollows;

        /// <summary>
        /// Recovery setup for the create-database option list with id 86, built from the two sets
        /// above.
        /// </summary>
        protected RecoverySetup CreateDatabaseOptionsRecovery => new RecoverySetup(86, "Create Database options", CreateDatabaseStart,
            CreateDatabaseFollows,
            StandardNesting, false);

        /// <summary>
        /// Same shape as CreateUserRecovery: resume at the semicolon after an error in CREATE
        /// GROUP.
        /// </summary>
        protected RecoverySetup CreateGroupRecovery => new RecoverySetup(77, "Create Group",
            default(StartSet),
            SemicolonSet,
            StandardNesting, false);
    }
}
