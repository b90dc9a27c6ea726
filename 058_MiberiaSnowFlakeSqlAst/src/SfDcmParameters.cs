using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
/// <summary>
/// <p>Grammar rule:</p>
/// <code>
/// DcmParameters: '???';
/// </code>
/// <p>Textual representation of an instance of type <see cref="SfDcmParameters"/>.</p>
/// </summary>
public class SfDcmParameters: SfDcmSignature
{
    /// <summary>
    /// The only child; any error node leaves it null.
    /// </summary>
    public readonly SqlParameterList Parameters;

    public const string NodeName = "DcmParameters";

    /// <summary>
    /// Validation runs inside the constructor chain, so a null list throws before the field is set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfDcmParameters(
            SqlParameterList parameters)
        : this(
            MemberValidation(parameters)? parameters: null,
            0
        )
    {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        SqlParameterList parameters)
    {
        var missingMemberName = parameters == null? "Parameters": null;
        if(missingMemberName != null)
            throw new ArgumentNullException(missingMemberName, $"{nameof(SfDcmParameters)} must not contain null members.");
        // Always true when it returns; the call exists only to run the check ahead of the chained
        // constructor.
        return true;
    }

    /// <summary>
    /// The unused int separates this unvalidated overload from the validating one; the serializer
    /// relies on it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfDcmParameters(
            SqlParameterList parameters,
            int __filler)
        : base(
            0)

    {
        this.Parameters = parameters;
    }

    /// <summary>
    /// Same validation as the plain constructor, plus the source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfDcmParameters(
            SqlParameterList parameters,
            ref LocationInfo locationInfo)
        : this(
            ref locationInfo,
            MemberValidation(parameters)? parameters: null)
    {}

    [ExcludeFromCodeCoverage]
    protected SfDcmParameters(
            ref LocationInfo locationInfo,
            SqlParameterList parameters)
        : base(
            ref locationInfo,
            false)
    {
        this.Parameters = parameters;
    }

    /// <summary>
    /// The isError flag is forwarded unchanged and Parameters stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfDcmParameters(
            ref LocationInfo locationInfo,
            bool isError)
        : base(
            ref locationInfo,
            isError)
    {}

    [ExcludeFromCodeCoverage]
    protected internal SfDcmParameters(Sequence<PlainAtom> text)
        : base(
            text)
    {}

    [ExcludeFromCodeCoverage]
    protected internal SfDcmParameters(ref LocationInfo locationInfo)
        : base(
            ref locationInfo,
            true)
    {}

    [ExcludeFromCodeCoverage]
    protected SfDcmParameters(PlainAtom node): base(node)
    {}

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SfConstants.DcmParameters; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            // Slot 0 must match the single value written and read by the serializer.
            case 0: return slot.Fill(this.Parameters);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    [ExcludeFromCodeCoverage]
    public static Factory<SfDcmParameters, Builder> Factory
    {
        get
        {
            // Lazy creation without locking; a race only builds a second stateless factory.
            return factory ?? (factory = new NodeFactory());
        }
    }
    private static NodeFactory factory;

    /// <summary>
    /// Identifies this node type in serialized data, so changing it breaks reading previously
    /// written streams.
    /// </summary>
    private const long uniqueKey = 639300328274216186;


    /// <summary>
    /// Creates a copy of this <see cref="SfDcmParameters"/> node where any non-null parameter
    /// replaces the corresponding original node's member in the new node.
    /// </summary>
    /// <remarks>The <see cref="Copy"/> method is intended to change individual or small sets of
    /// members or child nodes. See <see cref="Builder"/> and <see cref="IBuilder"/>
    /// for more comprehensive change procedures.</remarks>
    [ExcludeFromCodeCoverage]
    public SfDcmParameters Copy(
            bool? lpar = null,
            Sequence<SqlParameterDeclaration, SqlComma> parametersDeclarionList = null,
            bool? rpar = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The arguments are forwarded to the parameter list's own Copy, so null for lpar, rpar or
        // the list keeps the current value there, and the same tracker source sees both copies.
        SfDcmParameters result = SfEmit.Instance.CreateDcmParameters(
            this.Parameters.Copy(
            lpar,
            parametersDeclarionList,
            rpar,
            trackerTokenSource
            )
            );
        // Tracks this outer copy in addition to the inner list copy.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Creates a copy of this <see cref="SfDcmParameters"/> node, replacing any node
    /// tracked by <paramref name="ctx"/> that is detected to be a child node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Only the child passes through the context; it may be replaced wholesale.
        return SfEmit.Instance.CreateDcmParameters(
                ctx.Apply(this.Parameters)
            );
    }


    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<SfDcmParameters, Builder>
    {


        protected override SfDcmParameters CreateErrorNode(ref LocationInfo location)
        {
            return new SfDcmParameters(
                ref location
                );
        }

        protected override SfDcmParameters CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfDcmParameters(
                text
                );
        }

        public override Builder CreateBuilder(SfDcmParameters node)
        {
            return new Builder(
                node
                );
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<SfDcmParameters>
    {
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(SfDcmParameters node, SerializerContext ctx)
        {
            // The single child written here is read back first in CreateObject.
            ctx.Write(node.Parameters);
        }

        protected override SfDcmParameters CreateObject(SerializerContext ctx)
        {
            // The filler constructor skips validation for deserialized nodes.
            return new SfDcmParameters(
                (SqlParameterList)ctx.Read(),
                0
            );
        }

    }

    /// <summary>
    /// <p>Mutable builder of <see cref="SfDcmParameters"/> nodes.</p>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<SfDcmParameters>
    {
        private Member<SqlParameterList> parameters;

        public Builder(SfDcmParameters origin = null)
            : base(origin)
        {
            if(origin != null)
            {
                this.parameters.Value                     = origin.Parameters;
            }
        }

        /// <summary>
        /// The type of this builder.
        /// </summary>
        public override int TypeId { get { return SfConstants.DcmParameters; } }

        /// <summary>
        /// <p>Getter and setter for <see cref="SfDcmParameters.Parameters"/></p>
        /// </summary>
        public SqlParameterList Parameters
        {
            get { return this.parameters.Value; }
            set
            {
                this.parameters.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Parameters)} value can't be null."), this);
            }
        }

        /// <summary>
        /// Returns another sub-builder based on the current value of <see cref="Parameters"/>.
        /// </summary>
        public TBuilder GetParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlParameterList where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Lets callers edit the list in place through a sub-builder instead of replacing it.
            return GetBuilder(factory, ref this.parameters);
        }
        /// <summary>
        /// Returns another sub-builder based on the current value of <see cref="Parameters"/>.
        /// </summary>
        public SqlParameterList.Builder GetParametersBuilder()
        {
            return GetParametersBuilder(SqlParameterList.Factory);
        }

        /// <summary>
        /// Overrides the current value of <see cref="Parameters"/> with the result of <paramref name="builder"/>.
        /// </summary>
        public void SetParametersBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParameterList
        {
            parameters.SetBuilder(builder, this);
        }
        /// <summary>
        /// Creates and returns a <see cref="MemberProxy{TNode}"/> for <see cref="Parameters"/>.
        /// </summary>
        public MemberProxy<SqlParameterList> GetParametersSlot()
        {
            return CreateMemberProxy(this, (Builder builder) => ref builder.parameters);
        }

        /// <summary>
        /// Builds a new member from the current state of this builder.
        /// </summary>
        protected override SfDcmParameters BuildImpl()
        {
            try
            {
                // A pending sub-builder takes priority over the stored value, so a list set
                // through SetParametersBuilder or GetParametersBuilder wins over Value.
                return SfEmit.Instance.DcmParameters(
                    this.parameters.Builder != null ? this.parameters.Builder.Build() : this.parameters.Value
                    );
            }
            catch(ArgumentNullException x)
            {
                // Turns a null from SfEmit into an exception that names the builder member left
                // unset.
                throw GetMissingMemberException(x);
            }
        }
    }

}
}
