/*
 * Represents a three-child clause made of two keywords followed by a name list, used as a data
 * control statement option. Validating internal constructors reject null children one at a time,
 * protected constructors store them, and GetSlot exposes them in the order With, Role, RoleNames.
 * The serializer and replacement follow that same order. Only the name list can change after
 * construction: Copy takes an optional replacement list, and the nested builder tracks just that
 * member, either as a value or as a child builder whose output wins at build time.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Text;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public class TdWithRoleNames : TdCompound, ISqlDataControlStatementOption
    {
        public const string NodeName = "WithRoleNames";
        public readonly SqlKeyword With;
        public readonly SqlKeyword Role;
        public readonly SqlNameList RoleNames;
        private static readonly Nil InitToken;

        ///<summary>Construct a new node with null location</summary>
        [ExcludeFromCodeCoverage]
        internal TdWithRoleNames(SqlKeyword with, SqlKeyword role, SqlNameList roleNames)
            : this(MemberValidation(@with, role, roleNames) ? @with : null, role, roleNames, 0) ///<see cref="MemberValidation"/>
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword with, SqlKeyword role, SqlNameList roleNames)
        {
            // Members are checked in declaration order and only the first null is reported. For
            // example, with With present and both Role and RoleNames null, the exception names
            // Role.
            string missing = @with == null ? "With" : role == null ? "Role" : roleNames == null ? "RoleNames" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdWithRoleNames must not contain null members.");
            }
            return true;
        }

        // We add an extra parameter to avoid conflict with a TdWithRoleNames(params PlainAtom[]) in the derived classes.
        [ExcludeFromCodeCoverage]
        protected TdWithRoleNames(SqlKeyword with, SqlKeyword role, SqlNameList roleNames, int __filler) : base(0)
        {
            // Children are stored unchecked; the serializer uses this overload to rebuild nodes.
            With = @with;
            Role = role;
            RoleNames = roleNames;
        }

        ///<summary> Construct a new node with specified location </summary>
        [ExcludeFromCodeCoverage]
        internal TdWithRoleNames(SqlKeyword with, SqlKeyword role, SqlNameList roleNames, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@with, role, roleNames) ? @with : null, role, roleNames) { }

        /// <param name="locationInfo"> The language location</param>
        /// <param name="with">A pre-allocated subtree of type SqlKeyword</param>
        /// <param name="role">A pre-allocated subtree of type SqlKeyword</param>
        /// <param name="roleNames">A pre-allocated subtree of type SqlNameList</param>
        [ExcludeFromCodeCoverage]
        protected TdWithRoleNames(ref LocationInfo locationInfo, SqlKeyword with, SqlKeyword role, SqlNameList roleNames) : base(ref locationInfo, false)
        {
            // This is a non-error node at a known location. Fields are stored without checks,
            // because the validating overload has already run MemberValidation.
            With = @with;
            Role = role;
            RoleNames = roleNames;
        }

        [ExcludeFromCodeCoverage]
        protected TdWithRoleNames(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TdWithRoleNames(Sequence<PlainAtom> text) : base(text) { }

        /// <summary> Construct an error node with the specified location. </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdWithRoleNames(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdWithRoleNames(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.WithRoleNames; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order must match WriteChildren and Replace: index 0 is With, 1 is Role and 2 is
            // RoleNames. Any other index throws, consistent with SlotCount of 3.
            switch (index)
            {
                case 0: return slot.Fill(With);
                case 1: return slot.Fill(Role);
                case 2: return slot.Fill(RoleNames);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdWithRoleNames, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public TdWithRoleNames Copy(SqlNameList roleNames = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null roleNames argument keeps the current list, and both keywords are always
            // reused as they are.
            var copy = TdEmit.Instance.CreateWithRoleNames(With, Role, roleNames ?? RoleNames);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the context separately in slot order, and a new node is
            // built from the results.
            return TdEmit.Instance.CreateWithRoleNames(ctx.Apply(With), ctx.Apply(Role), ctx.Apply(RoleNames));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        static TdWithRoleNames()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary> Type: TdWithRoleNames </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdWithRoleNames, Builder>
        {
            protected override TdWithRoleNames CreateErrorNode(ref LocationInfo location)
            {
                return new TdWithRoleNames(ref location);
            }

            protected override TdWithRoleNames CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdWithRoleNames(text);
            }

            public override Builder CreateBuilder(TdWithRoleNames node)
            {
                return new Builder(node);
            }
        }

        /// <summary>Type serializer that supports TdWithRoleNames</summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdWithRoleNames>
        {
            private const long uniqueKey = 639276723623576691;

            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdWithRoleNames node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Role);
                ctx.Write(node.RoleNames);
            }

            protected override TdWithRoleNames CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads consume values in the
                // order WriteChildren wrote them.
                return new TdWithRoleNames((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlNameList)ctx.Read(), 0);
            }
        }

        /// <summary> Builder for TdWithRoleNames </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdWithRoleNames>
        {
            /// <summary>
            /// The builder tracks only the name list; the keywords come from the origin when
            /// copying, and are not passed to the emitter otherwise.
            /// </summary>
            private BaseBuilder.Member<SqlNameList> roleNames;

            public Builder(TdWithRoleNames origin = default) : base(origin)
            {
                if (origin != default)
                {
                    // Seeds the member's value so the RoleNames getter returns the origin's list
                    // before any edit.
                    roleNames.Value = origin.RoleNames;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.WithRoleNames; }
            }

            public SqlNameList RoleNames
            {
                get { return roleNames.Value; }
                // Null is refused on every assignment, whether or not the builder has an origin.
                set { roleNames.SetValue(value ?? throw new ArgumentNullException("value", "RoleNames value can't be null."), this); }
            }

            public TBuilder GetRoleNamesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNameList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by reference, so GetBuilder works on this builder's own
                // field rather than on a copy of it.
                return GetBuilder(factory, ref roleNames);
            }

            public SqlNameList.Builder GetRoleNamesBuilder()
            {
                // This overload uses the standard name list factory.
                return GetRoleNamesBuilder(SqlNameList.Factory);
            }

            public void SetRoleNamesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameList
            {
                // Attaches an existing builder to the member; at build time its output takes
                // precedence over the stored value.
                roleNames.SetBuilder(builder, this);
            }

            public MemberProxy<SqlNameList> GetRoleNamesSlot()
            {
                // The static lambda returns a reference to the field, so the proxy reaches the
                // builder's own member without capturing any state.
                return CreateMemberProxy(this, static builder => ref builder.roleNames);
            }

            protected override TdWithRoleNames BuildImpl()
            {
                if (Origin != default)
                {
                    // A child builder, when present, is built and takes priority over the stored
                    // value. If both are null, Copy keeps the origin's list.
                    return Origin.Copy(roleNames.Builder?.Build() ?? roleNames.Value, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only the list and the comments reach the emitter. A null
                    // list surfaces as ArgumentNullException and is rethrown as the missing-member
                    // exception.
                    return TdEmit.Instance.WithRoleNames(roleNames.Builder?.Build() ?? roleNames.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
