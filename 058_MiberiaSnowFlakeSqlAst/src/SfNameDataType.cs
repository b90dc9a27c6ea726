/*
 * Pairs an argument name with a data type as a syntax-tree node with exactly two required
 * children. The internal constructors null-check both before storing them, while the filler
 * constructor used by the serializer stores them as read. GetSlot, SlotCount and the serializer
 * all treat ArgName as child 0 and ArgType as child 1. The Builder either copies its origin with
 * changed members or emits a new node through SfEmit.
 */
namespace Miberia.SnowFlake.Sql.Ast;

using System;
using System.ComponentModel.Design;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;
public class SfNameDataType : SfCompound
{
    public readonly SqlName ArgName;
    public readonly SqlDataType ArgType;
    public const string NodeName = "NameDataType";
    static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized data.
    /// </summary>
    const long uniqueKey = 639276724022746747L;
    /// <summary>
    /// Validation runs inside the chained argument, so both members are checked before the
    /// field-setting constructor runs; the null branch is never taken, because validation throws
    /// instead.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfNameDataType(SqlName argName, SqlDataType argType)
        : this(MemberValidation(argName, argType) ? argName : null, argType, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlName argName, SqlDataType argType)
    {
        // ArgName is checked first, so when both are null the exception names "ArgName".
        string wrongArgument = (argName == null) ? "ArgName" : (argType == null) ? "ArgType" : null;
        if (wrongArgument != null)
            throw new ArgumentNullException(wrongArgument, "SfNameDataType must not contain null members.");
        else
            return true;
    }

    /// <summary>
    /// Stores both children without validation; __filler only tells this overload apart, and the
    /// serializer builds nodes through it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfNameDataType(SqlName argName, SqlDataType argType, int __filler)
        : base(0)
    {
        this.ArgName = argName;
        this.ArgType = argType;
    }

    /// <summary>
    /// Same check as the other internal constructor, but keeps the given location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfNameDataType(SqlName argName, SqlDataType argType, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(argName, argType) ? argName : null, argType)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfNameDataType(ref LocationInfo locationInfo, SqlName argName, SqlDataType argType)
        : base(ref locationInfo, false)
    {
        this.ArgName = argName;
        this.ArgType = argType;
    }

    /// <summary>
    /// Leaves both children null; isError is passed straight to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfNameDataType(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SfNameDataType(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SfNameDataType(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfNameDataType(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return SfConstants.NameDataType; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is ArgName and 1 is ArgType; any other index, negative ones included, throws.
        if (index == 0)
            return slot.Fill(this.ArgName);
        else if (index == 1)
            return slot.Fill(this.ArgType);

        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        // Must equal the number of indexes GetSlot accepts.
        get { return 2; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<SfNameDataType, Builder> Factory
    {
        // Created on first access and cached in the static field.
        get { return SfNameDataType.factory ?? (SfNameDataType.factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public SfNameDataType Copy(SqlName argName = null, SqlDataType argType = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument keeps the current child, so Copy can't clear either member, and Copy()
        // with no arguments gives a new node with the same children.
        var result = SfEmit.Instance.CreateNameDataType(argName ?? this.ArgName, argType ?? this.ArgType);
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Both children go through the context, and a new node is emitted from the results.
        return SfEmit.Instance.CreateNameDataType(ctx.Apply(this.ArgName), ctx.Apply(this.ArgType));
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SfNameDataType, SfNameDataType.Builder>
    {
        protected override SfNameDataType CreateErrorNode(ref LocationInfo location)
        {
            return new SfNameDataType(ref location);
        }

        protected override SfNameDataType CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfNameDataType(text);
        }

        public override SfNameDataType.Builder CreateBuilder(SfNameDataType node)
        {
            return new SfNameDataType.Builder(node);
        }
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : Compound.CompoundSerializer<SfNameDataType>
    {
        public override long Key
        {
            get { return SfNameDataType.uniqueKey; }
        }

        protected override void WriteChildren(SfNameDataType node, SerializerContext ctx)
        {
            // Must be written in the same order CreateObject reads them back.
            ctx.Write(node.ArgName);
            ctx.Write(node.ArgType);
        }

        protected override SfNameDataType CreateObject(SerializerContext ctx)
        {
            // Uses the filler constructor, so children read back are not null-checked.
            return new SfNameDataType((SqlName)ctx.Read(), (SqlDataType)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfNameDataType>
    {
        BaseBuilder.Member<SqlName> argName;
        BaseBuilder.Member<SqlDataType> argType;
        public Builder(SfNameDataType origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                // Seeds both members from the origin, so a builder made from a node starts
                // complete.
                this.argName.Value = origin.ArgName;
                this.argType.Value = origin.ArgType;
            }
        }

        public override int TypeId { get { return SfConstants.NameDataType; } }
        public SqlName ArgName
        {
            get { return this.argName.Value; }
            // Rejects null because both members are required; ArgType's setter does the same.
            set { this.argName.SetValue(value ?? throw new ArgumentNullException("value", "ArgName value can't be null."), this); }
        }

        public TBuilder GetArgNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.argName); }
        public void SetArgNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { this.argName.SetBuilder(builder, this); }

        /// <summary>
        /// Returns a proxy over the argName member held by reference, so edits through it land in
        /// this builder.
        /// </summary>
        public MemberProxy<SqlName> GetArgNameSlot() { return CreateMemberProxy(this, builder => ref builder.argName); }

        public SqlDataType ArgType
        {
            get { return this.argType.Value; }
            set { this.argType.SetValue(value ?? throw new ArgumentNullException("value", "ArgType value can't be null."), this); }
        }

        public TBuilder GetArgTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref this.argType); }
        public void SetArgTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType { this.argType.SetBuilder(builder, this); }

        public MemberProxy<SqlDataType> GetArgTypeSlot() { return CreateMemberProxy(this, builder => ref builder.argType); }

        protected override SfNameDataType BuildImpl()
        {
            if (this.Origin != null)
                return this.Origin.Copy(this.argName.GetValue(), this.argType.GetValue(), this.CopyTrackerToken);

            try
            {
                // Without an origin, both members must be set.
                return SfEmit.Instance.NameDataType(this.argName.GetValue(), this.argType.GetValue());
            }
            catch (ArgumentNullException e)
            {
                // Turns a null-argument failure from emitting into the builder's missing-member
                // exception.
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
