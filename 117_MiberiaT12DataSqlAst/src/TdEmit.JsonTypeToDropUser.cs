/*
 * Builds this dialect's SQL syntax tree nodes for data types (JSON, LONG, PERIOD, ST_GEOMETRY,
 * VARDATE, XML) and for user, role and profile statements, as factory methods on TdEmit. Each
 * public method creates the fixed tokens its node needs and passes the same comments object to
 * every one of them. It then normalizes the optional inputs and hands everything to an internal
 * Create method, which does nothing but call the node constructor. Optional single parts are
 * wrapped with Option.New, null sequences become the shared Empty sequence, and nullable bool
 * flags fall back to default fields of this emitter to decide whether an optional token appears.
 * No field is written; the only fields read are those flag defaults.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    
    
    public partial class TdEmit : Emit
    {
        
        /// <summary>
        /// Builds a JSON type node. Only the JSON keyword is created here, and it carries the
        /// comments. Length, inline length and character set or storage format are each wrapped
        /// with Option.New, so a caller may leave any of them at its default.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdJsonType JsonType(SqlDataTypeSize length = default(SqlDataTypeSize), TdInLineLength inLineLength = default(TdInLineLength), TdCharacterSetOrStorageFormat characterSetOrStorage = default(TdCharacterSetOrStorageFormat), Comments comments = default(Comments))
        {
            return this.CreateJsonType(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Json, comments), Option.New<SqlDataTypeSize>(length), Option.New<TdInLineLength>(inLineLength), Option.New<TdCharacterSetOrStorageFormat>(characterSetOrStorage));
        }
        
        /// <summary>
        /// Takes already built tokens and Options and passes them to the constructor unchanged. The
        /// public overload above is the one that creates tokens and wraps optional parts; every
        /// Create method in this class follows that split.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal TdJsonType CreateJsonType(SqlKeyword json, Option<SqlDataTypeSize> length, Option<TdInLineLength> inLineLength, Option<TdCharacterSetOrStorageFormat> characterSetOrStorage)
        {
            return new TdJsonType(json, length, inLineLength, characterSetOrStorage);
        }
        
        /// <summary>
        /// LONG followed by a data type the caller supplies. The data type is passed through as it
        /// is, so the LONG keyword is the only token created here.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdLongDataType LongDataType(SqlDataType dataType, Comments comments = default(Comments))
        {
            return this.CreateLongDataType(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Long, comments), dataType);
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdLongDataType CreateLongDataType(SqlKeyword @long, SqlDataType dataType)
        {
            return new TdLongDataType(@long, dataType);
        }
        
        /// <summary>
        /// Produces PERIOD ( dateTime ). The keyword and both parentheses all receive the same
        /// comments object, and the constructor takes them in source order: keyword, left paren,
        /// date-time type, right paren.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdPeriodType PeriodType(SqlDateTimeType dateTime, Comments comments = default(Comments))
        {
            return this.CreatePeriodType(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Period, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), dateTime, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdPeriodType CreatePeriodType(SqlKeyword period, SqlPunctuator lpar, SqlDateTimeType dateTime, SqlPunctuator rpar)
        {
            return new TdPeriodType(period, lpar, dateTime, rpar);
        }
        
        /// <summary>
        /// An undefined integer precision is represented by a single multiply operator token rather
        /// than by a number; no other token is created.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdPrecisionIntegerUndefined PrecisionIntegerUndefined(Comments comments = default(Comments))
        {
            return this.CreatePrecisionIntegerUndefined(SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Multiply, comments));
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdPrecisionIntegerUndefined CreatePrecisionIntegerUndefined(SqlOperator multiply)
        {
            return new TdPrecisionIntegerUndefined(multiply);
        }
        
        /// <summary>
        /// No tokens are created: the given expression becomes the precision as it is, which is why
        /// this builder has no comments parameter.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdPrecisionNonNumericLiteral PrecisionNonNumericLiteral(SqlExpr value)
        {
            return this.CreatePrecisionNonNumericLiteral(value);
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdPrecisionNonNumericLiteral CreatePrecisionNonNumericLiteral(SqlExpr value)
        {
            return new TdPrecisionNonNumericLiteral(value);
        }
        
        /// <summary>
        /// The optional SYSUDTLIB prefix comes first in node order, ahead of the ST_GEOMETRY
        /// keyword. That keyword comes from Instance and is typed TdKeyword, whereas ANSI keywords
        /// elsewhere come from SqlEmit.Instance and are typed SqlKeyword. Geometry length and
        /// inline length are optional.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdSTGeometry STGeometry(TdSysubtlib syssubtlib = default(TdSysubtlib), SqlDataTypeSize geometryLength = default(SqlDataTypeSize), TdInLineLength inLineLength = default(TdInLineLength), Comments comments = default(Comments))
        {
            return this.CreateSTGeometry(Option.New<TdSysubtlib>(syssubtlib), Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.St_geometry, comments), Option.New<SqlDataTypeSize>(geometryLength), Option.New<TdInLineLength>(inLineLength));
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdSTGeometry CreateSTGeometry(Option<TdSysubtlib> syssubtlib, TdKeyword st_geometry, Option<SqlDataTypeSize> geometryLength, Option<TdInLineLength> inLineLength)
        {
            return new TdSTGeometry(syssubtlib, st_geometry, geometryLength, inLineLength);
        }
        
        /// <summary>
        /// Builds the SYSUDTLIB prefix as a dialect keyword followed by a dot operator, in the form
        /// STGeometry accepts as its syssubtlib argument.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdSysubtlib Sysubtlib(Comments comments = default(Comments))
        {
            return this.CreateSysubtlib(Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Sysudtlib, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Dot, comments));
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdSysubtlib CreateSysubtlib(TdKeyword sysudtlib, SqlOperator dot)
        {
            return new TdSysubtlib(sysudtlib, dot);
        }
        
        /// <summary>
        /// Unlike the other length parameters in this class, the VARDATE length is never left
        /// empty. A null length is replaced by SqlEmit.Instance.DataTypeSize() called with no
        /// arguments, so the node always holds a size. The format-in and format-out literals are
        /// required parameters.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdVarDateType VarDateType(TdParenthesizedLiteral formatInValue, TdParenthesizedLiteral formatOutValue, SqlDataTypeSize length = default(SqlDataTypeSize), Comments comments = default(Comments))
        {
            // The local @as holds the VARDATE keyword, and by holds the size that is finally
            // passed on.
            TdKeyword @as = Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Vardate, comments);
            SqlDataTypeSize by = length;
            // Only null triggers the replacement; any size the caller supplies is kept as given.
            if ((length is null))
            {
                by = SqlEmit.Instance.DataTypeSize();
            }
            // Node order is VARDATE, size, FORMATIN keyword, its literal, FORMATOUT keyword, its
            // literal. Both format keywords are dialect keywords from Instance.
            return this.CreateVarDateType(@as, by, Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.FormatIn, comments), formatInValue, Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.FormatOut, comments), formatOutValue);
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdVarDateType CreateVarDateType(TdKeyword vardate, SqlDataTypeSize length, TdKeyword formatIn, TdParenthesizedLiteral formatInValue, TdKeyword formatOut, TdParenthesizedLiteral formatOutValue)
        {
            return new TdVarDateType(vardate, length, formatIn, formatInValue, formatOut, formatOutValue);
        }
        
        /// <summary>
        /// The XML keyword is supplied by the caller instead of being created here, so no comments
        /// parameter exists. Only the two size parts are wrapped with Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdXmlType XmlType(TdXmlOrXmlTypeKeyword xml, SqlDataTypeSize length = default(SqlDataTypeSize), TdInLineLength inLineLength = default(TdInLineLength))
        {
            return this.CreateXmlType(xml, Option.New<SqlDataTypeSize>(length), Option.New<TdInLineLength>(inLineLength));
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdXmlType CreateXmlType(TdXmlOrXmlTypeKeyword xml, Option<SqlDataTypeSize> length, Option<TdInLineLength> inLineLength)
        {
            return new TdXmlType(xml, length, inLineLength);
        }
        
        /// <summary>
        /// AS followed by a comma-separated option list. A null list is replaced with
        /// Sequence&lt;TdOption, SqlComma&gt;.Empty, so the node never holds null there, and the AS
        /// keyword is emitted even when the list is empty.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdAsProfileOptions AsProfileOptions(Sequence<TdOption, SqlComma> createOptions = default(Sequence<TdOption, SqlComma>), Comments comments = default(Comments))
        {
            return this.CreateAsProfileOptions(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), ((createOptions is null) 
                        ? Sequence<TdOption, SqlComma>.Empty
                        : createOptions));
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdAsProfileOptions CreateAsProfileOptions(SqlKeyword aas, Sequence<TdOption, SqlComma> createOptions)
        {
            return new TdAsProfileOptions(aas, createOptions);
        }
        
        /// <summary>
        /// COLLATION = value. The equal operator is created here, while the collation value arrives
        /// as a keyword node from the caller.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdCollation Collation(TdCollationValueKeyword collationSequence, Comments comments = default(Comments))
        {
            return this.CreateCollation(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Collation, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), collationSequence);
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdCollation CreateCollation(SqlKeyword collation, SqlOperator equal, TdCollationValueKeyword collationSequence)
        {
            return new TdCollation(collation, equal, collationSequence);
        }
        
        /// <summary>
        /// CONSTRAINT = comma-separated expressions. As in AsProfileOptions, a null list becomes
        /// the empty sequence, and the keyword and equal sign are still emitted in that case.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdConstraint Constraint(Sequence<SqlExpr, SqlComma> constraintExpression = default(Sequence<SqlExpr, SqlComma>), Comments comments = default(Comments))
        {
            return this.CreateConstraint(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Constraint, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), ((constraintExpression is null) 
                        ? Sequence<SqlExpr, SqlComma>.Empty
                        : constraintExpression));
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdConstraint CreateConstraint(SqlKeyword constraint, SqlOperator equal, Sequence<SqlExpr, SqlComma> constraintExpression)
        {
            return new TdConstraint(constraint, equal, constraintExpression);
        }
        
        /// <summary>
        /// COST PROFILE = expression. Three tokens are created (two keywords and the equal
        /// operator), all with the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdCostProfile CostProfile(SqlExpr expression, Comments comments = default(Comments))
        {
            return this.CreateCostProfile(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cost, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Profile, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), expression);
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdCostProfile CreateCostProfile(SqlKeyword cost, SqlKeyword profile, SqlOperator equal, SqlExpr expression)
        {
            return new TdCostProfile(cost, profile, equal, expression);
        }
        
        /// <summary>
        /// CREATE PROFILE name, with an optional AS clause wrapped by Option.New. The AS clause can
        /// be built with AsProfileOptions.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdCreateProfile CreateProfile(SqlName name, TdAsProfileOptions createProfileAs = default(TdAsProfileOptions), Comments comments = default(Comments))
        {
            return this.CreateCreateProfile(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Profile, comments), name, Option.New<TdAsProfileOptions>(createProfileAs));
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdCreateProfile CreateCreateProfile(SqlKeyword create, SqlKeyword profile, SqlName name, Option<TdAsProfileOptions> createProfileAs)
        {
            return new TdCreateProfile(create, profile, name, createProfileAs);
        }
        
        /// <summary>
        /// Always emits CREATE EXTERNAL ROLE: here the EXTERNAL keyword is not optional, unlike in
        /// DropRole. The role options are a Sequence with no separator type, unlike the
        /// comma-separated lists here, and a null value becomes the empty sequence.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdCreateRole CreateRole(SqlName roleName, Sequence<ISqlCreateRoleOption> options = default(Sequence<ISqlCreateRoleOption>), Comments comments = default(Comments))
        {
            return this.CreateCreateRole(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.External, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Role, comments), roleName, ((options is null) 
                        ? Sequence<ISqlCreateRoleOption>.Empty
                        : options));
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdCreateRole CreateCreateRole(SqlKeyword create, SqlKeyword external, SqlKeyword role, SqlName roleName, Sequence<ISqlCreateRoleOption> options)
        {
            return new TdCreateRole(create, external, role, roleName, options);
        }
        
        /// <summary>
        /// Builds CREATE USER, in which the permanent and password parts are required. Each of the
        /// three comma flags is resolved the same way: an explicit true or false wins, and null
        /// falls back to the matching default field. True creates a comma punctuator and false
        /// leaves the Option empty. For example, comma1 = null with createUserComma1DefaultValue
        /// false gives no comma between the password and the first options.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdCreateUser CreateUser(SqlName userName, TdPermanent permanent, TdPassword password, TdFromDatabase fromDatabase = default(TdFromDatabase), bool? comma = null, bool? comma1 = null, TdCreateUserFirstOptions firstOptions = default(TdCreateUserFirstOptions), bool? comma2 = null, TdCreateUserLastOptions lastOptions = default(TdCreateUserLastOptions), Comments comments = default(Comments))
        {
            Option<SqlPunctuator> tempVar_comma;
            // Because of ??, a null comma defers to createUserCommaDefaultValue, and true or false
            // overrides it.
            if ((comma ?? this.createUserCommaDefaultValue))
            {
                tempVar_comma = SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments);
            }
            else
            {
                tempVar_comma = Option<SqlPunctuator>.Empty;
            }
            Option<SqlPunctuator> tempVar_comma1;
            if ((comma1 ?? this.createUserComma1DefaultValue))
            {
                tempVar_comma1 = SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments);
            }
            else
            {
                tempVar_comma1 = Option<SqlPunctuator>.Empty;
            }
            Option<SqlPunctuator> tempVar_comma2;
            if ((comma2 ?? this.createUserComma2DefaultValue))
            {
                tempVar_comma2 = SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments);
            }
            else
            {
                tempVar_comma2 = Option<SqlPunctuator>.Empty;
            }
            // Final node order is CREATE, USER, name, optional FROM database, AS, permanent,
            // comma, password, comma1, first options, comma2, last options. The AS keyword is
            // always emitted, and fromDatabase, firstOptions and lastOptions are wrapped with
            // Option.New.
            return this.CreateCreateUser(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.User, comments), userName, Option.New<TdFromDatabase>(fromDatabase), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), permanent, tempVar_comma, password, tempVar_comma1, Option.New<TdCreateUserFirstOptions>(firstOptions), tempVar_comma2, Option.New<TdCreateUserLastOptions>(lastOptions));
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdCreateUser CreateCreateUser(SqlKeyword create, SqlKeyword user, SqlName userName, Option<TdFromDatabase> fromDatabase, SqlKeyword aas, TdPermanent permanent, Option<SqlPunctuator> comma, TdPassword password, Option<SqlPunctuator> comma1, Option<TdCreateUserFirstOptions> firstOptions, Option<SqlPunctuator> comma2, Option<TdCreateUserLastOptions> lastOptions)
        {
            return new TdCreateUser(create, user, userName, fromDatabase, aas, permanent, comma, password, comma1, firstOptions, comma2, lastOptions);
        }
        
        /// <summary>
        /// A null option list becomes the empty sequence before the internal builder runs, so the
        /// IsEmpty read there always has a sequence when called through this method.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdCreateUserFirstOptions CreateUserFirstOptions(Sequence<TdOption, SqlComma> createUserFirstOptions = default(Sequence<TdOption, SqlComma>))
        {
            return this.CreateCreateUserFirstOptions(((createUserFirstOptions is null) 
                        ? Sequence<TdOption, SqlComma>.Empty
                        : createUserFirstOptions));
        }
        
        /// <summary>
        /// Expects a non-null sequence, since it reads IsEmpty on it before choosing a constructor.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal TdCreateUserFirstOptions CreateCreateUserFirstOptions(Sequence<TdOption, SqlComma> createUserFirstOptions)
        {
            // An empty list goes to the constructor overload that also takes a LocationInfo by
            // reference; a non-empty list uses the one-argument constructor.
            if ((createUserFirstOptions.IsEmpty && createUserFirstOptions.IsEmpty))
            {
                // The overload takes its LocationInfo by ref, which needs a variable, so a default
                // value is stored in a local first.
                LocationInfo tempVar_data = default(LocationInfo);
                return new TdCreateUserFirstOptions(createUserFirstOptions, ref tempVar_data);
            }
            return new TdCreateUserFirstOptions(createUserFirstOptions);
        }
        
        /// <summary>
        /// Same handling as CreateUserFirstOptions: a null list is turned into the empty sequence
        /// before the internal builder runs.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdCreateUserLastOptions CreateUserLastOptions(Sequence<TdOption, SqlComma> createUserLastOptions = default(Sequence<TdOption, SqlComma>))
        {
            return this.CreateCreateUserLastOptions(((createUserLastOptions is null) 
                        ? Sequence<TdOption, SqlComma>.Empty
                        : createUserLastOptions));
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdCreateUserLastOptions CreateCreateUserLastOptions(Sequence<TdOption, SqlComma> createUserLastOptions)
        {
            // Same rule as for first options: an empty list uses the overload with a default
            // LocationInfo, and any other list uses the plain constructor.
            if ((createUserLastOptions.IsEmpty && createUserLastOptions.IsEmpty))
            {
                LocationInfo tempVar_data = default(LocationInfo);
                return new TdCreateUserLastOptions(createUserLastOptions, ref tempVar_data);
            }
            return new TdCreateUserLastOptions(createUserLastOptions);
        }
        
        /// <summary>
        /// DATEFORM = value. DATEFORM is a dialect keyword from Instance, = is an ANSI operator,
        /// and the value keyword comes from the caller.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdDateform Dateform(TdDateformKeyword dateformKeyword, Comments comments = default(Comments))
        {
            return this.CreateDateform(Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Dateform, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), dateformKeyword);
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdDateform CreateDateform(TdKeyword dateform, SqlOperator equal, TdDateformKeyword dateformKeyword)
        {
            return new TdDateform(dateform, equal, dateformKeyword);
        }
        
        /// <summary>
        /// Optional NOT before DBA. not = true emits NOT, false omits it, and null defers to
        /// dbaNotDefaultValue. The DBA keyword itself is always emitted.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdDba Dba(bool? not = default(bool?), Comments comments = default(Comments))
        {
            Option<SqlKeyword> tempVar_not;
            if ((not ?? this.dbaNotDefaultValue))
            {
                tempVar_not = SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments);
            }
            else
            {
                tempVar_not = Option<SqlKeyword>.Empty;
            }
            return this.CreateDba(tempVar_not, Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Dba, comments));
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdDba CreateDba(Option<SqlKeyword> not, TdKeyword dba)
        {
            return new TdDba(not, dba);
        }
        
        /// <summary>
        /// Only DEFAULT is created here. The rest of the phrase comes from the character data type
        /// node the caller passes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdDefaultCharacterSet DefaultCharacterSet(TdAbstractCharacterDataType charaterSetPhrase, Comments comments = default(Comments))
        {
            return this.CreateDefaultCharacterSet(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments), charaterSetPhrase);
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdDefaultCharacterSet CreateDefaultCharacterSet(SqlKeyword @default, TdAbstractCharacterDataType charaterSetPhrase)
        {
            return new TdDefaultCharacterSet(@default, charaterSetPhrase);
        }
        
        /// <summary>
        /// DEFAULT DATABASE = expression, with both keywords and the operator created here.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdDefaultDatabase DefaultDatabase(SqlExpr expression, Comments comments = default(Comments))
        {
            return this.CreateDefaultDatabase(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Database, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), expression);
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdDefaultDatabase CreateDefaultDatabase(SqlKeyword @default, SqlKeyword database, SqlOperator equal, SqlExpr expression)
        {
            return new TdDefaultDatabase(@default, database, equal, expression);
        }
        
        /// <summary>
        /// DEFAULT ROLE = value. The value node is built by the caller; three tokens are created
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdDefaultRole DefaultRole(TdDefaultRoleValue defaultRoleValue, Comments comments = default(Comments))
        {
            return this.CreateDefaultRole(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Role, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), defaultRoleValue);
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdDefaultRole CreateDefaultRole(SqlKeyword @default, SqlKeyword role, SqlOperator equal, TdDefaultRoleValue defaultRoleValue)
        {
            return new TdDefaultRole(@default, role, equal, defaultRoleValue);
        }
        
        /// <summary>
        /// Wraps a role value keyword in a default-role value node; no tokens are created and no
        /// comments are taken.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdDefaultRoleKeywordValue DefaultRoleKeywordValue(TdSetRoleValuesKeyword roleValues)
        {
            return this.CreateDefaultRoleKeywordValue(roleValues);
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdDefaultRoleKeywordValue CreateDefaultRoleKeywordValue(TdSetRoleValuesKeyword roleValues)
        {
            return new TdDefaultRoleKeywordValue(roleValues);
        }
        
        /// <summary>
        /// DROP PROFILE name, built from two ANSI keywords and the given name.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdDropProfile DropProfile(SqlName name, Comments comments = default(Comments))
        {
            return this.CreateDropProfile(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Profile, comments), name);
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdDropProfile CreateDropProfile(SqlKeyword drop, SqlKeyword profile, SqlName name)
        {
            return new TdDropProfile(drop, profile, name);
        }
        
        /// <summary>
        /// DROP [EXTERNAL] ROLE name. The external flag follows the same nullable rule as the other
        /// flags and falls back to dropRoleExternalDefaultValue. For example, DropRole(name) with
        /// that field false yields DROP ROLE name.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdDropRole DropRole(SqlName name, bool? external = null, Comments comments = default(Comments))
        {
            Option<SqlKeyword> tempVar_external;
            if ((external ?? this.dropRoleExternalDefaultValue))
            {
                tempVar_external = SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.External, comments);
            }
            else
            {
                tempVar_external = Option<SqlKeyword>.Empty;
            }
            return this.CreateDropRole(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), tempVar_external, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Role, comments), name);
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdDropRole CreateDropRole(SqlKeyword drop, Option<SqlKeyword> external, SqlKeyword role, SqlName name)
        {
            return new TdDropRole(drop, external, role, name);
        }
        
        /// <summary>
        /// DROP USER name, using the same ANSI DROP and USER keywords that DropProfile and
        /// CreateUser create.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdDropUser DropUser(SqlName name, Comments comments = default(Comments))
        {
            return this.CreateDropUser(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.User, comments), name);
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdDropUser CreateDropUser(SqlKeyword drop, SqlKeyword user, SqlName name)
        {
            return new TdDropUser(drop, user, name);
        }
    }
}
