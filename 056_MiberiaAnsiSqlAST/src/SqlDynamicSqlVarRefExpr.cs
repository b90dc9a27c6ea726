/*
 * Wraps any ISqlName as an expression node with atomic precedence, so a name can appear where an
 * expression is expected. Its single member, VarRef, is exposed as the only child slot. The
 * internal constructors reject a null VarRef before delegating, while serialization and error
 * construction use unchecked protected overloads. The nested Builder holds VarRef, or a nested
 * builder for it, and produces a node by copying an origin or by calling the SqlEmit instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlDynamicSqlVarRefExpr : SqlExpr
    {
        /// <summary>
        /// Typed as the ISqlName interface rather than a concrete node, so any name implementation,
        /// SqlDynamicSqlVarRef among them, can be stored here.
        /// </summary>
        public readonly ISqlName VarRef;

        public const string NodeName = "DynamicSqlVarRefExpr";

        /// <summary>
        /// Validation runs inside the initializer: MemberValidation either throws
        /// ArgumentNullException naming VarRef or returns true, so varRef is always passed on.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDynamicSqlVarRefExpr(ISqlName varRef) :
            this(MemberValidation(varRef) ? varRef : null, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(ISqlName varRef)
        {
            var argName =
                 varRef == null ? "VarRef"
                             : null;
            if (argName != null)
            {
                throw new ArgumentNullException(argName, "SqlDynamicSqlVarRefExpr must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int separates this unchecked overload from the validating one; the
        /// serializer's CreateObject calls it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDynamicSqlVarRefExpr(ISqlName varRef, int __filler) : base(0)
        {
            this.VarRef = varRef;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDynamicSqlVarRefExpr(ISqlName varRef, ref LocationInfo locationInfo) :
             this(ref locationInfo,  MemberValidation(varRef) ? varRef : null)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDynamicSqlVarRefExpr(ref LocationInfo locationInfo, ISqlName varRef) : base(ref locationInfo, false)
        {
            this.VarRef = varRef;
        }

        /// <summary>
        /// From here on, the constructors leave VarRef unset. The location-only and text
        /// constructors back the factory's error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDynamicSqlVarRefExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlDynamicSqlVarRefExpr(Sequence<PlainAtom> text) : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlDynamicSqlVarRefExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Exported as an ISerializerDelegate. WriteChildren writes the single child typed as
        /// ISqlName, and CreateObject reads one value and casts it back.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDynamicSqlVarRefExpr>
        {
            public override long Key { get { return SqlDynamicSqlVarRefExpr.uniqueKey; } }

            protected override void WriteChildren(SqlDynamicSqlVarRefExpr node, SerializerContext ctx)
            {
                ctx.Write<ISqlName>(node.VarRef);
            }

            protected override SqlDynamicSqlVarRefExpr  CreateObject(SerializerContext ctx)
            {
                return new SqlDynamicSqlVarRefExpr(
                    (ISqlName)ctx.Read(), 0
                );
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDynamicSqlVarRefExpr(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Created lazily by the Factory getter and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDynamicSqlVarRefExpr, Builder>
        {
            protected override SqlDynamicSqlVarRefExpr CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDynamicSqlVarRefExpr(ref location);
            }

            protected override SqlDynamicSqlVarRefExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDynamicSqlVarRefExpr(text);
            }

            public override Builder CreateBuilder(SqlDynamicSqlVarRefExpr node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.DynamicSqlVarRefExpr; } }

        /// <summary>
        /// Reports Atomic precedence whatever name is wrapped.
        /// </summary>
        protected internal override Precedence Precedence { get { return Precedence.Atomic; } }

        /// <summary>
        /// Index 0 fills the slot with VarRef. Any other index throws, consistent with SlotCount of
        /// 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(VarRef);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlDynamicSqlVarRefExpr, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null varRef keeps the current one. TrackCopy links the new node to this one through
        /// the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlDynamicSqlVarRefExpr Copy(ISqlName varRef = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var tmpNodeSqlDynamicSqlVarRefExpr = SqlEmit.Instance.CreateDynamicSqlVarRefExpr(        varRef ?? this.VarRef    );
            this.TrackCopy(tmpNodeSqlDynamicSqlVarRefExpr, trackerTokenSource);
            return tmpNodeSqlDynamicSqlVarRefExpr;
        }

        /// <summary>
        /// Rebuilds the node through SqlEmit from the context's result for VarRef.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDynamicSqlVarRefExpr(        ctx.Apply(VarRef)    );
        }

        private const long uniqueKey = 639276723485670520L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502: Avoid excessive complexity")]
        public class Builder : CompoundBuilder<SqlDynamicSqlVarRefExpr>
        {
            /// <summary>
            /// Holds either a VarRef value or a nested builder that will supply it.
            /// </summary>
            private Member<ISqlName> varRef;

            public Builder(SqlDynamicSqlVarRefExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.varRef.Value = origin.VarRef;
                }
            }

            public override int TypeId { get { return SqlConstants.DynamicSqlVarRefExpr; } }

            /// <summary>
            /// Assigning null throws immediately instead of failing later in BuildImpl.
            /// </summary>
            public ISqlName VarRef
            {
                get { return varRef.Value; }
                set { varRef.SetValue(value ?? throw new ArgumentNullException("value", "VarRef value can't be null."), this); }
            }

            /// <summary>
            /// TNode must be a reference type implementing ISqlName, so a builder for any such name
            /// node can be requested through the factory.
            /// </summary>
            public TBuilder GetVarRefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                       where TNode : class, ISqlName
                       where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref varRef);
            }

            public void SetVarRefBuilder<TNode>(IAstBuilder<TNode> builder)
                       where TNode : class, ISqlName
            {
                varRef.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns the varRef field by reference, so the proxy reads and writes this
            /// builder's own member.
            /// </summary>
            public MemberProxy<ISqlName> GetVarRefSlot()
            {
                return CreateMemberProxy(this, m => ref m.varRef);
            }

            /// <summary>
            /// With an origin, the node is a Copy of it using the resolved VarRef. Otherwise
            /// SqlEmit creates the node, and an ArgumentNullException from that call is rethrown as
            /// the missing-member exception. Unlike the variable reference builder, no Comments are
            /// passed here.
            /// </summary>
            protected override SqlDynamicSqlVarRefExpr BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        varRef.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.DynamicSqlVarRefExpr(        varRef.GetValue()    );
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
