/*
 * Models a T-SQL syntax-tree node made of three keyword children held in readonly fields With, No
 * and Dependents. The public constructors run MemberValidation inside their initializer, so a null
 * child throws before any field is set. The error and raw-text constructors leave all three
 * children null. GetSlot and SlotCount expose the children to generic tree code in a fixed order 0
 * to 2. Copy, Replace and the Builder create new nodes through TSqlEmit, and the nested Serializer
 * writes and reads the children in that same slot order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    [JetBrains.Annotations.PublicAPI]
    public class TSqlWithNoDependents : TSqlCompound
    {
        /// <summary>
        /// The three children fill slots 0, 1 and 2 in declaration order; GetSlot, Replace and the
        /// Serializer all depend on this order.
        /// </summary>
        public readonly SqlKeyword With;
        public readonly SqlKeyword No;
        public readonly TSqlKeyword Dependents;

        public const String NodeName = "WithNoDependents";

        #region Factory

        /// <summary>
        /// Stays null until the Factory property first creates it.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlWithNoDependents, Builder>
        {
            /// <summary>
            /// Uses the constructor that passes isError true to the base, so the three children
            /// stay null.
            /// </summary>
            protected override TSqlWithNoDependents CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlWithNoDependents(ref location);
            }

            /// <summary>
            /// Builds a node from raw text without setting any child, so With, No and Dependents
            /// are null.
            /// </summary>
            protected override TSqlWithNoDependents CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlWithNoDependents(text);
            }

            public override Builder CreateBuilder(TSqlWithNoDependents node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The conditional calls MemberValidation first; it either throws or returns true, so
        /// `with` always passes through unchanged before the four-argument overload stores the
        /// children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWithNoDependents(SqlKeyword with, SqlKeyword no, TSqlKeyword dependents)
            : this(MemberValidation(with, no, dependents) ? with : default(SqlKeyword), no, dependents, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword with, SqlKeyword no, TSqlKeyword dependents)
        {
            #pragma warning disable CS0162 // Unreachable code detected
            // Checks the members in field order and reports only the first null one: if With and
            // Dependents are both null, the exception names "With".
            var name = with == null ? "With" : no == null ? "No" : dependents == null ? "Dependents" : default(string);
            #pragma warning restore CS0162 // Unreachable code detected
            if (name != null)
            {
                throw new ArgumentNullException(name, "TSqlWithNoDependents must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the children without validation; the Serializer's CreateObject uses it, and the
        /// int argument only selects this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithNoDependents(SqlKeyword with, SqlKeyword no, TSqlKeyword dependents, int __filler)
            : base(0)
        {
            this.With = with;
            this.No = no;
            this.Dependents = dependents;
        }

        /// <summary>
        /// Validates the members the same way as the plain constructor, then forwards the location
        /// to the base through the overload that stores the children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWithNoDependents(SqlKeyword with, SqlKeyword no, TSqlKeyword dependents, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(with, no, dependents) ? with : default(SqlKeyword), no, dependents)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlWithNoDependents(ref LocationInfo locationInfo, SqlKeyword with, SqlKeyword no, TSqlKeyword dependents)
            : base(ref locationInfo)
        {
            this.With = with;
            this.No = no;
            this.Dependents = dependents;
        }
        /// <summary>
        /// Forwards the error flag to the base and leaves every child null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithNoDependents(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlWithNoDependents(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node: the base receives isError true and no child is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlWithNoDependents(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps an existing atom through the base; the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithNoDependents(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.WithNoDependents;
            }
        }

        /// <summary>
        /// Index 0 maps to With, 1 to No and 2 to Dependents; any other index, including negative
        /// ones, throws ArgumentException. This range must match SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(With);
                case 1: return slot.Fill(No);
                case 2: return slot.Fill(Dependents);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlWithNoDependents, Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on first access and returns the same instance on later
                // calls.
                return factory ?? (factory = new NodeFactory());
            }
        }

        #region Methods
        [ExcludeFromCodeCoverage]
        public TSqlWithNoDependents Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passes the same child references to TSqlEmit for a new node, then hands the result
            // and the optional token source, which may be null, to TrackCopy.
            var result = TSqlEmit.Instance.CreateWithNoDependents(With, No, Dependents);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes each child through ctx.Apply in slot order and builds a new node from the
            // results.
            return TSqlEmit.Instance.CreateWithNoDependents(ctx.Apply(With), ctx.Apply(No), ctx.Apply(Dependents));
        }

        #endregion

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlWithNoDependents>
        {
            public override Int64 Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes the children in slot order; CreateObject must read them back in this same
            /// order.
            /// </summary>
            protected override void WriteChildren(TSqlWithNoDependents node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.No);
                ctx.Write(node.Dependents);
            }
            protected override TSqlWithNoDependents CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three Read calls consume With, No
                // and Dependents in write order. The unvalidated constructor is used here.
                return new TSqlWithNoDependents((SqlKeyword)ctx.Read()
                    , (SqlKeyword)ctx.Read()
                    , (TSqlKeyword)ctx.Read()
                    , 0);
            }
        }
        /// <summary>
        /// The value returned by Serializer.Key.
        /// </summary>
        private const Int64 uniqueKey = 639276723842629844;

        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlWithNoDependents>
        {
            public Builder(TSqlWithNoDependents origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return TSqlConstants.WithNoDependents; }
            }

            protected override TSqlWithNoDependents BuildImpl()
            {
                // With an Origin, the build is a copy of it that carries CopyTrackerToken.
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    // Without an Origin, a fresh node is emitted from the builder's Comments; a
                    // missing member shows up as ArgumentNullException and is turned into the
                    // builder's missing-member exception.
                    return TSqlEmit.Instance.WithNoDependents(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

    }
}
