/*
 * Represents a parsed CONTAINMENT = option as an immutable syntax node with three children: the
 * CONTAINMENT keyword, the equals operator and the value keyword. The internal constructors reject
 * any null child and then chain to protected constructors that store the fields. The remaining
 * constructors build childless error nodes for the nested factory. The children are exposed in a
 * fixed order through GetSlot and SlotCount, and the nested Serializer writes and reads them in
 * that same order. Copy and Replace rebuild the node through TSqlEmit, and the nested Builder
 * edits only the value keyword, then either copies its origin node or asks TSqlEmit for a fresh
 * one.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql;

namespace Miberia.Transact.Sql.Ast
{
    /// CONTAINMENT = [ON | OFF]
    /// Containment = "CONTAINMENT", SqlOperator.Equal, TSqlNonePartialKeyword [ Comments ]
    public class TSqlContainment : TSqlCompound, ITSqlOptionSpec
    {
        public const string NodeName = "Containment";
        /// <summary>
        /// All children are readonly, so any change means producing a new node through Copy,
        /// Replace or the Builder.
        /// </summary>
        public readonly TSqlKeyword Containment;
        public readonly SqlOperator Equal;
        public readonly TSqlNonePartialKeyword Keyword;
        /// <remarks/>
        [DebuggerStepThrough][ExcludeFromCodeCoverage]
        internal TSqlContainment(TSqlKeyword containment, SqlOperator equal, TSqlNonePartialKeyword keyword) : this(MemberValidation(containment, equal, keyword) ? containment : null, equal, keyword, 0)
        {
        }

        /// <remarks/>
        [DebuggerStepThrough][ExcludeFromCodeCoverage]
        static bool MemberValidation(TSqlKeyword containment, SqlOperator equal, TSqlNonePartialKeyword keyword)
        {
            // Only the first null child in declaration order is reported: with both equal and
            // keyword null, the exception names Equal. A null containment is reported under
            // NodeName rather than a member name.
            string paramName = containment == null ? TSqlContainment.NodeName : (equal == null ? "Equal" : (keyword == null ? "Keyword" : null));
            if (paramName != null) throw new System.ArgumentNullException(paramName, "TSqlContainment must not contain null members.");
            // Returns true only so the check can sit inside the constructor initializer's
            // conditional and run before the chained constructor; on failure it has already
            // thrown.
            return true;
        }

        /// <remarks/>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TSqlContainment(TSqlKeyword containment, SqlOperator equal, TSqlNonePartialKeyword keyword, int __filler) : base(0)
        {
            // This overload performs no null check, and its int __filler argument only sets it
            // apart from the validating overload; the Serializer calls it directly, so children
            // read from a stream are stored unchecked.
            Containment = containment;
            Equal = equal;
            Keyword = keyword;
        }

        /// <remarks/>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        internal TSqlContainment(TSqlKeyword containment, SqlOperator equal, TSqlNonePartialKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(containment, equal, keyword) ? containment : null, equal, keyword
        )
        {
        }

        /// <remarks/>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TSqlContainment(ref LocationInfo locationInfo, TSqlKeyword containment, SqlOperator equal, TSqlNonePartialKeyword keyword) : base(ref locationInfo, false)
        {
            // Location-carrying counterpart of the storing constructor; passing false to the base
            // marks this as a normal node, whereas the error constructors pass true.
            Containment = containment;
            Equal = equal;
            Keyword = keyword;
        }

        /// <remarks/>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TSqlContainment(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <remarks/>
        [DebuggerStepThrough()]
        [ExcludeFromCodeCoverage]
        protected internal TSqlContainment(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <remarks/>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected internal TSqlContainment(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <remarks/>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TSqlContainment(PlainAtom node) : base(node)
        {
        }

        /// <remarks/>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            [DebuggerStepThrough()]
            get
            {
                // The same constant is returned by Builder.TypeId, so a node and its builder
                // report one type code.
                return TSqlConstants.Containment;
            }
        }

        /// <remarks/>
        [DebuggerStepThrough()]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is 0 Containment, 1 Equal, 2 Keyword, matching the source text, and it
            // must agree with SlotCount; index 3 or any negative index throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(Containment);
                case 1:
                    return slot.Fill(Equal);
                case 2:
                    return slot.Fill(Keyword);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <remarks/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            [DebuggerStepThrough()]
            get
            {
                // Must equal the number of indexes GetSlot accepts.
                return 3;
            }
        }

        /// <remarks/>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlContainment, TSqlContainment.Builder>
        {
            /// <remarks/>
            [DebuggerStepThrough][ExcludeFromCodeCoverage]
            protected override TSqlContainment CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes come from the constructors that set no fields, so all three children
                // are null.
                return new TSqlContainment(ref location);
            }

            /// <remarks/>
            [DebuggerStepThrough][ExcludeFromCodeCoverage]
            protected override TSqlContainment CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlContainment(text);
            }

            /// <remarks/>
            [DebuggerStepThrough()]
            public override Builder CreateBuilder(TSqlContainment node)
            {
                // A builder made here starts from the given node, so its Build copies that node
                // instead of emitting a new one.
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlContainment, TSqlContainment.Builder> Factory
        {
            [DebuggerStepThrough]
            get
            {
                // Created on first access and kept in the static factory field for later calls.
                return TSqlContainment.factory ?? (TSqlContainment.factory = new NodeFactory());
            }
        }

        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        public TSqlContainment Copy(TSqlNonePartialKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only Keyword can be swapped: a null argument keeps the current keyword, and
            // Containment and Equal are reused as they are, so Copy() with no arguments yields a
            // node with the same three children.
            TSqlContainment result = TSqlEmit.Instance.CreateContainment(Containment, Equal, keyword == null ? this.Keyword : keyword);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply and a new node is emitted from the results; this
            // node itself is left unchanged.
            return TSqlEmit.Instance.CreateContainment(ctx.Apply<TSqlKeyword>(Containment), ctx.Apply<SqlOperator>(Equal), ctx.Apply<TSqlNonePartialKeyword>(Keyword));
        }

        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlContainment>
        {
            public override long Key
            {
                [DebuggerStepThrough]
                [ExcludeFromCodeCoverage]
                get
                {
                    // Returns the constant declared at the end of the class.
                    return uniqueKey;
                }
            }

            [DebuggerStepThrough]
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(TSqlContainment node, SerializerContext ctx)
            {
                // The write order Containment, Equal, Keyword must match the read order in
                // CreateObject.
                ctx.Write<TSqlKeyword>(node.Containment);
                ctx.Write<SqlOperator>(node.Equal);
                ctx.Write<TSqlNonePartialKeyword>(node.Keyword);
            }

            [DebuggerStepThrough]
            [ExcludeFromCodeCoverage]
            protected override TSqlContainment CreateObject(SerializerContext ctx)
            {
                // C# evaluates the arguments left to right, so the three reads fill the children
                // in the order they were written.
                return new TSqlContainment((TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (TSqlNonePartialKeyword)ctx.Read(), 0);
            }
        }

        /// <remarks/>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlContainment>
        {
            /// <remarks/>
            [DebuggerStepThrough()]
            public Builder(TSqlContainment origin = null) : base(origin)
            {
                // Without an origin the keyword starts null and has to be set before Build.
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                }
            }

            /// <remarks/>
            public override int TypeId
            {
                [DebuggerStepThrough]
                get
                {
                    return TSqlConstants.Containment;
                }
            }

            /// <remarks/>
            public TSqlNonePartialKeyword Keyword
            {
                get
                {
                    return this.keyword;
                }
                set
                {
                    // Null is refused only when there is no origin, because with an origin a null
                    // keyword makes Copy keep the origin's keyword.
                    if (this.Origin == null && value == null) throw new ArgumentNullException("value", "Keyword value can't be null.");
                    this.keyword = value;
                    this.SetModified();
                }
            }

            /// <remarks/>
            [DebuggerStepThrough]
            protected override TSqlContainment BuildImpl()
            {
                // The cast to object compares the reference itself, bypassing any overloaded
                // equality operator.
                if ((object)this.Origin != null)
                {
                    // An existing node is copied, keeping its Containment and Equal children and
                    // passing the builder's copy tracker token.
                    return this.Origin.Copy(this.keyword, this.CopyTrackerToken);
                }
                else
                    try
                    {
                        // A new node is emitted from just the keyword and the builder's comments.
                        return TSqlEmit.Instance.Containment(this.keyword, this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // An ArgumentNullException from the emitter is rethrown as the builder's
                        // missing-member exception.
                        throw this.GetMissingMemberException(e);
                    }
            }

            /// <remarks/>
            TSqlNonePartialKeyword keyword;
        }

        /// <summary>
        /// Serves as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723841940322L;
    }
}
