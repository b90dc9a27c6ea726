using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;

using System;
using System.Collections.Generic;
using System.Linq;

using Keyword = Miberia.AnsiSql.AST.Keyword;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using LanguageName = Miberia.SnowFlake.Sql.Ast.LanguageName;
using SfAst = Miberia.SnowFlake.Sql.Ast;

namespace Miberia.SnowFlake.Parser
{
    public partial class SfParser : SqlParser
    {
        /// <summary>
        /// Creates an SfViewColumnSpecification from the specified column name and option clauses.
        /// </summary>
        /// <param name="colName">The name of the column to which the specification applies. Cannot be null.</param>
        /// <param name="projectionPolicy">An optional projection policy to apply to the column, or null to omit projection policy configuration.</param>
        /// <param name="maskingPolicy">An optional masking policy to apply to the column, or null to omit masking policy configuration.</param>
        /// <param name="tagClause">An optional tag clause to associate with the column, or null to omit tagging configuration.</param>
        /// <param name="privacyDomain">An optional privacy domain to assign to the column, or null to omit privacy domain configuration.</param>
        /// <param name="commentClause">An optional comment clause to associate with the column, or null to omit comments.</param>
        /// <param name="inlineConstraints">An optional list of inline constraints to apply to the column, or null to omit inline constraints.</param>
        /// <returns>A new SfViewColumnSpecification instance representing the column and its specified options.</returns>
        private SfViewColumnSpecification CreateViewColumnSpecification(SqlName colName,
            SfColumnWithProjectionPolicy projectionPolicy, SfColumnWithMaskingPolicy maskingPolicy,
            SfWithTagOption tagClause, SfWithPrivacyDomain privacyDomain, SfCommentClause commentClause,
            IList<SfInlineViewConstraint> inlineConstraints)
        {
            // ToSeq turns the list of inline constraints into the sequence type the node stores;
            // the optional option clauses are passed on as given, null when absent.
            return new SfViewColumnSpecification(colName, projectionPolicy, maskingPolicy, tagClause, privacyDomain, commentClause, inlineConstraints.ToSeq());
        }

        /// <summary>
        /// Creates an SfInlineViewUniqueConstraint from the specified tokens and constraint properties.
        /// </summary>
        /// <param name="constraintKw">The token representing the CONSTRAINT keyword. May be null if the constraint is unnamed.</param>
        /// <param name="constraintName">The name of the constraint. May be null if the constraint is unnamed.</param>
        /// <param name="uniqueKw">The token representing the UNIQUE keyword. Must not be null.</param>
        /// <param name="props">The additional constraint properties to apply. May be null if no properties are specified.</param>
        /// <returns>A new SfInlineViewUniqueConstraint instance representing the specified unique constraint.</returns>
        private SfInlineViewUniqueConstraint CreateInlineViewUniqueConstraint(Token constraintKw, SqlName constraintName,
            Token uniqueKw, SfViewConstraintProperties props)
        {
            // A null CONSTRAINT token gives a null atom, so an unnamed constraint keeps no
            // CONSTRAINT keyword and no name.
            return new SfInlineViewUniqueConstraint(
                                     ToAtom(constraintKw, Keyword.Constraint),
                                     constraintName,
                                     ToAtom(uniqueKw, Keyword.Unique),
                                     props);
        }

        /// <summary>
        /// Creates an SfInlineViewPrimaryKeyConstraint from the specified tokens and constraint properties.
        /// </summary>
        /// <param name="constraintKw">The token representing the CONSTRAINT keyword. May be null if the constraint is unnamed.</param>
        /// <param name="constraintName">The name of the constraint. May be null if the constraint is unnamed.</param>
        /// <param name="primaryKw">The token representing the PRIMARY keyword. Must not be null.</param>
        /// <param name="keyKw">The token representing the KEY keyword. Must not be null.</param>
        /// <param name="props">The additional constraint properties to apply. May be null if no properties are specified.</param>
        /// <returns>A new SfInlineViewPrimaryKeyConstraint instance representing the specified inline view primary key constraint.</returns>
        private SfInlineViewPrimaryKeyConstraint CreateInlineViewPrimaryKeyConstraint(Token constraintKw, SqlName constraintName,
            Token primaryKw, Token keyKw, SfViewConstraintProperties props)
        {
            return new SfInlineViewPrimaryKeyConstraint(
                                     ToAtom(constraintKw, Keyword.Constraint),
                                     constraintName,
                                     ToAtom(primaryKw, Keyword.Primary),
                                     ToAtom(keyKw, Keyword.Key),
                                     props);
        }

        /// <summary>
        /// Creates an SfInlineViewReferencesConstraint that defines a reference to a column in another table.
        /// </summary>
        /// <param name="constraintKw">The token representing the CONSTRAINT keyword in the constraint definition.</param>
        /// <param name="constraintName">The name of the constraint being created.</param>
        /// <param name="referencesKw">The token representing the REFERENCES keyword; indicates the start of the reference clause.</param>
        /// <param name="tableName">The name of the table being referenced.</param>
        /// <param name="lpar">The token representing the opening parenthesis before the referenced column name.</param>
        /// <param name="columnName">The name of the column in the referenced table.</param>
        /// <param name="rpar">The token representing the closing parenthesis after the referenced column name.</param>
        /// <param name="props">The constraint properties associated with this reference constraint, or null if no additional properties are specified.</param>
        /// <returns>A new SfInlineViewReferencesConstraint instance representing the specified reference constraint.</returns>
        private SfInlineViewReferencesConstraint CreateInlineViewReferencesConstraint(
            Token constraintKw, SqlName constraintName, Token referencesKw, SqlName tableName,
            Token lpar, SqlName columnName, Token rpar,
            SfViewConstraintProperties props
            )
        {
            // The opening and closing parentheses around the referenced column are kept as
            // punctuator atoms, so the source text can be rebuilt exactly.
            return new SfInlineViewReferencesConstraint(
                                     ToAtom(constraintKw, Keyword.Constraint),
                                     constraintName,
                                     ToAtom(referencesKw, Keyword.References),
                                     tableName,
                                     ToAtom(lpar, Punctuator.Lpar),
                                     columnName,
                                     ToAtom(rpar, Punctuator.Rpar),
                                     props);
        }

        /// <summary>
        /// Creates an SfViewConstraintProperties instance that encapsulates the specified constraint property tokens as SQL atoms.
        /// </summary>
        /// <param name="rely">The token representing the RELY keyword, or null if not present.</param>
        /// <param name="norely">The token representing the NORELY keyword, or null if not present.</param>
        /// <param name="disable">The token representing the DISABLE keyword, or null if not present.</param>
        /// <param name="not">The token representing the NOT keyword, or null if not present.</param>
        /// <param name="enforced">The token representing the ENFORCED keyword, or null if not present.</param>
        /// <returns>A new SfViewConstraintProperties instance containing the corresponding SQL atoms for each non-null token.</returns>
        private SfViewConstraintProperties CreateViewConstraintProperties(
            Token rely, Token norely, Token disable, Token not, Token enforced)
        {
            // Each keyword is optional; an absent token gives a null atom, so the node records
            // which of RELY, NORELY, DISABLE, NOT and ENFORCED were actually written.
            return new SfViewConstraintProperties(
                                     ToAtom(rely, Keyword.Rely),
                                     ToAtom(norely, Keyword.Norely),
                                     ToAtom(disable, Keyword.Disable),
                                     ToAtom(not, Keyword.Not),
                                     ToAtom(enforced, Keyword.Enforced));
        }

        /// <summary>
        /// Creates an enable/disable constraint option that reflects the specified enable or disable token.
        /// </summary>
        /// <param name="enableDisable">The token indicating whether to enable or disable the constraint.</param>
        /// <returns>An <see cref="SfEnableDisableConstraintOption"/> instance representing the requested constraint option.</returns>
        private SfEnableDisableConstraintOption CreateEnableDisableConstraintOption(Token enableDisable)
        {
            // CreateEnableDisableKeyword decides whether the token is ENABLE or DISABLE.
            return new SfEnableDisableConstraintOption(CreateEnableDisableKeyword(enableDisable));
        }

        /// <summary>
        /// Creates an SfAtBeforeTimeTravel instance from the specified tokens and time travel option.
        /// </summary>
        /// <param name="atBeforeToken">The token representing either the AT or BEFORE keyword.</param>
        /// <param name="lparToken">The token representing the opening parenthesis.</param>
        /// <param name="timeTravel">The time travel option to include in the SfAtBeforeTimeTravel instance.</param>
        /// <param name="rparToken">The token representing the closing parenthesis.</param>
        /// <returns>An SfAtBeforeTimeTravel instance representing the specified time travel clause.</returns>
        /// <exception cref="NotImplementedException">Thrown when the provided token is not AT or BEFORE.</exception>
        private SfAtBeforeTimeTravel CreateAtBeforeTimeTravel(Token atBeforeToken, Token lparToken, SfTimeTravelOption timeTravel, Token rparToken)
        {
            AtBefore atBefore;
            // Only AT and BEFORE map to an AtBefore value; any other token kind throws before an
            // atom is built, so the grammar must only route those two keywords here.
            if (atBeforeToken.kind == Miberia.AnsiSql.Parser.Tokens._AT)
                atBefore = AtBefore.At;
            else if (atBeforeToken.kind == Miberia.AnsiSql.Parser.Tokens._BEFORE)
                atBefore = AtBefore.Before;
            else
                throw new NotImplementedException($"AtBefore {atBeforeToken.kind} is not supported.");

            // The keyword atom keeps the token's text together with the AtBefore value resolved
            // above.
            SfAtBeforeKeyword newAtBefore = ToAtom(atBeforeToken, atBefore);
            SqlPunctuator lpar = ToAtom(lparToken, Punctuator.Lpar);
            SqlPunctuator rpar = ToAtom(rparToken, Punctuator.Rpar);

            return new SfAtBeforeTimeTravel(newAtBefore, lpar, timeTravel, rpar);
        }

        /// <summary>
        /// Creates an SfTimeTravelOption instance that specifies a time travel operation using the provided tokens and expression.
        /// </summary>
        /// <param name="timestampOffsetStatementToken">The token representing the timestamp offset statement, used to determine the specific type of time travel operation.</param>
        /// <param name="arrowToken">The token representing the arrow operator.</param>
        /// <param name="expression">The expression defining the target time or offset for the time travel operation.</param>
        /// <returns>An SfTimeTravelOption instance constructed from the specified tokens and expression.</returns>
        private SfTimeTravelOption CreateTimeTravelOption(Token timestampOffsetStatementToken, Token arrowToken, SqlExpr expression)
        {
            // The mapper resolves the token to a TimestampOffsetStatement value by its kind; the
            // string names the keyword family being looked up.
            TimestampOffsetStatement statement = mapper.GetKeyword<TimestampOffsetStatement>(timestampOffsetStatementToken, "TimestampOffsetStatement");
            SfTimestampOffsetStatementKeyword newStatement = ToAtom(timestampOffsetStatementToken, statement);
            SfPunctuator arrow = ToAtom(arrowToken, SfAst.Punctuator.Arrow);
            return new SfTimeTravelOption(newStatement, arrow, expression);
        }
        /// <summary>
        /// Creates an SfAtBeforeKeyword instance from the specified token and AtBefore value.
        /// </summary>
        /// <param name="tk">The token to convert into an SfAtBeforeKeyword. If null, null is returned.</param>
        /// <param name="kind">The AtBefore value to associate with the resulting SfAtBeforeKeyword.</param>
        /// <returns>A new SfAtBeforeKeyword instance representing the specified token and AtBefore kind.</returns>
        private SfAtBeforeKeyword ToAtom(Token tk, AtBefore kind)
        {
            // A missing token yields a null atom, so optional keywords can be passed straight
            // through without checks at the call site.
            if (tk == null)
                return null;

            // CreateAtomMetadata fills this local by reference and returns a reference to it,
            // which the atom constructor receives; a fresh default value is used for each atom so
            // no metadata is shared between atoms.
            AtomMetadata atomMetadata = default;
            SfAtBeforeKeyword sqlAtom = new SfAtBeforeKeyword(tk.val, kind, ref this.CreateAtomMetadata(tk, ref atomMetadata, false));

            return sqlAtom;
        }

        /// <summary>
        /// Overload for the timestamp offset keyword of a time travel clause; returns null when the
        /// token is absent, like the other ToAtom overloads.
        /// </summary>
        private SfTimestampOffsetStatementKeyword ToAtom(Token tk, TimestampOffsetStatement kind)
        {
            if (tk == null)
                return null;

            // Metadata starts as default and is filled from the token's position and text by
            // CreateAtomMetadata before the atom is built.
            AtomMetadata atomMetadata = default;
            SfTimestampOffsetStatementKeyword sqlAtom = new SfTimestampOffsetStatementKeyword(tk.val, kind, ref this.CreateAtomMetadata(tk, ref atomMetadata, false));

            return sqlAtom;
        }

        /// <summary>
        /// Overload for punctuators of this dialect, such as the arrow in a time travel option; a
        /// null token gives a null atom.
        /// </summary>
        private SfPunctuator ToAtom(Token tk, SfAst.Punctuator kind)
        {
            if (tk == null)
                return null;

            AtomMetadata atomMetadata = default;
            SfPunctuator sqlAtom = new SfPunctuator(tk.val, kind, ref this.CreateAtomMetadata(tk, ref atomMetadata, false));

            return sqlAtom;
        }
        /// <summary>
        /// Creates a routine body clause for a procedure or function definition, using the specified AS token and routine body.
        /// </summary>
        /// <param name="asToken">The token representing the SQL AS keyword that introduces the routine body.</param>
        /// <param name="routineBody">The token containing the routine body content, which may be a string literal or special routine body token.</param>
        /// <returns>A routine body clause that encapsulates the AS keyword and the routine body expression.</returns>
        private SqlRoutineBody CreateRoutineBody(Token asToken, Token routineBody)
        {
            SqlKeyword asKeyword = ToAtom(asToken, Miberia.AnsiSql.AST.Keyword.Aas);
            // A token of kind _ROUTINEBODY is turned into an NL string, while any other token,
            // such as a string literal, goes through CreateLiteral; both results are wrapped in a
            // literal expression.
            SqlLiteral stringBody= routineBody.kind != Tokens._ROUTINEBODY ? CreateLiteral(routineBody) : ToNlString(routineBody);
            SqlLiteralExpr stringBodyExpr = CreateLiteralExpression(stringBody);
            return new SfRoutineBody(asKeyword, stringBodyExpr);
        }

        /// <summary>
        /// Creates an SqlDataType representing a Snowflake NUMBER type with an optional data type size.
        /// </summary>
        /// <param name="numberToken">The token representing the NUMBER keyword in the SQL source.</param>
        /// <param name="dataTypeSize">The optional data type size, specifying precision and scale for the NUMBER type. May be null if not specified.</param>
        /// <returns>An SqlDataType instance representing the specified Snowflake NUMBER type.</returns>
        private SqlDataType CreateNumberType(Token numberToken, SqlDataTypeSize dataTypeSize)
        {
            return new SfNumberType(ToAtom(numberToken, Keyword.Number), dataTypeSize);
        }

        /// <summary>
        /// Creates a SQL data type that represents a double-precision floating-point value using the specified token.
        /// </summary>
        /// <param name="doubleToken">The token representing the DOUBLE keyword in the SQL source.</param>
        /// <returns>An SqlDataType instance representing a double-precision numeric type.</returns>
        private SqlDataType CreateDoubleType(Token doubleToken)
        {
            return new SfDoubleType(ToAtom(doubleToken, Keyword.Double));
        }

        /// <summary>
        /// Creates an SqlDataType representing an ARRAY type with the specified inner type and parentheses tokens.
        /// </summary>
        /// <param name="arrayToken">The token representing the ARRAY keyword.</param>
        /// <param name="lpar">The token representing the left parenthesis.</param>
        /// <param name="innerType">The SqlDataType that defines the type of elements contained in the array.</param>
        /// <param name="rpar">The token representing the right parenthesis.</param>
        /// <returns>An SqlDataType instance that represents the specified ARRAY type.</returns>
        private SqlDataType CreateArrayType(Token arrayToken, Token lpar, SqlDataType innerType, Token rpar)
        {            
            // The inner type is stored between its parentheses so that nested ARRAY types stay
            // nested in the tree.
            return new SfArrayType(ToAtom(arrayToken, Keyword.Array), ToAtom(lpar, Punctuator.Lpar),
                innerType, ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// Creates a SfPeriodLiteral expression representing a time period with a specified element type and literal value.
        /// </summary>
        /// <param name="period">The token representing the PERIOD keyword in the SQL expression.</param>
        /// <param name="lpar">The token representing the opening parenthesis before the element type.</param>
        /// <param name="elementType">The SQL data type of the elements contained in the period.</param>
        /// <param name="rpar">The token representing the closing parenthesis after the element type.</param>
        /// <param name="literal">The token containing the literal value associated with the period expression.</param>
        /// <returns>An SqlExpr instance representing the constructed period literal expression.</returns>
        private SqlExpr CreateSfPeriodLiteral(Token period, Token lpar,
            SqlDataType elementType, Token rpar,
            Token literal)
        {
            // The period's literal value is built with CreateLiteral, separate from the element
            // type given in the parentheses.
            return new SfPeriodLiteral(ToAtom(period, Keyword.Period), ToAtom(lpar, Punctuator.Lpar),
                elementType, ToAtom(rpar, Punctuator.Rpar), CreateLiteral(literal));
        }

        /// <summary>
        /// Creates an SqlDataType that represents an object type with the specified token and optional parameter list.
        /// </summary>
        /// <param name="objectToken">The token representing the OBJECT keyword in the SQL source.</param>
        /// <param name="fields">An optional list of parameters specifying the fields of the object type, or null if no fields are defined.</param>
        /// <returns>An SqlDataType instance representing the object type defined by the tokens and parameter list.</returns>
        private SqlDataType CreateObjectType(Token objectToken, SqlParameterList fields)
        {
            return new SfObjectType(ToAtom(objectToken, Keyword.Object), fields);
        }

        /// <summary>
        /// Creates a SQL string data type using the specified keyword token and string data type size.
        /// </summary>
        /// <param name="stringToken">The token representing the STRING keyword in the SQL source.</param>
        /// <param name="dataTypeSize">The size specification for the string data type, or null if no size is specified.</param>
        /// <returns>An SqlDataType instance representing a string type with the specified size.</returns>
        private SqlDataType CreateStringType(Token stringToken, SqlDataTypeSize dataTypeSize)
        {
            return new SfStringType(ToAtom(stringToken, Keyword.String), dataTypeSize);
        }

        /// <summary>
        /// Creates an SqlDataType representing a TEXT type with the specified token and optional data type size.
        /// </summary>
        /// <param name="textToken">The token representing the TEXT keyword in the SQL source.</param>
        /// <param name="dataTypeSize">The optional data type size specifying precision or length for the TEXT type.</param>
        /// <returns>An SqlDataType instance representing the specified TEXT type.</returns>
        private SqlDataType CreateTextType(Token textToken, SqlDataTypeSize dataTypeSize)
        {
            return new SfTextType(ToAtom(textToken, Keyword.Text), dataTypeSize);
        }

        /// <summary>
        /// Creates a SQL timestamp with time zone expression using the specified token and optional precision.
        /// </summary>
        /// <param name="timestampTzToken">The token representing the TIMESTAMP_TZ keyword in the SQL expression.</param>
        /// <param name="precision">The data type size specifying the precision of the timestamp, or null if unspecified.</param>
        /// <returns>An SqlDateTime instance representing the constructed timestamp with time zone expression.</returns>
        private SqlDateTime CreateTimestampTz(Token timestampTzToken, SqlDataTypeSize precision)
        {
            return new SfTimestampTZ(ToAtom(timestampTzToken, SfAst.Keyword.Timestamp_TZ), precision);
        }
        /// <summary>
        /// Creates a specific language name object representing the given language token.
        /// </summary>
        /// <param name="languageToken">The token that specifies the programming or scripting language, such as JAVA, JAVASCRIPT, PYTHON, SCALA, or SQL.</param>
        /// <returns>An SqlLanguageName instance corresponding to the specified language token.</returns>
        private SqlLanguageName CreateSpecificLanguage(Token languageToken)
        {
            // Stays null when the token kind is none of the five listed languages; language.Value
            // then throws InvalidOperationException, so only those kinds may reach this method.
            LanguageName? language = null;

            if (languageToken.kind == Tokens._JAVA)
                language = LanguageName.Java;
            else if (languageToken.kind == Tokens._JAVASCRIPT)
                language = LanguageName.Javascript;
            else if (languageToken.kind == Tokens._PYTHON)
                language = LanguageName.Python;
            else if (languageToken.kind == Tokens._SCALA)
                language = LanguageName.Scala;
            else if (languageToken.kind == Miberia.AnsiSql.Parser.Tokens._SQL)
                language = LanguageName.SQL;

            // The language atom keeps the token text as written, with the resolved LanguageName
            // value attached.
            return new SfSpecificLanguague(ToAtom(languageToken, language.Value));
        }
        /// <summary>
        /// Creates an SfExecuteAsClause representing an EXECUTE AS clause with either the CALLER or OWNER authorization.
        /// </summary>
        /// <param name="execute">The token representing the EXECUTE keyword in the SQL clause.</param>
        /// <param name="asToken">The token representing the AS keyword in the SQL clause.</param>
        /// <param name="callerOwner">The token representing either the CALLER or OWNER authorization in the SQL clause.</param>
        /// <returns>An SfExecuteAsClause instance that encapsulates the specified execute, as, and caller or owner tokens as SQL atoms.</returns>
        private SfExecuteAsClause CreateExecuteAs(Token execute, Token asToken, Token callerOwner)
        {
            SqlKeyword newExecute = ToAtom(execute, Keyword.Execute);
            SqlKeyword newAs = ToAtom(asToken, Keyword.Aas);
            // CALLER or OWNER is chosen from the token kind inside CreateCallerOrOwner.
            SfCallerOrOwner newCallerOwner = CreateCallerOrOwner(callerOwner);

            return new SfExecuteAsClause(newExecute, newAs, newCallerOwner);
        }

        /// <summary>
        /// Creates a SfCallerOrOwner instance based on the specified token's kind.
        /// </summary>
        /// <param name="tk">The token representing either the CALLER or OWNER keyword.</param>
        /// <returns>An SfCaller instance if the token is CALLER; otherwise, an SfOwner instance.</returns>
        private SfCallerOrOwner CreateCallerOrOwner(Token tk)
        {
            // Any kind other than CALLER becomes OWNER, so the grammar must only pass CALLER or
            // OWNER tokens here.
            AtomMetadata atomMetadata = default;
            // Each keyword gets its own metadata local because the atom keeps a reference to
            // metadata filled in place.
            if (tk.kind == Tokens._CALLER)
                return new SfCaller(new SfKeyword(tk.val, SfAst.Keyword.Caller, ref this.CreateAtomMetadata(tk, ref atomMetadata, false)));

            // A separate local keeps the OWNER atom's metadata apart from the CALLER branch.
            AtomMetadata atomMetadata2 = default;
            return new SfOwner(new SfKeyword(tk.val, SfAst.Keyword.Owner, ref this.CreateAtomMetadata(tk, ref atomMetadata2, false)));
        }
        /// <summary>
        /// Creates an SfNotNull instance representing a "NOT NULL" constraint using the specified tokens.
        /// </summary>
        /// <param name="not">The token representing the NOT keyword.</param>
        /// <param name="nullToken">The token representing the NULL keyword.</param>
        /// <returns>An SfNotNull instance that combines the specified NOT and NULL tokens.</returns>
        private SfNotNull CreateNotNull(Token not, Token nullToken)
        {
            SqlKeyword notAtom = ToAtom(not, Keyword.Not);
            SqlKeyword nullAtom = ToAtom(nullToken, Keyword.Null);

            return new SfNotNull(notAtom, nullAtom);
        }
        /// <summary>
        /// Creates an SfAggregateOption instance from the specified aggregate token.
        /// </summary>
        /// <param name="aggregateToken">The token representing the aggregate clause to convert into an SfAggregateOption.</param>
        /// <returns>An SfAggregateOption instance that represents the converted aggregate option.</returns>
        private SfAggregateOption CreateAggregateOption(Token aggregateToken)
        {
            return new SfAggregateOption(ToAtom(aggregateToken, SfAst.Keyword.Aggregate));
        }

        /// <summary>
        /// Creates an SfExternalOption instance from the specified token representing the EXTERNAL keyword.
        /// </summary>
        /// <param name="externalToken">The token that represents the EXTERNAL keyword.</param>
        /// <returns>An SfExternalOption instance that encapsulates the specified EXTERNAL keyword token.</returns>
        private SfExternalOption CreateExternalOption(Token externalToken)
        {
            return new SfExternalOption(ToAtom(externalToken, Keyword.External));
        }

        /// <summary>
        /// Builds the DATA METRIC option from its two keywords; a missing token gives a null atom
        /// for that word.
        /// </summary>
        private SfDataMetricOption CreateDataMetricOption(Token dataToken, Token metricToken)
        {
            SfKeyword dataKeyword = ToAtom(dataToken, SfAst.Keyword.Data);
            SfKeyword metricKeyword = ToAtom(metricToken, SfAst.Keyword.Metric);
            return new SfDataMetricOption(dataKeyword, metricKeyword);
        }

        /// <summary>
        /// Wraps the MEMOIZABLE keyword in its option node.
        /// </summary>
        private SfMemoizable CreateMemoizable(Token memoizableToken)
        {
            return new SfMemoizable(ToAtom(memoizableToken, SfAst.Keyword.Memoizable));
        }
/// <summary>
/// Creates an SfExecuteAsClause that represents EXECUTE AS RESTRICTED CALLER using the specified tokens.
/// </summary>
/// <param name="execute">The token representing the EXECUTE keyword.</param>
/// <param name="asToken">The token representing the AS keyword.</param>
/// <param name="restricted">The token representing the RESTRICTED keyword.</param>
/// <param name="caller">The token representing the CALLER keyword.</param>
/// <returns>An SfExecuteAsClause instance configured as EXECUTE AS RESTRICTED CALLER with the specified tokens.</returns>
        private SfExecuteAsClause CreateExecuteAsRestrictedCaller(Token execute, Token asToken, Token restricted, Token caller)
        {
            SqlKeyword newExecute = ToAtom(execute, Keyword.Execute);
            SqlKeyword newAs = ToAtom(asToken, Keyword.Aas);

            // RESTRICTED and CALLER each get their own metadata local, because each atom keeps a
            // reference to metadata filled in place.
            AtomMetadata atomMetadataRestricted = default;
            SfKeyword newRestricted = new SfKeyword(restricted.val, SfAst.Keyword.Restricted,
                ref this.CreateAtomMetadata(restricted, ref atomMetadataRestricted, false));

            AtomMetadata atomMetadataCaller = default;
            // The CALLER keyword and the RESTRICTED keyword are held together in one
            // SfRestrictedCaller, which takes the place of a plain caller or owner in the clause.
            SfRestrictedCaller newRestrictedCaller = new SfRestrictedCaller(new SfKeyword(caller.val, SfAst.Keyword.Caller,
                ref this.CreateAtomMetadata(caller, ref atomMetadataCaller, false)), newRestricted);
            return new SfExecuteAsClause(newExecute, newAs, newRestrictedCaller);
        }
        /// <summary>
        /// Creates a new SfCreateProcedure instance using the provided procedure definition elements.
        /// </summary>
        /// <param name="procedureStart">The SQL procedure start clause, typically including the CREATE PROCEDURE keywords.</param>
        /// <param name="name">The SQL name of the procedure to create.</param>
        /// <param name="parameterList">The optional list of parameters for the procedure.</param>
        /// <param name="returnsClause">The optional clause specifying the return type of the procedure.</param>
        /// <param name="characteristics">A list of routine characteristics to apply to the procedure; may be empty.</param>
        /// <param name="CommentClause">An optional comment clause to associate with the procedure.</param>
        /// <param name="executeAs">The optional EXECUTE AS clause specifying the execution context of the procedure.</param>
        /// <param name="body">The SQL routine body defining the logic of the procedure.</param>
        /// <returns>An SfCreateProcedure object representing the specified procedure definition.</returns>
        private SfCreateProcedure CreateCreateProcedure(SqlProcedureStart procedureStart, SqlName name,
          SqlParameterList parameterList, SqlReturnsClause returnsClause, IList<ISqlRoutineCharacteristic> characteristics,
          SfCommentClause CommentClause, SfExecuteAsClause executeAs, SqlRoutineBody body)
        {
             // ToSeq turns the characteristics list into the sequence type the node stores; an
             // empty list gives an empty sequence.
             return new SfCreateProcedure(procedureStart,
                                     name,
                                     parameterList,
                                     returnsClause,
                                     characteristics.ToSeq(),
                                     CommentClause,
                                     executeAs,
                                     body
                                    );
        }

        /// <summary>
        /// Creates a new SQL function definition using the specified function start, name, parameter list, return clause, routine characteristics, comment clause, execute as clause, and routine body.
        /// </summary>
        /// <param name="functionStart">The definition starter that marks the beginning of the function creation statement.</param>
        /// <param name="name">The name of the function to create.</param>
        /// <param name="parameterList">The list of parameters for the function, or null if the function has no parameters.</param>
        /// <param name="returnsClause">The clause specifying the return type of the function, or null for procedures.</param>
        /// <param name="characteristics">A list of routine characteristics (such as deterministic or language) to apply to the function.</param>
        /// <param name="CommentClause">An optional comment clause to associate with the function.</param>
        /// <param name="executeAs">An optional execute as clause specifying the execution context of the function.</param>
        /// <param name="body">The routine body containing the function's implementation.</param>
        /// <returns>An SqlCreateFunction instance representing the specified function definition.</returns>
        protected virtual SqlCreateFunction CreateCreateFunction(SqlFunctionDefinitionStart functionStart, SqlName name,
          SqlParameterList parameterList, SfCopyGrants copyGrants, SqlReturnsClause returnsClause, IList<ISqlRoutineCharacteristic> characteristics,
          SfCommentClause CommentClause, SfExecuteAsClause executeAs, SqlRoutineBody body)
        {
            // The function node always gets an empty dispatch clause here; copyGrants is accepted
            // by this method but is not passed to the node.
            return new SfCreateFunction(functionStart,
                                     name,
                                     parameterList,
                                     returnsClause,
                                     characteristics.ToSeq(),
                                     CommentClause,
                                     executeAs,
                                     Zenletia.Common.AST.Option<SqlDispatchClause>.Empty,
                                     body
                                    );
        }
    }
}
