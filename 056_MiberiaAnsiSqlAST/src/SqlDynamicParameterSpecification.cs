/*
 * Represents a dynamic parameter expression as an immutable AST node with a single punctuator
 * child, QuestionMark. The internal constructors check that child for null and then chain to
 * protected constructors that only assign it, while the error constructors build nodes that leave
 * it unset. Generic traversal sees the child through a one-slot table, and Copy, Replace and
 * Builder all produce new nodes through SqlEmit.Instance instead of changing this one. The nested
 * Serializer writes the child and reads it back through the non-validating constructor.
 */
using System.ComponentModel.Composition;
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
	#region class SqlDynamicParameterSpecification

    public class SqlDynamicParameterSpecification
         : SqlExpr
    {
        public readonly SqlPunctuator QuestionMark;
        /// <summary>
        /// The name used to idetify nodes of this type.
        /// </summary>
        public const string NodeName = "DynamicParameterSpecification";

        private const long uniqueKey = 639276723486264894;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation
		(
            SqlPunctuator questionMark)
        {
            // The conditional yields the name of the null member, or null when the member is set,
            // so the exception can name the missing member.
            var __unknownMember = 
                questionMark == null? "QuestionMark":
                null;
			
            if (__unknownMember != null)
            {
                throw new ArgumentNullException(__unknownMember, 
                    "SqlDynamicParameterSpecification must not contain null members.");
            }
            // Returns true so the call can sit inside a constructor-initializer conditional, which
            // makes validation run before chaining; the default branch is never reached because a
            // null member throws first.
            return true;
        }

        protected internal override Precedence Precedence => Precedence.Unary;

        /// <summary>
        /// The __filler argument only selects the protected overload below; its value is not read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDynamicParameterSpecification(
            SqlPunctuator questionMark
        ) : this(
            MemberValidation(questionMark)? questionMark: default,
            __filler: 0)
        {
        }

        /// <summary>
        /// Assigns the member without validation; the serializer's CreateObject calls this overload
        /// with 0 as the filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDynamicParameterSpecification(
            SqlPunctuator questionMark,
            int __filler) : base(0)
        {
            this.QuestionMark = questionMark;
        }

        /// <summary>
        /// Validates, then chains to the protected overload that passes isError false to the base
        /// with the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDynamicParameterSpecification(
            SqlPunctuator questionMark,
            ref LocationInfo locationInfo
        ): this( ref locationInfo,
            MemberValidation(questionMark)? questionMark: default) 
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDynamicParameterSpecification(
            ref LocationInfo locationInfo,
            SqlPunctuator questionMark) : base(ref locationInfo, false)
        {
            this.QuestionMark = questionMark;
		}

        /// <summary>
        /// Leaves QuestionMark null; only the error paths below and in NodeFactory construct nodes
        /// this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected SqlDynamicParameterSpecification(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
		{
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDynamicParameterSpecification(Sequence<PlainAtom> text) : base(text)
		{
		}

        /// <summary>
        /// Error node built from a location: passes isError true and sets no child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDynamicParameterSpecification(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
		{
		}

        [ExcludeFromCodeCoverage]
        protected SqlDynamicParameterSpecification(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.DynamicParameterSpecification;
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, which matches SlotCount of 1; any other index
            // throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.QuestionMark);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
        public static Factory<SqlDynamicParameterSpecification, Builder> Factory
        {
            get
            {
                // The factory is created on first access and then reused.
                return SqlDynamicParameterSpecification.factory
                ?? (SqlDynamicParameterSpecification.factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlDynamicParameterSpecification Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The new node receives the same QuestionMark reference.
            var newNode = SqlEmit.Instance.CreateDynamicParameterSpecification(this.QuestionMark
        );
            // Links the new node to this one through the optional token source.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Lets the replacer context substitute the child before the node is rebuilt.
            return SqlEmit.Instance.CreateDynamicParameterSpecification(
                ctx.Apply(this.QuestionMark)
        );
        }

		[ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDynamicParameterSpecification, Builder>
        {
            protected override SqlDynamicParameterSpecification CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDynamicParameterSpecification(ref location);
            }

            protected override SqlDynamicParameterSpecification CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDynamicParameterSpecification(text);
            }
        
            public override Builder CreateBuilder(SqlDynamicParameterSpecification node) 
            {
                return new Builder(node);
            }
        }

		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlDynamicParameterSpecification>
        {
            /// <summary>
            /// Returns the fixed per-type key constant declared above.
            /// </summary>
            public override long Key { get { return SqlDynamicParameterSpecification.uniqueKey; } }

            protected override void WriteChildren(SqlDynamicParameterSpecification node,
                SerializerContext ctx)
            {
                // Writes the single child, which CreateObject reads back in the same position.
                ctx.Write(node.QuestionMark);
            }

            protected override SqlDynamicParameterSpecification CreateObject(SerializerContext ctx)
            {
                return new SqlDynamicParameterSpecification(
                (SqlPunctuator)ctx.Read()
        , 0);
            }

        }

		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDynamicParameterSpecification>
        {
            public Builder(SqlDynamicParameterSpecification origin = null) : base(origin)
            {
            }

            public override int TypeId => SqlConstants.DynamicParameterSpecification;

            protected override SqlDynamicParameterSpecification BuildImpl()
            {
                if (Origin != null)
                {
                    // A builder made from an existing node rebuilds it by copying.
                    return Origin.Copy(CopyTrackerToken);
                }
                try {
                    // Without an origin only the builder's comments are passed, and any
                    // ArgumentNullException raised here is reported as a missing-member error.
                    return SqlEmit.Instance.DynamicParameterSpecification(
                    Comments);
                    }
                catch (ArgumentNullException __unknownParam)
                {
                    throw this.GetMissingMemberException(__unknownParam);
                }
            }
        }

	}
    #endregion

}
