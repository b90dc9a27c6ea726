using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
	/// <group>SPs;Literals;Conditions;Exceptions</group>
	/// <include file='XMLComments.xml' path='Doc/Members/Member[@name="T:SqlOrException"]/*' />
	public class SqlOrException : SqlCompound
	{
        public readonly SqlKeyword Or;
        public readonly ISqlExceptionValue Exception;
        public const string NodeName = "OrException";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723486162873L;

        #region Constructors

        //Children list constructor Custom
        [ExcludeFromCodeCoverage]
        internal SqlOrException(SqlKeyword or, ISqlExceptionValue exception) : this(MemberValidation(or, exception) ? or : default, exception, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword or, ISqlExceptionValue exception)
        {
            // Checks Or before Exception, and names only the first null member.
            string s = or is null ? "Or" :
                exception is null ? "Exception" :
            null;

            if (s != null)
            {
                throw new ArgumentNullException(s, "SqlOrException must not contain null members.");
            }
			return true;
        }

        /// <summary>
        /// Unchecked overload chosen by the extra int; it is used by deserialization and by the
        /// validating constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlOrException(SqlKeyword or, ISqlExceptionValue exception, int __filler) : base(0)
        {
            Or = or;
            Exception = exception;
        }

        //Location constructor Custom
        [ExcludeFromCodeCoverage]
        internal SqlOrException(SqlKeyword or, ISqlExceptionValue exception, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(or, exception) ? or : default, exception) { }

        [ExcludeFromCodeCoverage]
        protected SqlOrException(ref LocationInfo locationInfo, SqlKeyword or, ISqlExceptionValue exception) : base(ref locationInfo, false)
        {
            Or = or;
            Exception = exception;
        }

        [ExcludeFromCodeCoverage]
        protected SqlOrException(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		//Parsing constructors Custom
        [ExcludeFromCodeCoverage]
		protected internal SqlOrException(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
		protected internal SqlOrException(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlOrException(PlainAtom node) : base(node) { }
        #endregion

        #region Methods and Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.OrException;

        /// <summary>
        /// Retrieves the child at the given slot index
        /// </summary>
        /// <param name="index">Requested slot</param>
        /// <param name="slot">Slot object to fill with the child</param>
        /// <returns>1 if the slot is filled, 0 otherwise</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Or comes before Exception; this order must agree with the serializer and with
            // SlotCount.
            if (index == 0) return slot.Fill(Or);
            if (index == 1) return slot.Fill(Exception);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion

        #region Static Usage

        [ExcludeFromCodeCoverage]
        public static Factory<SqlOrException, Builder> Factory => factory ?? (factory = new NodeFactory());
        
        #endregion

        /// <summary>
        /// Copies the node with the provided new children.
        /// </summary>
        /// <remarks>
        /// This method follows a constructor chaining approach where:
        /// - It calls the method <see cref="SqlEmit" />, which is expected to eventually call a shared protected copy method.
        /// - Each intermediate constructor checks if the provided children are null, replacing them as necessary before eventually calling a parameterless copy method.
        /// </remarks>
        /// <param name="exception">[Optional] a replacement for the exception property.</param>
        /// <param name="trackerTokenSource">A token to track copy operations within the configured copy context. Can be <c>null</c> if tracking is not required.</param>
        /// <returns>A copy of the node with updated children.</returns>
        [ExcludeFromCodeCoverage]
        public SqlOrException Copy(ISqlExceptionValue exception = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The Or keyword is always taken from this node; only Exception can be replaced, and
            // null keeps the current one.
            SqlOrException newObj = SqlEmit.Instance.CreateOrException(Or, exception ?? Exception);
            TrackCopy(newObj, trackerTokenSource);
            return newObj;
        }

        /// <summary>
        /// Replaces the node using the configured replacement rules.
        /// </summary>
        /// <param name="ctx">A turbo context that stores replacements to be applied.</param>
        /// <returns>A replaced version of the node if a replacement rule was defined; otherwise, the original node is returned unchanged.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateOrException(ctx.Apply(Or), ctx.Apply(Exception));
        }

        [ExcludeFromCodeCoverage]
        new class NodeFactory : Factory<SqlOrException, Builder>
        {
            protected override SqlOrException CreateErrorNode(ref LocationInfo location) => new SqlOrException(ref location);

            protected override SqlOrException CreateErrorNode(Sequence<PlainAtom> text) => new SqlOrException(text);

            public override Builder CreateBuilder(SqlOrException node) => new Builder(node);

        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new internal class Serializer : CompoundSerializer<SqlOrException>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlOrException node, SerializerContext ctx)
            {
                // Written as Or then Exception; CreateObject reads them back in the same
                // left-to-right order.
                ctx.Write(node.Or);
                ctx.Write(node.Exception);
            }

            protected override SqlOrException CreateObject(SerializerContext ctx)
            {
                return new SqlOrException((SqlKeyword)ctx.Read(), (ISqlExceptionValue)ctx.Read(), 0);
            }

        }

        [ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<SqlOrException>
        {
            /// <group>Building</group>
            /// <capture content="Attribute Name" file="XMLComments.xml" path="ndoc/members[@name='member-doc-content']" manual="true" />
            Member<ISqlExceptionValue> exception;

            #region Node Members
            #endregion

            [ExcludeFromCodeCoverage]
            public Builder(SqlOrException origin = default) : base(origin)
            {
                // Only Exception is carried over; the builder holds no Or member, so Or comes from
                // the origin on copy or from the factory otherwise.
                if (origin != default)
                {
                    exception.Value = origin.Exception;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId => SqlConstants.OrException;

            [ExcludeFromCodeCoverage]
            public ISqlExceptionValue Exception
            {
                get => exception.Value;
                set => exception.SetValue(
                    value ?? throw new ArgumentNullException(nameof(value), "Exception value can't be null."),
                    this
);
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetExceptionBuilder<
                TNode,
                TBuilder
                >(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class,
                    ISqlExceptionValue
                where TBuilder : BaseBuilder,
                    IAstBuilder<TNode>
                => GetBuilder(factory, ref exception);

            [ExcludeFromCodeCoverage]
            public void SetExceptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlExceptionValue
                => exception.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<ISqlExceptionValue> GetExceptionSlot()
                => CreateMemberProxy<Builder, ISqlExceptionValue>(this, b => ref b.exception);

            [ExcludeFromCodeCoverage]
            protected override SqlOrException BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, comments are not passed on; the copy keeps whatever the
                    // origin supplies.
                    return Origin.Copy(exception.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // With no origin the factory supplies the Or keyword; a null exception here
                    // becomes a missing-member error.
                    return SqlEmit.Instance.OrException(exception.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
