/*
 * Holds tables of element-parser delegates for the partial TSqlParser, one readonly array of
 * BaseParser.SequenceElementParser<T, TSqlParser> per kind of sequenced T-SQL construct. Each
 * delegate takes the parser and a token Fragment and forwards to one TSqlParser instance method,
 * such as Expression, Name, AtNameOrName or IndexColumnItem, and returns that method's AST node as
 * T. The parser comes in as an argument because instance field initializers cannot refer to this
 * or to instance members. Every array has a single delegate except extendedPropertyName and
 * atNameOrNames, which hold several in a fixed order. The arrays hold nothing but these delegates
 * and are built anew for each TSqlParser instance.
 */
namespace Miberia.Transact.Parser;



using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.Transact.Sql.Ast;
using static Miberia.Transact.Sql.Ast.TSqlLimitedAstFactory;

using Zenletia.Common.Tools.Parser;

    /// <summary>
    /// Defines the <see cref="TSqlParser" />
    /// </summary>
public partial class TSqlParser : SqlParser
{
    #region Parsers

    /// <summary>
    /// Reads each function parameter as a general expression. The lambda passes its own inFragment
    /// parameter by ref, so any reassignment Expression makes to it stays inside this call and
    /// never reaches whoever invoked the delegate.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[] functionParameters = new BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[]
    {
        (TSqlParser parser, Fragment<Zenletia.Parsers.Coco.Token> inFragment) =>
            parser.Expression(ref inFragment)
    };
       

    /// <summary>
    /// Index columns are read one per element by IndexColumnItem. columnNameElement,
    /// includedColumnsWithConstraintNames, columnsOwner and includedColumns make the same call but
    /// are separate arrays, so changing this one leaves them as they are.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlColumnNameElement, TSqlParser>[] indexColumns = new BaseParser.SequenceElementParser<SqlColumnNameElement, TSqlParser>[]  
    {
        delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
        {
            return p.IndexColumnItem(ref s2);
        }
    };

    /// <summary>
    /// Three entries, kept in array order. Only the middle one differs, so index 0 and index 2
    /// behave alike and index 1 is the only one that passes TSqlParser.PeriodValidation.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlName, TSqlParser>[] extendedPropertyName = new BaseParser.SequenceElementParser<SqlName, TSqlParser>[]     
    {
        delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
        {
            return p.Name(ref s2);
        }
        ,delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
        {
            // This entry uses the Name overload that takes a validation argument, passing the
            // static TSqlParser.PeriodValidation. The entries before and after it call the
            // one-argument Name.
            return p.Name(ref s2, TSqlParser.PeriodValidation);
        }
        ,delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
        {
            return p.Name(ref s2);
        }
    };

    /// <summary>
    /// The element type is SqlAddColumnElement, not a column-name node, because each element comes
    /// from AddColumnElement. The field name starts with a capital letter, unlike most fields here,
    /// so references must match that case.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlAddColumnElement, TSqlParser>[] IndexOrStatisticsColumn = new BaseParser.SequenceElementParser<SqlAddColumnElement, TSqlParser>[]     
    {
        delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
        {
            return p.AddColumnElement(ref s2);
        }
    };
        
    /// <summary>
    /// ConnectionClause receives the fragment by value rather than by ref, so the called method
    /// gets a copy of the delegate's parameter and cannot reassign it.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlConnectionClause, TSqlParser>[] connectionClause = new BaseParser.SequenceElementParser<TSqlConnectionClause, TSqlParser>[]     
    {
        delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
        {
            return p.ConnectionClause(s2);
        }
    };

    /// <summary>
    /// Reads only the value side as a plain expression. keywordEqualsExpr further down instead
    /// returns a whole TSqlKeywordEqualsExpr node from KeywordEqualsExpr.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[] expressionForKeywordEquals = new BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[]     
    {
        delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
        {
            // Goes through the same Expression entry point as functionParameters, so every
            // expression form Expression handles is accepted here too.
            return p.Expression(ref s2);
        }
    };

    /// <summary>
    /// Same call as partitionsItemList. The two arrays are independent, so a change to one does not
    /// carry over to the other.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlPartitionsItem, TSqlParser>[] partitionsItem = new BaseParser.SequenceElementParser<TSqlPartitionsItem, TSqlParser>[]     
    {
        delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
        {
            return p.PartitionsItem(s2);
        }
    };

    /// <summary>
    /// The filegroup element is typed SqlExpr and comes from Expression, so what it holds is
    /// whatever expression node Expression builds, not a dedicated filegroup node.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[] expressionForFilegroup = new BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[]     
    {
        delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
        {
            return p.Expression(ref s2);
        }
    };

    /// <summary>
    /// Storage options reuse IndexOption and its TSqlIndexOption type, exactly like the indexOption
    /// array, so both kinds of option list yield the same node type.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlIndexOption, TSqlParser>[] storageOptions = new BaseParser.SequenceElementParser<TSqlIndexOption, TSqlParser>[]     
    {
        delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
        {
            return p.IndexOption(s2);
        }
    };

    /// <summary>
    /// IndexColumnItem is called by ref with the delegate's own parameter, so the caller's fragment
    /// is untouched whatever the method does to it.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlColumnNameElement, TSqlParser>[] columnNameElement = new BaseParser.SequenceElementParser<SqlColumnNameElement, TSqlParser>[]     
    {
        delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
        {
            return p.IndexColumnItem(ref s2);
        }
    };

    /// <summary>
    /// The element type is SqlExpr, not SqlColumnNameElement, so results here are general
    /// expressions rather than index column items.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[] exprForColumnName = new BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[]     
    {
        delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
        {
            return p.Expression(ref s2);
        }
    };

    /// <summary>
    /// Same IndexColumnItem call as indexColumns. The constraint names in the field name have no
    /// parser of their own in this delegate.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlColumnNameElement, TSqlParser>[] includedColumnsWithConstraintNames =
        new BaseParser.SequenceElementParser<SqlColumnNameElement, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.IndexColumnItem(ref s2);
            }
        };

    /// <summary>
    /// A single Name call with no validation argument, unlike the middle entry of
    /// extendedPropertyName.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlName, TSqlParser>[] dfConstraintName =
        new BaseParser.SequenceElementParser<SqlName, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.Name(ref s2);
            }
        };

    /// <summary>
    /// TableStretchOptions takes the fragment by value and returns a TSqlTableStretchOptions node
    /// for each element.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlTableStretchOptions, TSqlParser>[] tableStretchOptions = new BaseParser.SequenceElementParser<TSqlTableStretchOptions, TSqlParser>[]     
    {
        delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
        {
            return p.TableStretchOptions(s2);
        }
    };

    /// <summary>
    /// Reads its element through FirstTableElement, giving an ISqlTableElement, exactly as
    /// tableElementWithConstraintDefinitions does.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<ISqlTableElement, TSqlParser>[] filetableScopeConstraint = new BaseParser.SequenceElementParser<ISqlTableElement, TSqlParser>[]     
    {
        delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
        {
            return p.FirstTableElement(ref s2);
        }
    };

    /// <summary>
    /// Identical to filetableScopeConstraint. A change to how constraint definitions are read must
    /// be made in both arrays if they are to stay alike.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<ISqlTableElement, TSqlParser>[] tableElementWithConstraintDefinitions = new BaseParser.SequenceElementParser<ISqlTableElement, TSqlParser>[]     
    {
        delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
        {
            return p.FirstTableElement(ref s2);
        }
    };

    /// <summary>
    /// Table options come from TableOption as ISqlCreateTableOption. psHistoryTableOption uses the
    /// same method and type.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<ISqlCreateTableOption, TSqlParser>[] tableOption = new BaseParser.SequenceElementParser<ISqlCreateTableOption, TSqlParser>[]     
    {
        delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
        {
            return p.TableOption(s2);
        }
    };

    /// <summary>
    /// The element is a bare Name. The capitalized field name must be kept as is wherever it is
    /// referenced.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlName, TSqlParser>[] SessionSettingsName =
        new BaseParser.SequenceElementParser<SqlName, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.Name(ref s2);
            }
        };

    /// <summary>
    /// The delegate itself handles no parentheses. It hands the fragment straight to Expression,
    /// the same call as parenthesizedExpression.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[] doubleParenthesizedExpression = new BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[]     
    {
        delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
        {
            return p.Expression(ref s2);
        }
    };

    /// <summary>
    /// Calls Expression, not ParenthesizedValueExpression, so it yields the same nodes as
    /// doubleParenthesizedExpression rather than those of parenthesizedValueExpression.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[] parenthesizedExpression =
        new BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.Expression(ref s2);
            }
        };

    /// <summary>
    /// The logical file name is read by the one-argument Name, like schemaName and indexName.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlName, TSqlParser>[] logicalFileName =
        new BaseParser.SequenceElementParser<SqlName, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.Name(ref s2);
            }
        };

    /// <summary>
    /// IndexElement is called by ref and returns SqlIndexElement, a different node type from the
    /// SqlColumnNameElement that IndexColumnItem gives.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlIndexElement, TSqlParser>[] indexElement =
        new BaseParser.SequenceElementParser<SqlIndexElement, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.IndexElement(ref s2);
            }
        };

    /// <summary>
    /// A single Name call that yields SqlName for the index name element.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlName, TSqlParser>[] indexName =
        new BaseParser.SequenceElementParser<SqlName, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.Name(ref s2);
            }
        };

    /// <summary>
    /// Five entries, all calling AtNameOrName with the fragment by value. Since they are identical,
    /// the position of an element (0 to 4) never changes which method runs. Only the length of the
    /// array differs from principalName and procedureName.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlName, TSqlParser>[] atNameOrNames =
        new BaseParser.SequenceElementParser<SqlName, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.AtNameOrName(s2);
            }
            ,delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.AtNameOrName(s2);
            }
            ,delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.AtNameOrName(s2);
            }
            ,delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.AtNameOrName(s2);
            }
            ,delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.AtNameOrName(s2);
            }
        };

    /// <summary>
    /// IndexOnObject takes the fragment by ref and returns SqlIndexOnObject for the element.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlIndexOnObject, TSqlParser>[] indexOnObject =
        new BaseParser.SequenceElementParser<SqlIndexOnObject, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.IndexOnObject(ref s2);
            }
        };

    /// <summary>
    /// Schema names use Name, not AtNameOrName, unlike principalName just below.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlName, TSqlParser>[] schemaName =
        new BaseParser.SequenceElementParser<SqlName, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.Name(ref s2);
            }
        };

    /// <summary>
    /// Principals are read by AtNameOrName, the same method behind atNameOrNames and procedureName.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlName, TSqlParser>[] principalName =
        new BaseParser.SequenceElementParser<SqlName, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.AtNameOrName(s2);
            }
        };

    /// <summary>
    /// AssemblyOption returns the interface type ITSqlAssemblyOption, so callers get each option
    /// through that interface.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<ITSqlAssemblyOption, TSqlParser>[] assemblyOption =
        new BaseParser.SequenceElementParser<ITSqlAssemblyOption, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.AssemblyOption(s2);
            }
        };

    /// <summary>
    /// The assembly expression is an ordinary SqlExpr from Expression.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[] assemblyExpression =
        new BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.Expression(ref s2);
            }
        };

    /// <summary>
    /// AssemblyFile takes the fragment by value and produces TSqlAssemblyFile for each element.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlAssemblyFile, TSqlParser>[] assemblyFile =
        new BaseParser.SequenceElementParser<TSqlAssemblyFile, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.AssemblyFile(s2);
            }
        };

    /// <summary>
    /// Written as a lambda rather than an anonymous delegate. It has the same signature and call as
    /// functionParameters.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[] hintExpression =
        new BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[]
        {
            (TSqlParser parser, Fragment<Zenletia.Parsers.Coco.Token> inFragment) =>
                parser.Expression(ref inFragment)
        };

    /// <summary>
    /// Uses TableHintLimited and its TSqlTableHintLimited result. The tableHints array calls the
    /// same method but is typed TSqlTableHint.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlTableHintLimited, TSqlParser>[] tableHintsLimited =
        new BaseParser.SequenceElementParser<TSqlTableHintLimited, TSqlParser>[]
        {
            (TSqlParser parser, Fragment<Zenletia.Parsers.Coco.Token> inFragment) =>
                parser.TableHintLimited(inFragment)
        };

    /// <summary>
    /// Same general Expression call as hintExpression. Nothing in the lambda narrows what it
    /// accepts.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[] limitedHintExpression =
        new BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[]
        {
            (TSqlParser parser, Fragment<Zenletia.Parsers.Coco.Token> inFragment) =>
                parser.Expression(ref inFragment)
        };

    /// <summary>
    /// ViewAttribute gives an ITSqlViewAttribute, keeping the element typed by interface.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<ITSqlViewAttribute, TSqlParser>[] viewAttribute =
        new BaseParser.SequenceElementParser<ITSqlViewAttribute, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.ViewAttribute(s2);
            }
        };

    /// <summary>
    /// OrderByValue is called by ref with the delegate's local fragment and yields SqlOrderByValue.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlOrderByValue, TSqlParser>[] orderByValue =
        new BaseParser.SequenceElementParser<SqlOrderByValue, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.OrderByValue(ref s2);
            }
        };

    /// <summary>
    /// QueryHints is called once per element and returns a single TSqlQueryHint each time, despite
    /// the plural method name.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlQueryHint, TSqlParser>[] queryHints =
        new BaseParser.SequenceElementParser<TSqlQueryHint, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.QueryHints(s2);
            }
        };

    /// <summary>
    /// The method called is ForArgumentMode, in the singular, and it returns TSqlForArgumentsMode.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlForArgumentsMode, TSqlParser>[] forArgumentsMode =
        new BaseParser.SequenceElementParser<TSqlForArgumentsMode, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.ForArgumentMode(s2);
            }
        };

    /// <summary>
    /// Each session-settings argument comes from SessionSettingsArgument, with the fragment passed
    /// by value.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlSessionSettingsArgument, TSqlParser>[] sessionSettingsArgument =
        new BaseParser.SequenceElementParser<TSqlSessionSettingsArgument, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.SessionSettingsArgument(s2);
            }
        };

    /// <summary>
    /// The element comes from DeclareItemComma as ISqlDeclarationItem, so declaration items are
    /// typed by interface.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<ISqlDeclarationItem, TSqlParser>[] declareItem =
        new BaseParser.SequenceElementParser<ISqlDeclarationItem, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.DeclareItemComma(s2);
            }
        };

    /// <summary>
    /// Procedure names go through AtNameOrName, while functionName uses Name. Change the method
    /// here and the two kinds of name are read differently.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlName, TSqlParser>[] procedureName =
        new BaseParser.SequenceElementParser<SqlName, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.AtNameOrName(s2);
            }
        };

    /// <summary>
    /// ProcedureOption returns ISqlRoutineCharacteristic, the same element type as
    /// externalLanguage, which uses ExternalRoutine instead.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<ISqlRoutineCharacteristic, TSqlParser>[] procedureOption =
        new BaseParser.SequenceElementParser<ISqlRoutineCharacteristic, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.ProcedureOption(s2);
            }
        };

    /// <summary>
    /// ParameterDeclaration takes the fragment by ref and builds SqlParameterDeclaration for each
    /// element.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlParameterDeclaration, TSqlParser>[] parameterDeclaration =
        new BaseParser.SequenceElementParser<SqlParameterDeclaration, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.ParameterDeclaration(ref s2);
            }
        };

    /// <summary>
    /// Function names use the one-argument Name.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlName, TSqlParser>[] functionName =
        new BaseParser.SequenceElementParser<SqlName, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.Name(ref s2);
            }
        };

    /// <summary>
    /// TableValuedFunctionCallWithOption returns TSqlTableHint, the same node type as tableHint and
    /// joinTableHint, though it is reached through a different method.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlTableHint, TSqlParser>[] tableValuedFunctionOption =
        new BaseParser.SequenceElementParser<TSqlTableHint, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.TableValuedFunctionCallWithOption(s2);
            }
        };

    /// <summary>
    /// Plain TableHint, the same call as joinTableHint. tableHints instead uses TableHintLimited.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlTableHint, TSqlParser>[] tableHint =
        new BaseParser.SequenceElementParser<TSqlTableHint, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.TableHint(s2);
            }
        };

    /// <summary>
    /// Each element is one TSqlOptimizeForVariableItem from OptimizeForVariableItem.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlOptimizeForVariableItem, TSqlParser>[] optimizeForVariableItem =
        new BaseParser.SequenceElementParser<TSqlOptimizeForVariableItem, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.OptimizeForVariableItem(s2);
            }
        };

    /// <summary>
    /// Same TableHint call and element type as tableHint, kept in its own array.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlTableHint, TSqlParser>[] joinTableHint =
        new BaseParser.SequenceElementParser<TSqlTableHint, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.TableHint(s2);
            }
        };

    /// <summary>
    /// ExecuteWithOption is given the fragment by value and yields TSqlExecuteWithOption.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlExecuteWithOption, TSqlParser>[] executeWithOption =
        new BaseParser.SequenceElementParser<TSqlExecuteWithOption, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.ExecuteWithOption(s2);
            }
        };

    /// <summary>
    /// Each result-set definition item comes from ResultSetsDefinitionItem.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlResultSetsDefinitionItem, TSqlParser>[] resultSetsDefinitionItem =
        new BaseParser.SequenceElementParser<TSqlResultSetsDefinitionItem, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.ResultSetsDefinitionItem(s2);
            }
        };

    /// <summary>
    /// ColumnDefinition is called with a fixed false as its second argument for every element.
    /// Together with PeriodValidation in extendedPropertyName, it is one of the only two extra
    /// arguments in these delegates.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlColumnDefinition, TSqlParser>[] columnDefinition =
        new BaseParser.SequenceElementParser<SqlColumnDefinition, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.ColumnDefinition(ref s2, false);
            }
        };

    /// <summary>
    /// The one array that calls ParenthesizedValueExpression, by ref, instead of the general
    /// Expression.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[] parenthesizedValueExpression =
        new BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.ParenthesizedValueExpression(ref s2);
            }
        };

    /// <summary>
    /// Same PartitionsItem call as partitionsItem.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlPartitionsItem, TSqlParser>[] partitionsItemList =
        new BaseParser.SequenceElementParser<TSqlPartitionsItem, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.PartitionsItem(s2);
            }
        };

    /// <summary>
    /// Returns a full TSqlKeywordEqualsExpr per element, unlike expressionForKeywordEquals, which
    /// yields only a SqlExpr.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlKeywordEqualsExpr, TSqlParser>[] keywordEqualsExpr =
        new BaseParser.SequenceElementParser<TSqlKeywordEqualsExpr, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.KeywordEqualsExpr(s2);
            }
        };

    /// <summary>
    /// Key names are read by the one-argument Name.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlName, TSqlParser>[] keyName =
        new BaseParser.SequenceElementParser<SqlName, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.Name(ref s2);
            }
        };

    /// <summary>
    /// Same IndexOption call and TSqlIndexOption type as storageOptions.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlIndexOption, TSqlParser>[] indexOption =
        new BaseParser.SequenceElementParser<TSqlIndexOption, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.IndexOption(s2);
            }
        };

    /// <summary>
    /// ExternalDataSourceOption returns the interface type ITSqlExternalDataSourceOption.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<ITSqlExternalDataSourceOption, TSqlParser>[] externalDataSourceOption =
        new BaseParser.SequenceElementParser<ITSqlExternalDataSourceOption, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.ExternalDataSourceOption(s2);
            }
        };

    /// <summary>
    /// Reuses TableOption exactly as tableOption does, so history-table options and table options
    /// produce the same ISqlCreateTableOption nodes.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<ISqlCreateTableOption, TSqlParser>[] psHistoryTableOption =
        new BaseParser.SequenceElementParser<ISqlCreateTableOption, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.TableOption(s2);
            }
        };

    /// <summary>
    /// ColumnFilegroup returns TSqlFileFormatOptionItem, not a filegroup-specific type.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlFileFormatOptionItem, TSqlParser>[] columnFilegroup =
        new BaseParser.SequenceElementParser<TSqlFileFormatOptionItem, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.ColumnFilegroup(s2);
            }
        };

    /// <summary>
    /// The element type is SqlParenthesizedExpr rather than SqlExpr, because
    /// SubSelectExprInParentheses, called by ref, returns that narrower type.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlParenthesizedExpr, TSqlParser>[] subSelect =
        new BaseParser.SequenceElementParser<SqlParenthesizedExpr, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.SubSelectExprInParentheses(ref s2);
            }
        };

    /// <summary>
    /// Same RestoreOption call as reversedRestoreOptions. The two arrays hold equivalent delegates.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlRestoreOption, TSqlParser>[] restoreOptions =
        new BaseParser.SequenceElementParser<TSqlRestoreOption, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.RestoreOption(s2);
            }
        };

    /// <summary>
    /// FileOrFilegroups is also used by filestreamOn. Both return TSqlFileOrFilegroups.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlFileOrFilegroups, TSqlParser>[] fileOrFileGroups =
        new BaseParser.SequenceElementParser<TSqlFileOrFilegroups, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.FileOrFilegroups(s2);
            }
        };

    /// <summary>
    /// Despite the name, the delegate calls RestoreOption just as restoreOptions does. Nothing in
    /// it reverses anything.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlRestoreOption, TSqlParser>[] reversedRestoreOptions =
        new BaseParser.SequenceElementParser<TSqlRestoreOption, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.RestoreOption(s2);
            }
        };

    /// <summary>
    /// Each MOVE ... TO element comes from MoveToClause as a TSqlMoveTo node.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlMoveTo, TSqlParser>[] moveToClause =
        new BaseParser.SequenceElementParser<TSqlMoveTo, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.MoveToClause(s2);
            }
        };

    /// <summary>
    /// The delegate calls RestoreBulkOption, not a method named for bulk insert, and yields
    /// TSqlBulkOption.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlBulkOption, TSqlParser>[] bulkInsertOptions =
        new BaseParser.SequenceElementParser<TSqlBulkOption, TSqlParser>[]
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.RestoreBulkOption(s2);
            }
        };

    /// <summary>
    /// Another IndexColumnItem array, so each element is a SqlColumnNameElement.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlColumnNameElement, TSqlParser>[] columnsOwner =
        new BaseParser.SequenceElementParser<SqlColumnNameElement, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.IndexColumnItem(ref s2);
            }
        };

    /// <summary>
    /// CertificatePrivateKey returns SqlNameExprValue for each private-key element.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlNameExprValue, TSqlParser>[] certificatePrivateKeys =
        new BaseParser.SequenceElementParser<SqlNameExprValue, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.CertificatePrivateKey(s2);
            }
        };

    /// <summary>
    /// Certificate options are read as bare names by Name, so each element is a SqlName, not an
    /// option node.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlName, TSqlParser>[] certificateOption =
        new BaseParser.SequenceElementParser<SqlName, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.Name(ref s2);
            }
        };

    /// <summary>
    /// Uses the general Expression call, the same as literalExpr and timeSpanExpr. The delegate
    /// does not check for a select statement itself.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[] parenthesizedSelectStatement =
        new BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.Expression(ref s2);
            }
        };

    /// <summary>
    /// Same IndexColumnItem call as indexColumns and the other column-name arrays.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlColumnNameElement, TSqlParser>[] includedColumns =
        new BaseParser.SequenceElementParser<SqlColumnNameElement, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.IndexColumnItem(ref s2);
            }
        };

    /// <summary>
    /// Same FileOrFilegroups call as fileOrFileGroups.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlFileOrFilegroups, TSqlParser>[] filestreamOn =
        new BaseParser.SequenceElementParser<TSqlFileOrFilegroups, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.FileOrFilegroups(s2);
            }
        };

    /// <summary>
    /// MirrorToClause receives the fragment by value and returns TSqlMirrorToClause.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlMirrorToClause, TSqlParser>[] mirrorToClause =
        new BaseParser.SequenceElementParser<TSqlMirrorToClause, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.MirrorToClause(s2);
            }
        };

    /// <summary>
    /// Calls the general Expression, so the element is not limited to literal nodes by this
    /// delegate.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[] literalExpr =
        new BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.Expression(ref s2);
            }
        };

    /// <summary>
    /// ExternalRoutine yields ISqlRoutineCharacteristic, the type procedureOption also produces.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<ISqlRoutineCharacteristic, TSqlParser>[] externalLanguage =
        new BaseParser.SequenceElementParser<ISqlRoutineCharacteristic, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.ExternalRoutine(s2);
            }
        };

    /// <summary>
    /// DdlEvent returns SqlTriggerEvent, one event per element.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlTriggerEvent, TSqlParser>[] onDatabaseEvent =
        new BaseParser.SequenceElementParser<SqlTriggerEvent, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.DdlEvent(s2);
            }
        };

    /// <summary>
    /// Calls TableHintLimited but is typed TSqlTableHint, while tableHintsLimited uses the same
    /// method with TSqlTableHintLimited. So TableHintLimited's result must fit both types.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlTableHint, TSqlParser>[] tableHints =
        new BaseParser.SequenceElementParser<TSqlTableHint, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.TableHintLimited(s2);
            }
        };

    /// <summary>
    /// OptionsList returns a TSqlLimitedOptionsList for each element.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlLimitedOptionsList, TSqlParser>[] optionsList =
        new BaseParser.SequenceElementParser<TSqlLimitedOptionsList, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.OptionsList(s2);
            }
        };

    /// <summary>
    /// DatabaseOption yields ISqlSetOption, so created database options share the set-option
    /// interface.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<ISqlSetOption, TSqlParser>[] createDatabaseOption =
        new BaseParser.SequenceElementParser<ISqlSetOption, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.DatabaseOption(s2);
            }
        };

    /// <summary>
    /// Each file specification comes from DatabaseFileSpec as TSqlDatabaseFileSpec.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlDatabaseFileSpec, TSqlParser>[] databaseFileSpec =
        new BaseParser.SequenceElementParser<TSqlDatabaseFileSpec, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.DatabaseFileSpec(s2);
            }
        };

    /// <summary>
    /// OptionSpec returns the interface ITSqlOptionSpec.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<ITSqlOptionSpec, TSqlParser>[] optionSpecName =
        new BaseParser.SequenceElementParser<ITSqlOptionSpec, TSqlParser>[]   
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.OptionSpec(s2);
            }
        };

    /// <summary>
    /// ChangeTrackingOptionList returns an option list for every single element, typed
    /// ITSqlChangeTrackingOptionList.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<ITSqlChangeTrackingOptionList, TSqlParser>[] changeTrackingOptionList =
        new BaseParser.SequenceElementParser<ITSqlChangeTrackingOptionList, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.ChangeTrackingOptionList(s2);
            }
        };

    /// <summary>
    /// The time-span value is read by the general Expression. The delegate applies no unit or range
    /// check.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[] timeSpanExpr =
        new BaseParser.SequenceElementParser<SqlExpr, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.Expression(ref s2);
            }
        };

    /// <summary>
    /// Each element is a whole TSqlQueryCapturePolicyOptionList from QueryCapturePolicyOptionList.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<TSqlQueryCapturePolicyOptionList, TSqlParser>[] queryCapturePolicyOptionList =
        new BaseParser.SequenceElementParser<TSqlQueryCapturePolicyOptionList, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.QueryCapturePolicyOptionList(s2);
            }
        };

    /// <summary>
    /// QueryStoreOptionList takes the fragment by value and returns ITSqlQueryStoreOptionList, the
    /// last of the option-list arrays.
    /// </summary>
    private readonly BaseParser.SequenceElementParser<ITSqlQueryStoreOptionList, TSqlParser>[] queryStoreOptionList =
        new BaseParser.SequenceElementParser<ITSqlQueryStoreOptionList, TSqlParser>[]     
        {
            delegate(TSqlParser p, Fragment<Zenletia.Parsers.Coco.Token> s2)
            {
                return p.QueryStoreOptionList(s2);
            }
        };

    #endregion
}
