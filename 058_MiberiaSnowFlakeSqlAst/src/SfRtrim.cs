/*
 * Defines an immutable syntax-tree node for an RTRIM call, made of the keyword, an opening
 * parenthesis, a source expression, an optional comma and literal character argument, and a
 * closing parenthesis. The internal constructors check the required members and then hand off to
 * protected constructors that only assign fields. The remaining constructors build error nodes for
 * the factory. The node exposes its six members as slots in one fixed order, and the serializer
 * writes and reads them in that same order. Builder, Copy and Replace never mutate a node; each
 * produces a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;


/// <summary>
/// RTRIM function
/// </summary>
/// <example><code>RTRIM ( '  ABC  ' )</code></example>
public class SfRtrim : SqlStringValueFunctionExpr
{
    /// <summary>
    /// Also used as the argument name in the ArgumentNullException thrown when the keyword is
    /// missing.
    /// </summary>
    public const string NodeName = "Rtrim";

    public readonly SfKeyword Rtrim;
    public readonly SqlPunctuator Lpar;
    public readonly SqlExpr Source;
    /// <summary>
    /// Comma and Character may be empty; GetSlot, the serializer and Replace delegate to the
    /// Option's own Fill, Serialize and Apply handling.
    /// </summary>
    public readonly Option<SqlPunctuator> Comma;
    public readonly Option<SqlLiteralExpr> Character;
    public readonly SqlPunctuator Rpar;

    /// <summary>
    /// Because the class has an explicit static constructor, the copy of
    /// SfLanguageServices.InitToken runs before any SfRtrim instance or static member is used, so
    /// SfLanguageServices is initialized first.
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken;
    /// <summary>
    /// Created lazily on the first read of the Factory property.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized output.
    /// </summary>
    private const long uniqueKey = 639276724022919651L;
	
    protected override Miberia.AnsiSql.AST.Precedence Precedence
    {
        get { return Miberia.AnsiSql.AST.Precedence.Atomic; }
    }

    static SfRtrim()
    {
        InitToken = SfLanguageServices.InitToken;
    }

    #region construction rules

    /// <summary>
    /// The ternary calls MemberValidation only for its side effect: it either throws or returns
    /// true, so rtrim passes through unchanged. The trailing 0 selects the protected, unvalidated
    /// overload. Comma and Character are not checked because they are optional.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfRtrim(SfKeyword rtrim, SqlPunctuator lpar, SqlExpr source, Option<SqlPunctuator> comma, Option<SqlLiteralExpr> character, SqlPunctuator rpar)
        : this (MemberValidation(rtrim, lpar, source, rpar) ? rtrim : null, lpar, source, comma, character, rpar, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SfKeyword rtrim, SqlPunctuator lpar, SqlExpr source, SqlPunctuator rpar)
    {
        // The else-if chain reports only the first missing member, in the order keyword, Lpar,
        // Source, Rpar. For example, if both lpar and rpar are null, the exception names "Lpar".
        string argName = null;

        if (rtrim == null) argName = SfRtrim.NodeName;
        else if (lpar == null) argName = "Lpar";
        else if (source == null) argName = "Source";
        else if (rpar == null) argName = "Rpar";

        if (argName != null)
            throw new ArgumentNullException(argName, "SfRtrim must not contain null members.");
        return true;
    }

    // For internal use only
    [ExcludeFromCodeCoverage]
    protected SfRtrim(SfKeyword rtrim, SqlPunctuator lpar, SqlExpr source, Option<SqlPunctuator> comma, Option<SqlLiteralExpr> character, SqlPunctuator rpar, int __filler)
        : base(0)
    {
        // No validation happens here; the serializer's CreateObject reaches this constructor
        // directly with whatever it read.
        _ = InitToken;
        this.Rtrim = rtrim;
        this.Lpar = lpar;
        this.Source = source;
        this.Comma = comma;
        this.Character = character;
        this.Rpar = rpar;
    }
	
	/// <summary>
	/// Same validation as the other internal constructor, but this one also records source
	/// location. The protected overload takes locationInfo first so that its signature differs.
	/// </summary>
	[ExcludeFromCodeCoverage]
    internal SfRtrim(SfKeyword rtrim, SqlPunctuator lpar, SqlExpr source, Option<SqlPunctuator> comma, Option<SqlLiteralExpr> character, SqlPunctuator rpar, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(rtrim, lpar, source, rpar) ? rtrim : null, lpar, source, comma, character, rpar)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfRtrim(ref LocationInfo locationInfo, SfKeyword rtrim, SqlPunctuator lpar, SqlExpr source, Option<SqlPunctuator> comma, Option<SqlLiteralExpr> character, SqlPunctuator rpar)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        this.Rtrim = rtrim;
        this.Lpar = lpar;
        this.Source = source;
        this.Comma = comma;
        this.Character = character;
        this.Rpar = rpar;
    }

    /// <summary>
    /// Only the error flag and location are set; every member field keeps its default value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfRtrim(ref LocationInfo locationInfo, bool isError) 
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal SfRtrim(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Always marks the node as an error; NodeFactory uses it for location-based error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfRtrim(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SfRtrim(PlainAtom node) 
        : base (node)
    {
        _ = InitToken;
    }

    #endregion

    #region BaseCompound overrides
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return SfConstants.Rtrim; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot indexes 0 to 5 follow the field order, which is also the order WriteChildren uses.
        switch (index)
        {
            case 0: return slot.Fill(this.Rtrim);
            case 1: return slot.Fill(this.Lpar);
            case 2: return slot.Fill(this.Source);
            // An empty Option still answers for its slot, so SlotCount stays 6 whether or not the
            // optional arguments are present.
            case 3: return this.Comma.Fill(ref slot);
            case 4: return this.Character.Fill(ref slot);
            case 5: return slot.Fill(this.Rpar);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 6; }
    }
    #endregion
    #region IAst overrides

    [ExcludeFromCodeCoverage]
    public static Factory<SfRtrim, SfRtrim.Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public override Zenletia.Common.AST.LanguageServices Services
    {
        get { return SfLanguageServices.Instance; }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfRtrim, SfRtrim.Builder>
    {
        protected override SfRtrim CreateErrorNode(ref LocationInfo location)
        {
            return new SfRtrim(ref location);
        }

        protected override SfRtrim CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfRtrim(text);
        }

        public override SfRtrim.Builder CreateBuilder(SfRtrim node)
        {
            return new SfRtrim.Builder(node);
        }
    }   
    #endregion

    #region serialization
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfRtrim>
    {
        public override long Key { get { return SfRtrim.uniqueKey; } }

        /// <summary>
        /// CreateObject reads values back in exactly this order, so the two methods must change
        /// together.
        /// </summary>
        protected override void WriteChildren(SfRtrim node, SerializerContext ctx)
        {
            ctx.Write(node.Rtrim);
            ctx.Write(node.Lpar);
            ctx.Write(node.Source);
            node.Comma.Serialize(ctx);
            node.Character.Serialize(ctx);
            ctx.Write(node.Rpar);
        }

        /// <summary>
        /// The casts assume the stream holds members in WriteChildren order. The trailing 0 skips
        /// null validation.
        /// </summary>
        protected override SfRtrim CreateObject(SerializerContext ctx)
        {
            return new SfRtrim(
                (Miberia.SnowFlake.Sql.Ast.SfKeyword)ctx.Read(),
                (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
                (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(),
                Option<SqlPunctuator>.Read(ctx),
                Option<SqlLiteralExpr>.Read(ctx),
                (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
        }
    }
    #endregion serialization

    #region builder

    [ExcludeFromCodeCoverage]
    public class Builder
        : CompoundBuilder<SfRtrim>
    {
        BaseBuilder.Member<SqlExpr> source = default;
        /// <summary>
        /// A null value means "keep the origin's comma" when Copy is used. true adds a comma and
        /// false removes it.
        /// </summary>
        bool? comma = null;
        BaseBuilder.Member<SqlLiteralExpr> character = default;

        public Builder(SfRtrim origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                this.source.Value = origin.Source;
                // The flag is set only when a comma exists. If there is none it stays null, which
                // Copy also treats as keeping the original, so both cases reproduce the origin.
                if (origin.Comma.HasValue) this.comma = (origin.Comma.HasValue);
                if (origin.Character.HasValue) this.character.Value = origin.Character.Value;
            }
        }
        
        /// <summary>
        /// Gets build AstType.
        /// </summary> 
        public override int TypeId 
        {
            get
            {
                return SfConstants.Rtrim;
            }
        }

		#region Source
        public SqlExpr Source
        {
            get 
            {
                return this.source.Value;
            }
            set
            {
                // Source is required, so null is rejected here. The Character setter below accepts
                // null.
                this.source.SetValue(value ?? throw new ArgumentNullException("value", "Source value can't be null."), this);
            }
        }

        public TBuilder GetSourceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : Miberia.AnsiSql.AST.SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.source);
        }

        public void SetSourceBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: Miberia.AnsiSql.AST.SqlExpr
        {
            this.source.SetBuilder(builder, this);
        }

        public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetSourceSlot()
        {
            // The static lambda returns a reference to the field, so the proxy reads and writes
            // the builder's own source member.
            return CreateMemberProxy<SfRtrim.Builder, Miberia.AnsiSql.AST.SqlExpr>(this, static (builder) => ref builder.source);
        }
        #endregion

        /// <summary>
        /// Gets or sets Comma.
        /// </summary>
        public bool? Comma 
        {
            get { return this.comma; }
            // Unlike the member setters, this plain field needs an explicit SetModified call.
            set { this.comma = value; this.SetModified(); }
        }

		#region Character
        public SqlLiteralExpr Character
        {
            get 
            {
                return this.character.Value;
            }
            set
            {
                this.character.SetValue(value, this);
            }
        }

        public TBuilder GetCharacterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : Miberia.AnsiSql.AST.SqlLiteralExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder<Miberia.AnsiSql.AST.SqlLiteralExpr, TNode, TBuilder>(factory, ref this.character);
        }

        public void SetCharacterBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: Miberia.AnsiSql.AST.SqlLiteralExpr
        {
            this.character.SetBuilder(builder, this);
        }

        public MemberProxy<Miberia.AnsiSql.AST.SqlLiteralExpr> GetCharacterSlot()
        {
            return CreateMemberProxy<SfRtrim.Builder, Miberia.AnsiSql.AST.SqlLiteralExpr>(this, static (builder) => ref builder.character);
        }
        #endregion

        protected override SfRtrim BuildImpl()
        {
            if (this.Origin != null)
                return this.Origin.Copy(this.source.GetValue(), this.comma, Option.New<SqlLiteralExpr>(this.character.Builder?.Build() ?? this.character.Value), this.CopyTrackerToken);
            // Without an origin, a missing required member surfaces as an ArgumentNullException
            // from SfEmit. The catch converts it into the builder's missing-member exception.
            try
            {
                return SfEmit.Instance.Rtrim(this.source.GetValue(), this.comma, this.character.Builder?.Build() ?? this.character.Value, comments: this.Comments);
            }
            catch(ArgumentNullException x)
            {
                throw this.GetMissingMemberException(x);
            }
        }
    }
    #endregion Builder

    #region replacer
    [ExcludeFromCodeCoverage]
    public SfRtrim Copy(SqlExpr source = null, bool? comma = default, Option<SqlLiteralExpr>? character = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Example: Copy(comma: false) keeps Source and Character and replaces Comma with
        // Option.Empty. Copy(comma: true) inserts a new comma punctuator. A null comma keeps the
        // current one. A character Option that has a value, even an empty one, replaces Character.
        // The keyword and parentheses are always reused.
        var result =  SfEmit.Instance.CreateRtrim(Rtrim, Lpar, source ?? Source, comma.HasValue ? (comma.Value ? (Option<SqlPunctuator>)(SqlPunctuator)global::Miberia.AnsiSql.AST.Punctuator.Comma : (Option<SqlPunctuator>)Option.Empty) : Comma, character.HasValue ? character.Value : Character, Rpar);
        // Records the relation between this node and its copy through the given tracker token
        // source.
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each of the six members, the options included, goes through the replacer context before
        // the new node is created.
        return SfEmit.Instance.CreateRtrim(ctx.Apply(Rtrim), ctx.Apply(Lpar), ctx.Apply(Source), ctx.Apply(Comma), ctx.Apply(Character), ctx.Apply(Rpar));
    }
    #endregion
}
