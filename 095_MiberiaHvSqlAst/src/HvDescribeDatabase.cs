/*
 * Models a DESCRIBE statement as an immutable node with four children: the DESCRIBE keyword, the
 * object keyword, an optional EXTENDED keyword and a name. Nodes come from HvEmit, the Builder,
 * the Serializer or the error constructors used by NodeFactory. The internal constructors check
 * for nulls before delegating to protected constructors that only assign. GetSlot, Copy, Replace
 * and the Serializer all handle the children in the same fixed order, and the Builder either
 * copies an origin node or emits a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Hv.Sql.Ast;

public class HvDescribeDatabase : HvDescribe
{
    public readonly HvDbSchemaConnectorKeyword Object;

    /// <summary>
    /// Empty when EXTENDED is absent; it is the only member that is never checked for null.
    /// </summary>
    public readonly Option<HvKeyword> Extended;

    public readonly SqlName Name;

    public const string NodeName = "DescribeDatabase";

    /// <summary>
    /// Validation runs inside the chained call, so a null member throws ArgumentNullException
    /// before any field is set; MemberValidation either returns true or throws, never false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal HvDescribeDatabase(SqlKeyword describe, HvDbSchemaConnectorKeyword @object, Option<HvKeyword> extended,
        SqlName name) :
        this(MemberValidation(describe, @object, name) ? describe : null, @object, extended, name, 0)
    {
    }

    /// <summary>
    /// Assigns without validation; the unused int only separates this overload from the validating
    /// one, and the Serializer calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected HvDescribeDatabase(SqlKeyword describe, HvDbSchemaConnectorKeyword @object, Option<HvKeyword> extended,
        SqlName name, int __filler) : base(describe, 0)
    {
        Object = @object;
        Extended = extended;
        Name = name;
    }

    /// <summary>
    /// Runs the same null check as the constructor above, but also records where the node was
    /// parsed and marks it as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal HvDescribeDatabase(SqlKeyword describe, HvDbSchemaConnectorKeyword @object, Option<HvKeyword> extended,
        SqlName name, ref LocationInfo locationInfo) :
        this(ref locationInfo,
            MemberValidation(describe, @object, name) ? describe : null, @object,
            extended, name)
    {
    }

    [ExcludeFromCodeCoverage]
    protected HvDescribeDatabase(ref LocationInfo locationInfo, SqlKeyword describe, HvDbSchemaConnectorKeyword @object,
        Option<HvKeyword> extended, SqlName name) : base(ref locationInfo, describe)
    {
        Object = @object;
        Extended = extended;
        Name = name;
    }

    [ExcludeFromCodeCoverage]
    protected HvDescribeDatabase(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal HvDescribeDatabase(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Used by NodeFactory for error nodes; all members stay null and the base is told isError is
    /// true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal HvDescribeDatabase(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected HvDescribeDatabase(PlainAtom node) : base(node)
    {
    }

    #region Factory

    /// <summary>
    /// Checks members in the order Describe, Object, Name and reports only the first null one: with
    /// Describe set but both Object and Name null, the exception's parameter name is "Object".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword describe, HvDbSchemaConnectorKeyword @object, SqlName name)
    {
        var memberNullName =
            describe is null ? HvDescribe.NodeName : (@object is null ? "Object" : (name is null ? "Name" : null));

        return memberNullName == null
            ? true
            : throw new ArgumentNullException(memberNullName, "HvDescribeDatabase must not contain null members.");
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => HvConstants.DescribeDatabase;

    /// <summary>
    /// Indices 0 to 3 match SlotCount; slot 2 lets the Option fill the slot itself, and any other
    /// index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(Describe);
            case 1:
                return slot.Fill(Object);
            case 2:
                return Extended.Fill(ref slot);
            case 3:
                return slot.Fill(Name);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    /// <summary>
    /// Created on the first read of Factory and reused by later reads.
    /// </summary>
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<HvDescribeDatabase, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<HvDescribeDatabase, Builder>
    {
        protected override HvDescribeDatabase CreateErrorNode(ref LocationInfo location)
        {
            return new HvDescribeDatabase(ref location);
        }

        protected override HvDescribeDatabase CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new HvDescribeDatabase(text);
        }

        public override Builder CreateBuilder(HvDescribeDatabase node)
        {
            return new Builder(node);
        }
    }

    #endregion

    #region Copy

    [ExcludeFromCodeCoverage]
    protected override HvDescribe CopyDescribe(ICopyTrackerTokenSource trackerTokenSource)
    {
        // Passing null for every member keeps all current values, so the result is a full copy.
        ICopyTrackerTokenSource @as = trackerTokenSource;
        return Copy(null, null, null, @as);
    }

    /// <summary>
    /// Null arguments keep this node's values. For extended, true yields the EXTENDED keyword and
    /// false an empty Option, so Copy(extended: false) drops EXTENDED while keeping Object and
    /// Name. Describe is always taken from this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public HvDescribeDatabase Copy(
        HvDbSchemaConnectorKeyword @object = null,
        bool? extended = null,
        SqlName name = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result =
            HvEmit.Instance.CreateDescribeDatabase(
                Describe,
                @object == null ? Object : @object,
                extended == null
                    ? Extended
                    : (bool)extended
                        ? (Option<HvKeyword>)(HvKeyword)Keyword.Extended
                        : Zenletia.Common.AST.Option.Empty,
                name ?? Name);

        // Registers the new node against this one through the tracker source.
        TrackCopy(result, trackerTokenSource);

        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return HvEmit.Instance.CreateDescribeDatabase(
            ctx.Apply(Describe),
            ctx.Apply(Object),
            ctx.Apply(Extended),
            ctx.Apply(Name));
    }

    #endregion

    #region Serialization

    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<HvDescribeDatabase>
    {
        /// <summary>
        /// Returns the fixed uniqueKey constant as this exported serializer's key.
        /// </summary>
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order must equal the read order in CreateObject; swapping two writes would
        /// feed a child into the wrong constructor argument.
        /// </summary>
        protected override void WriteChildren(HvDescribeDatabase node,
            Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.Describe);
            ctx.Write(node.Object);
            node.Extended.Serialize(ctx);
            ctx.Write(node.Name);
        }

        protected override HvDescribeDatabase CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Goes through the unvalidated constructor, so no null check runs on the children read
            // here.
            return new HvDescribeDatabase(
                (SqlKeyword)ctx.Read(),
                (HvDbSchemaConnectorKeyword)ctx.Read(),
                Option<HvKeyword>.Read(ctx),
                (SqlName)ctx.Read(),
                0);
        }
    }

    private const long uniqueKey = 639276723729479238L;

    #endregion

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<HvDescribeDatabase>
    {
        /// <summary>
        /// Null until it is set or copied from an origin; for a builder with an origin, null means
        /// the origin's Object is kept.
        /// </summary>
        private HvDbSchemaConnectorKeyword @object = null;
        /// <summary>
        /// Three states: null leaves the origin's EXTENDED unchanged when copying, true adds it,
        /// false removes it.
        /// </summary>
        private bool? extended = null;
        /// <summary>
        /// Holds either a SqlName value or a nested builder that produces it.
        /// </summary>
        private BaseBuilder.Member<SqlName> name;

        public Builder(HvDescribeDatabase origin = null) : base(origin)
        {
            if (origin != null)
            {
                @object = origin.Object;
                // Assigned only when the origin has EXTENDED, so the field becomes true; otherwise
                // it stays null and Copy keeps the origin's empty Option.
                if (origin.Extended.HasValue)
                    extended = origin.Extended.HasValue;
                name.Value = origin.Name;
            }
        }

        public override int TypeId => HvConstants.DescribeDatabase;

        public HvDbSchemaConnectorKeyword Object
        {
            get => @object;
            set
            {
                // Null is allowed only when editing an origin, where it means keep the origin's
                // value; a builder without an origin requires an Object.
                if (Origin == null && value == null)
                    throw new ArgumentNullException("value", "Object value can't be null.");
                @object = value;
                SetModified();
            }
        }

        public bool? Extended
        {
            get => extended;
            set
            {
                extended = value;
                SetModified();
            }
        }

        public SqlName Name
        {
            get { return name.Value; }
            set
            {
                // Unlike Object, Name rejects null even when an origin exists.
                name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
            }
        }

        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref name);
        }

        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
        {
            name.SetBuilder(builder, this);
        }

        public MemberProxy<SqlName> GetNameSlot()
        {
            // The static lambda returns a ref to the name field, so the proxy reads and writes
            // this builder's own member.
            return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.name);
        }

        protected override HvDescribeDatabase BuildImpl()
        {
            // With an origin, unset members are passed as null, and Copy keeps the origin's values
            // for them.
            if (Origin != null)
                return Origin.Copy(
                    @object,
                    extended,
                    name.GetValue(),
                    CopyTrackerToken);

            // An ArgumentNullException from the emit call is rethrown as the builder's
            // missing-member exception.
            try
            {
                return HvEmit.Instance.DescribeDatabase(
                    @object,
                    name.GetValue(),
                    extended,
                    Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }

    #endregion
}
