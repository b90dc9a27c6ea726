/*
 * Builds T-SQL syntax-tree nodes for the WAITFOR time or delay, WITH CLEANUP, graph CONNECTION
 * constraints, DEFAULT … FOR, trigger clauses, atomic blocks, BEGIN DIALOG, BEGIN TRANSACTION and
 * CHANGETABLE(CHANGES …) arguments. Each public method creates the fixed keyword, punctuator and
 * operator tokens itself and fills in defaults for omitted arguments. ANSI tokens come from
 * SqlEmit.Instance and T-SQL-only keywords from this class's Instance. Each method then hands
 * every piece, in source order, to an internal Create* method that only calls the node
 * constructor. The one Comments argument is attached to every token a call creates, and nullable
 * bools fall back to class-level *DefaultValue fields.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	
	
	
	public partial class TSqlEmit : Emit
	{
		
		
	
	
	
	
	
		/// <summary>
		/// Passes both arguments straight through; no tokens are created here, so this method has
		/// no Comments parameter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlWaitForTimeOrDelay WaitForTimeOrDelay( TSqlTimeOrDelay timeOrDelay, SqlExpr expression )
        {
			return CreateWaitForTimeOrDelay( timeOrDelay, expression );
		}
		
		
		/// <summary>
		/// Internal constructors like this one receive fully built parts, so callers inside the
		/// assembly can supply tokens with their own comments or locations.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlWaitForTimeOrDelay CreateWaitForTimeOrDelay( TSqlTimeOrDelay timeOrDelay, SqlExpr expression )
        {
			return new TSqlWaitForTimeOrDelay( timeOrDelay, expression );
		}
	
	
		/// <summary>
		/// Creates only the WITH keyword, which takes the comments; the supplied name is placed
		/// after it unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlWithCleanupStatement WithCleanupStatement( SqlName keyword,
			                                                    Comments comments = default(Comments))
        {
			return CreateWithCleanupStatement( /*with*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments), keyword );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlWithCleanupStatement CreateWithCleanupStatement( SqlKeyword with, SqlName keyword )
        {
			return new TSqlWithCleanupStatement( with, keyword );
		}
	
	
		/// <summary>
		/// The TO keyword sits between the source and target node names, and the node stores the
		/// three parts in that order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlConnectionClause ConnectionClause(SqlName nodeSource, SqlName nodeTarget,
			                                            Comments comments = default(Comments))
        {
			return CreateConnectionClause( nodeSource, /*to*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.To, comments), nodeTarget );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlConnectionClause CreateConnectionClause( SqlName nodeSource, SqlKeyword to, SqlName nodeTarget )
        {
			return new TSqlConnectionClause( nodeSource, to, nodeTarget );
		}
	
	
		/// <summary>
		/// A null connection list becomes Sequence.Empty rather than null, and a null onDelete
		/// becomes an empty Option. For example, calling with no arguments yields CONNECTION, an
		/// opening and closing parenthesis with nothing between them, and no ON DELETE rule. Both
		/// parentheses and the keyword share the same comments value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlConnectionConstraint ConnectionConstraint(   Sequence<TSqlConnectionClause, SqlComma> connections = null,   SqlUpdateDeleteRule onDelete = null,				             Comments comments = default(Comments))
        {
			return CreateConnectionConstraint( /*connection*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Connection, comments), /*lpar*/SqlEmit.Instance.Punctuator( AnsiSql.AST.Punctuator.Lpar, comments ), connections == null ? Sequence<TSqlConnectionClause, SqlComma>.Empty : connections, /*rpar*/SqlEmit.Instance.Punctuator( AnsiSql.AST.Punctuator.Rpar, comments ), Option.New<SqlUpdateDeleteRule>(onDelete) );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlConnectionConstraint CreateConnectionConstraint( SqlKeyword connection, SqlPunctuator lpar, Sequence<TSqlConnectionClause, SqlComma> connections, SqlPunctuator rpar, Option<SqlUpdateDeleteRule> onDelete )
        {
			return new TSqlConnectionConstraint( connection, lpar, connections, rpar, onDelete );
		}
	
	
		/// <summary>
		/// The column name is required, but the default clause may be omitted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlDefaultConstraintDefinition DefaultConstraintDefinition(    SqlName columnName,    SqlDefaultClause defaultClause = null,				              Comments comments = default(Comments))
        {
			var clause = defaultClause;
			// When no clause is given, SqlEmit.Instance.DefaultClause() is called with no
			// arguments to produce one, so the node never holds a null clause.
			if (clause == null)
            {
				clause = /*defaultClause*/SqlEmit.Instance.DefaultClause();
			}
			// The clause comes first and FOR second, before the column name, matching the DEFAULT
			// … FOR column order of the constraint.
			return CreateDefaultConstraintDefinition( clause, /*for*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.For, comments), columnName );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlDefaultConstraintDefinition CreateDefaultConstraintDefinition( SqlDefaultClause defaultClause, SqlKeyword @for, SqlName columnName )
        {
			return new TSqlDefaultConstraintDefinition( defaultClause, @for, columnName );
		}
	
	
		/// <summary>
		/// Four keywords are created, CREATE, OR, ALTER and TRIGGER, each carrying the same
		/// comments value, followed by the trigger name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlCreateOrAlterTriggerStart CreateOrAlterTriggerStart(SqlName name,
			                                                             Comments comments = default(Comments))
        {
			return CreateCreateOrAlterTriggerStart( /*create*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Create, comments), /*or*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Or, comments), /*alter*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Alter, comments), /*trigger*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Trigger, comments), name );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlCreateOrAlterTriggerStart CreateCreateOrAlterTriggerStart( SqlKeyword create, SqlKeyword @or, SqlKeyword alter, SqlKeyword trigger, SqlName name )
        {
			return new TSqlCreateOrAlterTriggerStart( create, @or, alter, trigger, name );
		}
	
	
		/// <summary>
		/// The triggers argument is a Choice between a single keyword and a name sequence, and it
		/// is stored as given. Only the TRIGGER keyword is created here; the enable or disable
		/// keyword and the ON clause come from the caller.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlEnableDisableTriggerStatement EnableDisableTriggerStatement(  SqlEnableDisableKeyword actions,  Choice<SqlKeyword, TSqlNameSequence> triggers,  SqlBaseTriggerOnClause onClause,						    Comments comments = default(Comments))
        {
			return CreateEnableDisableTriggerStatement( actions, /*trigger*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Trigger, comments), triggers, onClause );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlEnableDisableTriggerStatement CreateEnableDisableTriggerStatement( SqlEnableDisableKeyword actions, SqlKeyword trigger, Choice<SqlKeyword, TSqlNameSequence> triggers, SqlBaseTriggerOnClause onClause )
        {
			return new TSqlEnableDisableTriggerStatement( actions, trigger, triggers, onClause );
		}
	
	
		/// <summary>
		/// Builds a node made of the lone FOR keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlForActionTime ForActionTime(Comments comments = default(Comments))
        {
			return CreateForActionTime( /*for*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.For, comments) );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlForActionTime CreateForActionTime( SqlKeyword @for )
        {
			return new TSqlForActionTime( @for );
		}
	
	
		/// <summary>
		/// Builds a node made of the lone LOGON keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlLogonTriggerClause LogonTriggerClause(Comments comments = default(Comments))
        {
			return CreateLogonTriggerClause( /*logon*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Logon, comments) );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlLogonTriggerClause CreateLogonTriggerClause( SqlKeyword logon )
        {
			return new TSqlLogonTriggerClause( logon );
		}
	
	
		/// <summary>
		/// No tokens are created here, so there is no Comments parameter; a null list is replaced
		/// by Sequence.Empty before the internal call.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlMultipleTriggerEvent MultipleTriggerEvent(  Sequence<SqlTriggerEvent, SqlComma> triggerEvents = null)
        {
			return CreateMultipleTriggerEvent( triggerEvents == null ? Sequence<SqlTriggerEvent, SqlComma>.Empty : triggerEvents );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlMultipleTriggerEvent CreateMultipleTriggerEvent( Sequence<SqlTriggerEvent, SqlComma> triggerEvents )
        {
			// An empty event list goes to the constructor overload that takes a LocationInfo by
			// reference, and a freshly constructed default location is supplied. A non-empty list
			// uses the plain constructor.
			if (triggerEvents.IsEmpty && triggerEvents.IsEmpty)
            {
				LocationInfo e = new LocationInfo();
				return new TSqlMultipleTriggerEvent( triggerEvents, ref e );
			}
			return new TSqlMultipleTriggerEvent( triggerEvents );
		}
	
	
		/// <summary>
		/// ON, ALL and SERVER are emitted in that fixed order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlTriggerOnAllServerClause TriggerOnAllServerClause(Comments comments = default(Comments))
        {
			return CreateTriggerOnAllServerClause( /*on*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.On, comments), /*all*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.All, comments), /*server*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Server, comments) );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlTriggerOnAllServerClause CreateTriggerOnAllServerClause( SqlKeyword on, SqlKeyword all, SqlKeyword server )
        {
			return new TSqlTriggerOnAllServerClause( on, all, server );
		}
	
	
		/// <summary>
		/// ON and DATABASE are emitted in that fixed order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlTriggerOnDatabaseClause TriggerOnDatabaseClause(Comments comments = default(Comments))
        {
			return CreateTriggerOnDatabaseClause( /*on*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.On, comments), /*database*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Database, comments) );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlTriggerOnDatabaseClause CreateTriggerOnDatabaseClause( SqlKeyword on, SqlKeyword database )
        {
			return new TSqlTriggerOnDatabaseClause( on, database );
		}
	
	
		/// <summary>
		/// This node mixes token kinds: WITH is an ANSI keyword from SqlEmit, while APPEND is a
		/// T-SQL keyword from this class's Instance. This is why the internal method's second
		/// parameter is a TSqlKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlWithAppend WithAppend(Comments comments = default(Comments))
        {
			return CreateWithAppend( /*with*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments), /*append*/Instance.Keyword(Ast.Keyword.Append, comments) );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlWithAppend CreateWithAppend( SqlKeyword with, TSqlKeyword append )
        {
			return new TSqlWithAppend( with, append );
		}
	
	
		/// <summary>
		/// The AS keyword comes from the Keyword.Aas member, and the data type follows it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlAsDataTypePostArgument AsDataTypePostArgument(SqlDataType type,
			                                                       Comments comments = default(Comments))
        {
			return CreateAsDataTypePostArgument( /*as*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Aas, comments), type );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlAsDataTypePostArgument CreateAsDataTypePostArgument( SqlKeyword aas, SqlDataType type )
        {
			return new TSqlAsDataTypePostArgument( aas, type );
		}
	
	
		/// <summary>
		/// The enum value is converted to a TSqlCompoundAssignmentOperator token through
		/// Instance.CompoundAssignmentOperator, which also receives the comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlAssignment Assignment( CompoundAssignmentOperator assign,
			                                Comments comments = default(Comments))
        {
			return CreateAssignment( Instance.CompoundAssignmentOperator(assign, comments) );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlAssignment CreateAssignment( TSqlCompoundAssignmentOperator assign )
        {
			return new TSqlAssignment( assign );
		}
	
	
		[ExcludeFromCodeCoverage]
		public TSqlAtomicBlock AtomicBlock(    bool? atomic = null,    TSqlAtomicBlockWith settings = null,				    Comments comments = default(Comments))
        {
			// The ATOMIC keyword is created only when atomic, or atomicBlockAtomicDefaultValue if
			// atomic is null, is true; otherwise it is Option.Empty. A null settings argument
			// becomes an empty Option.
			return CreateAtomicBlock( ( atomic ?? atomicBlockAtomicDefaultValue) ? /*atomic*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Atomic, comments) : Option<SqlKeyword>.Empty, Option.New<TSqlAtomicBlockWith>(settings) );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlAtomicBlock CreateAtomicBlock( Option<SqlKeyword> atomic, Option<TSqlAtomicBlockWith> settings )
        {
			// When both parts are absent the node has no children, so the LocationInfo overload is
			// used with a default-constructed location.
			if (!atomic.HasValue && !settings.HasValue)
            {
				LocationInfo e = new LocationInfo();
				return new TSqlAtomicBlock( atomic, settings, ref e );
			}
			return new TSqlAtomicBlock( atomic, settings );
		}
	
	
		[ExcludeFromCodeCoverage]
		public TSqlAtomicBlockWith AtomicBlockWith(        TSqlSessionSettings argumentList = null,		                     Comments comments = default(Comments))
        {
			// WITH is created up front, so the same comments value goes to the keyword whether or
			// not settings are supplied.
			var withKeyword = /*with*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments);
			var settings = argumentList;
			// A null argument list is replaced by an empty result of Instance.SessionSettings(),
			// so the WITH node always holds a settings object.
			if (argumentList == null)
            {
				settings = /*argumentList*/ Instance.SessionSettings();
			}
			return CreateAtomicBlockWith( withKeyword, settings );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlAtomicBlockWith CreateAtomicBlockWith( SqlKeyword with, TSqlSessionSettings argumentList )
        {
			return new TSqlAtomicBlockWith( with, argumentList );
		}
	
	
		[ExcludeFromCodeCoverage]
		public TSqlAtomicLanguageSetting AtomicLanguageSetting(Comments comments = default(Comments))
        {
			return CreateAtomicLanguageSetting( /*language*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Language, comments) );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlAtomicLanguageSetting CreateAtomicLanguageSetting( SqlKeyword language )
        {
			return new TSqlAtomicLanguageSetting( language );
		}
	
	
		/// <summary>
		/// AUTHORIZATION precedes the role name, and the name is passed through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlAuthorizationName AuthorizationName(    SqlName roleName,				     Comments comments = default(Comments))
        {
			return CreateAuthorizationName( /*authorization*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Authorization, comments), roleName );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlAuthorizationName CreateAuthorizationName( SqlKeyword authorization, SqlName roleName )
        {
			return new TSqlAuthorizationName( authorization, roleName );
		}
	
	
		[ExcludeFromCodeCoverage]
		public TSqlBeginDialogStatement BeginDialogStatement(   SqlName dialogHandle,
			                                                      SqlName serviceName,   TSqlBeginDialogToService toService,   bool? conversation = null,
			                                                      TSqlOnContract onContract = null,
			                                                      TSqlBeginDialogWith beginDialogWith = null,
			                                                        Comments comments = default(Comments))
        {
			// The parts go to the node in fixed order: BEGIN, DIALOG, optional CONVERSATION,
			// handle, FROM, SERVICE, service name, the TO SERVICE part, then optional ON CONTRACT
			// and WITH. CONVERSATION appears only when conversation, or
			// beginDialogStatementConversationDefaultValue, is true. The null contract and WITH
			// parts become empty Options.
			return CreateBeginDialogStatement( /*begin*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Begin, comments), /*dialog*/Instance.Keyword(Ast.Keyword.Dialog, comments), ( conversation ?? beginDialogStatementConversationDefaultValue ) ? /*conversation*/Instance.Keyword(Ast.Keyword.Conversation, comments) : Option<TSqlKeyword>.Empty, dialogHandle, /*from*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.From, comments), /*service*/Instance.Keyword(Ast.Keyword.Service, comments), serviceName, toService, Option.New<TSqlOnContract>(onContract), Option.New<TSqlBeginDialogWith>(beginDialogWith) );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlBeginDialogStatement CreateBeginDialogStatement( SqlKeyword begin, TSqlKeyword dialog, Option<TSqlKeyword> conversation, SqlName dialogHandle, SqlKeyword from, TSqlKeyword service, SqlName serviceName, TSqlBeginDialogToService toService, Option<TSqlOnContract> onContract, Option<TSqlBeginDialogWith> beginDialogWith )
        {
			return new TSqlBeginDialogStatement( begin, dialog, conversation, dialogHandle, from, service, serviceName, toService, onContract, beginDialogWith );
		}
	
	
		[ExcludeFromCodeCoverage]
		public TSqlBeginDialogToService BeginDialogToService(   SqlExpr firstLiteral,   bool? comma = null,
			                                                         SqlExpr secondLiteral = null,
			                                                           Comments comments = default(Comments))
        {
			// The comma and the second literal are independent. Passing comma: true with no second
			// literal yields a comma token and an empty literal Option, and omitting comma with a
			// second literal yields the reverse. The node does not tie the two together.
			return CreateBeginDialogToService( /*to*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.To, comments), /*service*/Instance.Keyword(Ast.Keyword.Service, comments), firstLiteral, ( comma ?? beginDialogToServiceCommaDefaultValue ) ? /*comma*/SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty, Option.New<SqlExpr>(secondLiteral) );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlBeginDialogToService CreateBeginDialogToService( SqlKeyword to, TSqlKeyword service, SqlExpr firstLiteral, Option<SqlPunctuator> comma, Option<SqlExpr> secondLiteral )
        {
			return new TSqlBeginDialogToService( to, service, firstLiteral, comma, secondLiteral );
		}
	
	
		[ExcludeFromCodeCoverage]
		public TSqlBeginDialogWith BeginDialogWith(        Sequence<TSqlBeginDialogWithElement> elements = null,		                Comments comments = default(Comments))
        {
			// A null element list becomes Sequence.Empty, so WITH can be emitted with no elements.
			return CreateBeginDialogWith( /*with*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments), elements == null ? Sequence<TSqlBeginDialogWithElement>.Empty : elements );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlBeginDialogWith CreateBeginDialogWith( SqlKeyword with, Sequence<TSqlBeginDialogWithElement> elements )
        {
			return new TSqlBeginDialogWith( with, elements );
		}
	
	
		[ExcludeFromCodeCoverage]
		public TSqlBeginDialogWithElement BeginDialogWithElement(   SqlName keyword,   Choice<SqlExpr, SqlOnOffKeyword> leftValue,   bool? comma = null,
			                                                           Comments comments = default(Comments))
        {
			// The optional comma is passed first, ahead of the keyword, the equals operator and
			// the value. The separator is therefore held as a leading part of each element, which
			// a caller sets on every element after the first.
			return CreateBeginDialogWithElement( ( comma ?? beginDialogWithElementCommaDefaultValue ) ? /*comma*/SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty, keyword, /*equal*/SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Equal, comments), leftValue );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlBeginDialogWithElement CreateBeginDialogWithElement( Option<SqlPunctuator> comma, SqlName keyword, SqlOperator equal, Choice<SqlExpr, SqlOnOffKeyword> leftValue )
        {
			return new TSqlBeginDialogWithElement( comma, keyword, equal, leftValue );
		}
	
	
		[ExcludeFromCodeCoverage]
		public TSqlBeginTransaction BeginTransaction(    bool? distributed = null,    SqlWorkTransactionKeyword transaction = null,    SqlName transactionName = null,    bool? with = null,    bool? mark = null,    SqlExpr description = null,				     Comments comments = default(Comments))
        {
			// Each optional keyword follows the same rule: the explicit bool wins, and null falls
			// back to its own default field. For example, distributed: true with mark left null
			// always includes DISTRIBUTED, while MARK depends on beginTransactionMarkDefaultValue.
			// WITH and MARK are decided separately from each other and from the description, which
			// is an Option of whatever expression was passed.
			return CreateBeginTransaction( /*begin*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Begin, comments), ( distributed ?? beginTransactionDistributedDefaultValue ) ? /*distributed*/Instance.Keyword(Ast.Keyword.Distributed, comments) : Option<TSqlKeyword>.Empty, Option.New<SqlWorkTransactionKeyword>(transaction), Option.New<SqlName>(transactionName), ( with ?? beginTransactionWithDefaultValue) ? /*with*/SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments) : Option<SqlKeyword>.Empty, ( mark ?? beginTransactionMarkDefaultValue ) ? /*mark*/Instance.Keyword(Ast.Keyword.Mark, comments) : Option<TSqlKeyword>.Empty, Option.New<SqlExpr>(description) );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlBeginTransaction CreateBeginTransaction( SqlKeyword begin, Option<TSqlKeyword> distributed, Option<SqlWorkTransactionKeyword> transaction, Option<SqlName> transactionName, Option<SqlKeyword> with, Option<TSqlKeyword> mark, Option<SqlExpr> description )
        {
			return new TSqlBeginTransaction( begin, distributed, transaction, transactionName, with, mark, description );
		}
	

		[ExcludeFromCodeCoverage]
		public TSqlChangeTableChangesArguments ChangeTableChangesArguments(SqlName tableName,
			                                                                 SqlExpr lastSyncVersion,
			                                                                   Comments comments = default(Comments))
        {
			// The comma between the table name and the last sync version is always created, since
			// both arguments are required. CHANGES is a T-SQL keyword from Instance, while the
			// comma is an ANSI punctuator from SqlEmit.
			return CreateChangeTableChangesArguments( /*changes*/Instance.Keyword(Ast.Keyword.Changes, comments), tableName, /*comma*/SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments), lastSyncVersion );
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TSqlChangeTableChangesArguments CreateChangeTableChangesArguments( TSqlKeyword changes, SqlName tableName, SqlPunctuator comma, SqlExpr lastSyncVersion )
        {
			return new TSqlChangeTableChangesArguments( changes, tableName, comma, lastSyncVersion );
		}
	}
}
