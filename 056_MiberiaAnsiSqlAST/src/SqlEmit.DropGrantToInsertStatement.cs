/*
 * Builds SQL syntax-tree nodes for grant privileges, grouping sets, hierarchical query clauses, IF
 * branches and INSERT statements, as part of the SqlEmit partial class. Each public method makes
 * its own fixed keyword and punctuator tokens through Instance.Keyword and Instance.Punctuator,
 * and passes its single comments argument to every token it creates. Omitted sequences become
 * empty sequences, optional child nodes are wrapped with Option.New, and boolean flags pick
 * between a token and Option.Empty. The parts then go to a matching internal Create method, which
 * calls the node constructor with them in the order the tokens are written.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using System.Linq;

namespace Miberia.AnsiSql.AST 
{
    public partial class SqlEmit : Zenletia.Common.AST.Emit
    {
        /// <summary>
        /// Builds a DROP privilege that holds only the keyword. The DROP forms that follow add the
        /// object kind as a second keyword. ExcludeFromCodeCoverage keeps each of these builders
        /// out of code coverage results.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlDropGrant DropGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateDropGrant(
                Instance.Keyword(AST.Keyword.Drop, comments));
        }

        
        /// <summary>
        /// Takes a keyword that already exists, so a caller holding its own token, with its own
        /// comments, can build the node without the public wrapper making a fresh keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        internal SqlDropGrant CreateDropGrant(
            SqlKeyword drop)
        {
            var node = new SqlDropGrant(
                drop);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Produces DROP then PROCEDURE. Each keyword comes from a separate Instance.Keyword call,
        /// and both calls get the same comments value.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlDropProcedureGrant DropProcedureGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            // The argument order here must match the parameter order of CreateDropProcedureGrant,
            // which is the order the two keywords appear in the node.
            return CreateDropProcedureGrant(
                Instance.Keyword(AST.Keyword.Drop, comments),
                Instance.Keyword(AST.Keyword.Procedure, comments));
        }

        
        /// <summary>
        /// Stores both keywords unchanged. Nothing checks that they really are DROP and PROCEDURE,
        /// so a caller of this internal method has to pass the right ones.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        internal SqlDropProcedureGrant CreateDropProcedureGrant(
            SqlKeyword drop, 
            SqlKeyword procedure)
        {
            var node = new SqlDropProcedureGrant(
                drop, 
                procedure);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Produces DROP then PROFILE, built the same way as the other two-keyword DROP privileges.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlDropProfileGrant DropProfileGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateDropProfileGrant(
                Instance.Keyword(AST.Keyword.Drop, comments),
                Instance.Keyword(AST.Keyword.Profile, comments));
        }

        
        /// <summary>
        /// Like the other internal DROP creators, it only forwards both tokens to the node
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        internal SqlDropProfileGrant CreateDropProfileGrant(
            SqlKeyword drop, 
            SqlKeyword profile)
        {
            var node = new SqlDropProfileGrant(
                drop, 
                profile);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Produces DROP then ROLE. The shared comments value is given to both keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlDropRoleGrant DropRoleGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateDropRoleGrant(
                Instance.Keyword(AST.Keyword.Drop, comments),
                Instance.Keyword(AST.Keyword.Role, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlDropRoleGrant CreateDropRoleGrant(
            SqlKeyword drop, 
            SqlKeyword role)
        {
            var node = new SqlDropRoleGrant(
                drop, 
                role);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Produces DROP then TABLE.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlDropTableGrant DropTableGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateDropTableGrant(
                Instance.Keyword(AST.Keyword.Drop, comments),
                Instance.Keyword(AST.Keyword.Table, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlDropTableGrant CreateDropTableGrant(
            SqlKeyword drop, 
            SqlKeyword table)
        {
            var node = new SqlDropTableGrant(
                drop, 
                table);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Produces DROP then TRIGGER.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlDropTriggerGrant DropTriggerGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateDropTriggerGrant(
                Instance.Keyword(AST.Keyword.Drop, comments),
                Instance.Keyword(AST.Keyword.Trigger, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlDropTriggerGrant CreateDropTriggerGrant(
            SqlKeyword drop, 
            SqlKeyword trigger)
        {
            var node = new SqlDropTriggerGrant(
                drop, 
                trigger);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Produces DROP then USER.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlDropUserGrant DropUserGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateDropUserGrant(
                Instance.Keyword(AST.Keyword.Drop, comments),
                Instance.Keyword(AST.Keyword.User, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlDropUserGrant CreateDropUserGrant(
            SqlKeyword drop, 
            SqlKeyword user)
        {
            var node = new SqlDropUserGrant(
                drop, 
                user);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Produces DROP then VIEW.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlDropViewGrant DropViewGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateDropViewGrant(
                Instance.Keyword(AST.Keyword.Drop, comments),
                Instance.Keyword(AST.Keyword.View, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlDropViewGrant CreateDropViewGrant(
            SqlKeyword drop, 
            SqlKeyword view)
        {
            var node = new SqlDropViewGrant(
                drop, 
                view);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Produces EXECUTE then FUNCTION, the function counterpart of ExecuteProcedureGrant.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlExecuteFunctionGrant ExecuteFunctionGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateExecuteFunctionGrant(
                Instance.Keyword(AST.Keyword.Execute, comments),
                Instance.Keyword(AST.Keyword.Function, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlExecuteFunctionGrant CreateExecuteFunctionGrant(
            SqlKeyword execute, 
            SqlKeyword function)
        {
            var node = new SqlExecuteFunctionGrant(
                execute, 
                function);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Holds EXECUTE alone, unlike ExecuteFunctionGrant and ExecuteProcedureGrant, which each
        /// add a second keyword naming the object kind.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlExecuteGrant ExecuteGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateExecuteGrant(
                Instance.Keyword(AST.Keyword.Execute, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlExecuteGrant CreateExecuteGrant(
            SqlKeyword execute)
        {
            var node = new SqlExecuteGrant(
                execute);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Produces EXECUTE then PROCEDURE.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlExecuteProcedureGrant ExecuteProcedureGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateExecuteProcedureGrant(
                Instance.Keyword(AST.Keyword.Execute, comments),
                Instance.Keyword(AST.Keyword.Procedure, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlExecuteProcedureGrant CreateExecuteProcedureGrant(
            SqlKeyword execute, 
            SqlKeyword procedure)
        {
            var node = new SqlExecuteProcedureGrant(
                execute, 
                procedure);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Builds an optional parenthesised name list for a privilege. The lpar and rpar flags are
        /// tri-state: true adds the bracket, false leaves it out, and null defers to the class
        /// fields grantedNamesLparDefaultValue and grantedNamesRparDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlGrantedNames GrantedNames(
            bool? lpar = default, 
            SqlNameList nameList = default, 
            bool? rpar = default, 
            Zenletia.Common.AST.Comments comments = default)
        {
            // Example: with lpar true, the Lpar punctuator is cast to Option<SqlPunctuator>; with
            // lpar false, Option.Empty is used. The cast gives both branches of the conditional
            // the same type. A null nameList is replaced by Instance.NameList().
            return CreateGrantedNames(
                ((lpar ?? grantedNamesLparDefaultValue) ? (Zenletia.Common.AST.Option<SqlPunctuator>)Instance.Punctuator(AST.Punctuator.Lpar, comments) : Zenletia.Common.AST.Option<SqlPunctuator>.Empty), 
                nameList ?? Instance.NameList(), 
                ((rpar ?? grantedNamesRparDefaultValue) ? (Zenletia.Common.AST.Option<SqlPunctuator>)Instance.Punctuator(AST.Punctuator.Rpar, comments) : Zenletia.Common.AST.Option<SqlPunctuator>.Empty));
        }

        
        /// <summary>
        /// Chooses between two constructors, depending on whether the node would hold any token.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        internal SqlGrantedNames CreateGrantedNames(
            Option<SqlPunctuator> lpar, 
            SqlNameList nameList, 
            Option<SqlPunctuator> rpar)
        {
            // The node counts as empty only when neither bracket is present and the list's
            // GetStart() returns null. A single bracket or a first name is enough to take the
            // normal path.
            if (!(lpar.HasValue || nameList.GetStart() != null || rpar.HasValue))
            {
                // Example: GrantedNames(false, list, false), where list.GetStart() is null,
                // reaches this branch. The node is then built with a default LocationInfo passed
                // by ref, instead of through the plain constructor.
                Zenletia.Common.AST.LocationInfo locationInfo = default;
                return new SqlGrantedNames(
                    lpar,
                    nameList,
                    rpar,
                    ref locationInfo);
            }
                
            // At least one token exists here, so the ordinary constructor is used.
            var node = new SqlGrantedNames(
                lpar, 
                nameList, 
                rpar);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Pairs any ISqlGrant node, such as one from SelectGrant or DropTableGrant, with an
        /// optional SqlGrantedNames list. The names argument is null when omitted.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlGrantedPrivilege GrantedPrivilege(
            ISqlGrant grantedPrivilege, 
            SqlGrantedNames names = default)
        {
            // Wraps names with Option.New rather than passing it directly, because the Create
            // method and the node take Option<SqlGrantedNames>.
            return CreateGrantedPrivilege(
                grantedPrivilege, 
                Option.New(names));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlGrantedPrivilege CreateGrantedPrivilege(
            ISqlGrant grantedPrivilege, 
            Option<SqlGrantedNames> names)
        {
            var node = new SqlGrantedPrivilege(
                grantedPrivilege, 
                names);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Produces the GRANT keyword used as a privilege in its own right.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlGrantGrant GrantGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateGrantGrant(
                Instance.Keyword(AST.Keyword.Grant, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlGrantGrant CreateGrantGrant(
            SqlKeyword grant)
        {
            var node = new SqlGrantGrant(
                grant);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Produces INDEX as a privilege.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlIndexGrant IndexGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateIndexGrant(
                Instance.Keyword(AST.Keyword.Index, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlIndexGrant CreateIndexGrant(
            SqlKeyword index)
        {
            var node = new SqlIndexGrant(
                index);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Produces INSERT as a privilege. InsertStartKeyword below uses the same keyword but
        /// returns a different node type, so the two cannot be swapped.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlInsertGrant InsertGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateInsertGrant(
                Instance.Keyword(AST.Keyword.Insert, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlInsertGrant CreateInsertGrant(
            SqlKeyword insert)
        {
            var node = new SqlInsertGrant(
                insert);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Produces two keywords, TRUNCATE then TABLE, even though the method name mentions only
        /// truncate.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlTruncateGrant TruncateGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateTruncateGrant(
                Instance.Keyword(AST.Keyword.Truncate, comments),
                Instance.Keyword(AST.Keyword.Table, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlTruncateGrant CreateTruncateGrant(
            SqlKeyword truncate, 
            SqlKeyword table)
        {
            var node = new SqlTruncateGrant(
                truncate, 
                table);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Holds PROCEDURE alone. DropProcedureGrant and ExecuteProcedureGrant put a verb keyword
        /// in front of it.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlProcedureGrant ProcedureGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateProcedureGrant(
                Instance.Keyword(AST.Keyword.Procedure, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlProcedureGrant CreateProcedureGrant(
            SqlKeyword procedure)
        {
            var node = new SqlProcedureGrant(
                procedure);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Produces REFERENCES as a privilege.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlReferencesGrant ReferencesGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateReferencesGrant(
                Instance.Keyword(AST.Keyword.References, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlReferencesGrant CreateReferencesGrant(
            SqlKeyword references)
        {
            var node = new SqlReferencesGrant(
                references);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Produces SELECT as a privilege.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlSelectGrant SelectGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateSelectGrant(
                Instance.Keyword(AST.Keyword.Select, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlSelectGrant CreateSelectGrant(
            SqlKeyword select)
        {
            var node = new SqlSelectGrant(
                select);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Holds TABLE alone, unlike DropTableGrant and TruncateGrant, which add a leading keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlTableGrant TableGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateTableGrant(
                Instance.Keyword(AST.Keyword.Table, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlTableGrant CreateTableGrant(
            SqlKeyword table)
        {
            var node = new SqlTableGrant(
                table);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Produces TRIGGER as a privilege.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlTriggerGrant TriggerGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateTriggerGrant(
                Instance.Keyword(AST.Keyword.Trigger, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlTriggerGrant CreateTriggerGrant(
            SqlKeyword trigger)
        {
            var node = new SqlTriggerGrant(
                trigger);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Produces UPDATE as a privilege.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlUpdateGrant UpdateGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateUpdateGrant(
                Instance.Keyword(AST.Keyword.Update, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlUpdateGrant CreateUpdateGrant(
            SqlKeyword update)
        {
            var node = new SqlUpdateGrant(
                update);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Produces USER as a privilege.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlUserGrant UserGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateUserGrant(
                Instance.Keyword(AST.Keyword.User, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlUserGrant CreateUserGrant(
            SqlKeyword user)
        {
            var node = new SqlUserGrant(
                user);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Produces VIEW as a privilege.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlViewGrant ViewGrant(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateViewGrant(
                Instance.Keyword(AST.Keyword.View, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlViewGrant CreateViewGrant(
            SqlKeyword view)
        {
            var node = new SqlViewGrant(
                view);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Builds the grouping set written as "()". Both punctuators are always created and nothing
        /// sits between them.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlEmptyGroupingSet EmptyGroupingSet(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateEmptyGroupingSet(
                Instance.Punctuator(AST.Punctuator.Lpar, comments),
                Instance.Punctuator(AST.Punctuator.Rpar, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlEmptyGroupingSet CreateEmptyGroupingSet(
            SqlPunctuator lpar, 
            SqlPunctuator rpar)
        {
            var node = new SqlEmptyGroupingSet(
                lpar, 
                rpar);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Wraps a single expression as a grouping element without adding any tokens. The expr
        /// argument has no default and is passed through as given.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlGroupingExpr GroupingExpr(
            SqlExpr expr)
        {
            return CreateGroupingExpr(
                expr);
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlGroupingExpr CreateGroupingExpr(
            SqlExpr expr)
        {
            var node = new SqlGroupingExpr(
                expr);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Builds GROUPING SETS ( list ), with the elements separated by SqlComma tokens. If
        /// groupingList is null it becomes Sequence.Empty, and the keywords and both brackets are
        /// still emitted, which gives "GROUPING SETS ()".
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlGroupingSets GroupingSets(
            Sequence<SqlGroupingElement, SqlComma> groupingList = default, 
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateGroupingSets(
                Instance.Keyword(AST.Keyword.Grouping, comments),
                Instance.Keyword(AST.Keyword.Sets, comments),
                Instance.Punctuator(AST.Punctuator.Lpar, comments),
                groupingList ?? Sequence<SqlGroupingElement, SqlComma>.Empty,
                Instance.Punctuator(AST.Punctuator.Rpar, comments));
        }

        
        /// <summary>
        /// The five parameters follow the written order: GROUPING, SETS, left bracket, element
        /// list, right bracket.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        internal SqlGroupingSets CreateGroupingSets(
            SqlKeyword grouping, 
            SqlKeyword sets, 
            SqlPunctuator lpar, 
            Sequence<SqlGroupingElement, SqlComma> groupingList, 
            SqlPunctuator rpar)
        {
            var node = new SqlGroupingSets(
                grouping, 
                sets, 
                lpar, 
                groupingList, 
                rpar);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Builds CONNECT BY followed by the condition. Unlike the list arguments, condition is not
        /// replaced when null.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlConnectBy ConnectBy(
            SqlExpr condition, 
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateConnectBy(
                Instance.Keyword(AST.Keyword.Connect, comments),
                Instance.Keyword(AST.Keyword.By, comments),
                condition);
        }

        
        /// <summary>
        /// Stores CONNECT, BY and the condition in that order.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        internal SqlConnectBy CreateConnectBy(
            SqlKeyword connect, 
            SqlKeyword by, 
            SqlExpr condition)
        {
            var node = new SqlConnectBy(
                connect, 
                by, 
                condition);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Gathers the clause items in a sequence. When items is omitted it becomes Sequence.Empty,
        /// so the Create method never receives null from this path.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlHierarchicalQueryClause HierarchicalQueryClause(
            Sequence<SqlHierarchicalQueryClauseItem> items = default)
        {
            return CreateHierarchicalQueryClause(
                items ?? Sequence<SqlHierarchicalQueryClauseItem>.Empty);
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlHierarchicalQueryClause CreateHierarchicalQueryClause(
            Sequence<SqlHierarchicalQueryClauseItem> items)
        {
            // An empty item list means the node has no token, so, as in CreateGrantedNames, it is
            // built with a default LocationInfo passed by ref.
            if (items.IsEmpty)
            {
                Zenletia.Common.AST.LocationInfo locationInfo = default;
                return new SqlHierarchicalQueryClause(
                    items,
                    ref locationInfo);
            }
                
            // With at least one item, the plain constructor is used.
            var node = new SqlHierarchicalQueryClause(
                items);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Builds START WITH followed by the condition. The first keyword comes from
        /// AST.Keyword.Startt.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlStartWith StartWith(
            SqlExpr condition, 
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateStartWith(
                Instance.Keyword(AST.Keyword.Startt, comments),
                Instance.Keyword(AST.Keyword.With, comments),
                condition);
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlStartWith CreateStartWith(
            SqlKeyword startt, 
            SqlKeyword with, 
            SqlExpr condition)
        {
            var node = new SqlStartWith(
                startt, 
                with, 
                condition);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Builds an IF branch of a keyword, a condition, statements, else-if branches and an
        /// optional ELSE. Unlike IfStatement, it adds no THEN and no closing END IF.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlBaseIf BaseIf(
            SqlExpr conditionalExpression, 
            Sequence<ISqlStatement> statements = default, 
            Sequence<SqlElseIf> elseIf = default, 
            SqlElse @else = default, 
            Zenletia.Common.AST.Comments comments = default)
        {
            // A null statements or elseIf becomes an empty sequence, and @else is wrapped with
            // Option.New, so a missing ELSE turns into an Option.
            return CreateBaseIf(
                Instance.Keyword(AST.Keyword.If, comments),
                conditionalExpression,
                statements ?? Sequence<ISqlStatement>.Empty,
                elseIf ?? Sequence<SqlElseIf>.Empty,
                Option.New(@else));
        }

        
        /// <summary>
        /// The parameter is named if_ because if is a reserved word in C#. else_ follows the same
        /// pattern.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        internal SqlBaseIf CreateBaseIf(
            SqlKeyword if_, 
            SqlExpr conditionalExpression, 
            Sequence<ISqlStatement> statements, 
            Sequence<SqlElseIf> elseIf, 
            Option<SqlElse> else_)
        {
            var node = new SqlBaseIf(
                if_, 
                conditionalExpression, 
                statements, 
                elseIf, 
                else_);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Builds ELSE followed by its statements. Omitted statements become an empty sequence,
        /// giving a bare ELSE.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlElse Else(
            Sequence<ISqlStatement> statements = default, 
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateElse(
                Instance.Keyword(AST.Keyword.Else, comments),
                statements ?? Sequence<ISqlStatement>.Empty);
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlElse CreateElse(
            SqlKeyword else_, 
            Sequence<ISqlStatement> statements)
        {
            var node = new SqlElse(
                else_, 
                statements);
            

            
            return node;
        }
        
        
        /// <summary>
        /// The opening token of the branch is passed in as an ISqlElseIfStart node rather than
        /// built here, so the caller decides which spelling starts the branch. The then flag works
        /// like the bracket flags in GrantedNames.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlElseIf ElseIf(
            ISqlElseIfStart elseIfStart, 
            SqlExpr conditionalExpression, 
            bool? then = default, 
            Sequence<ISqlStatement> statements = default, 
            Zenletia.Common.AST.Comments comments = default)
        {
            // A null then defers to elseIfThenDefaultValue. True wraps a THEN keyword in an
            // Option, and false gives Option.Empty.
            return CreateElseIf(
                elseIfStart,
                conditionalExpression,
                ((then ?? elseIfThenDefaultValue) ? (Zenletia.Common.AST.Option<SqlKeyword>)Instance.Keyword(AST.Keyword.Then, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty),
                statements ?? Sequence<ISqlStatement>.Empty);
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlElseIf CreateElseIf(
            ISqlElseIfStart elseIfStart, 
            SqlExpr conditionalExpression, 
            Option<SqlKeyword> then, 
            Sequence<ISqlStatement> statements)
        {
            var node = new SqlElseIf(
                elseIfStart, 
                conditionalExpression, 
                then, 
                statements);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Builds the else-if start from AST.Keyword.ElseIf.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlElseIfStartDefinition ElseIfStartDefinition(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateElseIfStartDefinition(
                Instance.Keyword(AST.Keyword.ElseIf, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlElseIfStartDefinition CreateElseIfStartDefinition(
            SqlKeyword elseIf)
        {
            var node = new SqlElseIfStartDefinition(
                elseIf);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Builds the else-if start from AST.Keyword.ElsIf, a different keyword from
        /// ElseIfStartDefinition with its own node type.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlElsIfStartDefinition ElsIfStartDefinition(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateElsIfStartDefinition(
                Instance.Keyword(AST.Keyword.ElsIf, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlElsIfStartDefinition CreateElsIfStartDefinition(
            SqlKeyword elsIf)
        {
            var node = new SqlElsIfStartDefinition(
                elsIf);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Builds the full IF statement: IF condition THEN statements, else-if branches, optional
        /// ELSE, END IF. It takes the same arguments as BaseIf.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlIfStatement IfStatement(
            SqlExpr conditionalExpression, 
            Sequence<ISqlStatement> statements = default, 
            Sequence<SqlElseIf> elseIf = default, 
            SqlElse @else = default, 
            Zenletia.Common.AST.Comments comments = default)
        {
            // Makes the opening IF and the closing IF with two separate Instance.Keyword calls, so
            // the node holds two keyword objects. Every keyword here, including THEN and End_,
            // gets the same comments value.
            return CreateIfStatement(
                Instance.Keyword(AST.Keyword.If, comments),
                conditionalExpression,
                Instance.Keyword(AST.Keyword.Then, comments),
                statements ?? Sequence<ISqlStatement>.Empty,
                elseIf ?? Sequence<SqlElseIf>.Empty,
                Option.New(@else),
                Instance.Keyword(AST.Keyword.End_, comments),
                Instance.Keyword(AST.Keyword.If, comments));
        }

        
        /// <summary>
        /// if2 is the IF that follows end_ at the close of the statement. It is kept apart from
        /// if_, the opening keyword, even though both are IF.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        internal SqlIfStatement CreateIfStatement(
            SqlKeyword if_, 
            SqlExpr conditionalExpression, 
            SqlKeyword then, 
            Sequence<ISqlStatement> statements, 
            Sequence<SqlElseIf> elseIf, 
            Option<SqlElse> else_, 
            SqlKeyword end_, 
            SqlKeyword if2)
        {
            var node = new SqlIfStatement(
                if_, 
                conditionalExpression, 
                then, 
                statements, 
                elseIf, 
                else_, 
                end_, 
                if2);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Builds a parenthesised, comma-separated column list. The brackets are always present, so
        /// an omitted list produces "()".
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlInsertColumnList InsertColumnList(
            Sequence<SqlExpr, SqlComma> columnList = default, 
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateInsertColumnList(
                Instance.Punctuator(AST.Punctuator.Lpar, comments),
                columnList ?? Sequence<SqlExpr, SqlComma>.Empty,
                Instance.Punctuator(AST.Punctuator.Rpar, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlInsertColumnList CreateInsertColumnList(
            SqlPunctuator lpar, 
            Sequence<SqlExpr, SqlComma> columnList, 
            SqlPunctuator rpar)
        {
            var node = new SqlInsertColumnList(
                lpar, 
                columnList, 
                rpar);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Builds the body of INSERT INTO. The into flag is tri-state, falling back to
        /// insertIntoBodyIntoDefaultValue when null, and insertBody is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlInsertIntoBody InsertIntoBody(
            SqlInsertionTarget insertionTarget, 
            bool? into = default, 
            SqlInsertIntoValues insertBody = default, 
            Zenletia.Common.AST.Comments comments = default)
        {
            // The public parameters put insertionTarget first, but the Create call puts the INTO
            // option first, matching the written order: INTO, target, values.
            return CreateInsertIntoBody(
                ((into ?? insertIntoBodyIntoDefaultValue) ? (Zenletia.Common.AST.Option<SqlKeyword>)Instance.Keyword(AST.Keyword.Into, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty),
                insertionTarget,
                Option.New(insertBody));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlInsertIntoBody CreateInsertIntoBody(
            Option<SqlKeyword> into, 
            SqlInsertionTarget insertionTarget, 
            Option<SqlInsertIntoValues> insertBody)
        {
            // insertBody reaches the node as an Option, so a body without values is allowed.
            var node = new SqlInsertIntoBody(
                into, 
                insertionTarget, 
                insertBody);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Wraps a SqlName as an insertion target without adding any tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlInsertionTargetName InsertionTargetName(
            SqlName insertionTarget)
        {
            return CreateInsertionTargetName(
                insertionTarget);
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlInsertionTargetName CreateInsertionTargetName(
            SqlName insertionTarget)
        {
            var node = new SqlInsertionTargetName(
                insertionTarget);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Produces INSERT as the start of an INSERT statement, a different node type from
        /// InsertGrant.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlInsertStartKeyword InsertStartKeyword(
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateInsertStartKeyword(
                Instance.Keyword(AST.Keyword.Insert, comments));
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlInsertStartKeyword CreateInsertStartKeyword(
            SqlKeyword insert)
        {
            var node = new SqlInsertStartKeyword(
                insert);
            

            
            return node;
        }
        
        
        /// <summary>
        /// Joins a statement start and a body that were built separately. No tokens are created
        /// here and no defaults are applied, so both arguments are stored as given.
        /// </summary>
        [ExcludeFromCodeCoverage]    
        public SqlInsertStatement InsertStatement(
            SqlInsertStatementStart insertStart, 
            SqlInsertStatementBody body)
        {
            return CreateInsertStatement(
                insertStart, 
                body);
        }

        
        [ExcludeFromCodeCoverage]    
        internal SqlInsertStatement CreateInsertStatement(
            SqlInsertStatementStart insertStart, 
            SqlInsertStatementBody body)
        {
            var node = new SqlInsertStatement(
                insertStart, 
                body);
            

            
            return node;
        }
    }
}
