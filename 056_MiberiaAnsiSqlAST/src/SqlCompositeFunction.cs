/*
 * Models an SQL function call with a name expression, an argument list and a sequence of
 * post-function clauses, adding that third child to the base function-call node. Public
 * constructors validate that no member is null, the serializer rebuilds a node from its three
 * children read back in write order, and the nested Builder either copies an origin node or asks
 * SqlEmit.Instance to emit a new one. Generic tree code sees the children as slots 0 to 2, and
 * Copy and Replace both produce new nodes through SqlEmit.Instance instead of changing this one.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;

using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    [CategoryAttribute("Functions & Expressions", true, false)]
    public class SqlCompositeFunction : SqlFunctionExpr
    {
        /// <summary>
        /// Sits last among the children, matching slot 2 in GetSlot and the last position in
        /// WriteChildren and Replace.
        /// </summary>
        [After("ArgumentList")]
        public readonly Sequence<ISqlPostFunction> PostFunctions;

        public const string NodeName = "CompositeFunction";

        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Validation runs inside the this(...) argument list, so it happens before any base
        /// constructor; it either throws or returns true, so the ternary always passes name through
        /// unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlCompositeFunction(SqlExpr name, SqlArgumentList argumentList, Sequence<ISqlPostFunction> postFunctions)
            : this((MemberValidation(name, argumentList, postFunctions) ? name : null), argumentList, postFunctions, 0) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr name, SqlArgumentList argumentList, Sequence<ISqlPostFunction> postFunctions)
        {
            // Reports the first null member in the order Name, ArgumentList, PostFunctions; if
            // both name and postFunctions are null, the exception names "Name".
            string paramName = (null == name ? "Name" : (null == argumentList ? "ArgumentList" : (null == postFunctions ? "PostFunctions" : null)));

            if (null != paramName)
            {
                throw new System.ArgumentNullException(paramName, "SqlCompositeFunction must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Performs no null check; the trailing int only selects this overload, and the
        /// serializer's CreateObject builds nodes through it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCompositeFunction(SqlExpr name, SqlArgumentList argumentList, Sequence<ISqlPostFunction> postFunctions, int __filler)
            : base(name, argumentList, 0)
        {
            PostFunctions = postFunctions;

        }

        /// <summary>
        /// Same validation as the plain internal constructor, but it also records source location
        /// information for the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlCompositeFunction(SqlExpr name, SqlArgumentList argumentList, Sequence<ISqlPostFunction> postFunctions, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(name, argumentList, postFunctions) ? name : null), argumentList, postFunctions) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCompositeFunction(ref LocationInfo locationInfo, SqlExpr name, SqlArgumentList argumentList, Sequence<ISqlPostFunction> postFunctions)
            : base(ref locationInfo, name, argumentList)
        {
            PostFunctions = postFunctions;

        }

        /// <summary>
        /// Builds an error node at a location without any members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCompositeFunction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds an error node from raw text atoms; NodeFactory uses it for text-based error
        /// nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCompositeFunction(Sequence<PlainAtom> text)
          : base(text) { }

        /// <summary>
        /// Always passes true for the error flag, so this constructor only ever produces error
        /// nodes; NodeFactory uses it for location-based errors.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCompositeFunction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCompositeFunction(PlainAtom node)
          : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.CompositeFunction; }
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Name, 1 is ArgumentList and 2 is PostFunctions, filled through the
            // sequence's own Fill; any other index throws, and SlotCount must stay at 3 to match.
            switch (index)
            {
                case 0: return slot.Fill(Name);
                case 1: return slot.Fill(ArgumentList);
                case 2: return PostFunctions.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static public Factory<SqlCompositeFunction, Builder> Factory
        {
            get { return (null != factory ? factory : factory = new NodeFactory()); }
        }
        /// <summary>
        /// Lets copies made through the base function type keep this node's PostFunctions, because
        /// Copy falls back to the current sequence when none is given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SqlFunctionExpr CopyFunctionExpr(SqlExpr name, SqlArgumentList argumentList, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(name, argumentList, trackerTokenSource: trackerTokenSource);
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlCompositeFunction Copy(SqlExpr name = null, SqlArgumentList argumentList = null, Sequence<ISqlPostFunction> postFunctions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current member", so Copy cannot clear a member; for
            // example Copy(argumentList: x) returns a node with the same Name and PostFunctions
            // and the new arguments.
            SqlCompositeFunction result = SqlEmit.Instance.
                    CreateCompositeFunction(name ?? Name, argumentList ?? ArgumentList, postFunctions ?? PostFunctions);

            // Links the copy to trackerTokenSource before the copy is returned to the caller.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to each child in slot order and emits a fresh node from
            // the results.
            return SqlEmit.Instance.
      CreateCompositeFunction(ctx.Apply<SqlExpr>(Name), ctx.Apply<SqlArgumentList>(ArgumentList), ctx.Apply<ISqlPostFunction>(PostFunctions));
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCompositeFunction, Builder>
        {
            protected override SqlCompositeFunction CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCompositeFunction(ref location);
            }

            protected override SqlCompositeFunction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCompositeFunction(text);
            }

            /// <summary>
            /// Builders made by the factory start from the given node, so its current members are
            /// preloaded.
            /// </summary>
            public override Builder CreateBuilder(SqlCompositeFunction node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Returned as the serializer's Key, the value under which this node type is written and
        /// looked up.
        /// </summary>
        const long uniqueKey = 639276723485865662L;
        /// <summary>
        /// Exported as an ISerializerDelegate so that composition can discover this serializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCompositeFunction>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order here must match the read order in CreateObject: name, argument list,
            /// then the post-function sequence.
            /// </summary>
            protected override void WriteChildren(SqlCompositeFunction node, SerializerContext ctx)
            {
                ctx.Write<SqlExpr>(node.Name);
                ctx.Write<SqlArgumentList>(node.ArgumentList);
                node.PostFunctions.Serialize(ctx);
            }

            protected override SqlCompositeFunction CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments from left to right, so the three reads consume the
                // children in the same order WriteChildren wrote them.
                return new SqlCompositeFunction((SqlExpr)ctx.Read(), (SqlArgumentList)ctx.Read(), Sequence<ISqlPostFunction>.Read(ctx), 0);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCompositeFunction>
        {
            BaseBuilder.Member<SqlExpr> name;
            BaseBuilder.Member<SqlArgumentList> argumentList;
            Sequence<ISqlPostFunction> postFunctions;
            SequenceBuilder<ISqlPostFunction> postFunctionsBuilder;
            /// <summary>
            /// With an origin, the builder starts from that node's members; without one, every
            /// member starts unset until it is assigned.
            /// </summary>
            public Builder(SqlCompositeFunction origin = null)
                : base(origin)
            {
                if (null != origin)
                {
                    name.Value = origin.Name;
                    argumentList.Value = origin.ArgumentList;
                    // Held as a plain sequence; a sequence builder is made only when
                    // PostFunctionsBuilder is first read.
                    this.postFunctions = origin.PostFunctions;
                }
            }
            public override int TypeId
            {
                get { return SqlConstants.CompositeFunction; }
            }
            public SqlExpr Name
            {
                get { return name.Value; }
                // A null value is rejected by the throw expression before SetValue runs, so Name
                // cannot be cleared through this setter.
                set { name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this); }
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref name);
            }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                name.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetNameSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's own name
                // member rather than a copy of it.
                return CreateMemberProxy(this, b => ref b.name);
            }
            public SqlArgumentList ArgumentList
            {
                get { return argumentList.Value; }
                set { argumentList.SetValue(value ?? throw new System.ArgumentNullException("value", "ArgumentList value can't be null."), this); }
            }
            public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlArgumentList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlArgumentList, TNode, TBuilder>(factory, ref argumentList);
            }
            /// <summary>
            /// Convenience overload that uses the argument list's default factory and builder type.
            /// </summary>
            public SqlArgumentList.Builder GetArgumentListBuilder()
            {
                return GetArgumentListBuilder<SqlArgumentList, SqlArgumentList.Builder> (SqlArgumentList.Factory);
            }
            public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlArgumentList
            {
                argumentList.SetBuilder(builder, this);
            }
            public MemberProxy<SqlArgumentList> GetArgumentListSlot()
            {
                return CreateMemberProxy(this, b => ref b.argumentList);
            }
            public SequenceBuilder<ISqlPostFunction> PostFunctionsBuilder
            {
                // Created from the current postFunctions on first access; once it exists,
                // BuildImpl uses its output in place of the postFunctions field.
                get { return postFunctionsBuilder ?? (postFunctionsBuilder = CreateSequenceBuilder(postFunctions)); }
            }
            public Sequence<ISqlPostFunction> PostFunctions
            {
                get { return postFunctions; }
                set
                {
                    // Assigning a new sequence drops any existing sequence builder, so edits made
                    // through PostFunctionsBuilder before this point are lost and the new value is
                    // used.
                    postFunctions = value;
                    SetModified();
                    postFunctionsBuilder = null;
                }
            }

            protected override SqlCompositeFunction BuildImpl()
            {
                // With an origin, Copy keeps the origin's value for any member that comes back
                // null here; a pending argument-list builder takes precedence over a stored value.
                if (null != Origin)
                    return Origin.Copy(name.GetValue(), argumentList.Builder?.Build() ?? argumentList.Value, postFunctionsBuilder?.Build() ?? postFunctions, CopyTrackerToken);

                // Without an origin, every member must be present; the ArgumentNullException
                // thrown by emission is turned into the builder's missing-member exception.
                try
                {
                    return SqlEmit.Instance.CompositeFunction(name.GetValue(), argumentList.Builder?.Build() ?? argumentList.Value, postFunctionsBuilder?.Build() ?? postFunctions);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
