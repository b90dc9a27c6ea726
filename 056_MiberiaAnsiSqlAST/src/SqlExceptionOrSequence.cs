/*
 * Immutable AST node for an exception condition made of one leading exception value followed by
 * zero or more SqlOrException items, each pairing an OR keyword with another exception value.
 * Internal constructors check that neither member is null and then chain to protected constructors
 * that store them, while the error and parsing constructors leave both members unset. GetSlot
 * exposes the leading exception as slot 0 and the whole sequence as slot 1, and the Serializer
 * writes and reads them in that same order. The nested Builder holds editable copies of both
 * members, taken from an origin node or set one by one, and BuildImpl turns them into a node
 * through Copy or SqlEmit.
 */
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
	/// <include file='XMLComments.xml' path='Doc/Members/Member[@name="T:SqlExceptionOrSequence"]/*' />
	public class SqlExceptionOrSequence : SqlExceptionCondition, ISqlReferencedElement, ISqlNamedElement, ISqlPartiallyReferencedElement
	{
        /// <summary>
        /// The leading exception value; GetName and GetPartialName look only at this member, never
        /// at the items in AdditionalExceptions.
        /// </summary>
        public readonly ISqlExceptionValue Exception;
        /// <summary>
        /// 0..* dups
        /// </summary>
        /// <capture>Miberia.AnsiSql.AST.SqlOrException</capture>
        public readonly Sequence<SqlOrException> AdditionalExceptions;
        public const string NodeName = "ExceptionOrSequence";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key; SqlExceptionNotFound and SqlOrException each hold a
        /// different value of their own.
        /// </summary>
        private const long uniqueKey = 639276723486161773L;

        /// <summary>
        /// Yields null when the leading exception does not implement ISqlName, and also on error
        /// nodes, where Exception is never assigned.
        /// </summary>
        public ISqlName GetName() => Exception as ISqlName;

        /// <summary>
        /// The null-conditional operator makes this null both when Exception is not an
        /// ISqlQualifiedName and when it is null; otherwise the left part of the qualified name is
        /// returned.
        /// </summary>
        public ISqlName GetPartialName() => (Exception as ISqlQualifiedName)?.GetLeftPart();

        public override string GetConditionType()
        {
            // Fixed label that does not depend on how many additional exceptions the node holds.
            return "OR EXCEPTION";
        }

        #region Constructors

        //Children list constructor Custom
        [ExcludeFromCodeCoverage]
        internal SqlExceptionOrSequence(ISqlExceptionValue exception, Sequence<SqlOrException> additionalExceptions) : this(MemberValidation(exception, additionalExceptions) ? exception : default, additionalExceptions, 0) { }

        /// <summary>
        /// Returns true or throws, so the ternary in the calling constructor exists only to run
        /// this check before chaining; when it passes, the exception argument goes on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(ISqlExceptionValue exception, Sequence<SqlOrException> additionalExceptions)
        {
            // The first null member found is named, so with both null the exception names
            // Exception. An empty sequence is not null and passes.
            string s = exception is null ? "Exception" :
                additionalExceptions is null ? "AdditionalExceptions" :
            null;

            if (s != null)
            {
                throw new ArgumentNullException(s, "SqlExceptionOrSequence must not contain null members.");
            }
			return true;
        }

        /// <summary>
        /// Stores the members without checking them; the int parameter only separates this
        /// signature from the validating internal one, and the Serializer calls this directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExceptionOrSequence(ISqlExceptionValue exception, Sequence<SqlOrException> additionalExceptions, int __filler) : base(0)
        {
            Exception = exception;
            AdditionalExceptions = additionalExceptions;
        }

        //Location constructor Custom
        [ExcludeFromCodeCoverage]
        internal SqlExceptionOrSequence(ISqlExceptionValue exception, Sequence<SqlOrException> additionalExceptions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(exception, additionalExceptions) ? exception : default, additionalExceptions) { }

        /// <summary>
        /// Like the constructor above but also records the source location; false marks the node as
        /// not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExceptionOrSequence(ref LocationInfo locationInfo, ISqlExceptionValue exception, Sequence<SqlOrException> additionalExceptions) : base(ref locationInfo, false)
        {
            Exception = exception;
            AdditionalExceptions = additionalExceptions;
        }

        /// <summary>
        /// Sets location and error flag only, so Exception and AdditionalExceptions stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExceptionOrSequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		//Parsing constructors Custom
        [ExcludeFromCodeCoverage]
		protected internal SqlExceptionOrSequence(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node from a location: passes true as the error flag, sets no members, and is what
        /// NodeFactory.CreateErrorNode uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected internal SqlExceptionOrSequence(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlExceptionOrSequence(PlainAtom node) : base(node) { }
        #endregion

        #region Methods and Properties

        /// <summary>
        /// Matches Builder.TypeId; both read SqlConstants.ExceptionOrSequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.ExceptionOrSequence;

        /// <summary>
        /// Retrieves the child at the given slot index
        /// </summary>
        /// <param name="index">Requested slot</param>
        /// <param name="slot">Slot object to fill with the child</param>
        /// <returns>1 if the slot is filled, 0 otherwise</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 holds the single leading exception.
            if (index == 0) return slot.Fill(Exception);
            // Slot 1 is filled by the sequence itself, and its return value is passed straight
            // through.
            if (index == 1) return AdditionalExceptions.Fill(ref slot);
            // Any index other than 0 or 1, negatives included, throws; SlotCount below is 2 to
            // match.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion

        #region Static Usage

        /// <summary>
        /// Created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlExceptionOrSequence, Builder> Factory => factory ?? (factory = new NodeFactory());
        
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
        /// <param name="additionalExceptions">[Optional] a replacement for the additionalExceptions property.</param>
        /// <param name="trackerTokenSource">A token to track copy operations within the configured copy context. Can be <c>null</c> if tracking is not required.</param>
        /// <returns>A copy of the node with updated children.</returns>
        [ExcludeFromCodeCoverage]
        public SqlExceptionOrSequence Copy(ISqlExceptionValue exception = null, Sequence<SqlOrException> additionalExceptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each argument left null keeps the current member, so Copy can never clear a member;
            // for example Copy(additionalExceptions: seq) keeps Exception and swaps only the
            // sequence.
            SqlExceptionOrSequence newObj = SqlEmit.Instance.CreateExceptionOrSequence(exception ?? Exception, additionalExceptions ?? AdditionalExceptions);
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
            // Applies ctx to each member, the sequence as one value, and builds the node from the
            // results through SqlEmit.
            return SqlEmit.Instance.CreateExceptionOrSequence(ctx.Apply(Exception), ctx.Apply(AdditionalExceptions));
        }

        [ExcludeFromCodeCoverage]
        new class NodeFactory : Factory<SqlExceptionOrSequence, Builder>
        {
            /// <summary>
            /// Error nodes made by this factory carry no members.
            /// </summary>
            protected override SqlExceptionOrSequence CreateErrorNode(ref LocationInfo location) => new SqlExceptionOrSequence(ref location);

            protected override SqlExceptionOrSequence CreateErrorNode(Sequence<PlainAtom> text) => new SqlExceptionOrSequence(text);

            public override Builder CreateBuilder(SqlExceptionOrSequence node) => new Builder(node);

        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new internal class Serializer : CompoundSerializer<SqlExceptionOrSequence>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlExceptionOrSequence node, SerializerContext ctx)
            {
                // The leading exception is written first and the sequence after it through its own
                // Serialize; CreateObject must read in this same order.
                ctx.Write(node.Exception);
                node.AdditionalExceptions.Serialize(ctx);
            }

            protected override SqlExceptionOrSequence CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read gets the exception and
                // the sequence is read after it, matching WriteChildren; this constructor skips
                // MemberValidation.
                return new SqlExceptionOrSequence((ISqlExceptionValue)ctx.Read(), Sequence<SqlOrException>.Read(ctx), 0);
            }

        }

        [ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<SqlExceptionOrSequence>
        {
            /// <group>Building</group>
            /// <capture content="Attribute Name" file="XMLComments.xml" path="ndoc/members[@name='member-doc-content']" manual="true" />
            Member<ISqlExceptionValue> exception;
            /// <group>Building</group>
            /// <capture content="Attribute Name" file="XMLComments.xml" path="ndoc/members[@name='member-doc-content']" manual="true" />
            Sequence<SqlOrException> additionalExceptions;
            /// <summary>
            /// Created on demand by AdditionalExceptionsBuilder; while it is set, BuildImpl builds
            /// the sequence from it instead of using additionalExceptions.
            /// </summary>
            SequenceBuilder<SqlOrException> additionalExceptionsBuilder;

            #region Node Members
            #endregion

            [ExcludeFromCodeCoverage]
            public Builder(SqlExceptionOrSequence origin = default) : base(origin)
            {
                // With no origin the exception member stays unset and the sequence null until the
                // caller sets them.
                if (origin != default)
                {
                    // Fills Value directly, bypassing the null check and the SetValue call that
                    // the Exception setter makes.
                    exception.Value = origin.Exception;
                    additionalExceptions = origin.AdditionalExceptions;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId => SqlConstants.ExceptionOrSequence;

            [ExcludeFromCodeCoverage]
            public ISqlExceptionValue Exception
            {
                get => exception.Value;
                // Null is rejected with ArgumentNullException, so this property cannot clear the
                // exception member.
                set => exception.SetValue(
                    value ?? throw new ArgumentNullException(nameof(value), "Exception value can't be null."),
                    this
);
            }

            /// <summary>
            /// Member is used without ever being created, so it is a struct; passing it by ref lets
            /// GetBuilder change this builder's own field rather than a copy.
            /// </summary>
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

            /// <summary>
            /// The lambda returns the field by ref, so the proxy reads and writes this builder's
            /// exception member directly.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<ISqlExceptionValue> GetExceptionSlot()
                => CreateMemberProxy<Builder, ISqlExceptionValue>(this, b => ref b.exception);

            /// <summary>
            /// Created once from the current sequence and cached; setting AdditionalExceptions
            /// drops the cached builder.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public SequenceBuilder<SqlOrException> AdditionalExceptionsBuilder
                => additionalExceptionsBuilder ?? (additionalExceptionsBuilder = CreateSequenceBuilder(additionalExceptions));

            [ExcludeFromCodeCoverage]
            public Sequence<SqlOrException> AdditionalExceptions
            {
                get => additionalExceptions;
                set
                {
                    additionalExceptions = value;
                    SetModified();
                    // Dropping the cached builder makes BuildImpl use the newly assigned sequence
                    // instead of building from a builder made for the old one.
                    additionalExceptionsBuilder = null;
                }
            }

            [ExcludeFromCodeCoverage]
            protected override SqlExceptionOrSequence BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, Copy keeps the origin's members wherever the values passed
                    // here are null; the sequence comes from the cached builder when one exists,
                    // else from the field.
                    return Origin.Copy(exception.GetValue(), additionalExceptionsBuilder?.Build() ?? additionalExceptions, CopyTrackerToken);
                }

                try
                {
                    // Without an origin the node comes from SqlEmit, and an ArgumentNullException
                    // caused by a missing member is rethrown as the exception
                    // GetMissingMemberException returns.
                    return SqlEmit.Instance.ExceptionOrSequence(exception.GetValue(), additionalExceptionsBuilder?.Build() ?? additionalExceptions);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
