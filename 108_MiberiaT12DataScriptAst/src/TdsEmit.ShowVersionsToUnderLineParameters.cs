/*
 * Builds syntax-tree nodes for a group of script statements, each through a pair of methods. A
 * public builder turns nullable bool flags into present or empty token slots, and an internal
 * Create method hands the finished tokens, by position, to the node's constructor. A flag left
 * null falls back to a per-instance field named after the node and slot, so one emitter can be set
 * up to include or leave out, say, a leading Point operator on every call. Tokens come from
 * Instance, and the one comments argument is passed to every token built in a single call.
 * Parameter nodes wrap a keyword-or-literal choice unchanged and are built first, then passed in.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsEmit : Emit
    {
        /// <summary>
        /// Builds a show-versions node. The Show and Versions keywords are always present, and the
        /// leading Point operator is optional, so only the point flag can change the shape of the
        /// result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsShowVersions ShowVersions
            (bool? point = default(bool?), Comments comments = null)
        {
            // A null flag defers to showVersionsPointDefaultValue, while true or false overrides
            // it. For example, point: false gives Option<TdsOperator>.Empty even when the field is
            // true, and point: null with the field true gives a Point operator token.
            return CreateShowVersions
                (((point.HasValue ? point.Value : this.showVersionsPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty), 
                 Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Show, comments),
                 Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Versions, comments));
        }

        /// <summary>
        /// Takes tokens that are already built and applies no defaults, so a caller that skips the
        /// public builder decides which slots are present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsShowVersions CreateShowVersions
            (Option<TdsOperator> point,
             TdsKeyword show,
             TdsKeyword versions)
        {
            // Arguments go to the constructor by position, in the order the tokens appear in the
            // written statement.
            return new TdsShowVersions
                (point,
                 show,
                 versions);
        }
        /// <summary>
        /// Builds a side-titles node with up to five slots: optional Point, optional Set, the
        /// required SideTitles keyword, optional OnOrOff and optional parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsSideTitles SideTitles
            (bool? point = default(bool?), bool? set = default(bool?), bool? onOrOff = default(bool?), TdsSideTitlesParameters parameters = null, Comments comments = null)
        {
            // C# evaluates arguments left to right, so the Instance calls run in slot order. Each
            // optional slot is decided on its own: point: true and set: null, with
            // sideTitlesSetDefaultValue false, give a Point token, no Set token, then the keyword.
            // The parameters argument has no per-instance default, and whatever reference is
            // passed goes to Option.New.
            return CreateSideTitles
                (((point.HasValue ? point.Value : this.sideTitlesPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty), 
                 ((set.HasValue ? set.Value : this.sideTitlesSetDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty),
                 Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.SideTitles, comments),
                 ((onOrOff.HasValue ? onOrOff.Value : this.sideTitlesOnOrOffDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Option<TdsKeyword>.Empty),
                 Option.New(parameters));
        }

        /// <summary>
        /// set and onOrOff are both Option&lt;TdsKeyword&gt;, so swapping them compiles but puts
        /// each keyword in the wrong slot. Keep the argument order matching the constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsSideTitles CreateSideTitles
            (Option<TdsOperator> point,
             Option<TdsKeyword> set,
             TdsKeyword sideTitles,
             Option<TdsKeyword> onOrOff,
             Option<TdsSideTitlesParameters> parameters)
        {
            // Passes the five slots straight through; no check is made here that a keyword matches
            // its slot.
            return new TdsSideTitles
                (point,
                 set,
                 sideTitles,
                 onOrOff,
                 parameters);
        }
        /// <summary>
        /// Builds the parameter node that SideTitles accepts. The caller chooses between a keyword
        /// and a literal-punctuator sequence, and that choice is passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsSideTitlesParameters SideTitlesParameters
            (Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
        {
            // There is no comments argument because the choice already holds built tokens and this
            // method creates none.
            return CreateSideTitlesParameters
                (parameters);
        }

        /// <summary>
        /// Internal counterpart that does the construction; the public method adds nothing to it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsSideTitlesParameters CreateSideTitlesParameters
            (Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
        {
            // The single Choice value becomes the node's only child.
            return new TdsSideTitlesParameters
                (parameters);
        }
        /// <summary>
        /// Builds a skip clause with a fixed shape: Comma punctuator, Skip keyword, Equals
        /// operator, then the literal n. No slot is optional and no per-instance default is read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsSkip Skip
            (TdsLiteral n, Comments comments = null)
        {
            // The same comments object goes to each of the three tokens created here. The literal
            // n is used as given and receives none of it.
            return CreateSkip
                (Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Comma, comments),
                 Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Skip, comments),
                 Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Equals, comments),
                 n);
        }

        /// <summary>
        /// The order is comma, keyword, operator, literal. The four types differ, so a call in the
        /// wrong order fails to compile instead of building a wrong node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsSkip CreateSkip
            (TdsPunctuator comma,
             TdsKeyword skip,
             TdsOperator equals,
             TdsLiteral n)
        {
            // Passes the four children to the constructor in written order.
            return new TdsSkip
                (comma,
                 skip,
                 equals,
                 n);
        }
        /// <summary>
        /// Builds a skip-double node with the same five-slot shape as SideTitles. Its flags fall
        /// back to the skipDouble*DefaultValue fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsSkipDouble SkipDouble
            (bool? point = default(bool?), bool? set = default(bool?), bool? onOrOff = default(bool?), TdsSkipDoubleParameters parameters = null, Comments comments = null)
        {
            // The SkipDouble keyword is always created. With all three flags null, presence
            // depends only on skipDoublePointDefaultValue, skipDoubleSetDefaultValue and
            // skipDoubleOnOrOffDefaultValue.
            return CreateSkipDouble
                (((point.HasValue ? point.Value : this.skipDoublePointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty), 
                 ((set.HasValue ? set.Value : this.skipDoubleSetDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty),
                 Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.SkipDouble, comments),
                 ((onOrOff.HasValue ? onOrOff.Value : this.skipDoubleOnOrOffDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Option<TdsKeyword>.Empty),
                 Option.New(parameters));
        }

        /// <summary>
        /// The two Option&lt;TdsKeyword&gt; slots, set and onOrOff, must stay in this order,
        /// because the compiler cannot tell them apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsSkipDouble CreateSkipDouble
            (Option<TdsOperator> point,
             Option<TdsKeyword> set,
             TdsKeyword skipDouble,
             Option<TdsKeyword> onOrOff,
             Option<TdsSkipDoubleParameters> parameters)
        {
            // Passes the slots to the constructor unchanged.
            return new TdsSkipDouble
                (point,
                 set,
                 skipDouble,
                 onOrOff,
                 parameters);
        }
        /// <summary>
        /// Builds the parameter node accepted by SkipDouble from a caller-made keyword-or-sequence
        /// choice.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsSkipDoubleParameters SkipDoubleParameters
            (Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
        {
            // Delegates directly; no tokens are created, so no comments apply.
            return CreateSkipDoubleParameters
                (parameters);
        }

        /// <summary>
        /// Internal builder used by SkipDoubleParameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsSkipDoubleParameters CreateSkipDoubleParameters
            (Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
        {
            // Wraps the choice as the node's single child.
            return new TdsSkipDoubleParameters
                (parameters);
        }
        /// <summary>
        /// Builds a skip-line node with optional Point, Set and OnOrOff around the required
        /// SkipLine keyword, plus optional parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsSkipLine SkipLine
            (bool? point = default(bool?), bool? set = default(bool?), bool? onOrOff = default(bool?), TdsSkipLineParameters parameters = null, Comments comments = null)
        {
            // Each flag is resolved against its own skipLine*DefaultValue field, independently of
            // the others. For example, set: true with both other flags false gives only the Set
            // and SkipLine keywords and the wrapped parameters.
            return CreateSkipLine
                (((point.HasValue ? point.Value : this.skipLinePointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty), 
                 ((set.HasValue ? set.Value : this.skipLineSetDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty),
                 Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.SkipLine, comments),
                 ((onOrOff.HasValue ? onOrOff.Value : this.skipLineOnOrOffDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Option<TdsKeyword>.Empty),
                 Option.New(parameters));
        }

        /// <summary>
        /// Takes resolved slots; no flag or default logic runs here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsSkipLine CreateSkipLine
            (Option<TdsOperator> point,
             Option<TdsKeyword> set,
             TdsKeyword skipLine,
             Option<TdsKeyword> onOrOff,
             Option<TdsSkipLineParameters> parameters)
        {
            // Child order must follow the constructor's positional order.
            return new TdsSkipLine
                (point,
                 set,
                 skipLine,
                 onOrOff,
                 parameters);
        }
        /// <summary>
        /// Builds the parameter node for SkipLine from a keyword-or-sequence choice.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsSkipLineParameters SkipLineParameters
            (Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
        {
            // Passes the choice through unchanged.
            return CreateSkipLineParameters
                (parameters);
        }

        /// <summary>
        /// Internal builder behind SkipLineParameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsSkipLineParameters CreateSkipLineParameters
            (Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
        {
            // The choice becomes the node's only child.
            return new TdsSkipLineParameters
                (parameters);
        }
        /// <summary>
        /// Builds a statement-independence node with four slots. It has no parameters slot, so the
        /// argument list ends at comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsStatementIndependence StatementIndependence
            (bool? point = default(bool?), bool? set = default(bool?), bool? onOrOff = default(bool?), Comments comments = null)
        {
            // Optional Point, optional Set, the required StatementIndependence keyword, then
            // optional OnOrOff. Each optional slot falls back to its
            // statementIndependence*DefaultValue field when the flag is null.
            return CreateStatementIndependence
                (((point.HasValue ? point.Value : this.statementIndependencePointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty), 
                 ((set.HasValue ? set.Value : this.statementIndependenceSetDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty),
                 Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.StatementIndependence, comments),
                 ((onOrOff.HasValue ? onOrOff.Value : this.statementIndependenceOnOrOffDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Option<TdsKeyword>.Empty));
        }

        /// <summary>
        /// set and onOrOff share a type, so their order here is checked only by position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsStatementIndependence CreateStatementIndependence
            (Option<TdsOperator> point,
             Option<TdsKeyword> set,
             TdsKeyword statementIndependence,
             Option<TdsKeyword> onOrOff)
        {
            // Passes the four slots to the constructor in written order.
            return new TdsStatementIndependence
                (point,
                 set,
                 statementIndependence,
                 onOrOff);
        }
        /// <summary>
        /// Wraps a top-level script element with an optional trailing Semicolon. The element is
        /// stored as given, and its own tokens are not touched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsStatementSColon StatementSColon
            (IScriptTopLevelElement statement, bool? semicolon = default(bool?), Comments comments = null)
        {
            // Only the semicolon is created here, so comments reaches that punctuator alone. A
            // null semicolon flag defers to statementSColonSemicolonDefaultValue.
            return CreateStatementSColon
                (statement, ((semicolon.HasValue ? semicolon.Value : this.statementSColonSemicolonDefaultValue) ? Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Semicolon, comments) : Option<TdsPunctuator>.Empty));
        }

        /// <summary>
        /// The statement comes first and the semicolon after, matching the written order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsStatementSColon CreateStatementSColon
            (IScriptTopLevelElement statement,
             Option<TdsPunctuator> semicolon)
        {
            // Pairs the element with the optional punctuator.
            return new TdsStatementSColon
                (statement,
                 semicolon);
        }
        /// <summary>
        /// Builds a suppress node with the five-slot shape: optional Point, optional Set, the
        /// Suppress keyword, optional OnOrOff and optional parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsSuppress Suppress
            (bool? point = default(bool?), bool? set = default(bool?), bool? onOrOff = default(bool?), TdsSuppressParameters parameters = null, Comments comments = null)
        {
            // Flags resolve against the suppress*DefaultValue fields. The parameters reference
            // goes to Option.New as passed, including when it is left at its default.
            return CreateSuppress
                (((point.HasValue ? point.Value : this.suppressPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty), 
                 ((set.HasValue ? set.Value : this.suppressSetDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty),
                 Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Suppress, comments),
                 ((onOrOff.HasValue ? onOrOff.Value : this.suppressOnOrOffDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Option<TdsKeyword>.Empty),
                 Option.New(parameters));
        }

        /// <summary>
        /// Internal constructor wrapper; the public Suppress method decides which slots are
        /// present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsSuppress CreateSuppress
            (Option<TdsOperator> point,
             Option<TdsKeyword> set,
             TdsKeyword suppress,
             Option<TdsKeyword> onOrOff,
             Option<TdsSuppressParameters> parameters)
        {
            // Positional pass-through of all five slots.
            return new TdsSuppress
                (point,
                 set,
                 suppress,
                 onOrOff,
                 parameters);
        }
        /// <summary>
        /// Builds the parameter node for Suppress from a keyword-or-sequence choice.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsSuppressParameters SuppressParameters
            (Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
        {
            // Delegates without creating tokens.
            return CreateSuppressParameters
                (parameters);
        }

        /// <summary>
        /// Internal builder behind SuppressParameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsSuppressParameters CreateSuppressParameters
            (Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
        {
            // The choice is the node's single child.
            return new TdsSuppressParameters
                (parameters);
        }
        /// <summary>
        /// Builds a tdp node with optional Point, optional Set, the Tdp keyword and an optional
        /// path, tdpid. It has no OnOrOff slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTdp Tdp
            (bool? point = default(bool?), bool? set = default(bool?), TdsPath tdpid = null, Comments comments = null)
        {
            // The path is the last slot and is wrapped by Option.New, like the parameters of other
            // nodes. Only the two flags read the tdp*DefaultValue fields.
            return CreateTdp
                (((point.HasValue ? point.Value : this.tdpPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty), 
                 ((set.HasValue ? set.Value : this.tdpSetDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty),
                 Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Tdp, comments),
                 Option.New(tdpid));
        }

        /// <summary>
        /// Path is last, after the keyword, matching written order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTdp CreateTdp
            (Option<TdsOperator> point,
             Option<TdsKeyword> set,
             TdsKeyword tdp,
             Option<TdsPath> tdpid)
        {
            // Passes the four slots to the constructor.
            return new TdsTdp
                (point,
                 set,
                 tdp,
                 tdpid);
        }
        /// <summary>
        /// Builds a timemsg node. Its fourth slot is an optional TimemsgParameter keyword rather
        /// than OnOrOff.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTimemsg Timemsg
            (bool? point = default(bool?), bool? set = default(bool?), bool? timemsgParameter = default(bool?), Comments comments = null)
        {
            // The fourth slot is governed by timemsgTimemsgParameterDefaultValue when its flag is
            // null. Point and Set follow the same rule as elsewhere, using their own timemsg
            // fields.
            return CreateTimemsg
                (((point.HasValue ? point.Value : this.timemsgPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty), 
                 ((set.HasValue ? set.Value : this.timemsgSetDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty),
                 Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Timemsg, comments),
                 ((timemsgParameter.HasValue ? timemsgParameter.Value : this.timemsgTimemsgParameterDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.TimemsgParameter, comments) : Option<TdsKeyword>.Empty));
        }

        /// <summary>
        /// The set and timemsgParameter slots are both Option&lt;TdsKeyword&gt;, so keep them in
        /// this order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTimemsg CreateTimemsg
            (Option<TdsOperator> point,
             Option<TdsKeyword> set,
             TdsKeyword timemsg,
             Option<TdsKeyword> timemsgParameter)
        {
            // Positional pass-through to the constructor.
            return new TdsTimemsg
                (point,
                 set,
                 timemsg,
                 timemsgParameter);
        }
        /// <summary>
        /// Builds a title-dashes node with the five-slot shape and titleDashes*DefaultValue
        /// fallbacks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTitleDashes TitleDashes
            (bool? point = default(bool?), bool? set = default(bool?), bool? onOrOff = default(bool?), TdsTitleDashesParameters parameters = null, Comments comments = null)
        {
            // Example: with every flag null and every titleDashes default false, the node holds
            // only the TitleDashes keyword and the wrapped parameters.
            return CreateTitleDashes
                (((point.HasValue ? point.Value : this.titleDashesPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty), 
                 ((set.HasValue ? set.Value : this.titleDashesSetDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty),
                 Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.TitleDashes, comments),
                 ((onOrOff.HasValue ? onOrOff.Value : this.titleDashesOnOrOffDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Option<TdsKeyword>.Empty),
                 Option.New(parameters));
        }

        /// <summary>
        /// Internal wrapper with no defaulting of its own.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTitleDashes CreateTitleDashes
            (Option<TdsOperator> point,
             Option<TdsKeyword> set,
             TdsKeyword titleDashes,
             Option<TdsKeyword> onOrOff,
             Option<TdsTitleDashesParameters> parameters)
        {
            // Passes all five slots through in written order.
            return new TdsTitleDashes
                (point,
                 set,
                 titleDashes,
                 onOrOff,
                 parameters);
        }
        /// <summary>
        /// Builds the parameter node for TitleDashes from a keyword-or-sequence choice.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTitleDashesParameters TitleDashesParameters
            (Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
        {
            // Passes the choice through unchanged.
            return CreateTitleDashesParameters
                (parameters);
        }

        /// <summary>
        /// Internal builder behind TitleDashesParameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTitleDashesParameters CreateTitleDashesParameters
            (Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
        {
            // The choice becomes the node's only child.
            return new TdsTitleDashesParameters
                (parameters);
        }
        /// <summary>
        /// Builds a titles node with optional Point, Set and OnOrOff around the Titles keyword, and
        /// no parameters slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTitles Titles
            (bool? point = default(bool?), bool? set = default(bool?), bool? onOrOff = default(bool?), Comments comments = null)
        {
            // Each optional token is created only when its resolved flag is true. Otherwise the
            // slot holds an empty option of the matching token type.
            return CreateTitles
                (((point.HasValue ? point.Value : this.titlesPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty), 
                 ((set.HasValue ? set.Value : this.titlesSetDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty),
                 Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Titles, comments),
                 ((onOrOff.HasValue ? onOrOff.Value : this.titlesOnOrOffDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Option<TdsKeyword>.Empty));
        }

        /// <summary>
        /// set and onOrOff must stay in constructor order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTitles CreateTitles
            (Option<TdsOperator> point,
             Option<TdsKeyword> set,
             TdsKeyword titles,
             Option<TdsKeyword> onOrOff)
        {
            // Four-slot positional pass-through.
            return new TdsTitles
                (point,
                 set,
                 titles,
                 onOrOff);
        }
        /// <summary>
        /// Builds a tmsmmsg node with three slots: optional Point, the Tmsmmsg keyword and optional
        /// OnOrOff. It has no Set slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTmsmmsg Tmsmmsg
            (bool? point = default(bool?), bool? onOrOff = default(bool?), Comments comments = null)
        {
            // Only point and onOrOff are resolved, against tmsmmsgPointDefaultValue and
            // tmsmmsgOnOrOffDefaultValue.
            return CreateTmsmmsg
                (((point.HasValue ? point.Value : this.tmsmmsgPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty), 
                 Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Tmsmmsg, comments),
                 ((onOrOff.HasValue ? onOrOff.Value : this.tmsmmsgOnOrOffDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Option<TdsKeyword>.Empty));
        }

        /// <summary>
        /// The slot types differ in turn, so the compiler enforces this order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTmsmmsg CreateTmsmmsg
            (Option<TdsOperator> point,
             TdsKeyword tmsmmsg,
             Option<TdsKeyword> onOrOff)
        {
            // Passes the three slots to the constructor.
            return new TdsTmsmmsg
                (point,
                 tmsmmsg,
                 onOrOff);
        }
        /// <summary>
        /// Builds a tot-cols node. The keyword comes first, then an optional Equals, then the
        /// literal n. Unlike Skip, the Equals can be left out.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTotCols TotCols
            (TdsLiteral n, bool? equals = default(bool?), Comments comments = null)
        {
            // Example: equals: null with totColsEqualsDefaultValue false gives an empty Equals
            // slot, so the node holds the keyword followed directly by n.
            return CreateTotCols
                (Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.TotCols, comments),
                 ((equals.HasValue ? equals.Value : this.totColsEqualsDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Equals, comments) : Option<TdsOperator>.Empty), 
                 n);
        }

        /// <summary>
        /// The literal n is required and is not wrapped in an option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTotCols CreateTotCols
            (TdsKeyword totCols,
             Option<TdsOperator> equals,
             TdsLiteral n)
        {
            // Passes keyword, optional operator and literal in written order.
            return new TdsTotCols
                (totCols,
                 equals,
                 n);
        }
        /// <summary>
        /// Builds a trim-trailing-spaces node with the four-slot Point, Set, keyword, OnOrOff
        /// shape.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTrimTrailingSpaces TrimTrailingSpaces
            (bool? point = default(bool?), bool? set = default(bool?), bool? onOrOff = default(bool?), Comments comments = null)
        {
            // Null flags defer to the trimTrailingSpaces*DefaultValue fields. The keyword token is
            // always built, whatever the flags are.
            return CreateTrimTrailingSpaces
                (((point.HasValue ? point.Value : this.trimTrailingSpacesPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty), 
                 ((set.HasValue ? set.Value : this.trimTrailingSpacesSetDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty),
                 Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.TrimTrailingSpaces, comments),
                 ((onOrOff.HasValue ? onOrOff.Value : this.trimTrailingSpacesOnOrOffDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Option<TdsKeyword>.Empty));
        }

        /// <summary>
        /// Internal wrapper that takes resolved slots.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTrimTrailingSpaces CreateTrimTrailingSpaces
            (Option<TdsOperator> point,
             Option<TdsKeyword> set,
             TdsKeyword trimTrailingSpaces,
             Option<TdsKeyword> onOrOff)
        {
            // Positional pass-through of the four slots.
            return new TdsTrimTrailingSpaces
                (point,
                 set,
                 trimTrailingSpaces,
                 onOrOff);
        }
        /// <summary>
        /// Builds the smallest node in this group: an optional Point followed by the Tso keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTso Tso
            (bool? point = default(bool?), Comments comments = null)
        {
            // With point null, presence depends only on tsoPointDefaultValue.
            return CreateTso
                (((point.HasValue ? point.Value : this.tsoPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty), 
                 Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Tso, comments));
        }

        /// <summary>
        /// Takes the resolved Point slot and the keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTso CreateTso
            (Option<TdsOperator> point,
             TdsKeyword tso)
        {
            // Passes both to the constructor in written order.
            return new TdsTso
                (point,
                 tso);
        }
        /// <summary>
        /// Builds an underline node with the five-slot shape and underLine*DefaultValue fallbacks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsUnderLine UnderLine
            (bool? point = default(bool?), bool? set = default(bool?), bool? onOrOff = default(bool?), TdsUnderLineParameters parameters = null, Comments comments = null)
        {
            // Arguments are evaluated left to right, so the Point, Set, UnderLine and OnOrOff
            // tokens are requested in that order. Each receives the same comments object.
            return CreateUnderLine
                (((point.HasValue ? point.Value : this.underLinePointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty), 
                 ((set.HasValue ? set.Value : this.underLineSetDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty),
                 Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.UnderLine, comments),
                 ((onOrOff.HasValue ? onOrOff.Value : this.underLineOnOrOffDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Option<TdsKeyword>.Empty),
                 Option.New(parameters));
        }

        /// <summary>
        /// The set and onOrOff slots share a type, so keep them in constructor order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsUnderLine CreateUnderLine
            (Option<TdsOperator> point,
             Option<TdsKeyword> set,
             TdsKeyword underLine,
             Option<TdsKeyword> onOrOff,
             Option<TdsUnderLineParameters> parameters)
        {
            // Passes all five slots through.
            return new TdsUnderLine
                (point,
                 set,
                 underLine,
                 onOrOff,
                 parameters);
        }
        /// <summary>
        /// Builds the parameter node for UnderLine from a keyword-or-sequence choice.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsUnderLineParameters UnderLineParameters
            (Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
        {
            // Delegates directly; no tokens are created here.
            return CreateUnderLineParameters
                (parameters);
        }

        /// <summary>
        /// Internal builder behind UnderLineParameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsUnderLineParameters CreateUnderLineParameters
            (Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
        {
            // Wraps the choice as the node's single child.
            return new TdsUnderLineParameters
                (parameters);
        }
    }
}
