/*
 * Defines an immutable syntax-tree node with a single keyword child, External, that serves as a
 * start option in the SnowFlake SQL tree. The internal constructors reject a null keyword, the
 * filler constructor serves deserialization, and the location and text constructors build
 * childless error nodes for NodeFactory. GetSlot, SlotCount and the nested Serializer all expose
 * the single child at index 0. Copy, Replace and Builder.BuildImpl create new nodes through
 * SfEmit.Instance instead of changing this one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Visitor;

namespace Miberia.SnowFlake.Sql.Ast
{
public class SfExternalOption : SqlStartOption
{
    /// <summary>
    /// This child is readonly and is set only in constructors; the error-node constructors leave it
    /// null.
    /// </summary>
    public readonly SqlKeyword External;

    public const string NodeName = "ExternalOption";
    static readonly Nil InitToken;
    static NodeFactory factory;
    /// <summary>
    /// This value is returned as Serializer.Key and is the only identity the nested Serializer
    /// reports for this node type.
    /// </summary>
    const long uniqueKey = 639276724022713154L;

    /// <summary>
    /// Validation runs in the initializer before the base constructor; since it throws or returns
    /// true, external is always passed on unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfExternalOption(SqlKeyword external)
        : this(MemberValidation(external) ? external : default, default(int))
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword external)
    {
        // With one child, the only failure is a null external, which is reported as an
        // ArgumentNullException naming External.
        var exceptionMsg =
            external == null ? "External" :
            null;
        if (exceptionMsg != null)
            throw new ArgumentNullException(exceptionMsg, "SfExternalOption must not contain null members.");
        return true;
    }

    /// <summary>
    /// The unused __filler argument only distinguishes this unvalidated overload from the
    /// validating constructor; CreateObject calls it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfExternalOption(SqlKeyword external, int __filler)
        : base(default(int))
    {
        // The value read here is discarded; InitToken has already been set by the static
        // constructor.
        var dummy = InitToken;
        External = external;
    }

    [ExcludeFromCodeCoverage]
    internal SfExternalOption(SqlKeyword external, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(external) ? external : default)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfExternalOption(ref LocationInfo locationInfo, SqlKeyword external)
        : base(ref locationInfo, false)
    {
        var dummy = InitToken;
        External = external;
    }

    [ExcludeFromCodeCoverage]
    protected SfExternalOption(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        var dummy = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal SfExternalOption(Sequence<PlainAtom> text)
        : base(text)
    {
        var dummy = InitToken;
    }

    /// <summary>
    /// Passes isError true, giving an error node with External left null; NodeFactory builds
    /// location-based error nodes with it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfExternalOption(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        var dummy = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SfExternalOption(PlainAtom node)
        : base(node)
    {
        var dummy = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return SfConstants.ExternalOption;
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Only index 0 is valid, which matches SlotCount of 1; any other index throws.
        if (index == 0)
            return slot.Fill(External);
        else
            throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 1;
        }
    }

    /// <summary>
    /// The factory is created on first access and cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SfExternalOption, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SfExternalOption, Builder>
    {
        protected override SfExternalOption CreateErrorNode(ref LocationInfo location)
        {
            return new SfExternalOption(ref location);
        }

        protected override SfExternalOption CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfExternalOption(text);
        }

        public override Builder CreateBuilder(SfExternalOption node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfExternalOption>
    {
        public override long Key { get { return SfExternalOption.uniqueKey; } }

        protected override void WriteChildren(SfExternalOption node, SerializerContext ctx)
        {
            // Writes the single child that CreateObject reads back and casts to SqlKeyword; the
            // two methods must stay in step.
            ctx.Write(node.External);
        }

        protected override SfExternalOption CreateObject(SerializerContext ctx)
        {
            return new SfExternalOption(
                (SqlKeyword)ctx.Read()
                , default(int)
            );
        }
    }

    [ExcludeFromCodeCoverage]
    public SfExternalOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Emits a new node with the same keyword, then TrackCopy links it to this node using the
        // optional token source.
        var replca = SfEmit.Instance.CreateExternalOption(
            External
        );
        TrackCopy(replca, trackerTokenSource);
        return replca;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // The child passes through ctx.Apply and a new node is emitted, so this node is left
        // unchanged.
        return SfEmit.Instance.CreateExternalOption(
            ctx.Apply(External)
        );
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get { return SfLanguageServices.Instance; }
    }

    static SfExternalOption()
    {
        InitToken = SfLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfExternalOption>
    {
        public Builder(SfExternalOption origin = null) : base(origin) { }

        public override int TypeId
        {
            get { return SfConstants.ExternalOption; }
        }

        protected override SfExternalOption BuildImpl()
        {
            // With an origin, building returns a tracked copy of it. Otherwise only Comments reach
            // SfEmit.ExternalOption, and any ArgumentNullException from that call is rethrown as a
            // missing-member error.
            if (Origin != null)
                return Origin.Copy(CopyTrackerToken);
            try
            {
                return SfEmit.Instance.ExternalOption(
                    Comments
                );
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
}
