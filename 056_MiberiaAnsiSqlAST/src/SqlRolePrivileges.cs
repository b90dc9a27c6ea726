/*
 * An immutable syntax-tree node whose only child is a list of role names. It carries the plumbing
 * shared by compound nodes: slot access for tree walkers, copying and replacement through SqlEmit,
 * a lazily created factory for error nodes and builders, a serializer keyed by a fixed long, and a
 * mutable Builder. New nodes pass through MemberValidation, which rejects a null list before the
 * field is set, while the serializer and error-node paths use protected constructors that skip
 * that check. The Builder holds either a finished SqlNameList or a nested builder for it, and
 * BuildImpl prefers the nested builder.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlRolePrivileges : SqlCompound, ISqlPrivilegesBody
    {
        /// <summary>
        /// The validated constructors assign a non-null list here; the error-node and text
        /// constructors never assign it.
        /// </summary>
        public readonly SqlNameList Names;

        public const string NodeName = "RolePrivileges";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tie serialized data to this node type, so it must stay
        /// distinct from the keys of other node types.
        /// </summary>
        private const long uniqueKey = 639276723485542932L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.RolePrivileges; }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only slot, matching SlotCount of 1; any other index throws.
            if (index == 0)
                return slot.Fill(Names);
            throw new ArgumentException("Index out of bounds");
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlRolePrivileges, SqlRolePrivileges.Builder> Factory
        {
            // Created on first access and then cached; there is no locking, so threads racing on
            // first access may each create one and the last assignment is kept.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlRolePrivileges Copy(Sequence<SqlName, SqlComma> names = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The child list is copied with the optional replacement sequence and the same tracker
            // source, and the new node is then produced by SqlEmit rather than a constructor here.
            SqlRolePrivileges copy = SqlEmit.Instance.CreateRolePrivileges(Names.Copy(names, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The context maps the child first, then a fresh node is emitted around the result;
            // the readonly field of this node is left as it was.
            return SqlEmit.Instance.CreateRolePrivileges(ctx.Apply<SqlNameList>(Names));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlNameList names)
        {
            // Returns true or throws; it returns a bool so it can sit inside a
            // constructor-initializer ternary, which runs before the chained constructor.
            string expr = (names is null) ? "Names" : null;
            if (expr != null)
            {
                throw new System.ArgumentNullException(expr, "SqlRolePrivileges must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Validating entry point for new nodes; the literal 0 only selects the unchecked overload
        /// below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlRolePrivileges(SqlNameList names)
            : this(MemberValidation(names) ? names : null, 0)
        {
        }
        /// <summary>
        /// Assigns Names with no check; the int parameter exists only to give this signature a
        /// distinct shape, and the serializer calls it directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRolePrivileges(SqlNameList names, int __filler)
            : base(0)
        {
            this.Names = names;
        }
        /// <summary>
        /// Same validation as above, but also records the source location and marks the node as not
        /// an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlRolePrivileges(SqlNameList names, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(names) ? names : null)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRolePrivileges(ref LocationInfo locationInfo, SqlNameList names)
            : base(ref locationInfo, false)
        {
            this.Names = names;
        }
        
        /// <summary>
        /// Leaves Names unassigned; the caller decides through isError whether the node counts as
        /// an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRolePrivileges(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlRolePrivileges(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlRolePrivileges(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRolePrivileges(PlainAtom node)
            : base(node)
        {
        }
    }

    public partial class SqlRolePrivileges
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlRolePrivileges, SqlRolePrivileges.Builder>
        {
            /// <summary>
            /// Goes through the location constructor, which passes isError as true.
            /// </summary>
            protected override SqlRolePrivileges CreateErrorNode(ref LocationInfo location)
            {
                return new SqlRolePrivileges(ref location);
            }
            protected override SqlRolePrivileges CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlRolePrivileges(text);
            }
            public override SqlRolePrivileges.Builder CreateBuilder(SqlRolePrivileges node)
            {
                return new SqlRolePrivileges.Builder(node);
            }
        } 

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlRolePrivileges>
        {
            public override long Key
            {
                get { return SqlRolePrivileges.uniqueKey; }
            }
            protected override void WriteChildren(SqlRolePrivileges node, SerializerContext ctx)
            {
                 // Only Names is written, and CreateObject reads back exactly one value in the
                 // same position.
                 ctx.Write(node.Names);
            }
            protected override SqlRolePrivileges CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked constructor, so MemberValidation does not run on deserialized
                // data.
                return new SqlRolePrivileges((SqlNameList)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlRolePrivileges>
        {
            /// <summary>
            /// Holds either a finished list value or a nested builder for it.
            /// </summary>
            private BaseBuilder.Member<SqlNameList> names;

            public Builder(SqlRolePrivileges origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    // Seeding from the origin lets an edit start from the existing list instead of
                    // an empty member.
                    names.Value = origin.Names;
                }
            }
            public override int TypeId
            {
                get { return SqlConstants.RolePrivileges; }
            }
            public SqlNameList Names
            {
                get { return names.Value; }
                // Null is rejected here, not at build time.
                set { names.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Names value can't be null."), this); }
            }
            public TBuilder GetNamesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlNameList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by reference so the base builder can update it in place.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlNameList, TNode, TBuilder>(factory, ref names);
            }
            public SqlNameList.Builder GetNamesBuilder()
            {
                return GetNamesBuilder<SqlNameList, SqlNameList.Builder>(SqlNameList.Factory);
            }
            public void SetNamesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlNameList
            {
                names.SetBuilder((IAstBuilder<SqlNameList>)builder, this);
            }
            public MemberProxy<SqlNameList> GetNamesSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's own member
                // field.
                return BaseBuilder.CreateMemberProxy<SqlRolePrivileges.Builder, SqlNameList>(this, b => ref b.names);
            }
            protected override SqlRolePrivileges BuildImpl()
            {
                try
                {
                    // A nested builder's result takes precedence over the stored Value; the stored
                    // Value is used only when no nested builder is set.
                    return SqlEmit.Instance.RolePrivileges(((IBuilder<SqlNameList>)names.Builder)?.Build() ?? names.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // Any ArgumentNullException from building is rethrown as the missing-member
                    // exception from GetMissingMemberException.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
