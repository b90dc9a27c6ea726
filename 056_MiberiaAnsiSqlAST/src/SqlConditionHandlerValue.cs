/*
 * Represents one condition-handler value as an immutable syntax node with a single keyword child,
 * and supplies the parts the shared node machinery needs around it. Internal constructors check
 * the child and then hand off to unchecked protected ones, while the error constructors build
 * placeholder nodes with no child. The slot members expose that child by index. Copy and Replace
 * rebuild the node through SqlEmit.Instance. The nested Serializer writes and reads the child in
 * matching order, and the Builder collects a keyword and then either copies an existing node or
 * asks SqlEmit for a new one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// A condition/exception info 
    /// </summary>
    public class SqlConditionHandlerValue : 
        SqlExceptionCondition
    {
        /// <summary>
        /// Nodes made through the validating constructors always have this set, but the error-node
        /// constructors never assign it and leave it null.
        /// </summary>
        public readonly SqlConditionHandlerValueKeyword ConditionValue;
        
        public const string NodeName = "ConditionHandlerValue";
        /// <summary>
        /// Returns the keyword's own text, so the result changes with whichever keyword
        /// ConditionValue holds.
        /// </summary>
        public override string GetConditionType()
        {
            return ConditionValue.Text;
        }

        /// <summary>
        /// Filled by the Factory getter on first access and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Constant returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723486153993L;
        /// <summary>
        /// MemberValidation runs inside the delegation expression so the check happens before the
        /// unchecked constructor runs. It either throws or returns true, so the conditional always
        /// passes conditionValue through, and the trailing 0 selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        internal SqlConditionHandlerValue(SqlConditionHandlerValueKeyword conditionValue) : 
                this(((MemberValidation(conditionValue) ? conditionValue : null)), 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming the missing member ("ConditionValue" when the
        /// keyword is null), otherwise returns true. That return value lets it sit inside a
        /// constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(SqlConditionHandlerValueKeyword conditionValue)
        {
            string __missingName = ((object)conditionValue == null ? "ConditionValue" : null);
            if ((__missingName != null))
            {
                throw new System.ArgumentNullException(__missingName, "SqlConditionHandlerValue must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor. The int parameter only tells this overload apart, and
        /// Serializer.CreateObject calls it directly, which skips validation.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        protected SqlConditionHandlerValue(SqlConditionHandlerValueKeyword conditionValue, int __filler) : 
                base(0)
        {
            this.ConditionValue = conditionValue;
        }

        [ExcludeFromCodeCoverageAttribute()]
        internal SqlConditionHandlerValue(SqlConditionHandlerValueKeyword conditionValue, ref LocationInfo locationInfo) : 
                this(ref locationInfo, ((MemberValidation(conditionValue) ? conditionValue : null)))
        {
        }

        /// <summary>
        /// Passes false as the base's isError flag, marking a normal node that carries a location.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        protected SqlConditionHandlerValue(ref LocationInfo locationInfo, SqlConditionHandlerValueKeyword conditionValue) : 
                base(ref locationInfo, false)
        {
            this.ConditionValue = conditionValue;
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected SqlConditionHandlerValue(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected internal SqlConditionHandlerValue(Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        /// <summary>
        /// Error node at a location: passes true for the error flag and leaves ConditionValue null.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        protected internal SqlConditionHandlerValue(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected SqlConditionHandlerValue(PlainAtom node) : 
                base(node)
        {
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                return SqlConstants.ConditionHandlerValue;
            }
        }

        /// <summary>
        /// Index 0 is the only valid slot, in line with SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(ConditionValue);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [ExcludeFromCodeCoverageAttribute()]
        public static Factory<SqlConditionHandlerValue, SqlConditionHandlerValue.Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new NodeFactory()));
            }
        }

        /// <summary>
        /// A null argument means keep the current keyword, so Copy() with no arguments gives a new
        /// node with the same keyword, and Copy can never clear the child. The new node is then
        /// registered through TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        public SqlConditionHandlerValue Copy(SqlConditionHandlerValueKeyword conditionValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlConditionHandlerValue newNode = SqlEmit.Instance.CreateConditionHandlerValue((conditionValue == null ? ConditionValue : conditionValue));
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Builds a new node from the keyword after the replacer context has been applied to it,
        /// instead of changing this node.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateConditionHandlerValue(ctx.Apply(ConditionValue));
        }

        /// <summary>
        /// Hands the generic Factory base its error nodes and builders, wired to this class's error
        /// constructors and Builder.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        class NodeFactory : Factory<SqlConditionHandlerValue, SqlConditionHandlerValue.Builder>
        {
            protected override SqlConditionHandlerValue CreateErrorNode(ref LocationInfo location)
            {
                return new SqlConditionHandlerValue(ref location);
            }

            protected override SqlConditionHandlerValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlConditionHandlerValue(text);
            }

            public override SqlConditionHandlerValue.Builder CreateBuilder(SqlConditionHandlerValue node)
            {
                return new SqlConditionHandlerValue.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. WriteChildren writes the one keyword and
        /// CreateObject reads one value back and casts it, so both sides must change together if a
        /// child is added.
        /// </summary>
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverageAttribute()]
        internal class Serializer : Compound.CompoundSerializer<SqlConditionHandlerValue>
        {
            public override long Key
            {
                get
                {
                    return SqlConditionHandlerValue.uniqueKey;
                }
            }

            protected override void WriteChildren(SqlConditionHandlerValue node, SerializerContext ctx)
            {
                ctx.Write(node.ConditionValue);
            }

            protected override SqlConditionHandlerValue CreateObject(SerializerContext ctx)
            {
                return new SqlConditionHandlerValue(((SqlConditionHandlerValueKeyword)(ctx.Read())), 0);
            }
        }

        /// <summary>
        /// Collects a keyword before building. With an origin node it produces an edited copy of
        /// it; without one it creates a node from scratch.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        public class Builder : CompoundBuilder<SqlConditionHandlerValue>
        {
            SqlConditionHandlerValueKeyword conditionValue;

            public Builder(SqlConditionHandlerValue origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.conditionValue = origin.ConditionValue;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.ConditionHandlerValue;
                }
            }

            public SqlConditionHandlerValueKeyword ConditionValue
            {
                get
                {
                    return this.conditionValue;
                }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, null passes
                    // through BuildImpl into Copy, where it means keep the origin's keyword.
                    if (((this.Origin == null) 
                                && (value == null)))
                    {
                        throw new ArgumentNullException("value", "ConditionValue value can't be null.");
                    }
                    this.conditionValue = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// The origin path goes through Copy so the copy is tracked with the builder's token.
            /// The fresh path turns any ArgumentNullException from SqlEmit into the builder's
            /// missing-member exception via GetMissingMemberException.
            /// </summary>
            protected override SqlConditionHandlerValue BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.conditionValue, this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.ConditionHandlerValue(this.conditionValue);
                }
                catch (ArgumentNullException ane)
                {
                    throw this.GetMissingMemberException(ane);
                }
            }
        }
    }
}
