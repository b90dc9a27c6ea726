/*
 * Represents an ALTER ROLE statement node made of the ALTER and ROLE keywords, a role name and a
 * body. All four are required and are checked for null by MemberValidation in the internal
 * constructors. The node reports itself as an out-of-scope top-level code unit and returns the
 * role name as its name. The Serializer writes the four children in slot order and reads them back
 * through the unvalidated filler constructor. Copy, Replace and the Builder create new nodes
 * through SqlEmit, and the Builder edits only the name and body.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Miberia.AnsiSql.AST
{
    [Miberia.Assessment.AssessmentMode.Attributes.Category("DDL", true, false)]
    [Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("ALTER ROLE", true, false)]
    public class SqlAlterRole : SqlAlterStatement, ISqlOutOfScopeTopLevelCodeUnit
    {
    
        /// <summary>
        /// The same constant category is returned for every instance, including error nodes.
        /// </summary>
        public string CodeUnitCategory { get { return "OUT OF SCOPE"; } }

        public override ISqlName GetName()
        {
            // Returns null for error nodes, because their constructors never assign RoleName.
            return this.RoleName;
        }

        public override ElementKind GetElementKind()
        {
            return ElementKind.AlterRole;
        }

        #region Members
        
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Role;
        public readonly ISqlName RoleName;
        public readonly ISqlAlterRoleBody Body;
        public const string NodeName = "AlterRole";
        /// <summary>
        /// Returned as Key by the nested Serializer, which is exported as an ISerializerDelegate.
        /// </summary>
        private const long uniqueKey = 639276723486201561L;
        #endregion

        #region Constructors
        
        /// <summary>
        /// Validation runs in the initializer before any field is set, so a null in any of the four
        /// arguments throws. The trailing 0 selects the assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterRole(SqlKeyword alter, SqlKeyword role, ISqlName roleName, ISqlAlterRoleBody body)
            : this(MemberValidation(alter, role, roleName, body) ? alter : null, role, roleName, body, 0)
        {
        }



        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword role, ISqlName roleName, ISqlAlterRoleBody body)
        {
            // Members are checked in declaration order, and only the first null is named. For
            // example, with both roleName and body null, the message names RoleName.
            var nullMemberName = alter == null ? "Alter" : role == null ? "Role" : roleName == null ? "RoleName" : body == null ? "Body" : null;
            if(nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, "SqlAlterRole" + " must not contain null members.");

            return true;
        }

        /// <summary>
        /// __filler only separates this overload from the validating internal one; no null checks
        /// happen here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterRole(SqlKeyword alter, SqlKeyword role, ISqlName roleName, ISqlAlterRoleBody body, int __filler)
            : base(0)
        {
            this.Alter = alter;
            this.Role = role;
            this.RoleName = roleName;
            this.Body = body;
        }



        /// <summary>
        /// Validating variant that also records the source location, passing isError false to the
        /// base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterRole(SqlKeyword alter, SqlKeyword role, ISqlName roleName, ISqlAlterRoleBody body, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, role, roleName, body) ? alter : null, role, roleName, body)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterRole(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword role, ISqlName roleName, ISqlAlterRoleBody body)
            : base(ref locationInfo, false)
        {
            this.Alter = alter;
            this.Role = role;
            this.RoleName = roleName;
            this.Body = body;
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterRole(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlAlterRole(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor that NodeFactory uses: it passes isError true and leaves all four
        /// members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlAlterRole(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterRole(PlainAtom node)
            : base(node)
        {
        }

        #endregion
        
        #region AstNode Implementation

        [ExcludeFromCodeCoverage]protected override int AstType { get { return SqlConstants.AlterRole; } }

        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order matches WriteChildren and CreateObject, and SlotCount must stay at 4 to
            // match; any other index throws.
            switch(index)
            {
                case 0: return slot.Fill(this.Alter);
                case 1: return slot.Fill(this.Role);
                case 2: return slot.Fill(this.RoleName);
                case 3: return slot.Fill(this.Body);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]protected override int SlotCount { get { return 4; } }
        
        #endregion
        
        #region Factory

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Zenletia.Common.AST.Factory<SqlAlterRole, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlAlterRole, Builder>
        {
            
            protected override SqlAlterRole CreateErrorNode(ref LocationInfo location)
            {
                return new SqlAlterRole(ref location);
            }
        
            protected override SqlAlterRole CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlAlterRole(text);
            }
        
            public override Builder CreateBuilder(SqlAlterRole node)
            {
                return new Builder(node);
            }
        }
        
        #endregion
        
        #region Programmatically generating

        /// <summary>
        /// A null roleName or body keeps the current value. The Alter and Role keywords are always
        /// reused, so only Replace can change them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlAlterRole Copy(ISqlName roleName = null, ISqlAlterRoleBody body = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateAlterRole(this.Alter, this.Role, roleName ?? this.RoleName, body ?? this.Body);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Every child, keywords included, goes through ctx.Apply before the node is rebuilt.
            return SqlEmit.Instance.CreateAlterRole(ctx.Apply(this.Alter), ctx.Apply(this.Role), ctx.Apply(this.RoleName), ctx.Apply(this.Body));
        }


        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlAlterRole>
        {
            public override long Key { get { return uniqueKey; } }

            
            /// <summary>
            /// The write order must stay aligned with the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SqlAlterRole node, SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Role);
                ctx.Write(node.RoleName);
                ctx.Write(node.Body);
            }

            
            protected override SqlAlterRole CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation makes the four ctx.Read calls match the write
                // order. The filler constructor means no null validation happens on read.
                return new SqlAlterRole((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (ISqlName)ctx.Read(), (ISqlAlterRoleBody)ctx.Read(), 0);
            }
        }
        #endregion
        
    
        #region Builder
        /// <summary>
        /// The new modifier hides the Builder inherited from the base statement type. This builder
        /// edits only RoleName and Body; the keywords come from Origin when copying.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlAlterRole>
        {
            private BaseBuilder.Member<ISqlName> roleName;
            private BaseBuilder.Member<ISqlAlterRoleBody> body;

            public Builder(SqlAlterRole origin = null)
                : base(origin)
            {
            
                // Both members are required, so they are copied from the origin without any
                // presence check.
                if (origin != null) {
                    this.roleName.Value = origin.RoleName;
                    this.body.Value = origin.Body;
                }
            }

            public override int TypeId { get { return SqlConstants.AlterRole; } }



            public ISqlName RoleName
            {
                get { return this.roleName.Value; }
                // The setter rejects null because the role name is required; the Body setter
                // behaves the same way.
                set { this.roleName.SetValue(value ?? throw new ArgumentNullException("value", "RoleName value can't be null."), this); }
            }
            public TBuilder GetRoleNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlName where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> { return this.GetBuilder<ISqlName, TNode, TBuilder>(factory, ref this.roleName); }

            public void SetRoleNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : class, ISqlName
            {
                this.roleName.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<ISqlName> GetRoleNameSlot() { return CreateMemberProxy<Builder, ISqlName>(this, m=>ref m.roleName); }
            public ISqlAlterRoleBody Body
            {
                get { return this.body.Value; }
                set { this.body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this); }
            }
            public TBuilder GetBodyBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlAlterRoleBody where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> { return this.GetBuilder<ISqlAlterRoleBody, TNode, TBuilder>(factory, ref this.body); }

            public void SetBodyBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : class, ISqlAlterRoleBody
            {
                this.body.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<ISqlAlterRoleBody> GetBodySlot() { return CreateMemberProxy<Builder, ISqlAlterRoleBody>(this, m=>ref m.body); }

            protected override SqlAlterRole BuildImpl()
            {
                // With an Origin, the node is rebuilt through Copy, so a null from either GetValue
                // falls back to the origin's member.
                if (this.Origin != null)
                    return this.Origin.Copy(this.roleName.GetValue(), this.body.GetValue(), this.CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.AlterRole(this.roleName.GetValue(), this.body.GetValue(), this.Comments);
                }
                catch(ArgumentNullException e)
                {
                    // An ArgumentNullException raised while emitting a node without an origin is
                    // rethrown as the exception that GetMissingMemberException builds from it.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    
    }
}
