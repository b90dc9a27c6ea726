/*
 * Models the ADD/DROP MEMBER body of an ALTER ROLE statement as an immutable syntax-tree node with
 * three children: the add/drop keyword, the MEMBER keyword and the principal name. Nodes come from
 * validating constructors, are rebuilt through TSqlEmit by Copy and Replace, and are written and
 * read child by child in slot order by the nested Serializer. The nested Builder edits AddOrDrop
 * and the principal and turns them back into a node. NodeFactory supplies error nodes built from a
 * location or from raw text.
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
    public partial class TSqlAlterRoleMember : TSqlCompound, ISqlAlterRoleBody
    {
        /// <summary>
        /// The children are readonly fields set once in a constructor. The validating constructors
        /// guarantee that all three are non-null. The serializer path skips that check, and error
        /// nodes leave the children null.
        /// </summary>
        public readonly TSqlAddDropKeyword AddOrDrop;
        public readonly SqlKeyword Member;
        public readonly ISqlName DatabasePrincipal;
        public new const string NodeName = "AlterRoleMember";
        /// <summary>Factory method to generate <see cref="TSqlAlterRoleMember"/> nodes</summary>
        [ExcludeFromCodeCoverage]
        public static new Zenletia.Common.AST.Factory<TSqlAlterRoleMember, Builder> Factory {
            // Created on first access and then cached in the static factory field.
            get { return TSqlAlterRoleMember.factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// The conditional in the chained call runs MemberValidation before any field is stored.
        /// Because that method either returns true or throws, addOrDrop is always the value passed
        /// on. The trailing 0 selects the unchecked constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterRoleMember(TSqlAddDropKeyword addOrDrop, SqlKeyword member, ISqlName databasePrincipal)
          : this(MemberValidation(addOrDrop, member, databasePrincipal) ? addOrDrop : default(TSqlAddDropKeyword), member, databasePrincipal, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlAddDropKeyword addOrDrop, SqlKeyword member, ISqlName databasePrincipal)
        {
            // Checks in slot order and names only the first null. For example, with member and
            // databasePrincipal both null, the exception's parameter name is "Member". The object
            // casts force a reference comparison, so an overloaded == on the keyword types cannot
            // affect the check.
            string error = (object)addOrDrop == null ? "AddOrDrop" : (object)member == null ? "Member" : databasePrincipal == null ? "DatabasePrincipal" : null;
            if (error != null)
                throw new ArgumentNullException(error, "TSqlAlterRoleMember must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the children without checking them; the int parameter only tells this overload
        /// apart from the validating one. The Serializer calls it directly with the values it
        /// reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterRoleMember(TSqlAddDropKeyword addOrDrop, SqlKeyword member, ISqlName databasePrincipal, int __filler)
          : base(0)
        {
            this.AddOrDrop = addOrDrop;
            this.Member = member;
            this.DatabasePrincipal = databasePrincipal;
        }

        /// <summary>
        /// Applies the same validation as the location-free constructor, but records the given
        /// source location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterRoleMember(TSqlAddDropKeyword addOrDrop, SqlKeyword member, ISqlName databasePrincipal, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(addOrDrop, member, databasePrincipal) ? addOrDrop : default, member, databasePrincipal)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAlterRoleMember(ref LocationInfo locationInfo, TSqlAddDropKeyword addOrDrop, SqlKeyword member, ISqlName databasePrincipal)
          : base(ref locationInfo, false)
        {
            this.AddOrDrop = addOrDrop;
            this.Member = member;
            this.DatabasePrincipal = databasePrincipal;
        }

        /// <summary>
        /// Leaves every child null, so callers that pass isError true get a node with no children
        /// to walk.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterRoleMember(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// NodeFactory uses this to wrap raw text as an error node; the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterRoleMember(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// NodeFactory uses this to make an error node at a location; isError is fixed to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterRoleMember(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAlterRoleMember(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            { return TSqlConstants.AlterRoleMember; }
        }

        /// <summary>
        /// Indexes 0 to 2 follow the clause order and match SlotCount; any other index throws. The
        /// principal is filled as a compound child and the two keywords as atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)this.AddOrDrop);
                case 1:
                    return slot.Fill((Atom)this.Member);
                case 2:
                    return slot.Fill((ICompound)this.DatabasePrincipal);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            { return 3; }
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TSqlAlterRoleMember>
        {
            public override long Key
            {
                get
                { return TSqlAlterRoleMember.uniqueKey; }
            }

            /// <summary>
            /// Writes the children in the same order that CreateObject reads them back, so the two
            /// methods must change together.
            /// </summary>
            protected override void WriteChildren(TSqlAlterRoleMember node, SerializerContext ctx)
            {
                ctx.Write(node.AddOrDrop);
                ctx.Write(node.Member);
                ctx.Write(node.DatabasePrincipal);
            }

            protected override TSqlAlterRoleMember CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three Read calls consume the stream
                // in write order. The filler 0 picks the constructor without null checks.
                return new TSqlAlterRoleMember((TSqlAddDropKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (ISqlName)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlAlterRoleMember>
        {
            public override int TypeId
            {
                get
                { return TSqlConstants.AlterRoleMember; }
            }

            /// <summary>
            /// Member cannot be edited here. A build from an origin keeps the origin's MEMBER
            /// keyword, and a fresh build leaves it to TSqlEmit.
            /// </summary>
            private TSqlAddDropKeyword addOrDrop;
            public TSqlAddDropKeyword AddOrDrop
            {
                get
                { return this.addOrDrop; }
                set
                {
                    // Null is accepted only when editing an existing node, where Copy treats null
                    // as "keep the origin's value". A builder with no origin rejects null at once.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "AddOrDrop value can't be null.");
                    this.addOrDrop = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Held in a Member wrapper so the child can be set as a finished value or as a nested
            /// builder, which the Get/Set builder methods below rely on.
            /// </summary>
            private BaseBuilder.Member<ISqlName> databasePrincipal;
            public ISqlName DatabasePrincipal
            {
                get
                { return this.databasePrincipal.Value; }
                set
                { this.databasePrincipal.SetValue(value ?? throw new ArgumentNullException("value", "DatabasePrincipal value can't be null."), this); }
            }

            public TBuilder GetDatabasePrincipalBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.databasePrincipal);
            }

            public void SetDatabasePrincipalBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlName
            {
                this.databasePrincipal.SetBuilder((IAstBuilder<ISqlName>)builder, this);
            }

            public MemberProxy<ISqlName> GetDatabasePrincipalSlot()
            {
                // The proxy reads and writes a builder's databasePrincipal through a by-ref
                // accessor. That accessor is static, created once and shared by all builders.
                return BaseBuilder.CreateMemberProxy<Builder, ISqlName>(this, databasePrincipalAccessor ?? (databasePrincipalAccessor = new BaseBuilder.MemberAccessor<ISqlName, Builder>((obj) => ref obj.databasePrincipal)));
            }

            private static BaseBuilder.MemberAccessor<ISqlName, Builder> databasePrincipalAccessor;

            public Builder(TSqlAlterRoleMember origin = null)
              : base(origin)
            {
                // Values are copied straight into the fields, bypassing the property setters, so
                // SetModified is not called during setup.
                if (origin != null)
                {
                    this.addOrDrop = origin.AddOrDrop;
                    this.databasePrincipal.Value = origin.DatabasePrincipal;
                }
            }

            /// <summary>
            /// With an origin, the edits go through Copy with the copy tracker token, and Member is
            /// kept. Otherwise a new node is emitted with the builder's comments. An
            /// ArgumentNullException from the emitter is rethrown as a missing-member error.
            /// </summary>
            protected override TSqlAlterRoleMember BuildImpl()
            {
                if ((object)this.Origin != null)
                    return this.Origin.Copy(addOrDrop, databasePrincipal.GetValue(), this.CopyTrackerToken);
                try { return TSqlEmit.Instance.AlterRoleMember(this.addOrDrop, databasePrincipal.GetValue(), this.Comments); }
                catch (ArgumentNullException ex) { throw this.GetMissingMemberException(ex); }
            }
        }
    }

    public partial class TSqlAlterRoleMember
    {
        /// <summary>Creates a copy of the current <see cref="TSqlAlterRoleMember" /></summary>
        [ExcludeFromCodeCoverage]
        public TSqlAlterRoleMember Copy(TSqlAddDropKeyword addOrDrop = default, ISqlName databasePrincipal = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null argument keeps the current child, so Copy() with no arguments duplicates the
            // node. Member is always carried over.
            var newNode = TSqlEmit.Instance.CreateAlterRoleMember(addOrDrop == null ? AddOrDrop : addOrDrop, Member, databasePrincipal ?? DatabasePrincipal);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node after ctx.Apply has processed each child, left to right in slot
            // order.
            return TSqlEmit.Instance.CreateAlterRoleMember(ctx.Apply(this.AddOrDrop), ctx.Apply(this.Member), ctx.Apply(this.DatabasePrincipal));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TSqlAlterRoleMember, Builder>
        {
            protected override TSqlAlterRoleMember CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlAlterRoleMember(ref location);
            }

            protected override TSqlAlterRoleMember CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlAlterRoleMember(text);
            }

            public override Builder CreateBuilder(TSqlAlterRoleMember node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723842016279L;
    }
}
