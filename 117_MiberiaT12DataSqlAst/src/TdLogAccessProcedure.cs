using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

// ---------------------------------------------------------------------------
// WARNING: THIS FILE IS GENERATED
// ---------------------------------------------------------------------------

namespace Miberia.T12Data.Sql.Ast;

#region Documentation
/**
<AST>
  <sequence name="TdLogAccessProcedure">
    <inline-choice kind="LogAccessObject"/>
    <inline-choice kind="Compound">
      <sequence kind="LogAccessProcedure">
        <keyword name="Procedure" />
        <scalar name="Name" kind="SqlName" />
        <inline-choice kind="LogAccessObject"/>
      </sequence>
    </inline-choice>
  </sequence>
</AST>
*/
#endregion Documentation
public class TdLogAccessProcedure 
    : TdLogAccessObject 
{
    #region Members

    /// <summary>
    /// The keyword is fixed for this node: the builder exposes only Name, and Copy always passes
    /// this keyword on unchanged.
    /// </summary>
    public readonly SqlKeyword Procedure;
    public readonly SqlName Name;

    #endregion Members

    #region Construction

    /// <summary>
    /// Static constructor
    /// </summary>
    /// <param name="procedure">Required SqlKeyword.</param>
    /// <param name="name">Required SqlName.</param>
    [ExcludeFromCodeCoverage]
    internal TdLogAccessProcedure(
          SqlKeyword procedure 
        , SqlName name
    ) : this(
          MemberValidation(procedure, name) ? procedure : null
        , name
        , 0)
    {
    }

    /// <summary>
    /// This returns true or throws, so it can sit inside a constructor initializer. Procedure is
    /// checked before Name, so when both are null the exception names Procedure.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static private bool MemberValidation(
          SqlKeyword procedure 
        , SqlName name
    )
    {
        string errorMemberName 
            = procedure == null ? "Procedure"
            : name == null      ? "Name"
            : null;
        
        // A null member throws here instead of building a node that is part empty.
        if (errorMemberName != null)
            throw new ArgumentNullException(errorMemberName, "TdLogAccessProcedure must not contain null members.");

        return true;
    }

    /// <summary> Constructor with mandatory fields. </summary>
    /// <remarks> The filler parameter is needed to avoid
    /// ambiguity with the static constructor, since ExcludeFromCodeCoverage attribute
    /// does not work with primary constructors. </remarks>
    [ExcludeFromCodeCoverage]
    protected TdLogAccessProcedure(
          SqlKeyword procedure 
        , SqlName name
        , int __filler
    )
    : base(0)
    {
        // Storing normalized members
        Procedure = procedure;
        // Neither member is checked here, so serializer and subclass callers must pass non-null
        // values or get a node with null slots.
        Name = name;

    }

    /// <summary>
    /// Static constructor with LocationInfo
    /// </summary>
    /// <param name="locationInfo">Provenance information</param>
    /// <param name="procedure">Required SqlKeyword.</param>
    /// <param name="name">Required SqlName.</param>
    [ExcludeFromCodeCoverage]
    internal TdLogAccessProcedure(
          SqlKeyword procedure 
        , SqlName name
        , ref LocationInfo locationInfo
    ) : this(
          ref locationInfo
        , MemberValidation(procedure, name) ? procedure : null
        , name
    )
    {
    }

    /// <summary> LocationInfo constructor. </summary>
    /// <remarks> The filler parameter is needed to avoid
    /// ambiguity with the static constructor, since ExcludeFromCodeCoverage attribute
    /// does not work with primary constructors. </remarks>
    [ExcludeFromCodeCoverage]
    protected TdLogAccessProcedure(
          ref LocationInfo locationInfo
        , SqlKeyword procedure 
        , SqlName name
    ) : base(ref locationInfo, isError: false)
    {
        // Storing normalized members
        Procedure = procedure;
        // As in the filler constructor, no null check is made; base(isError: false) marks this as
        // a normal node, not an error node.
        Name = name;

    }

    /// <summary> Full error constructor. </summary>
    [ExcludeFromCodeCoverage]
    protected TdLogAccessProcedure(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary> Error constructor. </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdLogAccessProcedure(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary> Location info constructor. </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdLogAccessProcedure(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    /// <summary> Plain atom constructor. </summary>
    [ExcludeFromCodeCoverage]
    protected TdLogAccessProcedure(PlainAtom node)
        : base(node)
    {
    }

    #endregion Construction

    /// <summary> See <see cref="Zenletia.Common.CoreAST.NodeName"/> and <see cref="NodeId"/>. </summary>
    #region ASTSupport

    public const string NodeName = "LogAccessProcedure";

    /// <summary>
    /// This is filled on first access to Factory. Two threads that race there may each create an
    /// instance; either one will do, since it holds no state.
    /// </summary>
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.LogAccessProcedure;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // The slot order (0 keyword, 1 name) must match SlotCount, the WriteChildren order and the
        // CreateObject read order.
        switch (index)
        {
            case 0: return slot.Fill(Procedure);
            case 1: return slot.Fill(Name);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// This must stay equal to the number of cases in GetSlot. Index 2 or above throws there.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    #endregion ASTSupport

    #region Factory

    /// <summary> The AST node factory. </summary>
    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<TdLogAccessProcedure, TdLogAccessProcedure.Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<TdLogAccessProcedure, TdLogAccessProcedure.Builder>
    {
        protected override TdLogAccessProcedure CreateErrorNode(ref LocationInfo location) => 
            new TdLogAccessProcedure(ref location);

        protected override TdLogAccessProcedure CreateErrorNode(Sequence<PlainAtom> text) => 
            new TdLogAccessProcedure(text);

        public override TdLogAccessProcedure.Builder CreateBuilder(TdLogAccessProcedure node) => 
            new TdLogAccessProcedure.Builder(node);
    }

    #endregion Factory

    #region Serialization

    /// <summary>
    /// MEF finds this serializer through the export, so removing the attribute leaves the node type
    /// with no serializer.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<TdLogAccessProcedure>
    {
        /// <summary>
        /// The key marks this node type in serialized data. Changing it makes data written earlier
        /// unreadable as this type.
        /// </summary>
        public override long Key => uniqueKey;

        protected override void WriteChildren(TdLogAccessProcedure node, SerializerContext ctx)
        {
            // The write order must match the read order in CreateObject: keyword first, then name.
            ctx.Write(node.Procedure);
            ctx.Write(node.Name);
        }

        protected override TdLogAccessProcedure CreateObject(SerializerContext ctx)
        {
            // This uses the filler constructor, so it skips MemberValidation. A null read from the
            // stream goes into the node unchecked.
            return new TdLogAccessProcedure(
                  (SqlKeyword) ctx.Read()
                , (SqlName) ctx.Read()
                , 0
            );
        }
    }

    /// <summary>
    /// The value must stay unique among all exported serializers and stable over time.
    /// </summary>
    private const long uniqueKey = 639276723623759726L;

    #endregion Serialization

    /// <summary> Implementation of the builder for the current node type. </summary>
    [ExcludeFromCodeCoverage]
    #region Builder

    public class Builder : CompoundBuilder<TdLogAccessProcedure>
    {
        /// <summary>
        /// Only Name is seeded from origin. The keyword comes back through Origin.Copy in
        /// BuildImpl.
        /// </summary>
        public Builder(TdLogAccessProcedure origin = null) : base(origin)
        {
            if (origin != null)
            {
                name.Value
                    = origin.Name;
            }
        }

        // To avoid ambiguity with similar properties in other classes
        public override int TypeId
        {
            [ExcludeFromCodeCoverage]
            get => TdConstants.LogAccessProcedure;
        }
#region Properties

        private BaseBuilder.Member<SqlName> name;
        public SqlName Name
        {
            [ExcludeFromCodeCoverage]
            get => name.Value;
            [ExcludeFromCodeCoverage]
            set => name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
        }

        /// <summary> The Name slot builder accessor. </summary>
        /// <typeparam name="TNode">The node type of the slot builder.</typeparam>
        /// <typeparam name="TBuilder">The type of the builder.</typeparam>
        /// <param name="factory">The factory to create the builder instance if required.</param>
        [ExcludeFromCodeCoverage]
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => this.GetBuilder(factory, ref name);

        /// <summary> The Name slot builder replacer. </summary>
        /// <typeparam name="TNode">The type of the node containing the builder.</typeparam>
        /// <param name="builder">The builder to be used to replace the current one.</param>
        [ExcludeFromCodeCoverage]
        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            => name.SetBuilder(builder, this);

        /// <summary> The Name slot member proxy creator. </summary>
        [ExcludeFromCodeCoverage]
        public MemberProxy<SqlName> GetNameSlot() => CreateMemberProxy(this, static builder => ref builder.name);
#endregion Properties

        /// <summary>
        /// With an origin, the build copies it and keeps its keyword and copy tracking. Without
        /// one, the emitter supplies the keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdLogAccessProcedure BuildImpl()
        {
            if (this.Origin != null)
            {
                return this.Origin.Copy(name.GetValue(), this.CopyTrackerToken);
            }
            try
            {
                return TdEmit.Instance.LogAccessProcedure(
                      name.GetValue()
                    , this.Comments
                );
            }
            catch (ArgumentNullException e)
            {
                // An ArgumentNullException from the emitter means Name was never set. It is
                // rethrown as a missing-member error.
                throw GetMissingMemberException(e);
            }
        }
    }

    #endregion Builder

    #region Replace

    /// <summary>
    /// Both children pass through the replacer context, so rewrites reach the keyword too, not just
    /// the name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return
            TdEmit.Instance.CreateLogAccessProcedure(
                  ctx.Apply(Procedure)
                , ctx.Apply(Name)
            );
    }

    #endregion Replacer

    #region Copy

    /// <summary>
    /// A null name keeps the current Name, so Copy() with no arguments gives an equal node. The
    /// keyword is never replaced.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdLogAccessProcedure Copy(
          SqlName name = null
        , ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
        TdLogAccessProcedure copy =
            TdEmit.Instance.CreateLogAccessProcedure(
                  Procedure
                , name ?? Name
            );
        // This links the copy to its source for the caller's tracker. A null token source is
        // passed on as is.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    #endregion Copy
}
