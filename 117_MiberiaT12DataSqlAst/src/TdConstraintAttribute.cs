/*
 * Defines a syntax-tree node for a constraint data type attribute: a comma-separated list of
 * column names plus a keyword. The validating constructors require both parts. The serializer
 * writes and reads them in slot order: the name list first, then the keyword. Copy and Replace
 * build new nodes through TdEmit.Instance. The nested Builder edits only the column list, either
 * as a whole sequence or through a lazily created sequence builder, and the output of that
 * sequence builder takes priority when BuildImpl runs.
 */
using System;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;

using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdConstraintAttribute : TdDataTypeAttribute
    {
        /// <summary>
        /// Slot 0; null only in nodes from the error-node constructors.
        /// </summary>
        public readonly Sequence<SqlName, SqlComma> ColumnNames;

        /// <summary>
        /// Slot 1; Copy and the Builder keep it from the original node rather than offering a way
        /// to change it.
        /// </summary>
        public readonly SqlKeyword Constraint;

        public const string NodeName = "ConstraintAttribute";

        /// <summary>
        /// Filled on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723623545835L;

        /// <summary>
        /// Both members are checked before chaining; the check throws or returns true, so the
        /// ternary always forwards columnNames, and 0 selects the overload without a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdConstraintAttribute(Sequence<SqlName, SqlComma> columnNames, SqlKeyword constraint) : 
                this(MemberValidation(columnNames, constraint)? columnNames : null, constraint, 0) {}
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<SqlName, SqlComma> columnNames, SqlKeyword constraint)
        {
            string message =
                    columnNames == null? "ColumnNames":
                    constraint == null? "Constraint":
                null;
            if(message != null) throw new ArgumentNullException(message, "TdConstraintAttribute must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores both members unchecked; the int argument is not read and only selects this
        /// overload for the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdConstraintAttribute(Sequence<SqlName, SqlComma> columnNames, SqlKeyword constraint, int previousError)
            : base(0)
        {
            ColumnNames = columnNames;
            Constraint = constraint;
        }

        /// <summary>
        /// Validates both members, then forwards the location to the overload that marks the node
        /// as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdConstraintAttribute(Sequence<SqlName, SqlComma> columnNames, SqlKeyword constraint, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(columnNames, constraint)? columnNames : null, constraint)
        { }

        [ExcludeFromCodeCoverage]
        protected TdConstraintAttribute(ref LocationInfo locationInfo, Sequence<SqlName, SqlComma> columnNames, SqlKeyword constraint)
            : base(ref locationInfo, false)
        {
            ColumnNames = columnNames;
            Constraint = constraint;
        }

        /// <summary>
        /// Leaves both members null; isError is handed to the base as is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdConstraintAttribute(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdConstraintAttribute(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: isError is true, and both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdConstraintAttribute(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdConstraintAttribute(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.ConstraintAttribute; } }

        /// <summary>
        /// The column list fills its slot through its own Fill, and the keyword goes through
        /// slot.Fill; other indexes throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return ColumnNames.Fill(ref slot);
            case 1: return slot.Fill(Constraint);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the two cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TdConstraintAttribute, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only the column list can be replaced; Constraint is always reused. Copy() keeps the
        /// current list, and Copy(list) swaps it in. The result is recorded through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdConstraintAttribute Copy(
            Sequence<SqlName, SqlComma> columnNames = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdConstraintAttribute result = TdEmit.Instance.CreateConstraintAttribute(
                columnNames ?? ColumnNames, Constraint);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer to both children in slot order and builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance
                .CreateConstraintAttribute(ctx.Apply(ColumnNames), ctx.Apply(Constraint));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdConstraintAttribute, Builder>
        {
            protected override TdConstraintAttribute CreateErrorNode(ref LocationInfo location)
            {
                return new TdConstraintAttribute(ref location);
            }

            protected override TdConstraintAttribute CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdConstraintAttribute(text);
            }

            public override Builder CreateBuilder(TdConstraintAttribute node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate through the MEF Export attribute. Reading must follow
        /// the write order: the sequence first, then the keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdConstraintAttribute>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdConstraintAttribute node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.ColumnNames.Serialize(ctx);
                ctx.Write(node.Constraint);
            }

            protected override TdConstraintAttribute CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so values read back are stored without null
                // checks.
                return new TdConstraintAttribute(Sequence<SqlName, SqlComma>.Read(ctx),
                        (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdConstraintAttribute>
        {
            /// <summary>
            /// The assigned list. It is used at build time only while no sequence builder exists.
            /// </summary>
            private Sequence<SqlName, SqlComma> columnNames;
            private SequenceBuilder<SqlName, SqlComma> columnNamesBuilder;

            public Builder(TdConstraintAttribute origin = null)
                    : base(origin)
            {
                // Seeds the list from the origin; the keyword is not held in the builder.
                if (origin != null)
                {
                    columnNames = origin.ColumnNames;
                }
            }

            public override int TypeId { get { return TdConstants.ConstraintAttribute; } }

            public SequenceBuilder<SqlName, SqlComma> ColumnNamesBuilder
            {
                // Created on first access and seeded from the current list, then reused. Reading
                // it does not call SetModified; the ColumnNames setter does.
                get { return columnNamesBuilder == null ? (columnNamesBuilder = CreateSequenceBuilder(columnNames)) : columnNamesBuilder; }
            }

            public Sequence<SqlName, SqlComma> ColumnNames
            {
                get { return columnNames; }
                // Assigning a list drops any existing sequence builder, so edits made through it
                // are discarded and the new list is what gets built.
                set
                {
                    columnNames = value;
                    SetModified();
                    columnNamesBuilder = null;
                }
            }

            /// <summary>
            /// The sequence builder's output wins when one exists; otherwise the assigned list is
            /// used. With an origin the node is Origin.Copy with CopyTrackerToken, and a null list
            /// falls back to the origin's names. Without one, the list and the builder's Comments
            /// go to TdEmit, and an ArgumentNullException is rethrown as the missing-member
            /// exception.
            /// </summary>
            protected override TdConstraintAttribute BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        columnNamesBuilder?.Build() ?? columnNames,
                        CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.ConstraintAttribute(columnNamesBuilder?.Build() ?? columnNames, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
