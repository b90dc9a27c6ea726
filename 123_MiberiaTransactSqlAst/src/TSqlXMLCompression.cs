/*
 * Builds and holds the syntax-tree node for an XML_COMPRESSION option: a keyword, an equals
 * operator, an ON/OFF keyword, and an optional partitions clause held in an Option. Validated
 * constructors require the first three children and leave the optional clause unchecked.
 * Unvalidated constructors and error-node constructors assign directly or set nothing. Children
 * are exposed by slot index 0–3 and serialized in the same order, and the Option handles its own
 * Fill, Serialize and Read. The nested Builder keeps the ON/OFF state as an OnOffKeyword value and
 * the partitions clause as a member holding either a node or a child builder, then turns them back
 * into a node through Copy or TSqlEmit.XMLCompression.
 */
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using static Miberia.Transact.Sql.Ast.TSqlLanguageServices;

namespace Miberia.Transact.Sql.Ast {
/// <summary>
/// Expands of XmlCompressionOption 
/// XML_COMPRESSION = ON | OFF [  ON / PARTITIONS() ] 
/// </summary>
public class TSqlXMLCompression : TSqlCompound {

    public readonly TSqlKeyword Xml_Compression;
    public readonly SqlOperator Equals;
    public readonly SqlOnOffKeyword OnOff;
    /// <summary>
    /// Copy takes this as a nullable, so Option is a value type and cannot be null here. An absent
    /// clause is an empty Option.
    /// </summary>
    public readonly Option<TSqlOnPartitions> OnPartitions;

    public const string NodeName = "XMLCompression";
    private static NodeFactory factory;
    private const long uniqueKey = 639276723842199673L;

    /// <summary>
    /// Only the three required members are validated; onPartitions passes through unchecked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlXMLCompression(TSqlKeyword xml_Compression, SqlOperator equals, SqlOnOffKeyword onOff, Option<TSqlOnPartitions> onPartitions)
            : this(MemberValidation(xml_Compression, equals, onOff) ? xml_Compression : null, equals, onOff, onPartitions, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TSqlKeyword xml_Compression, SqlOperator equals, SqlOnOffKeyword onOff) {
        // Names the first null of the three in order. For example, null equals and null onOff
        // gives "Equals".
        string e = xml_Compression is null ? "Xml_Compression"
            : equals is null ? "Equals"
            : onOff is null ? "OnOff"
            : null;
        if (e != null) {
            throw new System.ArgumentNullException(e, "TSqlXMLCompression must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Assigns without checks. Serializer.CreateObject also uses this overload, so deserialized
    /// values are never validated.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlXMLCompression(TSqlKeyword xml_Compression, SqlOperator equals, SqlOnOffKeyword onOff, Option<TSqlOnPartitions> onPartitions, int __filler)
            : base(0) {
        Xml_Compression = xml_Compression;
        Equals = equals;
        OnOff = onOff;
        OnPartitions = onPartitions;
    }

    [ExcludeFromCodeCoverage]
    internal TSqlXMLCompression(TSqlKeyword xml_Compression, SqlOperator equals, SqlOnOffKeyword onOff, Option<TSqlOnPartitions> onPartitions, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(xml_Compression, equals, onOff) ? xml_Compression : null, equals, onOff, onPartitions) {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlXMLCompression(ref LocationInfo locationInfo, TSqlKeyword xml_Compression, SqlOperator equals, SqlOnOffKeyword onOff, Option<TSqlOnPartitions> onPartitions)
            : base(ref locationInfo, false) {
        Xml_Compression = xml_Compression;
        Equals = equals;
        OnOff = onOff;
        OnPartitions = onPartitions;
    }

    /// <summary>
    /// Error-node constructors from here on set no children, so the three node fields stay null and
    /// OnPartitions keeps its default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlXMLCompression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlXMLCompression(Sequence<PlainAtom> text)
            : base(text) {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlXMLCompression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlXMLCompression(PlainAtom node)
            : base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TSqlConstants.XMLCompression; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        // Slot 3 defers to Option.Fill, so an absent clause fills the slot however Option defines.
        // SlotCount stays 4 either way.
        switch (index) {
        case 0: return slot.Fill(Xml_Compression);
        case 1: return slot.Fill(Equals);
        case 2: return slot.Fill(OnOff);
        case 3: return OnPartitions.Fill(ref slot);
        default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 4; } }

    /// <summary>
    /// A node factory for TSqlXMLCompression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlXMLCompression, Builder> Factory {
        get {
            return factory ?? (factory = new NodeFactory());
        }
    }

    /// <summary>
    /// Creates a copy of this TSqlXMLCompression instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlXMLCompression Copy(
            OnOffKeyword?  onOff = null, // defaults to this.OnOff
            Option<TSqlOnPartitions>? onPartitions = null, // defaults to this.OnPartitions
            ICopyTrackerTokenSource trackerTokenSource = null) {
        // A null onOff keeps the existing node, and a value produces a new keyword node through
        // SqlEmit.OnOffKeyword. The nullable onPartitions separates "keep" (null) from "set", and
        // passing an empty Option removes the clause.
        var copy = TSqlEmit.Instance.CreateXMLCompression( 
            Xml_Compression,
            Equals,
            onOff != null ? SqlEmit.Instance.OnOffKeyword(onOff.Value) : OnOff,
            onPartitions.HasValue ? onPartitions.Value : OnPartitions
            );
        TrackCopy(copy, trackerTokenSource); 
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        // Always builds a new node from ctx.Apply on each child in slot order, the optional clause
        // included.
        return TSqlEmit.Instance.CreateXMLCompression( 
            ctx.Apply(Xml_Compression),
            ctx.Apply(Equals),
            ctx.Apply(OnOff),
            ctx.Apply(OnPartitions)
            ); 
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlXMLCompression, Builder> {
        protected override TSqlXMLCompression CreateErrorNode(ref LocationInfo location)  { return new TSqlXMLCompression(ref location); }
        protected override TSqlXMLCompression CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlXMLCompression(text); }
        public override Builder CreateBuilder(TSqlXMLCompression node)  { return new Builder(node); }
    }

    /// <summary>
    /// A serializer for TSqlXMLCompression objects.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlXMLCompression> {
        public override long Key {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(TSqlXMLCompression node, SerializerContext ctx) {
            ctx.Write(node.Xml_Compression);
            ctx.Write(node.Equals);
            ctx.Write(node.OnOff);
            // The Option serializes itself after the three plain children, and
            // Option<TSqlOnPartitions>.Read in CreateObject must read it back at that same
            // position.
            node.OnPartitions.Serialize(ctx);
        }
        protected override TSqlXMLCompression CreateObject(SerializerContext ctx) {
            return new TSqlXMLCompression(
                (TSqlKeyword)ctx.Read(), 
                (SqlOperator)ctx.Read(), 
                (SqlOnOffKeyword)ctx.Read(), 
                Option<TSqlOnPartitions>.Read(ctx),
                0);
        }
    }

    /// <summary>
    /// The builder class for TSqlXMLCompression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlXMLCompression> {
        private static MemberAccessor<TSqlOnPartitions, Builder> onPartitionsAccessor;

        /// <summary>
        /// Holds the kind as a value, not a keyword node. With no origin it starts at the type's
        /// default, and BuildImpl uses that default if OnOff is never set.
        /// </summary>
        private OnOffKeyword onOff;
        private BaseBuilder.Member<TSqlOnPartitions> onPartitions;

        public Builder(TSqlXMLCompression origin = null) 
                : base(origin) {
            if (origin != null) {
                // Keeps only the kind of the origin's keyword node. Copy later builds a fresh node
                // from it only if the value was passed, which BuildImpl always does.
                onOff = (OnOffKeyword)origin.OnOff.Kind;
                // Only a present clause is loaded, so an absent one leaves the member empty.
                if (origin.OnPartitions.HasValue) {
                    onPartitions.Value = origin.OnPartitions.Value;
                }
            }
        }

        public override int TypeId { get { return TSqlConstants.XMLCompression; } }

        public OnOffKeyword OnOff { 
            get {
                return onOff;
            } 
            set {  
                _ = Origin;
                {
                    onOff = value;
                    // Records the change on the builder, because assigning the plain field does
                    // not go through a Member.
                    SetModified(); 
                }
            }
        }

        public TSqlOnPartitions OnPartitions { 
            get {
                return onPartitions.Value;
            } 
            set {  
                // Unlike the column-set name setter, this does not reject null, which fits the
                // optional clause.
                onPartitions.SetValue(value, this);
            }
        }
        public TBuilder GetOnPartitionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TSqlOnPartitions
            where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> {
            return this.GetBuilder(factory, ref onPartitions);
        }
        /// <summary>
        /// Shortcut that uses TSqlOnPartitions.Factory to get or create a child builder for the
        /// clause.
        /// </summary>
        public TSqlOnPartitions.Builder GetOnPartitionsBuilder() {
            return this.GetOnPartitionsBuilder(TSqlOnPartitions.Factory);
        }
        public void SetOnPartitionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlOnPartitions {
            onPartitions.SetBuilder(builder, this);
        }
        public Zenletia.Common.AST.MemberProxy<TSqlOnPartitions> GetOnPartitionsSlot() => CreateMemberProxy<Builder, TSqlOnPartitions>(this, onPartitionsAccessor ?? (onPartitionsAccessor = new MemberAccessor<TSqlOnPartitions, Builder>(builder => ref builder.onPartitions)));

        /// <summary>
        /// A child builder set on the clause takes priority: it is built now, and otherwise the
        /// stored value is used. With an origin, that result is wrapped by Option.New and passed to
        /// Copy, so the origin's clause is always replaced by the builder's state and never kept.
        /// Without an origin, GetMissingMemberException converts an ArgumentNullException raised
        /// for a missing member.
        /// </summary>
        protected override TSqlXMLCompression BuildImpl() {
            if (Origin != null)
                return Origin.Copy(
                    onOff: onOff,
                    onPartitions: Option.New<TSqlOnPartitions>((onPartitions.Builder as IBuilder<TSqlOnPartitions>)?.Build() ?? onPartitions.Value),
                    trackerTokenSource: CopyTrackerToken);
            try {
                return TSqlEmit.Instance.XMLCompression(
                    onOff,
                    (onPartitions.Builder as IBuilder<TSqlOnPartitions>)?.Build() ?? onPartitions.Value,
                    comments: Comments);
            } catch (System.ArgumentNullException e) {
                throw GetMissingMemberException(e);
            }
        }
    }
}
}
