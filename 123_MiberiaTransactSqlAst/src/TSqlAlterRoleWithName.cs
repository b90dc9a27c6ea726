/*
 * Models the WITH NAME = new name body of an ALTER ROLE statement as an immutable syntax-tree node
 * with four children: two keywords, an equals operator and the new name. Validating constructors
 * reject null children, and unchecked constructors serve deserialization and error nodes. The
 * nested Serializer writes the children in slot order and reads them back in the same order. Only
 * the new name can be edited through the nested Builder; Copy and Replace rebuild nodes through
 * TSqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlAlterRoleWithName : TSqlCompound, ISqlAlterRoleBody
    {
        /// <summary>
        /// The children are set once in a constructor. They are non-null when made through a
        /// validating constructor, and null in error nodes.
        /// </summary>
        public readonly SqlKeyword With;
        public readonly SqlKeyword Name;
        public readonly SqlOperator Equal;
        public readonly ISqlName NewName;
        public new const string NodeName = "AlterRoleWithName";
        /// <summary>Factory method to generate <see cref="TSqlAlterRoleWithName"/> nodes</summary>
        [ExcludeFromCodeCoverage]
        public static new Zenletia.Common.AST.Factory<TSqlAlterRoleWithName, Builder> Factory {
            // Created on first access and then cached for later calls.
            get { return TSqlAlterRoleWithName.factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Validation runs inside the chained call, before any field is assigned. The conditional
        /// always yields with, because MemberValidation throws instead of returning false. The 0
        /// argument routes to the unchecked constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterRoleWithName(SqlKeyword with, SqlKeyword name, SqlOperator equal, ISqlName newName)
          : this(MemberValidation(with, name, equal, newName) ? with : default(SqlKeyword), name, equal, newName, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword with, SqlKeyword name, SqlOperator equal, ISqlName newName)
        {
            // Reports only the first null in slot order. For example, if equal and newName are
            // both null, the exception names "Equal".
            string error = with == null ? "With" : name == null ? "Name" : equal == null ? "Equal" : newName == null ? "NewName" : null;
            if (error != null)
                throw new ArgumentNullException(error, "TSqlAlterRoleWithName must not contain null members.");
            return true;
        }

        /// <summary>
        /// Performs no null checks. The int parameter exists only to give this overload a distinct
        /// signature for internal callers such as the Serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterRoleWithName(SqlKeyword with, SqlKeyword name, SqlOperator equal, ISqlName newName, int __filler)
          : base(0)
        {
            this.With = with;
            this.Name = name;
            this.Equal = equal;
            this.NewName = newName;
        }

        /// <summary>
        /// Same checks as the constructor without a location, but this one keeps the location and
        /// passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterRoleWithName(SqlKeyword with, SqlKeyword name, SqlOperator equal, ISqlName newName, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(with, name, equal, newName) ? with : default, name, equal, newName)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAlterRoleWithName(ref LocationInfo locationInfo, SqlKeyword with, SqlKeyword name, SqlOperator equal, ISqlName newName)
          : base(ref locationInfo, false)
        {
            this.With = with;
            this.Name = name;
            this.Equal = equal;
            this.NewName = newName;
        }

        /// <summary>
        /// Creates a childless node; NodeFactory reaches this through the isError true overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterRoleWithName(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, as NodeFactory requests; none of the four children are
        /// set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterRoleWithName(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Error node at a location; all four children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterRoleWithName(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAlterRoleWithName(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            { return TSqlConstants.AlterRoleWithName; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 3 give With, Name, Equal and NewName, in agreement with SlotCount 4.
            // Any other index throws ArgumentException. Only NewName is filled as a compound.
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)this.With);
                case 1:
                    return slot.Fill((Atom)this.Name);
                case 2:
                    return slot.Fill((Atom)this.Equal);
                case 3:
                    return slot.Fill((ICompound)this.NewName);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            { return 4; }
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TSqlAlterRoleWithName>
        {
            public override long Key
            {
                get
                { return TSqlAlterRoleWithName.uniqueKey; }
            }

            /// <summary>
            /// Any change to this order has to be mirrored in CreateObject, which reads the values
            /// positionally.
            /// </summary>
            protected override void WriteChildren(TSqlAlterRoleWithName node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Name);
                ctx.Write(node.Equal);
                ctx.Write(node.NewName);
            }

            protected override TSqlAlterRoleWithName CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so each Read lines up with the matching
                // Write. The filler selects the unchecked constructor.
                return new TSqlAlterRoleWithName((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (ISqlName)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlAlterRoleWithName>
        {
            public override int TypeId
            {
                get
                { return TSqlConstants.AlterRoleWithName; }
            }

            /// <summary>
            /// NewName is the only child the builder holds. A build from an origin keeps its With,
            /// Name and Equal, and a fresh build relies on TSqlEmit to supply them.
            /// </summary>
            private BaseBuilder.Member<ISqlName> newName;
            public ISqlName NewName
            {
                get
                { return this.newName.Value; }
                set
                { this.newName.SetValue(value ?? throw new ArgumentNullException("value", "NewName value can't be null."), this); }
            }

            public TBuilder GetNewNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.newName);
            }

            public void SetNewNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlName
            {
                this.newName.SetBuilder((IAstBuilder<ISqlName>)builder, this);
            }

            public MemberProxy<ISqlName> GetNewNameSlot()
            {
                // The static accessor is created on the first call and reused. It returns a
                // reference to the given builder's newName field, so the proxy can change it in
                // place.
                return BaseBuilder.CreateMemberProxy<Builder, ISqlName>(this, newNameAccessor ?? (newNameAccessor = new BaseBuilder.MemberAccessor<ISqlName, Builder>((obj) => ref obj.newName)));
            }

            private static BaseBuilder.MemberAccessor<ISqlName, Builder> newNameAccessor;

            public Builder(TSqlAlterRoleWithName origin = null)
              : base(origin)
            {
                // Assigns newName directly instead of through the property, so no null check runs
                // on the origin's value.
                if (origin != null)
                {
                    this.newName.Value = origin.NewName;
                }
            }

            /// <summary>
            /// An edited origin is rebuilt with Copy and the tracker token, keeping the other three
            /// children. Without an origin, TSqlEmit emits a fresh node with the builder's
            /// comments. A null-argument failure is turned into a missing-member exception.
            /// </summary>
            protected override TSqlAlterRoleWithName BuildImpl()
            {
                if ((object)this.Origin != null)
                    return this.Origin.Copy(newName.GetValue(), this.CopyTrackerToken);
                try { return TSqlEmit.Instance.AlterRoleWithName(newName.GetValue(), this.Comments); }
                catch (ArgumentNullException ex) { throw this.GetMissingMemberException(ex); }
            }
        }
    }

    public partial class TSqlAlterRoleWithName
    {
        /// <summary>Creates a copy of the current <see cref="TSqlAlterRoleWithName" /></summary>
        [ExcludeFromCodeCoverage]
        public TSqlAlterRoleWithName Copy(ISqlName newName = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // With, Name and Equal are always reused; NewName is replaced only when a non-null
            // value is given.
            var newNode = TSqlEmit.Instance.CreateAlterRoleWithName(With, Name, Equal, newName ?? NewName);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through ctx.Apply in slot order, and the results form the new
            // node.
            return TSqlEmit.Instance.CreateAlterRoleWithName(ctx.Apply(this.With), ctx.Apply(this.Name), ctx.Apply(this.Equal), ctx.Apply(this.NewName));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TSqlAlterRoleWithName, Builder>
        {
            protected override TSqlAlterRoleWithName CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlAlterRoleWithName(ref location);
            }

            protected override TSqlAlterRoleWithName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlAlterRoleWithName(text);
            }

            public override Builder CreateBuilder(TSqlAlterRoleWithName node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Used as the Key of this type's Serializer.
        /// </summary>
        private const long uniqueKey = 639276723842017477L;
    }
}
