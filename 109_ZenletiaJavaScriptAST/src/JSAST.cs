using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.JavaScript.Tools.PrettyPrinter;
using Zenletia.Common.Visitor;
using Miberia.Common.Text;

namespace Zenletia.JavaScript.AST
{
    #pragma warning disable CS0169
    
    #region Common Node Kinds

    [GeneratedCode("Common.Tools.AstGeneratorTool", "3.1.100")]
    public partial interface IJSBlock: IJSCompound
    {
     Sequence<JSStat> Stats{ get; }
     [SuppressMessage("Roslynator ", "RCS1163:Unused parameter.", Justification = "<Pending>")]
     IJSBlock Copy(Sequence<JSStat> stats = null);
    }
    [GeneratedCode("Common.Tools.AstGeneratorTool", "3.1.100")]
    public enum Operator {
       /// <summary>
       /// Operator '!'
       /// </summary>
       Not,
       /// <summary>
       /// Operator '.'
       /// </summary>
       Dot,
       /// <summary>
       /// Operator ','
       /// </summary>
       Comma,
       /// <summary>
       /// Operator '++'
       /// </summary>
       Inc,
       /// <summary>
       /// Operator '--'
       /// </summary>
       Dec,
       /// <summary>
       /// Operator '-'
       /// </summary>
       Minus,
       /// <summary>
       /// Operator '+'
       /// </summary>
       Plus,
       /// <summary>
       /// Operator '~'
       /// </summary>
       BitNot,
       /// <summary>
       /// Operator '*'
       /// </summary>
       Multiply,
       /// <summary>
       /// Operator '/'
       /// </summary>
       Divide,
       /// <summary>
       /// Operator '%'
       /// </summary>
       Modulus,
       /// <summary>
       /// Operator '<<'
       /// </summary>
       Leftshift,
       /// <summary>
       /// Operator '>>'
       /// </summary>
       Rightshift,
       /// <summary>
       /// Operator '>>>'
       /// </summary>
       Rightushift,
       /// <summary>
       /// Operator '>'
       /// </summary>
       GreatherThan,
       /// <summary>
       /// Operator '>='
       /// </summary>
       GtEquals,
       /// <summary>
       /// Operator '<'
       /// </summary>
       LessThan,
       /// <summary>
       /// Operator '<='
       /// </summary>
       LtEquals,
       /// <summary>
       /// Operator '=='
       /// </summary>
       EqualsOp,
       /// <summary>
       /// Operator '!='
       /// </summary>
       NotEquals,
       /// <summary>
       /// Operator '==='
       /// </summary>
       ExactEquals,
       /// <summary>
       /// Operator '!=='
       /// </summary>
       NotExactEquals,
       /// <summary>
       /// Operator 'instanceof'
       /// </summary>
       InstanceOf,
       /// <summary>
       /// Operator 'in'
       /// </summary>
       In,
       /// <summary>
       /// Operator '|'
       /// </summary>
       BitOr,
       /// <summary>
       /// Operator '&'
       /// </summary>
       BitAnd,
       /// <summary>
       /// Operator '^'
       /// </summary>
       BitXor,
       /// <summary>
       /// Operator '&&'
       /// </summary>
       And,
       /// <summary>
       /// Operator '||'
       /// </summary>
       Or,
       /// <summary>
       /// Operator '?'
       /// </summary>
       Conditional,
       /// <summary>
       /// Operator ':'
       /// </summary>
       Colon,
       /// <summary>
       /// Operator '+='
       /// </summary>
       PlusAssign,
       /// <summary>
       /// Operator '-='
       /// </summary>
       MinusAssign,
       /// <summary>
       /// Operator '*='
       /// </summary>
       MultAssign,
       /// <summary>
       /// Operator '/='
       /// </summary>
       DivAssign,
       /// <summary>
       /// Operator '%='
       /// </summary>
       ModAssign,
       /// <summary>
       /// Operator '&='
       /// </summary>
       BAndAssign,
       /// <summary>
       /// Operator '|='
       /// </summary>
       BOrAssign,
       /// <summary>
       /// Operator '^='
       /// </summary>
       BXorAssign,
       /// <summary>
       /// Operator '<<='
       /// </summary>
       LShiftAssign,
       /// <summary>
       /// Operator '>>='
       /// </summary>
       RShiftAssign,
       /// <summary>
       /// Operator '>>>='
       /// </summary>
       RUShiftAssign,
       /// <summary>
       /// Operator '='
       /// </summary>
       Assign,
       /// <summary>
       /// Operator '['
       /// </summary>
       Lindex,
       /// <summary>
       /// Operator ']'
       /// </summary>
       Rindex,
       /// <summary>
       /// Operator '-'
       /// </summary>
       Negative,
       /// <summary>
       /// Operator '+'
       /// </summary>
       Positive,
       /// <summary>
       /// Operator '=>'
       /// </summary>
       Arrow,
       /// <summary>
       /// Operator '...'
       /// </summary>
       Spread,
    }
    [GeneratedCode("Common.Tools.AstGeneratorTool", "3.1.100")]
    public enum Punctuator {
       /// <summary>
       /// Punctuator '{'
       /// </summary>
       Lbrace,
       /// <summary>
       /// Punctuator '}'
       /// </summary>
       Rbrace,
       /// <summary>
       /// Punctuator '('
       /// </summary>
       Lpar,
       /// <summary>
       /// Punctuator ')'
       /// </summary>
       Rpar,
       /// <summary>
       /// Punctuator ']'
       /// </summary>
       Rbracket,
       /// <summary>
       /// Punctuator '['
       /// </summary>
       Lbracket,
       /// <summary>
       /// Punctuator ';'
       /// </summary>
       Semicolon,
       /// <summary>
       /// Punctuator ','
       /// </summary>
       Comma,
       /// <summary>
       /// Punctuator ':'
       /// </summary>
       Colon,
       /// <summary>
       /// Punctuator '$'
       /// </summary>
       IpValueStart,
       /// <summary>
       /// Punctuator '"'
       /// </summary>
       DoubleQuote,
       /// <summary>
       /// Punctuator '\''
       /// </summary>
       SingleQuote,
       /// <summary>
       /// Punctuator '`'
       /// </summary>
       BackTick,
       /// <summary>
       /// Punctuator '*'
       /// </summary>
       Asterisk,
    }
    [GeneratedCode("Common.Tools.AstGeneratorTool", "3.1.100")]
    public enum Keyword {
       /// <summary>
       /// Keyword 'async'
       /// </summary>
       Async,
       /// <summary>
       /// Keyword 'break'
       /// </summary>
       Break,
       /// <summary>
       /// Keyword 'case'
       /// </summary>
       Case,
       /// <summary>
       /// Keyword 'catch'
       /// </summary>
       Catch,
       /// <summary>
       /// Keyword 'class'
       /// </summary>
       Class,
       /// <summary>
       /// Keyword 'const'
       /// </summary>
       Const,
       /// <summary>
       /// Keyword 'continue'
       /// </summary>
       Continue,
       /// <summary>
       /// Keyword 'debugger'
       /// </summary>
       Debugger,
       /// <summary>
       /// Keyword 'default'
       /// </summary>
       Default,
       /// <summary>
       /// Keyword 'delete'
       /// </summary>
       Delete,
       /// <summary>
       /// Keyword 'do'
       /// </summary>
       Do,
       /// <summary>
       /// Keyword 'else'
       /// </summary>
       Else,
       /// <summary>
       /// Keyword 'extends'
       /// </summary>
       Extends,
       /// <summary>
       /// Keyword 'finally'
       /// </summary>
       Finally,
       /// <summary>
       /// Keyword 'for'
       /// </summary>
       For,
       /// <summary>
       /// Keyword 'function'
       /// </summary>
       Function,
       /// <summary>
       /// Keyword 'if'
       /// </summary>
       If,
       /// <summary>
       /// Keyword 'in'
       /// </summary>
       In,
       /// <summary>
       /// Keyword 'instanceof'
       /// </summary>
       InstanceOf,
       /// <summary>
       /// Keyword 'let'
       /// </summary>
       Let,
       /// <summary>
       /// Keyword 'new'
       /// </summary>
       New,
       /// <summary>
       /// Keyword 'of'
       /// </summary>
       Of,
       /// <summary>
       /// Keyword 'return'
       /// </summary>
       Return,
       /// <summary>
       /// Keyword 'static'
       /// </summary>
       Static,
       /// <summary>
       /// Keyword 'super'
       /// </summary>
       Super,
       /// <summary>
       /// Keyword 'switch'
       /// </summary>
       Switch,
       /// <summary>
       /// Keyword 'this'
       /// </summary>
       This,
       /// <summary>
       /// Keyword 'throw'
       /// </summary>
       Throw,
       /// <summary>
       /// Keyword 'try'
       /// </summary>
       Try,
       /// <summary>
       /// Keyword 'typeof'
       /// </summary>
       Typeof,
       /// <summary>
       /// Keyword 'var'
       /// </summary>
       Var,
       /// <summary>
       /// Keyword 'void'
       /// </summary>
       Void,
       /// <summary>
       /// Keyword 'while'
       /// </summary>
       While,
       /// <summary>
       /// Keyword 'with'
       /// </summary>
       With,
       /// <summary>
       /// Keyword 'yield'
       /// </summary>
       Yield,
    }
    [GeneratedCode("Common.Tools.AstGeneratorTool", "3.1.100")]
    public enum AsgOperator {
       /// <summary>
       /// AsgOperator '+='
       /// </summary>
       Plus = 31,
       /// <summary>
       /// AsgOperator '-='
       /// </summary>
       Minus = 32,
       /// <summary>
       /// AsgOperator '*='
       /// </summary>
       Mult = 33,
       /// <summary>
       /// AsgOperator '/='
       /// </summary>
       Div = 34,
       /// <summary>
       /// AsgOperator '%='
       /// </summary>
       Mod = 35,
       /// <summary>
       /// AsgOperator '&='
       /// </summary>
       And = 36,
       /// <summary>
       /// AsgOperator '|='
       /// </summary>
       Or = 37,
       /// <summary>
       /// AsgOperator '^='
       /// </summary>
       Xor = 38,
       /// <summary>
       /// AsgOperator '<<='
       /// </summary>
       LShift = 39,
       /// <summary>
       /// AsgOperator '>>='
       /// </summary>
       RShift = 40,
       /// <summary>
       /// AsgOperator '>>>='
       /// </summary>
       RUShiftAssign = 41,
       /// <summary>
       /// AsgOperator '='
       /// </summary>
       Assign = 42,
    }
    [GeneratedCode("Common.Tools.AstGeneratorTool", "3.1.100")]
    public enum VarDeclarationKeyword {
       /// <summary>
       /// VarDeclarationKeyword 'var'
       /// </summary>
       Var = 30,
       /// <summary>
       /// VarDeclarationKeyword 'const'
       /// </summary>
       Const = 5,
       /// <summary>
       /// VarDeclarationKeyword 'let'
       /// </summary>
       Let = 19,
    }
    [GeneratedCode("Common.Tools.AstGeneratorTool", "3.1.100")]
    public enum AccessorKind {
       /// <summary>
       /// AccessorKind 'get'
       /// </summary>
       Get,
       /// <summary>
       /// AccessorKind 'set'
       /// </summary>
       Set,
    }
    [GeneratedCode("Common.Tools.AstGeneratorTool", "3.1.100")]
    public interface IJSLoop: IJSCompound
    {
     JSExpr Expr{ get; }
     JSStat Body{ get; }
     [SuppressMessage("Roslynator ", "RCS1163:Unused parameter.", Justification = "<Pending>")]
     IJSLoop Copy(JSExpr expr = null, JSStat body = null);
    }
    [GeneratedCode("Common.Tools.AstGeneratorTool", "3.1.100")]
    public enum SimpleLiteralKind {
    /// <summary>
    /// Literal intance keyword 'null'.
    /// </summary>
    Null,
    /// <summary>
    /// Literal intance keyword 'boolean'.
    /// </summary>
    Boolean,
    /// <summary>
    /// Literal intance token 'SqString'.
    /// </summary>
    SqString,
    /// <summary>
    /// Literal intance token 'DqString'.
    /// </summary>
    DqString,
    /// <summary>
    /// Literal intance token 'BtString'.
    /// </summary>
    BtString,
    /// <summary>
    /// Literal intance token 'Integer'.
    /// </summary>
    Integer,
    /// <summary>
    /// Literal intance token 'Real'.
    /// </summary>
    Real,
    /// <summary>
    /// Literal intance token 'String'.
    /// </summary>
    String = DqString,
    }
    
    [GeneratedCode("Common.Tools.AstGeneratorTool", "3.1.100")]
    public enum JSPropertyNameKind {
       /// <summary>
       /// JSPropertyNameKind 'Identifier'
       /// </summary>
       Identifier,
       /// <summary>
       /// JSPropertyNameKind 'String'
       /// </summary>
       String,
       /// <summary>
       /// JSPropertyNameKind 'Number'
       /// </summary>
       Number,
    }
    [GeneratedCode("Common.Tools.AstGeneratorTool", "3.1.100")]
    public enum QuoteType {
       /// <summary>
       /// QuoteType '"'
       /// </summary>
       DoubleQuote = 10,
       /// <summary>
       /// QuoteType '\''
       /// </summary>
       SingleQuote = 11,
       /// <summary>
       /// QuoteType '`'
       /// </summary>
       BackTick = 12,
       /// <summary>
       /// QuoteType none: the text is printed as given, without quotes
       /// </summary>
       NoQuotes = 13,
    }
    [GeneratedCode("Common.Tools.AstGeneratorTool", "3.1.100")]
    public enum Precedence : byte {
    /// <summary>
    /// Precedence to 'Atomic'.
    /// </summary>
    Atomic = 16,
    /// <summary>
    /// Precedence to 'Primary'.
    /// </summary>
    Primary = 15,
    /// <summary>
    /// Precedence to 'Unary'.
    /// </summary>
    Unary = 14,
    /// <summary>
    /// Precedence to 'Multiplicative'.
    /// </summary>
    Multiplicative = 13,
    /// <summary>
    /// Precedence to 'Additive'.
    /// </summary>
    Additive = 12,
    /// <summary>
    /// Precedence to 'Shift'.
    /// </summary>
    Shift = 11,
    /// <summary>
    /// Precedence to 'Relational'.
    /// </summary>
    Relational = 10,
    /// <summary>
    /// Precedence to 'Equality'.
    /// </summary>
    Equality = 9,
    /// <summary>
    /// Precedence to 'LogicalAnd'.
    /// </summary>
    LogicalAnd = 8,
    /// <summary>
    /// Precedence to 'LogicalXor'.
    /// </summary>
    LogicalXor = 7,
    /// <summary>
    /// Precedence to 'LogicalOr'.
    /// </summary>
    LogicalOr = 6,
    /// <summary>
    /// Precedence to 'ConditionalAnd'.
    /// </summary>
    ConditionalAnd = 5,
    /// <summary>
    /// Precedence to 'ConditionalOr'.
    /// </summary>
    ConditionalOr = 4,
    /// <summary>
    /// Precedence to 'Conditional'.
    /// </summary>
    Conditional = 3,
    /// <summary>
    /// Precedence to 'Assignment'.
    /// </summary>
    Assignment = 2,
    /// <summary>
    /// Precedence to 'MultipleEvaluation'.
    /// </summary>
    MultipleEvaluation = 1,
    /// <summary>
    /// Precedence to 'Min'.
    /// </summary>
    Min = MultipleEvaluation,
    }
    
    #endregion
    #pragma warning restore CS0169
}
