/*
 * Defines an immutable syntax-tree node that pairs a required SqlName with an optional
 * SqlParameterList, along with the factory, serializer and builder that create, persist and edit
 * it. The internal constructors run MemberValidation before any field is stored, so a null name
 * throws ArgumentNullException; the protected overloads skip that check and serve deserialization
 * and error nodes. GetSlot exposes the children in a fixed order, name at index 0 and parameter
 * list at index 1, and the serializer writes and reads them in that same order. A Builder started
 * from an existing node finishes through Copy; a fresh Builder finishes through RSEmit.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

using static Miberia.RS.Sql.Ast.RSConstants;

namespace Miberia.RS.Sql.Ast
{
    public class RSNameAndParameters : RSCompound
    {
        public readonly SqlName Name;
        public readonly Option<SqlParameterList> ParameterList;

        public const string NodeName = "NameAndParameters"; // do not change, may be referenced by user code.
        
        [ExcludeFromCodeCoverage]
        internal RSNameAndParameters(SqlName name, Option<SqlParameterList> parameterList) : this(MemberValidation(name) ? name : null, parameterList, 0) { }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlName name)
        {
            {
                // Only Name is checked; ParameterList is an Option and is never validated here.
                string argName = name == null ? "Name" : null;
                if (argName != null) throw new ArgumentNullException(argName, "RSNameAndParameters must not contain null members.");
            }
            
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        protected RSNameAndParameters(SqlName name, Option<SqlParameterList> parameterList, int __filler) : base(0)
        {
            this.Name = name;
            this.ParameterList = parameterList;

        }
        [ExcludeFromCodeCoverage]
        internal RSNameAndParameters(SqlName name, Option<SqlParameterList> parameterList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name) ? name : null, parameterList) { }
        [ExcludeFromCodeCoverage]
        protected RSNameAndParameters(ref LocationInfo locationInfo, SqlName name, Option<SqlParameterList> parameterList) : base(ref locationInfo, false)
        {
            this.Name = name;
            this.ParameterList = parameterList;

        }
        [ExcludeFromCodeCoverage]
        protected RSNameAndParameters(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal RSNameAndParameters(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Error-node constructor called by NodeFactory.CreateErrorNode; it passes isError true and
        /// assigns neither field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSNameAndParameters(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected RSNameAndParameters(PlainAtom node) : base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.NameAndParameters; } }
        
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Name);
                case 1:
                    // Filling is delegated to the Option itself rather than to slot.Fill as for
                    // Name, since this member may hold no value.
                    return this.ParameterList.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        
        static NodeFactory factory = null;
        
        [ExcludeFromCodeCoverage]
        public static Factory<RSNameAndParameters, Builder> Factory
        {
            // Created lazily on first access and then cached in the static field.
            get { return factory != null ? factory : factory = new NodeFactory(); }
        }
        
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<RSNameAndParameters, Builder>
        {
            protected override RSNameAndParameters CreateErrorNode(ref LocationInfo location)
            {
                return new RSNameAndParameters(ref location);
            }

            protected override RSNameAndParameters CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSNameAndParameters(text);
            }

            public override Builder CreateBuilder(RSNameAndParameters node)
            {
                return new Builder(node);
            }
        }
        
        
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized output.
        /// </summary>
        const long uniqueKey = 639276723832990015L;
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSNameAndParameters>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes Name first and then ParameterList; CreateObject below must read them back in
            /// exactly this order.
            /// </summary>
            protected override void WriteChildren(RSNameAndParameters node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                node.ParameterList.Serialize(ctx);
            }

            protected override RSNameAndParameters CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating filler constructor, so a deserialized null name is
                // stored without the MemberValidation check.
                return new RSNameAndParameters((SqlName)ctx.Read(), Option<SqlParameterList>.Read(ctx), 0);
            }

        }
        

        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSNameAndParameters>
        {
            /// <summary>
            /// When seeded from a node, Name is always copied, but ParameterList is copied only if
            /// the Option holds a value, so the builder member stays empty otherwise.
            /// </summary>
            public Builder(RSNameAndParameters origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                    if(origin.ParameterList.HasValue)
                        this.parameterList.Value = origin.ParameterList.Value;
                }
            }
            public override int TypeId { get { return RSConstants.NameAndParameters; } }
            
            
            Member<SqlName> name;
            /// <summary>
            /// A null Name is rejected immediately with ArgumentNullException, because the node
            /// requires this member.
            /// </summary>
            public SqlName Name { get { return this.name.Value; } set { this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); } }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref this.name); }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { this.name.SetBuilder(builder, this); }
            public MemberProxy<SqlName> GetNameSlot() { return BaseBuilder.CreateMemberProxy(this, (Builder builder) => ref builder.name); }
            Member<SqlParameterList> parameterList;
            /// <summary>
            /// Unlike Name, this setter accepts null, since the parameter list is optional.
            /// </summary>
            public SqlParameterList ParameterList { get { return this.parameterList.Value; } set { this.parameterList.SetValue(value, this); } }
            public TBuilder GetParameterListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlParameterList where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref this.parameterList); }
            /// <summary>
            /// Convenience overload that obtains or creates the child builder through
            /// SqlParameterList's own factory.
            /// </summary>
            public SqlParameterList.Builder GetParameterListBuilder() { return GetParameterListBuilder(SqlParameterList.Factory); }
            public void SetParameterListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParameterList { this.parameterList.SetBuilder(builder, this); }
            public MemberProxy<SqlParameterList> GetParameterListSlot() { return BaseBuilder.CreateMemberProxy(this, (Builder builder) => ref builder.parameterList); }


            protected override RSNameAndParameters BuildImpl()
            {
                // A pending child builder's result takes precedence over the stored parameter list
                // value, and the new node comes from Copy so that it is tracked with
                // CopyTrackerToken.
                if (this.Origin != null)
                    return this.Origin.Copy(this.name.GetValue(), Option.New(this.parameterList.Builder?.Build() ?? parameterList.Value), this.CopyTrackerToken);
                // Without an origin the node is emitted fresh, and an ArgumentNullException caused
                // by a missing required member is rethrown through GetMissingMemberException.
                try { return RSEmit.Instance.NameAndParameters(this.name.GetValue(), this.parameterList.Builder?.Build() ?? parameterList.Value); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }

        }
        

        
        [ExcludeFromCodeCoverage]
        public RSNameAndParameters Copy(SqlName name = null, Option<SqlParameterList>? parameterList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means keep the current value; for example, Copy(parameterList: x)
            // keeps this.Name and replaces only the list. Because parameterList is a nullable
            // Option, an explicit Option with no value still replaces the list, whereas omitting
            // the argument keeps it.
            RSNameAndParameters newNode = RSEmit.Instance.CreateNameAndParameters((name != null) ? name : this.Name, parameterList != null ? parameterList.Value : this.ParameterList);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        
        
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from both children after passing each through the replacer
            // context, in slot order: Name, then ParameterList.
            return RSEmit.Instance.CreateNameAndParameters(ctx.Apply(this.Name), ctx.Apply(this.ParameterList));
        }
        
    }
}
