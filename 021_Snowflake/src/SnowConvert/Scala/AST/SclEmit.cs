/*
 * Builds Scala syntax-tree nodes. Each public factory method is paired with an internal Create
 * method that only calls the node's constructor. The public method fills in whatever the caller
 * left out: a null child becomes a fresh default node from Instance, an empty Sequence or an empty
 * Option. A nullable Boolean flag falls back to a class-level default field to decide whether an
 * optional keyword or newline token is present. Fixed tokens (keywords, punctuators, operators)
 * are made through Instance and get the same Comments argument, then go to the Create method in
 * the order they appear in Scala source.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
    public partial class SclEmit : Emit
    {
        /// <summary>
        /// ExcludeFromCodeCoverage tells coverage tools to skip this member, and every method in
        /// this class carries it. This factory builds an `object` definition and adds a leading
        /// `case` keyword only when the flag resolves to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclTmplDefObjectDef TmplDefObjectDef(SclObjectDef objectDef, Boolean? @case = default(Boolean?), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // A null flag is replaced by the class's default field before the test. Passing true
            // wraps a `case` keyword token in an Option, giving `case object ...`. Passing false,
            // or null while the default is false, stores Option<SclKeyword>.Empty, giving a plain
            // `object ...`.
            var Case = ((@case ?? tmplDefObjectDefCaseDefaultValue) == true ? ((Zenletia.Common.AST.Option<SclKeyword>)(Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Case, comments))) : Option<SclKeyword>.Empty);
            var @object = Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Object, comments);
            // The `object` keyword is always built, and the same comments value goes to both
            // keywords. A comment supplied here is therefore attached to each token that gets
            // created, not to just one.
            return CreateTmplDefObjectDef(@case: Case, @object: @object, objectDef: objectDef);
        }
        [ExcludeFromCodeCoverage]
        internal SclTmplDefObjectDef CreateTmplDefObjectDef(Zenletia.Common.AST.Option<SclKeyword> @case, SclKeyword @object, SclObjectDef objectDef)
        {
            // The Create methods do no defaulting of their own. Code in the assembly that calls
            // them directly must already hold every token and child node, including empty Options
            // where a part is absent.
            return new SclTmplDefObjectDef(@case, @object, objectDef);
        }
        [ExcludeFromCodeCoverage]
        public SclTmplDefTraitDef TmplDefTraitDef(SclTraitDef traitDef, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Unlike the object form, a trait definition has no optional prefix. The `trait`
            // keyword is always created and carries the given comments.
            var trait = Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Trait, comments);
            return CreateTmplDefTraitDef(trait: trait, traitDef: traitDef);
        }
        [ExcludeFromCodeCoverage]
        internal SclTmplDefTraitDef CreateTmplDefTraitDef(SclKeyword trait, SclTraitDef traitDef)
        {
            return new SclTmplDefTraitDef(trait: trait, traitDef: traitDef);
        }
        [ExcludeFromCodeCoverage]
        public SclTopStatComment TopStatComment(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // The node holds nothing but a semicolon punctuator, and the comments are attached to
            // that single token.
            var semicolon = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Semicolon, comments);
            return CreateTopStatComment(semicolon: semicolon);
        }
        [ExcludeFromCodeCoverage]
        internal SclTopStatComment CreateTopStatComment(SclPunctuator semicolon)
        {
            return new SclTopStatComment(semicolon: semicolon);
        }
        [ExcludeFromCodeCoverage]
        public SclTopStatImport TopStatImport(SclImport import = null)
        {
            import = (import ?? Instance.Import());
            // A null import is replaced with whatever Instance.Import() builds with no arguments,
            // so the statement always wraps a node.
            return CreateTopStatImport(import: import);
        }
        [ExcludeFromCodeCoverage]
        internal SclTopStatImport CreateTopStatImport(SclImport import)
        {
            return new SclTopStatImport(import: import);
        }
        [ExcludeFromCodeCoverage]
        public SclTopStatPackageObject TopStatPackageObject(SclPackageObject packageObject)
        {
            // No defaulting happens here: the package object is passed on exactly as given, null
            // included.
            return CreateTopStatPackageObject(packageObject: packageObject);
        }
        [ExcludeFromCodeCoverage]
        internal SclTopStatPackageObject CreateTopStatPackageObject(SclPackageObject packageObject)
        {
            return new SclTopStatPackageObject(packageObject: packageObject);
        }
        [ExcludeFromCodeCoverage]
        public SclTopStatPackaging TopStatPackaging(SclPackaging packaging = null)
        {
            // Same pattern as TopStatImport: a missing packaging becomes the argument-less node
            // from Instance.Packaging().
            packaging = (packaging ?? Instance.Packaging());
            return CreateTopStatPackaging(packaging: packaging);
        }
        [ExcludeFromCodeCoverage]
        internal SclTopStatPackaging CreateTopStatPackaging(SclPackaging packaging)
        {
            return new SclTopStatPackaging(packaging: packaging);
        }
        [ExcludeFromCodeCoverage]
        public SclTopStatScript TopStatScript(Zenletia.Common.AST.Sequence<SclTemplateStat, SclSemi> templateStats = null)
        {
            // A null list of template statements becomes the empty sequence, so the Create step
            // below always sees a real Sequence.
            templateStats = (templateStats ?? Zenletia.Common.AST.Sequence<SclTemplateStat, SclSemi>.Empty);
            return CreateTopStatScript(templateStats: templateStats);
        }
        [ExcludeFromCodeCoverage]
        internal SclTopStatScript CreateTopStatScript(Zenletia.Common.AST.Sequence<SclTemplateStat, SclSemi> templateStats)
        {
            // An empty sequence goes to the constructor overload that takes NoLocation by ref. A
            // non-empty one uses the plain constructor. For example, TopStatScript() with no
            // arguments turns null into Sequence.Empty and takes the first branch.
            if (templateStats.IsEmpty && templateStats.IsEmpty)
                return new SclTopStatScript(templateStats: templateStats, ref NoLocation);
            return new SclTopStatScript(templateStats: templateStats);
        }
        [ExcludeFromCodeCoverage]
        public SclTopStatTmplDef TopStatTmplDef(SclTmplDef tmplDef, Zenletia.Common.AST.Sequence<SclAnnotation> annotation = null, Zenletia.Common.AST.Sequence<SclModifier> modifiers = null)
        {
            // Both annotation and modifier lists default to empty sequences, so a bare template
            // definition needs only tmplDef.
            annotation = (annotation ?? Zenletia.Common.AST.Sequence<SclAnnotation>.Empty);
            modifiers = (modifiers ?? Zenletia.Common.AST.Sequence<SclModifier>.Empty);
            // Arguments are passed in source order: annotations, then modifiers, then the
            // definition they decorate.
            return CreateTopStatTmplDef(annotation: annotation, modifiers: modifiers, tmplDef: tmplDef);
        }
        [ExcludeFromCodeCoverage]
        internal SclTopStatTmplDef CreateTopStatTmplDef(Zenletia.Common.AST.Sequence<SclAnnotation> annotation, Zenletia.Common.AST.Sequence<SclModifier> modifiers, SclTmplDef tmplDef)
        {
            return new SclTopStatTmplDef(annotation: annotation, modifiers: modifiers, tmplDef: tmplDef);
        }
        [ExcludeFromCodeCoverage]
        public SclTraitTemplateOptTemplateBody TraitTemplateOptTemplateBody(Boolean? extends = default(Boolean?), SclTemplateBody templateBody = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // The `extends` keyword is optional here and is controlled by its flag plus the class
            // default field. With extends true and no body, the node is `extends` followed by a
            // default TemplateBody. With false, only the body is kept.
            var extendsKeyword = ((extends ?? traitTemplateOptTemplateBodyExtendsDefaultValue) == true ? ((Zenletia.Common.AST.Option<SclKeyword>)(Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Extends, comments))) : Option<SclKeyword>.Empty);
            // A null body becomes Instance.TemplateBody(), so this node always has a body even
            // when no `extends` is emitted.
            templateBody = (templateBody ?? Instance.TemplateBody());
            return CreateTraitTemplateOptTemplateBody(extends: extendsKeyword, templateBody: templateBody);
        }
        [ExcludeFromCodeCoverage]
        internal SclTraitTemplateOptTemplateBody CreateTraitTemplateOptTemplateBody(Zenletia.Common.AST.Option<SclKeyword> extends, SclTemplateBody templateBody)
        {
            return new SclTraitTemplateOptTemplateBody(extends: extends, templateBody: templateBody);
        }
        [ExcludeFromCodeCoverage]
        public SclTraitTemplateOptTraitTemplate TraitTemplateOptTraitTemplate(SclTraitTemplate traitTemplate = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // In this variant `extends` is not optional and is always built, in contrast to
            // TraitTemplateOptTemplateBody where a flag decides.
            var extends = Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Extends, comments);
            // A missing trait template is replaced with the argument-less
            // Instance.TraitTemplate().
            traitTemplate = (traitTemplate ?? Instance.TraitTemplate());
            return CreateTraitTemplateOptTraitTemplate(extends: extends, traitTemplate: traitTemplate);
        }
        [ExcludeFromCodeCoverage]
        internal SclTraitTemplateOptTraitTemplate CreateTraitTemplateOptTraitTemplate(SclKeyword extends, SclTraitTemplate traitTemplate)
        {
            return new SclTraitTemplateOptTraitTemplate(extends: extends, traitTemplate: traitTemplate);
        }
        [ExcludeFromCodeCoverage]
        public SclVarDefIdsType VarDefIdsType(SclType type, SclIds ids = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Builds the Scala default-initialised variable form `ids: Type = _`. A null ids list
            // becomes Instance.Ids(), while type has no default and is passed through.
            ids = (ids ?? Instance.Ids());
            var colon = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Colon, comments);
            // The `=` is made as an Operator token, while the colon and underscore around it are
            // Punctuator tokens. All three get the same comments.
            var assign = Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.Assign, comments);
            var underscore = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Underscore, comments);
            // The argument order ids, colon, type, assign, underscore matches the text `x: T = _`.
            return CreateVarDefIdsType(ids: ids, colon: colon, type: type, assign: assign, underscore: underscore);
        }
        [ExcludeFromCodeCoverage]
        internal SclVarDefIdsType CreateVarDefIdsType(SclIds ids, SclPunctuator colon, SclType type, SclOperator assign, SclPunctuator underscore)
        {
            return new SclVarDefIdsType(ids: ids, colon: colon, type: type, assign: assign, underscore: underscore);
        }

        [ExcludeFromCodeCoverage]
        public SclVarDefPatDef VarDefPatDef(SclPatDef patDef)
        {
            // The pattern definition is wrapped as given, with no default for a null patDef.
            return CreateVarDefPatDef(patDef: patDef);
        }
        [ExcludeFromCodeCoverage]
        internal SclVarDefPatDef CreateVarDefPatDef(SclPatDef patDef)
        {
            return new SclVarDefPatDef(patDef: patDef);
        }
        [ExcludeFromCodeCoverage]
        public SclArgumentExprsBlockExpr ArgumentExprsBlockExpr(SclBlockExpr blockExpr)
        {
            // Wraps a block expression used as a call argument, with no defaulting.
            return CreateArgumentExprsBlockExpr(blockExpr: blockExpr);
        }
        [ExcludeFromCodeCoverage]
        internal SclArgumentExprsBlockExpr CreateArgumentExprsBlockExpr(SclBlockExpr blockExpr)
        {
            return new SclArgumentExprsBlockExpr(blockExpr: blockExpr);
        }
        [ExcludeFromCodeCoverage]
        public SclArgumentExprsPostfixExpr ArgumentExprsPostfixExpr(SclPostfixExpr postfixExpr, SclExprsComma exprs = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Builds a parenthesised argument list ending in a sequence splat, `(a, b, xs: _*)`.
            // The leading expressions are optional, while the splatted postfixExpr is required.
            var lpar = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lpar, comments);
            // A missing leading list becomes the empty Option cast to SclExprsComma. With no
            // leading expressions the result reads `(xs: _*)`.
            exprs = (exprs ?? (SclExprsComma)Zenletia.Common.AST.Option<SclExprsComma>.Empty);
            var colon = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Colon, comments);
            var underscore = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Underscore, comments);
            // The `*` of the splat is an Operator.Multiply token rather than a punctuator,
            // matching how AscriptionUnderscoreAsterisk builds the same `: _*` tail.
            var multiply = Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.Multiply, comments);
            var rpar = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rpar, comments);
            // Seven pieces are passed in source order: lpar, exprs, postfixExpr, colon,
            // underscore, multiply, rpar.
            return CreateArgumentExprsPostfixExpr(lpar: lpar, exprs: exprs, postfixExpr: postfixExpr, colon: colon, underscore: underscore, multiply: multiply, rpar: rpar);
        }
        [ExcludeFromCodeCoverage]
        internal SclArgumentExprsPostfixExpr CreateArgumentExprsPostfixExpr(SclPunctuator lpar, Zenletia.Common.AST.Option<SclExprsComma> exprs, SclPostfixExpr postfixExpr, SclPunctuator colon, SclPunctuator underscore, SclOperator multiply, SclPunctuator rpar)
        {
            return new SclArgumentExprsPostfixExpr(lpar: lpar, exprs: exprs, postfixExpr: postfixExpr, colon: colon, underscore: underscore, multiply: multiply, rpar: rpar);
        }
        [ExcludeFromCodeCoverage]
        public SclBraceArgumentExprs BraceArgumentExprs(Boolean? newLine = default(Boolean?), SclExprs exprs = null, Boolean? newLine2 = default(Boolean?), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            var lbrace = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lbrace, comments);
            // Two independent flags control a newline right after `{` and another right before
            // `}`, each with its own default field. For example, newLine true and newLine2 false
            // give `{`, NewLine, exprs, `}`.
            var NewLine = ((newLine ?? braceArgumentExprsNewLineDefaultValue) == true ? ((Zenletia.Common.AST.Option<SclPunctuator>)(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.NewLine, comments))) : Option<SclPunctuator>.Empty);
            // A null expression list becomes the empty Option, so `{ }` with optional newlines is
            // a valid result.
            exprs = (exprs ?? (SclExprs)Zenletia.Common.AST.Option<SclExprs>.Empty);
            var NewLine2 = ((newLine2 ?? braceArgumentExprsNewLine2DefaultValue) == true ? ((Zenletia.Common.AST.Option<SclPunctuator>)(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.NewLine, comments))) : Option<SclPunctuator>.Empty);
            var rbrace = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rbrace, comments);
            return CreateBraceArgumentExprs(lbrace: lbrace, newLine: NewLine, exprs: exprs, newLine2: NewLine2, rbrace: rbrace);
        }
        [ExcludeFromCodeCoverage]
        internal SclBraceArgumentExprs CreateBraceArgumentExprs(SclPunctuator lbrace, Zenletia.Common.AST.Option<SclPunctuator> newLine, Zenletia.Common.AST.Option<SclExprs> exprs, Zenletia.Common.AST.Option<SclPunctuator> newLine2, SclPunctuator rbrace)
        {
            // Unlike most Create methods here, the constructor is called with positional rather
            // than named arguments. The order lbrace, newLine, exprs, newLine2, rbrace must
            // therefore match the constructor's parameter order.
            return new SclBraceArgumentExprs(lbrace, newLine, exprs, newLine2, rbrace);
        }
        [ExcludeFromCodeCoverage]
        public SclExprsComma ExprsComma(SclExprs exprs = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Builds an expression list followed by a comma. A null list becomes Instance.Exprs().
            exprs = (exprs ?? Instance.Exprs());
            // The comma comes after the list, which is the shape ArgumentExprsPostfixExpr accepts
            // as the prefix before a splat.
            var comma = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Comma, comments);
            return CreateExprsComma(exprs: exprs, comma: comma);
        }
        [ExcludeFromCodeCoverage]
        internal SclExprsComma CreateExprsComma(SclExprs exprs, SclPunctuator comma)
        {
            return new SclExprsComma(exprs: exprs, comma: comma);
        }
        [ExcludeFromCodeCoverage]
        public SclParArgumentExprs ParArgumentExprs(SclExprs exprs = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            var lpar = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lpar, comments);
            // The expression list is optional, so calling with no arguments yields an empty `()`
            // argument list.
            exprs = (exprs ?? (SclExprs)Zenletia.Common.AST.Option<SclExprs>.Empty);
            var rpar = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rpar, comments);
            return CreateParArgumentExprs(lpar: lpar, exprs: exprs, rpar: rpar);
        }
        [ExcludeFromCodeCoverage]
        internal SclParArgumentExprs CreateParArgumentExprs(SclPunctuator lpar, Zenletia.Common.AST.Option<SclExprs> exprs, SclPunctuator rpar)
        {
            return new SclParArgumentExprs(lpar: lpar, exprs: exprs, rpar: rpar);
        }
        [ExcludeFromCodeCoverage]
        public SclAscriptionAnnotation AscriptionAnnotation(Zenletia.Common.AST.Sequence<SclAnnotation> annotations = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Builds a type ascription made only of annotations, `: @a @b`. A null list gives just
            // the colon.
            var colon = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Colon, comments);
            annotations = (annotations ?? Zenletia.Common.AST.Sequence<SclAnnotation>.Empty);
            return CreateAscriptionAnnotation(colon: colon, annotations: annotations);
        }
        [ExcludeFromCodeCoverage]
        internal SclAscriptionAnnotation CreateAscriptionAnnotation(SclPunctuator colon, Zenletia.Common.AST.Sequence<SclAnnotation> annotations)
        {
            return new SclAscriptionAnnotation(colon: colon, annotations: annotations);
        }
        [ExcludeFromCodeCoverage]
        public SclAscriptionInfixType AscriptionInfixType(SclInfixType infixType, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Builds the `: InfixType` ascription. The infix type is required and the colon gets
            // the comments.
            var colon = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Colon, comments);
            return CreateAscriptionInfixType(colon: colon, infixType: infixType);
        }
        [ExcludeFromCodeCoverage]
        internal SclAscriptionInfixType CreateAscriptionInfixType(SclPunctuator colon, SclInfixType infixType)
        {
            return new SclAscriptionInfixType(colon: colon, infixType: infixType);
        }
        [ExcludeFromCodeCoverage]
        public SclAscriptionUnderscoreAsterisk AscriptionUnderscoreAsterisk(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // The varargs ascription `: _*` has no inputs besides comments. All three tokens are
            // always built.
            var colon = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Colon, comments);
            var underscore = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Underscore, comments);
            var multiply = Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.Multiply, comments);
            return CreateAscriptionUnderscoreAsterisk(colon: colon, underscore: underscore, multiply: multiply);
        }
        [ExcludeFromCodeCoverage]
        internal SclAscriptionUnderscoreAsterisk CreateAscriptionUnderscoreAsterisk(SclPunctuator colon, SclPunctuator underscore, SclOperator multiply)
        {
            return new SclAscriptionUnderscoreAsterisk(colon: colon, underscore: underscore, multiply: multiply);
        }
        [ExcludeFromCodeCoverage]
        public SclBinaryIdentExpr BinaryIdentExpr(SclInfixExpr left, SclIdent ident, SclInfixExpr right, SclTypeArgs typeArgs = null)
        {
            // Models `left op[T] right`. The type arguments are optional and become the empty
            // Option when null, leaving `left op right`.
            typeArgs = (typeArgs ?? (SclTypeArgs)Zenletia.Common.AST.Option<SclTypeArgs>.Empty);
            // The Create call reorders the named arguments into source order, putting typeArgs
            // between ident and right.
            return CreateBinaryIdentExpr(left: left, ident: ident, typeArgs: typeArgs, right: right);
        }
        [ExcludeFromCodeCoverage]
        internal SclBinaryIdentExpr CreateBinaryIdentExpr(SclInfixExpr left, SclIdent ident, Zenletia.Common.AST.Option<SclTypeArgs> typeArgs, SclInfixExpr right)
        {
            return new SclBinaryIdentExpr(left: left, ident: ident, typeArgs: typeArgs, right: right);
        }
        [ExcludeFromCodeCoverage]
        public SclBlockExprBlock BlockExprBlock(SclBlock block = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Builds a braced block. A null block becomes the empty Option, so the default result
            // is `{}`.
            var lbrace = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lbrace, comments);
            block = (block ?? (SclBlock)Zenletia.Common.AST.Option<SclBlock>.Empty);
            var rbrace = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rbrace, comments);
            return CreateBlockExprBlock(lbrace: lbrace, block: block, rbrace: rbrace);
        }
        [ExcludeFromCodeCoverage]
        internal SclBlockExprBlock CreateBlockExprBlock(SclPunctuator lbrace, Zenletia.Common.AST.Option<SclBlock> block, SclPunctuator rbrace)
        {
            return new SclBlockExprBlock(lbrace: lbrace, block: block, rbrace: rbrace);
        }
        [ExcludeFromCodeCoverage]
        public SclBlockExprBlockForLambda BlockExprBlockForLambda(SclBlock block = null)
        {
            // No braces are added in this variant: only the block is wrapped, and a null block
            // becomes Instance.Block().
            block = (block ?? Instance.Block());
            return CreateBlockExprBlockForLambda(block: block);
        }
        [ExcludeFromCodeCoverage]
        internal SclBlockExprBlockForLambda CreateBlockExprBlockForLambda(SclBlock block)
        {
            // A block with no start token, for example the argument-less Instance.Block() used as
            // the default, goes to the constructor overload that takes NoLocation by ref. A block
            // with a start uses the plain constructor.
            if (block.GetStart() is null)
                return new SclBlockExprBlockForLambda(block: block, ref NoLocation);
            return new SclBlockExprBlockForLambda(block: block);
        }
        [ExcludeFromCodeCoverage]
        public SclBlockExprCaseClause BlockExprCaseClause(SclCaseClauses caseClauses = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Builds `{ case ... }`. A null clause list becomes Instance.CaseClauses(), while both
            // braces are always present.
            var lbrace = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lbrace, comments);
            caseClauses = (caseClauses ?? Instance.CaseClauses());
            var rbrace = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rbrace, comments);
            return CreateBlockExprCaseClause(lbrace: lbrace, caseClauses: caseClauses, rbrace: rbrace);
        }
        [ExcludeFromCodeCoverage]
        internal SclBlockExprCaseClause CreateBlockExprCaseClause(SclPunctuator lbrace, SclCaseClauses caseClauses, SclPunctuator rbrace)
        {
            return new SclBlockExprCaseClause(lbrace: lbrace, caseClauses: caseClauses, rbrace: rbrace);
        }
        [ExcludeFromCodeCoverage]
        public SclBlockStatDef BlockStatDef(SclDef def, Zenletia.Common.AST.Sequence<SclAnnotation> annotations = null, SclImplicitOrLazy implicitOrLazy = null)
        {
            // Annotations default to an empty sequence. The implicit/lazy marker defaults to the
            // empty Option cast to SclImplicitOrLazy, leaving just the definition.
            annotations = (annotations ?? Zenletia.Common.AST.Sequence<SclAnnotation>.Empty);
            implicitOrLazy = (implicitOrLazy ?? (SclImplicitOrLazy)Zenletia.Common.AST.Option<SclImplicitOrLazy>.Empty);
            return CreateBlockStatDef(annotations: annotations, implicitOrLazy: implicitOrLazy, def: def);
        }
        [ExcludeFromCodeCoverage]
        internal SclBlockStatDef CreateBlockStatDef(Zenletia.Common.AST.Sequence<SclAnnotation> annotations, Zenletia.Common.AST.Option<SclImplicitOrLazy> implicitOrLazy, SclDef def)
        {
            return new SclBlockStatDef(annotations: annotations, implicitOrLazy: implicitOrLazy, def: def);
        }
        [ExcludeFromCodeCoverage]
        public SclBlockStatExpr1 BlockStatExpr1(SclExpr1 expr)
        {
            // Wraps an Expr1 as a block statement without defaults.
            return CreateBlockStatExpr1(expr: expr);
        }
        [ExcludeFromCodeCoverage]
        internal SclBlockStatExpr1 CreateBlockStatExpr1(SclExpr1 expr)
        {
            return new SclBlockStatExpr1(expr: expr);
        }
        [ExcludeFromCodeCoverage]
        public SclBlockStatImport BlockStatImport(SclImport import = null)
        {
            import = (import ?? Instance.Import());
            // As with TopStatImport, a null import is replaced by Instance.Import() before
            // wrapping.
            return CreateBlockStatImport(import: import);
        }
        [ExcludeFromCodeCoverage]
        internal SclBlockStatImport CreateBlockStatImport(SclImport import)
        {
            return new SclBlockStatImport(import: import);
        }
        [ExcludeFromCodeCoverage]
        public SclBlockStatTmplDef BlockStatTmplDef(SclTmplDef tmplDef, Zenletia.Common.AST.Sequence<SclAnnotation> annotations = null, Zenletia.Common.AST.Sequence<SclModifierLocal> localModifiers = null)
        {
            // This block-level variant takes local modifiers (SclModifierLocal), not the
            // SclModifier list used by TopStatTmplDef. Both lists default to empty.
            annotations = (annotations ?? Zenletia.Common.AST.Sequence<SclAnnotation>.Empty);
            localModifiers = (localModifiers ?? Zenletia.Common.AST.Sequence<SclModifierLocal>.Empty);
            return CreateBlockStatTmplDef(annotations: annotations, localModifiers: localModifiers, tmplDef: tmplDef);
        }
        [ExcludeFromCodeCoverage]
        internal SclBlockStatTmplDef CreateBlockStatTmplDef(Zenletia.Common.AST.Sequence<SclAnnotation> annotations, Zenletia.Common.AST.Sequence<SclModifierLocal> localModifiers, SclTmplDef tmplDef)
        {
            return new SclBlockStatTmplDef(annotations: annotations, localModifiers: localModifiers, tmplDef: tmplDef);
        }
        [ExcludeFromCodeCoverage]
        public SclDotIdTail DotIdTail(SclIdent id, Zenletia.Common.AST.Sequence<SclDotIdTailExpr> tails = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Builds `.id` followed by zero or more tail expressions. A null tail list becomes an
            // empty sequence, leaving just the dotted identifier.
            var dot = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Dot, comments);
            tails = (tails ?? Zenletia.Common.AST.Sequence<SclDotIdTailExpr>.Empty);
            return CreateDotIdTail(dot: dot, id: id, tails: tails);
        }
        [ExcludeFromCodeCoverage]
        internal SclDotIdTail CreateDotIdTail(SclPunctuator dot, SclIdent id, Zenletia.Common.AST.Sequence<SclDotIdTailExpr> tails)
        {
            return new SclDotIdTail(dot: dot, id: id, tails: tails);
        }
        [ExcludeFromCodeCoverage]
        public SclDotIdTailExprArgumentExpr DotIdTailExprArgumentExpr(SclArgumentExprs arguments)
        {
            // Wraps an argument list as one tail step after a dotted identifier, with no
            // defaulting.
            return CreateDotIdTailExprArgumentExpr(arguments: arguments);
        }
        [ExcludeFromCodeCoverage]
        internal SclDotIdTailExprArgumentExpr CreateDotIdTailExprArgumentExpr(SclArgumentExprs arguments)
        {
            return new SclDotIdTailExprArgumentExpr(arguments: arguments);
        }
        [ExcludeFromCodeCoverage]
        public SclDotIdTailExprDotId DotIdTailExprDotId(SclIdent id, Zenletia.Common.AST.Sequence<SclPunctuator> newLine = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // The newline sequence sits between the dot and the identifier. An empty sequence, the
            // null default, means `.id` stays on one line.
            var dot = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Dot, comments);
            newLine = (newLine ?? Zenletia.Common.AST.Sequence<SclPunctuator>.Empty);
            return CreateDotIdTailExprDotId(dot: dot, newLine: newLine, id: id);
        }
        [ExcludeFromCodeCoverage]
        internal SclDotIdTailExprDotId CreateDotIdTailExprDotId(SclPunctuator dot, Zenletia.Common.AST.Sequence<SclPunctuator> newLine, SclIdent id)
        {
            return new SclDotIdTailExprDotId(dot: dot, newLine: newLine, id: id);
        }
        [ExcludeFromCodeCoverage]
        public SclEnumeratorClauseBrace EnumeratorClauseBrace(SclEnumerators enumerators = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Braced enumerator clause for `for { ... }`. A null enumerator list becomes
            // Instance.Enumerators().
            var lbrace = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lbrace, comments);
            enumerators = (enumerators ?? Instance.Enumerators());
            var rbrace = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rbrace, comments);
            return CreateEnumeratorClauseBrace(lbrace: lbrace, enumerators: enumerators, rbrace: rbrace);
        }
        [ExcludeFromCodeCoverage]
        internal SclEnumeratorClauseBrace CreateEnumeratorClauseBrace(SclPunctuator lbrace, SclEnumerators enumerators, SclPunctuator rbrace)
        {
            return new SclEnumeratorClauseBrace(lbrace: lbrace, enumerators: enumerators, rbrace: rbrace);
        }
        [ExcludeFromCodeCoverage]
        public SclEnumeratorClausePar EnumeratorClausePar(SclEnumerators enumerators = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Parenthesised counterpart of EnumeratorClauseBrace for `for (...)`, with the same
            // default for enumerators.
            var lpar = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lpar, comments);
            enumerators = (enumerators ?? Instance.Enumerators());
            var rpar = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rpar, comments);
            return CreateEnumeratorClausePar(lpar: lpar, enumerators: enumerators, rpar: rpar);
        }
        [ExcludeFromCodeCoverage]
        internal SclEnumeratorClausePar CreateEnumeratorClausePar(SclPunctuator lpar, SclEnumerators enumerators, SclPunctuator rpar)
        {
            return new SclEnumeratorClausePar(lpar: lpar, enumerators: enumerators, rpar: rpar);
        }
        [ExcludeFromCodeCoverage]
        public SclForExpr1 ForExpr1(SclEnumeratorClause enumeratorClause, SclExpr expr, Boolean? yield = default(Boolean?), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // The `for` keyword is always built. `yield` is included only when the flag, or the
            // class default field when the flag is null, is true. With true the node reads `for
            // (...) yield expr`, and with false it reads `for (...) expr`.
            var @for = Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.For, comments);
            var yieldKeyword = ((yield ?? forExpr1YieldDefaultValue) == true ? ((Zenletia.Common.AST.Option<SclKeyword>)(Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Yield, comments))) : Option<SclKeyword>.Empty);
            return CreateForExpr1(@for: @for, enumeratorClause: enumeratorClause, @yield: yieldKeyword, expr: expr);
        }
        [ExcludeFromCodeCoverage]
        internal SclForExpr1 CreateForExpr1(SclKeyword @for, SclEnumeratorClause enumeratorClause, Zenletia.Common.AST.Option<SclKeyword> @yield, SclExpr expr)
        {
            // The constructor names this parameter for_, so the keyword is passed under that name
            // rather than @for.
            return new SclForExpr1(for_: @for, enumeratorClause: enumeratorClause, @yield: @yield, expr: expr);
        }
        [ExcludeFromCodeCoverage]
        public SclElseClause ElseClause(Semi semi, SclExpr expr, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // The caller's Semi value is turned into a token through Instance.Semi with the same
            // comments. The node then reads as the separator followed by `else expr`.
            var semiToken = Instance.Semi(semi, comments);
            var @else = Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Else, comments);
            return CreateElseClause(semi: semiToken, @else: @else, expr: expr);
        }
        [ExcludeFromCodeCoverage]
        internal SclElseClause CreateElseClause(SclSemi semi, SclKeyword @else, SclExpr expr)
        {
            // As with for_, the constructor's else_ parameter receives the `else` keyword token.
            return new SclElseClause(semi: semi, else_: @else, expr: expr);
        }
        [ExcludeFromCodeCoverage]
        public SclIfExpr1 IfExpr1(SclExpr conditionExpr, SclExpr thenExpr, SclElseClause @else = null, Zenletia.Common.AST.Sequence<SclTailExpr> tailExprs = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // The `if` keyword and both parentheses are always built. The condition and
            // then-branch are required, giving `if (cond) then`.
            var @if = Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.If, comments);
            var lpar = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lpar, comments);
            var rpar = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rpar, comments);
            // A missing else clause becomes the empty Option cast to SclElseClause. A null tail
            // list becomes an empty sequence, so the minimal node has no else and no tails.
            @else = (@else ?? (SclElseClause)Zenletia.Common.AST.Option<SclElseClause>.Empty);
            tailExprs = (tailExprs ?? Zenletia.Common.AST.Sequence<SclTailExpr>.Empty);
            return CreateIfExpr1(@if: @if, lpar: lpar, conditionExpr: conditionExpr, rpar: rpar, thenExpr: thenExpr, @else: @else, tailExprs: tailExprs);
        }
        [ExcludeFromCodeCoverage]
        internal SclIfExpr1 CreateIfExpr1(SclKeyword @if, SclPunctuator lpar, SclExpr conditionExpr, SclPunctuator rpar, SclExpr thenExpr, Zenletia.Common.AST.Option<SclElseClause> @else, Zenletia.Common.AST.Sequence<SclTailExpr> tailExprs)
        {
            return new SclIfExpr1(@if: @if, lpar: lpar, conditionExpr: conditionExpr, rpar: rpar, thenExpr: thenExpr, @else: @else, tailExprs: tailExprs);
        }
        [ExcludeFromCodeCoverage]
        public SclExpr1PostfixAscription Expr1PostfixAscription(SclPostfixExpr postfixExpr, SclAscription ascription)
        {
            // Both the postfix expression and its ascription are required here, and no default is
            // supplied for either.
            return CreateExpr1PostfixAscription(postfixExpr: postfixExpr, ascription: ascription);
        }
    }
}
