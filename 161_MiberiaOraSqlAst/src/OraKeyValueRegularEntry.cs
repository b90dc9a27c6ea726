using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;


namespace Miberia.Ora.Sql.Ast
{    
    /// <summary>
    /// Represents an OraKeyValueRegularEntry node
    /// </summary>
    /// <remarks>
    /// <para>
    ///   <em>These classes should not be used in code. Use only the abstract ones.</em>
    /// </para>
    /// </remarks>
    public class OraKeyValueRegularEntry : OraCompound
            , IOraRegularEntry
                                    {
        #region [XML] @@@ Constants
        /// <summary>
        /// The name for this class in the rule set xml file.
        /// </summary>
        public const string NodeName = "KeyValueRegularEntry";
        #endregion

        #region Slots
        /// <summary>
        /// Optional keyword slot. It stays empty when the entry is written without the keyword.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<SqlKeyword> Key;
        /// <summary>
        /// <see cref="SqlExpr"/>. 
        /// </summary>
        public readonly SqlExpr KeyExpr;
        /// <summary>
        /// The keyword between key and value. The builder requires it when there is no origin.
        /// </summary>
        public readonly OraValueOrIsKeyword Value;
        /// <summary>
        /// <see cref="SqlExpr"/>. 
        /// </summary>
        public readonly SqlExpr ValueExpr;
        #endregion

        #region Constructor

        /// <summary>
        /// These accessors return the key and value expressions, not the keyword slots named Key
        /// and Value.
        /// </summary>
        public SqlExpr GetKey() => KeyExpr;
        public SqlExpr GetValue() => ValueExpr;

        /// <summary>
        /// Key is not checked because it is optional. The other three must be non-null, and the
        /// first null found, in the order KeyExpr, Value, ValueExpr, is the one reported.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr keyExpr,OraValueOrIsKeyword value,SqlExpr valueExpr) {
            var param = null == keyExpr ? "KeyExpr" : null == value ? "Value" : null == valueExpr ? "ValueExpr" : default;
            if(param != default(string))
                throw new ArgumentNullException(param,"OraKeyValueRegularEntry must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The filler parameter only keeps the signatures apart. This constructor does no
        /// validation, and the serializer depends on that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraKeyValueRegularEntry(Zenletia.Common.AST.Option<SqlKeyword> key, SqlExpr keyExpr, OraValueOrIsKeyword value, SqlExpr valueExpr) : this(key, keyExpr, value, valueExpr, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraKeyValueRegularEntry(Zenletia.Common.AST.Option<SqlKeyword> key, SqlExpr keyExpr, OraValueOrIsKeyword value, SqlExpr valueExpr, ref LocationInfo locationInfo) : this(ref locationInfo, key, keyExpr, value, valueExpr) { }

        [ExcludeFromCodeCoverage]
        protected OraKeyValueRegularEntry(Zenletia.Common.AST.Option<SqlKeyword> key,SqlExpr keyExpr,OraValueOrIsKeyword value,SqlExpr valueExpr,int __filler) : base(0) {
            
            this.Key = key;
            this.KeyExpr = keyExpr;
            this.Value = value;
            this.ValueExpr = valueExpr;
        }
        #endregion
                /// <summary>
                /// Assigns the slots with no null check. Callers must validate first.
                /// </summary>
                [ExcludeFromCodeCoverage]
        
        protected OraKeyValueRegularEntry(ref LocationInfo locationInfo,Zenletia.Common.AST.Option<SqlKeyword> key,SqlExpr keyExpr,OraValueOrIsKeyword value,SqlExpr valueExpr) : base(ref locationInfo, false) {
            this.Key = key;
            this.KeyExpr = keyExpr;
            this.Value = value;
            this.ValueExpr = valueExpr;
        }
        #region Error constructor
        /// <summary>
        /// An error node leaves every slot unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraKeyValueRegularEntry(ref LocationInfo locationInfo,bool isError) : base(ref locationInfo,isError) {
        }
        #endregion
        /// <summary>
        /// Initializes an instance of <see cref="OraKeyValueRegularEntry"/> for representing an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraKeyValueRegularEntry(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal OraKeyValueRegularEntry(ref LocationInfo locationInfo) : base(ref locationInfo, true){ }
        [ExcludeFromCodeCoverage]
        protected OraKeyValueRegularEntry(PlainAtom node) : base(node) {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.KeyValueRegularEntry;

        #region Slot access methods
/// <summary>
/// The slot order Key, KeyExpr, Value, ValueExpr must stay in step with SlotCount and the
/// serializer.
/// </summary>
[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot){
            switch(index){
                // The optional slot fills itself, so an empty Key still takes up index 0.
                case 0: return Key.Fill(ref slot);
                case 1: return slot.Fill(KeyExpr);
                case 2: return slot.Fill(Value);
                case 3: return slot.Fill(ValueExpr);
            } 
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        #endregion
        #region Factory and Builder
        /// <summary>
        /// Created lazily on first access without a lock.
        /// </summary>
        private static NodeFactory factory;
        /// <summary> returns the factory instance for this node </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraKeyValueRegularEntry, Builder> Factory => factory 
                        ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraKeyValueRegularEntry, Builder> {
            protected override OraKeyValueRegularEntry CreateErrorNode(ref LocationInfo location) 
                    => new OraKeyValueRegularEntry(ref location);
            
            protected override OraKeyValueRegularEntry CreateErrorNode(Sequence<PlainAtom> text) 
                    => new OraKeyValueRegularEntry(text);

            public override Builder CreateBuilder(OraKeyValueRegularEntry node) 
                    => new Builder(node);
        }
        /// <summary>
        /// Declares a common API for building <see cref="OraKeyValueRegularEntry"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraKeyValueRegularEntry> {
            /// <summary>
            /// Instantiate a new Builder for an OraKeyValueRegularEntry node.
            /// </summary>
            public Builder(OraKeyValueRegularEntry origin = null) : base(origin) {
                // The builder stores Key only as a flag. Presence is kept as true, and absence
                // leaves key null, which Copy reads as "unchanged".
                if(origin != null) {
                    if(origin.Key.HasValue)
                        key = new bool?(origin.Key.HasValue);
                    // The origin values are placed directly into the members, so copying them over
                    // does not count as a modification.
                    keyExpr.Value = origin.KeyExpr;
                    value = origin.Value;
                    valueExpr.Value = origin.ValueExpr;
                }
            }
            public override int TypeId => OraConstants.KeyValueRegularEntry;

            /// <summary>
            /// Holds three states. True adds the keyword, false removes it, and null keeps the
            /// origin's setting. With no origin, null passes straight on to the emitter.
            /// </summary>
            bool? key;
            public bool? Key {
                get => key;
                set {
                    key = value;
                    SetModified();
                }
            }
            private BaseBuilder.Member<SqlExpr> keyExpr;
            /// <summary> gets or sets an instance of <see cref="SqlExpr"/>.</summary>
            public SqlExpr KeyExpr {
                get => keyExpr.Value;
                set {
                    // Null is rejected even when an origin exists, unlike Value, so KeyExpr can
                    // never be cleared.
                    keyExpr.SetValue(value ?? throw new ArgumentNullException("value", "KeyExpr value can't be null."),this);
                }
            }
            /// <summary>
            /// Retrieves a child builder of the current set to its corresponding builder, if the slot was null instantiates a new one.
            /// The builder instance is obtained by using an instance of a <see cref="IBuilderFactory{TNode, TBuilder}"/>.
            /// </summary>
            public TBuilder GetKeyExprBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                        where TNode : SqlExpr 
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
                        => GetBuilder(factory, ref keyExpr);
            /// <summary>
            /// Sets the slot KeyExpr to the origin of the provided <paramref name="builder"/>,
            /// or to that builder to if it represents a new node.
            ///</summary>
            public void SetKeyExprBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : SqlExpr
                        => keyExpr.SetBuilder(builder, this);
            /// <summary>
            /// Returns a slot as a proxy for values that are not <see cref="IBuilder{TBase,TNode}"/>,
            /// so that they can be mutated uniformly from methods such as <see cref="PlumbAs{TBuilder}(TBuilder, MemberProxy{TNode})"/>.
            ///</summary>
            public Zenletia.Common.AST.MemberProxy<SqlExpr> GetKeyExprSlot()
                        => CreateMemberProxy<Builder, SqlExpr>(this, b => ref b.keyExpr);

            OraValueOrIsKeyword value;
            /// <summary> gets or sets an instance of <see cref="OraValueOrIsKeyword"/>.</summary>
            public OraValueOrIsKeyword Value {
                get => value;
                set {
                    // Null is allowed only when there is an origin. It then means "keep the
                    // origin's keyword".
                    if(Origin == null && value == null) {
                        throw new ArgumentNullException("value", "Value value can't be null.");
                    }
                    this.value = value;
                    SetModified();
                }
            }
            private BaseBuilder.Member<SqlExpr> valueExpr;
            /// <summary> gets or sets an instance of <see cref="SqlExpr"/>.</summary>
            public SqlExpr ValueExpr {
                get => valueExpr.Value;
                set {
                    valueExpr.SetValue(value ?? throw new ArgumentNullException("value", "ValueExpr value can't be null."),this);
                }
            }
            /// <summary>
            /// Retrieves a child builder of the current set to its corresponding builder, if the slot was null instantiates a new one.
            /// The builder instance is obtained by using an instance of a <see cref="IBuilderFactory{TNode, TBuilder}"/>.
            /// </summary>
            public TBuilder GetValueExprBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                        where TNode : SqlExpr 
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
                        => GetBuilder(factory, ref valueExpr);
            /// <summary>
            /// Sets the slot ValueExpr to the origin of the provided <paramref name="builder"/>,
            /// or to that builder to if it represents a new node.
            ///</summary>
            public void SetValueExprBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : SqlExpr
                        => valueExpr.SetBuilder(builder, this);
            /// <summary>
            /// Returns a slot as a proxy for values that are not <see cref="IBuilder{TBase,TNode}"/>,
            /// so that they can be mutated uniformly from methods such as <see cref="PlumbAs{TBuilder}(TBuilder, MemberProxy{TNode})"/>.
            ///</summary>
            public Zenletia.Common.AST.MemberProxy<SqlExpr> GetValueExprSlot()
                        => CreateMemberProxy<Builder, SqlExpr>(this, b => ref b.valueExpr);
            
            
            /// <summary>
            /// GetValue resolves child builders into nodes before the copy or the emit.
            /// </summary>
            protected override OraKeyValueRegularEntry BuildImpl() {
                if (Origin != null)
                    return Origin.Copy(key,keyExpr.GetValue(),value,valueExpr.GetValue(),CopyTrackerToken);
                try {
                    // The emitter takes the arguments in a different order from Copy: key
                    // expression, keyword, value expression, then the optional Key flag.
                    return OraEmit.Instance.KeyValueRegularEntry(keyExpr.GetValue(),value,valueExpr.GetValue(),key,Comments);
                } catch (ArgumentNullException e) {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
        #region Serializer
        /// <summary>
        /// Serializer for the nodes of type <see cref="OraKeyValueRegularEntry"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraKeyValueRegularEntry> {
            /// <summary>
            /// Identifies this node type in serialized data, so it must stay fixed for stored data
            /// to load.
            /// </summary>
            private const long uniqueKey = 639276723779754142L;
            public override long Key => uniqueKey;

            /// <summary>
            /// Option handles its own presence marker. The write order must match the reads in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(OraKeyValueRegularEntry node, SerializerContext ctx) {
                node.Key.Serialize(ctx);
                ctx.Write(node.KeyExpr);
                ctx.Write(node.Value);
                ctx.Write(node.ValueExpr);
            }
            
            protected override OraKeyValueRegularEntry CreateObject(SerializerContext ctx) => new OraKeyValueRegularEntry(
                                        Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx),(SqlExpr)ctx.Read(),(OraValueOrIsKeyword)ctx.Read(),(SqlExpr)ctx.Read(), 0);
        }
        #endregion
        /// <summary> Create a shallow copy of this instance. </summary>

        [ExcludeFromCodeCoverage]        
        public OraKeyValueRegularEntry Copy(bool? key = null,SqlExpr keyExpr = null,OraValueOrIsKeyword value = null,SqlExpr valueExpr = null,ICopyTrackerTokenSource trackerTokenSource=null) {
            
            // If key is true, the Key keyword is inserted. If it is false, the slot is emptied. If
            // it is null, the existing Option is kept. For example, Copy(key: false) on "KEY 'a'
            // VALUE x" gives "'a' VALUE x".
            var result = OraEmit.Instance.CreateKeyValueRegularEntry(key is bool _key ? _key ? (Zenletia.Common.AST.Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Key : Zenletia.Common.AST.Option.Empty : this.Key, keyExpr??this.KeyExpr,value??this.Value,valueExpr??this.ValueExpr);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each slot, including the optional Key, goes through the replacer, and a new node is
        /// always emitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateKeyValueRegularEntry(
                ctx.Apply(this.Key),
                ctx.Apply(this.KeyExpr),
                ctx.Apply(this.Value),
                ctx.Apply(this.ValueExpr)
            );
        }

    }    
}
