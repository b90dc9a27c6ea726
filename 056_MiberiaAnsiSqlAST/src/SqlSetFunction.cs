/*
 * Models a set function call as an immutable expression node made of a SET keyword and an argument
 * list, at unary precedence. Internal constructors reject null members, while protected ones
 * either store members directly or create error nodes. Copy and Replace return new nodes. The
 * serializer writes the keyword and then the argument list and reads them back in that order. The
 * nested Builder tracks only the argument list, either as a value or as a nested builder resolved
 * at build time.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlSetFunction : SqlExpr
    {
        public readonly SqlKeyword Set;
        public readonly SqlArgumentList ArgList;
        public const string NodeName = "SetFunction";
        /// <summary>
        /// Filled lazily by the Factory property and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        private const long uniqueKey = 639276723486403010;

        protected internal override Precedence Precedence => Precedence.Unary;

        /// <summary>
        /// Validation throws on the first null member and otherwise returns true, so set always
        /// flows through to the storing constructor picked by the 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal
        SqlSetFunction(SqlKeyword set, SqlArgumentList argList)
          : this(MemberValidation(set, argList) ? set : null, argList, 0)
        {
        }

        /// <summary>
        /// When both are null, the reported parameter is "Set" because it is tested first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword set, SqlArgumentList argList)
        {
            var missingMember = (set is null) ? "Set" : (argList is null) ? "ArgList" : null;
            if (missingMember != null)
                throw new ArgumentNullException(missingMember, "SqlSetFunction must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores members without checks. The int is unused and only picks this overload, which
        /// CreateObject also calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSetFunction(SqlKeyword set, SqlArgumentList argList, int __filler) : base(0)
        {
            Set = set;
            ArgList = argList;
        }

        [ExcludeFromCodeCoverage]
        internal
        SqlSetFunction(SqlKeyword set, SqlArgumentList argList, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(set, argList) ? set : null, argList)
        {
        }

        /// <summary>
        /// Location-carrying variant; isError false marks a normal, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSetFunction(
          ref LocationInfo locationInfo,
          SqlKeyword set,
          SqlArgumentList argList)
          : base(ref locationInfo, false)
        {
            Set = set;
            ArgList = argList;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSetFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlSetFunction(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location; Set and ArgList remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSetFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSetFunction(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.SetFunction;

        /// <summary>
        /// Slot 0 is the keyword and slot 1 the argument list; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill((Atom)Set);
                case 1: return slot.Fill((ICompound)ArgList);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlSetFunction, SqlSetFunction.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null argument keeps the current ArgList, and Set is always carried over from this
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public
        SqlSetFunction Copy(SqlArgumentList argList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateSetFunction(Set, argList ?? ArgList);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the context before a new node is emitted; this node is left
            // unchanged.
            return SqlEmit.Instance.CreateSetFunction(ctx.Apply(Set), ctx.Apply(ArgList));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlSetFunction, SqlSetFunction.Builder>
        {
            protected override SqlSetFunction CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSetFunction(ref location);
            }

            protected override SqlSetFunction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSetFunction(text);
            }

            public override SqlSetFunction.Builder CreateBuilder(SqlSetFunction node)
            {
                return new SqlSetFunction.Builder(node);
            }
        }

        /// <summary>
        /// Registered with MEF under ISerializerDelegate so that composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSetFunction>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order must stay in step with CreateObject: keyword first, then the argument
            /// list.
            /// </summary>
            protected override void WriteChildren(SqlSetFunction node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
                ctx.Write(node.ArgList);
            }

            protected override SqlSetFunction CreateObject(SerializerContext ctx)
            {
                // Goes through the int-argument constructor, so MemberValidation is skipped.
                return new SqlSetFunction((SqlKeyword)ctx.Read(), (SqlArgumentList)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Holds only ArgList. Set is never assigned by the builder and reaches the result only
        /// through Origin and Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSetFunction>
        {
            private BaseBuilder.Member<SqlArgumentList> argList;

            public Builder(SqlSetFunction origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    argList.Value = origin.ArgList;
                }
            }

            public override int TypeId => SqlConstants.SetFunction;

            public SqlArgumentList ArgList
            {
                get => argList.Value;
                // Null is refused at assignment with ArgumentNullException.
                set => argList.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ArgList value can't be null."), this);
            }

            public TBuilder GetArgListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlArgumentList
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlArgumentList, TNode, TBuilder>(factory, ref argList);
            }

            /// <summary>
            /// Convenience overload that supplies SqlArgumentList's own factory and builder types.
            /// </summary>
            public SqlArgumentList.Builder GetArgListBuilder()
            {
                return GetArgListBuilder<SqlArgumentList, SqlArgumentList.Builder>(SqlArgumentList.Factory);
            }

            public void SetArgListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlArgumentList
            {
                argList.SetBuilder((IAstBuilder<SqlArgumentList>)builder, this);
            }

            public MemberProxy<SqlArgumentList> GetArgListSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes argList
                // directly.
                return CreateMemberProxy<SqlSetFunction.Builder, SqlArgumentList>(this, builder => ref builder.argList);
            }

            /// <summary>
            /// A nested argument-list builder, when present, is built first and takes priority over
            /// the stored value. With an origin, the result is a Copy that keeps the origin's Set.
            /// Otherwise SqlEmit creates the node from the list and the builder's comments.
            /// </summary>
            protected override SqlSetFunction BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(argList.Builder?.Build() ?? argList.Value, CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.SetFunction(argList.Builder?.Build() ?? argList.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns SqlEmit's null-argument failure into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
