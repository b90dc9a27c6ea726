/*
 * Represents the lambda parameter form that starts with a bare star and a comma, followed by one
 * or more parameters that may have defaults and an optional trailing keyword-arguments part, as in
 * Python's grammar for keyword-only lambda parameters. Construction validates the star, comma and
 * parameter sequence before fields are set, while the keyword-arguments part may be absent.
 * GetSlot, the Serializer and Replace visit the four children in one shared order. The nested
 * Builder lets callers swap the parameter sequence, either directly or through a lazily created
 * sequence builder, and edit the keyword-arguments part, then builds through Origin.Copy or
 * PyEmit.Instance.
 */
#nullable disable
using System;
using System.Linq;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST;
public class PyLambdaStarEtcStarComma : PyLambdaStarEtc
{
    public const string NodeName = "LambdaStarEtcStarComma";
    public readonly PyOperator Star;
    public readonly PyComma Comma;
    public readonly Sequence<PyLambdaParamMaybeDefault> LambdaParamMaybeDefaults;
    public readonly Option<PyLambdaKwds> LambdaKwds;
    /// <summary>
    /// Uses the name of the first parameter after the star; an empty sequence gives null through
    /// FirstOrDefault, so callers must allow a null name.
    /// </summary>
    public override string GetName()
    {
        return LambdaParamMaybeDefaults.Select(l => l.GetName()).FirstOrDefault();

    }

    /// <summary>
    /// Validation runs inside the chaining argument, so a null star, comma or sequence throws
    /// before any field is assigned; the trailing 0 picks the unchecked field-setting overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyLambdaStarEtcStarComma(PyOperator star, PyComma comma, Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults, Option<PyLambdaKwds> lambdaKwds)
        : this(MemberValidation(star, comma, lambdaParamMaybeDefaults) ? star : null, comma, lambdaParamMaybeDefaults, lambdaKwds, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(PyOperator star, PyComma comma, Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults)
    {
        // Reports only the first missing member, checked in the order star, comma, sequence;
        // LambdaKwds is optional and skipped. An empty but non-null sequence passes.
        var missing = star == null ?
                      "Star" : comma == null ?
                      "Comma" : lambdaParamMaybeDefaults == null ?
                      "LambdaParamMaybeDefaults" : null;
        if (missing != null)
            throw new ArgumentNullException(missing, "PyLambdaStarEtcStarComma must not contain null members.");
        return true;
    }

    /// <summary>
    /// Sets fields without checks; CreateObject in the Serializer reaches this overload directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyLambdaStarEtcStarComma(PyOperator star, PyComma comma, Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults, Option<PyLambdaKwds> lambdaKwds, int __filler)
        : base(0)
    {
        Star = star;
        Comma = comma;
        LambdaParamMaybeDefaults = lambdaParamMaybeDefaults;
        LambdaKwds = lambdaKwds;
    }

    [ExcludeFromCodeCoverage]
    internal PyLambdaStarEtcStarComma(PyOperator star, PyComma comma, Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults, Option<PyLambdaKwds> lambdaKwds, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(star, comma, lambdaParamMaybeDefaults) ? star : null, comma, lambdaParamMaybeDefaults, lambdaKwds)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyLambdaStarEtcStarComma(ref LocationInfo locationInfo, PyOperator star, PyComma comma, Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults, Option<PyLambdaKwds> lambdaKwds)
        : base(ref locationInfo, isError: false)
    {
        Star = star;
        Comma = comma;
        LambdaParamMaybeDefaults = lambdaParamMaybeDefaults;
        LambdaKwds = lambdaKwds;
    }

    /// <summary>
    /// The remaining constructors set no children; they make placeholder nodes from a location or
    /// raw text, and the location-only one is the error node the factory creates.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyLambdaStarEtcStarComma(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyLambdaStarEtcStarComma(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyLambdaStarEtcStarComma(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyLambdaStarEtcStarComma(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PyConstants.LambdaStarEtcStarComma; }}

    /// <summary>
    /// Indices 0 to 3 are star, comma, parameter sequence and keyword arguments, matching
    /// SlotCount; anything else throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch(index)
        {
            case 0: return slot.Fill(Star);
            case 1: return slot.Fill(Comma);
            // The sequence and the Option fill the slot themselves, which lets them handle many or
            // zero elements.
            case 2: return LambdaParamMaybeDefaults.Fill(ref slot);
            case 3: return LambdaKwds.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 4; }}

    /// <summary>
    /// Built on first access and cached in the static field below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<PyLambdaStarEtcStarComma, Builder> Factory { get { return factory ?? (factory = new Factory332()); }}

    [ExcludeFromCodeCoverage]
    class Factory332 : Factory<PyLambdaStarEtcStarComma, Builder>
    {
        protected override PyLambdaStarEtcStarComma CreateErrorNode(ref LocationInfo location)
        {
            return new PyLambdaStarEtcStarComma(ref location);
        }
        protected override PyLambdaStarEtcStarComma CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PyLambdaStarEtcStarComma(text);
        }

        public override Builder CreateBuilder(PyLambdaStarEtcStarComma node) { return new Builder(node); }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyLambdaStarEtcStarComma>
    {
        public override long Key { get { return uniqueKey; } }
        /// <summary>
        /// Children are written in slot order, and CreateObject must read them back in exactly this
        /// order for stored trees to load.
        /// </summary>
        protected override void WriteChildren(PyLambdaStarEtcStarComma node, SerializerContext ctx)
        {
            ctx.Write(node.Star);
            ctx.Write(node.Comma);
            node.LambdaParamMaybeDefaults.Serialize(ctx);
            node.LambdaKwds.Serialize(ctx);
        }

        protected override PyLambdaStarEtcStarComma CreateObject(SerializerContext ctx)
        {
            // Reads star and comma as single nodes and the other two through their own Read
            // helpers, then uses the unvalidated overload.
            return new PyLambdaStarEtcStarComma((PyOperator)ctx.Read(), (PyComma)ctx.Read(), Sequence<PyLambdaParamMaybeDefault>.Read(ctx), Option<PyLambdaKwds>.Read(ctx), 0);
        }
    }

    static Factory332 factory;

    const long uniqueKey = 638309936253198830L;

    /// <summary>
    /// A null sequence keeps the current parameters; the keyword arguments are a nullable Option so
    /// null keeps them and an empty Option removes them. Star and comma are always carried over.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyLambdaStarEtcStarComma Copy(Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults = null, Option<PyLambdaKwds>? lambdaKwds = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = PyEmit.Instance.CreateLambdaStarEtcStarComma(Star, Comma, lambdaParamMaybeDefaults ?? LambdaParamMaybeDefaults, lambdaKwds != null ? lambdaKwds.Value : LambdaKwds);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return PyEmit.Instance.CreateLambdaStarEtcStarComma(ctx.Apply(Star),
                                          ctx.Apply(Comma),
                                          ctx.Apply(LambdaParamMaybeDefaults),
                                          ctx.Apply(LambdaKwds));
    }

    /// <summary>
    /// Star and comma are not exposed for editing; only the parameter sequence and keyword
    /// arguments can change.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<PyLambdaStarEtcStarComma>
    {
        private Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults;
        private SequenceBuilder<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaultsBuilder;
        private BaseBuilder.Member<PyLambdaKwds> lambdaKwds;
        public Builder(PyLambdaStarEtcStarComma origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                // The sequence is kept as the origin's value and only turned into a sequence
                // builder if LambdaParamMaybeDefaultsBuilder is read.
                lambdaParamMaybeDefaults = origin.LambdaParamMaybeDefaults;
                if (origin.LambdaKwds.HasValue)
                    lambdaKwds.Value = origin.LambdaKwds.Value;
            }
        }
        public override int TypeId { get { return PyConstants.LambdaStarEtcStarComma; }}

        /// <summary>
        /// Created from the current sequence on first read; after that, edits made through it win
        /// over the plain field when building.
        /// </summary>
        public SequenceBuilder<PyLambdaParamMaybeDefault> LambdaParamMaybeDefaultsBuilder { get { return lambdaParamMaybeDefaultsBuilder ?? (lambdaParamMaybeDefaultsBuilder = CreateSequenceBuilder(lambdaParamMaybeDefaults)); }}
        /// <summary>
        /// Setting a new sequence drops any existing sequence builder, so earlier builder edits
        /// cannot override the new value, and marks the builder as modified.
        /// </summary>
        public Sequence<PyLambdaParamMaybeDefault> LambdaParamMaybeDefaults { get { return lambdaParamMaybeDefaults; } set { lambdaParamMaybeDefaults = value; SetModified(); lambdaParamMaybeDefaultsBuilder = null; }}
        /// <summary>
        /// Unlike the required members of other builders, null is accepted here because this part
        /// is optional.
        /// </summary>
        public PyLambdaKwds LambdaKwds { get { return lambdaKwds.Value; } set { lambdaKwds.SetValue(value, this); }}
        public TBuilder GetLambdaKwdsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyLambdaKwds where TBuilder : BaseBuilder, IAstBuilder<TNode> { return (this as BaseBuilder.IBaseBuilder).GetBuilder(factory, ref lambdaKwds); }
        public void SetLambdaKwdsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyLambdaKwds { lambdaKwds.SetBuilder(builder, this); }
        public MemberProxy<PyLambdaKwds> GetLambdaKwdsSlot() { return BaseBuilder.CreateMemberProxy<Builder, PyLambdaKwds>(this, b => ref b.lambdaKwds); }

        /// <summary>
        /// In both branches a sequence builder, if created, supplies the parameters, and a pending
        /// keyword-arguments builder takes precedence over its stored value.
        /// </summary>
        protected override PyLambdaStarEtcStarComma BuildImpl()
        {
            // With an origin the node is copied, keeping its star and comma and recording the copy
            // with the builder's tracker token.
            if(Origin != null)
                return Origin.Copy(lambdaParamMaybeDefaultsBuilder?.Build() ?? lambdaParamMaybeDefaults,
                                   lambdaKwds.Builder?.Build() ?? lambdaKwds.Value,
                                   CopyTrackerToken);
            try
            {
                // Without an origin PyEmit receives only the sequence, the keyword arguments and
                // comments, so star and comma must come from PyEmit itself.
                return PyEmit.Instance.LambdaStarEtcStarComma(lambdaParamMaybeDefaultsBuilder?.Build() ?? lambdaParamMaybeDefaults, lambdaKwds.Builder?.Build() ?? lambdaKwds.Value, Comments);
            }
            catch (System.ArgumentNullException e)
            {
                // A null member raised by PyEmit is turned into the builder's missing-member
                // exception.
                throw GetMissingMemberException(e);
            }
        }
    }

}
