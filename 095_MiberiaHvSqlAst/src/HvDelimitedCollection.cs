/*
 * Defines the AST node HvDelimitedCollection, a row-format delimited option whose children are the
 * Collection and Items keywords plus the Body held by the base class. Nodes are created through
 * HvEmit, copied with Copy, rebuilt child by child in Replace and walked slot by slot through
 * GetSlot. The nested Serializer writes and reads the children in slot order. The nested Builder
 * edits only Body and either copies an origin node or asks HvEmit for a new one. The internal
 * constructors reject null members before the base constructor runs, while the protected filler
 * overload stores them unchecked.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Hv.Sql.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Hv.Sql.Ast
{
    #region Nodes
    /// <summary>
    /// Three required children in slot order: Collection, Items and the inherited Body.
    /// </summary>
    public class HvDelimitedCollection : HvRowFormatDelimitedOption
    {
        /// <summary>
        /// These ordering attributes put Collection first and Items after it, matching slots 0 and
        /// 1 in GetSlot.
        /// </summary>
        [First]
        public readonly HvKeyword Collection;
        [After("Collection")]
        public readonly HvKeyword Items;

        #region Auto generated code. Do not change!

        public const string NodeName = "DelimitedCollection"; 

        /// <summary>
        /// MemberValidation runs inside the constructor-chain argument list, so a null member
        /// throws before the base constructor stores Body. It returns true whenever it returns, so
        /// collection is passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvDelimitedCollection(HvKeyword collection, HvKeyword items, HvDelimitedOptionBody body) 
            : this(
                    MemberValidation(collection, items, body) ? collection : default,
                    items,
                    body, 
                    0)
        { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(HvKeyword collection, HvKeyword items, HvDelimitedOptionBody body)
        {
            // Checks Collection, then Items, then Body, and names only the first null one. For
            // example, a non-null collection with items and body both null throws with ParamName
            // "Items".
            var memberName = (collection is null ? "Collection" : (items is null ? "Items" : (body is null ? "Body" : null)));
            if (memberName is not null)
                throw new ArgumentNullException(memberName, "HvDelimitedCollection must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the members without null checks. The trailing int only selects this overload, and
        /// Serializer.CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvDelimitedCollection(HvKeyword collection, HvKeyword items, HvDelimitedOptionBody body, int __filler) 
            : 
            base (body, 0)
        {
            Collection = collection;
            Items = items;
        }

        /// <summary>
        /// Runs the same null check as the first constructor and also passes the source location on
        /// to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvDelimitedCollection(HvKeyword collection, HvKeyword items, HvDelimitedOptionBody body, ref LocationInfo locationInfo) 
            : this(
                    ref locationInfo, 
                MemberValidation(collection, items, body) ? collection : default,
                    items, 
                    body)
        { }

        [ExcludeFromCodeCoverage]
        protected HvDelimitedCollection(ref LocationInfo locationInfo, HvKeyword collection, HvKeyword items, HvDelimitedOptionBody body) 
            : 
            base (ref locationInfo, body)
        {
            Collection = collection;
            Items = items;
        }

        [ExcludeFromCodeCoverage]
        protected HvDelimitedCollection(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }
        
        [ExcludeFromCodeCoverage]
        protected internal HvDelimitedCollection(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Creates an error node at a location. NodeFactory uses this overload and the text
        /// overload for CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvDelimitedCollection(ref LocationInfo locationInfo) : base(ref locationInfo, isError : true) { }

        [ExcludeFromCodeCoverage]
        protected HvDelimitedCollection(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType 
        {
            get { return HvConstants.DelimitedCollection; }
        }

        /// <summary>
        /// Slot indexes 0, 1 and 2 map to Collection, Items and Body. Any other index throws, so
        /// callers must stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Collection);
                case 1: return slot.Fill(Items);
                case 2: return slot.Fill(Body);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Filled on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key for this node type.
        /// </summary>
        const long uniqueKey = 639276723729429863L;

        [ExcludeFromCodeCoverage]
        public static Factory<HvDelimitedCollection, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Passes a null body to Copy, so the copy keeps this node's Body and is tracked with
        /// trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override HvRowFormatDelimitedOption CopyRowFormatDelimitedOption(HvDefinedTerminatedKeyword definedTerminated, HvAsByKeyword asOrBy, SqlLiteralExpr @char, ICopyTrackerTokenSource trackerTokenSource) { return Copy(null, trackerTokenSource); }

        /// <summary>
        /// Collection and Items always come from this node. Body is replaced only when a non-null
        /// body is passed. The new node from HvEmit is registered through TrackCopy before it is
        /// returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvDelimitedCollection Copy(HvDelimitedOptionBody body = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = HvEmit.Instance.CreateDelimitedCollection(
                Collection,
                Items,
                body ?? Body
                );
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Applies the replacer to each child in slot order and builds a fresh node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateDelimitedCollection(
                ctx.Apply(Collection),
                ctx.Apply(Items),
                ctx.Apply(Body)
                );

        }
        #endregion
        
        /// <summary>
        /// Supplies error nodes and builders for the static Factory. CreateBuilder seeds the
        /// Builder with the given node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : 
            Factory<HvDelimitedCollection, Builder>
        {
            protected override HvDelimitedCollection CreateErrorNode(ref LocationInfo location) { return new HvDelimitedCollection(ref location); }

            protected override HvDelimitedCollection CreateErrorNode(Sequence<PlainAtom> text) { return new HvDelimitedCollection(text); }

            public override Builder CreateBuilder(HvDelimitedCollection node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// The Export attribute lets MEF composition find this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<HvDelimitedCollection>
        {

            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the children in the order Collection, Items, Body. CreateObject reads them
            /// back in the same order, so both methods must change together.
            /// </summary>
            protected override void WriteChildren(HvDelimitedCollection node, SerializerContext ctx)
            {
                ctx.Write(node.Collection);
                ctx.Write(node.Items);
                ctx.Write(node.Body);
            }

            /// <summary>
            /// Goes through the unchecked filler constructor, so null children read from the stream
            /// are not rejected here.
            /// </summary>
            protected override HvDelimitedCollection CreateObject(SerializerContext ctx) { return new HvDelimitedCollection((HvKeyword)ctx.Read(), (HvKeyword)ctx.Read(), (HvDelimitedOptionBody)ctx.Read(), 0); }
        }

        /// <summary>
        /// Body is the only editable member. Collection and Items have no builder members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvDelimitedCollection>
        {
            #region MembersDeclaration
            BaseBuilder.Member<HvDelimitedOptionBody> body;
            #endregion

            #region Constructor
            public Builder(HvDelimitedCollection origin = null)
                : base(origin)
            {
                // With an origin, Body is seeded from it, and BuildImpl later copies that origin
                // instead of creating a new node.
                if (origin is not null)
                {
                    body.Value = origin.Body;
                }
            }

            #endregion

            public override int TypeId { get { return HvConstants.DelimitedCollection; } }


            #region members

            /// <summary>
            /// Body can't be set to null through this setter.
            /// </summary>
            public HvDelimitedOptionBody Body { get { return body.Value; }
                set { body.SetValue(value ??
                        throw new ArgumentNullException(nameof(value), "Body value can't be null."), this); }
            }

            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : HvDelimitedOptionBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref body); }

            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : HvDelimitedOptionBody
            { body.SetBuilder(builder, this); }


            /// <summary>
            /// The proxy reaches the body member by reference, so changes made through it land in
            /// this builder.
            /// </summary>
            public MemberProxy<HvDelimitedOptionBody> GetBodySlot() { return CreateMemberProxy(this, static builder => ref builder.body); }
            #endregion
            
            /// <summary>
            /// With an origin, the result copies it, keeping its keywords and taking this builder's
            /// body. Otherwise HvEmit builds a node from body and Comments. Any
            /// ArgumentNullException from that call is rethrown as the base builder's
            /// missing-member exception.
            /// </summary>
            protected override HvDelimitedCollection BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(body.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return HvEmit.Instance.DelimitedCollection(
                        body.GetValue(),
                        Comments
                        );
                }
                catch (ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
    #endregion

}
