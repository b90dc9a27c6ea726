/*
 * Defines an immutable AST node with one ISqlTopLevelStatement child, plus what the framework
 * needs around it: validating constructors, error-node constructors, positional slot access, copy
 * and replace, a binary serializer and a mutable Builder. Normal creation goes through an internal
 * constructor that null-checks the child before storing it. The Builder either copies an existing
 * node with its edited value or asks SqlEmit for a new one. In both cases the child is assigned
 * once, at construction.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.AnsiSql.AST
{
    /// <abstract> false </abstract>
    /// <summary>
    /// &lt;sql routine spec&gt; ::=
    ///[ &lt;sql-data access indication&gt; ] |
    ///[ &lt;dynamic result sets characteristic&gt; ]
    ///[ &lt;null-call clause&gt; ]
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SqlRoutineSpec : SqlRoutineBody
    {
        /// <summary>
        /// The only child. The error constructors never assign it, so it stays null on error nodes.
        /// </summary>
        public readonly ISqlTopLevelStatement ProcedureStatement;
        public const string NodeName = "RoutineSpec";
        /// <summary>
        /// Cached NodeFactory, created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type in serialized data through Serializer.Key. Changing it means
        /// data written with the old value no longer maps to this serializer.
        /// </summary>
        private const long @uniqueKey = 639276723486386433L;

        /// <summary>
        /// Calls MemberValidation inside the this(...) argument list, so the null check runs before
        /// any base constructor. MemberValidation either throws or returns true, so the ternary
        /// always passes procedureStatement through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRoutineSpec(ISqlTopLevelStatement procedureStatement) : this(MemberValidation(procedureStatement) ? procedureStatement : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(ISqlTopLevelStatement procedureStatement)
        {
            // A null child is mapped to its member name, which becomes the ParamName of the thrown
            // exception.
            string missingMember = procedureStatement == null ? "ProcedureStatement" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlRoutineSpec must not contain null members.");
            }

            return true;
        }
        /// <summary>
        /// Stores the child without checking it. The int parameter only tells this overload apart
        /// from the validating one; Serializer.CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRoutineSpec(ISqlTopLevelStatement procedureStatement, int __filler) : base(0)
        {
            ProcedureStatement = procedureStatement;
        }

        /// <summary>
        /// Same validation as the first constructor, but keeps the given source location and passes
        /// isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRoutineSpec(ISqlTopLevelStatement procedureStatement, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(procedureStatement) ? procedureStatement : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlRoutineSpec(ref LocationInfo locationInfo, ISqlTopLevelStatement procedureStatement) : base(ref locationInfo, false)
        {
            ProcedureStatement = procedureStatement;
        }

        /// <summary>
        /// Lets subclasses choose the error flag; the child is left unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRoutineSpec(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node built from raw text atoms, which NodeFactory uses; ProcedureStatement stays
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRoutineSpec(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node tied only to a location, with isError forced to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRoutineSpec(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlRoutineSpec(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.RoutineSpec; } }

        /// <summary>
        /// Exposes children by position for generic traversal. Index 0 is the only valid index,
        /// matching SlotCount of 1, and any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(ProcedureStatement);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlRoutineSpec, SqlRoutineSpec.Builder> Factory
        {
            get
            {
                return factory ??= new NodeFactory();
            }
        }

        /// <summary>
        /// A null argument means keep the current child, so Copy cannot clear it. Copy() yields a
        /// new node with the same statement, and Copy(s) yields one holding s.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlRoutineSpec Copy(ISqlTopLevelStatement procedureStatement = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateRoutineSpec(procedureStatement: procedureStatement ?? this.ProcedureStatement);
            // Records the result as a copy of this node through the optional token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over the child and builds a fresh node from whatever it returns.
            return SqlEmit.Instance.CreateRoutineSpec(ctx.Apply<ISqlTopLevelStatement>(this.ProcedureStatement));
        }

        /// <summary>
        /// Represents the RoutineSpec AST node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlRoutineSpec, SqlRoutineSpec.Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads route to the error constructors, so factory-made
            /// error nodes have no child.
            /// </summary>
            protected override SqlRoutineSpec CreateErrorNode(ref LocationInfo location)
            {
                return new SqlRoutineSpec(ref location);
            }

            protected override SqlRoutineSpec CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlRoutineSpec(text);
            }

            public override SqlRoutineSpec.Builder CreateBuilder(SqlRoutineSpec node)
            {
                return new SqlRoutineSpec.Builder(node);
            }
        }
        /// <summary>
        /// The RoutineSpec node serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlRoutineSpec>
        {
            public override long Key => SqlRoutineSpec.@uniqueKey;

            /// <summary>
            /// Writes the single child, which CreateObject reads back from the same position.
            /// </summary>
            protected override void WriteChildren(SqlRoutineSpec node, SerializerContext ctx)
            {
                ctx.Write<ISqlTopLevelStatement>(node.ProcedureStatement);
            }

            protected override SqlRoutineSpec CreateObject(SerializerContext ctx)
            {
                // Rebuilds through the non-validating constructor, so no null check runs when
                // reading.
                return new SqlRoutineSpec((ISqlTopLevelStatement)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder for RoutineSpec.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlRoutineSpec>
        {
            /// <summary>
            /// Holds either a finished child node or a nested builder for it.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<ISqlTopLevelStatement> procedureStatement;

            public Builder(SqlRoutineSpec origin = null)
                : base(origin)
            {
                // When editing an existing node, starts from its child so that an unedited member
                // carries over.
                if (origin != null)
                {
                    procedureStatement.Value = origin.ProcedureStatement;
                }
            }

            public override int TypeId => SqlConstants.RoutineSpec;

            /// <summary>
            /// ProcedureStatement
            /// </summary>
            public ISqlTopLevelStatement ProcedureStatement
            {
                get
                {
                    return procedureStatement.Value;
                }
                set
                {
                    // Null is rejected here, when the value is set.
                    if (value == null)
                    {
                        throw new ArgumentNullException(nameof(value), $"{nameof(SqlRoutineSpec.Builder.ProcedureStatement)} value can't be null.");
                    }

                    procedureStatement.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns a builder for the child, obtained through the given factory and tied to this
            /// member slot.
            /// </summary>
            public TBuilder GetProcedureStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlTopLevelStatement where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<ISqlTopLevelStatement, TNode, TBuilder>(factory, ref this.procedureStatement);
            }

            /// <summary>
            /// Attaches a nested builder in place of a finished node for this member.
            /// </summary>
            public void SetProcedureStatementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlTopLevelStatement
            {
                this.procedureStatement.SetBuilder(builder, this);
            }

            public MemberProxy<ISqlTopLevelStatement> GetProcedureStatementSlot()
            {
                // The static lambda returns a reference to the field, so the proxy works on this
                // builder's own member.
                return CreateMemberProxy<SqlRoutineSpec.Builder, ISqlTopLevelStatement>(this, static (SqlRoutineSpec.Builder builder) => ref builder.procedureStatement);
            }

            /// <summary>
            /// With an origin, the result is a Copy of that origin carrying the builder's value and
            /// its CopyTrackerToken. Otherwise SqlEmit creates the node, and a missing child's
            /// ArgumentNullException is converted through GetMissingMemberException.
            /// </summary>
            protected override SqlRoutineSpec BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(procedureStatement.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.RoutineSpec(procedureStatement.GetValue());
                }
                catch (ArgumentNullException argumentException)
                {
                    throw GetMissingMemberException(argumentException);
                }
            }
        }
    }
}
