/*
 * Represents a Python set comprehension as an immutable syntax node: braces around a named
 * expression followed by for and if clauses, with all four members required. The validating
 * internal constructors reject any null member, while the serializer and error-node factory reach
 * protected constructors that skip that check. The nested Builder collects the expression and
 * clauses, then either copies an origin node through Copy or asks PyEmit to create a new
 * comprehension. GetSlot, Replace and the serializer walk the children in the same order: brace,
 * expression, clauses, brace.
 */
namespace Snowflake.SnowConvert.Python.AST;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

/// <summary>
/// PySetComp
/// </summary>
public class PySetComp : PyCompound
{
    /// <summary>
    /// Takes its name from the comprehension's expression. Unlike PyList there is no null guard
    /// here, since the validating constructors require NamedExpr.
    /// </summary>
    public override string GetName() => NamedExpr.GetName();

    public readonly PyPunctuator Lbrace;
    public readonly PyNamedExpr NamedExpr;
    public readonly PyForIfClauses ForIfClauses;
    public readonly PyPunctuator Rbrace;

    public const string NodeName = "SetComp";

    private const long uniqueKey = 638309936253244210L;

    /// <summary>
    /// MemberValidation throws or returns true, so the ternary always forwards lbrace unchanged and
    /// serves only to run the null check before the storing constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PySetComp(
        PyPunctuator lbrace,
        PyNamedExpr namedExpr,
        PyForIfClauses forIfClauses,
        PyPunctuator rbrace
        ) : this(
        MemberValidation(lbrace, namedExpr, forIfClauses, rbrace) ? lbrace : null,
        namedExpr,
        forIfClauses,
        rbrace,
        0
        )
    {
    }

    /// <summary>
    /// Checks members in source order and names only the first null one. For example, with
    /// namedExpr and rbrace both null, the exception's parameter name is NamedExpr.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        PyPunctuator lbrace,
        PyNamedExpr namedExpr,
        PyForIfClauses forIfClauses,
        PyPunctuator rbrace
        )
    {
        var faultyMemberName =
            lbrace == null ? nameof(Lbrace) :
            namedExpr == null ? nameof(NamedExpr) :
            forIfClauses == null ? nameof(ForIfClauses) :
            rbrace == null ? nameof(Rbrace) :
            null;
        if (faultyMemberName is not null)
        {
            throw new ArgumentNullException(faultyMemberName, $"{nameof(PySetComp)} must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Skips validation. The __filler parameter only separates this signature from the internal
    /// four-argument constructor, and the serializer depends on that.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySetComp(
        PyPunctuator lbrace,
        PyNamedExpr namedExpr,
        PyForIfClauses forIfClauses,
        PyPunctuator rbrace,
        int __filler
        ) : base(0)
    {
        Lbrace = lbrace;
        NamedExpr = namedExpr;
        ForIfClauses = forIfClauses;
        Rbrace = rbrace;
    }

    [ExcludeFromCodeCoverage]
    internal PySetComp(
        PyPunctuator lbrace,
        PyNamedExpr namedExpr,
        PyForIfClauses forIfClauses,
        PyPunctuator rbrace,
        ref LocationInfo locationInfo
        ) : this(
            ref locationInfo,
            MemberValidation(lbrace, namedExpr, forIfClauses, rbrace) ? lbrace : null,
            namedExpr,
            forIfClauses,
            rbrace
            )
    {
    }

    /// <summary>
    /// Passing false marks this as a regular node. The LocationInfo-only constructor below passes
    /// true instead, to create error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySetComp(
        ref LocationInfo locationInfo,
        PyPunctuator lbrace,
        PyNamedExpr namedExpr,
        PyForIfClauses forIfClauses,
        PyPunctuator rbrace
        ) : base(ref locationInfo, false)
    {
        Lbrace = lbrace;
        NamedExpr = namedExpr;
        ForIfClauses = forIfClauses;
        Rbrace = rbrace;
    }

    [ExcludeFromCodeCoverage]
    protected PySetComp(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PySetComp(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// The factory uses this to create an error node at a location, with no children assigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PySetComp(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PySetComp(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.SetComp;

    /// <summary>
    /// Slots 0 to 3 are brace, expression, clauses and brace. SlotCount must match the number of
    /// cases, and any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Lbrace);
            case 1: return slot.Fill(NamedExpr);
            case 2: return slot.Fill(ForIfClauses);
            case 3: return slot.Fill(Rbrace);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    /// <summary>
    /// Created lazily on the first Factory access and cached here.
    /// </summary>
    private static Factory376 factory;
    [ExcludeFromCodeCoverage]
    public static Factory<PySetComp, Builder> Factory => factory ?? (factory = new Factory376());
    [ExcludeFromCodeCoverage]
    private class Factory376 : Factory<PySetComp, Builder>
    {
        protected override PySetComp CreateErrorNode(ref LocationInfo location) => new PySetComp(ref location);
        protected override PySetComp CreateErrorNode(Sequence<PlainAtom> text) => new PySetComp(text);
        public override Builder CreateBuilder(PySetComp node) => new Builder(node);
    }
    
    /// <summary>
    /// Null arguments fall back to the current members through ??, so Copy can replace the
    /// expression or clauses but never clear them. The braces are always reused from this node, and
    /// TrackCopy records the link to the copy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PySetComp Copy(
        PyNamedExpr namedExpr = null,
        PyForIfClauses forIfClauses = null,
        ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
        var copy = PyEmit.Instance.CreateSetComp(
            Lbrace,
            namedExpr ?? NamedExpr,
            forIfClauses ?? ForIfClauses,
            Rbrace
        );
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Applies the replacer context to every child, braces included, and rebuilds through
    /// CreateSetComp, which takes all four members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => PyEmit.Instance.CreateSetComp(
            ctx.Apply(Lbrace),
            ctx.Apply(NamedExpr),
            ctx.Apply(ForIfClauses),
            ctx.Apply(Rbrace)
        );

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PySetComp>
    {
        /// <summary>
        /// Identifies this node type in the serialized stream, and differs from PyList's key.
        /// </summary>
        public override long Key => uniqueKey;

        /// <summary>
        /// The order must mirror CreateObject, which reads the four children back by position and
        /// casts each one to its expected type.
        /// </summary>
        protected override void WriteChildren(PySetComp node, SerializerContext ctx)
        {
            ctx.Write(node.Lbrace);
            ctx.Write(node.NamedExpr);
            ctx.Write(node.ForIfClauses);
            ctx.Write(node.Rbrace);
        }

        /// <summary>
        /// Goes through the filler constructor, so MemberValidation is not applied to deserialized
        /// children.
        /// </summary>
        protected override PySetComp
            CreateObject(SerializerContext ctx)
            => new PySetComp(
                (PyPunctuator)ctx.Read(),
                (PyNamedExpr)ctx.Read(),
                (PyForIfClauses)ctx.Read(),
                (PyPunctuator)ctx.Read(),
                0
            );
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PySetComp>
    {
        /// <summary>
        /// Copies both required members from the origin. The braces are not builder members and
        /// come from the origin in BuildImpl.
        /// </summary>
        public Builder(PySetComp origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                this.namedExpr.Value = origin.NamedExpr;
                this.forIfClauses.Value = origin.ForIfClauses;
            }
        }

        public override int TypeId => PyConstants.SetComp;
private BaseBuilder.Member<PyNamedExpr> namedExpr;
        private BaseBuilder.Member<PyForIfClauses> forIfClauses;
    
        /// <summary>
        /// Unlike the optional contents in PyList's builder, this setter throws on null because the
        /// node requires an expression.
        /// </summary>
        public PyNamedExpr NamedExpr
        {
            get { return this.namedExpr.Value; }
            set {
                if (value == null) throw new ArgumentNullException(
                    "value",
                    "NamedExpr value can't be null."
                 );
                this.namedExpr.SetValue(value, this);
            }
        }
    
        public TBuilder GetNamedExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : PyNamedExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyNamedExpr, TNode, TBuilder>(factory, ref this.namedExpr);
        }
    
        public void SetNamedExprBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : PyNamedExpr
        {
            this.namedExpr.SetBuilder(builder, this);
        }
    
        /// <summary>
        /// Returns a proxy bound by reference to the namedExpr member, so writes through it update
        /// this builder.
        /// </summary>
        public MemberProxy<PyNamedExpr> GetNamedExprSlot()
        {
            return CreateMemberProxy<Builder, PyNamedExpr>(
                this,
                builder => ref builder.namedExpr
                );
        }
    
        /// <summary>
        /// Follows the same null rule as NamedExpr, because the clauses are also required by the
        /// node.
        /// </summary>
        public PyForIfClauses ForIfClauses
        {
            get { return this.forIfClauses.Value; }
            set {
                if (value == null) throw new ArgumentNullException(
                    "value",
                    "ForIfClauses value can't be null."
                 );
                this.forIfClauses.SetValue(value, this);
            }
        }
    
        public TBuilder GetForIfClausesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : PyForIfClauses
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyForIfClauses, TNode, TBuilder>(factory, ref this.forIfClauses);
        }
    
        public PyForIfClauses.Builder
            GetForIfClausesBuilder()
        {
            return this
                .GetForIfClausesBuilder<PyForIfClauses, PyForIfClauses.Builder>(PyForIfClauses.Factory);
        }
    
        public void SetForIfClausesBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : PyForIfClauses
        {
            this.forIfClauses.SetBuilder(builder, this);
        }
    
        public MemberProxy<PyForIfClauses> GetForIfClausesSlot()
        {
            return CreateMemberProxy<Builder, PyForIfClauses>(
                this,
                builder => ref builder.forIfClauses
                );
        }
        /// <summary>
        /// The expression is read through GetValue, while the clauses prefer a nested builder's
        /// result over the stored value. With an origin, Copy keeps the origin's braces and records
        /// the copy against CopyTrackerToken. Otherwise PyEmit.SetComp builds the node from the
        /// expression, clauses and comments, and any ArgumentNullException is rethrown through
        /// GetMissingMemberException.
        /// </summary>
        protected override PySetComp BuildImpl()
        {
            if (Origin != null)
            {
                var copy = Origin.Copy(
                    namedExpr : this.namedExpr.GetValue(),
                    forIfClauses : this.forIfClauses.Builder?.Build() ?? this.forIfClauses.Value,
                    trackerTokenSource: CopyTrackerToken);
                return copy;
            }
            try
            {
                return PyEmit.Instance.SetComp(
                    this.namedExpr.GetValue(),
                    this.forIfClauses.Builder?.Build() ?? this.forIfClauses.Value,
                    this.Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
