/*
 * Represents the schema-changing form of an ALTER VIEW option as an immutable node whose sole
 * child is a PgSetSchema. Ordinary construction goes through MemberValidation and fails on a null
 * child, while the serializer's constructor skips that check. The error constructors keep only a
 * location or raw text, without a child. Serialization, slot traversal, Copy and Replace each
 * handle just this one child, the last two emitting new nodes through PgEmit. The Builder stores
 * the child as a value or a nested builder and assembles the node in BuildImpl.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast;

public class PgAlterViewSetSchema : PgCompound, ISqlAlterViewOption
{
    /// <summary>
    /// Serves as Serializer.Key, marking serialized data as belonging to this node type.
    /// </summary>
    private const long uniqueKey = 639276723731535803L;
    public const string NodeName = "AlterViewSetSchema"; //Editor


    [ExcludeFromCodeCoverage]
    [ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgAlterViewSetSchema> //Editor
    {
        public override long Key { get { return PgAlterViewSetSchema.uniqueKey; } }

        /// <summary>
        /// The single child written here is the single value CreateObject reads back.
        /// </summary>
        protected override void WriteChildren(PgAlterViewSetSchema node, SerializerContext ctx)
        {
            ctx.Write(node.SetSchema);
        }

        protected override PgAlterViewSetSchema CreateObject(SerializerContext ctx)
        {
            // The 0 argument routes to the unchecked constructor, so a null read from the stream
            // is kept rather than rejected.
            return new PgAlterViewSetSchema((PgSetSchema)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// Assigned by every non-error constructor; error nodes leave it null.
    /// </summary>
    public readonly PgSetSchema SetSchema;

    /// <summary>
    /// Because MemberValidation only returns true or throws, setSchema always passes through; the
    /// conditional just places the check inside the constructor initializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAlterViewSetSchema(PgSetSchema setSchema) : this(MemberValidation(setSchema) ? setSchema : null, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PgSetSchema setSchema)
    {
        // The exception carries the member name SetSchema, not the parameter name.
        string argName = setSchema == null ? "SetSchema" : null;
        if (argName != null)
        {
            throw new ArgumentNullException(argName, "PgAlterViewSetSchema must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The __filler argument has no use beyond giving this constructor a signature distinct from
    /// the validating one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgAlterViewSetSchema(PgSetSchema setSchema, int __filler) : base(0)
    {
        SetSchema = setSchema;
    }

    /// <summary>
    /// Checks the child, then chains to the constructor that stores the location with the error
    /// flag false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAlterViewSetSchema(PgSetSchema setSchema, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(setSchema) ? setSchema : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgAlterViewSetSchema(ref LocationInfo locationInfo, PgSetSchema setSchema) : base(ref locationInfo, false)
    {
        SetSchema = setSchema;
    }

    /// <summary>
    /// Available to derived types that need to set the error flag; the child is not set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgAlterViewSetSchema(
        ref LocationInfo locationInfo,
        bool isError
    ) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error node holding raw text and no child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgAlterViewSetSchema(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Error node holding only a location, created with the error flag true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgAlterViewSetSchema(
        ref LocationInfo locationInfo
    ) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgAlterViewSetSchema(
        PlainAtom node
    ) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PgConstants.AlterViewSetSchema; } }

    /// <summary>
    /// Slot 0 is the child and the only slot, consistent with SlotCount of 1; other indexes throw.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        if (index == 0) {
            return slot.Fill(SetSchema);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }


    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgAlterViewSetSchema, PgAlterViewSetSchema.Builder>
    {
        protected override PgAlterViewSetSchema CreateErrorNode(
            ref LocationInfo location
        )
        {
            return new PgAlterViewSetSchema(
                ref location
            );
        }

        protected override PgAlterViewSetSchema CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PgAlterViewSetSchema(text);
        }

        public override Builder CreateBuilder(PgAlterViewSetSchema node) { //Editor
            return new Builder(node);
        }
    }

    private static NodeFactory factory;

    /// <summary>
    /// Instantiated on first use and then reused from the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static new Factory<PgAlterViewSetSchema, Builder> Factory => factory ?? (factory = new NodeFactory()); //Editor


    /// <summary>
    /// newName is forwarded to the child's Copy; the wrapper is recreated around the copied child
    /// and then passed to TrackCopy with the same token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAlterViewSetSchema Copy(SqlName newName = null, ICopyTrackerTokenSource trackerTokenSource = null) //Editor
    {
        var newNode = PgEmit.Instance.CreateAlterViewSetSchema(SetSchema.Copy(newName, trackerTokenSource)); //Editor
        base.TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    /// <summary>
    /// Rebuilds the node around the child after the replacer context has been applied to it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        return PgEmit.Instance.CreateAlterViewSetSchema( //Editor
            ctx.Apply(SetSchema)
        );
    }


    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgAlterViewSetSchema> //Editor
    {
        /// <summary>
        /// When an origin is given, its child becomes the member's starting value.
        /// </summary>
        public Builder(PgAlterViewSetSchema origin = null) : base(origin) { if (origin != null)
            {
                setSchema.Value = origin.SetSchema;
                
            }
        }

        public override int TypeId { get { return PgConstants.AlterViewSetSchema; } }

        
        private BaseBuilder.Member<PgSetSchema> setSchema;
        public PgSetSchema SetSchema {
            get {
                return setSchema.Value;
            }
            // A null value throws right away with the member's name in the message.
            set {
                setSchema.SetValue(
                    value ?? throw new ArgumentNullException(
                        nameof(value), 
                        "SetSchema value can't be null."
                    ) 
                    , this
                );
            }
        }

        /// <summary>
        /// Replaces the member with a nested builder from the given factory so the child can be
        /// edited in place before building.
        /// </summary>
        public TBuilder GetSetSchemaBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : PgSetSchema where TBuilder : BaseBuilder, IAstBuilder<TNode>
        { //Editor
            return GetBuilder(factory, ref setSchema);
        }

        public void SetSetSchemaBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgSetSchema
        { //Editor
            setSchema.SetBuilder(builder, this);
        }

        public MemberProxy<PgSetSchema> GetSetSchemaSlot() {
            return CreateMemberProxy(this, static builder => ref builder.setSchema); //Editor
        }

        /// <summary>
        /// GetValue on the member provides the child; an ArgumentNullException thrown while
        /// building is reported through GetMissingMemberException.
        /// </summary>
        protected override PgAlterViewSetSchema BuildImpl() {
            try {
                return PgEmit.Instance.AlterViewSetSchema( //Editor
                    setSchema.GetValue()
                );
            }
            catch (ArgumentNullException ex) {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
