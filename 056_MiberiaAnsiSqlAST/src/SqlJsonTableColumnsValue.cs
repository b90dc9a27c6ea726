/*
 * Syntax-tree node, derived from SqlJsonTableColumnsContainer, that pairs one
 * SqlJsonTableColumnsClause with a sequence of SqlJsonTableBehavior entries. Its constructors,
 * slots, serializer, Copy and Replace follow the same scheme as SqlJsonTableColumnsClause, with
 * two children instead of four. The nested Builder differs in holding the clause through a Member
 * that can carry either a finished node or a child builder, so a caller can edit the nested clause
 * in place and have BuildImpl assemble it last. A null child passed to either internal constructor
 * raises ArgumentNullException before the node exists.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    [ExcludeFromCodeCoverage]
    public class SqlJsonTableColumnsValue : SqlJsonTableColumnsContainer
    {
        /// <summary>
        /// Children in slot order: 0 is the clause, 1 is the behavior sequence.
        /// </summary>
        public readonly SqlJsonTableColumnsClause TableColumnsClause;
        public readonly Zenletia.Common.AST.Sequence<SqlJsonTableBehavior> ErrorBehaviour;
        public const string NodeName = "JsonTableColumnsValue";

        /// <summary>
        /// Created on the first read of Factory and reused.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Reported as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723485983958L; 

        /// <summary>
        /// MemberValidation runs while the chained call's arguments are evaluated, so a null child
        /// throws before anything is stored.
        /// </summary>
        internal SqlJsonTableColumnsValue(SqlJsonTableColumnsClause tableColumnsClause, Zenletia.Common.AST.Sequence<SqlJsonTableBehavior> errorBehaviour) 
			: this(MemberValidation(tableColumnsClause, errorBehaviour) ? tableColumnsClause : null, errorBehaviour, 0) 
		{
		}
        
        /// <summary>
        /// Checks tableColumnsClause first, so if both are null the exception names
        /// TableColumnsClause; returns true only to fit the conditional in the constructor
        /// initializers.
        /// </summary>
        private static bool MemberValidation(SqlJsonTableColumnsClause tableColumnsClause, Zenletia.Common.AST.Sequence<SqlJsonTableBehavior> errorBehaviour)
        {
            var genericErrorMessage = "SqlJsonTableColumnsValue must not contain null members.";

            if (tableColumnsClause == null) 
				throw new ArgumentNullException("TableColumnsClause", genericErrorMessage);
            if (errorBehaviour == null) 
				throw new ArgumentNullException("ErrorBehaviour", genericErrorMessage);
			return true;
        }

        /// <summary>
        /// Stores children without checks; the validating constructor and the Serializer reach it,
        /// and the int only distinguishes the overload.
        /// </summary>
        protected SqlJsonTableColumnsValue(SqlJsonTableColumnsClause tableColumnsClause, Zenletia.Common.AST.Sequence<SqlJsonTableBehavior> errorBehaviour, int __filler) : base(0) 
        {
            TableColumnsClause = tableColumnsClause;
            ErrorBehaviour = errorBehaviour;
        }

		internal SqlJsonTableColumnsValue(SqlJsonTableColumnsClause tableColumnsClause, Zenletia.Common.AST.Sequence<SqlJsonTableBehavior> errorBehaviour, ref LocationInfo locationInfo) 
			: this(ref locationInfo, MemberValidation(tableColumnsClause, errorBehaviour) ? tableColumnsClause : null, errorBehaviour) 
		{
		}

        /// <summary>
        /// Stores children with a location and marks the node as not an error; the remaining
        /// protected forms build nodes whose child fields stay null.
        /// </summary>
        protected SqlJsonTableColumnsValue(ref LocationInfo locationInfo, SqlJsonTableColumnsClause tableColumnsClause, Zenletia.Common.AST.Sequence<SqlJsonTableBehavior> errorBehaviour) : base(ref locationInfo, isError: false) 
        {
            TableColumnsClause = tableColumnsClause;
            ErrorBehaviour = errorBehaviour;
        }

        protected SqlJsonTableColumnsValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
		}

        protected internal SqlJsonTableColumnsValue(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        protected internal SqlJsonTableColumnsValue(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }
        protected SqlJsonTableColumnsValue(PlainAtom node) : base(node)
        {
        }

        protected override int AstType => SqlConstants.JsonTableColumnsValue;

        /// <summary>
        /// Index 0 fills the slot with the clause, at index 1 the sequence fills it, and any other
        /// index, 2 included, throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(TableColumnsClause);
                case 1:
                    return ErrorBehaviour.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 2;


        public static Zenletia.Common.AST.Factory<SqlJsonTableColumnsValue, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Each null argument keeps the current child, so Copy() with no arguments rebuilds the
        /// node with the same children, and no child can be cleared this way.
        /// </summary>
        public SqlJsonTableColumnsValue Copy(SqlJsonTableColumnsClause tableColumnsClause = null, Zenletia.Common.AST.Sequence<SqlJsonTableBehavior> errorBehaviour = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SqlEmit.Instance.CreateJsonTableColumnsValue(tableColumnsClause ?? TableColumnsClause, errorBehaviour ?? ErrorBehaviour);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through ctx.Apply before the replacement node is emitted.
            return SqlEmit.Instance.CreateJsonTableColumnsValue(ctx.Apply(TableColumnsClause), ctx.Apply(ErrorBehaviour));
        }

        private class NodeFactory : Factory<SqlJsonTableColumnsValue, Builder>
        {
            protected override SqlJsonTableColumnsValue CreateErrorNode(ref LocationInfo location)
            {
                return new SqlJsonTableColumnsValue(ref location);
            }

            protected override SqlJsonTableColumnsValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlJsonTableColumnsValue(text);
            }

            public override Builder CreateBuilder(SqlJsonTableColumnsValue node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlJsonTableColumnsValue>
        {
            public override long Key
            {
                get { return SqlJsonTableColumnsValue.uniqueKey; }
            }

            protected override void WriteChildren(SqlJsonTableColumnsValue node, SerializerContext ctx)
            {
                ctx.Write(node.TableColumnsClause);
                node.ErrorBehaviour.Serialize(ctx);
            }

            protected override SqlJsonTableColumnsValue CreateObject(SerializerContext ctx)
            {
                // Reads clause then sequence, matching WriteChildren, and stores them through the
                // unchecked filler constructor.
                return new SqlJsonTableColumnsValue((SqlJsonTableColumnsClause)ctx.Read(), Zenletia.Common.AST.Sequence<SqlJsonTableBehavior>.Read(ctx), 0);
            }
        }
        [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlJsonTableColumnsValue>
        {
            /// <summary>
            /// Holds either a finished clause or a builder for one; BuildImpl prefers the builder's
            /// output.
            /// </summary>
            private Member<SqlJsonTableColumnsClause> tableColumnsClause;
            private Zenletia.Common.AST.Sequence<SqlJsonTableBehavior> errorBehaviour;
            private SequenceBuilder<SqlJsonTableBehavior> errorBehaviourBuilder; 

			public Builder(SqlJsonTableColumnsValue origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Seeding from origin means BuildImpl reuses the existing children when
					// nothing is set.
					tableColumnsClause.Value = origin.TableColumnsClause;
					errorBehaviour = origin.ErrorBehaviour;
				}
			}

            public override int TypeId 
            {
                get { return SqlConstants.JsonTableColumnsValue; }
            }

            public SqlJsonTableColumnsClause TableColumnsClause
            {
                // Rejects null at once instead of leaving the failure to BuildImpl.
                set { tableColumnsClause.SetValue(value ?? throw new ArgumentNullException("value", "TableColumnsClause value can't be null."), this); }
                get { return tableColumnsClause.Value; }
            }

            public TBuilder GetTableColumnsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlJsonTableColumnsClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member by reference, so GetBuilder can update it in place.
                return GetBuilder(factory, ref tableColumnsClause);
            }

            /// <summary>
            /// Overload using SqlJsonTableColumnsClause.Factory, whose builders are
            /// SqlJsonTableColumnsClause.Builder.
            /// </summary>
            public SqlJsonTableColumnsClause.Builder GetTableColumnsClauseBuilder()
            {
                return GetTableColumnsClauseBuilder(SqlJsonTableColumnsClause.Factory);
            }

            public void SetTableColumnsClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlJsonTableColumnsClause
            {
                // Attaches an existing clause builder to the member, passing this builder along.
                tableColumnsClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlJsonTableColumnsClause> GetTableColumnsClauseSlot()
            {
                // The ref-returning lambda lets the proxy reach the tableColumnsClause field
                // itself.
                return CreateMemberProxy(this, (builder) => ref builder.tableColumnsClause);
            }

			public SequenceBuilder<SqlJsonTableBehavior> ErrorBehaviourBuilder
            {
                // Created lazily from the current errorBehaviour and dropped by the ErrorBehaviour
                // setter.
                get { return errorBehaviourBuilder ?? (errorBehaviourBuilder = CreateSequenceBuilder<SqlJsonTableBehavior>(errorBehaviour)); }
            } 
    
            public Zenletia.Common.AST.Sequence<SqlJsonTableBehavior> ErrorBehaviour
            {
                set 
				{
                    // Clearing errorBehaviourBuilder after storing the value stops older builder
                    // edits from overriding it in BuildImpl.
                    errorBehaviour = value;
                    SetModified();
					errorBehaviourBuilder = null;
                }
                get 
				{
                    return errorBehaviour;
                } 
            }

            /// <summary>
            /// Builder output wins over stored values for both children. With an origin, Copy keeps
            /// the origin's child for any null result; without one, SqlEmit builds a new node, and
            /// a null child's ArgumentNullException becomes a missing-member exception.
            /// </summary>
            protected override SqlJsonTableColumnsValue BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						tableColumnsClause.Builder?.Build() ?? tableColumnsClause.Value, 
						errorBehaviourBuilder?.Build() ?? errorBehaviour, 
						CopyTrackerToken);
				}

				try
				{
					return SqlEmit.Instance.JsonTableColumnsValue(
						tableColumnsClause.Builder?.Build() ?? tableColumnsClause.Value, 
						errorBehaviourBuilder?.Build() ?? errorBehaviour);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
        }
    }
}
