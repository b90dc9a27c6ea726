/*
 * An immutable syntax node made of a comma, a language keyword and a term expression. The internal
 * constructors reject null members before chaining to field-assigning constructors. The comma and
 * keyword are atoms, while the term is a compound child. This matters for GetSlot and is why Copy
 * and the Builder can replace only Term. The Builder keeps Term in a BaseBuilder.Member, which
 * holds either a value or a nested builder. BuildImpl then copies the origin, or emits a new node
 * when there is no origin.
 */
namespace Miberia.Transact.Sql.Ast;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


[ExcludeFromCodeCoverage]
public class TSqlContainsLanguage : TSqlCompound
{
    public readonly SqlPunctuator Comma;

    public readonly SqlKeyword Language;

    public readonly SqlExpr Term;

    public const string NodeName = "ContainsLanguage";

    private static NodeFactory factory;

    private const long uniqueKey = 639312301134805081L;

    /// <summary>
    /// Validation runs in the initializer and either throws or returns true, so comma is always
    /// passed through.
    /// </summary>
    internal TSqlContainsLanguage(SqlPunctuator comma, SqlKeyword language, SqlExpr term)
        : this(MemberValidation(comma, language, term) ? comma : null, language, term, 0)
    {
    }

    /// <summary>
    /// Checks Comma, then Language, then Term. The exception names only the first null member.
    /// </summary>
    private static bool MemberValidation(SqlPunctuator comma, SqlKeyword language, SqlExpr term)
    {
        string message = null;
        if (comma == null)
        {
            message = "Comma";
        }
        else if (language == null)
        {
            message = "Language";
        }
        else if (term == null)
        {
            message = "Term";
        }
        if (message != null)
        {
            throw new System.ArgumentNullException(message, "TSqlContainsLanguage must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Assigns without checks. The serializer reaches this overload by passing 0 for the filler.
    /// </summary>
    protected TSqlContainsLanguage(SqlPunctuator comma, SqlKeyword language, SqlExpr term, int __filler)
        : base(0)
    {
        this.Comma = comma;
        this.Language = language;
        this.Term = term;
    }

    /// <summary>
    /// Same validation as the other internal constructor, but it also keeps source location info
    /// and marks the node as not an error.
    /// </summary>
    internal TSqlContainsLanguage(SqlPunctuator comma, SqlKeyword language, SqlExpr term, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(comma, language, term) ? comma : null, language, term)
    {
    }

    protected TSqlContainsLanguage(ref LocationInfo locationInfo, SqlPunctuator comma, SqlKeyword language, SqlExpr term)
        : base(ref locationInfo, isError: false)
    {
        this.Comma = comma;
        this.Language = language;
        this.Term = term;
    }

    protected TSqlContainsLanguage(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    protected internal TSqlContainsLanguage(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// The error-node constructor used by NodeFactory. All three fields stay null.
    /// </summary>
    protected internal TSqlContainsLanguage(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    protected TSqlContainsLanguage(PlainAtom node)
        : base(node)
    {
    }

    protected override int AstType => TSqlConstants.ContainsLanguage;

    /// <summary>
    /// Slots 0 and 1 are filled as atoms and slot 2 as a compound, because Term is an expression
    /// subtree rather than a token.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        return index switch
        {
            0 => slot.Fill((Atom)this.Comma),
            1 => slot.Fill((Atom)this.Language),
            2 => slot.Fill((ICompound)this.Term),
            _ => throw new System.ArgumentException("Index out of bounds"),
        };
    }

    protected override int SlotCount => 3;

    public static Factory<TSqlContainsLanguage, TSqlContainsLanguage.Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Comma and Language are always reused; a null term argument keeps the current Term.
    /// </summary>
    public TSqlContainsLanguage Copy(SqlExpr term = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = TSqlEmit.Instance.CreateContainsLanguage(this.Comma, this.Language, term ?? this.Term);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child goes through the replacer context, and a new node is emitted from the
        // results.
        return TSqlEmit.Instance.CreateContainsLanguage(ctx.Apply(this.Comma), ctx.Apply(this.Language), ctx.Apply(this.Term));
    }

    private class NodeFactory : Factory<TSqlContainsLanguage, TSqlContainsLanguage.Builder>
    {
        protected override TSqlContainsLanguage CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlContainsLanguage(ref location);
        }

        protected override TSqlContainsLanguage CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlContainsLanguage(text);
        }

        public override TSqlContainsLanguage.Builder CreateBuilder(TSqlContainsLanguage node)
        {
            return new TSqlContainsLanguage.Builder(node);
        }
    }

    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlContainsLanguage>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// Writes Comma, Language and Term in this order. CreateObject reads them back in the same
        /// order.
        /// </summary>
        protected override void WriteChildren(TSqlContainsLanguage node, SerializerContext ctx)
        {
            ctx.Write(node.Comma);
            ctx.Write(node.Language);
            ctx.Write(node.Term);
        }

        protected override TSqlContainsLanguage CreateObject(SerializerContext ctx)
        {
            // Casts each value it reads to the type expected at that position, then uses the
            // unchecked constructor.
            return new TSqlContainsLanguage((SqlPunctuator)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlContainsLanguage>
    {
        /// <summary>
        /// Holds either a concrete SqlExpr or a nested builder for one. GetValue resolves whichever
        /// is present at build time.
        /// </summary>
        private BaseBuilder.Member<SqlExpr> term;

        public Builder(TSqlContainsLanguage origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                // Seeds the member from the origin, so an untouched builder rebuilds with the same
                // term.
                this.term.Value = origin.Term;
            }
        }

        public override int TypeId => TSqlConstants.ContainsLanguage;

        public SqlExpr Term
        {
            get
            {
                return this.term.Value;
            }
            set
            {
                // Null is rejected here, so Term cannot be cleared through the setter.
                this.term.SetValue(value ?? throw new System.ArgumentNullException("value", "Term value can't be null."), this);
            }
        }

        /// <summary>
        /// Returns a typed builder for the term through the shared base helper. The term field is
        /// passed by reference so that the helper can record the builder in it.
        /// </summary>
        public TBuilder GetTermBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref term);
        }

        /// <summary>
        /// Stores the given builder in the member in place of a fixed value; it is resolved later
        /// in BuildImpl.
        /// </summary>
        public void SetTermBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
            this.term.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gives a proxy over the term member by reference, so edits through the proxy update this
        /// builder.
        /// </summary>
        public MemberProxy<SqlExpr> GetTermSlot() => CreateMemberProxy<Builder, SqlExpr>(this, static builder => ref builder.term);

        protected override TSqlContainsLanguage BuildImpl()
        {
            if (this.Origin != null)
            {
                // With an origin, only the term changes; the comma, keyword and copy-tracker token
                // come from the original node.
                return this.Origin.Copy(this.term.GetValue(), this.CopyTrackerToken);
            }
            try
            {
                // Without an origin, only the term and comments are supplied. A missing term shows
                // up as an ArgumentNullException, which is turned into the builder's
                // missing-member exception.
                return TSqlEmit.Instance.ContainsLanguage(this.term.GetValue(), this.Comments);
            }
            catch (System.ArgumentNullException ex)
            {
                throw this.GetMissingMemberException(ex);
            }
        }
    }
}
