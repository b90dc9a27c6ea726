/*
 * Defines the AST node HvDelimitedFields, a row-format delimited option made of a required Fields
 * keyword, the Body kept by the base class and an optional Escaped part. Construction, copying,
 * replacement, slot walking and serialization follow the same child order: Fields, Body, Escaped.
 * Escaped is an Option, so it is left out of null validation. It also fills slots and serializes
 * through its own Option methods. The nested Builder holds Body and Escaped, each as a value or a
 * nested builder, and builds either a copy of an origin node or a new node through HvEmit.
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
    public class HvDelimitedFields : HvRowFormatDelimitedOption
    {
        [First]
        public readonly HvKeyword Fields;
        /// <summary>
        /// Escaped follows the inherited Body, matching slot 2 in GetSlot.
        /// </summary>
        [After("Body")]
        public readonly Option<HvEscaped> Escaped;

        #region Auto generated code. Do not change!

        public const string NodeName = "DelimitedFields"; 

        [ExcludeFromCodeCoverage]
        internal HvDelimitedFields(HvKeyword fields, HvDelimitedOptionBody body, Option<HvEscaped> escaped) 
            : this(
                    MemberValidation(fields, body) ? fields : default,
                    body,
                    escaped, 
                    0)
        { }

        /// <summary>
        /// Only Fields and Body are checked. Escaped is an Option and may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(HvKeyword fields, HvDelimitedOptionBody body)
        {
            // For example, a null fields gives "Fields" whatever body is. A non-null fields with a
            // null body gives "Body".
            var memberName = (fields is null ? "Fields" : (body is null ? "Body" : null));
            if (memberName is not null)
                throw new ArgumentNullException(memberName, "HvDelimitedFields must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked overload selected by the trailing int, used by Serializer.CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvDelimitedFields(HvKeyword fields, HvDelimitedOptionBody body, Option<HvEscaped> escaped, int __filler) 
            : 
            base (body, 0)
        {
            Fields = fields;
            Escaped = escaped;
        }

        /// <summary>
        /// Validates like the first constructor and also records the source location through the
        /// base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvDelimitedFields(HvKeyword fields, HvDelimitedOptionBody body, Option<HvEscaped> escaped, ref LocationInfo locationInfo) 
            : this(
                    ref locationInfo, 
                MemberValidation(fields, body) ? fields : default,
                    body, 
                    escaped)
        { }

        [ExcludeFromCodeCoverage]
        protected HvDelimitedFields(ref LocationInfo locationInfo, HvKeyword fields, HvDelimitedOptionBody body, Option<HvEscaped> escaped) 
            : 
            base (ref locationInfo, body)
        {
            Fields = fields;
            Escaped = escaped;
        }

        [ExcludeFromCodeCoverage]
        protected HvDelimitedFields(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }
        
        [ExcludeFromCodeCoverage]
        protected internal HvDelimitedFields(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error-node constructor used by NodeFactory.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvDelimitedFields(ref LocationInfo locationInfo) : base(ref locationInfo, isError : true) { }

        [ExcludeFromCodeCoverage]
        protected HvDelimitedFields(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType 
        {
            get { return HvConstants.DelimitedFields; }
        }

        /// <summary>
        /// Indexes 0 to 2 map to Fields, Body and Escaped. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Fields);
                case 1: return slot.Fill(Body);
                // The Option fills the slot itself, so an empty Escaped is handled by
                // Option<HvEscaped>.Fill and not by slot.Fill.
                case 2: return Escaped.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key for this node type.
        /// </summary>
        const long uniqueKey = 639276723729432893L;

        [ExcludeFromCodeCoverage]
        public static Factory<HvDelimitedFields, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Passes null for both body and escaped, so the copy keeps this node's Body and Escaped
        /// and is tracked with the given source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override HvRowFormatDelimitedOption CopyRowFormatDelimitedOption(HvDefinedTerminatedKeyword definedTerminated, HvAsByKeyword asOrBy, SqlLiteralExpr @char, ICopyTrackerTokenSource trackerTokenSource)
        {
            ICopyTrackerTokenSource copyTrackerToken = trackerTokenSource;
            return Copy(null, null, copyTrackerToken);
        }

        /// <summary>
        /// A null escaped argument keeps the current Escaped. Any supplied Option, even one with no
        /// value, replaces it, so Copy(escaped: an empty Option) drops Escaped. Fields always comes
        /// from this node, and Body is replaced only when non-null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvDelimitedFields Copy(HvDelimitedOptionBody body = default, Option<HvEscaped>? escaped = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = HvEmit.Instance.CreateDelimitedFields(
                Fields,
                body ?? Body,
                escaped is null ? Escaped : escaped.Value
                );
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Applies the replacer to Fields, Body and the Option-wrapped Escaped, then builds a fresh
        /// node in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateDelimitedFields(
                ctx.Apply(Fields),
                ctx.Apply(Body),
                ctx.Apply(Escaped)
                );

        }
        #endregion
        
        /// <summary>
        /// Supplies error nodes and builders for the static Factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : 
            Factory<HvDelimitedFields, Builder>
        {
            protected override HvDelimitedFields CreateErrorNode(ref LocationInfo location) { return new HvDelimitedFields(ref location); }

            protected override HvDelimitedFields CreateErrorNode(Sequence<PlainAtom> text) { return new HvDelimitedFields(text); }

            public override Builder CreateBuilder(HvDelimitedFields node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<HvDelimitedFields>
        {

            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Escaped writes itself through Option.Serialize, so it has a matching
            /// Option&lt;HvEscaped&gt;.Read in the same position in CreateObject.
            /// </summary>
            protected override void WriteChildren(HvDelimitedFields node, SerializerContext ctx)
            {
                ctx.Write(node.Fields);
                ctx.Write(node.Body);
                node.Escaped.Serialize(ctx);
            }

            /// <summary>
            /// Reads in write order and uses the unchecked filler constructor, so nulls from the
            /// stream are not rejected here.
            /// </summary>
            protected override HvDelimitedFields CreateObject(SerializerContext ctx) { return new HvDelimitedFields((HvKeyword)ctx.Read(), (HvDelimitedOptionBody)ctx.Read(), Option<HvEscaped>.Read(ctx), 0); }
        }

        /// <summary>
        /// Fields is not a builder member. Only Body and Escaped can be edited.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvDelimitedFields>
        {
            #region MembersDeclaration
            /// <summary>
            /// Each member holds either a direct value or a nested builder set through
            /// Set...Builder.
            /// </summary>
            BaseBuilder.Member<HvDelimitedOptionBody> body;
            BaseBuilder.Member<HvEscaped> escaped;
            #endregion

            #region Constructor
            public Builder(HvDelimitedFields origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    body.Value = origin.Body;
                    // Escaped is seeded only when the origin has one, so it stays unset for an
                    // origin without Escaped.
                    if (origin.Escaped.HasValue) escaped.Value = origin.Escaped.Value;
                }
            }

            #endregion

            public override int TypeId { get { return HvConstants.DelimitedFields; } }


            #region members

            /// <summary>
            /// Null is rejected here, unlike the Escaped setter, which accepts null.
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
            /// The proxy reaches the body member by reference, so edits through it change this
            /// builder.
            /// </summary>
            public MemberProxy<HvDelimitedOptionBody> GetBodySlot() { return CreateMemberProxy(this, static builder => ref builder.body); }
            /// <summary>
            /// Accepts null, since Escaped is optional on the node.
            /// </summary>
            public HvEscaped Escaped { get { return escaped.Value;}
                set { escaped.SetValue(value, this); }
            }

            public TBuilder GetEscapedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : HvEscaped
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref escaped); }

            public void SetEscapedBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : HvEscaped
            { escaped.SetBuilder(builder, this); }


            public MemberProxy<HvEscaped> GetEscapedSlot() { return CreateMemberProxy(this, static builder => ref builder.escaped); }
            #endregion
            
            /// <summary>
            /// Escaped comes from the nested builder's Build() when a builder was set, and
            /// otherwise from the stored value. On the origin path that value is wrapped with
            /// Option.New and passed to Copy, so it replaces the origin's Escaped.
            /// </summary>
            protected override HvDelimitedFields BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(body.GetValue(), Option.New(((IBuilder<HvEscaped>)(escaped.Builder))?.Build() ?? escaped.Value), CopyTrackerToken);
                }
                // Any ArgumentNullException from HvEmit, such as one for a missing body, is
                // rethrown as the base builder's missing-member exception.
                try
                {
                    return HvEmit.Instance.DelimitedFields(
                        body.GetValue(),
                        ((IBuilder<HvEscaped>)(escaped.Builder))?.Build() ?? escaped.Value,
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
