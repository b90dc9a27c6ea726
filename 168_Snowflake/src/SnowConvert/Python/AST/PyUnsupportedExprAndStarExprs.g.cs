using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST {

/// <summary>
/// Node for an expression the grammar marks with an unsupported keyword; its only child is that
/// keyword.
/// </summary>
public class PyUnsupportedExpr: PyExpr
{
    public readonly PyKeyword Unsupported;

    public const string NodeName = "UnsupportedExpr";

    private static Factory366 factory;

    public override string GetName()
    {
        return null;
    }

    [ExcludeFromCodeCoverage]
    internal PyUnsupportedExpr(PyKeyword unsupported)
      : this(MemberValidation(unsupported)? unsupported : default,default(int))
    {   
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyKeyword unsupported)
    {
        string errorMessage;
        // The message slot carries the member name, so the exception's parameter name identifies
        // which child was null.
        errorMessage = unsupported == default ? "Unsupported" : default;

        if (errorMessage != default)
        {
            throw new ArgumentNullException(errorMessage, "PyUnsupportedExpr must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// The int parameter only tells this overload apart from the validating one. Paths that already
    /// hold a valid child, such as deserialization, use it to skip the null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyUnsupportedExpr(PyKeyword unsupported, int __filler) : base(default(int))
    {
        Unsupported = unsupported;
    }

    [ExcludeFromCodeCoverage]
    internal PyUnsupportedExpr(PyKeyword unsupported, ref LocationInfo locationInfo) 
      : this(ref locationInfo, MemberValidation(unsupported)? unsupported : default)
    {   
    }

    [ExcludeFromCodeCoverage]
    protected PyUnsupportedExpr(ref LocationInfo locationInfo, PyKeyword unsupported) : base(ref locationInfo, false)
    {
        Unsupported = unsupported;
    }

    /// <summary>
    /// Error-node constructors leave the child unset. Code reading Unsupported must allow for null
    /// on nodes built this way.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyUnsupportedExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {   
    }

    [ExcludeFromCodeCoverage]
    protected internal PyUnsupportedExpr(Sequence<PlainAtom> text) : base(text)
    {   
    }

    [ExcludeFromCodeCoverage]
    protected internal PyUnsupportedExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {   
    }

    [ExcludeFromCodeCoverage]
    protected PyUnsupportedExpr(PlainAtom node):base(node)
    {   
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.UnsupportedExpr;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is the only child slot. Any other index throws, so SlotCount must stay at 1 to
        // match.
        switch (index)
        {
            case 0: return slot.Fill(Unsupported);
        }
    
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /// <summary>
    /// The factory is created on first access and then reused for all later calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static new Factory<PyUnsupportedExpr, Builder> Factory => factory ?? (factory = new Factory366());

    [ExcludeFromCodeCoverage]
    public new PyUnsupportedExpr Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Copying keeps the same keyword reference rather than copying it. TrackCopy then links
        // the copy to the original for the given token source.
        var copy = PyEmit.Instance.CreateUnsupportedExpr(Unsupported);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Rebuilds the node from whatever the replacer yields for the child, so a replaced keyword
        // produces a new node instead of mutating this one.
        return PyEmit.Instance.CreateUnsupportedExpr(ctx.Apply<PyKeyword>(Unsupported));
    }

    [ExcludeFromCodeCoverage]
    private class Factory366 : Factory<PyUnsupportedExpr, Builder>
    {
        protected override PyUnsupportedExpr CreateErrorNode(ref LocationInfo location)
        {
            return new PyUnsupportedExpr(ref location);
        }

        protected override PyUnsupportedExpr CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PyUnsupportedExpr(text);
        }

        public override Builder CreateBuilder(PyUnsupportedExpr node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyUnsupportedExpr>
    {
        /// <summary>
        /// The key identifies this node type in serialized data. Changing it stops previously
        /// written data from being read back as this type.
        /// </summary>
        public override long Key => uniqueKey;

        protected override void WriteChildren(PyUnsupportedExpr node, SerializerContext ctx)
        {
            // CreateObject reads children in the order written here. The two must stay in step.
            ctx.Write(node.Unsupported);
        }

        protected override PyUnsupportedExpr CreateObject(SerializerContext ctx)
        {
            // This uses the non-validating constructor, so a serialized null child is not rejected
            // here.
            return new PyUnsupportedExpr((PyKeyword) ctx.Read(), default(int));
        }
    }

    private const long uniqueKey = 638309936253233580L;

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<PyUnsupportedExpr>
    {
        public Builder(PyUnsupportedExpr origin = default) : base(origin)
        {   
        }

        public override int TypeId => PyConstants.UnsupportedExpr;

        protected override PyUnsupportedExpr BuildImpl()
        {
            // A builder started from an existing node returns a tracked copy of it instead of
            // emitting a fresh node.
            if (Origin != default)
            {
                return Origin.Copy(CopyTrackerToken);
            }

            try
            {
                return PyEmit.Instance.UnsupportedExpr(Comments);
            }
            catch (ArgumentNullException ex)
            {
                // Converts the emitter's null-argument failure into the builder's missing-member
                // error.
                throw GetMissingMemberException(ex);
            }
        }
    }
}

/// <summary>
/// Abstract base for the star-expression alternatives; it holds no children of its own.
/// </summary>
public abstract class PyStarExpr : PyCompound
{
    public const string NodeName = "StarExpr";

    [ExcludeFromCodeCoverage]
    protected PyStarExpr(int __filler) : base(default(int))
    {   
    }

    [ExcludeFromCodeCoverage]
    protected PyStarExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {   
    }

    [ExcludeFromCodeCoverage]
    protected PyStarExpr(Sequence<PlainAtom> text) : base(text)
    {   
    }

    [ExcludeFromCodeCoverage]
    protected PyStarExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {   
    }

    [ExcludeFromCodeCoverage]
    protected PyStarExpr(PlainAtom node):base(node)
    {   
    }
}

/// <summary>
/// Star expression alternative whose single child is a plain expression.
/// </summary>
public class PyStarExprExpr: PyStarExpr
{
    public readonly PyExpr Expr;

    public const string NodeName = "StarExprExpr";

    private static Factory367 factory;

    public override string GetName()
    {
        // The name comes from the wrapped expression, so Expr must be non-null here. Error nodes
        // leave it unset.
        return Expr.GetName();
    }

    [ExcludeFromCodeCoverage]
    internal PyStarExprExpr(PyExpr expr)
      : this(MemberValidation(expr)? expr : default,default(int))
    {   
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyExpr expr)
    {
        string errorMessage;
        errorMessage = expr == default ? "Expr" : default;

        if (errorMessage != default)
        {
            throw new ArgumentNullException(errorMessage, "PyStarExprExpr must not contain null members.");
        }

        return true;
    }

    [ExcludeFromCodeCoverage]
    protected PyStarExprExpr(PyExpr expr, int __filler) : base(default(int))
    {
        Expr = expr;
    }

    [ExcludeFromCodeCoverage]
    internal PyStarExprExpr(PyExpr expr, ref LocationInfo locationInfo) 
      : this(ref locationInfo, MemberValidation(expr)? expr : default)
    {   
    }

    [ExcludeFromCodeCoverage]
    protected PyStarExprExpr(ref LocationInfo locationInfo, PyExpr expr) : base(ref locationInfo, false)
    {
        Expr = expr;
    }

    [ExcludeFromCodeCoverage]
    protected PyStarExprExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {   
    }

    [ExcludeFromCodeCoverage]
    protected internal PyStarExprExpr(Sequence<PlainAtom> text) : base(text)
    {   
    }

    [ExcludeFromCodeCoverage]
    protected internal PyStarExprExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {   
    }

    [ExcludeFromCodeCoverage]
    protected PyStarExprExpr(PlainAtom node):base(node)
    {   
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.StarExprExpr;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Expr);
        }
    
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [ExcludeFromCodeCoverage]
    public static new Factory<PyStarExprExpr, Builder> Factory => factory ?? (factory = new Factory367());

    [ExcludeFromCodeCoverage]
    public new PyStarExprExpr Copy(PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Passing null for expr keeps the current child, so a null argument cannot clear it.
        var copy = PyEmit.Instance.CreateStarExprExpr(expr ?? Expr);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // A new node is emitted even when the replacer returns the same child.
        return PyEmit.Instance.CreateStarExprExpr(ctx.Apply<PyExpr>(Expr));
    }

    [ExcludeFromCodeCoverage]
    private class Factory367 : Factory<PyStarExprExpr, Builder>
    {
        protected override PyStarExprExpr CreateErrorNode(ref LocationInfo location)
        {
            return new PyStarExprExpr(ref location);
        }

        protected override PyStarExprExpr CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PyStarExprExpr(text);
        }

        public override Builder CreateBuilder(PyStarExprExpr node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyStarExprExpr>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(PyStarExprExpr node, SerializerContext ctx)
        {
            ctx.Write(node.Expr);
        }

        protected override PyStarExprExpr CreateObject(SerializerContext ctx)
        {
            // Reads the single child written by WriteChildren and bypasses the null check.
            return new PyStarExprExpr((PyExpr) ctx.Read(), default(int));
        }
    }

    /// <summary>
    /// Must stay unique among serializer keys and unchanged so existing data can still be read.
    /// </summary>
    private const long uniqueKey = 638309936253234700L;

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<PyStarExprExpr>
    {
        private Member<PyExpr> expr;

        public Builder(PyStarExprExpr origin = default) : base(origin)
        {
            // Seeding from the origin lets callers change only the member they set before
            // building.
            if (origin != default)
            {
                expr.Value = origin.Expr;
            }
        }

        public override int TypeId => PyConstants.StarExprExpr;

        public PyExpr Expr
        {
            get => expr.Value;
            // Null is rejected at assignment, so a missing child shows up only when the member was
            // never set.
            set => expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."),
              this);
        }

        public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode :
          PyExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder(factory, ref expr);
        }

        public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
        {
            expr.SetBuilder(builder, this);
        }

        public MemberProxy<PyExpr> GetExprSlot()
        {
            // The static lambda returns a reference to the field, letting the proxy read and write
            // the member without capturing this builder.
            return CreateMemberProxy(this, static (builder) => ref builder.expr);
        }

        protected override PyStarExprExpr BuildImpl()
        {
            if (Origin != default)
            {
                // The member's current value replaces the origin's child in the copy; an unchanged
                // member reproduces the origin.
                return Origin.Copy(
                  expr.GetValue(),
                  CopyTrackerToken);
            }

            try
            {
                return PyEmit.Instance.StarExprExpr(expr.GetValue());
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}

/// <summary>
/// Star expression alternative whose single child is a starred bitwise-or.
/// </summary>
public class PyStarExprStar: PyStarExpr
{
    public readonly PyStarBitwiseOr StarBitwiseOr;

    public const string NodeName = "StarExprStar";

    private static Factory368 factory;

    public override string GetName()
    {
        return StarBitwiseOr.GetName();
    }

    [ExcludeFromCodeCoverage]
    internal PyStarExprStar(PyStarBitwiseOr starBitwiseOr)
      : this(MemberValidation(starBitwiseOr)? starBitwiseOr : default,default(int))
    {   
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyStarBitwiseOr starBitwiseOr)
    {
        string errorMessage;
        errorMessage = starBitwiseOr == default ? "StarBitwiseOr" : default;

        if (errorMessage != default)
        {
            throw new ArgumentNullException(errorMessage, "PyStarExprStar must not contain null members.");
        }

        return true;
    }

    [ExcludeFromCodeCoverage]
    protected PyStarExprStar(PyStarBitwiseOr starBitwiseOr, int __filler) : base(default(int))
    {
        StarBitwiseOr = starBitwiseOr;
    }

    [ExcludeFromCodeCoverage]
    internal PyStarExprStar(PyStarBitwiseOr starBitwiseOr, ref LocationInfo locationInfo) 
      : this(ref locationInfo, MemberValidation(starBitwiseOr)? starBitwiseOr : default)
    {   
    }

    [ExcludeFromCodeCoverage]
    protected PyStarExprStar(ref LocationInfo locationInfo, PyStarBitwiseOr starBitwiseOr) : base(ref locationInfo, false)
    {
        StarBitwiseOr = starBitwiseOr;
    }

    [ExcludeFromCodeCoverage]
    protected PyStarExprStar(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {   
    }

    [ExcludeFromCodeCoverage]
    protected internal PyStarExprStar(Sequence<PlainAtom> text) : base(text)
    {   
    }

    [ExcludeFromCodeCoverage]
    protected internal PyStarExprStar(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {   
    }

    [ExcludeFromCodeCoverage]
    protected PyStarExprStar(PlainAtom node):base(node)
    {   
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.StarExprStar;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(StarBitwiseOr);
        }
    
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [ExcludeFromCodeCoverage]
    public static new Factory<PyStarExprStar, Builder> Factory => factory ?? (factory = new Factory368());

    [ExcludeFromCodeCoverage]
    public new PyStarExprStar Copy(PyFExpr fExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // fExpr is forwarded to the child's Copy with the same token source, so both levels of the
        // copy are tracked together.
        var copy = PyEmit.Instance.CreateStarExprStar(StarBitwiseOr.Copy(
          fExpr,
          trackerTokenSource: trackerTokenSource));
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return PyEmit.Instance.CreateStarExprStar(ctx.Apply<PyStarBitwiseOr>(StarBitwiseOr));
    }

    [ExcludeFromCodeCoverage]
    private class Factory368 : Factory<PyStarExprStar, Builder>
    {
        protected override PyStarExprStar CreateErrorNode(ref LocationInfo location)
        {
            return new PyStarExprStar(ref location);
        }

        protected override PyStarExprStar CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PyStarExprStar(text);
        }

        public override Builder CreateBuilder(PyStarExprStar node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyStarExprStar>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(PyStarExprStar node, SerializerContext ctx)
        {
            ctx.Write(node.StarBitwiseOr);
        }

        protected override PyStarExprStar CreateObject(SerializerContext ctx)
        {
            return new PyStarExprStar((PyStarBitwiseOr) ctx.Read(), default(int));
        }
    }

    private const long uniqueKey = 638309936253235600L;

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<PyStarExprStar>
    {
        private Member<PyStarBitwiseOr> starBitwiseOr;

        public Builder(PyStarExprStar origin = default) : base(origin)
        {
            // Seeds the member from the origin so an unchanged builder rebuilds the same child.
            if (origin != default)
            {
                starBitwiseOr.Value = origin.StarBitwiseOr;
            }
        }

        public override int TypeId => PyConstants.StarExprStar;

        public PyStarBitwiseOr StarBitwiseOr
        {
            get => starBitwiseOr.Value;
            set => starBitwiseOr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "StarBitwiseOr value can't be null."),
              this);
        }

        public TBuilder GetStarBitwiseOrBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode :
          PyStarBitwiseOr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder(factory, ref starBitwiseOr);
        }

        public void SetStarBitwiseOrBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarBitwiseOr
        {
            starBitwiseOr.SetBuilder(builder, this);
        }

        public MemberProxy<PyStarBitwiseOr> GetStarBitwiseOrSlot()
        {
            return CreateMemberProxy(this, static (builder) => ref builder.starBitwiseOr);
        }

        protected override PyStarExprStar BuildImpl()
        {
            // A builder started from an existing node emits a node from the member value and
            // tracks it as a copy of the origin.
            if (Origin != default)
            {
                var copy = PyEmit.Instance.CreateStarExprStar(starBitwiseOr.GetValue());
                Origin.TrackCopy(copy, CopyTrackerToken);
                return copy;
            }

            try
            {
                return PyEmit.Instance.StarExprStar(starBitwiseOr.GetValue());
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}

/// <summary>
/// Abstract base for starred or named expression alternatives; it declares constructors only.
/// </summary>
public abstract class PyStarNamedExpr: PyCompound
{
    public const string NodeName = "StarNamedExpr";

    [ExcludeFromCodeCoverage]
    protected PyStarNamedExpr(int __filler) : base(default(int))
    {   
    }

    [ExcludeFromCodeCoverage]
    protected PyStarNamedExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {   
    }

    [ExcludeFromCodeCoverage]
    protected PyStarNamedExpr(Sequence<PlainAtom> text) : base(text)
    {   
    }

    [ExcludeFromCodeCoverage]
    protected PyStarNamedExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {   
    }

    [ExcludeFromCodeCoverage]
    protected PyStarNamedExpr(PlainAtom node):base(node)
    {   
    }
}

}
