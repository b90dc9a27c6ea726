/*
 * Represents a T-SQL ODBC escape clause, an ESCAPE keyword and a character expression between
 * curly braces, as an immutable syntax-tree node. The SqlEscapeSpecifier base keeps the keyword
 * and the expression, and this class adds the two brace punctuators. Internal constructors check
 * all four members for null before delegating to unchecked protected constructors; other
 * constructors create error nodes. The four children are exposed in source order through slots,
 * and Replace and the serializer follow the same order. The nested Builder edits only the
 * character expression and either copies an origin node or asks TSqlEmit for a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;


public class TSqlOdbcEscapeSpecifier : SqlEscapeSpecifier, ITSqlAst
{
    /// <summary>
    /// LEFT CURLY BRACKET
    /// </summary>
    [First]
    public readonly SqlPunctuator Lbrace;

    /// <summary>
    /// RIGHT CURLY BRACKET
    /// </summary>
    [Last]
    public readonly SqlPunctuator Rbrace;

    /// <summary> Node name constant. </summary>
    public const string NodeName = "OdbcEscapeSpecifier";

    /// <summary>
    /// Init token.
    /// </summary>
    private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

    /// <summary>Internal constructor.</summary>
    [ExcludeFromCodeCoverage]
    internal TSqlOdbcEscapeSpecifier(SqlPunctuator lbrace, SqlKeyword escape, SqlExpr characterValueExpression, SqlPunctuator rbrace) : this(MemberValidation(lbrace, escape, characterValueExpression, rbrace) ? lbrace : null, escape, characterValueExpression, rbrace, 0) { }

    /// <summary>
    /// Runs inside the internal constructors' initializers, so a null member throws before any base
    /// constructor runs. It never returns false, so `? lbrace : null` always yields lbrace.
    /// </summary>
    [SuppressMessage("Microsoft.MSInternal", "CA908:AvoidTypesThatRequireJitCompilationInPrecompiledAssemblies", Justification = "Nothing to do here")]
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlPunctuator lbrace, SqlKeyword escape, SqlExpr characterValueExpression, SqlPunctuator rbrace)
    {
        // Members are checked in source order and only the first null is named. For example, a
        // null escape and a null rbrace give "Escape".
        string argName = lbrace is null ? "Lbrace" : (escape is null ? "Escape" : (characterValueExpression is null ? "CharacterValueExpression" : (rbrace is null ? "Rbrace" : null)));
        if (argName != null)
            throw new ArgumentNullException(argName, "TSqlOdbcEscapeSpecifier must not contain null members.");
        return true;
    }

    /// <summary>
    /// Unchecked constructor. The unused int only keeps this overload apart from the validating
    /// one, and callers pass 0. Only the keyword and the expression go to the base; this class
    /// assigns the braces itself.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlOdbcEscapeSpecifier(SqlPunctuator lbrace, SqlKeyword escape, SqlExpr characterValueExpression, SqlPunctuator rbrace, int __filler) : base(escape, characterValueExpression, 0)
    {
        // This is to make sure the initialization order is correct.
        var token = TSqlOdbcEscapeSpecifier.InitToken;
        Lbrace = lbrace;
        Rbrace = rbrace;
    }

    /// <summary>Internal constructor.</summary>
    [ExcludeFromCodeCoverage]
    internal TSqlOdbcEscapeSpecifier(SqlPunctuator lbrace, SqlKeyword escape, SqlExpr characterValueExpression, SqlPunctuator rbrace, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lbrace, escape, characterValueExpression, rbrace) ? lbrace : null, escape, characterValueExpression, rbrace) { }

    /// <summary>
    /// Location-carrying variant, reached from the validating internal constructor that takes ref
    /// LocationInfo; the braces stay in this class as before.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlOdbcEscapeSpecifier(ref LocationInfo locationInfo, SqlPunctuator lbrace, SqlKeyword escape, SqlExpr characterValueExpression, SqlPunctuator rbrace) : base(ref locationInfo, escape, characterValueExpression)
    {
        // This is to make sure the initialization order is correct.
        var token = TSqlOdbcEscapeSpecifier.InitToken;
        Lbrace = lbrace;
        Rbrace = rbrace;
    }

    /// <summary>
    /// Error-node constructor that leaves Lbrace and Rbrace at their default null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlOdbcEscapeSpecifier(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        // This is to make sure the initialization order is correct.
        var token = TSqlOdbcEscapeSpecifier.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlOdbcEscapeSpecifier(Sequence<PlainAtom> text) : base(text)
    {
        // This is to make sure the initialization order is correct.
        var token = TSqlOdbcEscapeSpecifier.InitToken;
    }

    /// <summary>
    /// Passes isError as true to the base; NodeFactory uses it for error nodes known only by
    /// position.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlOdbcEscapeSpecifier(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        // This is to make sure the initialization order is correct.
        var token = TSqlOdbcEscapeSpecifier.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlOdbcEscapeSpecifier(PlainAtom node) : base(node)
    {
        // This is to make sure the initialization order is correct.
        var token = TSqlOdbcEscapeSpecifier.InitToken;
    }


    [ExcludeFromCodeCoverage]
    protected override int AstType => TSqlConstants.OdbcEscapeSpecifier;

    /// <summary>
    /// Slots run brace, keyword, expression, brace, matching the source text. Any change must be
    /// mirrored in SlotCount, Replace and the serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(Lbrace);
            case 1:
                return slot.Fill(Escape);
            case 2:
                return slot.Fill(CharacterValueExpression);
            case 3:
                return slot.Fill(Rbrace);
            default:
                // Any index outside 0 to 3 throws.
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;


    /// <summary> Factory for TSqlOdbcEscapeSpecifier nodes and builders.  </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlOdbcEscapeSpecifier, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Only the character expression can be replaced, and null keeps the current one. The braces
    /// and the keyword are always carried over from this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlOdbcEscapeSpecifier Copy(
        SqlExpr characterValueExpression = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        TSqlOdbcEscapeSpecifier copy = TSqlEmit.Instance.CreateOdbcEscapeSpecifier(
            this.Lbrace,
            this.Escape,
            characterValueExpression ?? this.CharacterValueExpression,
            this.Rbrace);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Rebuilds the node with all four children passed through the replacer context, in slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TSqlEmit.Instance.CreateOdbcEscapeSpecifier(
            ctx.Apply<SqlPunctuator>(this.Lbrace),
            ctx.Apply<SqlKeyword>(this.Escape),
            ctx.Apply<SqlExpr>(this.CharacterValueExpression),
            ctx.Apply<SqlPunctuator>(this.Rbrace));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TSqlLanguageServices.Instance;


    /// <summary> Carries the node factory instance. </summary>
    private static NodeFactory factory;

    /// <summary> Specific factory for TSqlOdbcEscapeSpecifier. </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlOdbcEscapeSpecifier, Builder>
    {
        /// <summary>
        /// One error form is located by position; the other wraps the raw text that failed to
        /// parse.
        /// </summary>
        protected override TSqlOdbcEscapeSpecifier CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlOdbcEscapeSpecifier(ref location);
        }

        protected override TSqlOdbcEscapeSpecifier CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlOdbcEscapeSpecifier(text);
        }

        public override Builder CreateBuilder(TSqlOdbcEscapeSpecifier node)
        {
            return new Builder(node);
        }
    }


    /// <summary>
    /// Returned as the serializer's Key to tag records of this node type.
    /// </summary>
    private const long uniqueKey = 639311150897720473L;

    /// <summary>
    /// Exported through MEF so the serialization layer finds it as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlOdbcEscapeSpecifier>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// Writes the children in slot order; CreateObject must read them back in exactly this
        /// order.
        /// </summary>
        protected override void WriteChildren(TSqlOdbcEscapeSpecifier node, SerializerContext ctx)
        {
            ctx.Write(node.Lbrace);
            ctx.Write(node.Escape);
            ctx.Write(node.CharacterValueExpression);
            ctx.Write(node.Rbrace);
        }

        protected override TSqlOdbcEscapeSpecifier CreateObject(SerializerContext ctx)
        {
            // Arguments are evaluated left to right, matching the write order. The unchecked
            // constructor is used, so deserialized members skip MemberValidation.
            return new TSqlOdbcEscapeSpecifier(
                (SqlPunctuator)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
        }
    }

    /// <summary> Mutable builder class for TSqlOdbcEscapeSpecifier. </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlOdbcEscapeSpecifier>
    {
        /// <summary>
        /// The character expression is the only member the builder holds; the braces and the
        /// keyword are not editable here.
        /// </summary>
        private Member<SqlExpr> characterValueExpression;

        /// <summary>
        /// With an origin, its character expression is preloaded so that building without changes
        /// reproduces the same expression.
        /// </summary>
        public Builder(TSqlOdbcEscapeSpecifier origin = null) : base(origin)
        {
            if (origin != null)
            {
                this.characterValueExpression.Value = origin.CharacterValueExpression;
            }
        }

        public override int TypeId => TSqlConstants.OdbcEscapeSpecifier;

        /// <summary> CharacterValueExpression or error. </summary>
        public SqlExpr CharacterValueExpression
        {
            get { return this.characterValueExpression.Value; }
            set
            {
                // The expression is required, so null is refused when it is set.
                if (value is null) throw new ArgumentNullException("value", "CharacterValueExpression value can't be null.");
                this.characterValueExpression.SetValue(value, this);
            }
        }

        /// <summary>
        /// Swaps the stored value for a child builder made by the factory. The field is passed by
        /// ref so GetBuilder can update it in place.
        /// </summary>
        public TBuilder GetCharacterValueExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref this.characterValueExpression);
        }

        public void SetCharacterValueExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
            this.characterValueExpression.SetBuilder(builder, this);
        }

        /// <summary>
        /// The proxy reaches the field through a ref-returning lambda, so changes made through it
        /// act on this builder's member.
        /// </summary>
        public MemberProxy<SqlExpr> GetCharacterValueExpressionSlot()
        {
            return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.characterValueExpression);
        }

        /// <summary>
        /// With an origin, Copy keeps the origin's braces and keyword and replaces only the
        /// expression. Without one, TSqlEmit creates the node from the expression and the builder's
        /// comments.
        /// </summary>
        protected override TSqlOdbcEscapeSpecifier BuildImpl()
        {
            if (this.Origin != null) return this.Origin.Copy(
                this.characterValueExpression.GetValue(),
                this.CopyTrackerToken);
            // An ArgumentNullException from the emit call is converted by
            // GetMissingMemberException and rethrown.
            try
            {
                return TSqlEmit.Instance.OdbcEscapeSpecifier(
                    this.characterValueExpression.GetValue(),
                    this.Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
