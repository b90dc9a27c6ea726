/*
 * Represents a dynamic SQL block as an expression node that holds one ordered sequence of compound
 * branches, exposed as its single child slot. The internal constructors run MemberValidation
 * before delegating. The serializer and the error paths use protected overloads that skip that
 * check. The nested Builder collects or edits branches and produces a node by copying an origin
 * node or by calling the SqlEmit instance. Copy and Replace also create their nodes through
 * SqlEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlDynamicSqlBlockExpr : SqlExpr
    {
        /// <summary>
        /// Left unassigned by the error, text and PlainAtom constructors, so it is null on nodes
        /// built that way.
        /// </summary>
        public readonly Sequence<ICompound> Branches;

        public const string NodeName = "DynamicSqlBlockExpr";

        /// <summary>
        /// Validation has to happen inside the constructor initializer, so MemberValidation either
        /// throws or returns true; the conditional therefore always forwards branches, and its null
        /// arm is never taken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDynamicSqlBlockExpr(Sequence<ICompound> branches) :
            this(MemberValidation(branches) ? branches : null, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming the first null member, here only Branches. It
        /// returns true so it can be used as an expression in a constructor initializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<ICompound> branches)
        {
            var argName =
                 branches == null ? "Branches"
                             : null;
            if (argName != null)
            {
                throw new ArgumentNullException(argName, "SqlDynamicSqlBlockExpr must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only gives this unchecked overload a signature distinct from the
        /// validating internal constructor; base(0) is used instead of a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDynamicSqlBlockExpr(Sequence<ICompound> branches, int __filler) : base(0)
        {
            this.Branches = branches;
        }
        /// <summary>
        /// Same check as the constructor above, but the given source location is kept.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDynamicSqlBlockExpr(Sequence<ICompound> branches, ref LocationInfo locationInfo) :
             this(ref locationInfo,  MemberValidation(branches) ? branches : null)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDynamicSqlBlockExpr(ref LocationInfo locationInfo, Sequence<ICompound> branches) : base(ref locationInfo, false)
        {
            this.Branches = branches;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDynamicSqlBlockExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlDynamicSqlBlockExpr(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node built from a location: isError is forced to true and Branches stays null.
        /// NodeFactory uses this constructor and the text constructor for its error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlDynamicSqlBlockExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Exported as an ISerializerDelegate. WriteChildren and CreateObject each handle the one
        /// branch sequence, so their order must stay matched.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDynamicSqlBlockExpr>
        {
            public override long Key { get { return SqlDynamicSqlBlockExpr.uniqueKey; } }

            protected override void WriteChildren(SqlDynamicSqlBlockExpr node, SerializerContext ctx)
            {
                SequenceExt.Serialize(node.Branches, ctx);
            }

            /// <summary>
            /// Uses the filler constructor, so a deserialized node skips MemberValidation.
            /// </summary>
            protected override SqlDynamicSqlBlockExpr  CreateObject(SerializerContext ctx)
            {
                return new SqlDynamicSqlBlockExpr(
                    Sequence<ICompound>.Read(ctx), 0
                );
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDynamicSqlBlockExpr(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDynamicSqlBlockExpr, Builder>
        {
            protected override SqlDynamicSqlBlockExpr CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDynamicSqlBlockExpr(ref location);
            }

            protected override SqlDynamicSqlBlockExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDynamicSqlBlockExpr(text);
            }

            public override Builder CreateBuilder(SqlDynamicSqlBlockExpr node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.DynamicSqlBlockExpr; } }

        protected internal override Precedence Precedence { get { return Precedence.Atomic; } }

        /// <summary>
        /// Only index 0 exists, matching SlotCount of 1. The branch sequence fills the slot itself
        /// and its return value is passed straight back. Any other index throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return Branches.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlDynamicSqlBlockExpr, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null branches argument keeps this node's own branches, so Copy() with no arguments
        /// builds an equal node through SqlEmit. TrackCopy then links this node to the new one,
        /// using the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlDynamicSqlBlockExpr Copy(Sequence<ICompound> branches = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var tmpNodeSqlDynamicSqlBlockExpr = SqlEmit.Instance.CreateDynamicSqlBlockExpr(        branches ?? this.Branches    );
            this.TrackCopy(tmpNodeSqlDynamicSqlBlockExpr, trackerTokenSource);
            return tmpNodeSqlDynamicSqlBlockExpr;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDynamicSqlBlockExpr(        ctx.Apply(Branches)    );
        }

        private const long uniqueKey = 639276723485666457L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502: Avoid excessive complexity")]
        public class Builder : CompoundBuilder<SqlDynamicSqlBlockExpr>
        {
            /// <summary>
            /// Holds either the origin's branches or the last value assigned. At build time,
            /// branchesBuilder takes priority when it exists.
            /// </summary>
            private Sequence<ICompound> branches;
            private SequenceBuilder<ICompound> branchesBuilder;

            public Builder(SqlDynamicSqlBlockExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.branches = origin.Branches;
                }
            }

            public override int TypeId { get { return SqlConstants.DynamicSqlBlockExpr; } }

            /// <summary>
            /// Created lazily from the current branches on first access and reused afterwards, so
            /// successive edits accumulate in one sequence builder.
            /// </summary>
            public SequenceBuilder<ICompound> BranchesBuilder
            {
                get
                {
                    return branchesBuilder != null
                        ? branchesBuilder
                        : branchesBuilder = CreateSequenceBuilder(branches);
                }
            }


            public Sequence<ICompound> Branches
            {
                get { return branches; }
                // Assigning marks the builder as modified and drops any sequence builder. Earlier
                // BranchesBuilder edits are lost, and the next access starts from the new value.
                set
                {
                    branches = value;
                    SetModified();
                    branchesBuilder = null;
                }
            }


            /// <summary>
            /// With an origin, the result is a Copy of it, and a null sequence falls back to the
            /// origin's own branches. Without an origin, SqlEmit creates the node, and any
            /// ArgumentNullException it throws is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override SqlDynamicSqlBlockExpr BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        branchesBuilder?.Build() ?? branches, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.DynamicSqlBlockExpr(        branchesBuilder?.Build() ?? branches    );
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
