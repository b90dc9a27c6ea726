/*
 * Represents a Python lambda expression as a syntax-tree node with four children: the keyword, an
 * optional parameter list, the colon and the body expression. The public-facing constructors run
 * MemberValidation inside their constructor-chaining arguments, so a missing keyword, colon or
 * body throws before any field is set. GetSlot, the Serializer and Replace all walk the children
 * in the same order, and the write and read order must stay matched for saved trees to load back.
 * Copy, Replace and the nested Builder all produce new nodes through PyEmit.Instance rather than
 * changing this one.
 */
#nullable disable
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST;
public class PyLambDef : PyCompound
{
    public const string NodeName = "LambDef";
    public readonly PyKeyword Lambda;
    /// <summary>
    /// Wrapped in Option because a lambda may have no parameters, so this is the one child allowed
    /// to be absent.
    /// </summary>
    public readonly Option<PyLambdaParams> LambdaParams;
    public readonly PyPunctuator Colon;
    public readonly PyExpr PyExpr;
    public override string GetName()
    {
       return "lambda";
    }
    public string GetScopeName(AstLocatorToken locator)
    {
        return "lambda"+ GetLine(locator);
    }

    /// <summary>
    /// MemberValidation sits in the chaining argument so it runs before the chained constructor; it
    /// throws or returns true, so the keyword passes through unchanged, and the trailing 0 only
    /// selects the field-setting overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyLambDef(PyKeyword lambda, Option<PyLambdaParams> lambdaParams, PyPunctuator colon, PyExpr pyExpr)
        : this(MemberValidation(lambda, colon, pyExpr) ? lambda : null, lambdaParams, colon, pyExpr, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(PyKeyword lambda, PyPunctuator colon, PyExpr pyExpr)
    {
        // The chained conditional reports only the first null found, checked as keyword, then
        // colon, then body; LambdaParams is not checked.
        var missing = lambda == null ?
                      "Lambda" : colon == null ?
                      "Colon" : pyExpr == null ?
                      "PyExpr" : null;
        if (missing != null)
            throw new ArgumentNullException(missing, "PyLambDef must not contain null members.");
        return true;
    }

    /// <summary>
    /// Assigns fields without validation; the Serializer uses this overload when rebuilding a node
    /// from stored data.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyLambDef(PyKeyword lambda, Option<PyLambdaParams> lambdaParams, PyPunctuator colon, PyExpr pyExpr, int __filler)
        : base(0)
    {
        Lambda = lambda;
        LambdaParams = lambdaParams;
        Colon = colon;
        PyExpr = pyExpr;
    }

    [ExcludeFromCodeCoverage]
    internal PyLambDef(PyKeyword lambda, Option<PyLambdaParams> lambdaParams, PyPunctuator colon, PyExpr pyExpr, ref LocationInfo locationInfo)
        : this(ref locationInfo, 
                MemberValidation(lambda, colon, pyExpr) ? lambda : null, lambdaParams, colon, pyExpr)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyLambDef(ref LocationInfo locationInfo, PyKeyword lambda, Option<PyLambdaParams> lambdaParams, PyPunctuator colon, PyExpr pyExpr)
        : base(ref locationInfo, isError: false)
    {
        Lambda = lambda;
        LambdaParams = lambdaParams;
        Colon = colon;
        PyExpr = pyExpr;
    }

    /// <summary>
    /// The constructors from here on leave every child unset and build placeholder nodes from a
    /// location or raw text; the location-only one marks the node as an error and is the one the
    /// factory uses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyLambDef(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyLambDef(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyLambDef(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyLambDef(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PyConstants.LambDef; }}

    /// <summary>
    /// Index 0 to 3 maps to keyword, parameters, colon and body, matching SlotCount; any other
    /// index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch(index)
        {
            case 0: return slot.Fill(Lambda);
            // The Option fills the slot itself, so an absent parameter list is handled there
            // instead of through slot.Fill.
            case 1: return LambdaParams.Fill(ref slot);
            case 2: return slot.Fill(Colon);
            case 3: return slot.Fill(PyExpr);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 4; }}

    /// <summary>
    /// The factory is created on first access and then reused from the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<PyLambDef, Builder> Factory { get { return factory ?? (factory = new Factory333()); }}

    [ExcludeFromCodeCoverage]
    class Factory333 : Factory<PyLambDef, Builder>
    {
        protected override PyLambDef CreateErrorNode(ref LocationInfo location)
        {
            return new PyLambDef(ref location);
        }
        protected override PyLambDef CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PyLambDef(text);
        }

        public override Builder CreateBuilder(PyLambDef node) { return new Builder(node); }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyLambDef>
    {
        public override long Key { get { return uniqueKey; } }
        /// <summary>
        /// Write order must match the read order in CreateObject; reordering one side without the
        /// other breaks reading back saved trees.
        /// </summary>
        protected override void WriteChildren(PyLambDef node, SerializerContext ctx)
        {
            ctx.Write(node.Lambda);
            node.LambdaParams.Serialize(ctx);
            ctx.Write(node.Colon);
            ctx.Write(node.PyExpr);
        }

        protected override PyLambDef CreateObject(SerializerContext ctx)
        {
            return new PyLambDef((PyKeyword)ctx.Read(), Option<PyLambdaParams>.Read(ctx), (PyPunctuator)ctx.Read(), (PyExpr)ctx.Read(), 0);
        }
    }

    static Factory333 factory;

    const long uniqueKey = 638309936253199960L;

    /// <summary>
    /// lambdaParams is a nullable Option so that leaving it null keeps the current parameters,
    /// while passing an empty Option removes them; a null pyExpr keeps the current body, and the
    /// keyword and colon are always reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyLambDef Copy(Option<PyLambdaParams>? lambdaParams = null, PyExpr pyExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = PyEmit.Instance.CreateLambDef(Lambda, lambdaParams != null ? lambdaParams.Value : LambdaParams, Colon, pyExpr ?? PyExpr);
        // Records the new node as a copy of this one, using the optional token source.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Runs the replacer context over each of the four children, in slot order, and builds a fresh
    /// node from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return PyEmit.Instance.CreateLambDef(ctx.Apply(Lambda),
                                          ctx.Apply(LambdaParams),
                                          ctx.Apply(Colon),
                                          ctx.Apply(PyExpr));
    }

    /// <summary>
    /// Only the parameter list and body are editable; the keyword and colon come from the origin or
    /// from PyEmit when building from scratch.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<PyLambDef>
    {
        private BaseBuilder.Member<PyLambdaParams> lambdaParams;
        private BaseBuilder.Member<PyExpr> pyExpr;
        public Builder(PyLambDef origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                // The parameter member is set only when the origin has parameters, so an origin
                // without them leaves it empty.
                if (origin.LambdaParams.HasValue)
                    lambdaParams.Value = origin.LambdaParams.Value;
                pyExpr.Value = origin.PyExpr;
            }
        }
        public override int TypeId { get { return PyConstants.LambDef; }}

        public PyLambdaParams LambdaParams { get { return lambdaParams.Value; } set { lambdaParams.SetValue(value, this); }}
        public TBuilder GetLambdaParamsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyLambdaParams where TBuilder : BaseBuilder, IAstBuilder<TNode> { return (this as BaseBuilder.IBaseBuilder).GetBuilder(factory, ref lambdaParams); }
        public void SetLambdaParamsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyLambdaParams { lambdaParams.SetBuilder(builder, this); }
        public MemberProxy<PyLambdaParams> GetLambdaParamsSlot() { return BaseBuilder.CreateMemberProxy<Builder, PyLambdaParams>(this, b => ref b.lambdaParams); }
        /// <summary>
        /// The body is required, so assigning null throws here rather than failing later at build
        /// time.
        /// </summary>
        public PyExpr PyExpr { get { return pyExpr.Value; } set { pyExpr.SetValue(value ?? throw new ArgumentNullException("value", "PyExpr value can't be null."), this); }}
        public TBuilder GetPyExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return (this as BaseBuilder.IBaseBuilder).GetBuilder(factory, ref pyExpr); }
        public void SetPyExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr { pyExpr.SetBuilder(builder, this); }
        public MemberProxy<PyExpr> GetPyExprSlot() { return BaseBuilder.CreateMemberProxy<Builder, PyExpr>(this, b => ref b.pyExpr); }

        protected override PyLambDef BuildImpl()
        {
            // With an origin, a pending sub-builder for the parameters takes precedence over the
            // stored value, and the copy keeps the origin's keyword and colon.
            if(Origin != null)
                return Origin.Copy(lambdaParams.Builder?.Build() ?? lambdaParams.Value,
                                   pyExpr.GetValue(),
                                   CopyTrackerToken);
            try
            {
                // Without an origin the body comes first in the argument list, and attached
                // comments are passed through.
                return PyEmit.Instance.LambDef(pyExpr.GetValue(), lambdaParams.Builder?.Build() ?? lambdaParams.Value, Comments);
            }
            catch (System.ArgumentNullException e)
            {
                // A null member reported by PyEmit is rethrown as the builder's missing-member
                // exception.
                throw GetMissingMemberException(e);
            }
        }
    }

}
