/*
 * Builds Python syntax-tree nodes for match patterns, slices, decorators, annotations, function
 * and class definitions, if/elif/else chains, blocks and whole programs. Each public builder fills
 * in what the caller left out. Omitted sequences become empty sequences, omitted optional parts
 * become empty Options, and omitted required children come from other builders called through
 * Instance. The builder also creates the fixed keyword, punctuator, operator and comma tokens
 * itself, then hands everything in source order to an internal Create method. Some Create methods
 * pass a default LocationInfo by reference when the node would hold no content; the others call
 * the plain constructor.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.Python.AST
{
	public partial class PyEmit : Emit
	{
		/// <summary>
		/// Picks the constructor by content. Only an empty sequence with no trailing comma takes
		/// the by-ref LocationInfo path; an empty sequence that has a comma still uses the plain
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyMaybeSequencePattern CreateMaybeSequencePattern(Sequence<PyMaybeStarPattern, PyComma> maybeStarPatternSequence, Option<PyComma> comma)
		{
			if(maybeStarPatternSequence.IsEmpty
				&& maybeStarPatternSequence.IsEmpty
				&& !comma.HasValue
			)
			{
				LocationInfo _locationinfo_ = default;
				// The local exists only because a ref argument needs a variable, and it is left at
				// its default value.
				return new PyMaybeSequencePattern(maybeStarPatternSequence, comma, ref _locationinfo_);
			}
			return new PyMaybeSequencePattern(maybeStarPatternSequence, comma);
		}

		/// <summary>
		/// A comma token is always placed after the first star pattern, made with the given
		/// comments. So even with no further patterns the node reads as "p," and never as a bare
		/// "p".
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyOpenSequencePattern OpenSequencePattern(PyMaybeStarPattern maybeStarPattern, PyMaybeSequencePattern? maybeSequencePattern = default, Comments comments = default)
		{
			// The empty Option is cast to the node type so both operands of ?? agree; the
			// parameter then takes it back as an Option, so a missing tail is stored as empty
			// rather than null.
			return CreateOpenSequencePattern(maybeStarPattern, Instance.Comma(comments), maybeSequencePattern ?? (PyMaybeSequencePattern)Option<PyMaybeSequencePattern>.Empty);
		}

		[ExcludeFromCodeCoverage]
		internal PyOpenSequencePattern CreateOpenSequencePattern(PyMaybeStarPattern maybeStarPattern, PyComma comma, Option<PyMaybeSequencePattern> maybeSequencePattern)
		{
			return new PyOpenSequencePattern(maybeStarPattern, comma, maybeSequencePattern);
		}

		[ExcludeFromCodeCoverage]
		public PyOrPattern OrPattern(Sequence<PyClosedPattern, PyPipe>? closedPatterns = default)
		{
			// A null argument is replaced by the shared empty sequence, so CreateOrPattern never
			// receives null.
			return CreateOrPattern(closedPatterns == null ? Sequence<PyClosedPattern, PyPipe>.Empty : closedPatterns);
		}
		
		[ExcludeFromCodeCoverage]
		internal PyOrPattern CreateOrPattern(Sequence<PyClosedPattern, PyPipe> closedPatterns)
		{
			// With no alternatives the or-pattern has no content of its own, so it gets a default
			// LocationInfo.
			if(closedPatterns.IsEmpty
				&& closedPatterns.IsEmpty
			)
			{
				LocationInfo _locationinfo_ = default;
				return new PyOrPattern(closedPatterns, ref _locationinfo_);
			}
			return new PyOrPattern(closedPatterns);
		}

		[ExcludeFromCodeCoverage]
		public PyPattern Pattern(PyOrPattern? orPattern = default, PyAsPatternCaptureTarget? asPatternCaptureTarget = default)
		{
			// A missing or-pattern is built through Instance.OrPattern(), which yields an empty
			// one; the capture target becomes an empty Option.
			return CreatePattern(orPattern ?? Instance.OrPattern(), asPatternCaptureTarget ?? (PyAsPatternCaptureTarget)Option<PyAsPatternCaptureTarget>.Empty);
		}

		[ExcludeFromCodeCoverage]
		internal PyPattern CreatePattern(PyOrPattern orPattern, Option<PyAsPatternCaptureTarget> asPatternCaptureTarget)
		{
			// A null GetStart() on the or-pattern is taken to mean it holds nothing. Calling
			// Pattern() with no arguments reaches this default-location branch twice: once inside
			// CreateOrPattern for the empty sequence, and once here because there is also no
			// capture target.
			if(orPattern.GetStart() == null
				&& !asPatternCaptureTarget.HasValue
			)
			{
				LocationInfo _locationinfo_ = default;
				return new PyPattern(orPattern, asPatternCaptureTarget, ref _locationinfo_);
			}
			return new PyPattern(orPattern, asPatternCaptureTarget);
		}

		[ExcludeFromCodeCoverage]
		public PyPositionalPatterns PositionalPatterns(Sequence<PyPattern, PyComma>? patterns = default)
		{
			// Null becomes the empty sequence, which then selects the default-location constructor
			// below.
			return CreatePositionalPatterns(patterns == null ? Sequence<PyPattern, PyComma>.Empty : patterns);
		}
		
		[ExcludeFromCodeCoverage]
		internal PyPositionalPatterns CreatePositionalPatterns(Sequence<PyPattern, PyComma> patterns)
		{
			// Only an empty pattern list takes the by-ref LocationInfo path.
			if(patterns.IsEmpty
				&& patterns.IsEmpty
			)
			{
				LocationInfo _locationinfo_ = default;
				return new PyPositionalPatterns(patterns, ref _locationinfo_);
			}
			return new PyPositionalPatterns(patterns);
		}

		[ExcludeFromCodeCoverage]
		public PySubjectStarNamedExpr SubjectStarNamedExpr(PyStarNamedExpr starNamedExpr, PyStarNamedExprs? starNamedExprs = default, Comments comments = default)
		{
			// Like OpenSequencePattern, a comma always follows the first expression. The comments
			// go on that comma, and an absent tail becomes an empty Option.
			return CreateSubjectStarNamedExpr(starNamedExpr, Instance.Comma(comments), starNamedExprs ?? (PyStarNamedExprs)Option<PyStarNamedExprs>.Empty);
		}

		[ExcludeFromCodeCoverage]
		internal PySubjectStarNamedExpr CreateSubjectStarNamedExpr(PyStarNamedExpr starNamedExpr, PyComma comma, Option<PyStarNamedExprs> starNamedExprs)
		{
			return new PySubjectStarNamedExpr(starNamedExpr, comma, starNamedExprs);
		}

		[ExcludeFromCodeCoverage]
		public PyValuePattern ValuePattern(PyAttr? attr = default)
		{
			// An omitted attr is built by Instance.Attr(), so the value pattern always has a child
			// to test with GetStart().
			return CreateValuePattern(attr ?? Instance.Attr());
		}
		
		[ExcludeFromCodeCoverage]
		internal PyValuePattern CreateValuePattern(PyAttr attr)
		{
			// The default-location constructor is chosen only when the attr child reports no
			// start.
			if(attr.GetStart() == null
			)
			{
				LocationInfo _locationinfo_ = default;
				return new PyValuePattern(attr, ref _locationinfo_);
			}
			return new PyValuePattern(attr);
		}

		[ExcludeFromCodeCoverage]
		public PyBMaybeSeqPattern BMaybeSeqPattern(PyMaybeSequencePattern? maybeSequencePattern = default, Comments comments = default)
		{
			// The same comments value is given to both the Lbracket and the Rbracket token. The
			// content between them may be empty, which yields "[]".
			return CreateBMaybeSeqPattern(Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Lbracket, comments), maybeSequencePattern ?? (PyMaybeSequencePattern)Option<PyMaybeSequencePattern>.Empty, Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Rbracket, comments));
		}

		[ExcludeFromCodeCoverage]
		internal PyBMaybeSeqPattern CreateBMaybeSeqPattern(PyPunctuator lbracket, Option<PyMaybeSequencePattern> maybeSequencePattern, PyPunctuator rbracket)
		{
			return new PyBMaybeSeqPattern(lbracket, maybeSequencePattern, rbracket);
		}

		[ExcludeFromCodeCoverage]
		public PyPOpenSeqPattern POpenSeqPattern(PyOpenSequencePattern? openSequencePattern = default, Comments comments = default)
		{
			// Wraps the optional open sequence pattern in Lpar and Rpar tokens that share one
			// comments value; with no pattern the result is "()".
			return CreatePOpenSeqPattern(Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Lpar, comments), openSequencePattern ?? (PyOpenSequencePattern)Option<PyOpenSequencePattern>.Empty, Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal PyPOpenSeqPattern CreatePOpenSeqPattern(PyPunctuator lpar, Option<PyOpenSequencePattern> openSequencePattern, PyPunctuator rpar)
		{
			return new PyPOpenSeqPattern(lpar, openSequencePattern, rpar);
		}

		[ExcludeFromCodeCoverage]
		public PyStarCapturePattern StarCapturePattern(PyCapturePattern capturePattern, Comments comments = default)
		{
			// Puts a Star operator in front of the capture pattern; the comments attach to that
			// operator only.
			return CreateStarCapturePattern(Instance.Operator(Snowflake.SnowConvert.Python.AST.Operator.Star, comments), capturePattern);
		}

		[ExcludeFromCodeCoverage]
		internal PyStarCapturePattern CreateStarCapturePattern(PyOperator star, PyCapturePattern capturePattern)
		{
			return new PyStarCapturePattern(star, capturePattern);
		}

		[ExcludeFromCodeCoverage]
		public PyStarWildcard StarWildcard(Comments comments = default)
		{
			// Both tokens are made from the same comments value, giving a Star operator followed
			// by an Underscore punctuator.
			return CreateStarWildcard(Instance.Operator(Snowflake.SnowConvert.Python.AST.Operator.Star, comments), Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Underscore, comments));
		}

		[ExcludeFromCodeCoverage]
		internal PyStarWildcard CreateStarWildcard(PyOperator star, PyPunctuator underscore)
		{
			return new PyStarWildcard(star, underscore);
		}

		[ExcludeFromCodeCoverage]
		public PyBlock Block(Sequence<PyStat>? stats = default)
		{
			// A null statement list becomes empty. Other builders rely on this when they default
			// their body with Instance.Block().
			return CreateBlock(stats == null ? Sequence<PyStat>.Empty : stats);
		}
		
		[ExcludeFromCodeCoverage]
		internal PyBlock CreateBlock(Sequence<PyStat> stats)
		{
			// An empty block is built with a default LocationInfo. This is the case for every body
			// that was left out of FuncDef, ClassDef, Else and the if/elif builders.
			if(stats.IsEmpty)
			{
				LocationInfo _locationinfo_ = default;
				return new PyBlock(stats, ref _locationinfo_);
			}
			return new PyBlock(stats);
		}

		[ExcludeFromCodeCoverage]
		public PyColonExpr ColonExpr(PyExpr? expr = default, Comments comments = default)
		{
			// The colon is always emitted, and the expression after it is optional; ColonExpr()
			// alone is just ":".
			return CreateColonExpr(Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Colon, comments), expr ?? (PyExpr)Option<PyExpr>.Empty);
		}

		[ExcludeFromCodeCoverage]
		internal PyColonExpr CreateColonExpr(PyPunctuator colon, Option<PyExpr> expr)
		{
			return new PyColonExpr(colon, expr);
		}

		[ExcludeFromCodeCoverage]
		public PyDecorator Decorator(PyNamedExpr namedExpr, Comments comments = default)
		{
			// Places an At operator before the named expression; the comments go on that operator.
			return CreateDecorator(Instance.Operator(Snowflake.SnowConvert.Python.AST.Operator.At, comments), namedExpr);
		}

		[ExcludeFromCodeCoverage]
		internal PyDecorator CreateDecorator(PyOperator at, PyNamedExpr namedExpr)
		{
			return new PyDecorator(at, namedExpr);
		}

		[ExcludeFromCodeCoverage]
		public PyDecorators Decorators(Sequence<PyDecorator>? decorator = default)
		{
			// A null list becomes empty, and CreateDecorators then uses the default-location
			// constructor.
			return CreateDecorators(decorator == null ? Sequence<PyDecorator>.Empty : decorator);
		}
		
		[ExcludeFromCodeCoverage]
		internal PyDecorators CreateDecorators(Sequence<PyDecorator> decorator)
		{
			if(decorator.IsEmpty)
			{
				LocationInfo _locationinfo_ = default;
				return new PyDecorators(decorator, ref _locationinfo_);
			}
			return new PyDecorators(decorator);
		}

		[ExcludeFromCodeCoverage]
		public PyProgram Program(Sequence<PyStat>? stats = default)
		{
			// Same defaulting as Block: a null or empty statement list gives a program built with
			// a default LocationInfo.
			return CreateProgram(stats == null ? Sequence<PyStat>.Empty : stats);
		}
		
		[ExcludeFromCodeCoverage]
		internal PyProgram CreateProgram(Sequence<PyStat> stats)
		{
			if(stats.IsEmpty)
			{
				LocationInfo _locationinfo_ = default;
				return new PyProgram(stats, ref _locationinfo_);
			}
			return new PyProgram(stats);
		}

		[ExcludeFromCodeCoverage]
		public PySliceColon SliceColon(PyExpr? expr1 = default, PyExpr? expr2 = default, PyColonExpr? colonExpr = default, Comments comments = default)
		{
			// Only the middle colon is required. SliceColon() gives ":" alone, while SliceColon(a,
			// b, ColonExpr(c)) gives a, colon, b, then the colon-expression ": c".
			return CreateSliceColon(expr1 ?? (PyExpr)Option<PyExpr>.Empty, Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Colon, comments), expr2 ?? (PyExpr)Option<PyExpr>.Empty, colonExpr ?? (PyColonExpr)Option<PyColonExpr>.Empty);
		}

		[ExcludeFromCodeCoverage]
		internal PySliceColon CreateSliceColon(Option<PyExpr> expr1, PyPunctuator colon, Option<PyExpr> expr2, Option<PyColonExpr> colonExpr)
		{
			return new PySliceColon(expr1, colon, expr2, colonExpr);
		}

		/// <summary>
		/// Like SliceExprSlice, SliceSingle, SliceStarred and AnnotatedYield, this builder takes a
		/// required child, adds no tokens and has no defaults; it only puts that child under a new
		/// parent.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PySliceExpr SliceExpr(PyNamedExpr namedExpr)
		{
			return CreateSliceExpr(namedExpr);
		}

		[ExcludeFromCodeCoverage]
		internal PySliceExpr CreateSliceExpr(PyNamedExpr namedExpr)
		{
			return new PySliceExpr(namedExpr);
		}

		[ExcludeFromCodeCoverage]
		public PySliceExprSlice SliceExprSlice(PySlice slice)
		{
			return CreateSliceExprSlice(slice);
		}

		[ExcludeFromCodeCoverage]
		internal PySliceExprSlice CreateSliceExprSlice(PySlice slice)
		{
			return new PySliceExprSlice(slice);
		}

		[ExcludeFromCodeCoverage]
		public PySliceMultiple SliceMultiple(Sequence<PySliceStarredExpr, PyComma>? sliceSequence = default, bool? comma = default, Comments comments = default)
		{
			// The bool flag only decides whether a trailing comma token exists. A null flag falls
			// back to sliceMultipleCommaDefaultValue; true adds a comma carrying the comments, and
			// false leaves an empty Option.
			return CreateSliceMultiple(sliceSequence == null ? Sequence<PySliceStarredExpr, PyComma>.Empty : sliceSequence, (comma ?? sliceMultipleCommaDefaultValue) ? Instance.Comma(comments) : Option<PyComma>.Empty);
		}
		
		[ExcludeFromCodeCoverage]
		internal PySliceMultiple CreateSliceMultiple(Sequence<PySliceStarredExpr, PyComma> sliceSequence, Option<PyComma> comma)
		{
			// Mirrors CreateMaybeSequencePattern: an empty slice list with no trailing comma is
			// the only case given a default LocationInfo.
			if(sliceSequence.IsEmpty
				&& sliceSequence.IsEmpty
				&& !comma.HasValue
			)
			{
				LocationInfo _locationinfo_ = default;
				return new PySliceMultiple(sliceSequence, comma, ref _locationinfo_);
			}
			return new PySliceMultiple(sliceSequence, comma);
		}

		[ExcludeFromCodeCoverage]
		public PySliceSingle SliceSingle(PySlice slice)
		{
			return CreateSliceSingle(slice);
		}

		[ExcludeFromCodeCoverage]
		internal PySliceSingle CreateSliceSingle(PySlice slice)
		{
			return new PySliceSingle(slice);
		}

		[ExcludeFromCodeCoverage]
		public PySliceStarred SliceStarred(PyStarredExpr starredExpr)
		{
			return CreateSliceStarred(starredExpr);
		}

		[ExcludeFromCodeCoverage]
		internal PySliceStarred CreateSliceStarred(PyStarredExpr starredExpr)
		{
			return new PySliceStarred(starredExpr);
		}

		[ExcludeFromCodeCoverage]
		public PyAnnotatedStars AnnotatedStars(PyStarExprs? starExprs = default)
		{
			// An omitted child is built through Instance.StarExprs(); whether that child reports a
			// start decides the constructor below.
			return CreateAnnotatedStars(starExprs ?? Instance.StarExprs());
		}
		
		[ExcludeFromCodeCoverage]
		internal PyAnnotatedStars CreateAnnotatedStars(PyStarExprs starExprs)
		{
			// Takes the default-location path only when the star expressions report no start
			// position.
			if(starExprs.GetStart() == null
			)
			{
				LocationInfo _locationinfo_ = default;
				return new PyAnnotatedStars(starExprs, ref _locationinfo_);
			}
			return new PyAnnotatedStars(starExprs);
		}

		[ExcludeFromCodeCoverage]
		public PyAnnotatedYield AnnotatedYield(PyYieldExpr yieldExpr)
		{
			return CreateAnnotatedYield(yieldExpr);
		}

		[ExcludeFromCodeCoverage]
		internal PyAnnotatedYield CreateAnnotatedYield(PyYieldExpr yieldExpr)
		{
			return new PyAnnotatedYield(yieldExpr);
		}

		[ExcludeFromCodeCoverage]
		public PyArrowExpr ArrowExpr(PyTypeHint typeHint, bool? backSlash = default, Comments comments = default)
		{
			// The optional BackSlash punctuator goes before the Arrow operator. A null flag uses
			// arrowExprBackSlashDefaultValue, and both tokens share the comments value.
			return CreateArrowExpr((backSlash ?? arrowExprBackSlashDefaultValue) ? Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, Instance.Operator(Snowflake.SnowConvert.Python.AST.Operator.Arrow, comments), typeHint);
		}

		[ExcludeFromCodeCoverage]
		internal PyArrowExpr CreateArrowExpr(Option<PyPunctuator> backSlash, PyOperator arrow, PyTypeHint typeHint)
		{
			return new PyArrowExpr(backSlash, arrow, typeHint);
		}

		[ExcludeFromCodeCoverage]
		public PyFuncDef FuncDef(PyName name, PyDecorators? decorators = default, bool? async = default, PyParams? @params = default, PyArrowExpr? arrowExpr = default, bool? backSlash = default, PyFuncTypeComment? funcTypeComment = default, PyBlock? block = default, Comments comments = default)
		{
			// The arguments are reordered into source order: decorators, async, def, name, "(",
			// params, ")", arrow, backslash, ":", type comment, block. One comments value goes to
			// every token made here. The two bool flags fall back to their DefaultValue fields
			// when null, and an omitted block becomes an empty Instance.Block().
			return CreateFuncDef(decorators ?? (PyDecorators)Option<PyDecorators>.Empty, (async ?? funcDefAsyncDefaultValue) ? Instance.Async(comments) : Option<PyAsync>.Empty, Instance.Keyword(Snowflake.SnowConvert.Python.AST.Keyword.Def, comments), name, Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Lpar, comments), @params ?? (PyParams)Option<PyParams>.Empty, Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Rpar, comments), arrowExpr ?? (PyArrowExpr)Option<PyArrowExpr>.Empty, (backSlash ?? funcDefBackSlashDefaultValue) ? Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Colon, comments), funcTypeComment ?? (PyFuncTypeComment)Option<PyFuncTypeComment>.Empty, block ?? Instance.Block());
		}

		[ExcludeFromCodeCoverage]
		internal PyFuncDef CreateFuncDef(Option<PyDecorators> decorators, Option<PyAsync> async, PyKeyword def, PyName name, PyPunctuator lpar, Option<PyParams> @params, PyPunctuator rpar, Option<PyArrowExpr> arrowExpr, Option<PyPunctuator> backSlash, PyPunctuator colon, Option<PyFuncTypeComment> funcTypeComment, PyBlock block)
		{
			return new PyFuncDef(decorators, async, def, name, lpar, @params, rpar, arrowExpr, backSlash, colon, funcTypeComment, block);
		}

		[ExcludeFromCodeCoverage]
		public PyElifStatElif ElifStatElif(PyNamedExpr namedExpr, PyElifStat elifStat, PyBlock? block = default, Comments comments = default)
		{
			// The public signature takes elifStat before block, but the node stores block before
			// elifStat; the call swaps them into source order after the Elif keyword and colon.
			return CreateElifStatElif(Instance.Keyword(Snowflake.SnowConvert.Python.AST.Keyword.Elif, comments), namedExpr, Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Colon, comments), block ?? Instance.Block(), elifStat);
		}

		[ExcludeFromCodeCoverage]
		internal PyElifStatElif CreateElifStatElif(PyKeyword elif, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, PyElifStat elifStat)
		{
			return new PyElifStatElif(elif, namedExpr, colon, block, elifStat);
		}

		[ExcludeFromCodeCoverage]
		public PyElifStatElse ElifStatElse(PyNamedExpr namedExpr, PyBlock? block = default, PyElse? @else = default, Comments comments = default)
		{
			// The leading keyword is Elif, not If. The optional else part becomes an empty Option
			// when omitted, so the chain can end without an else.
			return CreateElifStatElse(Instance.Keyword(Snowflake.SnowConvert.Python.AST.Keyword.Elif, comments), namedExpr, Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Colon, comments), block ?? Instance.Block(), @else ?? (PyElse)Option<PyElse>.Empty);
		}

		[ExcludeFromCodeCoverage]
		internal PyElifStatElse CreateElifStatElse(PyKeyword elif, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, Option<PyElse> @else)
		{
			return new PyElifStatElse(elif, namedExpr, colon, block, @else);
		}

		[ExcludeFromCodeCoverage]
		public PyElse Else(PyBlock? block = default, Comments comments = default)
		{
			// An Else keyword and a colon share the comments value, followed by the block; a
			// missing block becomes empty.
			return CreateElse(Instance.Keyword(Snowflake.SnowConvert.Python.AST.Keyword.Else, comments), Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Colon, comments), block ?? Instance.Block());
		}

		[ExcludeFromCodeCoverage]
		internal PyElse CreateElse(PyKeyword @else, PyPunctuator colon, PyBlock block)
		{
			return new PyElse(@else, colon, block);
		}

		[ExcludeFromCodeCoverage]
		public PyIfElif IfElif(PyNamedExpr namedExpr, PyElifStat elifStat, PyBlock? block = default, Comments comments = default)
		{
			// Same shape as ElifStatElif but starts with the If keyword. The next link in the
			// chain is required and is moved after the block.
			return CreateIfElif(Instance.Keyword(Snowflake.SnowConvert.Python.AST.Keyword.If, comments), namedExpr, Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Colon, comments), block ?? Instance.Block(), elifStat);
		}

		[ExcludeFromCodeCoverage]
		internal PyIfElif CreateIfElif(PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, PyElifStat elifStat)
		{
			return new PyIfElif(@if, namedExpr, colon, block, elifStat);
		}

		[ExcludeFromCodeCoverage]
		public PyIfElse IfElse(PyNamedExpr namedExpr, PyBlock? block = default, PyElse? @else = default, Comments comments = default)
		{
			// Builds an if with an optional else; the If keyword and colon get the comments, and
			// an omitted block or else is defaulted to empty.
			return CreateIfElse(Instance.Keyword(Snowflake.SnowConvert.Python.AST.Keyword.If, comments), namedExpr, Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Colon, comments), block ?? Instance.Block(), @else ?? (PyElse)Option<PyElse>.Empty);
		}

		[ExcludeFromCodeCoverage]
		internal PyIfElse CreateIfElse(PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, Option<PyElse> @else)
		{
			return new PyIfElse(@if, namedExpr, colon, block, @else);
		}

		[ExcludeFromCodeCoverage]
		public PyClassDef ClassDef(PyName name, PyDecorators? decorators = default, PyTailArguments? tailArguments = default, PyBlock? block = default, Comments comments = default)
		{
			// No parenthesis tokens are created here; anything after the name comes only through
			// the optional tailArguments. The Class keyword and colon share the comments value,
			// and a missing body becomes an empty block.
			return CreateClassDef(decorators ?? (PyDecorators)Option<PyDecorators>.Empty, Instance.Keyword(Snowflake.SnowConvert.Python.AST.Keyword.Class, comments), name, tailArguments ?? (PyTailArguments)Option<PyTailArguments>.Empty, Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Colon, comments), block ?? Instance.Block());
		}

		[ExcludeFromCodeCoverage]
		internal PyClassDef CreateClassDef(Option<PyDecorators> decorators, PyKeyword @class, PyName name, Option<PyTailArguments> tailArguments, PyPunctuator colon, PyBlock block)
		{
			return new PyClassDef(decorators, @class, name, tailArguments, colon, block);
		}

	}
}
