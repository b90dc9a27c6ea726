/*
 * Turns a stream of scanner tokens into Scala syntax tree nodes and sets up the scanner and
 * comment filter the parser reads from. ParseSource and ParseField both pull every token through
 * CommentsFilter.ScanAll before handing them to the Unit or token-level ParseField rules, and
 * those rules build their nodes with the helpers here: atoms and separators from tokens,
 * modifiers, qualified and annotated types, constructors and generic clauses. Java type names
 * become Scala names through two lookup tables, and a per-instance counter supplies synthetic
 * parameter names.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Scala.AST;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Javap.Parser
{
    public partial class JavapParser : BaseParser<SclSource>
    {
        public JavapParser() : base(1)
        {
        }

        protected override Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer)
        {
            return new Scanner(buffer);
        }

        protected override Zenletia.Common.Tools.Parser.CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            return new CommentsFilter(this);
        }

        /// <summary>
        /// When Unit yields no compilation unit, a commented root stands in for it, so the returned
        /// source always has a root node and metadata built from that root.
        /// </summary>
        protected virtual SclSource CreateSource(SclUnit unit)
        {
            if (unit == null)
            {
                var root = CreateCommentedRoot();
                return new SclSource(CreateSourceMetadata(root), root);
            }

            return new SclSource(CreateSourceMetadata(unit), unit);
        }

        protected override SclSource ParseSource()
        {
            return CreateSource(Unit(CommentsFilter.ScanAll()));
        }

        /// <summary>
        /// Init must run first so that ScanAll reads the given buffer under the given cancellation
        /// token; the insideInterface flag is passed unchanged to the token-level overload.
        /// </summary>
        public SclTemplateStat ParseField(Zenletia.Parsers.Coco.Buffer code, System.Threading.CancellationToken cancellationToken, bool insideInterface)
        {
            Init(null, code, cancellationToken);
            return ParseField(CommentsFilter.ScanAll(), insideInterface);
        }

        /// <summary>
        /// Kind 1 tokens are plain identifiers; IsKeywordIdent also lets kinds 3, 4 and 18 be used
        /// as identifiers.
        /// </summary>
        protected override bool IsIdent(Token tk)
        {
            return tk.kind == 1 || IsKeywordIdent(tk);
        }

        protected bool IsKeywordIdent(Token tk)
        {
            return tk.kind is 3 or 4 or 18;
        }

        /// <summary>
        /// Returns "p" followed by the current counter value, then increments the counter, so
        /// successive calls on one parser give distinct names such as p0 and then p1 when the count
        /// starts at zero.
        /// </summary>
        private string GetNextIdentValue()
        {
            return $"p{identValueCounter++}";
        }

        /// <summary>
        /// Inside an interface the method becomes a declaration stat with no body; anywhere else it
        /// becomes a definition stat, and the same tokens are attached in both cases.
        /// </summary>
        private SclTemplateStat CreateMethod(SclFunTypeParamClause gen, IList<Token> tokens, SclType type, SclIdent ident, SclParams @params, bool insideInterface)
        {
            if (insideInterface)
            {
                var dcl = CreateMethodDeclaration(gen, type, ident, @params);
                return CreateTemplateStatDcl(tokens, dcl);
            }

            var def = CreateMethodDefinition(gen, type, ident, @params);
            return CreateTemplateStatDef(tokens, def);
        }

        /// <summary>
        /// Builds a list holding one package clause for the qualified id. The dotted id comes from
        /// GetSequence, which uses only the identifiers. The separator list passed to ToKeywordSeq
        /// is empty, so the package gets no semicolon token.
        /// </summary>
        private Sequence<SclPackage, SclSemi> GetPackages(IList<SclIdent> ids)
        {
            var dots = GetSequence(ids, ToDot, 29);
            var stableId = new SclQualId(dots);
            var package = SclEmit.Instance.Package(stableId);
            var packages = new List<SclPackage> { package };
            var tokens = new List<Token>();
            var semis = ToKeywordSeq(packages, tokens, ToSemi);
            return semis;
        }

        /// <summary>
        /// Tokens whose kind appears in ignoredModifiers are dropped before conversion; a null list
        /// stays null, and TransformModifiers then returns an empty list.
        /// </summary>
        private IList<SclModifier> GetModifiers(IList<Token> tokens)
        {
            tokens = tokens?.Where(x => !ignoredModifiers.Contains(x.kind)).ToList();
            return TransformModifiers(tokens);
        }

        private IList<SclAnnotType> GetAnnotTypes(IList<SclQualId> ids)
        {
            return ids.Select(q => GetAnnotType(q)).ToList();
        }

        /// <summary>
        /// Each part of the qualified id becomes a path, and one fresh dot is made for every part
        /// after the first, so a.b.c yields three paths and two dots.
        /// </summary>
        private SclSimpleTypeStableId GetSclSimpleTypeStableId(SclQualId qualId)
        {
            var ids = qualId.Ids.Select(x => new SclPath1Id(x)).ToArray();
            var dots = ids.Skip(1).Select(x => SclEmit.Instance.Dot()).ToArray();
            SclPath1[] seqIds = ids;
            return new SclSimpleTypeStableId(new SclStableId(new Sequence<SclPath1, SclDot>(seqIds, dots)));
        }

        private SclSimpleTypeTypeArgs GetSclSimpleTypeTypeArgs(SclQualId qualId, SclTypeArgs typeArgs)
        {
            return new SclSimpleTypeTypeArgs(GetSclSimpleTypeStableId(qualId), typeArgs);
        }

        private IList<SclWithAnnotType> GetWithAnnotTypes(IList<SclAnnotType> annotTypes)
        {
            return annotTypes.Select(GetWithAnnotType).ToList();
        }

        private SclWithAnnotType GetWithAnnotType(SclAnnotType annotType)
        {
            return SclEmit.Instance.WithAnnotType(annotType);
        }

        /// <summary>
        /// Without type arguments the annotated type is a bare stable id; with them, the stable id
        /// is wrapped with its arguments. In both cases the annotation list starts empty.
        /// </summary>
        private SclAnnotType GetAnnotType(SclQualId qualId, SclTypeArgs typeArgs = null)
        {
            var annotation = typeArgs == null ? GetSclSimpleTypeStableId(qualId) : (SclSimpleType)GetSclSimpleTypeTypeArgs(qualId, typeArgs);
            return new SclAnnotType(annotation, new List<SclAnnotation>());
        }

        /// <summary>
        /// The dotted name is looked up in the types table, so java.lang.String becomes String and
        /// void becomes Unit. TryGetValue leaves scalaType null for unknown names, and the ?? then
        /// keeps the original dotted name.
        /// </summary>
        private IList<SclAnnotType> GetScalaAnnotTypes(SclQualId qualId)
        {
            var fullQualifiedId = GetFullQualifiedId(qualId);
            types.TryGetValue(fullQualifiedId, out var scalaType);
            return GetAnnotTypes(scalaType ?? fullQualifiedId);
        }

        /// <summary>
        /// Splits on dots and makes one path per segment, giving a list with exactly one annotated
        /// type; Sequence.Create is given a null dot instead of separator atoms built from tokens.
        /// </summary>
        private IList<SclAnnotType> GetAnnotTypes(string fullQualifiedType)
        {
            var names = fullQualifiedType.Split('.');
            var paths = new List<SclPath1>();
            foreach (var name in names)
            {
                paths.Add(new SclPath1Id(name));
            }
            var annotType = new SclAnnotType(new SclSimpleTypeStableId(new SclStableId(Sequence.Create(paths, (SclDot)null, false))), new List<SclAnnotation>());
            return new List<SclAnnotType> { annotType };
        }

        private string GetFullQualifiedId(SclQualId qualId)
        {
            return string.Join(".", qualId.Ids.Select(id => id.Text));
        }

        /// <summary>
        /// Reverses the building above: takes the first stable id under the type and joins its path
        /// ids with dots. First throws InvalidOperationException if the type contains no stable id.
        /// </summary>
        private string GetFullQualifiedId(SclAnnotType annotType)
        {
            return string.Join(".", ((annotType.SympleType
                .DescendentCompounds().OfType<SclStableId>().First())
                .DescendentCompounds().OfType<SclPath1Id>())
                .Select(p => p.Id.Text));
        }

        private IList<SclModifier> TransformModifiers(IEnumerable<Token> tokens)
        {
            return tokens?.Select(ToModifier).ToList() ?? new();
        }

        /// <summary>
        /// Kind 11 becomes a protected access modifier with no qualifier; every other kind becomes
        /// a local modifier through ToLocalModifierKeyword.
        /// </summary>
        private SclModifier ToModifier(Token token) => token.kind == 11
            ? new SclModifierAccess(new SclAccessModifierProtected(ToAtom(token, Keyword.Protected), Option.Empty))
            : new SclModifierLocal(ToLocalModifierKeyword(token));

        protected virtual Sequence<T, SclComma> ToCommaSeq<T>(IList<T> items, IList<Token> commas)
            where T : class, IAst
        {
            return ToKeywordSeq(items, commas, ToComma);
        }

        protected virtual SclWith ToWith(Token tk)
        {
            if (tk == null) return null;
            return new SclWith(ref CreateAtomMetadata(tk, out _));
        }

        /// <summary>
        /// Kind 21 marks a semicolon inferred from a line break; any other token is an explicit
        /// semicolon. A null token gives null, so optional separators stay absent.
        /// </summary>
        protected virtual SclSemi ToSemi(Token tk)
        {
            if (tk == null) return null;
            return new SclSemi(tk.kind == 21 ? Semi.NewLine : Semi.Semicolon,
                ref CreateAtomMetadata(tk, out _));
        }

        protected virtual Sequence<T, SclDot> ToDotSeq<T>(IList<T> items, IList<Token> dots)
            where T : class, IAst
        {
            return ToKeywordSeq(items, dots, ToDot);
        }

        /// <summary>
        /// Uses the full range of both lists, with Count treating a null list as empty. Items pass
        /// through unchanged via Nop, and each separator token is converted by func.
        /// </summary>
        protected virtual Sequence<TItem, TSep> ToKeywordSeq<TItem, TSep>(IList<TItem> items, IList<Token> seps, Func<Token, TSep> func)
            where TItem : class, IAst
            where TSep : Atom
                => SequenceExt.ToSeq(items, 0, Count(items), seps, 0, Count(seps),
                    Nop<TItem>, func);

        /// <summary>
        /// Builds the sequence from the items alone; func is not applied and no separator tokens
        /// are read. The kind only sets the flag passed to Sequence.Create, which is true when it
        /// equals 21.
        /// </summary>
        protected virtual Sequence<TItem, TSep> GetSequence<TItem, TSep>(IList<TItem> items, Func<Token, TSep> func, int kind)
            where TItem : class, IAst
            where TSep : Atom
        {
            return Sequence.Create<TItem, TSep>(kind == 21, items.ToArray());
        }

        protected virtual SclComma ToComma(Token tk)
        {
            if (tk == null) return null;
            return new SclComma(ref CreateAtomMetadata(tk, out _));
        }

        private static T Nop<T>(T x) => x;

        private static int Count<T>(IList<T> list) => list?.Count ?? 0;

        private SclKeyword ToAtom(Token tk, Keyword kind)
        {
            if (tk == null) return null;
            return new SclKeyword(kind, ref CreateAtomMetadata(tk, out _));
        }

        private SclPunctuator ToAtom(Token tk, Punctuator kind)
        {
            if (tk == null) return null;
            return new SclPunctuator(kind, ref CreateAtomMetadata(tk, out _));
        }

        private SclIdent ToIdent(Token tk)
        {
            if (tk == null) return null;
            return new SclIdent(GetIdent(tk.val), ref CreateAtomMetadata(tk, out _));
        }

        private SclDot ToDot(Token tk) => new(ref CreateAtomMetadata(tk, out _));

        /// <summary>
        /// Produces a Scala auxiliary constructor, def this(params), whose body is only the self
        /// call this() with empty arguments and no further statements; the modifier tokens are
        /// attached to the resulting template stat.
        /// </summary>
        private SclTemplateStat CreateConstructor(IList<Token> modifiers, Token lp, SclParams @params, Token rp)
        {
            var clause = new SclParamClause(ToAtom(lp, Punctuator.Lpar), @params, ToAtom(rp, Punctuator.Rpar));
            var exprs = new List<SclArgumentExprs> { new SclParArgumentExprs(Punctuator.Lpar, Option.Empty, Punctuator.Rpar) };
            var selfInv = new SclSelfInvocation(SclEmit.Instance.Keyword(Keyword.This), exprs.ToSeq());
            var constBlock = new SclFunDefConstrBlock(new SclConstrBlock(Punctuator.Lbrace, selfInv, Sequence<SclSemiBlockStat>.Empty, Punctuator.Rbrace));
            var fun = new SclFunDefConstr(SclEmit.Instance.Keyword(Keyword.This), clause, Option.Empty, constBlock);
            return CreateTemplateStatDef(modifiers, new SclDefFunDef(SclEmit.Instance.Keyword(Keyword.Def), fun));
        }

        /// <summary>
        /// Class-level generic clause: variant type parameters inside brackets, separated by commas
        /// built from the given comma tokens.
        /// </summary>
        private SclTypeParamClause CreateGenericClause(IList<SclVariantTypeParam> itms, IList<Token> commas)
        {
            return new SclTypeParamClause(SclEmit.Instance.Punctuator(Punctuator.Lbracket), ToCommaSeq(itms, commas), SclEmit.Instance.Punctuator(Punctuator.Rbracket));
        }

        /// <summary>
        /// Same bracketed, comma-separated shape as CreateGenericClause, but holds plain method
        /// type parameters.
        /// </summary>
        private SclFunTypeParamClause CreateGenericMethodClause(IList<SclTypeParam> itms, IList<Token> commas)
        {
            return new SclFunTypeParamClause(SclEmit.Instance.Punctuator(Punctuator.Lbracket), ToCommaSeq(itms, commas), SclEmit.Instance.Punctuator(Punctuator.Rbracket));
        }

        /// <summary>
        /// Wraps a type parameter with no annotations and no variance marker.
        /// </summary>
        private SclVariantTypeParam CreateGenericType(SclTypeParam typ)
        {
            return new SclVariantTypeParam(new List<SclAnnotation>(), Option.Empty, typ);
        }

        /// <summary>
        /// When the extends token is present, typ becomes an upper bound (&lt;: typ); when it is
        /// absent, typ is not used and the parameter has no bound. Both forms have empty view and
        /// context bounds.
        /// </summary>
        private SclTypeParam CreateTypeParam(SclIdent id, Token ext, SclType typ)
        {

            var p = SclEmit.Instance.Operator(Operator.UpperType);
            return ext != null ?
                new SclTypeParamId(id, Option.Empty, Option.Empty, new SclUpperType(p, typ), new List<SclViewType>(), new List<SclColonType>()) :
                new SclTypeParamId(id, Option.Empty, Option.Empty, Option.Empty, new List<SclViewType>(), new List<SclColonType>());
        }

        /// <summary>
        /// Maps Java primitive names, plus lowercase string, to Scala type names; for example int
        /// becomes Int.
        /// </summary>
        private readonly Dictionary<string, string> mappingTypes = new()
        {
            { "byte",    "Byte" },
            { "short",   "Short" },
            { "int",     "Int" },
            { "long",    "Long" },
            { "float",   "Float" },
            { "double",  "Double" },
            { "boolean", "Boolean" },
            { "char",    "Char" },
            { "string",  "String" },
        };

        /// <summary>
        /// Fully qualified names that GetScalaAnnotTypes rewrites; names not listed here are kept
        /// as written.
        /// </summary>
        private readonly Dictionary<string, string> types = new()
        {
            { "void", "Unit" },
            { "java.lang.String", "String" }
        };
    }
}
