/*
 * Represents an immutable syntax-tree node with one required member, a choice between
 * OraEditioningOrNonEditionableKeyword and OraViewEditionable, used as a SqlStartOption. The
 * internal constructors check that the choice holds a value and then chain to protected
 * constructors that store it. The error constructors keep only location or text. Copy and Replace
 * rebuild the node through OraEmit.Instance.CreateEditionOption. The Serializer writes and reads
 * the single choice under uniqueKey. The Builder keeps an editable copy and either copies its
 * origin or asks OraEmit.Instance.EditionOption for a fresh node.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.Ora.Sql.Ast;

public class OraEditionOption :
    global::Miberia.AnsiSql.AST.SqlStartOption
{
    public const string NodeName = "EditionOption";

    /// <summary>
    /// Assigned once in the static constructor from OraLanguageServices.InitToken; each instance
    /// constructor reads and discards it.
    /// </summary>
    private static readonly Nil InitToken;

    /// <summary>
    /// Returned as Serializer.Key, so it identifies this node type in serialized data and must not
    /// collide with other node types' keys.
    /// </summary>
    private const long uniqueKey = 639276723779084798L;

    /// <summary>
    ///  EditionOption Choice&lt;OraEditioningOrNonEditionableKeyword,OraViewEditionable&gt;
    /// </summary>
    public readonly Zenletia.Common.AST.Choice<OraEditioningOrNonEditionableKeyword, OraViewEditionable> EditionOption;

    /// <summary>
    /// Throws when the choice holds no value and otherwise returns true. Because it runs inside the
    /// constructor-chaining expressions, the check happens before the base constructor, and the
    /// `default` branch of those ternaries is never taken.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [MemberNotNullWhen(true, nameof(EditionOption))]
    private static bool MemberValidation(Zenletia.Common.AST.Choice<OraEditioningOrNonEditionableKeyword, OraViewEditionable> editionOption)
    {
        if (editionOption.Value is null)
            throw new ArgumentNullException(nameof(EditionOption), $"{nameof(OraEditionOption)} must not contain null members.");
        return true;
    }

    /// <summary>
    /// The trailing 0 selects the protected overload that calls base(0), after validation has
    /// passed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraEditionOption(Zenletia.Common.AST.Choice<OraEditioningOrNonEditionableKeyword, OraViewEditionable> editionOption) : this(MemberValidation(editionOption) ? editionOption : default, 0) { }

    [ExcludeFromCodeCoverage]
    internal OraEditionOption(Zenletia.Common.AST.Choice<OraEditioningOrNonEditionableKeyword, OraViewEditionable> editionOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(editionOption) ? editionOption : default) { }

    /// <summary>
    /// The unused int only makes this signature differ from the validating overload; it stores the
    /// choice without checks, which the Serializer relies on when rebuilding nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraEditionOption(
        Zenletia.Common.AST.Choice<OraEditioningOrNonEditionableKeyword, OraViewEditionable> editionOption,
        int __filler)
        : base(0)
    {
        _ = InitToken;

        this.EditionOption = editionOption;
    }

    [ExcludeFromCodeCoverage]
    protected OraEditionOption(
        ref Zenletia.Common.AST.LocationInfo locationInfo,
        Zenletia.Common.AST.Choice<OraEditioningOrNonEditionableKeyword, OraViewEditionable> editionOption)
     
    :
        base(ref locationInfo, false)
    {
        _ = InitToken;

        this.EditionOption = editionOption;
    }

    /// <summary>
    /// Builds a node that carries only location and the given error flag; EditionOption stays at
    /// its default, holding no value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraEditionOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;

    }

    [ExcludeFromCodeCoverage]
    protected internal OraEditionOption(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(text)
    {
        _ = InitToken;

    }

    /// <summary>
    /// Error node: passes true as the error flag and leaves EditionOption unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraEditionOption(ref Zenletia.Common.AST.LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;

    }

    [ExcludeFromCodeCoverage]
    protected OraEditionOption(Zenletia.Common.AST.PlainAtom node)
        : base(node)
    {
        _ = InitToken;

    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.EditionOption; } }


    /// <summary>
    /// Index 0 is the only slot, matching SlotCount 1; the choice fills the slot with whichever
    /// alternative it holds, and any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        return index switch
        {
            0 => EditionOption.Fill(ref slot)
                ,
            _ => throw new ArgumentException("Index out of bounds"),
        };
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    /// <summary>
    /// Created on first access to Factory and cached for later calls.
    /// </summary>
    private static NodeFactory? factory;

    [ExcludeFromCodeCoverage]
    public static new Factory<OraEditionOption, Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// A default choice has Kind Undefined and means "keep the current member". For example, Copy()
    /// with no arguments rebuilds the node with this.EditionOption, and TrackCopy then links the
    /// result to the token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraEditionOption Copy(
        Zenletia.Common.AST.Choice<OraEditioningOrNonEditionableKeyword, OraViewEditionable> editionOption = default,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = OraEmit.Instance.CreateEditionOption(editionOption.Kind != ChoiceKind.Undefined ? editionOption : this.EditionOption);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Runs the replacer context over the single member and builds a new node from the result.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        return OraEmit.Instance.CreateEditionOption(ctx.Apply(this.EditionOption));
    }

    [ExcludeFromCodeCoverage]
    [return: MaybeNull]
    public override LanguageServices? Services => OraLanguageServices.Instance;

    static OraEditionOption()
    {
        InitToken = OraLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<OraEditionOption, OraEditionOption.Builder>
    {
        protected override OraEditionOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new OraEditionOption(ref location);
        }

        protected override OraEditionOption CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new OraEditionOption(text);
        }

        public override OraEditionOption.Builder CreateBuilder(OraEditionOption node)
        {
            return new OraEditionOption.Builder(node);
        }
    }

    /// <summary>
    /// Exported as an ISerializerDelegate for composition; CreateObject reads the choice back in
    /// the same order WriteChildren wrote it and uses the non-validating constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraEditionOption>
    {
        public override long Key => OraEditionOption.uniqueKey;

        protected override void WriteChildren(OraEditionOption node, SerializerContext ctx)
        {
            node.EditionOption.Serialize(ctx);
        }

        protected override OraEditionOption CreateObject(SerializerContext ctx)
        {
            return new OraEditionOption(
                Zenletia.Common.AST.Choice<OraEditioningOrNonEditionableKeyword, OraViewEditionable>.Read(ctx),
                0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<OraEditionOption>
    {
        #region Members Declaration

        private Zenletia.Common.AST.Choice<OraEditioningOrNonEditionableKeyword, OraViewEditionable> editionOption;

        #endregion

        /// <summary>
        /// Seeds the editable field from the origin node so that an unmodified builder reproduces
        /// it.
        /// </summary>
        public Builder(OraEditionOption origin = null)
            : base(origin)
        {
            if (origin is object)
            {
                this.editionOption = origin.EditionOption;
            }
        }

        public override int TypeId { get { return OraConstants.EditionOption; } }

        #region "EditionOption" builders

        private Zenletia.Common.AST.ChoiceBuilder<OraEditioningOrNonEditionableKeyword, OraViewEditionable> editionOptionBuilder;

        /// <summary>
        /// Created lazily from the current value; setting EditionOption discards it, so a later
        /// BuildImpl uses the new value and not a stale nested builder.
        /// </summary>
        public Zenletia.Common.AST.ChoiceBuilder<OraEditioningOrNonEditionableKeyword, OraViewEditionable> EditionOptionBuilder => 
            this.editionOptionBuilder ??= this.CreateChoiceBuilder(this.editionOption);

        public Zenletia.Common.AST.Choice<OraEditioningOrNonEditionableKeyword, OraViewEditionable> EditionOption
        {
            get => this.editionOption;
            set
            {
                // An empty choice is rejected only when there is no origin; with an origin it is
                // passed to Copy, where an undefined kind keeps the origin's member.
                if (this.Origin is null && value.Value is null)
                    throw new ArgumentNullException(nameof(value), "EditionOption value can't be null.");

                this.editionOption = value;
                this.SetModified();
                this.editionOptionBuilder = null;
            }
        }

        #endregion


        /// <summary>
        /// A pending choice builder takes precedence over the stored value. With an origin the node
        /// is produced by Copy; otherwise the factory validates the member, and its
        /// ArgumentNullException is turned into a missing-member error.
        /// </summary>
        protected override OraEditionOption BuildImpl()
        {
            if (this.Origin is not null)
            {
                var origin = this.Origin;
                editionOption = this.editionOptionBuilder?.Build() ?? editionOption;
                return origin.Copy(this.EditionOption, this.CopyTrackerToken);
            }
            try
            {
                var factory = OraEmit.Instance;
                editionOption = this.editionOptionBuilder?.Build() ?? editionOption;
                return factory.EditionOption(this.EditionOption);
            }
            catch (ArgumentNullException ex)
            {
                throw this.GetMissingMemberException(ex);
            }
        }
    }
}
