using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Role name that adds an ALL keyword in front of the shared SQL role name; RoleName itself
    /// lives in the base class.
    /// </summary>
    public class TdRoleName : SqlRoleName
    {
        /// <summary>
        /// Marks All as the first token of the node, ahead of the role name.
        /// </summary>
        [global::Zenletia.Common.AST.Compound.First]
        public readonly SqlKeyword All;

        public const string NodeName = "RoleName";

        /// <summary>
        /// Initializes a new instance of the <see cref="TdRoleName" class./>
        /// </summary
        /// <param name="all">The value for All. Can't be null.</param>
        /// <param name="roleName">The value for RoleName. Can't be null.</param>
        internal TdRoleName(SqlKeyword all, SqlName roleName)
            : this(MemberValidation(all, roleName) ? all : null, roleName, 0)
        {
        }

        /// <summary>
        /// Checks All before RoleName, so when both are null the error names All.
        /// </summary>
        private static bool MemberValidation(SqlKeyword all, SqlName roleName)
        {
            var argument = all is null ? nameof(All) : roleName is null ? nameof(RoleName) : null;
            if (argument != null)
            {
                throw new ArgumentNullException(argument, "TdRoleName must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdRoleName" class./>
        /// This constructor is for internal use only. Use TdEmit methods to create a new node.
        /// </summary
        protected TdRoleName(SqlKeyword all, SqlName roleName, int __filler) :
            base(roleName, 0)
        {
            // Touching InitToken makes sure the language services are set up before the node is
            // used; every constructor does this.
            Zenletia.Common.Nil __ = InitToken;
            
            this.All = all;
        }

        internal TdRoleName(SqlKeyword all, SqlName roleName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(all, roleName) ? all : null, roleName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdRoleName" class./>
        /// This constructor is for internal use only. Use TdEmit methods to create a new node.
        /// </summary
        protected TdRoleName(ref LocationInfo locationInfo, SqlKeyword all, SqlName roleName) :
            base(ref locationInfo, roleName)
        {
            Zenletia.Common.Nil __ = InitToken;
            
            this.All = all;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdRoleName" class./>
        /// This constructor is for internal use only. Use TdEmit methods to create a new node.
        /// </summary
        protected TdRoleName(ref LocationInfo locationInfo, bool isError)
        :
            base(ref locationInfo, isError)
        {
            Zenletia.Common.Nil __ = InitToken;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdRoleName" class./>
        /// This constructor is for internal use only. Use TdEmit methods to create a new node.
        /// </summary
        /// <param name="text">Wrapped text.</param>
        protected internal TdRoleName(Sequence<PlainAtom> text)
            : base(text)
        {
            Zenletia.Common.Nil __ = InitToken;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdRoleName" class./>
        /// This constructor is for internal use only. Use TdEmit methods to create a new node.
        /// </summary
        protected internal TdRoleName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            Zenletia.Common.Nil __ = InitToken;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdRoleName" class./>
        /// This constructor is for internal use only. Use TdEmit methods to create a new node.
        /// </summary
        protected TdRoleName(PlainAtom node)
            : base(node)
        {
            Zenletia.Common.Nil __ = InitToken;
        }

        protected override int AstType => TdConstants.RoleName;

        /// <summary>
        /// Slot order is All and then RoleName, the same order as the text, and serialization uses
        /// that order too.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(All);
            }
            if (index == 1)
            {
                return slot.Fill(RoleName);
            }

            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount => 2;

        private class NodeFactory : Factory<TdRoleName, TdRoleName.Builder>
        {
            protected override TdRoleName CreateErrorNode(ref LocationInfo location)
            {
                return new TdRoleName(ref location);
            }

            protected override TdRoleName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdRoleName(text);
            }

            public override Builder CreateBuilder(TdRoleName node)
            {
                return new Builder(node);
            }
        }

        public static Factory<TdRoleName, TdRoleName.Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only the role name can be swapped in a copy; All is always carried over from this node.
        /// </summary>
        public TdRoleName Copy(SqlName roleName=null, ICopyTrackerTokenSource trackerTokenSource=null)
        {
            var clone = TdEmit.Instance.CreateRoleName(this.All, roleName ?? this.RoleName);
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateRoleName(
                ctx.Apply(All), 
                ctx.Apply(RoleName));
        }

        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdRoleName>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Write order must match the Read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TdRoleName node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.All);
                ctx.Write(node.RoleName);
            }

            protected override TdRoleName CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments from left to right, so the first Read gives All and the
                // second gives RoleName, matching the write order.
                return new TdRoleName((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        static readonly Nil InitToken = TdLanguageServices.InitToken;

        private static NodeFactory factory;

        private const long uniqueKey = 639276723623574111L;

        public class Builder: CompoundBuilder<TdRoleName>
        {
            /// <summary>
            /// Only RoleName can be set; the ALL keyword is supplied by TdEmit when the node is
            /// built.
            /// </summary>
            Zenletia.Common.AST.BaseBuilder.Member<SqlName> roleName;

            public Builder(TdRoleName origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the member from the origin so BuildImpl can hand it to Copy unchanged.
                    roleName.Value = origin.RoleName;
                }
            }

            public override int TypeId => TdConstants.RoleName;

            public Miberia.AnsiSql.AST.SqlName RoleName
            {
                get
                {
                    return roleName.Value;
                }
                set
                {
                    // A null is refused at once; leaving the value unset is reported as a missing
                    // member only when the node is built.
                    roleName.SetValue(value ?? throw new System.ArgumentNullException("value", "RoleName value can't be null."), this);
                }
             }

            public TBuilder GetRoleNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: Miberia.AnsiSql.AST.SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder(factory, ref roleName);
            }

            public void SetRoleNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: Miberia.AnsiSql.AST.SqlName
            {
                roleName.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetRoleNameSlot()
            {
                return CreateMemberProxy(this, builder => {
                    return ref builder.roleName;
                });
            }

            protected override TdRoleName BuildImpl()
            {
                if (Origin != null)
                {
                    // Keeps the origin's All keyword and uses the builder's current role name.
                    return Origin.Copy(roleName.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, TdEmit supplies the ALL keyword, so only the name and
                    // comments are passed in.
                    return TdEmit.Instance.RoleName(
                        roleName.GetValue(), 
                        this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        public override LanguageServices Services => TdLanguageServices.Instance;
    }
}
