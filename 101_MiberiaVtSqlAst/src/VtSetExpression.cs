/*
 * Models an immutable syntax-tree node made of a keyword token, an opening punctuator, a
 * comma-separated sequence of expressions and a closing punctuator. Validating constructors reject
 * any null member before storing them, while error constructors leave all four unset. GetSlot, the
 * serializer and Replace visit the children in the same order: keyword, opening bracket,
 * expressions, closing bracket. Copy, Replace and the nested Builder produce new nodes through
 * VtEmit.Instance. Copy and the Builder can change only the expression sequence, so an origin
 * node's keyword and brackets always carry over.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
namespace Miberia.Vt.Sql.Ast;

/// <summary>
/// The readonly fields are the children. They stay unset only on nodes built by the text, atom or
/// location-only constructors.
/// </summary>
public class VtSetExpression : Miberia.AnsiSql.AST.SqlExpr, IVtAst, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable
{
    public readonly Miberia.AnsiSql.AST.SqlKeyword Set;
    public readonly Miberia.AnsiSql.AST.SqlPunctuator Lbracket;
    public readonly Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> Expr;
    public readonly Miberia.AnsiSql.AST.SqlPunctuator Rbracket;

    protected override Miberia.AnsiSql.AST.Precedence Precedence
    {
        get
        { return Miberia.AnsiSql.AST.Precedence.Primary; }
    }

    /// <summary>
    /// Validating entry point. MemberValidation runs inside the constructor initializer so the null
    /// check happens before chaining to the storing constructor, and because it always returns
    /// true, set itself is passed on.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal VtSetExpression(Miberia.AnsiSql.AST.SqlKeyword set, Miberia.AnsiSql.AST.SqlPunctuator lbracket, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> expr, Miberia.AnsiSql.AST.SqlPunctuator rbracket)
        : this(MemberValidation(set, lbracket, expr, rbracket) ? set : null, lbracket, expr, rbracket, 0)
    { }

    /// <summary>
    /// Checks the members in the order Set, Lbracket, Expr, Rbracket and names the first null one.
    /// For example, with both brackets null the exception names Lbracket. An empty sequence is not
    /// null and passes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword set, Miberia.AnsiSql.AST.SqlPunctuator lbracket, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> expr, Miberia.AnsiSql.AST.SqlPunctuator rbracket)
    {
        string parameterName =
            set == null ? "Set" :
            lbracket == null ? "Lbracket" :
            expr == null ? "Expr" :
            rbracket == null ? "Rbracket" :
            null;
        if (parameterName != null)
        {
            throw new System.ArgumentNullException(parameterName, "VtSetExpression must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Stores the members unchecked. __filler only separates this signature from the internal one,
    /// and the serializer's CreateObject calls this constructor directly.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected VtSetExpression(Miberia.AnsiSql.AST.SqlKeyword set, Miberia.AnsiSql.AST.SqlPunctuator lbracket, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> expr, Miberia.AnsiSql.AST.SqlPunctuator rbracket, int __filler)
        : base(
            0)
    {
        // The value read is discarded; the reference ties construction to the static field that
        // the static constructor fills.
        _ = InitToken;
        Set = set;
        Lbracket = lbracket;
        Expr = expr;
        Rbracket = rbracket;
    }

    /// <summary>
    /// Located variant: validates the members, then chains to the protected constructor that
    /// records locationInfo.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal VtSetExpression(Miberia.AnsiSql.AST.SqlKeyword set, Miberia.AnsiSql.AST.SqlPunctuator lbracket, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> expr, Miberia.AnsiSql.AST.SqlPunctuator rbracket, ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(set, lbracket, expr, rbracket) ? set : null, lbracket, expr, rbracket)
    { }

    /// <summary>
    /// Passes false for the error flag, so this builds a well-formed node with a source location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected VtSetExpression(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword set, Miberia.AnsiSql.AST.SqlPunctuator lbracket, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> expr, Miberia.AnsiSql.AST.SqlPunctuator rbracket)
        : base(
            ref locationInfo, false)
    {
        _ = InitToken;
        Set = set;
        Lbracket = lbracket;
        Expr = expr;
        Rbracket = rbracket;
    }

    /// <summary>
    /// Sets no children, and the caller chooses through isError whether the empty node counts as an
    /// error.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected VtSetExpression(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Error node made from raw text atoms, used by NodeFactory.CreateErrorNode(text). No children
    /// are set.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal VtSetExpression(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(
            text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Always an error node, since true is passed to base, and it has no children. It backs
    /// NodeFactory.CreateErrorNode(location).
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal VtSetExpression(ref Zenletia.Common.AST.LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Builds the node from one PlainAtom, with no children set.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected VtSetExpression(Zenletia.Common.AST.PlainAtom node)
        : base(
            node)
    {
        _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            // Same constant as the Builder's TypeId.
            return Miberia.Vt.Sql.Ast.VtConstants.SetExpression;
        }
    }

    /// <summary>
    /// Index 0 is Set, 1 is Lbracket, 2 is the expression sequence filled through the sequence
    /// itself, and 3 is Rbracket. Any other index throws, which matches a SlotCount of 4.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(Set);
            case 1:
                return slot.Fill(Lbracket);
            case 2:
                return Expr.Fill(ref slot);
            case 3:
                return slot.Fill(Rbracket);
            default:
                throw new System.ArgumentException("Index out of bounds");
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 4; }
    }

    #region Node Factory

    /// <summary>
    /// Created on the first access to Factory and reused after that.
    /// </summary>
    private static VtSetExpression.NodeFactory factory;

    /// <summary>
    /// Gets the node factory, which can be used to build and modify instances of VtSetExpression.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<Miberia.Vt.Sql.Ast.VtSetExpression, Miberia.Vt.Sql.Ast.VtSetExpression.Builder> Factory
    {
        get { return factory ?? (factory = new VtSetExpression.NodeFactory()); }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<Miberia.Vt.Sql.Ast.VtSetExpression, Miberia.Vt.Sql.Ast.VtSetExpression.Builder>
    {
        protected override Miberia.Vt.Sql.Ast.VtSetExpression CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new Miberia.Vt.Sql.Ast.VtSetExpression(ref location);
        }

        protected override Miberia.Vt.Sql.Ast.VtSetExpression CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new Miberia.Vt.Sql.Ast.VtSetExpression(text);
        }

        public override Miberia.Vt.Sql.Ast.VtSetExpression.Builder CreateBuilder(Miberia.Vt.Sql.Ast.VtSetExpression node)
        {
            return new Miberia.Vt.Sql.Ast.VtSetExpression.Builder(node);
        }
    }

    #endregion
    #region Node Serializer

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.Vt.Sql.Ast.VtSetExpression>
    {
        public override long Key
        {
            get
            {
                // Same value as the uniqueKey constant at the end of the class.
                return 639276723730679801;
            }
        }

        /// <summary>
        /// Writes the children in slot order, and CreateObject reads them back in the same order.
        /// </summary>
        protected override void WriteChildren(Miberia.Vt.Sql.Ast.VtSetExpression node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.Set);
            ctx.Write(node.Lbracket);
            node.Expr.Serialize(ctx);
            ctx.Write(node.Rbracket);
        }

        protected override Miberia.Vt.Sql.Ast.VtSetExpression CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Goes through the __filler constructor, so the members read here are stored without
            // MemberValidation.
            return new Miberia.Vt.Sql.Ast.VtSetExpression((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
        }
    }

    #endregion
    #region Basic Members

    /// <summary>
    /// Only the sequence can be replaced. A null expr keeps the current one, so a null replacement
    /// cannot be passed, while Set and both brackets are always kept.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public VtSetExpression Copy(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> expr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = Miberia.Vt.Sql.Ast.VtEmit.Instance.CreateSetExpression(Set, Lbracket, expr ?? Expr, Rbracket);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Every child passes through the replacer context, the brackets and keyword included.
        return Miberia.Vt.Sql.Ast.VtEmit.Instance.CreateSetExpression(ctx.Apply(Set), ctx.Apply(Lbracket), ctx.Apply(Expr), ctx.Apply(Rbracket));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get { return VtLanguageServices.Instance; }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<VtSetExpression>
    {
        /// <summary>
        /// Assigns the field rather than the Expr property, so seeding from origin does not call
        /// SetModified or reset exprBuilder.
        /// </summary>
        public Builder(VtSetExpression origin = null) : base(origin)
        {
            if (origin != null)
            {
                expr = origin.Expr;
            }
        }

        public override int TypeId
        {
            get { return Miberia.Vt.Sql.Ast.VtConstants.SetExpression; }
        }

        /// <summary>
        /// Created from the current expr on first access through ExprBuilder. At build time its
        /// output wins over expr.
        /// </summary>
        Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> exprBuilder;

        public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> ExprBuilder
        {
            get { return exprBuilder ?? (exprBuilder = CreateSequenceBuilder(expr)); }
        }

        Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> expr;

        public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> Expr
        {
            get
            {
                return expr;
            }

            // Setting Expr marks the builder modified and discards any ExprBuilder, so edits made
            // through an earlier ExprBuilder are lost. The next ExprBuilder access starts again
            // from the new value.
            set
            {
                expr = value;
                SetModified();
                exprBuilder = null;
            }
        }

        protected override Miberia.Vt.Sql.Ast.VtSetExpression BuildImpl()
        {
            if (Origin != null)
            {
                // Copy keeps the origin's keyword and brackets and takes the built sequence, or
                // expr when no ExprBuilder was ever requested.
                return Origin.Copy(expr: exprBuilder?.Build() ?? expr, trackerTokenSource: CopyTrackerToken);
            }

            try
            {
                // Only the sequence and the builder's Comments are passed, so the keyword and
                // brackets come from VtEmit.Instance.SetExpression.
                return Miberia.Vt.Sql.Ast.VtEmit.Instance.SetExpression(exprBuilder?.Build() ?? expr, Comments);
            }
            catch (System.ArgumentNullException ex)
            {
                // An ArgumentNullException for a missing member is converted into the builder's
                // missing-member exception.
                throw GetMissingMemberException(ex);
            }
        }
    }

    #endregion
    #region Const Members

    public const string NodeName = "SetExpression";
    private static readonly Zenletia.Common.Nil InitToken;
    private const long uniqueKey = 639276723730679801;

    #endregion

    static VtSetExpression()
    {
        // Runs once, before the type is first used, and copies the shared token that every
        // constructor references.
        InitToken = VtLanguageServices.InitToken;
    }
}
