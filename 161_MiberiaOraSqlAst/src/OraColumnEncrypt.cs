/*
 * Represents a column ENCRYPT option as an immutable syntax node with a required keyword and an
 * optional encryption spec. The validating constructors reject only a null keyword, and error
 * constructors build placeholder nodes. The Builder tracks only the spec, held either as a value
 * or as a nested builder. When copying an origin, the keyword comes from that origin through Copy.
 * Without an origin, only the spec and the builder's comments are passed to OraEmit. The
 * Serializer writes the keyword and then the spec, and reads them back in the same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using Miberia.Assessment.AssessmentMode;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast;
public class OraColumnEncrypt : OraCompound, ISqlColumnDefinitionOption, ISqlCompound, ISqlOrderSensitiveOption
{
    public readonly OraKeyword Encrypt;
    /// <summary>
    /// This is an Option, so an absent spec is kept as an explicit empty value in slot 1 and in
    /// serialized data.
    /// </summary>
    public readonly Option<OraEncryptionSpec> EncryptSpect;
    public const string NodeName = "ColumnEncrypt";
    private static NodeFactory? factory;
    private const long uniqueKey = 639276723778628697L;

    /// <summary>
    /// Validates in the constructor initializer and throws ArgumentNullException naming "Encrypt".
    /// The spec is not checked, since it may be empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraColumnEncrypt(OraKeyword encrypt, Option<OraEncryptionSpec> encryptSpect)
        : this(MemberValidation(encrypt) ? encrypt : null!, encryptSpect, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraKeyword encrypt)
    {
        string? missingMember = encrypt is null ? "Encrypt" : null;
        if (missingMember != null)
        {
            throw new ArgumentNullException(missingMember, "OraColumnEncrypt must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The int parameter only separates this non-validating overload; the Serializer's CreateObject
    /// uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraColumnEncrypt(OraKeyword encrypt, Option<OraEncryptionSpec> encryptSpect, int __filler) : base(0)
    {
        Encrypt = encrypt;
        EncryptSpect = encryptSpect;
    }

    [ExcludeFromCodeCoverage]
    internal OraColumnEncrypt(OraKeyword encrypt, Option<OraEncryptionSpec> encryptSpect, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(encrypt) ? encrypt : null!, encryptSpect)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraColumnEncrypt(ref LocationInfo locationInfo, OraKeyword encrypt, Option<OraEncryptionSpec> encryptSpect) : base(ref locationInfo, false)
    {
        Encrypt = encrypt;
        EncryptSpect = encryptSpect;
    }

    /// <summary>
    /// Error-node constructors leave both fields at their defaults, so Encrypt is null on such
    /// nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraColumnEncrypt(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraColumnEncrypt(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraColumnEncrypt(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraColumnEncrypt(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.ColumnEncrypt;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot order is 0 for the keyword and 1 for the spec; SlotCount must stay at 2 to match.
        if (index == 0)
        {
            return slot.Fill(Encrypt);
        }
        if (index == 1)
        {
            return EncryptSpect.Fill(ref slot);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<OraColumnEncrypt, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// The parameter is a nullable Option. Null keeps the current spec, while Copy(Option.New(x))
    /// replaces it. The keyword is always carried over from this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraColumnEncrypt Copy(Option<OraEncryptionSpec>? encryptSpect = default, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        OraColumnEncrypt copy = OraEmit.Instance.CreateColumnEncrypt(Encrypt, encryptSpect.HasValue ? encryptSpect.Value : EncryptSpect);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Applies the replacer to both children, then re-emits the node.
        return OraEmit.Instance.CreateColumnEncrypt(ctx.Apply<OraKeyword>(Encrypt), ctx.Apply<OraEncryptionSpec>(EncryptSpect));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraColumnEncrypt, Builder>
    {
        protected override OraColumnEncrypt CreateErrorNode(ref LocationInfo location)
        {
            return new OraColumnEncrypt(ref location);
        }

        protected override OraColumnEncrypt CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraColumnEncrypt(text);
        }

        public override Builder CreateBuilder(OraColumnEncrypt node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraColumnEncrypt>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(OraColumnEncrypt node, SerializerContext ctx)
        {
            // The write order, keyword then spec, must match the read order in CreateObject.
            ctx.Write<OraKeyword>(node.Encrypt);
            node.EncryptSpect.Serialize(ctx);
        }

        protected override OraColumnEncrypt CreateObject(SerializerContext ctx)
        {
            return new OraColumnEncrypt((OraKeyword)ctx.Read(), Option<OraEncryptionSpec>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraColumnEncrypt>
    {
        /// <summary>
        /// Holds either a plain spec value or a nested builder; BuildImpl prefers the builder.
        /// </summary>
        private BaseBuilder.Member<OraEncryptionSpec> encryptSpect;
        private static BaseBuilder.MemberAccessor<OraEncryptionSpec, Builder>? encryptSpectAccessor;

        public Builder(OraColumnEncrypt? origin = null) : base(origin)
        {
            if (origin is not null)
            {
                // Only a present spec is copied, so an origin with no spec leaves the member
                // unset.
                if (origin.EncryptSpect.HasValue)
                {
                    encryptSpect.Value = origin.EncryptSpect.Value;
                }
            }
        }

        public override int TypeId => OraConstants.ColumnEncrypt;

        public OraEncryptionSpec EncryptSpect
        {
            get => encryptSpect.Value;
            set => encryptSpect.SetValue(value, this);
        }

        public TBuilder GetEncryptSpectBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraEncryptionSpec
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Passes the member by reference so that the builder created here is recorded in it.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraEncryptionSpec, TNode, TBuilder>(factory, ref encryptSpect);
        }

        public void SetEncryptSpectBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraEncryptionSpec
        {
            encryptSpect.SetBuilder((IAstBuilder<OraEncryptionSpec>)builder, this);
        }

        public MemberProxy<OraEncryptionSpec> GetEncryptSpectSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, OraEncryptionSpec>(this,
                encryptSpectAccessor ??= new BaseBuilder.MemberAccessor<OraEncryptionSpec, Builder>(builder => ref builder.encryptSpect));
        }

        protected override OraColumnEncrypt BuildImpl()
        {
            if (Origin is not null)
            {
                // The spec comes from the nested builder if one is set, otherwise from the stored
                // value; Copy keeps the origin's keyword.
                return Origin.Copy(Option.New<OraEncryptionSpec>(encryptSpect.Builder?.Build() ?? encryptSpect.Value), CopyTrackerToken);
            }
            try
            {
                // No keyword is passed here. An ArgumentNullException from the emitter is turned
                // into the builder's missing-member exception.
                return OraEmit.Instance.ColumnEncrypt(encryptSpect.Builder?.Build() ?? encryptSpect.Value, Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
