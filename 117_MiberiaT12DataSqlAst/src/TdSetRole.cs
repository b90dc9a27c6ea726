/*
 * Defines the AST node for a Td SET ROLE statement, made of the Set keyword, the Role keyword and
 * a TdSetRoleOption child. The internal constructors check all three for null in that order, then
 * chain to protected constructors that store them. Every constructor reads the static InitToken,
 * which the static constructor fills from TdLanguageServices. Slots, the serializer and Replace
 * handle the children in the order Set, Role, RoleOption. Copy and the nested Builder can only
 * change RoleOption; Set and Role come from the existing node or from TdEmit. The lazily created
 * NodeFactory supplies error nodes and builders.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common;
    
    public partial class TdSetRole : SqlStat, IT12DataAst
    {
        /// <summary>
        /// Set, Role and RoleOption are never null on nodes from the validating constructors. They
        /// stay null on error, text and PlainAtom nodes.
        /// </summary>
        public readonly SqlKeyword Set;
        public readonly SqlKeyword Role;
        public readonly TdSetRoleOption RoleOption;
        public const string NodeName = "SetRole";
        /// <summary>
        /// Filled once by the static constructor from TdLanguageServices.InitToken; each instance
        /// constructor reads it and discards the value.
        /// </summary>
        private static readonly Nil InitToken;
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdSetRole(
                    global::Miberia.AnsiSql.AST.SqlKeyword @set,
                    global::Miberia.AnsiSql.AST.SqlKeyword role,
                    global::Miberia.T12Data.Sql.Ast.TdSetRoleOption roleOption)
            : this(MemberValidation(@set, role, roleOption)? @set: null, role, roleOption, 0)
            {
            }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
                        global::Miberia.AnsiSql.AST.SqlKeyword @set,
                        global::Miberia.AnsiSql.AST.SqlKeyword role,
                        global::Miberia.T12Data.Sql.Ast.TdSetRoleOption roleOption)
        {
            string nullMemberName =
                @set == null? "Set":
                role == null? "Role":
                roleOption == null? "RoleOption": null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, $"{nameof(TdSetRole)} must not contain null members.");
            }
            return true;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdSetRole(
                    global::Miberia.AnsiSql.AST.SqlKeyword @set,
                    global::Miberia.AnsiSql.AST.SqlKeyword role,
                    global::Miberia.T12Data.Sql.Ast.TdSetRoleOption roleOption, int __filler)
            : 
            base(0)
        {
            _ = InitToken;
            this.Set = @set;
            this.Role = role;
            this.RoleOption = roleOption;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdSetRole(
                    global::Miberia.AnsiSql.AST.SqlKeyword @set,
                    global::Miberia.AnsiSql.AST.SqlKeyword role,
                    global::Miberia.T12Data.Sql.Ast.TdSetRoleOption roleOption,  ref LocationInfo locationInfo)
            : this(ref locationInfo,
                    MemberValidation(@set, role, roleOption)? @set: null, role, roleOption)
            {
            }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdSetRole(
                    ref LocationInfo locationInfo, 
                    global::Miberia.AnsiSql.AST.SqlKeyword @set,
                    global::Miberia.AnsiSql.AST.SqlKeyword role,
                    global::Miberia.T12Data.Sql.Ast.TdSetRoleOption roleOption)
            : 
            base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Set = @set;
            this.Role = role;
            this.RoleOption = roleOption;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdSetRole(
            ref LocationInfo locationInfo, 
            bool isError)
            :
            base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdSetRole(Sequence<PlainAtom> text)
            :
            base(text)
        {
            _ = InitToken;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdSetRole(
                    ref LocationInfo locationInfo)
            :
            base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdSetRole(
            global::Zenletia.Common.AST.PlainAtom node)
            :
            base(node)
        {
            _ = InitToken;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.SetRole; }
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Set);
                case 1:
                    return slot.Fill(this.Role);
                case 2:
                    return slot.Fill(this.RoleOption);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        private static NodeFactory factory;
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdSetRole, Builder> Factory
        {
            // Created on first access and then cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdSetRole, Builder>
        {
            /// <summary>
            /// Both error overloads produce nodes with no children set.
            /// </summary>
            protected override TdSetRole CreateErrorNode(
                ref LocationInfo location)
                => new TdSetRole(ref location);
            protected override TdSetRole CreateErrorNode(
                Sequence<PlainAtom> text)
                => new TdSetRole(text);

            public override Builder CreateBuilder(
                TdSetRole node)
                => new Builder(node);
        }
        /// <summary>
        /// Returned as this serializer's Key; it differs from the constant used for
        /// TdRoleIdentValue.
        /// </summary>
        private const long uniqueKey = 639276723624438878L;

        /// <summary>
        /// Published through MEF as an ISerializerDelegate, so composition can find it.
        /// </summary>
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdSetRole>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(
                TdSetRole node,
                SerializerContext ctx)
            {
                // The write order Set, Role, RoleOption has to stay in step with the reads in
                // CreateObject below.
                ctx.Write(node.Set);
                ctx.Write(node.Role);
                ctx.Write(node.RoleOption);
            }
            protected override TdSetRole CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments from left to right, so the three Read calls take the
                // children back in the order they were written. The __filler overload skips null
                // validation.
                return new TdSetRole((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (TdSetRoleOption)ctx.Read(), 0);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdSetRole Copy(
            global::Miberia.T12Data.Sql.Ast.TdSetRoleOption roleOption = default(global::Miberia.T12Data.Sql.Ast.TdSetRoleOption),
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only RoleOption can be replaced, and null keeps the current one. Set and Role are
            // always taken from this node. The result is then registered with TrackCopy.
            var _node = TdEmit.Instance.CreateSetRole(this.Set, this.Role, roleOption ?? this.RoleOption);
            this.TrackCopy(_node, trackerTokenSource);
            return _node;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the three children goes through the replacer context, and the results are
            // passed in slot order to CreateSetRole.
            return TdEmit.Instance.CreateSetRole(ctx.Apply(this.Set), ctx.Apply(this.Role), ctx.Apply(this.RoleOption));
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
        static TdSetRole()
        {
            InitToken = TdLanguageServices.InitToken;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdSetRole>
        {
            /// <summary>
            /// The builder tracks only RoleOption; the two keywords are never held or set here.
            /// </summary>
            private Member<TdSetRoleOption> roleOption;
            public Builder(global::Miberia.T12Data.Sql.Ast.TdSetRole origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the builder with the origin's option, so building without changes
                    // copies that node.
                    this.roleOption.Value = origin.RoleOption;
                }
            }
            public override int TypeId { get { return TdConstants.SetRole; } }
            public TdSetRoleOption RoleOption
            {
                get { return this.roleOption.Value; }
                // Null is rejected at assignment, so the only way RoleOption reaches BuildImpl
                // unset is if it was never assigned.
                set { this.roleOption.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(RoleOption)} value can't be null."), this); }
            }
            public TBuilder GetRoleOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdSetRoleOption where TBuilder: BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.roleOption);
            public void SetRoleOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdSetRoleOption
                => this.roleOption.SetBuilder(builder, this);
            public MemberProxy<TdSetRoleOption> GetRoleOptionSlot()
                => CreateMemberProxy(this, st => ref st.roleOption);
            protected override TdSetRole BuildImpl()
            {
                // With an origin, the node is copied, which keeps the origin's Set and Role
                // keywords; a null option falls back to the origin's.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.roleOption.GetValue(), this.CopyTrackerToken);
                }
                // Without an origin, TdEmit gets only the option and the builder's Comments, so
                // the keywords are not taken from the builder. An ArgumentNullException is turned
                // into the builder's missing-member exception.
                try { return TdEmit.Instance.SetRole(this.roleOption.GetValue(), this.Comments); }
                catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
        }
    }
}
