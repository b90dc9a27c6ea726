/*
 * Models the MAP KEYS option of a delimited row format as an immutable syntax node: two keyword
 * tokens, Map and Keys, plus the option body kept by the base class. The internal constructors
 * reject any null member before chaining to protected constructors that only assign; the
 * serializer and the error paths bypass that check. Children are ordered Map, Keys, Body, and
 * GetSlot, the serializer and Replace all depend on that order. New nodes are produced by the
 * shared HvEmit instance, either by copying or replacing an existing node or through the nested
 * Builder, in which only the body is editable.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;


namespace Miberia.Hv.Sql.Ast
{
    public class HvDelimitedMapKeys : HvRowFormatDelimitedOption
    {
        
        /// <summary>
        /// First child in the compound ordering. It is assigned only by the member constructors and
        /// is null on error nodes.
        /// </summary>
        [Compound.First()]
        public readonly SqlKeyword Map;
        /// <summary>
        /// Declared to follow Map in child order. Like Map, it is left null by the error
        /// constructors.
        /// </summary>
        [Compound.After("Map")]
        public readonly SqlKeyword Keys;
        public const string NodeName = "DelimitedMapKeys";
        /// <summary>
        /// Built lazily by the Factory getter and then reused.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Serves as the serializer Key that distinguishes this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723729437412L;
        
        /// <summary>
        /// Validates all three members, then chains to the assigning constructor. The check is
        /// written as a conditional argument because a constructor initializer cannot hold
        /// statements.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal HvDelimitedMapKeys(SqlKeyword map, SqlKeyword keys, HvDelimitedOptionBody body) : 
                this(MemberValidation(map, keys, body) ? map : null, keys, body, 0)
        {
        }
        
        /// <summary>
        /// Tests Map, then Keys, then Body, and names only the first null one. For example, a
        /// present map with null keys and null body throws naming Keys. It returns true or throws,
        /// never false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlKeyword map, SqlKeyword keys, HvDelimitedOptionBody body)
        {
            string name = null;
            if ((map == null))
            {
                name = "Map";
            }
            else
            {
                if ((keys == null))
                {
                    name = "Keys";
                }
                else
                {
                    if ((body == null))
                    {
                        name = "Body";
                    }
                }
            }
            if ((name != null))
            {
                throw new ArgumentNullException(name, "HvDelimitedMapKeys must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores the members with no check. The int argument only separates this signature from
        /// the validating constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected HvDelimitedMapKeys(SqlKeyword map, SqlKeyword keys, HvDelimitedOptionBody body, int __filler) : 
                base(body, 0)
        {
            Map = map;
            Keys = keys;
        }
        
        /// <summary>
        /// Performs the same validation as the validating constructor above and forwards the source
        /// location to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal HvDelimitedMapKeys(SqlKeyword map, SqlKeyword keys, HvDelimitedOptionBody body, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(map, keys, body) ? map : null, keys, body)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected HvDelimitedMapKeys(ref LocationInfo locationInfo, SqlKeyword map, SqlKeyword keys, HvDelimitedOptionBody body) : 
                base(ref locationInfo, body)
        {
            Map = map;
            Keys = keys;
        }
        
        /// <summary>
        /// Error node holding a location and the given error flag; the keyword members remain null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected HvDelimitedMapKeys(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node formed from raw text atoms; the keyword members are not set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal HvDelimitedMapKeys(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Always marks the node as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal HvDelimitedMapKeys(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected HvDelimitedMapKeys(PlainAtom node) : 
                base(node)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return HvConstants.DelimitedMapKeys;
            }
        }
        
        /// <summary>
        /// Slot 0 is Map, 1 is Keys and 2 is Body, which agrees with SlotCount of 3. Any other
        /// index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(Map);
            }
            if ((index == 1))
            {
                return slot.Fill(Keys);
            }
            if ((index == 2))
            {
                return slot.Fill(Body);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        
        /// <summary>
        /// Returns the single NodeFactory for this type, created on first access.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Factory<HvDelimitedMapKeys, Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// Delegates to Copy with a null body, which keeps Map, Keys and Body as they are.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override HvRowFormatDelimitedOption CopyRowFormatDelimitedOption(HvDefinedTerminatedKeyword definedTerminated, HvAsByKeyword asOrBy, Miberia.AnsiSql.AST.SqlLiteralExpr @char, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(null, trackerTokenSource);
        }
        
        /// <summary>
        /// A null body keeps the existing one. Map and Keys are always taken from this node. The
        /// copy comes from HvEmit and is registered through TrackCopy with the optional token
        /// source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public HvDelimitedMapKeys Copy(HvDelimitedOptionBody body = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = HvEmit.Instance.CreateDelimitedMapKeys(Map, Keys, (body ?? Body));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        /// <summary>
        /// Rebuilds through HvEmit from the result of ctx.Apply on each child, in the order Map,
        /// Keys, Body.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateDelimitedMapKeys(ctx.Apply(Map), ctx.Apply(Keys), ctx.Apply(Body));
        }
        
        /// <summary>
        /// Creates error nodes from a location or from raw text, and creates builders starting from
        /// a given node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<HvDelimitedMapKeys, Builder>
        {
            
            protected override HvDelimitedMapKeys CreateErrorNode(ref LocationInfo location)
            {
                return new HvDelimitedMapKeys(ref location);
            }
            
            protected override HvDelimitedMapKeys CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvDelimitedMapKeys(text);
            }
            
            public override Builder CreateBuilder(HvDelimitedMapKeys node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Exported via MEF as an ISerializerDelegate so the serialization layer can locate it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<HvDelimitedMapKeys>
        {
            
            public override long Key
            {
                get
                {
                    return HvDelimitedMapKeys.uniqueKey;
                }
            }
            
            /// <summary>
            /// The order Map, Keys, Body must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(HvDelimitedMapKeys node, SerializerContext ctx)
            {
                ctx.Write(node.Map);
                ctx.Write(node.Keys);
                ctx.Write(node.Body);
            }
            
            protected override HvDelimitedMapKeys CreateObject(SerializerContext ctx)
            {
                // The three reads consume children in the written order. The assigning constructor
                // is used, so nulls from the stream pass through unchecked.
                return new HvDelimitedMapKeys(((SqlKeyword)(ctx.Read())), ((SqlKeyword)(ctx.Read())), ((HvDelimitedOptionBody)(ctx.Read())), 0);
            }
        }
        
        /// <summary>
        /// Only the body can be edited. When the builder starts from an origin, Map and Keys come
        /// from that origin via Copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<HvDelimitedMapKeys>
        {

            /// <summary>
            /// A static accessor shared by every builder, set on the first GetBodySlot call.
            /// </summary>
            private static MemberAccessor<HvDelimitedOptionBody, Builder> memberAccessor1;

            private Member<HvDelimitedOptionBody> body;
            
            /// <summary>
            /// With an origin, copies its body into the builder so that building without changes
            /// reproduces it.
            /// </summary>
            public Builder(HvDelimitedMapKeys origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.body.Value = origin.Body;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return HvConstants.DelimitedMapKeys;
                }
            }
            
            public HvDelimitedOptionBody Body
            {
                get
                {
                    return this.body.Value;
                }
                set
                {
                    // A null body is refused immediately rather than surfacing later in BuildImpl.
                    this.body.SetValue((value ?? throw new ArgumentNullException("value", "Body value can\'t be null.")), this);
                }
            }
            
            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvDelimitedOptionBody where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<HvDelimitedOptionBody, TNode, TBuilder>(factory, ref this.body);
            }
            
            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvDelimitedOptionBody
            {
                this.body.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Returns a proxy whose accessor goes through getBodySlot, which returns the body
            /// field by reference, so writes through the proxy change this builder.
            /// </summary>
            public MemberProxy<HvDelimitedOptionBody> GetBodySlot()
            {
                return CreateMemberProxy(this, Builder.memberAccessor1 ?? (Builder.memberAccessor1 = new MemberAccessor<HvDelimitedOptionBody, Builder>(getBodySlot)));
            }

            private static ref Member<HvDelimitedOptionBody> getBodySlot(Builder builder)
            {
                return ref builder.body;
            }
            
            /// <summary>
            /// With an origin, copies it using the builder's body. Without one, HvEmit creates the
            /// node from the body and the accumulated comments.
            /// </summary>
            protected override HvDelimitedMapKeys BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.body.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return HvEmit.Instance.DelimitedMapKeys(this.body.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null-member failure from HvEmit is turned into the framework's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
