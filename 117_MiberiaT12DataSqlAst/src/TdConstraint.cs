/*
 * Represents a constraint option in the syntax tree: a keyword, an operator and a comma-separated
 * sequence of expressions. Its construction, validation, copying, replacement and serialization
 * follow the same pattern as the collation option, with the expression list as the only
 * replaceable part. The list is a Sequence, not a single token, so the slot filling, serialization
 * and builder all handle it through sequence-specific calls. The Builder accepts either a whole
 * sequence or edits through a sequence builder, and the builder's content wins when it exists.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    public class TdConstraint : TdOption
    {
        public readonly SqlKeyword Constraint;
        public readonly SqlOperator Equal;
        public readonly Sequence<SqlExpr, SqlComma> ConstraintExpression;
        public const string NodeName = "Constraint";
        /// <summary>
        /// Returned by Serializer.Key to tag this node type when it is serialized.
        /// </summary>
        private const long uniqueKey = 639276723624397967L;

        /// <summary>
        /// MemberValidation throws for the first null child or returns true, so constraint is
        /// passed on unchanged to the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdConstraint(SqlKeyword constraint, SqlOperator equal, Sequence<SqlExpr, SqlComma> constraintExpression)
            : this((MemberValidation(constraint, equal, constraintExpression) ? constraint : null), equal, constraintExpression, 0)
        {
        }

        /// <summary>
        /// Checks children in the order Constraint, Equal, ConstraintExpression. A null sequence
        /// reference fails, but an empty sequence object passes, because only the reference is
        /// tested.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword constraint, SqlOperator equal, Sequence<SqlExpr, SqlComma> constraintExpression)
        {
            var nullMember = constraint == null ? "Constraint" :
                                  equal == null ? "Equal" :
                                  constraintExpression == null ? "ConstraintExpression" :
                                  default(string);
            if (nullMember != null) throw new System.ArgumentNullException(nullMember, "TdConstraint must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the children without checks. The int parameter only separates this overload from
        /// the validating one, and Serializer.CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdConstraint(SqlKeyword constraint, SqlOperator equal, Sequence<SqlExpr, SqlComma> constraintExpression, int __filler) 
            : base(0)
        {
            this.Constraint = constraint;
            this.Equal = equal;
            this.ConstraintExpression = constraintExpression;
        }
    
        /// <summary>
        /// Validates, then keeps the source location and passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdConstraint(SqlKeyword constraint, SqlOperator equal, Sequence<SqlExpr, SqlComma> constraintExpression, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(constraint, equal, constraintExpression) ? constraint : null), equal, constraintExpression)
        {
    
        }

        [ExcludeFromCodeCoverage]
        protected TdConstraint(ref LocationInfo locationInfo, SqlKeyword constraint, SqlOperator equal, Sequence<SqlExpr, SqlComma> constraintExpression)
            : base(ref locationInfo, false)
        {
            this.Constraint = constraint;
            this.Equal = equal;
            this.ConstraintExpression = constraintExpression;
        }
        [ExcludeFromCodeCoverage]
        protected TdConstraint(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {

        }

        /// <summary>
        /// Error node built from raw text atoms, used by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdConstraint(Sequence<PlainAtom> text)
            : base(text)
        {
            
        }
        /// <summary>
        /// Error node with no children at a location; isError is always true here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdConstraint(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

        }

        [ExcludeFromCodeCoverage]
        protected TdConstraint(PlainAtom node)
            : base(node)
        {

        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.Constraint; } }

        /// <summary>
        /// Slots 0 and 1 hold single tokens. Slot 2 delegates to the sequence's own Fill, which
        /// fills the slot itself, unlike the single-token cases that call slot.Fill. Indexes
        /// outside 0 to 2 throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Constraint);
                case 1: return slot.Fill(this.Equal);
                case 2: return this.ConstraintExpression.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Hands error nodes and builders for this type to shared tree code.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdConstraint, TdConstraint.Builder>
        {
            protected override TdConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new TdConstraint(ref location);
            }

            protected override TdConstraint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdConstraint(text);
            }

            public override Builder CreateBuilder(TdConstraint node)
            {
                return new Builder(node);
            }
        }

        static NodeFactory factory;

        /// <summary>
        /// Lazily created, then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdConstraint, TdConstraint.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Keeps Constraint and Equal. Passing null, or omitting the argument, reuses the current
        /// expression list, so this method cannot produce a node without a list. The copy is
        /// recorded through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdConstraint Copy(Sequence<SqlExpr, SqlComma> constraintExpression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = TdEmit.Instance.CreateConstraint(Constraint, Equal, constraintExpression == null ? ConstraintExpression : constraintExpression);
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// Each child, including the whole expression sequence through the two-type Apply overload,
        /// goes through the replacer before the emitter rebuilds the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateConstraint(ctx.Apply<SqlKeyword>(this.Constraint), ctx.Apply<SqlOperator>(this.Equal), ctx.Apply<SqlExpr, SqlComma>(this.ConstraintExpression));

        }

        /// <summary>
        /// Exported through MEF so that serialization can find this delegate.
        /// </summary>
        [
            ExcludeFromCodeCoverage,
            Export(typeof(ISerializerDelegate))
        ]
        internal class Serializer : CompoundSerializer<TdConstraint>
        {
            public override long Key { get { return TdConstraint.uniqueKey; } }

            /// <summary>
            /// The sequence is written with SequenceExt.Serialize and read back with Sequence.Read.
            /// That order must match CreateObject, whose arguments are evaluated left to right.
            /// </summary>
            protected override void WriteChildren(TdConstraint node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Constraint);
                ctx.Write<SqlOperator>(node.Equal);
                SequenceExt.Serialize<SqlExpr, SqlComma>(node.ConstraintExpression, ctx);
            }

            protected override TdConstraint CreateObject(SerializerContext ctx)
            {
                return new TdConstraint((SqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), 0);
            

            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdConstraint>
        {
            /// <summary>
            /// Holds a whole assigned list. The lazily created sequence builder below, once
            /// requested, takes priority at build time.
            /// </summary>
            private Sequence<SqlExpr, SqlComma> constraintExpression;
			private SequenceBuilder<SqlExpr, SqlComma> constraintExpressionBuilder;
			
            public Builder(TdConstraint origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    constraintExpression = origin.ConstraintExpression;
                }
            }

            public override int TypeId { get { return TdConstants.Constraint; } }
        
            /// <summary>
            /// Seeds the sequence builder with the current list on first access, so edits start
            /// from the origin's expressions when there is one.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> ConstraintExpressionBuilder
            {
                get { return constraintExpressionBuilder ?? (constraintExpressionBuilder = CreateSequenceBuilder(constraintExpression)); }
            }

            public Sequence<SqlExpr, SqlComma> ConstraintExpression
            {
                get { return this.constraintExpression; }
                // Assigning a list discards any pending sequence builder, so the assigned list is
                // what gets built; a later builder access starts from it again. Unlike the
                // collation builder, this setter does not reject null.
                set
                {
                    this.constraintExpression = value;
                    this.SetModified();
                    constraintExpressionBuilder = null;
                }
            }

            /// <summary>
            /// The built sequence builder is used if it exists, and the stored list otherwise. With
            /// an origin, a null result makes Copy keep the origin's list. Without one, the emitter
            /// builds a new node, and an ArgumentNullException from it becomes the base class's
            /// missing-member exception.
            /// </summary>
            protected override TdConstraint BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(constraintExpressionBuilder?.Build() ?? constraintExpression, CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.Constraint(constraintExpressionBuilder?.Build() ?? constraintExpression, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

            
        }
    }
}
