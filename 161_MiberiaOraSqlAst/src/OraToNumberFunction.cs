/*
 * Represents a parsed TO_NUMBER call in the Oracle SQL syntax tree as six ordered children: the
 * keyword, the opening parenthesis, the converted expression, an optional default clause, an
 * optional format/NLS clause and the closing parenthesis. The public-facing constructors check the
 * four required children, then hand off to protected constructors that only store them, while
 * error constructors build placeholder nodes from a location or raw text. Slot access, Copy,
 * Replace and the Serializer all visit the children in that same order. The Builder edits only the
 * three replaceable children and rebuilds through Copy or the emitter.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
  public class OraToNumberFunction : SqlExpr, IOraAst
  {
    public readonly OraKeyword To_number;
    public readonly SqlPunctuator Lpar;
    public readonly SqlExpr ExprToConvert;
    /// <summary>
    /// Absent when the call has no default clause; Copy, the Builder and the Serializer all keep it
    /// as an Option rather than null.
    /// </summary>
    public readonly Option<OraToFunctionDefault> DefaultNumber;
    public readonly Option<OraToFunctionFormatNLSParam> FormatNlsparam;
    public readonly SqlPunctuator Rpar;
    public new const string NodeName = "ToNumberFunction";
    private static readonly Zenletia.Common.Nil InitToken;
    private static NodeFactory factory;

    
    /// <summary>
    /// Reported as unary precedence, which places the whole call at that level when the tree
    /// reasons about operator precedence.
    /// </summary>
    protected override Precedence Precedence { get { return Precedence.Unary; } }
    /// <summary>
    /// Validates first and then chains to the filler-marked constructor; the ternary always yields
    /// to_number, because MemberValidation either returns true or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraToNumberFunction (OraKeyword to_number, SqlPunctuator lpar, SqlExpr exprToConvert, Option<OraToFunctionDefault> defaultNumber, Option<OraToFunctionFormatNLSParam> formatNlsparam, SqlPunctuator rpar) :
        this ((MemberValidation (to_number, lpar, exprToConvert, rpar) ? to_number : null), lpar, exprToConvert, defaultNumber, formatNlsparam, rpar,  0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation (OraKeyword to_number, SqlPunctuator lpar, SqlExpr exprToConvert, SqlPunctuator rpar)
    {
        string missingMemberName = null;
        if (to_number == null) {
            missingMemberName = "To_number";
        } else if (lpar == null) {
            missingMemberName = "Lpar";
        } else if (exprToConvert == null) {
            missingMemberName = "ExprToConvert";
        } else if (rpar == null) {
            missingMemberName = "Rpar";
        }
        if (missingMemberName != null) {
            throw new ArgumentNullException (missingMemberName, "OraToNumberFunction must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Stores the members without validation; the trailing int exists only to tell this overload
    /// apart from the internal one with the same member types, and the Serializer calls it directly
    /// with 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraToNumberFunction (OraKeyword to_number, SqlPunctuator lpar, SqlExpr exprToConvert, Option<OraToFunctionDefault> defaultNumber, Option<OraToFunctionFormatNLSParam> formatNlsparam, SqlPunctuator rpar, int __filler) :
        base (0)
    {
        _ = InitToken;
        this.To_number = to_number;
        this.Lpar = lpar;
        this.ExprToConvert = exprToConvert;
        this.DefaultNumber = defaultNumber;
        this.FormatNlsparam = formatNlsparam;
        this.Rpar = rpar;
    }
    
    /// <summary>
    /// Same validation as the constructor without a location, then forwards to the protected
    /// constructor that takes the location first; the reordered parameter list is what separates
    /// the two overloads.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraToNumberFunction (OraKeyword to_number, SqlPunctuator lpar, SqlExpr exprToConvert, Option<OraToFunctionDefault> defaultNumber, Option<OraToFunctionFormatNLSParam> formatNlsparam, SqlPunctuator rpar, ref LocationInfo locationInfo) :
        this (ref locationInfo, (MemberValidation (to_number, lpar, exprToConvert, rpar) ? to_number : null), lpar, exprToConvert, defaultNumber, formatNlsparam, rpar)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraToNumberFunction (ref LocationInfo locationInfo, OraKeyword to_number, SqlPunctuator lpar, SqlExpr exprToConvert, Option<OraToFunctionDefault> defaultNumber, Option<OraToFunctionFormatNLSParam> formatNlsparam, SqlPunctuator rpar) :
        base (ref locationInfo, false)
    {
        _ = InitToken;
        this.To_number = to_number;
        this.Lpar = lpar;
        this.ExprToConvert = exprToConvert;
        this.DefaultNumber = defaultNumber;
        this.FormatNlsparam = formatNlsparam;
        this.Rpar = rpar;
    }

    /// <summary>
    /// Lets a derived class decide whether the node counts as an error, unlike the location-only
    /// constructor below, which always passes true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraToNumberFunction (ref LocationInfo locationInfo, bool isError) :
        base (ref locationInfo, isError)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Builds an error node that holds raw text, with no parsed members; NodeFactory uses it for
    /// text-based error recovery.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraToNumberFunction (Sequence<PlainAtom> text) :
        base (text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal OraToNumberFunction (ref LocationInfo locationInfo) :
        base (ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected OraToNumberFunction (PlainAtom node) :
        base (node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.ToNumberFunction; } }
    
    /// <summary>
    /// Index 0 is To_number and 5 is Rpar; indices 3 and 4 let the Option fill the slot itself, so
    /// an absent clause still occupies its index. Any index outside 0 to 5, matching SlotCount,
    /// throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot (int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(this.To_number);
            case 1: return slot.Fill(this.Lpar);
            case 2: return slot.Fill(this.ExprToConvert);
            case 3: return this.DefaultNumber.Fill(ref slot);
            case 4: return this.FormatNlsparam.Fill(ref slot);
            case 5: return slot.Fill(this.Rpar);
            default:
            {
                throw new ArgumentException("Index out of bounds");
            }
        }
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 6; } }

    /// <summary>
    /// The factory is created on first access and then reused for every later call.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OraToNumberFunction, Builder> Factory { get { return factory ?? (factory = new NodeFactory ()); } }

    /// <summary>
    /// A null argument means "keep the current value". Because the optional members take a nullable
    /// Option, Copy(defaultNumber: an empty Option) removes the default clause, while Copy() keeps
    /// it. The keyword and both parentheses are always carried over from this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraToNumberFunction Copy (SqlExpr exprToConvert = null, Option<OraToFunctionDefault>? defaultNumber = null, Option<OraToFunctionFormatNLSParam>? formatNlsparam = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = OraEmit.Instance.CreateToNumberFunction (this.To_number, this.Lpar, exprToConvert ?? this.ExprToConvert, defaultNumber != null ? defaultNumber.Value : this.DefaultNumber, formatNlsparam != null ? formatNlsparam.Value : this.FormatNlsparam, this.Rpar);
        // Records the link from this node to its copy, using the token source when the caller
        // supplies one.
        this.TrackCopy (result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace (ReplacerContext ctx)
    {
        // Runs the context over all six children, including the keyword and parentheses that Copy
        // leaves untouched, and builds a new node from the results.
        return OraEmit.Instance.CreateToNumberFunction (ctx.Apply(this.To_number), ctx.Apply(this.Lpar), ctx.Apply(this.ExprToConvert), ctx.Apply(this.DefaultNumber), ctx.Apply(this.FormatNlsparam), ctx.Apply(this.Rpar));
    }
    
    [ExcludeFromCodeCoverage] public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
    /// <summary>
    /// Identifies this node type in serialized data; the Serializer reports it as its Key.
    /// </summary>
    private const long uniqueKey = 639276723779833377L;

    static OraToNumberFunction ()
    {
        // Copies the language-wide token once per type, and every constructor reads the field
        // before doing anything else.
        InitToken = OraLanguageServices.InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    class NodeFactory: Factory<OraToNumberFunction, Builder>
    {
        /// <summary>
        /// Both overrides produce error nodes: one from a source location, with its error flag set
        /// to true, and one from raw text.
        /// </summary>
        protected override OraToNumberFunction CreateErrorNode (ref LocationInfo location) { return new OraToNumberFunction (ref location); }
        
        protected override OraToNumberFunction CreateErrorNode (Sequence<PlainAtom> text) { return new OraToNumberFunction (text); }

        public override Builder CreateBuilder (OraToNumberFunction node) { return new Builder (node); }
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraToNumberFunction>
    {
        public override long Key { get { return OraToNumberFunction.uniqueKey; } }
        
        /// <summary>
        /// The write order must match the read order in CreateObject exactly, because the children
        /// are read back by position with no names.
        /// </summary>
        protected override void WriteChildren (OraToNumberFunction node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.To_number);
            ctx.Write(node.Lpar);
            ctx.Write(node.ExprToConvert);
            node.DefaultNumber.Serialize(ctx);
            node.FormatNlsparam.Serialize(ctx);
            ctx.Write(node.Rpar);
        }
        
        protected override OraToNumberFunction CreateObject (Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Goes through the filler constructor, so a deserialized node skips the null checks of
            // the internal constructors.
            return new OraToNumberFunction ((OraKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), Option<OraToFunctionDefault>.Read(ctx), Option<OraToFunctionFormatNLSParam>.Read(ctx), (SqlPunctuator)ctx.Read(),  0);
        }
    }
    
    [ExcludeFromCodeCoverage] 
    public class Builder : CompoundBuilder<OraToNumberFunction>
    {
        /// <summary>
        /// Only the three replaceable children have builder members; the keyword and parentheses
        /// come from the origin or from the emitter.
        /// </summary>
        BaseBuilder.Member<SqlExpr> exprToConvert;
        BaseBuilder.Member<OraToFunctionDefault> defaultNumber;
        BaseBuilder.Member<OraToFunctionFormatNLSParam> formatNlsparam;
        public Builder (OraToNumberFunction origin = null):
            base(origin)
        {
            // An empty optional clause on the origin leaves the matching member unset.
            if (origin != null)
            {
                this.exprToConvert.Value = origin.ExprToConvert;
                if (origin.DefaultNumber.HasValue) {
                    this.defaultNumber.Value = origin.DefaultNumber.Value;
                }
                if (origin.FormatNlsparam.HasValue) {
                    this.formatNlsparam.Value = origin.FormatNlsparam.Value;
                }
            }
        }
        
        public override int TypeId { get { return OraConstants.ToNumberFunction; } }
        
        public SqlExpr ExprToConvert
        {
            get { return this.exprToConvert.Value; }
            // Rejects null at once, unlike the optional members, whose setters accept null.
            set { this.exprToConvert.SetValue(value ?? throw new ArgumentNullException("value", "ExprToConvert value can't be null."), this); }
        }
        public TBuilder GetExprToConvertBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Returns a nested builder bound to this member, so edits made through it are picked
            // up when BuildImpl builds this node.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.exprToConvert);
        }
        public void SetExprToConvertBuilder<TNode> (IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
            this.exprToConvert.SetBuilder(builder, this);
        }
        public MemberProxy<SqlExpr> GetExprToConvertSlot ()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this,
                    static builder => ref builder.exprToConvert);
        }
        
        public OraToFunctionDefault DefaultNumber
        {
            get { return this.defaultNumber.Value; }
            // No null check is made here, because leaving the member empty is how the default
            // clause is left out.
            set { this.defaultNumber.SetValue(value, this); }
        }
        public TBuilder GetDefaultNumberBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraToFunctionDefault
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraToFunctionDefault, TNode, TBuilder>(factory, ref this.defaultNumber);
        }
        public void SetDefaultNumberBuilder<TNode> (IAstBuilder<TNode> builder)
            where TNode : OraToFunctionDefault
        {
            this.defaultNumber.SetBuilder(builder, this);
        }
        public MemberProxy<OraToFunctionDefault> GetDefaultNumberSlot ()
        {
            return BaseBuilder.CreateMemberProxy<Builder, OraToFunctionDefault>(this,
                    static builder => ref builder.defaultNumber);
        }
        
        public OraToFunctionFormatNLSParam FormatNlsparam
        {
            get { return this.formatNlsparam.Value; }
            set { this.formatNlsparam.SetValue(value, this); }
        }
        public TBuilder GetFormatNlsparamBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraToFunctionFormatNLSParam
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraToFunctionFormatNLSParam, TNode, TBuilder>(factory, ref this.formatNlsparam);
        }
        public void SetFormatNlsparamBuilder<TNode> (IAstBuilder<TNode> builder)
            where TNode : OraToFunctionFormatNLSParam
        {
            this.formatNlsparam.SetBuilder(builder, this);
        }
        public MemberProxy<OraToFunctionFormatNLSParam> GetFormatNlsparamSlot ()
        {
            return BaseBuilder.CreateMemberProxy<Builder, OraToFunctionFormatNLSParam>(this,
                    static builder => ref builder.formatNlsparam);
        }
        
        protected override OraToNumberFunction BuildImpl ()
        {
            // When the builder started from an existing node, Copy keeps that node's keyword and
            // parentheses, and the copy is tracked through CopyTrackerToken.
            if (this.Origin != null)
            {
                // A nested builder's result takes priority over a directly set value. Option.New
                // always produces an explicit Option, so Copy uses these values in place of the
                // origin's, and a cleared member is not silently restored from the origin.
                return this.Origin.Copy(this.exprToConvert.GetValue(), Option.New(this.defaultNumber.Builder?.Build () ?? this.defaultNumber.Value), Option.New(this.formatNlsparam.Builder?.Build () ?? this.formatNlsparam.Value), trackerTokenSource: this.CopyTrackerToken);
            }
            else
            {
                try
                {
                    // With no origin, the emitter creates the keyword and parentheses itself and
                    // attaches the builder's comments.
                    return OraEmit.Instance.ToNumberFunction (this.exprToConvert.GetValue(), this.defaultNumber.Builder?.Build() ?? this.defaultNumber.Value, this.formatNlsparam.Builder?.Build() ?? this.formatNlsparam.Value, this.Comments);
                }
                catch (ArgumentNullException error)
                {
                    // A null required member, such as an unset ExprToConvert, surfaces here and is
                    // rethrown as the builder's missing-member exception.
                    throw this.GetMissingMemberException(error);
                }
            }
        }
    }
}
}
